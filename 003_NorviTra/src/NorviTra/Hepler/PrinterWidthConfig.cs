/*
 * Warns before printing when a label page is wider than the matched printer can print, and lets
 * the user continue, cancel, or mute the warning for seven days. A printer name is scored against
 * device entries loaded once, on first use, from printDeviceKeyNew.json into the shared _entries
 * list. The best entry supplies head width, paper width, DPI, feature flags and query parameters.
 * TryResolveMaxPrintWidthDot combines that entry with a hardware query to get a maximum width in
 * dots, which ConfirmPrintWidthOrCancel compares against the page width converted to dots at the
 * same DPI. The mute is a Unix-seconds timestamp kept in a text file under the application's
 * Config folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PrinterManager.Model;

namespace NorviTra.Hepler
{
    internal static class PrinterWidthConfig
    {
        /// <summary>
        /// Millimetres per inch; every dot/mm conversion in this class multiplies or divides by it.
        /// </summary>
        private const decimal InchToMm = 25.4m;

        /// <summary>
        /// Guards the one-time load in EnsureLoaded.
        /// </summary>
        private static readonly object SyncRoot = new object();
        /// <summary>
        /// Filled by LoadEntries and stays an empty list when the file is missing or unreadable, so
        /// matching then fails and no warning is ever shown.
        /// </summary>
        private static List<DeviceWidthEntry> _entries;
        /// <summary>
        /// Set before loading begins, so a failed load is not retried for the life of the process.
        /// </summary>
        private static bool _loadAttempted;

        /// <summary>
        /// Raw shape of one command entry in the config JSON; the lowercase property names match
        /// the JSON keys.
        /// </summary>
        private sealed class DeviceParamDto
        {
            public int command_type { get; set; }
            public string command_value { get; set; }
            public int encode { get; set; }
            public string name { get; set; }
        }

        /// <summary>
        /// One device record from the config file. print_head_width is text and parsed leniently,
        /// while print_paper_width is numeric and may be absent.
        /// </summary>
        private sealed class DeviceKeyDto
        {
            public string model_name { get; set; }
            public string bluetooth_name { get; set; }
            public string app_code { get; set; }
            public string print_head_width { get; set; }
            public decimal? print_paper_width { get; set; }
            public string dpi { get; set; }
            public string feats { get; set; }
            /// <summary>
            /// params is a C# keyword, so the JSON key is mapped onto params_list by attribute.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("params")]
            public List<DeviceParamDto> params_list { get; set; }
            public List<DeviceParamDto> other_params { get; set; }
            public List<DeviceParamDto> standInParams { get; set; }
        }

        /// <summary>
        /// Cleaned device record used for matching; widths are in dots at ConfigDpi, and zero means
        /// the value was absent or unparsable.
        /// </summary>
        private sealed class DeviceWidthEntry
        {
            public string ModelName { get; set; }
            public string BluetoothName { get; set; }
            public string AppCode { get; set; }
            public decimal PrintHeadWidthDot { get; set; }
            public decimal PrintPaperWidthDot { get; set; }
            public int ConfigDpi { get; set; }
            public string Feats { get; set; }
            /// <summary>配置指令（standInParams / params / other_params）</summary>
            public List<PrinterHardwareQuery.StandInParam> StandInParams { get; set; }

            public bool HasFeat(string feat)
            {
                return PrinterHardwareQuery.HasFeat(Feats, feat);
            }
        }

        /// <summary>
        /// 打印前比较设置纸宽与最大可打印纸宽。
        /// 返回 true 表示允许继续打印；false 表示用户选择取消。
        /// </summary>
        public static bool ConfirmPrintWidthOrCancel(IWin32Window owner, string printerName, LabelPage labelPage, int angleRound = 0)
        {
            // With no page there is nothing to compare, so printing proceeds.
            if (labelPage == null) return true;

            decimal maxWidthDot;
            int dpi;
            string matchedModel;
            // Any failure to match a device or resolve a width lets printing continue without a
            // prompt.
            if (!TryResolveMaxPrintWidthDot(printerName, out maxWidthDot, out dpi, out matchedModel)) return true;
            if (maxWidthDot <= 0m) return true;

            // A rotation that is a multiple of 180 keeps the page width across the head; 90 or 270
            // uses the page height instead, and so does -90 because -90 % 180 is -90.
            decimal pageWidthMm = (angleRound % 180 == 0) ? GetPageWidthMm(labelPage) : GetPageHeightMm(labelPage);
            // Compared in dots so both sides use the same resolved DPI; a 48 mm page at 203 dpi is
            // 48*203/25.4 ≈ 383.62 dots.
            decimal pageWidthDot = MmToDot(pageWidthMm, dpi);
            if (pageWidthDot <= maxWidthDot) return true;
            // The ignore file is only read once the page is known to be too wide.
            if (IsWithinIgnorePeriod()) return true;

            // Converted back from dots for display; the message shows it with up to two decimals
            // and the limit as a whole number.
            decimal pageWidthMmRound = DotToMm(pageWidthDot, dpi);
            decimal maxWidthMm = RoundMmToInteger(DotToMm(maxWidthDot, dpi));

            string messageTemplate = Localize(
                MultiLingual.PublicLanguage._PrintWidthWarningMessage,
                "当前打印宽度{0}mm大于打印机最大可支持打印宽度{1}mm，是否继续打印");
            string message = string.Format(
                CultureInfo.CurrentCulture,
                NormalizeNewLines(messageTemplate),
                FormatMm(pageWidthMmRound),
                FormatMmInteger(maxWidthMm));
            string caption = Localize(MultiLingual.PublicLanguage._PrintWidthWarningTitle, "打印宽度提示");

            bool ignoreChecked;
            // The checkbox is read whichever button closed the dialog, so the seven-day mute is
            // stored even when the user cancels.
            DialogResult result = ShowContinueCancelDialog(owner, message, caption, out ignoreChecked);
            if (ignoreChecked) SaveIgnoreTimestamp();
            SimpleLog.Log(string.Format("[PrintWidthCompare] resolve={0}, pageWidthDot={1}, maxWidthDot={2}, dpi={3}, continueByUser={4}, ignoreChecked={5}",
                matchedModel,
                pageWidthDot.ToString("0.##", CultureInfo.InvariantCulture),
                maxWidthDot.ToString("0.##", CultureInfo.InvariantCulture),
                dpi,
                result == DialogResult.Yes,
                ignoreChecked));
            // Only the Continue button yields Yes; Cancel, Escape and closing the window all stop
            // printing.
            return result == DialogResult.Yes;
        }

        /// <summary>
        /// 解析当前打印机可支持的最大打印纸宽（px）与用于换算的 DPI。
        /// DPI：优先取硬件查询结果，否则按配置 DPI 解析；纸宽：优先取配置纸宽，否则按打印头宽度换算。
        /// </summary>
        public static bool TryResolveMaxPrintWidthDot(string printerName, out decimal maxWidthDot, out int dpi, out string matchedModel)
        {
            // Outputs are preset so callers get 203 dpi and zero width when no device matches.
            maxWidthDot = 0m;
            dpi = 203;
            matchedModel = null;

            DeviceWidthEntry matched;
            if (!TryMatchDevice(printerName, out matched)) return false;
            matchedModel = matched.ModelName;

            int configDpi = matched.ConfigDpi > 0 ? matched.ConfigDpi : 203;

            PrinterHardwareQuery.QueryResult hardware = PrinterHardwareQuery.Query(
                printerName,
                new PrinterHardwareQuery.QueryHints
                {
                    ModelName = matched.ModelName,
                    Feats = matched.Feats,
                    Params = matched.StandInParams
                });

            // A positive DPI reported by the hardware wins; otherwise ResolveLabelPrinterDpi
            // decides from the printer name, with the config DPI passed in.
            if (hardware != null && hardware.HardwareDpi.HasValue && hardware.HardwareDpi.Value > 0)
                dpi = PrinterDpiHelper.SnapToStandardLabelDpi(hardware.HardwareDpi.Value);
            else
                dpi = PrinterDpiHelper.ResolveLabelPrinterDpi(printerName, configDpi);

            decimal headWidthDot = matched.PrintHeadWidthDot;
            // Config head width is in dots at configDpi, so it is rescaled when the resolved DPI
            // differs; 576 dots at 203 becomes 576*300/203 ≈ 851.23 dots at 300.
            if (headWidthDot > 0m && dpi != configDpi && configDpi > 0)
                headWidthDot = RecalculateHeadWidthDot(headWidthDot, configDpi, dpi);

            // For entries flagged shec, a print-head model reported by the hardware can replace
            // the head width; unrecognised models give 0 and leave it unchanged.
            if (hardware != null && matched.HasFeat("shec") && !string.IsNullOrEmpty(hardware.TphModel))
            {
                decimal shecWidth = ApplyShecHeadWidth(hardware.TphModel);
                if (shecWidth > 0m) headWidthDot = shecWidth;
            }

            // The n31 override runs last, so when an entry carries both flags it replaces any shec
            // value; neither fixed value is rescaled by DPI.
            if (hardware != null && matched.HasFeat("n31") && hardware.Key445Value.HasValue)
                headWidthDot = ApplyN31TphHeadWidth(hardware.Key445Value.Value);

            // A configured paper width takes precedence and is used as-is, so the head-width work
            // above only matters when it is absent.
            if (matched.PrintPaperWidthDot > 0m)
            {
                maxWidthDot = matched.PrintPaperWidthDot;
            }
            else
            {
                // Head width is rounded to whole millimetres and converted back: 576 dots at 203
                // dpi is 72.07 mm, rounded to 72, giving 72*203/25.4 ≈ 575.43 dots.
                decimal maxWidthMm = RoundMmToInteger(DotToMm(headWidthDot, dpi));
                maxWidthDot = MmToDot(maxWidthMm, dpi);
            }

            // A zero or negative result counts as unresolved.
            return maxWidthDot > 0m;
        }

        /// <summary>
        /// shec 打印头宽度覆盖：N1L2 = 576dot，NLHL = 640dot，其余返回 0（不覆盖）。
        /// </summary>
        public static decimal ApplyShecHeadWidth(string tphModel)
        {
            if (string.Equals(tphModel, "N1L2", StringComparison.OrdinalIgnoreCase)) return 576m;
            if (string.Equals(tphModel, "NLHL", StringComparison.OrdinalIgnoreCase)) return 640m;
            return 0m;
        }

        /// <summary>
        /// N31 系列打印头宽度：key445 为 8 时 576dot，否则 640dot。
        /// </summary>
        public static decimal ApplyN31TphHeadWidth(int key445Value)
        {
            return key445Value == 8 ? 576m : 640m;
        }

        /// <summary>旧 dpi 下打印头宽度（dot）→ 新 dpi 下对应的 dot 数。</summary>
        public static decimal RecalculateHeadWidthDot(decimal headWidthDot, int oldDpi, int newDpi)
        {
            // Non-positive inputs return the width unchanged instead of scaling through the 203
            // fallback in DotToMm.
            if (headWidthDot <= 0m || oldDpi <= 0 || newDpi <= 0) return headWidthDot;
            decimal mm = DotToMm(headWidthDot, oldDpi);
            return MmToDot(mm, newDpi);
        }

        /// <summary>
        /// Builds a fixed-size modal dialog with the message, a seven-day mute checkbox and
        /// Continue/Cancel buttons, and hands back the checkbox state through ignoreChecked after
        /// the form closes.
        /// </summary>
        private static DialogResult ShowContinueCancelDialog(IWin32Window owner, string message, string caption, out bool ignoreChecked)
        {
            ignoreChecked = false;
            using (Form form = new Form())
            {
                form.Text = caption;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ShowInTaskbar = false;
                form.ClientSize = new System.Drawing.Size(460, 250);
                form.Font = SystemFonts.MessageBoxFont;

                // The message text is three points larger than the system message font, but never
                // below 12.
                float messageFontSize = Math.Max(SystemFonts.MessageBoxFont.Size + 3f, 12f);
                Label label = new Label
                {
                    AutoSize = false,
                    Text = message,
                    Location = new System.Drawing.Point(16, 16),
                    Size = new System.Drawing.Size(428, 120),
                    Font = new System.Drawing.Font(SystemFonts.MessageBoxFont.FontFamily, messageFontSize, System.Drawing.FontStyle.Regular)
                };

                CheckBox checkBox = new CheckBox
                {
                    Text = Localize(MultiLingual.PublicLanguage._Ignore7DaysTip, "7天内不再提示"),
                    AutoSize = true,
                    Location = new System.Drawing.Point(16, 148),
                    Checked = false
                };

                Button btnContinue = new Button
                {
                    Text = Localize(MultiLingual.PublicLanguage._ContinuePrint, "继续打印"),
                    DialogResult = DialogResult.Yes,
                    Size = new System.Drawing.Size(100, 30),
                    Location = new System.Drawing.Point(236, 196),
                    BackColor = System.Drawing.Color.FromArgb(0, 53, 145),
                    ForeColor = System.Drawing.Color.White,
                    FlatStyle = FlatStyle.Flat
                };
                btnContinue.FlatAppearance.BorderSize = 0;

                Button btnCancel = new Button
                {
                    Text = Localize(MultiLingual.PublicLanguage._Cancel, "取消打印"),
                    DialogResult = DialogResult.Cancel,
                    Size = new System.Drawing.Size(88, 30),
                    Location = new System.Drawing.Point(348, 196)
                };

                form.Controls.Add(label);
                form.Controls.Add(checkBox);
                form.Controls.Add(btnContinue);
                form.Controls.Add(btnCancel);
                // Enter triggers Continue and Escape triggers Cancel.
                form.AcceptButton = btnContinue;
                form.CancelButton = btnCancel;

                DialogResult result = form.ShowDialog(owner);
                // Read after ShowDialog returns but before the using block disposes the form.
                ignoreChecked = checkBox.Checked;
                return result;
            }
        }

        /// <summary>
        /// Margins plus Rows labels of LabelWidth separated by Rows-1 spacings: margins 2+2, width
        /// 40, spacing 2 and 2 rows give 4+42*2-2 = 86. Rows below 1 count as 1.
        /// </summary>
        public static decimal GetPageWidthMm(LabelPage labelPage)
        {
            int rows = labelPage.Rows < 1 ? 1 : labelPage.Rows;
            decimal raw = labelPage.LeftMargin + labelPage.RightMargin +
                          (labelPage.LabelWidth + labelPage.RowSpacing) * rows - labelPage.RowSpacing;
            return ToMm(raw, labelPage.Unit);
        }

        /// <summary>
        /// The same layout sum on the other axis, using Columns, LabelHeight and ColumnSpacing.
        /// </summary>
        public static decimal GetPageHeightMm(LabelPage labelPage)
        {
            int columns = labelPage.Columns < 1 ? 1 : labelPage.Columns;
            decimal raw = labelPage.UpperMargin + labelPage.LowerMargin +
                          (labelPage.LabelHeight + labelPage.ColumnSpacing) * columns - labelPage.ColumnSpacing;
            return ToMm(raw, labelPage.Unit);
        }

        /// <summary>
        /// Only the inch unit string is scaled; any other unit, including null, is taken as already
        /// being millimetres.
        /// </summary>
        private static decimal ToMm(decimal value, string unit)
        {
            if (string.Equals(unit, "英寸", StringComparison.OrdinalIgnoreCase))
                return value * InchToMm;
            return value;
        }

        /// <summary>
        /// mm*dpi/25.4; a non-positive DPI is treated as 203.
        /// </summary>
        public static decimal MmToDot(decimal mm, int dpi)
        {
            if (dpi <= 0) dpi = 203;
            return (mm * dpi) / InchToMm;
        }

        /// <summary>
        /// Inverse of MmToDot, with the same 203 fallback.
        /// </summary>
        public static decimal DotToMm(decimal dot, int dpi)
        {
            if (dpi <= 0) dpi = 203;
            return (dot * InchToMm) / dpi;
        }

        /// <summary>
        /// Picks the entry whose model, Bluetooth or app-code name scores highest against the
        /// normalised printer name; on a tie the earlier entry stays, because only a strictly
        /// higher score replaces it.
        /// </summary>
        private static bool TryMatchDevice(string printerName, out DeviceWidthEntry matched)
        {
            matched = null;
            EnsureLoaded();
            if (_entries == null || _entries.Count == 0) return false;
            if (string.IsNullOrWhiteSpace(printerName)) return false;

            string target = NormalizeName(printerName);
            DeviceWidthEntry best = null;
            int bestScore = -1;

            foreach (DeviceWidthEntry entry in _entries)
            {
                int score = Math.Max(ScoreMatch(target, NormalizeName(entry.ModelName)),
                                     ScoreMatch(target, NormalizeName(entry.BluetoothName)));
                score = Math.Max(score, ScoreMatch(target, NormalizeName(entry.AppCode)));
                if (score > bestScore)
                {
                    bestScore = score;
                    best = entry;
                }
            }

            // bestScore starts at -1, so the first entry always becomes best and a zero score must
            // still be rejected here.
            if (best == null || bestScore <= 0) return false;
            matched = best;
            return true;
        }

        /// <summary>
        /// 按打印机名称匹配配置，并返回可展示打印宽度（不带 mm）。
        /// </summary>
        public static bool TryGetPrintWidthMm(string printerName, out decimal printWidthMm, out string matchedModel)
        {
            printWidthMm = 0m;
            matchedModel = null;

            decimal maxWidthDot;
            int dpi;
            if (!TryResolveMaxPrintWidthDot(printerName, out maxWidthDot, out dpi, out matchedModel)) return false;

            // Reported as whole millimetres, so the 575.43-dot example at 203 dpi yields 72.
            printWidthMm = RoundMmToInteger(DotToMm(maxWidthDot, dpi));
            return true;
        }

        /// <summary>
        /// Returns tiered scores, adding the model-name length so longer names win within a tier:
        /// 1000+ exact, 900+ equal after dropping spaces, dashes and underscores, 500+ whole token,
        /// 100+ substring. Printer "N31 (USB)" against model "N31" splits into tokens N31 and USB
        /// and scores 503.
        /// </summary>
        private static int ScoreMatch(string printerName, string modelName)
        {
            if (string.IsNullOrEmpty(modelName)) return 0;
            if (string.Equals(printerName, modelName, StringComparison.OrdinalIgnoreCase)) return 1000 + modelName.Length;

            string compactPrinter = Compact(printerName);
            string compactModel = Compact(modelName);
            if (string.Equals(compactPrinter, compactModel, StringComparison.OrdinalIgnoreCase))
                return 900 + modelName.Length;

            if (ContainsToken(printerName, modelName) || ContainsToken(compactPrinter, compactModel))
                return 500 + modelName.Length;

            // Substring matches need at least three characters, so very short names do not match
            // inside unrelated printer names.
            if (modelName.Length >= 3 &&
                (printerName.IndexOf(modelName, StringComparison.OrdinalIgnoreCase) >= 0 ||
                 compactPrinter.IndexOf(compactModel, StringComparison.OrdinalIgnoreCase) >= 0))
                return 100 + modelName.Length;

            return 0;
        }

        /// <summary>
        /// Splits on spaces and common punctuation and looks for a part equal to the token,
        /// ignoring case.
        /// </summary>
        private static bool ContainsToken(string source, string token)
        {
            if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(token)) return false;
            char[] separators = new char[] { ' ', '-', '_', '.', '/', '\\', '(', ')', '[', ']' };
            string[] parts = source.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            return parts.Any(p => string.Equals(p, token, StringComparison.OrdinalIgnoreCase));
        }

        private static string NormalizeName(string name)
        {
            // Blank names become empty, which ScoreMatch scores as 0.
            if (string.IsNullOrWhiteSpace(name)) return string.Empty;
            string text = name.Trim();
            // "GS " and "GK " each drop three characters;
            // leading spaces, dashes and underscores left after either are trimmed.
            if (text.StartsWith("GS ", StringComparison.OrdinalIgnoreCase))
                text = text.Substring(3).TrimStart(' ', '-', '_');
            else if (text.StartsWith("GK ", StringComparison.OrdinalIgnoreCase))
                text = text.Substring(3).TrimStart(' ', '-', '_');
            return text;
        }

        /// <summary>
        /// Removes whitespace, '-' and '_', so "N 31-L" and "N31L" compare equal.
        /// </summary>
        private static string Compact(string value)
        {
            if (string.IsNullOrEmpty(value)) return string.Empty;
            char[] chars = value.Where(c => !char.IsWhiteSpace(c) && c != '-' && c != '_').ToArray();
            return new string(chars);
        }

        private static string FormatMm(decimal value)
        {
            return value.ToString("0.##", CultureInfo.CurrentCulture);
        }

        private static string FormatMmInteger(decimal value)
        {
            return value.ToString("0", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Midpoints round away from zero, so 72.5 becomes 73 rather than the even 72.
        /// </summary>
        private static decimal RoundMmToInteger(decimal mm)
        {
            return Math.Round(mm, 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Uses the built-in text when the localised resource is null or blank.
        /// </summary>
        private static string Localize(string value, string fallback)
        {
            return string.IsNullOrWhiteSpace(value) ? fallback : value;
        }

        /// <summary>
        /// Turns backslash-r/backslash-n sequences written literally in resource text into real
        /// line breaks, then emits the platform newline.
        /// </summary>
        private static string NormalizeNewLines(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            return text
                .Replace("\\r\\n", "\n")
                .Replace("\\n", "\n")
                .Replace("\\r", "\n")
                .Replace("\r\n", "\n")
                .Replace("\n", Environment.NewLine);
        }

        /// <summary>
        /// The mute lasts 604800 seconds (7 days) from the stored time. A missing or invalid file
        /// means the warning is shown, and a stored time later than now also counts as within the
        /// period.
        /// </summary>
        private static bool IsWithinIgnorePeriod()
        {
            long? ignoreTimestamp = ReadIgnoreTimestamp();
            if (!ignoreTimestamp.HasValue) return false;

            long now = GetUnixSeconds();
            return now - ignoreTimestamp.Value <= 7L * 24L * 60L * 60L;
        }

        /// <summary>
        /// Creates the Config folder if needed; failures are only logged, so the warning simply
        /// appears again next time.
        /// </summary>
        private static void SaveIgnoreTimestamp()
        {
            try
            {
                string ignoreFilePath = ResolveIgnoreFilePath();
                string directory = Path.GetDirectoryName(ignoreFilePath);
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                    Directory.CreateDirectory(directory);

                File.WriteAllText(ignoreFilePath, GetUnixSeconds().ToString(CultureInfo.InvariantCulture));
            }
            catch (Exception ex)
            {
                SimpleLog.Log("打印宽度提示写入忽略时间戳失败: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns null when the file is absent, unparsable, non-positive or unreadable.
        /// </summary>
        private static long? ReadIgnoreTimestamp()
        {
            try
            {
                string ignoreFilePath = ResolveIgnoreFilePath();
                if (!File.Exists(ignoreFilePath)) return null;

                string content = File.ReadAllText(ignoreFilePath).Trim();
                long timestamp;
                if (long.TryParse(content, NumberStyles.Integer, CultureInfo.InvariantCulture, out timestamp) && timestamp > 0)
                    return timestamp;
            }
            catch (Exception ex)
            {
                SimpleLog.Log("打印宽度提示读取忽略时间戳失败: " + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Whole seconds since the Unix epoch in UTC, with the fraction truncated.
        /// </summary>
        private static long GetUnixSeconds()
        {
            return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }

        private static string ResolveIgnoreFilePath()
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            return Path.Combine(baseDir, "Config", "PrintWidthWarningIgnore.txt");
        }

        /// <summary>
        /// Checked again inside the lock so that concurrent first callers load only once.
        /// </summary>
        private static void EnsureLoaded()
        {
            if (_loadAttempted) return;
            lock (SyncRoot)
            {
                if (_loadAttempted) return;
                _loadAttempted = true;
                _entries = LoadEntries();
            }
        }

        /// <summary>
        /// Reads the JSON array and converts each record; on any exception it logs and returns the
        /// entries added so far.
        /// </summary>
        private static List<DeviceWidthEntry> LoadEntries()
        {
            List<DeviceWidthEntry> list = new List<DeviceWidthEntry>();
            try
            {
                string configPath = ResolveConfigPath();
                if (string.IsNullOrEmpty(configPath) || !File.Exists(configPath))
                {
                    SimpleLog.Log("[打印机配置] 未在 Config 目录找到配置文件");
                    return list;
                }

                string json = File.ReadAllText(configPath);
                List<DeviceKeyDto> rawList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<DeviceKeyDto>>(json);
                if (rawList == null)
                {
                    SimpleLog.Log("[标签纸打印区域宽度设置] printDeviceKeyNew.json 解析结果为空");
                    return list;
                }

                foreach (DeviceKeyDto dto in rawList)
                {
                    // Records without a model name are dropped.
                    if (dto == null || string.IsNullOrWhiteSpace(dto.model_name)) continue;
                    decimal headWidthDot;
                    headWidthDot = 0m;
                    // An unparsable head width stays 0, because TryParse sets its output to zero
                    // on failure.
                    if (!string.IsNullOrWhiteSpace(dto.print_head_width))
                        TryParseDecimal(dto.print_head_width, out headWidthDot);

                    decimal paperWidthDot = dto.print_paper_width ?? 0m;
                    int configDpi = ParseFirstDpi(dto.dpi);
                    list.Add(new DeviceWidthEntry
                    {
                        ModelName = dto.model_name.Trim(),
                        BluetoothName = (dto.bluetooth_name ?? string.Empty).Trim(),
                        AppCode = (dto.app_code ?? string.Empty).Trim(),
                        PrintHeadWidthDot = headWidthDot,
                        PrintPaperWidthDot = paperWidthDot,
                        ConfigDpi = configDpi,
                        Feats = dto.feats ?? string.Empty,
                        StandInParams = MergeStandInParams(dto)
                    });
                }

                SimpleLog.Log(string.Format("[标签纸打印区域宽度设置] 已加载 {0} 条记录，{1}: {2}", list.Count, "来源", configPath));
            }
            catch (Exception ex)
            {
                SimpleLog.Log("[标签纸打印区域宽度设置] 加载配置失败: " + ex.Message);
            }
            return list;
        }

        /// <summary>
        /// Only the first value of a list such as "300,203" is used. Missing or invalid text gives
        /// 203, and a positive value goes through SnapToStandardLabelDpi.
        /// </summary>
        private static int ParseFirstDpi(string dpiText)
        {
            if (string.IsNullOrWhiteSpace(dpiText)) return 203;
            string first = dpiText.Split(new char[] { ',', ';', '/', '|' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => s.Trim())
                .FirstOrDefault();
            int value;
            if (int.TryParse(first, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) && value > 0)
                return PrinterDpiHelper.SnapToStandardLabelDpi(value);
            return 203;
        }

        /// <summary>
        /// 合并 standInParams、params、other_params 三路字段。
        /// </summary>
        private static List<PrinterHardwareQuery.StandInParam> MergeStandInParams(DeviceKeyDto dto)
        {
            // Concatenated in this order, with no duplicate removal.
            List<PrinterHardwareQuery.StandInParam> merged = new List<PrinterHardwareQuery.StandInParam>();
            AppendParams(merged, dto == null ? null : dto.standInParams);
            AppendParams(merged, dto == null ? null : dto.params_list);
            AppendParams(merged, dto == null ? null : dto.other_params);
            return merged;
        }

        private static void AppendParams(List<PrinterHardwareQuery.StandInParam> target, List<DeviceParamDto> source)
        {
            if (target == null || source == null) return;
            foreach (DeviceParamDto p in source)
            {
                // Entries with neither a command value nor a name are skipped, and nulls become
                // empty strings.
                if (p == null || (string.IsNullOrWhiteSpace(p.command_value) && string.IsNullOrWhiteSpace(p.name)))
                    continue;
                target.Add(new PrinterHardwareQuery.StandInParam
                {
                    CommandType = p.command_type,
                    CommandValue = p.command_value ?? string.Empty,
                    Encode = p.encode,
                    Name = p.name ?? string.Empty
                });
            }
        }

        /// <summary>
        /// Tries the Config folder, then the base folder, then its parent; if none exists, the
        /// first path is returned so the caller's existence check fails and logs it.
        /// </summary>
        private static string ResolveConfigPath()
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            string[] candidates = new string[]
            {
                Path.Combine(baseDir, "Config", "printDeviceKeyNew.json"),
                Path.Combine(baseDir, "printDeviceKeyNew.json"),
                Path.Combine(baseDir, "..", "printDeviceKeyNew.json")
            };

            foreach (string path in candidates)
            {
                if (File.Exists(path)) return path;
            }
            return candidates[0];
        }

        /// <summary>
        /// Tries the invariant culture first so "12.5" parses as 12.5, then falls back to the
        /// current culture.
        /// </summary>
        private static bool TryParseDecimal(string text, out decimal value)
        {
            return decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out value) ||
                   decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out value);
        }
    }
}
