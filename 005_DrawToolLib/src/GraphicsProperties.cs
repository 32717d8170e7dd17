using System.Drawing;

namespace DrawToolLib
{
    /// <summary>The pen of the first selected object, as the context menu's Properties reads it.</summary>
    public class GraphicsProperties
    {
        public Color? Color { get; set; }

        public int? PenWidth { get; set; }
    }
}
