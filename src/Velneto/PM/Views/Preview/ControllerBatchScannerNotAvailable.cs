/*
 * Shows a dialog telling the user that a batch scan can't go ahead because no document scanner is
 * available. InitializeKioskFormView finds the first healthy batch scanner and tries to lock it
 * when it supports shared capture. It stores the lock's error code for GetMessageArgs and saves
 * the device's cookie in the task session's "session-state" table. That table is what
 * RapidPrintScannerCookie reads and writes. ThinkAndNavigate then continues or goes back depending
 * on the button pressed.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.DocumentScanService;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Preview
{

	/// <summary>
	/// this controller provides a view + logic for a message dialog to notify the user when a batch 
	///   entry cannot be completed due to no scanner available.
	///   -   Like FormBatchScannerNotAvailable is to batch entry, this dialog is to RapidPrint.
	/// </summary>
	public class ControllerBatchScannerNotAvailable : KioskFormController, Velneto.PM.CommonForms.FormDialog.IController
	{
		/// <summary>
		/// Set only by the Lock call in InitializeKioskFormView, so GetMessageArgs reports the
		/// outcome of the most recent lock attempt.
		/// </summary>
		protected SharedCaptureErrorCode _scannerError;
		private LoggingHelper _logger;

		public ControllerBatchScannerNotAvailable( Navigator navigator ) : base( navigator )
		{
		}

		#region IController Members

		public virtual string[] GetMessageArgs()
		{
			// Any code other than AlreadyLocked or Unavailable falls through to the no-device
			// text, so "?" is always replaced.
			string reason = "?";
			if( SharedCaptureErrorCode.AlreadyLocked == _scannerError )
			{
				reason = MediaSupport.Instance.GetTextString("FormScannerNotAvailable.Locked");
			}
			else if( SharedCaptureErrorCode.Unavailable == _scannerError )
			{
				reason = MediaSupport.Instance.GetTextString("FormScannerNotAvailable.NoService");
			}
			else //SharedCaptureErrorCode.NoDevice
			{
				reason = MediaSupport.Instance.GetTextString("FormScannerNotAvailable.NoDevice");
			}
			// The dialog takes a single format argument: the localized reason text.
			return new string[]{reason};
		}

		#endregion

		#region ControllerContract Members

		public virtual void ThinkAndNavigate( ViewSettings settings, int buttonpressed )
		{
			// Button 1 continues; every other button value, including 0 or negative values, is
			// treated as going back.
			if( 1 == buttonpressed )
			{
				Navigate( "continue" );
			}
			else
			{
				this.HandlePrevious();
			}
		}

		public virtual ViewChange InitializeKioskFormView()
		{
			ViewChange returnValue = ViewChange.Default;
			IDocumentScanCaptureDevice docScanner = TheScanner;

			// Devices that lack shared-capture support, or no device at all, skip locking and keep
			// ViewChange.Default.
			if( !( docScanner == null ) && ( docScanner is ISharedCaptureDevice ) )
			{
				int cookie = RapidPrintScannerCookie;
				// The out parameter overwrites the cookie read from session, so the value passed
				// in has no effect on Lock.
				if( (( ISharedCaptureDevice )docScanner).Lock(out cookie, out _scannerError) )
				{
					// Lock returning true selects the specialized message dialog, and false
					// selects Default; _scannerError is filled either way.
					returnValue = ViewChange.MessageDialogSpecialized;
				}
				else
				{
					returnValue = ViewChange.Default; //dismiss dialog
				}
				// Runs whether or not Lock succeeded, so the session always ends up with the
				// device's current cookie.
				RapidPrintScannerCookie = (( ISharedCaptureDevice )docScanner).Cookie;
			}

			return returnValue;//default=show normal batch scanner dialog
		}

		protected IDocumentScanCaptureDevice TheScanner
		{
			get
			{
				IDocumentScanCaptureDevice returnValue = null;
				try
				{
					string deviceName = "";
					// Only the first healthy scanner reported by the helper is used, and it is
					// resolved by name through DeviceManager.
					IDevice device = RapidPrintScannerHelper.Instance.GetFirstHealthyBatchScanner();
					if( !(device==null) )
					{
						deviceName = device.DeviceName;

						// If the device does not implement IDocumentScanCaptureDevice, the cast
						// throws; the catch below logs it and returns null.
						returnValue = ( IDocumentScanCaptureDevice )DeviceManager.Instance.GetDevice( deviceName );
						Logger.LogInfo( "scanDev: " + deviceName );
					}
					else
					{
						Logger.LogWarn("No document scanners available - device name cannot be determined!");
					}
				}
				catch( Exception exc )
				{
					Logger.LogErr( "Exception accessing the document scanner device, message = " + exc.ToString() );
					returnValue = null;
				}
				return returnValue;
			}
		}

		protected int RapidPrintScannerCookie
		{
			get
			{
				// -1 is returned when the session table is missing, holds no entry, holds null, or
				// cannot be read (for example, a non-int value fails to unbox and is logged).
				int returnValue = -1;
				try
				{
					Velneto.PM.Common.Session.ISession session = SessionManager.Instance.GetTaskSession( State.TaskId );
					System.Collections.Hashtable sessionState = ( System.Collections.Hashtable )session.GetBusinessObject( "session-state" );
					if( sessionState != null && sessionState.Contains( "rapid-scanner-cookie" ) && (sessionState[ "rapid-scanner-cookie" ]!=null))
					{
						returnValue = ( int )sessionState[ "rapid-scanner-cookie" ] ;
					}
				}
				catch( Exception exc )
				{
					Logger.LogErr( "Exception accessing the document scanner cookie from session state data, message = " + exc.ToString() );
				}
				return returnValue;
			}
			set
			{
				Velneto.PM.Common.Session.ISession session = SessionManager.Instance.GetTaskSession( State.TaskId );
				System.Collections.Hashtable sessionState = ( System.Collections.Hashtable )session.GetBusinessObject( "session-state" );
				// With no "session-state" table the value is silently dropped; this setter has no
				// catch, so session lookup failures reach the caller.
				if( null != sessionState )
				{
					sessionState[ "rapid-scanner-cookie" ] = value;
				}
			}
		}

		protected LoggingHelper Logger
		{
			get
			{
				// Created on first use and reused by every later log call.
				if( null == _logger )
				{
					_logger = new LoggingHelper("ControllerBatchScannerNotAvailable");
				}
				return _logger;
			}
		}
		#endregion
	}
}
