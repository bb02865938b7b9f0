/*
 * Holds the mug service level being edited on FormSetupMugOptionsXL between loading it from
 * BtcSettings and writing it back. EnteringForm loads the stored value and clears ChangesMade. The
 * ServiceLevel setter sets ChangesMade only when the new value differs from the current one.
 * SaveSettings writes back only when something changed.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.Views.Setup
{
	public class FormSetupMugOptionsXLController : SetupKioskFormController, FormSetupMugOptionsXL.IController 
    {
        public FormSetupMugOptionsXLController(Navigator navigator):base(navigator)
        {
        }
        
        public bool ChangesMade
        {
            get;
            private set;
        }

        private string _serviceLevel;

        public string ServiceLevel
        {
            get {return _serviceLevel;}
            set 
            {
                // Equal values are ignored, so reselecting the loaded level, for example "One Hour
                // Service" over "One Hour Service", leaves ChangesMade false.
                if( value != _serviceLevel)
                {
                    _serviceLevel = value;
                    ChangesMade = true;
                }
            }
        }

		public void EnteringForm()
		{
            _serviceLevel = BtcSettings.Instance.MugServiceLevelType;
			ChangesMade = false;
        }

        public bool SaveSettings()
        {
            if (ChangesMade)
            {
                // A null or empty level is never written back, yet ChangesMade is still cleared
                // below, so such an edit is dropped.
                if (!string.IsNullOrEmpty(_serviceLevel))
                {
                    BtcSettings.Instance.MugServiceLevelType = _serviceLevel;
                }
                ChangesMade = false;
            }
            // The result is true whether or not anything was written.
            return true;
        } 
    }
}
