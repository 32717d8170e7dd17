using System.Drawing.Printing;

namespace PrinterManager
{
    /// <summary>The printer labels go to: its name and resolution.</summary>
    public class Printer
    {
        public Printer()
        {
            Dpi = 203;
        }

        public string Name { get; set; }

        public int Dpi { get; set; }
    }

    /// <summary>The printer kept from the last session.</summary>
    public static class PrinterSet
    {
        /// <summary>The system's default printer, or null when no printer is installed.</summary>
        public static Printer GetSavePrinter()
        {
            string name = new PrinterSettings().PrinterName;
            return string.IsNullOrEmpty(name) ? null : new Printer { Name = name };
        }
    }

    /// <summary>Field origin (^FO) and graphic box (^GB) parameters of a ZPL command.</summary>
    public class Parameter
    {
        public string FO { get; set; }

        public string GB { get; set; }
    }

    /// <summary>How RFID ZPL reaches the printer: the Windows spooler (RAW) or the vendor USB library.</summary>
    public enum RfidZplTransport
    {
        WinSpoolRaw,
        HprtIoUsb
    }
}
