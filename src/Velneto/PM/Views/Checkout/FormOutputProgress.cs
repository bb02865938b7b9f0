/*
 * Defines the checkout output-progress view together with the contract its controller must meet.
 * It also holds the numeric alarm responses, the alarm type names and the delegate types for
 * progress, alarm, status, USB and host-busy events. The form itself only decides whether it
 * appears: it asks the controller through IController2 and, on Hide, navigates to the value the
 * controller returned. The controller interfaces form a chain, IController through IController4,
 * in which each level adds members to the one before it.
 */
using System;
using ALARMOBJECTSLib;
using USBMONITORLib;

using System.Windows.Forms;
using EPXRECIPELib;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Alarm;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Network;
using Velneto.RetailPlatform.MultiheadHelper;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.DataHelper;

using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using EPXORDERSTATUSLib;



namespace Velneto.PM.Views.Checkout
{
	/// <summary>
	/// Summary description for FormOutputProgress.
	/// </summary>
	public class FormOutputProgress : KioskFormBase
	{
		/// <summary>
		/// This value sits outside the Response enum, which covers only 0 to 2.
		/// </summary>
		public const int AlarmCleared = -1;
		/// <summary>
		/// These are the ints that Respond takes, and Response gives them names, so
		/// (int)Response.Switch is 2.
		/// </summary>
		public const int RespondOK = 0;
		public const int RespondCancel = 1;
		public const int RespondSwitch = 2;
		/// <summary>The customer's answers to an output alarm, as Respond takes them.</summary>
		public enum Response { OK = RespondOK, Cancel = RespondCancel, Switch = RespondSwitch }
		/// <summary>
		/// Alarm kinds are named by plain strings; static readonly fields are read at run time
		/// rather than inlined.
		/// </summary>
		public static readonly string AlarmTypeUnrecognized = "Unrecognized";
		public static readonly string AlarmTypeLoadCD = "LoadCD";
		public static readonly string AlarmTypeLoadCDAuto = "LoadCDAuto";
		public static readonly string AlarmTypeLoadDVD = "LoadDVD";
		public static readonly string AlarmTypeLoadDVDAuto = "LoadDVDAuto";
		public static readonly string AlarmTypeLoadUSB = "LoadUSB";
		public static readonly string AlarmTypeLoadFloppy = "LoadFloppy";
		public static readonly string AlarmTypeSuccess = "Success";
		public static readonly string AlarmTypeFatal = "Fatal";
		public static readonly string AlarmTypeImpossible = "Impossible";
		public static readonly string AlarmTypeLowMedia = "LowMedia";
		public static readonly string AlarmTypeAutoSwitch = "AutoSwitch";

		public delegate void DatalessEventHandler();
		public delegate void AlarmEventHandler(IEpxAlarm alarm);
		/// <summary>
		/// Progress as a count done out of a count ordered, for example 3 of 10.
		/// </summary>
		public delegate void OutputProgressEventHandler(int ndone, int nordered);
		public delegate void StatusMessageEventHandler(string statustag);
		public delegate void USBStatusEventHandler(int totalSize);
		public delegate void HostBusyHandler(int orderId);

		public FormOutputProgress() : base()
		{
		}


		/// <summary>
		/// The cast targets IController2, so a controller that implements only IController yields
		/// null and InitializeKioskFormView throws.
		/// </summary>
		private IController2 MyController
		{
			get
			{
				return Controller as IController2;
			}
		}

		/// <summary>
		/// Asks the controller whether the form shows (ShouldShowForm); a form that doesn't moves on with the
		/// controller's navigate value.
		/// </summary>
		public override ViewChange InitializeKioskFormView()
		{
			string navValue;
			// navValue is used only when the answer is Hide; Show and Skip return without
			// navigating.
			ViewChange viewChange = MyController.ShouldShowForm(out navValue);
			if (viewChange == ViewChange.Hide)
			{
				((ControllerBase)Controller).Navigator.Navigate(navValue);
			}
			return viewChange;
		}

		public delegate void NavDelegate(string navValue);

		public interface IController
		{
			void EnteringForm();
			Microsoft.ApplicationBlocks.UIProcess.ViewChange ShouldShowForm(out string nav);

			void HookedUp();
			void DoEnd();
			bool IsLowMedia();
			string LowMediaAlarmString { get; }
			bool IsRenderInProgress();
			bool IsUsingInternalCDWriter();
			bool IsUsingCDAutoloader();
			bool IsRetailerCD();
			int DiscType { get; }
			/// <summary>
			/// Takes RespondOK, RespondCancel or RespondSwitch.
			/// </summary>
			void Respond(int response);
			void CancelSatelliteTask(int orderId);

			event OutputProgressEventHandler CDsCompletedChanged;
			event OutputProgressEventHandler DVDsCompletedChanged;
			event OutputProgressEventHandler USBsCompletedChanged;
			event OutputProgressEventHandler FloppiesCompletedChanged;
			event OutputProgressEventHandler PrintsCompletedChanged;
			event AlarmEventHandler AlarmRaised;
			event AlarmEventHandler AlarmCleared;
			event StatusMessageEventHandler StatusReceived;
			event DatalessEventHandler OrderCompleted;
			event HostBusyHandler HostBusy;
		}

		public interface IController2 : IController
		{
			bool IsOrderFinished { get; }
			event EventHandler DelegatedCDOrderStarted;
			void CheckHostBusyStatus();
		}
		
		/// <summary>
		/// The form's own code casts only as far as IController2; IController3 and IController4 add
		/// further members for controllers that offer them.
		/// </summary>
		public interface IController3 : IController2
		{
			event DatalessEventHandler DelegatedProductFailed;
		}

		public interface IController4 : IController3
		{
			bool IsDocumentCD { get; }
			/// <summary>
			/// The only settable member in the chain.
			/// </summary>
			bool IsUSB { get; set; }

			void LeavingForm();
			event USBStatusEventHandler USBStatus;
		}
	}
}
