using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using DrawToolLib.Hepler;

namespace DrawToolLib
{
    /// <summary>
    /// 文本图元
    /// Text in a Windows font: the first values of its data, wrapped at BoxWidth when AutoWrap,
    /// aligned (0 left, 1 centre, 2 right, 3 justified but the last line, 4 spread), with row and
    /// character spacing, mirrored, white on black (AntiBlack) and turned by AngleRound. The
    /// rectangle follows the text. Dragging handle 3, 4 or 5 changes the font size, or the wrap
    /// width when AutoWrap.
    /// </summary>
    public class DrawWinText : DrawText
    {
        public DrawWinText() : this(0, 0, 1, 1) { }

        public DrawWinText(int x, int y, int width, int height)
            : base(x, y, width, height)
        {
            KeyName = "WinText";
            Initialize();
        }

        public override DrawObject Clone()
        {
            DrawWinText clone = new DrawWinText();
            clone.RowSpacing = RowSpacing;
            clone.WordSpacing = WordSpacing;
            clone.TextAlign = TextAlign;
            clone.MirrorImage = MirrorImage;
            clone.AntiBlack = AntiBlack;
            clone.AutoWrap = AutoWrap;
            clone.AutoFontSize = AutoFontSize;
            clone.BoxWidth = BoxWidth;
            // displayData is copied so a clone can be resized by its handles before it is first
            // drawn.
            clone.displayData = displayData;
            FillDrawObjectFields(clone);
            return clone;
        }

        /// <summary>What is shown: the data's first values, else the text set directly.</summary>
        private string ShownText
        {
            // Data, when present, wins over text; null text shows as empty.
            get { return DataSourceList.Count > 0 ? UtilsHelper.GetFirstValue(DataSourceList) : (text ?? ""); }
        }

        public override void Draw(Graphics g, int point)
        {
            // Without a font nothing is drawn and the rectangle is not updated.
            if (font == null)
                return;
            string data = vertical ? splitIntoMultiLines(ShownText) : ShownText;
            // displayData keeps the text as laid out; MoveHandleTo fits the font to it.
            displayData = data;
            DrawPackage(g, data, font, Rectangle.X, Rectangle.Y, AngleRound, AutoWrap, BoxWidth, RowSpacing, WordSpacing, TextAlign, MirrorImage, AntiBlack);
        }

        /// <summary>水印专用: draws the text an attribute set describes.</summary>
        public void NorviTraDraw(Hepler.AttributeHepler.Attribute attribute, Graphics g)
        {
            DrawPackage(g, attribute.Data ?? "", attribute.Font ?? font, attribute.StartX, attribute.StartY, attribute.AngleRound, attribute.AutoWrap,
                attribute.BoxWidth, attribute.RowSpacing, attribute.WordSpacing, attribute.TextPosition, attribute.MirrorImage, attribute.AntiBlack);
        }

        /// <summary>Lays the text out, sets the rectangle to it (turned at 90 and 270) and draws it.</summary>
        public void DrawPackage(Graphics g, string data, Font font, int x, int y, int angleRound, bool autoWrap, int boxWidth,
            int rowSpacing, int wordSpacing, int textAlign, bool mirrorImage, bool antiBlack)
        {
            // Sized in world units, so measurements and drawing follow the translation and
            // rotation set below.
            Font worldFont = new Font(font.FontFamily, font.Size, font.Style, GraphicsUnit.World);
            // The shared GenericTypographic format is cloned rather than changed.
            // MeasureTrailingSpaces makes trailing spaces count in the widths.
            StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            if (autoWrap && data.Length > 0)
                data = GetNewString(g, font, data, boxWidth, wordSpacing);

            List<List<string>> lines = new List<List<string>>();
            List<float> widths = new List<float>();
            float lineHeight = g.MeasureString("Ag", worldFont, int.MaxValue, format).Height;
            // CRLF is folded to LF. Empty text still gives one empty line, so the block is one
            // line high.
            foreach (string line in data.Replace("\r\n", "\n").Split('\n'))
            {
                List<string> chars = new List<string>();
                float width = 0;
                // Text elements keep surrogate pairs and combining marks together as one
                // character.
                TextElementEnumerator e = StringInfo.GetTextElementEnumerator(line);
                while (e.MoveNext())
                {
                    chars.Add(e.GetTextElement());
                    width += g.MeasureString(e.GetTextElement(), worldFont, int.MaxValue, format).Width;
                }
                lines.Add(chars);
                // Spacing goes only between characters: 5 characters 10 wide with spacing 2
                // measure 5*10 + 4*2 = 58.
                widths.Add(width + wordSpacing * Math.Max(0, chars.Count - 1));
            }
            float blockWidth = 1;
            foreach (float w in widths)
                blockWidth = Math.Max(blockWidth, w);
            // When wrapping, the box width replaces the measured width, so lines align against the
            // box.
            if (autoWrap)
                blockWidth = Math.Max(1, boxWidth);
            // 3 lines of height 20 with row spacing 4 give 3*20 + 2*4 = 68.
            float blockHeight = Math.Max(1, lines.Count * lineHeight + rowSpacing * (lines.Count - 1));

            int bw = (int)Math.Ceiling(blockWidth), bh = (int)Math.Ceiling(blockHeight);
            // At 90 and 270 the rectangle takes the block's height as its width.
            if (angleRound % 180 == 0)
                SetRectangle(x, y, bw, bh);
            else
                SetRectangle(x, y, bh, bw);

            GraphicsState state = g.Save();
            g.TranslateTransform(x, y);
            // Each shift brings the turned block back to start at (x, y): at 90 the rotated block
            // spans -bh..0 across, so it moves right by bh. Angles other than these four get no
            // shift.
            switch (angleRound)
            {
                case 90:
                    g.TranslateTransform(bh, 0);
                    break;
                case 180:
                    g.TranslateTransform(bw, bh);
                    break;
                case 270:
                    g.TranslateTransform(0, bw);
                    break;
            }
            g.RotateTransform(angleRound);
            if (mirrorImage)
            {
                // Mirrors about the block's vertical centre: x becomes bw - x.
                g.TranslateTransform(bw, 0);
                g.ScaleTransform(-1, 1);
            }
            // The black box is drawn in turned space, so it covers exactly the block.
            if (antiBlack)
                g.FillRectangle(Brushes.Black, 0, 0, bw, bh);
            Brush brush = antiBlack ? Brushes.White : Brushes.Black;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            for (int i = 0; i < lines.Count; i++)
            {
                List<string> chars = lines[i];
                float free = blockWidth - widths[i];
                float left = 0, extra = 0;
                switch (textAlign)
                {
                    case 1:
                        left = free / 2;
                        break;
                    case 2:
                        left = free;
                        break;
                    case 3:
                        // Justify spreads every line but the last; a one-character line stays
                        // left.
                        if (i < lines.Count - 1 && chars.Count > 1)
                            extra = free / (chars.Count - 1);
                        break;
                    case 4:
                        // Spread does the same on every line and centres a one-character line.
                        if (chars.Count > 1)
                            extra = free / (chars.Count - 1);
                        else
                            left = free / 2;
                        break;
                }
                float top = i * (lineHeight + rowSpacing);
                foreach (string c in chars)
                {
                    g.DrawString(c, worldFont, brush, left, top, format);
                    // The next character starts after this one's measured width plus the spacing
                    // and the justify share.
                    left += g.MeasureString(c, worldFont, int.MaxValue, format).Width + wordSpacing + extra;
                }
            }
            // Restores the transform and smoothing mode the caller had.
            g.Restore(state);
            worldFont.Dispose();
        }

