/*
 * Controller for the film-processing setup form. It keeps the three times in fields and reads them
 * through TaskTimesHelper under category "DLS" when the form is entered. On Save it writes them
 * back. Save and Cancel both navigate to "previous". Cancel drops edits simply by not writing
 * them. The properties are plain field accessors with no range checks, so the values written are
 * the ones the form last assigned.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.LabMgr;

namespace Velneto.DPS.Admin.LabManager
{
    internal class FormFilmProcessingSetupController : Velneto.PM.GUIComponents.SetupKioskFormController,
        FormFilmProcessingSetup.IFormFilmProcessingSetupController
    {

        #region FormFilmProcessingSetup.IFormFilmProcessingSetupController
        
        #region Constructors

        public FormFilmProcessingSetupController(Navigator navigator)
            : base(navigator)
        {
        }

        #endregion


        #region Methods

        public void Save()
        {
            // Each time is written under its own property name, and navigation happens only after
            // all three writes.
            TaskTimesHelper.SetProperty(
                catDLS, propFilmProc, _filmProcTime);

            TaskTimesHelper.SetProperty(
                catDLS, propFilmPrep, _filmPrepTime);

            TaskTimesHelper.SetProperty(
                catDLS, propFilmBath, _filmBathTime);

            Navigator.Navigate("previous");
        }
        
        public void Cancel()
        {
            Navigator.Navigate("previous");
        }

        public void EnteringForm()
        {
            int iTemp = TaskTimesHelper.GetProperty(catDLS, propFilmProc);

            // Negative stored values are clamped. For example, a stored -5 loads as 0, which stays
            // within the form's spin minimum of 0.
            _filmProcTime = (iTemp >= 0 ? iTemp : 0);

            iTemp = TaskTimesHelper.GetProperty(catDLS, propFilmPrep);
            _filmPrepTime = ((iTemp >= 0) ? iTemp : 0);

            iTemp = TaskTimesHelper.GetProperty(catDLS, propFilmBath);
            _filmBathTime = ((iTemp >= 0) ? iTemp : 0);
        }

        #endregion


        #region Propertys

        public int FilmPreparationTime
        {
            get
            {
                return _filmPrepTime;
            }
            set
            {
                _filmPrepTime = value;
            }
        }

        public int FilmProcessingTime
        {
            get
            {
                return _filmProcTime;
            }
            set
            {
                _filmProcTime = value;
            }
        }

        public int FilmChemicalBathTime
        {
            get
            {
                return _filmBathTime;
            }
            set
            {
                _filmBathTime = value;
            }
        }

        #endregion
        
        #endregion
        

        #region Member Variables

        int _filmProcTime;
        int _filmPrepTime;
        int _filmBathTime;

        /// <summary>
        /// Category shared by every read and write. The three names below select each value within
        /// it.
        /// </summary>
        string catDLS = "DLS";

        // contain the request keyword to save
        string propFilmPrep = "FilmProcessingPreparationTime";
        string propFilmProc = "FilmProcessingRate";
        string propFilmBath = "FilmProcessingChemicalBathLatency";

        #endregion

    }
}
