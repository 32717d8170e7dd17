/*
 * Shows a small top-most wait window on its own STA thread while work runs, optionally only after
 * a delay, so quick work never shows it. RunCore runs the work on the calling thread and sets a
 * shared event when it finishes. The window thread waits on that event for the delay, then creates
 * the form and closes it from a timer once the event is set. Work exceptions are logged, held
 * until the window thread is done, then rethrown wrapped. The background variant runs the work on
 * a pool thread and pumps messages on the calling thread.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Tools;

namespace NorviTra.Hepler
{
    /// <summary>
    /// 轻量级「加载中」反馈，用于耗时操作期间的提示。
    /// - 可指定短延迟显示，操作若在延迟内完成则完全不弹窗；
    /// - 独立线程承载对话框（STA），操作结束后在 finally 中关闭。
    /// </summary>
    public static class UiLoadingHelper
    {
        /// <summary>短耗时任务的默认延迟显示阈值（毫秒）。</summary>
        public const int DefaultDelayMs = 300;

        /// <summary>
        /// 创建（不显示）一个居中、无系统按钮、置顶的等待窗体。
        /// 调用方负责 Show/Close；承载窗体的线程必须是 STA 且泵消息。
        /// </summary>
        public static Form CreateLoadingForm(string tipText = null)
        {
            var form = new Form();
            // The title uses the localized preview text, or a built-in one when that is empty.
            form.Text = string.IsNullOrEmpty(MultiLingual.PublicLanguage._Preview) ? "加载中" : MultiLingual.PublicLanguage._Preview;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.ControlBox = false; // 不显示关闭按钮，由调用方统一关闭
            form.ShowInTaskbar = false;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.TopMost = true;
            form.Size = new Size(360, 120);
            form.BackColor = Color.White;

            var label = new Label();
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Font = new Font("微软雅黑", 10.5f, FontStyle.Regular);

            // Tip text takes precedence over the localized loading text, which takes precedence
            // over the built-in default.
            if (!string.IsNullOrEmpty(tipText)) label.Text = tipText;
            else if (!string.IsNullOrEmpty(MultiLingual.PublicLanguage._Loading)) label.Text = MultiLingual.PublicLanguage._Loading;
            else label.Text = "加载中…";

            form.Controls.Add(label);
            return form;
        }

        /// <summary>
        /// 立即在后台线程显示「加载中」窗体并执行指定委托。
        /// </summary>
        public static void RunWithLoading(IWin32Window owner, Action work, string tipText = null)
        {
            RunWithLoadingDelayed(owner, work, tipText, 0);
        }

        /// <summary>
        /// 带短延迟显示的加载反馈。
        /// work 异常会记录日志，并包装为 InvalidOperationException 重新抛出。
        /// </summary>
        public static void RunWithLoadingDelayed(IWin32Window owner, Action work, string tipText = null, int delayMs = DefaultDelayMs)
        {
            // Null work returns without showing anything, and a negative delay is treated as no
            // delay.
            if (work == null) return;
            if (delayMs < 0) delayMs = 0;

            // The exception is held until RunCore has closed the window and joined its thread,
            // then rethrown with the original as InnerException.
            Exception workError = null;
            RunCore(
                delayMs,
                tipText,
                () =>
                {
                    try
                    {
                        work();
                    }
                    catch (Exception ex)
                    {
                        workError = ex;
                        LogHelper.eventErrorLogUpdata("NorviTra", ex.Message);
                    }
                });

            if (workError != null)
            {
                throw new InvalidOperationException(workError.Message, workError);
            }
        }

        /// <summary>
        /// 延迟显示+后台执行+主UI继续泵DoEvents等待完成。
        /// 避免后台执行期间 UI 线程被锁死导致「未响应」。与 RunCore 的区别：
        /// RunCore 在调用线程上执行 work；本方法用后台线程执行 work，调用线程主动 DoEvents。
        /// </summary>
        public static void RunBackgroundWithLoadingDelayed(IWin32Window owner, Action backgroundWork, string tipText = null, int delayMs = DefaultDelayMs)
        {
            if (backgroundWork == null) return;
            if (delayMs < 0) delayMs = 0;

            Exception workError = null;
            // Runs inside RunWithLoadingDelayed, so the window behaves the same. The lambda's own
            // rethrow is caught, logged and wrapped again by that method.
            RunWithLoadingDelayed(owner, () =>
            {
                using (var finished = new ManualResetEvent(false))
                {
                    // 后台线程执行真实工作
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        try { backgroundWork(); }
                        catch (Exception ex)
                        {
                            workError = ex;
                            LogHelper.eventErrorLogUpdata("NorviTra", ex.Message);
                        }
                        finally
                        {
                            try { finished.Set(); } catch { }
                        }
                    });
                    // 主 UI 继续泵消息，等待后台完成，保证 UI 不被锁死
                    while (!finished.WaitOne(50))
                    {
                        // Waits in 50 ms slices and pumps the calling thread's messages between
                        // them, so events on that thread can run during the wait.
                        Application.DoEvents();
                    }
                }
                if (workError != null)
                {
                    throw new InvalidOperationException(workError.Message, workError);
                }
            }, tipText, delayMs);
        }

        private static void RunCore(int delayMs, string tipText, Action work)
        {
            // Set by the calling thread when work ends, and read by the window thread both for the
            // initial delay and in the close timer.
            var completed = new ManualResetEvent(false);

            try
            {
                var waitFormLock = new object();
                // Written on the window thread and read in the finally block under the same lock,
                // so the reader sees either null or the created form.
                Form waitForm = null;

                var uiThread = new Thread(() =>
                {
                    try
                    {
                        // Returns without creating a window when work finishes within delayMs;
                        // with a delay of 0 the window shows at once unless work is already done.
                        if (completed.WaitOne(delayMs)) return; // 在延迟内完成，不显示
                        var form = CreateLoadingForm(tipText);
                        lock (waitFormLock) { waitForm = form; }

                        // A WinForms timer ticks on this thread's message loop, so Close runs on
                        // the thread that owns the form. It checks the event every 80 ms.
                        var poll = new System.Windows.Forms.Timer();
                        poll.Interval = 80;
                        poll.Tick += (s, e) =>
                        {
                            if (completed.WaitOne(0))
                            {
                                poll.Stop();
                                poll.Dispose();
                                try { form.Close(); } catch { }
                            }
                        };
                        // The timer starts on Load, after the message loop is running.
                        form.Load += (s, e) => { poll.Start(); };
                        form.FormClosed += (s, e) => { try { poll.Stop(); poll.Dispose(); } catch { } };
                        Application.Run(form);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.eventErrorLogUpdata("NorviTra", ex.Message);
                    }
                });
                // A background thread does not keep the process alive; STA is required for
                // WinForms windows.
                uiThread.IsBackground = true;
                uiThread.SetApartmentState(ApartmentState.STA);
                uiThread.Name = "NorviTraLoadingUI";
                uiThread.Start();

                try
                {
                    work();
                }
                finally
                {
                    // Set in finally, so the window closes even when work throws.
                    completed.Set();
                    // 保险关闭：若 UI 已显示但循环未退出（极端竞态），主动关闭
                    Form formToClose = null;
                    lock (waitFormLock) { formToClose = waitForm; }
                    try
                    {
                        if (formToClose != null && formToClose.IsHandleCreated && !formToClose.IsDisposed)
                        {
                            // BeginInvoke marshals the close to the window thread and needs a
                            // created handle, hence the check above.
                            formToClose.BeginInvoke((Action)(() =>
                            {
                                try { if (!formToClose.IsDisposed) formToClose.Close(); } catch { }
                            }));
                        }
                    }
                    catch
                    {
                        // 窗体可能已关闭或句柄已丢失，忽略
                    }

                    // Waits up to 5 seconds for the window thread to exit and only logs on
                    // timeout.
                    if (!uiThread.Join(5000))
                    {
                        LogHelper.eventErrorLogUpdata("NorviTra", "等待窗体线程退出超时");
                    }
                }
            }
            finally
            {
                completed.Dispose();
            }
        }
    }
}
