using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.Instructions;
using Velneto.RetailPlatform.Config;
using Xunit;

namespace Velneto.Tests
{
    // The document scan instructions (046's controller on 042's print scan instructions controller), over a copy
    // of the shipped system base as SetupTests runs: Scan asks for a document scan at the page size of
    // the shipped DocumentScanSettingsPrivate\ScanSize (A4, or Letter in letter size mode) in place of a black and white scan, and goes
    // on to the scan ("scan").
    [Collection("SystemBase")]
    public class DocumentScanInstructionsTests
    {
        class RecordingNavigator : Navigator
        {
            public string Last;
            public RecordingNavigator(string graph) : base(graph) { }
            public override void Navigate(string navigateValue) { Last = navigateValue; }
        }

        static void ScanAtPageSize()
        {
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            var navigator = new RecordingNavigator("Prints");
            navigator.CurrentState = StateFactory.Load("Prints", Guid.NewGuid());
            var state = navigator.CurrentState;
            var controller = new DocumentPrintScanInputDeviceInstructionsController(navigator);

            state["ScanBlackAndWhite"] = true;
            controller.ActionButtonClicked();
            Assert.Equal("scan", navigator.Last);
            Assert.False(state.Contains("ScanBlackAndWhite"));
            Assert.True((bool)state["ScanDocument"]);
            Assert.Equal(8.27f, (float)state["ScanWidth"]);
            Assert.Equal(11.69f, (float)state["ScanHeight"]);

            state["letter-size-mode"] = true;
            controller.ActionButtonClicked();
            Assert.Equal(8.5f, (float)state["ScanWidth"]);
            Assert.Equal(11f, (float)state["ScanHeight"]);
        }

        [Fact]
        public void ScanTakesADocumentAtTheConfiguredPageSize()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(ScanAtPageSize));
        }

        // The page size is read as written (8.27X11.69) on a kiosk whose decimal separator is a comma.
        static void ScanAtPageSizeUnderCommaDecimals()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try { ScanAtPageSize(); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void ScanTakesTheConfiguredPageSizeWhereTheDecimalSeparatorIsAComma()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(ScanAtPageSizeUnderCommaDecimals));
        }
    }
}
