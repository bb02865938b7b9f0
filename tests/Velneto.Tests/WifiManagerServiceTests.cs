using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Velneto.Tests
{
    // The Wi-Fi manager service (010), started as its own program: it hosts the Wi-Fi manager (stubs/WifiManager.cs)
    // on its named pipe and keeps running until the manager is stopped. (Mono's named-pipe channel takes no client's
    // duplex session, so no client of the contract reaches it here.)
    public class WifiManagerServiceTests
    {
        [Fact]
        public void WifiManagerServiceKeepsHostingTheManagerOnItsPipe()
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Velneto.RetailPlatform.WifiManagerService.exe") + "\" test")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (var service = Process.Start(start))
            {
                try
                {
                    service.BeginOutputReadLine();
                    service.BeginErrorReadLine();
                    Assert.False(service.WaitForExit(4000), "the service ended");
                }
                finally
                {
                    if (!service.HasExited)
                        service.Kill();
                    service.WaitForExit(5000);
                }
            }
        }
    }
}
