using System.Drawing;
using System.Windows.Forms;

namespace DrawToolLib
{
    /// <summary>
    /// 选择工具
    /// Selects, moves and resizes. A press on a handle of a selected object resizes it; on an
    /// object selects it (Ctrl adds it to the selection) and moves the selection; elsewhere draws
    /// a rubber band that selects what it touches. A move or resize is one undo step.
    /// </summary>
    internal class ToolPointer : ToolBase
    {
        private enum SelectionMode
        {
            None,
            NetSelection,
            Move,
            Size
        }

        private SelectionMode selectMode = SelectionMode.None;
        private DrawObject resizedObject;
        private int resizedObjectHandle;
        private Point lastPoint;
        private Point startPoint;
        private CommandChangeState commandChangeState;
        private bool wasMove;

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            // Each press starts clean, so a command left from an earlier press can never reach the
            // history.
            commandChangeState = null;
            wasMove = false;
            selectMode = SelectionMode.None;
            GraphicsList list = drawArea.GraphicsList;
            Point point = drawArea.BackTrackMouse(e.Location);
            bool control = (Control.ModifierKeys & Keys.Control) == Keys.Control;

            // A handle of a selected, unlocked object: resize it alone.
            foreach (DrawObject o in list.Selection)
            {
                // Above 0 is a handle number and 0 is the object's body; any other value is a
                // miss.
                int handleNumber = o.HitTest(point);
                if (handleNumber > 0 && !o.Lock)
                {
                    selectMode = SelectionMode.Size;
                    resizedObject = o;
                    resizedObjectHandle = handleNumber;
                    // The resized object becomes the only selection. SetFirstSelected is used
                    // because the selection is now empty.
                    list.UnselectAll();
                    o.SetFirstSelected(true);
                    // Taken after the selection changes, so it records the state before the drag.
                    commandChangeState = new CommandChangeState(list);
                    break;
                }
            }

            // An object: select it and move the selection.
            if (selectMode == SelectionMode.None)
            {
                DrawObject hit = null;
                // The first object in list order that is hit wins.
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].HitTest(point) == 0)
                    {
                        hit = list[i];
                        break;
                    }
                }
                if (hit != null)
                {
                    selectMode = SelectionMode.Move;
                    // A press on an object that is already selected keeps the selection, so the
                    // whole group moves.
                    if (!control && !hit.Selected)
                        list.UnselectAll();
                    // Only the first object of an empty selection gets SetFirstSelected.
                    if (list.SelectionCount == 0)
                        hit.SetFirstSelected(true);
                    else
                        hit.Selected = true;
                    commandChangeState = new CommandChangeState(list);
                    drawArea.Cursor = Cursors.SizeAll;
                }
            }

            // Empty space: a rubber band.
            if (selectMode == SelectionMode.None)
            {
                // With Ctrl the band adds to the current selection.
                if (!control)
                    list.UnselectAll();
                selectMode = SelectionMode.NetSelection;
            }

            lastPoint = point;
            startPoint = point;
            // Capture keeps the moves and the release coming to this area while the mouse is
            // outside it.
            drawArea.Capture = true;
            drawArea.Refresh();
        }

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            GraphicsList list = drawArea.GraphicsList;
            Point point = drawArea.BackTrackMouse(e.Location);

            // No button: show the cursor of the handle under the mouse.
            if (e.Button == MouseButtons.None)
            {
                Cursor cursor = null;
                for (int i = 0; i < list.Count; i++)
                {
                    int n = list[i].HitTest(point);
                    if (n > 0)
                    {
                        cursor = list[i].GetHandleCursor(n);
                        break;
                    }
                }
                drawArea.Cursor = cursor ?? Cursors.Default;
                return;
            }
            if (e.Button != MouseButtons.Left)
                return;

            // Deltas are taken from the previous move, not from the press, so Move gets
            // increments. For example, 10,10 then 13,8 moves the objects by 3,-2.
            int dx = point.X - lastPoint.X;
            int dy = point.Y - lastPoint.Y;
            Point oldPoint = lastPoint;
            lastPoint = point;
            // Once set, wasMove stays true until the next press. A click without movement adds no
            // undo step.
            wasMove = wasMove || dx != 0 || dy != 0;

            switch (selectMode)
            {
                case SelectionMode.Size:
                    resizedObject.MoveHandleTo(point, resizedObjectHandle);
                    drawArea.SetDirty();
                    drawArea.Refresh();
                    break;
                case SelectionMode.Move:
                    foreach (DrawObject o in list.Selection)
                    {
                        // Locked objects stay put while the rest of the selection moves.
                        if (!o.Lock)
                            o.Move(dx, dy);
                    }
                    drawArea.Cursor = Cursors.SizeAll;
                    drawArea.SetDirty();
                    drawArea.Refresh();
                    break;
                case SelectionMode.NetSelection:
                    // A reversible frame drawn twice in the same place disappears. The first call
                    // erases the band at its last place and the second draws it at the new one.
                    ControlPaint.DrawReversibleFrame(ScreenRectangle(drawArea, startPoint, oldPoint), Color.Black, FrameStyle.Dashed);
                    ControlPaint.DrawReversibleFrame(ScreenRectangle(drawArea, startPoint, point), Color.Black, FrameStyle.Dashed);
                    break;
            }
        }

        public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
            GraphicsList list = drawArea.GraphicsList;
            if (selectMode == SelectionMode.NetSelection)
            {
                // The last band drawn is erased before selecting.
                ControlPaint.DrawReversibleFrame(ScreenRectangle(drawArea, startPoint, lastPoint), Color.Black, FrameStyle.Dashed);
                Rectangle band = DrawRectangle.GetNormalizedRectangle(startPoint.X, startPoint.Y, lastPoint.X, lastPoint.Y);
                foreach (DrawObject o in list.ToList())
                {
                    if (o.IntersectsWith(band))
                    {
                        // If nothing was selected before the band, the first object it touches
                        // becomes the first selected.
                        if (list.SelectionCount == 0)
                            o.SetFirstSelected(true);
                        else
                            o.Selected = true;
                    }
                }
            }
            if (resizedObject != null)
            {
                // The object is normalized once, when the resize ends, and not on each move.
                resizedObject.Normalize();
                resizedObject = null;
            }
            selectMode = SelectionMode.None;
            drawArea.Capture = false;
            drawArea.Refresh();

            // A band selection never creates a command. A press that only selects without moving
            // adds no undo step.
            if (commandChangeState != null && wasMove)
            {
                // NewState records the state after the drag, next to the state captured on the
                // press.
                commandChangeState.NewState(list);
                drawArea.AddCommandToHistory(commandChangeState);
            }
            commandChangeState = null;
        }

        /// <summary>The band between two page points, in screen coordinates.</summary>
        private static Rectangle ScreenRectangle(DrawArea drawArea, Point p1, Point p2)
        {
            // Page points go back to control coordinates and then to screen coordinates, which
            // DrawReversibleFrame expects.
            Point a = drawArea.PointToScreen(drawArea.TrackMouse(p1));
            Point b = drawArea.PointToScreen(drawArea.TrackMouse(p2));
            return DrawRectangle.GetNormalizedRectangle(a.X, a.Y, b.X, b.Y);
        }
    }
}
