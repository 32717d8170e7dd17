/*
 * On mouse down, adds a DrawLineVertical that starts at the clicked canvas point with its end one
 * pixel right and one down.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DrawToolLib
{
	internal class ToolLineVertical : ToolLine
	{
		public ToolLineVertical()
		{
			Cursor = new Cursor(GetType(), "Resources.Line.cur");
		}

		public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
		{
			Point p = GetEventPointInArea(drawArea, e);
			AddNewObject(drawArea, new DrawLineVertical(p.X, p.Y, p.X + 1, p.Y + 1));
		}
	}
}
