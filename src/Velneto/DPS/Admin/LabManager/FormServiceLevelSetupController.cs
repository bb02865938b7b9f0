/*
 * Backs the service-level form by reading and writing singleton pickup-time helpers. EnteringForm
 * creates a PickupOptionsHelper and restores the current settings. The property setters change the
 * singletons directly. Save persists through SaveAllSettings and navigates to "previous", so
 * EnteringForm must run first or poHelper is null.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.PickupTime;
using Velneto.PM.GUIComponents;
using Velneto.DPS.AppObjects;

namespace Velneto.DPS.Admin.LabManager
{
	internal class FormServiceLevelSetupController : SetupKioskFormController, 
													 FormServiceLevelSetup.IFormServiceLevelSetupController
	{
		private PickupOptionsHelper poHelper;

		private int _priorityMinutes = 5;
		private int _priorityOneHour = 4;
		private int _prioritySameDay = 3;
		private int _priorityNextDay = 2;
		private int _priorityMultiDay = 1;

		#region Constructor
		public FormServiceLevelSetupController(Navigator navigator) : base(navigator)
		{

		}
		#endregion

		#region IFormServiceLevelSetupController Members

		public void Save()
		{
			poHelper.SaveAllSettings();			
			Navigator.Navigate("previous");
		}

		/// <summary>
		/// Cancel leaves without calling SaveAllSettings. The form writes properties only on Save,
		/// so nothing is written here.
		/// </summary>
		public void Cancel()
		{
			Navigator.Navigate("previous");
		}

		public void EnteringForm()
		{
			poHelper = new PickupOptionsHelper();
			poHelper.RestoreCurrentSettings();
		}

		public int MinutesMinimumTime
		{
			get{ return InMinutesPickupTimeHelper.Instance.MinimumTime; }
			set{ InMinutesPickupTimeHelper.Instance.MinimumTime = value; }
		}
		public int OneHourMinimumTime
		{
			get{ return OneHourPickupTimeHelper.Instance.MinimumTime; }
			set{ OneHourPickupTimeHelper.Instance.MinimumTime = value; }
		}

		public int MultiDayTurnaround
		{
			get{ return MultiDayPickupTimeHelper.Instance.TurnaroundTime; }
			set{ MultiDayPickupTimeHelper.Instance.TurnaroundTime = value; }
		}

		/// <summary>
		/// The time is kept as a short time string. Parsing a time-only string yields today's date
		/// at that time, for example "5:30 PM" gives today at 17:30. Both directions follow the
		/// current culture.
		/// </summary>
		public DateTime SameDayPickupTime
		{
			get{ return DateTime.Parse(EndofDayPickupTimeHelper.Instance.PickupTime); }
			set{ EndofDayPickupTimeHelper.Instance.PickupTime = value.ToShortTimeString(); }
		}

		/// <summary>
		/// The setter writes one cutoff to both the multi-day and next-day helpers, while the
		/// getter reads only the multi-day one.
		/// </summary>
		public DateTime MultiNextCutoffTime
		{
			get	{ return DateTime.Parse(MultiDayPickupTimeHelper.Instance.CutoffTime); }
			set
			{
				MultiDayPickupTimeHelper.Instance.CutoffTime = value.ToShortTimeString();
				NextDayPickupTimeHelper.Instance.CutoffTime  = value.ToShortTimeString();
			}
		}
		#endregion
	}
}
