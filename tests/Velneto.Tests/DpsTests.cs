using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ALARMOBJECTSLib;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.Alarms;
using Velneto.DPS.Admin.SystemConfig;
using Velneto.DPS.ManageOrders;
using Velneto.PM.Common.Session;
using Velneto.PM.Views.Setup;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Xunit;

namespace Velneto.Tests
{
    // The DPS order station over a copy of its shipped system base (apps/DPS/systembase), which shares the
    // PM kiosk's DLX database and business-object schema (apps/PMKiosk/systembase): both are copied side by side, as
    // the station's pathaccessor.xml finds them. Cfg and the factory keep what they found for the life of an AppDomain,
    // so each test runs in a fresh one.
    [Collection("SystemBase")]
    public class DpsTests
    {
        static string AppsFolder()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "apps", "DPS", "systembase")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            return Path.Combine(dir.FullName, "apps");
        }

        static void InFreshDomain(CrossAppDomainDelegate body)
        {
            var apps = Path.Combine(Path.GetTempPath(), "dps-" + Guid.NewGuid().ToString("N"));
            foreach (var program in new[] { "DPS", "PMKiosk" })
            {
                var source = Path.Combine(AppsFolder(), program, "systembase");
                foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
                {
                    var copy = Path.Combine(apps, program, "systembase", file.Substring(source.Length + 1));
                    Directory.CreateDirectory(Path.GetDirectoryName(copy));
                    File.Copy(file, copy);
                }
            }
            var old = Environment.GetEnvironmentVariable("SYSTEMBASE");
            Environment.SetEnvironmentVariable("SYSTEMBASE", Path.Combine(apps, "DPS", "systembase"));
            var domain = AppDomain.CreateDomain("dps-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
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
                try { Directory.Delete(apps, true); } catch (IOException) { }
            }
        }

        static void Run(Action body)
        {
            try { body(); }
            catch (Exception e) { AppDomain.CurrentDomain.SetData("failure", e.ToString()); }
        }

        static IView ActiveView
        {
            get { return KioskFormViewManager.FrontmostContainer.GetActiveView(); }
        }

        static void Click(Control button)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
        }

        // The Admin tab's task (SetupPrivate\Constants UIPAdminTaskName) starts at the setup menu; its Alarms button opens
        // the alarms screen, whose Save writes the alarm sound's duration to the AlarmSound set's file and returns to the
        // menu; Start Over there (its controller's, past the view's confirmation) ends the admin task.
        static void AlarmsSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            var adminTask = Cfg.GetString(@"SetupPrivate\Constants", "UIPAdminTaskName");
            UIPManager.StartNavigationTask(adminTask, new SessionTask(null));

            var menu = Assert.IsType<FormSetupMain>(ActiveView);
            var taskId = menu.Controller.State.TaskId;
            var alarmsButton = menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupAlarmsButton");
            Assert.True(alarmsButton.CanLaunchUIP());
            ((ILaunchUIP)alarmsButton.Controller).LaunchUIP();

            var alarms = Assert.IsType<FormSetupAlarms>(ActiveView);
            alarms.Controls.Find("txtAlarmDurationSystem", true).Single().Text = "30";
            Click(alarms.Controls.Find("btnSave", true).Single());

            Assert.IsType<FormSetupMain>(ActiveView);
            var file = new XmlDocument();
            file.Load(Path.Combine(PathAccessor.Qualify("{config}"), "sets", "AlarmSound.xml"));
            Assert.Equal("30", file.SelectSingleNode("//Key[@Name='Settings']/Value[@Name='PlayFor']").InnerText);

            ((IKioskStartOverHandler)((IView)ActiveView).Controller).HandleStartOver();
            Assert.False(KioskFormViewManager.IsTaskContainerInFront(taskId));
        }

        // The Admin tab's workflow times button opens the lab manager's workflow time screen; a changed film preparation
        // time is saved for both the APEX and the DLS work (the lab manager's task times), and Save returns to the menu.
        static void WorkflowTimeSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            UIPManager.StartNavigationTask(Cfg.GetString(@"SetupPrivate\Constants", "UIPAdminTaskName"), new SessionTask(null));
            var workflowTimeButton = ((Control)ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupWorkflowTimeButton");
            ((ILaunchUIP)workflowTimeButton.Controller).LaunchUIP();

            var screen = Assert.IsType<Velneto.DPS.Admin.LabManager.FormWorkflowTimeSetup>(ActiveView);
            ((Velneto.RetailPlatform.Gui.WinForm.NumberSpinControl)screen.Controls.Find("spnCtrlPrepTime", true).Single()).Value = 12;
            Click(screen.Controls.Find("btnSave", true).Single());

            Assert.IsType<FormSetupMain>(ActiveView);
            Assert.Equal(12, Velneto.RetailPlatform.LabMgr.TaskTimesHelper.GetProperty("APEX", "FilmPreparationTime"));
            Assert.Equal(12, Velneto.RetailPlatform.LabMgr.TaskTimesHelper.GetProperty("DLS", "FilmPreparationTime"));
        }

        // The Admin tab's D-print button opens the D-print setup; D-prints turned on, without the date and with the border on
        // the left are saved in the DPrintSettings set (the left border's CTS layout), and Save returns to the menu.
        static void DPrintSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            UIPManager.StartNavigationTask(Cfg.GetString(@"SetupPrivate\Constants", "UIPAdminTaskName"), new SessionTask(null));
            var button = ((Control)ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupDPrintButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var screen = Assert.IsType<Velneto.DPS.Admin.PrintProductsSetup.FormDPrintSetup>(ActiveView);
            GuiControlsTests.AssertScreenKeysResolve(screen);
            Assert.False(screen.Controls.Find("btnDateNo", true).Single().Enabled);
            Click(screen.Controls.Find("btnEnableDPrints", true).Single());
            Click(screen.Controls.Find("btnDateNo", true).Single());
            Click(screen.Controls.Find("btnLocationLeft", true).Single());
            Click(screen.Controls.Find("btnSave", true).Single());

            Assert.IsType<FormSetupMain>(ActiveView);
            Assert.False(Cfg.GetBool("DPrintSettings", "EnableDate", true));
            Assert.Equal(@"{content-root}\CTS\4x\s_DPrint2.xml", Cfg.GetString("DPrintSettings", "SpecFileName"));
        }

        // The setup menu's poster options button is offered only with the LimitedCanvas enabler (none here); launched, it
        // opens the poster options, whose Save stays off until an option changes and then returns to the menu.
        static void PosterOptionsSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            UIPManager.StartNavigationTask(Cfg.GetString(@"SetupPrivate\Constants", "UIPAdminTaskName"), new SessionTask(null));
            var button = ((Control)ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupPosterOptionsButton");
            Assert.False(button.CanLaunchUIP());
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var screen = Assert.IsType<Velneto.DPS.Admin.PrintProductsSetup.FormSetupPosterOptions>(ActiveView);
            var save = screen.Controls.Find("btnSave", true).Single();
            Assert.False(save.Enabled);
            Click(screen.Controls.Find("btnCanvasOperation", true).Single());
            Assert.True(save.Enabled);
            Click(save);

            Assert.IsType<FormSetupMain>(ActiveView);
        }

        [Fact]
        public void PosterOptionsAreReachedFromTheSetupMenuAndSaveReturnsToIt()
        {
            InFreshDomain(() => Run(PosterOptionsSetup));
        }

        // The setup menu's service levels button opens the service level setup; a changed minimum time of the "in minutes"
        // service level turns Save on, and Save keeps it (PickupTimeInMinutes set) and returns to the menu.
        static void ServiceLevelSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            UIPManager.StartNavigationTask(Cfg.GetString(@"SetupPrivate\Constants", "UIPAdminTaskName"), new SessionTask(null));
            var button = ((Control)ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupServiceLevelsButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var screen = Assert.IsType<Velneto.DPS.Admin.LabManager.FormServiceLevelSetup>(ActiveView);
            GuiControlsTests.AssertScreenKeysResolve(screen);
            var save = screen.Controls.Find("btnSave", true).Single();
            Assert.False(save.Enabled);
            ((Velneto.RetailPlatform.Gui.WinForm.NumberSpinControl)screen.Controls.Find("spnCtrlMinutesMin", true).Single()).Value = 20;
            Assert.True(save.Enabled);
            Click(save);

            Assert.IsType<FormSetupMain>(ActiveView);
            var file = new XmlDocument();
            file.Load(Path.Combine(PathAccessor.Qualify("{config}"), "sets", "PickupTimeInMinutes.xml"));
            Assert.Equal("20", file.SelectSingleNode("//Key[@Name='MinimumTime']/Value[@Name='CurrentValue']").InnerText);
        }

        [Fact]
        public void ServiceLevelSetupSavesTheMinimumTimeChosen()
        {
            InFreshDomain(() => Run(ServiceLevelSetup));
        }

        // The service levels' pickup time helpers come from the shipped map (LabMgrSettings ServiceLevelToPTCHelperMap),
        // the store open every day: a next-day order is picked up one or two days on (past the cutoff) at the next-day
        // pickup time; with every day closed through the map's helpers there is no pickup day (the closed date).
        static void NextDayPickupTimeFromTheMap()
        {
            var map = new Velneto.RetailPlatform.PickupTime.PickupTimeCalcsMiscHelper().GetServiceLevelToPTCHelperMap();
            Assert.Equal(new[] { 2, 3, 4, 5, 6 }, map.Keys.OrderBy(k => k));
            var calculator = new Velneto.RetailPlatform.PickupTime.NextDayPickupTimeCalculator();
            var pickup = calculator.GeneratePickupTime((Velneto.RetailPlatform.OrderAccessor.IOrderAccessor)null);
            Assert.InRange((pickup.Date - DateTime.Today).Days, 1, 2);
            Assert.Equal(DateTime.Parse(map[5].GetPickupTime(pickup.DayOfWeek)).TimeOfDay, pickup.TimeOfDay);

            foreach (var helper in map.Values)
                for (var day = DayOfWeek.Sunday; day <= DayOfWeek.Saturday; day++)
                    helper.SetIsStoreOpen(day, false);
            Assert.Equal(new DateTime(2099, 12, 31, 12, 0, 0), calculator.GeneratePickupTime((Velneto.RetailPlatform.OrderAccessor.IOrderAccessor)null));
        }

        [Fact]
        public void NextDayPickupTimeComesFromTheShippedServiceLevelMap()
        {
            InFreshDomain(() => Run(NextDayPickupTimeFromTheMap));
        }

        // The setup menu's store hours button opens the store hours (FormStoreSetup); Modify opens the day editor
        // (FormModifyStoreSettings) of Monday, whose Save puts the startup time chosen in the grid and returns; the store
        // hours' Save writes it to every service level's helper (here PickupTimeInMinutes) and returns to the menu.
        static void StoreHoursSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            UIPManager.StartNavigationTask(Cfg.GetString(@"SetupPrivate\Constants", "UIPAdminTaskName"), new SessionTask(null));
            var button = ((Control)ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupStoreHoursButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var screen = Assert.IsType<Velneto.DPS.Admin.LabManager.FormStoreSetup>(ActiveView);
            Click(screen.Controls.Find("btnModify", true).Single());
            var modify = Assert.IsType<Velneto.DPS.Admin.LabManager.FormModifyStoreSettings>(ActiveView);
            var startup = (Velneto.RetailPlatform.Gui.WinForm.TimeSpinControl)modify.Controls.Find("spnCtrlStartup", true).Single();
            Assert.Equal(new TimeSpan(9, 30, 0), startup.Date.TimeOfDay);
            startup.Date = DateTime.Today.AddHours(8);
            Click(modify.Controls.Find("btnSave", true).Single());

            Assert.Same(screen, ActiveView);
            Click(screen.Controls.Find("btnSave", true).Single());
            Assert.IsType<FormSetupMain>(ActiveView);
            var file = new XmlDocument();
            file.Load(Path.Combine(PathAccessor.Qualify("{config}"), "sets", "PickupTimeInMinutes.xml"));
            var saved = file.SelectSingleNode("//Key[@Name='Monday']/Key[@Name='StartupTime']/Value[@Name='CurrentValue']").InnerText;
            Assert.Equal(new TimeSpan(8, 0, 0), DateTime.Parse(saved).TimeOfDay);
        }

        [Fact]
        public void StoreHoursAreReachedFromTheSetupMenuAndSaveWritesTheStartupTimeModified()
        {
            InFreshDomain(() => Run(StoreHoursSetup));
        }

        [Fact]
        public void DPrintSetupSavesTheDateAndBorderChosen()
        {
            InFreshDomain(() => Run(DPrintSetup));
        }

        [Fact]
        public void WorkflowTimeScreenSavesTheFilmPreparationTime()
        {
            InFreshDomain(() => Run(WorkflowTimeSetup));
        }

        // The Admin tab's lab manager button (no order in production) opens the lab manager setup; packaging turned on
        // there is saved in the LMSetup set (Settings\Current EnablePackaging), and Save returns to the menu.
        static void LabManagerSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            UIPManager.StartNavigationTask(Cfg.GetString(@"SetupPrivate\Constants", "UIPAdminTaskName"), new SessionTask(null));
            var labManagerButton = ((Control)ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupLabManagerButton");
            ((ILaunchUIP)labManagerButton.Controller).LaunchUIP();

            var screen = Assert.IsType<Velneto.DPS.Admin.LabManager.FormLabManagerSetup>(ActiveView);
            var packaging = screen.Controls.Find("btnPackaging", true).Single();
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(packaging, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
            Click(packaging);
            Click(screen.Controls.Find("btnSave", true).Single());

            Assert.IsType<FormSetupMain>(ActiveView);
            Assert.True(Cfg.GetBool(@"LMSetup\Settings\Current", "EnablePackaging"));
        }

        // The Admin tab's order status timing button opens the screen of how often the active orders' completion times
        // are estimated again; a changed rate is saved in the LMSetup set (Settings\Current CompletionTimeRefreshRate),
        // which the manage-orders screens read, and Save returns to the menu.
        static void OrderStatusTimingSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            UIPManager.StartNavigationTask(Cfg.GetString(@"SetupPrivate\Constants", "UIPAdminTaskName"), new SessionTask(null));
            var button = ((Control)ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupOrderStatusTimingButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var screen = Assert.IsType<Velneto.DPS.Admin.LabManager.FormOrderStatusTimingSetup>(ActiveView);
            var rate = (Velneto.RetailPlatform.Gui.WinForm.NumberSpinControl)screen.Controls.Find("spnCtrlRefreshRate", true).Single();
            Assert.Equal(60, rate.Value);
            rate.Value = 90;
            Click(screen.Controls.Find("btnSave", true).Single());

            Assert.IsType<FormSetupMain>(ActiveView);
            Assert.Equal(90, Velneto.RetailPlatform.LabMgr.OrderStatusUpdateHelper.CompletionTimeRefreshRate);
            var file = new XmlDocument();
            file.Load(Path.Combine(PathAccessor.Qualify("{config}"), "sets", "LMSetup.xml"));
            Assert.Equal("90", file.SelectSingleNode("//Key[@Name='Current']/Value[@Name='CompletionTimeRefreshRate']").InnerText);
        }

        [Fact]
        public void OrderStatusTimingScreenSavesTheRefreshRate()
        {
            InFreshDomain(() => Run(OrderStatusTimingSetup));
        }

        // The Admin tab's Store Information button opens the store's information, one field each of the RetailerSettings
        // definitions with its value; a changed store name is saved in RetailerSettingsValues and Save returns to the menu.
        static void StoreInformationSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            UIPManager.StartNavigationTask(Cfg.GetString(@"SetupPrivate\Constants", "UIPAdminTaskName"), new SessionTask(null));
            var button = ((Control)ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupStoreInformationButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var screen = Assert.IsType<FormSetupStoreInformation>(ActiveView);
            var fields = FindAll<Velneto.DPS.AppObjects.ColorfulTextInput>(screen);
            Assert.Equal(new[] { "StoreAddress", "StoreCity", "StoreName", "StorePhone" }, fields.Select(f => (string)f.Tag).OrderBy(t => t).ToArray());
            var storeName = fields.Single(f => (string)f.Tag == "StoreName");
            Assert.Equal("Velneto Photo Store", storeName.Text);
            storeName.Text = "Main Street Photo";
            typeof(Control).GetMethod("OnLeave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(storeName, new object[] { EventArgs.Empty });
            Click(screen.Controls.Find("btnSave", true).Single());

            Assert.IsType<FormSetupMain>(ActiveView);
            var file = new XmlDocument();
            file.Load(Path.Combine(PathAccessor.Qualify("{config}"), "sets", "RetailerSettingsValues.xml"));
            Assert.Equal("Main Street Photo", file.SelectSingleNode("//Key[@Name='RetailerInfo']/Value[@Name='StoreName']").InnerText);
        }

        static System.Collections.Generic.List<T> FindAll<T>(Control parent) where T : Control
        {
            var found = new System.Collections.Generic.List<T>();
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                    found.Add((T)child);
                found.AddRange(FindAll<T>(child));
            }
            return found;
        }

        [Fact]
        public void StoreInformationScreenSavesTheStoreName()
        {
            InFreshDomain(() => Run(StoreInformationSetup));
        }

        [Fact]
        public void LabManagerSetupSavesPackaging()
        {
            InFreshDomain(() => Run(LabManagerSetup));
        }

        static object SaveOrder(string orderNumber, OrderStatus status)
        {
            object orderId;
            var order = (IRow)new BOFactory().CreateBO("Order", out orderId);
            order["orderNumber"] = orderNumber;
            order["status"] = (int)status;
            order.Update(true);
            order.Dispose();
            return orderId;
        }

        // Manage orders, completed queue: the completed orders saved in the DLX database are listed with their order
        // numbers; an order still in production and a completed order purged from the work in progress are not. The
        // one whose customer has a shipping address (CustomerAddress addressType 2) is read as shipped.
        static void CompletedQueue()
        {
            var shipped = (IRow)new BOFactory().GetBO("Order", SaveOrder("C-1", OrderStatus.COMPLETE), true);
            ((IRowCollection)((IRow)shipped.AddChild("Customer")).AddChild("CustomerAddressCollection")).AddRow()["addressType"] = 2;
            shipped.Update(true);
            SaveOrder("C-2", OrderStatus.COMPLETE);
            SaveOrder("P-1", OrderStatus.INPROCESS);
            var purgedId = SaveOrder("C-3", OrderStatus.COMPLETE);
            var purged = (IRow)new BOFactory().GetBO("Order", purgedId, true);
            purged["purgedfromwip"] = true;
            purged.Update();

            var orders = new DPSOrderCollection();
            orders.GetCompleteCollection();

            Assert.Equal(new[] { "C-1", "C-2" }, orders.Cast<DPSOrderInfo>().Select(o => o.OrderNumber).OrderBy(n => n).ToArray());
            Assert.Equal(new[] { "C-1" }, orders.Cast<DPSOrderInfo>().Where(o => o.HasShippingAddress).Select(o => o.OrderNumber).ToArray());
        }

        static string[] ListedOrders(Control view)
        {
            return view.Controls.OfType<DPSOrderListItemCtrl>().Where(row => row.Visible)
                .Select(row => row.OrderNumber).OrderBy(n => n).ToArray();
        }

        // Manage orders (graph DPSManageOrders, as the task manager starts it beside the other tasks and brings it to
        // the front once the station's tasks are started): the completed queue button lists the completed orders of the DLX database;
        // the pickup queue lists the one waiting for pickup; selecting it and pressing Pickup marks it picked up in the
        // database, takes it off that list, and the completed queue lists it.
        static void ManageOrdersTask()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            SaveOrder("C-1", OrderStatus.COMPLETE);
            SaveOrder("C-2", OrderStatus.COMPLETE);
            var waitingId = SaveOrder("P-1", OrderStatus.COMPLETE);
            var waiting = (IRow)new BOFactory().GetBO("Order", waitingId, true);
            waiting["PickUpStatus"] = (int)PickUpStatus.NEEDS_PICKUP;
            waiting.Update();

            var taskId = UIPManager.StartNavigationTask("DPSManageOrders", new SessionTask(null));
            UIPManager.StartNavigationTask("DPSManageAlarms", new SessionTask(null));
            var taskInfo = (DPSTaskInfo)SessionManager.Instance.GetTaskSession(taskId).GetBusinessObject("task-info");
            taskInfo.TasksInitialized = true;
            KioskFormViewManager.BringTaskContainerToFront(taskId);

            var active = Assert.IsType<FormManageActiveOrders>(ActiveView);
            Click(active.Controls.Find("btnCompleteQ", true).Single());
            var completed = Assert.IsType<FormManageCompletedOrdersXL>(ActiveView);
            Assert.Equal(new[] { "C-1", "C-2" }, ListedOrders(completed));
            // the XL view in the graph's XL container (KpkViewManager), whose header gives way to the view's tab bar
            var container = Assert.IsType<Velneto.PM.GUIComponents.KpkXLFormContainer>(completed.Parent);
            Assert.True(container.Visible);
            Assert.False(container.Controls.Find("containerHeader", false).Single().Visible);

            Click(completed.Controls.Find("btnPickupQ", true).Single());
            var pickup = Assert.IsType<FormManagePickupOrdersXL>(ActiveView);
            Assert.Equal(new[] { "P-1" }, ListedOrders(pickup));
            Click(pickup.dpsOrderListItemCtrl1);
            Click(pickup.Controls.Find("btnPickup", true).Single());

            Assert.Empty(ListedOrders(pickup));
            var pickedUp = (IRow)new BOFactory().GetBO("Order", waitingId, false);
            Assert.Equal((int)PickUpStatus.PICKED_UP, Convert.ToInt32(pickedUp["PickUpStatus"]));
            Click(pickup.Controls.Find("btnCompleteQ", true).Single());
            Assert.Equal(new[] { "C-1", "C-2", "P-1" }, ListedOrders(Assert.IsType<FormManageCompletedOrdersXL>(ActiveView)));
        }

        [Fact]
        public void ManageOrdersListsTheCompletedOrdersAndMarksAWaitingOrderPickedUp()
        {
            InFreshDomain(() => Run(ManageOrdersTask));
        }

        // One flow controller for the machine: an order that the kiosk (another program: a domain over the kiosk's system base
        // beside the station's) starts paused on its flow controller (permanent service "Flow Controller") is listed in the
        // station's active queue; released there (the order status collection's Resume), the kiosk's flow runs its recipe
        // (the misc setup worker, the print) to the end, the order leaves the active queue and, marked by the misc setup
        // worker as waiting (MiscSetupWorker PickedUpTime, the station's LMSetup EnableReadyForPickup), is listed ready for
        // pickup; picked up there (PickUpStatus and PickedUpTime), the completed queue lists it.
        static void KioskOrderInTheStationsQueues()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            var orderId = Convert.ToInt32(SaveOrder("K-1", OrderStatus.CREATED));
            var station = Environment.GetEnvironmentVariable("SYSTEMBASE");
            Environment.SetEnvironmentVariable("SYSTEMBASE", Path.Combine(station, "..", "..", "PMKiosk", "systembase"));
            var kiosk = AppDomain.CreateDomain("kiosk-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                kiosk.SetData("order", orderId);
                kiosk.DoCallBack(() => ((CyteRa.ICalbelorFlowController)Velneto.RetailPlatform.PermanentServices.PermanentServices.GetService("Flow Controller"))
                    .StartOrder((int)AppDomain.CurrentDomain.GetData("order"), true));
                Environment.SetEnvironmentVariable("SYSTEMBASE", station);

                var taskId = UIPManager.StartNavigationTask(Cfg.GetString(@"Session\Startup", "MainTask"), new SessionTask(null));
                var info = (DPSTaskInfo)SessionManager.Instance.GetTaskSession(taskId).GetBusinessObject("task-info");
                Pump(() => info.TasksInitialized);
                var active = Assert.IsType<FormManageActiveOrders>(ActiveView);
                Pump(() => ListedOrders(active).Contains("K-1"));

                ((EPXORDERSTATUSLib.IEpxOrderStatusCollection)Velneto.RetailPlatform.PermanentServices.PermanentServices.GetService("EpxOrderStatus")).Resume(orderId);
                Assert.Equal((int)OrderStatus.COMPLETE, StatusOnceRun(orderId));
                Pump(() => ListedOrders(active).Length == 0);
                Click(active.Controls.Find("btnPickupQ", true).Single());
                var pickup = Assert.IsType<FormManagePickupOrdersXL>(ActiveView);
                Assert.Equal(new[] { "K-1" }, ListedOrders(pickup));
                Click(pickup.dpsOrderListItemCtrl1);
                Click(pickup.Controls.Find("btnPickup", true).Single());
                var pickedUp = (IRow)new BOFactory().GetBO("Order", orderId, false);
                Assert.Equal((int)PickUpStatus.PICKED_UP, Convert.ToInt32(pickedUp["PickUpStatus"]));
                Assert.IsType<DateTime>(pickedUp["PickedUpTime"]);
                Click(pickup.Controls.Find("btnCompleteQ", true).Single());
                Assert.Equal(new[] { "K-1" }, ListedOrders(Assert.IsType<FormManageCompletedOrdersXL>(ActiveView)));
            }
            finally
            {
                Environment.SetEnvironmentVariable("SYSTEMBASE", station);
                FreshDomain.Unload(kiosk);
            }
        }

        [Fact]
        public void OrderTheKioskStartsIsListedInTheStationsActiveQueueThenInItsCompletedQueue()
        {
            InFreshDomain(() => Run(KioskOrderInTheStationsQueues));
        }

        // Completed queue, privacy on (CompletedOrderPrivacySettings IsEnabled): a completed order whose customer gave a PIN
        // (order attribute completedOrderPIN) is listed private, its customer hidden, unlike one without a PIN; opened by its
        // PIN, it is locked again when the completed queue is shown anew.
        static void PrivateCompletedOrders()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            Assert.True(Cfg.SetBool("CompletedOrderPrivacySettings", "IsEnabled", true));
            SaveOrder("C-1", OrderStatus.COMPLETE);
            var privateId = SaveOrder("C-2", OrderStatus.COMPLETE);
            var order = (IRow)new BOFactory().GetBO("Order", privateId, true);
            var pin = ((IRowCollection)order.GetChild("OrderAttributeCollection")).AddRow();
            pin["attributeName"] = "completedOrderPIN";
            pin["attributeValue"] = "4711";
            order.Update(true);
            order.Dispose();

            var taskId = UIPManager.StartNavigationTask("DPSManageOrders", new SessionTask(null));
            UIPManager.StartNavigationTask("DPSManageAlarms", new SessionTask(null));
            ((DPSTaskInfo)SessionManager.Instance.GetTaskSession(taskId).GetBusinessObject("task-info")).TasksInitialized = true;
            KioskFormViewManager.BringTaskContainerToFront(taskId);
            Click(((Control)ActiveView).Controls.Find("btnCompleteQ", true).Single());
            var completed = Assert.IsType<FormManageCompletedOrdersXL>(ActiveView);
            Func<string, DPSOrderListItemCtrlXL> row = number => completed.Controls.OfType<DPSOrderListItemCtrlXL>().Single(r => r.Visible && r.OrderNumber == number);
            Assert.False(row("C-1").IsPrivate);
            Assert.True(row("C-2").IsPrivate);

            var controller = (FormManageOrdersBase.IController)completed.Controller;
            var opened = controller.GetOrders().GetOrderByID((int)privateId);
            Assert.Equal("4711", opened.CompletedOrderPin);
            opened.IsOrderPrivate = false;
            Click(completed.Controls.Find("btnActive", true).Single());
            Click(((Control)ActiveView).Controls.Find("btnCompleteQ", true).Single());
            Assert.True(opened.IsOrderPrivate);
            Assert.True(row("C-2").IsPrivate);
        }

        [Fact]
        public void CompletedQueueListsAnOrderWithAPinPrivateUntilItsPinOpensIt()
        {
            InFreshDomain(() => Run(PrivateCompletedOrders));
        }

        // Alarms (graph DPSManageAlarms): an alarm raised in the system alarm collection (a printer's, through its
        // alarm collection) is listed on the alarms screen; cleared, it leaves the list.
        static void ManageAlarmsTask()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            UIPManager.StartNavigationTask("DPSManageAlarms", new SessionTask(null));
            var screen = Assert.IsType<FormManageAlarms>(ActiveView);

            var printerAlarms = new EpxAlarmCollectionClass();
            printerAlarms.Init("printer", "Printer1", "Printer");
            var alarm = printerAlarms.Add("11-51", tagAlarmClass.kOperatorAlarmClass, 0, null);
            Assert.Equal(new[] { "11-51 Printer1" }, ListedAlarms(screen));

            ((IEpxAlarm)alarm).Clear();
            Pump(() => ListedAlarms(screen).Length == 0);   // the alarm server tells its clear from another thread
        }

        // Alarms of the machine: an alarm the kiosk's receipt printer raises (through its alarm helper, in another process: an
        // AppDomain of its own here) reaches the station's alarms screen through the alarm server's file; cleared there by the
        // clerk, it leaves the screen and the kiosk's system alarm collection too.
        static void MachineAlarmsTask()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            UIPManager.StartNavigationTask("DPSManageAlarms", new SessionTask(null));
            var screen = Assert.IsType<FormManageAlarms>(ActiveView);
            var kiosk = AppDomain.CreateDomain("kiosk", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                kiosk.DoCallBack(RaiseReceiptPrinterAlarm);
                Pump(() => ListedAlarms(screen).Length > 0);
                Assert.Equal(new[] { "11-56 ReceiptPrinter" }, ListedAlarms(screen));

                // the clerk picks the alarm and its answer, the device's "OK" choice
                Click(AlarmItems(screen).Single());
                Assert.Equal("ALARMTEXT.RESPONSE.OK", ((Velneto.RetailPlatform.Gui.WinForm.TransparentLabel)screen.Controls.Find("AlarmResponseLabel1", true).Single()).TextDatabaseKey);
                Click(screen.Controls.Find("AlarmResponseButton1", true).Single());
                Assert.Empty(ListedAlarms(screen));
                kiosk.DoCallBack(KioskHoldsNoAlarm);
            }
            finally
            {
                FreshDomain.Unload(kiosk);
            }
        }

        static void RaiseReceiptPrinterAlarm()
        {
            var printer = new Velneto.RetailPlatform.AlarmHelper.AlarmHelper();
            Assert.True(printer.Init("ReceiptPrinter", "ReceiptPrinter", "ReceiptPrinter", null));
            Assert.True(printer.RaiseError("11-56", new[] { "OK" }));
        }

        static void KioskHoldsNoAlarm()
        {
            Assert.Equal(0, new EpxSystemAlarmCollectionClass().Count);
        }

        [Fact]
        public void AlarmRaisedByAKioskDeviceIsListedOnTheStationsAlarmsScreenUntilCleared()
        {
            InFreshDomain(() => Run(MachineAlarmsTask));
        }

        static string[] ListedAlarms(Control screen)
        {
            return AlarmItems(screen).Select(item => item.Code + " " + item.Device).ToArray();
        }

        static System.Collections.Generic.IEnumerable<DPSAlarmItem> AlarmItems(Control screen)
        {
            foreach (Control child in screen.Controls)
            {
                var item = child as DPSAlarmItem;
                if (item != null && !item.IsDisposed)
                    yield return item;
                foreach (DPSAlarmItem inner in AlarmItems(child))
                    yield return inner;
            }
        }

        // The station's start (Session\Startup MainTask, the task manager): once its view is shown, the task manager
        // starts the four tasks (manage orders, preview, alarms, enter order), marks them started and brings manage
        // orders (Session\TaskMgr TopTask) to the front.
        static void StationStart()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            var taskId = UIPManager.StartNavigationTask(Cfg.GetString(@"Session\Startup", "MainTask"), new SessionTask(null));
            var info = (DPSTaskInfo)SessionManager.Instance.GetTaskSession(taskId).GetBusinessObject("task-info");
            for (int wait = 0; wait < 200 && !info.TasksInitialized; wait++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.True(info.TasksInitialized);
            Assert.NotEqual(Guid.Empty, info.PreviewOrderTaskID);
            Assert.NotEqual(Guid.Empty, info.EnterOrderTaskID);
            Assert.True(KioskFormViewManager.IsTaskContainerInFront(info.ManageOrdersTaskID));
        }

        // The station's own start (Program.Start) from the shipped configuration, as its README command runs it: the start-up
        // services (graph DPSStartup, FormStartupServicesXL) run the StartupModules; the licence enforcer fails here, so the
        // screen lists the failure, and touching its failure message twice goes on: the start-up task ends and the main task
        // (the task manager) starts the station's tasks and shows manage orders with the tab bar. The Alarms tab
        // (FormDPSBaseController.SwitchTasks) brings the alarms screen to the front; the Admin tab starts the admin task at
        // the setup menu, whose Previous ends it; the tabs go on switching.
        static void StationProgramStart()
        {
            Guid startupTask = Velneto.DPS.Station.Program.Start();
            Assert.True(KioskFormViewManager.IsTaskContainerInFront(startupTask));
            var startup = Assert.IsType<Velneto.DPS.Main.FormStartupServicesXL>(ActiveView);
            var failure = startup.Controls.Find("lblServiceFailure", true).Single();
            Pump(() => failure.Visible);
            GuiControlsTests.AssertScreenKeysResolve(startup);
            Click(failure);
            Click(failure);

            Pump(() => ActiveView is FormManageActiveOrders);
            Assert.False(KioskFormViewManager.IsTaskContainerInFront(startupTask));
            var orders = (Control)ActiveView;
            foreach (var tab in new[] { "btnEnterOrder", "btnPreview", "btnManageOrders", "btnAlarms", "btnDevices", "btnAdmin" })
                Assert.True(orders.Controls.Find(tab, true).Single().Visible, tab);
            GuiControlsTests.AssertScreenKeysResolve(orders);

            Click(orders.Controls.Find("btnAlarms", true).Single());
            var alarms = Assert.IsType<FormManageAlarms>(ActiveView);
            GuiControlsTests.AssertScreenKeysResolve(alarms);
            Click(alarms.Controls.Find("btnAdmin", true).Single());
            var admin = Assert.IsType<FormSetupMain>(ActiveView);
            GuiControlsTests.AssertScreenKeysResolve(admin);
            // the XL container's Previous, its only navigation button, ends the admin task
            Click(admin.TopLevelControl.Controls.Find("previousButton", true).Single());
            Pump(() => !(ActiveView is FormSetupMain));
            // and the tabs still switch: the admin task shares their session
            Click(((Control)ActiveView).Controls.Find("btnEnterOrder", true).Single());
            Assert.Equal("enterOrder", ActiveView.ViewName);
        }

        [Fact]
        public void ProgramStartPassesTheStartupScreenAndTheTabsSwitchToAlarmsAndAdmin()
        {
            InFreshDomain(() => Run(StationProgramStart));
        }

        // runs the message loop until the condition holds (at most 60 s)
        static void Pump(Func<bool> until)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!until())
            {
                Assert.True(DateTime.Now < end, "still at view " + (ActiveView == null ? null : ActiveView.ViewName));
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        // The order's DLX status once the flow controller has run it (pumping meanwhile): no worker of the tree does a task of
        // the station's recipes, so each completes at once.
        static int StatusOnceRun(int orderId)
        {
            int status = (int)OrderStatus.INPROCESS;
            for (int wait = 0; wait < 600 && status == (int)OrderStatus.INPROCESS; wait++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
                status = Convert.ToInt32(((IRow)new BOFactory().GetBO("Order", orderId, false))["status"]);
            }
            return status;
        }

        // The station loads an entered order back into a cart (ShoppingCartHelper.GetCartFromBusinessObjects): the
        // cart loads on a thread of its own and the helper waits for the load's end: the order's print comes back.
        static void CartLoadsBackThroughTheHelper()
        {
            var cart = new Velneto.RetailPlatform.ShoppingCart.ShoppingCart();
            var print = new Velneto.RetailPlatform.ShoppingCart.ProductInfo("4R", "Local");
            print.NumberOfCopies = 2;
            Assert.True(cart.AddProduct(print));
            object key;
            int orderId = cart.ConvertToOrderSynchronously(new BOFactory().CreateBO("Order", out key));

            Velneto.RetailPlatform.ShoppingCart.ShoppingCart loaded;
            Assert.True(new Velneto.DPS.AppObjects.ShoppingCartHelper().GetCartFromBusinessObjects(orderId, out loaded));
            Assert.Equal(orderId, loaded.OrderID);
            Assert.Equal(1, loaded.NumberOfProducts);
            var item = (Velneto.RetailPlatform.ShoppingCart.ProductInfo)loaded.GetItemAt(0);
            Assert.Equal("4R 2", item.ProductTag + " " + item.NumberOfCopies);
        }

        [Fact]
        public void ShoppingCartHelperLoadsAnEnteredOrderBackIntoACart()
        {
            InFreshDomain(() => Run(CartLoadsBackThroughTheHelper));
        }

        class ConversionOwner : Velneto.DPS.AppObjects.ShoppingCartConversionHelper.IConversionOwner
        {
            public event Velneto.DPS.AppObjects.DeleteOrderHandler OnDeleteOrder { add { } remove { } }
        }

        // The station fills an order's cart with its pictures and converts it (ShoppingCartConversionHelper): with no
        // picture to fill it with, the fill fails, and the conversion reports a failure, not the print without a picture.
        static void CartFillFailureIsReported()
        {
            var helper = new Velneto.DPS.AppObjects.ShoppingCartConversionHelper(new ConversionOwner());
            var cart = new Velneto.RetailPlatform.ShoppingCart.ShoppingCart();
            Assert.True(cart.AddProduct(new Velneto.RetailPlatform.ShoppingCart.ProductInfo("4R", "Local")));
            object key;
            helper.Cart = cart;
            helper.OrderBO = new BOFactory().CreateBO("Order", out key);
            helper.Sources = new object[0];
            var results = new System.Collections.Generic.List<Velneto.DPS.AppObjects.ShoppingCartConversionHelper.ConversionResult>();
            helper.OnConversionComplete += (h, result) => results.Add(result);
            helper.UpdateAndConvertShoppingCart();
            Assert.Equal(new[] { Velneto.DPS.AppObjects.ShoppingCartConversionHelper.ConversionResult.Failed }, results.ToArray());
        }

        [Fact]
        public void CartConversionReportsAFailedFillAsFailed()
        {
            InFreshDomain(() => Run(CartFillFailureIsReported));
        }

        // A Code 128 receipt barcode holds the retailer code, five digits of product code, two of quantity and four of unit
        // price in cents: a print of 100.00 or more has no room in it, so its line gets no barcode, as the order total's UPC
        // barcode past its limit (DPS900LabelMakerHelper.CreatePriceUPC).
        [Fact]
        public void Code128BillableOfAHundredOrMoreGetsNoBarcode()
        {
            var bundle = new Velneto.DPS.LabelPrinter.BillableDataBundle { labelName = "8x10", priceToUse = 120.00m, totalPrice = 120.00m, nQty = 1,
                barcode = "12345", serviceLevel = 2, service = Velneto.DPS.LabelPrinter.FulfilledOn.KIOSK_ONLY, isReceiptBarcodeEnabled = true, retailerCode = "99" };
            var billables = new System.Collections.ArrayList();
            Assert.True(new Velneto.DPS.LabelPrinter.CreateBillableItemCode128().CreateBillableItem("Code_128", bundle, ref billables));
            var item = (Velneto.DPS.LabelPrinter.BillableItem)billables.Cast<object>().Single();
            Assert.Equal("", item.barcode);
            Assert.False(item.isValidBarcode);
        }

        [Fact]
        public void StationStartInitializesItsFourTasks()
        {
            InFreshDomain(() => Run(StationStart));
        }

        // Preview (graph DPSPreviewOrder, as the task manager starts it): an order of the DLX database that asks for a
        // preview, two prints of a picture each as the kiosk orders them, held on the flow (started paused), is loaded
        // into the preview screen with its pictures (the order's copies); a rotate and a crop (the crop screen, "crop",
        // whose Save returns) show in the first print, black and white in the second; Save writes the copies and the edits
        // back (the edit-op rows of the picture's rendition and the product's image node) and releases the order (it no
        // longer asks for a preview, and the flow runs it to its end), and the screen waits for the next one: an order
        // that asks for a preview now is picked up.
        static void PreviewTask()
        {
            Application.DoEvents();   // WinForms' X11 driver starts on this thread, not on the render thread
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            int orderId = OrderAskingForAPreview(Color.Red, Color.Lime);
            ((CyteRa.ICalbelorFlowController)Velneto.RetailPlatform.PermanentServices.PermanentServices.GetService("Flow Controller"))
                .StartOrderWithRecipe(orderId, true, Path.Combine(PathAccessor.Qualify("{config}"), "recipe.xml"));

            UIPManager.StartNavigationTask("DPSPreviewOrder", new SessionTask(null));
            var screen = Assert.IsType<Velneto.DPS.Preview2.FormPreviewOrder2>(ActiveView);
            var preview = (Velneto.DPS.Preview2.FormPreviewOrder2.IPreviewOrder2)screen.Controller;
            WaitForPreview(preview, orderId);
            Application.DoEvents();
            Assert.True(TabLit(screen, "btnPreview"));
            Assert.Equal(2, preview.TotalNumImages);
            int first = Enumerable.Range(0, 2).Single(i =>
            {
                using (var picture = Thumbnail(preview, i))
                    return picture.GetPixel(picture.Width * 3 / 4, picture.Height / 2).ToArgb() == Color.Red.ToArgb();
            });
            int second = 1 - first;
            using (var picture = Thumbnail(preview, first))   // left half white, right half red
            {
                Assert.True(picture.Width > picture.Height);
                Assert.Equal(Color.White.ToArgb(), picture.GetPixel(picture.Width / 4, picture.Height / 2).ToArgb());
            }

            TouchPicture(screen, first);
            preview.RotateRightClicked();
            using (var turned = Thumbnail(preview, first))   // a quarter turn clockwise: white on top
            {
                Assert.True(turned.Height > turned.Width);
                Assert.Equal(Color.White.ToArgb(), turned.GetPixel(turned.Width / 2, turned.Height / 4).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), turned.GetPixel(turned.Width / 2, turned.Height * 3 / 4).ToArgb());
            }
            preview.CropImageClicked();
            var crop = (Velneto.DPS.Preview2.FormEditCrop.IController)((IView)ActiveView).Controller;
            crop.RegionOfInterest = new Velneto.RetailPlatform.Imaging.Common.Roi(0.0, 0.5, 1.0, 0.5);
            crop.SaveBtnClicked();
            Assert.Same(screen, ActiveView);
            using (var cropped = Thumbnail(preview, first))   // the bottom half: red only
                Assert.Equal(Color.Red.ToArgb(), cropped.GetPixel(cropped.Width / 2, cropped.Height / 8).ToArgb());

            TouchPicture(screen, second);
            preview.BandWClicked();
            using (var grey = Thumbnail(preview, second))
            {
                Color pixel = grey.GetPixel(grey.Width * 3 / 4, grey.Height / 2);   // lime, grey now
                Assert.True(pixel.R == pixel.G && pixel.G == pixel.B && pixel.G > 100 && pixel.G < 200, pixel.ToString());
            }
            GuiControlsTests.AssertScreenKeysResolve(screen);

            Click(screen.Controls.Find("btnSaveOrder", true).Single());
            var saved = (IRow)new BOFactory().GetBO("Order", orderId, false);
            Assert.False(Convert.ToBoolean(saved["previewRequired"]));
            Assert.Equal(" ", preview.FormTitle);
            Assert.Equal((int)OrderStatus.COMPLETE, StatusOnceRun(orderId));
            IRow[] prints = ((IRowCollection)saved.GetChild("ProductCollection")).FindRows("", "productId");   // red, lime
            Func<IRow, string, string> editOps = (row, owner) => string.Join(",", ((IRowCollection)(owner == null ? row
                : new BOFactory().GetBO(owner, row["InputBOId"], false) as IRow).GetChild("EditOpsOnImageCollection")).FindRows("", "editOpsOnImageId").Select(op => op["edittype"]));
            IRow redNode = ((IRowCollection)prints[0].GetChild("ProductInputCollection")).FindRows("", "sequenceNumber").Single();
            IRow limeNode = ((IRowCollection)prints[1].GetChild("ProductInputCollection")).FindRows("", "sequenceNumber").Single();
            Assert.Contains("Crop", editOps(redNode, null).Split(','));   // the print's crop (and its turn to fit the picture)
            Assert.Equal("Rotate", editOps(redNode, "ImageRendition"));
            Assert.Equal("BlackAndWhite", editOps(limeNode, "ImageRendition"));

            int next = OrderAskingForAPreview(Color.Blue);
            WaitForPreview(preview, next);
        }

        // Whether the classic tab bar (FormDPSBase) lights the tab (a tab showing an error or warning mark is renamed).
        static bool TabLit(Control view, string tab)
        {
            return ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)typeof(FormDPSBase).GetField(tab, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view)).Hilighted;
        }

        // The clerk touches a picture's thumbnail (its cell's viewer): it is the one selected.
        static void TouchPicture(Control screen, int index)
        {
            Click(screen.Controls.Find("imaViewer", true).Single(c => c.Parent is Velneto.DPS.Preview2.LabImageCell && ((Velneto.DPS.Preview2.LabImageCell)c.Parent).CellIndex == index));
        }

        // An order of the DLX database asking for a preview: a 4x6 print of a picture of each colour, as the kiosk orders them.
        static int OrderAskingForAPreview(params Color[] colours)
        {
            var cart = new Velneto.RetailPlatform.ShoppingCart.ShoppingCart();
            foreach (var colour in colours)
            {
                var source = new Velneto.RetailPlatform.Imaging.ImageObjects.FileImageSource(NewPicture(colour));
                source.MediaObj = new Velneto.RetailPlatform.Input.InputMedia();
                var print = new Velneto.RetailPlatform.ShoppingCart.ProductInfo("4x6", "Local");
                Assert.True(print.AddInput(new Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits(new Velneto.RetailPlatform.Imaging.ImageObjects.ImageEdits(source))));
                Assert.True(cart.AddProduct(print));
            }
            object key;
            int orderId = cart.ConvertToOrderSynchronously(new BOFactory().CreateBO("Order", out key));
            var order = (IRow)new BOFactory().GetBO("Order", orderId, true);
            order["previewRequired"] = true;
            order.Update();
            return orderId;
        }

        // The preview screen, waiting, shows the order within its polls (DPSPreview PollSeconds, 5).
        static void WaitForPreview(Velneto.DPS.Preview2.FormPreviewOrder2.IPreviewOrder2 preview, int orderId)
        {
            for (int wait = 0; wait < 400 && preview.FormTitle != orderId.ToString(); wait++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.Equal(orderId.ToString(), preview.FormTitle);
        }

        // A picture whose left half is white and right half the colour given.
        static string NewPicture(Color colour)
        {
            var path = Path.Combine(Path.GetTempPath(), "preview-" + Guid.NewGuid().ToString("N") + ".png");
            using (var bitmap = new Bitmap(60, 40))
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                using (var brush = new SolidBrush(colour))
                    g.FillRectangle(brush, 30, 0, 30, 40);
                bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            }
            return path;
        }

        // The preview's thumbnail of a product, as its cell renders it (the render thread).
        static Bitmap Thumbnail(Velneto.DPS.Preview2.FormPreviewBase2.IPreviewBase2 preview, int index)
        {
            Image image;
            Assert.True(Velneto.RetailPlatform.Imaging.ImageObjects.RenderThread.Queue.AddAndWait(new Velneto.RetailPlatform.Imaging.ImageObjects.RenderRequest(
                "DpsTests", preview.GetIRenderable(index), null, 60u, default(Velneto.RetailPlatform.Imaging.Common.ImageSize)), out image));
            return (Bitmap)image;
        }

        [Fact]
        public void PreviewShowsTheOrdersPicturesWithTheirEditsAndSaveReleasesIt()
        {
            InFreshDomain(() => Run(PreviewTask));
        }

        // Enter order, as the clerk reaches it: the station's start (the task manager) starts its tasks; the Enter Order tab
        // shows the enter-order screen (graph DPSEnterOrder), where a film drop order of two 4R prints (the station's product
        // setup, sets/ProductSetupPrivate.xml) is started: it is saved in the DLX database with its prints and its customer,
        // asking for a preview (so the preview task takes it up), and started on the flow controller with the film drop recipe,
        // which runs it to its end (no worker of the tree does its steps). The Manage Orders tab then lists it no more in the
        // active queue, and its completed queue lists it with the order number it was given there.
        static void EnterOrderTask()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            var taskId = UIPManager.StartNavigationTask(Cfg.GetString(@"Session\Startup", "MainTask"), new SessionTask(null));
            var info = (DPSTaskInfo)SessionManager.Instance.GetTaskSession(taskId).GetBusinessObject("task-info");
            for (int wait = 0; wait < 200 && !info.TasksInitialized; wait++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Click(((Control)ActiveView).Controls.Find("btnEnterOrder", true).Single());
            var screen = Assert.IsType<Velneto.DPS.EnterOrder.FormEnterOrderXL>(ActiveView);
            GuiControlsTests.AssertScreenKeysResolve(screen);
            var enter = (Velneto.DPS.EnterOrder.FormEnterOrder.IController)screen.Controller;
            enter.InputSource = InputSource.FilmDrop;
            enter.LastName = "Smith";
            enter.SetProductQuantity("4R", 2);
            Assert.Equal(2, enter.GetProductQuantity("4R"));

            Assert.True(enter.Start());

            var orderId = ((IRowCollection)new BOFactory().GetBO("OrderCollection")).GetDistributedRows(true, "")
                .Select(row => Convert.ToInt32(row["orderId"])).Single();
            var order = (IRow)new BOFactory().GetBO("Order", orderId, false);
            var prints = ((IRowCollection)order.GetChild("ProductCollection")).FindRows("", "productId");
            Assert.Equal(new[] { "4R 2" }, prints.Select(row => row["productIdentifier"] + " " + row["numberOfCopies"]).ToArray());
            Assert.True(Convert.ToBoolean(order["previewRequired"]));
            Assert.Equal("Smith", ((IRow)order.GetChild("Customer"))["lastName"]);
            order.Dispose();
            Assert.Equal((int)OrderStatus.COMPLETE, StatusOnceRun(orderId));

            Click(screen.Controls.Find("btnManageOrders", true).Single());
            var active = Assert.IsType<FormManageActiveOrders>(ActiveView);
            GuiControlsTests.AssertScreenKeysResolve(active);
            Pump(() => ListedOrders(active).Length == 0);
            Click(active.Controls.Find("btnCompleteQ", true).Single());
            var numbered = (IRow)new BOFactory().GetBO("Order", orderId, false);
            Assert.False(string.IsNullOrEmpty((string)numbered["orderNumber"]));
            Assert.Equal(new[] { ((string)numbered["orderNumber"]).Trim() }, ListedOrders(Assert.IsType<FormManageCompletedOrdersXL>(ActiveView)));
        }

        [Fact]
        public void EnteredFilmDropOrderRunsOnTheFlowIntoTheCompletedQueue()
        {
            InFreshDomain(() => Run(EnterOrderTask));
        }

        // The XL enter-order screen (view enterOrder, FormEnterOrderXL) as the clerk uses it: Digital chooses the input
        // source; each print product offered gets a quantity adjuster, whose Up adds a print to the order (its quantity box
        // in its text colour, Text.Value, not the field's white, and the ordered products list show it); the last name typed goes
        // to the order.
        static void EnterOrderScreen()
        {
            var screen = ShowEnterOrder();
            var enter = (Velneto.DPS.EnterOrder.FormEnterOrder.IController)screen.Controller;
            Click(screen.Controls.Find("btnDigital", true).Single());
            Assert.Equal(InputSource.InputSourceDigital, enter.InputSource);
            var product = enter.PrintProductIDList.First();
            var up = FindAll<Velneto.RetailPlatform.Gui.WinForm.ImageButton>(screen).Single(button => (button.Tag as string) == "up:" + product);
            Click(up);
            Assert.Equal(1, enter.GetProductQuantity(product));
            var quantity = FindAll<Velneto.RetailPlatform.Gui.WinForm.TextField>(screen).Single(field => (field.Tag as string) == "quantity:" + product);
            Assert.Equal("1", quantity.Text);
            Assert.NotEqual(quantity.ForeColor.ToArgb(), Velneto.RetailPlatform.Media.MediaSupport.Instance.GetColor(quantity.TextColorKey, quantity.ForeColor).ToArgb());   // not white on white
            Assert.Contains(product, enter.OrderedProductIDList);
            var listed = FindAll<Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox>(screen).Single(box => box.Name == "OrderedProductList_SmoothScrollBox");
            Assert.Contains(FindAll<Velneto.RetailPlatform.Gui.WinForm.TransparentLabel>(listed), label => label.Text == "1");
            screen.Controls.Find("txtLastName", true).Single().Text = "Smith";
            Assert.Equal("Smith", enter.LastName);
        }

        [Fact]
        public void EnterOrderScreenAddsThePrintsItsAdjustersChoose()
        {
            InFreshDomain(() => Run(EnterOrderScreen));
        }

        // The enter-order screen as the clerk reaches it: the station's start, then the Enter Order tab.
        static Velneto.DPS.EnterOrder.FormEnterOrderXL ShowEnterOrder()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            var taskId = UIPManager.StartNavigationTask(Cfg.GetString(@"Session\Startup", "MainTask"), new SessionTask(null));
            var info = (DPSTaskInfo)SessionManager.Instance.GetTaskSession(taskId).GetBusinessObject("task-info");
            for (int wait = 0; wait < 200 && !info.TasksInitialized; wait++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Click(((Control)ActiveView).Controls.Find("btnEnterOrder", true).Single());
            return Assert.IsType<Velneto.DPS.EnterOrder.FormEnterOrderXL>(ActiveView);
        }

        // Enter order, Enlargement (graph DPSEnterOrder, "selectEnlargement"): the product picker lists the enlargement
        // category's products (sets/ProductSetupPrivate.xml: 8x10); two copies and Save make them the order's and return
        // to the enter-order screen; a change and Cancel there leave the order's quantity as it was.
        static void EnlargementPicker()
        {
            var screen = ShowEnterOrder();
            var enter = (Velneto.DPS.EnterOrder.FormEnterOrder.IController)screen.Controller;
            enter.EnlargementButtonClicked();
            var picker = Assert.IsType<Velneto.DPS.CommonForms.FormGenericSelectProductXL>(ActiveView);
            var rows = FindAll<Velneto.DPS.CommonForms.ProductSelectListItemControlXL>(picker);
            Assert.Equal(new[] { "8x10" }, rows.Select(row => row.SelectProductName).ToArray());
            Click(picker.Controls.Find("btnProductUp", true).Single());
            Click(picker.Controls.Find("btnProductUp", true).Single());
            Click(picker.Controls.Find("btnSave", true).Single());
            Assert.Same(screen, ActiveView);
            Assert.Equal(2, enter.GetProductQuantity("8x10"));

            enter.EnlargementButtonClicked();
            picker = Assert.IsType<Velneto.DPS.CommonForms.FormGenericSelectProductXL>(ActiveView);
            Click(picker.Controls.Find("btnProductDown", true).Single());
            Click(picker.Controls.Find("btnCancel", true).Single());
            Assert.Same(screen, ActiveView);
            Assert.Equal(2, enter.GetProductQuantity("8x10"));
        }

        [Fact]
        public void EnlargementPickerSetsTheOrdersEnlargementsOnSaveOnly()
        {
            InFreshDomain(() => Run(EnlargementPicker));
        }

        // Enter order, order settings of a film drop (graph DPSEnterOrder, "filmdropOrderSettings", ViewMode FilmDrop): the
        // order type options show the one in use (sets/OrderSettings.xml: a film process order, not a new minilab order, so
        // the reprint option); choosing a new order and Save keep it (OrderSettingsHelper) and return to the enter-order screen.
        static void FilmDropOrderSettings()
        {
            var screen = ShowEnterOrder();
            var enter = (Velneto.DPS.EnterOrder.FormEnterOrder.IController)screen.Controller;
            enter.InputSource = InputSource.FilmDrop;
            Click(screen.Controls.Find("btnModify", true).Single());
            var settings = Assert.IsType<Velneto.DPS.EnterOrder.FormGenericOrderSettings>(ActiveView);
            Func<string, Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton> option = tag =>
                FindAll<Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton>(settings).Single(button => (string)button.Tag == "FormOrderSettings.lblOrderType-" + tag);
            Assert.True(option("FormOrderSettings.FDReprint").Checked);
            Assert.False(option("FormOrderSettings.OrderTypeNewFull").Checked);
            Click(option("FormOrderSettings.OrderTypeNewFull"));
            Assert.True(option("FormOrderSettings.OrderTypeNewFull").Checked);
            Click(settings.Controls.Find("btnSave", true).Single());
            Assert.Same(screen, ActiveView);
            Assert.Equal(OrderType.MinilabNewOrder, Velneto.DPS.AppObjects.OrderSettingsHelper.GetOrderType(InputSource.FilmDrop));
        }

        [Fact]
        public void FilmDropOrderSettingsSaveTheOrderTypeChosen()
        {
            InFreshDomain(() => Run(FilmDropOrderSettings));
        }

        class RecordingNavigator : Navigator
        {
            public string Last;
            public RecordingNavigator(string graph) : base(graph) { }
            public override void Navigate(string navigateValue) { Last = navigateValue; }
        }

        // Enter order, a film order (graph DPSEnterOrder, "scanfilm"): Start makes the order, has the flow start it with the
        // preview recipe and leads to the film scan (FormScanFilmController; its view holds a WPF media element, not run here). With no film scanner (device
        // FX135FILMSCANNER, none here) no scan job starts: the scan shows its error state and Done stays off. Recall gives back
        // the settings the order started with: the film's processing and the batch scan's, each its own.
        static void ScanFilm()
        {
            Application.DoEvents();
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            var navigator = new RecordingNavigator("DPSEnterOrder");
            navigator.CurrentState = StateFactory.Load("DPSEnterOrder", Guid.NewGuid());
            Func<string, object> controllerOf = view => GenericFactory.Create(UIPConfiguration.Config.GetNamedControllerSettings(
                UIPConfiguration.Config.GetViewSettings(view).Controller), new object[] { navigator });
            var enter = (Velneto.DPS.EnterOrder.FormEnterOrder.IController)controllerOf("enterOrder");
            enter.InputSource = InputSource.Film;
            enter.LastName = "Smith";
            enter.SetProductQuantity(enter.PrintProductIDList.First(), 1);
            Velneto.DPS.AppObjects.OrderSettingsHelper.SetKPT(InputSource.PrintScan, ImageProcessing.KPTOff);
            Assert.True(enter.Start());
            var graph = UIPConfiguration.Config.GetNavigationGraphSettings("DPSEnterOrder");
            Assert.Equal("scanFilm", graph.GetNode("enterOrder").GetNavigateToView(navigator.Last));
            // the film order of a print asks for a preview (its order settings), so the flow starts it with the preview recipe
            // (EnterOrder\Recipes WithPreview), which runs it to its end; the order asks for its preview only once its pictures
            // are captured
            var orderId = ((IRowCollection)new BOFactory().GetBO("OrderCollection")).GetDistributedRows(true, "")
                .Select(row => Convert.ToInt32(row["orderId"])).Single();
            var order = (IRow)new BOFactory().GetBO("Order", orderId, false);
            Assert.True(order["previewRequired"] is DBNull || !Convert.ToBoolean(order["previewRequired"]));
            Assert.Equal((int)OrderStatus.COMPLETE, StatusOnceRun(orderId));

            var scan = (Velneto.DPS.EnterOrder.FormScanFilmController)controllerOf("scanFilm");
            scan.EnteringForm();
            Assert.Equal("CANCELLED", scan.StateString());
            Assert.Equal("FormScanFilm.Error", scan.ImageDatabaseKey());
            Assert.False(scan.EnableDoneScanningKey());

            enter.RecallBtnClicked();
            Assert.Equal(ImageProcessing.KPTOn, enter.FilmKPT);
            Assert.Equal(ImageProcessing.KPTOff, enter.BatchScanKPT);
        }

        [Fact]
        public void FilmOrderLeadsToTheFilmScanInItsErrorStateWithoutAScanner()
        {
            InFreshDomain(() => Run(ScanFilm));
        }

        // Enter order, a film order when the preview recipe (EnterOrder\Recipes WithPreview) is not set: the flow cannot
        // start the order, so Start fails (the screen shows that the order was not created) and leads to no film scan.
        static void FilmOrderWithoutItsRecipe()
        {
            Application.DoEvents();
            var file = Path.Combine(PathAccessor.Qualify("{config}"), "sets", "EnterOrder.xml");
            File.WriteAllText(file, File.ReadAllText(file).Replace("<Value Name=\"WithPreview\">{config}\\recipePreview.xml</Value>", ""));
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            var navigator = new RecordingNavigator("DPSEnterOrder");
            navigator.CurrentState = StateFactory.Load("DPSEnterOrder", Guid.NewGuid());
            var enter = (Velneto.DPS.EnterOrder.FormEnterOrder.IController)GenericFactory.Create(UIPConfiguration.Config.GetNamedControllerSettings(
                UIPConfiguration.Config.GetViewSettings("enterOrder").Controller), new object[] { navigator });
            enter.InputSource = InputSource.Film;
            enter.LastName = "Smith";
            enter.SetProductQuantity(enter.PrintProductIDList.First(), 1);
            Assert.False(enter.Start());
            Assert.Null(navigator.Last);
        }

        [Fact]
        public void FilmOrderTheFlowCannotStartFailsToStart()
        {
            InFreshDomain(() => Run(FilmOrderWithoutItsRecipe));
        }

        // Enter order, an order from a completed order (graph DPSEnterOrder, "selectCompletedOrder"): the makeover
        // (FormMakeoverOrderController) loads the products of the order the completed queue's Makeover chose
        // (iOrderDetailsOrderID); Start makes a new order of the accepted products and copies and returns to enter order.
        static void MakeoverOrder()
        {
            Application.DoEvents();
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            var cart = new Velneto.RetailPlatform.ShoppingCart.ShoppingCart();
            var print = new Velneto.RetailPlatform.ShoppingCart.ProductInfo("4x6", "Local");
            print.NumberOfCopies = 2;
            Assert.True(cart.AddProduct(print));
            object key;
            int completedId = cart.ConvertToOrderSynchronously(new BOFactory().CreateBO("Order", out key));
            var navigator = new RecordingNavigator("DPSEnterOrder");
            navigator.CurrentState = StateFactory.Load("DPSEnterOrder", Guid.NewGuid());
            navigator.CurrentState["iOrderDetailsOrderID"] = completedId;
            Func<string, object> controllerOf = view => GenericFactory.Create(UIPConfiguration.Config.GetNamedControllerSettings(
                UIPConfiguration.Config.GetViewSettings(view).Controller), new object[] { navigator });
            var enter = (Velneto.DPS.EnterOrder.FormEnterOrder.IController)controllerOf("enterOrder");
            enter.InputSource = InputSource.CompletedOrder;
            Assert.True(enter.Start());
            var graph = UIPConfiguration.Config.GetNavigationGraphSettings("DPSEnterOrder");
            Assert.Equal("makeoverOrder", graph.GetNode("enterOrder").GetNavigateToView(navigator.Last));

            var makeover = (Velneto.DPS.EnterOrder.FormMakeoverOrder.IController)controllerOf("makeoverOrder");
            Assert.True(makeover.EnteringForm());
            var products = makeover.GetProductListandQuantities();
            Assert.Equal(new[] { "4x6" }, products.SelectMany(list => list).Select(product => product.ProductInfoRecord.ProductTag).ToArray());
            makeover.Start(products);
            Assert.Equal("enterOrder", graph.GetNode("makeoverOrder").GetNavigateToView(navigator.Last));
            var made = ((IRowCollection)new BOFactory().GetBO("OrderCollection")).GetDistributedRows(true, "")
                .Select(row => Convert.ToInt32(row["orderId"])).Max();
            Assert.NotEqual(completedId, made);
            var prints = ((IRowCollection)((IRow)new BOFactory().GetBO("Order", made, false)).GetChild("ProductCollection")).FindRows("", "productId");
            Assert.Equal(new[] { "4x6 2" }, prints.Select(row => row["productIdentifier"] + " " + row["numberOfCopies"]).ToArray());
        }

        [Fact]
        public void MakeoverOfACompletedOrderLoadsItsProductsAndStartsANewOrder()
        {
            InFreshDomain(() => Run(MakeoverOrder));
        }

        // The makeover as the clerk sees it (graph DPSEnterOrder, view makeoverOrder: the XL FormMakeoverOrderXL), reached
        // from the enter-order screen's Start for a completed order: once the cart has loaded in the background it lists
        // the order's product with its copies and shows its customer (the cart's load brings it); turned down, nothing
        // is left to start; accepted again, Start makes the new order and returns to the enter-order screen.
        static void MakeoverOrderScreen()
        {
            var cart = new Velneto.RetailPlatform.ShoppingCart.ShoppingCart();
            var print = new Velneto.RetailPlatform.ShoppingCart.ProductInfo("4x6", "Local");
            print.NumberOfCopies = 2;
            Assert.True(cart.AddProduct(print));
            cart.SetCustomerAttribute("lastName", "Smith");
            object key;
            int completedId = cart.ConvertToOrderSynchronously(new BOFactory().CreateBO("Order", out key));
            var screen = ShowEnterOrder();
            var enter = (Velneto.DPS.EnterOrder.FormEnterOrder.IController)screen.Controller;
            screen.Controller.State["iOrderDetailsOrderID"] = completedId;
            enter.InputSource = InputSource.CompletedOrder;
            Assert.True(enter.Start());

            var makeover = Assert.IsType<Velneto.DPS.EnterOrder.FormMakeoverOrderXL>(ActiveView);
            Func<string, Control> find = name => makeover.Controls.Find(name, true).Single();
            for (int wait = 0; wait < 200 && !find("lblNameProd1").Visible; wait++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.Equal("2", ((Velneto.RetailPlatform.Gui.WinForm.TransparentLabel)find("lblQtyProd1")).DatabaseKey);
            Assert.False(find("lblNameProd2").Visible);
            Assert.Equal("Smith", find("txtLastName").Text);
            var accept = (Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton)find("btnAcceptProd1");
            Assert.True(accept.Checked);
            Assert.True(find("btnStart").Enabled);
            accept.Checked = false;
            Click(accept);
            Assert.False(find("btnStart").Enabled);
            accept.Checked = true;
            Click(accept);
            Click(find("btnStart"));

            Assert.Same(screen, ActiveView);
            var made = ((IRowCollection)new BOFactory().GetBO("OrderCollection")).GetDistributedRows(true, "")
                .Select(row => Convert.ToInt32(row["orderId"])).Max();
            Assert.NotEqual(completedId, made);
            var prints = ((IRowCollection)((IRow)new BOFactory().GetBO("Order", made, false)).GetChild("ProductCollection")).FindRows("", "productId");
            Assert.Equal(new[] { "4x6 2" }, prints.Select(row => row["productIdentifier"] + " " + row["numberOfCopies"]).ToArray());
        }

        [Fact]
        public void MakeoverScreenListsTheCompletedOrdersProductsAndStartsTheAcceptedOnes()
        {
            InFreshDomain(() => Run(MakeoverOrderScreen));
        }

        // Enter order, a digital order (graph DPSEnterOrder): choosing Digital asks the DVD archive check (the DLX database's
        // enabled destinations: ArchiveDVD, but no PictureDVDArchive2 in the catalog, so no DVD archive is offered); Start
        // makes the order and, as its order settings take all the pictures (sets/OrderSettings.xml), searches the input media
        // ("digitalOrderCaptureAll": view searchDigitalInputAll); with no picture on the station's file capture device it finds
        // none and the search leads back to enter order ("retry").
        static void DigitalOrderSearch()
        {
            var screen = ShowEnterOrder();
            var enter = (Velneto.DPS.EnterOrder.FormEnterOrder.IController)screen.Controller;
            Click(screen.Controls.Find("btnDigital", true).Single());
            Assert.False(enter.DVDArchiveVisible);
            enter.SetProductQuantity(enter.PrintProductIDList.First(), 1);
            Assert.True(enter.Start());
            Assert.IsType<Velneto.DPS.CommonForms.FormProgressXL>(ActiveView);
            for (int wait = 0; wait < 200 && !(ActiveView is Velneto.DPS.EnterOrder.FormEnterOrderXL); wait++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.Same(screen, ActiveView);
        }

        // Enter order, a digital order as the clerk enters it from the station's start (Program.Start, which starts its
        // devices; the start-up screen's failure touched twice), the Enter Order tab (graph DPSEnterOrder): Digital, two
        // print sizes, the customer's name and phone; Start searches the station's file capture device (the folder reader over
        // {file-import-local-path}: "select_digital_input", view searchDigitalInput), the clerk selects all its pictures
        // (selectImages, LargeImageSetForm) and Save captures them into the order (digitalCapture: the picture copied into the
        // machine's customer folder, the kiosk's); back at enter order the order is saved with its customer (phone1) and a print
        // of the picture in each size, started on the flow controller, which runs it to its end; it asks for its preview (on for
        // Digital) once its pictures are in: the Preview tab shows it with them and its order summary a priced line a size, and Save releases it; the Manage Orders tab's
        // completed queue lists it.
        static void DigitalOrderEntered()
        {
            var input = PathAccessor.Qualify("{file-import-local-path}");
            Directory.CreateDirectory(input);
            using (var picture = new Bitmap(NewPicture(Color.Red)))   // the device looks for JPEG, TIFF and BMP files
                picture.Save(Path.Combine(input, "picture.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
            Velneto.DPS.Station.Program.Start();
            var failure = ((Control)ActiveView).Controls.Find("lblServiceFailure", true).Single();
            Pump(() => failure.Visible);
            Click(failure);
            Click(failure);
            Pump(() => ActiveView is FormManageActiveOrders);
            Click(((Control)ActiveView).Controls.Find("btnEnterOrder", true).Single());
            var screen = Assert.IsType<Velneto.DPS.EnterOrder.FormEnterOrderXL>(ActiveView);
            var enter = (Velneto.DPS.EnterOrder.FormEnterOrder.IController)screen.Controller;
            Click(screen.Controls.Find("btnDigital", true).Single());
            var sizes = enter.PrintProductIDList.Take(2).ToArray();
            foreach (var size in sizes)
                enter.SetProductQuantity(size, 1);
            screen.Controls.Find("txtLastName", true).Single().Text = "Smith";
            screen.Controls.Find("txtPhone1", true).Single().Text = "5551234";
            Assert.True(enter.Start());
            Pump(() => ActiveView is Velneto.DPS.Preview2.LargeImageSetForm);
            var started = ((IRowCollection)new BOFactory().GetBO("OrderCollection")).GetDistributedRows(true, "").Single();
            Assert.True(started["previewRequired"] is DBNull || !Convert.ToBoolean(started["previewRequired"]));   // no preview before its pictures
            var pictures = (Control)ActiveView;
            Click(pictures.Controls.Find("btnSelectAll", true).Single());
            Click(pictures.Controls.Find("btnSave", true).Single());
            Pump(() => ActiveView is Velneto.DPS.EnterOrder.FormEnterOrderXL);
            Assert.Same(screen, ActiveView);

            var orderId = ((IRowCollection)new BOFactory().GetBO("OrderCollection")).GetDistributedRows(true, "")
                .Select(row => Convert.ToInt32(row["orderId"])).Single();
            Func<IRow[]> printsOfTheOrder = () => ((IRowCollection)((IRow)new BOFactory().GetBO("Order", orderId, false)).GetChild("ProductCollection")).FindRows("", "productId");
            Pump(() => printsOfTheOrder().Count(row => row["productIdentifier"] is string) == 2);   // the capture converts the cart on a thread of its own
            var order = (IRow)new BOFactory().GetBO("Order", orderId, false);
            var prints = printsOfTheOrder();
            Assert.Equal(sizes.OrderBy(size => size), prints.Select(row => (string)row["productIdentifier"]).OrderBy(size => size));
            Assert.Equal("Smith", ((IRow)order.GetChild("Customer"))["lastName"]);
            Assert.Equal("5551234", ((IRow)order.GetChild("Customer"))["phone1"]);
            order.Dispose();
            Assert.Equal((int)OrderStatus.COMPLETE, StatusOnceRun(orderId));
            var customerFolder = Path.Combine(PathAccessor.Qualify("{system-base}"), "..", "..", "PMKiosk", "systembase", "customer");   // the machine's
            Assert.Single(Directory.GetFiles(Path.Combine(customerFolder, "Order_" + orderId)));

            // the preview takes the order with its captured picture (a print of each size); Save releases it
            Click(screen.Controls.Find("btnPreview", true).Single());
            var preview = (Velneto.DPS.Preview2.FormPreviewOrder2.IPreviewOrder2)Assert.IsType<Velneto.DPS.Preview2.FormPreviewOrder2>(ActiveView).Controller;
            WaitForPreview(preview, orderId);
            Assert.Equal(2, preview.TotalNumImages);
            Assert.All(sizes, size => Assert.Contains(preview.OrderSummary, line => line._displayName == size + " Print" && line._qty == 1 && line._price > 0));   // priced (DLX ProductDestination)
            Click(((Control)ActiveView).Controls.Find("btnSaveOrder", true).Single());
            Assert.False(Convert.ToBoolean(((IRow)new BOFactory().GetBO("Order", orderId, false))["previewRequired"]));

            Click(screen.Controls.Find("btnManageOrders", true).Single());
            var active = Assert.IsType<FormManageActiveOrders>(ActiveView);
            Pump(() => ListedOrders(active).Length == 0);
            Click(active.Controls.Find("btnCompleteQ", true).Single());
            var listed = Assert.IsType<FormManageCompletedOrdersXL>(ActiveView).Controls.OfType<DPSOrderListItemCtrl>().Single(row => row.Visible);
            Assert.Contains(listed.Controls.OfType<Velneto.RetailPlatform.Gui.WinForm.TransparentLabel>(), label => label.Text.Contains("Smith"));
        }

        [Fact]
        public void DigitalOrderEnteredIsSavedWithItsCustomerAndPrintsAndListedInTheActiveQueue()
        {
            InFreshDomain(() => Run(DigitalOrderEntered));
        }

        [Fact]
        public void DigitalOrderSearchesTheInputMediaAndWithoutPicturesReturnsToEnterOrder()
        {
            InFreshDomain(() => Run(DigitalOrderSearch));
        }

        // The search of the input media (FromSearchInputMediaController) whose device search threw: its callback tells the
        // progress screen of the failure (OnProgressFailure) rather than throw again on the pool thread, which ends the station.
        static void InputMediaSearchFailure()
        {
            var screen = ShowEnterOrder();
            var search = new Velneto.DPS.EnterOrder.FromSearchInputMediaController(screen.Controller.Navigator);
            Velneto.PM.CommonForms.ProgressFailureArgs failure = null;
            search.OnProgressFailure += (controller, args) => failure = args;
            EventHandler device = (sender, e) => { throw new IOException("The device failed."); };
            var searched = device.BeginInvoke(search, EventArgs.Empty, null, device);
            searched.AsyncWaitHandle.WaitOne();
            typeof(Velneto.DPS.EnterOrder.FromSearchInputMediaController).GetMethod("GetISourcesFromDeviceCallback", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(search, new object[] { searched });
            Assert.NotNull(failure);
        }

        [Fact]
        public void InputMediaSearchThatThrowsReportsTheFailureToTheProgressScreen()
        {
            InFreshDomain(() => Run(InputMediaSearchFailure));
        }

        // A preview product that is not editable (the order details' products and pictures, FormOrderDetailsController2)
        // keeps the product image given to it, as its view expects.
        static void NotEditablePreviewProduct()
        {
            var product = new Velneto.DPS.Preview2.PreviewProductImage();
            product._editable = false;
            var image = new Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits();
            product.Image = image;
            Assert.Same(image, product.Image);
        }

        [Fact]
        public void PreviewProductThatIsNotEditableKeepsItsProductImage()
        {
            InFreshDomain(() => Run(NotEditablePreviewProduct));
        }

        // Enter order, the capture of the chosen pictures into the order (graph DPSEnterOrder: the picture selection's
        // "continue" leads to view digitalCapture): its progress controller answers ViewChange.Immediate, so the progress
        // screen shows and runs the capture; with no pictures in the state it goes back to enter order ("cancel").
        static void DigitalCapture()
        {
            var screen = ShowEnterOrder();
            var navigator = screen.Controller.Navigator;
            navigator.CurrentState.CurrentView = "selectImages";
            navigator.Navigate("continue");
            var capture = Assert.IsType<Velneto.DPS.CommonForms.FormProgressXL>(ActiveView);
            Assert.IsType<Velneto.DPS.EnterOrder.FormDigitalCaptureController2>(capture.Controller);
            for (int wait = 0; wait < 200 && !(ActiveView is Velneto.DPS.EnterOrder.FormEnterOrderXL); wait++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.Same(screen, ActiveView);
            Assert.Equal("cancel", navigator.CurrentState.NavigateValue);
        }

        [Fact]
        public void DigitalCaptureScreenShowsAndWithoutPicturesReturnsToEnterOrder()
        {
            InFreshDomain(() => Run(DigitalCapture));
        }

        // Enter order, a print scan order (graph DPSEnterOrder): with neither print scanner healthy (none here) Start leads to
        // the flatbed scan ("printscanner": view scanOnePrint), whose accepted scans go on to the capture into the order.
        static void PrintScanOrder()
        {
            Application.DoEvents();
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            var navigator = new RecordingNavigator("DPSEnterOrder");
            navigator.CurrentState = StateFactory.Load("DPSEnterOrder", Guid.NewGuid());
            var enter = (Velneto.DPS.EnterOrder.FormEnterOrder.IController)GenericFactory.Create(UIPConfiguration.Config.GetNamedControllerSettings(
                UIPConfiguration.Config.GetViewSettings("enterOrder").Controller), new object[] { navigator });
            enter.InputSource = InputSource.PrintScan;
            enter.SetProductQuantity(enter.PrintProductIDList.First(), 1);
            Assert.True(enter.Start());
            var graph = UIPConfiguration.Config.GetNavigationGraphSettings("DPSEnterOrder");
            Assert.Equal("scanOnePrint", graph.GetNode("enterOrder").GetNavigateToView(navigator.Last));
            Assert.Equal("digitalCapture", graph.GetNode("scanOnePrint").GetNavigateToView("continue"));
        }

        [Fact]
        public void PrintScanOrderWithoutABatchScannerLeadsToTheFlatbedScan()
        {
            InFreshDomain(() => Run(PrintScanOrder));
        }

        // Manage orders, completed queue: the Details button of a listed order (a print of a picture) shows the order details
        // (graph DPSManageOrders, "details"), which load that order with its picture (the frames of the order's
        // SourceCollection, drawn from its image file) and paint (their order list box's background is the
        // graphic of FormOrderEntry.orderSummaryScrollbox; without it, SmoothScrollBox's layout left its slider
        // painting a disposed bitmap and the paint threw), and its print's finishing instruction (the product's
        // FinishingInstructionsCollection, a RowCollectionWithMandatoryFields), the Manage Orders tab lit; Save returns to the completed queue.
        static void OrderDetails()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            var order = (IRow)new BOFactory().GetBO("Order", OrderAskingForAPreview(Color.Red), true);
            order["previewRequired"] = false;
            order["status"] = (int)OrderStatus.COMPLETE;
            order["orderNumber"] = "D-1";
            order.Update();
            var print = ((IRowCollection)order.GetChild("ProductCollection")).FindRows("", "productId").Single();
            var instructions = (IRowCollectionWithMandatoryFields)print.GetChild("FinishingInstructionsCollection", true);   // as 229's ProductInserter writes them
            instructions.AddRow(new[] { "localizedName", "localizedValue" }, new object[] { "Lamination", "Gloss" });
            ((IBusinessObj)instructions).Update(true);
            string paintError = null;
            Application.ThreadException += (sender, e) => paintError = paintError ?? e.Exception.ToString();

            var taskId = UIPManager.StartNavigationTask("DPSManageOrders", new SessionTask(null));
            UIPManager.StartNavigationTask("DPSManageAlarms", new SessionTask(null));
            ((DPSTaskInfo)SessionManager.Instance.GetTaskSession(taskId).GetBusinessObject("task-info")).TasksInitialized = true;
            KioskFormViewManager.BringTaskContainerToFront(taskId);
            Click(((Control)ActiveView).Controls.Find("btnCompleteQ", true).Single());
            var completed = Assert.IsType<FormManageCompletedOrdersXL>(ActiveView);
            Assert.Equal(new[] { "D-1" }, ListedOrders(completed));
            GuiControlsTests.AssertScreenKeysResolve(completed);
            Click(completed.dpsOrderListItemCtrl1.btnDetails);

            var details = Assert.IsType<Velneto.DPS.Preview2.FormOrderDetails2>(ActiveView);
            var controller = (Velneto.DPS.Preview2.FormOrderDetailsController2)details.Controller;
            for (int wait = 0; wait < 100 && (wait < 20 || controller.FormTitle != "Order D-1"); wait++)
            {
                details.Invalidate(true);
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.Equal("Order D-1", controller.FormTitle);
            Assert.Equal(1, controller.TotalNumProducts);   // the order's picture (its source's frame)
            Assert.Equal(1, controller.FinishInfoNumofProducts);   // its print's finishing instruction read
            Assert.Equal("Lamination Gloss", controller.FinishInfoProductCategory(0, 0) + " " + controller.FinishInfoProductInstructs(0, 0));
            using (var picture = Thumbnail(controller, 0))   // drawn: left half white, right half red
                Assert.Equal(Color.Red.ToArgb(), picture.GetPixel(picture.Width * 3 / 4, picture.Height / 2).ToArgb());
            Assert.True(TabLit(details, "btnManageOrders"));
            Assert.True(paintError == null, paintError);
            GuiControlsTests.AssertScreenKeysResolve(details);
            Click(details.Controls.Find("btnSaveOrder", true).Single());
            Assert.IsType<FormManageCompletedOrdersXL>(ActiveView);
        }

        // The PRINENOR queues (172, graph PRINENORManageOrders): the Completed tab lists the completed orders of the DLX
        // database, the order number header sorts them (again: the other way round); a row's Details shows the station's
        // order details, whose Save returns to the PRINENOR completed queue.
        static void PrinenorQueues()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            SaveOrder("C-1", OrderStatus.COMPLETE);
            SaveOrder("C-2", OrderStatus.COMPLETE);
            var taskId = UIPManager.StartNavigationTask("PRINENORManageOrders", new SessionTask(null));
            ((DPSTaskInfo)SessionManager.Instance.GetTaskSession(taskId).GetBusinessObject("task-info")).TasksInitialized = true;
            KioskFormViewManager.BringTaskContainerToFront(taskId);
            var active = Assert.IsType<Velneto.PRINENOR.ManageOrders.PRINENORFormManageActiveOrders>(ActiveView);
            Click(active.Controls.Find("btnCompleted", true).Single());

            var completed = Assert.IsType<Velneto.PRINENOR.ManageOrders.PRINENORFormManageCompletedOrders>(ActiveView);
            Func<string[]> listed = () => new[] { completed.orderListItemCtrl1, completed.orderListItemCtrl2, completed.orderListItemCtrl3 }
                .Where(row => row.Visible).Select(row => row.OrderNumber).ToArray();
            var sort = completed.Controls.Find("btnOrderNumber", true).Single();
            Click(sort);
            Assert.Equal(new[] { "C-1", "C-2" }, listed());
            Click(sort);
            Assert.Equal(new[] { "C-2", "C-1" }, listed());

            Click(completed.orderListItemCtrl1.btnDetails);
            var details = Assert.IsType<Velneto.DPS.Preview2.FormOrderDetails2>(ActiveView);
            Click(details.Controls.Find("btnSaveOrder", true).Single());
            Assert.IsType<Velneto.PRINENOR.ManageOrders.PRINENORFormManageCompletedOrders>(ActiveView);
        }

        [Fact]
        public void PrinenorCompletedQueueListsAndSortsTheOrdersAndDetailsReturnToIt()
        {
            InFreshDomain(() => Run(PrinenorQueues));
        }

        [Fact]
        public void DetailsButtonShowsTheOrderDetailsAndSaveReturnsToTheQueue()
        {
            InFreshDomain(() => Run(OrderDetails));
        }

        static string[] SimpleListed(Control view)
        {
            return view.Controls.OfType<Velneto.DPS.SimpleOrders.SimpleOrderListItemCtrl>().Where(row => row.Visible)
                .Select(row => row.Controls.Find("txtOrderNumber", true).Single().Text).OrderBy(n => n).ToArray();
        }

        // The simple mode's queues (graph DPSSimpleOrders): the Completed tab lists the completed orders of the DLX
        // database; a search keeps the orders whose number (or customer) holds its text, clearing it lists all again;
        // the simple tab bar's Passport button starts the simple passports (graph DPSSimplePassport).
        static void SimpleOrdersTask()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            SaveOrder("C-1", OrderStatus.COMPLETE);
            SaveOrder("C-2", OrderStatus.COMPLETE);
            var taskId = UIPManager.StartNavigationTask("DPSSimpleOrders", new SessionTask(null));
            ((DPSTaskInfo)SessionManager.Instance.GetTaskSession(taskId).GetBusinessObject("task-info")).TasksInitialized = true;
            KioskFormViewManager.BringTaskContainerToFront(taskId);
            var active = Assert.IsType<Velneto.DPS.SimpleOrders.FormSimpleActiveOrders>(ActiveView);
            Click(active.Controls.Find("btnCompleted", true).Single());
            var completed = Assert.IsType<Velneto.DPS.SimpleOrders.FormSimpleCompletedOrders>(ActiveView);
            Assert.Equal(new[] { "C-1", "C-2" }, SimpleListed(completed));

            completed.Controls.Find("txtSearch", true).Single().Text = "c-2";
            Click(completed.Controls.Find("btnSearch", true).Single());
            Assert.Equal(new[] { "C-2" }, SimpleListed(completed));
            Click(completed.Controls.Find("btnDeleteSearch", true).Single());
            Assert.Equal(new[] { "C-1", "C-2" }, SimpleListed(completed));

            Click(completed.Controls.Find("btnPassport", true).Single());
            Assert.IsType<Velneto.DPS.SimplePassports.FormSimplePassportEnterOrderXL>(ActiveView);
        }

        [Fact]
        public void SimpleQueuesListTheCompletedOrdersFoundBySearchAndPassportStartsThePassports()
        {
            InFreshDomain(() => Run(SimpleOrdersTask));
        }

        // The simple queues' order columns (set DPSSimpleMode): a column that can be switched off and is (the network ID,
        // Enabled false) is hidden on the active queue, and the next one (the customer's name) takes its place.
        static void SimpleQueueColumns()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            Assert.True(Cfg.SetBool(@"DPSSimpleMode\Columns\NetworkID", "Enabled", false));
            var taskId = UIPManager.StartNavigationTask("DPSSimpleOrders", new SessionTask(null));
            ((DPSTaskInfo)SessionManager.Instance.GetTaskSession(taskId).GetBusinessObject("task-info")).TasksInitialized = true;
            KioskFormViewManager.BringTaskContainerToFront(taskId);
            var active = Assert.IsType<Velneto.DPS.SimpleOrders.FormSimpleActiveOrders>(ActiveView);
            var networkId = active.Controls.Find("btnNetworkID", true).Single();
            Assert.False(networkId.Visible);
            Assert.Equal(networkId.Left, active.Controls.Find("btnName", true).Single().Left);
        }

        [Fact]
        public void SimpleQueueHidesAColumnSwitchedOffAndMovesTheNextIntoItsPlace()
        {
            InFreshDomain(() => Run(SimpleQueueColumns));
        }

        // The Admin tab's Print Products button opens the print products setup (its category from the view's Categories);
        // unticking 5R and saving writes it off in the product settings (ProductSetupSettings ProductMap) and returns to
        // the menu; 4R stays offered.
        static void PrintProductsSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            UIPManager.StartNavigationTask(Cfg.GetString(@"SetupPrivate\Constants", "UIPAdminTaskName"), new SessionTask(null));
            var button = ((Control)ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupPrintProductsButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();
            string paintError = null;
            Application.ThreadException += (sender, e) => paintError = paintError ?? e.Exception.ToString();

            var screen = Assert.IsType<Velneto.DPS.Admin.PrintProductsSetup.FormPrintProductsSetup>(ActiveView);
            var print5R = (Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton)screen.Controls.Find("itb.5R", true).Single();
            Assert.True(print5R.Checked);
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(print5R, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
            Click(print5R);
            Assert.False(print5R.Checked);
            for (int wait = 0; wait < 10; wait++)
            {
                screen.Invalidate(true);
                Application.DoEvents();
            }
            Assert.True(paintError == null, paintError);
            Click(screen.Controls.Find("btnSave", true).Single());

            Assert.IsType<FormSetupMain>(ActiveView);
            var file = new XmlDocument();
            file.Load(Path.Combine(PathAccessor.Qualify("{config}"), "sets", "ProductSetupSettings.xml"));
            Assert.Equal("false", file.SelectSingleNode("//Key[@Name='5R']/Value[@Name='enabled']").InnerText);
            Assert.Equal("true", file.SelectSingleNode("//Key[@Name='4R']/Value[@Name='enabled']").InnerText);
        }

        [Fact]
        public void PrintProductsSetupSavesTheProductsOffered()
        {
            InFreshDomain(() => Run(PrintProductsSetup));
        }

        [Fact]
        public void AlarmsScreenListsARaisedAlarmUntilItIsCleared()
        {
            InFreshDomain(() => Run(ManageAlarmsTask));
        }

        [Fact]
        public void CompletedQueueListsTheCompletedOrdersOfTheDatabase()
        {
            InFreshDomain(() => Run(CompletedQueue));
        }

        [Fact]
        public void AdminTabTaskOpensTheAlarmsScreenWhoseSaveWritesTheAlarmSoundSettings()
        {
            InFreshDomain(() => Run(AlarmsSetup));
        }
        // The setup menu's standard order button opens the standard order setup; a changed average order time is saved
        // (LMSetup Settings\Current AvgOrderTime) and Save returns to the menu.
        static void StandardOrderSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            UIPManager.StartNavigationTask(Cfg.GetString(@"SetupPrivate\Constants", "UIPAdminTaskName"), new SessionTask(null));
            var button = ((Control)ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupStandardOrderButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var screen = Assert.IsType<Velneto.DPS.Admin.LabManager.FormStandardOrderSetup>(ActiveView);
            ((Velneto.RetailPlatform.Gui.WinForm.NumberSpinControl)screen.Controls.Find("spnCtrlAvgOrderTime", true).Single()).Value = 25;
            Click(screen.Controls.Find("btnSave", true).Single());

            Assert.IsType<FormSetupMain>(ActiveView);
            var file = new XmlDocument();
            file.Load(Path.Combine(PathAccessor.Qualify("{config}"), "sets", "LMSetup.xml"));
            Assert.Equal("25", file.SelectSingleNode("//Key[@Name='Current']/Value[@Name='AvgOrderTime']").InnerText);
        }

        [Fact]
        public void StandardOrderSetupSavesTheAverageOrderTime()
        {
            InFreshDomain(() => Run(StandardOrderSetup));
        }

        // The setup menu's order management button opens the list of the fulfillment columns that can show their progress;
        // the scanning column's box turned off turns Save on, and Save keeps it (FulfillmentSteps Columns\Scanning) and
        // returns to the menu.
        static void OrderManagementSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            UIPManager.StartNavigationTask(Cfg.GetString(@"SetupPrivate\Constants", "UIPAdminTaskName"), new SessionTask(null));
            var button = ((Control)ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupOrderManagementButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var screen = Assert.IsType<Velneto.DPS.Admin.SystemConfig.FormSetupOrderManagement>(ActiveView);
            var boxes = FindAll<Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton>(screen);
            Assert.Equal(new[] { "FormManageOrders.lblColPrints", "FormManageOrders.lblColScanning" }, boxes.Select(b => b.Name).OrderBy(n => n).ToArray());
            var scanning = boxes.Single(b => b.Name == "FormManageOrders.lblColScanning");
            Assert.True(scanning.Checked);
            var save = screen.Controls.Find("btnSave", true).Single();
            Assert.False(save.Enabled);
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(scanning, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
            Click(scanning);
            Assert.True(save.Enabled);
            Click(save);

            Assert.IsType<FormSetupMain>(ActiveView);
            Assert.False(Cfg.GetBool(@"FulfillmentSteps\Columns\Scanning", "DisplayProgress"));
            Assert.True(Cfg.GetBool(@"FulfillmentSteps\Columns\Prints", "DisplayProgress"));
        }

        [Fact]
        public void OrderManagementSetupSavesWhichColumnsShowTheirProgress()
        {
            InFreshDomain(() => Run(OrderManagementSetup));
        }
        // The setup menu's text message button opens the text message setup; a test message to a phone is not sent (no SMS
        // gateway is set) and the screen says so; naming the store turned on is saved (MessageServices AppSettings) and
        // Save returns to the menu.
        static void TextMessageSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            UIPManager.StartNavigationTask(Cfg.GetString(@"SetupPrivate\Constants", "UIPAdminTaskName"), new SessionTask(null));
            var button = ((Control)ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupTextMessageButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var screen = Assert.IsType<Velneto.DPS.Admin.TextMessageSetup.FormTextMessageSetup>(ActiveView);
            screen.Controls.Find("txtPhone", true).Single().Text = "5551234";
            Click(screen.Controls.Find("btnSendText", true).Single());
            Assert.Equal("FormTextMessageSetup.SendFailed",
                ((Velneto.RetailPlatform.Gui.WinForm.TransparentLabel)screen.Controls.Find("lblResult", true).Single()).TextDatabaseKey);
            var include = (Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton)screen.Controls.Find("btnIncludeStoreName", true).Single();
            Assert.False(include.Checked);
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(include, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
            Click(include);
            Click(screen.Controls.Find("btnSave", true).Single());

            Assert.IsType<FormSetupMain>(ActiveView);
            var file = new XmlDocument();
            file.Load(Path.Combine(PathAccessor.Qualify("{config}"), "sets", "MessageServices.xml"));
            Assert.Equal("true", file.SelectSingleNode("//Key[@Name='AppSettings']/Value[@Name='IncludeRetailerNameInUserMsg']").InnerText);
        }

        [Fact]
        public void TextMessageSetupSavesWhetherTheMessagesNameTheStore()
        {
            InFreshDomain(() => Run(TextMessageSetup));
        }
        // The setup menu's pricing button opens the pricing setup with pricing on (PricingSettingsValues PricingEnabled)
        // in the only currency offered (PricingSettingsPrivate CurrencyChoices: dollars, so neither arrow is offered);
        // pricing turned off is saved, for the label maker's unit prices too, and Save returns to the menu.
        static void PricingSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            UIPManager.StartNavigationTask(Cfg.GetString(@"SetupPrivate\Constants", "UIPAdminTaskName"), new SessionTask(null));
            var button = ((Control)ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupPricingButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var screen = Assert.IsType<Velneto.DPS.Admin.PricingSetup.FormPricingSetup>(ActiveView);
            Assert.False(screen.Controls.Find("btnCurrencyUp", true).Single().Enabled);
            Assert.False(screen.Controls.Find("btnCurrencyDown", true).Single().Enabled);
            var enabled = (Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton)screen.Controls.Find("btnPricingEnabled", true).Single();
            Assert.True(enabled.Checked);
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(enabled, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
            Click(enabled);
            Assert.True(screen.Controls.Find("btnSave", true).Single().Enabled);
            Click(screen.Controls.Find("btnSave", true).Single());

            Assert.IsType<FormSetupMain>(ActiveView);
            Assert.False(Cfg.GetBool("PricingSettingsValues", "PricingEnabled", true));
            Assert.Equal("dollars", Cfg.GetString("PricingSettingsValues", "Currency"));
        }

        [Fact]
        public void PricingSetupSavesPricingTurnedOff()
        {
            InFreshDomain(() => Run(PricingSetup));
        }
        // Load Pricing Data: the settings media's search (FormFindSettingsGroupsXL's dialog) ends without a CD and returns
        // to the pricing setup, whose Save loads the Pricing group of the search's working folder (a kiosk's save there)
        // into the shared DLX database, and the prices are marked updated; not restarting returns to the menu.
        static void PricingSetupLoadsPricingData()
        {
            const string filter = "PriceableItemId = '4x6Print'";
            string working = PathAccessor.Qualify(@"{system-base-root}\Temp\LoadSettings");
            Assert.Null(Velneto.PM.SaveLoadSettings.SaveLoadSettingsMgr.Instance.SaveSettings(working, new[] { "Pricing" }));
            var price = ((IRowCollection)new BOFactory().GetBO("PriceCollection")).FindRows(filter)[0];
            price["SolePriceInMoolah"] = 99m;
            price.Update();
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            Application.ThreadException += (sender, e) => { };   // kernel32's GetDriveType is Windows' only
            UIPManager.StartNavigationTask(Cfg.GetString(@"SetupPrivate\Constants", "UIPAdminTaskName"), new SessionTask(null));
            var button = ((Control)ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupPricingButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();
            Click(((Control)ActiveView).Controls.Find("btnLoadPricingData", true).Single());
            Assert.IsType<FormFindSettingsGroupsXL>(ActiveView);
            DialogFindSettingsGroupsXL dialog = null;
            for (int i = 0; i < 2000 && dialog == null; i++)
            {
                System.Threading.Thread.Sleep(5);
                dialog = Application.OpenForms.OfType<DialogFindSettingsGroupsXL>().FirstOrDefault();
            }
            ((DialogFindSettingsGroupsController)dialog.MyController).LoadMedia = "USB";
            dialog.Invoke(new Action(() => dialog.DialogResult = DialogResult.Cancel));
            for (int i = 0; i < 500 && !(ActiveView is Velneto.DPS.Admin.PricingSetup.FormPricingSetup); i++)
            {
                if (i % 25 == 24 && dialog.Visible)     // a cancel that came before the dialog's modal loop ran was lost
                    dialog.BeginInvoke(new Action(() => dialog.DialogResult = DialogResult.Cancel));
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            var screen = Assert.IsType<Velneto.DPS.Admin.PricingSetup.FormPricingSetup>(ActiveView);
            using (var answerer = new Timer { Interval = 200 })
            {
                answerer.Tick += (s, e) => { foreach (var box in Application.OpenForms.OfType<KioskMessageBox>().ToArray()) box.Close(); };
                answerer.Start();
                Click(screen.Controls.Find("btnSave", true).Single());
            }

            Assert.IsType<FormSetupMain>(ActiveView);
            var loaded = ((IRowCollection)new BOFactory().GetBO("PriceCollection")).FindRows(filter)[0];
            Assert.Equal(39m, Convert.ToDecimal(loaded["SolePriceInMoolah"]));
            Assert.True(Cfg.GetBool("PricingSettingsValues", "PricingDataUpdated", false));
            Directory.Delete(working, true);
        }

        [Fact]
        public void PricingSetupLoadsThePricingDataOfASettingsMedia()
        {
            InFreshDomain(() => Run(PricingSetupLoadsPricingData));
        }
        // The Devices tab's task (DPSTools) starts at the tools menu, whose print counts button opens the prints made in
        // each size of the print counts data and their total; the manage printers and film processor buttons are not
        // offered (no thermal A6 destination, no film scanner here); Done returns to the menu and Start Over ends the tools task.
        static void ToolsPrintCounts()
        {
            Cfg.SetInt(@"PrintCounts\Sizes\1", "Count", 12);
            Cfg.SetInt(@"PrintCounts\Sizes\2", "Count", 3);
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            UIPManager.StartNavigationTask("DPSTools", new SessionTask(null));

            var menu = Assert.IsType<FormSetupMain>(ActiveView);
            var taskId = menu.Controller.State.TaskId;
            var buttons = menu.Controls.OfType<WorkflowButtonCtrl>().ToList();
            Assert.False(buttons.Single(b => b.Name == "toolsManagePrintersButton").CanLaunchUIP());
            Assert.False(buttons.Single(b => b.Name == "toolsFilmProcessorButton").CanLaunchUIP());
            var printCounts = buttons.Single(b => b.Name == "toolsPrintCountsButton");
            Assert.True(printCounts.CanLaunchUIP());
            ((ILaunchUIP)printCounts.Controller).LaunchUIP();

            var screen = Assert.IsType<Velneto.DPS.Admin.Tools.FormPrintCounts>(ActiveView);
            Assert.Equal("15", screen.Controls.Find("txtTotalPrintCount", true).Single().Text);
            var counts = FindAll<Velneto.RetailPlatform.Gui.WinForm.TransparentLabel>(screen).Where(l => l.DatabaseKey != null && l.DatabaseKey.StartsWith("FormPrintCounts.Size")).ToList();
            Assert.Equal(3, counts.Count);
            Click(screen.Controls.Find("btnSave", true).Single());

            Assert.IsType<FormSetupMain>(ActiveView);
            ((IKioskStartOverHandler)((IView)ActiveView).Controller).HandleStartOver();
            Assert.False(KioskFormViewManager.IsTaskContainerInFront(taskId));
        }

        [Fact]
        public void ToolsTaskShowsThePrintCountsBySizeAndTheirTotal()
        {
            InFreshDomain(() => Run(ToolsPrintCounts));
        }
        // The setup menu's picture CD button opens the picture CD setup at the kind of CD set (PictureCDSetup); the
        // retailer CD chosen turns Save on, and Save keeps it and returns to the menu.
        static void PictureCDSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            UIPManager.StartNavigationTask(Cfg.GetString(@"SetupPrivate\Constants", "UIPAdminTaskName"), new SessionTask(null));
            var button = ((Control)ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupPictureCDButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var screen = Assert.IsType<FormPictureCDSetup.FormPictureCDSetup>(ActiveView);
            Assert.True(((Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton)screen.Controls.Find("btnPictureCD", true).Single()).Checked);
            var save = screen.Controls.Find("btnSave", true).Single();
            Assert.False(save.Enabled);
            Click(screen.Controls.Find("btnRetailerCD", true).Single());
            Assert.True(save.Enabled);
            Click(save);

            Assert.IsType<FormSetupMain>(ActiveView);
            var file = new XmlDocument();
            file.Load(Path.Combine(PathAccessor.Qualify("{config}"), "sets", "PictureCDSetup.xml"));
            Assert.Equal("RetailerCD", file.SelectSingleNode("//Key[@Name='Settings']/Value[@Name='TypeOfCD']").InnerText);
        }

        [Fact]
        public void PictureCDSetupSavesTheKindOfCDChosen()
        {
            InFreshDomain(() => Run(PictureCDSetup));
        }
        // The setup menu's imaging preferences button opens the effects profiles of the imaging preferences at the one
        // chosen; another chosen turns Save on, and Save applies it (its folder becomes the effects data the imaging
        // service uses) and returns to the menu.
        static void ImagingPreferencesSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            UIPManager.StartNavigationTask(Cfg.GetString(@"SetupPrivate\Constants", "UIPAdminTaskName"), new SessionTask(null));
            var button = ((Control)ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupImagingPreferencesButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var screen = Assert.IsType<Velneto.DPS.Admin.SystemConfig.FormSetupImagingPreferences>(ActiveView);
            var first = (Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton)screen.Controls.Find("imageToggleButton1", true).Single();
            var second = (Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton)screen.Controls.Find("imageToggleButton2", true).Single();
            Assert.True(first.Checked);
            Assert.False(screen.Controls.Find("imageToggleButton3", true).Single().Visible);
            var save = screen.Controls.Find("btnSave", true).Single();
            Assert.False(save.Enabled);
            Click(second);
            Assert.True(save.Enabled);
            Click(save);

            Assert.IsType<FormSetupMain>(ActiveView);
            Assert.Equal("Vivid", Cfg.GetString(@"ImagingPrefSettings\EffectsProfiles", "SelectedEntry"));
            Assert.Equal(@"Effects\Vivid", Cfg.GetString("ImagingPrefSettings", "EffectsProfileFolder"));
        }

        [Fact]
        public void ImagingPreferencesSetupAppliesTheEffectsProfileChosen()
        {
            InFreshDomain(() => Run(ImagingPreferencesSetup));
        }

        static void Toggle(Control button)
        {
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
            Click(button);
        }

        static Control LaunchAdminButton(string name)
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            UIPManager.StartNavigationTask(Cfg.GetString(@"SetupPrivate\Constants", "UIPAdminTaskName"), new SessionTask(null));
            var button = ((Control)ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == name);
            ((ILaunchUIP)button.Controller).LaunchUIP();
            return (Control)ActiveView;
        }

        static XmlNode SetValue(string set, string xpath)
        {
            var file = new XmlDocument();
            file.Load(Path.Combine(PathAccessor.Qualify("{config}"), "sets", set + ".xml"));
            return file.SelectSingleNode(xpath);
        }

        // The setup menu's ID photos button opens the ID photo setup (feature off, the USA and the custom country listed);
        // ID photos turned on and saved are kept in IDPhotoSettings (Enabled), and Save returns to the menu.
        static void IDPhotoSetup()
        {
            var screen = Assert.IsType<Velneto.DPS.Admin.PrintProductsSetup.FormIDPhotoSetup>(LaunchAdminButton("setupIDPhotoButton"));
            Assert.Equal(2, screen.Controls.Find("itb.USA", true).Length + screen.Controls.Find("itb.Other", true).Length);
            Toggle(screen.Controls.Find("_enable_ToggleBtn", true).Single());
            Click(screen.Controls.Find("btnSave", true).Single());

            Assert.IsType<FormSetupMain>(ActiveView);
            Assert.Equal("true", SetValue("IDPhotoSettings", "/Configuration/Value[@Name='Enabled']").InnerText);
        }

        [Fact]
        public void IDPhotoSetupSavesIDPhotosTurnedOn()
        {
            InFreshDomain(() => Run(IDPhotoSetup));
        }

        // The ID photo setup's Modify of the custom country ("customPassportModify") opens its passport setup; a larger head
        // size saved is kept in IDPhotoSettings (CustomHeadPercent), and Save returns to the ID photo setup.
        static void IDPhotoCustomPassportSetup()
        {
            var idPhoto = LaunchAdminButton("setupIDPhotoButton");
            Click(idPhoto.Controls.Find("_customModify_Button", true).Single());

            var screen = Assert.IsType<Velneto.DPS.Admin.PrintProductsSetup.FormIDPhotoCustomPassportSetup>(ActiveView);
            Assert.Equal("60", screen.Controls.Find("_headPercent_TextField", true).Single().Text);
            Click(screen.Controls.Find("_headPercent_Increase_Button", true).Single());
            Click(screen.Controls.Find("btnSave", true).Single());

            Assert.IsType<Velneto.DPS.Admin.PrintProductsSetup.FormIDPhotoSetup>(ActiveView);
            Assert.Equal("61", SetValue("IDPhotoSettings", "/Configuration/Value[@Name='CustomHeadPercent']").InnerText);
        }

        [Fact]
        public void IDPhotoCustomPassportSetupSavesTheHeadSize()
        {
            InFreshDomain(() => Run(IDPhotoCustomPassportSetup));
        }

        // The setup menu's service levels offered button ("pickupOptions") opens the service levels setup with all five
        // offered; with two of them switched off (three at most) Save keeps them off (PickupOptions) and returns to the menu.
        static void PickupOptionsSetup()
        {
            var screen = Assert.IsType<FormSetupServiceLevels>(LaunchAdminButton("setupPickupOptionsButton"));
            Toggle(screen.Controls.Find("btnServiceType4", true).Single());
            Toggle(screen.Controls.Find("btnServiceType5", true).Single());
            Click(screen.Controls.Find("btnSave", true).Single());

            Assert.IsType<FormSetupMain>(ActiveView);
            Assert.Equal("false", SetValue("PickupOptions", "//Value[@Name='PriorityMultiDayEnabled']").InnerText);
            Assert.Equal("true", SetValue("PickupOptions", "//Value[@Name='PriorityASAPEnabled']").InnerText);
        }

        [Fact]
        public void ServiceLevelsOfferedSetupSavesTheLevelsSwitchedOff()
        {
            InFreshDomain(() => Run(PickupOptionsSetup));
        }

        // The setup menu's hard disk button opens the hard disk setup (export off); export turned on and saved is kept in
        // SetupHardDiskValues (FileExport Enabled) and turns the fulfillment column Export on, and Save returns to the menu.
        static void HardDiskSetup()
        {
            var screen = Assert.IsType<FormSetupHardDisk>(LaunchAdminButton("setupHardDiskButton"));
            Toggle(screen.Controls.Find("enableHDExportCheckBox", true).Single());
            Click(screen.Controls.Find("btnSave", true).Single());

            Assert.IsType<FormSetupMain>(ActiveView);
            Assert.Equal("true", SetValue("SetupHardDiskValues", "//Key[@Name='FileExport']/Value[@Name='Enabled']").InnerText);
            Assert.True(Cfg.GetBool(@"FulfillmentSteps\Columns\Export", "Enabled"));
        }

        [Fact]
        public void HardDiskSetupSavesTheExportTurnedOn()
        {
            InFreshDomain(() => Run(HardDiskSetup));
        }

        // The setup menu's Printers button opens the printer setup, which shows the print server's healthy printers; the
        // shipped station has none, so it goes straight back to the setup menu ("continue").
        static void PrinterSetupWithoutPrinters()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            UIPManager.StartNavigationTask(Cfg.GetString(@"SetupPrivate\Constants", "UIPAdminTaskName"), new SessionTask(null));
            var button = ((Control)ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupPrintersButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();

            Assert.IsType<FormSetupMain>(ActiveView);
        }

        [Fact]
        public void PrinterSetupWithoutAHealthyPrinterReturnsToTheSetupMenu()
        {
            InFreshDomain(() => Run(PrinterSetupWithoutPrinters));
        }

        // A printer of the print server that answers as connected (no print server here), physical printer 6800PP1.
        public class ConnectedTestPrinter : Velneto.RetailPlatform.GenericPrinter.GenericPrinter
        {
            protected override void LoadConfigData()
            {
                _physicalPrinterName = "6800PP1";
            }

            public override bool DeviceHealthy
            {
                get { return true; }
            }
        }

        // With a healthy 6800 (device KODAK6800PRINTER1 of set Setup6800Private-1), the printer setup shows it; its Modify
        // button opens the output location and priority screen, whose Save keeps the High priority chosen in the printer
        // attributes until the printer setup's Done saves them (PrinterAttributesMap\Printers) and returns to the setup menu.
        static void PrinterSetupPriority()
        {
            var config = PathAccessor.Qualify("{config}");
            var master = File.ReadAllText(Path.Combine(config, "master.xml"));
            File.WriteAllText(Path.Combine(config, "master.xml"), master.Replace("</MasterConfig>",
                "<ConfigSetDef Name=\"DeviceManager\" SetType=\"Xml\" Location=\"{config}\\sets\\DeviceManager.xml\" />" +
                "<ConfigSetDef Name=\"Setup6800Private-1\" SetType=\"Xml\" Location=\"{config}\\sets\\Setup6800Private-1.xml\" Access=\"Full\" /></MasterConfig>"));
            File.WriteAllText(Path.Combine(config, "sets", "DeviceManager.xml"), "<Configuration><Key Name=\"KODAK6800PRINTER1\"><Value Name=\"Class\">"
                + typeof(ConnectedTestPrinter).AssemblyQualifiedName + "</Value></Key></Configuration>");
            File.WriteAllText(Path.Combine(config, "sets", "Setup6800Private-1.xml"), "<Configuration><Value Name=\"DeviceName\">KODAK6800PRINTER1</Value></Configuration>");

            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(config, "uip.xml"));
            UIPManager.StartNavigationTask(Cfg.GetString(@"SetupPrivate\Constants", "UIPAdminTaskName"), new SessionTask(null));
            var button = ((Control)ActiveView).Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupPrintersButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var printers = Assert.IsType<Velneto.DPS.Admin.Printers.FormPrinterSetup>(ActiveView);
            Assert.StartsWith("KODAK6800PRINTER1", printers.Controls.Find("lblPrinterInfo", true).Single().Text);
            Click(printers.Controls.Find("btnModifyPrinter", true).Single());
            var modify = Assert.IsType<Velneto.DPS.Admin.Printers.FormPrinterSetupModify>(ActiveView);
            var high = (Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton)modify.Controls.Find("imgToggle_PriorityHigh", true).Single();
            Assert.True(high.Visible);
            Assert.False(high.Checked);
            Click(high);
            Click(modify.Controls.Find("btnSave", true).Single());

            Assert.Same(printers, ActiveView);
            Assert.False(Cfg.KeyExists(@"PrinterAttributesMap\Printers\6800PP1"));
            Click(printers.Controls.Find("btnSave", true).Single());

            Assert.IsType<FormSetupMain>(ActiveView);
            var file = new XmlDocument();
            file.Load(Path.Combine(config, "sets", "PrinterAttributesMap.xml"));
            Assert.Equal("1", file.SelectSingleNode("//Key[@Name='Printers']/Key[@Name='6800PP1']/Value[@Name='Priority']").InnerText);
        }

        [Fact]
        public void PrinterPriorityChosenOnTheModifyScreenIsSavedByThePrinterSetupsDone()
        {
            InFreshDomain(() => Run(PrinterSetupPriority));
        }

        // A print tower of four trays (sets/OutputLocations.xml) fills only part of the Modify screen's page of six
        // locations: the screen still opens with its priorities, and the priority chosen is saved as with six.
        static void PrinterSetupPriorityWithFourLocations()
        {
            var file = Path.Combine(PathAccessor.Qualify("{config}"), "sets", "OutputLocations.xml");
            File.WriteAllText(file, File.ReadAllText(file).Replace("1,2,3,4,5,6", "1,2,3,4"));
            PrinterSetupPriority();
        }

        [Fact]
        public void PrinterModifyScreenOpensWithFewerOutputLocationsThanAPage()
        {
            InFreshDomain(() => Run(PrinterSetupPriorityWithFourLocations));
        }

        // Simple passports (graph DPSSimplePassport): the enter-order screen lists the passport products of the countries
        // of sets/IDPhotoSettings.xml, the first one chosen; with an order number, Continue creates the passport order in
        // the DLX database, asking for no preview, and starts it on the flow controller (recipe.xml), which runs it to its
        // end; the order is complete and the screen comes back for the next order; Cancel ends the task.
        static void SimplePassportOrder()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            var taskId = UIPManager.StartNavigationTask("DPSSimplePassport", new SessionTask(null));
            var screen = Assert.IsType<Velneto.DPS.SimplePassports.FormSimplePassportEnterOrderXL>(ActiveView);
            var passport = (Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton)screen.Controls.Find("itb|4x6|USA", true).Single();
            Assert.True(passport.Checked);
            var continueButton = screen.Controls.Find("btnContinue", true).Single();
            screen.Controls.Find("txtOrderNumber", true).Single().Text = "1234";
            Assert.True(continueButton.Enabled);
            Click(continueButton);

            var orderId = ((IRowCollection)new BOFactory().GetBO("OrderCollection")).GetDistributedRows(true, "")
                .Select(row => Convert.ToInt32(row["orderId"])).Single();
            var order = (IRow)new BOFactory().GetBO("Order", orderId, false);
            Assert.False(Convert.ToBoolean(order["previewRequired"]));
            order.Dispose();
            Assert.Equal((int)OrderStatus.COMPLETE, StatusOnceRun(orderId));
            screen = Assert.IsType<Velneto.DPS.SimplePassports.FormSimplePassportEnterOrderXL>(ActiveView);

            Click(screen.Controls.Find("btnCancel", true).Single());
            Assert.False(KioskFormViewManager.IsTaskContainerInFront(taskId));
        }

        [Fact]
        public void SimplePassportOrderIsCreatedAndStartedOnTheFlow()
        {
            InFreshDomain(() => Run(SimplePassportOrder));
        }

        // The print tower (PrintTowerStatusController, the active queue's controller on a print tower station): an order on the
        // flow (started paused: in process, its tasks held) is on the tower with its prints tallied by the cabinet's parts (PrintTowerCabinets\<this machine>\Parts:
        // a part's destinations and tasks): ordered and printed so far; once it leaves the order status collection it
        // leaves the tower.
        static void PrintTowerOrders()
        {
            var config = PathAccessor.Qualify("{config}");
            var master = new XmlDocument();
            master.Load(Path.Combine(config, "master.xml"));
            var set = master.CreateElement("ConfigSetDef");
            set.SetAttribute("Name", "PrintTowerCabinets");
            set.SetAttribute("SetType", "Xml");
            set.SetAttribute("Location", @"{config}\sets\PrintTowerCabinets.xml");
            master.DocumentElement.AppendChild(set);
            master.Save(Path.Combine(config, "master.xml"));
            File.WriteAllText(Path.Combine(config, "sets", "PrintTowerCabinets.xml"), "<Configuration><Key Name=\"" + Environment.MachineName +
                "\"><Key Name=\"Parts\"><Key Name=\"Prints\"><Value Name=\"Destination\">Local</Value><Value Name=\"Task\">PrintOrderRendition</Value></Key></Key></Key></Configuration>");
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(config, "uip.xml"));

            var orderId = Convert.ToInt32(SaveOrder("T-1", OrderStatus.CREATED));
            var order = (IRow)new BOFactory().GetBO("Order", orderId, true);
            var product = ((IRowCollection)order.GetChild("ProductCollection")).AddRow();
            product["factoryId"] = "Product";
            product["productIdentifier"] = "4R";
            product["fulfilledDestination"] = "Local";
            product["numberOfCopies"] = 2;
            product["numberFulfilled"] = 1;
            order.Update(true);
            order.Dispose();
            var flow = (CyteRa.ICalbelorFlowController)Velneto.RetailPlatform.PermanentServices.PermanentServices.GetService("Flow Controller");
            flow.StartOrderWithRecipe(orderId, true, Path.Combine(config, "recipe.xml"));

            var navigator = new RecordingNavigator("DPSManageOrders");
            navigator.CurrentState = StateFactory.Load("DPSManageOrders", Guid.NewGuid());
            var tower = new PrintTowerStatusController(navigator);
            tower.EnteringForm();
            var listed = tower.Tower.Orders.Single();
            Assert.Equal(orderId.ToString(), listed.OrderID);
            Assert.Equal(new[] { "Prints 2 1" }, listed.Parts.Select(p => p.Name + " " + p.Ordered + " " + p.Completed).ToArray());
            Assert.False(listed.AllDone);

            flow.CancelOrder(orderId);
            Assert.Empty(tower.Tower.Orders);
        }

        [Fact]
        public void PrintTowerListsThePrintedOrdersPartsUntilTheOrderLeaves()
        {
            InFreshDomain(() => Run(PrintTowerOrders));
        }
    }
}
