using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.TaskEndManagement;
using Velneto.PM.Views.Setup;
using Velneto.RetailPlatform.Config;
using Xunit;

namespace Velneto.Tests
{
    // The print products setup screen of the kiosk's setup menu, over a copy of the shipped system base.
    [Collection("SystemBase")]
    public class SetupPrintProductsTests
    {
        // The setup menu's print products button opens FormSetupPrintProductsXL with the thermal printer's controller;
        // with pricing on, the operator is first told to update the prices (the message box is answered here); Save
        // returns to the setup menu.
        static void PrintProductsSetup()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            var messages = new List<string>();
            using (var answerer = new Timer { Interval = 200 })
            {
                answerer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.OfType<KioskMessageBox>().ToArray())
                    {
                        messages.Add(box.MessageDatabaseKey);
                        box.Close();
                    }
                };
                answerer.Start();

                TaskEndMonitor.TopLevelAction("MainMenuSetup");
                var menu = Assert.IsType<FormSetupMain>(SetupTests.ActiveView);
                var button = menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupPrintProductsButton");
                Assert.True(button.CanLaunchUIP());
                ((ILaunchUIP)button.Controller).LaunchUIP();

                var screen = Assert.IsType<FormSetupPrintProductsXL>(SetupTests.ActiveView);
                Assert.Equal(new[] { "Dialog.UpdatePriceMsg" }, messages);
                screen.HandleAction();
                Assert.IsType<FormSetupMain>(SetupTests.ActiveView);
            }
        }

        [Fact]
        public void SetupMenuOpensThePrintProductsScreenWhoseSaveReturnsToTheMenu()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(PrintProductsSetup));
        }
    }
}
