/*
 * Works out a label printer's resolution by asking a fixed series of sources in turn and snapping
 * the first usable reading to 203, 300 or 600 DPI. The sources are the printer name, the .NET
 * print settings, the driver DEVMODE and GDI device queries. ResolveLabelPrinterDpi drives that
 * chain, and the print-system queries catch their own exceptions and report false, so a failing
 * source just hands control to the next one. Readings from driver and device queries must also
 * pass IsPlausibleLabelDpi before they count. ComputeDesignToPrinterScale turns the resolved DPI
 * into the factor applied to design coordinates, and TryGetPrinterDpi wraps the resolver for
 * callers that want X and Y values.
 */
using System;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using DrawToolLib.Hepler;

namespace NorviTra.Hepler
{
    /// <summary>
    /// Resolves the physical printer DPI used to scale label designs for the printer.
    /// </summary>
    internal static class PrinterDpiHelper
    {
        /// <summary>
        /// Called with a null port and a null output buffer, so the function's return value is
        /// itself the reading; a result of zero or below fails the positive check in
        /// TryGetDpiFromDeviceCapabilities.
        /// </summary>
        [DllImport("winspool.drv", EntryPoint = "DeviceCapabilitiesW", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int DeviceCapabilities(
            string device, string port, DeviceCap capability, IntPtr output, IntPtr devMode);

        /// <summary>
        /// Capability indices passed to DeviceCapabilitiesW; 88 and 90 are the same numbers GDI
        /// uses for LOGPIXELSX and LOGPIXELSY.
        /// </summary>
        private enum DeviceCap
        {
            LogPixelsX = 88,
            LogPixelsY = 90
        }

        /// <summary>
        /// Snap targets whose order matters: SnapToStandardLabelDpi starts from the first entry and
        /// replaces it only on a strictly smaller distance, so a tie goes to the earlier value.
        /// </summary>
        public static readonly int[] StandardLabelDpis = { 203, 300, 600 };

        /// <summary>
        /// DPI used for design→printer scaling. Tries name hints, printer settings and device caps in turn,
        /// snapping the result to a standard label DPI.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ResolveLabelPrinterDpi(string printerName, int fallbackDpi = 203)
        {
            // Snapped up front so both fallback exits return a standard value; for example, a
            // fallback of 0 becomes 203, and 250 (47 from 203, 50 from 300) also becomes 203.
            int fallbackSnapped = SnapToStandardLabelDpi(fallbackDpi);
            if (string.IsNullOrWhiteSpace(printerName))
            {
                SimpleLog.Log($"[PrinterDpi] Empty printer name, using fallback {fallbackSnapped} DPI");
                return fallbackSnapped;
            }

            // An explicit "NNN dpi" in the name wins over every driver query and is snapped
            // without the plausibility check, so "1200dpi" yields 600.
            if (TryParseExplicitDpiFromName(printerName, out int explicitDpi))
            {
                int snapped = SnapToStandardLabelDpi(explicitDpi);
                SimpleLog.Log($"[PrinterDpi] Explicit DPI name match: {explicitDpi} → {snapped} DPI '{printerName}'");
                return snapped;
            }

            // Only the X reading is used for this and the later device sources; a value outside
            // 150–700 falls through to the next source instead of being snapped.
            if (TryGetDpiFromDefaultPageSettings(printerName, out int pageX, out _)
                && IsPlausibleLabelDpi(pageX))
            {
                int snapped = SnapToStandardLabelDpi(pageX);
                SimpleLog.Log($"[PrinterDpi] PrinterResolution {pageX} DPI → {snapped} '{printerName}'");
                return snapped;
            }

            if (TryGetDpiFromDevMode(printerName, out int devX, out _) && IsPlausibleLabelDpi(devX))
            {
                int snapped = SnapToStandardLabelDpi(devX);
                SimpleLog.Log($"[PrinterDpi] DEVMODE DPI {devX} → {snapped} '{printerName}'");
                return snapped;
            }

            // No plausibility check here, because TryPickDpiFromPrinterResolutions already filters
            // and snaps each entry itself.
            if (TryPickDpiFromPrinterResolutions(printerName, out int resDpi))
            {
                int snapped = SnapToStandardLabelDpi(resDpi);
                SimpleLog.Log($"[PrinterDpi] PrinterResolutions {resDpi} → {snapped} '{printerName}'");
                return snapped;
            }

            if (TryGetDpiFromCreateDc(printerName, out int dcX, out _) && IsPlausibleLabelDpi(dcX))
            {
                int snapped = SnapToStandardLabelDpi(dcX);
                SimpleLog.Log($"[PrinterDpi] CreateDC LOGPIXELSX {dcX} → {snapped} '{printerName}'");
                return snapped;
            }

            if (TryGetDpiFromDeviceCapabilities(printerName, out int capX, out _) && IsPlausibleLabelDpi(capX))
            {
                int snapped = SnapToStandardLabelDpi(capX);
                SimpleLog.Log($"[PrinterDpi] DeviceCapabilities {capX} → {snapped} '{printerName}'");
                return snapped;
            }

            // The name heuristic runs after every device query, so it decides only when no device
            // source gave a plausible value.
            if (TryParseDpiFromPrinterName(printerName, out int nameDpi, out _))
            {
                int snapped = SnapToStandardLabelDpi(nameDpi);
                SimpleLog.Log($"[PrinterDpi] Name heuristic {nameDpi} → {snapped} '{printerName}'");
                return snapped;
            }

            SimpleLog.Log($"[PrinterDpi] No DPI detected for '{printerName}', using fallback {fallbackSnapped}");
            return fallbackSnapped;
        }

        /// <summary>
        /// Returns printer dots per millimetre divided by a design value derived from
        /// XmlDocumentHelper.Dpi and designNote. With a design value of 8, a 203 DPI printer gives
        /// 203 / 25.4 ≈ 7.99 dots/mm and a scale of ≈ 0.999, while 300 DPI gives 11.81 / 8 ≈ 1.48.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double ComputeDesignToPrinterScale(int printerDpi, decimal designNote)
        {
            int snapped = SnapToStandardLabelDpi(printerDpi);
            // designNote scales the helper's Dpi in eighths: 8 leaves it unchanged and 4 halves
            // it. A result under 0.1, such as from a zero designNote, is replaced by 8 so the
            // division below never uses zero.
            double designDpi = (double)(XmlDocumentHelper.Dpi * designNote / 8m);
            if (designDpi < 0.1)
                designDpi = 8;

            double jetPixelsPerMm = snapped / 25.4;
            double scale = jetPixelsPerMm / designDpi;
            // Any scale under 0.1 is replaced by 1, leaving design coordinates unscaled.
            return scale < 0.1 ? 1 : scale;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int SnapToStandardLabelDpi(int dpi)
        {
            // Non-positive input returns 203 without consulting StandardLabelDpis.
            if (dpi <= 0)
                return 203;

            int best = StandardLabelDpis[0];
            int bestDelta = Math.Abs(dpi - best);
            for (int i = 1; i < StandardLabelDpis.Length; i++)
            {
                int delta = Math.Abs(dpi - StandardLabelDpis[i]);
                // Worked cases: 251 is 48 from 203 and 49 from 300, giving 203, while 252 gives
                // 300. 450 is 150 from both 300 and 600 and stays 300, because an equal distance
                // does not replace the current best.
                if (delta < bestDelta)
                {
                    best = StandardLabelDpis[i];
                    bestDelta = delta;
                }
            }

            return best;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsPlausibleLabelDpi(int dpi)
        {
            // Inclusive 150–700 window; readings such as 72, 96 or 1200 are rejected, so the
            // resolver moves on to its next source.
            return dpi >= 150 && dpi <= 700;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TryGetPrinterDpi(string printerName, out int dpiX, out int dpiY, int fallbackDpi = 203)
        {
            // The resolver always produces a value, even for an empty name, so dpiX and dpiY hold
            // at least the snapped fallback. The return value reports only whether a name was
            // supplied, not whether any source detected the DPI.
            int dpi = ResolveLabelPrinterDpi(printerName, fallbackDpi);
            dpiX = dpiY = dpi;
            return !string.IsNullOrWhiteSpace(printerName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool TryParseExplicitDpiFromName(string printerName, out int dpi)
        {
            dpi = 0;
            // Needs 3–4 digits not preceded by a digit or dot, then optional spaces and "dpi" in
            // any case. "Label 300 dpi" gives 300, while "12345dpi" and "v1.300dpi" do not match.
            Match m = Regex.Match(printerName ?? string.Empty, @"(?<![\d.])(\d{3,4})\s*dpi", RegexOptions.IgnoreCase);
            if (m.Success && int.TryParse(m.Groups[1].Value, out dpi) && dpi > 0)
                return true;
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool TryPickDpiFromPrinterResolutions(string printerName, out int dpi)
        {
            dpi = 0;
            try
            {
                using (PrintDocument doc = new PrintDocument())
                {
                    doc.PrinterSettings.PrinterName = printerName;
                    // IsValid is false when no installed printer has this name, which ends this
                    // source.
                    if (!doc.PrinterSettings.IsValid)
                        return false;

                    var standardDpis = new System.Collections.Generic.List<int>();
                    foreach (PrinterResolution pr in doc.PrinterSettings.PrinterResolutions)
                    {
                        // X and Y are checked separately and each plausible one is snapped, so the
                        // list holds only 203, 300 or 600, possibly repeated.
                        if (pr.X > 0 && IsPlausibleLabelDpi(pr.X))
                            standardDpis.Add(SnapToStandardLabelDpi(pr.X));
                        if (pr.Y > 0 && IsPlausibleLabelDpi(pr.Y))
                            standardDpis.Add(SnapToStandardLabelDpi(pr.Y));
                    }

                    if (standardDpis.Count == 0)
                        return false;

                    // A number in the name picks among the supported values first, checking 600,
                    // then 300, then 203; "LBL-203" with {203, 300} supported gives 203.
                    string upper = printerName.ToUpperInvariant();
                    foreach (int preferred in new[] { 600, 300, 203 })
                    {
                        if (upper.Contains(preferred.ToString()) && standardDpis.Contains(preferred))
                        {
                            dpi = preferred;
                            return true;
                        }
                    }

                    // Without a name match the preference is 300, then 203, then 600, so {203,
                    // 300} gives 300.
                    foreach (int preferred in new[] { 300, 203, 600 })
                    {
                        if (standardDpis.Contains(preferred))
                        {
                            dpi = preferred;
                            return true;
                        }
                    }

                    dpi = standardDpis[0];
                    return true;
                }
            }
            catch (Exception ex)
            {
                SimpleLog.Log("[PrinterDpi] PrinterResolutions failed: " + ex.Message);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool TryGetDpiFromCreateDc(string printerName, out int dpiX, out int dpiY)
        {
            dpiX = dpiY = 0;
            IntPtr hdc = IntPtr.Zero;
            try
            {
                // The finally block deletes this DC on every path once it has been created,
                // including when GetDeviceCaps throws.
                hdc = WindowsAPI.CreateDC("WINSPOOL", printerName, IntPtr.Zero, IntPtr.Zero);
                if (hdc == IntPtr.Zero)
                    return false;

                dpiX = WindowsAPI.GetDeviceCaps(hdc, WindowsAPI.LOGPIXELSX);
                dpiY = WindowsAPI.GetDeviceCaps(hdc, WindowsAPI.LOGPIXELSY);
                // Both axes must be positive, though the resolver then uses only X.
                return dpiX > 0 && dpiY > 0;
            }
            catch (Exception ex)
            {
                SimpleLog.Log("[PrinterDpi] CreateDC failed: " + ex.Message);
                return false;
            }
            finally
            {
                if (hdc != IntPtr.Zero)
                    WindowsAPI.DeleteDC(hdc);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool TryGetDpiFromDeviceCapabilities(string printerName, out int dpiX, out int dpiY)
        {
            dpiX = dpiY = 0;
            try
            {
                dpiX = DeviceCapabilities(printerName, null, DeviceCap.LogPixelsX, IntPtr.Zero, IntPtr.Zero);
                dpiY = DeviceCapabilities(printerName, null, DeviceCap.LogPixelsY, IntPtr.Zero, IntPtr.Zero);
                return dpiX > 0 && dpiY > 0;
            }
            catch (Exception ex)
            {
                SimpleLog.Log("[PrinterDpi] DeviceCapabilities failed: " + ex.Message);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool TryGetDpiFromDefaultPageSettings(string printerName, out int dpiX, out int dpiY)
        {
            dpiX = dpiY = 0;
            try
            {
                using (PrintDocument doc = new PrintDocument())
                {
                    doc.PrinterSettings.PrinterName = printerName;
                    if (!doc.PrinterSettings.IsValid)
                        return false;

                    // Reads the resolution in the default page settings, which is the driver's
                    // current setting rather than the list of supported ones.
                    PrinterResolution res = doc.DefaultPageSettings.PrinterResolution;
                    if (res != null && res.X > 0 && res.Y > 0)
                    {
                        dpiX = res.X;
                        dpiY = res.Y;
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                SimpleLog.Log("[PrinterDpi] DefaultPageSettings.PrinterResolution failed: " + ex.Message);
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool TryGetDpiFromDevMode(string printerName, out int dpiX, out int dpiY)
        {
            dpiX = dpiY = 0;
            try
            {
                DrawToolLib.Hepler.PrinterSettings ps = new DrawToolLib.Hepler.PrinterSettings();
                var dm = ps.GetPrinterSettings(printerName);

                // 0x2000 and 0x400 are the DEVMODE DM_YRESOLUTION and DM_PRINTQUALITY field flags,
                // and a field is read only when its flag is set. The Y resolution is preferred and
                // copied to both axes.
                if ((dm.dmFields & 0x2000) != 0 && dm.dmYResolution > 0)
                {
                    dpiY = dpiX = dm.dmYResolution;
                    return true;
                }

                // The > 0 test matters because negative dmPrintQuality values are the DEVMODE
                // quality presets (draft, low, medium, high), not dots per inch.
                if ((dm.dmFields & 0x400) != 0 && dm.dmPrintQuality > 0)
                {
                    dpiY = dpiX = dm.dmPrintQuality;
                    return true;
                }
            }
            catch (Exception ex)
            {
                SimpleLog.Log("[PrinterDpi] GetPrinterSettings failed: " + ex.Message);
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool TryParseDpiFromPrinterName(string printerName, out int dpiX, out int dpiY)
        {
            dpiY = dpiX = 0;
            if (string.IsNullOrEmpty(printerName))
                return false;

            string upper = printerName.ToUpperInvariant();
            // Tries 600, 300 and 203 in that order, accepting "DPI" followed by the number
            // anywhere or the number at the very end. "ZEBRA_203" gives 203, and "X1600" gives 600
            // because it ends in 600.
            foreach (int dpi in new[] { 600, 300, 203 })
            {
                string s = dpi.ToString();
                if (upper.Contains("DPI" + s) || upper.Contains("_DPI" + s) || upper.EndsWith(s))
                {
                    dpiY = dpiX = dpi;
                    return true;
                }
            }

            // These fixed name fragments map straight to 300 or 600 and are checked only when no
            // number matched above.
            if (upper.Contains("YR18") || upper.Contains("YR20") || upper.Contains("YR21"))
            {
                dpiY = dpiX = 300;
                return true;
            }

            if (upper.Contains("YR38:"))
            {
                dpiY = dpiX = 600;
                return true;
            }

            return false;
        }
    }
}
