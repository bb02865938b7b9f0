/*
 * Asks the customer to choose a clear caption setting, off or date, for thermal prints, or skips
 * the form and lets the thermal setting decide. Choices are kept in the task session's shared
 * session-state table, while a displayed flag lives in the navigation State. ShouldShowForm
 * decides whether to render, and EnteringForm sets the flag and clears earlier choices.
 * ButtonSelected records the choice plus a per-task bypass marker, and HandlePrevious drops the
 * flag so a later visit is judged afresh.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.CommonForms;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.ServicePrints;
using Velneto.PM.AppObjects;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.RBMSupport;

namespace Velneto.PM.Views.Output
{
	public class SelectThermalClearCaptionController : KioskFormController, FormSelectClearCaption.IController
	{
		//
		// Constants
		//
		private const string _CLEARCAPTION_OFF_TYPE						= "ClearCaption.Off";
		private const string _CLEARCAPTION_DATE_TYPE					= "ClearCaption.Date";
		private const string _STATE_CLEARCAPTION_KEY					= "thermal-ClearCaption";
		private const string _STATE_DISPLAYED_KEY						= "FormSelectThermalClearCaption-displayed";
		private const string _STATE_BYPASS_KEY							= "bypass-thermal-clearcaption";
		private const string _STATE_ASK_CLEARCAPTION_KEY				= "ClearCaptionAvailable";
		//
		// Member Variables
		//
		private LoggingHelper					_logger;
		/// <summary>
		/// Fixed button order: index 0 is Off and index 1 is Date, and the label, button and
		/// selection methods all index into this array.
		/// </summary>
		protected string[]						_clearCaption;
		private Hashtable						_sessionState = null;
		//
		// Properties
		//
		protected override string ActionNavigateValue
		{
			get { return "TODO: action nav value"; }
		}
		//
		// Constructor
		//
		public SelectThermalClearCaptionController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : base(navigator)
		{
			_logger						= new LoggingHelper("FormSelectClearCaptionController");

			ISession tasksession = SessionManager.Instance.GetTaskSession(State.TaskId);
			_sessionState				= tasksession.GetBusinessObject("session-state") as Hashtable;

			_clearCaption				= new string[] { _CLEARCAPTION_OFF_TYPE, _CLEARCAPTION_DATE_TYPE };
		}
		//
		// Interface
		//
		public virtual void EnteringForm()
		{
			State[_STATE_DISPLAYED_KEY] = "true";
			// Clearing both keys on entry discards any choice made earlier, so the customer must
			// choose again on this form.
			_sessionState.Remove(_STATE_BYPASS_KEY);
			_sessionState.Remove(_STATE_CLEARCAPTION_KEY);
		}

		public override void HandlePrevious()
		{
			State.Remove(_STATE_DISPLAYED_KEY);
			base.HandlePrevious();
		}

		public virtual ViewChange ShouldShowForm()
		{
			// If we don't have the right state informaiton to do the test then we aren't in a workflow 
			//  that should show this form in any case.
			if (!State.Contains(_STATE_ASK_CLEARCAPTION_KEY))
			{
				Navigator.Redirect("continue");
				return ViewChange.DontRender;
			}

			string askclearcaption = (string)State[_STATE_ASK_CLEARCAPTION_KEY];
			// Only a null value or the exact lowercase string "false" disables the form; any other
			// value goes on to the checks below.
			if (askclearcaption == null || askclearcaption.Equals("false"))
			{
				Navigator.Redirect("continue");
				return ViewChange.DontRender;
			}

			// End early if not relevant
			//
			if (State.Contains(_STATE_DISPLAYED_KEY))
			{
				return ViewChange.Unchanged;
			}

			string mediaType = (string)State["media-type"];
			if (mediaType == null || !mediaType.Equals("thermal"))
			{
				Navigator.Redirect("continue");
				return ViewChange.DontRender;
			}

			// Bail out if we already have the value for application "we've set the caption"
			if (_sessionState[_STATE_CLEARCAPTION_KEY] != null ||
				(_sessionState[_STATE_BYPASS_KEY] != null && _sessionState[_STATE_BYPASS_KEY].Equals(State.TaskId))
				)
			{
				// The bypass marker skips the form only for the task whose id it holds.
				Navigator.Redirect("continue");
				return ViewChange.DontRender;
			}

			// With no earlier choice, the thermal setting decides: "AskCustomer" renders the form,
			// and any other value is stored as the caption before the form is skipped.
			string captionvalue = ThermalSettings.Instance.GetClearCaption();
			if ("AskCustomer" == captionvalue)
			{
				return ViewChange.Unchanged;
			}
			else
			{
				_sessionState[_STATE_CLEARCAPTION_KEY] = captionvalue;
				Navigator.Redirect("continue");
				return ViewChange.DontRender;
			}
		}

		public virtual void ButtonSelected(int index)
		{
			string captionvalue;
			// Any entry that matches neither constant is treated as Off.
			switch (_clearCaption[index])
			{
				case _CLEARCAPTION_OFF_TYPE:
					captionvalue	= _CLEARCAPTION_OFF_TYPE;
					break;
				case _CLEARCAPTION_DATE_TYPE:
					captionvalue	= _CLEARCAPTION_DATE_TYPE;
					break;
				default:
					captionvalue	= _CLEARCAPTION_OFF_TYPE;
					break;
			}

			_logger.LogDebug("Print finish = " + captionvalue);

			// Keep from looping.
			if (_sessionState != null)
			{
				_sessionState[_STATE_BYPASS_KEY]		= State.TaskId;
				_sessionState[_STATE_CLEARCAPTION_KEY]	= captionvalue;
			}

		}

		/// <summary>
		/// Both key methods return null for an index outside the array instead of throwing.
		/// </summary>
		public virtual string LabelDatabaseKey(int index)
		{
			if (index < 0)
				return null;

			if (_clearCaption.Length <= index)
				return null;

			return _clearCaption[index];
		}

		public virtual string ButtonDatabaseKey(int index)
		{
			if (index < 0)
				return null;

			if (_clearCaption.Length <= index)
				return null;

			return _clearCaption[index];
		}

		public virtual int ButtonCount
		{
			get
			{
				return _clearCaption.Length;
			}
		}

		public virtual bool ShowWarning()
		{
			return true;
		}

		public virtual string GetWarningText()
		{
			return MediaSupport.Instance.GetTextString("ClearCaption.Maybe");
		}
		#region IController Members
		#endregion
	}
}
