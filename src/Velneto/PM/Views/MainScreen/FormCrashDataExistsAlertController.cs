/*
 * Decides whether a kiosk alert about leftover crash-recovery data appears, and supplies its text
 * and three buttons. InitializeKioskFormView runs first: it shows the form only when checkpoints
 * are enabled and recovery data exists, and otherwise redirects on "continue". The alert view then
 * calls the FormManifestAlert.IController members for the top list text and for each button's
 * password, confirmation, work and reboot settings. Button1 deletes the checkpoint data, Button2
 * copies it into the shared VelnetoPMState, and Button3 changes nothing.
 */
namespace Velneto.PM.Views.MainScreen
{
	using System;
	using System.Collections.Generic;
	using Microsoft.ApplicationBlocks.UIProcess;
	using Velneto.RetailPlatform.Media;
	using Velneto.RetailPlatform.Config;
	using Velneto.PM.AppObjects;
	using Velneto.RetailPlatform.Logging;
	using Velneto.RetailPlatform.SoftwareManifest;
	
	internal class FormCrashDataExistsAlertController : KioskFormController,
		FormManifestAlert.IController
	{
		private const string TIMESTAMP_CONFIGSET = "TimeStampPrivateValues";
		private const double NUMBER_OF_DAY_TO_WAIT = 7.0;
		ViewSettings mViewSettings;
		IMediaSupport _mm = MediaSupport.Instance;
		LoggingHelper _log;
		List<IManifestEntry> _discrepancyList = null;

		/// <summary>
		/// The constructor.
		/// </summary>
		/// <param name="navigator">The navigator object</param>
		public FormCrashDataExistsAlertController(Navigator navigator) : base(navigator)
		{
			// The logger tags each message with this controller's name.
			_log = new LoggingHelper("FormCrashDataExistsAlertController");
		}

		#region Properties
		public ViewSettings MyViewSettings
		{
			set { mViewSettings = value; }
			get { return mViewSettings; }
		}

		#endregion

		#region Public Methods

		public ViewChange InitializeKioskFormView()
		{
			
			// When checkpoints are disabled, this check returns before CrashRecoveryDataExists is
			// read, so the checkpoint data is never accessed.
			if (!CrashCheckpointSupport.Instance.CreateCrashCheckpointsEnabled)
			{
				
				_log.LogWarn("FormCrashDataExistsAlertController - use of crash checkpoints is disabled");

				// CreateCrashCheckpointsEnabled is false
				// Do not show the alert screen.  
				// Go back to the task starter
				this.Redirect("continue");
				return ViewChange.ShowNextReplacingCurrent;
			}
			
			// Skipping the alert is the default; only a confirmed data check switches the result
			// to showing it.
			ViewChange result = ViewChange.ShowNextReplacingCurrent;
			
			// Determine whether we should show the alert screen or not.
			try
			{
				if (CrashCheckpointSupport.Instance.CrashRecoveryDataExists)
				{
					// show the screen
					result = ViewChange.ShowCurrentReplacingPrevious;
				}
			}
			catch (Exception e)
			{
				// Any exception while reading the checkpoint data is logged and treated like "no
				// data", so the alert is skipped rather than shown.
				_log.LogErr("Could not access the crash checkpoint data.  " + e);

				// we don't want to ever show this alert screen because of issues that could corrupt it
				result = ViewChange.ShowNextReplacingCurrent;
			}
			// This one redirect covers both the "no data" and the "read failed" outcomes; the
			// disabled case already redirected above.
			if (ViewChange.ShowNextReplacingCurrent == result)
			{
				// Don't need to show the form
				this.Redirect("continue");
			}
			return result;

		}
		public string GetAlertMessageForTopListBox()
		{
			// The alert wording is looked up by key through the media support singleton.
			return _mm.GetTextString("FormCrashDataExistsAlert.AlertMessage");
		}

		public List<string> GetAlertEntriesForTopListBox()
		{
			List<string> results = new List<string>();
			List<string> lines = new List<string>();

			if (null != lines && lines.Count > 0)
			{
				foreach (String str in lines)
				{
					if (!results.Contains(str))
					{
						results.Add(str);
					}

				}
			}


			if (results.Count == 0)
				return null;
			return results;
		}

		#region BottomListBox
		/// <summary>
		/// Returning false tells the view there is only the top list, so the two bottom-list
		/// methods below are not expected to be used.
		/// </summary>
		public bool UsingBottomListBox
		{
			get
			{
				bool retVal = false;
				return retVal;

			}

		}


		public string GetAlertMessageForBottomListBox()
		{
			// Only one list, so we shouldn't be calling this method.
			return _mm.GetTextString("FormManifestSWAlert.AlertMessage.Remote");
		}

		public List<string> GetAlertEntriesForBottomListBox()
		{
			// Only one list, so we shouldn't be calling this method.
			return null;
		}
		#endregion

		#region Button1

		public string SetupPassword
		{
			get
			{
					return PasswordSettings.SetupPassword;
			}
		}
		public bool Button1_SetupPasswordRequired
		{
			get
			{
					return false;
			}

		}

		public bool Button1_ShowAreYouSureDialog
		{
			get
			{
				return true;
			}
		}

		public string Button1_AreYouSureDialogDbKey
		{
			get
			{
				return null;
			}

		}

		/// <summary>
		/// Runs after the confirmation dialog that Button1_ShowAreYouSureDialog asks for, and
		/// removes the stored checkpoint data.
		/// </summary>
		public void Button1_DoWork()
		{
			CrashCheckpointSupport.Instance.DeleteCrashCheckpointData();
		}

		public bool Button1_RebootRequired
		{
			get
			{
				return false;
			}
		}


		#endregion
		#region Button2

		public bool Button2_SetupPasswordRequired
		{
			get { return false; }
		}
		public bool Button2_ShowAreYouSureDialog
		{
			get
			{
				return false;
			}

		}

		public string Button2_AreYouSureDialogDbKey
		{
			get
			{
				return null;
			}
		}

		public void Button2_DoWork()
		{
			// If State is not a VelnetoPMState, the cast yields null and nothing is recovered,
			// with no error raised.
			VelnetoPMState state = State as VelnetoPMState;

			if (state != null)
			{
				state.CrashRecoveryState = CrashCheckpointSupport.Instance.GetCrashRecoveryData();
			}
		}

		public bool Button2_RebootRequired
		{
			get
			{
				return false;
			}
		}
		
		#endregion
		#region Button3

		public bool Button3_SetupPasswordRequired
		{
			// Button3 asks for the setup password only when PasswordSettings has that password
			// enabled.
			get { return SetupPasswordRequired; }
		}
		
		public bool Button3_ShowAreYouSureDialog
		{
			get
			{
				return true;
			}
		}

		public string Button3_AreYouSureDialogDbKey
		{
			get
			{
				
				// Media text key for the confirmation message shown before Button3's choice takes
				// effect.
				return "FormCrashDataExistsAlert.ConfirmNoRecoverDialog.Message";
			}
		}

		/// <summary>
		/// Declining recovery does no work here, so the checkpoint data stays where it is.
		/// </summary>
		public void Button3_DoWork()
		{
			// function doesn't do anything
		}
		public bool Button3_RebootRequired
		{
			get
			{
				return false;
			}
		}

		#endregion


		#endregion

		#region Private Properties
		private List<IManifestEntry> DiscrepancyList
		{
			get
			{
				if (_discrepancyList == null)
				{
					_discrepancyList = new List<IManifestEntry>();
				}
				return _discrepancyList;
			}
		}
		private bool SetupPasswordRequired
		{
			get
			{
				return PasswordSettings.SetupPasswordEnabled;
			}
		}

		#endregion
	}
}
