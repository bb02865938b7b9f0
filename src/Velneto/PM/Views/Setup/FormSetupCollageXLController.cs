/*
 * Keeps an editable copy of the express and guide-me collage flags, loaded from CollageSettings by
 * EnteringForm and written back by SaveSettings only when ChangesMade is set. The setters raise
 * ChangesMade only on an actual change, so EnteringForm must run first to set the baseline that
 * the form's clicks are compared against.
 */
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Setup;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Setup
{
    public class FormSetupCollageXLController : SetupKioskFormController, FormSetupCollageXL.IController
    {
        private bool _expressCollageEnabled;
        private bool _guideMeCollageEnabled;

        public bool ChangesMade { get; private set; }

        public FormSetupCollageXLController(Navigator navigator) : base(navigator) { }

        public bool ExpressCollageEnabled
        {
            get { return _expressCollageEnabled; }
            set
            {
                // Equal writes are ignored: clicking Ask after Express leaves express true with no
                // change but turns guide-me from false to true, which marks ChangesMade.
                if (value != _expressCollageEnabled)
                {
                    _expressCollageEnabled = value;
                    ChangesMade = true;
                }
            }
        }

        public bool GuideMeCollageEnabled
        {
            get { return _guideMeCollageEnabled; }
            set
            {
                if (value != _guideMeCollageEnabled)
                {
                    _guideMeCollageEnabled = value;
                    ChangesMade = true;
                }
            }
        }

        #region IController Members
        public void EnteringForm()
        {
            // The fields are assigned directly, bypassing the setters, so loading never marks a
            // change.
            _expressCollageEnabled = CollageSettings.ExpressCollageEnabled;
            _guideMeCollageEnabled = CollageSettings.GuideMeCollageEnabled;
            ChangesMade = false;
        }

        public bool SaveSettings()
        {
            if (ChangesMade)
            {
                CollageSettings.ExpressCollageEnabled = _expressCollageEnabled;
                CollageSettings.GuideMeCollageEnabled = _guideMeCollageEnabled;
                ChangesMade = false;
            }
            return true;
        }

        #endregion
    }
}
