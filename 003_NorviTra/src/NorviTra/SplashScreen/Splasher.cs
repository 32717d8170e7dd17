using System;
using System.Windows.Forms;

namespace NorviTra.SplashScreen
{
    /// <summary>A splash form that can show the start-up status Splasher is given.</summary>
    public interface ISplashForm
    {
        void SetStatusInfo(string status);
    }

    /// <summary>
    /// Shows a splash form while the main window is built, shows the start-up status on it, and
    /// closes it once the main window is up. The form lives on the thread that shows it (the
    /// program's UI thread): Mono's Windows Forms runs every window over one X connection and
    /// crashed now and then with a second thread running its own message loop.
    /// </summary>
    public static class Splasher
    {
        private static Form splashForm;
        private static string status = "";

        /// <summary>Shows a new form of the given type (a Form with a parameterless constructor).</summary>
        public static void Show(Type splashFormType)
        {
            if (splashForm != null)
            {
                return;
            }
            splashForm = (Form)Activator.CreateInstance(splashFormType);
            ShowStatus();
            splashForm.Show();
            Application.DoEvents();
        }

        /// <summary>Whether the splash form is on screen (it is once Show returns).</summary>
        public static bool WaitUntilReady(int timeout)
        {
            Form form = splashForm;
            return form != null && form.Visible;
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
            if (form == null || form.IsDisposed)
            {
                return;
            }
            if (form.InvokeRequired)
            {
                form.BeginInvoke(new MethodInvoker(form.Close));
            }
            else
            {
                form.Close();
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
            if (form.InvokeRequired)
            {
                form.BeginInvoke(new MethodInvoker(delegate { splash.SetStatusInfo(text); }));
            }
            else
            {
                splash.SetStatusInfo(text);
                form.Update();
            }
        }
    }
}
