/*
 * Code-behind for a WPF panel content control whose constructor only loads its XAML, adding no
 * members of its own.
 */
using ThoughtWorks.QRCode.Codec;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;

using Velneto.PM.AppObjects;
using Velneto.PM.Common;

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
