/*
 * Runs one EIAHelper call on a background thread while a modal FormNetworkTestConnectionDialog is
 * open on the UI thread, then reports the result to that dialog. The caller sets EIAHelperObj and
 * CmdType, calls Start, and then calls ShowDialog. Run picks the helper method for the command and
 * pushes its boolean result into the dialog. It then closes the dialog itself for the register
 * commands, or relabels its button so the user closes it. Every dialog update is marshalled to the
 * UI thread through Invoke.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using Velneto.PM.CommonForms;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ExternalInterfaceAgent;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.DPS.Admin.PhotoGifting
{
	#region Routing Tier connection thread
	/// <summary>
	/// Make connection to Fullfillment EIA service, in a separate thread to avoid UI freeze.
	/// </summary>
	internal class EIAConnectionThread
	{

		private static string _myThreadName = "EIaConnectionThread";

		private FormNetworkTestConnectionDialog _dialog;
		private Thread _myThread;
		private LoggingHelper _logger;
		private EIAHelper _helper;
		private CommandType _cmdType;
		private bool _registrationAccepted = false;

		public delegate void AutoDismissDialogHandler();
		public delegate void UpdateDialogStatusHandler(bool status);

		public EIAConnectionThread(FormNetworkTestConnectionDialog dialog)
		{
			// The thread is created here but runs only after Start, so the EIAHelperObj and
			// CmdType setters must be called between construction and Start. Run reads both values
			// on the worker thread.
			_myThread = new Thread(new ThreadStart(Run));
			_logger = new LoggingHelper(_myThreadName);
			_dialog = dialog;

			_dialog.ResetStatus();
		}

		private void AutoDismissDialog()
		{
			try
			{
				// This is called from the worker thread, so the method re-enters itself through
				// Invoke, and on the UI thread InvokeRequired is false so the else branch runs.
				// Invoke blocks the worker until the UI thread has finished.
				if (_dialog.InvokeRequired)
				{
					AutoDismissDialogHandler d = new AutoDismissDialogHandler(AutoDismissDialog);
					_dialog.Invoke(d, new object[] { });
				}
				else
				{
					// Setting DialogResult on a form shown with ShowDialog closes it, so the
					// caller's ShowDialog returns OK.
					_dialog.DialogResult = DialogResult.OK;
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr("AutoDismissDialog: {0}",ex.ToString());
			}
		}


		private void RequestDismissDialog()
		{
			try
			{
				if (_dialog.InvokeRequired)
				{
					AutoDismissDialogHandler d = new AutoDismissDialogHandler(RequestDismissDialog);
					_dialog.Invoke(d, new object[] { });
				}
				else
				{
					// The dialog stays open with only its button relabelled, so the user closes it
					// after reading the result.
					_dialog.SetDialogButtonLabel("Common.OK");
					_dialog.SetDialogButtonIcon("Dialog.Button.OK");
					_dialog.Update();
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr("AutoDismissDialog: {0}", ex.ToString());
			}
		}


		private void UpdateDialogStatus(bool status)
		{
			try
			{
				if (_dialog.InvokeRequired)
				{
					UpdateDialogStatusHandler d = new UpdateDialogStatusHandler(UpdateDialogStatus);
					_dialog.Invoke(d, new object[] { status });
				}
				else
				{
					_dialog.SetFulfillServerStatus(status);
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr("AutoDismissDialog: {0}", ex.ToString());
			}
		}



		public void Run()
		{
			_myThread.Name = _myThreadName;

			doConnection();
			// The three registration steps close the dialog without user input. TEST_CONNECTION,
			// NOT_SET and any other value take the else branch.
			if ( _cmdType == CommandType.BEGIN_REGISTER || 
				 _cmdType == CommandType.FINISH_REGISTER || 
				 _cmdType == CommandType.REREGISTER )
			{
				AutoDismissDialog();
			}
			else
			{
				RequestDismissDialog();
			}
		}

		public void Start()
		{
			_myThread.Start();
		}

		public EIAHelper EIAHelperObj
		{
			set { _helper = value; }
		}

		public CommandType CmdType
		{
			set { _cmdType = value; }
		}

		public bool RegistrationAccepted
		{
			set { _registrationAccepted = value; }
		}


		/// <summary>
		/// Connect to EIA Server by calling the EIAHelper method for the current command type
		/// and report the result to the dialog.
		/// </summary>
		private bool doConnection()
		{
			bool status = true;

			try
			{
				switch (_cmdType)
				{
					case CommandType.TEST_CONNECTION:
						status = _helper.TestConnection();
						break;
					case CommandType.BEGIN_REGISTER:
						status = _helper.RetrieveStoreInformation();
						break;
					case CommandType.FINISH_REGISTER:
						status = _helper.RegisterKiosk();
						break;
					case CommandType.REREGISTER:
						status = _helper.RegisterKiosk(true);
						break;
					// NOT_SET, which _cmdType holds when CmdType was never set, lands here without
					// touching _helper.
					default:
						_logger.LogErr("Unsupported CommandType:{0}", _cmdType);
						status = false;
						break;
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr("FAILED to connect. Exception: " + ex.ToString());
				status = false;
			}

			// The dialog's status is updated before Run decides how to dismiss it, so it is
			// already in place when the dialog closes or its button changes.
			UpdateDialogStatus(status);

			return status ;
		}
	}

	public enum CommandType 
	{ 
		NOT_SET = 0,
		TEST_CONNECTION = 1, 
		BEGIN_REGISTER = 2, 
		FINISH_REGISTER = 3, 
		REREGISTER = 4
	};

	#endregion
}
