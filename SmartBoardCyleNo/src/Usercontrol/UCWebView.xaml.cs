/*
 * Shows lesson web content in a browser control and can pause or resume it. setValue either loads
 * a new URL, resumes the page already loaded when it gets no URL, or shows a no-content message.
 * After each navigation finishes, a script is run that silences the page's script errors. Pause
 * and resume navigate to javascript: URLs that call the page functions freezeWidget and
 * unFreezeWidget.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace SmartBoardCyleNo.Usercontrol
{
    /// <summary>
    /// Interaction logic for UCWebView.xaml
    /// </summary>
    public partial class UCWebView : UCBase
    {
        /// <summary>
        /// Sets window.onerror to a function that returns true, which stops the browser from
        /// reporting the error, and assigns the same function to parent.showMe.
        /// </summary>
        private const string DisableScriptError = @"function noError() {
                return true;
            }
            
            window.onerror = noError;
            parent.showMe = noError;";
        private const string PauseContent = "javascript:window.freezeWidget();";
        private const string UnpauseContent = "javascript:window.unFreezeWidget();";

        public UCWebView() : base(UCType.WEBVIEW)
        {
            InitializeComponent();
        }

        public UCWebView(object contentUrl) : base(UCType.WEBVIEW)
        {
            InitializeComponent();
            this.setValue(contentUrl);
        }

        public override void setValue(object value)
        {
            // Null becomes an empty string, so null and "" take the same branches below.
            string contentUrl = (value == null ? string.Empty : value.ToString());

            // An empty value while a page is loaded means resume that page, not clear it.
            if (this.webView.Source != null && contentUrl == String.Empty)
            {
                this.webView.Visibility = Visibility.Visible;
                this.noContentMessageContainer.Visibility = Visibility.Collapsed;
                this.InjectUnpauseContent();
            }
            else if (contentUrl == String.Empty)
            {
                this.webView.Visibility = Visibility.Collapsed;
                this.noContentMessageContainer.Visibility = Visibility.Visible;
            }
            else
            {
                this.webView.Visibility = Visibility.Visible;
                this.noContentMessageContainer.Visibility = Visibility.Collapsed;
                // The page is navigated again only when the URL differs. For example, setting the
                // same URL twice loads it once.
                if (this.webView.Source == null || this.webView.Source.OriginalString != contentUrl)
                {
                    this.webView.Navigate(contentUrl);
                }
            }
        }

        private void webView_Navigated(object sender, NavigationEventArgs e)
        {
            this.InjectDisableScript();
        }

        /// <summary>
        /// Runs DisableScriptError in the loaded page so its script errors raise no dialogs.
        /// </summary>
        public void InjectDisableScript()
        {
            try
            {
                this.webView.InvokeScript("eval", new object[] { DisableScriptError });
            }
            catch (Exception)
            {
                // No document is loaded yet, or the page allows no script: nothing to inject into.
            }
        }

        public void InjectPauseContent()
        {
            // With no page loaded there is no freezeWidget to call, so nothing is sent.
            if (this.webView.Source != null)
            {
                this.webView.Navigate(PauseContent);
            }
        }

        public void InjectUnpauseContent()
        {
            if (this.webView.Source != null)
            {
                this.webView.Navigate(UnpauseContent);
            }
        }
    }
}
