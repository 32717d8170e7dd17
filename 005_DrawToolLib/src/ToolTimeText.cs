/*
 * On mouse down, adds a 1x1 DrawTimeText. On mouse up, it takes GraphicsList[0], and if that is a
 * DrawTimeText it adds a plain data row (Type "0") holding the current time. It then applies a
 * default font, the yyyy.MM.dd HH:mm:ss format and a 200-unit box width, and rebuilds the image
 * with RefreshImage and Pack.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DrawToolLib
{
	internal class ToolTimeText : ToolObject
	{
		public ToolTimeText()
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
			base.AddNewObject(drawArea, new DrawTimeText(p.X, p.Y, 1, 1));
		}

		public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
		{
			DrawTimeText drawTimeText = null;
			// An empty list or an object of another type throws here; the exception is swallowed,
			// so mouse up does nothing and skips the base handler.
			try
			{
				drawTimeText = (DrawTimeText)drawArea.GraphicsList[0];
			}
			catch (Exception)
			{
			}
			if (drawTimeText != null)
			{
				Dictionary<string, string> item = new Dictionary<string, string>
				{
					{
						"Type",
						"0"
					},
					{
						"FirstValue",
						DateTime.Now.ToString()
					}
				};
				drawTimeText.DataSourceList.Add(item);
				drawTimeText.Font = new Font("Arial", 10f);
				drawTimeText.Vertical = false;
				drawTimeText.Drawmodel1 = false;
				drawTimeText.AngleRound = 0;
				drawTimeText._TimeType = 0;
				drawTimeText.TimeFormat = "yyyy.MM.dd HH:mm:ss";
				drawTimeText.NumberFormat = "123456789";
				drawTimeText.AutoWrap = false;
				drawTimeText.AutoFontSize = true;
				drawTimeText.BoxWidth = 200;
				drawTimeText.RefreshImage();
				drawTimeText.Pack();
				base.OnMouseUp(drawArea, e);
			}
		}
	}
}
