/*
 * Turns a user-entered RFID string into the uppercase, even-length hex text that a ^FD field
 * carries, counts its bytes, and checks that count against the limit of the target memory area.
 * PrepareRfidWriteCommandPayload is the entry point. It rejects blank data and unwritable areas,
 * then sends EPC targets through PrepareEpcPayloadForWrite (12-byte cap) and USER targets through
 * PrepareZplPayload plus the 64-byte check. PrepareZplPayload picks a hex path or an ASCII path
 * from the data type and uses the private converters at the end of the class. The remaining
 * members map data-area numbers to combo-box indexes, Gen2 bank numbers and start words, and build
 * a PC word.
 */
using DrawToolLib.Componet;
using System;
using System.Text;

namespace DrawToolLib.Hepler
{
    /// <summary>
    /// RFID 写入 Payload（^FD 内容）预处理与模式控制判断。
    /// </summary>
    /// <remarks>
    /// <para>
    /// 输入统一转换为 ^FD 可承载的大写 ASCII 十六进制 HEX 串：
    /// </para>
    /// <list type="bullet">
    ///   <item><description><c>DataType=0（十六进制）</c>：输入十六进制字符串，忽略空白，奇数长度左补 '0'；非十六进制的 ASCII 文本按字节转为十六进制；</description></item>
    ///   <item><description><c>其他 DataType（ASCII）</c>：偶数长度的十六进制输入先解码为 ASCII 文本，其余 ASCII 文本直接逐字节转成两位十六进制。</description></item>
    /// </list>
    /// <para>
    /// EPC 区与 USER 区分别按各自的字节上限校验。
    /// </para>
    /// </remarks>
    public static class RfidPayloadHelper
    {
        /// <summary>数据类型：十六进制字符串。</summary>
        public const int DataTypeHex = 0;

        /// <summary>数据类型：ASCII 文本字符串。</summary>
        public const int DataTypeAscii = 1;

        /// <summary>EPC 数据区。</summary>
        public const int DataPositionEpc = 0;

        /// <summary>TID 固化区（不支持写，保留常量防误用）。</summary>
        public const int DataPositionTid = 1;

        /// <summary>USER 用户数据区。</summary>
        public const int DataPositionUser = 2;

        /// <summary>Gen2 EPC bank 编号。</summary>
        public const int Gen2BankEpc = 1;

        /// <summary>Gen2 USER bank 编号。</summary>
        public const int Gen2BankUser = 3;

        /// <summary>EPC 区 PC 字首地址（字）。</summary>
        public const int EpcPcStartWord = 1;

        /// <summary>EPC 区数据首地址（字）。</summary>
        public const int EpcDataStartWord = 2;

        /// <summary>USER 区数据首地址。</summary>
        public const int UserDataStartWord = 0;

        /// <summary>EPC 区最大数据字节数。</summary>
        public const int EpcMaxDataBytes = 12;

        /// <summary>USER 区最大数据字节数。</summary>
        public const int UserMaxDataBytes = 64;

        /// <summary>是否写入协议控制字（启用协议控制且 ProtocolControl 为 0）。</summary>
        public static bool WritesProtocolControlAlways(ComRFID rfid)
        {
            // True only when a model is given, CheProtocolControl is set and ProtocolControl
            // equals 0; a null model yields false instead of throwing.
            return rfid != null && rfid.CheProtocolControl && rfid.ProtocolControl == 0;
        }

        /// <summary>加载时规整数据区：TID 按 EPC 处理，其余保持不变。</summary>
        public static int NormalizeDataPositionForLoad(int dataPosition)
        {
            // Only TID (1) is remapped; any other value, including an unknown one such as 5,
            // passes through unchanged.
            return dataPosition == DataPositionTid ? DataPositionEpc : dataPosition;
        }

