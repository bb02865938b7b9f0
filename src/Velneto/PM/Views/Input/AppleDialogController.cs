using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Device;
using System.Collections;
using Velneto.PM.Common.Session;

namespace Velneto.PM.Views.Input
{
	/// 
	/// Summary description for AppleDialogController.
	/// 
	public class AppleDialogController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController, Velneto.PM.CommonForms.FormDialog.IController
	{
		private bool _showForm;
		private Velneto.RetailPlatform.FileCaptureDevice.IPTPCaptureDevice _device;

		public AppleDialogController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : base(navigator)
		{
		}

		/// 
		/// Governs the behavior of the form.
		/// Called when the Navigator is about to display the view for this kiosk state.
		/// 
		/// A ViewChange.Cancel value indicates that DoSomething should not be called and 
		/// the view should not be shown.
		public Microsoft.ApplicationBlocks.UIProcess.ViewChange InitializeKioskFormView() 
		{
			return ViewChange.Allow;
		}

		///
		/// Thinks about what to do based on the response passed in, and navigates to a new KioskState based on
		/// the values of the view settings and the response.
		/// 
		public void ThinkAndNavigate(Microsoft.ApplicationBlocks.UIProcess.ViewSettings settings, int buttonpressed)
		{
			State["media-auto-detect"] = "false";
			Velneto.PM.Common.Session.ISession ssn = Common.Session.SessionManager.Instance.GetTaskSession(this.State.TaskId);
			System.Collections.Hashtable ss = (System.Collections.Hashtable)ssn.GetBusinessObject("session-state");
			ss.Remove("current-capture-device");
			Navigate("continue");
		}

		#region IController methods
		///
		/// Not used in this controller.
		/// 
		public string[] GetMessageArgs()
		{
			return null;
		}
		#endregion
	}
}
