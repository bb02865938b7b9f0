/*
 * Runs the configuration, path-token, logging and trace-log code against a system base folder that
 * each test writes itself. Each Cfg-based test makes a temporary folder; InFreshDomain then points
 * SYSTEMBASE at it, creates a new AppDomain, stores the folder under the domain data key "base"
 * and runs a static body there. Run catches whatever the body throws and stores it as "failure",
 * and InFreshDomain reads that back to fail the test. Bodies that use Cfg call WriteConfig first,
 * because the sets they touch exist only through the master files it writes. The trace-log test
 * alone runs in the test's own domain.
 */
using System;
using System.IO;
using System.Linq;
using Velneto.RetailPlatform.Config;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;
using Xunit;

// Mono's libgdiplus measures text through pango, which crashes the test host when two threads measure at once:
// the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Velneto.Tests
{
    /// <summary>
    /// CfgTests joins this collection, so its tests never run beside one another; each one changes
    /// SYSTEMBASE, which is shared by the whole process and all its domains.
    /// </summary>
    [CollectionDefinition("SystemBase", DisableParallelization = true)]
    public class SystemBaseCollection { }

    // Cfg, ConfigManager, PathAccessor and the logger over a system base the test writes.
    // SystemBaseFinder, PathAccessor and ConfigManager keep what they found for the life of an AppDomain,
    // so each test runs in a fresh AppDomain with SYSTEMBASE pointing at its own temporary folder.
    [Collection("SystemBase")]
    public class CfgTests
    {
        static string NewSystemBase()
        {
            // The "N" format gives 32 hex digits without dashes, so every test gets its own
            // folder; the config subfolder is made here because WriteConfig and Tokens write into
            // it directly.
            var dir = Path.Combine(Path.GetTempPath(), "systembase-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "config"));
            return dir;
        }

        // Runs body in a fresh AppDomain whose SYSTEMBASE is systemBase; fails with what the body threw.
        static void InFreshDomain(string systemBase, CrossAppDomainDelegate body)
        {
            // The previous value is kept so the finally block can put it back.
            var old = Environment.GetEnvironmentVariable("SYSTEMBASE");
            Environment.SetEnvironmentVariable("SYSTEMBASE", systemBase);
            // Passing the current SetupInformation lets the new domain load the test and library
            // assemblies from the same base folder.
            var domain = AppDomain.CreateDomain("cfg-" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // Set before DoCallBack, so Base already finds the folder when the body starts.
                domain.SetData("base", systemBase);
                domain.DoCallBack(body);
                // Run stores the exception text instead of letting it cross the domain boundary;
                // null means the body finished without throwing.
                var failure = domain.GetData("failure") as string;
                Assert.True(failure == null, failure);
            }
            finally
            {
                FreshDomain.Unload(domain);
                // Restoring a null value removes the variable, so SYSTEMBASE ends up as it was
                // before the test, even when the assert above failed.
                Environment.SetEnvironmentVariable("SYSTEMBASE", old);
            }
        }

        /// <summary>
        /// Reads the data of the current domain, so it gives the folder only inside a domain made
        /// by InFreshDomain; in the test's own domain it is null.
        /// </summary>
        static string Base => (string)AppDomain.CurrentDomain.GetData("base");

        static void Run(Action body)
        {
            // e.ToString() keeps the type, message and stack trace, all of which end up in the
            // assert message.
            try { body(); }
            catch (Exception e) { AppDomain.CurrentDomain.SetData("failure", e.ToString()); }
        }

        // The plainest working system base: pathaccessor.xml, master.xml with the Xml set type and two sets.
        static void WriteConfig()
        {
            var config = Path.Combine(Base, "config");
            // {config} maps to the config folder under the system base, and kiosk-dlls to the
            // folder holding the Cfg assembly, so that master.xml's {kiosk-dlls}\Velneto.dll
            // points at the library being tested.
            File.WriteAllText(Path.Combine(config, "pathaccessor.xml"),
                "<PathAccessor>\n" +
                "  <Path Name=\"config\">{system-base}\\config</Path>\n" +
                "  <Path Name=\"kiosk-dlls\">" + Path.GetDirectoryName(typeof(Cfg).Assembly.Location) + "</Path>\n" +
                "</PathAccessor>\n");
            // Each ConfigSetDef names a set, its type, its file and its access; every Full set
            // here is written by at least one body below.
            File.WriteAllText(Path.Combine(config, "master.xml"),
                "<MasterConfig>\n" +
                "  <ConfigTypeDef Name=\"Xml\" Assembly=\"{kiosk-dlls}\\Velneto.dll\" Class=\"Velneto.RetailPlatform.Config.XmlDocConfigSet\" />\n" +
                "  <ConfigSetDef Name=\"Session\" SetType=\"Xml\" Location=\"{config}\\Session.xml\" Access=\"Full\" />\n" +
                "  <ConfigSetDef Name=\"UserModeRuntime\" SetType=\"Xml\" Location=\"{config}\\UserModes.xml\" Access=\"Full\" />\n" +
                "  <ConfigSetDef Name=\"RetailerSettings\" SetType=\"Xml\" Location=\"{config}\\RetailerSettings.xml\" Access=\"Full\" />\n" +
                "  <ConfigSetDef Name=\"RetailerSettingsValues\" SetType=\"Xml\" Location=\"{config}\\RetailerSettingsValues.xml\" Access=\"Full\" />\n" +
                "  <MasterInclude Path=\"{config}\\Private\\master-private.xml\" />\n" +
                "</MasterConfig>\n");
            Directory.CreateDirectory(Path.Combine(config, "Private"));
            // The included master file adds the ReadOnly set SetupPrivate; its data file follows,
            // with Retries holding text that is not a number.
            File.WriteAllText(Path.Combine(config, "Private", "master-private.xml"),
                "<MasterConfig>\n" +
                "  <ConfigSetDef Name=\"SetupPrivate\" SetType=\"Xml\" Location=\"{config}\\Private\\SetupPrivate.xml\" Access=\"ReadOnly\" />\n" +
                "</MasterConfig>\n");
            File.WriteAllText(Path.Combine(config, "Private", "SetupPrivate.xml"),
                "<Configuration>\n" +
                "  <Key Name=\"Constants\">\n" +
                "    <Value Name=\"UIPAdminTaskName\">DPSAdmin</Value>\n" +
                "    <Value Name=\"Retries\">three</Value>\n" +
                "  </Key>\n" +
                "</Configuration>\n");
        }

        static void SetAndReadBack()
        {
            WriteConfig();
            Assert.True(Cfg.SetString(@"Session\SessionManager", "StartTask", "AttractLoop"));
            Assert.True(Cfg.SetInt(@"Session\SessionManager", "TimeoutSeconds", 300));
            // Writing under Sub creates that subkey, which then shows up in GetSubKeyNames; the
            // value names hold only the two values stored directly on SessionManager, in the order
            // they were set.
            Assert.True(Cfg.SetBool(@"Session\SessionManager\Sub", "UIPListener", false));
            Assert.Equal("AttractLoop", Cfg.GetString(@"Session\SessionManager", "StartTask", "none"));
            Assert.Equal(300, Cfg.GetInt(@"Session\SessionManager", "TimeoutSeconds", 1));
            Assert.False(Cfg.GetBool(@"Session\SessionManager\Sub", "UIPListener", true));
            Assert.Equal(new[] { "Sub" }, Cfg.GetSubKeyNames(@"Session\SessionManager"));
            Assert.Equal(new[] { "StartTask", "TimeoutSeconds" }, Cfg.GetValueNames(@"Session\SessionManager"));

            // stored in the file master.xml names for the set, and read again from it after a reload
            Assert.Contains("AttractLoop", File.ReadAllText(Path.Combine(Base, "config", "Session.xml")));
            Cfg.ReloadConfigSet("Session");
            Assert.Equal(300, Cfg.GetInt(@"Session\SessionManager", "TimeoutSeconds", 1));
            // The deletion happens before the domain ends, so ReadAfterRestart also checks that it
            // reached the file.
            Assert.True(Cfg.DeleteValue(@"Session\SessionManager", "StartTask"));
            Assert.False(Cfg.ValueExists(@"Session\SessionManager", "StartTask"));
        }

        static void ReadAfterRestart()
        {
            // No WriteConfig here: this body depends on the master files and Session.xml that the
            // first domain left in the same folder.
            Assert.Equal(300, Cfg.GetInt(@"Session\SessionManager", "TimeoutSeconds", 1));
            Assert.True(Cfg.KeyExists(@"Session\SessionManager\Sub"));
            Assert.False(Cfg.ValueExists(@"Session\SessionManager", "StartTask"));
        }

        [Fact]
        public void ValueSetThroughCfgIsReadBackFromItsConfigSetAndSurvivesReloadAndRestart()
        {
            // Both domains share this folder, and the second starts with nothing cached, so its
            // reads must come from disk.
            var sb = NewSystemBase();
            InFreshDomain(sb, () => Run(SetAndReadBack));
            InFreshDomain(sb, () => Run(ReadAfterRestart));
        }

        static void ReadOnlyAndMissing()
        {
            WriteConfig();
            // a set from an included master file, with Access ReadOnly: read yes, write no
            Assert.Equal("DPSAdmin", Cfg.GetString(@"SetupPrivate\Constants", "UIPAdminTaskName"));
            Assert.False(Cfg.SetString(@"SetupPrivate\Constants", "UIPAdminTaskName", "Other"));
            Assert.Equal("DPSAdmin", Cfg.GetString(@"SetupPrivate\Constants", "UIPAdminTaskName"));
            // a value that does not parse, and a key whose set master.xml does not name, give the default
            Assert.Equal(3, Cfg.GetInt(@"SetupPrivate\Constants", "Retries", 3));
            Assert.False(Cfg.IsValidBool(@"SetupPrivate\Constants", "Retries"));
            Assert.Equal("dflt", Cfg.GetString(@"Unknown\Key", "Value", "dflt"));
            Assert.False(Cfg.KeyExists(@"Unknown\Key"));
            Assert.False(Cfg.SetString(@"Unknown\Key", "Value", "x"));
            // At the root, the subkey names are the set names, and they include the set defined in
            // the included master file.
            Assert.Contains("SetupPrivate", Cfg.GetSubKeyNames(@"\"));
        }

        [Fact]
        public void ReadOnlySetRefusesWritesAndMissingOrBadValuesGiveTheDefault()
        {
            InFreshDomain(NewSystemBase(), () => Run(ReadOnlyAndMissing));
        }

        static void UserModes()
        {
            WriteConfig();
            // "Current User Mode" picks the subkey that mode-dependent settings are read from; the
            // Modeless subkey gives the same value in every mode.
            Cfg.SetString(@"UserModeRuntime\Settings", "Current User Mode", "one");
            Cfg.SetBool(@"UserModeRuntime\Settings\one", "UM_ROUTING_FORM_ENABLED", true);
            Cfg.SetBool(@"UserModeRuntime\Settings\two", "UM_ROUTING_FORM_ENABLED", false);
            Cfg.SetBool(@"UserModeRuntime\Settings\Modeless", "UM_SHOW_LIABILITY", true);
            Assert.True(UserModeSettings.IsEnabled("UM_ROUTING_FORM_ENABLED"));
            // After the switch to "two", the same setting reads false from the two subkey.
            Assert.True(UserModeSettings.Setup.ChangeCurrentUserMode("two"));
            Assert.False(UserModeSettings.IsEnabled("UM_ROUTING_FORM_ENABLED"));
            Assert.True(UserModeSettings.IsEnabled("UM_SHOW_LIABILITY"));   // modeless: the same in every mode
            Assert.False(UserModeSettings.IsEnabled("UM_NOT_CONFIGURED"));

            // hidden: keeps the value it had in the current mode, in every mode, until shown again
            var routing = new UserModeSettings.UserModeSetting("UM_ROUTING_FORM_ENABLED");
            UserModeSettings.Setup.SetHidden(routing.Name, true);
            Assert.True(routing.Hidden);
            // Hidden while the mode is "two", where the value is false, so mode "one" also gives
            // false even though it stores true; once the setting is shown again, "one" gives true.
            Assert.False(routing.IsEnabled("one"));
            UserModeSettings.Setup.SetHidden(routing.Name, false);
            Assert.False(routing.Hidden);
            Assert.True(routing.IsEnabled("one"));
        }

        [Fact]
        public void UserModeSettingFollowsTheCurrentModeUnlessModelessOrHidden()
        {
            InFreshDomain(NewSystemBase(), () => Run(UserModes));
        }

        static void Retailer()
        {
            WriteConfig();
            // StoreName is required and limited to 10 characters; Knumber's KeyPath sends its
            // value to RetailerSettingsValues\Kiosk.
            Cfg.SetBool(@"RetailerSettings\Definitions\StoreName", "Required", true);
            Cfg.SetInt(@"RetailerSettings\Definitions\StoreName", "MaxLength", 10);
            Cfg.SetString(@"RetailerSettings\Definitions\Knumber", "KeyPath", @"RetailerSettingsValues\Kiosk");
            Cfg.SetString(@"RetailerSettingsValues\Kiosk", "Knumber", "K123");
            Assert.Equal(new[] { "StoreName", "Knumber" }, RetailerSettings.Available.Select(d => d.KeyName).ToArray());
            // "KNumber" differs in case from the defined "Knumber" and still finds the definition.
            Assert.Equal("K123", RetailerSettings.LookUpRetailerDefinition("KNumber").CurrentValue);
            // False because StoreName is required and has no value yet.
            Assert.False(RetailerSettings.RequiredFieldsFilledIn());

            var name = RetailerSettings.LookUpRetailerDefinition("StoreName");
            // A blank entry fails; "Photo Shop Downtown" is 19 characters, over MaxLength 10, and
            // fails; "Photo Shop" is exactly 10 and passes.
            Assert.False(name.doValidateClass(" ", name));
            Assert.False(name.doValidateClass("Photo Shop Downtown", name));
            Assert.True(name.doValidateClass("Photo Shop", name));
            // Post-processing saves the value under RetailerSettingsValues\RetailerInfo, which
            // fills the required field.
            name.doPostProcess("Photo Shop", name);
            Assert.Equal("Photo Shop", Cfg.GetString(@"RetailerSettingsValues\RetailerInfo", "StoreName"));
            Assert.True(RetailerSettings.RequiredFieldsFilledIn());
        }

        [Fact]
        public void RetailerSettingsAreRequiredUntilSavedAndRefuseTooLongEntries()
        {
            InFreshDomain(NewSystemBase(), () => Run(Retailer));
        }

        static void Passwords()
        {
            WriteConfig();
            // The file and GetString both hold an encoded form; only GetPassword returns the clear
            // text.
            Assert.True(Cfg.SetPassword(@"Session\Passwords", "CurrentValue", "s3cret"));
            Assert.DoesNotContain("s3cret", File.ReadAllText(Path.Combine(Base, "config", "Session.xml")));
            Assert.NotEqual("s3cret", Cfg.GetString(@"Session\Passwords", "CurrentValue"));
            Assert.Equal("s3cret", Cfg.GetPassword(@"Session\Passwords", "CurrentValue"));
        }

        [Fact]
        public void PasswordIsStoredEncryptedAndReadBackInClear()
        {
            InFreshDomain(NewSystemBase(), () => Run(Passwords));
        }

        static void Tokens()
        {
            // Tokens writes its own pathaccessor.xml instead of calling WriteConfig, adding loop-a
            // and loop-b, which refer to each other.
            File.WriteAllText(Path.Combine(Base, "config", "pathaccessor.xml"),
                "<PathAccessor>\n" +
                "  <Path Name=\"config\">{system-base}\\config</Path>\n" +
                "  <Path Name=\"content-root\">{system-base}\\Content</Path>\n" +
                "  <Path Name=\"loop-a\">{loop-b}\\a</Path>\n" +
                "  <Path Name=\"loop-b\">{loop-a}\\b</Path>\n" +
                "</PathAccessor>\n");
            // The backslashes in the token text come back as platform separators, matching
            // Path.Combine.
            Assert.Equal(Path.Combine(Base, "config", "Settings", "EnablerList.xml"), PathAccessor.Qualify(@"{config}\Settings\EnablerList.xml"));
            Assert.Equal(Path.Combine(Base, "Content", "Borders"), PathAccessor.Qualify(@"{content-root}\Borders"));
            Assert.Equal(Base, PathAccessor.SystemBase);
            // An unknown token returns this marker text instead of throwing.
            Assert.Equal("!nothing UNDEFINED!", PathAccessor.GetPath("nothing"));
            Assert.Contains("CIRCULAR-REF", PathAccessor.GetPath("loop-a"));
            // "config" appears twice in the text but is listed once, in order of first appearance.
            Assert.Equal(new[] { "config", "content-root" }, PathAccessor.GetPathKeys("{config}x{content-root}{config}"));
            Assert.Equal("id-" + Path.Combine(Base, "Content"), PathAccessor.Qualify("id-{content-root}", false));
        }

        [Fact]
        public void PathAccessorExpandsTokensFromTheSystemBasesPathaccessorXml()
        {
            InFreshDomain(NewSystemBase(), () => Run(Tokens));
        }

        static void Logging()
        {
            // At Warning level, LogInfo is dropped and LogErr is kept with its format argument
            // filled in, in one .log file under the logs folder of the system base.
            var log = new LoggingHelper("CfgTests", EventSeverity.Warning);
            log.LogInfo("below the level");
            log.LogErr("order {0} failed", 42);
            var files = Directory.GetFiles(Path.Combine(Base, "logs"), "*.log");
            var text = File.ReadAllText(Assert.Single(files));
            Assert.Contains("order 42 failed", text);
            Assert.Contains("Source=CfgTests", text);
            Assert.DoesNotContain("below the level", text);
        }

        [Fact]
        public void LoggingHelperWritesEventsAtItsLevelToTheLogFileUnderTheSystemBase()
        {
            InFreshDomain(NewSystemBase(), () => Run(Logging));
        }

        // A trace log stopped right after its entries: its pump thread writes each of them, then Stop the trailer.
        [Fact]
        public void TraceLogStoppedAfterItsEntriesEndsWithTheTrailerAfterTheLastEntry()
        {
            // The test never creates this folder; GetFiles below works only if the trace log
            // created it.
            var dir = Path.Combine(Path.GetTempPath(), "tracelog-" + Guid.NewGuid().ToString("N"));
            var log = new Velneto.RetailPlatform.Instrumentation.TraceLog(Velneto.RetailPlatform.Instrumentation.LogMode.BY_COUNT, "stop");
            log.SetDir(dir + Path.DirectorySeparatorChar);
            // The 2000 entries stay under this limit, and Assert.Single expects exactly one file.
            log.MaxLinesPerFile = 5000;
            log.Init();
            log.Activate();
            for (int i = 0; i < 2000; i++)
                log.WriteTrace("entry " + i + ";", Velneto.RetailPlatform.Instrumentation.MsgPrio.HIGH);
            log.Stop();
            log.Dispose();
            var text = File.ReadAllText(Assert.Single(Directory.GetFiles(dir)));
            // IndexOf must be above 0, so the last entry has to be present and has to come before
            // the termination trailer.
            Assert.True(text.IndexOf("entry 1999;") > 0 && text.IndexOf("entry 1999;") < text.IndexOf("TraceLog Normal Termination"));
            Assert.EndsWith("</BODY></HTML>", text.TrimEnd());
        }
    }
}
