/*
 * Shows a borderless gray waiting overlay with a text label and an optional percentage label. The
 * sized constructor stores a target area's width and height and sets a flag. On load, that flag
 * alone decides whether the form is moved to the middle of that area. Errors during load go to the
 * event log instead of escaping.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Administration.Forms
{
    public partial class FWaiting : Form
    {
        private IWin32Window owner;
        private int locationwidth = 0;
        private int locationheight = 0;
        private bool centreOnLoad = false;
        public FWaiting()
        {
            this.InitializeComponent();
        }
        public FWaiting(IWin32Window _owner,string lblWaitingStr)
        {
            this.InitializeComponent();
            // Only the two owner constructors turn on double-buffered painting; the parameterless
            // one keeps the default styles.
            this.SetStyle(
              // 禁止擦除背景.
              ControlStyles.AllPaintingInWmPaint |
              //双缓冲
              ControlStyles.OptimizedDoubleBuffer
              , true);
            this.owner = _owner;
            this.lb_Pg.Visible = false;
            this.lbl_Waiting.Text = lblWaitingStr;
        }
        public FWaiting(IWin32Window _owner, string lblWaitingStr,int lw,int lh)
        {
            this.InitializeComponent();
            this.SetStyle(
              // 禁止擦除背景.
              ControlStyles.AllPaintingInWmPaint |
              //双缓冲
              ControlStyles.OptimizedDoubleBuffer
              , true);
            this.owner = _owner;
            this.locationwidth = lw;
            this.locationheight = lh;
            // The percentage label is shown only here; its lbPg setter re-centres it horizontally
            // each time the text changes.
            this.lb_Pg.Visible = true;
            this.centreOnLoad = true;
            this.lbl_Waiting.Text = lblWaitingStr;
        }

        private void FWaiting_Load(object sender, EventArgs e)
        {            
                try
                {
                    // A flag marks the sized overload; only then is the form centred.
                    if (centreOnLoad)
                    {
                    this.FormBorderStyle = FormBorderStyle.None;                 
                    Type t = owner.GetType();
                    Form parentForm = (Form)owner;
                    // Integer division centres the form in the given area. For example, 1920x1080
                    // with the 1110x628 borderless form gives (405, 226); an area smaller than the
                    // form gives negative coordinates.
                    int x = ((locationwidth - this.Width) / 2);
                    int y = ((locationheight - this.Height) / 2);
                        this.Location =new System.Drawing.Point(x,y);
                    }

                }
                catch (Exception ex)
                {
                    Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                }
            
        }
    }
}
