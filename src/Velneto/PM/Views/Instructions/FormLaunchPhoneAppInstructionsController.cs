/*
 * Runs the screen that waits for a phone to authenticate over wifi. WaitForPhone starts a
 * background thread on Authenticate, and the base class reports the outcome through
 * ClientAuthenticated or ClientVanished, which move on to "continue" or back to "previous" on the
 * UI thread. Every exit path, whether leaving, previous, start over, timeout or action, aborts the
 * wait thread first so it cannot outlive the screen.
 */
using System;
using System.Threading;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Device;
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device.IPR;

namespace Velneto.PM.Views.Instructions
{
	public class FormLaunchPhoneAppInstructionsController : WifiControllerBase, FormLaunchPhoneAppInstructions.IController
	{       
		private LoggingHelper _logger;

		private Thread _waitThread;
		
		public FormLaunchPhoneAppInstructionsController(Navigator navigator) : base(navigator)
		{
			_logger = new LoggingHelper("FormLaunchPhoneAppInstructionsController");
		}

		public virtual void EnteringForm()
		{
			// A missing wifi device is only logged; the form still opens.
			if (WifiDevice == null)
			{
				_logger.LogErr("EnteringForm: current capture device is NOT an IWifiDevice!");
			}
		}

		public virtual void LeavingForm()
		{
			KillThread();
		}

		public void WaitForPhone()
		{
			// The thread is kept in _waitThread so that KillThread can abort it later.
			_waitThread = new Thread(Authenticate);
			_waitThread.Name = "WaitForPhone";
			_waitThread.Start();
		}

		public bool Authenticated
		{
			get
			{
				// This is true only for Succeeded, and any other status reads false. The cast
				// throws if IPRDevice does not implement IIPRDevice2.
				return (((IIPRDevice2)IPRDevice).CurrentAuthenticationStatus == AuthenticationStatus.Succeeded);
			}
		}

		private void DoTheNavigate(object sender, EventArgs e)
		{
			// The callbacks may arrive off the UI thread, so the method re-invokes itself on
			// InvokeControl and returns. The second pass then calls Navigate on the UI thread.
			if (UIPManager.InvokeRequired())
			{
				UIPManager.InvokeControl.Invoke(new EventHandler(DoTheNavigate), new object[] { sender, e });
				return;
			}
			Navigate("continue");
		}

		private void KillThread()
		{
			// Setting the field to null makes repeated calls do nothing once the thread has been
			// aborted.
			if (_waitThread != null) _waitThread.Abort();
			_waitThread = null;
		}

		#region Overridden to kill the thread

		public override void HandlePrevious()
		{
			KillThread();
			base.HandlePrevious();
		}

		public override bool HandleStartOver()
		{
			KillThread();
			return base.HandleStartOver();
		}

		public override void HandleTimeout()
		{
			KillThread();
			base.HandleTimeout();
		}

		public override void HandleAction()
		{
			KillThread();
			base.HandleAction();
		}

		#endregion

		protected override void ClientAuthenticated()
		{
			base.ClientAuthenticated();
			// Clearing the reference here means the KillThread run by LeavingForm during this
			// navigation will not abort the wait thread.
			_waitThread = null;
			DoTheNavigate(this, EventArgs.Empty);
		}

		protected override void ClientVanished()          
		{
			base.ClientVanished();
			_logger.LogWarn("NumberOfClients has gone back to zero. Navigating Previous.");
			_waitThread = null;
			DoTheNavigatePrevious(this, EventArgs.Empty);
		}

		private void DoTheNavigatePrevious(object sender, EventArgs e)
		{
			if (UIPManager.InvokeRequired())
			{
				UIPManager.InvokeControl.Invoke(new EventHandler(DoTheNavigatePrevious), new object[] { sender, e });
				return;
			}
			Navigate("previous");
		}
	}
}
