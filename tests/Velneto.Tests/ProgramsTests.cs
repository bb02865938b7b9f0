using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Velneto.Tests
{
    [CollectionDefinition("ProgramConsole", DisableParallelization = true)]
    public class ProgramConsoleCollection { }

    // The small programs (issue 7): each test goes through the program's own code in its exe.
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
