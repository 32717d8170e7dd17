/*
 * On mouse down, adds a 1x1 DrawWinText. On mouse up, if GraphicsList[0] is a DrawWinText, it adds
 * a plain data row (Type "0") with a fixed sample text. It then applies a default font, horizontal
 * layout, auto font size and a 200-unit box width before RefreshImage and Pack.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DrawToolLib
{
	internal class ToolWinText : ToolObject
	{
		public ToolWinText()
		{
			base.Cursor = new Cursor(base.GetType(), "Resources.Text.cur");
		}

		public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
		{
			drawArea.Cursor = base.Cursor;
		}

		public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
		{
			Point p = base.GetEventPointInArea(drawArea, e);
			base.AddNewObject(drawArea, new DrawWinText(p.X, p.Y, 1, 1));
		}

		public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
		{
			DrawWinText drawWinText = null;
			// An empty list or a different object type lands in the empty catch, leaving
			// drawWinText null so that no setup runs.
			try
			{
				drawWinText = (DrawWinText)drawArea.GraphicsList[0];
			}
			catch (Exception)
			{
			}
			if (drawWinText != null)
			{
				Dictionary<string, string> item = new Dictionary<string, string>
				{
					{
						"Type",
						"0"
					},
					{
						"FirstValue",
						"Label Designer"
					}
				};
				drawWinText.DataSourceList.Add(item);
				drawWinText.Font = new Font("Arial", 10f);
				drawWinText.Vertical = false;
				drawWinText.Drawmodel1 = false;
				drawWinText.AngleRound = 0;
				drawWinText.AutoWrap = false;
				drawWinText.AutoFontSize = true;
				drawWinText.BoxWidth = 200;
				drawWinText.RefreshImage();
				drawWinText.Pack();
				base.OnMouseUp(drawArea, e);
			}
		}
	}
}
