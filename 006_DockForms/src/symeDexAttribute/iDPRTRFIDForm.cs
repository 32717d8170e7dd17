/*
 * Edits the properties of one RFID drawing element. SetProperty loads a DrawRFID's name, data
 * source list, data type, data position and retry count into the controls, and each control's
 * handler sends edits back through NorviTraProperty.delegat, using the control's Tag or a fixed
 * key as the property name. The data source combo shows one of four panels: plain text, database,
 * self-increasing serialization or element. When DataSourceList holds more than one entry, a row
 * of entry buttons appears and Index marks the selected entry. Hex plain text and hex
 * serialization input are filtered and checked against the helper rules for the chosen data
 * position, and a rejected edit is rolled back to the last committed snapshot. Suppression flags
 * stop the form's own text writes from running those handlers again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DrawToolLib;
using DrawToolLib.Componet;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Drawing;
using DockForms.Hepler;
using DockForms.Forms;
using System.Collections;
using System.Threading;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using MultiLingual;
using DrawToolLib.Hepler;

namespace DockForms.symeDexAttribute
{
    public class iDPRTRFIDForm : Form
    {
        private Size DrawAreaSize;
        /// <summary>
        /// Selected entry in DataSourceList. It is -1 until SetProperty sets it to 0. Local reads
        /// turn -1 into entry 0 with the `Index == -1 ? 0 : Index` pattern, while calls into
        /// NorviTraProperty and RfidSerializationHelper receive the raw value.
        /// </summary>
        private int Index = -1;

        /// <summary>
        /// Data entries taken from the DrawRFID in SetProperty, each a string dictionary. Keys read
        /// here include Type, FirstValue, AddedValue, Quantity, ID and SequenceMode. It is passed
        /// by ref to the NorviTraProperty and serialization helpers, so those calls can reassign
        /// this field.
        /// </summary>
        System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>> DataSourceList;

        NorviTraProperty NorviTraProperty;
        /// <summary>
        /// Access settings of the element. They are replaced when RFIDDialog returns OK and are
        /// read by WritesProtocolControlAlways and the hex serialization helper during payload
        /// checks.
        /// </summary>
        private DrawToolLib.Componet.ComRFID RFID;
        /// <summary>
        /// Element ID from the DrawRFID; GetElement receives it when the column list drops down.
        /// </summary>
        private int Id;

        /// <summary>
        /// Rows returned by GetElement, in the same order as the CmbColName items, so
        /// CmbColName.SelectedIndex indexes straight into this list.
        /// </summary>
        private List<string[]> ElementValues;

        /// <summary>
        /// Set to false while ApplySerializationPanelFields or
        /// ReloadSerializationFieldsFromCommittedEntry fill the serialization fields.
        /// Serialization_TextChanged, the sequence-type handler, the Leave handler and the
        /// revalidation then return early instead of committing half-written values.
        /// </summary>
        private bool IsSetSerialization = true;

        /// <summary>RFID 纯文本：避免属性面板赋值时触发 TextChanged 把十六进制形态误判为非法、提前覆盖模型。</summary>
        private bool _suppressRfidPlainTextEvents;

        /// <summary>自增数据：批量回填 TextBox 时不应反复走失焦校验与序列化保存。</summary>
        private bool _suppressSerializationFieldEvents;

        /// <summary>
        /// Compact uppercase hex last accepted for plain-text hex data. A rejected edit is restored
        /// to this value, and Validating compares against it to let an unchanged value through
        /// without a warning.
        /// </summary>
        private string _lastCommittedRfidHexPlain = "";

        /// <summary>RFID 十六进制模式下上次成功提交的自增参数。</summary>
        private string _lastCommittedRfidHexSerialFirst = "";
        /// <summary>
        /// Together with the first-value field above, these hold the AddedValue and Quantity of the
        /// hex entry as last stored in DataSourceList.
        /// </summary>
        private string _lastCommittedRfidHexSerialStep = "";
        private string _lastCommittedRfidHexSerialQty = "";
        /// <summary>
        /// Decimal serialization snapshot, copied from the entry after a decimal commit. An empty
        /// first value counts as no snapshot, so no rollback happens until something has been
        /// committed.
        /// </summary>
        private string _lastCommittedDecimalSerialFirst = "";
        private string _lastCommittedDecimalSerialStep = "";
        private string _lastCommittedDecimalSerialQty = "";

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// This Label field named Text hides the inherited Form.Text property, so Text.Text sets
        /// the label that shows the element name, not the window caption.
        /// </summary>
        private System.Windows.Forms.Label Text;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label txtDataSources;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ComboBox CmbDataSources;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label TxtDataPosition;
        private System.Windows.Forms.ComboBox CmbType;
        private System.Windows.Forms.Label txtType;
        private System.Windows.Forms.Label TxtRetry;
        private System.Windows.Forms.ComboBox CmbDataType;
        private System.Windows.Forms.Label txtDataType;
        private System.Windows.Forms.ComboBox CmbDataPosition;
        private System.Windows.Forms.NumericUpDown UpdnRetry;
        private System.Windows.Forms.Button BtnControlAccess;
        private System.Windows.Forms.Panel panelPlainText;
        private System.Windows.Forms.TextBox txtText;
        private System.Windows.Forms.Panel panelElement;
        private System.Windows.Forms.ComboBox CmbColName;
        private System.Windows.Forms.Panel panelSelfIncreasingData;
        private System.Windows.Forms.TextBox txtQuantity;
        private System.Windows.Forms.TextBox txtRecursiveVariable;
        private System.Windows.Forms.TextBox txtInitialValue;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox CmbSequenceType;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel panelDatabaseData;
        private System.Windows.Forms.Button btnInsert;
        private System.Windows.Forms.Button btnCurConn;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Button BtnAddData;

        public iDPRTRFIDForm(NorviTraProperty tmpNorviTraProperty)
        {
            
            // The UI culture is set before InitializeComponent because
            // ComponentResourceManager.ApplyResources reads CurrentUICulture to pick the localized
            // captions and combo items.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(MultiLingual.Default._DefaultLanguage);
            InitializeComponent();
            NorviTraProperty = tmpNorviTraProperty;
            // The hex item must exist before any code selects sequence type 1; adding an item
            // leaves SelectedIndex unchanged.
            EnsureSequenceTypeItems();
            CmbSequenceType.SelectedIndexChanged += CmbSequenceType_SelectedIndexChanged;

            // Only the initial value and the step get the hex key filter. Quantity gets only the
            // Leave hook, so it stays free-form text that the serialization helpers judge.
            txtInitialValue.KeyPress += SerializationHexField_KeyPress;
            txtRecursiveVariable.KeyPress += SerializationHexField_KeyPress;
            txtInitialValue.Leave += SerializationHexField_Leave;
            txtRecursiveVariable.Leave += SerializationHexField_Leave;
            txtQuantity.Leave += SerializationHexField_Leave;
            // Validating runs when focus leaves the data box; returning early is how it accepts
            // non-hex modes.
            txtText.Validating += TxtText_Validating_RfidHex;

            // Both flow panels have AutoScroll turned off while their scroll maximums are zeroed,
            // then turned back on, so scrolling is recomputed from the current contents.
            flowLayoutPanel2.AutoScroll = false;
            this.flowLayoutPanel2.HorizontalScroll.Maximum = 0;
            this.flowLayoutPanel2.VerticalScroll.Maximum = 0;
            flowLayoutPanel2.AutoScroll = true;

            flowLayoutPanel1.AutoScroll = false;
            this.flowLayoutPanel1.HorizontalScroll.Maximum = 0;
            this.flowLayoutPanel1.VerticalScroll.Maximum = 0;
            flowLayoutPanel1.AutoScroll = true;
        }

        /// <summary>
        /// Loads one element into the form. The order matters: plain-text events are suppressed
        /// while the combos and box are filled, and _lastDataSourceIndex is set to -1 so a
        /// data-source change raised during loading passes -1 to ApplySerializationPanelFields and
        /// skips the plain-text-to-serialization normalization.
        /// </summary>
        public void SetProperty(DrawToolLib.DrawRFID dgb, Size drawAreaSize, DrawToolLib.GraphicsList graphicsList = null)
        {
            if (graphicsList != null)
                NorviTraProperty.graphicsList = graphicsList;
            _suppressRfidPlainTextEvents = true;
            // Select the first entry; later list refreshes and field loads use this.
            Index = 0;
            Id = dgb.ID;
            RFID = dgb.RFID;
            DataSourceList = dgb.DataSourceList;

            Text.Text = dgb.Name;

            _lastDataSourceIndex = -1;
            CmbDataSources.SelectedIndex = dgb.DataSourceType;
            // The snapshot is normalized before the raw text is shown, so a stored value such as
            // "ab 12" is compared later as "AB12".
            _lastCommittedRfidHexPlain = NormalizeRfidStoredHexCompact(dgb.Data);
            txtText.Text = dgb.Data;

            CmbType.SelectedIndex = 0;
            // The combo index comes from the stored position. When the stored position is 1, the
            // normalized load value is sent back through delegat so the model holds it.
            int loadedDp = DrawToolLib.Hepler.RfidPayloadHelper.NormalizeDataPositionForLoad(dgb.DataPosition);
            CmbDataPosition.SelectedIndex = DrawToolLib.Hepler.RfidPayloadHelper.DataPositionToComboIndex(dgb.DataPosition);
            if (dgb.DataPosition == 1)
                NorviTraProperty.delegat("DataPosition", loadedDp);
            CmbDataType.SelectedIndex = dgb.DataType;
            // Assigning Value outside 0..10 (the designer range) throws
            // ArgumentOutOfRangeException, so a stored Retry must fall in that range.
            UpdnRetry.Value = dgb.Retry;

            DrawAreaSize = drawAreaSize;
            // Suppression ends before DataSourceListRefresh. BackGroundRefresh writes the selected
            // entry's FirstValue into txtText for a plain-text source, and that write goes through
            // txtText_TextChanged like a user edit.
            _suppressRfidPlainTextEvents = false;
            DataSourceListRefresh();
            // Recorded after the refresh because BackGroundRefresh may change CmbDataSources
            // again.
            _lastDataSourceIndex = CmbDataSources.SelectedIndex;
        }

        private void BtnControlAccess_Click(object sender, EventArgs e)
        {
            // The dialog edits a copy handed back in f.RFID. The field changes only on OK and is
            // used by later payload checks; this handler sends nothing through delegat.
            using (RFIDDialog f = new RFIDDialog(RFID) { StartPosition = FormStartPosition.CenterParent })
            {
                if (f.ShowDialog() == DialogResult.OK)
                {
                    RFID = f.RFID;
                }
            }
        }

        private void UpdnRetry_ValueChanged(object sender, EventArgs e)
        {
            // The property name comes from the control's Tag ("Retry" in the designer), and the
            // decimal Value is cast to int before it is sent.
            string type = ((NumericUpDown)sender).Tag.ToString();
            object val = (int)UpdnRetry.Value;
            NorviTraProperty.delegat(type, val);
        }

        /// <summary>
        /// Shared by CmbDataType and CmbDataPosition. Each sends its Tag as the property name. Data
        /// position is converted from combo index to the stored value, while data type sends its
        /// index as is.
        /// </summary>
        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cmb = (ComboBox)sender;

            string type = cmb.Tag.ToString();
            object val = cmb.SelectedIndex;
            if (cmb.Name == "CmbDataPosition")
                val = DrawToolLib.Hepler.RfidPayloadHelper.ComboIndexToDataPosition(cmb.SelectedIndex);

            // RFID 纯文本切回十六进制内容时，复用 Data 十六进制字符合法性校验。
            if (cmb.Name == "CmbDataType" && cmb.SelectedIndex == 0)
            {
                // The text is filtered to hex digits, keeping their case. If the only removed
                // characters were spaces ("12 ab" becomes "12ab"), the box is cleaned without a
                // message. If other characters were dropped ("12xy" becomes "12"), a warning
                // follows. Both writes are suppressed, so the model's Data is not recommitted
                // here.
                string original = txtText.Text;
                string filtered = new string(original.Where(c =>
                    (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F')).ToArray());
                if (!string.Equals(original.Replace(" ", ""), filtered, StringComparison.Ordinal))
                {
                    _suppressRfidPlainTextEvents = true;
                    txtText.Text = filtered;
                    _suppressRfidPlainTextEvents = false;
                    MessageBox.Show("十六进制模式下仅允许输入十六进制字符（0-9、A-F、a-f），其它字符已被移除。", "RFID", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (!string.Equals(original, filtered, StringComparison.Ordinal))
                {
                    _suppressRfidPlainTextEvents = true;
                    txtText.Text = filtered;
                    _suppressRfidPlainTextEvents = false;
                }
            }

            // The new setting is sent first so that the serialization check below runs against the
            // new data type or position.
            NorviTraProperty.delegat(type, val);
            if (CmbDataSources.SelectedIndex == 2 && (cmb.Name == "CmbDataType" || cmb.Name == "CmbDataPosition"))
            {
                RevalidateSerializationAfterContextChange();
            }
        }

        /// <summary>
        /// Filters keys only for a plain-text source in hex data type. Control characters pass,
        /// which keeps backspace and Ctrl+V working; pasted text is cleaned later in
        /// txtText_TextChanged.
        /// </summary>
        private void TxtText_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (CmbDataType.SelectedIndex == 0 && CmbDataSources.SelectedIndex == 0)
            {
                if (char.IsControl(e.KeyChar))
                {
                    e.Handled = false;
                    return;
                }

                if ((e.KeyChar >= '0' && e.KeyChar <= '9')
                    || (e.KeyChar >= 'a' && e.KeyChar <= 'f')
                    || (e.KeyChar >= 'A' && e.KeyChar <= 'F'))
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                    MessageBox.Show("十六进制模式下仅允许输入 0-9、A-F、a-f。", "RFID", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Commits the data text on every change. Hex path: "AB1" is odd, so nothing is committed
        /// and the model keeps its old Data until Validating restores the box. "AB12" passes the
        /// length and payload checks and is written through SetOrdinary and delegat, then becomes
        /// the snapshot. A payload failure puts the box back to the snapshot.
        /// </summary>
        private void txtText_TextChanged(object sender, EventArgs e)
        {
            if (_suppressRfidPlainTextEvents)
                return;

            if (CmbDataSources.SelectedIndex == 0 && CmbDataType.SelectedIndex == 0)
            {
                string raw = txtText.Text ?? "";
                // The return value is always true; only the out values matter.
                TryBuildRfidHexCompact(raw, out string compact, out bool invalid);
                if (invalid)
                {
                    // The box is replaced with the cleaned compact text, which is then checked and
                    // committed below like any other edit.
                    MessageBox.Show("十六进制模式下仅允许输入十六进制字符（0-9、A-F、a-f），已剔除非法字符。", "RFID", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    _suppressRfidPlainTextEvents = true;
                    txtText.Text = compact;
                    txtText.SelectionStart = txtText.Text.Length;
                    _suppressRfidPlainTextEvents = false;
                }

                // 未失焦但已满足 RFID 最低条件时即同步内存，避免仅删一个字符等中间态一直停在旧 Data、画布是「主键 -B4」一类误显示。
                if (IsRfidHexCommitValid(compact, out _))
                {
                    // Even length alone is not enough; the byte count must also fit the selected
                    // memory area under the current access settings.
                    if (!TryCommitRfidHexPayload(compact, out string hexSyncErr))
                    {
                        MessageBox.Show(hexSyncErr, "RFID", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        _suppressRfidPlainTextEvents = true;
                        txtText.Text = _lastCommittedRfidHexPlain;
                        txtText.SelectionStart = txtText.Text.Length;
                        _suppressRfidPlainTextEvents = false;
                        return;
                    }

                    NorviTraProperty.SetOrdinary(compact, Index, ref DataSourceList);
                    NorviTraProperty.delegat("Data", compact);
                    _lastCommittedRfidHexPlain = compact;
                }
            }
            else
            {
                // Non-hex path: empty text skips the payload check and is committed directly. A
                // failed check returns before SetOrdinary, so the box keeps the text while the
                // model keeps the old value.
                string plain = txtText.Text ?? "";
                if (!string.IsNullOrEmpty(plain) && !TryCommitRfidPlainPayload(plain, out string plainSyncErr))
                {
                    MessageBox.Show(plainSyncErr, "RFID", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                NorviTraProperty.SetOrdinary(plain, Index, ref DataSourceList);
                NorviTraProperty.delegat("Data", plain);
            }

            // The selected entry's list button shows at most 8 characters; longer text keeps 5
            // plus "...", for example "ABCDEF1234" becomes "ABCDE...".
            if (flowLayoutPanel2.Controls.Count > 0)
            {
                flowLayoutPanel2.Controls[Index == -1 ? 0 : Index].Text = (txtText.Text.Length > 8 ? txtText.Text.Substring(0, 5) + "..." : txtText.Text);
            }
        }

        /// <summary>将库中 RFID Data 规整为界面用的紧凑十六进制（去空白、仅 0-9A-F、大写）。</summary>
        private static string NormalizeRfidStoredHexCompact(string data)
        {
            // Unlike TryBuildRfidHexCompact, non-hex characters are dropped without reporting
            // them, which suits values already stored.
            if (string.IsNullOrEmpty(data)) return "";
            var sb = new System.Text.StringBuilder(data.Length);
            foreach (char c in data)
            {
                if (char.IsWhiteSpace(c)) continue;
                if ((c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F'))
                    sb.Append(char.ToUpperInvariant(c));
            }
            return sb.ToString();
        }

        /// <summary>判断字符是否为合法的十六进制字符。</summary>
        private static bool IsHexDigit(char c) =>
            (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');

        /// <summary>剔除空白并转为大写的紧凑十六进制；遇非法字符时剔除并标记。</summary>
        private static bool TryBuildRfidHexCompact(string text, out string compact, out bool hadInvalidChar)
        {
            // Example: "a b-c" gives compact "ABC" with the invalid flag set; empty or null input
            // gives "" and no flag.
            hadInvalidChar = false;
            compact = "";
            if (string.IsNullOrEmpty(text)) return true;

            var sb = new System.Text.StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (char.IsWhiteSpace(c)) continue;
                if (IsHexDigit(c)) sb.Append(char.ToUpperInvariant(c));
                else hadInvalidChar = true;
            }
            compact = sb.ToString();
            return true;
        }

        private int GetSelectedDataPosition() => RfidPayloadHelper.ComboIndexToDataPosition(CmbDataPosition.SelectedIndex);
        /// <summary>
        /// 按 ZPL ^RS 规则校验十六进制数据能否写入当前选择的存储区。
        /// </summary>
        private bool TryCommitRfidHexPayload(string compactHex, out string error)
        {
            error = null;
            if (string.IsNullOrEmpty(compactHex)) return true;
            int dp = GetSelectedDataPosition();
            try
            {
                RfidPayloadHelper.PrepareZplPayload(compactHex, 0, out _, out int epcBits);
                if (RfidPayloadHelper.IsEpcDataPosition(dp))
                {
                    bool enforce = RfidPayloadHelper.WritesProtocolControlAlways(RFID);
                    RfidPayloadHelper.ValidateEpcPayloadForWrite(epcBits, enforce);
                }
                else
                    RfidPayloadHelper.ValidateUserPayloadForWrite(epcBits);
                return true;
            }
            catch (InvalidOperationException ex)
            {
                error = ex.Message;
                return false;
            }
        }

        /// <summary>纯文本：按 ZPL ^RS 规则校验能否写入当前选择的存储区。</summary>
        private bool TryCommitRfidPlainPayload(string plain, out string error)
        {
            error = null;
            if (string.IsNullOrEmpty(plain)) return true;
            int dp = GetSelectedDataPosition();
            try
            {
                // Mode 1 makes PrepareZplPayload treat the text as plain characters; the memory
                // checks that follow are the same as for hex.
                RfidPayloadHelper.PrepareZplPayload(plain, 1, out _, out int epcBits);
                if (RfidPayloadHelper.IsEpcDataPosition(dp))
                {
                    bool enforce = RfidPayloadHelper.WritesProtocolControlAlways(RFID);
                    RfidPayloadHelper.ValidateEpcPayloadForWrite(epcBits, enforce);
                }
                else
                    RfidPayloadHelper.ValidateUserPayloadForWrite(epcBits);
                return true;
            }
            catch (InvalidOperationException ex)
            {
                error = ex.Message;
                return false;
            }
        }

        /// <summary>十六进制数据须为偶数个字符；不满足时返回提示，失焦时由调用方回退。</summary>
        private static bool IsRfidHexCommitValid(string compactHex, out string error)
        {
            error = null;
            if (string.IsNullOrEmpty(compactHex)) return true;
            // Example: "ABC" (3 chars) fails, "ABCD" passes, and empty passes so that clearing the
            // box is allowed.
            if (compactHex.Length % 2 != 0)
            {
                error = "十六进制数据长度须为偶数个字符（每 2 个字符为 1 字节），不符合要求时无法保存到版面。";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Final check when the data box loses focus, for hex plain text only. An even, fitting
        /// value is accepted. If the value fails the length or payload check but equals the last
        /// committed snapshot, it is accepted silently. Otherwise the warning is shown, e.Cancel
        /// keeps focus in the box, and the text reverts. Example: snapshot "AB12", user leaves with
        /// "AB1": odd length, warning, box back to "AB12".
        /// </summary>
        private void TxtText_Validating_RfidHex(object sender, CancelEventArgs e)
        {
            if (CmbDataSources.SelectedIndex != 0 || CmbDataType.SelectedIndex != 0) return;
            TryBuildRfidHexCompact(txtText.Text ?? "", out string compact, out _);
            if (IsRfidHexCommitValid(compact, out string err))
            {
                if (TryCommitRfidHexPayload(compact, out var payloadErr))
                    return;
                if (!string.IsNullOrEmpty(payloadErr))
                {
                    if (string.Equals(compact, _lastCommittedRfidHexPlain, StringComparison.Ordinal))
                    {
                        e.Cancel = false;
                        return;
                    }
                    MessageBox.Show(payloadErr + Environment.NewLine + "已恢复为上次有效内容。", "RFID", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                    _suppressRfidPlainTextEvents = true;
                    txtText.Text = _lastCommittedRfidHexPlain;
                    txtText.SelectionStart = txtText.Text.Length;
                    _suppressRfidPlainTextEvents = false;
                    return;
                }
            }
            if (string.Equals(compact, _lastCommittedRfidHexPlain, StringComparison.Ordinal))
            {
                e.Cancel = false;
                return;
            }
            // err is already filled for odd input; this line only runs when the payload check
            // failed without a message.
            if (string.IsNullOrEmpty(err))
                IsRfidHexCommitValid(compact, out err);
            MessageBox.Show(err + Environment.NewLine + "已恢复为上次有效内容。", "RFID", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            e.Cancel = true;
            _suppressRfidPlainTextEvents = true;
            txtText.Text = _lastCommittedRfidHexPlain;
            txtText.SelectionStart = txtText.Text.Length;
            _suppressRfidPlainTextEvents = false;
        }

        private void btnCurConn_Click(object sender, EventArgs e)
        {
            // The connection dialog is owned by NorviTraProperty; this form only opens it.
            NorviTraProperty.DatabaseDialog();
        }

        private void InsertDatabase_Click(object sender, EventArgs e)
        {
            // Source type and list are pushed only when SetDatabase reports success, so a
            // cancelled insert leaves the model untouched.
            if(NorviTraProperty.SetDatabase(Index,ref DataSourceList))
            {
                NorviTraProperty.delegat("DataSourceType", CmbDataSources.SelectedIndex);
                DataSourceListRefresh();
            }
        }

        /// <summary>
        /// Index 1 of CmbSequenceType means hex throughout the form. With zero items nothing is
        /// added, and with two or more the list is left alone.
        /// </summary>
        private void EnsureSequenceTypeItems()
        {
            if (CmbSequenceType.Items.Count >= 2)
                return;

            // 旧设计器的 .resx 里只有一个 Item；补齐「十六进制」项，仅依赖 SelectedIndex 即可驱动预览/校验。
            if (CmbSequenceType.Items.Count == 1 &&
                CmbSequenceType.Items[0].ToString().IndexOf("十六进制", StringComparison.Ordinal) < 0)
            {
                CmbSequenceType.Items.Add("十六进制");
            }
        }

        private bool IsHexSequenceModeSelected() => CmbSequenceType.SelectedIndex == 1;

        /// <summary>
        /// Falls back to 0 (decimal) when the list is missing or shorter than the entry index.
        /// </summary>
        private static int GetSequenceTypeIndex(IList<Dictionary<string, string>> dataSourceList, int index)
        {
            int entryIndex = index == -1 ? 0 : index;
            if (dataSourceList == null || dataSourceList.Count <= entryIndex)
                return 0;
            return RfidSerializationHelper.IsHexSerializationMode(dataSourceList[entryIndex]) ? 1 : 0;
        }

        /// <summary>
        /// Switching to hex commits the current fields under hex rules at once. Switching back to
        /// decimal reuses the decimal path of Serialization_TextChanged.
        /// </summary>
        private void CmbSequenceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsSetSerialization == false)
                return;
            if (IsHexSequenceModeSelected())
                TryFinalizeHexSerializationInput(showErrors: true);
            else
                Serialization_TextChanged(sender, e);
        }

        /// <summary>
        /// Rejects non-hex keys in the initial value and step only while hex is selected; control
        /// characters pass.
        /// </summary>
        private void SerializationHexField_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!IsHexSequenceModeSelected())
                return;
            if (char.IsControl(e.KeyChar))
                return;
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar >= 'a' && e.KeyChar <= 'f') || (e.KeyChar >= 'A' && e.KeyChar <= 'F'))
                return;
            e.Handled = true;
            MessageBox.Show("十六进制序列化下初始值与递增量仅允许 0-9、A-F、a-f。", "RFID", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Hex mode only refreshes the preview on each keystroke and commits on leave. Decimal mode
        /// tries SetSerialization on every change. On success the SequenceMode key is removed
        /// before syncing. On failure the fields roll back only when a snapshot exists and the
        /// typed text differs from it, so text SetSerialization rejects while typing may be
        /// replaced at once.
        /// </summary>
        private void Serialization_TextChanged(object sender, EventArgs e)
        {
            if (IsSetSerialization == false || _suppressSerializationFieldEvents)
                return;
            if (IsHexSequenceModeSelected())
            {
                UpdateSerializationPreviewLabel();
            }
            else if (NorviTraProperty.SetSerialization(txtInitialValue.Text, txtRecursiveVariable.Text, txtQuantity.Text, Index, ref DataSourceList))
            {
                int ei = Index == -1 ? 0 : Index;
                if (DataSourceList[ei].ContainsKey("SequenceMode"))
                    DataSourceList[ei].Remove("SequenceMode");
                SyncRfidSerializationToModel();
            }
            else if (HasCommittedDecimalSerializationSnapshot() && !IsCurrentSerializationInputMatchingDecimalSnapshot())
            {
                MessageBox.Show("序列化参数无效，已恢复为上次有效内容。", "RFID", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                RestoreLastCommittedDecimalSerializationFields();
            }
        }

        private void SerializationHexField_Leave(object sender, EventArgs e)
        {
            if (IsSetSerialization == false || _suppressSerializationFieldEvents)
                return;
            if (CmbDataSources.SelectedIndex != 2 || !IsHexSequenceModeSelected())
                return;
            // Deferred with BeginInvoke so ActiveControl already reflects the newly focused
            // control when the check runs.
            BeginInvoke(new Action(CommitHexSerializationIfLeftInputGroup));
        }

        private void CommitHexSerializationIfLeftInputGroup()
        {
            if (IsSetSerialization == false || _suppressSerializationFieldEvents)
                return;
            if (CmbDataSources.SelectedIndex != 2 || !IsHexSequenceModeSelected())
                return;
            // Moving between the three serialization boxes does not commit; only leaving the group
            // does.
            Control focus = ActiveControl;
            if (focus == txtInitialValue || focus == txtRecursiveVariable || focus == txtQuantity)
                return;
            TryFinalizeHexSerializationInput(showErrors: true);
        }

        private void UpdateSerializationPreviewLabel()
        {
            if (flowLayoutPanel2.Controls.Count == 0)
                return;
            // Shows the compact hex of the initial value when it has any hex digits, otherwise the
            // raw text.
            string preview = txtInitialValue.Text ?? string.Empty;
            RfidSerializationHelper.TryBuildHexCompact(preview, out string compact, out _);
            if (!string.IsNullOrEmpty(compact))
                preview = compact;
            flowLayoutPanel2.Controls[Index == -1 ? 0 : Index].Text = preview.Length > 8 ? preview.Substring(0, 5) + "..." : preview;
        }

        /// <summary>
        /// Publishes a committed serialization entry. Data is set from the entry's FirstValue in
        /// the model, not from the box, so any normalization by the helper reaches the canvas. The
        /// boxes are then reloaded from the entry, the snapshot matching the entry's mode is
        /// refreshed, and the list is redrawn. Through BackGroundRefresh that redraw also runs
        /// ApplySerializationPanelFields(-1).
        /// </summary>
        private void SyncRfidSerializationToModel()
        {
            int entryIndex = Index == -1 ? 0 : Index;
            if (DataSourceList == null || DataSourceList.Count <= entryIndex)
                return;
            var entry = DataSourceList[entryIndex];
            entry.TryGetValue("FirstValue", out var firstValueFromModel);
            firstValueFromModel = firstValueFromModel ?? string.Empty;

            NorviTraProperty.delegat("DataSourceType", CmbDataSources.SelectedIndex);
            NorviTraProperty.delegat("DataSourceList", DataSourceList);
            NorviTraProperty.delegat("Data", firstValueFromModel);
            if (NorviTraProperty.graphicsList != null)
                UtilsHelper.EnsureDataSourceList1(NorviTraProperty.graphicsList);
            ReloadSerializationFieldsFromCommittedEntry();
            if (RfidSerializationHelper.IsHexSerializationMode(entry))
                UpdateLastCommittedHexSerializationSnapshot();
            else
                UpdateLastCommittedDecimalSerializationSnapshot();
            DataSourceListRefresh();
        }

        /// <summary>用已提交的自增数据项回填界面字段与序列化类型。</summary>
        private void ReloadSerializationFieldsFromCommittedEntry()
        {
            int entryIndex = Index == -1 ? 0 : Index;
            if (DataSourceList == null || DataSourceList.Count <= entryIndex)
                return;
            // Only entries whose Type is "2" are serialization entries; other types leave the
            // boxes alone.
            if (!DataSourceList[entryIndex].TryGetValue("Type", out string st) || st != "2")
                return;

            var entry = DataSourceList[entryIndex];
            // Both flags are set because these assignments raise TextChanged and
            // SelectedIndexChanged on the boxes and the sequence combo.
            IsSetSerialization = false;
            _suppressSerializationFieldEvents = true;
            if (entry.TryGetValue("FirstValue", out string first))
                txtInitialValue.Text = first ?? string.Empty;
            if (entry.TryGetValue("AddedValue", out string add))
                txtRecursiveVariable.Text = add ?? string.Empty;
            if (entry.TryGetValue("Quantity", out string qty))
                txtQuantity.Text = qty ?? string.Empty;
            if (RfidSerializationHelper.IsHexSerializationMode(entry))
                CmbSequenceType.SelectedIndex = 1;
            else
                CmbSequenceType.SelectedIndex = 0;
            _suppressSerializationFieldEvents = false;
            IsSetSerialization = true;
        }

        /// <summary>
        /// Returns true after a successful hex commit and sync. A failure without a message, or
        /// input still equal to the last hex snapshot, returns false with no dialog and no
        /// rollback. Otherwise, with showErrors, it warns and restores the snapshot when one
        /// exists, or only warns when none exists.
        /// </summary>
        private bool TryFinalizeHexSerializationInput(bool showErrors)
        {
            if (TryCommitRfidHexSerialization(out string err))
            {
                SyncRfidSerializationToModel();
                return true;
            }

            if (string.IsNullOrEmpty(err))
                return false;

            bool typedMatchesLastHexSnapshot = IsCurrentSerializationInputMatchingHexSnapshot();
            if (typedMatchesLastHexSnapshot)
                return false;

            if (showErrors)
            {
                if (HasCommittedHexSerializationSnapshot())
                {
                    MessageBox.Show(err + Environment.NewLine + "已恢复为上次有效内容。", "RFID", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    RestoreLastCommittedHexSerializationFields();
                }
                else
                {
                    MessageBox.Show(err, "RFID", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            return false;
        }

        /// <summary>切 EPC/TID 或数据类型时，文本未变也须按新规则重算并写入模型（常见于只改子选择后忘点别处）。</summary>
        private void RevalidateSerializationAfterContextChange()
        {
            // Unlike Serialization_TextChanged, the decimal branch below restores whenever a
            // snapshot exists, even if the boxes already match it.
            if (!IsSetSerialization)
                return;
            if (CmbDataSources.SelectedIndex != 2)
                return;
            if (IsHexSequenceModeSelected())
            {
                TryFinalizeHexSerializationInput(showErrors: true);
                return;
            }

            if (NorviTraProperty.SetSerialization(txtInitialValue.Text, txtRecursiveVariable.Text, txtQuantity.Text, Index, ref DataSourceList))
            {
                int ei = Index == -1 ? 0 : Index;
                if (DataSourceList[ei].ContainsKey("SequenceMode"))
                    DataSourceList[ei].Remove("SequenceMode");
                SyncRfidSerializationToModel();
            }
            else if (HasCommittedDecimalSerializationSnapshot())
            {
                MessageBox.Show("序列化参数无效，已恢复为上次有效内容。", "RFID", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                RestoreLastCommittedDecimalSerializationFields();
            }
        }

        /// <summary>
        /// An empty committed first value counts as no snapshot.
        /// </summary>
        private bool HasCommittedHexSerializationSnapshot() =>
            !string.IsNullOrEmpty(_lastCommittedRfidHexSerialFirst);

        private bool HasCommittedDecimalSerializationSnapshot() =>
            !string.IsNullOrEmpty(_lastCommittedDecimalSerialFirst);

        private bool IsCurrentSerializationInputMatchingHexSnapshot()
        {
            // The first value and step are compared after hex compaction, so "ab 01" matches a
            // snapshot of "AB01". Quantity is compared as raw text. The invalid flag is ignored.
            RfidSerializationHelper.TryBuildHexCompact(txtInitialValue.Text ?? "", out string f, out bool invalid);
            RfidSerializationHelper.TryBuildHexCompact(txtRecursiveVariable.Text ?? "", out string s, out invalid);
            return string.Equals(f, _lastCommittedRfidHexSerialFirst, StringComparison.Ordinal) &&
                   string.Equals(s, _lastCommittedRfidHexSerialStep, StringComparison.Ordinal) &&
                   string.Equals(txtQuantity.Text ?? "", _lastCommittedRfidHexSerialQty, StringComparison.Ordinal);
        }

        /// <summary>
        /// Decimal fields are compared exactly, case and spaces included.
        /// </summary>
        private bool IsCurrentSerializationInputMatchingDecimalSnapshot() =>
            string.Equals(txtInitialValue.Text ?? "", _lastCommittedDecimalSerialFirst, StringComparison.Ordinal) &&
            string.Equals(txtRecursiveVariable.Text ?? "", _lastCommittedDecimalSerialStep, StringComparison.Ordinal) &&
            string.Equals(txtQuantity.Text ?? "", _lastCommittedDecimalSerialQty, StringComparison.Ordinal);

        private void RestoreLastCommittedHexSerializationFields()
        {
            if (!HasCommittedHexSerializationSnapshot())
                return;
            // The suppress flag keeps these writes from running Serialization_TextChanged or the
            // Leave commit; the caret is then put at the end of the initial value.
            _suppressSerializationFieldEvents = true;
            txtInitialValue.Text = _lastCommittedRfidHexSerialFirst;
            txtRecursiveVariable.Text = _lastCommittedRfidHexSerialStep;
            txtQuantity.Text = _lastCommittedRfidHexSerialQty;
            txtInitialValue.SelectionStart = txtInitialValue.Text.Length;
            _suppressSerializationFieldEvents = false;
        }

        private void RestoreLastCommittedDecimalSerializationFields()
        {
            if (!HasCommittedDecimalSerializationSnapshot())
                return;
            _suppressSerializationFieldEvents = true;
            txtInitialValue.Text = _lastCommittedDecimalSerialFirst;
            txtRecursiveVariable.Text = _lastCommittedDecimalSerialStep;
            txtQuantity.Text = _lastCommittedDecimalSerialQty;
            txtInitialValue.SelectionStart = txtInitialValue.Text.Length;
            _suppressSerializationFieldEvents = false;
        }

        private void UpdateLastCommittedHexSerializationSnapshot()
        {
            int ei = Index == -1 ? 0 : Index;
            if (DataSourceList == null || DataSourceList.Count <= ei)
                return;
            // The indexer throws KeyNotFoundException unless the entry holds FirstValue,
            // AddedValue and Quantity.
            _lastCommittedRfidHexSerialFirst = DataSourceList[ei]["FirstValue"];
            _lastCommittedRfidHexSerialStep = DataSourceList[ei]["AddedValue"];
            _lastCommittedRfidHexSerialQty = DataSourceList[ei]["Quantity"];
        }

        private void UpdateLastCommittedDecimalSerializationSnapshot()
        {
            int ei = Index == -1 ? 0 : Index;
            if (DataSourceList == null || DataSourceList.Count <= ei)
                return;
            _lastCommittedDecimalSerialFirst = DataSourceList[ei]["FirstValue"];
            _lastCommittedDecimalSerialStep = DataSourceList[ei]["AddedValue"];
            _lastCommittedDecimalSerialQty = DataSourceList[ei]["Quantity"];
        }

        private bool TryCommitRfidHexSerialization(out string error)
        {
            error = null;
            // The helper checks the three fields against the data position, data type and RFID
            // settings and writes the entry into DataSourceList through ref. The snapshot is taken
            // from the stored entry only after it succeeds.
            if (!RfidSerializationHelper.TryApplyHexSerializationEntry(
                    txtInitialValue.Text,
                    txtRecursiveVariable.Text,
                    txtQuantity.Text,
                    Index,
                    ref DataSourceList,
                    GetSelectedDataPosition(),
                    CmbDataType.SelectedIndex,
                    RFID,
                    out error))
            {
                return false;
            }

            UpdateLastCommittedHexSerializationSnapshot();
            return true;
        }

        private void CmbColName_DropDown(object sender, EventArgs e)
        {
            try
            {
                // Rebuilt on each drop-down from GetElement. Any exception is ignored, leaving the
                // list cleared.
                CmbColName.Items.Clear();
                CmbColName.Items.AddRange(NorviTraProperty.GetElement(Id,out ElementValues));
            }catch(Exception)
            {

            }
        }

        private void CmbColName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ElementValues must still hold the rows from the latest drop-down for the index to
            // match.
            NorviTraProperty.SetElement(ref DataSourceList, ElementValues[CmbColName.SelectedIndex],Index);
        }

        /// <summary>
        /// Fills the serialization boxes for the current entry. IsSetSerialization is off meanwhile
        /// so these writes commit nothing. DataSourceUiHelper picks the values from the entry, the
        /// previous source type and the current data text. Leaving hex plain text (previous type 0,
        /// data type 0) normalizes the initial value, for example " ab 12" becomes "AB12".
        /// Snapshots are copied from hex entries or Type "2" entries.
        /// </summary>
        private void ApplySerializationPanelFields(int previousDataSourceType)
        {
            IsSetSerialization = false;
            DataSourceUiHelper.ResolveSerializationFields(DataSourceList, Index, previousDataSourceType, txtText.Text,
                out string first, out string add, out string quantity);
            txtInitialValue.Text = first;
            txtRecursiveVariable.Text = add;
            txtQuantity.Text = quantity;
            // 从十六进制纯文本切换到自增数据时，初始值规整为紧凑大写十六进制。
            if (previousDataSourceType == 0 && CmbDataType.SelectedIndex == 0 && !string.IsNullOrWhiteSpace(txtInitialValue.Text))
            {
                txtInitialValue.Text = NormalizeRfidStoredHexCompact(txtInitialValue.Text);
            }
            CmbSequenceType.SelectedIndex = GetSequenceTypeIndex(DataSourceList, Index);
            int ei = Index == -1 ? 0 : Index;
            if (DataSourceList != null && DataSourceList.Count > ei)
            {
                if (RfidSerializationHelper.IsHexSerializationMode(DataSourceList[ei]))
                {
                    _lastCommittedRfidHexSerialFirst = DataSourceList[ei]["FirstValue"];
                    _lastCommittedRfidHexSerialStep = DataSourceList[ei]["AddedValue"];
                    _lastCommittedRfidHexSerialQty = DataSourceList[ei]["Quantity"];
                }
                else if (DataSourceList[ei].TryGetValue("Type", out var entryType) && entryType == "2")
                {
                    _lastCommittedDecimalSerialFirst = DataSourceList[ei]["FirstValue"];
                    _lastCommittedDecimalSerialStep = DataSourceList[ei]["AddedValue"];
                    _lastCommittedDecimalSerialQty = DataSourceList[ei]["Quantity"];
                }
            }
            IsSetSerialization = true;
        }

        /// <summary>
        /// Previous data source selection, because SelectedIndexChanged does not report the old
        /// index; -1 means none known.
        /// </summary>
        private int _lastDataSourceIndex = -1;

        private void cmbDataSources_SelectedIndexChanged(object sender, EventArgs e)
        {
            int previousDataSourceType = _lastDataSourceIndex;
            // Leaving serialization in hex mode commits the fields first, since their Leave commit
            // is deferred and may not have run yet.
            if (previousDataSourceType == 2 && IsHexSequenceModeSelected())
                TryFinalizeHexSerializationInput(showErrors: true);
            panelPlainText.Visible = false;
            panelSelfIncreasingData.Visible = false;
            panelDatabaseData.Visible = false;
            panelElement.Visible = false;

            // Indexes 0 to 3 follow the order of the four CmbDataSources resource items; any other
            // index leaves every panel hidden.
            switch (CmbDataSources.SelectedIndex)
            {
                case 0:
                    panelPlainText.Visible = true;
                    break;
                case 1:
                    panelDatabaseData.Visible = true;
                    break;
                case 2:
                    panelSelfIncreasingData.Visible = true;
                    ApplySerializationPanelFields(previousDataSourceType);
                    break;
                case 3:
                    panelElement.Visible = true;
                    break;
                default:
                    break;
            }
            // Recorded before the type is sent so re-entrant handlers see the new value as the
            // previous one.
            _lastDataSourceIndex = CmbDataSources.SelectedIndex;
            NorviTraProperty.delegat("DataSourceType", CmbDataSources.SelectedIndex);
        }
        /// <summary>
        /// With more than one entry, the buttons are rebuilt from scratch with one row per entry
        /// labelled by FirstValue; otherwise the list is hidden and the single add button shown.
        /// BackGroundRefresh then selects the entry, and the whole list is sent under
        /// flowLayoutPanel2's Tag, "DataSourceList".
        /// </summary>
        private void DataSourceListRefresh()
        {
            if(DataSourceList.Count > 1)
            {
                while (flowLayoutPanel2.Controls.Count > 0)
                    flowLayoutPanel2.Controls.RemoveAt(0);

                flowLayoutPanel2.Visible = true;
                BtnAddData.Visible = false;
                for (int i = 0; i < DataSourceList.Count; i++)
                {
                    ADataSource(DataSourceList[i]["FirstValue"], i);
                }
            }
            else
            {
                flowLayoutPanel2.Visible = false;
                BtnAddData.Visible = true;
            }

            BackGroundRefresh();

            NorviTraProperty.delegat(flowLayoutPanel2.Tag.ToString(), DataSourceList);
        }

        /// <summary>
        /// Builds one list row: a full-width button whose Tag is the entry index, with add, delete,
        /// move-up and move-down child buttons at x 90, 120, 150 and 180. All but the add button
        /// carry the same index. BackGroundRefresh shows the child buttons only on the selected
        /// row.
        /// </summary>
        private void ADataSource(string FirstValue, int index)
        {
            Button flowLayoutPanel2_button = new Button();

            flowLayoutPanel2_button.FlatAppearance.BorderSize = 0;
            flowLayoutPanel2_button.FlatAppearance.MouseDownBackColor = Color.FromArgb(229, 234, 244);
            flowLayoutPanel2_button.FlatAppearance.MouseOverBackColor = Color.FromArgb(200, 218, 236);
            flowLayoutPanel2_button.FlatStyle = FlatStyle.Flat;
            flowLayoutPanel2_button.Location = new Point(0, 0);
            flowLayoutPanel2_button.Margin = new Padding(0);
            flowLayoutPanel2_button.Name = "button";
            flowLayoutPanel2_button.Size = new Size(flowLayoutPanel2.Size.Width, 29);
            flowLayoutPanel2_button.TabIndex = 2;
            flowLayoutPanel2_button.Tag = index;
            flowLayoutPanel2_button.Text = FirstValue.Length > 8 ? FirstValue.Substring(0, 5) + "..." : FirstValue;
            flowLayoutPanel2_button.TextAlign = ContentAlignment.MiddleLeft;
            flowLayoutPanel2_button.UseVisualStyleBackColor = true;
            flowLayoutPanel2_button.Click += new EventHandler(BtnChecked_Click);

            Button flowLayoutPanel2_button_btnAdd = new Button();
            flowLayoutPanel2_button_btnAdd.BackgroundImageLayout = ImageLayout.Center;
            flowLayoutPanel2_button_btnAdd.FlatAppearance.BorderSize = 0;
            flowLayoutPanel2_button_btnAdd.FlatStyle = FlatStyle.Flat;
            flowLayoutPanel2_button_btnAdd.Image = global::DockForms.Properties.Resources.NorviTra_AddButton;
            flowLayoutPanel2_button_btnAdd.Location = new Point(90, 2);
            flowLayoutPanel2_button_btnAdd.Name = "Add";
            flowLayoutPanel2_button_btnAdd.Size = new Size(25, 25);
            flowLayoutPanel2_button_btnAdd.TabIndex = 3;
            flowLayoutPanel2_button_btnAdd.Text = "";
            flowLayoutPanel2_button_btnAdd.UseVisualStyleBackColor = true;
            flowLayoutPanel2_button_btnAdd.Click += new EventHandler(BtnAddData_Click);
            flowLayoutPanel2_button.Controls.Add(flowLayoutPanel2_button_btnAdd);



            Button flowLayoutPanel2_button_btnDelete = new Button();
            flowLayoutPanel2_button_btnDelete.BackgroundImageLayout = ImageLayout.Center;
            flowLayoutPanel2_button_btnDelete.FlatAppearance.BorderSize = 0;
            flowLayoutPanel2_button_btnDelete.FlatStyle = FlatStyle.Flat;
            flowLayoutPanel2_button_btnDelete.Image = global::DockForms.Properties.Resources.NorviTra_DeleteButton;
            flowLayoutPanel2_button_btnDelete.Location = new System.Drawing.Point(120, 2);
            flowLayoutPanel2_button_btnDelete.Name = "Delete";
            flowLayoutPanel2_button_btnDelete.Size = new System.Drawing.Size(25, 25);
            flowLayoutPanel2_button_btnDelete.TabIndex = 3;
            flowLayoutPanel2_button_btnDelete.Text = "";
            flowLayoutPanel2_button_btnDelete.Tag = index;
            flowLayoutPanel2_button_btnDelete.UseVisualStyleBackColor = true;
            flowLayoutPanel2_button_btnDelete.Click += new EventHandler(BtnDelete_Click);
            flowLayoutPanel2_button.Controls.Add(flowLayoutPanel2_button_btnDelete);





            Button flowLayoutPanel2_button_btnMoveUp = new Button();
            flowLayoutPanel2_button_btnMoveUp.BackgroundImageLayout = ImageLayout.Center;
            flowLayoutPanel2_button_btnMoveUp.FlatAppearance.BorderSize = 0;
            flowLayoutPanel2_button_btnMoveUp.FlatStyle = FlatStyle.Flat;
            flowLayoutPanel2_button_btnMoveUp.Image = global::DockForms.Properties.Resources.NorviTra_MoveUpButton;
            flowLayoutPanel2_button_btnMoveUp.Location = new System.Drawing.Point(150, 2);
            flowLayoutPanel2_button_btnMoveUp.Name = "MoveUp";
            flowLayoutPanel2_button_btnMoveUp.Size = new System.Drawing.Size(25, 25);
            flowLayoutPanel2_button_btnMoveUp.TabIndex = 3;
            flowLayoutPanel2_button_btnMoveUp.Text = "";
            flowLayoutPanel2_button_btnMoveUp.Tag = index;
            flowLayoutPanel2_button_btnMoveUp.UseVisualStyleBackColor = true;
            flowLayoutPanel2_button_btnMoveUp.Click += new EventHandler(BtnMoveUp_Click);
            flowLayoutPanel2_button.Controls.Add(flowLayoutPanel2_button_btnMoveUp);




            Button flowLayoutPanel2_button_btnMoveDown = new Button();
            flowLayoutPanel2_button_btnMoveDown.BackgroundImageLayout = ImageLayout.Center;
            flowLayoutPanel2_button_btnMoveDown.FlatAppearance.BorderSize = 0;
            flowLayoutPanel2_button_btnMoveDown.FlatStyle = FlatStyle.Flat;
            flowLayoutPanel2_button_btnMoveDown.Image = global::DockForms.Properties.Resources.NorviTra_BackButton;
            flowLayoutPanel2_button_btnMoveDown.Location = new System.Drawing.Point(180, 2);
            flowLayoutPanel2_button_btnMoveDown.Name = "back";
            flowLayoutPanel2_button_btnMoveDown.Size = new System.Drawing.Size(25, 25);
            flowLayoutPanel2_button_btnMoveDown.TabIndex = 3;
            flowLayoutPanel2_button_btnMoveDown.Text = "";
            flowLayoutPanel2_button_btnMoveDown.Tag = index;
            flowLayoutPanel2_button_btnMoveDown.UseVisualStyleBackColor = true;
            flowLayoutPanel2_button_btnMoveDown.Click += new EventHandler(BtnMoveDown_Click);
            flowLayoutPanel2_button.Controls.Add(flowLayoutPanel2_button_btnMoveDown);


            flowLayoutPanel2.Controls.Add(flowLayoutPanel2_button);
        }


        private void BtnAddData_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            dictionary.Add("Type", "0");
            // The new entry is a plain-text entry whose FirstValue is the count before adding;
            // with 2 entries it gets "2" and becomes Index 2.
            dictionary.Add("FirstValue", DataSourceList.Count.ToString());
            DataSourceList.Add(dictionary);
            Index = DataSourceList.Count - 1;
            DataSourceListRefresh();
            Text.Focus();
        }
        private void BtnDelete_Click(object sender, EventArgs e)
        {

            int DataIndex = (int)((Button)sender).Tag;

            DataSourceList.RemoveAt(DataIndex);

            // Keeps Index on the same entry or a valid neighbour. With entries 0 to 3 and Index 2,
            // deleting 1 gives Index 1, and deleting 2 selects the new last entry, 2.
            if (DataIndex == Index)
                Index = DataSourceList.Count - 1;
            else if (DataIndex < Index)
                Index--;
            DataSourceListRefresh();
        }

        private void BtnMoveUp_Click(object sender, EventArgs e)
        {

            // Child buttons are visible only on the selected row, so DataIndex equals Index here,
            // and decrementing Index keeps the moved entry selected. Moving down mirrors this with
            // Index++.
            int DataIndex = (int)((Button)sender).Tag;

            if (DataIndex > 0)
            {
                Dictionary<string, string> dictionary = DataSourceList[DataIndex - 1];
                DataSourceList[DataIndex - 1] = DataSourceList[DataIndex];
                DataSourceList[DataIndex] = dictionary;
                Index--;
                DataSourceListRefresh();
            }
        }

        private void BtnMoveDown_Click(object sender, EventArgs e)
        {

            int DataIndex = (int)((Button)sender).Tag;

            if (DataIndex < DataSourceList.Count - 1)
            {

                Dictionary<string, string> dictionary = DataSourceList[DataIndex + 1];
                DataSourceList[DataIndex + 1] = DataSourceList[DataIndex];
                DataSourceList[DataIndex] = dictionary;
                Index++;
                DataSourceListRefresh();
            }
        }

        private void BtnChecked_Click(object sender, EventArgs e)
        {
            // The row's Tag holds its entry index; BackGroundRefresh then loads that entry.
            Index = (int)((Button)sender).Tag;
            BackGroundRefresh();
        }
        /// <summary>
        /// With one entry, the source type comes from entry 0. With several, the selected row is
        /// shaded, its child buttons are shown, the others are whitened with their buttons hidden,
        /// and the combo takes the selected entry's Type. That combo change switches panels, and
        /// the switch below loads the entry's values into the visible panel. Example: Type "2"
        /// selects index 2 and refills the serialization boxes without hex normalization.
        /// </summary>
        private void BackGroundRefresh()
        {
            if (DataSourceList.Count == 1)
                CmbDataSources.SelectedIndex = int.Parse(DataSourceList[0]["Type"]);
            else
            {
                for (int i = 0; i < DataSourceList.Count; i++)
                {
                    if (i == Index)
                    {
                        flowLayoutPanel2.Controls[i].BackColor = Color.FromArgb(214, 214, 214);
                        CmbDataSources.SelectedIndex = int.Parse(DataSourceList[i]["Type"]);
                        for (int j = 0; j < flowLayoutPanel2.Controls[i].Controls.Count; j++)
                        {
                            flowLayoutPanel2.Controls[i].Controls[j].Visible = true;
                        }
                    }
                    else
                    {
                        flowLayoutPanel2.Controls[i].BackColor = Color.White;
                        for (int j = 0; j < flowLayoutPanel2.Controls[i].Controls.Count; j++)
                        {
                            flowLayoutPanel2.Controls[i].Controls[j].Visible = false;
                        }
                    }
                }
            }

            switch (CmbDataSources.SelectedIndex)
            {
                case 0:
                    // Written without suppression, so txtText_TextChanged checks and commits this
                    // value.
                    txtText.Text = DataSourceList[Index == -1 ? 0 : Index]["FirstValue"];
                    break;
                case 1:
                    break;
                case 2:
                    ApplySerializationPanelFields(-1);
                    break;
                case 3:
                    // Shows the element name and the stored value separated by two spaces.
                    CmbColName.Text = NorviTraProperty.GetElementName(DataSourceList[Index == -1 ? 0 : Index]["ID"]) + "  " + DataSourceList[Index == -1 ? 0 : Index]["FirstValue"];
                    break;
            }
        }

        private void Control_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Disposes designer components before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Captions, sizes and combo items come from resources in the UI culture
        /// set by the constructor. CmbSequenceType gets one item here, which
        /// EnsureSequenceTypeItems extends. UpdnRetry is limited to 0..10 and starts at 2.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(iDPRTRFIDForm));
            this.Text = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CmbDataSources = new System.Windows.Forms.ComboBox();
            this.txtDataSources = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelPlainText = new System.Windows.Forms.Panel();
            this.txtText = new System.Windows.Forms.TextBox();
            this.panelDatabaseData = new System.Windows.Forms.Panel();
            this.btnInsert = new System.Windows.Forms.Button();
            this.btnCurConn = new System.Windows.Forms.Button();
            this.panelElement = new System.Windows.Forms.Panel();
            this.CmbColName = new System.Windows.Forms.ComboBox();
            this.panelSelfIncreasingData = new System.Windows.Forms.Panel();
            this.txtQuantity = new System.Windows.Forms.TextBox();
            this.txtRecursiveVariable = new System.Windows.Forms.TextBox();
            this.txtInitialValue = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.CmbSequenceType = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.BtnAddData = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.BtnControlAccess = new System.Windows.Forms.Button();
            this.UpdnRetry = new System.Windows.Forms.NumericUpDown();
            this.TxtRetry = new System.Windows.Forms.Label();
            this.CmbDataType = new System.Windows.Forms.ComboBox();
            this.txtDataType = new System.Windows.Forms.Label();
            this.CmbDataPosition = new System.Windows.Forms.ComboBox();
            this.TxtDataPosition = new System.Windows.Forms.Label();
            this.CmbType = new System.Windows.Forms.ComboBox();
            this.txtType = new System.Windows.Forms.Label();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelPlainText.SuspendLayout();
            this.panelDatabaseData.SuspendLayout();
            this.panelElement.SuspendLayout();
            this.panelSelfIncreasingData.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpdnRetry)).BeginInit();
            this.SuspendLayout();
            // 
            // Text
            // 
            this.Text.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.Text, "Text");
            this.Text.ForeColor = System.Drawing.Color.Black;
            this.Text.Name = "Text";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel1.Controls.Add(this.Text);
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Controls.Add(this.panelPlainText);
            this.flowLayoutPanel1.Controls.Add(this.panelDatabaseData);
            this.flowLayoutPanel1.Controls.Add(this.panelElement);
            this.flowLayoutPanel1.Controls.Add(this.panelSelfIncreasingData);
            this.flowLayoutPanel1.Controls.Add(this.flowLayoutPanel2);
            this.flowLayoutPanel1.Controls.Add(this.BtnAddData);
            this.flowLayoutPanel1.Controls.Add(this.panel3);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.CmbDataSources);
            this.panel1.Controls.Add(this.txtDataSources);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Name = "panel1";
            this.panel1.Tag = "DatabaseData";
            // 
            // CmbDataSources
            // 
            this.CmbDataSources.DropDownHeight = 120;
            this.CmbDataSources.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.CmbDataSources, "CmbDataSources");
            this.CmbDataSources.ForeColor = System.Drawing.Color.Black;
            this.CmbDataSources.FormattingEnabled = true;
            this.CmbDataSources.Items.AddRange(new object[] {
            resources.GetString("CmbDataSources.Items"),
            resources.GetString("CmbDataSources.Items1"),
            resources.GetString("CmbDataSources.Items2"),
            resources.GetString("CmbDataSources.Items3")});
            this.CmbDataSources.Name = "CmbDataSources";
            this.CmbDataSources.SelectedIndexChanged += new System.EventHandler(this.cmbDataSources_SelectedIndexChanged);
            // 
            // txtDataSources
            // 
            resources.ApplyResources(this.txtDataSources, "txtDataSources");
            this.txtDataSources.Name = "txtDataSources";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // panelPlainText
            // 
            resources.ApplyResources(this.panelPlainText, "panelPlainText");
            this.panelPlainText.Controls.Add(this.txtText);
            this.panelPlainText.Name = "panelPlainText";
            this.panelPlainText.Tag = "PlainText";
            // 
            // txtText
            // 
            resources.ApplyResources(this.txtText, "txtText");
            this.txtText.ForeColor = System.Drawing.Color.Black;
            this.txtText.Name = "txtText";
            this.txtText.Tag = "Data";
            this.txtText.TextChanged += new System.EventHandler(this.txtText_TextChanged);
            // 
            // panelDatabaseData
            // 
            resources.ApplyResources(this.panelDatabaseData, "panelDatabaseData");
            this.panelDatabaseData.Controls.Add(this.btnInsert);
            this.panelDatabaseData.Controls.Add(this.btnCurConn);
            this.panelDatabaseData.Name = "panelDatabaseData";
            this.panelDatabaseData.Tag = "DatabaseData";
            // 
            // btnInsert
            // 
            resources.ApplyResources(this.btnInsert, "btnInsert");
            this.btnInsert.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.btnInsert.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(93)))), ((int)(((byte)(108)))));
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.UseVisualStyleBackColor = true;
            this.btnInsert.Click += new System.EventHandler(this.InsertDatabase_Click);
            // 
            // btnCurConn
            // 
            resources.ApplyResources(this.btnCurConn, "btnCurConn");
            this.btnCurConn.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.btnCurConn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(93)))), ((int)(((byte)(108)))));
            this.btnCurConn.Name = "btnCurConn";
            this.btnCurConn.UseVisualStyleBackColor = true;
            this.btnCurConn.Click += new System.EventHandler(this.btnCurConn_Click);
            // 
            // panelElement
            // 
            resources.ApplyResources(this.panelElement, "panelElement");
            this.panelElement.Controls.Add(this.CmbColName);
            this.panelElement.Name = "panelElement";
            this.panelElement.Tag = "DatabaseData";
            // 
            // CmbColName
            // 
            this.CmbColName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbColName.FormattingEnabled = true;
            resources.ApplyResources(this.CmbColName, "CmbColName");
            this.CmbColName.Name = "CmbColName";
            this.CmbColName.DropDown += new System.EventHandler(this.CmbColName_DropDown);
            this.CmbColName.SelectedIndexChanged += new System.EventHandler(this.CmbColName_SelectedIndexChanged);
            this.CmbColName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Control_KeyPress);
            // 
            // panelSelfIncreasingData
            // 
            resources.ApplyResources(this.panelSelfIncreasingData, "panelSelfIncreasingData");
            this.panelSelfIncreasingData.Controls.Add(this.txtQuantity);
            this.panelSelfIncreasingData.Controls.Add(this.txtRecursiveVariable);
            this.panelSelfIncreasingData.Controls.Add(this.txtInitialValue);
            this.panelSelfIncreasingData.Controls.Add(this.label4);
            this.panelSelfIncreasingData.Controls.Add(this.label3);
            this.panelSelfIncreasingData.Controls.Add(this.label2);
            this.panelSelfIncreasingData.Controls.Add(this.CmbSequenceType);
            this.panelSelfIncreasingData.Controls.Add(this.label7);
            this.panelSelfIncreasingData.Name = "panelSelfIncreasingData";
            this.panelSelfIncreasingData.Tag = "SelfIncreasingData";
            // 
            // txtQuantity
            // 
            resources.ApplyResources(this.txtQuantity, "txtQuantity");
            this.txtQuantity.ForeColor = System.Drawing.Color.Black;
            this.txtQuantity.Name = "txtQuantity";
            this.txtQuantity.TextChanged += new System.EventHandler(this.Serialization_TextChanged);
            // 
            // txtRecursiveVariable
            // 
            resources.ApplyResources(this.txtRecursiveVariable, "txtRecursiveVariable");
            this.txtRecursiveVariable.ForeColor = System.Drawing.Color.Black;
            this.txtRecursiveVariable.Name = "txtRecursiveVariable";
            this.txtRecursiveVariable.TextChanged += new System.EventHandler(this.Serialization_TextChanged);
            // 
            // txtInitialValue
            // 
            resources.ApplyResources(this.txtInitialValue, "txtInitialValue");
            this.txtInitialValue.ForeColor = System.Drawing.Color.Black;
            this.txtInitialValue.Name = "txtInitialValue";
            this.txtInitialValue.TextChanged += new System.EventHandler(this.Serialization_TextChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(93)))), ((int)(((byte)(108)))));
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(93)))), ((int)(((byte)(108)))));
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(93)))), ((int)(((byte)(108)))));
            this.label2.Name = "label2";
            // 
            // CmbSequenceType
            // 
            this.CmbSequenceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbSequenceType.FormattingEnabled = true;
            this.CmbSequenceType.Items.AddRange(new object[] {
            resources.GetString("CmbSequenceType.Items")});
            resources.ApplyResources(this.CmbSequenceType, "CmbSequenceType");
            this.CmbSequenceType.Name = "CmbSequenceType";
            this.CmbSequenceType.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Control_KeyPress);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(93)))), ((int)(((byte)(108)))));
            this.label7.Name = "label7";
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Tag = "DataSourceList";
            // 
            // BtnAddData
            // 
            this.BtnAddData.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            resources.ApplyResources(this.BtnAddData, "BtnAddData");
            this.BtnAddData.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(93)))), ((int)(((byte)(108)))));
            this.BtnAddData.Name = "BtnAddData";
            this.BtnAddData.UseVisualStyleBackColor = true;
            this.BtnAddData.Click += new System.EventHandler(this.BtnAddData_Click);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Controls.Add(this.BtnControlAccess);
            this.panel3.Controls.Add(this.UpdnRetry);
            this.panel3.Controls.Add(this.TxtRetry);
            this.panel3.Controls.Add(this.CmbDataType);
            this.panel3.Controls.Add(this.txtDataType);
            this.panel3.Controls.Add(this.CmbDataPosition);
            this.panel3.Controls.Add(this.TxtDataPosition);
            this.panel3.Controls.Add(this.CmbType);
            this.panel3.Controls.Add(this.txtType);
            this.panel3.Name = "panel3";
            this.panel3.Tag = "DatabaseData";
            // 
            // BtnControlAccess
            // 
            this.BtnControlAccess.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            resources.ApplyResources(this.BtnControlAccess, "BtnControlAccess");
            this.BtnControlAccess.ForeColor = System.Drawing.Color.Black;
            this.BtnControlAccess.Name = "BtnControlAccess";
            this.BtnControlAccess.Tag = "MirrorImage";
            this.BtnControlAccess.UseVisualStyleBackColor = false;
            this.BtnControlAccess.Click += new System.EventHandler(this.BtnControlAccess_Click);
            // 
            // UpdnRetry
            // 
            resources.ApplyResources(this.UpdnRetry, "UpdnRetry");
            this.UpdnRetry.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.UpdnRetry.Name = "UpdnRetry";
            this.UpdnRetry.Tag = "Retry";
            this.UpdnRetry.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.UpdnRetry.ValueChanged += new System.EventHandler(this.UpdnRetry_ValueChanged);
            // 
            // TxtRetry
            // 
            resources.ApplyResources(this.TxtRetry, "TxtRetry");
            this.TxtRetry.Name = "TxtRetry";
            // 
            // CmbDataType
            // 
            this.CmbDataType.DropDownHeight = 120;
            this.CmbDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.CmbDataType, "CmbDataType");
            this.CmbDataType.ForeColor = System.Drawing.Color.Black;
            this.CmbDataType.FormattingEnabled = true;
            this.CmbDataType.Items.AddRange(new object[] {
            resources.GetString("CmbDataType.Items"),
            resources.GetString("CmbDataType.Items1")});
            this.CmbDataType.Name = "CmbDataType";
            this.CmbDataType.Tag = "DataType";
            this.CmbDataType.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            // 
            // txtDataType
            // 
            resources.ApplyResources(this.txtDataType, "txtDataType");
            this.txtDataType.Name = "txtDataType";
            // 
            // CmbDataPosition
            // 
            this.CmbDataPosition.DropDownHeight = 120;
            this.CmbDataPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.CmbDataPosition, "CmbDataPosition");
            this.CmbDataPosition.ForeColor = System.Drawing.Color.Black;
            this.CmbDataPosition.FormattingEnabled = true;
            this.CmbDataPosition.Items.AddRange(new object[] {
            resources.GetString("CmbDataPosition.Items"),
            resources.GetString("CmbDataPosition.Items1")});
            this.CmbDataPosition.Name = "CmbDataPosition";
            this.CmbDataPosition.Tag = "DataPosition";
            this.CmbDataPosition.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            // 
            // TxtDataPosition
            // 
            resources.ApplyResources(this.TxtDataPosition, "TxtDataPosition");
            this.TxtDataPosition.Name = "TxtDataPosition";
            // 
            // CmbType
            // 
            this.CmbType.DropDownHeight = 120;
            this.CmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.CmbType, "CmbType");
            this.CmbType.ForeColor = System.Drawing.Color.Black;
            this.CmbType.FormattingEnabled = true;
            this.CmbType.Items.AddRange(new object[] {
            resources.GetString("CmbType.Items")});
            this.CmbType.Name = "CmbType";
            // 
            // txtType
            // 
            resources.ApplyResources(this.txtType, "txtType");
            this.txtType.Name = "txtType";
            // 
            // iDPRTRFIDForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "iDPRTRFIDForm";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelPlainText.ResumeLayout(false);
            this.panelPlainText.PerformLayout();
            this.panelDatabaseData.ResumeLayout(false);
            this.panelElement.ResumeLayout(false);
            this.panelSelfIncreasingData.ResumeLayout(false);
            this.panelSelfIncreasingData.PerformLayout();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.UpdnRetry)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
