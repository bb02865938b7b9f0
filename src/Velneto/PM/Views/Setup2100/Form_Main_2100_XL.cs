using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Setup2100
{
    /// <summary>
    /// The DL2100 printer setup menu (XL): the designer part (Form_Main_2100_XL.Designer.cs) lays out and handles
    /// the buttons declared here; the view tells its controller when it is shown (IKioskViewTransition).
    /// </summary>
    public partial class FormSetupDL2100MainXL : IKioskViewTransition
    {
        private System.ComponentModel.IContainer components = null;
        private new LoggingHelper _logger;

        private ImageButtonWithLabel buttonNetworkConnection;
        private ImageButtonWithLabel buttonColorAdjust;
        private ImageButtonWithLabel buttonTestPrint;
        private ImageButtonWithLabel buttonBlankTestPrint;
        private ImageButtonWithLabel buttonGreetingCardTestPrint;
    }
}
