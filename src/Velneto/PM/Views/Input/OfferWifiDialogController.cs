/*
 * Handles a dialog's button press: it looks up the navigation value for the pressed button and,
 * for the WiFi choice, writes a capture-device entry into the task's session state before handing
 * navigation to the base controller.
 */
using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.PM.Common.Session;

namespace Velneto.PM.Views.Input
{
	public class OfferWifiDialogController : FormDialogController
	{
		public OfferWifiDialogController(Navigator navigator)
			: base (navigator)
		{
		}


		public override ViewChange InitializeKioskFormView()
		{
			return ViewChange.Refresh;
		}

		public override void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
		{
			// Navigation values are a comma-separated list indexed by button number, so
			// buttonpressed must be within its length.
			String [] nav = settings.Navigator.GetAttribute("NavigationValues", "").Split(',');
			// Record WiFi as the current capture device when the WiFi choice is made
			if( nav[buttonpressed] == "gotowifi" )
			{
				ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
				Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
				sessionState["current-capture-device"] = "IPR-WIFI";
			}

			// Runs after the session update, so the next step sees the recorded device.
			base.ThinkAndNavigate (settings, buttonpressed);
		}
	}
}
