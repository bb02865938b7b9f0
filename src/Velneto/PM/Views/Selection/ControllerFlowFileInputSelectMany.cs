using System;
using System.Resources;
using System.Drawing.Imaging;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Input.Grouping;
using Velneto.RetailPlatform.FileCaptureDevice;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Selection
{
    /// <summary>
    /// Note: this version of FormInputSelectMany is designed to be a replacement for the normal branching choice
    /// in FormLogicInput, where the YESNOCONDITIONHANDLER is wired to a device-enabled bool that will tell us if there are really any image assets to select from
    /// </summary>
    public class ControllerFlowFileInputSelectMany
        : KioskFormController, IDummyController
    {
        #region Constructor
        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="navigator">the navigator used by this controller to navigate</param>
        public ControllerFlowFileInputSelectMany(Navigator navigator)
            : base(navigator)
        {
        }

        #endregion //Constructor

        #region Public Methods
        /// <summary>
        /// Used to show the next screen if necessary within this form flow
        /// </summary>
        /// <param name="viewSettings">ViewSettings for rendering the upcoming view.  Think
        /// of these as being the navigation parameters.</param>
        public void ThinkAndNavigate(ViewSettings viewSettings)
        {
            int loadedImages = 0;
            try
            {
                loadedImages = (int)State["LOADEDIMAGES"];
            }
            catch (Exception) { }

            // if the kiosk has assets on the device it is indicated by the existence of assets
            // non-destructive entry here - without this call the session just redirects to the default controller 
            if (loadedImages > 0)
            {
                this.Navigate("ImagesFound");
                return;
            }
            else
            {
                // there are no assets, so we just proceed
                this.Navigate("continue");
                return;
            }
        }

        #endregion //Public Methods

    }
}
