using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.KioskMarketplace;
using Velneto.PM.Views.WebApp;
using Velneto.PM.WebBrowser;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.WebApp;
using Xunit;

namespace Velneto.Tests
{
    // The web app's card payment and file upload (019's controllers on the web app SDK, 274): the web app's
    // page sends the kiosk to an API address whose 'url' is the web app's end point and 'redirect' the page to go back to.
    [Collection("SystemBase")]
    public class WebAppTests
    {
        class RecordingNavigator : Navigator
        {
            public string Last;
            public RecordingNavigator(string graph) : base(graph) { }
            public override void Navigate(string navigateValue) { Last = navigateValue; }
        }

        // A web app on this machine: answers each request with "ok" and keeps what was posted to it.
        sealed class WebApp : IDisposable
        {
            readonly HttpListener _listener = new HttpListener();
            public readonly List<string> Posted = new List<string>();
            public readonly List<string> Authorization = new List<string>();
            public readonly string Address;

            public WebApp(string host = "localhost")
            {
                Address = "http://" + host + ":" + FreePort() + "/";
                _listener.Prefixes.Add(Address);
                _listener.Start();
                new Thread(Serve) { IsBackground = true }.Start();
            }

            void Serve()
            {
                try
                {
                    while (true)
                    {
                        var context = _listener.GetContext();
                        lock (Authorization) Authorization.Add(context.Request.Headers["Authorization"]);
                        using (var reader = new StreamReader(context.Request.InputStream))
                        {
                            var body = reader.ReadToEnd();
                            if (context.Request.HttpMethod == "POST")
                                lock (Posted) Posted.Add(context.Request.QueryString["file_name"] + ":" + body);
                        }
                        var answer = System.Text.Encoding.UTF8.GetBytes("ok");
                        context.Response.OutputStream.Write(answer, 0, answer.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception) { }
            }

            public void Dispose() { _listener.Close(); }
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        static RecordingNavigator Navigator(string endpoint, string dataUrl)
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            var navigator = new RecordingNavigator("Prints");
            navigator.CurrentState = StateFactory.Load("Prints", Guid.NewGuid());
            navigator.CurrentState["WebApp.ApiNavigationArgs"] = new ApiNavigationEventArgs("http://localhost/kiosk/" + endpoint +
                "?url=" + Uri.EscapeDataString(dataUrl) + "&redirect=" + Uri.EscapeDataString("http://localhost/app/done"));
            return navigator;
        }

        // A card payment the web app answers is paid; with the web app out of reach it is not paid. Either way the
        // payment screen gets the page to go back to and leaves with PaymentCompleted.
        static void CardPayment()
        {
            using (var webApp = new WebApp())
            {
                foreach (var payment in new[] { Tuple.Create(webApp.Address + "pay", "paid"), Tuple.Create("http://localhost:" + FreePort() + "/pay", "not_paid") })
                {
                    var navigator = Navigator("card_payment", payment.Item1);
                    var controller = new FormCardPaymentController(navigator);
                    var answered = new ManualResetEvent(false);
                    CardPaymentEventArgs data = null;
                    controller.CardPaymentData += (sender, e) => { data = e; answered.Set(); };

                    controller.BeginCardPayment();
                    Assert.True(answered.WaitOne(20000));
                    Assert.Equal("http://localhost/app/done", data.RedirectURL);

                    controller.NavigateWithPaymentCompleted();
                    Assert.Equal("PaymentCompleted", navigator.Last);
                    Assert.Equal(payment.Item2, ((NameValueCollection)navigator.CurrentState["WebApp.RedirectParams"])["result"]);
                }
            }

            // A payment screen reached without the web app's navigation arguments is not paid and still leaves.
            var bare = Navigator("card_payment", "http://localhost/pay");
            bare.CurrentState.Remove("WebApp.ApiNavigationArgs");
            var bareController = new FormCardPaymentController(bare);
            var bareAnswered = new ManualResetEvent(false);
            bareController.CardPaymentData += (sender, e) => bareAnswered.Set();
            bareController.BeginCardPayment();
            Assert.True(bareAnswered.WaitOne(20000));
            bareController.NavigateWithPaymentCompleted();
            Assert.Equal("PaymentCompleted", bare.Last);
            Assert.Equal("not_paid", ((NameValueCollection)bare.CurrentState["WebApp.RedirectParams"])["result"]);
        }

        [Fact]
        public void CardPaymentIsPaidOnlyWhenTheWebAppAnswers()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(CardPayment));
        }

