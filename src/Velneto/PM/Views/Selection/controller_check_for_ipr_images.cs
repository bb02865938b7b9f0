/*
 * Checks for images on an IPR device, reusing the base device search. It records a failed search
 * as "no photos" in the current IprStateInformation and routes failures to contact selection or
 * input selection. DoCancel stops a running search. Its flag makes the next DoEnd navigate to
 * "cancel" and then clears itself.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Device;
using Velneto.PM.CommonForms;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Selection
{
	/// <summary>
	/// Summary description for ControllerCheckForIprImages.
	/// </summary>
	public class ControllerCheckForIprImages : ControllerCheckForImages ,ICancelProgressController
	{
		/// <summary>
		/// Set by DoCancel and read once by DoEnd, which clears it before navigating to "cancel".
		/// </summary>
		protected bool _canceled;
		public ControllerCheckForIprImages(Navigator navigator)
			: base(navigator)
		{
			_canceled = false;
		}

		#region override methods
		protected override void LookForImagesFailed()
		{
			IprStateInformation iprstate = IprStateInformation.GetIprStateInformation(IprStateInformation.CurrentIprIdentifier);
			iprstate.HasNoPhotos = true;			
			ProgressFailureArgs args;
			if (FoundDeviceButNoImages)
			{
                if (iprstate.IsUsingContactPhotos)
                {
                    // The key carries the IPR identifier. For example, identifier "A" gives
                    // "NoIprContactImagesFound.A".
                    args = new ProgressFailureArgs("NoIprContactImagesFound." + IprStateInformation.CurrentIprIdentifier);
                }
                else
                {
                    args = new ProgressFailureArgs("NoIprImagesFound");
                }
			}
			else
			{
				args = new ProgressFailureArgs("NoMediaFound");
			}
            RaiseOnProgressFailure(args);
			FireProgress(100);
		}

        public override void DoEnd(bool bFailure)
        {
			// A cancel takes priority over both success and failure, and leaves the IPR state
			// unchanged.
			if (_canceled)
			{
				_canceled = false;
                Navigate("cancel");
				return;
			}

			IprStateInformation iprstate = IprStateInformation.GetIprStateInformation(IprStateInformation.CurrentIprIdentifier);
			// Keeps HasNoPhotos in step with this result, so a success clears a flag left from an
			// earlier failure.
			iprstate.HasNoPhotos = bFailure;
			if (bFailure)
			{
                if (iprstate.IsUsingContactPhotos)
                {
                    Navigate("FormSelectContact");
                }
                else
                {
                    Navigate("ChooseInput");
                }
			}
			else
			{
				Navigate(_NAVIGATE_IMAGES_FOUND);
			}
		}
		#endregion override methods
		#region ICancelProgressController 
		public void DoCancel()
		{
			// The device cancel only works on an IFileCaptureDevice3. A failed cast or cancel is
			// logged and the cancel still goes ahead.
			mLog.LogInfo("DoCancel()");
			try
			{
				((IFileCaptureDevice3)mDevice).CheckForSourcesCancel();
			}
			catch (Exception ex)
			{
				mLog.LogErr("CheckForSourcesCancel() failed: " + ex.Message);
			}
			
			_canceled = true;
			// Detaching the handler means a later Complete event from the device does not reach
			// this controller.
			mDevice.CheckForSourcesEvent -= new CheckForSourcesEventHandler(CheckForImagesEvent);
			FireProgress(100);
		}
		#endregion
	}
}
