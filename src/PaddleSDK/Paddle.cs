using System;
using System.Drawing;

namespace PaddleSDK
{
    /// <summary>
    /// The one SDK instance; the host application sets its vendor and product ids.
    /// </summary>
    public class Paddle
    {
        public static Paddle Instance { get; } = new Paddle();

        public string VendorId { get; set; }
        public string ProductId { get; set; }

        /// <summary>
        /// Set by the host application when it runs DPI-aware.
        /// </summary>
        public bool HighDpiMode { get; set; }

        /// <summary>
        /// The primary display's DPI over the standard 96.
        /// </summary>
        public float ScalingFactor
        {
            get
            {
                using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
                {
                    return graphics.DpiX / 96f;
                }
            }
        }

        private Paddle()
        {
        }
    }
}
