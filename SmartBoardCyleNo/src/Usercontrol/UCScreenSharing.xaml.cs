/*
 * Shows a teacher's shared screen in an embedded RDP viewer. setValue connects when it gets a
 * non-empty connection string and disconnects otherwise, switching between the viewer and a
 * no-sharing message. If connecting throws, the error is logged and the message is shown instead.
 */
using System;
using System.Windows.Controls;
using ZALVALIN.CyleNoUtils;

namespace SmartBoardCyleNo.Usercontrol
{
    /// <summary>
    /// Interaction logic for UCScreenSharing.xaml
    /// </summary>
    public partial class UCScreenSharing : UCBase
    {
        private AxRDPCOMAPILib.AxRDPViewer rdp;
        private string connectionString = String.Empty;

        public UCScreenSharing() : base(UCType.SCREENSHARING)
        {
            InitializeComponent();
        }

        public UCScreenSharing(object args) : base(UCType.SCREENSHARING)
        {
            InitializeComponent();
            // Only this constructor takes the viewer from the hosting container and attaches its
            // events; the parameterless constructor leaves rdp null.
            rdp = (AxRDPCOMAPILib.AxRDPViewer)this.remoteSharingContainer.Child;
            rdp.OnError += rdp_OnError;
            rdp.OnConnectionFailed += rdp_OnConnectionFailed;
            rdp.OnConnectionTerminated += rdp_OnConnectionTerminated;
            this.setValue(args);
        }

        private void showRemoteSharingContainer()
        {
            this.remoteSharingContainer.Visibility = System.Windows.Visibility.Visible;
            this.noRemoteSharingMessageContainer.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void hideRemoteSharingContainer()
        {
            this.remoteSharingContainer.Visibility = System.Windows.Visibility.Collapsed;
            this.noRemoteSharingMessageContainer.Visibility = System.Windows.Visibility.Visible;
        }

        public override void setValue(object value)
        {
            // Any value that is not a string becomes null and is handled like an empty string.
            connectionString = value as String;

            if (!String.IsNullOrEmpty(connectionString))
            {
                try
                {
                    // Connect gets the trimmed connection string, a viewer name and an empty
                    // password. The viewer is shown only if Connect returns without throwing.
                    this.rdp.Connect(connectionString.Trim(), "remoteSharingContainer", "");
                    this.showRemoteSharingContainer();
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex, "RDP");
                    this.hideRemoteSharingContainer();
                }

            }
            else
            {
                this.RDPDisconnect();
                this.hideRemoteSharingContainer();
            }
        }

        /// <summary>
        /// Termination and connection failure change nothing here, so the viewer stays visible
        /// after either one.
        /// </summary>
        void rdp_OnConnectionTerminated(object sender, AxRDPCOMAPILib._IRDPSessionEvents_OnConnectionTerminatedEvent e)
        {
        }

        void rdp_OnConnectionFailed(object sender, EventArgs e)
        {
        }

        void rdp_OnError(object sender, AxRDPCOMAPILib._IRDPSessionEvents_OnErrorEvent e)
        {
            // An errorInfo that is not an Exception is passed to the log as null.
            Logger.LogError(e.errorInfo as Exception, "RDP");
        }

        private void AxRDPViewer_OnConnectionEstablished(object sender, EventArgs e)
        {
            // SmartSizing scales the remote desktop to fit the size of the viewer.
            rdp.SmartSizing = true;
        }

        public void RDPDisconnect()
        {
            try
            {
                this.rdp.Disconnect();
                // The stored string is cleared only when Disconnect succeeds.
                connectionString = String.Empty;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "RDP");
            }
        }
    }
}
