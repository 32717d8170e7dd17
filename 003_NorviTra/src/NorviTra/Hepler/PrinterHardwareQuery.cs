/*
 * Queries a label printer right before printing for its TPH model, its firmware version with the
 * value of key 445, and its hardware DPI. Query checks the global switch and that hprtio.dll is in
 * the program directory. It then returns a cached result for that printer if one is under 300
 * seconds old, or runs ExecuteQuerySafe. ExecuteQuerySafe opens one short-timeout IOPort, runs
 * each sub-query the hints ask for in a fixed order over that port, and closes it on every path.
 * Each sub-query builds a command byte array, exchanges it through TryTransact and parses the raw
 * reply; a failed step leaves its result field null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using PrinterManager;

namespace NorviTra.Hepler
{
    /// <summary>
    /// 打印前向打印机实时查询硬件信息（硬件 DPI、SHEC 型号、N31 固件/key445）。
    /// 每次查询新开临时端口，读写后立即关闭，不持有长连接。
    /// </summary>
    internal static class PrinterHardwareQuery
    {
        /// <summary>
        /// 总开关，默认为 true。
        /// </summary>
        public static bool Enabled = true;

        /// <summary>
        /// Lowest firmware at which key 445 is read. Version compares component by component, so
        /// 1.0.27 is below this value while 1.0.28 and 1.1.0 pass.
        /// </summary>
        private static readonly Version N31TphMinFirmware = new Version(1, 0, 28);

        /// <summary>
        /// 服务端无 DPI 参数时使用的本地默认查询参数。
        /// </summary>
        private static readonly StandInParam LocalDefaultDpiParam = new StandInParam
        {
            CommandType = 1,
            CommandValue = "60576010",
            Encode = 2,
            Name = "查硬件DPI（本地默认）"
        };

        /// <summary>
        /// Guards Cache only; the port query itself runs outside this lock.
        /// </summary>
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// Keys come from BuildCacheKey and compare ignoring case, so printer names that differ
        /// only in case share one entry. Entries leave only through ClearCache; an expired one is
        /// overwritten by the next query for its key.
        /// </summary>
        private static readonly Dictionary<string, CacheEntry> Cache = new Dictionary<string, CacheEntry>(StringComparer.OrdinalIgnoreCase);

        #region 公共入口

        /// <summary>
        /// Returns a cached or freshly read result for the printer described by hints. The first
        /// result object has Attempted false and is what comes back when the switch is off or hints
        /// is null. No port is touched unless the DLL check passes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static QueryResult Query(string printerName, QueryHints hints)
        {
            var result = new QueryResult { Attempted = false, Detail = "未启用" };
            // NeedHardwareDpi always returns true, so NeedsAnyQuery is true for any non-null
            // hints; this line returns only when Enabled is false or hints is null.
            if (!Enabled || hints == null || !hints.NeedsAnyQuery)
                return result;
            if (!IsHprtIoNativeDllAvailable())
            {
                SimpleLog.Log("[打印前查询] hprtio.dll 未随程序目录/emb 释出，跳过实时查询（构建后自动检测）");
                return new QueryResult { Attempted = false, Detail = "未释出 hprtio.dll" };
            }

            var cacheKey = BuildCacheKey(printerName, hints);
            lock (SyncRoot)
            {
                CacheEntry hit;
                // A hit needs a non-null entry that holds a result and whose expiry is still in
                // the future; anything else falls through to a fresh query.
                if (Cache.TryGetValue(cacheKey, out hit) && hit != null && hit.UtcExpire > DateTime.UtcNow && hit.Result != null)
                    return hit.Result;
            }

            // Runs outside the lock, so two callers with the same key can query the printer at
            // once; whichever stores last owns the cache slot.
            var fresh = ExecuteQuerySafe(hints);
            lock (SyncRoot)
            {
                // Every fresh result is stored, including one whose port did not open or whose
                // query threw. Such a result is returned for the next 300 seconds unless
                // ClearCache is called.
                Cache[cacheKey] = new CacheEntry
                {
                    UtcExpire = DateTime.UtcNow.AddSeconds(300d),
                    Result = fresh,
                };
            }
            return fresh;
        }

        /// <summary>
        /// Drops all cached results, so the next Query for any printer goes to the hardware.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ClearCache()
        {
            lock (SyncRoot)
            {
                Cache.Clear();
            }
        }

        #endregion

        #region 执行

        /// <summary>
        /// Fills one QueryResult from one port, in the order model, firmware with key 445, then
        /// DPI. An exception ends the sequence: fields already set are kept and Detail is replaced
        /// by the error text. The finally block closes the port on every path, including the early
        /// return.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static QueryResult ExecuteQuerySafe(QueryHints hints)
        {
            // Attempted is true from here on, even if the port never opens.
            var result = new QueryResult { Attempted = true };
            IOPort port = null;
            try
            {
                port = new IOPort("");
                // Timeouts are applied before OpenPort, so the open timeout applies to the open
                // itself.
                ApplyShortTimeout(port);
                port.OpenPort();
                if (!port.IsOpen)
                {
                    result.Detail = "查询专用端口未打开";
                    SimpleLog.Log("[打印前查询] 查询专用端口未打开，放弃实时查询");
                    return result;
                }
                // From here the caller can tell an opened port with no readings from a port that
                // never opened.
                result.PortOpened = true;

                // ---- SHEC / TPH-MODEL ----
                if (hints.NeedShec)
                {
                    var m = TryReadShecTphModel(port);
                    // An empty or unrecognized reply leaves TphModel null.
                    if (!string.IsNullOrEmpty(m)) result.TphModel = m;
                }

                // ---- N31 固件版本 + key445 ----
                if (hints.NeedN31Tph)
                {
                    string fw;
                    Version ver;
                    if (TryReadFirmwareVersion(port, out fw, out ver))
                    {
                        result.FirmwareVersion = fw;
                        // Key 445 is read only when the firmware read succeeded and reports at
                        // least N31TphMinFirmware; a failed firmware read skips it as well.
                        if (ver >= N31TphMinFirmware)
                        {
                            int key445;
                            // Asks for one byte; TryReadV1GetKeyInt decides which reply byte
                            // becomes the value.
                            if (TryReadV1GetKeyInt(port, 445, 1, out key445))
                                result.Key445Value = key445;
                        }
                        else
                        {
                            SimpleLog.Log(string.Format(CultureInfo.InvariantCulture,
                                "[打印前查询] 固件版本 {0} < {1}，ParamCmdManager.haS_Ser_Get 会拦截，跳过 key445",
                                fw, N31TphMinFirmware));
                        }
                    }
                    else
                    {
                        SimpleLog.Log("[打印前查询] 读取固件版本失败(IA)，无法判定 key445 拦截边界，跳过");
                    }
                }

                // ---- 硬件 DPI ----
                if (hints.NeedHardwareDpi)
                {
                    // Uses the profile entry with the DPI command value when Params has one, else
                    // LocalDefaultDpiParam.
                    var dpiParam = hints.EffectiveDpiParam;
                    // True when Params lacks that entry; only then is a successful read logged
                    // here.
                    var fromLocal = hints.DpiParam == null;
                    int dpi;
                    // On failure HardwareDpi stays null and nothing is logged here.
                    if (TryReadDpi(port, dpiParam, out dpi))
                    {
                        result.HardwareDpi = dpi;
                        if (fromLocal)
                            SimpleLog.Log(string.Format(CultureInfo.InvariantCulture,
                                "[打印前查询] 硬件DPI 本地默认 cmd={0} enc={1} ->{2}",
                                dpiParam.CommandValue, dpiParam.Encode, dpi));
                    }
                }

                // Missing values print as 无; the same text is logged and kept as Detail.
                result.Detail = string.Format(CultureInfo.InvariantCulture,
                    "model={0} fw={1} key445={2} dpi={3}",
                    result.TphModel ?? "无",
                    result.FirmwareVersion ?? "无",
                    result.Key445Value.HasValue ? result.Key445Value.Value.ToString(CultureInfo.InvariantCulture) : "无",
                    result.HardwareDpi.HasValue ? result.HardwareDpi.Value.ToString(CultureInfo.InvariantCulture) : "无");
                SimpleLog.Log("[打印前查询] " + result.Detail + " 机型硬件=" + hints.ModelName);
            }
            catch (Exception ex)
            {
                result.Detail = "查询失败: " + ex.Message;
                SimpleLog.Log("[打印前查询] 异常: " + ex.Message);
            }
            finally
            {
                // Runs after success, early return and exception alike; SafeClose accepts a null
                // port when the constructor threw.
                SafeClose(port);
            }
            return result;
        }

        /// <summary>
        /// Sets short fixed timeouts: 50 ms between read bytes, 800 ms totals for read, write and
        /// open, and zero per-byte multipliers. With these values a silent printer fails each step
        /// in under a second instead of holding up printing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ApplyShortTimeout(IOPort port)
        {
            // Any failure here is swallowed and the port keeps its existing timeouts.
            try
            {
                var t = port.Timeout;
                t.read_interval_Timeout = 50;
                t.read_total_timeout_multiplier = 0;
                t.read_total_timeout_constant = 800;
                t.write_total_timeout_multiplier = 0;
                t.write_total_timeout_constant = 800;
                t.open_timeout_constant = 800;
                port.Timeout = t;
            }
            catch
            {
            }
        }

        #endregion

        #region 查询

        /// <summary>
        /// 先以 V1 GetValue 查型号，无结果时回退发送原始 SHEC 指令。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string TryReadShecTphModel(IOPort port)
        {
            // First attempt is a V1 GetValue command with the name GETVOL_MODEL.
            var cmd = BuildV1GetValueCommand("GETVOL_MODEL");
            var m = TryParseTphModelResponse(TrySendAndRead(port, cmd));
            if (!string.IsNullOrEmpty(m)) return m;

            // 回退：原始 SHEC 指令
            var shec = new byte[] { 0x53, 0x48, 0x45, 0x43, 0x00 };
            // The fallback sends this fixed five-byte command raw, and its reply goes through the
            // same parser.
            m = TryParseTphModelResponse(TrySendAndRead(port, shec));
            if (!string.IsNullOrEmpty(m)) return m;
            return null;
        }

        /// <summary>
        /// Wraps TryTransact with a 64-byte buffer and turns a null command, a failed exchange or
        /// an empty reply into null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static byte[] TrySendAndRead(IOPort port, byte[] cmd)
        {
            if (cmd == null || cmd.Length == 0) return null;
            byte[] resp;
            if (!TryTransact(port, cmd, 64, out resp) || resp == null || resp.Length == 0) return null;
            return resp;
        }

        /// <summary>
        /// Trims NUL and whitespace, then maps the reply to N31 or TPH by substring, ignoring case.
        /// N31 is tested first, so a reply that contains both yields N31.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string TryParseTphModelResponse(byte[] resp)
        {
            if (resp == null || resp.Length == 0) return null;
            var text = Encoding.ASCII.GetString(resp).Trim('\0', ' ', '\r', '\n', '\t');
            if (text.IndexOf("N31", StringComparison.OrdinalIgnoreCase) >= 0) return "N31";
            if (text.IndexOf("TPH", StringComparison.OrdinalIgnoreCase) >= 0) return "TPH";
            if (text.StartsWith("N31", StringComparison.OrdinalIgnoreCase)) return "N31";
            if (text.StartsWith("TPH", StringComparison.OrdinalIgnoreCase)) return "TPH";
            // Logs at most the first 16 bytes in hex.
            SimpleLog.Log("[打印前查询] SHEC/MODEL 返回无法识别: " + ToHex(resp, Math.Min(resp.Length, 16)));
            return null;
        }

        /// <summary>
        /// 硬件 DPI：按参数构造命令发送，解析响应并吸附到标准 DPI。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool TryReadDpi(IOPort port, StandInParam dpiParam, out int dpi)
        {
            // dpi stays 0 on every failure path.
            dpi = 0;
            if (dpiParam == null) return false;
            // Example: the local default has CommandType 1 and Encode 2, so it becomes a V1 GetKey
            // command asking for 2 bytes, and its reply is parsed as a 2-byte integer.
            var cmd = BuildStandInCommand(dpiParam);
            if (cmd == null || cmd.Length == 0) return false;
            byte[] resp;
            if (!TryTransact(port, cmd, 64, out resp) || resp == null || resp.Length == 0) return false;
            int parsed;
            if (TryParseDpiResponse(resp, dpiParam.Encode, out parsed))
            {
                // A parsed number the helper does not accept is rejected rather than snapped.
                if (PrinterDpiHelper.IsPlausibleLabelDpi(parsed))
                {
                    dpi = PrinterDpiHelper.SnapToStandardLabelDpi(parsed);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tries five V1 GetValue names in order, then a raw three-byte command, and stops at the
        /// first reply from which a version parses. Each attempt resets text and version, so after
        /// a full failure both are null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool TryReadFirmwareVersion(IOPort port, out string text, out Version version)
        {
            text = null;
            version = null;

            // 依次试几个常见 V1 GetValue 名
            var valueNames = new[] { "GETINFO_INDEX", "GETXLTE_INFO", "GETVER_FIRMWARE", "FIRMWARE_VERSION", "SW_FIRMWARE" };
            foreach (var name in valueNames)
            {
                // A silent or unparsable reply moves on to the next name.
                var resp = TrySendAndRead(port, BuildV1GetValueCommand(name));
                if (TryParseFirmwareVersion(resp, out text, out version)) return true;
            }

            {
                var gv = new byte[] { 0x1D, 0x49, 0x41 }; // 0x1D, "I", "A"
                var resp = TrySendAndRead(port, gv);
                if (TryParseFirmwareVersion(resp, out text, out version)) return true;
            }
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool TryParseFirmwareVersion(byte[] resp, out string text, out Version version)
        {
            text = null;
            version = null;
            if (resp == null || resp.Length == 0) return false;
            var s = Encoding.ASCII.GetString(resp).Trim('\0', ' ', '\r', '\n', '\t');
            if (string.IsNullOrEmpty(s)) return false;
            // 优先 N31=x.y.z 形态
            var m = Regex.Match(s, @"N31\s*=\s*(\d+)\.(\d+)\.(\d+)");
            if (!m.Success)
            {
                // 退一步个别机型直接返回版本块
                m = Regex.Match(s, @"(?<![0-9.])(\d{1,2})\.(\d{1,2})\.(\d{1,3})(?![0-9.])");
                if (!m.Success) return false;
            }
            // c starts at 0 so the Version can still be built when the third part is absent.
            int a, b, c = 0;
            // A number too large for int fails here, and the reply counts as unparsable.
            if (!int.TryParse(m.Groups[1].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out a)
                || !int.TryParse(m.Groups[2].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out b))
                return false;
            // Both patterns have three groups, so this holds on any match; if the third group
            // overflows int, TryParse sets c to 0.
            if (m.Groups.Count > 3 && m.Groups[3].Success)
                int.TryParse(m.Groups[3].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out c);
            // The Version constructor throws on negative parts; the catch turns any such failure
            // into false.
            try
            {
                version = new Version(a, b, c);
                // ToString(3) keeps three components, so text is always in x.y.z form.
                text = version.ToString(3);
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region 命令构造

        /// <summary>
        /// Sends a V1 GetKey request and reduces the reply to a single byte: the first nonzero
        /// byte, or 0 when every byte is zero. Example: a reply of {0x00, 0x00, 0x05} gives 5.
        /// Values above 255 cannot come out of this method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool TryReadV1GetKeyInt(IOPort port, int key, int length, out int value)
        {
            value = 0;
            var cmd = BuildV1GetKeyCommand(key, length);
            byte[] resp;
            // The buffer is at least 16 bytes and grows to length plus 8 for longer requests.
            if (!TryTransact(port, cmd, Math.Max(16, length + 8), out resp) || resp == null || resp.Length == 0)
                return false;
            for (var i = 0; i < resp.Length; i++)
            {
                if (resp[i] != 0)
                {
                    value = resp[i];
                    return true;
                }
            }
            value = resp[0];
            return true;
        }

        /// <summary>
        /// Writes the fixed prefix followed by four bytes: 0x01, the low key byte, a third byte,
        /// and the low byte of length. Keys up to 0xFF get 0x01 as the third byte; larger keys get
        /// bits 8 to 15 there. Example: key 445 (0x1BD) with length 1 gives 0x01, 0xBD, 0x01, 0x01.
        /// Key bits above 15 and length bits above 7 are dropped.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static byte[] BuildV1GetKeyCommand(int key, int length)
        {
            var pre = new byte[] { 0x1B, 0x1C, 0x26, 0x20, 0x56, 0x31, 0x20, 0x67, 0x65, 0x74, 0x6B, 0x65, 0x79, 0x0D, 0x0A };
            using (var ms = new MemoryStream())
            {
                ms.Write(pre, 0, pre.Length);
                if (key <= 0xFF)
                {
                    ms.WriteByte(0x01);
                    ms.WriteByte((byte)(key & 0xFF));
                    ms.WriteByte(0x01);
                    ms.WriteByte((byte)(length & 0xFF));
                }
                else
                {
                    ms.WriteByte(0x01);
                    ms.WriteByte((byte)(key & 0xFF));
                    ms.WriteByte((byte)((key >> 8) & 0xFF));
                    ms.WriteByte((byte)(length & 0xFF));
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Writes the fixed prefix, the trimmed name as ASCII bytes, then a NUL terminator; a blank
        /// name gives null. Encoding.ASCII writes '?' for each non-ASCII character.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static byte[] BuildV1GetValueCommand(string valueName)
        {
            if (string.IsNullOrWhiteSpace(valueName)) return null;
            var pre = new byte[] { 0x1B, 0x1C, 0x26, 0x20, 0x56, 0x31, 0x20, 0x67, 0x65, 0x74, 0x76, 0x61, 0x6C, 0x75, 0x65, 0x0D, 0x0A };
            var nameBytes = Encoding.ASCII.GetBytes(valueName.Trim());
            using (var ms = new MemoryStream())
            {
                ms.Write(pre, 0, pre.Length);
                ms.Write(nameBytes, 0, nameBytes.Length);
                ms.WriteByte(0x00);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// 把 stand_in 参数按命令类型变成下发字节：1=V1 GetKey，2=V1 GetValue，4=hex 载荷。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static byte[] BuildStandInCommand(StandInParam param)
        {
            // A null param or blank CommandValue gives null, which TryReadDpi treats as failure.
            if (param == null || string.IsNullOrWhiteSpace(param.CommandValue)) return null;
            switch (param.CommandType)
            {
                case 1:
                {
                    int key;
                    // A non-numeric CommandValue for type 1 gives null.
                    if (!int.TryParse(param.CommandValue.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out key)) return null;
                    // Encode doubles as the requested byte length: positive values are capped at
                    // 64, and zero or negative values fall back to 2.
                    var len = param.Encode > 0 ? Math.Min(param.Encode, 64) : 2;
                    return BuildV1GetKeyCommand(key, len);
                }
                case 2:
                    return BuildV1GetValueCommand(param.CommandValue);
                case 4:
                {
                    return ParseHexBytes(param.CommandValue);
                }
                // Example: "1B 1C" contains a space and is sent as hex bytes, while "GETVOL_MODEL"
                // has no space and is not hex, so it is sent as a GetValue name.
                default:
                    // 未知类型：值含空格或形似 hex 时按 hex 载荷发送，否则按 GetValue 名发送
                    if (param.CommandValue.IndexOf(' ') >= 0 || LooksLikeHex(param.CommandValue))
                        return ParseHexBytes(param.CommandValue);
                    return BuildV1GetValueCommand(param.CommandValue);
            }
        }

        /// <summary>
        /// Reads the reply according to Encode. Values 8 and 0 first try ASCII digits, 0 and 1 then
        /// take the first byte, 2 reads two bytes, and 4 or more reads four bytes in BitConverter's
        /// byte order. Anything left falls to a final text parse.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool TryParseDpiResponse(byte[] resp, int encode, out int dpi)
        {
            dpi = 0;
            if (resp == null || resp.Length == 0) return false;
            try
            {
                if (encode == 8 || encode == 0) // ASCII 数字
                {
                    var s = Encoding.ASCII.GetString(resp).Trim('\0', ' ', '\r', '\n', '\t');
                    int n;
                    // All digits in the text are joined, so "DPI:203" gives 203. With no digits,
                    // Encode 0 goes on to the single-byte branch and Encode 8 tries the later
                    // branches in turn.
                    if (int.TryParse(new string(s.Where(char.IsDigit).ToArray()), out n) && n > 0)
                    {
                        dpi = n;
                        return true;
                    }
                }
                if (encode <= 1 && resp.Length >= 1)
                {
                    dpi = resp[0];
                    return dpi > 0;
                }
                if (encode == 2 && resp.Length >= 2) // 2 字节整数：先小端，过小再按大端
                {
                    // Example: {0xC8, 0x00} reads little-endian as 200. Only a result under 100
                    // switches to big-endian: {0x32, 0x00} gives 50 and becomes 0x3200 = 12800,
                    // which TryReadDpi then checks.
                    dpi = resp[0] | (resp[1] << 8);
                    if (dpi < 100) dpi = (resp[0] << 8) | resp[1];
                    return dpi > 0;
                }
                // Only the first four bytes are used; a reply shorter than four bytes falls
                // through to the text branch.
                if (encode >= 4 && resp.Length >= 4)
                {
                    dpi = BitConverter.ToInt32(resp, 0);
                    return dpi > 0;
                }
                var text = Encoding.ASCII.GetString(resp).Trim('\0', ' ', '\r', '\n');
                int t;
                // At most the first four digits are used and values under 150 are rejected, so
                // "600 dpi" gives 600 while "96" fails.
                if (int.TryParse(new string(text.Where(char.IsDigit).Take(4).ToArray()), out t) && t >= 150)
                {
                    dpi = t;
                    return true;
                }
            }
            catch
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// 查询专用事务：写命令，短等待，读响应。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool TryTransact(IOPort port, byte[] command, int readBufferSize, out byte[] response)
        {
            // Writes the whole command, waits 40 ms, then reads whatever has arrived with
            // ReadExist; only when that returns nothing is one ReadData issued for the full
            // buffer. The reply is cut to the count read, so callers never see unused buffer
            // bytes. Returns false for a null port, an empty command, no data or an exception,
            // which is logged.
            response = null;
            if (port == null || command == null || command.Length == 0) return false;
            try
            {
                port.WriteData(command, command.Length);
                Thread.Sleep(40);
                // The buffer is at least 16 bytes, even when a smaller size is requested.
                var buf = new byte[Math.Max(16, readBufferSize)];
                int n = 0;
                // 先读一次已到达的数据
                n = port.ReadExist(buf, 0);
                if (n <= 0)
                {
                    // 读不到时再短读一次
                    n = port.ReadData(buf, 0, buf.Length);
                }
                if (n <= 0) return false;
                response = new byte[n];
                Buffer.BlockCopy(buf, 0, response, 0, n);
                return true;
            }
            catch (Exception ex)
            {
                SimpleLog.Log("[打印前查询] 写读异常: " + ex.Message);
                return false;
            }
        }
        #endregion

        #region 端口与缓存

        /// <summary>
        /// Closes, then disposes, each in its own try. A failing close still reaches Dispose, and
        /// neither error escapes ExecuteQuerySafe's finally block.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void SafeClose(IOPort port)
        {
            if (port == null) return;
            try
            {
                if (port.IsOpen) port.ClosePort();
            }
            catch
            {
            }
            try
            {
                port.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>查询依赖程序目录里的 hprtio.dll；缺失则不下发任何查询。</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool IsHprtIoNativeDllAvailable()
        {
            // Looks only in the application base directory; any exception during the check counts
            // as missing.
            try
            {
                return File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "hprtio.dll"));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// String concatenation turns null parts into empty text, so a null printer name still
        /// gives a usable key. Params are not part of the key, so a changed DPI parameter takes
        /// effect only after the entry expires or the cache is cleared.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string BuildCacheKey(string printerName, QueryHints hints)
        {
            // 缓存按打印机 + 机型名 + feats 做 key
            return printerName + "|" + hints.ModelName + "|" + hints.Feats;
        }

        #endregion

        #region 小工具

        /// <summary>
        /// Splits feats on ',' and ';' and compares each trimmed token to feat in full, ignoring
        /// case. Example: "N31_TPH; X" contains N31_TPH but not N31, so NeedN31Tph is true and
        /// NeedShec is false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool HasFeat(string feats, string feat)
        {
            if (string.IsNullOrWhiteSpace(feats) || string.IsNullOrWhiteSpace(feat)) return false;
            return feats.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Any(f => string.Equals(f.Trim(), feat, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Returns the first non-null entry whose trimmed CommandValue equals the trimmed target
        /// ignoring case. An empty list or a blank target gives null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static StandInParam FindParamByCommandValue(IList<StandInParam> list, string commandValue)
        {
            if (list == null || list.Count == 0 || string.IsNullOrWhiteSpace(commandValue)) return null;
            var cv = commandValue.Trim();
            foreach (var p in list)
            {
                if (p == null) continue;
                if (string.Equals((p.CommandValue ?? "").Trim(), cv, StringComparison.OrdinalIgnoreCase))
                    return p;
            }
            return null;
        }

        /// <summary>
        /// Splits on space, comma, dash and semicolon and parses each token as one hex byte; tokens
        /// that do not parse to a single byte are skipped. Example: "1B, 1C zz" gives {0x1B, 0x1C}.
        /// Returns null when no token parses.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static byte[] ParseHexBytes(string hex)
        {
            if (string.IsNullOrWhiteSpace(hex)) return null;
            var tokens = hex.Split(new[] { ' ', ',', '-', ';' }, StringSplitOptions.RemoveEmptyEntries);
            var bytes = new List<byte>(tokens.Length);
            foreach (var t in tokens)
            {
                byte b;
                if (byte.TryParse(t.Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out b))
                    bytes.Add(b);
            }
            return bytes.Count > 0 ? bytes.ToArray() : null;
        }

        /// <summary>
        /// True when the text, with spaces and the 无 character removed, has an even length of at
        /// least 2 and contains only hex digits.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool LooksLikeHex(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return false;
            var stripped = text.Replace(" ", "").Replace("无", "");
            if (stripped.Length < 2 || stripped.Length % 2 != 0) return false;
            foreach (var c in stripped)
            {
                if (!(c >= '0' && c <= '9') && !(c >= 'a' && c <= 'f') && !(c >= 'A' && c <= 'F')) return false;
            }
            return true;
        }

        /// <summary>
        /// Produces uppercase two-digit hex separated by spaces, stopping at count or at the end of
        /// the array, whichever comes first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string ToHex(byte[] data, int count)
        {
            if (data == null || count <= 0) return "";
            var sb = new StringBuilder(count * 3);
            for (int i = 0; i < count && i < data.Length; i++)
            {
                if (i > 0) sb.Append(' ');
                sb.Append(data[i].ToString("X2"));
            }
            return sb.ToString();
        }

        #endregion

        #region 嵌套类型

        /// <summary>
        /// One query parameter from the printer profile. CommandType picks how BuildStandInCommand
        /// builds the bytes, and CommandValue is the key, name or hex payload. Encode serves both
        /// as the requested length for type 1 and as the reply format in TryParseDpiResponse. Name
        /// is not read by this class.
        /// </summary>
        internal sealed class StandInParam
        {
            public int CommandType { get; set; }
            public string CommandValue { get; set; }
            public int Encode { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// Profile data for one printer: the feature tokens in Feats decide which sub-queries run,
        /// and Params may supply the DPI command.
        /// </summary>
        internal sealed class QueryHints
        {
            public string ModelName { get; set; }
            public string Feats { get; set; }
            public IList<StandInParam> Params { get; set; }

            /// <summary>
            /// True only when Feats lists N31 as a whole token; N31_TPH alone does not count.
            /// </summary>
            public bool NeedShec
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return HasFeat(Feats, "N31");
                }
            }

            public bool NeedN31Tph
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return HasFeat(Feats, "N31_TPH");
                }
            }

            /// <summary>档案 params 里的 DPI 参数，有则优先使用，否则用本地默认参数。</summary>
            public StandInParam DpiParam
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    // A profile entry with this command value replaces the local default
                    // completely, including its CommandType and Encode.
                    return FindParamByCommandValue(Params, "60576010");
                }
            }

            public StandInParam EffectiveDpiParam
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    // Never null, because the local default backs a missing profile entry.
                    return DpiParam ?? LocalDefaultDpiParam;
                }
            }

            /// <summary>
            /// 打印前总是查询硬件 DPI。
            /// </summary>
            public bool NeedHardwareDpi
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    // This getter is constant, so every query reads DPI whatever Feats contains.
                    return true;
                }
            }

            public bool NeedsAnyQuery
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return NeedShec || NeedN31Tph || NeedHardwareDpi;
                }
            }
        }

        /// <summary>
        /// Outcome of one query. Attempted and PortOpened show how far it got, the nullable and
        /// string fields stay null when their step failed or was skipped, and Detail holds a
        /// summary or the reason for stopping. Cached instances are handed to every caller that
        /// hits the same entry.
        /// </summary>
        internal sealed class QueryResult
        {
            public bool Attempted { get; set; }
            public bool PortOpened { get; set; }
            public string TphModel { get; set; }
            public string FirmwareVersion { get; set; }
            public int? Key445Value { get; set; }
            public int? HardwareDpi { get; set; }
            public string Detail { get; set; }
        }

        /// <summary>
        /// Pairs a result with the UTC time after which Query stops returning it.
        /// </summary>
        private sealed class CacheEntry
        {
            public DateTime UtcExpire;
            public QueryResult Result;
        }
        #endregion
    }
}
