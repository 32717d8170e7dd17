namespace DrawToolLib
{
    /// <summary>
    /// 绘图工具类型
    /// The tools of the canvas; each value is the tool's index in DrawArea's tool array (below 19).
    /// The toolbar names a tool by its member name.
    /// </summary>
    public enum DrawToolType
    {
        Pointer,
        Line,
        Rectangle,
        SolidRectangle,
        RoundRectangle,
        Ellipse,
        Diamond,
        LineHorizontal,
        LineVertical,
        Polygon,
        Image,
        Text,
        QRCode,
        GeneralBarCode,
        Triangle,
        TimeText,
        RFID,
        Table
    }

    /// <summary>数据类型: how a text gets its value (the number is ComDataSource.DataSourceType).</summary>
    public enum DataType
    {
        Normal = 0,
        DataSource = 1,
        SystemTime = 2,
        NormalTime = 3
    }

    /// <summary>The value kind of an older single data source: fixed, a column, or a counting series.</summary>
    public enum ArithmeticType
    {
        Normal = 0,
        DataSource = 1,
        Array = 2
    }

    /// <summary>镜像方式 of an image; saved by name.</summary>
    public enum MirrorType
    {
        None,
        Horizontal,
        Vertical
    }

    /// <summary>半色调 of an image; saved by name.</summary>
    public enum HalftoneType
    {
        None,
        ErrorDiffusion
    }

    /// <summary>
    /// Where a table cell's text sits. Saved as its number, so the order is part of the file
    /// format.
    /// </summary>
    public enum enumTableTxtLocation
    {
        LeftTop,
        Top,
        RightTop,
        LeftMiddle,
        Middle,
        RightMiddle,
        LeftBottom,
        Bottom,
        RightBottom,
        Tile
    }
}
