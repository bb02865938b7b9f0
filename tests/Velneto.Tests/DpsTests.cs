using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.Admin.SystemConfig;
using Velneto.DPS.ManageOrders;
using Velneto.PM.Common.Session;
using Velneto.PM.Views.Setup;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Xunit;

namespace Velneto.Tests
{
    // The DPS order station (issue 22) over a copy of its shipped system base (apps/DPS/systembase), which shares the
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
                AppDomain.Unload(domain);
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
        // numbers; an order still in production and a completed order purged from the work in progress are not.
        static void CompletedQueue()
        {
            SaveOrder("C-1", OrderStatus.COMPLETE);
            SaveOrder("C-2", OrderStatus.COMPLETE);
            SaveOrder("P-1", OrderStatus.INPROCESS);
            var purgedId = SaveOrder("C-3", OrderStatus.COMPLETE);
            var purged = (IRow)new BOFactory().GetBO("Order", purgedId, true);
            purged["purgedfromwip"] = true;
            purged.Update();

            var orders = new DPSOrderCollection();
            orders.GetCompleteCollection();

            Assert.Equal(new[] { "C-1", "C-2" }, orders.Cast<DPSOrderInfo>().Select(o => o.OrderNumber).OrderBy(n => n).ToArray());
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
    }
}
