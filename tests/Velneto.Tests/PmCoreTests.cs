using System;
using System.IO;
using System.Xml;
using Velneto.PM.SaveLoadSettings;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Config;
using Xunit;

namespace Velneto.Tests
{
    // PM core (issue 15): promotions, enablers' recipe merge, save/load settings, over a copy of the kiosk's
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
                AppDomain.Unload(domain);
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
    }
}
