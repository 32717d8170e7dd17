using System.Windows.Forms;

namespace DrawToolLib
{
    /// <summary>
    /// 工具基类
    /// A mouse tool of the canvas: DrawArea hands it the left-button presses, moves and releases.
    /// </summary>
    public abstract class ToolBase
    {
        public virtual void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
        }

        public virtual void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
        }

        public virtual void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
        }
    }
}
