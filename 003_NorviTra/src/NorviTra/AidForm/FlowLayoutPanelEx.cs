using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace NorviTra.AidForm
{
    public static class FlowLayoutPanelEx
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegistScrollToEndEvent(this FlowLayoutPanel flp, EventHandler onScrollToEnd)
        {
            // Fires on every downward wheel notch, not only when the end is reached, so the
            // handler may run several times per scroll.
            flp.MouseWheel += (sender, e) =>
            {
                //鼠标向下滚动时响应.
                if (e.Delta < 0)
                {
                    if (onScrollToEnd != null)
                    {
                        // The panel is passed as sender and the event args are always null.
                        onScrollToEnd(flp, null);
                    }
                }
            };
        }
    }
}
