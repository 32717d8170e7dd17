// Stands in for what the XAML compiler generates from GuideWin.xaml (WPF markup isn't compiled
// here): the named elements and an InitializeComponent that builds the same window.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SimpleGuide
{
    public partial class GuideWin
    {
        internal GuideWin gw;
        internal Border bor;
        internal Canvas canvas;

        public void InitializeComponent()
        {
            gw = this;
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
            Background = Brushes.Transparent;
            ShowInTaskbar = false;
            ResizeMode = ResizeMode.NoResize;
            Grid grid = new Grid();
            bor = new Border { Background = new SolidColorBrush(Color.FromArgb(0x80, 0, 0, 0)) };
            canvas = new Canvas();
            grid.Children.Add(bor);
            grid.Children.Add(canvas);
            Content = grid;
        }
    }
}