        /// <summary>Sets displayData and the rectangle from the data as it would be drawn.</summary>
        public override void RefreshImage()
        {
            // The 1x1 bitmap only supplies a Graphics for layout; what is drawn on it is
            // discarded.
            using (Bitmap b = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(b))
                Draw(g, 0);
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            switch (handleNumber)
            {
                case 3:
                    return Cursors.SizeNESW;
                case 4:
                    return Cursors.SizeWE;
                case 5:
                    return Cursors.SizeNWSE;
                default:
                    return Cursors.Default;
            }
        }

        /// <summary>Only handles 3 to 5 resize, and only on a selected, unlocked text.</summary>
        public override int HitTest(Point point)
        {
            if (Selected && !Lock)
            {
                // Of the handles, only 3, 4 and 5 answer hits; the rest fall through to the body
                // test.
                for (int i = 3; i <= 5; i++)
                {
                    if (GetHandleRectangle(i).Contains(point))
                        return i;
                }
            }
            if (PointInObject(point))
                return 0;
            return -1;
        }

        public override void MoveHandleTo(Point point, int handleNumber)
        {
            // Other handle numbers are ignored.
            if (handleNumber < 3 || handleNumber > 5)
                return;
            Rectangle box = MovedHandleRectangle(point, handleNumber);
            // The text's own width runs down the page at 90 and 270.
            bool turned = AngleRound % 180 != 0;
            int width = turned ? box.Height : box.Width;
            int height = turned ? box.Width : box.Height;
            if (AutoWrap)
            {
                // A width below MinWidth leaves BoxWidth as it was.
                if (width >= MinWidth)
                    BoxWidth = width;
            }
            else if (AutoFontSize)
            {
                if (width < MinWidth || height < MinHeight || string.IsNullOrEmpty(displayData))
                    return;
                // A drag on handle 4 changes only the width, so the height is left practically
                // unbounded.
                float size = FontHelper.FitStringRect(displayData, font, new Rectangle(box.X, box.Y, width, handleNumber == 4 ? int.MaxValue / 2 : height));
                // The font size never drops below 4.
                font = new Font(font.FontFamily, Math.Max(4f, size), font.Style);
            }
            // Lays out again so the rectangle follows the new font or wrap width.
            RefreshImage();
        }

        public override void DrawTracker(Graphics g)
        {
            if (!Selected)
                return;
            SolidBrush brush = new SolidBrush(Color.Black);
            SolidBrush resizeBrush = new SolidBrush(Color.FromArgb(125, Color.Red));
            // A locked text shows every handle grey. Otherwise the resize handles are red, and the
            // rest are blue on the first selected object and black on the others.
            if (Lock)
                resizeBrush = brush = new SolidBrush(Color.FromArgb(125, Color.Gray));
            else if (FirstSelected)
                brush = new SolidBrush(Color.FromArgb(125, Color.Blue));
            for (int i = 1; i <= HandleCount; i++)
                g.FillEllipse(i >= 3 && i <= 5 ? resizeBrush : brush, GetHandleRectangle(i));
            brush.Dispose();
            resizeBrush.Dispose();
        }
    }
}
