namespace NorviTra.Hepler
{
    /// <summary>
    /// ZPL command templates of the RFID print path (DriverOs). The numbered places are filled with
    /// string.Format by the DriverOs.ZPLCommand* methods.
    /// </summary>
    public static class RFIDStrings
    {
        /// <summary>RFID setup: ^RS with tag type 8 (Gen 2), {1}-{7} its fields, {8} the retries (^RR).</summary>
        public static string StrZplCommand1 { get { return "^XA^RS8,{1},{2},{3},{4},{5},{6},{7}^RR{8}^XZ"; } }

        /// <summary>Start of a label with its print width {0} in dots.</summary>
        public static string StrZplCommand2 { get { return "^XA^PW{0}"; } }

        /// <summary>The print width {0} as a job of its own.</summary>
        public static string StrZplCommand2Config { get { return "^XA^PW{0}^XZ"; } }

        /// <summary>Void print speed of the ^RS setup: none.</summary>
        public static string ZplFnRfidOff { get { return "0"; } }

        /// <summary>Cancels the jobs the printer holds.</summary>
        public static string StrZplAbort { get { return "~JA"; } }

        public static string StrZplPrintStart { get { return "^XA"; } }

        /// <summary>A box: origin {0} (x,y) and ^GB fields {1}.</summary>
        public static string ZPL4_str { get { return "^FO{0}^GB{1}^FS"; } }

        /// <summary>Writes the tag: ^RF fields {0}, data {1}.</summary>
        public static string StrZPL5_FO { get { return "^RF{0}^FD{1}^FS"; } }

        /// <summary>End of a label.</summary>
        public static string StrZplCommand6 { get { return "^XZ"; } }

        /// <summary>Printer initialisation: label home at the origin.</summary>
        public static string StrZplCommand8 { get { return "^XA^LH0,0^XZ"; } }
    }
}
