using System.Collections.Generic;
using System.Drawing;
using BarcodeLib;

namespace DrawToolLib.Hepler.AttributeHepler
{
    /// <summary>
    /// The settings of one element read from a print file, for drawing it without a canvas
    /// object (barcode, text and time text).
    /// </summary>
    public struct Attribute
    {
        public string Id { get; set; }
        public string Data { get; set; }
        public Font Font { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public TYPE Type { get; set; }
        public int Zoom { get; set; }
        public bool HasLabel { get; set; }
        public int StartX { get; set; }
        public int StartY { get; set; }
        public int AngleRound { get; set; }
        public int DisplaPosition { get; set; }
        public int TextSpacing { get; set; }
        public Color ForeColor { get; set; }
        public bool AutoWrap { get; set; }
        public int BoxWidth { get; set; }
        public int RowSpacing { get; set; }
        public int WordSpacing { get; set; }
        public bool MirrorImage { get; set; }
        public bool AntiBlack { get; set; }
        public int DataSourceType { get; set; }
        public List<Dictionary<string, string>> DataSourceList { get; set; }
        /// <summary>The text alignment (the TextAlign element).</summary>
        public int TextPosition { get; set; }
        public bool AutoFontSize { get; set; }
        public int TimeType { get; set; }
        public string TimeFormat { get; set; }
        public int DayOffset { get; set; }
        public int MinuteOffset { get; set; }
        public string TimeStamp { get; set; }
        public int Region { get; set; }
    }

    /// <summary>The settings of one table read from a print file.</summary>
    public class TableAttribute
    {
        public int StartX { get; set; }
        public int StartY { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int PenWidth { get; set; }
        public int AngleRound { get; set; }
        public Dictionary<float, bool> DicLineLocW { get; set; }
        public Dictionary<float, bool> DicLineLocH { get; set; }
        public Dictionary<List<Point>, TableInfo> DicTabInfo { get; set; }
    }
}
