/*
 * Wraps a WinForms WebBrowser behind IWebBrowser. Each property, event and Navigate call passes
 * straight to the control held in Browser, which the constructor creates.
 */
using System.Windows.Forms;

namespace PaddleSDK.Web
{
    internal class PaddleWebBrowser : IWebBrowser
    {
        /// <summary>
        /// Members read Browser at each call, so replacing it redirects later calls, but handlers
        /// already added stay on the old control. Setting it to null makes every member throw.
        /// </summary>
        public WebBrowser Browser { get; set; }

        public bool IsWebBrowserContextMenuEnabled
        {
            get { return this.Browser.IsWebBrowserContextMenuEnabled; }
            set { this.Browser.IsWebBrowserContextMenuEnabled = value; }
        }

        public bool WebBrowserShortcutsEnabled
        {
            get { return this.Browser.WebBrowserShortcutsEnabled; }
            set { this.Browser.WebBrowserShortcutsEnabled = value; }
        }

        public bool ScriptErrorsSuppressed
        {
            get { return this.Browser.ScriptErrorsSuppressed; }
            set { this.Browser.ScriptErrorsSuppressed = value; }
        }

        public string Version
        {
            get { return this.Browser.Version.ToString(); }
        }

        public SHDocVw.WebBrowser ActiveXInstance
        {
            // Null when the control's ActiveX object is not an SHDocVw.WebBrowser, because the as
            // cast gives null instead of throwing.
            get { return this.Browser.ActiveXInstance as SHDocVw.WebBrowser; }
        }

        public HtmlDocument Document
        {
            get { return this.Browser.Document; }
        }

        public event WebBrowserNavigatingEventHandler Navigating
        {
            add { this.Browser.Navigating += value; }
            remove { this.Browser.Navigating -= value; }
        }

        public event WebBrowserDocumentCompletedEventHandler DocumentCompleted
        {
            add { this.Browser.DocumentCompleted += value; }
            remove { this.Browser.DocumentCompleted -= value; }
        }

        public PaddleWebBrowser()
        {
            this.Browser = new WebBrowser();
        }

        public void Navigate(string url)
        {
            this.Browser.Navigate(url);
        }
    }
}
