/*
 * Checks which print finishes the film drop-off controller offers. The test rewrites lab settings
 * and master.xml in the SYSTEMBASE config folder, sets product keys through Cfg, and builds a UIP
 * navigator whose state shares a new task id with a session. It then builds the controller twice,
 * once per film type, and checks its buttons.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.Views.Output;
using Velneto.RetailPlatform.Config;
using Xunit;

namespace Velneto.Tests
{
    // The film drop-off print finish (203): the finishes it offers come from the film drop-off order's products
    // (sets/FilmDropoff.xml) over a copy of the shipped system base.
    [Collection("SystemBase")]
    public class FilmDropoffTests
    {
        // With the lab asking the customer, a one-hour 35mm roll whose prints may be matte offers matte and glossy; an
        // APS roll whose prints have no matte variant offers glossy only.
        static void PrintFinishOffersMatteOnlyForMatteEligibleProducts()
        {
            string config = Path.Combine(Environment.GetEnvironmentVariable("SYSTEMBASE"), "config");
            // Overwrites any existing LabSettingsValues.xml so that LabOptionPrintFinish is
            // AskCustomer.
            File.WriteAllText(Path.Combine(config, "sets", "LabSettingsValues.xml"),
                "<Configuration><Value Name=\"LabOptionPrintFinish\">AskCustomer</Value></Configuration>");
            string master = Path.Combine(config, "master.xml");
            // Registers that set by inserting a ConfigSetDef before every closing MasterConfig tag
            // and writing master.xml back in place.
            File.WriteAllText(master, File.ReadAllText(master).Replace("</MasterConfig>",
                "<ConfigSetDef Name=\"LabSettingsValues\" SetType=\"Xml\" Location=\"{config}\\sets\\LabSettingsValues.xml\" /></MasterConfig>"));
            Application.DoEvents();
            // Each film type under this service is a subkey naming its processing and prints
            // products.
            const string service = @"FilmDropoff\Services\FilmDropoff.Products.OneHour";
            Assert.True(Cfg.SetString(service + @"\35mm", "Processing", "Dev35mm"));
            Assert.True(Cfg.SetString(service + @"\35mm", "Prints", "Film4x6"));
            Assert.True(Cfg.SetString(service + @"\APS", "Processing", "DevAPS"));
            Assert.True(Cfg.SetString(service + @"\APS", "Prints", "FilmAPS4x6"));
            // Only Film4x6, the 35mm prints product, gets a matte modifier and prompt; FilmAPS4x6
            // gets neither, which is why APS should offer glossy only.
            Assert.True(Cfg.SetString(@"FilmDropoff\Products\Film4x6", "MatteModifier", "Matte"));
            Assert.True(Cfg.SetBool(@"FilmDropoff\Products\Film4x6", "MatteGlossyPrompt", true));
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            Guid taskId = Guid.NewGuid();
            State state = StateFactory.Load("Prints", taskId);
            // The session is created with the same id the state was loaded with.
            SessionDAL.CreateSession(taskId);
            var navigator = new Navigator("Prints");
            navigator.CurrentState = state;
            // These values are shared by both checks; only filmtype changes between them.
            state["filmservice"] = "FilmDropoff.Products.OneHour";
            state["filmlength"] = "24";
            state["doubleprints"] = "false";

            state["filmtype"] = "35mm";
            var matte = new FilmDropOffPrintFinishController(navigator);
            Assert.Equal(2, matte.ButtonCount);
            Assert.Equal("PrintFinish.Matte", matte.LabelDatabaseKey(0));
            Assert.Equal("PrintFinish.Glossy", matte.LabelDatabaseKey(1));

            state["filmtype"] = "APS";
            // A new controller is built for APS rather than reading the 35mm one again.
            var glossy = new FilmDropOffPrintFinishController(navigator);
            Assert.Equal(1, glossy.ButtonCount);
            Assert.Equal("PrintFinish.Glossy", glossy.LabelDatabaseKey(0));
        }

        [Fact]
        public void PrintFinishOffersMatteOnlyWhereAFilmDropOffProductAllowsIt()
        {
            // Passes the static test body to SetupTests.Run inside SetupTests.InFreshDomain.
            SetupTests.InFreshDomain(() => SetupTests.Run(PrintFinishOffersMatteOnlyForMatteEligibleProducts));
        }
    }
}
