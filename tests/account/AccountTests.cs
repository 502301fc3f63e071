/*
 * Drives sign-in, sign-out and the start-up token refresh end to end. Each test starts a
 * StubServer and composes Connect's container through Start. It then acts through tray commands,
 * the LoginForm or ILoginService, and checks the auth values in the registry, the visible tray
 * menu texts and the tray icon colour. The constructor saves and deletes the listed values under
 * the app key and installs a WindowsFormsSynchronizationContext. Dispose closes forms, disposes
 * the container, puts back the previous context and writes the saved values back. Async work is
 * awaited through Pump, which runs the message loop so continuations posted to that context can
 * execute.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using draterex.connect.@event;
using draterex.connect.Properties;
using draterex.connect.ui.app;
using draterex.connect.ui.commands;
using draterex.connect.ui.models;
using draterex.core.account;
using draterex.core.account.login.ui;
using draterex.infra;
using draterex.infra.constants;
using draterex.infra.services.api;
using draterex.infra.services.reg;
using draterex.tests.common;
using Microsoft.Win32;
using Xunit;

namespace draterex.tests.account
{
    /// <summary>
    /// Sign in through the LoginForm, sign out from the tray menu and the token refresh at start,
    /// against the stand-in server, in Connect's container. Values under the app key are put back.
    /// </summary>
    public class AccountTests : IDisposable
    {
        const string Email = "vendor@example.com", Password = "vendor123";
        /// <summary>
        /// These are every value the tests may write. Each is saved and then deleted, so a test
        /// starts with no session, and each is restored afterwards with its original kind.
        /// </summary>
        static readonly string[] Values = { "Auth1", "Auth2", "Auth3", "Auth4", "Auth5", "FirstRun", "ConnectStatus", "ConnectSyncErrorCount" };
        /// <summary>
        /// Holds value and kind only for names that existed at construction; names missing here
        /// stay deleted after Dispose.
        /// </summary>
        readonly Dictionary<string, (object, RegistryValueKind)> saved = new Dictionary<string, (object, RegistryValueKind)>();
        /// <summary>
        /// Captured before the constructor replaces the current context, so Dispose can restore it.
        /// </summary>
        readonly SynchronizationContext context = SynchronizationContext.Current;

        public AccountTests()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(ConstReg.KEY_APP))
                foreach (var name in Values)
                {
                    if (key.GetValue(name) != null) saved[name] = (key.GetValue(name), key.GetValueKind(name));
                    // Passing false means nothing is thrown when the value is absent.
                    key.DeleteValue(name, false);
                }
            // The form's awaits come back through the message loop that Pump runs.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public void Dispose()
        {
            // ToList copies the collection first, because closing a form removes it from
            // Application.OpenForms during the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Close();
            AppContainer.Dispose();
            SynchronizationContext.SetSynchronizationContext(context);
            using (var key = Registry.CurrentUser.CreateSubKey(ConstReg.KEY_APP))
                foreach (var name in Values)
                {
                    // Deleting first removes anything the test wrote; only names saved at
                    // construction are written back.
                    key.DeleteValue(name, false);
                    if (saved.TryGetValue(name, out var v)) key.SetValue(name, v.Item1, v.Item2);
                }
        }

        static void Pump(Func<bool> done)
        {
            // Polls up to 1500 times with a 10 ms sleep, so a wait gives up after roughly 15 s
            // plus event time. DoEvents runs queued messages on this thread, including posted
            // await continuations. On time-out it returns silently, and callers assert afterwards.
            for (var i = 0; i < 1500 && !done(); i++) { Application.DoEvents(); Thread.Sleep(10); }
        }

        /// <summary>
        /// Asserting completion makes a time-out fail the test instead of blocking. GetResult
        /// rethrows the task's own exception rather than an AggregateException.
        /// </summary>
        static T Run<T>(Task<T> task) { Pump(() => task.IsCompleted); Assert.True(task.IsCompleted); return task.GetAwaiter().GetResult(); }

        static void Run(Task task) { Pump(() => task.IsCompleted); Assert.True(task.IsCompleted); task.GetAwaiter().GetResult(); }

        /// <summary>
        /// Returns the texts of visible top-level menu items only. Separators and unavailable items
        /// are dropped, so assertions follow what the current user sees.
        /// </summary>
        static string[] Menu() =>
            AppContainer.Get<AppMenu>().Items.OfType<ToolStripMenuItem>().Where(i => i.Available).Select(i => i.Text).ToArray();

        /// <summary>
        /// Reads AppIcon's private _trayIcon by reflection and samples pixel (16,16). Comparing it
        /// with the same pixel of a resource icon tells which icon is shown.
        /// </summary>
        static Color TrayColor() => ((NotifyIcon)typeof(AppIcon).GetField("_trayIcon", BindingFlags.NonPublic | BindingFlags.Instance)
            .GetValue(AppContainer.Get<AppIcon>())).Icon.ToBitmap().GetPixel(16, 16);

        static Color IconColor(Icon icon) => icon.ToBitmap().GetPixel(16, 16);

        /// <summary>
        /// Composes the container and loads the stored user, which the tests use instead of a full
        /// App start.
        /// </summary>
        static void Start()
        {
            AppContainer.CreateCompositionContainer(new AppCatalog());
            AppContainer.Get<IUserService>().ReloadUser();
        }

        /// <summary>Opens the LoginForm from the tray's Login item, types into it and presses Login.</summary>
        static Form SignInThroughTheForm(string email, string password)
        {
            // Single requires exactly one login command. After the click, the only open form is
            // taken as the LoginForm.
            AppContainer.GetAll<ITrayCommand>().OfType<UserLoginCommand>().Single().MenuItem.PerformClick();
            var form = Application.OpenForms.Cast<Form>().Single();
            // Searches child controls recursively by name; Single throws if the name is missing or
            // repeated.
            T Find<T>(string name) where T : Control => (T)form.Controls.Find(name, true).Single();
            Find<TextBox>("TextBoxLogin").Text = email;
            Find<TextBox>("TextBoxPassword").Text = password;
            Find<Button>("ButtonLogin").PerformClick();
            // Ends the wait when the form hides on success or shows its error label on refusal.
            // The caller then checks which of the two happened.
            Pump(() => !form.Visible || Find<Label>("LabelError").Visible);
            return form;
        }

        [Fact]
        public void SignInStoresTheSessionAndTheMenuFollows()
        {
            using (new StubServer())
            {
                Start();
                // Before sign-in, Login is the only item whose text starts with "Log".
                Assert.Equal(new[] { "Login" }, Menu().Where(i => i.StartsWith("Log")));

                var form = SignInThroughTheForm(Email, Password);

                Assert.False(form.Visible);
                Assert.NotEmpty(RegLanderaAuth.Token);
                Assert.Equal("Vera Vendor", UserServiceStatic.GetLoggedInUser().Name);
                Assert.Equal(Email, RegLastLoginEmailService.LastLoginEmail);
                // The filter limits the check to the session-related items the sign-in changes.
                Assert.Equal(new[] { "Log out (Vera Vendor)", "Manage packages on site", "Show log" }, Menu().Where(i => i.StartsWith("Log") || i.EndsWith(" on site") || i == "Show log"));
                Assert.Equal(IconColor(Resources.icon_app_signed_in), TrayColor());
            }
        }

        /// <summary>
        /// A malformed address is refused before any request, so no login POST is sent. A wrong
        /// password reaches the server once.
        /// </summary>
        [Theory]
        [InlineData("not-an-email", Password, "Invalid email format", 0)]
        [InlineData(Email, "wrong", "Wrong email or password", 1)]
        public void RefusedSignInShowsWhyInTheForm(string email, string password, string message, int loginCalls)
        {
            using (var server = new StubServer())
            {
                Start();

                var form = SignInThroughTheForm(email, password);

                Assert.True(form.Visible);
                Assert.Equal(message, form.Controls.Find("LabelError", true).Single().Text);
                Assert.Equal(loginCalls, server.Requests.Count(r => r == "POST /api/auth/login"));
                Assert.Null(RegLanderaAuth.Token);
            }
        }

        [Fact]
        public void ModalSignInStaysOpenOnARefusalAndSendsOneRequestPerPress()
        {
            using (var server = new StubServer())
            {
                Start();
                // The form is created directly and shown with ShowDialog, so its modal loop runs
                // the awaits instead of Pump.
                var form = new LoginForm();
                T Find<T>(string name) where T : Control => (T)form.Controls.Find(name, true).Single();
                var errorAtClose = "";
                // Records the error text at closing time, or "none" when no error shows, to prove
                // the dialog closed with the refusal visible.
                form.FormClosing += (s, e) => errorAtClose = Find<Label>("LabelError").Visible ? Find<Label>("LabelError").Text : "none";
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                // Checks every 50 ms and closes the dialog once the refusal appears, which makes
                // ShowDialog return.
                timer.Tick += (s, e) => { if (Find<Label>("LabelError").Visible) form.Close(); };
                form.Shown += (s, e) =>
                {
                    Find<TextBox>("TextBoxLogin").Text = Email;
                    Find<TextBox>("TextBoxPassword").Text = "wrong";
                    Find<Button>("ButtonLogin").PerformClick();
                    // Enter again while the request runs.
                    typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(Find<TextBox>("TextBoxPassword"), new object[] { new KeyEventArgs(Keys.Return) });
                    timer.Start();
                };

                form.ShowDialog();
                timer.Stop();

                Assert.Equal("Wrong email or password", errorAtClose);
                // The second Enter, sent while the first request runs, must not send another POST.
                Assert.Equal(1, server.Requests.Count(r => r == "POST /api/auth/login"));
            }
        }

        [Fact]
        public void SignOutClearsTheSessionAndTheMenuFollows()
        {
            using (new StubServer())
            {
                Start();
                // Run pumps the message loop until the login finishes and rethrows any failure.
                Run(AppContainer.Get<ILoginService>().LoginAsync(Email, Password));

                AppContainer.GetAll<ITrayCommand>().OfType<UserLogoutCommand>().Single().MenuItem.PerformClick();

                // Sign-out leaves the token, refresh token and user as empty strings and resets
                // the expiry to DateTime.MinValue.
                Assert.Equal(new[] { "", "", "" }, new[] { RegLanderaAuth.Token, RegLanderaAuth.TokenRefresh, RegLanderaAuth.User });
                Assert.Equal(DateTime.MinValue, RegLanderaAuth.TokenExpiresAt);
                Assert.Equal(new[] { "Login" }, Menu().Where(i => i.StartsWith("Log") || i == "Show log"));
                Assert.Equal(IconColor(Resources.icon_app_signed_out), TrayColor());
            }
        }

        [Fact]
        public void StartRefreshesATokenNearExpiryAndTheUserStaysSignedIn()
        {
            // A 120 s token is within the 300 s margin at once.
            using (var server = new StubServer(120))
            {
                Directory.Delete(Path.Combine(server.DataFolder, "app"), true); // no version check answer
                Start();
                Run(AppContainer.Get<ILoginService>().LoginAsync(Email, Password));
                var token = RegLanderaAuth.Token;
                // Disposing and then recomposing acts as a restart, so only the session stored in
                // the registry carries over.
                AppContainer.Dispose();

                AppContainer.CreateCompositionContainer(new AppCatalog());
                // The start handlers run on the app-started event. The refresh is asynchronous, so
                // Pump waits until the stored token changes.
                IOnAppStarted.Emit();
                Pump(() => RegLanderaAuth.Token != token);
                AppContainer.Get<IUserService>().ReloadUser();

                Assert.NotEqual(token, RegLanderaAuth.Token);
                // A new 120 s token expires more than 100 s from now, so the expiry was renewed
                // rather than kept.
                Assert.True(RegLanderaAuth.TokenExpiresAt > DateTime.UtcNow.AddSeconds(100));
                Assert.Equal("Log out (Vera Vendor)", Menu()[0]);
            }
        }

        [Fact]
        public void ExpiredTokenIsRefreshedOnUseAndTheProfileStillReads()
        {
            using (new StubServer(2))
            {
                Start();
                Run(AppContainer.Get<ILoginService>().LoginAsync(Email, Password));
                // Tokens live 2 s, so after 2.5 s the stored token has expired before the request.
                Thread.Sleep(2500);

                // The expired token is passed in; the assertions show the call still returns an
                // empty list and the profile still reads.
                var packages = Run(ApiClient.GetAsync<object[]>("user/packages", RegLanderaAuth.Token));

                Assert.Empty(packages);
                Assert.Equal("Vera Vendor", UserServiceStatic.GetLoggedInUser().Name);
            }
        }
    }
}
