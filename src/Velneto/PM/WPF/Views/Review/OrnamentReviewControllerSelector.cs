/*
 * Chooses the UIP controller settings for the review view from the product category held in the
 * controller state. The navigator calls SelectObjectTypeSettings, which reads the categories entry
 * and returns either the ornament review settings or the single-side review settings, with the
 * ornament settings as the fallback.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;
using Velneto.PM.GUIComponentsXL;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.PM.WPF.Views.Review
{
    class OrnamentReviewControllerSelector : KpkFormController, IObjectTypeSettingsSelector
    {
        private LoggingHelper _logger;

        #region Constructors
        public OrnamentReviewControllerSelector(Navigator navigator)
            : base(navigator)
        {
        }
        #endregion

        /// <summary>
        /// Creates the logging helper on first access, then returns that same instance.
        /// </summary>
        private LoggingHelper Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = new LoggingHelper("OrnamentReviewControllerSelector");
                }
                return _logger;
            }
        }

        #region IObjectTypeSettingsSelector Members

        /// <summary>
        /// Neither argument is read; only the categories entry in State decides the result.
        /// </summary>
        public ObjectTypeSettings SelectObjectTypeSettings(string view, Navigator navigator)
        {
            ObjectTypeSettings objectTypeSettings = null;

            if(State.Contains("categories"))
            {
                // The entry is matched by its ToString text, so "ProdCat_Coaster" gives the
                // single-side settings and any unlisted category falls to the default ornament
                // settings.
                switch (State["categories"].ToString())
                {
                    case "ProdCat_Ornament":
                    case "ProdCat_SnowflakeOrnament":
                    case "ProdCat_KeyRing":
                        objectTypeSettings = UIPConfiguration.Config.GetNamedControllerSettings("OrnamentReviewController");
                        break;
                    case "ProdCat_Coaster":
                        // use the single side review controller for coasters
                        objectTypeSettings = UIPConfiguration.Config.GetNamedControllerSettings("SingleSideReviewController");
                        break;
                    default:
                        objectTypeSettings = UIPConfiguration.Config.GetNamedControllerSettings("OrnamentReviewController");
                        break;
                }
            }
            else
            {
                // With no categories entry, the ornament settings are returned.
                objectTypeSettings = UIPConfiguration.Config.GetNamedControllerSettings("OrnamentReviewController");
            }

            return objectTypeSettings;
        }

       
        #endregion
    }
}
