/*
 * Wraps a Windows Forms WebBrowser behind an interface that covers its menu, shortcut and
 * script-error settings, the control and its ActiveX instance, the loaded document, navigation,
 * and the navigating and document-completed events.
 */
using System;
using System.Windows.Forms;

namespace PaddleSDK.Web
{
    interface IWebBrowser
    {
        bool IsWebBrowserContextMenuEnabled { get; set; }
        bool WebBrowserShortcutsEnabled { get; set; }
        bool ScriptErrorsSuppressed { get; set; }
        String Version { get; }
        WebBrowser Browser { get; set; }
        SHDocVw.WebBrowser ActiveXInstance { get; }
        HtmlDocument Document { get; }

        void Navigate(String url);

        event WebBrowserNavigatingEventHandler Navigating;
        event WebBrowserDocumentCompletedEventHandler DocumentCompleted;
    }
}
