using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.OrderManagementSupport;
using Velneto.PM.TaskEndManagement;
using Velneto.PM.Views.InstallBorders;
using Velneto.PM.Views.OrderManagement;
using Velneto.PM.Views.Setup;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Xunit;

namespace Velneto.Tests
{
    // The kiosk's setup and order management over a copy of its shipped system base (apps/PMKiosk/systembase),
    // each test in a fresh AppDomain whose SYSTEMBASE is the copy (SystemBaseFinder, ConfigManager and the business-object
    // factory keep what they found).
    [Collection("SystemBase")]
    public class SetupTests
    {
        internal static string CopyOfShippedSystemBase()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            var source = Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase");
            var target = Path.Combine(Path.GetTempPath(), "pmsetup-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(target, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            return target;
        }

        internal static void InFreshDomain(CrossAppDomainDelegate body)
        {
            var systemBase = CopyOfShippedSystemBase();
            var old = Environment.GetEnvironmentVariable("SYSTEMBASE");
            Environment.SetEnvironmentVariable("SYSTEMBASE", systemBase);
            var domain = AppDomain.CreateDomain("setup-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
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

        internal static void Run(Action body)
        {
            try { body(); }
            catch (Exception e) { AppDomain.CurrentDomain.SetData("failure", e.ToString()); }
        }

        internal static IView ActiveView
        {
            get { return KioskFormViewManager.FrontmostContainer.GetActiveView(); }
        }

        // The main menu's Setup action starts the Setup graph of the shipped uip.xml at FormSetupMain; its volume
        // button opens the volume screen, whose Save writes the volumes to the AudioSettings set's file and returns to
        // the setup menu; Start Over there ends the setup task.
        static void VolumeSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            Assert.True(PasswordSettings.SetupPasswordEnabled);
            Assert.Equal("1234", PasswordSettings.SetupPassword);

            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var menu = Assert.IsType<FormSetupMain>(ActiveView);
            var taskId = menu.Controller.State.TaskId;
            // the Shutdown button (208 ShutdownButtonController: its shut down/restart/sleep questions are WPF windows)
            var shutdownButton = menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupShutdownButton");
            Assert.IsType<ShutdownButtonController>(shutdownButton.Controller);
            Assert.True(shutdownButton.CanLaunchUIP());
            var volumeButton = menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupVolumeButton");
            Assert.True(volumeButton.CanLaunchUIP());
            ((ILaunchUIP)volumeButton.Controller).LaunchUIP();

            var volume = Assert.IsType<FormSetupVolumeXL>(ActiveView);
            var controller = (FormSetupVolume.IController)volume.Controller;
            Assert.Equal(100, controller.GetButtonVolume());
            controller.SetButtonVolume(30);
            volume.HandleAction();

            Assert.IsType<FormSetupMain>(ActiveView);
            var file = new XmlDocument();
            file.Load(Path.Combine(PathAccessor.Qualify("{config}"), "sets", "AudioSettings.xml"));
            Assert.Equal("30", file.SelectSingleNode("//Key[@Name='Volume']/Value[@Name='Button']").InnerText);

            // Start Over, once the operator confirms it, leaves setup: the setup task ends
            ((IKioskStartOverHandler)ActiveView.Controller).HandleStartOver();
            Assert.False(KioskFormViewManager.IsTaskContainerInFront(taskId));
        }

        [Fact]
        public void SetupMenuOpensTheVolumeScreenWhoseSaveWritesTheSettingsFile()
        {
            InFreshDomain(() => Run(VolumeSetup));
        }

        // Entering setup from the started kiosk's main menu (PwdDelay 0: no waiver after the start): its Setup button
        // (the view's Start Over) asks for the setup password on the number pad; a wrong one is refused (the pad asks again
        // with its refusal text, the main menu still in front), the configured one opens the setup menu. A volume changed
        // there is in the AudioSettings file, and Start Over leaves setup back to the main menu.
        static void SetupThroughThePasswordPad()
        {
            var passwords = Path.Combine(Environment.GetEnvironmentVariable("SYSTEMBASE"), "config", "sets", "Passwords.xml");
            File.WriteAllText(passwords, File.ReadAllText(passwords).Replace("<Value Name=\"PwdDelay\">300</Value>", "<Value Name=\"PwdDelay\">0</Value>"));
            CheckoutTests.StartTheKioskToTheMainMenu();
            var main = Assert.IsType<Velneto.PM.Views.MainScreen.FormKioskMainMenu>(ActiveView);
            // the main menu's third product (Greeting Cards with the user modes on) lies clear of the navigation panel
            Assert.False(BoundsIn(main.Controls.Find("buttonLabel3", true).Single(), main).IntersectsWith(NavigationPanelBounds()));
            var pads = new System.Collections.Generic.List<Velneto.PM.Views.Keyboards.NumericKeyboard>();
            var asked = new System.Collections.Generic.List<string>();
            using (var answerer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                answerer.Tick += (s, e) =>
                {
                    foreach (var pad in System.Windows.Forms.Application.OpenForms.OfType<Velneto.PM.Views.Keyboards.NumericKeyboard>().Where(p => p.Visible && !pads.Contains(p)).ToArray())
                    {
                        pads.Add(pad);
                        var title = pad.Controls.Find("titleLabel", true).OfType<Velneto.RetailPlatform.Gui.WinForm.TransparentLabel>().Single();
                        asked.Add(ActiveView.ViewName + ": " + Velneto.RetailPlatform.Gui.WinForm.GuiUtils.GetDrawText(title, title));
                        var keys = pad.Controls.OfType<Velneto.RetailPlatform.Gui.WinForm.ImageButton>().ToArray();
                        if (pads.Count > 2)
                        {
                            keys.Single(b => b.Name == "cancelButton").PerformClick();
                            continue;
                        }
                        foreach (char digit in pads.Count == 1 ? "9876" : PasswordSettings.SetupPassword)
                            keys.First(b => b.Tag is Velneto.PM.Views.Keyboards.NumericKeyboard.KEY_ID
                                && (int)(Velneto.PM.Views.Keyboards.NumericKeyboard.KEY_ID)b.Tag == digit - '0').PerformClick();
                        keys.Single(b => b.Name == "okButton").PerformClick();
                    }
                };
                answerer.Start();
                Assert.False(main.HandleStartOver());
            }

            Assert.Equal(new[] { "mainMenu: Enter the setup password", "mainMenu: Wrong password, try again" }, asked);
            var menu = Assert.IsType<FormSetupMain>(ActiveView);
            GuiControlsTests.AssertScreenKeysResolve(menu);
            ((ILaunchUIP)menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupVolumeButton").Controller).LaunchUIP();
            var volume = Assert.IsType<FormSetupVolumeXL>(ActiveView);
            GuiControlsTests.AssertScreenKeysResolve(volume);
            Assert.True(File.Exists(Velneto.RetailPlatform.Media.MediaSupport.Instance.GetMultiMedia("FormSetupVolume.ButtonTest")));   // its Test's sound
            ((System.Windows.Forms.Button)volume.Controls.Find("btnClickTestButton", true).Single()).PerformClick();
            ((FormSetupVolume.IController)volume.Controller).SetButtonVolume(40);
            volume.HandleAction();
            var file = new XmlDocument();
            file.Load(Path.Combine(PathAccessor.Qualify("{config}"), "sets", "AudioSettings.xml"));
            Assert.Equal("40", file.SelectSingleNode("//Key[@Name='Volume']/Value[@Name='Button']").InnerText);

            ((IKioskStartOverHandler)ActiveView.Controller).HandleStartOver();
            CheckoutTests.Pump(() => ActiveView.ViewName == "mainMenu");
        }

        [Fact]
        public void MainMenusSetupAsksForTheSetupPasswordRefusesAWrongOneAndOpensSetupWithTheRightOne()
        {
            InFreshDomain(() => Run(SetupThroughThePasswordPad));
        }

        // The setup menu's auto shutdown button opens the auto shutdown/startup screen; switching it on with a Monday
        // shutdown at 21:30 and saving writes the AutoShutdownStartup set's file and hands the nightly shutdown to the
        // job scheduler as a thawed job (its id kept in the settings).
        static void AutoShutdownSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var menu = Assert.IsType<FormSetupMain>(ActiveView);
            var button = menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupAutoShutdownStartupButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var screen = Assert.IsType<FormSetupAutoShutdownStartupXL>(ActiveView);
            var controller = (FormSetupAutoShutdownStartupController)screen.Controller;
            Assert.False(controller.IsAutoShutdownEnabled);
            controller.IsAutoShutdownEnabled = true;
            controller.SetTimeValue(DayOfWeek.Monday, DayProperty.ShutdownHour, 21);
            controller.SetTimeValue(DayOfWeek.Monday, DayProperty.ShutdownMinutes, 30);
            controller.ChangesMade = true;
            screen.HandleAction();

            Assert.IsType<FormSetupMain>(ActiveView);
            var sets = Path.Combine(PathAccessor.Qualify("{config}"), "sets");
            var settings = new XmlDocument();
            settings.Load(Path.Combine(sets, "AutoShutdownStartup.xml"));
            Assert.Equal("True", settings.SelectSingleNode("//Key[@Name='Values']/Value[@Name='AutoShutdownEnabled']").InnerText, ignoreCase: true);
            Assert.Equal("21", settings.SelectSingleNode("//Key[@Name='Days']/Key[@Name='Monday']/Value[@Name='ShutdownHour']").InnerText);
            Assert.Equal("30", settings.SelectSingleNode("//Key[@Name='Days']/Key[@Name='Monday']/Value[@Name='ShutdownMinute']").InnerText);
            var jobId = settings.SelectSingleNode("//Key[@Name='Job']/Value[@Name='JobID']").InnerText;
            var jobs = new XmlDocument();
            jobs.Load(Path.Combine(sets, "JobScheduler.xml"));
            var job = jobs.SelectSingleNode("//Key[@Name='Jobs']/Key[@Name='" + jobId + "']");
            Assert.NotNull(job);
            Assert.Equal("False", job.SelectSingleNode("Value[@Name='Frozen']").InnerText, ignoreCase: true);
        }

        [Fact]
        public void AutoShutdownScreenSavesTheSettingsAndSchedulesTheShutdownJob()
        {
            InFreshDomain(() => Run(AutoShutdownSetup));
        }

        // The setup menu's View Activity Log button opens the activity log screen, which writes the activity report
        // of the order database (diags-root) and lists it: an order placed at the kiosk is in it with its product and its cost.
        static void ActivityLog()
        {
            var factory = new BOFactory();
            object orderId;
            var order = (IRow)factory.CreateBO("Order", out orderId);
            order["orderNumber"] = "ACT-1";
            var product = ((IRowCollection)(order.GetChild("ProductCollection", false) ?? order.AddChild("ProductCollection"))).AddRow();
            product["productIdentifier"] = "4x6";
            product["quantity"] = 2;
            product["revenue"] = 3.5m;   // what the conversion writes: the order's total has no writer
            order.Update(true);
            order.Dispose();

            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var menu = Assert.IsType<FormSetupMain>(ActiveView);
            var button = menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupViewActivityLogButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();
            Assert.IsType<FormSetupViewActivityLogXL>(ActiveView);

            // the file the screen writes and lists (its name as the screen makes it)
            var report = File.ReadAllLines(Path.Combine(PathAccessor.GetPath("diags-root"), Velneto.PM.ActivityReport.ActivityReport.DefaultReportFileName));
            Assert.Contains(report, line => line.StartsWith("ACT-1\t") && line.EndsWith("\t3.50"));
            Assert.Contains(report, line => line.EndsWith("Total: 3.50"));
            Assert.Contains("4x6\t2", report);
        }

        [Fact]
        public void ActivityLogScreenReportsTheOrdersOfTheDatabase()
        {
            InFreshDomain(() => Run(ActivityLog));
        }

        // The activity log's Save (the CD chosen: State WriteFolderTo 0) opens the write folder screen for the report
        // (State SaveFolder), which looks for the CD writer; Previous there goes back to the activity log.
        static void ActivityLogSave()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var menu = Assert.IsType<FormSetupMain>(ActiveView);
            ((ILaunchUIP)menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupViewActivityLogButton").Controller).LaunchUIP();
            var log = (KioskFormController)Assert.IsType<FormSetupViewActivityLogXL>(ActiveView).Controller;

            log.State["SaveFolder"] = "activity.txt";
            log.State["WriteFolderTo"] = 0;
            log.Navigator.Navigate("saveTo");
            var write = Assert.IsType<FormWriteFolderToCDXL>(ActiveView);
            var controller = Assert.IsType<FormWriteFolderToCDController>(write.Controller);
            Assert.Equal("activity.txt", controller.FileName);
            Assert.Equal("FormInputInstructions.LoadCD", controller.InstructionsVideo);

            write.HandlePrevious();
            Assert.IsType<FormSetupViewActivityLogXL>(ActiveView);
        }

        [Fact]
        public void ActivityLogSaveOpensTheWriteFolderScreenAndPreviousReturns()
        {
            InFreshDomain(() => Run(ActivityLogSave));
        }

        // Order management: the reason an operator picks for cancelling a Net2Retail order is kept on the
        // order as the attributes that the order tracker reports (N2RCancelReasonCode, N2RCancelReasonCodeDesc).
        static void CancelReason()
        {
            var factory = new BOFactory();
            object orderId;
            var order = (IRow)factory.CreateBO("Order", out orderId);
            order["orderNumber"] = "N2R-1";
            order.Update(true);
            order.Dispose();

            string code, description;
            new OrderCancelReason().SetReasonCodeAndDescForOption((int)orderId, 3, "", out code, out description);
            Assert.Equal("OC3_ORDER_CANCELED_PRINTER_ERROR", code);
            Assert.Equal(code, description);

            var attributes = (IRowCollection)((IRow)new BOFactory().GetBO("Order", orderId)).GetChild("OrderAttributeCollection");
            Assert.Equal(code, attributes.FindRows("(AttributeName = 'N2RCancelReasonCode')")[0]["attributeValue"]);
            Assert.Equal(description, attributes.FindRows("(AttributeName = 'N2RCancelReasonCodeDesc')")[0]["attributeValue"]);
        }

        [Fact]
        public void CancelReasonOfAnOrderIsKeptAsTheOrderAttributesTheOrderTrackerReports()
        {
            InFreshDomain(() => Run(CancelReason));
        }

        static T FindControl<T>(System.Windows.Forms.Control parent, string name) where T : System.Windows.Forms.Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        // The setup menu's Passwords button opens the passwords screen; a new setup password typed there and saved is
        // in the Passwords set's file, which the main menu's Setup button asks for, and the screen returns to the menu.
        static void PasswordsSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var button = ((System.Windows.Forms.Control)ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupPasswordsButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var screen = Assert.IsType<FormSetupPasswordsXL>(ActiveView);
            var password = FindControl<System.Windows.Forms.TextBox>(screen, "currentSetupPassword");
            Assert.Equal("1234", password.Text);
            password.Text = "4321";
            screen.HandleAction();

            Assert.IsType<FormSetupMain>(ActiveView);
            var file = new XmlDocument();
            file.Load(Path.Combine(PathAccessor.Qualify("{config}"), "sets", "Passwords.xml"));
            Assert.Equal("4321", file.SelectSingleNode("//Value[@Name='SetupPassword']").InnerText);
            Assert.Equal("4321", PasswordSettings.SetupPassword);
        }

        [Fact]
        public void PasswordsScreenSavesANewSetupPassword()
        {
            InFreshDomain(() => Run(PasswordsSetup));
        }

        // The setup menu's Date/Time button opens the date/time screen at the machine's time; its hour wraps past 23 to 0
        // of the same day, and Previous returns to the setup menu and forgets the change.
        static void DateTimeSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var menu = Assert.IsType<FormSetupMain>(ActiveView);
            var button = menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupDateTimeButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var view = Assert.IsType<FormSetupDateTimeXL>(ActiveView);
            var controller = (FormSetupDateTime.IController)view.Controller;
            var shown = controller.DateTime;
            Assert.True((DateTime.Now - shown).Duration() < TimeSpan.FromMinutes(5));
            controller.ChangeHour(24 - shown.Hour);
            Assert.True(controller.ChangesMade);
            Assert.Equal(0, controller.DateTime.Hour);
            Assert.Equal(shown.Date, controller.DateTime.Date);

            ((KioskFormController)view.Controller).HandlePrevious();
            Assert.IsType<FormSetupMain>(ActiveView);
            Assert.True((DateTime.Now - controller.DateTime).Duration() < TimeSpan.FromMinutes(5));
            Assert.False(controller.ChangesMade);
        }

