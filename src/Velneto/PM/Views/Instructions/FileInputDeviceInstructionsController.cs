/*
 * Drives a kiosk view that shows instructions for reading files from a capture device and, when
 * the view allows it, watches for inserted media so the user can go on without pressing a button.
 * The constructor takes the first media detection device from the device manager. EnteringForm
 * resets the per-visit flags and starts detection, which subscribes to the device's detected
 * event. When media arrives, the handler stops detection and calls HandleAction, which navigates
 * straight to the action view. A lock-guarded one-shot flag lets only the first of action,
 * previous, timeout or start-over run on each visit.
 */
using System;
using System.Collections;
using System.Xml.XPath;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.EnablerManagement;

[assembly: CLSCompliant(true)]
namespace Velneto.PM.Views.Instructions
{
	/// <summary>
	/// Controller class for the file input device instructions view
	/// </summary>
	public class FileInputDeviceInstructionsController : KioskFormController, FormFileInputDeviceInstructions.IController
	{
		#region Member Variables

		/// <summary>
		/// Set through vs; the attribute properties return defaults while it is null.
		/// </summary>
		ViewSettings mViewSettings;

		/// <summary>
		/// Null when the device lookup fails; StopMediaDetection then does nothing.
		/// </summary>
		IMediaDetectionDevice _mediaDetection;

		/// <summary>
		/// Set only by ValidateInputDevice; its DeviceName picks the media type that
		/// StartMediaDetection watches for.
		/// </summary>
		IDevice _currentInputDevice;

		LoggingHelper _log = new LoggingHelper("FileInputDeviceInstructionsController");

		bool _actionHandled;

		object _actionHandledLock = new object();

		/// <summary>
		/// Set by the detection handler so that HandleAction navigates directly instead of running
		/// the base action.
		/// </summary>
		bool _mediaDetected = false;
		#endregion
		
		#region Events

		public event WaitForMediaAvailableBegin_Handler WaitForMediaAvailableBegin;
		public event WaitForMediaAvailableEnd_Handler WaitForMediaAvailableEnd;
		public event MediaNotAvailable_Handler MediaNotAvailable;
		#endregion
		

		#region Constructors
        /// <summary>
		/// Default constructor for the controller
		/// </summary>
        public FileInputDeviceInstructionsController(Navigator navigator) : base(navigator)
		{
			try
			{                
				// An empty result makes devices[0] throw, and the catch below then leaves
				// detection disabled.
				IDevice[] devices = DeviceManager.Instance.GetDevices(typeof(IMediaDetectionDevice));
				_mediaDetection = (IMediaDetectionDevice)devices[0];
			}
			catch (Exception )
			{
				_log.LogWarn("Failed to retrieve media detection device");

				_mediaDetection = null;
			}
		}
		#endregion
		
		#region Overrides

		public override void HandleAction()
		{
			if (!PermissionToHandleAction)
				return;

			// With this key set to "false", a later StartMediaDetection on the same state returns
			// early, so detection does not restart after the user has acted.
			State["media-auto-detect"] = "false";
			if (_mediaDetected)
            {
				this.Navigate(ActionNavigateValue);
            }
			else
			{
				base.HandleAction();
			}
		}
		
		public override void HandlePrevious()
		{
            if (PermissionToHandleAction)
            {
                base.HandlePrevious();
            }
		}

		public override void HandleTimeout()
		{
			if (PermissionToHandleAction)
			{
				base.HandleTimeout();
			}
		}

        public override bool HandleStartOver()
        {
			// If permission is refused, base.HandleStartOver is never called and false is
			// returned.
			return (PermissionToHandleAction && base.HandleStartOver());
			
        }
		#endregion 
	
		#region IKioskViewTransition Members
		public void KioskViewRemoved()
		{
			// Unsubscribes and stops the device when the view goes away, so a late event cannot
			// act on a removed view.
			StopMediaDetection();
		}

		#endregion

		#region IController Members

		public virtual void EnteringForm()
		{
			State["media-auto-detected"] = "false";
			// Reopens the one-shot guard so that one action is allowed per entry into the form.
			_actionHandled = false;
			_mediaDetected = false;
			StartMediaDetection();
		}

		public virtual bool DisplayForm
		{
			get
			{
				bool gotoNextForm = false;

				// Example: skip enabled with FirstImageOfPageIndex 0 sets gotoNextForm, so
				// DisplayForm is false; an index of -1 keeps the form shown.
				if ((State is VelnetoPMState) &&
					(((VelnetoPMState)State).SkipToThumbsState != null))
				{
					ISkipToThumbsInfo skipToThumbsInfo = ((VelnetoPMState)State).SkipToThumbsState as ISkipToThumbsInfo;
					if ((skipToThumbsInfo.SkipToThumbsEnabled == true) &&
						(skipToThumbsInfo.FirstImageOfPageIndex >= 0))
						gotoNextForm = true;
				}

				// If we are doing a skip to theumbs, Return False
				return !gotoNextForm;
			}
		}

		public virtual void NavigateToNextView()
		{
			Navigate("skipToThumbs");
		}

		public void NavigatePrevious()
		{
			// Unlike HandlePrevious, this bypasses the one-shot guard and does not consume it.
			base.HandlePrevious();
		}

