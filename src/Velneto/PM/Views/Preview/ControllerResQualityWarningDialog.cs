/*
 * Decides whether to warn that some images may print poorly, and routes the user onward.
 * InitializeKioskFormView reads the task state, counts the flagged images and sets the fields that
 * GetMessageArgs and ThinkAndNavigate later read, so it has to run before them.
 */
using System;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Preview
{
    public class ResQualityWarningDialogController : KioskFormController, FormDialog.IController
    {
        int _count = 0;
        bool _showForm = true;
        IMediaSupport _mm = RetailPlatform.Media.MediaSupport.Instance;

        public ResQualityWarningDialogController(Navigator navigator)
            : base(navigator)
        {
        }

        public ViewChange InitializeKioskFormView()
        {
            // A missing setting keeps the warning on; only a present value other than "true" turns
            // it off.
            string showWarning = State["show-resolution-warning"] as string;
            if(showWarning != null && !showWarning.Equals("true"))
            {
                _showForm = false;
            }

            if (_showForm)
            {
                _count = GetLowResImageCount();
                // With no flagged images there is nothing to warn about, so the dialog exits
                // without being shown.
                if (_count == 0)
                {
                    _showForm = false;
                }
            }

            if (!_showForm)
            {
                return ViewChange.Exit;
            }

            return ViewChange.Update;
        }

        public string[] GetMessageArgs()
        {
            return new string[] { _count.ToString() };
        }

        public void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
            // Button 0 continues and any other index takes the fix path; a suppressed dialog
            // always continues.
            if (!_showForm || buttonpressed == 0)
            {
                Navigate("continue");
            }
            else
            {
                Navigate("fix");
            }
        }

        //Number of lowres images that won't print well
        private int GetLowResImageCount()
        {
            int count = 0;

            // Batch information wins when both keys exist; with neither, the count stays 0.
            if (State.Contains("batch-information"))
            {
                BatchInformation info = State["batch-information"] as BatchInformation;
                count = info.ResolutionWarningCount();
            }
            else if (State.Contains("itembatch-information"))
            {
                ItemBatchInformation info = State["itembatch-information"] as ItemBatchInformation;
                count = info.ResolutionWarningCount();
            }
            return count;
        }
    }
}
