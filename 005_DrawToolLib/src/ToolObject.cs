using System;
using System.Drawing;
using System.Windows.Forms;

namespace DrawToolLib
{
    /// <summary>
    /// A tool that creates an object: the press adds it on top as the only selection, the release
    /// records it for undo, goes back to the pointer and shows the finished object's page.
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
        }

        /// <summary>While the left button is held, drags the given handle of the object just added.</summary>
        protected void DragNewObjectHandle(DrawArea drawArea, MouseEventArgs e, int handleNumber)
        {
            drawArea.Cursor = Cursor;
            if (e.Button == MouseButtons.Left && drawArea.GraphicsList.Count > 0)
            {
                drawArea.GraphicsList[0].MoveHandleTo(GetEventPointInArea(drawArea, e), handleNumber);
                drawArea.Refresh();
            }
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
            drawArea.SetDirty();
        }
    }
}
