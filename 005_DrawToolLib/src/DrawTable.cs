/*
 * Models a table shape on a drawing canvas as an outer rectangle plus two sets of grid-line
 * offsets: vertical lines measured from the left edge and horizontal lines from the top. Every
 * cell rectangle is derived from those lines. Cells live in a dictionary keyed by the list of grid
 * points (row, column) they cover, so a merged cell is one entry with several points. Clicks
 * toggle cells into a selection, and OperationType then merges, splits, adds or deletes rows and
 * columns through the history callback, after which cell rectangles are recomputed from the lines.
 * Resizing scales the line offsets, handles 9 and 10 drag single lines, and DrawPackage renders
 * borders, lines and wrapped cell text rotated by AngleRound. Selection, structural edits and
 * handle dragging are refused while AngleRound is non-zero, and the state is persisted both to a
 * SerializationInfo and to XML.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml;
using DrawToolLib.DrawObjects;
using DrawToolLib.Hepler;
using DrawToolLib.Hepler.AttributeHepler;

namespace DrawToolLib
{
	/// <summary>
	/// Table drawing object made of cells.
	/// </summary>
	public class DrawTable : DrawObject
	{
		/// <summary>
		/// Outer bounds of the table in canvas coordinates. Every line offset and every cell Rec is
		/// measured from its top-left corner, so moving the table only has to change this value.
		/// </summary>
		private Rectangle rectangle;
		/// <summary>
		/// Receives each structural edit from OperationType as a delegate, and the subscriber is
		/// expected to run it. With no subscriber, the ?.Invoke skips the edit entirely.
		/// LoadFromXML subscribes CommandToHistoryEvent, and the stream methods pass the delegate
		/// along through TableSerializer.
		/// </summary>
		public Action<Action> AddCommandToHistoryEvent;
		/// <summary>
		/// Normalized bounds moved to the rotation pivot; DrawPackage rewrites it on every draw.
		/// </summary>
		private Rectangle rec;
		/// <summary>
		/// Rotation in degrees used for drawing and handle placement; while it is non-zero, clicks,
		/// structural edits and handle dragging return early.
		/// </summary>
		private int angleround;
		/// <summary>
		/// Canvas given to LoadFromXML; CommandToHistoryEvent needs it to record history and runs
		/// nothing while it is null.
		/// </summary>
		private DrawArea drawarea;

		#region Properties

		/// <summary>
		/// GetHandle swaps width and height for any value that is not a multiple of 180, matching
		/// the area DrawPackage covers after its pivot shift.
		/// </summary>
		public int AngleRound
		{
			get { return angleround; }
			set { angleround = value; }
		}
				
		/// <summary>
		/// Gets or sets the rectangle.
		/// </summary>
		/// <value>The rectangle.</value>
		public Rectangle Rectangle
		{
			get { return rectangle; }
			set { rectangle = value; }
		}
		
		/// <summary>
		/// sets the rows.
		/// </summary>
		public int Rows 
		{
            get { return rows; }
            
			// Values below 1 are stored as 1, so GetdicLineLoc never divides the width or height
			// by zero.
			set { rows = value;
				if (rows < 1) rows = 1;
			}
		}
		
		/// <summary>
		/// sets the cols.
		/// </summary>
		public int Columns 
		{
            get { return columns; }
            set
            {
                // Same clamp as Rows: at least one column, so the even split in GetdicLineLoc
                // always has a divisor.
                columns = value;
			    if (columns < 1) columns = 1;
            
            }
			
		}

        #endregion
        #region Constructors

		/// <summary>
		/// Starts as a 1x1 table at the origin; Clone builds its copy from this and then overwrites
		/// the bounds and the other state.
		/// </summary>
		public DrawTable()
			: this(0, 0, 1, 1) { }
		
		/// <summary>
		/// Used only by GetdicLineLoc to split the bounds evenly; adding or deleting rows and
		/// columns changes the line sets but leaves these counts as they were.
		/// </summary>
		private int rows = 1;
		private int columns = 1;
		
        /// <summary>
        /// Cells of the table. Each key lists the grid points a cell covers, with Point.X as the
        /// row index and Point.Y as the column index, so a merged cell has several points. List
        /// keys compare by reference, which is why code that finds a cell by position matches on
        /// Key[0] instead of building a new list.
        /// </summary>
        public Dictionary<List<Point>, TableInfo> dicTabInfo = new Dictionary<List<Point>, TableInfo>();
		
		/// <summary>
		/// Vertical lines as x offsets from the table's left edge; n lines make n+1 columns. The
		/// bool marks the line grabbed for dragging, as set by LineJudge. Index-based helpers treat
		/// the key at enumeration position i as the i-th line from the left.
		/// </summary>
		public Dictionary<float, bool> dicLineLocW = new Dictionary<float, bool>();
		
		/// <summary>
		/// Horizontal lines as y offsets from the table's top edge, with the same layout as
		/// dicLineLocW: n lines make n+1 rows, the bool is the drag flag, and enumeration position
		/// stands for order from the top.
		/// </summary>
		public Dictionary<float, bool> dicLineLocH = new Dictionary<float, bool>();
		
		/// <summary>
		/// Current cell selection. RecordClick fills it with the same key and TableInfo instances
		/// that dicTabInfo holds, so a change to a selected value shows in the table. OperationType
		/// reads it and normally clears it afterwards.
		/// </summary>
		public Dictionary<List<Point>, TableInfo> ListTableInfo = new Dictionary<List<Point>, TableInfo>();
		
		/// <summary>
		/// Sets the bounds field by field, names the object "Table" and runs the base Initialize;
		/// lines and cells stay empty until GetdicLineLoc or a load fills them.
		/// </summary>
		public DrawTable(int x, int y, int width, int height)
		{
			rectangle.X = x;
			rectangle.Y = y;
			rectangle.Width = width;
			rectangle.Height = height;
			KeyName = "Table";
			Initialize();
        }
        #endregion
        #region Functions  
        /// <summary>
        /// Write-only trigger: the assigned value chooses merge, split, add row, add column, delete
        /// row or delete column. The edit runs only inside the delegate handed to
        /// AddCommandToHistoryEvent, so the subscriber can snapshot state before running it. A
        /// rotated table ignores the assignment.
        /// </summary>
        public int OperationType
        {
            set
            {
                if (AngleRound != 0) return;
                AddCommandToHistoryEvent?.Invoke(delegate()
                {
                /*
                 * 0 --- 合并单元格
                 * 1 --- 拆分单元格
                 * 2 --- 增加行
                 * 3 --- 增加列
                 * 4 --- 删除行
                 * 5 --- 删除列
                 */
                switch (value)
                {
                    // Merging needs at least two selected cells. Selected merged cells are split
                    // first and the bounding rectangle of the selection is taken. Any other merged
                    // cell overlapping that rectangle is pulled in and split too. Every cell
                    // overlapping the final rectangle is then replaced by one cell carrying the
                    // first selected cell's TableInfo.
                    case 0:
                        if (ListTableInfo.Count > 1)
                        {
                            GetDicTabInfo();
                            // Taken before the rectangle is widened, so the merged cell keeps the
                            // text and format of the first selected cell, or of its top-left part
                            // if that cell was a merged one split just above.
                            TableInfo ti = ListTableInfo.First().Value;
                            RectangleF selectRec;
                            // True means merged cells outside the selection overlapped the
                            // rectangle and were added. Splitting them and measuring again lets
                            // the new cell cover their full extent. Example: with 50-unit cells in
                            // 2 rows and 3 columns, a merged cell over (0,1),(0,2), and (0,0) and
                            // (1,1) selected, the first rectangle (0,0,100,100) overlaps that
                            // merged cell, and the second pass widens it to (0,0,150,100).
                            if (SelectedMaxRectangleF(out selectRec))
                            {
                                GetDicTabInfo();
                                SelectedMaxRectangleF(out selectRec);
                            }
                                
                            ti.Rec = selectRec;
                            List<Point> points = new List<Point>();
                            // RectangleF.IntersectsWith needs a positive overlap, so neighbours
                            // that only share an edge with the merged rectangle are not taken in.
                            foreach (var t in dicTabInfo)
                            {
                                if (ti.Rec.IntersectsWith(t.Value.Rec))
                                {
                                    points.Add(t.Key[0]);
                                }
                            }
                            for (int i = 0; i < points.Count; i++)
                            {
                                // Each overlapping cell is removed by matching its first point,
                                // because a new list with equal points would not match the
                                // reference-compared keys.
                                var k = dicTabInfo.Where(it => it.Key.Count > 0 && it.Key[0].X == points[i].X && it.Key[0].Y == points[i].Y).FirstOrDefault();
                                if(k.Key != null) dicTabInfo.Remove(k.Key);
                            }
                            // Points are gathered in dicTabInfo enumeration order;
                            // RetrieveRectangleFs only uses their minimum and maximum rows and
                            // columns, so the order does not change the rectangle.
                            dicTabInfo.Add(points, ti);
                        }
                        break;
                    case 1:
                        // Splitting happens only when exactly one cell is selected and it covers
                        // several points. The entry is removed from dicTabInfo by its first point.
                        // GetDicTabInfo then adds one single cell per covered point, and only the
                        // top-left one keeps a clone of the merged cell's TableInfo.
                        if (ListTableInfo.Count == 1 && ListTableInfo.FirstOrDefault().Key.Count != 1)
                        {
                            var k = dicTabInfo.Where(it => it.Key.Count > 0 && it.Key[0].X == ListTableInfo.FirstOrDefault().Key[0].X && it.Key[0].Y == ListTableInfo.FirstOrDefault().Key[0].Y).FirstOrDefault();
                            if (k.Key != null) dicTabInfo.Remove(k.Key);
                            GetDicTabInfo();
                        }

                    break;
                    case 2:
                        var a = rectangle.Height;
                        dicLineLocH.Add(a, false);
                        var height = RetrieveHeight(dicLineLocH.Count - 1);
                        // j runs up to dicLineLocW.Count inclusive because n vertical lines make
                        // n+1 columns. The new row's index equals the horizontal line count after
                        // the add.
                        for (int j = 0; j <= dicLineLocW.Count; j++)
                        {
                            List<Point> newPoint = new List<Point>();
                            newPoint.Add(new Point(dicLineLocH.Count, j));
                            TableInfo newTable = new TableInfo();
                            var width = RetrieveWidth(j);
                            newTable.Rec = new RectangleF(j == 0 ? 0 : GetDictionaryKeyByIndex(j - 1, dicLineLocW), rectangle.Height, width, height);
                            dicTabInfo.Add(newPoint, newTable);
                        }
                        // The bounds grow by the row height cast to int, so any fraction of the
                        // height is dropped here.
                        rectangle = new Rectangle(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height + (int)height);
                        break;
                    // Mirror of adding a row. The old right edge becomes a vertical line, the new
                    // column copies the width of the last column, and one cell per row is added at
                    // column index dicLineLocW.Count before the width grows.
                    case 3:
                        var b = rectangle.Width;
                        dicLineLocW.Add(b, false);
                        var width1 = RetrieveWidth(dicLineLocW.Count - 1);
                        for (int i = 0; i <= dicLineLocH.Count; i++)
                        {
                            List<Point> newPoint = new List<Point>();
                            newPoint.Add(new Point(i, dicLineLocW.Count));
                            TableInfo ti = new TableInfo();
                            var height1 = RetrieveHeight(i);
                            ti.Rec = new RectangleF(rectangle.Width, i == 0 ? 0 : GetDictionaryKeyByIndex(i - 1, dicLineLocH), width1, height1);
                            dicTabInfo.Add(newPoint, ti);
                        }
                        rectangle = new Rectangle(rectangle.X, rectangle.Y, rectangle.Width + (int)width1, rectangle.Height);

                        break;
                    case 4:
                        if (ListTableInfo.Count == 1)
                        {
                            // A table of one row has no horizontal line; deleting its row is
                            // refused like deleting every row below.
                            if (dicLineLocH.Count == 0) return;
                            var keys = ListTableInfo.FirstOrDefault().Key;
                            Dictionary<List<Point>, TableInfo> newDic = new Dictionary<List<Point>, TableInfo>();
                            Dictionary<float, bool> newdic2 = new Dictionary<float, bool>(dicLineLocH);
                            var minX1 = keys[0].X;
                            // The loop replaces these start values.
                            var minY1 = minX1 == 0 ? 0 : dicLineLocH.ElementAt(0).Key;
                            var maxX1 = keys[0].X;
                            var maxY1 = dicLineLocH.ElementAt(0).Key;
                            // Rows are scanned in ascending order, so the first matching row sets
                            // minX1 and minY1 (its top) and the last sets maxX1 and maxY1 (its
                            // bottom). For each covered row one line leaves the copy: the line
                            // below it, or for the last row the line above. This keeps the line
                            // count one below the row count.
                            for (int k = 0; k <= dicLineLocH.Count; k++)
                            {
                                foreach (var j in keys)
                                {
                                    if (j.X == k)
                                    {
                                        newdic2.Remove(dicLineLocH.ElementAt(k == dicLineLocH.Count ? k - 1 : k).Key);
                                        if (minX1 >= k)
                                        {
                                            minX1 = k;
                                            minY1 = minX1 == 0 ? 0 : dicLineLocH.ElementAt(k - 1).Key;
                                        }
                                        if (maxX1 <= k)
                                        {
                                            maxX1 = k;
                                            maxY1 = k == dicLineLocH.Count ? Rectangle.Height : dicLineLocH.ElementAt(k).Key;
                                        }
                                    }
                                }

                            }
                            // Deleting every row changes nothing. Returning here exits the
                            // delegate before the ListTableInfo.Clear at its end, so the selection
                            // is kept.
                            if (minX1 == 0 && maxX1 == dicLineLocH.Count) return;
                            // The table shrinks by the height of the removed band, maxY1 - minY1.
                            rectangle = new Rectangle(rectangle.X, rectangle.Y, rectangle.Width, (int)(rectangle.Height - maxY1 + minY1));
                            dicLineLocH.Clear();
                            // Lines at or above the band's top edge stay put, and lines below it
                            // move up by the band's height.
                            for (int k = 0; k < newdic2.Count; k++)
                            {
                                var kk = newdic2.ElementAt(k).Key;
                                if (kk <= minY1)
                                {
                                    dicLineLocH.Add(kk, false);
                                    continue;
                                }
                                else
                                {
                                    dicLineLocH.Add(kk - maxY1 + minY1, false);
                                    continue;  
                                }
                            }
                            // Points in deleted rows are dropped, and points below the band move
                            // up by the number of deleted rows, maxX1 - minX1 + 1; for example,
                            // deleting rows 1 and 2 turns row 4 into row 2. Cells left with no
                            // points vanish. The rest, including merged cells that lost a row, get
                            // rectangles recomputed from the new lines.
                            foreach (var j in dicTabInfo)
                            {
                                var cellPoints = j.Key;
                                var cellInfo = j.Value;
                                List<Point> newList = new List<Point>();
                                for (int k = 0; k < cellPoints.Count; k++)
                                {
                                    if (!IsEquation(keys, cellPoints[k].X, true))
                                    {
                                        if (cellPoints[k].X < minX1)
                                        {
                                            newList.Add(cellPoints[k]);
                                        }
                                        else if (cellPoints[k].X > maxX1)
                                        {
                                            newList.Add(new Point(cellPoints[k].X - maxX1 + minX1 - 1, cellPoints[k].Y));
                                        }
                                    }
                                }
                                if (newList.Count == 0) continue;
                                cellInfo.Rec = RetrieveRectangleFs(newList);
                                newDic.Add(newList, cellInfo);
                            }
                            dicTabInfo = newDic;
                        }
                        break;
                    case 5:
                        if (ListTableInfo.Count == 1)
                        {
                            if (dicLineLocW.Count == 0) return;
                            var keys = ListTableInfo.FirstOrDefault().Key;
                            Dictionary<List<Point>, TableInfo> newDic = new Dictionary<List<Point>, TableInfo>();
                            Dictionary<float, bool> newdic2 = new Dictionary<float, bool>(dicLineLocW);
                            var minX1 = keys[0].Y;
                            var minY1 = minX1 == 0 ? 0 : dicLineLocW.ElementAt(0).Key;
                            var maxX1 = keys[0].Y;
                            var maxY1 = dicLineLocW.ElementAt(0).Key;
                            for (int k = 0; k <= dicLineLocW.Count; k++)
                            {
                                foreach (var j in keys)
                                {
                                    if (j.Y == k)
                                    {
                                        newdic2.Remove(dicLineLocW.ElementAt(k == dicLineLocW.Count ? k - 1 : k).Key);
                                        if (minX1 >= k)
                                        {
                                            minX1 = k;
                                            minY1 = minX1 == 0 ? 0 : dicLineLocW.ElementAt(k - 1).Key;
                                        }
                                        if (maxX1 <= k)
                                        {
                                            maxX1 = k;
                                            maxY1 = k == dicLineLocW.Count ? Rectangle.Width : dicLineLocW.ElementAt(k).Key;
                                        }
                                    }
                                }

                            }
                            if (minX1 == 0 && maxX1 == dicLineLocW.Count) return;
                            rectangle = new Rectangle(rectangle.X, rectangle.Y, (int)(rectangle.Width - maxY1 + minY1), rectangle.Height);
                            dicLineLocW.Clear();
                            for (int k = 0; k < newdic2.Count; k++)
                            {
                                var kk = newdic2.ElementAt(k).Key;
                                if (kk <= minY1)
                                {
                                    dicLineLocW.Add(kk, false);
                                    continue;
                                }
                                else
                                {
                                    dicLineLocW.Add(kk - maxY1 + minY1, false);
                                    continue;  
                                }
                            }
                            foreach (var j in dicTabInfo)
                            {
                                var cellPoints = j.Key;
                                var cellInfo = j.Value;
                                List<Point> newList = new List<Point>();
                                for (int k = 0; k < cellPoints.Count; k++)
                                {
                                    if (!IsEquation(keys, cellPoints[k].Y, false))
                                    {
                                        if (cellPoints[k].Y < minX1)
                                        {
                                            newList.Add(cellPoints[k]);
                                        }
                                        else if (cellPoints[k].Y > maxX1)
                                        {
                                            newList.Add(new Point(cellPoints[k].X, cellPoints[k].Y - maxX1 + minX1 - 1));
                                        }
                                    }
                                }
                                if (newList.Count == 0) continue;
                                cellInfo.Rec = RetrieveRectangleFs(newList);
                                newDic.Add(newList, cellInfo);
                            }
                            dicTabInfo = newDic;
                        }
                        break;
                    default:
                        break;
                }
                // Reached by every case that does not return early, so the selection is emptied
                // after a completed edit.
                ListTableInfo.Clear();
                });
            }
        }
        
        /// <summary>
        /// True when any point in keyPoints has a row index (isRow) or a column index equal to x;
        /// the delete cases use it to drop every point lying in a deleted row or column.
        /// </summary>
        private bool IsEquation(List<Point> keyPoints,int x,bool isRow = true)
        {
            foreach (var y in keyPoints)
            {
                if (isRow)
                {
                    if (x == y.X)
                    {
                        return true;
                    }
                }
                else
                {
                    if (x == y.Y)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// With several cells selected, the selection is merged. For an unrotated table the
        /// selection is then emptied, and the refresh repaints over the outlines FillRec drew
        /// directly on the control.
        /// </summary>
        public void ShowEditor(DrawArea drawarea, Point p) 
		{
			if (AngleRound != 0) return;
			if (ListTableInfo.Count > 1){
				OperationType = 0;
			}
			ListTableInfo.Clear();
			drawarea.Refresh();

		}
		
        /// <summary>
        /// Replaces each merged cell in the selection with single cells, in both dicTabInfo and the
        /// selection, so that afterwards the selection holds only single cells. The top-left point
        /// is the smallest row and, within that row, the smallest column; for example
        /// [(1,2),(1,3),(2,2)] gives (1,2). Only that cell inherits a clone of the merged
        /// TableInfo, and the others start empty.
        /// </summary>
        private void GetDicTabInfo()
        {
            Dictionary<List<Point>, TableInfo> dicNew = new Dictionary<List<Point>, TableInfo>();
            foreach (var item in ListTableInfo)
            {
                // A single cell stays selected as it is.
                if (item.Key.Count == 1) { dicNew.Add(item.Key, item.Value); continue; }
                // The merged entry leaves dicTabInfo here; its points come back below as new
                // single-point keys.
                dicTabInfo.Remove(item.Key);
                int X = 100;
                int Y = 100;
                for (int i = 0; i < item.Key.Count; i++)
                {
                    if (item.Key[i].X < X)
                    {
                        X = item.Key[i].X;
                        continue;
                    }
                }
                for (int i = 0; i < item.Key.Count; i++)
                {
                    if (item.Key[i].X == X)
                    {
                        if (item.Key[i].Y < Y)
                        {
                            Y = item.Key[i].Y;
                            continue;
                        }
                    }
                }
                // Each point's Rec comes from the lines through RetrieveRectangleF. The same
                // TableInfo instance goes into both dictionaries, so later edits through the
                // selection reach the table.
                for (int i = 0; i < item.Key.Count; i++)
                {
                    TableInfo t;
                    if (item.Key[i].X == X && item.Key[i].Y == Y) t = item.Value.Clone();
                    else t = new TableInfo();
                    int x = item.Key[i].X;
                    int y = item.Key[i].Y;
                    t.Rec = RetrieveRectangleF(x, y);
                    List<Point> dicPoint = new List<Point>();
                    dicPoint.Add(new Point(x, y));
                    dicNew.Add(dicPoint, t);
                    dicTabInfo.Add(dicPoint, t);
                }
            }
            ListTableInfo = dicNew;
        }
		
		/// <summary>
		/// p is shifted into table-relative coordinates; Point is a value type, so the caller's
		/// point is unchanged. The first cell whose Rec contains it is toggled in the selection:
		/// outlined blue when added, black when removed. The loop stops at that cell.
		/// </summary>
		public void RecordClick(DrawArea drawarea,Point p) 
		{
			if (AngleRound != 0) return;
			p.Offset(-rectangle.X, -rectangle.Y);
			foreach (var item in dicTabInfo) {
				TableInfo t = item.Value;
				if (t.Rec.Contains(p))
				{
					if (!ListTableInfo.ContainsKey(item.Key))
					{
						// FillRec takes integer rectangles, so the cell Rec is rounded to whole
						// units first.
						FillRec(drawarea, Rectangle.Round(t.Rec),true);
						ListTableInfo.Add(item.Key, t);
					}
					else
					{
						FillRec(drawarea, Rectangle.Round(t.Rec),false);
						ListTableInfo.Remove(item.Key);
					}
					break;
				}
			}

        }

        /// <summary>
        /// Draws straight onto the control through CreateGraphics, so the outline lasts only until
        /// the next repaint. The cell rectangle is scaled by Zoom, offset by the canvas start plus
        /// the zoomed table position, inset by half the pen width and shrunk by a whole pen width
        /// to keep it inside the border. Example: Zoom 2, pen 1, StartX 5, table X 100, cell X 10
        /// width 50 gives left 225.5 and width 99.
        /// </summary>
        private void FillRec(DrawArea drawarea, Rectangle rec,bool isSelected = true)
        {
            if(drawarea == null) return;
            float startX = (float)drawarea.pictureArea.StartX + rectangle.X * drawarea.Zoom;//得到图形在绘图板上的StartX坐标
            float startY = (float)drawarea.pictureArea.StartY + rectangle.Y * drawarea.Zoom;//得到图形在绘图板上的StartY坐标
            Graphics g = drawarea.CreateGraphics();
            float penWidth = DrawPen.Width;
            RectangleF r = new RectangleF(rec.X * drawarea.Zoom + startX + penWidth / 2, rec.Y * drawarea.Zoom + startY + penWidth / 2, rec.Width * drawarea.Zoom - penWidth, rec.Height * drawarea.Zoom - penWidth);
            if (isSelected)
                g.DrawRectangles(new Pen(Color.FromArgb(84,135,223), penWidth), new RectangleF[] { r });
            else
                g.DrawRectangles(new Pen(Color.Black, penWidth), new RectangleF[] { r });
        }
				
		/// <summary>
		/// Return a clone of the object.
		/// </summary>
		/// <returns></returns>
		public override DrawObject Clone()
		{
			// Bounds, rotation, row and column counts and both line sets go into the new object,
			// with the line sets in new dictionaries. Each cell gets a new TableInfo filled
			// property by property, but its key list is the original's instance. The selection is
			// not carried over, and the clone shares the history callback.
			DrawTable drawobject = new DrawTable();

			drawobject.rectangle = this.rectangle;
			drawobject.AngleRound = this.AngleRound;
            drawobject.dicLineLocW = new Dictionary<float, bool>(dicLineLocW);
            drawobject.dicLineLocH = new Dictionary<float, bool>(dicLineLocH);
			drawobject.Rows = this.Rows;
			drawobject.Columns = this.Columns;
            foreach (var item in dicTabInfo)
            {
                TableInfo table = new TableInfo();
                table.Rec = item.Value.Rec;
                table.Font = item.Value.Font;
                table.TxtColor = item.Value.TxtColor;
                table.Text = item.Value.Text;
                table.TxtLocStyle = item.Value.TxtLocStyle;
                table.RowSpacing = item.Value.RowSpacing;
                table.WordSpacing = item.Value.WordSpacing;
                table.MirrorImage = item.Value.MirrorImage;
                table.AntiBlack = item.Value.AntiBlack;
                table.DataType = item.Value.DataType;
                table.DataFormat = item.Value.DataFormat;
                table.NumberFormat = item.Value.NumberFormat;
                table.DataSourceList = item.Value.DataSourceList;
                drawobject.dicTabInfo.Add(item.Key, table);
            }
            FillDrawObjectFields(drawobject);
            drawobject.AddCommandToHistoryEvent = AddCommandToHistoryEvent;
            return drawobject;
		}
		
        //通过总rectangle对画线及小文本进行划分
		public void GetdicLineLoc()
        {
            // Lines split the normalized bounds evenly with integer division, so leftover units
            // end up in the last column or row. Example: width 100 and 3 columns give a step of
            // 33, lines at 33 and 66, and a last column 34 wide. Old lines are discarded first.
            var newrectangle = DrawRectangle.GetNormalizedRectangle(Rectangle);
            dicLineLocW.Clear();
            int width = newrectangle.Width / columns;
            for (int i = 1; i <= columns - 1; i++)
            {
                dicLineLocW.Add(width * i, false);
            }
            dicLineLocH.Clear();
            int height = newrectangle.Height / rows;
            for (int i = 1; i <= rows - 1; i++)
            {
                dicLineLocH.Add(height * i, false);
            }
            // When cells already exist, GetRecList only recomputes their rectangles from the new
            // lines; grid cells are generated only when dicTabInfo is empty.
            GetRecList(dicTabInfo);
		}
		
		/// <summary>
		/// Needs a non-empty selection. The rectangle runs from the smallest selected X and Y to
		/// the far edge of the cell with the greatest X (using its width) and the greatest Y (using
		/// its height). For example, (0,0,50,30) and (50,30,40,20) give (0,0,90,50). Merged cells
		/// overlapping it are then added to the selection, and the result is true if any were.
		/// </summary>
		private bool SelectedMaxRectangleF(out RectangleF rectangleF)
		{
            bool res = false;
            TableInfo ti1 = ListTableInfo.FirstOrDefault().Value;
            var minX = ti1.Rec.X;
            var maxX = ti1.Rec.X;
            var minY = ti1.Rec.Y;
            var maxY = ti1.Rec.Y;
            float width = ti1.Rec.Width;
            float height = ti1.Rec.Height;
            foreach (var item in ListTableInfo)
            {
                minX = minX < item.Value.Rec.X ? minX : item.Value.Rec.X;
                minY = minY < item.Value.Rec.Y ? minY : item.Value.Rec.Y;
                if (maxX < item.Value.Rec.X)
                {
                    width = item.Value.Rec.Width;
                    maxX = item.Value.Rec.X;
                }
                if (maxY < item.Value.Rec.Y)
                {
                    height = item.Value.Rec.Height;
                    maxY = item.Value.Rec.Y;
                }
            }
			rectangleF = new RectangleF(minX,minY,maxX - minX + width,maxY - minY + height);
			
			// Only merged cells are added here; single cells inside the rectangle are picked up by
			// the merge step itself.
			foreach (var item in dicTabInfo) {
				if (rectangleF.IntersectsWith(item.Value.Rec))
                {
                    if (item.Key.Count > 1)
                    {
                        ListTableInfo.Add(item.Key, item.Value);
                        res = true; }
				} 
			}
            return res;
        }
		
        //计算当前编辑的小文本的Rectangle
        private RectangleF RetrieveRectangleF(int pointx, int pointy)
        {
            float width = 0;
            float height = 0;
            width = RetrieveWidth(pointy);
            height = RetrieveHeight(pointx);
            return new RectangleF(pointy == 0 ? 0 : GetDictionaryKeyByIndex(pointy - 1, dicLineLocW),
                                  pointx == 0 ? 0 : GetDictionaryKeyByIndex(pointx - 1, dicLineLocH), width, height);
        }
        
        private RectangleF RetrieveRectangleFs(List<Point> dicPoint)
        {

            int minX = dicPoint[0].X;
            int maxX = dicPoint[0].X;
            int minY = dicPoint[0].Y;
            int maxY = dicPoint[0].Y;
            float x = 0;
            float y = 0;
            float width = 0;
            float height = 0;
            for (int i = 1; i < dicPoint.Count; i++)
            {
                minX = minX <= dicPoint[i].X ? minX : dicPoint[i].X;
                maxX = maxX <= dicPoint[i].X ? dicPoint[i].X : maxX;
                minY = minY <= dicPoint[i].Y ? minY : dicPoint[i].Y;
                maxY = maxY <= dicPoint[i].Y ? dicPoint[i].Y : maxY;
            }
            x = minY == 0 ? 0 : GetDictionaryKeyByIndex(minY - 1, dicLineLocW);
            y = minX == 0 ? 0 : GetDictionaryKeyByIndex(minX - 1, dicLineLocH);
            width = (maxY == dicLineLocW.Count ? rectangle.Width : dicLineLocW.ElementAt(maxY).Key) - x;
            height = (maxX == dicLineLocH.Count ? rectangle.Height : dicLineLocH.ElementAt(maxX).Key) - y;
            return new RectangleF(x, y, width, height);
        }

        //缺某个索引，表示跟前一个的差，或者跟总的差
        private float RetrieveWidth(int pointy)
        {
            if (pointy == 0)
            {
                if (dicLineLocW.Count == 0)
                {
                    return Rectangle.Width;
                }
                return dicLineLocW.ElementAt(pointy).Key;
            }
            else if (pointy < dicLineLocW.Count)
            {
                return dicLineLocW.ElementAt(pointy).Key - dicLineLocW.ElementAt(pointy - 1).Key;
            }
            else
            {
                return rectangle.Width - dicLineLocW.ElementAt(pointy - 1).Key;
            }
        }
        private float RetrieveHeight(int pointx)
        {
            // Row heights from the horizontal lines, in the same way as column widths: the top row
            // ends at the first line, middle rows span two lines, and the bottom row ends at the
            // table's height.
            if (pointx == 0)
            {
                if (dicLineLocH.Count == 0)
                {
                    return Rectangle.Height;
                }
                return dicLineLocH.ElementAt(pointx).Key;
            }
            else if (pointx < dicLineLocH.Count)
            {
                return dicLineLocH.ElementAt(pointx).Key - dicLineLocH.ElementAt(pointx - 1).Key;
            }
            else
            {
                return rectangle.Height - dicLineLocH.ElementAt(pointx - 1).Key;
            }
        }
        
        //这个是通过画线 来绘制 每个表格的rectangle，表格中的格子用二维数组来表示
        private void GetRecList(Dictionary<List<Point>, TableInfo> dicLittleTab)
        {
            // With existing cells, each Rec is recomputed from the current lines:
            // RetrieveRectangleF for single cells and RetrieveRectangleFs for merged ones,
            // updating the TableInfo objects in place. With no cells, a full grid of single cells
            // is created, one per row and column pair; the four branches cover which line sets are
            // empty.
            if (dicLittleTab.Count != 0)
            {

                foreach (var item in dicLittleTab)
                {
                    List<Point> dicPoint = item.Key;
                    if (dicPoint.Count == 1)
                    {
                        int pointx = dicPoint[0].X;
                        int pointy = dicPoint[0].Y;
                        dicLittleTab[item.Key].Rec = RetrieveRectangleF(pointx, pointy);
                        continue;
                    }
                    dicLittleTab[item.Key].Rec = RetrieveRectangleFs(dicPoint);
                }
            }
            else
            {
                //两个都没有画线 则按照1,1表示，一行一列
                float sumWidth = 0;
                if (dicLineLocW.Count == 0 && dicLineLocH.Count == 0)
                {
                    List<Point> newPoint = new List<Point>();
                    newPoint.Add(new Point(0, 0));
                    TableInfo newTableInfo = dicTabInfo.ContainsKey(newPoint) ? dicTabInfo[newPoint] : new TableInfo();
					
                    newTableInfo.Rec = new RectangleF(0, 0, rectangle.Width, rectangle.Height);
					if (!dicLittleTab.ContainsKey(newPoint))
					       dicLittleTab.Add(newPoint, newTableInfo);
					else
				           dicLittleTab[newPoint] = newTableInfo;
                }
                else if (dicLineLocW.Count == 0)
                {
                    for (int i = 0; i <= dicLineLocH.Count; i++)
                    {
                        float height = i != dicLineLocH.Count ? dicLineLocH.ElementAt(i).Key - sumWidth : rectangle.Height - dicLineLocH.ElementAt(i - 1).Key;
                        sumWidth += height;
                        List<Point> newPoint = new List<Point>();
                        newPoint.Add(new Point(i, 0));
                        TableInfo newTableInfo = dicTabInfo.ContainsKey(newPoint) ? dicTabInfo[newPoint] : new TableInfo();
                        newTableInfo.Rec = new RectangleF(0, i == 0 ? 0 : Convert.ToInt32(dicLineLocH.ElementAt(i - 1).Key), rectangle.Width, height);
						if (!dicLittleTab.ContainsKey(newPoint))
						     dicLittleTab.Add(newPoint, newTableInfo);
						else
					       dicLittleTab[newPoint] = newTableInfo;
                    }
                }
                else if (dicLineLocH.Count == 0)
                {
                    float sumHeight = 0;
                    for (int j = 0; j <= dicLineLocW.Count; j++)
                    {
                        // sumHeight adds up the column widths so far in the same way, so line j
                        // minus the sum is column j's width, and the last column ends at the
                        // table's right edge.
                        float width = j != dicLineLocW.Count ? dicLineLocW.ElementAt(j).Key - sumHeight : rectangle.Width - dicLineLocW.ElementAt(j - 1).Key;

                        sumHeight += width;
                        List<Point> newPoint = new List<Point>();
                        newPoint.Add(new Point(0, j));
                        TableInfo newTableInfo = dicTabInfo.ContainsKey(newPoint) ? dicTabInfo[newPoint] : new TableInfo();
                        newTableInfo.Rec = new RectangleF(j == 0 ? 0 : Convert.ToInt32(dicLineLocW.ElementAt(j - 1).Key), 0, width, rectangle.Height);
                        if (!dicLittleTab.ContainsKey(newPoint))
                            dicLittleTab.Add(newPoint, newTableInfo);
                        else
                            dicLittleTab[newPoint] = newTableInfo;
                    }
                }

                else
                {
                    // Rows form the outer loop and columns the inner one, with sumHeight reset for
                    // each row, so every row repeats the same column widths.
                    for (int i = 0; i <= dicLineLocH.Count; i++)
                    {
                        float height = i != dicLineLocH.Count ? dicLineLocH.ElementAt(i).Key - sumWidth : rectangle.Height - dicLineLocH.ElementAt(i - 1).Key;
                        sumWidth += height;
                        float sumHeight = 0;
                        for (int j = 0; j <= dicLineLocW.Count; j++)
                        {
                            float width = j != dicLineLocW.Count ? dicLineLocW.ElementAt(j).Key - sumHeight : rectangle.Width - dicLineLocW.ElementAt(j - 1).Key;

                            sumHeight += width;
                            List<Point> newPoint = new List<Point>();
                            newPoint.Add(new Point(i, j));
                            TableInfo newTableInfo = dicTabInfo.ContainsKey(newPoint) ? dicTabInfo[newPoint] : new TableInfo();
                            newTableInfo.Rec = new RectangleF(j == 0 ? 0 : Convert.ToInt32(dicLineLocW.ElementAt(j - 1).Key), i == 0 ? 0 : Convert.ToInt32(dicLineLocH.ElementAt(i - 1).Key), width, height);
							if (!dicLittleTab.ContainsKey(newPoint))
							     dicLittleTab.Add(newPoint, newTableInfo);
							else
						         dicLittleTab[newPoint] = newTableInfo;
						}
					}
                }
            }
        }
        
		private float GetDictionaryKeyByIndex(int index, Dictionary<float, bool> dicLineLoc)
        {
            // Returns the key at that enumeration position; an index past the end makes ElementAt
            // throw.
            Dictionary<float, bool>.KeyCollection keys = dicLineLoc.Keys;
            return keys.ElementAt<float>(index);
        }
        /// <summary>
        /// Gets a handle point given a handle number.
        /// </summary>
        /// <param name="handleNumber">The handle number.</param>
        /// <returns></returns>
        public override Point GetHandle(int handleNumber)
        {
            // Handles 1 to 8 run clockwise from the top-left corner through the edge midpoints.
            // Handles 9, 10 and 11 fall through to the default top-left point.
            int x;
            int y;
			Rectangle r;
			// For 90 and 270 degrees the width and height swap, because the drawn table then
			// covers Height by Width from the same top-left corner.
			if (AngleRound % 180 == 0){
				r = new Rectangle(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
			} else r = new Rectangle(rectangle.X, rectangle.Y, rectangle.Height, rectangle.Width);
			int xCenter = r.X + r.Width / 2;
            int yCenter = r.Y + r.Height / 2;
            x = r.X;
            y = r.Y;

            switch (handleNumber)
            {
                case 1:
                    x = r.X;
                    y = r.Y;
                    break;
                case 2:
                    x = xCenter;
                    y = r.Y;
                    break;
                case 3:
                    x = r.Right;
                    y = r.Y;
                    break;
                case 4:
                    x = r.Right;
                    y = yCenter;
                    break;
                case 5:
                    x = r.Right;
                    y = r.Bottom;
                    break;
                case 6:
                    x = xCenter;
                    y = r.Bottom;
                    break;
                case 7:
                    x = rectangle.X;
                    y = r.Bottom;
                    break;
                case 8:
                    x = r.X;
                    y = yCenter;
                    break;
            }

            return new Point(x, y);
        }
        
        /// <summary>
        /// Draw the object.
        /// </summary>
        /// <param name="g">Graphics figure to draw in.</param>
        public override void Draw(Graphics g,int point)
        {
            // Draws from this object's own bounds, lines and cells; NorviTraDraw feeds the same
            // routine with outside data.
            DrawPackage(g, Rectangle, AngleRound, DrawPen, dicLineLocW, dicLineLocH, dicTabInfo);
        }

        /// <summary>
        /// 打印 绘图使用
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rectangle"></param>
        /// <param name="angle"></param>
        /// <param name="drawPen"></param>
        /// <param name="dicLineLocW"></param>
        /// <param name="dicLineLocH"></param>
        /// <param name="dicTabInfo"></param>
        private void DrawPackage(Graphics g, Rectangle rectangle, int angle, Pen drawPen, Dictionary<float, bool> dicLineLocW, Dictionary<float, bool> dicLineLocH, Dictionary<List<Point>, TableInfo> dicTabInfo)
        {
			// The graphics state is saved and restored so the rotation does not leak into later
			// drawing. The pivot shift keeps the rotated table on the unrotated top-left corner.
			// For 90 degrees it turns about (X + Height, Y), so the table's width runs down from Y
			// and its height runs left to X.
			GraphicsState gs = g.Save();
			rec = DrawRectangle.GetNormalizedRectangle(rectangle);
			int a = rec.X;
			int b = rec.Y;
			switch (angle)
			{
				case 90:
					a = rec.X + rec.Height;
					b = rec.Y;
					rec.X = a;
					rec.Y = b;
					break;
				case 180:
					b = rec.Y + rec.Height;
					a = rec.X + rec.Width;
					rec.X = a;
					rec.Y = b;
					break;
				case 270:
					b = rec.Y + rec.Width;
					a = rec.X;
					rec.X = a;
					rec.Y = b;
					break;
			}
			Matrix objMatrix = g.Transform;
			objMatrix.RotateAt(angle, new PointF(rec.X, rec.Y));
			g.Transform = objMatrix;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.DrawRectangle(drawPen, rec);
			
			// Line offsets are truncated to whole units and drawn from the pivot-based origin
			// inside the rotated space.
			foreach (var item in dicLineLocW.Keys)
			{
				int x = (int)item;
				g.DrawLine(DrawPen, new Point(rec.X + x, rec.Y), new Point(rec.X + x, rec.Bottom));
			}
			foreach (var item in dicLineLocH.Keys)
			{
				int x = (int)item;
				g.DrawLine(DrawPen, new Point(rec.X, rec.Y + x), new Point(rec.Right, rec.Y + x));
			}
			//DrawString
			float pw = drawPen.Width;
			foreach (var item in dicTabInfo)
			{
				TableInfo t = item.Value;
				pw = drawPen.Width;
				// The text area is the cell inset by half the pen width; for pens thinner than 2,
				// the size shrinks by one and a half pen widths. Example: pen 1, cell (0,0,50,20)
				// and origin (100,50) give (100.5, 50.5, 48.5, 18.5).
				RectangleF tabInfoRec = new RectangleF(t.Rec.X + pw / 2 + rec.X, t.Rec.Y + pw / 2 + rec.Y, t.Rec.Width - pw, t.Rec.Height - pw);
				if (pw < 2)
					tabInfoRec = new RectangleF(t.Rec.X + pw / 2 + rec.X, t.Rec.Y + pw / 2 + rec.Y, t.Rec.Width - (pw + pw / 2), t.Rec.Height - (pw + pw / 2));
				Color antiColor = Color.White;
				// AntiBlack inverts the cell to a black fill with white text; otherwise the fill
				// is white and the text black. TxtColor is overwritten on every draw, so any other
				// colour stored on the cell is replaced.
				if (t.AntiBlack)
				{
					antiColor = Color.Black;
					t.TxtColor = Color.White;
				}
				else
				{
					t.TxtColor = Color.Black;
				}
				g.FillRectangle(new SolidBrush(antiColor), tabInfoRec);
				// The font is rebuilt with GraphicsUnit.Pixel, so its size is read as pixels in
				// the canvas space.
				Font f = new Font(t.Font.Name, t.Font.Size, t.Font.Style, GraphicsUnit.Pixel);
				if (t != null && t.Text != null && t.Text.Trim() != string.Empty)
				{
					// Text is wrapped to the area's width by GetNewString and then split into
					// lines; the first line's measured height stands for every line.
					string[] s = GetNewString(g, f, t.Text, tabInfoRec, t.WordSpacing).Replace("\r\n", "\n").Split('\n');
					SizeF sDim = g.MeasureString(s[0], f, int.MaxValue, StringFormat.GenericTypographic);
					int maxLength = (int)GetWidth(s, f, g, t.WordSpacing);
					int realHeight = (int)sDim.Height;
					// All lines are drawn when their total height, line heights plus RowSpacing
					// between them, is below the area's height; otherwise only as many as fit
					// whole, and at least one. Example: line height 10, spacing 2, area 30 and 4
					// lines: 46 exceeds 30, so 30 / 12 gives 2 rows, realHeight 22, and a top
					// offset of 4.
					int rows = (tabInfoRec.Height > (sDim.Height + t.RowSpacing) * s.Length - t.RowSpacing ? s.Length : (int)(tabInfoRec.Height / (sDim.Height + t.RowSpacing)));
					rows = (rows == 0 ? 1 : rows);
					realHeight = (int)(sDim.Height * rows + t.RowSpacing * (rows - 1));
					PointF pt = new PointF(tabInfoRec.X, tabInfoRec.Y);
					GraphicsState gs1 = g.Save();
					// Mirroring maps x to 2·X + maxLength − x, which flips the text block about
					// the vertical line through the middle of its widest line.
					if (t.MirrorImage)
					{
						g.TranslateTransform(tabInfoRec.X * 2 + maxLength, 0);
						g.ScaleTransform(-1, 1);
					}
					pt.Y = pt.Y + (tabInfoRec.Height < realHeight ? 0 : (tabInfoRec.Height - realHeight) / 2);
					for (int k = 0; k < rows; k++)
					{
						SizeF strSize = g.MeasureString(s[k], f, int.MaxValue, StringFormat.GenericTypographic);
						float strWidth = strSize.Width + t.WordSpacing * (s[k].Length - 1);
						float tile = 0;
						// Sets each line's starting x for the alignment; the mirrored branches
						// give positions in the flipped space.
						switch (t.TxtLocStyle)
						{
							case enumTableTxtLocation.LeftMiddle:
								if (t.MirrorImage)
								{
									pt.X = tabInfoRec.X - tabInfoRec.Width + strWidth;
								}
								else
								{
									pt.X = tabInfoRec.X;
								}
								break;
							case enumTableTxtLocation.Middle:
								if (t.MirrorImage)
								{
									pt.X = tabInfoRec.X + (strWidth - tabInfoRec.Width) / 2;
								}
								else
								{
									pt.X = (tabInfoRec.Width - strWidth) / 2 + tabInfoRec.X;
								}
								break;
							case enumTableTxtLocation.RightMiddle:
								if (t.MirrorImage)
									pt.X = tabInfoRec.X;
								else
									pt.X = tabInfoRec.Width - strWidth + tabInfoRec.X;
								break;
							case enumTableTxtLocation.Tile:
								if (t.MirrorImage)
								{
									if (rows == 1)
									{
										pt.X = tabInfoRec.X - tabInfoRec.Width + strWidth;
									}
									else
									{
										pt.X = tabInfoRec.X;
									}
								}
								else
									pt.X = tabInfoRec.X;
								tile = (tabInfoRec.Width - strWidth) / (s[k].Length - 1);
								break;
						}
						// A line is drawn only when it fits the area's width and one line height
						// fits the area's height; skipped lines still advance pt.Y.
						if (strWidth <= tabInfoRec.Width && sDim.Height <= tabInfoRec.Height)
						{
							// Characters are drawn one by one so that WordSpacing and tile can
							// follow each of them; a space advances by half the width of "0" plus
							// those gaps.
							for (int j = 0; j < s[k].Length; j++)
							{
								g.DrawString(s[k][j].ToString(), f, new SolidBrush(t.TxtColor), pt, StringFormat.GenericTypographic);
								if (s[k][j].ToString() == " ")
								{
									pt.X = pt.X + (tile + g.MeasureString("0", f, int.MaxValue, StringFormat.GenericTypographic).Width / 2 + t.WordSpacing);
								}
								else
								{
									pt.X = pt.X + (tile + g.MeasureString(s[k][j].ToString(), f, int.MaxValue, StringFormat.GenericTypographic).Width + t.WordSpacing);
								}
							}
						}
						pt.Y += sDim.Height + t.RowSpacing;
					}
					g.Restore(gs1);
				}
			}
            g.SmoothingMode = SmoothingMode.Default;
            g.Restore(gs);
        }
        public void NorviTraDraw(TableAttribute table, Graphics _g, List<string> data)
        {
            
            // Renders a table described by a TableAttribute instead of this object's state,
            // reusing DrawPackage. The pen width set here stays on this object's DrawPen after the
            // call.
            DrawPen.Width = (float)table.PenWidth;
            Rectangle r = new Rectangle(table.StartX, table.StartY, table.Width, table.Height);
            DrawPackage(_g, r, table.AngleRound, DrawPen, table.DicLineLocW, table.DicLineLocH, table.DicTabInfo);
        }
        public override int HandleCount
        {
            get
            {
                // Handles 1 to 8 resize the table, 9 drags a vertical line and 10 a horizontal
                // one; HitTest and DrawTracker loop over all 11.
                return 11;
            }
        }
        
        /// <summary>
        /// Test whether the object intersects with the given rectangle.
        /// </summary>
        /// <param name="rectangle"></param>
        /// <returns></returns>
        public override bool IntersectsWith(Rectangle rectangle)
        {
            // Tests the stored bounds as they are, without normalizing them or swapping sides for
            // rotation.
            return Rectangle.IntersectsWith(rectangle);

        }

        /// <summary>
        /// Test whether the point lies inside the object.
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        protected override bool PointInObject(Point point)
        {
            // The stored bounds decide, with no rotation swap; the Contains test excludes the
            // right and bottom edges.
            return rectangle.Contains(point);
        }

        /// <summary>
        /// Gets the cursor for the given handle.
        /// </summary>
        /// <param name="handleNumber"></param>
        /// <returns></returns>
        public override Cursor GetHandleCursor(int handleNumber)
        {
            // Handle 9 moves vertical lines sideways and 10 moves horizontal lines up and down;
            // handle 11 and unknown numbers get the diagonal cursor.
            switch (handleNumber)
            {
                case 1:
                    return Cursors.SizeNWSE;
                case 2:
                    return Cursors.SizeNS;
				case 3:
                    return Cursors.SizeNESW;
                case 4:
                    return Cursors.SizeWE;
				case 5:
                    return Cursors.SizeNWSE;
                case 6:
                    return Cursors.SizeNS;
				case 7:
                    return Cursors.SizeNESW;
                case 8:
                    return Cursors.SizeWE;
				case 9:
					return Cursors.SizeWE;
				case 10:
					return Cursors.SizeNS;
                default:
                    return Cursors.SizeNWSE;
            }
        }

        /// <summary>
        /// Set the new rectangle.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        protected virtual void SetRectangle(int x, int y, int width, int height)
        {
			if (width < 20 || height < 20) return;
            float rec = 0;
            int oldWidth = rectangle.Width;
            int oldHeight = rectangle.Height;
            rectangle.X = x;
            rectangle.Y = y;
            rectangle.Width = width;
            rectangle.Height = height;
            // The lines are moved outermost first when the table grows, and innermost first
            // when it shrinks, so no line is moved onto one that has not moved yet.
            float[] keys = dicLineLocW.Keys.OrderBy(k => width > oldWidth ? -k : k).ToArray();
            foreach (var item in keys)
            {
                rec = Convert.ToSingle(item) / Convert.ToSingle(oldWidth);
                float keyW = Convert.ToSingle(rectangle.Width * rec);
                if (!dicLineLocW.ContainsKey(keyW) && keyW < rectangle.Width)
                {
                    dicLineLocW.Remove(item);
                    dicLineLocW.Add(keyW, false);
                }
            }
            keys = dicLineLocH.Keys.OrderBy(k => height > oldHeight ? -k : k).ToArray();
            foreach (var item in keys)
            {
                rec = Convert.ToSingle(item) / Convert.ToSingle(oldHeight);
                float keyH = Convert.ToSingle(rectangle.Height * rec);

                if (!dicLineLocH.ContainsKey(keyH) && keyH < rectangle.Height)
                {
                    dicLineLocH.Remove(item);
                    dicLineLocH.Add(keyH, false);
                }
            }
            GetRecList(dicTabInfo);
        }

        /// <summary>
        /// Set the size of the rectangle.
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public override void SizeRectangle(int width, int height)
        {
            // Only the size changes; unlike SetRectangle, the lines and cell rectangles are not
            // rescaled.
            rectangle.Width = width;
            rectangle.Height = height;
        }

        /// <summary>
        /// Translates the object.
        /// </summary>
        /// <param name="deltaX"></param>
        /// <param name="deltaY"></param>
        public override void Move(int deltaX, int deltaY)
        {
            // Lines and cells are stored relative to the table's corner, so shifting the origin
            // moves them all.
            rectangle.X += deltaX;
            rectangle.Y += deltaY;
        }

        /// <summary>
        /// For debugging only.
        /// </summary>
        public override void Dump()
        {
            base.Dump();
        }
        
        public override void Normalize()
        {
            // Only the bounds are replaced; line offsets and cell rectangles are left as they
            // were.
            rectangle = DrawRectangle.GetNormalizedRectangle(rectangle);
        }
        
        /// <summary>
        /// Resizes the object to the given handle number and point.
        /// </summary>
        /// <param name="point">The current point.</param>
        /// <param name="handleNumber">The handle number.</param>
        public override void MoveHandleTo(Point point, int handleNumber)
        {
            // A rotated table cannot be resized and its lines cannot be dragged. Here w and h hold
            // the right and bottom edges, not sizes. Handles 1 to 8 move the matching edges, which
            // are then passed to SetRectangle as position and size.
            if (AngleRound != 0) return;
            int l = Rectangle.Left;
            int t = Rectangle.Top;
            int w = Rectangle.Right;
            int h = Rectangle.Bottom;
            switch (handleNumber)
            {
                case 1:
                    l = point.X;
                    t = point.Y;
                    break;
                case 2:
                    t = point.Y;
                    break;
                case 3:
                    w = point.X;
                    t = point.Y;
                    break;
                case 4:
                    w = point.X;
                    break;
                case 5:
                    w = point.X;
                    h = point.Y;
                    break;
                case 6:
                    h = point.Y;
                    break;
                case 7:
                    l = point.X;
                    h = point.Y;
                    break;
                case 8:
                    l = point.X;
                    break;
                case 9:
                    // Moves the vertical line that LineJudge flagged during HitTest to the
                    // pointer's offset from the table's left edge. The move is refused within 2
                    // units of either table edge or of the neighbouring lines, taken as the
                    // previous and next keys in enumeration order. The line is re-added with its
                    // flag still true so the drag continues on the next move.
                    float[] keys = dicLineLocW.Keys.ToArray();
                    for (int k = 0; k <= keys.Length - 1; k++)
                    {
                        if (dicLineLocW[keys[k]] == true)
                        {
                            if (point.X - rectangle.X < 2 || point.X - rectangle.X > rectangle.Width - 2) return;
                            if (k == 0)
                            {
                                if (keys.Length != 1)
                                    if (point.X - rectangle.X > keys[k + 1] - 2) return;
                            }
                            else if (k == keys.Length - 1)
                            {
                                if (point.X - rectangle.X < keys[k - 1] + 2) return;
                            }
                            else
                            { 
                                if (point.X - rectangle.X < keys[k - 1] + 2 || point.X - rectangle.X > keys[k + 1] - 2) return;
                            }
                            dicLineLocW.Remove(keys[k]);
                            dicLineLocW.Add(point.X - rectangle.X, true);
                            GetRecList(dicTabInfo);
                        }
                    }
                    break;
                case 10:
                    // Same as the vertical-line drag but on horizontal lines, and the top and
                    // bottom edges keep 10 more units of clearance.
                    float[] keys1 = dicLineLocH.Keys.ToArray();
                    for (int k = 0; k <= keys1.Length - 1; k++)
                    {
                        if (dicLineLocH[keys1[k]] == true)
                        {
                            if (point.Y - rectangle.Y < 2 + 10 || point.Y - rectangle.Y > rectangle.Height - 2 - 10) return;
                            if (k == 0)
                            {
                                if (keys1.Length != 1)
                                    if (point.Y - rectangle.Y > keys1[k + 1] - 2) return;
                            }
                            else if (k == keys1.Length - 1)
                            {
                                if (point.Y - rectangle.Y < keys1[k - 1] + 2) return;
                            }
                            else
                            {
                                if (point.Y - rectangle.Y < keys1[k - 1] + 2 || point.Y - rectangle.Y > keys1[k + 1] - 2) return;
                            }
                            dicLineLocH.Remove(keys1[k]);
                            dicLineLocH.Add(point.Y - rectangle.Y, true);
                            GetRecList(dicTabInfo);
                        }
                    }
                    break;
            }
            // A line drag moves no edge, so only handles 1 to 8 resize the table.
            if(handleNumber < 9)
                SetRectangle(l, t, w - l, h - t);
        }

        /// <summary>
        /// Hit test.
        /// Return value: -1 - no hit
        ///                0 - hit anywhere                
        ///               > 1 - handle number
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public override int HitTest(Point point)
        {
            // Handles are tested only on a selected table, in order 1 to 11. For 9 and 10, being
            // near a vertical or horizontal line also counts, and that test flags the line
            // MoveHandleTo will drag. Otherwise the result is 0 inside the bounds and -1 outside.
            if (Selected)
            {
                for (int i = 1; i <= HandleCount; i++)
                {
                    if (GetHandleRectangle(i).Contains(point))
                        return i;
                    if (i == 9 || i == 10)
                        if (LineJudge(i, point)) return i;
                }
            }
            if (PointInObject(point))
                return 0;
            return -1;
        }
        private bool LineJudge(int handleNumber,Point p)
        {
            // Each line gets a strip 4 units wide, centred on it and spanning the table. The first
            // strip hit flags its line true and returns. Lines tested before it are reset to
            // false, and those after it keep their flags.
            Rectangle r;
            float[] keys;
            if (handleNumber == 9)
            {
                keys = dicLineLocW.Keys.ToArray();
                for (int i = 0; i <= keys.Length - 1; i++)
                {
                    r = new Rectangle(rectangle.X + Convert.ToInt32(keys[i]) - 2, rectangle.Y, 4, rectangle.Height);
                    if (r.Contains(p))
                    {
                        dicLineLocW[keys[i]] = true;
                        return true;
                    }
                    else
                    {
                        dicLineLocW[keys[i]] = false;
                    }
                }

            }
            if (handleNumber == 10)
            {
                keys = dicLineLocH.Keys.ToArray();
                for (int i = 0; i <= keys.Length - 1; i++)
                {
                    r = new Rectangle(rectangle.X, rectangle.Y + Convert.ToInt32(keys[i]) - 2, rectangle.Width, 4);
                    if (r.Contains(p))
                    {
                        dicLineLocH[keys[i]] = true;
                        return true;
                    }
                    else
                    {
                        dicLineLocH[keys[i]] = false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the bounding rectangle.
        /// </summary>
        /// <returns></returns>
        public override Rectangle GetBoundingBox()
        {
            return rectangle;
        }

        /// <summary>
        /// Draw Tracker.
        /// </summary>
        /// <param name="g"></param>
        public override void DrawTracker(Graphics g)
        {
            // Nothing is drawn unless selected. A locked table gets translucent grey handles, the
            // first selected object translucent blue, and any other selected table black.
            if (!Selected) return;
            SolidBrush brush = new SolidBrush(Color.Black);
            if (Lock)
			brush = new SolidBrush(Color.FromArgb(125, Color.Gray));
			else if(FirstSelected) brush = new SolidBrush(Color.FromArgb(125, Color.Blue));
            for (int i = 1; i <= HandleCount; i++)
            {
				g.FillEllipse(brush, GetHandleRectangle(i));
            }
			brush.Dispose();
        }

        #region Stream and XML Methods

        /// <summary>
        /// Entry names; stream keys get the order number appended, so several objects can share one
        /// SerializationInfo, for example "Rect3".
        /// </summary>
        private const string entryRectangle = "Rect";
        private const string entryDicLineLocW = "DicLineLocW";
        private const string entryDicLineLocH = "DicLineLocH";
        private const string entryDicTabInfo = "TextList";
		private const string entryAngleRound = "AngleRound";

        public override void SaveToStream(SerializationInfo info, int orderNumber)
        {

            // The line sets are written as strings through XmlDocumentHelper, and the cells as the
            // dictionary object itself. The history callback is not written: it is parked in the
            // static TableSerializer.AddCommandToHistoryEvent, where LoadFromStream reads it back.
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryRectangle, orderNumber), this.rectangle);
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryDicLineLocW, orderNumber), XmlDocumentHelper.DictionaryListToString(dicLineLocW));
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryDicLineLocH, orderNumber), XmlDocumentHelper.DictionaryListToString(dicLineLocH));
            info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryDicTabInfo, orderNumber), dicTabInfo);
			info.AddValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}",entryAngleRound,orderNumber),AngleRound);
			DrawToolLib.DrawObjects.DrawTable.TableSerializer.AddCommandToHistoryEvent = AddCommandToHistoryEvent;
            base.SaveToStream(info, orderNumber);
        }
        
        public override void LoadFromStream(SerializationInfo info, int orderNumber)
        {
            rectangle = (Rectangle)info.GetValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryRectangle, orderNumber), typeof(Rectangle));
            dicLineLocW = XmlDocumentHelper.StringToListDictionary(info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryDicLineLocW, orderNumber)));
            dicLineLocH = XmlDocumentHelper.StringToListDictionary(info.GetString(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryDicLineLocH, orderNumber)));
            dicTabInfo = (Dictionary<List<Point>, TableInfo>)info.GetValue(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryDicTabInfo, orderNumber), typeof(Dictionary<List<Point>, TableInfo>));
            // AngleRound was added as an int and is read back through GetInt16, which converts the
            // stored value.
            AngleRound = info.GetInt16(string.Format(CultureInfo.InvariantCulture, "{0}{1}", entryAngleRound, orderNumber));
            AddCommandToHistoryEvent = DrawToolLib.DrawObjects.DrawTable.TableSerializer.AddCommandToHistoryEvent;
            base.LoadFromStream(info, orderNumber);
        }

        public override void SaveToXML(XmlElement node)
        {
            // Each cell becomes a SingleTable element whose Key text lists its points as
            // row,column pairs separated by '|', with the trailing '|' cut off. For example,
            // "0,0|0,1" is a cell merged across two columns. The cell's TableInfo writes its own
            // child elements.
            XmlDocumentHelper.AddXmlElement(node, entryDicLineLocW, XmlDocumentHelper.DictionaryListToString(dicLineLocW));
            XmlDocumentHelper.AddXmlElement(node, entryDicLineLocH, XmlDocumentHelper.DictionaryListToString(dicLineLocH));
            
            XmlElement nodeSingle = node.OwnerDocument.CreateElement(entryDicTabInfo);
            foreach (var item in dicTabInfo)
            {
                XmlElement ele = node.OwnerDocument.CreateElement("SingleTable");
                string key = "";
                for (int i = 0; i < item.Key.Count; i++)
                {
                    key += item.Key[i].X.ToString() + "," + item.Key[i].Y.ToString() + "|";
                }
                XmlDocumentHelper.AddXmlElement(ele, "Key", key.Substring(0, key.Length - 1));
                item.Value.SaveToXML(ele);
                nodeSingle.AppendChild(ele);
            }
            node.AppendChild(nodeSingle);

            XmlDocumentHelper.AddRectangle2Xml(node, entryRectangle, rectangle);
            XmlDocumentHelper.AddXmlElement(node, entryAngleRound, AngleRound);
            XmlDocumentHelper.AddData2Xml(node);
            base.SaveToXML(node);
        }

        public override void LoadFromXML(XmlNode node, DrawArea dr)
        {
            // The canvas is kept so history can be recorded, and CommandToHistoryEvent is
            // subscribed so structural edits get applied through it. After the base load,
            // GetRecList recomputes every cell rectangle from the loaded lines and bounds.
            drawarea = dr;
            dicLineLocW = XmlDocumentHelper.StringToListDictionary(XmlDocumentHelper.ReadXmlElement(node, entryDicLineLocW));
            dicLineLocH = XmlDocumentHelper.StringToListDictionary(XmlDocumentHelper.ReadXmlElement(node, entryDicLineLocH));
            rectangle = XmlDocumentHelper.ReadRectangle2Xml(node, entryRectangle);
            AngleRound = Convert.ToInt32(XmlDocumentHelper.ReadXmlElement(node, entryAngleRound));
            dicTabInfo = ReadDictionaryXml(node, entryDicTabInfo);
            AddCommandToHistoryEvent += CommandToHistoryEvent;
            base.LoadFromXML(node, drawarea);
            GetRecList(dicTabInfo);
        }

        private void CommandToHistoryEvent(Action action)
        {
            // Snapshots the graphics list before the edit, runs the edit and then adds the command
            // to the canvas history. Without a canvas or an action, nothing runs, so the edit is
            // skipped as well.
            if (drawarea != null && action != null)
            {
                CommandChangeState changeState = new CommandChangeState(drawarea.GraphicsList);
                action();
                drawarea.AddCommandToHistory(changeState);
            }
        }
        
        public Dictionary<List<Point>, TableInfo> ReadDictionaryXml(XmlNode parent, string elementname)
        {
            // Reverses SaveToXML's key format: "1,0|1,1" becomes the points (1,0) and (1,1). Each
            // cell's TableInfo loads itself from the same SingleTable element.
            Dictionary<List<Point>, TableInfo> dicTableInfo = new Dictionary<List<Point>, TableInfo>();
            XmlNode myNode = parent.SelectSingleNode(string.Format("./{0}", elementname));
            XmlNodeList nodes = myNode.SelectNodes(string.Format("./{0}", "SingleTable"));
            foreach (XmlNode node in nodes)
            {
                List<Point> key = new List<Point>();
                string[] s = XmlDocumentHelper.ReadXmlElement(node, "Key").Split('|');
                for (int i = 0; i < s.Length; i++)
                {
                    string[] p = s[i].Split(',');
                    key.Add(new Point(int.Parse(p[0]), int.Parse(p[1])));
                }
                TableInfo ti = new TableInfo();
                ti.LoadFromXML(node);
                dicTableInfo.Add(key, ti);
            }
            return dicTableInfo;
        }
        #endregion

        #region 帮助方法
        private float GetWidth(string[] str, Font font, Graphics g, int rowSpacing)
        {
            // Returns the widest line, each measured with the typographic format plus rowSpacing
            // per gap between characters. DrawPackage passes WordSpacing here and uses the result
            // as the width for mirroring.
            float width = 0;
            for (int i = 0; i < str.Length; i++)
            {
                float f = g.MeasureString(str[i], font, int.MaxValue, StringFormat.GenericTypographic).Width + rowSpacing * (str[i].Length - 1);
                width = width > f ? width : f;
            }
            return width;
        }
        
		protected string GetNewString(Graphics graphic,Font font,string text,RectangleF rec,int wordSpacing)
        {
            // Wraps text to the rectangle's width by inserting "\r\n" before the first character
            // that would make the current line too wide, counting wordSpacing per gap; existing
            // "\r\n" pairs end a line too. Measuring starts at two characters, so each line keeps
            // at least one. Example: a cell fitting three characters turns "abcde" into
            // "abc\r\nde".
            int startchar = 0;
            int currentchar = 0;
            int maxlength = text.Length;
            string finalstr = "";
            for (int k = 1; k <= maxlength; k++)
            {
                currentchar = k;
                if (k == maxlength)
                {
                    finalstr += text.Substring(startchar);
                }
                else
                {
                    if (currentchar + 1 < text.Length && text.Substring(currentchar, 2) == "\r\n")
                    {
                        finalstr = finalstr + (text.Substring(startchar, currentchar - startchar)) + "\r\n";
                        // Jumps past both characters of the pair, so the next line starts right
                        // after them.
                        currentchar = k = k + 2;
                        startchar = currentchar;
                    }
                    else if (graphic.MeasureString(text.Substring(startchar, currentchar + 1 - startchar), font, int.MaxValue, StringFormat.GenericTypographic).Width + wordSpacing * (currentchar - startchar) > rec.Width)
                    {
                        finalstr = finalstr + (text.Substring(startchar, currentchar - startchar)) + "\r\n";
                        startchar = currentchar;
                    }
                }
            }
            // DrawPackage later turns each "\r\n" into "\n" and splits there, so this leaves one
            // line break where a wrap break meets a following "\n".
            return finalstr.Replace("\r\n\n", "\n");
        }
        #endregion
        #region 从表格中弹出表格文字对话框
        public override void OnDoubleClick(DrawArea d, MouseEventArgs e)
        {
            // The pointer is mapped to canvas coordinates by BackTrackMouse and then made relative
            // to the table. The dialog edits a clone, so cancelling leaves the cell unchanged. OK
            // stores the dialog's TableInfo in the cell and records the before and after states
            // for undo. The selection is cleared afterwards.
            Point p = d.BackTrackMouse(new Point(e.X, e.Y));
            p.Offset(-rectangle.X, -rectangle.Y);
            
            TableInfo t = null;
            foreach (var item in dicTabInfo)
            {
                // Every cell tested is cloned, but only the one containing the point is passed to
                // the dialog.
                t = item.Value.Clone();
                if (t.Rec.Contains(p))
                {
                    using (TableTextDialog frm = new TableTextDialog(t))
                    {
						FillRec(d, Rectangle.Round(t.Rec), true);
						CommandChangeState changeState = null;
                        if (d != null) changeState = new CommandChangeState(d.GraphicsList);
                        if (frm.ShowDialog() == DialogResult.OK)
                        {
                            dicTabInfo[item.Key] = frm.TableInfo;
                            if (d != null) { changeState.NewState(d.GraphicsList); d.AddCommandToHistory(changeState); }
						}
                    }
                    break;
                }
            }
            ListTableInfo.Clear();
            d.Refresh();
		}

        #endregion
		
		#endregion
	}
}
