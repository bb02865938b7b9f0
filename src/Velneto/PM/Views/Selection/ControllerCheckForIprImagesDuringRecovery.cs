/*
 * Adapts the IPR image check to crash recovery. Session setup only reports full progress. A failed
 * image lookup marks the current IPR as having no photos, raises a failure whose message key
 * depends on what was found, and then reports full progress.
 */
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.Selection
{
    /// <summary>
    /// ControllerCheckForIprImagesDuringRecovery
    /// </summary>
    class ControllerCheckForIprImagesDuringRecovery : ControllerCheckForIprImages
    {
        #region Constructor

        /// <summary>
        /// ControllerCheckForIprImagesDuringRecovery call origin constructor
        /// </summary>
        /// <param name="navigator">navigator</param>
        public ControllerCheckForIprImagesDuringRecovery(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
            : base(navigator)
        {
            mLog = new Velneto.RetailPlatform.Logging.LoggingHelper("ControllerCheckForIprImagesDuringRecovery");
            this._canceled = false;
        }

        #endregion

        #region Member Function

        /// <summary>
        /// ControllerCheckForIprImagesDuringRecovery SetupSession only completes the progress
        /// </summary>
        protected override void SetupSession()
        {
            // Reports 100 percent at once; no session is set up here.
            FireProgress(100);
        }

        /// <summary>
        /// ControllerCheckForIprImagesDuringRecovery LookForImagesFailed method implementation
        /// </summary>
        protected override void LookForImagesFailed()
        {
            IprStateInformation iprInfo = IprStateInformation.GetIprStateInformation(IprStateInformation.CurrentIprIdentifier);
            // The no-photos flag is set on the current IPR's state before any failure is raised.
            iprInfo.HasNoPhotos = true;

            ProgressFailureArgs args;

            // A device with no images gets a crash-recovery key; no device at all gets
            // NoMediaFound.
            if (FoundDeviceButNoImages)
            {
                if (iprInfo.IsUsingContactPhotos)
                {
                    // The current identifier is appended, so an identifier "A" gives
                    // "NoIprContactImagesFound_CrashRecovery.A".
                    args = new ProgressFailureArgs("NoIprContactImagesFound_CrashRecovery." + IprStateInformation.CurrentIprIdentifier);
                }
                else
                {
                    args = new ProgressFailureArgs("NoIprImagesFound_CrashRecovery");
                }
            }
            else
            {
                args = new ProgressFailureArgs("NoMediaFound");
            }

            RaiseOnProgressFailure(args);

            // Progress is still reported as complete after the failure is raised.
            FireProgress(100);
        }

        #endregion
    }
}
