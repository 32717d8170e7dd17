/*
 * Places a table on the canvas in three steps. Mouse down adds a 300x300 DrawTable at the click
 * point and hooks its history event. Dragging with the left button moves handle 5 of
 * GraphicsList[0]. Mouse up opens FrmDrawTable: OK applies the chosen rows and columns, and Cancel
 * removes GraphicsList[0]. Both paths switch back to the pointer tool. The handlers assume the
 * table just added is at index 0.
 */
using DrawToolLib.Hepler;
using DrawToolLib.SettingDialog;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DrawToolLib
{
    class ToolTable : ToolObject
    {
        private FrmDrawTable fdt;//设置界面
        private DrawTable dt;
        /// <summary>
        /// Set on mouse down, so history requests from the table are ignored until a table has been
        /// placed.
        /// </summary>
        private DrawArea da;

        public ToolTable()
        {
            Cursor = Cursors.Cross;
        }

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            da = drawArea;

            Point p = GetEventPointInArea(drawArea, e);
            dt = new DrawTable(p.X, p.Y, 300, 300);
            dt.AddCommandToHistoryEvent += AddCommandToHistoryEvent;
            AddNewObject(drawArea, dt);

        }

        //鼠标移动时，对矩形大小进行调整
        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            Point p = GetEventPointInArea(drawArea, e);
            drawArea.Cursor = Cursor;

            if (e.Button == MouseButtons.Left)
            {
                drawArea.GraphicsList[0].MoveHandleTo(p, 5);

                drawArea.Refresh();
                drawArea.GraphicsList.Dirty = true;
            }
        }
        public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
            fdt = new FrmDrawTable();
            fdt.StartPosition = FormStartPosition.CenterParent;
            if (fdt.ShowDialog() == DialogResult.OK)
            {
                dt.Rows = fdt.R;
                dt.Columns = fdt.C;
                dt.dicTabInfo = new Dictionary<List<Point>, TableInfo>();
                // The line-location map is reset and rebuilt so that the grid matches the new row
                // and column counts.
                dt.GetdicLineLoc();
                drawArea.Refresh();
                drawArea.GraphicsList.Dirty = true;
                drawArea.ActiveTool = DrawToolType.Pointer;
                base.OnMouseUp(drawArea, e);
            }
            else
            {
                // On cancel, the table added on mouse down is removed, the tool is released and
                // mouse capture is dropped.
                drawArea.GraphicsList.RemoveAt(0);
                drawArea.ActiveTool = DrawToolType.Pointer;
                drawArea.ReleaseTool();
                drawArea.Capture = false;
                drawArea.Refresh();

            }
        }
        /// <summary>
        /// Snapshots the graphics list before running the table's action, so the recorded history
        /// command can restore the state from before the change.
        /// </summary>
        private void AddCommandToHistoryEvent(Action action)
        {
            if (da != null && action != null)
            {
                CommandChangeState commandChangeState = new CommandChangeState(da.GraphicsList);
                action();
                da.AddCommandToHistory(commandChangeState);
            }
        }
    }
}
