using System;
using System.Drawing;
using System.Windows.Forms;

namespace DrawToolLib
{
    /// <summary>
    /// A tool that creates an object: the press adds it on top as the only selection, the release
    /// records it for undo and goes back to the pointer.
    /// </summary>
    public abstract class ToolObject : ToolBase
    {
        public Cursor Cursor { get; set; }

        /// <summary>The mouse position in page units.</summary>
        protected Point GetEventPointInArea(DrawArea drawArea, MouseEventArgs e)
        {
            return drawArea.BackTrackMouse(e.Location);
        }

        protected void AddNewObject(DrawArea drawArea, DrawObject o)
        {
            drawArea.GraphicsList.UnselectAll();
            o.SetFirstSelected(true);
            drawArea.GraphicsList.Add(o);
            drawArea.Capture = true;
            drawArea.Refresh();
            drawArea.SetDirty();
        }

        public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
            if (drawArea.GraphicsList.Count == 0)
                return;
            drawArea.GraphicsList[0].Normalize();
            drawArea.AddCommandToHistory(new CommandAdd(drawArea.GraphicsList[0]));
            drawArea.ActiveTool = DrawToolType.Pointer;
            drawArea.Capture = false;
            drawArea.ReleaseTool();
            drawArea.Refresh();
        }
    }
}