        /// <summary>
        /// 数据区转换为下拉框索引：EPC=0、USER=1。
        /// </summary>
        public static int DataPositionToComboIndex(int dataPosition)
        {
            // Anything that does not normalize to USER, including TID and unknown values, selects
            // index 0 (EPC).
            return NormalizeDataPositionForLoad(dataPosition) == DataPositionUser ? 1 : 0;
        }

        /// <summary>下拉框索引转换为数据区。</summary>
        public static int ComboIndexToDataPosition(int comboIndex)
        {
            // An index of 1 or more maps to USER; everything below, including -1 for no selection,
            // maps to EPC.
            return comboIndex >= 1 ? DataPositionUser : DataPositionEpc;
        }

        /// <summary>写入目标是否为 EPC 区（TID 按 EPC 处理）。</summary>
        public static bool IsEpcDataPosition(int dataPosition)
        {
            // Both EPC (0) and TID (1) count as EPC here, whereas IsUserDataPosition accepts only
            // the exact value 2.
            return NormalizeDataPositionForLoad(dataPosition) == DataPositionEpc;
        }

        /// <summary>写入目标是否为 USER 区。</summary>
        public static bool IsUserDataPosition(int dataPosition)
        {
            return dataPosition == DataPositionUser;
        }

        /// <summary>校验数据区是否可写：TID 不允许，EPC/USER 合法。</summary>
        public static void ValidateDataPositionForWrite(int dataPosition)
        {
            // TID is tested first so that it gets its own message instead of the generic
            // unsupported-area one.
            if (dataPosition == DataPositionTid)
            {
                throw new InvalidOperationException("TID 区为芯片出厂固化数据，不支持写入。");
            }

            // After this check only 0 (EPC) and 2 (USER) remain, which the two-way choices in
            // GetGen2MemoryBank and GetDataStartWord rely on.
            if (dataPosition != DataPositionEpc && dataPosition != DataPositionUser)
            {
                throw new InvalidOperationException(
                    string.Format("不支持的 RFID 写入区（DataPosition={0}）。", dataPosition));
            }
        }

        /// <summary>映射到 Gen2 memory bank（EPC=1/USER=3）。</summary>
        public static int GetGen2MemoryBank(int dataPosition)
        {
            // Validating first means TID or an unknown area throws instead of silently falling
            // through to the EPC bank.
            ValidateDataPositionForWrite(dataPosition);
            return dataPosition == DataPositionUser ? Gen2BankUser : Gen2BankEpc;
        }

        /// <summary>映射到 Gen2 数据起始字地址：EPC=2/USER=0。</summary>
        public static int GetDataStartWord(int dataPosition)
        {
            ValidateDataPositionForWrite(dataPosition);
            // EPC data starts at word 2 because word 1 holds the PC word (EpcPcStartWord); USER
            // data starts at word 0.
            return dataPosition == DataPositionUser ? UserDataStartWord : EpcDataStartWord;
        }
        /// <summary>
        /// EPC 区单条载荷最大字节数。
        /// </summary>
        public static int GetMaxEpcPayloadBytes(bool writeProtocolControl)
        {
            return EpcMaxDataBytes;
        }