        [Fact]
        public void DateTimeScreenChangesTheHourWithinTheDayAndPreviousForgetsTheChange()
        {
            InFreshDomain(() => Run(DateTimeSetup));
        }

        static int PlaceOrder(string orderNumber, OrderStatus status, params string[] destinations)
        {
            var factory = new BOFactory();
            object orderId;
            var order = (IRow)factory.CreateBO("Order", out orderId);
            order["orderNumber"] = orderNumber;
            order["status"] = (int)status;
            if (status == OrderStatus.COMPLETE)
                order["completionTime"] = DateTime.Now;
            var products = (IRowCollection)order.GetChild("ProductCollection");
            foreach (var destination in destinations)
            {
                var product = products.AddRow();
                product["productIdentifier"] = "4x6";
                product["orderedProductIdentifier"] = "4x6";
                product["destination"] = destination;
                product["originalDestination"] = destination;
                product["numberOfCopies"] = 1;
            }
            ((IBusinessObj)order).Update(true);
            ((IBusinessObj)order).Dispose();
            return Convert.ToInt32(orderId);
        }

        static int IndexOfOrder(FormOmOrderQueueBase.IController queue, int orderId)
        {
            for (int i = 0; i < queue.GetOrderCount(); i++)
                if (queue.GetOrderId(i) == orderId)
                    return i;
            return -1;
        }

