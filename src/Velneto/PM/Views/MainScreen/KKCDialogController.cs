using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using static Velneto.PM.Views.MainScreen.FormKKCDialog;

using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.MainScreen
{
	/// <summary>
	/// This controller is responsible for moving pages within the FormKKCDialog task flow and
	/// is responsible for updating the applications Session object dependind upon the state of
	/// the FormKKCDialog page.
	/// </summary>
	public class FormKKCDialogController : KioskFormController, IController
	{
		private ISession ssn;
		private IMediaSupport _mm = MediaSupport.Instance;
		private Hashtable sessionState;

		/// <summary>
		/// Constructor for this controller object.  This controller requires a Navigator
		/// object in order to move to various pages within the control.  A KioskFormController
		/// is also a type of Navigator and can also move the user to various task flows.
		/// </summary>
		/// <param name="navigator">Navigator object for this controller object.</param>
		public FormKKCDialogController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : base(navigator)
		{
			ssn = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(base.State.TaskId);
			sessionState = (Hashtable) ssn.GetBusinessObject("session-state");
		}

		/// <summary>
		/// Used to initialize the FormKKCDialog according to application requirements.
		/// FormKKCDialog is not shown when it was already shown, or when unit pricing
		/// with KKC pay mode left to the user is not in use.
		/// </summary>
		/// <returns>Examines if the current state of the FormKKCDialog control warrants the showing of the page.  If the dialog should not be shown this method will return ViewChange.Remain as a response.</returns>
		public ViewChange InitializeKioskFormView() 
		{
			bool show = ShowForm();

			object val = sessionState["KKCDialogShown"];
			if(val == null)
			{
				sessionState["KKCDialogShown"] = show;
			}
			
			// if we are showing the KKC dialog, show the page
			if(show)
			{
				return ViewChange.Next;
			}
			else
			{
				// continue to the next page
				FlowToWhere("continue");
				return ViewChange.Remain;
			}
		}

		/// <summary>
		/// Saves user selection in session object so we can read the selection during print order/receipt printing
		/// </summary>
		/// <param name="usingKKC"></param>
		public void SaveResults(bool usingKKC)
		{
			sessionState["UsingKKC"] = usingKKC;

			//Units are converted only when the user does not use KKC
			PricingHelper.ConvertUnits = !usingKKC;
		}

		/// <summary>
		/// Moves the user to the next location in the FormKKCDialog task flow, or signals
		/// that we are leaving the task flow of FormKKCDialog.
		/// </summary>
		/// <param name="dest">The destination within the task flow of FormKKCDialog.  If the destination is empty we are leaving the task flow.  Otherwise we move to the named page within the task flow.</param>
		public void FlowToWhere(string dest)
		{
			// do the navigation
			this.Navigate(dest);
		}
		

		/// <summary>
		/// Examines if the FormKKCDialog should be shown or not.  The FormKKCDialog
		/// is not shown when it was already shown, or when pricing is not enabled,
		/// KKC pay mode is not activated or not left to the user, the currency is
		/// not units, or KKC unit pricing is not enabled.
		/// </summary>
		/// <returns></returns>
		private bool ShowForm()
		{
			bool show = true;
			 
			bool kkcDialogExists = sessionState.ContainsKey("KKCDialogShown");



			if(kkcDialogExists)
			{
				show = (bool) sessionState["KKCDialogShown"] == false;
			}
			else
			{
				show = true;

				//We still need the using kkc set to false since we don't know yet.
				sessionState["UsingKKC"] = false;
			}

			if (show)
			{
				//We only show the dialog when pricing is enabled, KKC pay mode is
				//activated and left to the user, the currency is units and
				//KKC unit pricing is enabled.
				if(PricingHelper.PricingEnabled  && 
				   TransactionSettings.KKCPayModeActivated && 
				   TransactionSettings.IsPayModeAskUser && //Only show kkc page if paymode is userselect since paymode could change on POS after scans.
				   PricingHelper.Currency.Equals("units")  &&
				   PricingHelper.UnitPriceKKCEnabled)
				{
					show=true;
				}
				else
				{
					show=false;
				}
				
			}

			return show;
		}
	}
}
