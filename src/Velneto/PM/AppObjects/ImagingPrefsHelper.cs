using System;

using Config = Velneto.RetailPlatform.Config.Cfg;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// This object provides an interface to the imaging preferences.  These include items such
    /// as whether to perform Scene Balance, KPT or none.
    /// </summary>
    public class ImagingPrefsHelper
	{
        #region Constants
        private const string ImagingPreferencesKey = "ImagingPrefSettings";

        // The following two values are rather complicated.  They are named
        // OnRamp and ID.  However, the "OnRamp" version actually means "for
        // all orders (i.e. services)" and the "ID" version means "for ID OUN
        // orders only".  Thanks to Human Factors for this confusing and
        // misleading nomenclature.
        private const string OnRampEnhanceModeValue = "OnRampEnhanceMode";
        private const string IDOnRampEnhanceModeValue = "IDOnRampEnhanceMode";

        private const string AutoRedeyeValue = "AutoRedeye";
        private const string IDAutoRedeyeValue = "IDAutoRedeye";

        public const string SceneBalance = "SBA";
        public const string KPT = "KPT";
        public const string BackdropWhitener = "IDPhotoBackdropWhitener";
        public const string None = "None";

        public const string CS_Edits = "Edits";
        public const string IsDefaultEditValue = "IsDefaultEdit";
        public const string CS_MIKE = "AppObjectsSettings";
        public const string ProductItemFactoryKey = "ProductItemFactory";
        public const string WorkflowsKey = "Workflows";
        public const string OverrideKey = "Override Edits To Remove";
        public const string WorkflowGroupsKey = "WorkflowGroupsForAutoRedeye";
        public const string IDPhotoValue = "IDPhoto";
        public const string DefaultKey = "-default-";
        #endregion Constants

        /// <summary>
        /// Defines the image processing to be done depending on whether we are in an 
        /// ID processing mode or not.
        /// </summary>
        public string ImageProcessing
        {
            get
            {
                return Cfg.GetString(ImagingPreferencesKey,
                    OnRampEnhanceModeValue, SceneBalance);
            }
            set
            {
                if (value.Equals(SceneBalance) || value.Equals(KPT) || value.Equals(None))
                {
                    Cfg.SetString(ImagingPreferencesKey, OnRampEnhanceModeValue, value);
                }
                else
                {
                    throw new Exception("Invalid value for imaging preference: " + value);
                }
            }
        }

        /// <summary>
        /// Defines the image processing for ID OUN orders only.
        /// </summary>
        public string IDImageProcessing
        {
            get
            {
                return Cfg.GetString(ImagingPreferencesKey,
                    IDOnRampEnhanceModeValue, SceneBalance);
            }
            set
            {
                if (value.Equals(SceneBalance) || value.Equals(KPT) || value.Equals(BackdropWhitener) || value.Equals(None))
                {
                    Cfg.SetString(ImagingPreferencesKey, IDOnRampEnhanceModeValue, value);
                }
                else
                {
                    throw new Exception("Invalid value for ID imaging preference: " + value);
                }
            }
        }

        /// <summary>
        /// The name of the AREA edit
        /// </summary>
        /// <value></value>
        public static string AutoRedeyeEditName
        {
            get
            {
                if (Cfg.ValueExists("AutoRedeyeSelector", "AutoRedeyeEditName"))
                {
                    return Cfg.GetString("AutoRedeyeSelector", "AutoRedeyeEditName");
                }
                else
                {
                    return "AREA";
                }
            }
        }

        /// <summary>
        /// Defines the flag for ON/OFF setting of Auto Redeye.
        /// </summary>
        public bool AutoRedeye
        {
            get
            {
                return Cfg.GetBool(ImagingPreferencesKey,
                    AutoRedeyeValue, false);
            }
            set
            {
                Cfg.SetBool(ImagingPreferencesKey, AutoRedeyeValue, value);
                StoreAREASettings(value, IDAutoRedeye);
            }
        }

        /// <summary>
        /// Defines the flag for ON/OFF setting of Auto Redeye when it comes to
        /// ID.  This is independant of "AutoRedeye".  If both are ON then we will apply
        /// Auto Redeye to all services.  If only this flag is ON then we'll apply
        /// it only for ID services.
        /// </summary>
        public bool IDAutoRedeye
        {
            get
            {
                return Cfg.GetBool(ImagingPreferencesKey, IDAutoRedeyeValue, false);
            }
            set
            {
                Cfg.SetBool(ImagingPreferencesKey, IDAutoRedeyeValue, value);
                StoreAREASettings(AutoRedeye, value);
            }
        }

        /// <summary>
        /// This method stores the settings used to run AREA on the
        /// various workflows.
        /// </summary>
        /// <param name="onForAll">
        /// True for ON for ALL services, false otherwise.
        /// </param>
        /// <param name="onForIDPhoto">
        /// True for ON for ONLY ID services, false otherwise.
        /// </param>
        private void StoreAREASettings(bool onForAll, bool onForIDPhoto)
        {
            // The edit itself is on for all or Id so "OR" the 2 setitngs.
            bool areaEdit = onForAll | onForIDPhoto;

            // Set the flag in the AREA edit to indicate it is to be added to
            // all workflows.
            string areaEditKey = ConfigUtil.MakePath(CS_Edits, AutoRedeyeEditName);
            Cfg.SetBool(areaEditKey, IsDefaultEditValue, areaEdit);

            // Find which workflows are used by ID services, then go through and
            // add an override to each one of them so the default AREA edit
            // will be overridden. This is because we are going to set it as
            // default below, but don't want to use it for ID.
            string idWorkflows = Cfg.GetString(ConfigUtil.MakePath(CS_MIKE, WorkflowGroupsKey), IDPhotoValue, "");
            string[] idWorkflowsArray = idWorkflows.Split(new char[] {','});
            for (int workflowsCount = 0; workflowsCount < idWorkflowsArray.Length; workflowsCount++)
            {
                string overridePath = ConfigUtil.MakePath(CS_MIKE,
                    ProductItemFactoryKey,
                    WorkflowsKey,
                    idWorkflowsArray[workflowsCount]);
                Cfg.SetBool(overridePath,
                    OverrideKey, (areaEdit && !onForIDPhoto));
            }

            // Now go through and add a default override to the defaults 
            // workflow key.  If we want it for all then we explictly
            // do NOT tell it to override - otherwise we tell it to 
            // explictly override because we are ON only for ID services.
            string defaultPath = ConfigUtil.MakePath(CS_MIKE, 
                ProductItemFactoryKey, 
                WorkflowsKey, 
                DefaultKey);
            Cfg.SetBool(defaultPath,
                OverrideKey, (areaEdit && !onForAll));
        }
	}
}
