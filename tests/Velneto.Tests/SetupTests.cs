using System;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.TaskEndManagement;
using Velneto.PM.Views.Setup;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Xunit;

namespace Velneto.Tests
{
    // The kiosk's setup and order management (issue 20) over a copy of its shipped system base (apps/PMKiosk/systembase),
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
                AppDomain.Unload(domain);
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
        // of the order database (diags-root) and lists it: an order placed at the kiosk is in it with its product.
        static void ActivityLog()
        {
            var factory = new BOFactory();
            object orderId;
            var order = (IRow)factory.CreateBO("Order", out orderId);
            order["orderNumber"] = "ACT-1";
            order["total"] = 3.5m;
            var product = ((IRowCollection)(order.GetChild("ProductCollection", false) ?? order.AddChild("ProductCollection"))).AddRow();
            product["productIdentifier"] = "4x6";
            product["quantity"] = 2;
            order.Update(true);
            order.Dispose();

            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var menu = Assert.IsType<FormSetupMain>(ActiveView);
            var button = menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupViewActivityLogButton");
            ((ILaunchUIP)button.Controller).LaunchUIP();
            Assert.IsType<FormSetupViewActivityLogXL>(ActiveView);

            // the file the screen writes and lists (its name as the screen makes it)
            var report = File.ReadAllLines(PathAccessor.GetPath("diags-root") + @"\" + Velneto.PM.ActivityReport.ActivityReport.DefaultReportFileName);
            Assert.Contains(report, line => line.StartsWith("ACT-1\t"));
            Assert.Contains("4x6\t2", report);
        }

        [Fact]
        public void ActivityLogScreenReportsTheOrdersOfTheDatabase()
        {
            InFreshDomain(() => Run(ActivityLog));
        }

        // Order management (issue 20): the reason an operator picks for cancelling a Net2Retail order is kept on the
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
    }
}