        /// <summary>
        /// 把业务侧'原始字符串 + DataType'转成 ^FD 可承载的 HEX 串（大写、偶数长度）。
        /// 同时返回实际字节数（HEX 字符数 / 2）。
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// 当 raw 既非纯十六进制、也非可解码的 ASCII 文本时抛出。
        /// </exception>
        public static void PrepareZplPayload(string rawData, int dataType, out string fdHex, out int payloadByteCount)
        {
            // Null, empty or whitespace-only input is rejected before any conversion, so every
            // later path works on non-blank trimmed text.
            if (string.IsNullOrWhiteSpace(rawData))
            {
                throw new InvalidOperationException("RFID 数据为空，无法写入。");
            }

            string trimmed = rawData.Trim();

            // ---------- 十六进制数据类型 ----------
            if (dataType == DataTypeHex)
            {
                string hex;
                // Hex path: whitespace is dropped and an odd digit count gets a leading '0', so "A
                // BC" becomes "0ABC" with 2 bytes.
                if (TryNormalizeHexPayload(trimmed, out hex))
                {
                    fdHex = hex;
                    payloadByteCount = hex.Length / 2;
                    return;
                }

                // 兜底：当十六进制方式下输入看上去是 ASCII 文本时，也允许正确转换（容错）。
                if (IsAsciiText(trimmed))
                {
                    // Reached when some non-whitespace character is not a hex digit; "Hello"
                    // becomes "48656C6C6F" with 5 bytes, and because every character is at most
                    // 127 the byte count equals the character count.
                    fdHex = AsciiTextToFdHex(trimmed);
                    payloadByteCount = Encoding.ASCII.GetByteCount(trimmed);
                    return;
                }

                // Only text holding a character above 127 gets here, since any other non-blank
                // string passes one of the two checks above.
                throw BuildInvalidFormatException(trimmed);
            }

            // ---------- 其他数据类型：偶数长度十六进制按 ASCII 编码解码 ----------
            string hexSource;
            // ASCII path: text made only of hex digits with an even count is read as hex bytes and
            // decoded. "1234" gives bytes 0x12 0x34 and the output "1234" with 2 bytes, not the 4
            // bytes of the text. "ABCD" throws because 0xAB is above 127.
            if (TryParseEvenHexOnly(trimmed, out hexSource))
            {
                string asciiPlain = HexPayloadToAsciiText(hexSource);
                fdHex = AsciiTextToFdHex(asciiPlain);
                payloadByteCount = Encoding.ASCII.GetByteCount(asciiPlain);
                return;
            }

            // Odd-length hex-looking text and all other ASCII text are encoded byte for byte, so
            // "ABC" becomes "414243" with 3 bytes; text that is not pure hex keeps its inner
            // spaces, each encoded as 20.
            if (IsAsciiText(trimmed))
            {
                fdHex = AsciiTextToFdHex(trimmed);
                payloadByteCount = Encoding.ASCII.GetByteCount(trimmed);
                return;
            }

            // As in the hex branch, only text with a character above 127 reaches this throw.
            throw BuildInvalidFormatException(trimmed);
        }

        /// <summary>EPC 区实际长度校验（上限 12 字节）。</summary>
        public static void ValidateEpcPayloadForWrite(int payloadByteCount, bool writeProtocolControl)
        {
            int maxBytes = EpcMaxDataBytes;
            // The limit is 12 bytes, that is 24 hex characters; a count equal to the limit still
            // passes.
            if (payloadByteCount <= maxBytes)
            {
                return;
            }

            throw new InvalidOperationException(string.Format(
                "RFID 数据长度 {0} 字节超出 EPC 用户区上限 {1} 字节（{2} 个十六进制字符）。",
                payloadByteCount,
                maxBytes,
                maxBytes * 2));
        }

        /// <summary>USER 区长度校验（64 字节）。</summary>
        public static void ValidateUserPayloadForWrite(int payloadByteCount)
        {
            // A count of exactly 64 bytes still passes.
            if (payloadByteCount <= UserMaxDataBytes)
            {
                return;
            }

            throw new InvalidOperationException(string.Format(
                "RFID 数据长度 {0} 字节超出 USER 区上限 {1} 字节。",
                payloadByteCount,
                UserMaxDataBytes));
        }

        /// <summary>
        /// EPC 区统一入口：先转码为十六进制字符串，再校验 EPC 区长度上限。
        /// </summary>
        public static void PrepareEpcPayloadForWrite(
            string rawData,
            int dataType,
            bool writeProtocolControl,
            out string fdHex,
            out int payloadByteCount)
        {
            // Conversion runs first so that the length check sees the converted byte count, not
            // the raw character count.
            PrepareZplPayload(rawData, dataType, out fdHex, out payloadByteCount);
            ValidateEpcPayloadForWrite(payloadByteCount, writeProtocolControl);
        }



