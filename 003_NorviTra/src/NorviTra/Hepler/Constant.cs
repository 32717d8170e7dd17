namespace NorviTra.Hepler
{
    /// <summary>
    /// Element names of the printer template that ConvertTOCPCL reads (PrintTemplant\): the page
    /// (SetPageForm/PageSize), the element group (Data) and its elements (Node, type in __type__),
    /// named as in the template that ConvertTOTSPL reads.
    /// </summary>
    public static class Constant
    {
        public static string XmlPaperBasic { get { return "SetPageForm"; } }
        public static string XmlPaperSize { get { return "PageSize"; } }
        public static string XmlElementGroup { get { return "Data"; } }
        public static string XmlElement { get { return "Node"; } }
        public static string XmlElementType { get { return "__type__"; } }

        public static string ElementPCLName { get { return "Text"; } }
        public static string ElementPCLStartX { get { return "x"; } }
        public static string ElementPCLStartY { get { return "y"; } }
        public static string ElementPCLEndX { get { return "final_x"; } }
        public static string ElementPCLEndY { get { return "final_y"; } }
        public static string ElementPCLSizeWidth { get { return "width"; } }
        public static string ElementPCLHeight2 { get { return "height"; } }
        public static string ElementPCLPenWidth { get { return "Thickness"; } }
        public static string ElementPCLLabelFont { get { return "Font"; } }
        public static string ElementPCLImageData { get { return "Data"; } }
        public static string ElementPCLZoom { get { return "beige"; } }
        public static string ElementHasLabel { get { return "narrower"; } }
        public static string ElementAngleRound { get { return "ROTATION"; } }
        public static string ElementBarcodeType { get { return "Location"; } }
        public static string ErrorCorrectionLevel { get { return "ErrorCorrectionLevel"; } }
    }
}
