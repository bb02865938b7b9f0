/*
 * Backs a lab manager setup form with six on/off options held in local fields. EnteringForm loads
 * them from SetupPCMHelper, the form edits them through the properties, and Save writes them back
 * before returning to the previous panel. Cancel leaves the stored settings untouched. Read-only
 * members tell the form whether orders are active or awaiting pickup, and whether film drop and
 * film processing should be shown.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.DPS.AppObjects;
using Velneto.PM.EnablerManagement;

namespace Velneto.DPS.Admin.LabManager
{
    internal class FormLabManagerSetupController : SetupKioskFormController,
                                                   FormLabManagerSetup.IFormLabManagerSetupController
    {
        /// <summary>
        /// Working copies of the settings. They stay false until EnteringForm runs, so a Save
        /// before it would write false to every setting.
        /// </summary>
        private bool _enablePackaging;
        private bool _enablePickup;
		private bool _enablePickupTime;
        private bool _enableBarcode;
		private bool _enableFilmDrop;
        private bool _enableFilmProcessing;

        /// <summary>
        /// Device name passed to EnablerManager when deciding whether film processing is shown.
        /// </summary>
        private string _targetEnabler = "TargetEnabler";

        private IBOFactory _boFactory;

        private Velneto.RetailPlatform.Logging.LoggingHelper _logger =
            new Velneto.RetailPlatform.Logging.LoggingHelper("FormLabManagerSetup");

        public FormLabManagerSetupController(Navigator navigator)
            : base(navigator)
        {
        }

        #region IFormLabManagerSetupController Members

        public void Save()
        {
            // Save values.
            SetupPCMHelper.EnablePackaging = _enablePackaging;
            SetupPCMHelper.EnableReadyForPickup = _enablePickup;
            SetupPCMHelper.EnableTrackingLabelBarcode = _enableBarcode;
            SetupPCMHelper.EnablePromisedTime = _enablePickupTime;
            SetupPCMHelper.EnableFilmDrop = _enableFilmDrop;
            SetupPCMHelper.EnableFilmProcessing = _enableFilmProcessing;

            // Runs only after all six settings are stored, so the new values are already in place
            // when it is called.
            LabUploadHelper.CheckToEnableDLSColumns();

            // Reads the stored value, which was just set from _enablePickupTime. Turning promised
            // time on selects the APEX profile for the current image release version; turning it
            // off selects nothing.
            if(SetupPCMHelper.EnablePromisedTime)
            {
                // Select the APEX profile.
                string imageReleaseVersion = Velneto.PM.AppObjects.Sysver.ImageReleaseVersion;
                SystemProfileHelper.SelectAPEXProfile(imageReleaseVersion);
            }

            // Return to the previous panel.
            Navigator.Navigate("previous");
        }

        /// <summary>
        /// Nothing is written back, and the next EnteringForm reloads the fields, so edits are
        /// discarded.
        /// </summary>
        public void Cancel()
        {
            // Return to the previous panel.
            Navigator.Navigate("previous");
        }


        /// <summary>
        /// Must run before the form reads or edits any value, since it fills the working copies.
        /// </summary>
        public void EnteringForm()
        {
            _enablePackaging = SetupPCMHelper.EnablePackaging;
            _enablePickup = SetupPCMHelper.EnableReadyForPickup;
            _enableBarcode = SetupPCMHelper.EnableTrackingLabelBarcode;

            _enablePickupTime = SetupPCMHelper.EnablePromisedTime;
            _enableFilmDrop = SetupPCMHelper.EnableFilmDrop;
            _enableFilmProcessing = SetupPCMHelper.EnableFilmProcessing;
        }

        public bool EnablePackaging
        {
            get
            {
                return _enablePackaging;
            }
            set
            {
                _enablePackaging = value;
            }
        }

        public bool EnableReadyForPickup
        {
            get
            {
                return _enablePickup;
            }
            set
            {
                _enablePickup = value;
            }
        }

        public bool EnableTrackingLabelBarcode
        {
            get
            {
                return _enableBarcode;
            }
            set
            {
                _enableBarcode = value;
            }
        }

        /// <summary>
        /// Loaded from and saved to SetupPCMHelper.EnablePromisedTime.
        /// </summary>
        public bool EnablePickupTime
        {
            get
            {
                return _enablePickupTime;
            }
            set
            {
                _enablePickupTime = value;
            }
        }
        public bool EnableFilmDrop
        {
            get
            {
                return _enableFilmDrop;
            }
            set
            {
                _enableFilmDrop = value;
            }
        }
        public bool EnableFilmProcessing
        {
            get
            {
                return _enableFilmProcessing;
            }
            set
            {
                _enableFilmProcessing = value;
            }
        }

        /// <summary>
        /// A failed lookup is logged and returns false, so it reads the same as having no active
        /// orders.
        /// </summary>
        public bool AnyActiveOrders
        {
            get
            {
                bool anyActiveOrders = false;

                try
                {
                    anyActiveOrders = OrderStatusHelper.Instance.AnyActiveOrders();
                }
                catch (Exception ex)
                {
                    _logger.LogErr("Error in AnyActiveOrders(): {0}", ex.ToString());
                }

                return anyActiveOrders;
            }
        }

        /// <summary>
        /// Unlike AnyActiveOrders, errors are not caught and reach the caller. A count of 1 or more
        /// gives true; zero gives false.
        /// </summary>
        public bool AnyPickupOrders()
        {
            return (OrderStatusHelper.Instance.AnyPickupOrders() > 0);
        }

        public bool DisplayFilmDrop
        {
            get
            {
                return SetupPCMHelper.IsFilmDropAvailable;
            }
        }

		/// <summary>
		/// Follows whether the device named by _targetEnabler is enabled, not the saved film
		/// processing setting.
		/// </summary>
		public bool DisplayFilmProcessing
        {
			get
            {
                return EnablerManager.IsDeviceEnabled(_targetEnabler);
			}
        }
        #endregion
    }
}
