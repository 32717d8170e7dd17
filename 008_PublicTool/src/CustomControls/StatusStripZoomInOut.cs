using System;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// Status bar with zoom-out and zoom-in buttons around the zoom percentage. Tag holds the
    /// percentage (140 for a zoom of 1.4); the buttons change it by 10 (between 10 and 500) and
    /// raise ZoomChanged, Setvalue sets it without raising.
    /// </summary>
    public class StatusStripZoomInOut : StatusStrip
    {
        public event EventHandler ZoomChanged;

        private readonly ToolStripStatusLabel lblZoom = new ToolStripStatusLabel();

        public StatusStripZoomInOut()
        {
            ToolStripButton zoomOut = new ToolStripButton("－");
            ToolStripButton zoomIn = new ToolStripButton("＋");
            zoomOut.Click += (sender, e) => Step(-10);
            zoomIn.Click += (sender, e) => Step(10);
            lblZoom.AutoSize = false;
            lblZoom.Width = 50;
            Items.AddRange(new ToolStripItem[] { zoomOut, lblZoom, zoomIn });
        }

        public void Setvalue(float zoom)
        {
            ShowPercent((int)Math.Round(zoom * 100));
        }

        private void Step(int change)
        {
            int percent = Tag == null ? 100 : int.Parse(Tag.ToString());
            ShowPercent(Math.Max(10, Math.Min(500, percent + change)));
            ZoomChanged?.Invoke(this, EventArgs.Empty);
        }

        private void ShowPercent(int percent)
        {
            Tag = percent.ToString();
            lblZoom.Text = percent + "%";
        }
    }
}
