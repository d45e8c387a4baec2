// Stand-in for AxRDPCOMAPILib.AxRDPViewer, the Windows Forms wrapper of Windows' RDP viewer ActiveX
// (rdpencom), with the members the smart-board app's UCScreenSharing uses. This machine has no RDP
// viewer: Connect checks the invitation it is given and then reports the connection as failed.
using System;
using System.Windows.Forms;

namespace AxRDPCOMAPILib
{
    public class _IRDPSessionEvents_OnErrorEvent
    {
        public object errorInfo;

        public _IRDPSessionEvents_OnErrorEvent(object errorInfo)
        {
            this.errorInfo = errorInfo;
        }
    }

    public class _IRDPSessionEvents_OnConnectionTerminatedEvent
    {
        public int discReason;
        public int extendedInfo;

        public _IRDPSessionEvents_OnConnectionTerminatedEvent(int discReason, int extendedInfo)
        {
            this.discReason = discReason;
            this.extendedInfo = extendedInfo;
        }
    }

    public delegate void _IRDPSessionEvents_OnErrorEventHandler(object sender, _IRDPSessionEvents_OnErrorEvent e);

    public delegate void _IRDPSessionEvents_OnConnectionTerminatedEventHandler(object sender, _IRDPSessionEvents_OnConnectionTerminatedEvent e);

    public class AxRDPViewer : Control
    {
        public event EventHandler OnConnectionEstablished;
        public event EventHandler OnConnectionFailed;
        public event _IRDPSessionEvents_OnErrorEventHandler OnError;
        public event _IRDPSessionEvents_OnConnectionTerminatedEventHandler OnConnectionTerminated;

        public bool SmartSizing { get; set; }

        public void Connect(string connectionString, string name, string password)
        {
            if (String.IsNullOrWhiteSpace(connectionString))
            {
                throw new ArgumentException("The connection string is empty.", "connectionString");
            }
            OnError?.Invoke(this, new _IRDPSessionEvents_OnErrorEvent(new PlatformNotSupportedException("No RDP viewer on this machine.")));
            OnConnectionFailed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Connect never establishes a connection here, so there is nothing to end.
        /// </summary>
        public void Disconnect()
        {
        }
    }
}
