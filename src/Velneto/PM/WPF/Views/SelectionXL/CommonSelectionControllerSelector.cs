using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    // SELECTION: changed to use just one selector to get the right controller settings for the selection
    //   framework.  updated constructors as well.
    /// <summary>Common selection controller selector.</summary>
    public class CommonSelectionControllerSelector : IObjectTypeSettingsSelector
    {
        /// <summary>
        /// The logger
        /// </summary>
        private LoggingHelper _logger;


        /// <summary>Initializes controller selector.</summary>
        /// <param name="navigator"> Navigator.</param>
        public CommonSelectionControllerSelector(Navigator navigator)
        {
        }

        /// <summary>Selects controller for view.</summary>
        /// <param name="view">View name to get controller for.</param>
        /// <param name="navigator">The current navigator.</param>
        /// <returns>Settings of controller to create.</returns>
        public ObjectTypeSettings SelectObjectTypeSettings(string view, Navigator navigator)
        {
            ObjectTypeSettings objectTypeSettings = null;
            string navGraphName = navigator.Name;
            Logger.LogInfo("SelectObjectTypeSettings - navigator name = {0}", navGraphName);

            // see if we are in a crash recovery for a KAAS product, if so then we need to use a different name for the switch 
            //  statement below.  the navigator is not set to the product's navigator name in this case
            if (AppObjects.CrashCheckpointSupport.Instance.UsingRecoveredDataInSession)
            {
                if (navigator.Name.Equals(AppObjects.CrashCheckpointSupport.Instance.ComputeProductEditTask()))
                {
                    navGraphName = AppObjects.CrashCheckpointSupport.Instance.CachedUIPChkPtData.NavGraphName;

                    Logger.LogInfo("SelectObjectTypeSettings - during crash recovery, resetting the navigator name = {0}", navGraphName);

                }
                else
                {
                    Logger.LogInfo("SelectObjectTypeSettings - not using the navigator name from the UIP data during a crash recovery, assume that the user got here via the more shopping option");
                }
            }


            switch (navGraphName)
            {

                // Auto Collage Maker XL
                case "CollageApp":
                case "CollageAppPoster":
                    objectTypeSettings = UIPConfiguration.Config.GetNamedControllerSettings("FormAutoCollageImageSelectionController");
                    break;

                case "CollageAppMountedPanel":
                    objectTypeSettings = UIPConfiguration.Config.GetNamedControllerSettings("FormCollagePanelImageSelectionController");
                    break;

                // Prints and Enlargements
                case "BatchPrintsEnlargementsAppXLTether":
                case "BatchPrintsEnlargementsAppXL":
                case "BatchSquarePrintsEnlargementsAppXL":
                case "PhotoMagnetPrintsApp":
                case "PanoramicPrintsApp":
                    objectTypeSettings = UIPConfiguration.Config.GetNamedControllerSettings("PrintsAndEnlargementsImageSelectionController");
                    break;

                // All Multi-panel Products
                case "SinglePanelProductApp":
                case "MultiPanelProductAppXL":
                case "AcrylicBlockApp":
                case "PosterPrintApp":
                case "CanvasNewWrapPrintApp":
                    objectTypeSettings = UIPConfiguration.Config.GetNamedControllerSettings("FormMultiPanelImageSelectionController");
                    break;

                // Quick Book Products
                case "QuickBookApp":
                    objectTypeSettings = UIPConfiguration.Config.GetNamedControllerSettings("FormSimplePictureBookController");
                    break;

                // App Mode Image Selection
                case "WebApp":
                    objectTypeSettings = UIPConfiguration.Config.GetNamedControllerSettings("FormKaasCommonImageSelectionXLController");
                    break;

// Calendar App (XL version)
                case "CalendarApp":
                    objectTypeSettings = UIPConfiguration.Config.GetNamedControllerSettings("CalendarImageSelectionController");
                    break;

                // f0xx (from Velneto.PM.Views.CommonForms)
                default:
                    objectTypeSettings = UIPConfiguration.Config.GetNamedControllerSettings("FormCommonImageSelectionController");
                    break;
            }

            return objectTypeSettings;
        }

        /// <summary>
        /// Gets the Logger
        /// </summary>
        private LoggingHelper Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = new LoggingHelper("CommonSelectionControllerSelector");
                }
                return _logger;
            }
        }

    }
}
