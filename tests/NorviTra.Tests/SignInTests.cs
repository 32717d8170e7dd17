/*
 * Drives the sign-in windows end to end against the server at OnlineServer.Url. Most tests queue
 * steps on a Script, then call LogIn.Signin or a MainForm method that shows a modal window; the
 * Script's timers act in whichever dialog is on top while that modal loop runs. Once the modal
 * call returns, disposing the Script rethrows the first failure from any step and checks that
 * every queued step ran. Verification codes are read back from the lines the server printed.
 * MessageBoxCatcher records each message box text, so tests can compare, in order, what the user
 * was told. The last test checks the signing and input-check helpers directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using MultiLingual;
using NorviTra.SignIn;
using PublicTool.Forms;
using PublicTool.HeplerClass;
using SignInEmail.Forms;
using SignInHelper;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace NorviTra.Tests
{
    /// <summary>
    /// Acts in the program's dialogs as a user would, one step at a time: each step waits until a
    /// form of its type is the one on top (DataSourceManagerTests.MessageBoxCatcher closes message
    /// boxes). A timer does not tick again while its own tick shows a modal dialog, so each
    /// step runs on a timer of its own. A failing step closes the dialogs and is rethrown by Dispose.
    /// </summary>
    internal sealed class Script : IDisposable
    {
        /// <summary>
        /// Pending steps, in order: the form type to wait for, a readiness check on that form, and
        /// the action to run in it. Only the head is ever looked at, and it is removed just before
        /// its action runs.
        /// </summary>
        private readonly Queue<Tuple<Type, Func<Form, bool>, Action<Form>>> steps = new Queue<Tuple<Type, Func<Form, bool>, Action<Form>>>();
        /// <summary>
        /// Holds every timer Next has made. Once the queue is empty they keep ticking without doing
        /// anything, until Dispose disposes them all.
        /// </summary>
        private readonly List<Timer> timers = new List<Timer>();
        /// <summary>
        /// Keeps only the first exception from a step or a timeout, so the error rethrown later is
        /// the root cause and not a follow-on failure.
        /// </summary>
        private Exception error;

        /// <summary>
        /// Starts the first timer at once. Steps added afterwards by When are still seen, because
        /// the timer only ticks when the caller's modal dialog pumps messages.
        /// </summary>
        public Script()
        {
            Next();
        }

        /// <summary>Acts in the form of type T once it is open and, when ready is given, ready for it.</summary>
        public Script When<T>(Action<T> action, Func<T, bool> ready = null) where T : Form
        {
            // The casts wrap the typed delegates so steps for different form types can share one
            // queue; a missing ready check counts as ready.
            steps.Enqueue(Tuple.Create<Type, Func<Form, bool>, Action<Form>>(typeof(T), form => ready == null || ready((T)form), form => action((T)form)));
            return this;
        }

        private void Next()
        {
            // Looks every 100 ms. With the limit of 150 failed looks below, a step waits about 15
            // seconds before it times out.
            Timer timer = new Timer { Interval = 100 };
            timers.Add(timer);
            // Each timer has its own count, so the timeout applies to each step, not to the whole
            // script.
            int waited = 0;
            timer.Tick += (s, e) =>
            {
                if (steps.Count == 0)
                    return;
                Tuple<Type, Func<Form, bool>, Action<Form>> step = steps.Peek();
                // The step's form must be the one on top: the last opened that is still shown.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                // A different form on top, such as the previous window still closing, only means
                // the step waits another tick.
                if (form == null || !step.Item1.IsInstanceOfType(form) || !step.Item2(form))
                {
                    if (++waited > 150)
                        Fail(new TimeoutException("No " + step.Item1.Name + " came up or got ready"));
                    return;
                }
                timer.Stop();
                steps.Dequeue();
                // Dequeuing and starting the next timer must come before the action. An action
                // that opens a modal dialog returns only after that dialog closes, and by then the
                // following steps must already have run inside it.
                Next();
                try { step.Item3(form); }
                catch (Exception ex) { Fail(ex); }
            };
            timer.Start();
        }

        private void Fail(Exception ex)
        {
            error = error ?? ex;
            steps.Clear();
            // Closing from the last opened form backwards shuts nested dialogs before their
            // owners, so each modal loop unwinds in turn and the outer call returns.
            foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToList())
                form.Close();
        }

        public void Dispose()
        {
            // The timers are disposed first, so none keeps ticking after the script ends, even
            // when the rethrow below leaves the method.
            timers.ForEach(t => t.Dispose());
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
            // A step still queued means its form never came up before the modal call returned,
            // which fails the test here.
            Assert.Empty(steps);
        }

        public static T Get<T>(object owner, string field)
        {
            // Finds public or non-public instance fields of the object's runtime type; private
            // fields of base types are not found. A name that isn't there makes GetField return
            // null, and the call then throws NullReferenceException.
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>Runs the handler as the control's event would.</summary>
        public static void Click(object owner, string handler)
        {
            // Only non-public instance methods are found. The sender passed is null, so the
            // handler cannot tell which control raised it.
            owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { null, EventArgs.Empty });
        }

        /// <summary>Types into a box of the sign-in windows, whose Tag tells typed text from the hint.</summary>
        public static void Type(Form form, string box, string text)
        {
            TextBox textBox = Get<TextBox>(form, box);
            textBox.Text = text;
            textBox.Tag = "true";
        }
    }

    public class SignInTests
    {
        public SignInTests()
        {
            // Loads the English texts into both language stores, so the message box texts compared
            // in the tests are the English ones.
            PublicLanguage.GetXMLValue("en-US");
            Localization.Load("en-US");
            // Reading OnlineServer.Url runs OnlineServer's type initialization, if it has one,
            // before any test contacts the server; the value itself is not needed here.
            string server = OnlineServer.Url;
        }

        internal static string NewEmail()
        {
            // Ten hex digits of a new GUID give a fresh address on each call, so a registration
            // doesn't collide with accounts made by earlier runs.
            return "u" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@example.com";
        }

        /// <summary>The last code the server printed for the account.</summary>
        internal static string CodeFor(string account)
        {
            lock (OnlineServer.Output)
                return OnlineServer.Output.Last(l => l.Contains("verification code for " + account + ":")).Split(' ').Last();
        }

        /// <summary>Signs in as MainForm does (LogIn.Signin), acting in the sign-in window.</summary>
        internal static bool Signin(Script script, out string userId, out string userName)
        {
            string account, head, phone, email, token;
            // The output values this helper does not return are discarded.
            bool result = LogIn.Signin("English", Color.FromArgb(0, 53, 145), out account, out userId, out head, out phone, out email, out token, out userName);
            // Dispose comes after the modal sign-in returns, so a failed step, or one that never
            // ran, fails the test at this point.
            script.Dispose();
            return result;
        }

        /// <summary>Registers through the sign-in window as a user does, then closes it.</summary>
        internal static void Register(string email, string password)
        {
            string userId, userName;
            // The last step closes the window instead of signing in, so Signin returns false,
            // which the assert below requires.
            Script script = new Script()
                .When<FormLogIn>(f => Script.Click(f, "btnEmailRegister_Click"))
                .When<EmailFormRegister>(f => { Script.Type(f, "TxtPhoneNumber", email); Script.Click(f, "BtnGetVerificationCode_Click"); })
                .When<EmailFormRegister>(f =>
                {
                    // The code is read only in this second step, after the first step's click
                    // asked the server to send it.
                    Script.Type(f, "TxtVerificationCode", CodeFor(email));
                    Script.Type(f, "TxtPassword", password);
                    Script.Type(f, "TxtDuplicatepassword", password);
                    Script.Click(f, "BtnRegister_Click");
                })
                .When<FormLogIn>(f => Script.Click(f, "btnClose_Click"));
            using (new DataSourceManagerTests.MessageBoxCatcher())
                Assert.False(Signin(script, out userId, out userName));
        }

        /// <summary>A new user, registered and signed in; returns its id.</summary>
        internal static string NewUser()
        {
            string email = NewEmail(), userId, userName;
            Register(email, "secret1");
            // Signs in with the address and password that were just registered.
            Script script = new Script().When<FormLogIn>(f => { Script.Type(f, "tbxPhoneNumber", email); Script.Type(f, "tbxPassword", "secret1"); Script.Click(f, "btnSignIn_Click"); });
            Assert.True(Signin(script, out userId, out userName));
            return userId;
        }

        [Fact]
        public void RegisteringByEmailTakesTheCodeTheServerSentAndCountsDownTheResend()
        {
            string email = NewEmail();
            using (var boxes = new DataSourceManagerTests.MessageBoxCatcher())
            {
                string userId, userName;
                Script script = new Script()
                    .When<FormLogIn>(f => Script.Click(f, "btnEmailRegister_Click"))
                    .When<EmailFormRegister>(f => { Script.Type(f, "TxtPhoneNumber", email); Script.Click(f, "BtnGetVerificationCode_Click"); })
                    .When<EmailFormRegister>(f =>
                    {
                        // Starts with a wrong code. The registration must fail with a message and
                        // leave the form open, so the next step finds the same EmailFormRegister
                        // again.
                        Script.Type(f, "TxtVerificationCode", "000000");
                        Script.Type(f, "TxtPassword", "secret1");
                        Script.Type(f, "TxtDuplicatepassword", "secret1");
                        Script.Click(f, "BtnRegister_Click");
                    })
                    .When<EmailFormRegister>(f =>
                    {
                        // The resend button counts down with the text of _RIS ("Resend in $S$s").
                        Assert.Matches(@"^Resend in \d+s$", Script.Get<Button>(f, "BtnGetVerificationCode").Text);
                        // Only the code is typed again; the password boxes still hold what the
                        // previous step typed.
                        Script.Type(f, "TxtVerificationCode", CodeFor(email));
                        Script.Click(f, "BtnRegister_Click");
                    })
                    .When<FormLogIn>(f => { Script.Type(f, "tbxPhoneNumber", email); Script.Type(f, "tbxPassword", "secret1"); Script.Click(f, "btnSignIn_Click"); });
                Assert.True(Signin(script, out userId, out userName));

                // The texts appear in the order shown: one failure for the wrong code, then the
                // success message. The sign-in itself shows no box.
                Assert.Equal(new[] { "The verification code is wrong or has expired", "Registration succeeded" }, boxes.Texts);
            }
        }

        [Fact]
        public void LogInTakesTheRightPasswordOnlyAndTellsTheUserName()
        {
            string email = NewEmail();
            Register(email, "secret1");
            using (var boxes = new DataSourceManagerTests.MessageBoxCatcher())
            {
                string userId, userName;
                Script script = new Script()
                    .When<FormLogIn>(f => { Script.Type(f, "tbxPhoneNumber", email); Script.Type(f, "tbxPassword", "wrong12"); Script.Click(f, "btnSignIn_Click"); })
                    .When<FormLogIn>(f => { Script.Type(f, "tbxPassword", "secret1"); Script.Click(f, "btnSignIn_Click"); });
                Assert.True(Signin(script, out userId, out userName));

                Assert.Equal(new[] { "The password is wrong" }, boxes.Texts);
                // The id the server returns is all digits.
                Assert.Matches(@"^\d+$", userId);
                // For an account registered by email, the user name reported is the address
                // itself.
                Assert.Equal(email, userName);
                Assert.Equal(email, Struct.accountNumber);
            }
        }

        [Fact]
        public void ResettingThePasswordMakesLogInTakeTheNewOne()
        {
            string email = NewEmail();
            Register(email, "secret1");
            using (var boxes = new DataSourceManagerTests.MessageBoxCatcher())
            {
                string userId, userName;
                Script script = new Script()
                    .When<FormLogIn>(f => Script.Click(f, "btnForgetPassword_Click"))
                    .When<EmailFormResetPassword>(f => { Script.Type(f, "TxtPhoneNumber", email); Script.Click(f, "BtnGetVerificationCode_Click"); })
                    .When<EmailFormResetPassword>(f =>
                    {
                        Script.Type(f, "TxtVerificationCode", CodeFor(email));
                        Script.Type(f, "TxtPassword", "secret2");
                        Script.Type(f, "TxtDuplicatepassword", "secret2");
                        Script.Click(f, "BtnRegister_Click");
                    })
                    .When<FormLogIn>(f => { Script.Type(f, "tbxPhoneNumber", email); Script.Type(f, "tbxPassword", "secret1"); Script.Click(f, "btnSignIn_Click"); })
                    .When<FormLogIn>(f => { Script.Type(f, "tbxPassword", "secret2"); Script.Click(f, "btnSignIn_Click"); });
                Assert.True(Signin(script, out userId, out userName));

                Assert.Equal(new[] { "The password has been changed", "The password is wrong" }, boxes.Texts);
            }
        }

        [Fact]
        public void RememberedAccountFillsTheNextSignInWindow()
        {
            string email = NewEmail();
            Register(email, "secret1");
            // FileRestorer puts the remembered-account file back afterwards, since ticking the
            // boxes below writes to it.
            using (new TestSupport.FileRestorer(Path.Combine(TestSupport.BaseDir, "Main", "AccountPassword.ini")))
            {
                string userId, userName;
                Script script = new Script().When<FormLogIn>(f =>
                {
                    Script.Type(f, "tbxPhoneNumber", email);
                    Script.Type(f, "tbxPassword", "secret1");
                    Script.Get<CheckBox>(f, "cbxRememberPassword").Checked = true;
                    Script.Get<CheckBox>(f, "cbxAutomaticLogon").Checked = true;
                    Script.Click(f, "btnSignIn_Click");
                });
                Assert.True(Signin(script, out userId, out userName));
                // The password is kept, but not as it was typed.
                Assert.DoesNotContain("secret1", File.ReadAllText(Path.Combine(TestSupport.BaseDir, "Main", "AccountPassword.ini")));

                // A fresh FormLogIn reads the remembered values when it is created, so no script
                // is needed to check them.
                using (FormLogIn next = new FormLogIn())
                {
                    Assert.True(Script.Get<CheckBox>(next, "cbxRememberPassword").Checked);
                    Assert.Equal(email, Script.Get<TextBox>(next, "tbxPhoneNumber").Text);
                    // The stored password comes back as the typed text, even though the file does
                    // not hold it in that form.
                    Assert.Equal("secret1", Script.Get<TextBox>(next, "tbxPassword").Text);
                }

                // Automatic logon: the next start signs the remembered account in by itself.
                Public.userId = Post.CloudUserid = "";
                using (MainForm main = new MainForm(""))
                {
                    // Calls the private method directly instead of waiting for the main window to
                    // reach it.
                    main.GetType().GetMethod("TryAutoSignInAfterMusic", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
                    Assert.Equal(userId, Post.CloudUserid);
                    // Cleared again so the signed-in state does not carry over into other tests.
                    Post.CloudUserid = string.Empty;
                }
            }
        }

        [Fact]
        public void LogInByCodeTakesTheCodeSentToThePhoneOnly()
        {
            // The upper bound of Random.Next is exclusive, so the middle part is always nine
            // digits and the number eleven digits. For example, "1" + "234567890" + "0" gives
            // "12345678900", the length IsPhoneNumber accepts in the last test.
            string phone = "1" + new Random().Next(100000000, 999999999) + "0";
            Register(phone, "secret1");
            using (var boxes = new DataSourceManagerTests.MessageBoxCatcher())
            {
                string userId, userName;
                Script script = new Script()
                    .When<FormLogIn>(f => { Script.Click(f, "btnSMSLogin_Click"); Script.Type(f, "tbxPhoneNumber", phone); Script.Click(f, "btnVerifyCode_Click"); })
                    .When<FormLogIn>(f => { Script.Type(f, "tbxPassword", "000000"); Script.Click(f, "btnSignIn_Click"); })
                    .When<FormLogIn>(f => { Script.Type(f, "tbxPassword", CodeFor(phone)); Script.Click(f, "btnSignIn_Click"); });
                Assert.True(Signin(script, out userId, out userName));

                Assert.Equal(new[] { "The verification code is wrong or has expired" }, boxes.Texts);
                Assert.Equal(phone, userName);
            }
        }

        /// <summary>
        /// Plays the browser of FormThirdLogin, which Mono's Windows Forms can't show: signs in as name
        /// on the third party's page and hands the address it sends back on to the form.
        /// </summary>
        private static void ThirdPartyPage(FormThirdLogin form, string page, string name)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(page + "/authorize?name=" + name);
            // The redirect is not followed, so the Location header, which is the address the page
            // sends back, can be read.
            request.AllowAutoRedirect = false;
            using (WebResponse response = request.GetResponse())
            {
                // Location may be relative, so it is resolved against the page address.
                Uri back = new Uri(new Uri(page), response.Headers["Location"]);
                // Hands the address to the navigated handler as if the browser had landed there.
                form.GetType().GetMethod("webBrowser1_Navigated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, new WebBrowserNavigatedEventArgs(back) });
            }
        }

        [Fact]
        public void WeChatSignInBindsAnAccountOnceAndThenSignsInWithTheReturnedCode()
        {
            string email = NewEmail(), name = Guid.NewGuid().ToString("N");
            Register(email, "secret1");
            using (var boxes = new DataSourceManagerTests.MessageBoxCatcher())
            {
                string userId, userName, again, againName;
                Script script = new Script()
                    .When<FormLogIn>(f => Script.Click(f, "btnWeChatLogin_Click"))
                    .When<FormThirdLogin>(f => ThirdPartyPage(f, Default.WeChatLoginCode, name))
                    .When<FormBindAccount>(f => { Script.Type(f, "tbxAccount", email); Script.Type(f, "tbxPassword", "wrong12"); Script.Click(f, "btnBind_Click"); })
                    .When<FormBindAccount>(f => { Script.Type(f, "tbxPassword", "secret1"); Script.Click(f, "btnBind_Click"); });
                Assert.True(Signin(script, out userId, out userName));
                // The second run queues no binding step, so it passes only if the same third-party
                // name now signs straight in to the bound account.
                script = new Script()
                    .When<FormLogIn>(f => Script.Click(f, "btnWeChatLogin_Click"))
                    .When<FormThirdLogin>(f => ThirdPartyPage(f, Default.WeChatLoginCode, name));
                Assert.True(Signin(script, out again, out againName));

                // Only the failed binding produced a message.
                Assert.Equal(new[] { "Wrong account or password" }, boxes.Texts);
                Assert.Equal(userId, again);
                Assert.Equal(email, againName);
            }
        }

        /// <summary>Opens the account popup as the account button does and clicks one of its items.</summary>
        private static void Choose(MainForm main, string item)
        {
            // OnMouseDown is protected on Control, so it is reached through reflection. A left
            // press at (5, 5) stands for the user's click.
            MethodInfo mouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
            mouseDown.Invoke(Script.Get<Button>(main, "BtnUserSetting"), new object[] { click });
            // The item button is taken from the frmMenbro field of MainForm, which the first
            // mouse-down has just opened.
            mouseDown.Invoke(Script.Get<Button>(Script.Get<frmMenbro>(main, "frmMenbro"), item), new object[] { click });
        }

        [Fact]
        public void AccountPopupSignsInOpensTheMemberCentreAndSignsOut()
        {
            string email = NewEmail();
            Register(email, "secret1");
            // The user's language file is restored afterwards, because signing out writes to it.
            string userFile = Path.Combine(TestSupport.BaseDir, "language", "en-US", "en-US.xml");
            // The UI culture is saved here and set back in finally, so the test leaves the thread
            // as it found it.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            using (new TestSupport.FileRestorer(Path.Combine(TestSupport.BaseDir, "Lang", "Default.dll")))
            using (new TestSupport.FileRestorer(userFile))
            using (MainForm main = new MainForm(""))
            {
                try
                {
                    main.Show();
                    // Pumps messages for up to 200 rounds of 20 ms, about four seconds, until the
                    // startup timer field is set, taken as the sign that the window has finished
                    // starting.
                    for (int i = 0; i < 200 && Script.Get<Timer>(main, "_startupHeartbeatTimer") == null; i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }
                    // The using makes the script's Dispose run as soon as Choose returns, so a
                    // failure in the sign-in window surfaces right here.
                    using (new Script().When<FormLogIn>(f => { Script.Type(f, "tbxPhoneNumber", email); Script.Type(f, "tbxPassword", "secret1"); Script.Click(f, "btnSignIn_Click"); }))
                        Choose(main, "BtnLogIn");
                    Assert.Equal(Public.userId, Post.CloudUserid);
                    Assert.True(Script.Get<Panel>(main, "plMember").Visible);
                    // The avatar the server gave, downloaded to userPic.png.
                    Assert.Equal(new Size(64, 64), Script.Get<Button>(main, "BtnUserSetting").BackgroundImage.Size);

                    // The member centre opens in the browser (none here: see README) on the user's page.
                    Choose(main, "BtnPersonCenter");
                    // The member centre address is fetched directly and must mention the account.
                    Assert.Contains(email, new WebClient().DownloadString(Script.Get<string>(main, "url")));

                    Choose(main, "BtnLogOut");
                    Assert.Equal("", Post.CloudUserid);
                    Assert.False(Script.Get<Panel>(main, "plMember").Visible);
                    // Signing out writes the not-signed-in status into the userid entry of the
                    // user's language file.
                    Assert.Equal(PublicLanguage._Loginstatus, LanguageAdmin.Read(userFile, "userid", ""));

                    // Signed out, the member items ask for sign-in first.
                    using (new Script().When<FormLogIn>(f => Script.Click(f, "btnClose_Click")))
                        Choose(main, "BtnOpenMember");
                }
                finally
                {
                    // Resets the shared sign-in state even when an assert above has failed.
                    Post.CloudUserid = string.Empty;
                    Thread.CurrentThread.CurrentUICulture = culture;
                    main.Close();
                    // Background reads of the settings started by the window end before they are restored.
                    Thread.Sleep(300);
                }
            }
        }

        [Fact]
        public void SignedContentIsTheSortedFieldsButTheSignature()
        {
            // The signature entry and the empty phone are there on purpose: the first must be left
            // out, and the second kept as "phone=".
            var fields = new SortedDictionary<string, string> { { "timestamp", "1700000000" }, { "signature", "old" }, { "appSecret", "KEY" }, { "email", "a@b.example" }, { "phone", "" } };

            string content = Public.GetSignContent(fields);

            // Keys in sorted order (appSecret, email, phone, timestamp), each written as key=value
            // and joined by &, with signature dropped.
            Assert.Equal("appSecret=KEY&email=a@b.example&phone=&timestamp=1700000000", content);
            // The expected digest of "abc" pins down both the hash and its lowercase hex form.
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", Public.SHA("abc"));
            Assert.True(Public.IsEmail("a.b+c@mail.example.com"));
            Assert.False(Public.IsEmail("13800138000"));
            // Eleven digits are accepted as a phone number and ten are refused.
            Assert.True(Public.IsPhoneNumber("13800138000"));
            Assert.False(Public.IsPhoneNumber("1380013800"));
        }
    }
}
