/*
 * Carries the DVD title text across visits to the form. EnteringForm restores the array saved in
 * the shared State under "dvd-title-text", the form reads or replaces it through DVDTitleText, and
 * HandleAction writes it back. Until EnteringForm runs, or if nothing was saved, the property
 * holds a fresh three-element array of nulls.
 */
using System;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Output {
    /// <summary>
    /// Summary description for FormEnterDVDTitleTextController.
    /// </summary>
    public class FormEnterDVDTitleTextController : KioskFormController, FormEnterDVDTitleText.IController {

        #region private data members
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
		string[] _dvdTitleText = new string[3]; // Title, size and frames
        #endregion

        #region construction/destruction
        public FormEnterDVDTitleTextController(Navigator navigator) : 	base(navigator) {
			_logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormEnterDVDTitleTextController");            
        }
        #endregion

        #region implementation of IKioskFormController interface
        public virtual void EnteringForm() {

            if (State.Contains("dvd-title-text"))
            {                 
                 _dvdTitleText = (string[])State["dvd-title-text"];
            }
        }
        #endregion

        #region implementation of FormEnterDVDTitleText.IController
        public virtual string[] DVDTitleText
        {
            get { return _dvdTitleText; }
            // The setter accepts any array, including null, without checks, and HandleAction
            // stores whatever is held.
            set { _dvdTitleText = value; }
        }
        #endregion

        public override void HandleAction()
        {
            // Saved before the base handler runs, so the latest text is already in State for
            // whatever that handler does next.
            State["dvd-title-text"] = _dvdTitleText;
            base.HandleAction();
        }
    }
}
