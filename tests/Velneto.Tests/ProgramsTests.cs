using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Velneto.Tests
{
    [CollectionDefinition("ProgramConsole", DisableParallelization = true)]
    public class ProgramConsoleCollection { }

    // The small programs: each test goes through the program's own code in its exe.
    // They read what the programs print, so they run alone.
    [Collection("ProgramConsole")]
    public class ProgramsTests
    {
        static object Call(string assembly, string type, string method, params object[] args)
        {
            var t = Assembly.Load(assembly).GetType(type, true);
            var m = t.GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            try { return m.Invoke(null, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        static string TempDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "programs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void ModTxtReplacesEveryOccurrenceIgnoringCaseAndRefusesTooFewArguments()
        {
            var file = Path.Combine(TempDir(), "t.txt");
            File.WriteAllText(file, "Hello World\r\nsecond hello\r\n");
            Assert.Equal(0, Call("ModTxt", "ModTxt.ModTxt", "Main", (object)new[] { file, "hello", "bye", "/A" }));
            Assert.Equal("bye World\r\nsecond bye\r\n", File.ReadAllText(file));
            Assert.Equal(-1, Call("ModTxt", "ModTxt.ModTxt", "Main", (object)new[] { file }));
        }

        // A file without a byte order mark keeps its other characters, UTF-8 or ANSI, when ModTxt edits it.
        [Fact]
        public void ModTxtKeepsTheNonAsciiCharactersOfAFileWithoutAByteOrderMark()
        {
            var file = Path.Combine(TempDir(), "t.txt");
            var text = new System.Text.UTF8Encoding(false).GetBytes("Hello World, caf\u00e9 \u20ac\r\n");
            File.WriteAllBytes(file, text.Concat(new byte[] { 0x63, 0x61, 0x66, 0xe9, 0x0d, 0x0a }).ToArray());   // then an ANSI line
            Assert.Equal(0, Call("ModTxt", "ModTxt.ModTxt", "Main", (object)new[] { file, "World", "Earth" }));
            var edited = new System.Text.UTF8Encoding(false).GetBytes("Hello Earth, caf\u00e9 \u20ac\r\n");
            Assert.Equal(edited.Concat(new byte[] { 0x63, 0x61, 0x66, 0xe9, 0x0d, 0x0a }), File.ReadAllBytes(file));
        }

        [Fact]
        public void WifiDriverInstallerSeesWifiBridgingOnlyWhenStartupStartsNat32()
        {
            var dir = TempDir();
            var startup = Path.Combine(dir, "Startup.xml");
            File.WriteAllText(startup, "<Startup><Start path=\"C:\\NAT32v2\\nat32.exe\" params=\"c IFN1.ini\" /></Startup>");
            Assert.Equal(true, Call("WifiDriverInstaller", "RallaNex.WifiDriverInstaller.Program", "IsWifiBridgingInstalled", startup));
            Assert.Equal(false, Call("WifiDriverInstaller", "RallaNex.WifiDriverInstaller.Program", "IsWifiBridgingInstalled", Path.Combine(dir, "none.xml")));
        }

        [Fact]
        public void InstallNotifierCopiesTheFailureAndItsCodeToTheHostFolder()
        {
            var host = TempDir();
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InstallNotifierSettings.xml"),
                "<Configuration><Key Name=\"Private\"><Value Name=\"RemoteHostFolder\">" + host + "</Value></Key></Configuration>");
            Assert.True(new MhuLib.Notifier(false, "E123").copyToRemoteHost());
            var lines = File.ReadAllLines(Path.Combine(host, "MHU_InstallResult_" + Environment.MachineName + ".txt"));
            Assert.Contains("Result=Failure", lines);
            Assert.Contains("Error=E123", lines);
        }

        [Fact]
        public void MhuLauncherPrintsTheSha1OfAFile()
        {
            var file = Path.Combine(TempDir(), "f.txt");
            File.WriteAllText(file, "hello\n");
            var text = Output(() => Call("MhuLauncher", "MhuLauncher.Program", "Main", (object)new[] { "-hf", file }));
            Assert.Equal("F572D396FAE9206628714FB2CE00F72E94F2258F", text.Trim());
        }

        // Outside its launch hours MhuLauncher has PhantomKioskMgr (285) ping the kiosks of its ping-failure file
        // (C:\Temp\MHU_PingFailInfo.txt, on Linux a file of that name in the current folder) whose last heartbeat
        // is older than the check interval (6 hours); one that answers gets today's heartbeat.
        [Fact]
        public void PhantomKioskHeartbeatCheckRenewsTheHeartbeatOfAKioskThatAnswersItsPing()
        {
            var dir = TempDir();
            var infoFile = Path.Combine(dir, "C:\\Temp\\MHU_PingFailInfo.txt");
            var sevenHoursAgo = DateTime.Now.AddHours(-7);
            File.WriteAllText(infoFile, "localhost|" + sevenHoursAgo + "|2|" + sevenHoursAgo + Environment.NewLine);
            var saved = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try { new MhuLib.PhantomKioskMgr().HeartbeatCheck(); }
            finally { Environment.CurrentDirectory = saved; }
            var fields = File.ReadAllText(infoFile).Trim().Split('|');
            Assert.Equal(new[] { "localhost", sevenHoursAgo.ToString(), "2" }, new[] { fields[0], fields[1], fields[2] });
            Assert.True(DateTime.Now - DateTime.Parse(fields[3]) < TimeSpan.FromMinutes(5));
        }

        static string Output(Action body)
        {
            var output = new StringWriter();
            var saved = Console.Out;
            Console.SetOut(output);
            try { body(); }
            finally { Console.SetOut(saved); }
            return output.ToString();
        }

        [Fact]
        public void NetSpeedTestTimesTwoPingsOfThisMachineAndRatesThem()
        {
            var text = Output(() => Call("NetSpeedTest", "NetSpeedTest.NetSpeedTest", "Main", (object)new[] { "ping", "127.0.0.1", "2" }));
            Assert.Contains("Pinging 127.0.0.1...", text);
            Assert.Matches(@"127\.0\.0\.1: average connection speed \(2\) times is \d+ms: (GOOD|BAD)", text);
        }

        [Fact]
        public void NetSpeedTestAnswersAnUnknownCommandWithItsUsage()
        {
            var text = Output(() => Call("NetSpeedTest", "NetSpeedTest.NetSpeedTest", "Main", (object)new[] { "upload" }));
            Assert.Contains("Usage: NetSpeedTest [ping RBM|SOLRERIO|Cumulus|<address>] | [download] [<count>]", text);
            Assert.DoesNotContain("Pinging", text);
        }

        [Fact]
        public void PrepForShutdownInTaskModeWritesTheCompletionFileTheSchedulingRunWaitsFor()
        {
            // the code names C:\temp\PrepForShutdownComplete.tmp; on Linux that is one file of that name in the current folder
            var dir = TempDir();
            var saved = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try { Call("PrepForShutdown", "PrepForShutdown.PrepForShutdown", "Main", (object)new[] { "task" }); }
            finally { Environment.CurrentDirectory = saved; }
            Assert.True(File.Exists(Path.Combine(dir, "C:\\temp\\PrepForShutdownComplete.tmp")));
        }

        // MultiHeadUpgrader /rbmupdate fatal REASON writes the RBM status of a failed upgrade (C:\temp\..., on Linux a
        // file of that name in the current folder) and shows no window.
        [Fact]
        public void MultiHeadUpgraderWritesTheRbmStatusOfAFailedUpgrade()
        {
            var dir = TempDir();
            var start = new System.Diagnostics.ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MultiHeadUpgrader.exe") + "\" /rbmupdate fatal DiskFull")
            {
                UseShellExecute = false,
                WorkingDirectory = dir,
            };
            start.EnvironmentVariables.Remove("CATAPULT_HOME");
            using (var program = System.Diagnostics.Process.Start(start))
                Assert.True(program.WaitForExit(60000));
            System.Xml.Linq.XDocument status;
            using (var file = File.OpenRead(Assert.Single(Array.FindAll(Directory.GetFiles(dir), f => Path.GetFileName(f).StartsWith("C:\\temp\\MultiHeadUpgradeStatusUpdate_")))))
                status = System.Xml.Linq.XDocument.Load(file);
            var state = status.Root.Element("component").Element("state");
            Assert.Equal("ZALSALIO.MultiHeadUpgrade_Fatal", (string)state.Attribute("code"));
            Assert.Contains(state.Elements("parameter"), p => (string)p.Attribute("code") == "message_text" && (string)p.Attribute("value") == "DiskFull");
        }

        // CradleUsb asks the Cradlepoint router at the address given for its product info (a stand-in router here).
        [Fact]
        public void CradleUsbPrintsTheProductInfoTheRouterAnswers()
        {
            var router = new System.Net.HttpListener();
            router.Prefixes.Add("http://localhost:8767/api/");
            router.Start();
            string asked = null;
            var answering = new System.Threading.Thread(() =>
            {
                System.Net.HttpListenerContext context;
                try { context = router.GetContext(); }
                catch (Exception) { return; }
                asked = context.Request.Url.AbsolutePath;
                var answer = System.Text.Encoding.UTF8.GetBytes("{\"data\":{\"product_name\":\"IBR900\"}}");
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }) { IsBackground = true };
            answering.Start();
            try
            {
                var text = Output(() => Call("CradleUsb", "Velneto.RetailPlatform.NetworkingEquipment.CradleTest", "Main", (object)new[] { "localhost:8767" }));
                Assert.True(answering.Join(10000));
                Assert.Equal("/api/status/product_info", asked);
                Assert.Contains("productInfo={\"data\":{\"product_name\":\"IBR900\"}}", text);
            }
            finally { router.Close(); }
        }

        // A domain of its own whose app.config is the file given (its folder is the domain's data "dir").
        static void WithAppConfig(string configFile, CrossAppDomainDelegate body)
        {
            var setup = AppDomain.CurrentDomain.SetupInformation;
            setup.ConfigurationFile = configFile;
            var domain = AppDomain.CreateDomain("appconfig-" + Guid.NewGuid().ToString("N"), null, setup);
            try
            {
                domain.SetData("dir", Path.GetDirectoryName(configFile));
                domain.DoCallBack(body);
                var failure = domain.GetData("failure") as string;
                Assert.True(failure == null, failure);
            }
            finally { FreshDomain.Unload(domain); }
        }

        static void Run(Action body)
        {
            try { body(); }
            catch (Exception e) { AppDomain.CurrentDomain.SetData("failure", e.ToString()); }
        }

        // CreateDiagnosticLog's app.config (004; the program itself, CreateDiagnosticLog.exe, which the kiosk's
        // diagnostics button starts, is not in the tree): its creation log, what to gather and the files not to copy.
        static string WriteCreateDiagnosticLogConfig()
        {
            var dir = TempDir();
            var config = Path.Combine(dir, "CreateDiagnosticLog.exe.config");
            File.WriteAllText(config,
                "<configuration><configSections>" +
                "<section name=\"DiagnosticContents\" type=\"CreateDiagnosticLog.DiagnosticContentsConfigHandler, Velneto\" />" +
                "<section name=\"CopyFileFilter\" type=\"CreateDiagnosticLog.CopyFileFilterConfigHandler, Velneto\" />" +
                "</configSections>" +
                "<appSettings><add key=\"CreationLog\" value=\"" + Path.Combine(dir, "log.txt") + "\" /></appSettings>" +
                "<DiagnosticContents>" +
                "<item seq=\"2\" enabled=\"true\" type=\"file\" value=\"logs\" outfolder=\"Logs\" time=\"30\" postAction=\"delete\" />" +
                "<item seq=\"1\" enabled=\"true\" type=\"command\" value=\"ipconfig /all\" outfolder=\"Network\" />" +
                "<item seq=\"3\" enabled=\"false\" type=\"file\" value=\"old\" />" +
                "<item seq=\"four\" enabled=\"true\" type=\"file\" value=\"bad\" />" +
                "</DiagnosticContents>" +
                "<CopyFileFilter><file name=\"" + Path.Combine(dir, "big.dat") + "\" /></CopyFileFilter>" +
                "</configuration>");
            return config;
        }

        // CreateDiagnosticLog gathers the enabled items of its app.config's DiagnosticContents section in sequence order
        // and leaves out the files of its CopyFileFilter section; an item it cannot read is left out and logged.
        [Fact]
        public void CreateDiagnosticLogReadsItsEnabledItemsInSequenceOrderAndLogsAnUnreadableOne()
        {
            WithAppConfig(WriteCreateDiagnosticLogConfig(), () => Run(() =>
            {
                var dir = (string)AppDomain.CurrentDomain.GetData("dir");
                var items = ((ArrayList)ConfigurationManager.GetSection("DiagnosticContents")).Cast<CreateDiagnosticLog.DiagnosticContentItem>().ToArray();
                Assert.Equal(new[] { "1 command ipconfig /all Network 0 ", "2 file logs Logs 30 delete" },
                    items.Select(i => i.seqNumber + " " + i.itemType + " " + i.itemValue + " " + i.outFolder + " " + i.seconds + " " + i.postAction));
                var filter = (Hashtable)ConfigurationManager.GetSection("CopyFileFilter");
                Assert.Equal(new object[] { Path.Combine(dir, "big.dat") }, filter.Keys.Cast<object>().ToArray());
                Assert.Contains("Error parsing DiagnosticContent item -1 from app.config", File.ReadAllText(Path.Combine(dir, "log.txt")));
            }));
        }

        // After gathering an item CreateDiagnosticLog's delete post action removes its source, a file or a folder with
        // what it holds; a source that is not there is not deleted, and the creation log says so.
        [Fact]
        public void CreateDiagnosticLogsDeletePostActionRemovesTheSourceAndLogsAMissingOne()
        {
            WithAppConfig(WriteCreateDiagnosticLogConfig(), () => Run(() =>
            {
                var dir = (string)AppDomain.CurrentDomain.GetData("dir");
                File.WriteAllText(Path.Combine(dir, "a.log"), "a");
                Directory.CreateDirectory(Path.Combine(dir, "dumps"));
                File.WriteAllText(Path.Combine(dir, "dumps", "b.dmp"), "b");
                Assert.True(CreateDiagnosticLog.PostActions.DeleteSourceFile(Path.Combine(dir, "a.log")));
                Assert.True(CreateDiagnosticLog.PostActions.DeleteSourceFile(Path.Combine(dir, "dumps"), true));
                Assert.False(File.Exists(Path.Combine(dir, "a.log")) || Directory.Exists(Path.Combine(dir, "dumps")));
                Assert.False(CreateDiagnosticLog.PostActions.DeleteSourceFile(Path.Combine(dir, "gone.log")));
                Assert.Contains(Path.Combine(dir, "gone.log") + " not found", File.ReadAllText(Path.Combine(dir, "log.txt")));
            }));
        }

        // ExtractPerformanceLogEntries (009; its form is not in the tree) reads the performance entries of one event
        // source from an event log saved as text (newest first; an entry ends with the line after its "pid" line) and
        // tables them oldest first: each one's time from the first, and an End entry's time since its Start.
        [Fact]
        public void ExtractPerformanceLogEntriesTablesTheEntriesOfASourceWithTheirElapsedTimes()
        {
            var log = Path.Combine(TempDir(), "perf.txt");
            File.WriteAllLines(log, new[]
            {
                "12/13/2026\t01:00:03\tVelnetoPerf\tperf~35000000~End~Render~orderId=5~productId=-1~miscId=-1~Thumbs~done pid=7",
                "data",
                "12/13/2026\t01:00:02\tOtherSource\tsomething else",
                "12/13/2026\t01:00:01\tVelnetoPerf\tperf~10000000~Start~Render~orderId=5~productId=-1~miscId=-1~Thumbs~begin pid=7",
                "data",
            });
            var table = new ExtractPerformanceLogEntries.LogEntryTable { TheTableName = "Perf", ColumnHeadings = new[] { "Time", "TimeInterval", "EventType", "OrderID", "ProdID", "Task", "Elapsed Time" } };
            table.CreateDataTable();
            table.LoadDataTable(ExtractPerformanceLogEntries.LogEntry.ReadLogEntries("VelnetoPerf", log));
            Assert.Equal(2, table.TheDataTable.Rows.Count);
            Assert.Equal(new object[] { 1, "01:00:01", "00:00:00", "Start", "5", "", "Thumbs", "" }, table.TheDataTable.Rows[0].ItemArray);
            Assert.Equal(new object[] { 2, "01:00:03", "00:00:02.5000000", "End", "5", "", "Thumbs", "00:00:02.5000000" }, table.TheDataTable.Rows[1].ItemArray);
        }

        // A log saved by the newer event viewer starts with its column headings ("Level...") and has the date and the
        // time in one column.
        [Fact]
        public void ExtractPerformanceLogEntriesSplitsTheDateAndTimeOfANewerEventViewersLog()
        {
            var log = Path.Combine(TempDir(), "perf.txt");
            File.WriteAllLines(log, new[]
            {
                "Level\tDate and Time\tSource\tEvent ID\tTask Category",
                "Information\t12/13/2026 01:00:01\tVelnetoPerf\tperf~10000000~Start~Render~orderId=5~productId=-1~miscId=-1~Thumbs~begin pid=7",
                "data",
            });
            var entry = Assert.Single(ExtractPerformanceLogEntries.LogEntry.ReadLogEntries("VelnetoPerf", log));
            Assert.Equal(new[] { "12/13/2026", "01:00:01", "Start", "Render" }, new[] { entry.Date, entry.Time, entry.EventType, entry.Component });
        }

        // The PKUpload tool (291; the tool itself is not in the tree) reads its settings from its config file, an
        // entry by its path under <configuration> (the upload server's address from the registry first: none here).
        [Fact]
        public void PKUploadConfigReaderReadsTheEntriesOfItsConfigFile()
        {
            var file = Path.Combine(TempDir(), "PKUpload.config");
            File.WriteAllText(file, "<configuration><Upload><ServerEndpoint>http://localhost/upload</ServerEndpoint><Retries>3</Retries></Upload></configuration>");
            var config = PKUpload.ConfigReader.GetConfigReader(file);
            Assert.Equal(new[] { "http://localhost/upload", "3", "" }, new[] { config["Upload/ServerEndpoint"], config["Upload/Retries"], config["Upload/None"] });
        }

        // The sample CRIB client (305; its form is not in the tree) writes an order's lines in ISI XML: a product's line
        // with its code, SKU, attributes, quantity, its pictures by asset id (an asset gets the next id the first time a
        // line uses it) with their cropping and rotation, and its price with the tax added; a charge's line is special
        // and not printed. The assets go in as items by their ids.
        [Fact]
        public void SampleCribClientWritesTheOrderLinesOfAProductWithItsAssetsAndOfACharge()
        {
            var photo = new SampleCRIBClient.Asset("/photos/beach.jpg");
            var product = new SampleCRIBClient.Product("4x6", 2, "Print", "SKU1", 1.5m, false,
                new BindingList<SampleCRIBClient.ProductAttribute> { new SampleCRIBClient.ProductAttribute("Finish", SampleCRIBClient.ProductAttributeDataType.String, "Glossy") });
            product.Assets.Add(new SampleCRIBClient.AssetReference(photo) { rotationSpecified = true, rotation = 90, croppingSpecified = true, x1 = 0, w = 100, croppingEnabled = SampleCRIBClient.CroppingEnabledOption.option_YES });
            product.Assets.Add(new SampleCRIBClient.AssetReference(photo));
            var used = new List<SampleCRIBClient.Asset>();
            var line = product.CreateOrderLine(0, true, true, Velneto.RetailPlatform.ISIXML.CurrencyType.USD, 10m, used);
            Assert.Equal(new[] { "OrderLine_0", "4x6", "Print", "SKU1", "2", "Finish=Glossy" },
                new[] { line.OrderLineID, line.ProductCode.Value, line.ProductCode.Description, line.AdditionalProductCode[0].ProductCode, line.Quantity, line.ProductAttributes[0].Key + "=" + line.ProductAttributes[0].Value });
            Assert.Equal(new[] { "Asset_0", "Asset_0" }, line.AssetItem.Select(a => a.AssetID));
            Assert.Equal(new[] { "YES", "0", "100", null }, new[] { line.AssetItem[0].AssetLabCropping.croppingType, line.AssetItem[0].AssetLabCropping.x1, line.AssetItem[0].AssetLabCropping.w, line.AssetItem[0].AssetLabCropping.y1 });
            Assert.Equal(Velneto.RetailPlatform.ISIXML.AssetRotationType.Rotation_90CW, line.AssetItem[0].AssetRotation);
            Assert.Equal(new[] { 3.00m, 1.650m, 3.300m }, new[] { line.Priceable.Pricing.SubTotal, line.Priceable.Pricing.TotalEach, line.Priceable.Pricing.Total });
            var item = Assert.Single(used).CreateAssetItem();
            Assert.Equal(new[] { "Asset_0", "IMAGE", "Asset_0.jpg" }, new[] { item.AssetID, item.TypeOfAsset.Value, item.AssetURL[0].URL });
            var charge = new SampleCRIBClient.Charge("Shipping", "SHIP", 1, 4.99m).CreateOrderLine(1, true, false, Velneto.RetailPlatform.ISIXML.CurrencyType.USD, 0m, used);
            Assert.Equal(new object[] { Velneto.RetailPlatform.ISIXML.ProductTypeType.Special, false, "charge", 4.99m, true },
                new object[] { charge.ProductType, charge.Printable, charge.ProductCode.Value, charge.Priceable.Pricing.Total, charge.Priceable.Pricing.TotalEachSpecified });
        }

        [Fact]
        public void ZipItPutsTheNamedFilesInANewArchive()
        {
            var dir = TempDir();
            File.WriteAllText(Path.Combine(dir, "a.txt"), "first");
            File.WriteAllText(Path.Combine(dir, "b.txt"), "second");
            var zip = Path.Combine(dir, "out.zip");
            Call("ZipIt", "Zipit.Zipit", "Main", (object)new[] { zip, Path.Combine(dir, "a.txt"), Path.Combine(dir, "b.txt") });
            using (var archive = System.IO.Compression.ZipFile.OpenRead(zip))
            {
                Assert.Equal(2, archive.Entries.Count);
                Assert.Equal("second", new StreamReader(archive.GetEntry(archive.Entries[1].FullName).Open()).ReadToEnd());
            }
        }
    }
}
