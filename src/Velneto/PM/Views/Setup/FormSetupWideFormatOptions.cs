using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using static Velneto.RetailPlatform.Media.Languages;

namespace Velneto.PM.Views.Setup
{
    /// <summary>
    /// FormSetupWideFormatOptions 
    /// </summary>
    public class FormSetupWideFormatOptions : SetupKioskFormBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public FormSetupWideFormatOptions()
            : base()
        {
        }
        #endregion

        /// <summary>
        /// IController Interface used to communicate with the Controller object.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            int getPrintLimit();
            void setPrintLimit(int newLimit);
            int getMaxPrintLimit();
            bool saveAllSettings();
            bool ChangesMade { get; set; }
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
