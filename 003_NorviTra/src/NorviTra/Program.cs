/*
 * Starts the Windows Forms application as one instance per machine, guarded by a named global
 * mutex, and registers process-wide exception and exit handlers that log through SimpleLog and
 * LogHelper. Main first tries to create and own the mutex. If another process already holds it,
 * Main polls for up to fifteen seconds: it either takes the mutex once the old process lets go of
 * it, or brings the old process's main window to the front and quits. Once the mutex is owned,
 * Main shows a splash screen, builds the main form with an optional file path from the command
 * line and runs the message loop. Main, RestartApplication and the release routine share the
 * ownership flag, so the mutex is released at most once, before a restart or at shutdown.
 */
using System;
using System.Windows.Forms;
using Tools;
using MultiLingual;
using System.Threading;
using System.Linq;
using System.Management;
using System.Reflection;
using Microsoft.Win32;
using System.Diagnostics;
using System.Net.Sockets;
using System.IO;
using NorviTra.SplashScreen;

namespace NorviTra
{
    static class Program
    {
        /// <summary>
        /// The form passed to Application.Run; it stays null until Main builds it.
        /// </summary>
        private static MainForm _frm;
        /// <summary>
        /// Handle to the named mutex. It is kept even when creation found an existing mutex, so
        /// TryTakeApplicationMutex can later wait on the same handle.
        /// </summary>
        private static Mutex _applicationMutex;
        /// <summary>
        /// True while this process holds the mutex, and also after mutex creation threw and startup
        /// was allowed anyway. ReleaseSingleInstanceMutex does nothing unless it is true.
        /// </summary>
        private static bool _ownsApplicationMutex;

