/*
 * Hosts one editor page at a time inside panelContainer and chooses it from the selected drawing
 * object's KeyName. When no object or several objects are selected, it shows the canvas page
 * instead. All pages are built once in the constructor as child forms with no parent. ShowForms
 * detaches the page named in nextname and attaches the new one, or only reloads the page already
 * shown when the kind has not changed. Edits come back through the shared NorviTraProperty or
 * through the shape and canvas pages' own events, and leave as PropertyChangeEvent or, for the
 * canvas, as CanvasPropertyChangeEvent.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using WeifenLuo.WinFormsUI.Docking;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Threading;
using System.Diagnostics.CodeAnalysis;
using DrawToolLib;
using DrawToolLib.Hepler;
using DockForms.Hepler;
using DockForms.symeDexAttribute;
using MultiLingual;
namespace DockForms
{
    public partial class PropertyWindow : ToolWindow
    {
        /// <summary>
        /// Carries each (Key, Value) edit meant for the selected object.
        /// </summary>
        public event ApplyPropertyEventHandler PropertyChangeEvent;
        /// <summary>
        /// Carries each (Key, Value) edit made on the canvas page.
        /// </summary>
        public event CanvasPropertyEventHandler CanvasPropertyChangeEvent;
        /// <summary>
        /// Raised whenever a page other than the canvas page is newly attached to the panel.
        /// </summary>
        public event NavigationEventHandler OnNavigation;
        public event Action OnPropertyValueChanged;

        /// <summary>
        /// Shared by six of the pages; its event is forwarded to PropertyChangeEvent.
        /// </summary>
        private NorviTraProperty hmarkproperty;
        private symeDexBarcodeForm symeDexBarcodeForm;
        private iDPRTQRCodeForm iDPRTQRCodeForm;
        private symeDexWindowsFont symeDexWindowsFont;
        private symeDexImageForm symeDexImageForm;
        private iDPRTRFIDForm iDPRTRFIDForm;
        private symeDexShapeForm symeDexShapeForm;
        private symeDexNullForm symeDexNullForm;
        private symeDexTimeForm symeDexTimeForm;

        /// <summary>
        /// Holds the KeyName of the page now in the panel, or "null" for the canvas page. It starts
        /// empty so the first ShowForms call always attaches a page.
        /// </summary>
        private string nextname = "";
        /// <summary>
        /// The object passed to the previous ShowForms call; its associations are refreshed once
        /// another object replaces it.
        /// </summary>
        private DrawObject nexto = null;
        /// <summary>
        /// True when ShowForms receives the same object as on the previous call.
        /// </summary>
        private bool IsSame = false;
        public PropertyWindow()
        {
            // The culture is set before InitializeComponent so the designer's resources load in
            // the default language.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(Default._DefaultLanguage);
            InitializeComponent();
            hmarkproperty = new NorviTraProperty();
            // Value edits from the text, time, barcode, QR, image and RFID pages all come through
            // this shared NorviTraProperty and leave as PropertyChangeEvent.
            hmarkproperty.EventHandler+=new NorviTraProperty.WindowsFontEventHandler(propertyGrid_PropertyValueChanged);
            
            #region 各种FORM
            symeDexBarcodeForm = new symeDexBarcodeForm(hmarkproperty);
            // A form must not be top-level to sit inside another control, and Dock Fill makes it
            // fill the panel once attached. Each page is shown now while it has no parent, and
            // only ShowForms attaches it later.
            symeDexBarcodeForm.TopLevel = false;
            symeDexBarcodeForm.Dock = DockStyle.Fill;
            symeDexBarcodeForm.Parent = null;
            symeDexBarcodeForm.Show();


            iDPRTQRCodeForm = new iDPRTQRCodeForm(hmarkproperty);
            iDPRTQRCodeForm.TopLevel = false;
            iDPRTQRCodeForm.Dock = DockStyle.Fill;
            iDPRTQRCodeForm.Parent = null;
            iDPRTQRCodeForm.Show();


            symeDexWindowsFont = new symeDexWindowsFont(hmarkproperty);
            symeDexWindowsFont.TopLevel = false;
            symeDexWindowsFont.Dock = DockStyle.Fill;
            symeDexWindowsFont.Parent=null;
            symeDexWindowsFont.Show();
            
            symeDexTimeForm = new symeDexTimeForm(hmarkproperty);
            symeDexTimeForm.TopLevel = false;
            symeDexTimeForm.Dock = DockStyle.Fill;
            symeDexTimeForm.Parent = null;
            symeDexTimeForm.Show();
            
            symeDexImageForm = new symeDexImageForm(hmarkproperty);
            symeDexImageForm.TopLevel = false;
            symeDexImageForm.Dock = DockStyle.Fill;
            symeDexImageForm.Parent = null;
            symeDexImageForm.Show();
            
            iDPRTRFIDForm = new iDPRTRFIDForm(hmarkproperty);
            iDPRTRFIDForm.TopLevel = false;
            iDPRTRFIDForm.Dock = DockStyle.Fill;
            iDPRTRFIDForm.Parent = null;
            iDPRTRFIDForm.Show();
            
            symeDexShapeForm = new symeDexShapeForm();
            symeDexShapeForm.TopLevel = false;
            symeDexShapeForm.Dock = DockStyle.Fill;
            // The shape page raises its own event, which goes to the same forwarder as
            // NorviTraProperty edits.
            symeDexShapeForm.FontEventHandler += new symeDexShapeForm.WindowsFontEventHandler(propertyGrid_PropertyValueChanged);
            symeDexShapeForm.Parent = null;
            symeDexShapeForm.Show();
            
            symeDexNullForm = new symeDexNullForm();
            symeDexNullForm.TopLevel = false;
            symeDexNullForm.Dock = DockStyle.Fill;
            // Canvas edits take a separate route and leave as CanvasPropertyChangeEvent.
            symeDexNullForm.FontEventHandler += new symeDexNullForm.WindowsFontEventHandler(Canvas_PropertyValueChanged);
            symeDexNullForm.Parent = null;
            symeDexNullForm.Show();
            #endregion

        }
        /// <summary>
        /// 设置属性，暂不用值，直接在这里向属性窗口赋值
        /// </summary>
        /// <param name="_area"></param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public void SetProperty(DrawArea _area)
        {
            // A null area is ignored, and the shown page stays as it was.
            if (_area != null)
            {
                //设置属性窗体的属性
                SetPropertyGrid(_area);
                
            }
        }


        public void SetPropertyGrid(DrawArea _area)
        {
            GraphicsList _list = _area.GraphicsList;
            
            // The loop never gets past its first item. With exactly one selected object, that
            // object's page is shown; with several, the canvas page is shown. An empty selection
            // skips the loop and also lands on the canvas page. In both canvas cases list item 0
            // is passed only so that ShowForms can track which object it was given.
            foreach (DrawObject nextobj in _list.Selection)
            {
                if (_list.SelectionCount != 1)
                {
                    ShowForms(_list[0], "null",_area);
                    return;
                }
                ShowForms(nextobj, "",_area);
                
                return;
            }
            ShowForms(_list[0], "null",_area);
        }

        private void propertyGrid_PropertyValueChanged(string Key, object Value)
        {
            if (PropertyChangeEvent != null)
                PropertyChangeEvent(Key, Value);
        }
        private void Canvas_PropertyValueChanged(string Key, object Value)
        {

            if (CanvasPropertyChangeEvent != null)
                CanvasPropertyChangeEvent(Key, Value);
        }

        private void ShowForms(DrawObject o,string Null,DrawArea area)
        {
            // Passing "null" forces the canvas page; an empty string selects the page by the
            // object's KeyName.
            string thisname = Null == "" ? o.KeyName : Null;
            
            // The previous object's associations are refreshed, using its ID and DataSourceList,
            // before nexto is overwritten, so that call still sees the outgoing object.
            if (nexto != o)
            {
                if (nexto != null)
                {
                    UtilsHelper.RefreshAssociates(area.GraphicsList, nexto.ID, nexto.DataSourceList);
                }
                nexto = o;
                IsSame = false;
            }
            else
            {
                IsSame = true;
            }

            // The page kind is unchanged, so values are only reloaded, with no reparenting and no
            // OnNavigation.
            if (thisname == nextname)
            {
                switch (thisname)
                {
                    case "WinText":
                        DrawWinText Wintex = (DrawWinText)o;
                        // For the text, barcode and QR pages, reloading the same object uses the
                        // overload without the graphics list, while a different object of the same
                        // kind also passes the list. Example: clicking a second barcode after a
                        // first takes the list overload.
                        if (IsSame)
                            symeDexWindowsFont.SetProperty(Wintex);
                        else
                            symeDexWindowsFont.SetProperty(Wintex, area.GraphicsList);
                        break;
                    case "TimeText":
                        DrawTimeText Timetex = (DrawTimeText)o;
                        symeDexTimeForm.SetProperty(Timetex);
                        break;
                    case "BarCode":
                        DrawLibrary Drawlib = (DrawLibrary)o;
                        if (IsSame)
                            symeDexBarcodeForm.SetProperty(Drawlib);
                        else
                            symeDexBarcodeForm.SetProperty(Drawlib, area.GraphicsList);
                        break;
                    case "QRCode":
                        DrawQRCode qrCode = (DrawQRCode)o;
                        if (IsSame)
                            iDPRTQRCodeForm.SetProperty(qrCode);
                        else
                            iDPRTQRCodeForm.SetProperty(qrCode, area.GraphicsList);
                        break;
                    case "Image":
                        DrawImage Image = (DrawImage)o;
                        // The image and RFID pages also receive the picture area's size.
                        symeDexImageForm.SetProperty(Image, area.pictureArea.AreaSize);
                        break;
                    case "RFID":
                        DrawRFID RFID = (DrawRFID)o;
                        iDPRTRFIDForm.SetProperty(RFID, area.pictureArea.AreaSize, area.GraphicsList);
                        break;
                    case "null":
                        // The canvas page reads the canvas settings and image from the page
                        // setting, not from the object passed in.
                        symeDexNullForm.SetProperty(area.pictureArea.PageSetting.Canvas, area.pictureArea.PageSetting.CanvasImage);
                        break;
                    default:
                        symeDexShapeForm.SetProperty(o);
                        break;

                }
            }
            else
            {
                // Detaches the outgoing page by its recorded name. The default case covers the
                // shape page and the initial empty name; in the latter case the shape page has no
                // parent yet, so nothing changes.
                switch (nextname)
                {
                    case "WinText":
                        symeDexWindowsFont.Parent = null;
                        break;
                    case "TimeText":
                        symeDexTimeForm.Parent = null;
                        break;
                    case "BarCode":
                        symeDexBarcodeForm.Parent = null;
                        break;
                    case "QRCode":
                        iDPRTQRCodeForm.Parent = null;
                        break;
                    case "Image":
                        symeDexImageForm.Parent = null;
                        break;
                    case "RFID":
                        iDPRTRFIDForm.Parent = null;
                        break;
                    case "null":
                        symeDexNullForm.Parent = null;
                        break;
                    default:
                        symeDexShapeForm.Parent = null;
                        break;
                }
                switch (thisname)
                {
                    case "WinText":
                        DrawWinText Wintex = (DrawWinText)o;
                        // A newly attached page always receives the overload that includes the
                        // graphics list.
                        symeDexWindowsFont.SetProperty(Wintex, area.GraphicsList);
                        symeDexWindowsFont.Parent = this.panelContainer;
                        symeDexWindowsFont.Show();
                        // OnNavigation is raised only after the new page is attached and shown.
                        OnNavigation();
                        break;
                    case "TimeText":
                        DrawTimeText Timetex = (DrawTimeText)o;
                        symeDexTimeForm.SetProperty(Timetex);
                        symeDexTimeForm.Parent = this.panelContainer;
                        symeDexTimeForm.Show();
                        OnNavigation();
                        break;
                    case "BarCode":
                        DrawLibrary Drawlib = (DrawLibrary)o;
                        symeDexBarcodeForm.SetProperty(Drawlib, area.GraphicsList);
                        symeDexBarcodeForm.Parent = this.panelContainer;
                        symeDexBarcodeForm.Show();
                        OnNavigation();
                        break;
                    case "QRCode":
                        DrawQRCode qrCode = (DrawQRCode)o;
                        iDPRTQRCodeForm.SetProperty(qrCode, area.GraphicsList);
                        iDPRTQRCodeForm.Parent = this.panelContainer;
                        iDPRTQRCodeForm.Show();
                        OnNavigation();
                        break;
                    case "Image":
                        DrawImage Image = (DrawImage)o;
                        symeDexImageForm.SetProperty(Image, area.pictureArea.AreaSize);
                        symeDexImageForm.Parent = this.panelContainer;
                        symeDexImageForm.Show();
                        OnNavigation();
                        break;
                    case "RFID":
                        DrawRFID RFID = (DrawRFID)o;
                        iDPRTRFIDForm.SetProperty(RFID, area.pictureArea.AreaSize, area.GraphicsList);
                        iDPRTRFIDForm.Parent = this.panelContainer;
                        iDPRTRFIDForm.Show();
                        OnNavigation();
                        break;
                    // The canvas page is the only page whose attachment does not raise
                    // OnNavigation.
                    case "null":
                        symeDexNullForm.SetProperty(area.pictureArea.PageSetting.Canvas, area.pictureArea.PageSetting.CanvasImage);
                        symeDexNullForm.Parent = this.panelContainer;
                        symeDexNullForm.Show();
                        break;
                    default:
                        symeDexShapeForm.SetProperty(o);
                        symeDexShapeForm.Parent = this.panelContainer;
                        symeDexShapeForm.Show();
                        OnNavigation();
                        break;

                }

                // The name is recorded only after the new page is attached, so the next call
                // detaches the right page.
                nextname = thisname;
            }
        }


        /// <summary>
        /// Both edit delegates carry a property key and its new value, and the navigation delegate
        /// carries nothing.
        /// </summary>
        public delegate void ApplyPropertyEventHandler(string Key, object Value);
        public delegate void CanvasPropertyEventHandler(string Key, object Value);
        public delegate void NavigationEventHandler();

        /// <summary>
        /// A combo box entry pairing an integer ID with a display name; ToString returns the name,
        /// so the combo box shows it.
        /// </summary>
        public class ListItem
        {
            private int id = 0;
            private string name = string.Empty;
            public ListItem(int sid, string sname)
            {
                id = sid;
                name = sname;
            }

            public override string ToString()
            {
                return name;
            }

            public int ID
            {
                get { return id; }
                set { id = value; }
            }

            public string Name
            {
                get { return name; }
                set { name = value; }
            }
            
            /// <summary>
            /// A linear scan that returns the first entry whose ID equals value, or null if none
            /// does. Every item in the combo box must be a ListItem, since the foreach casts each
            /// one.
            /// </summary>
            public static ListItem FindByValue(ComboBox cmb, int value)
            {
                foreach (ListItem li in cmb.Items)
                {
                    if (li.ID == value)
                    {
                        return li;
                    }
                }
                return null;
            }
            /// <summary>
            /// Works like FindByValue but matches the name with string equality, which is exact and
            /// case-sensitive.
            /// </summary>
            public static ListItem FindByText(ComboBox cmb, string strText)
            {
                foreach (ListItem li in cmb.Items)
                {
                    if (li.Name == strText)
                    {
                        return li;
                    }
                }
                return null;
            }
        }
    }
}
