/*
 * Shows a short message on top of a panel and removes it after three seconds. The constructor sets
 * MessageDetail, whose setter fills in the text, chooses a background by MessageType and starts a
 * one-shot timer. The constructor then adds the toast to the panel on the panel's dispatcher, and
 * the timer's tick removes it again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SmartBoardCyleNo.Usercontrol
{
    /// <summary>
    /// Interaction logic for UCToastMessage.xaml
    /// </summary>
    public partial class UCToastMessage : UserControl
    {
        private MessageDetail messageDetail;

        public MessageDetail MessageDetail
        {
            get { return messageDetail; }
            private set
            {
                this.messageDetail = value;
                this.messageTextBlock.Text = this.messageDetail.Message;

                SolidColorBrush messageBackgroundColor = null;
                // INFORMATION and FAILD each get a fixed opaque color; any other value leaves the
                // background null.
                switch (this.messageDetail.MessageType)
                {
                    case MessageType.INFORMATION:
                        messageBackgroundColor = new SolidColorBrush(Color.FromArgb(255, 153, 204, 0));
                        break;
                    case MessageType.FAILD:
                        messageBackgroundColor = new SolidColorBrush(Color.FromArgb(255, 244, 3, 3));
                        break;
                    default:
                        break;
                }

                this.messageContainer.Background = messageBackgroundColor;

                // The setter is private and is called once, from the constructor, so each toast
                // runs exactly one timer.
                this.startTimer();
            }
        }


        private int interval = 3000; //3 sec

        public UCToastMessage(MessageDetail messageDetail, Panel parentContainer)
        {
            InitializeComponent();
            this.MessageDetail = messageDetail;

            parentContainer.Dispatcher.Invoke(() =>
            {
                parentContainer.Children.Add(this);
            });
        }

        private void startTimer()
        {
            // A Windows Forms timer raises Tick on the thread that started it, which here is the
            // UI thread that built the control.
            var timer = new System.Windows.Forms.Timer() { Interval = interval };
            timer.Tick += timer_Tick;
            timer.Start();
        }

        /// <summary>
        /// Runs only once: the first tick disposes its timer, then the toast removes itself if it
        /// still sits in a Panel.
        /// </summary>
        void timer_Tick(object sender, System.EventArgs e)
        {
            (sender as System.Windows.Forms.Timer).Dispose();

            // Parent is null if the toast has already been taken off its panel, and then the
            // removal is skipped.
            var parentContainer = this.Parent as Panel;
            if (parentContainer != null)
            {
                parentContainer.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                {
                    parentContainer.Children.Remove(this);
                }));
            }
        }
    }

    public class MessageDetail
    {
        private string message;
        private MessageType messageType;


        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public MessageType MessageType
        {
            get { return messageType; }
            set { messageType = value; }
        }

        public MessageDetail(string message, MessageType messageType)
        {
            this.Message = message;
            this.MessageType = messageType;
        }
    }

    public enum MessageType
    {
        INFORMATION,
        FAILD
    }
}
