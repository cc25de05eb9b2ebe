/*
 * Watches the external Internet Explorer windows opened for a payment flow, tracking each one by
 * its cookie. It clears the open flag when a tracked window is revoked. It stops listening once a
 * navigation heads to a URL containing paypal, and closes windows that land on the poll host
 * outside its completion pages.
 */
using SHDocVw;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PaddleSDK.Web
{
    internal partial class PaypalHelper : IPaypalHelper
    {
        private List<IEContainer> currentIEHandles;
        public bool ExternalWindowOpen { get; set; }

        private ShellWindowsClass shellWindows;
        private string urls;

        private void WindowRevoked(int lCookie)
        {
            if (currentIEHandles.Any(i => i.Cookie == lCookie))
            {
                // Removes the first entry with that cookie and marks the external window as
                // closed.
                currentIEHandles.Remove(this.currentIEHandles.Find(i => i.Cookie == lCookie));
                ExternalWindowOpen = false;
            }
        }

        private void BeforeNavigate(object pDisp, ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers, ref bool Cancel)
        {
            if (URL.ToString().Contains("paypal"))
            {
                StopListener();
            }
        }

        private void NavigateComplete(object pDisp, ref object URL)
        {
            string resultURL = URL.ToString();
            // Accumulates every completed URL, one per line, in navigation order.
            urls += resultURL + "\n";

            if (Paddle.Instance.HighDpiMode)
            {
                // This allows for some higher resolution scaling of the paypal window
                InternetExplorer ie = currentIEHandles[0].IE;
                // Zoom is a percentage; e.g. a ScalingFactor of 1.25 gives 125, with any fraction
                // truncated by the cast.
                ie.ExecWB(OLECMDID.OLECMDID_OPTICAL_ZOOM, OLECMDEXECOPT.OLECMDEXECOPT_DODEFAULT, (int)(100 * Paddle.Instance.ScalingFactor), IntPtr.Zero);
            }

            // Any exception here, such as an unparsable URL, is swallowed so that navigation
            // events keep being handled.
            try
            {
                Uri iri = new Uri(resultURL);
                // An empty id gives the bare poll URL; only its host is compared.
                Uri compUri = new Uri(Util.UrlManager.Instance.GetCheckoutCompleterPollUrl(""));

                // A page on the poll host that is not a paypal completion page causes every
                // tracked window showing exactly that URL to be closed.
                if (iri.Host.Equals(compUri.Host) && !resultURL.Contains("/paypal_complete") && !resultURL.Contains("paypal_status=complete"))
                {
                    // Close all the windows which show the result url
                    foreach (IEContainer ie in from i in currentIEHandles where i.IE.LocationURL.Equals(resultURL) select i)
                    {
                        ie.IE.Quit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
