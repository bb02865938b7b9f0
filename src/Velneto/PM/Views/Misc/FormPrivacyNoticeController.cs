/*
 * Records the kiosk user's answer to the privacy notice as a true or false "AcceptPrivacyNotice"
 * entry in the task session's "session-state" hashtable, then navigates along "PrivacyApproved" or
 * "PrivacyRefused".
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;

using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Misc
{
	public class FormPrivacyNoticeController : KioskFormController, FormPrivacyNotice.IController
	{
		LoggingHelper _logger;

		public FormPrivacyNoticeController(Navigator navigator) : base(navigator)
		{
			this._logger = new LoggingHelper("FormPrivacyNoticeController");
		}

		/// <summary>
		/// Empty, so entering the form does nothing here; being virtual, a subclass can override
		/// it.
		/// </summary>
		public virtual void EnteringForm()
		{}

		public virtual void AcceptPrivacyNotice()
		{
			ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
			// The cast throws InvalidCastException if "session-state" holds anything other than a
			// Hashtable.
			System.Collections.Hashtable sessionState = (System.Collections.Hashtable)session.GetBusinessObject("session-state");
			sessionState["AcceptPrivacyNotice"] = true;
			this.Navigate("PrivacyApproved");
		}

		public virtual void DoNotAcceptPrivacyNotice()
		{
			ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
			System.Collections.Hashtable sessionState = (System.Collections.Hashtable)session.GetBusinessObject("session-state");
			// Refusal stores false rather than removing the key.
			sessionState["AcceptPrivacyNotice"] = false;
			this.Navigate("PrivacyRefused");
		}
	}
}
