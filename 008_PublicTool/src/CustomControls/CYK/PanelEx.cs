using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CustomControls.CYK
{
    /// <summary>
    /// Panel with a rounded border in BorderColor; Radius is the corners' diameter and
    /// RoundeStyle says which corners are rounded.
    /// </summary>
    public class PanelEx : Panel
    {
        public enum RoundStyle
        {
            None,
            All,
            Left,
            Right,
            Top,
            Bottom
        }

        public Color BorderColor { get; set; } = Color.Silver;

        public int Radius { get; set; } = 8;

        public RoundStyle RoundeStyle { get; set; } = RoundStyle.All;

        public PanelEx()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // One pixel less in each direction, so the pen's right and bottom edges fall inside
            // the control.
            Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
            // The diameter is kept between 1 and the shorter side, so every arc fits and AddArc
            // never gets an empty box. For example, Radius 8 on a panel 5 pixels high gives
            // r.Height 4 and d 4.
            int d = System.Math.Max(1, System.Math.Min(Radius, System.Math.Min(r.Width, r.Height)));
            // Left rounds both left corners and Top both top corners; None rounds no corner.
            bool topLeft = RoundeStyle == RoundStyle.All || RoundeStyle == RoundStyle.Left || RoundeStyle == RoundStyle.Top;
            bool topRight = RoundeStyle == RoundStyle.All || RoundeStyle == RoundStyle.Right || RoundeStyle == RoundStyle.Top;
            bool bottomRight = RoundeStyle == RoundStyle.All || RoundeStyle == RoundStyle.Right || RoundeStyle == RoundStyle.Bottom;
            bool bottomLeft = RoundeStyle == RoundStyle.All || RoundeStyle == RoundStyle.Left || RoundeStyle == RoundStyle.Bottom;
            using (GraphicsPath path = new GraphicsPath())
            using (Pen pen = new Pen(BorderColor))
            {
                // The zero-length line puts the square corner point into the path. CloseFigure and
                // the next segment then join the points with straight edges.
                if (topLeft) path.AddArc(r.X, r.Y, d, d, 180, 90); else path.AddLine(r.X, r.Y, r.X, r.Y);
                if (topRight) path.AddArc(r.Right - d, r.Y, d, d, 270, 90); else path.AddLine(r.Right, r.Y, r.Right, r.Y);
                if (bottomRight) path.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90); else path.AddLine(r.Right, r.Bottom, r.Right, r.Bottom);
                if (bottomLeft) path.AddArc(r.X, r.Bottom - d, d, d, 90, 90); else path.AddLine(r.X, r.Bottom, r.X, r.Bottom);
                path.CloseFigure();
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.DrawPath(pen, path);
            }
        }
    }
}
