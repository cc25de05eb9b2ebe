// Stand-in for an Internet Explorer window (SHDocVw.InternetExplorer), which is not on this
// machine: a window with no page behind it. Creating one opens it, Navigate raises the navigation
// events and moves it to the URL, and Quit closes it.
namespace SHDocVw
{
    public class InternetExplorer
    {
        private readonly int cookie;

        public string LocationURL { get; private set; } = string.Empty;

        public event DWebBrowserEvents2_BeforeNavigate2EventHandler BeforeNavigate2;
        public event DWebBrowserEvents2_NavigateComplete2EventHandler NavigateComplete2;

        public InternetExplorer()
        {
            this.cookie = ShellWindowsClass.Register(this);
        }

        public void Navigate(string url)
        {
            object target = url, flags = 0, frame = null, postData = null, headers = null;
            bool cancel = false;
            this.BeforeNavigate2?.Invoke(this, ref target, ref flags, ref frame, ref postData, ref headers, ref cancel);
            if (cancel)
            {
                return;
            }

            this.LocationURL = url;
            object location = url;
            this.NavigateComplete2?.Invoke(this, ref location);
        }

        public void Quit()
        {
            ShellWindowsClass.Revoke(this, this.cookie);
        }

        /// <summary>
        /// There is no page to run a command on, such as the zoom.
        /// </summary>
        public void ExecWB(OLECMDID cmdID, OLECMDEXECOPT cmdexecopt, object pvaIn, object pvaOut)
        {
        }
    }

    public delegate void DWebBrowserEvents2_BeforeNavigate2EventHandler(object pDisp, ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers, ref bool Cancel);
    public delegate void DWebBrowserEvents2_NavigateComplete2EventHandler(object pDisp, ref object URL);
}
