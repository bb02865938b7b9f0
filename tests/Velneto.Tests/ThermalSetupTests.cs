using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.TaskEndManagement;
using Velneto.PM.Views.Setup;
using Velneto.PM.Views.Thermal;
using Velneto.RetailPlatform.Config;
using Xunit;

namespace Velneto.Tests
{
    // The thermal printer views (218/219) over a copy of the kiosk's shipped system base, as SetupTests runs setup.
    [Collection("SystemBase")]
    public class ThermalSetupTests
    {
        // The setup menu of this thermal kiosk shows the thermal options button; its screen shows the order summary's
        // separator print off, and Save keeps it on in the ThermalSettingsValues set's file and returns to the menu.
        static void ThermalOptions()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var menu = Assert.IsType<FormSetupMain>(SetupTests.ActiveView);
            var button = menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupThermalOptionsButton");
            Assert.True(button.CanLaunchUIP());
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var screen = Assert.IsType<FormSetupThermalOptionsXL>(SetupTests.ActiveView);
            var controller = (FormSetupThermalOptions.IController)screen.Controller;
            GuiControlsTests.AssertScreenKeysResolve(screen);
            Assert.False(controller.UseSeparatorPrint);
            controller.UseSeparatorPrint = true;
            screen.HandleAction();

            Assert.IsType<FormSetupMain>(SetupTests.ActiveView);
            var file = new XmlDocument();
            file.Load(Path.Combine(PathAccessor.Qualify("{config}"), "sets", "ThermalSettingsValues.xml"));
            Assert.Equal("true", file.SelectSingleNode("//Value[@Name='OrderSummaryPrintOption']").InnerText.ToLowerInvariant());
        }

        // The customer information setup screen shows the shipped fields of config group CustomerInfo (first name on,
        // e-mail on but not required); making the e-mail required and saving writes it to the CustomerInfoValues set.
        static void CustomerInfo()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var menu = Assert.IsType<FormSetupMain>(SetupTests.ActiveView);
            var button = menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupThermalCustomerInfoButton");
            Assert.True(button.CanLaunchUIP());
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var screen = Assert.IsType<FormSetupThermalCustomerInfoXL>(SetupTests.ActiveView);
            var controller = (FormSetupThermalCustomerInfo.IController3)screen.Controller;
            Assert.True(controller.GetCustomerInfo("FirstName", "enabled"));
            Assert.False(controller.GetCustomerInfo("Email", "required"));
            controller.SetCustomerInfo("Email", "required", true);
            screen.HandleAction();

            Assert.IsType<FormSetupMain>(SetupTests.ActiveView);
            var file = new XmlDocument();
            file.Load(Path.Combine(PathAccessor.Qualify("{config}"), "sets", "CustomerInfoValues.xml"));
            Assert.Equal("true", file.SelectSingleNode("//Key[@Name='CustomerInfo']/Key[@Name='Email']/Value[@Name='required']").InnerText);
        }

        [Fact]
        public void SetupMenuOpensTheCustomerInfoScreenWhoseSaveKeepsARequiredField()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(CustomerInfo));
        }

        // The media catalog number screen (no thermal printer model enabled here: only the phone number to order media
        // shows); Save keeps the number typed in the MediaCatSettings of the ThermalSettingsValues set.
        static void MediaCatNumber()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            TaskEndMonitor.TopLevelAction("MainMenuSetup");
            var menu = Assert.IsType<FormSetupMain>(SetupTests.ActiveView);
            var button = menu.Controls.OfType<WorkflowButtonCtrl>().Single(b => b.Name == "setupThermalMediaCatNumberButton");
            Assert.True(button.CanLaunchUIP());
            ((ILaunchUIP)button.Controller).LaunchUIP();

            var screen = Assert.IsType<FormSetupThermalMediaCatNumberXL>(SetupTests.ActiveView);
            var phone = screen.Controls.OfType<System.Windows.Forms.TextBox>().Single(c => c.Name == "phonenumber");
            Assert.Equal("", phone.Text);
            phone.Text = "555-0100";
            screen.HandleAction();

            Assert.IsType<FormSetupMain>(SetupTests.ActiveView);
            var file = new XmlDocument();
            file.Load(Path.Combine(PathAccessor.Qualify("{config}"), "sets", "ThermalSettingsValues.xml"));
            Assert.Equal("555-0100", file.SelectSingleNode("//Key[@Name='MediaCatSettings']/Value[@Name='PhoneNumber']").InnerText);
        }

        [Fact]
        public void SetupMenuOpensTheMediaCatalogNumberScreenWhoseSaveKeepsThePhoneNumber()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(MediaCatNumber));
        }

        [Fact]
        public void SetupMenuOpensTheThermalOptionsScreenWhoseSaveKeepsTheSeparatorPrint()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(ThermalOptions));
        }
    }
}
