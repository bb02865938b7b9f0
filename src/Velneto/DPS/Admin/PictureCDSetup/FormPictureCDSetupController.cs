/*
 * Lets a setup screen edit the picture CD type and read two limits from helpers. The constructor
 * copies the current type into a string, and the view changes only that copy through TypeOfCD.
 * Save turns it back into a DPSCDType, writes it to PictureCDHelper, then navigates to "previous".
 * Cancel navigates the same way without writing.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.DPS.AppObjects;

using FormPictureCDSetup;


namespace Velneto.DPS.Admin.PictureCDSetup
{
    class FormPictureCDSetupController : PM.GUIComponents.SetupKioskFormController, IFormPictureCDSetupController
    {
        private string typeOfCD;        
        private ViewSettings viewSettings;
        private LoggingHelper _logger;
        private PictureCDHelper pictureCDHelper;
        private EnterOrderConfigHelper m_ConfigHelper;
        public FormPictureCDSetupController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormPictureCDSetupController");
            pictureCDHelper = new PictureCDHelper();
            m_ConfigHelper = new EnterOrderConfigHelper();
            // The enum is held as text, and ToString followed by Enum.Parse gives back the same
            // member.
            typeOfCD = PictureCDHelper.TypeOfCD.ToString();
        }
    
        private void SaveSettings()
        {
            // Enum.Parse throws unless the text names a DPSCDType member or is a number, and then
            // Save does not navigate.
            PictureCDHelper.TypeOfCD = (DPSCDType) Enum.Parse(typeof(DPSCDType), TypeOfCD.ToString());
        }

        public void Save()
        {
            SaveSettings();
            Navigator.Navigate("previous");
        }

        public void Cancel()
        {
            // Edits to TypeOfCD are dropped.
            Navigator.Navigate("previous");
        }

        public void SetViewSettings(ViewSettings vs)
        {
            viewSettings = vs;
        }

        public string TitleTextKey
        {
            get { return "Setup.PictureCD.lblButton"; }
        }

        public string TypeOfCD
        {
            get { return typeOfCD; }
            // A null value throws NullReferenceException.
            set { typeOfCD = value.ToString(); }
        }
        public string GetMaxMB
        {
            get { return pictureCDHelper.MaxMBUpperLimit;}
        }
        public int GetMaxPixToCD
        {
            get { return m_ConfigHelper.MaxPixToCD; }
        }
    }
}
