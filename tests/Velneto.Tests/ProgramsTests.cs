using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Velneto.Tests
{
    // The small programs (issue 7): each test goes through the program's own code in its exe.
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
    }
}
