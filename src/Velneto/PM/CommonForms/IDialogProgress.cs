/*
 * Describes a progress dialog that shows localized messages and takes a controller's progress,
 * failure and restart callbacks.
 */
namespace Velneto.PM.CommonForms
{
	using System;
	using Velneto.RetailPlatform.Gui.WinForm;
	using Velneto.RetailPlatform.Media;
	using System.Windows.Forms;
	using Microsoft.ApplicationBlocks.UIProcess;

	/// <summary>
	/// Summary description for IDialogProgress.
	/// </summary>
	/// 

	public interface IDialogProgress
	{
		DialogResult DialogResult{ get;  set;}

		void SetMessageLabel(string textID) ;
		void Update();

		/// <summary>
		/// These three handlers have the same signatures as the delegates in ProgressController.cs,
		/// so each can be subscribed directly to the matching IProgressController event.
		/// </summary>
		void MyController_OnProgress(object controller, ProgressEventArgs progressInfo);
		void MyController_OnProgressFailure(object controller, ProgressFailureArgs failureInfo);
		void MyController_OnProgressRestart(object controller, System.EventArgs nullArgs);

	}
}
