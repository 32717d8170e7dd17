/*
 * Declares gdi32 functions for creating and deleting device contexts, querying device capabilities
 * and sending escapes, along with the capability index constants, and forwards raw printer writes
 * to RawPrinterWriter.
 */
using System;

namespace NorviTra.Hepler
{
    public class WindowsAPI
    {
        /// <summary>
        /// These are nIndex values for GetDeviceCaps.
        /// </summary>
        public const int LOGPIXELSX = 88; //Logical pixels/inch in X
        public const int LOGPIXELSY = 90; //Logical pixels/inch in Y


        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern int ExtEscape(IntPtr hdc, int nEscape, int cbInput,
            IntPtr lpszInData, int cbOutput, IntPtr lpszOutData);
        [System.Runtime.InteropServices.DllImport("gdi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern IntPtr CreateDC(string lpszDriver, string lpszDevice,
            IntPtr lpszOutput, IntPtr lpInitData);
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
        /// <summary>
        /// SetLastError lets callers read the Win32 error after a failed DeleteDC.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll", ExactSpelling = true, SetLastError = true)]
        public static extern int DeleteDC(IntPtr hdc);

        public static int WriteDataToPrinter(string printerName, byte[] pbBuffer, long dwBufferBytes)
        {
            return RawPrinterWriter.WriteDataToPrinter(printerName, pbBuffer, dwBufferBytes);
        }

    }
}
