/*
 * Loads, edits and stores workflow task times for the kiosk. EnteringForm reads each time from the
 * APEX category through TaskTimesHelper into a private field, turning negative values into zero.
 * The form changes those fields through the properties. Save writes them back and returns to the
 * previous screen. Cancel returns without writing anything. Edits exist only in the fields until
 * Save runs, so EnteringForm must run before the form reads the properties.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.LabMgr;
using Velneto.RetailPlatform.PickupTime;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.EnablerManagement;


namespace Velneto.DPS.Admin.LabManager
{
    class FormWorkflowTimeSetupController : SetupKioskFormController, FormWorkflowTimeSetup.IFormWorkflowTimeSetupController
    {
        /// <summary>
        /// Working copies of the times. EnteringForm fills them, the properties change them, and
        /// only Save stores them.
        /// </summary>
        private int _filmPrepTime;
        private int _previewRate;
        private int _packagingTime;
        private int _bindingTime;
        private int _canvasTime;
        private int _cdDVDLoadTime;

        /// <summary>
        /// Keys for TaskTimesHelper. A category together with a property name picks out one stored
        /// time.
        /// </summary>
        private string catAPEX = "APEX";
        private string catDLS = "DLS";
        private string propFilmPrep = "FilmPreparationTime";
        private string propPrevRate = "PreviewRate";
        private string propPackTime = "PackagingTime";
        private string propBindTime = "PhotoBookBindingTime";
        private string propCanvasTime = "CanvasFinishingTime";
        private string propCDDVDLoadTime = "LoadingLatency";

        public FormWorkflowTimeSetupController(Navigator navigator)
            : base(navigator)
        {
        }

        public void Save()
        {
            TaskTimesHelper.SetProperty(catAPEX, propFilmPrep, _filmPrepTime);
            // The film preparation time is also written under DLS, although EnteringForm reads it
            // only from APEX. The other times are written to APEX only.
            TaskTimesHelper.SetProperty(catDLS, propFilmPrep, _filmPrepTime);
            TaskTimesHelper.SetProperty(catAPEX, propPrevRate, _previewRate);
            TaskTimesHelper.SetProperty(catAPEX, propCDDVDLoadTime, _cdDVDLoadTime);
            TaskTimesHelper.SetProperty(catAPEX, propPackTime, _packagingTime);
            TaskTimesHelper.SetProperty(catAPEX, propBindTime, _bindingTime);
            TaskTimesHelper.SetProperty(catAPEX, propCanvasTime, _canvasTime);

            // Navigation comes after every write has been issued.
            Navigator.Navigate("previous");
        }

        public void Cancel()
        {
            // The fields are not stored, so the next EnteringForm reloads the stored values and
            // the edits are lost.
            Navigator.Navigate("previous");
        }

        public void EnteringForm()
        {
            int filmPrepTime = TaskTimesHelper.GetProperty(catAPEX, propFilmPrep);
            // A negative stored value shows as 0. For example, -1 becomes 0 and 15 stays 15. A
            // later Save writes the clamped value back.
            _filmPrepTime = (filmPrepTime < 0) ? 0 : filmPrepTime;
            int previewRate = TaskTimesHelper.GetProperty(catAPEX, propPrevRate);
            _previewRate = (previewRate < 0) ? 0 : previewRate;
            int cdDVDLoadTime = TaskTimesHelper.GetProperty(catAPEX, propCDDVDLoadTime);
            _cdDVDLoadTime = (cdDVDLoadTime < 0) ? 0 : cdDVDLoadTime;
            int packagingTime = TaskTimesHelper.GetProperty(catAPEX, propPackTime);
            _packagingTime = (packagingTime < 0) ? 0 : packagingTime;
            int bindingTime = TaskTimesHelper.GetProperty(catAPEX, propBindTime);
            _bindingTime = (bindingTime < 0) ? 0 : bindingTime;
            int canvasTime = TaskTimesHelper.GetProperty(catAPEX, propCanvasTime);
            _canvasTime = (canvasTime < 0) ? 0 : canvasTime;
        }

        public int FilmScanningPrepTime
        {
            get { return _filmPrepTime; }
            set { _filmPrepTime = value; }
        }

        public int ImagePreviewRate
        {
            get { return _previewRate; }
            set { _previewRate = value; }
        }

        public int CDDVDLoadingTime
        {
            get { return _cdDVDLoadTime; }
            set { _cdDVDLoadTime = value; }
        }

        public int PackagingTime
        {
            get { return _packagingTime; }
            set { _packagingTime = value; }
        }
        
        public int PhotoBookBindingTime
        {
            get { return _bindingTime; }
            set { _bindingTime = value; }
        }
        public int CanvasFinishingTime
        {
            get { return _canvasTime; }
            set { _canvasTime = value; }
        }

        public bool DisplayCanvas
        {
            get
            {
                // The flag is read from EnablerManager on each access and never cached. Save
                // stores the canvas time whether this is true or false.
                return EnablerManager.IsDeviceEnabled("LimitedCanvas");
            }
        }
    }
}
