using System;
using System.Threading;
using System.Windows.Forms;

namespace NorviTra.SplashScreen
{
    /// <summary>A splash form that can show the start-up status Splasher is given.</summary>
    public interface ISplashForm
    {
        void SetStatusInfo(string status);
    }

    /// <summary>
    /// Shows a splash form on a thread of its own while the main window is built, shows the
    /// start-up status on it, and closes it once the main window is up.
    /// </summary>
    public static class Splasher
    {
        private static Form splashForm;
        private static Thread splashThread;
        private static readonly ManualResetEvent ready = new ManualResetEvent(false);
        private static string status = "";

        /// <summary>Shows a new form of the given type (a Form with a parameterless constructor).</summary>
        public static void Show(Type splashFormType)
        {
            if (splashThread != null)
            {
                return;
            }
            ready.Reset();
            splashThread = new Thread(delegate ()
            {
                splashForm = (Form)Activator.CreateInstance(splashFormType);
                splashForm.Shown += delegate { ready.Set(); };
                ShowStatus();
                Application.Run(splashForm);
                ready.Set();
            });
            splashThread.IsBackground = true;
            splashThread.SetApartmentState(ApartmentState.STA);
            splashThread.Start();
        }

        /// <summary>Waits at most timeout milliseconds for the splash form to be on screen.</summary>
        public static bool WaitUntilReady(int timeout)
        {
            return ready.WaitOne(timeout);
        }

        /// <summary>The status line of the splash form.</summary>
        public static string Status
        {
            get { return status; }
            set
            {
                status = value ?? "";
                ShowStatus();
            }
        }

        /// <summary>Closes the splash form; nothing happens when none is shown.</summary>
        public static void Close()
        {
            Form form = splashForm;
            splashForm = null;
            splashThread = null;
            if (form != null && form.IsHandleCreated && !form.IsDisposed)
            {
                form.BeginInvoke(new MethodInvoker(form.Close));
            }
        }

        private static void ShowStatus()
        {
            Form form = splashForm;
            ISplashForm splash = form as ISplashForm;
            if (splash == null)
            {
                return;
            }
            string text = status;
            if (form.IsHandleCreated)
            {
                form.BeginInvoke(new MethodInvoker(delegate { splash.SetStatusInfo(text); }));
            }
            else
            {
                splash.SetStatusInfo(text);
            }
        }
    }
}
