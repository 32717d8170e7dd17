// Stand-in for a DockPanelSuite theme package (no theme package is served here). DockPanelSuite 3.1.1
// refuses to show a DockContent while DockPanel.Theme is its built-in default, whose factories draw
// no tabs or captions. PlainTheme fills every factory: document panes get a row of tabs on top, tool
// windows a caption with the active window's title and, when a pane holds several windows, a row of
// tabs at the bottom. Clicking a tab activates its window (DockPaneStripBase does that through HitTest).
// Auto-hide strips are not drawn; the drag-and-dock indicators are the built-in default theme's.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DockTheme
{
    public class PlainTheme : ThemeBase
    {
        public PlainTheme()
        {
            Extender.DockPaneStripFactory = new Factory();
            Extender.DockPaneCaptionFactory = new Factory();
            Extender.DockWindowFactory = new Factory();
            Extender.DockPaneSplitterControlFactory = new Factory();
            Extender.WindowSplitterControlFactory = new Factory();
            Extender.AutoHideStripFactory = new Factory();
            Extender.AutoHideWindowFactory = new Factory();
            // The drag-and-dock indicators and outline of the built-in default theme work: use them.
            using (var panel = new DockPanel())
            {
                var builtIn = panel.Theme.Extender;
                Extender.DockIndicatorFactory = builtIn.DockIndicatorFactory;
                Extender.DockOutlineFactory = builtIn.DockOutlineFactory;
                Extender.PaneIndicatorFactory = builtIn.PaneIndicatorFactory;
                Extender.PanelIndicatorFactory = builtIn.PanelIndicatorFactory;
            }
        }

        private class Factory : DockPanelExtender.IDockPaneStripFactory, DockPanelExtender.IDockPaneCaptionFactory,
            DockPanelExtender.IDockWindowFactory, DockPanelExtender.IDockPaneSplitterControlFactory,
            DockPanelExtender.IWindowSplitterControlFactory, DockPanelExtender.IAutoHideStripFactory,
            DockPanelExtender.IAutoHideWindowFactory
        {
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane) => new Strip(pane);
            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) => new Caption(pane);
            public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState) => new Window(dockPanel, dockState);
            public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane) => new DockPane.SplitterControlBase(pane);
            public SplitterBase CreateSplitterControl(ISplitterHost host) => new SplitterBase();
            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) => new AutoHideStrip(panel);
            public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel) => new DockPanel.AutoHideWindowControl(panel);
        }

        private class Window : DockWindow
        {
            public Window(DockPanel dockPanel, DockState dockState) : base(dockPanel, dockState) { }
        }

        /// <summary>Tabs side by side: on top of a document pane, at the bottom of a tool-window pane.</summary>
        private class Strip : DockPaneStripBase
        {
            public Strip(DockPane pane) : base(pane)
            {
                SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            }

            private bool IsDocument => Appearance == DockPane.AppearanceStyle.Document;

            protected override int MeasureHeight() =>
                IsDocument || Tabs.Count > 1 ? Font.Height + 8 : 0;

            protected override Rectangle GetTabBounds(Tab tab)
            {
                int x = 2;
                foreach (Tab t in Tabs)
                {
                    int width = TextRenderer.MeasureText(t.Content.DockHandler.TabText ?? "", Font).Width + 16;
                    if (t == tab) return new Rectangle(x, 0, width, Height);
                    x += width;
                }
                return Rectangle.Empty;
            }

            protected override int HitTest(Point point)
            {
                for (int i = 0; i < Tabs.Count; i++)
                    if (GetTabBounds(Tabs[i]).Contains(point)) return i;
                return -1;
            }

            protected override void EnsureTabVisible(IDockContent content) { }

            public override GraphicsPath GetOutline(int index)
            {
                var path = new GraphicsPath();
                var bounds = GetTabBounds(Tabs[index]);
                path.AddRectangle(RectangleToScreen(bounds));
                path.AddRectangle(DockPane.RectangleToScreen(DockPane.ClientRectangle));
                return path;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(SystemColors.Control);
                foreach (Tab tab in Tabs)
                {
                    var bounds = GetTabBounds(tab);
                    bool active = tab.Content == DockPane.ActiveContent;
                    e.Graphics.FillRectangle(active ? SystemBrushes.Window : SystemBrushes.ControlLight, bounds);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                    TextRenderer.DrawText(e.Graphics, tab.Content.DockHandler.TabText, Font, bounds, SystemColors.ControlText,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
            }

            // DockPanelSuite learns which document is active from Windows focus hooks, which Mono
            // lacks: when another document's tab comes to the front, have the panel look again
            // (resuming its layout refreshes the active window).
            protected override void OnRefreshChanges()
            {
                Invalidate();
                DockPanel panel = DockPane.DockPanel;
                if (IsDocument && DockPane.ActiveContent != null && panel.ActiveDocument != DockPane.ActiveContent)
                {
                    panel.SuspendLayout(true);
                    panel.ResumeLayout(true, true);
                }
            }
        }

        /// <summary>The title bar of a tool-window pane: the active window's text.</summary>
        private class Caption : DockPaneCaptionBase
        {
            public Caption(DockPane pane) : base(pane) { }

            protected override int MeasureHeight() => Font.Height + 6;

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(DockPane.IsActivated ? SystemColors.ActiveCaption : SystemColors.InactiveCaption);
                TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, ClientRectangle,
                    DockPane.IsActivated ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }

            protected override void OnRefreshChanges() => Invalidate();
        }

        private class AutoHideStrip : AutoHideStripBase
        {
            public AutoHideStrip(DockPanel panel) : base(panel) { Visible = false; }
            protected override Rectangle GetTabBounds(Tab tab) => Rectangle.Empty;
            protected override IDockContent HitTest(Point point) => null;
            protected override int MeasureHeight() => 0;
            // It covers the whole panel and relies on a window Region to let the panes through,
            // which Mono ignores; it draws nothing, so it stays hidden.
            protected override void SetVisibleCore(bool value) => base.SetVisibleCore(false);
        }
    }
}
