/*
 * Turns edits made in property-panel controls into key/value pairs and raises them through the
 * single EventHandler event. The key usually comes from the sending control's Tag, and the value
 * is the parsed control state or an object built from a dialog. The data-setting methods fill one
 * entry of a list of string dictionaries, marked by a "Type" code from "0" to "3", and then send
 * the whole list under the key "DataSourceList". GetElement builds the display lines and ID/value
 * pairs that SetElement later stores, and both element lookups need graphicsList assigned first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DrawToolLib;
using System.Drawing;
using CustomControl;
using DataSourceManager.UI;
using DrawToolLib.SettingDialog;
using MultiLingual;
using DrawToolLib.Hepler;
using Tools;

namespace DockForms.Hepler
{
    /// <summary>
    /// Has no UI of its own: a form wires these handlers to its controls and subscribes to
    /// EventHandler to apply each key/value pair.
    /// </summary>
    public class NorviTraProperty
    {
        /// <summary>
        /// 属性委托
        /// </summary>
        /// <param name="Key"></param>
        /// <param name="Value"></param>
        public delegate void WindowsFontEventHandler(string Key, object Value);
        /// <summary>
        /// Every property change goes out through this event, and subscribers tell the properties
        /// apart by the key string.
        /// </summary>
        public event WindowsFontEventHandler EventHandler;

        public Color btnFontBacks =System.Drawing.Color.FromArgb(0,0,0);
        public Color btnBackn = System.Drawing.Color.FromArgb(129, 146, 178);
        public Color btnBacks = System.Drawing.Color.FromArgb(255,255,255);

        /// <summary>
        /// List of drawn elements that GetElementName and GetElement scan by ID; the caller must
        /// set it before those run.
        /// </summary>
        public GraphicsList graphicsList;

        /// <summary>
        /// 委托
        /// </summary>
        /// <param name="Key"></param>
        /// <param name="Value"></param>
        public void delegat(string Key, object Value)
        {
            // With no subscriber the call does nothing instead of throwing.
            if (EventHandler != null)
            {
                EventHandler(Key, Value);
            }
        }

        /// <summary>
        /// 键盘
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="type"></param>
        public void Control_KeyPress(object sender, KeyPressEventArgs e, int type)
        {
            // Each type matches one of the three standalone KeyPress handlers below; any other
            // value leaves Handled false, so the key is accepted.
            switch (type)
            {
                //只能输入大于0的数字
                case 0:
                    // Backspace always passes; any character outside codes 48–57 ('0' to '9') is
                    // swallowed, so the digit 0 is still accepted.
                    if (e.KeyChar != (char)8)  //8是退格键
                    {
                        if ((e.KeyChar < (char)48) || (e.KeyChar > (char)57)) e.Handled = true;
                    }
                    break;
                //只能输入数字、退格键和负号
                case 1:
                    // Keeps only digits, backspace and '-' (code 45).
                    if (((e.KeyChar < (char)48) || (e.KeyChar > (char)57)) && (e.KeyChar != (char)8) && (e.KeyChar != (char)45)) e.Handled = true;
                    // A minus is accepted only at caret position 0 and only when the text has none
                    // yet: typing '-' in front of "12" gives "-12", but a second '-' is rejected.
                    // sender must be a TextBox or the cast throws.
                    if ((e.KeyChar == (char)45) && (((TextBox)sender).SelectionStart != 0 || ((TextBox)sender).Text.IndexOf("-") >= 0)) e.Handled = true;
                    break;
                //禁止输入
                case 2:
                    // Swallows every character, backspace included.
                    e.Handled = true;
                    break;

            }
        }

        /// <summary>
        /// 只能输入大于0的数字
        /// </summary>
        public void OnlyNumbers_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != (char)8)  //8是退格键
            {
                if ((e.KeyChar < (char)48) || (e.KeyChar > (char)57))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// 只能输入数字、退格键和负号
        /// </summary>
        public void OnlyNumbers__KeyPress(object sender, KeyPressEventArgs e)
        {
            if (((e.KeyChar < (char)48) || (e.KeyChar > (char)57)) && (e.KeyChar != (char)8) && (e.KeyChar != (char)45)) e.Handled = true;
            if ((e.KeyChar == (char)45) && (((TextBox)sender).SelectionStart != 0 || ((TextBox)sender).Text.IndexOf("-") >= 0)) e.Handled = true;
        }

        /// <summary>
        /// 禁止输入
        /// </summary>
        public void NoInputAllowed_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        #region 字体属性

        /// <summary>
        /// Runs on every text change, forwarding the Tag as the key and the whole current Text as a
        /// string value; a Tag that is not a string throws on the cast.
        /// </summary>
        public void WindowsFont_TextChanged(object sender,EventArgs e)
        {
            Control control = (Control)sender;

            string data = (string)control.Tag;
            string value = control.Text;
            //定义委托
            delegat(data, value);
        }

        /// <summary>
        /// 显示数据库数据
        /// </summary>
        public void DatabaseDialog()
        {
            // The selection form is shown modally and disposed, and its result is not read here.
            using (FrmSelect frm = new FrmSelect())
            {
                frm.ShowDialog();
            }

        }

        /// <summary>
        /// 通用显示
        /// </summary>
        /// <param name="sender"></param>
        public void Control_Changed(object sender, string controlName)
        {
            // For a controlName other than the two handled ones, the event still fires, with key
            // "" and a null value.
            string data = "";
            object value = null;

            switch (controlName)
            {
                case "NumericUpDown":
                    data = ((NumericUpDown)sender).Tag.ToString();
                    value = (int)((NumericUpDown)sender).Value;
                    break;
                case "CheckBox":
                    data = ((CheckBox)sender).Tag.ToString();
                    value = ((CheckBox)sender).Checked;
                    break;
            }
            // Key "AutoFontSize" first sends "AutoWrap" with the opposite check state, so turning
            // auto font size on turns wrapping off; sender must be a CheckBox on this path.
            if (data == "AutoFontSize")
            {
                delegat("AutoWrap", !((CheckBox)sender).Checked);

            }

            delegat(data, value);
        }
        #endregion

        #region 数据库输入
        /// <summary>
        /// 插入数据
        /// </summary>
        public void InsertData()
        {
            // Passing null opens the dialog with no existing source to edit.
            using (ItemInsertDialog ItemInsert = new ItemInsertDialog(null))
            {
                // When IsClose is false the dialog is never shown and nothing is sent.
                if (ItemInsert.IsClose)
                {
                    if (ItemInsert.ShowDialog() == DialogResult.OK)
                    {
                        //设置所有须设置的属性
                        ComDataSource comDataSource = new ComDataSource();
                        comDataSource.FirstValue = ItemInsert.FirstValue;
                        comDataSource.ColumnName = ItemInsert.ColumnName;
                        comDataSource.QuerySql = ItemInsert.QuerySql;
                        comDataSource.ConnectionStr = ItemInsert.ConnectionStr;
                        comDataSource.ConnectType = ItemInsert.ConnectType;
                        comDataSource.ColumnName = ItemInsert.ColumnName;
                        comDataSource.TableName = ItemInsert.TableName;
                        comDataSource.DataSourceType = 1;
                        // Sends a database source with DataSourceType 1, then the column name in
                        // brackets as "Data"; for example, column Price gives "[Price]".
                        delegat("DataSource", comDataSource);
                        delegat("Data", "[" + ItemInsert.ColumnName + "]");
                    }
                }

            }

        }
        #endregion

        #region 元素

        public string GetElementName(string id)
        {
            // Linear scan that compares each ID as text with id; the first match wins, and ""
            // comes back when nothing matches.
            for (int i = 0; i < graphicsList.Count; i++)
            {
                if (graphicsList[i].ID.ToString() == id)
                {
                    return graphicsList[i].Name;
                }
            }
            return "";
        }

        /// <summary>
        /// 生成元素列表
        /// </summary>
        /// <param name="id"></param>
        /// <param name="elementValues"></param>
        /// <returns></returns>
        public string[] GetElement(int id, out List<string[]> elementValues)
        {
            // list gets the display lines and elementValues the matching ID/value pairs, kept
            // index-aligned.
            List<string> list = new List<string>();
            elementValues = new List<string[]>();
            // elementValues is already an empty list when null is returned here.
            if (graphicsList == null)
            {
                return null;
            }
            for (int i = 0; i < graphicsList.Count; i++)
            {

                // Candidates are only elements other than the caller's own (ID differs) whose
                // KeyName is WinText, BarCode or QRCode.
                if (graphicsList[i].ID != id && (graphicsList[i].KeyName == "WinText" ||
                                                    graphicsList[i].KeyName == "BarCode" ||
                                                      graphicsList[i].KeyName == "QRCode"))
                {
                    // b turns true when reading "ID" succeeds on any entry; a failed read is
                    // logged and leaves b unchanged, so only elements where every entry fails that
                    // read are listed, and so is an element with no entries.
                    bool b = false;
                    foreach (var str in graphicsList[i].DataSourceList)
                    {
                        try
                        {
                            var empty = str["ID"];
                            b = true;
                        }
                        catch (Exception ex)
                        {
                            LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                        }
                    }
                    if (!b)
                    {
                        // Display line is the name, two spaces, then the UtilsHelper.Variable
                        // text. The pair stores the ID at index 0 and that same text at index 1,
                        // which is the layout SetElement reads.
                        list.Add(string.Format("{0}  {1}", graphicsList[i].Name, UtilsHelper.Variable(graphicsList[i].DataSourceList)));
                        elementValues.Add(new string[] { graphicsList[i].ID.ToString(), UtilsHelper.Variable(graphicsList[i].DataSourceList) });
                    }
                }
            }
            return list.ToArray();
        }
        #endregion

        #region 字体设置

        /// <summary>
        /// 设置字体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="fntDlg"></param>
        /// <param name="font"></param>
        public void SetFont(object sender, FontDialog fntDlg, Font font)
        {
            // The button's Tag supplies the event key, and sender must be a Button.
            Button button = (Button)sender;
            string data = (string)button.Tag;

            try
            {

                string lang =MultiLingual.Default._DefaultLanguage;
  
                // Tries the custom dialog first, opened in the current language with the given
                // font preselected.
                using (FontDialogEx fontDialog = new FontDialogEx(font,lang))
                {
                    if (fontDialog.ShowDialog() == DialogResult.OK)
                    {
                        delegat(data, fontDialog.Font);
                        //设置按钮字体显示
                        button.Text = fontDialog.Font.Name + ", " + fontDialog.Font.Size.ToString() + "pt" + ", " + fontDialog.Font.Style.ToString();

                    }
                }
            }
            catch (Exception)
            {
                // Reached when anything on the custom-dialog path throws: the supplied standard
                // FontDialog is set to allow 4–200 pt, with effects but no colour or Apply button,
                // and shown instead.
                fntDlg.AllowSimulations = true;
                fntDlg.AllowVectorFonts = true;
                fntDlg.AllowVerticalFonts = true;
                fntDlg.MaxSize = 200;
                fntDlg.MinSize = 4;
                fntDlg.ShowApply = false;
                fntDlg.ShowColor = false;
                fntDlg.ShowEffects = true;
                fntDlg.Font = font;

                if (fntDlg.ShowDialog() == DialogResult.OK)
                {
                    delegat(data, fntDlg.Font);


                    //设置按钮字体显示
                    button.Text = fntDlg.Font.Name + ", " + fntDlg.Font.Size.ToString() + "pt" + ", " + fntDlg.Font.Style.ToString();
                }
            }
        }

        #endregion

        #region 文本属性

        /// <summary>
        /// 设置角度
        /// </summary>
        /// <param name="sender"></param>
        public void SetRotationAngle(object sender)
        {
            ComboBox comboBox = (ComboBox)sender;
            string data = (string)comboBox.Tag;
            object value = null;
            try
            {
                // Text that is not an integer, such as "abc" or an empty box, falls back to 0, so
                // an angle is always sent.
                value = int.Parse(comboBox.Text);
            }
            catch
            {
                value = 0;
            }

            delegat(data, value);

        }

        /// <summary>
        /// 设置位置
        /// </summary>
        /// <param name="sender"></param>
        public void SetTextPosition(object sender)
        {
            ComboBox comboBox = (ComboBox)sender;
            string data = (string)comboBox.Tag;
            object value = null;

            try
            {
                // SelectedIndex is -1 when nothing is selected, and that -1 is sent unchanged.
                value = comboBox.SelectedIndex;
            }
            catch
            {
                value = 0;
            }
            delegat(data, value);
        }
        #endregion

        #region 标记区域

        /// <summary>
        /// 矩形
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="w"></param>
        /// <param name="h"></param>
        public void SetRectangle(object sender, string x, string y, string w, string h, int lineWidth = 0)
        {
            // Nothing is sent unless all four fields hold text that parses as an integer, so a
            // lone "-" sends nothing.
            int x2, y2, w2, h2;
            if (x.Length >= 1 && y.Length >= 1 && w.Length >= 1 && h.Length >= 1
                && int.TryParse(x, out x2) && int.TryParse(y, out y2) && int.TryParse(w, out w2) && int.TryParse(h, out h2))
            {
                // lineWidth is added to both sides; for example, w "100", h "50" and lineWidth 2
                // give a 102×52 rectangle at x,y.
                int width = w2 + lineWidth;
                int height = h2 + lineWidth;

                Rectangle rectangle = new Rectangle(x2, y2, width, height);
                // The key comes from the sender's Tag, so sender must be a TextBox with a non-null
                // Tag.
                string data = ((TextBox)sender).Tag.ToString();
                delegat(data, rectangle);
            }
        }


        #endregion

        #region 数据设置
        /// <summary>
        /// 设置普通数据源
        /// </summary>
        /// <param name="index"></param>
        /// <param name="firstValue"></param>
        public void SetOrdinary(string firstValue, int index, ref List<Dictionary<string, string>> dataSourceList)
        {
            // Because the list is passed by ref, a null list is replaced by a new one the caller
            // sees.
            if (dataSourceList == null)
                dataSourceList = new List<Dictionary<string, string>>();
            // Index -1 means entry 0, and the list is padded with empty dictionaries up to the
            // index; for example, index 2 on an empty list adds three entries.
            int i = index == -1 ? 0 : index;
            while (dataSourceList.Count <= i)
                dataSourceList.Add(new Dictionary<string, string>());
            // Type "0" is a plain value holding only FirstValue; the whole list is sent, not just
            // the changed entry.
            var data1 = new Dictionary<string, string>();
            data1.Add("Type", "0");
            data1.Add("FirstValue", firstValue);
            dataSourceList[i] = data1;
            delegat("DataSourceList", dataSourceList);
        }
        /// <summary>
        /// 设置数据库数据
        /// </summary>
        /// <returns></returns>
        public bool SetDatabase(int index, ref List<Dictionary<string, string>> dataSourceList)
        {

            // Unlike SetOrdinary, nothing is padded: the existing entry seeds the dialog, so the
            // list must be non-null and already hold the index (-1 means 0).
            using (ItemInsertDialog ItemInsert = new ItemInsertDialog(dataSourceList[index == -1 ? 0 : index]))
            {
                if (ItemInsert.IsClose && ItemInsert.ShowDialog() == DialogResult.OK)
                {
                    // Type "1" records the query settings; true comes back only after the entry is
                    // saved, and false when the dialog is not shown or is cancelled.
                    var data1 = new Dictionary<string, string>();
                    data1.Add("Type", "1");
                    data1.Add("FirstValue", ItemInsert.FirstValue);
                    data1.Add("ColumnName", ItemInsert.ColumnName);
                    data1.Add("QuerySql", ItemInsert.QuerySql);
                    data1.Add("ConnectionStr", ItemInsert.ConnectionStr);
                    data1.Add("TableName", ItemInsert.TableName);
                    data1.Add("ExcelUrl", ItemInsert.ExcelUrl);
                    dataSourceList[index == -1 ? 0 : index] = data1;
                    delegat("DataSourceList", dataSourceList);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 设置序列号数据
        /// </summary>
        /// <param name="tmpInitialValue"></param>
        /// <param name="tmpAddedValue"></param>
        /// <param name="tmpEndValue"></param>
        public bool SetSerialization(string tmpInitialValue, string tmpAddedValue, string tmpEndValue, int index, ref List<Dictionary<string, string>> dataSourceList)
        {
            try
            {
                // All three strings must parse as long; any parse failure lands in the catch and
                // returns false without sending anything. initialValue is parsed only to check it.
                long initialValue = long.Parse(tmpInitialValue);
                long addedValue = long.Parse(tmpAddedValue);
                long endValue = long.Parse(tmpEndValue);

                // Needs a non-zero step and a positive end; "1", "1", "100" stores FirstValue "1",
                // AddedValue "1" and Quantity "100". FirstValue keeps the raw text while the other
                // two are re-rendered, so "007" becomes "7".
                if (addedValue != 0 && endValue > 0)
                {
                    var data1 = new Dictionary<string, string>();
                    data1.Add("Type", "2");
                    data1.Add("FirstValue", tmpInitialValue);  //InitialValue
                    data1.Add("AddedValue", addedValue.ToString());
                    data1.Add("Quantity", endValue.ToString());   //EndValue
                    // The list is not padded: an index past the end throws, is caught, and false
                    // is returned.
                    dataSourceList[index == -1 ? 0 : index] = data1;
                    delegat("DataSourceList", dataSourceList);
                    return true;
                }

            }
            catch (Exception)
            { }
            return false;
        }
        /// <summary>
        /// 设置序列号数据
        /// </summary>
        /// <param name="tmpInitialValue"></param>
        /// <param name="tmpAddedValue"></param>
        /// <param name="tmpEndValue"></param>
        public void Serialization(string tmpInitialValue, string tmpAddedValue, string tmpEndValue)
        {
            try
            {
                long initialValue = long.Parse(tmpInitialValue);
                long addedValue = long.Parse(tmpAddedValue);
                long endValue = long.Parse(tmpEndValue);
                if (addedValue != 0)
                {
                    // Sends three separate events instead of filling a list entry, and only checks
                    // for a non-zero step.
                    delegat("InitialValue", tmpInitialValue);
                    delegat("AddedValue", addedValue.ToString());
                    // EndValue is initial + step × count; for example, initial 10, step 5 and
                    // count 3 give "25".
                    delegat("EndValue", (addedValue * endValue + initialValue).ToString());
                    ComDataSource comDataSource = new ComDataSource();
                    comDataSource.DataSourceType = 2;
                    comDataSource.FirstValue = tmpInitialValue;
                    delegat("DataSource", comDataSource);
                    // "[value]" is the Data text that goes with a DataSourceType 2 source.
                    delegat("Data", "[value]");
                }

            }
            catch (Exception)
            { }

        }

        /// <summary>
        /// 设置元素
        /// </summary>
        /// <param name="index"></param>
        /// <param name="elementValue"></param>
        public bool SetElement(ref List<Dictionary<string, string>> dataSourceList, string[] elementValue, int index)
        {
            try
            {
                // Type "3" refers to another element, taking the ID from elementValue[0] and the
                // value text from elementValue[1], as built by GetElement.
                Dictionary<string, string> list = new Dictionary<string, string>();
                list.Add("Type", "3");
                list.Add("FirstValue", elementValue[1]);
                list.Add("ID", elementValue[0]);
                dataSourceList[index == -1 ? 0 : index] = list;
                delegat("DataSourceList", dataSourceList);

                return true;
            }
            catch (Exception)
            {

            }
            // A short array, a null list or a missing index throws into the catch, so false comes
            // back and nothing is sent.
            return false;
        }
        #endregion
    }
}
