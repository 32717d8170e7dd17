using System.Drawing;
using System.Windows.Forms;

namespace MetroProgressBar
{
    /// <summary>
    /// Busy indicator: five dots running across the control, in its ForeColor, while it is shown.
    /// </summary>
    public class Progressbar : Control
    {
        /// <summary>
        /// 30 ms per tick over 100 steps gives one pass of the dots in about 3 seconds. A Forms
        /// timer ticks on the UI thread, so Tick can call Invalidate directly.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 30 };
        private int step;

        public Progressbar()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            ForeColor = Color.FromArgb(0, 53, 145);
            timer.Tick += (sender, e) =>
            {
                step = (step + 1) % 100;
                Invalidate();
            };
        }

        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);
            timer.Enabled = Visible;
        }

        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);
            timer.Enabled = Visible;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int size = Height;
            using (Brush brush = new SolidBrush(ForeColor))
            {
                for (int i = 0; i < 5; i++)
                {
                    // Step 0 puts dot 0 at -size, just off the left edge, and each later dot lags
                    // 4 steps. Example: Width 200, Height 10 and step 50 give dot 0 at 95 and dot
                    // 4 at 61.
                    int x = (step - i * 4) * (Width + size) / 100 - size;
                    // Using size - 1 keeps the circle inside the last pixel row and column.
                    e.Graphics.FillEllipse(brush, x, 0, size - 1, size - 1);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is only touched when disposing, because the finalizer path must not use
            // managed objects.
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
