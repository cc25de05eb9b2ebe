/*
 * Drives real Internet Explorer windows through COM to check IPaypalHelper's window tracking.
 * After RegisterListener, each new browser window marks an external window as open. Navigating a
 * window to the checkout poll address closes it, and a window that navigates to PayPal and then
 * quits clears the flag. Once PayPal has opened, new windows are no longer watched. HighDpiMode is
 * reset in finally because Paddle.Instance is shared across tests.
 */
using PaddleSDK.Util;
using PaddleSDK.Util.ServiceLocator;
using PaddleSDK.Web;
using SHDocVw;
using Xunit;

namespace PaddleSDK.Tests
{
    public class PaypalTests
    {
        [Fact]
        public void WindowsAreTrackedClosedOnTheResultPageAndNoLongerWatchedOncePaypalOpens()
        {
            IPaypalHelper helper = ServiceLocator.Locator.GetInstance<IPaypalHelper>();
            helper.RegisterListener();
            Paddle.Instance.HighDpiMode = true;
            try
            {
                InternetExplorer result = new InternetExplorer();
                Assert.True(helper.ExternalWindowOpen);
                int open = new ShellWindowsClass().Count;
                result.Navigate(UrlManager.Instance.GetCheckoutCompleterPollUrl("abc"));
                Assert.False(helper.ExternalWindowOpen);
                // One fewer shell window shows that the helper actually closed the window, not
                // just cleared its flag.
                Assert.Equal(open - 1, new ShellWindowsClass().Count);

                InternetExplorer paypal = new InternetExplorer();
                Assert.True(helper.ExternalWindowOpen);
                paypal.Navigate("https://www.paypal.com/checkoutnow?token=1");
                paypal.Quit();
                Assert.False(helper.ExternalWindowOpen);

                InternetExplorer later = new InternetExplorer();
                Assert.False(helper.ExternalWindowOpen);
                later.Quit();
            }
            finally
            {
                Paddle.Instance.HighDpiMode = false;
            }
        }
    }
}