        // The setup menu's Order Management button opens the order management main screen; its active queue lists an
        // order being printed in the database, and its Previous returns to order management; once the database has it
        // completed, the completed queue lists it, and its Delete takes it out of the queue and marks it purged in the database.
        static void OrderQueues()
        {
            int id = PlaceOrder("OM-Q1", OrderStatus.INPROCESS, "Thermal");

            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var menu = Assert.IsType<FormSetupMain>(ActiveView);
            var button = menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupOrderManagementButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var main = Assert.IsType<FormOmMainXL>(ActiveView);
            ((FormOmMain.IController)main.Controller).ActiveQueueButtonPressed();
            var activeView = Assert.IsType<FormOmOrderQueueBase>(ActiveView);
            var active = (FormOmOrderQueueBase.IController)activeView.Controller;
            int idx = IndexOfOrder(active, id);
            Assert.True(idx >= 0);
            Assert.Equal("OM-Q1", active.GetOrderNumber(idx));
            Assert.Equal("FormOmOrderQueueBase.StatusActive", active.GetOrderStatusTag(idx));
            typeof(System.Windows.Forms.Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(activeView.Controls.Find("_selectAll_button", true)[0], new object[] { EventArgs.Empty });   // its rows selected
            GuiControlsTests.AssertScreenKeysResolve(activeView);
            // the queue's Previous (the navigation panel's Start Over place) returns to order management
            activeView.HandleStartOver();
            Assert.IsType<FormOmMainXL>(ActiveView);

            var completed = new ManualResetEvent(false);
            OmOrderMonitor.Instance.OrderStatusUpdated += (orderId, status) => { if (orderId == id && status == OrderStatus.COMPLETE) completed.Set(); };
            var saved = (IRow)new BOFactory().GetBO("Order", id);
            saved["status"] = (int)OrderStatus.COMPLETE;
            saved["completionTime"] = DateTime.Now;
            ((IBusinessObj)saved).Update(true);
            Assert.True(completed.WaitOne(15000));

            ((FormOmMain.IController)ActiveView.Controller).CompletedQueueButtonPressed();
            var done = (FormOmOrderQueueBase.IController)Assert.IsType<FormOmOrderQueueBase>(ActiveView).Controller;
            Assert.IsType<FormOmCompletedOrdersController>(done);
            idx = IndexOfOrder(done, id);
            Assert.True(idx >= 0);
            Assert.Equal("FormOmOrderQueueBase.StatusComplete", done.GetOrderStatusTag(idx));

            done.TaskButtonPressed((int)EnumOmTaskButtons.Delete, new ArrayList { idx });
            Assert.Equal(-1, IndexOfOrder(done, id));
            var purged = (IRow)new BOFactory().GetBO("Order", id);
            Assert.Equal(1, Convert.ToInt32(purged["purgedfromwip"]));
        }

        // Order management's upload queue button opens the upload queue, which lists the requests of the upload
        // service (none: no upload enabler here), and Previous returns to the order management screen.
        static void UploadQueue()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var menu = Assert.IsType<FormSetupMain>(ActiveView);
            var button = menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupOrderManagementButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var main = Assert.IsType<FormOmMainXL>(ActiveView);
            ((FormOmMain.IController)main.Controller).UploadQueueButtonPressed();
            var queue = Assert.IsType<FormOmUploadQueueController>(Assert.IsType<FormOmOrderQueueBase>(ActiveView).Controller);
            Assert.Equal(0, queue.GetOrderCount());
            queue.HandlePrevious();
            Assert.IsType<FormOmMainXL>(ActiveView);
        }

