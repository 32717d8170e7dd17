/*
 * Shows a borderless pop-up account panel whose rows depend on login and membership state, and
 * reports the user's choice to its owner as a tag string. The constructor sets the UI culture,
 * stores the user data and runs Init, which sets panel visibility and fills in the name,
 * membership line and avatar; ChangeLang then refreshes the texts. On Load the form sizes itself
 * to its visible rows and registers as an application message filter, so a mouse press outside the
 * form and its two menus closes it. Any tagged button or menu item closes the form, then passes
 * its tag through OnReceived.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PublicTool.HeplerClass;
using PublicTool.Properties;

namespace PublicTool.Forms
{
    /// <summary>
    ///     点击遍历空白处关闭
    /// </summary>
    public partial class frmMenbro : Form, IMessageFilter
    {
        /// <summary>
        /// Win32 codes for left and right mouse-button presses, matched in PreFilterMessage.
        /// </summary>
        private const int WM_LBUTTONDOWN = 0x201; // 定义鼠标左键按下的值
        private const int WM_RBUTTONDOWN = 0x204;
        public string CurrentLanguage;
        public bool IsMember = false;

        public DateTime MemberTime;

        private string UserName;
        private string Head_pic;   //头像

        public string language = "";

        /// <summary>
        /// Called with the clicked control's Tag, such as "LogOut" or a culture name like "en-US",
        /// right after the form closes.
        /// </summary>
        public ReceivedEventHandler OnReceived;

        public frmMenbro(string language, string userName, bool isMember, DateTime memberTime,string head_pic)
        {
            // The culture is set before InitializeComponent so that ApplyResources loads the
            // localized layout and texts for this language.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(language);
            IsMember = isMember;
  
            InitializeComponent();
           
            UserName = userName;
            MemberTime = memberTime;
            Head_pic = head_pic;

            // Init reads UserName, MemberTime and Head_pic, so they must be assigned first.
            Init();

            ChangeLang();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            // An empty cloud user id means nobody is logged in; showMenbro can hide the membership
            // rows in either branch.
            if (string.IsNullOrEmpty(Post.CloudUserid))
            {
                plOpenMember.Visible = true;
                BtnLogOut.Visible = false;
                plImage.BackgroundImage = Resources.NorviTra_Unlogin;
                if (MultiLingual.Default.showMenbro == false)
                {
                    plOpenMember.Visible = false;
                }

                plMemberTime.Visible = false;
            }
            else
            {
                plMember.Visible = true;
                BtnLogIn.Visible = false;
                lblUserName.Visible = true;
                setName();
                initMemberInfo();
                initImage();

                if (MultiLingual.Default.showMenbro == false)
                {
                    plOpenMember.Visible = false;
                    plMemberTime.Visible = false;
                }
            }
        }

        /// <summary>
        /// 加载头像
        /// </summary>
        private void initImage()
        {
            try
            {
                //未设置头像时显示默认图标
                if (String.IsNullOrEmpty(Head_pic))
                {
                    plImage.BackgroundImage = Resources.NorviTra_Login;
                }
                else
                {
                    // The avatar always goes to one fixed path, so any earlier copy is deleted
                    // before downloading.
                    string localIconPath = AppDomain.CurrentDomain.BaseDirectory + "PrinterSetting\\Thumbnails\\Cloud\\DefaultAvatar.png";
                    if (File.Exists(localIconPath))
                    {
                        File.Delete(localIconPath);
                    }
                    bool isSucceed = HttpDown.HttpDownload(Head_pic, localIconPath);
                    if (!isSucceed)
                    {
                        // A failed download removes the partial file, and the panel keeps whatever
                        // image it already had.
                        File.Delete(localIconPath);
                    }
                    if (isSucceed == true)
                    {
                        // Image.FromFile keeps the file locked while the image lives, so a Bitmap
                        // copy is shown and the loaded image is disposed.
                        Image img = Image.FromFile(localIconPath);
                        Image bmp = new Bitmap(img);
                        plImage.BackgroundImage = bmp;            
                        img.Dispose();
                    }
                }
               
            }
            catch (Exception ex)
            {
                // Any failure here is only logged, so a bad avatar never stops the form from
                // opening.
                Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
            }
        }

        /// <summary>
        ///     设置登录名
        /// </summary>
        private void setName()
        {
            if (string.IsNullOrEmpty(UserName))
                return;
            else
            {
                // Names longer than 8 characters keep 7 and get "..." appended, so "ABCDEFGHIJ"
                // shows as "ABCDEFG..."; exactly 8 characters show in full.
                if (UserName.Length > 8)
                {
                    lblUserName.Text = UserName.Substring(0, 7) + "...";
                }
                else
                {
                    lblUserName.Text = UserName;
                }
            }
        }

        /// <summary>
        ///     设置会员信息
        /// </summary>
        private void initMemberInfo()
        {
            if (IsMember)
            {
                plMember.BackgroundImage = Resources.NorviTra_IsVIP;
                // A membership ending within a day gives 0 and selects the near-expiry text;
                // otherwise "%d" in the template becomes the day count.
                var num = DateInterval(MemberTime);
                if (num == 0)
                {
                    // For pt-PT and ru-RU the label text is left as the resources set it.
                    if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name != "pt-PT" && System.Threading.Thread.CurrentThread.CurrentUICulture.Name != "ru-RU")
                        lblMemberInfo.Text = "    " + MultiLingual.PublicLanguage._MemberNearTime;
                }
                else
                {
                    if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name != "pt-PT" && System.Threading.Thread.CurrentThread.CurrentUICulture.Name != "ru-RU")
                        lblMemberInfo.Text = "    " + MultiLingual.PublicLanguage._MemberInfo.Replace("%d", num.ToString());
                }

                plOpenMember.Visible = false;
                plMemberTime.Visible = true;
            }
            else
            {
                plOpenMember.Visible = true;
                plMemberTime.Visible = false;
            }
        }

        /// <summary>
        ///     计算会员到期时间
        /// </summary>
        /// <param name="dateEnd">到期时间</param>
        /// <returns>天数</returns>
        private int DateInterval(DateTime dateEnd)
        {
            DateTime dateToChange = DateTime.Now;

            TimeSpan ts = dateEnd.Subtract(dateToChange);

            // TimeSpan.Days drops the fractional day toward zero: 36 hours left gives 1, 20 hours
            // gives 0, and 20 hours past also gives 0.
            return ts.Days;
        }

        private void frmMenbro_FormClosing(object sender, FormClosingEventArgs e)
        {
            //移除Message筛选器
            Application.RemoveMessageFilter(this);
        }

        private void frmMenbro_Load(object sender, EventArgs e)
        {
            var height = 0;
            // Sums the heights of visible rows only, so rows hidden by Init take no space; Init
            // must run before Load for this to fit.
            foreach (Control item in flowLayoutPanel1.Controls)
            {
                if (item.Visible)
                    height += item.Height;
            }
            Size = new Size(this.Width, height);

            // The filter is added here and removed in FormClosing, so it is active only while the
            // form is open.
            Application.AddMessageFilter(this);
        }

        private void BtnSelectLanguage_Click(object sender, EventArgs e)
        {
            LanguageList.Show();
            var p = this.PointToScreen(BtnSelectLanguage.Location);
            // The menu is shown first, then moved so its left edge sits one button-width to the
            // right of the button's converted position.
            LanguageList.Location = new Point(p.X + BtnSelectLanguage.Width, p.Y);
        }

        private void BtnSetting_Click(object sender, EventArgs e)
        {
            SettingList.Show();

            var p = this.PointToScreen(BtnSetting.Location);
            SettingList.Location = new Point(p.X + BtnSetting.Width, p.Y);
        }

        private void Button_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                var Btn = sender as Button;
                if (Btn != null && Btn.Tag != null)
                {
                    // The form closes before the owner's handler runs, so the handler can open
                    // other windows without this pop-up still in the way.
                    Close();
                    OnReceived?.Invoke(Btn.Tag.ToString());
                }
            }

        }
        /// <summary>
        ///     消息过滤
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public bool PreFilterMessage(ref Message m)
        {
            // The filter sees every press in the application, not only those on this form.
            if ((m.Msg == WM_LBUTTONDOWN) || (m.Msg == WM_RBUTTONDOWN))
            {
                var point = Cursor.Position;
                int x = point.X, y = point.Y;
                if (!IsDisposed)
                {
                    // A press closes the form only if it is outside the form and outside both
                    // menus, so clicking a menu item does not dismiss the panel first.
                    if (!ClientRectangle.Contains(PointToClient(point))
                        && !LanguageList.ClientRectangle.Contains(LanguageList.PointToClient(point))
                        && !SettingList.ClientRectangle.Contains(SettingList.PointToClient(point)))
                    {
                        Close();
                    }
                }
            }
            // Returning false lets every message continue to its target control.
            return false;
        }
        private void ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var tsmi = sender as ToolStripMenuItem;
            if (tsmi != null && tsmi.Tag != null)
            {

                Close();
                OnReceived?.Invoke(tsmi.Tag.ToString());
            }
        }
        /// <summary>
        ///     刷新多语言
        /// </summary>
        private void ChangeLang()
        {
            MultiLingual.Localization.RefreshFormLanguage(this);
            MultiLingual.Localization.RefreshToolbarLanguage(SettingList);
            MultiLingual.Localization.RefreshToolbarLanguage(LanguageList);
        }
        #region "==========事件回传==========="

        /// <summary>
        /// Receives the Tag string of the chosen button or menu item.
        /// </summary>
        public delegate void ReceivedEventHandler(string tag);

        #endregion
    }
}
