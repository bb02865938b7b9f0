/*
 * Shows an information dialog when the input source collection holds more pictures than one
 * slideshow can take, and passes that limit as the message argument. The count runs with the input
 * filter widened to all inputs, and the filter is put back afterwards. Any error while counting
 * shows the dialog.
 */
using System;

using System.Collections;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.MIKEObjects;
using static Velneto.PM.CommonForms.FormDialog;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;


namespace Velneto.PM.Views.Output
{
    public class SlideShowInfoDialogController : KioskFormController, IController
    {
        private LoggingHelper mLog;

        public SlideShowInfoDialogController(Navigator navigator)
            :
            base(navigator)
        {
            mLog = new LoggingHelper("SlideShowInfoDialogController");
        }

        #region IController Members

        public ViewChange InitializeKioskFormView()
        {
            try
            {
                ISession lSession = SessionManager.Instance.GetTaskSession(State.TaskId);

                Hashtable lStateTable = (Hashtable)lSession.GetBusinessObject("session-state");

                MIKE lMike = lSession.GetBusinessObject("mike") as MIKE;
                InputSourceFilter lOldFilterSetting = lMike.InputTypesFilter;
                // Widening the filter makes the count include every input type; the earlier filter
                // is put back right after counting.
                lMike.InputTypesFilter = InputSourceFilter.AllInputs;

                int sc;
                // The archive collection is counted in place of the current one whenever it is
                // present.
                if (lStateTable.Contains("archive-input-source-collection"))
                    sc = lMike.NumberOfSources(lStateTable["archive-input-source-collection"].ToString());
                else
                    sc = lMike.NumberOfSources(lStateTable["current-input-source-collection"].ToString());
                lMike.InputTypesFilter = lOldFilterSetting;

                // Example: with a limit of 100, 101 sources show the dialog, while exactly 100 do
                // not.
                if (sc > new SetupPictureDVD().Most_PicturesSlide)
                    return ViewChange.Yes;
                else
                    return ViewChange.No;
            }
            catch (Exception lEx)
            {
                // On failure the dialog is shown rather than skipped.
                mLog.LogErr("Exception while trying to determine whether to show the view, exception message = " + lEx.Message);
                return ViewChange.Yes;
            }
        }

        public string[] GetMessageArgs()
        {
            int lSsMaxPics = new SetupPictureDVD().Most_PicturesSlide;
            return new string[] { lSsMaxPics.ToString() };
        }

        /// <summary>
        /// Every button is shown.
        /// </summary>
        public bool ShouldShowButton(int index, string labelKey)
        {
            return true;
        }
        #endregion
        #region IController Members

        /// <summary>
        /// Every button leads to "continue".
        /// </summary>
        public virtual void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
            Navigate("continue");
        }

        #endregion
    }
}