		public virtual bool ValidateInputDevice()
		{
			bool result = false;
			
			ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
			
			Hashtable state = (Hashtable)session.GetBusinessObject("session-state");
			
			// An empty value falls back to the last selected capture device, which is written back
			// so later readers of the session state see it.
			string currentPath = (string)state["current-capture-device"];

			// If the current value is not set, see if we were in capturemode and set it
			if(string.IsNullOrEmpty(currentPath) && state.ContainsKey("last-selected-capture-device"))
			{
				currentPath = (string)state["last-selected-capture-device"];
				state["current-capture-device"] = currentPath;
			}

			
			if (currentPath != null && !currentPath.Equals(""))
			{
				
				// The result is true only when the path resolves to an IFileCaptureDevice;
				// otherwise _currentInputDevice keeps its earlier value.
				IDevice device = DeviceManager.Instance.GetDevice(currentPath);

				if (device != null)
				{
					if (device is IFileCaptureDevice)
					{
						_currentInputDevice = device;
						
						// If a valid device is found, then process will continue.
						result = true;
					}
				}
			}

			return result;
		}


		public virtual ViewSettings vs 
		{
			get
			{
				return mViewSettings;
			}
			set
			{
				mViewSettings = value;
			}
		}


		public virtual string InstuctionsText
		{
			get
			{
				if (mViewSettings == null)
				{
					return "";
				}
				// XPathNavigator.GetAttribute returns an empty string when the attribute is
				// missing.
				return mViewSettings.Navigator.GetAttribute("Instructions", "");
			}
		}

		public virtual string InstuctionsAudio
		{
			get
			{
				if (mViewSettings == null)
				{
					return "";
				}
				return mViewSettings.Navigator.GetAttribute("AudioKey", "");
			} 
		}

		public virtual string InstuctionsVideo
		{
			get
			{
				if (mViewSettings == null)
				{
					return "";
				}

				return mViewSettings.Navigator.GetAttribute("VideoKey", "");
			}
		}

		public virtual string BrowseButton
		{
			get
			{
				if (mViewSettings == null)
				{
					return "";
				}
				return mViewSettings.Navigator.GetAttribute("ButtonKey", "");
			}
		}
		
		public virtual string BrowseLabel
		{
			get
			{
				if (mViewSettings == null)
				{
					return "";
				}

				return mViewSettings.Navigator.GetAttribute("ButtonLabel", "");
			}
		}

		public virtual bool ShowVerifyStartOver
		{
			get
			{
				if (mViewSettings == null)
				{
					return true;
				}

				// Only an exact "false" or "False" hides the confirmation; "FALSE" or a missing
				// attribute leaves it shown.
				string tmp = mViewSettings.Navigator.GetAttribute("VerifyStartOver", "");

				if (tmp != null)
				{
					if (tmp.Equals("false") || tmp.Equals("False"))
					{
						return false;
					}
				}
				
				return true;
			}
		}

		/// <summary>Whether the instructions show their text (the tethered and document instructions say so).</summary>
		public virtual bool ShowInstructionalText()
		{
			return false;
		}

		#endregion

		#region Protected Methods

		protected void SendWaitForMediaAvailableBegin()
		{
			if (WaitForMediaAvailableBegin != null)
			{
				WaitForMediaAvailableBegin();
			}
		}

		protected void SendWaitForMediaAvailableEnd()
		{
			if (WaitForMediaAvailableEnd != null)
			{
				WaitForMediaAvailableEnd();
			}
		}

		protected void SendMediaNotAvailable(string tag)
		{
			if(MediaNotAvailable != null)
			{
				MediaNotAvailable(tag);
			}
		}
		#endregion

		#region Detection Related methods

		void StartMediaDetection()
		{
			if(State.Contains("media-auto-detect"))
			{
				string detect = State["media-auto-detect"] as string;
				// ToLower makes the check case-insensitive, so "False" also stops detection.
				if((detect != null) && (detect.ToLower() == "false"))
				{
					//short circut if already stopped. 
					return;
				}
			}
			string allow = mViewSettings.Navigator.GetAttribute("AllowMediaDetection", "");
			// Detection starts only when AllowMediaDetection is "true" in any letter case and a
			// detection device exists.
			if((allow != null) && (allow.ToLower() == "true") && (_mediaDetection != null))
			{
				string MediaDetectType = _currentInputDevice.DeviceName;
				//let's skip all other steps and get right to business.

				_mediaDetection.StartMediaDetection( null ,  MediaDetectType);

				IMediaDetectEvents media = _mediaDetection as IMediaDetectEvents;
				media.MediaDetectedEvent += new MediaDetectedEventHandler(events_MediaDetectedEvent);
			}
		}
		
		void StopMediaDetection()
		{
			if (_mediaDetection == null)
				return;

			IMediaDetectEvents media = _mediaDetection as IMediaDetectEvents;
			// Delegate removal matches by target and method, so this new delegate instance removes
			// the one added in StartMediaDetection.
			media.MediaDetectedEvent -= new MediaDetectedEventHandler(events_MediaDetectedEvent);

			_mediaDetection.StopMediaDetection();
		}

		/// <summary>
		/// Raised by the detection device. The flag is set before HandleAction so that it navigates
		/// to the action view, and stopping first unsubscribes the handler so it does not fire
		/// again.
		/// </summary>
		protected void events_MediaDetectedEvent()
		{
			_log.LogInfo("Media detected");
			_mediaDetected = true;
			StopMediaDetection();
			HandleAction();
		}

		#endregion

		#region Private Methods

		bool PermissionToHandleAction
		{
			get
			{
				// The lock makes the test-and-set atomic when a detection event races a button
				// press. Reading this property as true consumes the permission.
				lock (_actionHandledLock)
				{
					if (_actionHandled)
						return false;

					_actionHandled = true;
					return true;
				}
			}
		}
		#endregion

	}
}
