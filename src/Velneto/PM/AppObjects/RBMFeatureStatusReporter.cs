/*
 * Maps an RBM feature name to an object that reports that feature's status; Gifting is the only
 * feature with a reporter, and every other name gets null. The gifting reporter counts the feature
 * as enabled when either of two enabler devices is on, asks EIAHelper for the registration state,
 * and treats the software as installed when the catalog file exists. RBMFeatureStatus joins these
 * answers into one status text, and most of the checks turn exceptions into a negative answer.
 */
using System;
using Velneto.PM.EnablerManagement;
using RBM = Velneto.RetailPlatform.RBMSupport;
using System.IO;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    public class RBMFeatureStatusReporter
    {
        /// <summary>
        /// Returns a new reporter on each call; callers must handle null for every feature other
        /// than Gifting.
        /// </summary>
        public RBM.IFeatureStatus GetFeatureStatus(RBM.FeatureName feature)
        {
            if (feature.Equals(RBM.FeatureName.Gifting))
            {
                return new GiftingFeatureReporter();
            }
            return null;
        }
    }

    public class GiftingFeatureReporter : RBM.IFeatureStatus
    {
        /// <summary>
        /// Replaced by a new EIAHelper on every IsRegistered call.
        /// </summary>
        private EIAHelper _eiaHelper;
        /// <summary>
        /// Device names given to EnablerManager; the feature counts as enabled if either one is
        /// enabled.
        /// </summary>
        private const string PhotoGifting = "PhotoGifting";
        private const string APEXPhotoGifting = "APEXPhotoGifting";

        public GiftingFeatureReporter()
        {
        }

        #region IFeatureStatus Members

        /// <summary>
        /// Name of the feature in RBM
        /// </summary>
        public RBM.FeatureName Name
        {
            get { return RBM.FeatureName.Gifting; }
        }

        /// <summary>
        /// Determines if the feature is enabled 
        /// </summary>
        public bool IsEnabled()
        {
            bool isDevicesEnabled = false;
            try
            {
                // The || operator skips the second check when the first is true; an exception from
                // either check leaves the result false.
                isDevicesEnabled = EnablerManager.IsDeviceEnabled(PhotoGifting) || EnablerManager.IsDeviceEnabled(APEXPhotoGifting);
            }
            catch (Exception ex)
            {
            }
            return isDevicesEnabled;
        }

        /// <summary>
        /// Determines if the feature is registered.
        /// </summary>
        public bool IsRegistered()
        {
            try
            {
                _eiaHelper = new EIAHelper();
                return _eiaHelper.IsRegistered;
            }
            catch (Exception ex)
            {
                // A failure while creating the helper or reading its state is reported as not
                // registered.
                return false;
            }
        }

        /// <summary>
        /// Determines if the feature requires software
        /// </summary>
        public bool RequiresSoftware()
        {
            // Always true, so SoftwareInstalled decides whether the needed software is present.
            return true;
        }

        /// <summary>
        /// Determines if the software is installed.
        /// </summary>
        public bool SoftwareInstalled()
        {
            // Checks for the file at the path that PathAccessor.Qualify resolves from the
            // {PhotoGiftingCatalog} token.
            if (File.Exists(PathAccessor.Qualify ("{PhotoGiftingCatalog}")))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Darwin requirement: PS-7725 -> RBM Support for Photo Gifting
        /// </summary>
        public string RBMFeatureStatus()
        {
            // Stays "None" when the feature is disabled or a check throws. Example: enabled, not
            // registered, catalog present gives "Gifting NOT Registered: Catalog Installed".
            string s = "None";

            try
            {
                if (IsEnabled())
                {
                    if (IsRegistered())
                    {
                        s = "Gifting Registered";
                    }
                    else
                    {
                        s = "Gifting NOT Registered";
                    }

                    // The catalog is checked only for an enabled feature, and its text is appended
                    // after the registration text.
                    if (SoftwareInstalled())
                    {
                        s += ": Catalog Installed";
                    }
                    else
                    {
                        s += ": Catalog Missing";
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return s;
        }

        #endregion
    }
}