        /// <summary>
        /// 构造 PC 字十六进制（4 位 HEX）：长度字段按载荷字数计算，至少为 1。
        /// </summary>
        public static string BuildProtocolControlPcFdHex(int epcPayloadByteCount)
        {
            // Payload length in 16-bit words, rounded up: 3 bytes gives (3+1)/2 = 2 words, and 0
            // bytes is raised to 1.
            int pl = Math.Max(1, (epcPayloadByteCount + 1) / 2);
            // The word count is shifted left by 11 and 0x0400 is ORed in; 12 bytes gives
            // (6<<11)|0x0400 = 0x3400, formatted as "3400", and 2 words gives "1400".
            int value = (pl << 11) | 0x0400;
            return value.ToString("X4");
        }

        /// <summary>
        /// 根据<see cref="ComRFID"/> 配置准备 '^RF' 写入命令所需的格式与 ^FD 内容。
        /// </summary>
        /// <param name="rawData">原始 RFID 字符串（业务侧）。</param>
        /// <param name="dataType">
        /// 原始字符串的格式：<c>0</c>=十六进制、<c>1</c>=ASCII 文本。
        /// </param>
        /// <param name="dataPosition">
        /// <see cref="ComRFID.DataPosition"/>：0=EPC、1=TID（不可写）、2=USER。
        /// </param>
        /// <param name="rfid">RFID 模型：用于读取协议控制开关。</param>
        /// <param name="rfFormat">输出：固定为 'H'。</param>
        /// <param name="fdContent">
        /// 输出：^FD 十六进制 ASCII（偶数长度）。
        /// </param>
        /// <param name="n">输出：载荷字节数。</param>
        public static void PrepareRfidWriteCommandPayload(
            string rawData,
            int dataType,
            int dataPosition,
            ComRFID rfid,
            out string rfFormat,
            out string fdContent,
            out int n)
        {
            // Blank data is rejected before the area check, so a blank TID request reports empty
            // data rather than the TID error.
            if (string.IsNullOrWhiteSpace(rawData))
            {
                throw new InvalidOperationException("RFID 数据为空，无法写入。");
            }

            // From here on dataPosition is 0 or 2, so the else branch below handles only USER.
            ValidateDataPositionForWrite(dataPosition);

            // ---------- 读取 RFID 类的协议控制开关 ----------
            bool writeProtocolControl = WritesProtocolControlAlways(rfid);

            string fdHex;
            int payloadByteCount;
            // EPC uses the combined convert-and-check helper with the 12-byte cap; USER converts
            // and then applies the 64-byte cap.
            if (dataPosition == DataPositionEpc)
            {
                PrepareEpcPayloadForWrite(
                    rawData,
                    dataType,
                    writeProtocolControl,
                    out fdHex,
                    out payloadByteCount);
            }
            else
            {
                PrepareZplPayload(rawData, dataType, out fdHex, out payloadByteCount);
                ValidateUserPayloadForWrite(payloadByteCount);
            }

            // The format is always "H" because every path above produces hex text.
            rfFormat = "H";

            fdContent = fdHex;
            n = payloadByteCount; // 载荷字节数
        }

        // ============================================================
        //                    序 列 化 编 码 / 解 码
        // ============================================================

