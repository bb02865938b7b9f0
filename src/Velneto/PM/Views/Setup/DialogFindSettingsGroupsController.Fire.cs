using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.Setup
{
    /// <summary>
    /// The progress events of the settings group search: the dialog moves its bar with FireProgress and shows
    /// "DialogFindSettingsGroups.Failure.{reason}" for a failure (no media, media without a settings group).
    /// </summary>
    public partial class DialogFindSettingsGroupsController
    {
        public void FireProgress(int percentDone)
        {
            if (OnProgress != null)
            {
                OnProgress(this, new ProgressEventArgs(percentDone));
            }
        }

        private void FireFailureCD(int reason)
        {
            FireFailure(reason == NO_CD ? "NoCD" : "InvalidCD");
        }

        private void FireFailureUSB(int reason)
        {
            FireFailure(reason == NO_USB ? "NoUSB" : "InvalidUSB");
        }

        private void FireFailure(string error)
        {
            mLog.LogInfo("Settings group search failed: " + error);
            if (OnProgressFailure != null)
            {
                OnProgressFailure(this, new ProgressFailureArgs(error));
            }
        }
    }
}
