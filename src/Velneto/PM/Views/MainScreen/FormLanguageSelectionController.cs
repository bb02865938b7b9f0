/*
 * Runs the language-choice screen's logic: it decides whether the screen appears, supplies the
 * languages to show, applies the chosen language and moves on along the "continue" route.
 */
using System.Windows.Forms;

using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.TaskEndManagement;

namespace Velneto.PM.Views.MainScreen
{ 
    public class FormChooseLanguageController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController, FormChooseLanguage.IController
    {
        IMediaSupport _mm = MediaSupport.Instance;

        public FormChooseLanguageController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
            : base(navigator)
        { }

        #region Views.FormChooseLanguage.IController Members

        /// <summary>
        /// When the user-mode setting is off, the view is skipped by redirecting along "continue"
        /// and returning Proceed; otherwise Transition is returned and the screen is shown.
        /// </summary>
        public Microsoft.ApplicationBlocks.UIProcess.ViewChange InitializeKioskFormView()
        {
            bool show = UserModeSettings.IsEnabled("UM_LANGUAGE_SCREEN_ENABLED");
            if (!show)
                this.Redirect("continue");
            return show
                       ? Microsoft.ApplicationBlocks.UIProcess.ViewChange.Transition
                       : Microsoft.ApplicationBlocks.UIProcess.ViewChange.Proceed;
        }

        public Languages.LanguageDefinition[] GetLanguageList()
        {
            return Languages.Available;
        }

        public void LanguageSelected(string language)
        {
            // The language is set before Navigate is called, so it is already current when
            // navigation starts.
            Languages.Current = language;
            this.Navigate("continue");
        }

        public override void HandleTimeout()
        {
            // A timeout on this screen is passed on as a top-level timeout action.
            TaskEndMonitor.TopLevelAction("TopLevelTimeout");
        }
        #endregion

    }

}
