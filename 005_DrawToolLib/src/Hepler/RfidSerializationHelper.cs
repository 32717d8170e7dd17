/*
 * Handles the hex arithmetic-sequence data source of an RFID print field: a dictionary marked with
 * Type "2" and SequenceMode "Hex" that stores a first value, a step and a quantity.
 * TryApplyHexSerializationEntry cleans the user's input, validates it through
 * ValidateHexSequenceForRfidWrite and stores the entry in the data-source list. Before export,
 * TryExpandHexSerializationDataSource recognizes such an entry and expands it through
 * ExpandHexSequence into one hex string per printed item. Values are computed as BigInteger and
 * padded to the first value's hex width, and RfidPayloadHelper applies the EPC or USER byte
 * limits.
 */
using DrawToolLib.Componet;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;
using System.Text;

namespace DrawToolLib.Hepler
{
    /// <summary>
    /// RFID 打印字段十六进制序列化模式的数据源、三选项编码与导出值展开。
    /// </summary>
    /// <remarks>
    /// <para>
    /// 十六进制模式的数据源约定：
    /// </para>
    /// <list type="bullet">
    ///   <item><description><c>Type=2</c> 且 <c>SequenceMode=Hex</c> 表示十六进制等差序列；</description></item>
    ///   <item><description>初始值 / 增加量 / 数量 分别存于 'FirstValue' / 'AddedValue' / 'Quantity' 三键。</description></item>
    /// </list>
    /// </remarks>
    public static class RfidSerializationHelper
    {
        /// <summary>写入 dataSource 的模式标识键名。</summary>
        public const string EntrySequenceMode = "SequenceMode";

        /// <summary>仅保留兼容旧 XML/UI 的模式值；RFID 打印只使用'十六进制'。</summary>
        public const string SequenceModeDecimal = "Decimal";

        /// <summary>十六进制模式值（UI 与 XML 持久化的对外标识）。</summary>
        public const string SequenceModeHex = "Hex";