        // The chosen files are posted to the web app one after the other, the progress reaching 100; the screen gets
        // each file's answer and the page to go back to; Got Files leaves with GotFiles.
        static void GetFiles()
        {
            using (var webApp = new WebApp())
            {
                var files = new[] { "a", "b" }.Select(n =>
                {
                    var path = Path.Combine(Path.GetTempPath(), "webapp-" + n + "-" + Guid.NewGuid().ToString("N") + ".jpg");
                    File.WriteAllText(path, "picture " + n);
                    return path;
                }).ToList();
                var navigator = Navigator("get_files", webApp.Address + "upload");
                var controller = new FormGetFilesController(navigator);
                var uploaded = new ManualResetEvent(false);
                FilesUploadedEventArgs result = null;
                var progress = new List<int>();
                controller.FileUploadProgress += (sender, e) => progress.Add(e.NumberCompleted);
                controller.FilesUploaded += (sender, e) => { result = e; uploaded.Set(); };

                controller.BeginFileUpload(files);
                Assert.True(uploaded.WaitOne(20000));
                Assert.Equal(files.Select(f => Path.GetFileName(f) + ":picture " + Path.GetFileName(f).Split('-')[1]), webApp.Posted);
                Assert.All(result.Responses, r => Assert.Equal("ok", r.ResponseData));
                Assert.Equal("http://localhost/app/done", result.RedirectURL);
                Assert.Equal(new[] { 50, 100 }, progress);

                controller.NavigateWithGotFiles();
                Assert.Equal("GotFiles", navigator.Last);
            }
        }

