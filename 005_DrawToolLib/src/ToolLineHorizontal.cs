/*
 * On mouse down, adds a DrawLineHorizontal that starts at the clicked canvas point with its end
 * one pixel right and one down.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DrawToolLib
{
	internal class ToolLineHorizontal : ToolLine
	{
		public ToolLineHorizontal()
		{
			Cursor = new Cursor(GetType(), "Resources.Line.cur");
		}

		public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
		{
			Point p = GetEventPointInArea(drawArea, e);
			AddNewObject(drawArea, new DrawLineHorizontal(p.X, p.Y, p.X + 1, p.Y + 1));
		}
	}
}