        /// <summary>
        /// 是否为 RFID 十六进制等差序列化数据源（'Type=2' + 十六进制模式）。
        /// </summary>
        public static bool IsHexSerializationMode(IDictionary<string, string> dataSource)
        {
            // Null, a missing or non-"2" Type, or a missing mode all give false; Type is compared
            // exactly, while the mode ignores case, so "hex" also matches.
            if (dataSource == null) return false;
            string type;
            if (!dataSource.TryGetValue("Type", out type) || type != "2") return false;
            string mode;
            if (!dataSource.TryGetValue(EntrySequenceMode, out mode)) return false;
            return string.Equals(mode, SequenceModeHex, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 从用户输入的十六进制串中只保留合法 HEX 字符并转大写。
        /// </summary>
        /// <param name="text">原始输入。</param>
        /// <param name="compact">输出大写 HEX（不含空白）。</param>
        /// <param name="hadInvalidChar">输入中是否包含非 HEX 字符（已剔除）。</param>
        public static bool TryBuildHexCompact(string text, out string compact, out bool hadInvalidChar)
        {
            hadInvalidChar = false;
            compact = string.Empty;
            // Null or empty input succeeds with an empty result, and the method never returns
            // false, so callers rely on hadInvalidChar and on later format checks.
            if (string.IsNullOrEmpty(text)) return true;

            var sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (char.IsWhiteSpace(c)) continue;
                // Bad characters are dropped and flagged rather than failing the call, so "0a-1b"
                // gives "0A1B" with hadInvalidChar set.
                if (IsHexDigit(c))
                    sb.Append(char.ToUpperInvariant(c));
                else
                    hadInvalidChar = true;
            }

            compact = sb.ToString();
            return true;
        }

        /// <summary>校验十六进制字符串格式（非空、偶数长度、字节数为 4 的倍数）。</summary>
        public static bool ValidateHexPlainFormat(string compactHex, out string error)
        {
            error = null;
            if (string.IsNullOrEmpty(compactHex))
            {
                error = "十六进制数据不能为空。";
                return false;
            }

            if (compactHex.Length % 2 != 0)
            {
                error = "十六进制数据长度须为偶数个字符（每 2 个字符为 1 字节）。";
                return false;
            }

            int byteCount = compactHex.Length / 2;
            // A multiple of 4 bytes means a multiple of 8 hex characters: "00112233" passes, while
            // "0011223344" (5 bytes) fails.
            if (byteCount % 4 != 0)
            {
                error = "十六进制模式下写入数据的字节数须为 4 的倍数。";
                return false;
            }

            return true;
        }

        /// <summary>
        /// 校验十六进制序列化配置（首值/增量/数量）。
        /// </summary>
        /// <exception cref="InvalidOperationException">不满足规则时抛出。</exception>
        public static void ValidateHexSequenceConfig(string firstHex, string stepHex, long quantity)
        {
            string firstCompact;
            bool firstInvalidChar;
            // Null inputs become empty so the cleaning never sees null; an empty first value then
            // fails the format check below.
            TryBuildHexCompact(firstHex ?? string.Empty, out firstCompact, out firstInvalidChar);

            string incCompact;
            bool incInvalidChar;
            TryBuildHexCompact(stepHex ?? string.Empty, out incCompact, out incInvalidChar);

            // Validation refuses stray characters outright instead of accepting the cleaned
            // string.
            if (firstInvalidChar || incInvalidChar)
                throw new InvalidOperationException("序列化十六进制字段仅允许 0-9、A-F。");

            string formatError;
            if (!ValidateHexPlainFormat(firstCompact, out formatError))
                throw new InvalidOperationException(formatError);

            if (string.IsNullOrEmpty(incCompact))
                throw new InvalidOperationException("递增量不能为空。");

            BigInteger stepValue;
            // The step has no width or multiple-of-4 rule; it must only parse and be non-zero.
            if (!TryParseHexBigInteger(incCompact, out stepValue))
                throw new InvalidOperationException("递增量不是有效的十六进制数。");
            // Parsing never yields a negative value, so after this check the step is positive and
            // the sequence only increases.
            if (stepValue == BigInteger.Zero)
                throw new InvalidOperationException("递增量不能为 0。");

            if (quantity <= 0)
                throw new InvalidOperationException("数量须大于 0。");

            BigInteger firstValue;
            if (!TryParseHexBigInteger(firstCompact, out firstValue))
                throw new InvalidOperationException("初始值不是有效的十六进制数。");

            // The first value's character count fixes the width, so "000000FF" allows values up to
            // FFFFFFFF.
            int width = firstCompact.Length;
            BigInteger maxValue = (BigInteger.One << (width * 4)) - BigInteger.One;
            // Because the step is positive, the last item is the largest, so checking it alone
            // covers the whole run: "FFFFFFFE" with step 1 and quantity 3 gives 100000000, which
            // needs 9 characters and throws.
            BigInteger lastValue = firstValue + (BigInteger)(quantity - 1) * stepValue;
            if (lastValue > maxValue)
            {
                string lastHex = lastValue.ToString("X");
                throw new InvalidOperationException(string.Format(
                    "十六进制序列在第 {0} 条时将超出固定位宽（{1} 个十六进制字符）。", quantity, width)
                    + Environment.NewLine
                    + string.Format("末值 {0} 需要 {1} 个十六进制字符。", lastHex, lastHex.Length));
            }
        }

        /// <summary>
        /// RFID 打印十六进制序列化：校验首值/末值可写入目标数据区。
        /// </summary>
        public static void ValidateHexSequenceForRfidWrite(
            string firstHex,
            string stepHex,
            long quantity,
            int dataPosition,
            int dataType,
            ComRFID rfid)
        {
            ValidateHexSequenceConfig(firstHex, stepHex, quantity);

            // With an ASCII data type, only the sequence rules above are checked and no payload
            // length is checked.
            if (dataType != RfidPayloadHelper.DataTypeHex)
                return;

            // Only the first and last items are converted, and only to raise the size exceptions;
            // their outputs are discarded. Each lookup expands the whole sequence, so this costs
            // two full expansions.
            string firstPayload = GetHexSequenceValueAt(firstHex, stepHex, quantity, 1);
            string lastPayload = GetHexSequenceValueAt(firstHex, stepHex, quantity, quantity);

            string fdHex;
            // Only EPC and USER get a payload-size check; any other data position passes without
            // one.
            if (dataPosition == RfidPayloadHelper.DataPositionEpc)
            {
                bool writePc = RfidPayloadHelper.WritesProtocolControlAlways(rfid);
                int byteCount;
                RfidPayloadHelper.PrepareEpcPayloadForWrite(firstPayload, dataType, writePc, out fdHex, out byteCount);
                RfidPayloadHelper.PrepareEpcPayloadForWrite(lastPayload, dataType, writePc, out fdHex, out byteCount);
            }
            else if (dataPosition == RfidPayloadHelper.DataPositionUser)
            {
                int byteCount;
                RfidPayloadHelper.PrepareZplPayload(firstPayload, dataType, out fdHex, out byteCount);
                RfidPayloadHelper.ValidateUserPayloadForWrite(byteCount);
                RfidPayloadHelper.PrepareZplPayload(lastPayload, dataType, out fdHex, out byteCount);
                RfidPayloadHelper.ValidateUserPayloadForWrite(byteCount);
            }
        }

        /// <summary>将初始值/增量（字符串）按等差规则展开为长度 <paramref name="quantity"/> 的列表。</summary>
        public static List<string> ExpandHexSequence(string firstHex, string stepHex, long quantity)
        {
            // Validation runs again here, so the parse results below can be used without checking
            // their return values.
            ValidateHexSequenceConfig(firstHex, stepHex, quantity);

            string firstCompact;
            string incCompact;
            bool invalidChar;
            TryBuildHexCompact(firstHex, out firstCompact, out invalidChar);
            TryBuildHexCompact(stepHex, out incCompact, out invalidChar);

            BigInteger firstValue;
            BigInteger stepValue;
            TryParseHexBigInteger(firstCompact, out firstValue);
            TryParseHexBigInteger(incCompact, out stepValue);

            int width = firstCompact.Length;
            // Capacity is capped at int.MaxValue because a List cannot hold more items than that.
            var singleQuantity = new List<string>((int)Math.Min(quantity, int.MaxValue));
            for (long i = 0; i < quantity; i++)
            {
                // Item i is first + i*step, padded on the left with '0' to the first value's
                // width: first "00000010", step "8" and quantity 3 give "00000010", "00000018" and
                // "00000020".
                BigInteger current = firstValue + (BigInteger)i * stepValue;
                string hex = current.ToString("X");
                singleQuantity.Add(hex.PadLeft(width, '0'));
            }

            return singleQuantity;
        }

        /// <summary>
        /// 按打印顺序取值：第 <paramref name="oneBasedIndex"/> 条（1-based）。
        /// </summary>
        public static string GetHexSequenceValueAt(
            string firstHex,
            string stepHex,
            long quantity,
            long oneBasedIndex)
        {
            // The index is clamped into 1..quantity, so 0 returns the first item and anything
            // above quantity returns the last; a non-positive quantity throws during expansion,
            // before any indexing.
            if (oneBasedIndex < 1) oneBasedIndex = 1;
            long index = oneBasedIndex;
            if (index > quantity) index = quantity;

            // The whole list is built in order to read one item.
            List<string> all = ExpandHexSequence(firstHex, stepHex, quantity);
            return all[(int)(index - 1)];
        }

        /// <summary>
        /// 将十六进制模式的数据源写入 DataSourceList。
        /// </summary>
        public static bool TryApplyHexSerializationEntry(
            string initialValue,
            string addedValue,
            string quantityText,
            int index,
            ref List<Dictionary<string, string>> dataSourceList,
            int dataPosition,
            int dataType,
            ComRFID rfid,
            out string error)
        {
            error = null;
            // A null or empty list fails because the entry replaces an existing slot rather than
            // being appended.
            if (dataSourceList == null || dataSourceList.Count == 0)
            {
                error = "数据源列表为空。";
                return false;
            }

            string firstCompact;
            string stepCompact;
            bool firstInvalidChar;
            bool stepInvalidChar;
            TryBuildHexCompact(initialValue ?? string.Empty, out firstCompact, out firstInvalidChar);
            TryBuildHexCompact(addedValue ?? string.Empty, out stepCompact, out stepInvalidChar);
            // Any dropped character rejects the input here instead of saving the cleaned value.
            if (firstInvalidChar || stepInvalidChar)
            {
                error = "十六进制序列化仅允许输入 0-9、A-F。";
                return false;
            }

            long quantity;
            // The quantity text is parsed with the current culture's integer rules; range and sign
            // are left to the sequence validation.
            if (!long.TryParse(quantityText, out quantity))
            {
                error = "数量须为有效整数。";
                return false;
            }

            try
            {
                // Only InvalidOperationException becomes an error message; other exceptions
                // propagate to the caller.
                ValidateHexSequenceForRfidWrite(firstCompact, stepCompact, quantity, dataPosition, dataType, rfid);
            }
            catch (InvalidOperationException ex)
            {
                error = ex.Message;
                return false;
            }

            // An index of -1 targets slot 0; any other index replaces that slot, so it must
            // already exist in the list.
            int idx = (index == -1) ? 0 : index;
            // Cleaned hex and an invariant-culture quantity are stored under the keys that
            // IsHexSerializationMode and TryExpandHexSerializationDataSource read back.
            var entry = new Dictionary<string, string>
            {
                { "Type", "2" },
                { EntrySequenceMode, SequenceModeHex },
                { "FirstValue", firstCompact },
                { "AddedValue", stepCompact },
                { "Quantity", quantity.ToString(CultureInfo.InvariantCulture) }
            };
            dataSourceList[idx] = entry;
            return true;
        }

        /// <summary>
        /// 在打印导出前将 HEX 序列化数据源展开为 'SingleQuantity'。
        /// </summary>
        public static bool TryExpandHexSerializationDataSource(
            IDictionary<string, string> dataSource,
            List<string> singleQuantity,
            out string columnName)
        {
            columnName = string.Empty;
            // Any source not in hex mode returns false with an empty column name and leaves the
            // list untouched.
            if (!IsHexSerializationMode(dataSource)) return false;

            string qtyText;
            long quantity;
            // A missing or unparseable quantity throws rather than returning false, since the
            // entry is already known to be a hex sequence.
            if (!dataSource.TryGetValue("Quantity", out qtyText) || !long.TryParse(qtyText, out quantity))
            {
                throw new InvalidOperationException("RFID 十六进制序列化数量无效。");
            }

            string first;
            // A missing FirstValue or AddedValue leaves null, which the validation in
            // ExpandHexSequence turns into an empty-value or empty-step exception.
            dataSource.TryGetValue("FirstValue", out first);
            string step;
            dataSource.TryGetValue("AddedValue", out step);

            // Items are appended to the caller's list without clearing it first.
            singleQuantity.AddRange(ExpandHexSequence(first, step, quantity));
            columnName = "Value";
            return true;
        }

        // ---------- 私有 helpers ----------

        private static bool TryParseHexBigInteger(string compactHex, out BigInteger value)
        {
            value = BigInteger.Zero;
            if (string.IsNullOrEmpty(compactHex)) return false;

            BigInteger abs;
            try
            {
                // Hex parsing treats a leading digit of 8 or above as a sign bit, so "FF" parses
                // as -1.
                abs = BigInteger.Parse(compactHex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                if (abs.Sign < 0)
                {
                    // Adding 2 to the power of four times the digit count restores the unsigned
                    // value: -1 + 256 = 255 for "FF".
                    abs += (BigInteger.One << (compactHex.Length * 4));
                }

                value = abs;
                return true;
            }
            catch
            {
                // Any parse failure returns false and leaves value at zero.
                return false;
            }
        }

        private static bool IsHexDigit(char c)
        {
            // Accepts only ASCII 0-9, a-f and A-F, the same digits that the payload helper
            // accepts.
            return (c >= '0' && c <= '9')
                || (c >= 'a' && c <= 'f')
                || (c >= 'A' && c <= 'F');
        }
    }
}
