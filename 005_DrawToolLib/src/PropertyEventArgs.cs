using System;

namespace DrawToolLib
{
    /// <summary>Asks the property window to show the selection of DrawArea; IsRightMenu also opens it.</summary>
    public class PropertyEventArgs : EventArgs
    {
        public PropertyEventArgs(DrawArea drawArea, bool isRightMenu)
        {
            DrawArea = drawArea;
            IsRightMenu = isRightMenu;
        }

        public DrawArea DrawArea { get; private set; }

        public bool IsRightMenu { get; private set; }
    }
}
