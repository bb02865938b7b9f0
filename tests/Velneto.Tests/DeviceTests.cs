using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ALARMOBJECTSLib;
using Velneto.RetailPlatform.Alarm;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.GenericAlarmHandler;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.FileCaptureDevice;
using Velneto.RetailPlatform.ReceiptPrinting;
using Xunit;

namespace Velneto.Tests
{
    // The device layer: the kiosk's DeviceManager started from its shipped settings (a copy of
    // apps/PMKiosk/systembase), its folder capture device and its receipt printer (whose port is the
    // Communications stand-in, a file in {device-output}). Each test runs in a fresh AppDomain, as DeviceManager,
    // SystemBaseFinder and ConfigManager keep what they found for the life of one.
    [Collection("SystemBase")]
    public class DeviceTests
    {
        const string FolderDevice = "FILEFOLDERREADERDEVICE";
        const string ReceiptPrinter = "RECEIPTPRINTER";

        static string CopyOfShippedSystemBase()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            var source = Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase");
            var target = Path.Combine(Path.GetTempPath(), "pmkiosk-devices-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(Path.Combine(source, "config"), "*", SearchOption.AllDirectories))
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
            var domain = AppDomain.CreateDomain("devices-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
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

        static void Run(Action body)
        {
            try { body(); }
            catch (Exception e) { AppDomain.CurrentDomain.SetData("failure", e.ToString()); }
        }

        static void WriteImage(string path, ImageFormat format)
        {
            using (var bitmap = new Bitmap(8, 6))
            {
                bitmap.SetPixel(1, 1, Color.Red);
                bitmap.Save(path, format);
            }
        }

        // Starts a search for sources and waits for its end; returns the events it sent.
        static List<CheckForSourcesEventArgs.CheckForSourcesEventType> CheckForSources(ICaptureDevice device)
        {
            var events = new List<CheckForSourcesEventArgs.CheckForSourcesEventType>();
            var done = new ManualResetEvent(false);
            CheckForSourcesEventHandler handler = (sender, e) =>
            {
                var args = (CheckForSourcesEventArgs)e;
                lock (events) events.Add(args._checkForSourcesEventType);
                if (args._checkForSourcesEventType == CheckForSourcesEventArgs.CheckForSourcesEventType.CheckForSourcesComplete)
                    done.Set();
            };
            device.CheckForSourcesEvent += handler;
            Assert.True(device.CheckForSources());
            Assert.True(done.WaitOne(60000), "the search for sources did not end");
            device.CheckForSourcesEvent -= handler;
            return events;
        }

        // The kiosk's start: DeviceManager makes the devices its settings name (the folder capture device, the receipt
        // printer, media detection, the USB, CD-ROM, floppy, wireless and Bluetooth capture devices) and initialises
        // each in turn, reporting the start, each device's start and status, and the end.
        [Fact]
        public void ShippedDeviceManagerCreatesAndInitialisesTheFolderCaptureDeviceAndTheReceiptPrinter()
        {
            InFreshDomain(() => Run(() =>
            {
                var events = new List<DeviceManagerEventArgs>();
                DeviceManager.Instance.DeviceManagerEvent += (sender, e) => events.Add(e);
                DeviceManager.Instance.InitDevices();

                Assert.IsType<FileFolderCaptureDevice>(DeviceManager.Instance.GetDevice(FolderDevice));
                Assert.IsAssignableFrom<ReceiptPrinterDeviceBase>(DeviceManager.Instance.GetDevice(ReceiptPrinter));
                Assert.Equal(DeviceManagerEventArgs.DeviceManagerEventType.InitStart, events.First().EventType);
                Assert.Equal(DeviceManagerEventArgs.DeviceManagerEventType.InitEnd, events.Last().EventType);
                Assert.Equal(8, DeviceManager.Instance.DeviceNames.Length);
                foreach (var name in DeviceManager.Instance.DeviceNames)
                {
                    Assert.NotNull(DeviceManager.Instance.GetDevice(name));
                    Assert.Contains(events, e => e.EventType == DeviceManagerEventArgs.DeviceManagerEventType.DeviceStart && e.DeviceName == name);
                    Assert.Contains(events, e => e.EventType == DeviceManagerEventArgs.DeviceManagerEventType.DeviceStatus && e.DeviceName == name);
                }
                var folderStatus = events.Single(e => e.EventType == DeviceManagerEventArgs.DeviceManagerEventType.DeviceStatus && e.DeviceName == FolderDevice);
                Assert.Equal(DeviceStatusCode.OK, folderStatus.StatusCode);
                Assert.True(DeviceManager.Instance.GetDevice(FolderDevice).DeviceHealthy);
            }));
        }

        // A folder of two pictures (and a file that is no picture) put where the folder capture device's settings
        // point: the device finds the two pictures and gives them as its sources.
        [Fact]
        public void FolderCaptureDeviceReportsThePicturesInItsFolder()
        {
            InFreshDomain(() => Run(() =>
            {
                var folder = PathAccessor.Qualify("{file-import-local-path}");
                Directory.CreateDirectory(folder);
                WriteImage(Path.Combine(folder, "first.jpg"), ImageFormat.Jpeg);
                WriteImage(Path.Combine(folder, "second.png"), ImageFormat.Png);
                File.WriteAllText(Path.Combine(folder, "notes.txt"), "no picture");

                var device = (IFileCaptureDevice)DeviceManager.Instance.GetDevice(FolderDevice);
                DeviceManager.Instance.InitDevices();
                Assert.True(device.IsMediaLoaded);
                var events = CheckForSources(device);

                Assert.DoesNotContain(CheckForSourcesEventArgs.CheckForSourcesEventType.CheckForSourcesError, events);
                Assert.Equal(2, device.NumberOfSources);
                var files = device.FileList.Cast<string>().Select(Path.GetFileName).OrderBy(n => n).ToArray();
                Assert.Equal(new[] { "first.jpg", "second.png" }, files);
            }));
        }

        // A phone sends a picture and a file that is no picture to the kiosk's wireless capture device: while its
        // server runs, each arrival raises the receive request; the picture completes, the other is refused as an
        // image format error; the device then gives the picture as its source.
        [Fact]
        public void WirelessCaptureDeviceReceivesAPhonesPictureAndRefusesOtherFiles()
        {
            InFreshDomain(() => Run(() =>
            {
                var device = (Velneto.RetailPlatform.WirelessCapture.WirelessCapture)DeviceManager.Instance.GetDevice("WIRELESSDEVICECAPTURE");
                DeviceManager.Instance.InitDevices();
                var requests = new List<string>();
                var completed = new List<string>();
                var errors = new List<ErrorType>();
                var bothDone = new CountdownEvent(2);
                device.WirelessObjectReceiveRequest += (type, name) => { lock (requests) requests.Add(name); };
                device.WirelessObjectReceiveComplete += (type, name) => { completed.Add(name); bothDone.Signal(); };
                device.WirelessObjectError += (type, error, name) => { errors.Add(error); bothDone.Signal(); };
                device.StartServer();
                try
                {
                    WriteImage(Path.Combine(device.ReceiveFolder, "phone.jpg"), ImageFormat.Jpeg);
                    File.WriteAllText(Path.Combine(device.ReceiveFolder, "contact.vcf"), "no picture");
                    Assert.True(bothDone.Wait(30000), "the device did not take both files");
                }
                finally
                {
                    device.StopServer();
                }

                Assert.Equal(new[] { "contact.vcf", "phone.jpg" }, requests.OrderBy(n => n).ToArray());
                Assert.Equal(new[] { "phone.jpg" }, completed);
                Assert.Equal(new[] { (int)ErrorType.IMAGE_FORMAT }, errors.Select(e => (int)e).ToArray());
                CheckForSources(device);
                Assert.Equal(1, device.NumberOfSources);
            }));
        }

        // The file patterns the device is given decide which pictures it takes.
        [Fact]
        public void FileFiltersLimitThePicturesFound()
        {
            InFreshDomain(() => Run(() =>
            {
                var folder = PathAccessor.Qualify("{file-import-local-path}");
                Directory.CreateDirectory(folder);
                WriteImage(Path.Combine(folder, "first.jpg"), ImageFormat.Jpeg);
                WriteImage(Path.Combine(folder, "second.png"), ImageFormat.Png);

                var device = (IFileCaptureDevice)DeviceManager.Instance.GetDevice(FolderDevice);
                DeviceManager.Instance.InitDevices();
                device.FileFilters = "*.png";
                CheckForSources(device);

                Assert.Equal(1, device.NumberOfSources);
                Assert.Equal("second.png", Path.GetFileName((string)device.FileList[0]));
            }));
        }

        // Without its folder the device has no media: a search reports an error, ends, and finds nothing.
        [Fact]
        public void FolderCaptureDeviceWithoutItsFolderReportsAnErrorAndNoSources()
        {
            InFreshDomain(() => Run(() =>
            {
                var device = (IFileCaptureDevice)DeviceManager.Instance.GetDevice(FolderDevice);
                DeviceManager.Instance.InitDevices();
                Assert.False(device.IsMediaLoaded);
                var events = CheckForSources(device);

                Assert.Contains(CheckForSourcesEventArgs.CheckForSourcesEventType.CheckForSourcesError, events);
                Assert.Equal(CheckForSourcesEventArgs.CheckForSourcesEventType.CheckForSourcesComplete, events.Last());
                Assert.Equal(0, device.NumberOfSources);
            }));
        }

        // A receipt printed through ReceiptPrinterDeviceBase goes out through the printer's port (here a file),
        // and the printer reports the receipt's end as a success.
        [Fact]
        public void ReceiptPrinterPrintsThePagesIntoItsOutputFile()
        {
            InFreshDomain(() => Run(() =>
            {
                var printer = (IReceiptPrinterDevice)DeviceManager.Instance.GetDevice(ReceiptPrinter);
                var progress = new List<ProgressEventType>();
                printer.OnReceiptDeviceProgress += (sender, e) => progress.Add(e.EventType);

                Assert.True(printer.PrintPages(new object[] { "VELNETO KIOSK\nOrder 42\n", "Thank you\n" }));

                var output = Directory.GetFiles(PathAccessor.Qualify("{device-output}"), "commport*.bin").Single();
                var printed = Encoding.ASCII.GetString(File.ReadAllBytes(output));
                Assert.Contains("Order 42", printed);
                Assert.Contains("Thank you", printed);
                Assert.Equal(ProgressEventType.ReceiptEnd_Success, progress.Last());
            }));
        }

        // A disabled device is not given out (nor among the devices of its type) until it is enabled again.
        [Fact]
        public void ADisabledDeviceIsNotGivenOutUntilEnabled()
        {
            InFreshDomain(() => Run(() =>
            {
                var manager = DeviceManager.Instance;
                Assert.True(manager.DisableDevice(ReceiptPrinter));

                Assert.Null(manager.GetDevice(ReceiptPrinter));
                Assert.Empty(manager.GetDevices(typeof(IReceiptPrinterDevice)));
                Assert.Contains(ReceiptPrinter, manager.DeviceNamesNotEnabled);
                Assert.NotNull(manager.GetDeviceNotEnabled(ReceiptPrinter));

                Assert.True(manager.EnableDevice(ReceiptPrinter));
                Assert.NotNull(manager.GetDevice(ReceiptPrinter));
            }));
        }

        // A device whose class is not there is left out; the others are made and initialised.
        [Fact]
        public void ADeviceWhoseClassIsMissingIsLeftOut()
        {
            InFreshDomain(() => Run(() =>
            {
                Assert.True(Cfg.SetString(@"DeviceManager\GHOSTDEVICE", "Class", "Velneto.RetailPlatform.NoSuchDevice, Velneto"));
                var events = new List<DeviceManagerEventArgs>();
                DeviceManager.Instance.DeviceManagerEvent += (sender, e) => events.Add(e);
                DeviceManager.Instance.InitDevices();

                Assert.Null(DeviceManager.Instance.GetDevice("GHOSTDEVICE"));
                Assert.DoesNotContain("GHOSTDEVICE", DeviceManager.Instance.DeviceNames);
                Assert.DoesNotContain(events, e => e.DeviceName == "GHOSTDEVICE");
                Assert.Contains(events, e => e.EventType == DeviceManagerEventArgs.DeviceManagerEventType.DeviceStatus && e.DeviceName == FolderDevice);
            }));
        }
    
        // Alarms (225): an alarm raised in the kiosk (AlarmGenerator, as its devices raise them) joins the system alarm
        // collection; the alarm monitor hands it to the handler the AlarmSettings name for its number.
        public class RecordingAlarmHandler : IGenericAlarmHandler
        {
            public static readonly List<string> Handled = new List<string>();
            IEpxAlarm alarm;
            public void SetAlarmObject(IEpxAlarm alarmObj) { alarm = alarmObj; }
            public void HandleAlarm() { lock (Handled) Handled.Add(GetType().Name + " " + AlarmNumber); }
            public string AlarmNumber { get { return (string)alarm.get_value("number"); } }
            public string AlarmMessage { get { return null; } }
            public string[] AlarmChoices { get { return new string[0]; } }
            public int AlarmChoiceIndex { get; set; }
        }

        public class SpecificAlarmHandler : RecordingAlarmHandler
        {
        }

        static void WaitForHandled(int count)
        {
            for (int i = 0; i < 200; i++)
            {
                lock (RecordingAlarmHandler.Handled)
                    if (RecordingAlarmHandler.Handled.Count >= count) return;
                Thread.Sleep(50);
            }
        }

        // A receipt printer's alarm reaches the handler set for its number group; once cleared it leaves the system
        // alarm collection and the monitor tells of it.
        [Fact]
        public void ARaisedAlarmGoesToItsHandlerAndLeavesWhenCleared()
        {
            InFreshDomain(() => Run(() =>
            {
                Assert.True(Cfg.SetString(@"AlarmSettings\Alarms\11-*", "AlarmHandlerName", typeof(RecordingAlarmHandler).AssemblyQualifiedName));
                var monitor = AlarmMonitor.Instance;
                monitor.LaunchAlarmHandler();
                var cleared = new List<object>();
                monitor.AlarmCleared += (sender, e) => cleared.Add(sender);

                var generator = AlarmGenerator.Create("ReceiptPrinter", "ReceiptPrinter", "ReceiptPrinter");
                generator.raiseAlarm("11-56", tagAlarmClass.kOperatorAlarmClass);
                WaitForHandled(1);

                Assert.Equal(new[] { "RecordingAlarmHandler 11-56" }, RecordingAlarmHandler.Handled);
                var sysAlarms = new EpxSystemAlarmCollectionClass();
                Assert.Equal(1, sysAlarms.Count);
                var alarm = (IEpxAlarm)sysAlarms.get_Alarm(1);
                alarm.Clear();

                Assert.Equal(0, sysAlarms.Count);
                Assert.True(SpinWait.SpinUntil(() => cleared.Count > 0, 10000));   // the clear is told from another thread
                Assert.Same(alarm, cleared.Single());
            }));
        }

        // The setting of an alarm's own number wins over its number group's, which wins over the default; a
        // non-blocking alarm does not wait for the one before it to clear.
        [Fact]
        public void AnAlarmsOwnSettingWinsOverItsGroupsSetting()
        {
            InFreshDomain(() => Run(() =>
            {
                Assert.True(Cfg.SetString(@"AlarmSettings\Alarms\11-*", "AlarmHandlerName", typeof(RecordingAlarmHandler).AssemblyQualifiedName));
                Assert.True(Cfg.SetString(@"AlarmSettings\Alarms\11-56", "AlarmHandlerName", typeof(SpecificAlarmHandler).AssemblyQualifiedName));
                Assert.True(Cfg.SetString(@"AlarmSettings", "DefaultNonBlocking", "true"));
                AlarmMonitor.Instance.LaunchAlarmHandler();

                var generator = AlarmGenerator.Create("ReceiptPrinter", "ReceiptPrinter", "ReceiptPrinter");
                generator.raiseAlarm("11-56", tagAlarmClass.kOperatorAlarmClass);
                WaitForHandled(1);
                generator.raiseAlarm("11-52", tagAlarmClass.kOperatorAlarmClass);
                WaitForHandled(2);

                Assert.Contains("SpecificAlarmHandler 11-56", RecordingAlarmHandler.Handled);
                Assert.Contains("RecordingAlarmHandler 11-52", RecordingAlarmHandler.Handled);
                Assert.DoesNotContain("RecordingAlarmHandler 11-56", RecordingAlarmHandler.Handled);
            }));
        }

        // A fatal printer alarm takes its printer out of the product catalog's destinations until the alarm clears.
        [Fact]
        public void AFatalPrinterAlarmMakesItsPrinterABadDestinationUntilCleared()
        {
            InFreshDomain(() => Run(() =>
            {
                Assert.True(Cfg.SetString("AlarmPrinterFatalValues", "fatal-alarm-list", "PRN01-*"));
                Assert.True(Cfg.SetString(@"AlarmSettings\Alarms\PRN01-*", "AlarmHandlerName", typeof(RecordingAlarmHandler).AssemblyQualifiedName));
                Assert.True(Cfg.SetString(@"AlarmSettings", "DefaultNonBlocking", "true"));
                AlarmMonitor.Instance.LaunchAlarmHandler();

                AlarmGenerator.Create("Printer", "Printer1", "Printer").raiseAlarm("PRN01-3", tagAlarmClass.kServiceAlarmClass);
                AlarmGenerator.Create("Printer", "Printer2", "Printer").raiseAlarm("PRN02-3", tagAlarmClass.kServiceAlarmClass);
                WaitForHandled(1);

                Assert.Equal(new[] { "Printer1" }, new AlarmPrinterFatalHelper().Load());
                ((IEpxAlarm)new EpxSystemAlarmCollectionClass().get_Alarm(1)).Clear();
                Assert.True(SpinWait.SpinUntil(() => new AlarmPrinterFatalHelper().Load().Count == 0, 10000));   // told from another thread
            }));
        }

        // The status lights (044 StatusLightSupport) on a light tower that answers: the running light, which two others
        // take precedence over, keeps its own status while they go on and off, off or on.
        public class HealthyLightTower : Velneto.RetailPlatform.LightTower.LightTowerDevice
        {
            public override bool DeviceHealthy { get { return true; } }
        }

        [Fact]
        public void ALightTwoOthersTakePrecedenceOverKeepsItsStatusWhileTheyGoOnAndOff()
        {
            InFreshDomain(() => Run(() =>
            {
                const string lights = @"AppObjectsSettings\StatusLightSettings";
                Assert.True(Cfg.SetString(@"DeviceManager\LIGHTTOWERDEVICE", "Class", typeof(HealthyLightTower).AssemblyQualifiedName));
                Assert.True(Cfg.SetBool(lights, "Enabled", true));
                foreach (var light in new[] { "SystemIsRunning", "OrderFulfillment", "OrderNeedsAttention" })
                    Assert.True(Cfg.SetBool(lights + "\\" + light, "StatusOptionEnabled", true));
                Assert.True(Cfg.SetString(lights + @"\OrderFulfillment", "HasPrecedenceOver", "SystemIsRunning"));
                Assert.True(Cfg.SetString(lights + @"\OrderNeedsAttention", "HasPrecedenceOver", "SystemIsRunning"));
                Assert.NotNull(DeviceManager.Instance.GetDevice("LIGHTTOWERDEVICE"));
                var status = Velneto.PM.AppObjects.StatusLightSupport.Instance;

                foreach (var running in new[] { false, true })
                {
                    status.SystemIsRunning = running;
                    status.OrderFulfillmentInProgress = true;
                    status.OrderNeedsAttention = true;
                    Assert.Equal(running, status.SystemIsRunning);
                    status.OrderNeedsAttention = false;
                    Assert.Equal(running, status.SystemIsRunning);
                    status.OrderFulfillmentInProgress = false;
                    Assert.Equal(running, status.SystemIsRunning);
                }
            }));
        }
    }
}
