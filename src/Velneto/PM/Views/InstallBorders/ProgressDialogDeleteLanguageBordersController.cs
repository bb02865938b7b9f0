/*
 * Deletes the borders of the languages chosen in the dialog, passing the border object's file
 * events to the base progress handler and reporting any thrown exception as a failure.
 */
#region namespaces

using Velneto.RetailPlatform.Logging;

#endregion

namespace Velneto.PM.Views.InstallBorders
{
	public class ProgressDialogDeleteLanguageBordersController: BorderProgress 
	{
        protected ProgressDialogDeleteLanguageBorders MyDialogForm;

		#region Constructors

        public ProgressDialogDeleteLanguageBordersController(ProgressDialogDeleteLanguageBorders parentForm)
            : base(parentForm) 
		{
			mLog = new LoggingHelper("DeleteLanguageBorders");

            MyDialogForm = parentForm;
		}
		#endregion Constructors

        public override void HandleActions()
        {
            //handle delete borders
            mBorderObject.OnBorderFilesEvent += new BorderFilesEventHandler(OnBorderFilesEvent);

            // The handler is attached before the call so deletion events reach it; the base
            // handler detaches it on completion.
            try
            {
                mBorderObject.BorderDeleteAllSelectedLanguages(MyDialogForm.mDeleteLanguageList);
            }
            catch (System.Exception e)
            {
                mLog.LogEvent(EventSeverity.Warning, "Failed to Delete Borders " + e.Message);
                // FireFailure sends mErrorType, so it is set first.
                mErrorType = "DataBaseError";
                FireFailure();
            }
        }
	}
}