        [Fact]
        public void GetFilesPostsEachFileToTheWebApp()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(GetFiles));
        }

        // The upload progress (FormUploadProgressController) of a file the web app does not take (the web app out of
        // reach) reports the failure ("Upload") before its end, for the progress screen to show it.
        static void UploadProgressFailure()
        {
            var path = Path.Combine(Path.GetTempPath(), "webapp-upload-" + Guid.NewGuid().ToString("N") + ".jpg");
            File.WriteAllText(path, "picture");
            var navigator = Navigator("get_files", "http://localhost:" + FreePort() + "/upload");
            navigator.CurrentState["StateKey_FormSelectFilesController_SelectedFiles"] =
                new List<object> { new Velneto.PM.Views.FileSelect.File(new FileInfo(path), -1, 0) };
            var controller = new FormUploadProgressController(navigator);
            string failure = null;
            var ended = new ManualResetEvent(false);
            controller.OnProgressFailure += (sender, e) => failure = e.error;
            controller.OnProgress += (sender, e) => { if (e.percentDone == 100) ended.Set(); };

            controller.DoBegin();

            Assert.True(ended.WaitOne(20000));
            Assert.Equal("Upload", failure);
        }

        [Fact]
        public void UploadProgressReportsFilesTheWebAppDidNotTake()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(UploadProgressFailure));
        }

        // The get files screen of the second kind (FormGetFilesController2) uploads nothing itself: the files chosen on
        // the customer's drive are copied into the kiosk's scratch folder, each under its own name, and listed in the
        // state for the upload; the screen gets the page to go back to; Got Files leaves with UploadFiles.
        static void GetFiles2()
        {
            var navigator = Navigator("get_files", "http://localhost/upload");
            var session = Velneto.PM.Common.Session.SessionDAL.CreateSession(navigator.CurrentState.TaskId);
            ((System.Collections.Hashtable)session.GetBusinessObject("session-state"))["current-capture-device"] = "FILEFOLDERREADERDEVICE";
            var drive = Path.Combine(Path.GetTempPath(), "webapp2-" + Guid.NewGuid().ToString("N"));
            var chosen = new[] { "a", "b" }.Select(folder =>
            {
                Directory.CreateDirectory(Path.Combine(drive, folder));
                var path = Path.Combine(drive, folder, "picture.jpg");
                File.WriteAllText(path, "picture " + folder);
                return path;
            }).ToList();
            var controller = new FormGetFilesController2(navigator);
            var uploaded = new ManualResetEvent(false);
            FilesUploadedEventArgs result = null;
            controller.FilesUploaded += (sender, e) => { result = e; uploaded.Set(); };
            for (int i = 0; i < chosen.Count; i++)
                controller.SelectedFiles.Add(new Velneto.PM.Views.FileSelect.File(new FileInfo(chosen[i]), -1, i));

            controller.BeginFileUpload(controller.SelectedFileNames);

            Assert.True(uploaded.WaitOne(20000));
            Assert.Equal("http://localhost/app/done", result.RedirectURL);
            var listed = ((List<object>)navigator.CurrentState[FormGetFilesController2.StateKey_WebAppSelectedFiles])
                .Cast<Velneto.PM.Views.FileSelection.IFile>().ToList();
            var scratch = Path.GetFullPath(PathAccessor.Qualify("{imaging-scratch}"));
            Assert.Equal(2, listed.Select(f => f.HighResolutionFileName).Distinct().Count());
            Assert.All(listed, f => Assert.StartsWith(scratch, Path.GetFullPath(f.HighResolutionFileName)));
            Assert.Equal(new[] { "picture a", "picture b" }, listed.Select(f => File.ReadAllText(f.HighResolutionFileName)));

            controller.NavigateWithGotFiles();
            Assert.Equal("UploadFiles", navigator.Last);
        }

        [Fact]
        public void GetFiles2KeepsCopiesOfTheChosenFilesForTheUpload()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(GetFiles2));
        }

        // A receipt whose data the web app does not give (the web app out of reach) is not printed: the print screen
        // ends its printing and leaves for ReceiptPrintError with the result not_printed.
        static void ReceiptWithoutData()
        {
            var navigator = Navigator("print_receipt", "http://localhost:" + FreePort() + "/receipt");
            var controller = new FormPrintReceiptController(navigator);
            var ended = false;
            controller.EndPrinting += () => ended = true;

            controller.ThinkAndNavigate();
            DateTime end = DateTime.Now.AddSeconds(20);
            while (navigator.Last == null && DateTime.Now < end)
                Thread.Sleep(10);
            Assert.Equal("ReceiptPrintError", navigator.Last);
            Assert.True(ended);
            Assert.Equal("not_printed", ((NameValueCollection)navigator.CurrentState["WebApp.RedirectParams"])["result"]);
        }

        [Fact]
        public void ReceiptTheWebAppDoesNotGiveIsNotPrinted()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(ReceiptWithoutData));
        }

        // The web app's access token goes with a request for data to the web app's own host (the host of its configured
        // addresses), not to another host that the page's 'url' names.
        static void TokenOnlyToTheWebApp()
        {
            using (var webApp = new WebApp())
            using (var other = new WebApp("127.0.0.1"))
            {
                Cfg.SetString("KioskMarketplace", "web_init_url", webApp.Address + "marketplace");
                var sdk = new WebAppSdk("kiosk-marketplace", "token") { CfgClientKey = "KioskMarketplace" };
                foreach (var dataUrl in new[] { webApp.Address + "receipt", other.Address + "receipt" })
                    Assert.Equal("ok", sdk.GetReceiptData(new ApiNavigationEventArgs("http://localhost/kiosk/print_receipt?url=" + Uri.EscapeDataString(dataUrl))).ResponseData);
                Assert.Equal(new[] { "Bearer token" }, webApp.Authorization);
                Assert.Equal(new string[] { null }, other.Authorization);
            }
        }

        [Fact]
        public void AccessTokenGoesOnlyToTheWebAppsHost()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(TokenOnlyToTheWebApp));
        }

        // The kiosk marketplace (193): with UM_KIOSK_MARKETPLACE_APP_ENABLED on, the main menu's WebApp item starts
        // graph WebApp at the marketplace's host screen; its session starts through the web app SDK (the client authenticates
        // at the web app on this machine, whose answer is the access token) and its browser shows the marketplace's page. The
        // page's setWebApp (the launching page's scripting object) with the chosen web app leads ("continue") to the host
        // screen of that web app, which starts its own session and shows its page.
        static void MarketplaceFromTheMainMenu()
        {
            using (var webApp = new WebApp())
            {
                Application.DoEvents();
                Cfg.SetBool(@"UserModeRuntime\Settings\Modeless", "UM_KIOSK_MARKETPLACE_APP_ENABLED", true);
                Cfg.SetString("KioskMarketplace", "auth_url", webApp.Address + "auth");
                Cfg.SetString("KioskMarketplace", "web_init_url", webApp.Address + "marketplace");
                Velneto.PM.Kiosk.Program.Start();
                Pump(() => SetupTests.ActiveView.ViewName != "startupServices" || SetupTests.ActiveView.Controller.State.Contains("StartupServicesLaunchDone"));
                if (SetupTests.ActiveView.ViewName == "startupServices")
                    ((KioskFormBase)SetupTests.ActiveView).HandleStartOver();
                Pump(() =>
                {
                    if (SetupTests.ActiveView.ViewName == "attractLoop" && Velneto.PM.AppObjects.AttractLoopMonitor.AttractLoopRunning)
                        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(SetupTests.ActiveView, new object[] { EventArgs.Empty });
                    return SetupTests.ActiveView.ViewName == "mainMenu";
                });
                var menu = (Velneto.PM.Views.MainScreen.FormKioskMainMenuController)SetupTests.ActiveView.Controller;
                var item = Enumerable.Range(0, menu.TopMenuItemCount).Single(i => menu.LabelDatabaseKey(i) == "MainMenu.WebApp");
                menu.MenuButtonPressed(menu.ButtonTag(item));

                Page("webAppMarketplace", webApp.Address + "marketplace?client_id=kiosk-marketplace&access_token=ok");
                var marketplace = Assert.IsType<KioskMarketplaceController>(SetupTests.ActiveView.Controller);
                ((LaunchingPageJsApi)marketplace.ExternalScriptingObject).setWebApp("{\"client_id\":\"books\",\"client_key\":\"k\",\"auth\":\"" +
                    webApp.Address + "auth\",\"init_session\":\"" + webApp.Address + "books\",\"cancel_session\":\"" + webApp.Address + "session\"}");
                Page("webAppHost", webApp.Address + "books?client_id=books&access_token=ok");
                Assert.Equal("WebAppTemp", SetupTests.ActiveView.Controller.State["WebApp.CfgClientKey"]);
            }
        }

        // Waits for the view (a web app host screen) whose browser shows the address.
        static void Page(string view, string address)
        {
            Pump(() => SetupTests.ActiveView.ViewName == view && ((IWebBrowserForm)SetupTests.ActiveView).WebControl.Address == address);
        }

        static void Pump(Func<bool> until)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!until())
            {
                Assert.True(DateTime.Now < end, "still at view " + SetupTests.ActiveView.ViewName + " " +
                    ((SetupTests.ActiveView as IWebBrowserForm) == null ? "" : ((IWebBrowserForm)SetupTests.ActiveView).WebControl.Address));
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void MainMenuWebAppShowsTheMarketplaceThenTheChosenWebApp()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(MarketplaceFromTheMainMenu));
        }
    }
}