        /// <summary>
        /// 将任意'接近十六进制'的输入规整为大写十六进制字符串：
        ///   - 去除所有空白；
        ///   - 保留 0-9A-Fa-f，否则返回失败；
        ///   - 若字符数为奇数则左补一个 '0'（保持字节语义，例如 'ABC' → '0ABC'）；
        ///   - 0 长度也返回失败（避免写出空报文）。
        /// </summary>
        public static bool TryNormalizeHexPayload(string raw, out string normalizedHex)
        {
            normalizedHex = string.Empty;
            // Null or empty input fails and leaves normalizedHex empty, so callers must check the
            // return value.
            if (string.IsNullOrEmpty(raw)) return false;

            var sb = new StringBuilder(raw.Length);
            foreach (char c in raw)
            {
                if (char.IsWhiteSpace(c)) continue;
                // One non-hex character fails the whole string; whitespace anywhere, not only at
                // the ends, is skipped.
                if (!IsHexDigit(c)) return false;
                sb.Append(char.ToUpperInvariant(c));
            }

            // Whitespace-only input leaves nothing and fails, so an empty payload is never
            // produced.
            if (sb.Length == 0) return false;
            // Padding on the left keeps the numeric value: "ABC" becomes "0ABC", the two bytes
            // 0x0A 0xBC.
            if (sb.Length % 2 == 1) sb.Insert(0, '0');

            normalizedHex = sb.ToString();
            return true;
        }

        /// <summary>尝试解析为严格偶数长度十六进制（忽略空白）。</summary>
        public static bool TryParseEvenHexOnly(string raw, out string normalizedHex)
        {
            normalizedHex = string.Empty;
            if (string.IsNullOrEmpty(raw)) return false;

            var sb = new StringBuilder(raw.Length);
            foreach (char c in raw)
            {
                if (char.IsWhiteSpace(c)) continue;
                if (!IsHexDigit(c)) return false;
                sb.Append(char.ToUpperInvariant(c));
            }

            // Unlike TryNormalizeHexPayload, an odd count is rejected rather than padded, which
            // sends odd hex-looking text in ASCII mode to byte-by-byte encoding.
            if (sb.Length == 0 || sb.Length % 2 == 1) return false;
            normalizedHex = sb.ToString();
            return true;
        }

        /// <summary>判断整段是否能安全地当作 ASCII 文本解释处理（无字节高位字符）。</summary>
        public static bool IsAsciiText(string raw)
        {
            if (string.IsNullOrEmpty(raw)) return false;
            foreach (char c in raw)
            {
                // Only code points above 127 fail; control characters such as tab pass.
                if (c > 127) return false;
            }

            return true;
        }



        // ---------- 私有 helpers ----------

        private static string HexPayloadToAsciiText(string normalizedHex)
        {
            // Expects even-length hex from TryParseEvenHexOnly; each pair is parsed as one byte,
            // so "4869" gives 0x48 0x69.
            int byteCount = normalizedHex.Length / 2;
            var bytes = new byte[byteCount];
            for (int i = 0; i < byteCount; i++)
            {
                bytes[i] = Convert.ToByte(normalizedHex.Substring(i * 2, 2), 16);
            }

            // Every byte is checked before decoding, so a value above 127 throws with its hex
            // shown instead of turning into a replacement character.
            foreach (byte b in bytes)
            {
                if (b > 127)
                {
                    throw new InvalidOperationException(string.Format(
                        "十六进制数据解码后含非 ASCII 字节 0x{0:X2}，无法在 ASCII 数据类型下写入。", b));
                }
            }

            return Encoding.ASCII.GetString(bytes);
        }

        private static string AsciiTextToFdHex(string asciiText)
        {
            // Callers pass only text whose characters are at most 127, so each character yields
            // one byte and two hex digits: "Hi" becomes "4869".
            byte[] bytes = Encoding.ASCII.GetBytes(asciiText);
            var sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                sb.Append(b.ToString("X2"));
            }

            return sb.ToString();
        }

        private static bool IsHexDigit(char c)
        {
            // Only ASCII hex digits count; full-width or other Unicode digits are rejected.
            return (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
        }

        private static InvalidOperationException BuildInvalidFormatException(string raw)
        {
            // The message shows at most the first 32 characters plus "...", so long input does not
            // flood it.
            string preview = raw.Length <= 32 ? raw : raw.Substring(0, 32) + "...";
            return new InvalidOperationException(
                "RFID 数据格式无效（既非十六进制字符串也非 ASCII 文本），无法写入：" + preview);
        }
    }
}