        [Fact]
        public void OrderManagementOpensTheUploadQueue()
        {
            InFreshDomain(() => Run(UploadQueue));
        }

        [Fact]
        public void OrderManagementListsTheOrdersOfTheDatabaseAndDeletesACompletedOne()
        {
            InFreshDomain(() => Run(OrderQueues));
        }

        // An order of a thermal print and a lab print is two components, one a product type of its destinations; the
        // completed queue opens the components of such an order, and releasing one component makes a new order of that
        // component's products only, which the active queue then shows.
        static void OrderComponents()
        {
            var factory = new BOFactory();
            var properties = (IRowCollection)factory.GetBONoRows("ProductDestinationPropertyCollection");
            foreach (var destination in new[] { "Thermal", "Lab" })
            {
                var property = properties.AddRow();
                property["Destination"] = destination;
                property["PropertyName"] = "MediaType";
                property["PropertyValue"] = destination.ToLower();
            }
            ((IBusinessObj)properties).Update(true);
            int id = PlaceOrder("OM-C1", OrderStatus.COMPLETE, "Thermal", "Lab");

            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var button = ((System.Windows.Forms.Control)ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupOrderManagementButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();
            ((FormOmMain.IController)ActiveView.Controller).CompletedQueueButtonPressed();
            var done = (FormOmOrderQueueBase.IController)ActiveView.Controller;
            int idx = IndexOfOrder(done, id);
            Assert.True(idx >= 0);

            var order = OmOrderMonitor.Instance.CompletedOrders.GetOrderObj(id);
            Assert.Equal(2, order.ProductFilterListAL.Count);
            var thermal = (OmFilterInfo)order.ProductFilterListAL[0];
            var lab = (OmFilterInfo)order.ProductFilterListAL[1];
            Assert.Equal(ProductTally.ProductType.Print, thermal.ProductType);
            Assert.Equal(ProductTally.ProductType.Label, lab.ProductType);

            done.ShowOrderDetails(idx, new ArrayList { idx });
            var components = (FormOmOrderQueueBase.IController)Assert.IsType<FormOmOrderQueueBase>(ActiveView).Controller;
            Assert.IsType<FormOmCompletedComponentsController>(components);
            Assert.Equal(2, components.GetOrderCount());
            Assert.True(components.AnyThermalProducts(0));
            Assert.True(components.AnyLabProducts(1));
            Assert.False(components.AnyLabProducts(0));

            // Release of the lab component: a new order of its product, followed in the active queue
            int remade = 0;
            OmOrderMonitor.Instance.MonitorFulfillment += newId => remade = newId;
            components.TaskButtonPressed((int)EnumOmTaskButtons.Release, new ArrayList { 1 });
            Assert.True(remade > id);
            Assert.IsType<FormOmActiveOrdersController>(Assert.IsType<FormOmOrderQueueBase>(ActiveView).Controller);
            var products = ((IRowCollection)((IRow)new BOFactory().GetBO("Order", remade)).GetChild("ProductCollection")).GetRows(true);
            Assert.Single(products);
            Assert.Equal("Lab", products[0]["destination"]);
        }

        // A completed order's details (the completed queue's Details) show its products as thumbnails; Re-make makes
        // the order again, which the active queue then follows.
        static void OrderDetails()
        {
            int id = PlaceOrder("OM-D1", OrderStatus.COMPLETE, "Thermal");

            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var button = ((System.Windows.Forms.Control)ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupOrderManagementButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();
            ((FormOmMain.IController)ActiveView.Controller).CompletedQueueButtonPressed();
            var done = (FormOmOrderQueueBase.IController)ActiveView.Controller;
            int idx = IndexOfOrder(done, id);
            Assert.True(idx >= 0);

            done.ShowOrderDetails(idx, new ArrayList { idx });
            var details = Assert.IsType<FormOmCompletedOrderDetailsController>(Assert.IsType<FormOmOrderDetailsBaseXL>(ActiveView).Controller);
            Assert.Equal(1, details.NumberOfThumbnails);

            int remade = 0;
            OmOrderMonitor.Instance.MonitorFulfillment += newId => remade = newId;
            Assert.True(details.RemakeOrder(false));
            Assert.True(remade > id);
            Assert.IsType<FormOmActiveOrdersController>(Assert.IsType<FormOmOrderQueueBase>(ActiveView).Controller);
        }

        [Fact]
        public void CompletedOrderDetailsShowItsProductsAndRemakeMakesItAgain()
        {
            InFreshDomain(() => Run(OrderDetails));
        }

        [Fact]
        public void AnOrderOfTwoProductTypesIsTwoComponentsAndOneOfThemCanBeMadeAgain()
        {
            InFreshDomain(() => Run(OrderComponents));
        }

        // The setup menu's install borders button opens the install borders screen; once the borders of a border CD
        // were read (handed on in BorderInstanceObject) its selection screen lists them; choosing one selects it (the
        // disk space check lets it in), and Previous returns to the install borders screen.
        static void BorderSelection()
        {
            var cd = new BorderCollection("Spring borders");
            foreach (var name in new[] { "Tulips", "Daisies" })
            {
                var border = new GenericBorder { ID = name, Name = name, Category = "Seasons", OwnerApp = "Prints" };
                border.AddItem(new BorderItem { CreativeID = "4P" + name, CategoryName = "Seasons", Language = "all", PageWidth = 4, PageHeight = 6 });
                cd.Add(border);
            }
            BorderInstanceObject.SetBorderCollections(cd);

            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var button = ((System.Windows.Forms.Control)ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupInstallBordersButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();
            ((FormInstallBorders.IController)Assert.IsType<FormInstallBordersXL>(ActiveView).Controller).NavigateToSelectInstall();

            var selection = Assert.IsType<FormSelectBordersToInstallController>(Assert.IsType<FormSelectBordersToInstallXL>(ActiveView).Controller);
            // its border cells (a cell's number at its top right) lie clear of the navigation panel
            var selectView = (System.Windows.Forms.Control)ActiveView;
            Assert.False(BoundsIn(selectView.Controls.Find("imageCell3", true).Single(), selectView).IntersectsWith(NavigationPanelBounds()));
            Assert.Equal(2, selection.BorderCount);
            Assert.False(selection.hasDataChanged());
            selection.SetProductQty(1, 1);
            Assert.True(selection.hasDataChanged());
            Assert.Equal(1, selection.QuantityCount);
            selection.CheckBordersSelected();
            Assert.True(selection.CheckBordersAll());

            selection.HandlePrevious();
            Assert.IsType<FormInstallBordersXL>(ActiveView);
        }

        [Fact]
        public void InstallBordersListsTheBordersOfTheCdAndOneCanBeChosen()
        {
            InFreshDomain(() => Run(BorderSelection));
        }

        // The install's progress dialogs (Install all's, the Select screen's reading of the CD) end with the progress
        // of the controller that runs the install: its 100% sets their result, which closes them.
        static void BorderProgressDialogsEnd()
        {
            foreach (var dialog in new ProgressDialogInstallBordersXL[] { new ProgressDialogInstallBordersXL(), new ProgressDialogGetCDBordersXL() })
            {
                GuiControlsTests.AssertScreenKeysResolve(dialog);   // their background and cancel
                ((ProgressDialogInstallBordersController)dialog.MyController).FireProgress(100);
                Assert.Equal(System.Windows.Forms.DialogResult.OK, dialog.DialogResult);
            }
        }

        [Fact]
        public void BorderInstallProgressDialogsEndAtTheInstallsEnd()
        {
            InFreshDomain(() => Run(BorderProgressDialogsEnd));
        }

        // The shipped single kiosk (slot 0) is neither its group's host nor its DPS (sets/Multihead.xml: the code's slots
        // 15 and 14), so Install all installs the border CD here instead of leading to the multi-head install.
        static void SingleKioskInstallsBordersItself()
        {
            Assert.True(Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.IsSingleKiosk);
            Assert.False(Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.IsHost || Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.IsDPS);
        }

        [Fact]
        public void SingleKiosksInstallAllInstallsTheBordersHere()
        {
            InFreshDomain(() => Run(SingleKioskInstallsBordersItself));
        }

        // The setup menu's CMS button (208 CMSButtonController) is offered only with the CMS device enabler, off in the
        // shipped kiosk; launched, it opens the CMS screen, whose Previous returns to the setup menu.
        static void CmsSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var button = Assert.IsType<FormSetupMain>(ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupCMSButton");
            Assert.False(button.CanLaunchUIP());
            ((ILaunchUIP)button.Controller).LaunchUIP();
            var cms = Assert.IsType<FormSetupCMSController>(Assert.IsType<FormSetupCMS>(ActiveView).Controller);
            cms.HandlePrevious();
            Assert.IsType<FormSetupMain>(ActiveView);
        }

        [Fact]
        public void CmsScreenIsReachedFromTheSetupMenuAndReturnsToIt()
        {
            InFreshDomain(() => Run(CmsSetup));
        }

        // The install software screen (208) leads on by the install media found: a border media to install borders.
        static void InstallSoftwareLeadsToInstallBorders()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var button = Assert.IsType<FormSetupMain>(ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupInstallSoftwareButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();
            var install = Assert.IsType<FormInstallSoftwareController>(Assert.IsType<FormInstallSoftware>(ActiveView).Controller);
            Assert.False(install.NavigateInstall(new System.Collections.Generic.List<InstallMediaType> { InstallMediaType.Border }));
            Assert.IsType<FormInstallBordersXL>(ActiveView);
        }

        [Fact]
        public void InstallSoftwareWithABorderMediaOpensInstallBorders()
        {
            InFreshDomain(() => Run(InstallSoftwareLeadsToInstallBorders));
        }

        // The manage borders screen (078) lists the installed borders (the creative products of CreativeCollection; none
        // shipped, two promotions' borders added here) with their collection, the border CD's name; its Done returns to the setup menu. The show/hide borders screen
        // lists them too; its Save, nothing changed, returns there.
        static void ManageAndShowHideBorders()
        {
            ServicesHostTests.AddBorders(Environment.GetEnvironmentVariable("SYSTEMBASE"));
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var menu = Assert.IsType<FormSetupMain>(ActiveView);
            ((ILaunchUIP)menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupManageBordersButton").Controller).LaunchUIP();
            var manage = Assert.IsType<FormManageBorders>(ActiveView);
            var managed = (FormManageBordersController)manage.Controller;
            Assert.Equal(2, managed.ContentInstalledCount);
            Assert.Equal(new[] { "Spring Borders", "Winter Borders" }, Enumerable.Range(0, 2).Select(i => managed.GetContentItem(i).Collection).OrderBy(c => c));
            GuiControlsTests.AssertScreenKeysResolve(manage);
            // the label above "All applications" shows its text (it was drawn in its background's colour)
            var label = manage.Controls.Find("lblFilterApplication", true).Single();
            using (var drawn = new System.Drawing.Bitmap(label.Width, label.Height))
            using (var behind = (System.Drawing.Bitmap)Velneto.RetailPlatform.Gui.WinForm.GuiUtils.GetBackground(label, true))
            {
                label.DrawToBitmap(drawn, new System.Drawing.Rectangle(0, 0, label.Width, label.Height));
                Assert.True(Enumerable.Range(0, label.Width * label.Height).Any(i => Math.Abs(drawn.GetPixel(i % label.Width, i / label.Width).GetBrightness()
                    - behind.GetPixel(i % label.Width, i / label.Width).GetBrightness()) > 0.3), "lblFilterApplication shows no text");
            }
            manage.HandleAction();
            menu = Assert.IsType<FormSetupMain>(ActiveView);

            ((ILaunchUIP)menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupShowHideBordersButton").Controller).LaunchUIP();
            var showHide = Assert.IsType<FormShowHideBorders>(ActiveView);
            var shown = (FormShowHideBordersController)showHide.Controller;
            Assert.Equal(new[] { "V_Spring", "V_Winter" }, Enumerable.Range(0, shown.BorderCount).Select(i => shown.GetProduct(i).ID).OrderBy(id => id));
            Assert.False(shown.hasDataChanged());
            showHide.HandleAction();
            Assert.IsType<FormSetupMain>(ActiveView);
        }

        [Fact]
        public void ManageBordersAndShowHideBordersReturnToTheSetupMenu()
        {
            InFreshDomain(() => Run(ManageAndShowHideBorders));
        }

        // The setup menu's Load Settings button opens FormFindSettingsGroupsXL, whose progress dialog looks for the
        // settings CD on its own thread (the drives' types, DriveInfo); with no settings CD the search fails, the dialog
        // ends without OK and "badSettingsCD" leads back to the setup menu.
        static void LoadSettingsSearch()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            Exception thrown = null;
            System.Windows.Forms.Application.ThreadException += (sender, e) => thrown = e.Exception;
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var menu = Assert.IsType<FormSetupMain>(ActiveView);
            var button = menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupLoadSettingsButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();
            Assert.IsType<FormFindSettingsGroupsController>(Assert.IsType<FormFindSettingsGroupsXL>(ActiveView).Controller);

            DialogFindSettingsGroupsXL dialog = null;
            for (int i = 0; i < 2000 && dialog == null; i++)
            {
                Thread.Sleep(5);
                dialog = System.Windows.Forms.Application.OpenForms.OfType<DialogFindSettingsGroupsXL>().FirstOrDefault();
            }
            Assert.NotNull(dialog);
            foreach (var part in new[] { "BackGroundBox", "cancelButton", "messageLabel" })   // its background, cancel and message
                GuiControlsTests.AssertScreenKeysResolve(dialog.Controls.Find(part, true).Single());
            for (int i = 0; i < 500 && !(ActiveView is FormSetupMain) && thrown == null; i++)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.Null(thrown);
            Assert.IsType<FormSetupMain>(ActiveView);
        }

        // The setup menu's Previous leaves setup, as its Start Over does (it had no navigate value: UIPException).
        static void SetupMenuPrevious()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var menu = Assert.IsType<FormSetupMain>(ActiveView);
            var taskId = menu.Controller.State.TaskId;
            menu.HandlePrevious();
            Assert.False(KioskFormViewManager.IsTaskContainerInFront(taskId));
        }

        [Fact]
        public void SetupMenusPreviousLeavesSetup()
        {
            InFreshDomain(() => Run(SetupMenuPrevious));
        }

        // The load settings screen lists the groups of the folder the settings search copied the medium into (its
        // WorkingDir, c:\temp\work\LoadSettings qualified: on Linux a folder c:/temp/work/LoadSettings), and its Load,
        // as the screen starts it (the personality only), writes the group's settings back.
        static void LoadSettingsGroups()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            string copied = PathAccessor.Qualify(@"c:\temp\work\LoadSettings");
            try
            {
                Assert.Null(Velneto.PM.SaveLoadSettings.SaveLoadSettingsMgr.Instance.SaveSettings(copied, new[] { "KioskMenus" }));
                Cfg.SetString(@"MenuManager\Menus", "PrintsInput", "PrintsCardUSB");
                var load = new FormGenericSaveLoadSetupInfoController(null) { vs = UIPConfiguration.Config.GetViewSettings("setupLoadSettings") };
                load.EnteringForm();
                Assert.Equal(new[] { "KioskMenus" }, load.GetAvailableSettingsGroups());
                Assert.True(load.ShowLoadPersonalityButton());
                Assert.Null(load.SaveSettings(new[] { true }, true));
                Assert.Equal("PrintsCardUSB,PrintsWireless", Cfg.GetString(@"MenuManager\Menus", "PrintsInput", null));
            }
            finally { Directory.Delete(copied, true); }
        }

        [Fact]
        public void LoadSettingsListsTheGroupsTheSearchCopied()
        {
            InFreshDomain(() => Run(LoadSettingsGroups));
        }

        [Fact]
        public void LoadSettingsWithoutASettingsCdReturnsToTheSetupMenu()
        {
            InFreshDomain(() => Run(LoadSettingsSearch));
        }

        class ProgressDialog : Velneto.PM.CommonForms.IDialogProgress
        {
            public System.Windows.Forms.DialogResult DialogResult { get; set; }
            public void SetMessageLabel(string textID) { }
            public void Update() { }
            public void MyController_OnProgress(object controller, Velneto.PM.CommonForms.ProgressEventArgs progressInfo) { }
            public void MyController_OnProgressFailure(object controller, Velneto.PM.CommonForms.ProgressFailureArgs failureInfo) { }
            public void MyController_OnProgressRestart(object controller, EventArgs nullArgs) { }
        }

        // Loading settings from USB with no USB drive in: the search fails with "NoUSB" (the dialog shows
        // DialogFindSettingsGroups.Failure.NoUSB) and still runs to 100%; ending with the failure cancels the dialog.
        [Fact]
        public void SettingsGroupSearchOnUsbWithoutADriveFailsWithNoUsb()
        {
            var dialog = new ProgressDialog();
            var search = new DialogFindSettingsGroupsController(dialog) { LoadMedia = "USB" };
            var progress = new System.Collections.Generic.List<int>();
            var failures = new System.Collections.Generic.List<string>();
            search.OnProgress += (c, e) => progress.Add(e.percentDone);
            search.OnProgressFailure += (c, e) => failures.Add(e.error);

            search.DoBegin();

            Assert.Equal(new[] { "NoUSB" }, failures);
            Assert.Equal(100, progress.Last());
            Assert.DoesNotContain(60, progress);
            search.DoEnd(failures.Count > 0);
            Assert.Equal(System.Windows.Forms.DialogResult.Cancel, dialog.DialogResult);
        }

        // The multi-head routing (MultiHeadSettingHelper's routing table) keeps, in the DLX FulfilledLocation table,
        // the slot that fulfils each destination at each service level (the basic level as a NULL level); routing a
        // destination again moves it rather than adding a second row, and an unrouted destination has no slot.
        static void RoutingTable()
        {
            var destinations = Velneto.RetailPlatform.DestinationSupport.DestinationMgr.Mgr;
            Assert.Equal(-1, destinations.GetFulfilledLocation("InternalLab", 0));
            Assert.True(destinations.SetFulfilledLocation("InternalLab", 0, 2));
            Assert.True(destinations.SetFulfilledLocation("InternalLab", 1, 3));
            Assert.True(destinations.SetFulfilledLocation("InternalLab", 0, 4));

            Assert.Equal(4, destinations.GetFulfilledLocation("InternalLab", 0));
            Assert.Equal(3, destinations.GetFulfilledLocation("InternalLab", 1));
            Assert.Equal(-1, destinations.GetFulfilledLocation("Kiosk", 0));
            var rows = (IRowCollection)new BOFactory().GetBO("FulfilledLocationCollection", true);
            Assert.Equal(2, rows.GetRows(true).Length);
        }

        [Fact]
        public void RoutingKeepsTheSlotThatFulfilsEachDestinationAndServiceLevel()
        {
            InFreshDomain(() => Run(RoutingTable));
        }

        // A setup screen's check box as the operator touches it: the touch turns it over, then its click.
        static void Toggle(System.Windows.Forms.Control screen, string name)
        {
            var box = screen.Controls.Find(name, true).Single();
            typeof(System.Windows.Forms.Control).GetMethod("OnMouseUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(box, new object[] { new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 5, 5, 0) });
            KioskScreensTests.Click(box);
        }

        // Setup's user modes screen (its setup menu button) lists the shipped UserModeDefinitions: the current mode
        // (Standard) and, category by category, its settings, all off as shipped. The picture CD turned on under
        // Applications and zoom & crop under Picture edits, Save writes both to UserModeRuntime in that mode and returns to
        // the setup menu; the applications' cached user modes (the main menu's items) then read them on.
        static void UserModesSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            Assert.False(CachedUserModeSettings.IsEnabled("UM_WPCD_PICTURE_CD_OUTPUT_ENABLED"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var menu = Assert.IsType<FormSetupMain>(ActiveView);
            var button = menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupUserModesButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var screen = Assert.IsType<FormUserModeSettings2>(ActiveView);
            var modes = (ControllerUserModeSettings)screen.Controller;
            Assert.Equal(new[] { "Standard" }, UserModeSettings.Setup.GetUserModes().Select(m => m.Name));
            Assert.Equal("Standard", modes.Mode);
            Assert.Equal("application", modes.Category);
            Assert.Contains(modes.Options, o => o.DatabaseKey == "UM_GREETING_CARDS_APP_ENABLED");
            Assert.All(modes.Options, o => Assert.False(o.Enabled));
            GuiControlsTests.AssertScreenKeysResolve(screen);
            Toggle(screen, "UM_WPCD_PICTURE_CD_OUTPUT_ENABLED");
            // a box turned on shows its HIGHLIGHTED face, the checked one (Buttons.sql), off its UP face
            var box = (Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton)screen.Controls.Find("UM_WPCD_PICTURE_CD_OUTPUT_ENABLED", true).Single();
            Assert.True(box.Checked);
            var media = Velneto.RetailPlatform.Media.MediaSupport.Instance;
            Assert.Contains("CheckBox", media.GetButtonPath(box.DatabaseKey, Velneto.RetailPlatform.Media.ButtonGraphicType.Hilighted));
            Assert.NotEqual(media.GetButtonPath(box.DatabaseKey, Velneto.RetailPlatform.Media.ButtonGraphicType.Up),
                media.GetButtonPath(box.DatabaseKey, Velneto.RetailPlatform.Media.ButtonGraphicType.Hilighted));
            KioskScreensTests.Click(screen.Controls.Find("downSettingsButton", true).Single());
            Assert.Equal("image_edit", modes.Category);
            Toggle(screen, "UM_EDIT_ZOOMCROP_ENABLED");
            screen.HandleAction();

            Assert.IsType<FormSetupMain>(ActiveView);
            var file = new XmlDocument();
            file.Load(Path.Combine(PathAccessor.Qualify("{config}"), "sets", "UserModeRuntime.xml"));
            Assert.Equal("true", file.SelectSingleNode("//Key[@Name='Standard']/Value[@Name='UM_WPCD_PICTURE_CD_OUTPUT_ENABLED']").InnerText);
            Assert.Equal("true", file.SelectSingleNode("//Key[@Name='Standard']/Value[@Name='UM_EDIT_ZOOMCROP_ENABLED']").InnerText);
            Assert.Null(file.SelectSingleNode("//Value[@Name='UM_GREETING_CARDS_APP_ENABLED']"));
            Assert.True(CachedUserModeSettings.IsEnabled("UM_WPCD_PICTURE_CD_OUTPUT_ENABLED"));
        }

        [Fact]
        public void UserModesScreenListsTheShippedModesAndItsSaveWritesUserModeRuntime()
        {
            InFreshDomain(() => Run(UserModesSetup));
        }

        // The input sources screen's settings (category input_device) hold in every mode: its Save writes them under
        // UserModeRuntime's Modeless key, where the kiosk reads them.
        static void InputSourcesSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var menu = Assert.IsType<FormSetupMain>(ActiveView);
            ((ILaunchUIP)menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupInputSourcesButton").Controller).LaunchUIP();
            var screen = Assert.IsType<FormEnableInputSourcesXL>(ActiveView);
            var floppy = (Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel)screen.Controls.Find("option1TogBtn", true).Single();
            Assert.Equal("UM_FLOPPY_INPUT_ENABLED", floppy.TextDatabaseKey);
            Toggle(screen, "option1TogBtn");
            screen.HandleAction();

            Assert.IsType<FormSetupMain>(ActiveView);
            var file = new XmlDocument();
            file.Load(Path.Combine(PathAccessor.Qualify("{config}"), "sets", "UserModeRuntime.xml"));
            Assert.Equal("true", file.SelectSingleNode("//Key[@Name='Modeless']/Value[@Name='UM_FLOPPY_INPUT_ENABLED']").InnerText);
            Assert.True(UserModeSettings.IsEnabled("UM_FLOPPY_INPUT_ENABLED"));
        }

        [Fact]
        public void InputSourcesScreenSavesItsSettingsForEveryMode()
        {
            InFreshDomain(() => Run(InputSourcesSetup));
        }

        // A control's bounds in the coordinates of one of its parents.
        static System.Drawing.Rectangle BoundsIn(System.Windows.Forms.Control control, System.Windows.Forms.Control parent)
        {
            var bounds = control.Bounds;
            for (var p = control.Parent; p != parent; p = p.Parent)
                bounds.Offset(p.Location);
            return bounds;
        }

        static System.Drawing.Rectangle NavigationPanelBounds()
        {
            var container = KioskFormViewManager.FrontmostContainer;
            return BoundsIn(container.Controls.Find("_navPanel", true).Single(), container);
        }

        // The buttons, fields, lists and sliders of a screen as the kiosk's 1024x768 container shows it: each lies on the
        // screen, clear of the container's navigation panel.
        static void AssertControlsReachable(System.Windows.Forms.Control screen, System.Collections.Generic.List<string> cut)
        {
            var panel = NavigationPanelBounds();
            var stack = new System.Collections.Generic.Stack<System.Windows.Forms.Control>(screen.Controls.Cast<System.Windows.Forms.Control>());
            while (stack.Count > 0)
            {
                var control = stack.Pop();
                if (!(control is System.Windows.Forms.ButtonBase || control is System.Windows.Forms.TextBoxBase || control is System.Windows.Forms.ListBox || control is Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar))
                {
                    foreach (System.Windows.Forms.Control child in control.Controls)
                        stack.Push(child);
                    continue;
                }
                var bounds = BoundsIn(control, screen);
                if (bounds.Width > 0 && (!new System.Drawing.Rectangle(0, 0, 1024, 768).Contains(bounds) || bounds.IntersectsWith(panel)))
                    cut.Add(screen.GetType().Name + "." + control.Name + " " + bounds);
            }
        }

        // Each setup screen the setup menu opens (the Setup graph's views) and the order management queue and load
        // settings screens lay every button, field, list and slider on the 1024x768 screen, clear of the navigation panel;
        // the queue's row values lie under their own headers.
        static void SetupScreensAt1024x768()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var cut = new System.Collections.Generic.List<string>();
            foreach (var name in new[] { "setupAutoShutdownStartupButton", "setupThermalCustomerInfoButton", "setupInputSourcesButton",
                "setupDateTimeButton", "setupVolumeButton", "setupPasswordsButton", "setupHubAndSpokeButton", "setupRetailerInfoButton", "setupViewActivityLogButton" })
            {
                var menu = Assert.IsType<FormSetupMain>(ActiveView);
                ((ILaunchUIP)menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == name).Controller).LaunchUIP();
                AssertControlsReachable((System.Windows.Forms.Control)ActiveView, cut);
                ((ControllerBase)ActiveView.Controller).Navigator.Navigate("previous");
            }
            var main = Assert.IsType<FormSetupMain>(ActiveView);
            PlaceOrder("OM-S1", OrderStatus.INPROCESS, "Thermal");
            ((ILaunchUIP)main.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupOrderManagementButton").Controller).LaunchUIP();
            ((FormOmMain.IController)ActiveView.Controller).ActiveQueueButtonPressed();
            var queue = (System.Windows.Forms.Control)ActiveView;
            AssertControlsReachable(queue, cut);
            // the queue's row values lie under the headers of their own names, clear of the navigation panel
            var headers = Enumerable.Range(1, 5).Select(i => (Velneto.RetailPlatform.Gui.WinForm.TransparentLabel)queue.Controls.Find("_queueListColumn" + i + "Label", true).Single()).ToArray();
            foreach (var column in new[] { "_orderStatusLabel Status", "_orderDateLabel Time", "_orderOutputDetailsLabel Products" })
            {
                var value = BoundsIn(queue.Controls.Find("omJobGroupCtrl1", true).Single().Controls.Find(column.Split(' ')[0], true).Single(), queue);
                var header = headers.Single(h => BoundsIn(h, queue).Left <= value.Left + value.Width / 2 && value.Left + value.Width / 2 <= BoundsIn(h, queue).Right);
                Assert.Equal(column.Split(' ')[1], Velneto.RetailPlatform.Gui.WinForm.GuiUtils.GetDrawText(header, header));
                Assert.False(value.IntersectsWith(NavigationPanelBounds()) || BoundsIn(header, queue).IntersectsWith(NavigationPanelBounds()), column);
            }
            var load = UIPConfiguration.Config.GetViewSettings("setupLoadSettings");
            AssertControlsReachable((System.Windows.Forms.Control)Activator.CreateInstance(typeof(FormSetupMain).Assembly.GetType(load.Type), load), cut);
            Assert.True(cut.Count == 0, "Cut or under the navigation panel: " + string.Join(", ", cut));
        }

        [Fact]
        public void SetupScreensLayTheirControlsWithinTheKiosksScreen()
        {
            InFreshDomain(() => Run(SetupScreensAt1024x768));
        }
    }
}
