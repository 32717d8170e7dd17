/*
 * On mouse down, adds a 1x1 DrawTriangle at the clicked canvas point and uses the triangle cursor
 * resource.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DrawToolLib
{
	internal class ToolTriangle : ToolRectangle
	{
		public ToolTriangle()
		{
			Cursor = new Cursor(GetType(), "Resources.Triangle.cur");
		}

		public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
		{
			Point p = GetEventPointInArea(drawArea, e);
			AddNewObject(drawArea, new DrawTriangle(p.X, p.Y, 1, 1));
		}
	}
}
