using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using RpWorkerWrapper;
using Velneto.RetailPlatform.BusinessObjects;
using Xunit;

namespace Velneto.Tests
{
    // Services, workers and the remaining tools (issue 23). The workers run in the worker wrapper the way the order
    // flow runs them, on an order of the kiosk's DLX database (a copy of its system base, in a fresh AppDomain each,
    // since the business-object factory keeps its schema and connection for the life of a domain).
    [Collection("SystemBase")]
    public class ServicesHostTests
    {
        static string CopyOfKioskSystemBase()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            var source = Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase");
            var target = Path.Combine(Path.GetTempPath(), "services-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(target, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            return target;
        }

        static void InKioskSystemBase(CrossAppDomainDelegate body)
        {
            var target = CopyOfKioskSystemBase();
            var old = Environment.GetEnvironmentVariable("SYSTEMBASE");
            Environment.SetEnvironmentVariable("SYSTEMBASE", target);
            var domain = AppDomain.CreateDomain("services-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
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
                try { Directory.Delete(target, true); } catch (IOException) { }
            }
        }

        static void Run(Action body)
        {
            try { body(); }
            catch (Exception e) { AppDomain.CurrentDomain.SetData("failure", e.ToString()); }
        }

        static object NewOrder(string orderNumber)
        {
            object orderId;
            var order = (IRow)new BOFactory().CreateBO("Order", out orderId);
            if (orderNumber != null)
                order["orderNumber"] = orderNumber;
            order.Update(true);
            order.Dispose();
            return orderId;
        }

        // The misc setup worker's setup task gives an order without an order number the last four digits of its id.
        [Fact]
        public void MiscSetupWorkerNumbersAnOrderThatHasNoNumber()
        {
            InKioskSystemBase(() => Run(() =>
            {
                var orderId = NewOrder(null);
                var wrapper = new WorkerWrapper("RpMiscSetupWorker.RpMiscSetupWorker, Velneto");
                wrapper.InitComponent("");
                int reason;
                Assert.True(wrapper.DoTask((int)orderId, "MiscSetup", 1, TimeSpan.FromSeconds(10), out reason));
                var order = (IRow)new BOFactory().GetBO("Order", orderId);
                var id = orderId.ToString();
                Assert.EndsWith(id.Length < 4 ? id.PadLeft(4, '0') : id.Substring(id.Length - 4), (string)order["orderNumber"]);
            }));
        }

        // A worker that the wrapper did not initialize refuses the task with the wrapper's reason for that.
        [Fact]
        public void OrderMassagerWorkerRefusesATaskBeforeItIsInitialized()
        {
            var wrapper = new WorkerWrapper("RpOrderMassagerWorker.RpOrderMassagerWorker, Velneto");
            int reason;
            Assert.False(wrapper.DoTask(1, "MultiPageProductLengthFixer", 1, TimeSpan.FromSeconds(1), out reason));
            Assert.Equal((int)WorkerStatus.iNOTINITIALIZED, reason);
        }

        // The process launcher starts the command line it is given (the program, then its arguments) ...
        [Fact]
        public void ProcessLauncherStartsTheProgramWithItsArguments()
        {
            var file = Path.Combine(Path.GetTempPath(), "launched-" + Guid.NewGuid().ToString("N"));
            Launch("\"/bin/sh\" -c \"echo launched > " + file + "\"");
            for (int i = 0; i < 50 && !File.Exists(file); i++)
                System.Threading.Thread.Sleep(100);
            Assert.Equal("launched", File.ReadAllText(file).Trim());
        }

        // ... and refuses an empty one.
        [Fact]
        public void ProcessLauncherRefusesAnEmptyCommandLine()
        {
            var e = Assert.ThrowsAny<Exception>(() => Launch("   "));
            Assert.Equal("Empty command line string", e.Message);
        }

        // HttpProxyIPR, started as its own program, answers the IPR connector's connectivity check on the port of its
        // settings (config/sets/HttpProxyIPR.xml) while no phone session has been lost.
        [Fact]
        public void HttpProxyIPRAnswersTheConnectivityCheckOnItsPort()
        {
            var systemBase = CopyOfKioskSystemBase();
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HttpProxyIPR.exe") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.EnvironmentVariables["SYSTEMBASE"] = systemBase;
            using (var proxy = Process.Start(start))
            {
                try
                {
                    HttpStatusCode? status = null;
                    for (int i = 0; i < 100 && status == null && !proxy.HasExited; i++)
                    {
                        try
                        {
                            var request = (HttpWebRequest)WebRequest.Create("http://localhost:8765/Connector/ConnectivityCheck");
                            request.Timeout = 2000;
                            using (var response = (HttpWebResponse)request.GetResponse())
                                status = response.StatusCode;
                        }
                        catch (WebException) { Thread.Sleep(200); }
                    }
                    Assert.Equal(HttpStatusCode.OK, status);
                }
                finally
                {
                    if (!proxy.HasExited)
                        proxy.Kill();
                    proxy.WaitForExit(5000);
                    try { Directory.Delete(systemBase, true); } catch (IOException) { }
                }
            }
        }

        // The flow controller launches a service through the launcher's IEpxLaunch.Launch(name, command line).
        static void Launch(string commandLine)
        {
            var launcher = Activator.CreateInstance(Type.GetType("RpProcessLauncher.RpProcessLauncher, Velneto", true));
            try { launcher.GetType().GetMethod("Launch").Invoke(launcher, new object[] { "service", commandLine, null, null }); }
            catch (System.Reflection.TargetInvocationException e) { throw e.InnerException; }
        }
    }
}
