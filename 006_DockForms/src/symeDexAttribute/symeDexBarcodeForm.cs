/*
 * A WinForms property panel for a single barcode drawing element. SetProperty copies a
 * DrawLibrary's values into the controls, and it detaches the sample-text handler while doing so,
 * which keeps loading from overwriting the stored data. Each user edit goes back out through
 * NorviTraProperty, either as delegat(name, value) keyed by the control's Tag or through one of
 * its Set* helpers. The element's data is DataSourceList, a list of string dictionaries. Index
 * marks the selected entry, and cmbDataSources chooses which input panel is visible for it.
 * DataSourceListRefresh rebuilds one button row per entry when there are two or more entries, then
 * sends the whole list out again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using BarcodeLib;
using DockForms.Hepler;
using DrawToolLib;
using DrawToolLib.Hepler;
using MultiLingual;

namespace DockForms.symeDexAttribute
{
    /// <summary>
    /// Property panel for one barcode element. Each control's Tag names the property it edits, and
    /// changes are sent through NorviTraProperty.delegat under that name.
    /// </summary>
    public class symeDexBarcodeForm : Form
    {
        /// <summary>
        /// 字体格式
        /// </summary>
        private Font font;

        /// <summary>
        /// 显示位置枚举
        /// </summary>
        private int displaposition;

        /// <summary>
        /// Ordered left, middle, right, so a Displaposition of 1, 2 or 3 maps to button index 0, 1
        /// or 2.
        /// </summary>
        private List<Button> listbut;

        /// <summary>
        /// Shared helper that receives every change from this panel and holds the current
        /// graphicsList.
        /// </summary>
        private NorviTraProperty NorviTraProperty;

        /// <summary>
        /// Assigned by reference from the loaded element, so in-place edits here change that
        /// element's list directly.
        /// </summary>
        private List<Dictionary<string, string>> DataSourceList;

        /// <summary>
        /// The element last passed to SetProperty; BtnCodeSetting_Click gives the dialog a clone of
        /// it.
        /// </summary>
        private DrawToolLib.DrawLibrary drawLibrary;

        private DrawArea drawArea;

        /// <summary>
        /// Element ID of the loaded barcode, passed to GetElement when the element drop-down is
        /// filled.
        /// </summary>
        private int Id;

        /// <summary>
        /// Selected entry in DataSourceList. It starts at -1 before the first full SetProperty, and
        /// readers treat -1 as entry 0.
        /// </summary>
        private int Index = -1;

        /// <summary>
        /// Barcode type that txtText_KeyPress filters against; it is updated only through
        /// GetBarcodeType.
        /// </summary>
        private TYPE type;

        /// <summary>
        /// Filled together with CmbColName's items on each drop-down, so SelectedIndex indexes both
        /// in parallel.
        /// </summary>
        private List<string[]> ElementValues;

        /// <summary>
        /// Key filters test a one-character string: reg matches a digit, reg1 a Latin letter, reg3
        /// a dash or double quote, and reg4 a dash, plus or double quote.
        /// </summary>
        Regex reg = new Regex("^[0-9]*$");
        Regex reg1 = new Regex("^[A-Za-z]+$");
        Regex reg3 = new Regex("[-\"]+");
        Regex reg4 = new Regex("[-+\"]+");
        /// <summary>
        /// Matches a character in the U+4E00–U+9FA5 block (or an empty string); several barcode
        /// types reject only those characters.
        /// </summary>
        Regex reg6 = new Regex("^[\u4e00-\u9fa5]{0,}$");
        /// <summary>
        /// GS1-128 input: digits, uppercase letters, parentheses, - + . / % and space.
        /// </summary>
        private readonly Regex gs1128RegexDetailed = new Regex(@"^[0-9A-Z\(\)\-\+\.\/\%\x20]*$");

        #region 控件定义

        private Label Text;
        private FlowLayoutPanel flowLayoutPanel1;
        private Panel panelPlainText;
        private TextBox txtWide;
        private Label labelwide;
        private TextBox txtLong;
        private TextBox txtY;
        private Label labelY;
        private Label labelX;
        private Panel panelPosition;
        private TextBox txtX;
        private Panel panelStyle;
        private Button btnRight;
        private Button btnMiddle;
        private Button btnLeft;
        private ComboBox cmbDataLocation;
        private Label txtDataLocation;
        private ComboBox cmbBarcodeType;
        private Label txtBarcodeType;
        private TextBox txtText;
        private Panel panelDataSources;
        private ComboBox cmbDataSources;
        private Label txtDataSources;
        private Panel panelSelfIncreasingData;
        private Panel panelDatabaseData;
        private Button btnCurConn;
        private Label label15;
        private Label labellong;
        private Label label13;
        private Label label1;
        private ComboBox cmbRotationAngle;
        private Label txtRotationAngle;
        private FontDialog fntDlg;
        private NumericUpDown updnZoom;
        private Label txtZoom;
        private Label label2;
        private Button textFont;
        private Panel panel1;
        private Panel panel2;
        private ComboBox CmbSequenceType;
        private Label label7;
        private Button BtnAddData;
        private FlowLayoutPanel flowLayoutPanel2;
        private Label label8;
        private Button btnInsert;
        private Panel panelElement;
        private ComboBox CmbColName;
        private TextBox txtInitialValue;
        private TextBox txtRecursiveVariable;
        private TextBox txtQuantity;
        private Button BtnCodeSetting;

        #endregion

        /// <summary>
        /// The cmbDataSources index before the latest change, handed to ResolveSerializationFields
        /// as the previous type.
        /// </summary>
        private int _lastDataSourceIndex = -1;

        /// <summary>
        /// Cleared while the serialization boxes are filled from code, so their TextChanged events
        /// do not write back through SetSerialization.
        /// </summary>
        private bool IsSetSerialization = true;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tmpNorviTraProperty">属性控件框类</param>
        public symeDexBarcodeForm(NorviTraProperty tmpNorviTraProperty)
        {
            // The UI culture is set before InitializeComponent because ApplyResources reads
            // localized text for the current UI culture.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Default._DefaultLanguage);
            InitializeComponent();
            //验证文本框格式
            txtX.Validating += Rectangle_Validating;
            txtY.Validating += Rectangle_Validating;
            txtWide.Validating += Rectangle_Validating;
            txtLong.Validating += Rectangle_Validating;

            txtX.KeyPress += Rectangle_KeyPress;
            txtY.KeyPress += Rectangle_KeyPress;
            txtWide.KeyPress += Rectangle_KeyPress;
            txtLong.KeyPress += Rectangle_KeyPress;

            NorviTraProperty = tmpNorviTraProperty;
            listbut = new List<Button> { btnLeft, btnMiddle, btnRight};
            // The three drop-downs reject typed characters, so values come only from their item
            // lists.
            cmbDataLocation.KeyPress += NorviTraProperty.NoInputAllowed_KeyPress;
            cmbBarcodeType.KeyPress += NorviTraProperty.NoInputAllowed_KeyPress;
            cmbDataSources.KeyPress += NorviTraProperty.NoInputAllowed_KeyPress;
            txtY.KeyPress += NorviTraProperty.OnlyNumbers_KeyPress;
            txtX.KeyPress += NorviTraProperty.OnlyNumbers_KeyPress;

            // Keeps the `type` field in step with the selected barcode type and sends it as
            // "Type", which txtText_KeyPress then uses.
            cmbBarcodeType.SelectedIndexChanged += BarcodeFont_TextChanged;
            // The scroll maxima are reset while AutoScroll is off; turning it back on lets each
            // panel recompute its scroll range from its content.
            flowLayoutPanel2.AutoScroll = false;
            flowLayoutPanel2.HorizontalScroll.Maximum = 0;
            flowLayoutPanel2.VerticalScroll.Maximum = 0;
            flowLayoutPanel2.AutoScroll = true;
            flowLayoutPanel1.AutoScroll = false;
            flowLayoutPanel1.HorizontalScroll.Maximum = 0;
            flowLayoutPanel1.VerticalScroll.Maximum = 0;
            flowLayoutPanel1.AutoScroll = true;
            ChangeLang();
        }
        /// <summary>
        /// Setting this restyles the three position buttons. Only the ForeColor separates the
        /// selected one (btnBackn) from the others (btnFontBacks). A value of 0 or above 3 leaves
        /// every button unselected.
        /// </summary>
        private int Displaposition
        {
            get { return displaposition; }
            set
            {
                displaposition = value;
                for (int i = 0; i < listbut.Count; i++)
                {
                    if (i == displaposition - 1)
                    {
                        listbut[i].BackColor = NorviTraProperty.btnBacks;
                        listbut[i].ForeColor = NorviTraProperty.btnBackn;
                        listbut[i].FlatAppearance.BorderSize = 1;
                    }
                    else
                    {
                        listbut[i].BackColor = NorviTraProperty.btnBacks;
                        listbut[i].ForeColor = NorviTraProperty.btnFontBacks;
                        listbut[i].FlatAppearance.BorderSize = 1;
                    }
                }
            }
        }

        /// <param name="dgb"></param>
        /// <param name="graphicsList"></param>
        public void SetProperty(DrawToolLib.DrawLibrary dgb, GraphicsList graphicsList)
        {
            // Full load of an element. The sample-text handler is removed first, so setting
            // cmbBarcodeType.Text below only updates `type` and sends "Type" instead of replacing
            // txtText. Re-adding it at the end places it after BarcodeFont_TextChanged, so later
            // user changes send the type before the sample text.
            cmbBarcodeType.SelectedIndexChanged -= cmbBarcodeType_Validated;
            // Selects the first data entry of the newly loaded element.
            Index = 0;
            Id = dgb.ID;
            NorviTraProperty.graphicsList = graphicsList;
            Displaposition = dgb.DisplaPosition;
            Text.Text = dgb.Name;
            textFont.Text = dgb.Font.Name + ", " + dgb.Font.Size.ToString() + "pt, " + dgb.Font.Style.ToString();
            font = dgb.Font;
            txtX.TextChanged -= Rectangle_TextChanged;
            txtX.Text = dgb.Rectangle.X.ToString();
            txtX.TextChanged += Rectangle_TextChanged;
            txtY.Text = dgb.Rectangle.Y.ToString();
            txtLong.Text = dgb.Rectangle.Height.ToString();
            txtWide.Text = dgb.Rectangle.Width.ToString();
            // In a DropDownList combo, assigning Text selects the matching item. This raises
            // SelectedIndexChanged, which runs BarcodeFont_TextChanged.
            cmbBarcodeType.Text = dgb.Type.ToString();
            // The converted value must be 0 or 1, the two item positions. A changed index is sent
            // back as "Chkgenerate" by BarcodeFont_TextChanged.
            cmbDataLocation.SelectedIndex = Convert.ToInt32(dgb.Chkgenerate);
            // Integer division maps 0/90/180/270 degrees to items 0–3; for example 180 / 90 = 2.
            cmbRotationAngle.SelectedIndex = dgb.AngleRound / 90;
            // A zoom of 0 or less is shown as 1, the control's minimum; the control also caps at
            // 50.
            updnZoom.Value = (decimal)(dgb.Zoom > 0 ? dgb.Zoom : 1);
            DataSourceList = dgb.DataSourceList;
            // Builds the entry rows, selects the entry's source type, fills the matching panel and
            // sends the list out.
            DataSourceListRefresh();
            // Records the type now shown, so the next source switch knows what it came from.
            _lastDataSourceIndex = cmbDataSources.SelectedIndex;

            txtText.Focus();
            drawLibrary = dgb;
            cmbBarcodeType.SelectedIndexChanged += cmbBarcodeType_Validated;
        }

        /// <param name="dgb"></param>
        public void SetProperty(DrawToolLib.DrawLibrary dgb)
        {
            // Partial refresh for an element already loaded. It updates style and position fields
            // but leaves Id, Index, the name, width, height and the data list untouched. Values
            // above 1 from Chkgenerate fall back to item 0.
            cmbBarcodeType.SelectedIndexChanged -= cmbBarcodeType_Validated;
            Displaposition = dgb.DisplaPosition;
            textFont.Text = dgb.Font.Name + ", " + dgb.Font.Size.ToString() + "pt, " + dgb.Font.Style.ToString();
            font = dgb.Font;
            txtX.TextChanged -= Rectangle_TextChanged;
            txtX.Text = dgb.Rectangle.X.ToString();
            txtX.TextChanged += Rectangle_TextChanged;
            txtY.Text = dgb.Rectangle.Y.ToString();
            cmbBarcodeType.Text = dgb.Type.ToString();
            int generateIndex = Convert.ToInt32(dgb.Chkgenerate);
            cmbDataLocation.SelectedIndex = generateIndex > 1 ? 0 : generateIndex;
            cmbRotationAngle.SelectedIndex = dgb.AngleRound / 90;
            updnZoom.Value = (decimal)(dgb.Zoom > 0 ? dgb.Zoom : 1);
            drawLibrary = dgb;
            cmbBarcodeType.SelectedIndexChanged += cmbBarcodeType_Validated;
        }

        /// <summary>
        /// 字体格式更改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BarcodeFont_TextChanged(object sender, EventArgs e)
        {
            // Shared SelectedIndexChanged handler for the three style combos; the combo's Tag
            // decides which property is sent.
            ComboBox ctrl = (ComboBox)sender;
            string Name = (string)ctrl.Tag;
            object value = null;

            switch (Name)
            {
                case "Chkgenerate":
                    // Item 0 is sent as false and item 1 as true.
                    value = Convert.ToBoolean(ctrl.SelectedIndex);
                    NorviTraProperty.delegat(Name, value);
                    break;
                case "Type":
                    type = GetBarcodeType(cmbBarcodeType.Text);
                    value = type;
                    NorviTraProperty.delegat(Name, value);
                    break;
                case "AngleRound":
                    // The item index becomes degrees, for example item 3 → 270.
                    value = ctrl.SelectedIndex * 90;
                    NorviTraProperty.delegat(Name, value);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Maps the displayed type name to a TYPE after removing spaces (for example "UPC A"
        /// becomes "UPCA"). Matching is case-sensitive, and any unmatched name yields CODE128. The
        /// method also stores its result in the `type` field.
        /// </summary>
        private TYPE GetBarcodeType(string text)
        {
            type = TYPE.CODE128;
            switch (text.Replace(" ", ""))
            {
                case "UPCA":
                    type = TYPE.UPCA;
                    break;
                case "UPCE":
                    type = TYPE.UPCE;
                    break;
                case "UPC_SUPPLEMENTAL_2DIGIT":
                    type = TYPE.UPC_SUPPLEMENTAL_2DIGIT;
                    break;
                case "UPC_SUPPLEMENTAL_5DIGIT":
                    type = TYPE.UPC_SUPPLEMENTAL_5DIGIT;
                    break;
                case "EAN13":
                    type = TYPE.EAN13;
                    break;
                case "JAN13":
                    type = TYPE.JAN13;
                    break;
                case "EAN8":
                    type = TYPE.EAN8;
                    break;
                case "ITF14":
                    type = TYPE.ITF14;
                    break;
                case "Codabar":
                    type = TYPE.Codabar;
                    break;
                case "PostNet":
                    type = TYPE.PostNet;
                    break;
                case "BOOKLAND":
                    type = TYPE.BOOKLAND;
                    break;
                case "CODE11":
                    type = TYPE.CODE11;
                    break;
                case "CODE39":
                    type = TYPE.CODE39;
                    break;
                case "CODE39Extended":
                    type = TYPE.CODE39Extended;
                    break;
                case "CODE39_Mod43":
                    type = TYPE.CODE39_Mod43;
                    break;
                case "CODE93":
                    type = TYPE.CODE93;
                    break;
                case "LOGMARS":
                    type = TYPE.LOGMARS;
                    break;
                case "MSI_Mod10":
                    type = TYPE.MSI_Mod10;
                    break;
                case "Interleaved2of5":
                    type = TYPE.Interleaved2of5;
                    break;
                case "Standard2of5":
                    type = TYPE.Standard2of5;
                    break;
                case "CODE128":
                    type = TYPE.CODE128;
                    break;
                case "CODE128A":
                    type = TYPE.CODE128A;
                    break;
                case "CODE128B":
                    type = TYPE.CODE128B;
                    break;
                case "CODE128C":
                    type = TYPE.CODE128C;
                    break;
                case "TELEPEN":
                    type = TYPE.TELEPEN;
                    break;
                case "FIM":
                    type = TYPE.FIM;
                    break;
                case "PHARMACODE":
                    type = TYPE.PHARMACODE;
                    break;
                case "GS1_128":
                    type = TYPE.GS1_128;
                    break;
            }
            return type;
        }

        /// <summary>
        /// Discards every typed character, making the attached combo boxes selection-only.
        /// </summary>
        private void Control_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }
        /// <summary>
        /// 属性框中标记位置的设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLeft_Click(object sender, EventArgs e)
        {
            // Position 1 highlights btnLeft; SetFontStyle then sends the value under the button's
            // Tag, "DisplaPosition".
            Displaposition = 1;
            SetFontStyle(sender);
        }

        /// <summary>
        /// 属性框中标记位置的设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMiddle_Click(object sender, EventArgs e)
        {
            Displaposition = 2;
            SetFontStyle(sender);
        }

        /// <summary>
        /// 属性框中标记位置的设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRight_Click(object sender, EventArgs e)
        {
            Displaposition = 3;
            SetFontStyle(sender);
        }

        /// <summary>
        /// Sends the current Displaposition under the clicked control's Tag. This must run after
        /// the property is set, so the new value is the one sent.
        /// </summary>
        private void SetFontStyle(object sender)
        {
            Control ctrl = (Control)sender;
            string tag = (string)ctrl.Tag;
            NorviTraProperty.delegat(tag, Displaposition);
        }

        /// <summary>
        /// Per-type key filter: setting Handled to true drops the key. Backspace (8) always passes.
        /// Types not listed fall to the default and accept digits only; for EAN13, '5' passes and
        /// 'a' is dropped.
        /// </summary>
        private void txtText_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 8) return;
            e.Handled = true;
            switch (type)
            {
                case TYPE.CODE11:
                    // CODE11 accepts digits, dashes and double quotes.
                    e.Handled = !reg.IsMatch(e.KeyChar.ToString()) && !reg3.IsMatch(e.KeyChar.ToString());
                    break;
                case TYPE.Codabar:
                    // These types reject only characters in the reg6 range; everything else is
                    // accepted.
                    e.Handled = reg6.IsMatch(e.KeyChar.ToString());
                    break;
                case TYPE.CODE39:
                    e.Handled = reg6.IsMatch(e.KeyChar.ToString());
                    break;
                case TYPE.CODE39Extended:
                    e.Handled = reg6.IsMatch(e.KeyChar.ToString());
                    break;
                case TYPE.CODE39_Mod43:
                    // Digits plus -, + and double quote are accepted.
                    e.Handled = !reg.IsMatch(e.KeyChar.ToString()) && !reg4.IsMatch(e.KeyChar.ToString());
                    break;
                case TYPE.CODE93:
                    e.Handled = reg6.IsMatch(e.KeyChar.ToString());
                    break;
                case TYPE.LOGMARS:
                    e.Handled = !reg.IsMatch(e.KeyChar.ToString()) && !reg4.IsMatch(e.KeyChar.ToString());
                    break;
                case TYPE.CODE128:
                    e.Handled = reg6.IsMatch(e.KeyChar.ToString());
                    break;
                case TYPE.CODE128A:
                    // CODE128A additionally rejects Latin letters, upper and lower case alike.
                    e.Handled = reg6.IsMatch(e.KeyChar.ToString()) || reg1.IsMatch(e.KeyChar.ToString());
                    break;
                case TYPE.CODE128B:
                    e.Handled = reg6.IsMatch(e.KeyChar.ToString());
                    break;
                case TYPE.TELEPEN:
                    e.Handled = reg6.IsMatch(e.KeyChar.ToString());
                    break;
                case TYPE.FIM:
                    // FIM accepts letters only.
                    e.Handled = !reg1.IsMatch(e.KeyChar.ToString());
                    break;
                case TYPE.GS1_128:
                    e.Handled = !gs1128RegexDetailed.IsMatch(e.KeyChar.ToString());
                    break;
                default:
                    e.Handled = !reg.IsMatch(e.KeyChar.ToString());
                    break;
            }
        }

        /// <summary>
        /// 数字变化调用查询，避免空值出现
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NumericUpDown_Changed(object sender, EventArgs e)
        {
            // Zoom changes go through the shared Control_Changed handler rather than delegat.
            NorviTraProperty.Control_Changed(sender, "NumericUpDown");
        }

        /// <summary>
        /// Replaces txtText with sample data valid for the newly chosen type. That assignment fires
        /// txtText_TextChanged, which stores the sample in the selected entry. A name with no match
        /// leaves the box empty.
        /// </summary>
        private void cmbBarcodeType_Validated(object sender, EventArgs e)
        {
            string textstr = "";
            switch (cmbBarcodeType.Text.Replace(" ", ""))
            {
                case "UPCA":
                    textstr = "614141999996";
                    break;
                case "UPCE":
                    textstr = "04029311";
                    break;
                case "UPC_SUPPLEMENTAL_2DIGIT":
                    textstr = "55";
                    break;
                case "UPC_SUPPLEMENTAL_5DIGIT":
                    textstr = "12345";
                    break;
                case "EAN13":
                    textstr = "2112345678917";
                    break;
                case "JAN13":
                    textstr = "4912345678917";
                    break;
                case "EAN8":
                    textstr = "21234569";
                    break;
                case "ITF14":
                    textstr = "01234567891019";
                    // ITF14 also sends a zoom of 2 along with its sample.
                    NorviTraProperty.delegat("Zoom", 2);
                    break;
                case "Codabar":
                    textstr = "A12345678A";
                    break;
                case "PostNet":
                    textstr = "12345";
                    break;
                case "BOOKLAND":
                    textstr = "9781234567891";
                    break;
                case "CODE11":
                    textstr = "12345678";
                    break;
                case "CODE39":
                    textstr = "12345678";
                    break;
                case "CODE39Extended":
                    textstr = "978012345";
                    break;
                case "CODE39_Mod43":
                    textstr = "978012345";
                    break;
                case "CODE93":
                    textstr = "12345678";
                    break;
                case "MSI_Mod10":
                    textstr = "012345678910";
                    break;
                case "Interleaved2of5":
                    textstr = "012345678910";
                    break;
                case "Standard2of5":
                    textstr = "012345678910";
                    break;
                case "CODE128":
                    textstr = "12345678910";
                    break;
                case "CODE128A":
                    textstr = "012345678910";
                    break;
                case "CODE128B":
                    textstr = "012345678910";
                    break;
                case "CODE128C":
                    textstr = "012345678910";
                    break;
                case "TELEPEN":
                    textstr = "12345678";
                    break;
                case "FIM":
                    textstr = "A";
                    break;
                case "PHARMACODE":
                    textstr = "123";
                    break;
                case "LOGMARS":
                    textstr = "12345678";
                    break;
                case "GS1_128":
                    textstr = "00000123000017";
                    break;
                default:
                    break;
            }
            txtText.Text = textstr;
        }

        /// <summary>
        /// Fills the three serialization boxes with IsSetSerialization cleared, so the assignments
        /// are not written back as user edits. ResolveSerializationFields derives the values from
        /// the selected entry, the previous source type and the current plain text. CmbSequenceType
        /// has a single item, so index 0 is its only choice.
        /// </summary>
        private void ApplySerializationPanelFields(int previousDataSourceType)
        {
            IsSetSerialization = false;
            CmbSequenceType.SelectedIndex = 0;
            DataSourceUiHelper.ResolveSerializationFields(DataSourceList, Index, previousDataSourceType, txtText.Text,
                out var initialValue, out var recursiveVariable, out var quantity);
            txtInitialValue.Text = initialValue;
            txtRecursiveVariable.Text = recursiveVariable;
            txtQuantity.Text = quantity;
            IsSetSerialization = true;
        }

        private void cmbDataSources_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Captured before it is overwritten at the end, because case 2 needs the type being
            // left.
            int previousType = _lastDataSourceIndex;
            // All four input panels are hidden first, so at most one shows; index -1 leaves all
            // hidden. Items 0–3 mean plain text, database, self-increasing, and element.
            panelPlainText.Visible = false;
            panelSelfIncreasingData.Visible = false;
            panelDatabaseData.Visible = false;
            panelElement.Visible = false;

            switch (cmbDataSources.SelectedIndex)
            {
                case 0:
                    panelPlainText.Visible = true;
                    break;
                case 1:
                    panelDatabaseData.Visible = true;
                    break;
                case 2:
                    panelSelfIncreasingData.Visible = true;
                    ApplySerializationPanelFields(previousType);
                    break;
                case 3:
                    panelElement.Visible = true;
                    break;
            }
            _lastDataSourceIndex = cmbDataSources.SelectedIndex;
        }
        /// <summary>
        /// 动态添加数据源
        /// </summary>
        /// <param name="FirstValue"></param>
        /// <param name="index"></param>
        private void ADataSource(string FirstValue, int index)
        {
            // Builds one entry row: a full-width button whose Tag is the entry index, labelled
            // with the value shortened to 5 characters plus "..." when longer than 8 ("ABCDEFGHIJ"
            // → "ABCDE..."). Child buttons at x = 90, 120, 150 and 180 add, delete, move up and
            // move down.
            Button btn = new Button
            {
                FlatAppearance = { BorderSize = 0,MouseDownBackColor = Color.FromArgb(229,234,244),MouseOverBackColor = Color.FromArgb(200,218,236) },
                FlatStyle = FlatStyle.Flat,
                Location = new Point(0, 0),
                Margin = new Padding(0),
                Name = "button",
                Size = new Size(flowLayoutPanel2.Size.Width, 29),
                TabIndex = 2,
                Tag = index,
                Text = FirstValue.Length > 8 ? FirstValue.Substring(0, 5) + "..." : FirstValue,
                TextAlign = ContentAlignment.MiddleLeft,
                UseVisualStyleBackColor = true
            };
            btn.Click += new EventHandler(BtnChecked_Click);

            // The add button carries no Tag because it always appends to the end of the list.
            Button btnAdd = new Button
            {
                BackgroundImageLayout = ImageLayout.Center,
                FlatAppearance = { BorderSize = 0 },
                FlatStyle = FlatStyle.Flat,
                Image = DockForms.Properties.Resources.NorviTra_AddButton,
                Location = new Point(90, 2),
                Name = "Add",
                Size = new Size(25, 25),
                TabIndex = 3,
                Text = "",
                UseVisualStyleBackColor = true
            };
            btnAdd.Click += new EventHandler(BtnAddData_Click);
            btn.Controls.Add(btnAdd);


            Button BtnDeleteData = new Button
            {
                BackgroundImageLayout = ImageLayout.Center,
                FlatAppearance = { BorderSize = 0 },
                FlatStyle = FlatStyle.Flat,
                Image = DockForms.Properties.Resources.NorviTra_DeleteButton,
                Location = new Point(120, 2),
                Name = "Delete",
                Size = new Size(25, 25),
                TabIndex = 3,
                Text = "",
                Tag = index,
                UseVisualStyleBackColor = true
            };
            BtnDeleteData.Click += new EventHandler(BtnDelete_Click);
            btn.Controls.Add(BtnDeleteData);

            Button BtnMoveUp = new Button
            {
                BackgroundImageLayout = ImageLayout.Center,
                FlatAppearance = { BorderSize = 0 },
                FlatStyle = FlatStyle.Flat,
                Image = DockForms.Properties.Resources.NorviTra_MoveUpButton,
                Location = new Point(150, 2),
                Name = "MoveUp",
                Size = new Size(25, 25),
                TabIndex = 3,
                Text = "",
                Tag= index,
                UseVisualStyleBackColor = true
            };
            BtnMoveUp.Click += new EventHandler(BtnMoveUp_Click);
            btn.Controls.Add(BtnMoveUp);

            Button back = new Button
            {
                BackgroundImageLayout = ImageLayout.Center,
                FlatAppearance = { BorderSize = 0 },
                FlatStyle = FlatStyle.Flat,
                Image = DockForms.Properties.Resources.NorviTra_BackButton,
                Location = new Point(180, 2),
                Name = "back",
                Size = new Size(25, 25),
                TabIndex = 3,
                Text = "",
                Tag=index,
                UseVisualStyleBackColor = true
            };
            back.Click += new EventHandler(BtnMoveDown_Click);
            btn.Controls.Add(back);
            flowLayoutPanel2.Controls.Add(btn);
        }

        private void BtnAddData_Click(object sender, EventArgs e)
        {
            // A new entry starts as plain text (Type "0"), with its value set to the old count;
            // with two entries, the new one reads "2". It then becomes the selected entry.
            Dictionary<string, string> drt = new Dictionary<string, string>
            {
                { "Type", "0" },
                { "FirstValue", DataSourceList.Count.ToString() }
            };
            DataSourceList.Add(drt);
            Index = DataSourceList.Count - 1;

            DataSourceListRefresh();
            Text.Focus();
        }

        private void BtnDelete_Click(object sender, EventArgs e)
        {
            // Rows exist only while there are at least two entries, so a delete always leaves at
            // least one. Deleting the selected entry selects the new last one. Deleting an earlier
            // entry shifts Index down; for example, with Index 2, deleting entry 0 gives Index 1.
            int idx = (int)((Button)sender).Tag;
            DataSourceList.RemoveAt(idx);
            if (idx == Index)
                Index = DataSourceList.Count - 1;
            else if (idx < Index)
                Index--;
            DataSourceListRefresh();
        }

        private void BtnMoveUp_Click(object sender, EventArgs e)
        {
            int idx = (int)((Button)sender).Tag;
            // Only the selected row shows its child buttons, so idx equals Index here, and the
            // decrement follows the moved entry.
            if (idx > 0)
            {
                var temp = DataSourceList[idx - 1];
                DataSourceList[idx - 1] = DataSourceList[idx];
                DataSourceList[idx] = temp;
                Index--;
                DataSourceListRefresh();
            }
        }
        private void BtnMoveDown_Click(object sender, EventArgs e)
        {
            int idx = (int)((Button)sender).Tag;
            // Mirror of move up: the selected entry swaps with the next one, and Index follows it.
            if (idx < DataSourceList.Count - 1)
            {
                var temp = DataSourceList[idx + 1];
                DataSourceList[idx + 1] = DataSourceList[idx];
                DataSourceList[idx] = temp;
                Index++;
                DataSourceListRefresh();
            }
        }

        private void BtnChecked_Click(object sender, EventArgs e)
        {
            // Selects the clicked row; BackGroundRefresh then loads that entry's type and value
            // into the panels.
            Index = (int)((Button)sender).Tag;
            BackGroundRefresh();
        }
        /// <summary>
        /// 列表刷新
        /// </summary>
        private void DataSourceListRefresh()
        {
            // With two or more entries, every row is rebuilt so each Tag matches its new position.
            // With one entry, the list is hidden and the standalone add button is shown instead.
            // Either way, the list is then sent out under flowLayoutPanel2's Tag,
            // "DataSourceList".
            if (DataSourceList.Count > 1)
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
        /// 列表背景色和值的切换
        /// </summary>
        private void BackGroundRefresh()
        {
            // Setting cmbDataSources.SelectedIndex raises its change handler when the value
            // differs, which swaps the visible panel. A single entry simply takes its stored type.
            if (DataSourceList.Count == 1) cmbDataSources.SelectedIndex = int.Parse(DataSourceList[0]["Type"]);
            else
            {
                for (int i = 0; i < DataSourceList.Count; i++)
                {
                    if (i == Index)
                    {
                        // The selected row turns grey and shows its child buttons; all other rows
                        // turn white with their buttons hidden.
                        flowLayoutPanel2.Controls[i].BackColor = Color.FromArgb(214, 214, 214);
                        cmbDataSources.SelectedIndex = int.Parse(DataSourceList[i]["Type"]);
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
            // Fills the now-visible panel from the selected entry. Writing txtText fires
            // txtText_TextChanged, which stores the value back. The database case shows no fields.
            // The element case requires the entry to hold an "ID" key.
            switch (cmbDataSources.SelectedIndex)
            {
                case 0:
                    txtText.Text = DataSourceList[Index == -1 ? 0 : Index]["FirstValue"];
                    break;
                case 1:
                    break;
                case 2:
                    // -1 tells ResolveSerializationFields that there was no previous source type.
                    ApplySerializationPanelFields(-1);
                    break;
                case 3:
                    CmbColName.Text = NorviTraProperty.GetElementName(DataSourceList[Index == -1 ? 0 : Index]["ID"]) + "  " + DataSourceList[Index == -1 ? 0 : Index]["FirstValue"];
                    break;
                default:
                    break;
            }
        }

        private void btnFont_Click(object sender, EventArgs e)
        {
            // Opens the font dialog seeded with the element's current font; NorviTraProperty
            // applies the choice.
            NorviTraProperty.SetFont(sender, fntDlg, font);
        }

        private void Rectangle_TextChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 焦点失去事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Rectangle_Validating(object sender, CancelEventArgs e)
        {
            //验证文本框内容是否为有效数字
            TextBox textBox = sender as TextBox;
            // Only the box that lost focus is checked. A non-integer cancels validation, which
            // keeps focus in that box, and shows a message. A valid integer sends all four boxes
            // to SetRectangle.
            if (!int.TryParse(textBox.Text, out int _))
            {
                e.Cancel = true;
                MessageBox.Show("请输入有效的数字");
            }
            else
            {
                NorviTraProperty.SetRectangle(sender, txtX.Text, txtY.Text, txtWide.Text, txtLong.Text, 0);
            }
        }

        /// <summary>
        /// 回车事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Rectangle_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter commits the rectangle only when the sender holds an integer; otherwise the key
            // is ignored silently.
            if (e.KeyChar == '\r')
            {
                TextBox textBox = sender as TextBox;
                if (int.TryParse(textBox.Text, out int Text))
                {
                    NorviTraProperty.SetRectangle(sender, txtX.Text, txtY.Text, txtWide.Text, txtLong.Text, 0);
                }
            }
        }

        private void txtText_TextChanged(object sender, EventArgs e)
        {
            // Length gates keep partial codes out of the data: EAN13 and JAN13 store only 12 or 13
            // characters, and UPCA only 10 to 12. For example, typing an EAN13 stores nothing
            // until the 12th digit. Names are compared without stripping spaces.
            switch (cmbBarcodeType.Text)
            {
                case "EAN13":
                    if (((Control)sender).Text.Length < 12 || ((Control)sender).Text.Length > 13)
                        return;
                    break;
                case "JAN13":
                    if (((Control)sender).Text.Length < 12 || ((Control)sender).Text.Length > 13)
                        return;
                    break;
                case "UPCA":
                    if (((Control)sender).Text.Length < 10 || ((Control)sender).Text.Length > 12)
                        return;
                    break;
                default:
                    break;
            }
            // Stores the text into the selected entry, then refreshes that row's label with the
            // same 5-plus-"..." shortening.
            NorviTraProperty.SetOrdinary(((Control)sender).Text, Index, ref DataSourceList);
            if (flowLayoutPanel2.Controls.Count > 0)
            {
                flowLayoutPanel2.Controls[Index == -1 ? 0 : Index].Text = txtText.Text.Length > 8 ? txtText.Text.Substring(0, 5) + "..." : txtText.Text;
            }
        }

        /// <summary>
        /// 连接数据库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCurConn_Click(object sender, EventArgs e)
        {
            NorviTraProperty.DatabaseDialog();
        }
        /// <summary>
        /// 数据库数据的插入和修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InsertDatabase_Click(object sender, EventArgs e)
        {
            // The row list is rebuilt only when SetDatabase reports the entry was set.
            if (NorviTraProperty.SetDatabase(Index, ref DataSourceList))
            {
                DataSourceListRefresh();
            }
        }

        #region --自增序列数据--
        /// <summary>
        /// 自增数据赋加赋值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Serialization_TextChanged(object sender, EventArgs e)
        {
            // Skipped while ApplySerializationPanelFields fills the boxes from code. After a
            // successful update, the row label shows the entry's recomputed value.
            if (IsSetSerialization)
            {
                if (NorviTraProperty.SetSerialization(txtInitialValue.Text, txtRecursiveVariable.Text, txtQuantity.Text, Index, ref DataSourceList))
                {
                    if (flowLayoutPanel2.Controls.Count > 0)
                    {
                        string text = DataSourceList[Index == -1 ? 0 : Index]["FirstValue"];
                        flowLayoutPanel2.Controls[Index == -1 ? 0 : Index].Text = text.Length > 8 ? text.Substring(0, 5) + "..." : text;
                    }
                }
            }
        }
        #endregion
        #region -- 数据源数据 --
        private void CmbColName_DropDown(object sender, EventArgs e)
        {
            // Items and ElementValues are rebuilt together on every opening, keeping their indexes
            // aligned for the selection handler.
            CmbColName.Items.Clear();
            CmbColName.Items.AddRange(NorviTraProperty.GetElement(Id, out ElementValues));
        }

        private void CmbColName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Writes the chosen element row into the selected entry.
            NorviTraProperty.SetElement(ref DataSourceList, ElementValues[CmbColName.SelectedIndex], Index);
        }
        #endregion
        private void BtnCodeSetting_Click(object sender, EventArgs e)
        {
            // The dialog edits a clone, so Cancel leaves the element unchanged. On OK, nine
            // properties are sent one at a time through delegat. The using block disposes the
            // dialog after it closes.
            using (LibraryDialog dlg = new LibraryDialog(NorviTraProperty.graphicsList, (DrawToolLib.DrawLibrary)drawLibrary.Clone()))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    NorviTraProperty.delegat("Chkgenerate", dlg.DrawLibrary.Chkgenerate);
                    NorviTraProperty.delegat("Type", dlg.DrawLibrary.Type);
                    NorviTraProperty.delegat("Zoom", dlg.DrawLibrary.Zoom);
                    NorviTraProperty.delegat("DataSourceList", dlg.DrawLibrary.DataSourceList);
                    NorviTraProperty.delegat("ForeColor", dlg.DrawLibrary.ForeColor);
                    NorviTraProperty.delegat("BackColor", dlg.DrawLibrary.BackColor);
                    NorviTraProperty.delegat("TextSpacing", dlg.DrawLibrary.TextSpacing);
                    NorviTraProperty.delegat("Height", dlg.DrawLibrary.Height);
                    NorviTraProperty.delegat("AngleRound", dlg.DrawLibrary.AngleRound);
                }
            }
        }

        private void ChangeLang()
        {
            // Reapplies localized text to this form's controls.
            Localization.RefreshFormLanguage(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The Tags set here are the property names the handlers send: Type,
        /// Chkgenerate, AngleRound, DisplaPosition, Zoom, Font, Rectangle, and DataSourceList on
        /// flowLayoutPanel2. The cmbDataSources item order fixes the 0–3 meaning the panel switch
        /// relies on.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(symeDexBarcodeForm));
            this.Text = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelDataSources = new System.Windows.Forms.Panel();
            this.cmbDataSources = new System.Windows.Forms.ComboBox();
            this.txtDataSources = new System.Windows.Forms.Label();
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
            this.CmbSequenceType = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.BtnAddData = new System.Windows.Forms.Button();
            this.panelStyle = new System.Windows.Forms.Panel();
            this.BtnCodeSetting = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.textFont = new System.Windows.Forms.Button();
            this.updnZoom = new System.Windows.Forms.NumericUpDown();
            this.txtZoom = new System.Windows.Forms.Label();
            this.cmbRotationAngle = new System.Windows.Forms.ComboBox();
            this.txtRotationAngle = new System.Windows.Forms.Label();
            this.btnRight = new System.Windows.Forms.Button();
            this.btnMiddle = new System.Windows.Forms.Button();
            this.btnLeft = new System.Windows.Forms.Button();
            this.cmbDataLocation = new System.Windows.Forms.ComboBox();
            this.txtDataLocation = new System.Windows.Forms.Label();
            this.cmbBarcodeType = new System.Windows.Forms.ComboBox();
            this.txtBarcodeType = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelPosition = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.labellong = new System.Windows.Forms.Label();
            this.txtWide = new System.Windows.Forms.TextBox();
            this.labelwide = new System.Windows.Forms.Label();
            this.txtLong = new System.Windows.Forms.TextBox();
            this.txtY = new System.Windows.Forms.TextBox();
            this.labelY = new System.Windows.Forms.Label();
            this.txtX = new System.Windows.Forms.TextBox();
            this.labelX = new System.Windows.Forms.Label();
            this.fntDlg = new System.Windows.Forms.FontDialog();
            this.flowLayoutPanel1.SuspendLayout();
            this.panelDataSources.SuspendLayout();
            this.panelPlainText.SuspendLayout();
            this.panelDatabaseData.SuspendLayout();
            this.panelElement.SuspendLayout();
            this.panelSelfIncreasingData.SuspendLayout();
            this.panelStyle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updnZoom)).BeginInit();
            this.panelPosition.SuspendLayout();
            this.SuspendLayout();
            // 
            // Text
            // 
            resources.ApplyResources(this.Text, "Text");
            this.Text.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.Text.Name = "Text";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.Text);
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Controls.Add(this.panelDataSources);
            this.flowLayoutPanel1.Controls.Add(this.panelPlainText);
            this.flowLayoutPanel1.Controls.Add(this.panelDatabaseData);
            this.flowLayoutPanel1.Controls.Add(this.panelElement);
            this.flowLayoutPanel1.Controls.Add(this.panelSelfIncreasingData);
            this.flowLayoutPanel1.Controls.Add(this.flowLayoutPanel2);
            this.flowLayoutPanel1.Controls.Add(this.BtnAddData);
            this.flowLayoutPanel1.Controls.Add(this.panelStyle);
            this.flowLayoutPanel1.Controls.Add(this.panel2);
            this.flowLayoutPanel1.Controls.Add(this.panelPosition);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(214, 220, 230);
            this.panel1.ForeColor = System.Drawing.Color.FromArgb(228, 235, 243);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panelDataSources
            // 
            this.panelDataSources.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.panelDataSources, "panelDataSources");
            this.panelDataSources.Controls.Add(this.cmbDataSources);
            this.panelDataSources.Controls.Add(this.txtDataSources);
            this.panelDataSources.Name = "panelDataSources";
            // 
            // cmbDataSources
            // 
            this.cmbDataSources.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbDataSources, "cmbDataSources");
            this.cmbDataSources.ForeColor = System.Drawing.Color.FromArgb(26, 29, 33);
            this.cmbDataSources.FormattingEnabled = true;
            this.cmbDataSources.Items.AddRange(new object[] {
            resources.GetString("cmbDataSources.Items"),
            resources.GetString("cmbDataSources.Items1"),
            resources.GetString("cmbDataSources.Items2"),
            resources.GetString("cmbDataSources.Items3")});
            this.cmbDataSources.Name = "cmbDataSources";
            this.cmbDataSources.SelectedIndexChanged += new System.EventHandler(this.cmbDataSources_SelectedIndexChanged);
            // 
            // txtDataSources
            // 
            resources.ApplyResources(this.txtDataSources, "txtDataSources");
            this.txtDataSources.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.txtDataSources.Name = "txtDataSources";
            // 
            // panelPlainText
            // 
            this.panelPlainText.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.panelPlainText, "panelPlainText");
            this.panelPlainText.Controls.Add(this.txtText);
            this.panelPlainText.Name = "panelPlainText";
            this.panelPlainText.Tag = "PlainText";
            // 
            // txtText
            // 
            this.txtText.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.txtText, "txtText");
            this.txtText.ForeColor = System.Drawing.Color.FromArgb(26, 29, 33);
            this.txtText.Name = "txtText";
            this.txtText.Tag = "Data";
            this.txtText.TextChanged += new System.EventHandler(this.txtText_TextChanged);
            this.txtText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtText_KeyPress);
            // 
            // panelDatabaseData
            // 
            this.panelDatabaseData.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.panelDatabaseData, "panelDatabaseData");
            this.panelDatabaseData.Controls.Add(this.btnInsert);
            this.panelDatabaseData.Controls.Add(this.btnCurConn);
            this.panelDatabaseData.Name = "panelDatabaseData";
            this.panelDatabaseData.Tag = "DatabaseData";
            // 
            // btnInsert
            // 
            resources.ApplyResources(this.btnInsert, "btnInsert");
            this.btnInsert.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.btnInsert.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.UseVisualStyleBackColor = true;
            this.btnInsert.Click += new System.EventHandler(this.InsertDatabase_Click);
            // 
            // btnCurConn
            // 
            this.btnCurConn.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(204, 204, 204);
            resources.ApplyResources(this.btnCurConn, "btnCurConn");
            this.btnCurConn.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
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
            this.CmbColName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.CmbColName.FormattingEnabled = true;
            resources.ApplyResources(this.CmbColName, "CmbColName");
            this.CmbColName.Name = "CmbColName";
            this.CmbColName.DropDown += new System.EventHandler(this.CmbColName_DropDown);
            this.CmbColName.SelectedIndexChanged += new System.EventHandler(this.CmbColName_SelectedIndexChanged);
            this.CmbColName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Control_KeyPress);
            // 
            // panelSelfIncreasingData
            // 
            this.panelSelfIncreasingData.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.panelSelfIncreasingData, "panelSelfIncreasingData");
            this.panelSelfIncreasingData.Controls.Add(this.txtQuantity);
            this.panelSelfIncreasingData.Controls.Add(this.txtRecursiveVariable);
            this.panelSelfIncreasingData.Controls.Add(this.txtInitialValue);
            this.panelSelfIncreasingData.Controls.Add(this.CmbSequenceType);
            this.panelSelfIncreasingData.Controls.Add(this.label7);
            this.panelSelfIncreasingData.Controls.Add(this.label13);
            this.panelSelfIncreasingData.Controls.Add(this.label1);
            this.panelSelfIncreasingData.Controls.Add(this.label15);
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
            this.label7.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.label7.Name = "label7";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.label13.Name = "label13";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.label1.Name = "label1";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.label15.Name = "label15";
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
            this.BtnAddData.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(204, 204, 204);
            resources.ApplyResources(this.BtnAddData, "BtnAddData");
            this.BtnAddData.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.BtnAddData.Name = "BtnAddData";
            this.BtnAddData.UseVisualStyleBackColor = true;
            this.BtnAddData.Click += new System.EventHandler(this.BtnAddData_Click);
            // 
            // panelStyle
            // 
            this.panelStyle.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.panelStyle, "panelStyle");
            this.panelStyle.Controls.Add(this.BtnCodeSetting);
            this.panelStyle.Controls.Add(this.label2);
            this.panelStyle.Controls.Add(this.textFont);
            this.panelStyle.Controls.Add(this.updnZoom);
            this.panelStyle.Controls.Add(this.txtZoom);
            this.panelStyle.Controls.Add(this.cmbRotationAngle);
            this.panelStyle.Controls.Add(this.txtRotationAngle);
            this.panelStyle.Controls.Add(this.btnRight);
            this.panelStyle.Controls.Add(this.btnMiddle);
            this.panelStyle.Controls.Add(this.btnLeft);
            this.panelStyle.Controls.Add(this.cmbDataLocation);
            this.panelStyle.Controls.Add(this.txtDataLocation);
            this.panelStyle.Controls.Add(this.cmbBarcodeType);
            this.panelStyle.Controls.Add(this.txtBarcodeType);
            this.panelStyle.Name = "panelStyle";
            // 
            // BtnCodeSetting
            // 
            this.BtnCodeSetting.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(204, 204, 204);
            resources.ApplyResources(this.BtnCodeSetting, "BtnCodeSetting");
            this.BtnCodeSetting.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.BtnCodeSetting.Name = "BtnCodeSetting";
            this.BtnCodeSetting.UseVisualStyleBackColor = true;
            this.BtnCodeSetting.Click += new System.EventHandler(this.BtnCodeSetting_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.label2.Name = "label2";
            // 
            // textFont
            // 
            this.textFont.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(204, 204, 204);
            resources.ApplyResources(this.textFont, "textFont");
            this.textFont.ForeColor = System.Drawing.Color.FromArgb(26, 29, 33);
            this.textFont.Name = "textFont";
            this.textFont.Tag = "Font";
            this.textFont.UseVisualStyleBackColor = true;
            this.textFont.Click += new System.EventHandler(this.btnFont_Click);
            // 
            // updnZoom
            // 
            resources.ApplyResources(this.updnZoom, "updnZoom");
            this.updnZoom.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.updnZoom.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.updnZoom.Name = "updnZoom";
            this.updnZoom.Tag = "Zoom";
            this.updnZoom.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.updnZoom.ValueChanged += new System.EventHandler(this.NumericUpDown_Changed);
            // 
            // txtZoom
            // 
            resources.ApplyResources(this.txtZoom, "txtZoom");
            this.txtZoom.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.txtZoom.Name = "txtZoom";
            // 
            // cmbRotationAngle
            // 
            this.cmbRotationAngle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbRotationAngle, "cmbRotationAngle");
            this.cmbRotationAngle.ForeColor = System.Drawing.Color.Black;
            this.cmbRotationAngle.FormattingEnabled = true;
            this.cmbRotationAngle.Items.AddRange(new object[] {
            resources.GetString("cmbRotationAngle.Items"),
            resources.GetString("cmbRotationAngle.Items1"),
            resources.GetString("cmbRotationAngle.Items2"),
            resources.GetString("cmbRotationAngle.Items3")});
            this.cmbRotationAngle.Name = "cmbRotationAngle";
            this.cmbRotationAngle.Tag = "AngleRound";
            this.cmbRotationAngle.SelectedIndexChanged += new System.EventHandler(this.BarcodeFont_TextChanged);
            // 
            // txtRotationAngle
            // 
            resources.ApplyResources(this.txtRotationAngle, "txtRotationAngle");
            this.txtRotationAngle.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.txtRotationAngle.Name = "txtRotationAngle";
            // 
            // btnRight
            // 
            this.btnRight.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(204, 204, 204);
            resources.ApplyResources(this.btnRight, "btnRight");
            this.btnRight.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.btnRight.Name = "btnRight";
            this.btnRight.Tag = "DisplaPosition";
            this.btnRight.UseVisualStyleBackColor = false;
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            // 
            // btnMiddle
            // 
            this.btnMiddle.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(204, 204, 204);
            resources.ApplyResources(this.btnMiddle, "btnMiddle");
            this.btnMiddle.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.btnMiddle.Name = "btnMiddle";
            this.btnMiddle.Tag = "DisplaPosition";
            this.btnMiddle.UseVisualStyleBackColor = false;
            this.btnMiddle.Click += new System.EventHandler(this.btnMiddle_Click);
            // 
            // btnLeft
            // 
            this.btnLeft.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(204, 204, 204);
            resources.ApplyResources(this.btnLeft, "btnLeft");
            this.btnLeft.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Tag = "DisplaPosition";
            this.btnLeft.UseVisualStyleBackColor = false;
            this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
            // 
            // cmbDataLocation
            // 
            this.cmbDataLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbDataLocation, "cmbDataLocation");
            this.cmbDataLocation.ForeColor = System.Drawing.Color.FromArgb(26, 29, 33);
            this.cmbDataLocation.FormattingEnabled = true;
            this.cmbDataLocation.Items.AddRange(new object[] {
            resources.GetString("cmbDataLocation.Items"),
            resources.GetString("cmbDataLocation.Items1")});
            this.cmbDataLocation.Name = "cmbDataLocation";
            this.cmbDataLocation.Tag = "Chkgenerate";
            this.cmbDataLocation.SelectedIndexChanged += new System.EventHandler(this.BarcodeFont_TextChanged);
            this.cmbDataLocation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Control_KeyPress);
            // 
            // txtDataLocation
            // 
            resources.ApplyResources(this.txtDataLocation, "txtDataLocation");
            this.txtDataLocation.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.txtDataLocation.Name = "txtDataLocation";
            // 
            // cmbBarcodeType
            // 
            this.cmbBarcodeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbBarcodeType, "cmbBarcodeType");
            this.cmbBarcodeType.ForeColor = System.Drawing.Color.FromArgb(26, 29, 33);
            this.cmbBarcodeType.FormattingEnabled = true;
            this.cmbBarcodeType.Items.AddRange(new object[] {
            resources.GetString("cmbBarcodeType.Items"),
            resources.GetString("cmbBarcodeType.Items1"),
            resources.GetString("cmbBarcodeType.Items2"),
            resources.GetString("cmbBarcodeType.Items3"),
            resources.GetString("cmbBarcodeType.Items4"),
            resources.GetString("cmbBarcodeType.Items5"),
            resources.GetString("cmbBarcodeType.Items6"),
            resources.GetString("cmbBarcodeType.Items7"),
            resources.GetString("cmbBarcodeType.Items8"),
            resources.GetString("cmbBarcodeType.Items9"),
            resources.GetString("cmbBarcodeType.Items10"),
            resources.GetString("cmbBarcodeType.Items11"),
            resources.GetString("cmbBarcodeType.Items12"),
            resources.GetString("cmbBarcodeType.Items13"),
            resources.GetString("cmbBarcodeType.Items14"),
            resources.GetString("cmbBarcodeType.Items15"),
            resources.GetString("cmbBarcodeType.Items16"),
            resources.GetString("cmbBarcodeType.Items17"),
            resources.GetString("cmbBarcodeType.Items18"),
            resources.GetString("cmbBarcodeType.Items19"),
            resources.GetString("cmbBarcodeType.Items20"),
            resources.GetString("cmbBarcodeType.Items21"),
            resources.GetString("cmbBarcodeType.Items22"),
            resources.GetString("cmbBarcodeType.Items23"),
            resources.GetString("cmbBarcodeType.Items24"),
            resources.GetString("cmbBarcodeType.Items25"),
            resources.GetString("cmbBarcodeType.Items26"),
            resources.GetString("cmbBarcodeType.Items27")});
            this.cmbBarcodeType.Name = "cmbBarcodeType";
            this.cmbBarcodeType.Tag = "Type";
            this.cmbBarcodeType.SelectedIndexChanged += new System.EventHandler(this.cmbBarcodeType_Validated);
            // 
            // txtBarcodeType
            // 
            resources.ApplyResources(this.txtBarcodeType, "txtBarcodeType");
            this.txtBarcodeType.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.txtBarcodeType.Name = "txtBarcodeType";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(214, 220, 230);
            this.panel2.ForeColor = System.Drawing.Color.FromArgb(228, 235, 243);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // panelPosition
            // 
            this.panelPosition.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.panelPosition, "panelPosition");
            this.panelPosition.Controls.Add(this.label8);
            this.panelPosition.Controls.Add(this.labellong);
            this.panelPosition.Controls.Add(this.txtWide);
            this.panelPosition.Controls.Add(this.labelwide);
            this.panelPosition.Controls.Add(this.txtLong);
            this.panelPosition.Controls.Add(this.txtY);
            this.panelPosition.Controls.Add(this.labelY);
            this.panelPosition.Controls.Add(this.txtX);
            this.panelPosition.Controls.Add(this.labelX);
            this.panelPosition.Name = "panelPosition";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = System.Drawing.Color.FromArgb(83, 93, 108);
            this.label8.Name = "label8";
            // 
            // labellong
            // 
            resources.ApplyResources(this.labellong, "labellong");
            this.labellong.ForeColor = System.Drawing.Color.FromArgb(123, 137, 161);
            this.labellong.Name = "labellong";
            // 
            // txtWide
            // 
            resources.ApplyResources(this.txtWide, "txtWide");
            this.txtWide.ForeColor = System.Drawing.Color.FromArgb(26, 29, 33);
            this.txtWide.Name = "txtWide";
            this.txtWide.Tag = "Rectangle";
            // 
            // labelwide
            // 
            resources.ApplyResources(this.labelwide, "labelwide");
            this.labelwide.ForeColor = System.Drawing.Color.FromArgb(123, 137, 161);
            this.labelwide.Name = "labelwide";
            // 
            // txtLong
            // 
            resources.ApplyResources(this.txtLong, "txtLong");
            this.txtLong.ForeColor = System.Drawing.Color.FromArgb(26, 29, 33);
            this.txtLong.Name = "txtLong";
            this.txtLong.Tag = "Rectangle";
            // 
            // txtY
            // 
            resources.ApplyResources(this.txtY, "txtY");
            this.txtY.ForeColor = System.Drawing.Color.FromArgb(26, 29, 33);
            this.txtY.Name = "txtY";
            this.txtY.Tag = "Rectangle";
            this.txtY.Validating += new System.ComponentModel.CancelEventHandler(this.Rectangle_Validating);
            // 
            // labelY
            // 
            resources.ApplyResources(this.labelY, "labelY");
            this.labelY.ForeColor = System.Drawing.Color.FromArgb(123, 137, 161);
            this.labelY.Name = "labelY";
            // 
            // txtX
            // 
            resources.ApplyResources(this.txtX, "txtX");
            this.txtX.ForeColor = System.Drawing.Color.FromArgb(26, 29, 33);
            this.txtX.Name = "txtX";
            this.txtX.Tag = "Rectangle";
            this.txtX.Validating += new System.ComponentModel.CancelEventHandler(this.Rectangle_Validating);
            // 
            // labelX
            // 
            resources.ApplyResources(this.labelX, "labelX");
            this.labelX.ForeColor = System.Drawing.Color.FromArgb(123, 137, 161);
            this.labelX.Name = "labelX";
            // 
            // symeDexBarcodeForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "symeDexBarcodeForm";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panelDataSources.ResumeLayout(false);
            this.panelPlainText.ResumeLayout(false);
            this.panelPlainText.PerformLayout();
            this.panelDatabaseData.ResumeLayout(false);
            this.panelElement.ResumeLayout(false);
            this.panelSelfIncreasingData.ResumeLayout(false);
            this.panelSelfIncreasingData.PerformLayout();
            this.panelStyle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.updnZoom)).EndInit();
            this.panelPosition.ResumeLayout(false);
            this.panelPosition.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
