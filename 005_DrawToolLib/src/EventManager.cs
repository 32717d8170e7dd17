using System;

namespace DrawToolLib
{
    /// <summary>
    /// 事件管理
    /// Carries the canvas's events to the main window: show properties, document changed, a tool
    /// finished drawing.
    /// </summary>
    public class EventManager
    {
        public delegate void SetPropertyEventHandler(object sender, PropertyEventArgs e);

        public event SetPropertyEventHandler SetPropertyEvent;

        public event EventHandler DocDirtyEvent;

        public event EventHandler AfterDrawEvent;

        public void SetProperty(object sender, PropertyEventArgs e)
        {
            if (SetPropertyEvent != null)
                SetPropertyEvent(sender, e);
        }

        public void DocDirty(object sender, EventArgs e)
        {
            if (DocDirtyEvent != null)
                DocDirtyEvent(sender, e);
        }

        public void AfterDraw(object sender, EventArgs e)
        {
            if (AfterDrawEvent != null)
                AfterDrawEvent(sender, e);
        }
    }
}
