/*
 * Tells a first pass through a view from a return pass by keeping a per-view breadcrumb flag in
 * task State. On the first pass it leaves the crumb and navigates forward. On a later pass it
 * restores the task's session, erases the crumb and steps back to the previous view.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;
using Velneto.PM.Common.Session;

namespace Velneto.PM.CommonForms
{
	public class ControllerRestoreCheckPoint : KioskFormController, IDummyController
	{
		protected string BREADCRUMB;
		public ControllerRestoreCheckPoint(Navigator navigator) : base(navigator)
		{
		}

		public void ThinkAndNavigate(ViewSettings viewSettings)
		{
			// Each view gets its own key; a view named "Pay" uses "Visited_Pay".
			BREADCRUMB = "Visited_" + viewSettings.Name;
			if ( FoundBreadCrumb )
			{
				SessionManager.Instance.RestoreSession(State.TaskId, "appmgr");
				EraseBreadCrumb();
				Previous();
			}
			else
			{
				LeaveBreadCrumb();
				Navigate(ActionNavigateValue);
			}
		}
		private bool FoundBreadCrumb
		{
			get
			{
				bool foundit = false;
				// A missing key and a stored false both count as not found.
				if (State.Contains(BREADCRUMB))
				{
					if ((bool)State[BREADCRUMB])
						foundit = true;
				}
				return foundit;
			}
		}

		private void EraseBreadCrumb()
		{
			State.Remove(BREADCRUMB);
		}

		private void LeaveBreadCrumb()
		{
			State.Add(BREADCRUMB, true);
		}
	}
}
