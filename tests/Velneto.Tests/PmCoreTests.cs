using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Xml;
using Velneto.PM.SaveLoadSettings;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.PM.OrderManagementSupport;
using Velneto.PM.ServicePrints;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.RpCommonCode;
using Xunit;
using static Velneto.RetailPlatform.ReceiptPrinting.BarcodeLineAttributes;

namespace Velneto.Tests
{
    // PM core: promotions, enablers' recipe merge, save/load settings, over a copy of the kiosk's
    // shipped system base in a fresh AppDomain (Cfg keeps its configuration for the life of a domain).
    [Collection("SystemBase")]
    public class PmCoreTests
    {
        static string CopyOfShippedSystemBase()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            var source = Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase");
            var target = Path.Combine(Path.GetTempPath(), "pmcore-" + Guid.NewGuid().ToString("N"));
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
            var domain = AppDomain.CreateDomain("pmcore-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData("systembase", systemBase);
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

        static string SystemBase
        {
            get { return (string)AppDomain.CurrentDomain.GetData("systembase"); }
        }

        // The transaction log (TLogHelper, written as an order starts fulfilling) is TLogWIP.csv in the folder of the
        // TLogSettingsValues FileDir setting (made when missing); existTLogFile finds it there and Remove deletes it.
        [Fact]
        public void TransactionLogIsWrittenIntoItsFolder()
        {
            InFreshDomain(() => Run(() =>
            {
                var master = Path.Combine(SystemBase, "config", "master.xml");
                File.WriteAllText(master, File.ReadAllText(master).Replace("</MasterConfig>",
                    "<ConfigSetDef Name=\"TLogSettingsValues\" SetType=\"Xml\" Location=\"{config}\\sets\\TLogSettingsValues.xml\" Access=\"Full\" /></MasterConfig>"));
                var folder = Path.Combine(SystemBase, "tlog");
                File.WriteAllText(Path.Combine(SystemBase, "config", "sets", "TLogSettingsValues.xml"),
                    "<Configuration><Value Name=\"FileDir\">" + folder + "</Value></Configuration>");

                // a bare state has no order to log: the file is made, but the write reports its failure
                Assert.False(new TLogHelper().WriteCurrent(new State()));
                Assert.Equal(new[] { Path.Combine(folder, "TLogWIP.csv") }, Directory.GetFiles(folder));
                Assert.True(TLogHelper.existTLogFile());
                new TLogHelper().Remove();
                Assert.False(TLogHelper.existTLogFile());
            }));
        }

        // The deals setup saves the bundle list it shows: a bundle no longer in it is gone from the next load.
        [Fact]
        public void SavedBundleListLoadsBackWithoutTheBundlesTakenOutOfIt()
        {
            InFreshDomain(() => Run(() =>
            {
                var master = Path.Combine(SystemBase, "config", "master.xml");
                File.WriteAllText(master, File.ReadAllText(master).Replace("</MasterConfig>",
                    "<ConfigSetDef Name=\"ProductBundleSettings\" SetType=\"Xml\" Location=\"{config}\\sets\\ProductBundleSettings.xml\" Access=\"Full\" /></MasterConfig>"));
                File.WriteAllText(Path.Combine(SystemBase, "config", "sets", "ProductBundleSettings.xml"),
                    "<Configuration><Key Name=\"Bundles\" /></Configuration>");
                var settings = ProductBundleSettings.Instance;
                settings.SaveProductBundles(new[]
                {
                    new BundleInfo { BundleName = "one" }, new BundleInfo { BundleName = "two" }, new BundleInfo { BundleName = "three" }
                });
                settings.SaveProductBundles(new[] { new BundleInfo { BundleName = "one" }, new BundleInfo { BundleName = "three" } });

                Assert.Equal(new[] { "one", "three" }, Array.ConvertAll(settings.LoadProductBundles(), b => b.BundleName));
            }));
        }

        // Merging an enabler's recipe fragment adds its tasks, then links the configured predecessor task to the
        // first task of each path through the recipe.
        [Fact]
        public void MergeRecipeLinksThePredecessorTaskToTheStartOfEachPath()
        {
            InFreshDomain(() => Run(() =>
            {
                string dir = Path.Combine(SystemBase, "recipes");
                Directory.CreateDirectory(dir);
                string recipe = Path.Combine(dir, "recipe.xml");
                File.WriteAllText(recipe,
                    "<recipe><task name='render'/><task name='print'/><task name='receipt'/>" +
                    "<controlLink source='render' target='print'/></recipe>");
                string fragment = Path.Combine(dir, "cd.xml");
                File.WriteAllText(fragment,
                    "<merge><Add><task name='burn'/><controlLink source='render' target='burn'/></Add></merge>");
                string predecessor = Path.Combine(dir, "predecessor.xml");
                File.WriteAllText(predecessor, "<merge><Add><task name='prepare'/></Add></merge>");
                Cfg.SetString(EnablerConstants.enablerManagerCS, "PredecessorTaskMergeRecipe", predecessor);

                MergeRecipe.mergeRecipe(fragment, recipe);

                var doc = new XmlDocument();
                doc.Load(recipe);
                Assert.NotNull(doc.SelectSingleNode("/recipe/task[@name='burn']"));
                Assert.NotNull(doc.SelectSingleNode("/recipe/task[@name='prepare']"));
                var links = doc.SelectNodes("/recipe/controlLink[@source='prepare']");
                Assert.Equal(2, links.Count);
                Assert.NotNull(doc.SelectSingleNode("/recipe/controlLink[@source='prepare' and @target='render']"));
                Assert.NotNull(doc.SelectSingleNode("/recipe/controlLink[@source='prepare' and @target='receipt']"));
            }));
        }

        // A destination's hold requirements (HoldPrintsForDestinationPrivate, handled by the gate and hold setups): a bad
        // TaskSuffix entry is logged and skipped, also while no CommonGateHelperClass was ever made.
        [Fact]
        public void HoldRequirementWithABadTaskSuffixIsLoggedAndSkipped()
        {
            InFreshDomain(() => Run(() =>
            {
                var master = Path.Combine(SystemBase, "config", "master.xml");
                File.WriteAllText(master, File.ReadAllText(master).Replace("</MasterConfig>",
                    "<ConfigSetDef Name=\"HoldPrintsForDestinationPrivate\" SetType=\"Xml\" Location=\"{config}\\sets\\HoldPrintsForDestinationPrivate.xml\" Access=\"Full\" /></MasterConfig>"));
                File.WriteAllText(Path.Combine(SystemBase, "config", "sets", "HoldPrintsForDestinationPrivate.xml"),
                    "<Configuration><Key Name=\"Lab\"><Value Name=\"TaskSuffix\">Add</Value></Key></Configuration>");

                CommonGateHelperClass.HandleAdditionalRequirements("Lab");
            }));
        }

        // A setting saved by CfgImportExport holds its key and sub keys; loading the file back restores the values
        // changed since, and with the DeleteKey option removes what was added since.
        [Fact]
        public void CfgImportExportSavesAKeyAndLoadsItBack()
        {
            InFreshDomain(() => Run(() =>
            {
                Cfg.SetString(@"MenuManager\MenuItems\Prints", "LaunchName", "PrintsApp");
                Cfg.SetString(@"MenuManager\MenuItems\Prints\GUI", "TextKey", "Menu.Prints");
                var setting = new SettingType { Name = "MenuItems", Key = @"MenuManager\MenuItems", Version = "1.0", Option = "DeleteKey" };
                string dir = Path.Combine(SystemBase, "saved");

                Assert.Null(new CfgImportExport().ExportConfig(dir, setting));
                string file = Path.Combine(dir, "MenuItems.xml");
                Assert.True(File.Exists(file));

                Cfg.SetString(@"MenuManager\MenuItems\Prints\GUI", "TextKey", "changed");
                Cfg.SetString(@"MenuManager\MenuItems\Added", "LaunchName", "Other");
                new CfgImportExport().ImportConfig(file, setting);

                Assert.Equal("PrintsApp", Cfg.GetString(@"MenuManager\MenuItems\Prints", "LaunchName", null));
                Assert.Equal("Menu.Prints", Cfg.GetString(@"MenuManager\MenuItems\Prints\GUI", "TextKey", null));
                Assert.False(Cfg.KeyExists(@"MenuManager\MenuItems\Added"));
            }));
        }

        // Save/load settings as the setup screen's controller (208 FormGenericSaveLoadSetupInfoController) calls it over the
        // shipped SettingGroups.xml: the Kiosk Menus group saved to a folder is offered again from it and loading it back
        // restores a value changed since; a folder whose version.txt has no title line is no save and is refused.
        [Fact]
        public void SaveLoadSettingsMgrSavesTheKioskMenusGroupAndLoadsItBack()
        {
            InFreshDomain(() => Run(() =>
            {
                const string gui = @"MenuManager\MenuItems\Prints\GUI";
                var mgr = SaveLoadSettingsMgr.Instance;
                Assert.Contains("KioskMenus", mgr.GetAvailableSettingsGroupsToSave());
                Assert.Equal("Kiosk Menus", mgr.GetUIName("KioskMenus"));
                string save = Path.Combine(SystemBase, "save");
                Assert.Null(mgr.SaveSettings(save, new[] { "KioskMenus" }));
                Assert.True(File.Exists(Path.Combine(save, "KioskMenus", "MenuItems.xml")));

                Cfg.SetString(gui, "TextKey", "changed");
                string notASave = Path.Combine(SystemBase, "notasave");
                Directory.CreateDirectory(notASave);
                File.WriteAllText(Path.Combine(notASave, "version.txt"), "");
                var refused = mgr.LoadSettings(notASave, new[] { "KioskMenus" }, false);
                Assert.Equal("Not a G4 Save/Load Settings CD", refused.SelectSingleNode("/SaveLoadSettingsMgr-ErrorFile/Fatal").InnerText);
                Assert.Equal("changed", Cfg.GetString(gui, "TextKey", null));

                string[] groups = mgr.GetAvailableSettingsGroupsToLoad(save);
                Assert.Equal(new[] { "KioskMenus" }, groups);
                Assert.Null(mgr.LoadSettings(save, groups, false));
                Assert.Equal("MainMenu.Prints", Cfg.GetString(gui, "TextKey", null));
            }));
        }

        // The Enablers group saves each listed enabler's on/off through EnablerHelperImportExport; loaded into a fresh
        // system base (without the group's Cfg EnabledList file), an enabler saved on is enabled again; a load of the
        // personality only leaves it off (the machine's enablers have no PersonalityType).
        [Fact]
        public void SaveLoadSettingsMgrLoadsTheEnablersOnOffIntoAFreshSystemBase()
        {
            string save = Path.Combine(Path.GetTempPath(), "pmcore-save-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("PMCORE_SAVE", save);
            try
            {
                InFreshDomain(() => Run(() =>
                {
                    Assert.Null(EnablerManager.EnableThis("Lab"));
                    Assert.Null(SaveLoadSettingsMgr.Instance.SaveSettings(Environment.GetEnvironmentVariable("PMCORE_SAVE"), new[] { "Enablers" }));
                }));
                File.Delete(Path.Combine(save, "Enablers", "EnabledList.xml"));
                InFreshDomain(() => Run(() =>
                {
                    Assert.Null(SaveLoadSettingsMgr.Instance.LoadSettings(Environment.GetEnvironmentVariable("PMCORE_SAVE"), new[] { "Enablers" }, true));
                    Assert.False(EnablerManager.IsDeviceEnabled("Lab"));
                    Assert.Null(SaveLoadSettingsMgr.Instance.LoadSettings(Environment.GetEnvironmentVariable("PMCORE_SAVE"), new[] { "Enablers" }, false));
                    Assert.True(EnablerManager.IsDeviceEnabled("Lab"));
                }));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PMCORE_SAVE", null);
                try { Directory.Delete(save, true); } catch (IOException) { }
            }
        }

        // The Pricing group saves the DLX prices through DBImportExport; a price changed since is merged back by loading
        // it, and the group's helper (CreateFileHelper) then marks the prices updated.
        [Fact]
        public void SaveLoadSettingsMgrSavesThePricesAndLoadsThemBack()
        {
            InFreshDomain(() => Run(() =>
            {
                const string filter = "PriceableItemId = '4x6Print'";
                string save = Path.Combine(SystemBase, "save");
                Assert.Null(SaveLoadSettingsMgr.Instance.SaveSettings(save, new[] { "Pricing" }));
                var price = ((IRowCollection)new BOFactory().GetBO("PriceCollection")).FindRows(filter)[0];
                price["SolePriceInMoolah"] = 99m;
                price.Update();
                PricingHelper.PricesUpdated = false;

                Assert.Null(SaveLoadSettingsMgr.Instance.LoadSettings(save, new[] { "Pricing" }, false));
                var loaded = ((IRowCollection)new BOFactory().GetBO("PriceCollection")).FindRows(filter)[0];
                Assert.Equal(39m, Convert.ToDecimal(loaded["SolePriceInMoolah"]));
                Assert.True(PricingHelper.PricesUpdated);
            }));
        }

        // Loading the saved prices leaves the backup as it was saved: its SaveSettingsVersion stays, so a second load
        // of the same backup reads the version it was saved with.
        [Fact]
        public void SaveLoadSettingsMgrLoadingThePricesKeepsTheBackupsVersion()
        {
            InFreshDomain(() => Run(() =>
            {
                string save = Path.Combine(SystemBase, "save");
                Assert.Null(SaveLoadSettingsMgr.Instance.SaveSettings(save, new[] { "Pricing" }));
                string prices = Directory.GetFiles(save, "Prices.xml", SearchOption.AllDirectories)[0];

                Assert.Null(SaveLoadSettingsMgr.Instance.LoadSettings(save, new[] { "Pricing" }, false));
                var backup = new XmlDocument();
                backup.Load(prices);
                Assert.Equal("1.0", backup.DocumentElement.SelectSingleNode("SaveSettingsVersion").InnerText);
            }));
        }

        // EnablerManager answers from the shipped EnablerManager settings: the thermal printer is enabled and the lab is
        // not (nor its category), the Prints application (thermal printer) is and the DL2100 setup (its driver) is not;
        // enabling an enabler that is not in the settings gives a fatal error.
        [Fact]
        public void EnablerManagerAnswersFromTheShippedEnablerSettings()
        {
            InFreshDomain(() => Run(() =>
            {
                Assert.True(EnablerManager.IsDeviceEnabled("ThermalPrinter"));
                Assert.True(EnablerManager.IsDeviceEnabled(EnablerManager.EnablerCategory.AnyThermalPrinter));
                Assert.False(EnablerManager.IsDeviceEnabled("Lab"));
                Assert.False(EnablerManager.IsDeviceEnabled("AnyLab"));
                Assert.True(EnablerManager.IsApplicationEnabled("Prints"));
                Assert.False(EnablerManager.IsApplicationEnabled("2100DeviceSetup"));

                var error = EnablerManager.EnableThis("NoSuchEnabler");
                Assert.Equal("NoSuchEnabler does not exist in EnablerManager.xml", error.SelectSingleNode("/NoSuchEnabler/FatalError").InnerText);
                Assert.False(EnablerManager.IsDeviceEnabled("NoSuchEnabler"));
            }));
        }

        // Each start-up module of the shipped StartList is made from its Definitions type; the licence enforcer
        // reports a failed start-up when its executable is not there.
        [Fact]
        public void StartListModulesAreMadeFromTheirTypesAndTheEnforcerFailsWithoutItsExecutable()
        {
            InFreshDomain(() => Run(() =>
            {
                string[] names = Cfg.GetValueNames(@"StartupModules\StartList");
                Assert.Contains("Service.Enforcer", names);
                foreach (string name in names)
                {
                    string type = Cfg.GetString(@"StartupModules\Definitions\" + name, "Type", null);
                    Assert.IsAssignableFrom<IStartupModule>(Activator.CreateInstance(Type.GetType(type, true)));
                }

                var enforcer = new EnforcerStartupModule();
                bool? done = null;
                string phase = null;
                enforcer.StartupProgress += (percent, name, ok) => phase = name;
                enforcer.StartupDone += ok => done = ok;
                enforcer.StartStartup();
                Assert.Equal("Enforcer", phase);
                Assert.False(done.Value);
            }));
        }

        // The time-sync start-up module asks the time server of its settings (here an SNTP responder on this
        // machine, an hour ahead) and keeps the offset; enabled with no server set, it reports a failed start-up.
        [Fact]
        public void TimeSyncStartupModuleAsksTheConfiguredTimeServer()
        {
            InFreshDomain(() => Run(() =>
            {
                using (var server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                {
                    var responder = new Thread(() =>
                    {
                        IPEndPoint client = null;
                        byte[] request = server.Receive(ref client);
                        byte[] reply = new byte[48];
                        reply[0] = 0x1C; // version 3, mode 4 (server)
                        TimeSpan sinceEpoch = DateTime.UtcNow.AddHours(1) - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                        ulong seconds = (ulong)sinceEpoch.TotalSeconds;
                        for (int i = 0; i < 4; i++)
                            reply[40 + i] = (byte)(seconds >> (24 - 8 * i));
                        server.Send(reply, reply.Length, client);
                    });
                    responder.IsBackground = true;
                    responder.Start();

                    Cfg.SetBool(TimeSync.SettingsKey, "Enabled", true);
                    Cfg.SetString(TimeSync.SettingsKey, "Server", "127.0.0.1");
                    Cfg.SetInt(TimeSync.SettingsKey, "Port", ((IPEndPoint)server.Client.LocalEndPoint).Port);
                    var module = new TimeSyncStartupModule();
                    bool? done = null;
                    module.StartupDone += ok => done = ok;
                    module.StartStartup();
                    Assert.True(done.Value);
                    for (int i = 0; i < 100 && TimeSync.Instance.LastOffset == TimeSpan.Zero; i++)
                        Thread.Sleep(50);
                    Assert.InRange(TimeSync.Instance.LastOffset.TotalMinutes, 59, 61);

                    Cfg.SetString(TimeSync.SettingsKey, "Server", "");
                    module.StartStartup();
                    Assert.False(done.Value);
                }
            }));
        }

        // A service print is found by its product, by product, destination and delivery, and from the task's
        // State; a disabled one is no service print, and a change saved through the collection is read back.
        [Fact]
        public void ServicePrintsAreFoundByProductDestinationDeliveryAndTask()
        {
            InFreshDomain(() => Run(() =>
            {
                Cfg.SetString(@"ServicePrintValues\Two", "ProductID", "4x6");
                Cfg.SetString(@"ServicePrintValues\Two", "ServicePrintDestination", "BtcThermal");
                Cfg.SetString(@"ServicePrintValues\Two", "Delivery", "OneHour");
                Cfg.SetString(@"ServicePrintValues\Two", "IsEnabled", "true");
                Cfg.SetString(@"ServicePrintValues\Three", "ProductID", "5x7");
                Cfg.SetString(@"ServicePrintValues\Three", "IsEnabled", "false");

                Assert.True(ServiceLevelHelper.ProductIsServicePrint("4x6"));
                Assert.False(ServiceLevelHelper.ProductIsServicePrint("5x7"));
                Assert.Equal(ServicePrintID.Two, ServiceLevelHelper.GetServicePrint("4x6", "BehindTheCounterThermal", Delivery.OneHour).ServicePrintId);
                Assert.Null(ServiceLevelHelper.GetServicePrint("4x6", "Kiosk", Delivery.OneHour));
                Assert.Null(ServiceLevelHelper.GetServicePrint("4x6", "BtcThermal", Delivery.SameDay));

                var state = new State();
                Assert.Null(ServiceLevelHelper.ServicePrintFromState(state));
                Assert.Equal((Delivery)(-1), ServiceLevelHelper.TaskServiceLevel(state));
                state["service-print"] = "Two";
                state["service-type"] = "4";
                Assert.Equal(Delivery.OneHour, ServiceLevelHelper.ServicePrintDelivery(state));
                Assert.Equal(Delivery.SameDay, ServiceLevelHelper.TaskServiceLevel(state));

                var servicePrints = new ServicePrintCollection();
                servicePrints.Initialize();
                var sp = (ServicePrint)servicePrints[ServicePrintID.Two];
                sp.ProductId = "8x10";
                sp.SaveSettings();
                Assert.Equal("8x10", ((ServicePrint)new ServicePrintCollection()[ServicePrintID.Two]).ProductId);
                Assert.Equal(ServicePrintDestination.BehindTheCounterThermal, ((ServicePrint)new ServicePrintCollection()[ServicePrintID.Two]).MyServicePrintDestination);
            }));
        }

        // A change of barcode format puts each priceable item's code for that format (PriceableItemToUPCXref: UPCA
        // for UPC-A, UPC for the others) into its UPC; an item without a code keeps its own.
        [Fact]
        public void BarcodeFormatChangeLoadsTheItemsUpcCodesOfThatFormat()
        {
            InFreshDomain(() => Run(() =>
            {
                var xrefs = (IRowCollection)new BOFactory().GetBO("PriceableItemToUPCXrefCollection");
                var xref = xrefs.AddRow();
                xref["PriceableItemId"] = "4x6Print";
                xref["UPC"] = "4006381333931";
                xref["UPCA"] = "036000291452";
                ((IBusinessObj)xref).Update();

                new DBUpcUpdater().LoadUPCCodeFromDatabase(BarcodeFormat.UPCA);
                Assert.Equal("036000291452", UpcOf("4x6Print"));
                new DBUpcUpdater().LoadUPCCodeFromDatabase(BarcodeFormat.EAN13);
                Assert.Equal("4006381333931", UpcOf("4x6Print"));
                Assert.Equal("000000000057", UpcOf("5x7Print"));
            }));
        }

        static string UpcOf(string priceableItemId)
        {
            var items = (IRowCollection)new BOFactory().GetBO("PriceableItemCollection");
            return (string)items.GetRows(true, "(PriceableItemId = '" + priceableItemId + "')")[0]["UPC"];
        }

        // Disk-routing setup: a route set counts once saved, and the product setup reads it back by destination;
        // a destination without a route is made at this kiosk.
        [Fact]
        public void DiskRoutesAreReadBackOnceSaved()
        {
            InFreshDomain(() => Run(() =>
            {
                var setup = new DiskRoutingHelper();
                Assert.Contains("LocalDVD", setup.DiskDestinations);
                setup["LocalDVD"] = DiskRoutingHelper.FulfillmentLocation.Apex;
                setup.ServiceLevelType = "Next Day Service";
                Assert.True(setup.ChangesMade);
                Assert.Equal(DiskRoutingHelper.FulfillmentLocation.ThisKiosk, new DiskRoutingHelper()["LocalDVD"]);
                setup.Save();
                Assert.False(setup.ChangesMade);

                var productSetup = new DiskRoutingHelper();
                Assert.Equal(DiskRoutingHelper.FulfillmentLocation.Apex, productSetup["LocalDVD"]);
                Assert.Equal("Next Day Service", productSetup.ServiceLevelType);
                Assert.Equal(DiskRoutingHelper.FulfillmentLocation.ThisKiosk, productSetup["LocalUSB"]);
            }));
        }

        // The order screens ask whether an order of the database came from Net2Retail (they ask for a cancel reason)
        // and whether it is completed (its receipt layout).
        [Fact]
        public void OrdersOfNet2RetailAndCompletedOrdersAreTold()
        {
            InFreshDomain(() => Run(() =>
            {
                var factory = new BOFactory();
                object n2rId, kioskId;
                var n2r = (IRow)factory.CreateBO("Order", out n2rId);
                n2r["orderNumber"] = "N2R-1";
                n2r["Net2Retail"] = true;
                ((IBusinessObj)n2r).Update(true);
                var kiosk = (IRow)factory.CreateBO("Order", out kioskId);
                kiosk["orderNumber"] = "K-1";
                kiosk["completionTime"] = DateTime.Now;
                ((IBusinessObj)kiosk).Update(true);

                Assert.True(OmUtil.isN2ROrder(Convert.ToInt32(n2rId)));
                Assert.False(OmUtil.isCompletedOrder(Convert.ToInt32(n2rId)));
                Assert.False(OmUtil.isN2ROrder(Convert.ToInt32(kioskId)));
                Assert.True(OmUtil.isCompletedOrder(Convert.ToInt32(kioskId)));
                Assert.False(OmUtil.isN2ROrder(999999));
            }));
        }

        // The order monitor finds an order being printed in the database among its active orders, with its products;
        // once the order is completed in the database it moves to the completed orders and tells OrderStatusUpdated
        // (the checkout's thanks screen waits for it); the completed orders screen's load then adds the kept completed
        // orders of the database.
        [Fact]
        public void OrderMonitorFollowsAnOrderOfTheDatabaseUntilItIsCompleted()
        {
            InFreshDomain(() => Run(() =>
            {
                var factory = new BOFactory();
                object doneId;
                var done = (IRow)factory.CreateBO("Order", out doneId);
                done["orderNumber"] = "OM-0";
                done["status"] = (int)OrderStatus.COMPLETE;
                done["completionTime"] = DateTime.Now;
                ((IBusinessObj)done).Update(true);
                object orderId;
                var order = (IRow)factory.CreateBO("Order", out orderId);
                order["orderNumber"] = "OM-1";
                order["status"] = (int)OrderStatus.INPROCESS;
                var product = ((IProductCollection)order.GetChild("ProductCollection")).AddRow();
                product["orderedProductIdentifier"] = "4x6";
                product["originalDestination"] = "Thermal";
                ((IBusinessObj)order).Update(true);
                int id = Convert.ToInt32(orderId);

                var monitor = OmOrderMonitor.Instance;
                var active = monitor.ActiveOrders.GetOrderObj(id);
                Assert.NotNull(active);
                Assert.Equal("OM-1", active.OrderNumber);
                Assert.Equal(OrderStatus.Printing, active.OrderState);
                Assert.True(active.AnyThermalProducts());
                Assert.False(active.AnyLabProducts());
                Assert.Equal(1, monitor.NumInProgressOrders);

                var updated = new ManualResetEvent(false);
                OrderStatus told = OrderStatus.INVALID;
                monitor.OrderStatusUpdated += (orderid, status) => { if (orderid == id) { told = status; updated.Set(); } };
                var saved = (IRow)new BOFactory().GetBO("Order", orderId);
                saved["status"] = (int)OrderStatus.COMPLETE;
                saved["completionTime"] = DateTime.Now;
                ((IBusinessObj)saved).Update(true);

                Assert.True(updated.WaitOne(15000));
                Assert.Equal(OrderStatus.Completed, told);
                Assert.False(monitor.ActiveOrders.Contains(id));
                Assert.True(monitor.CompletedOrders.Contains(id));
                Assert.True(monitor.AllOrders.Contains(id));

                monitor.LoadCachedCompletedOrders();
                Assert.True(monitor.CompletedOrders.Contains(Convert.ToInt32(doneId)));
                Assert.True(monitor.CompletedOrders.Contains(id));
            }));
        }

        // The completed orders screen reads the completed orders of the kept days from the database, but none whose
        // resources the clean-up has removed.
        [Fact]
        public void CompletedOrdersLoadExceptThoseWhoseResourcesAreRemoved()
        {
            InFreshDomain(() => Run(() =>
            {
                var factory = new BOFactory();
                var ids = new object[2];
                for (int i = 0; i < ids.Length; i++)
                {
                    var order = (IRow)factory.CreateBO("Order", out ids[i]);
                    order["orderNumber"] = "DONE-" + i;
                    order["status"] = (int)OrderStatus.COMPLETE;
                    order["completionTime"] = DateTime.Now;
                    ((IBusinessObj)order).Update(true);
                }
                object keptId = ids[0], cleanedId = ids[1];
                var orders = (IOrderCollection)factory.GetBONoRows("OrderCollection");
                orders.CleanupOrderResources(new[] { cleanedId });

                var monitor = OmOrderMonitor.Instance;
                monitor.LoadCachedCompletedOrders();
                Assert.True(monitor.CompletedOrders.Contains(Convert.ToInt32(keptId)));
                Assert.False(monitor.CompletedOrders.Contains(Convert.ToInt32(cleanedId)));
            }));
        }

        // Order management watches the kiosk's alarms: a printer's alarm stays in its list, by number, until it is
        // cleared, and tells the printer status light that a printer is in error.
        [Fact]
        public void PrinterAlarmsAreWatchedUntilCleared()
        {
            InFreshDomain(() => Run(() =>
            {
                var monitor = OmAlarmMonitor.Instance;
                var printerAlarms = new ALARMOBJECTSLib.EpxAlarmCollectionClass();
                printerAlarms.Init("Printer", "PP1", "Printer");
                var otherAlarms = new ALARMOBJECTSLib.EpxAlarmCollectionClass();
                otherAlarms.Init("AlertHelper", "AlertHelper", "AlertHelper");

                otherAlarms.Add("30-1", ALARMOBJECTSLib.tagAlarmClass.kOperatorAlarmClass, 1, "");
                Assert.False(monitor.AnyPrinterErrors);
                var jam = (ALARMOBJECTSLib.IEpxAlarm)printerAlarms.Add("12-5", ALARMOBJECTSLib.tagAlarmClass.kOperatorAlarmClass, 1, "jam");
                Assert.True(monitor.AnyPrinterErrors);
                string key = null;
                foreach (string k in monitor.AlarmList.Keys)
                    if (k.StartsWith("12-5"))
                        key = k;
                Assert.Equal("PP1", monitor.AlarmSourcename((ALARMOBJECTSLib.IEpxAlarm)monitor.AlarmList[key]));
                jam.Clear();
                Assert.True(System.Threading.SpinWait.SpinUntil(() => !monitor.AnyPrinterErrors, 10000));   // told from another thread
                Assert.Single(monitor.AlarmList.Keys);
            }));
        }

        // The fulfillment error dialog shows the last error alarm (warnings are no errors); it is dismissed when that
        // alarm is cleared elsewhere, but not when the dialog's own OK clears it.
        [Fact]
        public void FulfillmentErrorDialogShowsTheLastErrorUntilItIsCleared()
        {
            InFreshDomain(() => Run(() =>
            {
                var monitor = OmAlarmMonitor.Instance;
                var alarms = new ALARMOBJECTSLib.EpxAlarmCollectionClass();
                alarms.Init("Printer", "PP1", "Printer");
                var dismissed = new System.Collections.Generic.List<string>();
                monitor.DismissFED += (sender, e) => dismissed.Add((string)sender);

                alarms.Add("12-9", ALARMOBJECTSLib.tagAlarmClass.AlarmClass_WARNING, 1, "low paper");
                Assert.False(monitor.AnyErrors);
                var jam = (ALARMOBJECTSLib.IEpxAlarm)alarms.Add("12-5", ALARMOBJECTSLib.tagAlarmClass.kOperatorAlarmClass, 1, "jam");
                var door = (ALARMOBJECTSLib.IEpxAlarm)alarms.Add("12-7", ALARMOBJECTSLib.tagAlarmClass.kServiceAlarmClass, 1, "door");
                Assert.Same(door, monitor.LastErrorAlarm);
                Assert.Equal("12-7", monitor.AlarmErrorCode(door));
                Assert.Equal("PP1", monitor.AlarmDeviceName(door));

                string doorKey = monitor.GetLastErrorKey(door);
                door.Clear();
                Assert.Equal(new[] { doorKey }, dismissed);
                Assert.Same(jam, monitor.LastErrorAlarm);

                monitor.OKClicked(jam);
                Assert.Single(dismissed);
                Assert.False(monitor.AnyErrors);
            }));
        }

        // EnablerUninstaller (its own program) lists the uninstall candidates of the shipped EnablerManager settings
        // (-l) and refuses to uninstall an enabler that is not one of them.
        [Fact]
        public void EnablerUninstallerListsTheShippedCandidatesAndRefusesAnUnknownEnabler()
        {
            InFreshDomain(() => Run(() =>
            {
                var main = System.Reflection.Assembly.Load("EnablerUninstaller").GetType("Velneto.PM.EnablerManagement.EnablerUninstaller", true)
                    .GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
                var saved = Console.Out;
                var list = new StringWriter();
                var refused = new StringWriter();
                try
                {
                    Console.SetOut(list);
                    main.Invoke(null, new object[] { new[] { "-l" } });
                    Console.SetOut(refused);
                    main.Invoke(null, new object[] { new[] { "-u", "Nonexistent" } });
                }
                finally { Console.SetOut(saved); }
                Assert.Equal(new[] { "ACRPayment", "Lab", "ThermalPrinter", "USLOL" },
                    list.ToString().Split(new[] { '\n', '\r', '\t' }, StringSplitOptions.RemoveEmptyEntries));
                Assert.Contains("This enabler is not a candidate that can be uninstalled", refused.ToString());
            }));
        }

        // The main menu holds an application's item only while its application controller finds it available: the shipped
        // Prints item names the Prints application, whose enabler is the thermal printer; once that enabler is disabled
        // the controller answers NotEnabled and the main menu leaves the item out.
        [Fact]
        public void MainMenuLeavesOutThePrintsItemOnceItsThermalPrinterEnablerIsDisabled()
        {
            InFreshDomain(() => Run(() =>
            {
                var menus = Velneto.PM.KioskMenuManagement.KioskMenuManager.Mgr;
                Assert.Equal(Velneto.PM.KioskMenuManagement.Availability.Available, menus.GetMenuItemAvailability("Prints"));
                Assert.Equal("Prints", menus.MakeMenu(menus.RootMenu)[0].Name);
            }));
            InFreshDomain(() => Run(() =>
            {
                EnablerManager.disableEnabler(new[] { "ThermalPrinter" }, false);
                var menus = Velneto.PM.KioskMenuManagement.KioskMenuManager.Mgr;
                Assert.Equal(Velneto.PM.KioskMenuManagement.Availability.NotEnabled, menus.GetMenuItemAvailability("Prints"));
                Assert.Equal(0, menus.MakeMenu(menus.RootMenu).Count);
            }));
        }

        // The receipt printer prints a receipt as its layout says: the layout's block makes its lines from the caller's
        // data, the receipt builder lays them out on a page, the device's Text print processor makes the page's text
        // and the device gets it. A layout that names no blocks makes no receipt and reports the error.
        [Fact]
        public void ReceiptPrinterPrintsTheLayoutsBlocksOnTheDevice()
        {
            InFreshDomain(() => Run(() =>
            {
                const string layout = @"ReceiptPrinterDevicePrivate\TestReceipt";
                Cfg.SetString(layout, "Blocks", "Info");
                Cfg.SetString(layout + @"\Blocks\Info", "Class", "Velneto.PM.ReceiptBlockBuilders.AdditionalInfoBlockBuilder");
                Cfg.SetString(layout + @"\Blocks\Info", "Lines", "AdditionalInfo1, Blank");
                Cfg.SetString(layout + @"\LineDefinitions\AdditionalInfo1", "LineType", "Body");
                var device = new RecordingReceiptPrinterDevice();
                Assert.True(device.InitObject("RECEIPTPRINTER", @"DeviceManager\RECEIPTPRINTER"));
                var printer = new Velneto.RetailPlatform.ReceiptPrinting.ReceiptPrinter { ReceiptPrinterDevice = device, ReceiptLayoutDataStore = layout };
                var errors = 0;
                printer.OnReceiptError += (sender, e) => errors++;

                Assert.True(printer.CreateReceipt(new System.Collections.Hashtable { { "AdditionalInfo1", "Bring your ID" } }));
                Assert.True(printer.PrintReceipt());
                Assert.Equal(new object[] { "Bring your ID\n\n" }, device.Printed);

                printer.ReceiptLayoutDataStore = @"ReceiptPrinterDevicePrivate\NoSuchLayout";
                Assert.False(printer.CreateReceipt(new System.Collections.Hashtable()));
                Assert.Equal(1, errors);
            }));
        }

        // The kiosk's receipt printer device as its shipped settings describe it, keeping the pages it is sent.
        [Serializable]
        class RecordingReceiptPrinterDevice : Velneto.RetailPlatform.ReceiptPrinting.ReceiptPrinterDeviceBase
        {
            public readonly System.Collections.Generic.List<object> Printed = new System.Collections.Generic.List<object>();
            protected override bool DoInitObject() { return LoadPrinterDefinitionFile(); }
            protected override bool DoInitDevice() { return true; }
            public override Velneto.RetailPlatform.ReceiptPrinting.ReceiptPrinterDeviceStatus PrinterStatus() { return Velneto.RetailPlatform.ReceiptPrinting.ReceiptPrinterDeviceStatus.OnlineAndIdle; }
            public override bool PrintPages(object[] pages) { Printed.AddRange(pages); return true; }
        }
    }
}
