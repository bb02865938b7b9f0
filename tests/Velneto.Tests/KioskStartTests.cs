using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Xunit;

namespace Velneto.Tests
{
    // The PM kiosk's start over a copy of its shipped system base (apps/PMKiosk/systembase).
    // SystemBaseFinder and ConfigManager keep what they found for the life of an AppDomain, so each test
    // runs in a fresh AppDomain whose SYSTEMBASE is the copy.
    [Collection("SystemBase")]
    public class KioskStartTests
    {
        static string ShippedSystemBase()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            return Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase");
        }

        static string CopyOfShippedSystemBase()
        {
            var source = ShippedSystemBase();
            var target = Path.Combine(Path.GetTempPath(), "pmkiosk-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(target, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            return target;
        }

        static void InFreshDomain(CrossAppDomainDelegate body)
        {
            var systemBase = CopyOfShippedSystemBase();
            var old = Environment.GetEnvironmentVariable("SYSTEMBASE");
            Environment.SetEnvironmentVariable("SYSTEMBASE", systemBase);
            var domain = AppDomain.CreateDomain("kiosk-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // WinForms' X11 driver starts here, on the test's thread: else a session's render thread (MIKE flushes the
                // transform pool when a session ends; the render thread pumps messages) may start it, and an unload that
                // aborts that thread inside the driver's start leaves Mono to crash at the next domain's start.
                domain.DoCallBack(Application.DoEvents);
                domain.DoCallBack(body);
                var failure = domain.GetData("failure") as string;
                Assert.True(failure == null, failure);
            }
            finally
            {
                FreshDomain.Unload(domain);
                Environment.SetEnvironmentVariable("SYSTEMBASE", old);
                try { Directory.Delete(systemBase, true); } catch (IOException) { }
            }
        }

        static void Run(Action body)
        {
            try { body(); }
            catch (Exception e) { AppDomain.CurrentDomain.SetData("failure", e.ToString()); }
        }

        // A task started with a SessionTask gets a customer session holding the configured session-state;
        // ending the task by Start Over cancels that session.
        [Fact]
        public void TaskSessionHoldsTheConfiguredSessionStateAndStartOverCancelsIt()
        {
            InFreshDomain(() => Run(() =>
            {
                var task = new SessionTask(null);
                var taskId = Guid.NewGuid();
                task.Create(taskId);

                var session = SessionManager.Instance.GetTaskSession(taskId);
                Assert.Same(task.Session, session);
                Assert.IsType<Hashtable>(session.GetBusinessObject("session-state"));

                SessionManager.Instance.TaskEnd(taskId, TaskEndOptions.EndStartOver);
                Assert.Null(SessionManager.Instance.GetTaskSession(taskId));
            }));
        }

        // Ending a task with EndKeepData (e.g. "more shopping") carries its session over to the next task.
        [Fact]
        public void KeepDataCarriesTheSessionOverToTheNextTask()
        {
            InFreshDomain(() => Run(() =>
            {
                var first = new SessionTask(null);
                var firstId = Guid.NewGuid();
                first.Create(firstId);
                ((Hashtable)first.Session.GetBusinessObject("session-state"))["item-code"] = "4x6";

                SessionManager.Instance.TaskEnd(firstId, TaskEndOptions.EndKeepData);

                var next = new SessionTask(null);
                Assert.Same(first.Session, next.Session);
                Assert.Equal("4x6", ((Hashtable)next.Session.GetBusinessObject("session-state"))["item-code"]);
            }));
        }

        // The kiosk's own start (Program.Start) from the shipped configuration: the start-up services run the
        // StartupModules (the licence enforcer fails here: the failure is listed and Continue goes on), the health
        // checks run, the attract loop shows until a touch, and the main menu follows.
        [Fact]
        public void KioskStartReachesTheMainMenu()
        {
            InFreshDomain(() => Run(() =>
            {
                Guid taskId = Velneto.PM.Kiosk.Program.Start();
                Assert.True(KioskFormViewManager.IsTaskContainerInFront(taskId));
                Assert.Equal("startupServices", ActiveViewName());

                Pump(() => ActiveViewName() != "startupServices"
                           || ActiveView().Controller.State.Contains("StartupServicesLaunchDone"));
                if (ActiveViewName() == "startupServices")
                    ((KioskFormBase)ActiveView()).HandleStartOver();

                Pump(() => ActiveViewName() != "startupServices");
                Assert.Equal("healthChecks", ActiveViewName());
                var healthChecks = (Control)ActiveView();   // the computer's name and its host mode, checked as it is shown
                Exception keys = null;
                bool shown = false;
                healthChecks.Controls.Find("computerNameLabel", true)[0].TextChanged += (o, e) =>
                {
                    try { GuiControlsTests.AssertScreenKeysResolve(healthChecks); } catch (Exception x) { keys = x; }
                    shown = true;
                };
                Pump(() => shown);
                if (keys != null) throw keys;
                // the health checks go on by themselves when no device fails; the start-up alerts have nothing to say
                Pump(() => ActiveViewName() == "attractLoop");
                // the attract loop's process starts on a worker thread; a touch before it runs is not heard
                Pump(() => Velneto.PM.AppObjects.AttractLoopMonitor.AttractLoopRunning || ActiveViewName() != "attractLoop");
                if (ActiveViewName() == "attractLoop")
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(ActiveView(), new object[] { EventArgs.Empty });

                Pump(() => ActiveViewName() == "mainMenu");
                Assert.Equal(taskId, ActiveView().Controller.State.TaskId);
                GuiControlsTests.AssertScreenKeysResolve((Control)ActiveView());
            }));
        }

        // The main menu's Prints item, then the input select screen's memory card/USB item, with two pictures in the
        // folder capture device's folder ({system-base}\input, file-import-local-path): the task's check for images finds them, the thumbnail screen makes a print of the
        // menu item's default size (4x6, thermal) of each and renders their thumbnails, its 'select all' button selects both,
        // its continue counts the prints ordered (DLX ProductFamily 1: prints) and leads to the order summary, which lists
        // the two prints with their price.
        [Fact]
        public void PrintsItemWithPicturesInTheInputFolderMakesAPrintOfEachAndContinuesToTheOrderSummary()
        {
            InFreshDomain(() => Run(() =>
            {
                var input = Path.Combine(Environment.GetEnvironmentVariable("SYSTEMBASE"), "input");
                Directory.CreateDirectory(input);
                foreach (var name in new[] { "beach", "garden" })
                    using (var picture = new System.Drawing.Bitmap(60, 40))
                        picture.Save(Path.Combine(input, name + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);

                Velneto.PM.Kiosk.Program.Start();
                Pump(() => ActiveViewName() != "startupServices"
                           || ActiveView().Controller.State.Contains("StartupServicesLaunchDone"));
                if (ActiveViewName() == "startupServices")
                    ((KioskFormBase)ActiveView()).HandleStartOver();
                Pump(() =>
                {
                    if (ActiveViewName() == "attractLoop" && Velneto.PM.AppObjects.AttractLoopMonitor.AttractLoopRunning)
                        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(ActiveView(), new object[] { EventArgs.Empty });
                    return ActiveViewName() == "mainMenu";
                });

                var menu = (Velneto.PM.Views.MainScreen.FormKioskMainMenuController)ActiveView().Controller;
                menu.MenuButtonPressed(menu.ButtonTag(0));
                Assert.Equal("printsInput", ActiveViewName());
                GuiControlsTests.AssertScreenKeysResolve((Control)ActiveView());
                var inputs = (Velneto.PM.Views.MainScreen.FormKioskMainMenuController)ActiveView().Controller;
                inputs.MenuButtonPressed(inputs.ButtonTag(0));
                Pump(() => ActiveViewName() != "printsCheckForImages");
                Assert.Equal("printsSelectTN6", ActiveViewName());
                Assert.IsType<Velneto.PM.Views.Preview.FormBatchSelectTN6>(ActiveView());
                var thumbnails = Assert.IsType<Velneto.PM.Views.Preview.FormBatchSelectTN6Controller>(ActiveView().Controller);
                var batch = (Velneto.PM.Views.Preview.BatchInformation)thumbnails.State["batch-information"];
                Assert.Equal(2, batch.NumberOfProducts);
                Assert.Equal("4x6", batch[0].ProductID);

                // each print's thumbnail renders from its chain (a print whose thumbnail does not render is not selectable)
                var cache = (Velneto.RetailPlatform.Imaging.ImageObjects.ThumbnailCache)typeof(Velneto.PM.Views.Preview.FormBatchSelectTN6Controller)
                    .GetProperty("ThumbnailCache", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(thumbnails, null);
                System.Drawing.Image first = null, second = null;
                Pump(() => cache.GetImage(0, out first) && cache.GetImage(1, out second));
                Assert.True(first.Width > 0 && second.Height > 0);
                var view = (Velneto.PM.Views.Preview.FormBatchSelectTN6)ActiveView();
                GuiControlsTests.AssertScreenKeysResolve(view);
                var cell = view.Controls.Find("imageCell0", true)[0];   // sized by its regular background: holds the picture
                Assert.True(cell.ClientRectangle.Contains(cell.Controls.Find("imaViewer", false)[0].Bounds));
                var fields = view.Controls.Find("orderFields", true)[0];   // the XL order fields at the classic 276x128
                Assert.True(fields.ClientRectangle.Contains(fields.Controls.Find("fieldTotalPictures", false)[0].Bounds));
                var selectAll = (Control)typeof(Velneto.PM.Views.Preview.FormBatchSelectTN6)
                    .GetField("buttonSelectAll", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(selectAll, new object[] { EventArgs.Empty });
                Assert.Equal(1, batch.GetProductQuantity(0));
                Assert.Equal(1, batch.GetProductQuantity(1));
                Assert.Equal(2, thumbnails.PrintsOrdered);

                view.HandleAction();
                Pump(() => ActiveViewName() != "printsSelectTN6");
                Assert.Equal("orderSummary", ActiveViewName());
                var summary = Assert.IsType<Velneto.PM.Views.OrderSummary.FormOrderSummaryController>(ActiveView().Controller);
                Assert.Equal(1, summary.LineItemCount);
                Assert.Equal("4x6 Print", summary.GetLineItemName(0));
                Assert.Equal(2, summary.GetLineItemQuantity(0));
                Assert.Equal("$0.78", summary.TotalAmountFormatted);   // two prints of the shipped price (DLX Price 4x6Print: 39)
                GuiControlsTests.AssertScreenKeysResolve((Control)ActiveView());
            }));
        }

        // An idle kiosk goes back to the attract loop: the idle timeout at the Prints task's input select screen (the
        // container hands it to the active view) is the top-level action TopLevelTimeout (TaskEndManagement), which ends
        // the Prints task and its customer session and takes the start-up task's main menu on to the attract loop
        // (navigate value "timeout"); a touch there leads to the main menu again, whose Prints item starts the task again
        // (the menu's cached item keeps the application controller that got its settings).
        [Fact]
        public void IdleTimeoutInsideATaskEndsItAndTheKioskGoesBackToTheAttractLoop()
        {
            InFreshDomain(() => Run(() =>
            {
                Guid startupTask = Velneto.PM.Kiosk.Program.Start();
                Pump(() => ActiveViewName() != "startupServices"
                           || ActiveView().Controller.State.Contains("StartupServicesLaunchDone"));
                if (ActiveViewName() == "startupServices")
                    ((KioskFormBase)ActiveView()).HandleStartOver();
                TouchTheAttractLoopUntilTheMainMenuShows();

                var menu = (Velneto.PM.Views.MainScreen.FormKioskMainMenuController)ActiveView().Controller;
                menu.MenuButtonPressed(menu.ButtonTag(0));
                Assert.Equal("printsInput", ActiveViewName());
                Guid printsTask = ActiveView().Controller.State.TaskId;
                Assert.NotNull(SessionManager.Instance.GetTaskSession(printsTask));

                ((IKioskTimeoutHandler)ActiveView()).HandleTimeout();
                Assert.Equal("attractLoop", ActiveViewName());
                Assert.Equal(startupTask, ActiveView().Controller.State.TaskId);
                Assert.Null(SessionManager.Instance.GetTaskSession(printsTask));

                TouchTheAttractLoopUntilTheMainMenuShows();
                Assert.Equal(startupTask, ActiveView().Controller.State.TaskId);
                menu = (Velneto.PM.Views.MainScreen.FormKioskMainMenuController)ActiveView().Controller;
                menu.MenuButtonPressed(menu.ButtonTag(0));
                Assert.Equal("printsInput", ActiveViewName());
            }));
        }

        // With user mode UM_ENHANCED_COMPONENT_DETECTION on, a device that changed since the start's health checks (the
        // receipt printer turned off) makes the attract loop start the health checks again (top-level action
        // TriggeredHealthChecks, its graph in uip.xml); they end their task by themselves, back in the start-up task.
        [Fact]
        public void ChangedDevicesMakeTheAttractLoopRunTheHealthChecksAgain()
        {
            InFreshDomain(() => Run(() =>
            {
                Guid startupTask = Velneto.PM.Kiosk.Program.Start();
                Pump(() => ActiveViewName() != "startupServices"
                           || ActiveView().Controller.State.Contains("StartupServicesLaunchDone"));
                if (ActiveViewName() == "startupServices")
                    ((KioskFormBase)ActiveView()).HandleStartOver();
                TouchTheAttractLoopUntilTheMainMenuShows();

                Assert.True(Velneto.RetailPlatform.Config.Cfg.SetString(@"UserModeRuntime\Settings\Modeless", "UM_ENHANCED_COMPONENT_DETECTION", "true"));
                Assert.True(Velneto.RetailPlatform.Config.Cfg.SetBool(@"DeviceManagerValues\Device Enabled", "RECEIPTPRINTER", false));
                ((IKioskTimeoutHandler)ActiveView()).HandleTimeout();
                Pump(() => ActiveViewName() == "healthChecks");
                Assert.NotEqual(startupTask, ActiveView().Controller.State.TaskId);

                Pump(() => ActiveViewName() != "healthChecks");
                Assert.Equal(startupTask, ActiveView().Controller.State.TaskId);
                Assert.Contains(ActiveViewName(), new[] { "attractLoop", "mainMenu" });
            }));
        }

        // Media inserted while the attract loop runs ends it: the loop's media detection watches its view's
        // MediaDetectionDevices (uip.xml); the main menu follows, and the device that found the media is the current
        // capture device. A USB stick here: a removable folder device in USBREADERDEVICE's place, its folder made once
        // the loop runs.
        [Fact]
        public void MediaInsertedDuringTheAttractLoopEndsItAndNamesTheCaptureDevice()
        {
            InFreshDomain(() => Run(() =>
            {
                var systemBase = Environment.GetEnvironmentVariable("SYSTEMBASE");
                RemovableFolderCaptureDevice.Folder = Path.Combine(systemBase, "usbstick");
                var devices = Path.Combine(systemBase, "config", "sets", "DeviceManager.xml");
                File.WriteAllText(devices, File.ReadAllText(devices).Replace(
                    "Velneto.RetailPlatform.FileCaptureDevice.ThumbDriveCaptureDevice, Velneto",
                    typeof(RemovableFolderCaptureDevice).FullName + ", " + typeof(RemovableFolderCaptureDevice).Assembly.GetName().Name));

                Velneto.PM.Kiosk.Program.Start();
                Pump(() => ActiveViewName() != "startupServices"
                           || ActiveView().Controller.State.Contains("StartupServicesLaunchDone"));
                if (ActiveViewName() == "startupServices")
                    ((KioskFormBase)ActiveView()).HandleStartOver();
                Pump(() => ActiveViewName() == "attractLoop" && Velneto.PM.AppObjects.AttractLoopMonitor.AttractLoopRunning);

                Directory.CreateDirectory(RemovableFolderCaptureDevice.Folder);
                Pump(() => ActiveViewName() == "mainMenu");
                Assert.Equal("USBREADERDEVICE", Velneto.RetailPlatform.DeviceManager.DeviceManager.CurrentCaptureDevice);
            }));
        }

        public class RemovableFolderCaptureDevice : Velneto.RetailPlatform.FileCaptureDevice.FileFolderCaptureDevice,
            Velneto.RetailPlatform.Device.IRemovableMedia
        {
            public static string Folder;
            public override string InputDrives { get { return Folder; } set { } }
            public bool CheckForInputMedia() { return Directory.Exists(Folder); }
        }

        static void TouchTheAttractLoopUntilTheMainMenuShows()
        {
            Pump(() =>
            {
                if (ActiveViewName() == "attractLoop" && Velneto.PM.AppObjects.AttractLoopMonitor.AttractLoopRunning)
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(ActiveView(), new object[] { EventArgs.Empty });
                return ActiveViewName() == "mainMenu";
            });
        }

        // The kiosk's start starts the alarm monitor: an alarm raised by a device brings the alarm handler screen
        // (AlarmSettings DefaultAlarmHandlerName, the AlarmHandler graph) to the front until the alarm is cleared.
        [Fact]
        public void AnAlarmRaisedAfterTheStartShowsTheAlarmHandlerUntilCleared()
        {
            InFreshDomain(() => Run(() =>
            {
                Assert.True(Velneto.RetailPlatform.Config.Cfg.SetString("AlarmSettings", "SkipAlarmsWithNoChoices", "false"));
                Velneto.PM.Kiosk.Program.Start();
                Pump(() => ActiveViewName() == "startupServices");

                Velneto.RetailPlatform.Alarm.AlarmGenerator.Create("ReceiptPrinter", "ReceiptPrinter", "ReceiptPrinter")
                    .raiseAlarm("11-56", ALARMOBJECTSLib.tagAlarmClass.kOperatorAlarmClass);
                Pump(() => ActiveViewName() == "alarmHandler");

                ((ALARMOBJECTSLib.IEpxAlarm)new ALARMOBJECTSLib.EpxSystemAlarmCollectionClass().get_Alarm(1)).Clear();
                Pump(() => ActiveViewName() != "alarmHandler");
                DateTime settled = DateTime.Now.AddSeconds(2);
                Pump(() => DateTime.Now > settled);   // the monitor looks for the next alarm on this thread
            }));
        }

        static IView ActiveView()
        {
            return KioskFormViewManager.FrontmostContainer.GetActiveView();
        }

        static string ActiveViewName()
        {
            IView view = ActiveView();
            return view == null ? null : view.ViewName;
        }

        // runs the message loop until the condition holds (at most 60 s)
        static void Pump(Func<bool> until)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!until())
            {
                Assert.True(DateTime.Now < end, "still at view " + ActiveViewName());
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