        /// <summary>
        /// Posts a show command to another process's window without waiting for that window to
        /// handle it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hnd, int cmdshow);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hwnd);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [STAThread]
        static void Main(string[] Args)
        {
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            // CatchException sends UI-thread exceptions to Application_ThreadException instead of
            // letting them reach the AppDomain handler. This mode can only be set before the first
            // window exists, which is why it comes before the splash screen.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            AppDomain.CurrentDomain.ProcessExit += new EventHandler(CurrentDomain_ProcessExit);
            Application.ApplicationExit += new EventHandler(Application_ApplicationExit);
            Application.EnableVisualStyles();
            // This must also run before any window is created.
            Application.SetCompatibleTextRenderingDefault(false);
            SimpleLog.Log("主程序启动入口命中。PID=" + Process.GetCurrentProcess().Id, "林晓");
            // A second launch never reaches the message loop while another copy keeps running.
            // Either it hands focus to the running copy or it shows a notice and returns.
            if (!TryAcquireSingleInstance())
            {
                // A true result means the running copy was brought forward. A false result after
                // the old copy released the mutex sets _ownsApplicationMutex, and Main falls
                // through to a normal start.
                if (TryWaitAndActivateExistingInstance())
                {
                    SimpleLog.Log("检测到旧实例尚未完全退出，已切换到现有实例。PID=" + Process.GetCurrentProcess().Id, "林晓");
                    return;
                }
                // Still false here only when the whole wait passed without taking the mutex or
                // finding a window to activate.
                if (!_ownsApplicationMutex)
                {
                    SimpleLog.Log("检测到已有实例正在运行，当前实例退出。PID=" + Process.GetCurrentProcess().Id, "林晓");
                    MessageBox.Show("电脑已安装可靠进销存，请查看", "温馨提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }

            try
            {
                Splasher.Show(typeof(Yaowi.SplashScreen));
                Splasher.Status = "正在启动，请稍后...";
                Splasher.WaitUntilReady(8000);
                // The first argument is passed to the main form as a file path. With no arguments,
                // an empty path is passed instead.
                if (Args != null && Args.Length > 0)
                {
                    if (_frm != null)
                    {
                        //show the Args[0]'s data
                        MessageBox.Show(Args[0]);
                        _frm.OpenTheFile(Args[0]);
                    }
                    else
                        _frm = new MainForm(Args[0]);
                }
                else
                {
                    _frm = new MainForm("");
                }

                SimpleLog.Log("进入UI消息循环(Application.Run)。", "林晓");
                // Blocks until the main form closes or Application.Exit is called, for example by
                // RestartApplication.
                Application.Run(_frm);
                SimpleLog.Log("UI消息循环已退出。", "林晓");
                Struct.stopLogTimer();
            }
            catch (Exception ex)
            {
                // The exception is logged, the splash is closed in case it is still showing, and
                // the exception is rethrown so startup failures still end the process.
                SimpleLog.Log("Main 捕获未处理异常: " + ex, "林晓");
                try
                {
                    Splasher.Close();
                }
                catch { }
                throw;
            }
            finally
            {
                // Runs on normal exit and after a rethrow alike. After a restart it returns at
                // once because the flag was already cleared.
                ReleaseSingleInstanceMutex();
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool GetDotNetVersion(string version)
        {
            string dotNetVersion = "0.0";
            // An empty machine name opens the local machine's hive.
            using (RegistryKey ndpKey = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, "").OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\"))
            {
                foreach (string versionKeyName in ndpKey.GetSubKeyNames())
                {
                    if (versionKeyName.StartsWith("v"))
                    {

                        RegistryKey versionKey = ndpKey.OpenSubKey(versionKeyName);
                        string name = (string)versionKey.GetValue("Version", "");
                        if (string.Compare(name, dotNetVersion) > 0)
                        {
                            dotNetVersion = name;
                        }
                        // A version key that carries its own Version value is finished here. Keys
                        // without one keep the value in subkeys instead, and the inner loop scans
                        // those.
                        if (name != "")
                            continue;

                        foreach (string subKeyName in versionKey.GetSubKeyNames())
                        {
                            RegistryKey subKey = versionKey.OpenSubKey(subKeyName);
                            name = (string)subKey.GetValue("Version", "");
                            if (string.Compare(name, dotNetVersion) > 0)
                            {
                                dotNetVersion = name;
                            }
                        }
                    }
                }
            }

            return string.Compare(dotNetVersion, version) > 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            SimpleLog.Log("应用程序正常退出(ApplicationExit)。", "林晓");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void RestartApplication()
        {
            try
            {
                SimpleLog.Log("准备拉起新实例并退出当前进程。OldPID=" + Process.GetCurrentProcess().Id, "林晓");
                ReleaseSingleInstanceMutex();
                string exePath = Application.ExecutablePath;
                // Falls back to the assembly location when the executable path is empty.
                if (string.IsNullOrEmpty(exePath))
                    exePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                ProcessStartInfo psi = new ProcessStartInfo
                {
                    FileName = exePath,
                    WorkingDirectory = Path.GetDirectoryName(exePath) ?? Environment.CurrentDirectory,
                    UseShellExecute = true
                };
                Process.Start(psi);
                SimpleLog.Log("已触发新实例启动。FilePath=" + exePath, "林晓");
            }
            catch (Exception ex)
            {
                SimpleLog.Log("RestartApplication 异常: " + ex, "林晓");
            }
            finally
            {
                Application.Exit();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void CurrentDomain_ProcessExit(object sender, EventArgs e)
        {
            try
            {
                SimpleLog.Log("进程退出事件触发。PID=" + Process.GetCurrentProcess().Id, "林晓");
            }
            catch { }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                // ExceptionObject can be any object, so the cast may yield null.
                Exception ex = e.ExceptionObject as Exception;
                string exText = ex != null ? ex.ToString() : Convert.ToString(e.ExceptionObject);
                SimpleLog.Log("AppDomain 未处理异常。IsTerminating=" + e.IsTerminating.ToString() + ", detail=" + exText, "林晓");
                if (ex == null)
                {
                    LogHelper.eventErrorLogUpdata("AppDomain未处理异常", exText);
                    return;
                }

                SimpleLog.Log(ex);
                LogHelper.eventErrorLogUpdata("AppDomain未处理异常", ex.Message);
                string msg = string.Format("{0}项目创建于{1}, 请联系创作团队协助解决!", ex.Message, PublicLanguage._OEPOC);
                // The text check runs on the formatted message, which also contains
                // PublicLanguage._OEPOC.
                if (msg.Contains("文件结束异常。") || msg.Contains("填充无效，无法被移除。"))
                {
                    SimpleLog.Log(ex.Message);
                }
                else if (DialogResult.Yes == MessageBox.Show(msg))
                {

                }
            }
            catch (Exception ep)
            {
                LogHelper.eventErrorLogUpdata("应用程序从最外层异常", ep.Message);
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            try
            {
                LogHelper.eventErrorLogUpdata("应用程序未处理异常", e.Exception.Message);

                switch (e.Exception.Message)
                {
                    case "":
                        break;
                    case "参数不能为空":
                        MessageBox.Show(PublicLanguage._PictureEncryption);
                        SimpleLog.Log(PublicLanguage._PictureEncryption);
                        break;
                    default:
                        string msg = string.Format("{0}项目创建于{1}, 请联系创作团队协助解决!", e.Exception.Message, PublicLanguage._OEPOC);
                        if (msg.Contains("文件结束异常。") || msg.Contains("填充无效，无法被移除。"))
                        {
                            SimpleLog.Log(e.Exception.Message);
                        }
                        else if (msg.Contains("远程主机强迫关闭了") || msg.Contains("远程主机中断"))
                        {
                            SimpleLog.Log(e.Exception.Message);
                        }
                        else
                        {
                            // Only OK writes the message to SimpleLog. With Cancel it reaches
                            // LogHelper alone.
                            if (DialogResult.OK == MessageBox.Show(msg, PublicLanguage._ApplicationError, MessageBoxButtons.OKCancel))
                            {
                                SimpleLog.Log(e.Exception.Message);
                            }
                        }
                        break;
                }
            }
            catch (Exception ep)
            {
                LogHelper.eventErrorLogUpdata("应用程序从最外层异常", ep.Message);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool TryAcquireSingleInstance()
        {
            try
            {
                bool createdNew;
                _applicationMutex = new Mutex(true, "Global\\NorviTra_SingleInstance", out createdNew);
                _ownsApplicationMutex = createdNew;
                if (createdNew)
                {
                    SimpleLog.Log("已获取单实例互斥量。", "林晓");
                    return true;
                }
                SimpleLog.Log("互斥量已存在，判定为重复启动。", "林晓");
                return false;
            }
            catch (Exception ex)
            {
                // If the mutex cannot be created, startup proceeds without one. _applicationMutex
                // stays null, so the release later does nothing.
                SimpleLog.Log("创建单实例互斥量异常，降级允许启动: " + ex.Message, "林晓");
                _ownsApplicationMutex = true;
                return true;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ReleaseSingleInstanceMutex()
        {
            if (_ownsApplicationMutex == false || _applicationMutex == null)
                return;
            try
            {
                _applicationMutex.ReleaseMutex();
            }
            catch (Exception ex)
            {
                SimpleLog.Log("释放单实例互斥量异常: " + ex.Message, "林晓");
            }
            finally
            {
                try
                {
                    _applicationMutex.Dispose();
                }
                catch { }
                _applicationMutex = null;
                _ownsApplicationMutex = false;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool TryWaitAndActivateExistingInstance()
        {
            const int maxWaitMilliseconds = 15000;
            const int pollMilliseconds = 200;
            int waited = 0;

            while (waited < maxWaitMilliseconds)
            {
                if (TryTakeApplicationMutex())
                    return false;
                Process existing = FindOtherRunningInstance();
                if (existing != null && TryActivateRunningInstance(existing))
                    return true;

                Thread.Sleep(pollMilliseconds);
                waited += pollMilliseconds;
            }
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool TryTakeApplicationMutex()
        {
            if (_applicationMutex == null)
                return false;
            try
            {
                _ownsApplicationMutex = _applicationMutex.WaitOne(0);
            }
            catch (AbandonedMutexException)
            {
                _ownsApplicationMutex = true;
            }
            return _ownsApplicationMutex;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Process FindOtherRunningInstance()
        {
            Process current = Process.GetCurrentProcess();
            string currentPath = GetProcessExecutablePath(current);
            if (string.IsNullOrEmpty(currentPath))
                currentPath = System.Reflection.Assembly.GetExecutingAssembly().Location.Replace(".vshost.exe", ".exe");

            Process[] samePidName = Process.GetProcessesByName(current.ProcessName);
            foreach (Process p in samePidName)
            {
                if (p.Id == current.Id)
                    continue;
                try
                {
                    string otherPath = GetProcessExecutablePath(p);
                    if (string.Equals(otherPath, currentPath, StringComparison.OrdinalIgnoreCase))
                        return p;
                }
                catch
                {
                    // 对端进程退出或无权限读取时，跳过，不影响主流程
                }
            }
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetProcessExecutablePath(Process process)
        {
            try
            {
                return process.MainModule != null ? process.MainModule.FileName : null;
            }
            catch
            {
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool TryActivateRunningInstance(Process instance)
        {
            try
            {
                instance.Refresh();
                if (instance.HasExited)
                {
                    SimpleLog.Log("旧实例已退出，继续启动。PID=" + instance.Id.ToString(), "林晓");
                    return false;
                }

                IntPtr handle = instance.MainWindowHandle;
                // A copy that is still starting or shutting down may have no main window yet.
                if (handle == IntPtr.Zero)
                {
                    SimpleLog.Log("旧实例暂无主窗口句柄，继续等待。PID=" + instance.Id.ToString(), "林晓");
                    return false;
                }

                const int swRestore = 1;
                // Neither return value is checked, so success is reported once both calls have
                // been made.
                ShowWindowAsync(handle, swRestore);
                SetForegroundWindow(handle);
                SimpleLog.Log("已激活旧实例窗口。PID=" + instance.Id.ToString(), "林晓");
                return true;
            }
            catch (Exception ex)
            {
                SimpleLog.Log("激活旧实例异常: " + ex.Message, "林晓");
                return false;
            }
        }
    }
}
