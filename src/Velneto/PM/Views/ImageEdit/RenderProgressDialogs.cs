using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// The "please wait" window an edit screen shows over itself while its preview renders (ShowThisDialog), and hides
	/// when the preview is ready (HideThisDialog).
	/// </summary>
	public class RenderProgressDialog : PleaseWaitDialog
	{
		public void ShowThisDialog()
		{
			Show();
			Refresh();
		}

		public void HideThisDialog()
		{
			Hide();
		}
	}

	/// <summary>The render "please wait" window at the XL screen size.</summary>
	public class RenderProgressDialogXL : RenderProgressDialog
	{
		protected override System.Drawing.Size DialogSize
		{
			get { return new System.Drawing.Size(1100, 420); }
		}
	}

	/// <summary>The "please wait" window of the auto-enhance screen while the enhanced preview renders.</summary>
	public class AutoEnhanceProgressDialog : RenderProgressDialog
	{
	}

	/// <summary>The auto-enhance "please wait" window at the XL screen size.</summary>
	public class AutoEnhanceProgressDialogXL : RenderProgressDialogXL
	{
	}
}
