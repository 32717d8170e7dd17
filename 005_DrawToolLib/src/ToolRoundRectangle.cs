/*
 * On mouse down, adds a 1x1 DrawRoundRectangle at the clicked canvas point and uses the
 * solid-rectangle cursor resource.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DrawToolLib
{
	internal class ToolRoundRectangle : ToolRectangle
	{
		public ToolRoundRectangle()
		{
			Cursor = new Cursor(GetType(), "Resources.SolidRectangle.cur");
		}

		public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
		{
			Point p = GetEventPointInArea(drawArea, e);
			AddNewObject(drawArea, new DrawRoundRectangle(p.X, p.Y, 1, 1));
		}
	}
}
