using System.Collections.Generic;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using FormOptions = Velneto.PM.CommonForms.FormOptions;
using Velneto.RetailPlatform.Gui.WinForm;
using static Velneto.RetailPlatform.Media.Languages;

namespace Velneto.PM.Views.Setup
{
    public class FormOnlineUserTraining : SetupKioskFormBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public FormOnlineUserTraining()
            : base()
        {
        }
        #endregion

        /// <summary>
        /// IController Interface used to communicate with the Controller object.
        /// </summary>
        public interface IController
        {
            List<string> ListOfFlagKeys { get; }
            List<string> ListOfLangKeys { get; }

            List<string> GetListOfModuleNames(string selectedlanguage);
            string GetSelectedLessonPath(string modulename);
            void Navigate();
        }

        /// <summary>
        /// Return the control cast to the IController interface
        /// </summary>
        IController MyController
        {
            get { return this.Controller as IController; }
        }
    }

}
