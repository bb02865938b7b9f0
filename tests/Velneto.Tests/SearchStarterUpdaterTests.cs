using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Velneto.Tests
{
    // SearchStarterUpdater (issue 23, 306), run as its own program: an argument that names none of its jobs is refused
    // with its usage and exit code 1, before it touches the DLX model.
    public class SearchStarterUpdaterTests
    {
        [Fact]
        public void SearchStarterUpdaterRefusesAnUnknownSwitchWithItsUsage()
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SearchStarterUpdater.exe") + "\" -r -x")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (var program = Process.Start(start))
            {
                var output = program.StandardOutput.ReadToEnd();
                Assert.True(program.WaitForExit(60000), "SearchStarterUpdater did not end");
                Assert.Equal(1, program.ExitCode);
                Assert.Contains("Usage: SearchStarterUpdater [-c]|[-r]|[-s]", output);
                Assert.DoesNotContain("Exception during execution", output);
            }
        }
    }
}
