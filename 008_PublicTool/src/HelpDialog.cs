/*
 * Help dialog whose link downloads a framework installer in the background. Each link handler
 * builds a source URL and a save path, then starts a task running install so the window stays
 * responsive. install calls Download.HttpDownload, logs any error and rethrows it inside the task.
 */
using PublicTool.HeplerClass;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PublicTool
{
    public partial class HelpDialog : iDPRTForm.iDPRTFormBase
    {
        /// <summary>
        /// 窗体构造
        /// </summary>
        public HelpDialog()
        {
            this.InitializeComponent();
            this.TitleIcon = Properties.Resources.iDPRT_Help;
        }

        /// <summary>
        /// 下载安装.NET Framework 4.6.1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InstallNETFramework_Click(object sender, EventArgs e)
        {
            try
            {
                string url = "https://updates.example/dotNetFx40_Full_x86_x64.exe";
                // Environment.CurrentDirectory is the process's working directory, which can
                // differ from the executable's folder, so the file lands under wherever the tool
                // was started from.
                string path = Environment.CurrentDirectory + @"\temp\NETFramework.zip";
                Task tk = new Task(() => install(url, path));
                tk.Start();
            }
            catch (Exception)
            {

                // This catch only sees failures in creating or starting the task; download errors
                // happen later on the task's thread.
                throw;
            }
        }

        /// <summary>
        /// 下载安装AccessDatabaseEngine2010
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InstallAccessDatabaseEngine_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                string url = "https://updates.example/AccessDatabaseEngine%202010.exe";
                string path = Environment.CurrentDirectory + @"\temp\AccessDatabaseEngine202010.zip";
                Task tk = new Task(() => install(url, path));
                tk.Start();
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// 下载安装
        /// </summary>
        /// <param name="url">下载连接</param>
        /// <param name="path">下载保存路径</param>
        private void install(string url, string path)
        {
            try
            {
                bool IsDownLoad = Download.HttpDownload(url, path);
            }
            catch (Exception ex)
            {
                // Logging first keeps a record of the failure before the exception leaves install.
                Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
                throw;
            }
        }
    }
}
