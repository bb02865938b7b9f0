using ThoughtWorks.QRCode.Codec;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;

using Velneto.PM.AppObjects;
using Velneto.PM.AppObjects.Capture;
using Velneto.PM.AppObjects.CMSService;
using Velneto.PM.AppObjects.Destinations;
using Velneto.PM.AppObjects.Enums;
using Velneto.PM.AppObjects.Environment;
using Velneto.PM.AppObjects.Spe;
using Velneto.PM.AppObjects.StateSupport;
using Velneto.PM.CMSSupport.CmsJobPostingService;
using Velneto.PM.Common;
using Velneto.PM.DestinationSupport;
using Velneto.PM.Environment;
using Velneto.PM.GuiInterfaces;
using Velneto.PM.ModuleSupport.WelcomeScreenSlidesModule;
using Velneto.PM.WPF.CommonXL.Controls;

using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
namespace Velneto.PM.Views.MainScreen
{
	public partial class SpeLaunchInfoPanelContent
	{
		public SpeLaunchInfoPanelContent()
		{
			this.InitializeComponent();
		}
	}
}
