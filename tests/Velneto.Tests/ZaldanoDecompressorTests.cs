using System;
using System.IO;
using System.Linq;
using RpWorkerWrapper;
using Velneto.RetailPlatform.BusinessObjects;
using Xunit;

namespace Velneto.Tests
{
    // The order massager worker's ZaldanoProductDecompressor task (301, RpOrderMassagerWorker.xml): it extracts an
    // order's zaldano (DigiSpec) bundle into the order's products from the bundle's folder (SpecFileName) and its pages PDF.
    [Collection("SystemBase")]
    public class ZaldanoDecompressorTests
    {
        static void InKioskSystemBase(CrossAppDomainDelegate body)
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            var source = Path.Combine(dir.FullName, "apps", "PMKiosk", "systembase");
            var target = Path.Combine(Path.GetTempPath(), "zaldano-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(target, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            var old = Environment.GetEnvironmentVariable("SYSTEMBASE");
            Environment.SetEnvironmentVariable("SYSTEMBASE", target);
            var domain = AppDomain.CreateDomain("zaldano-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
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
                try { Directory.Delete(target, true); } catch (IOException) { }
            }
        }

        // The task (from the shipped settings) passes an order without a zaldano bundle; the task of an order that is not in the database fails
        // (the worker reports it, so that the order flow sends its order-finalization-failed message).
        [Fact]
        public void TheTaskLeavesAnOrderWithoutABundleAndFailsAMissingOrder()
        {
            InKioskSystemBase(() =>
            {
                try
                {
                    var wrapper = new WorkerWrapper("RpOrderMassagerWorker.RpOrderMassagerWorker, Velneto");
                    wrapper.InitComponent("");
                    int reason;

                    object plainId;
                    var plain = (IRow)new BOFactory().CreateBO("Order", out plainId);
                    ((IProductCollection)plain.GetChild("ProductCollection")).AddRow()["productIdentifier"] = "4x6";
                    plain.Update(true);
                    plain.Dispose();
                    Assert.True(wrapper.DoTask((int)plainId, "ZaldanoProductDecompressor", 1, TimeSpan.FromSeconds(10), out reason));

                    Assert.False(wrapper.DoTask(999999, "ZaldanoProductDecompressor", 1, TimeSpan.FromSeconds(10), out reason));
                }
                catch (Exception e)
                {
                    AppDomain.CurrentDomain.SetData("failure", e.ToString());
                }
            });
        }
    }
}
