using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Microsoft.ApplicationBlocks.UIProcess.Views
{
	/// <summary>
	/// The version label in the corner of the task container: it shows the
	/// product version (VersionService.ProductVersion) whatever text it is given.
	/// </summary>
	public class VersionLabelCtrl : TransparentLabel
	{
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = VersionService.ProductVersion; }
		}
	}
}
