#region Summary
/// <summary>
///     Provides access to Upsell settings from Cfg
/// </summary>
#endregion Summary

using System;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Reads and writes upsell definitions in Cfg. Each upsell lives under the subkey
    /// "UpsellSettings\&lt;name&gt;", UpsellList names them in comma-separated form, and
    /// SelectedUpsell holds the name of the chosen one.
    /// </summary>
    public class UpsellSettings
    {
        #region Private Fields (4) 

        private LoggingHelper _logger;
        private UpsellInfo[] mUpsellList;
        /// <summary>
        /// Must be loaded before LoadUpsellByName handles a ProductBundle entry, because that
        /// branch indexes into this array.
        /// </summary>
        private BundleInfo[] mBundles;
        /// <summary>
        /// Compared against each name in LoadUpsellByName to set the Selected flag.
        /// </summary>
        private string mSelectedUpsellName;

        #endregion Private Fields 

        #region Constructors (1) 

        public UpsellSettings()
        {
        }

        #endregion Constructors 

        #region Public Methods (5) 

        public UpsellInfo[] LoadUpsellList()
        {
            try
            {
                // Bundles and the selected name are loaded before the loop because
                // LoadUpsellByName reads both.
                ProductBundleSettings pbs = new ProductBundleSettings();
                mBundles = pbs.LoadProductBundles();
                mSelectedUpsellName = Cfg.GetString(UpsellConfigSet, USSelectedUpsell);
                string list = Cfg.GetString(UpsellConfigSet, USUpsellList);
                // Names are not trimmed, so "A, B" yields the key " B", and an empty setting
                // yields a single empty name.
                string[] uplist = list.Split(',');
                mUpsellList = new UpsellInfo[uplist.Length];
                for (int i = 0; i < uplist.Length; i++)
                {
                    mUpsellList[i] = LoadUpsellByName(uplist[i]);
                }
            }
            catch (Exception ex)
            {
                // On failure the method returns whatever mUpsellList holds. That is the new,
                // partly filled array if the loop threw; otherwise it is the result of an earlier
                // call, or null if there was none.
                Logger.LogErr("LoadUpsellList exception: {0}", ex.Message);
            }
            return mUpsellList;
        }
        /// <summary>
        /// Writes back only each entry's trigger quantity and the selection. Names, types and
        /// indexes in Cfg are left unchanged.
        /// </summary>
        public void SaveUpsellList(UpsellInfo[] list)
        {
            try {
                for (int i = 0; i < list.Length; i++) {
                    string key = UpsellConfigSet + "\\" + list[i].UpsellName;
                    Cfg.SetInt(key, USTriggerQuantity, list[i].RequiredQuantity);
                    // If several entries are marked selected, the last one wins. If none is, the
                    // stored selection keeps its old value.
                    if ( list[i].Selected ) {
                        Cfg.SetString(UpsellConfigSet, USSelectedUpsell, list[i].UpsellName);
                    }
                }
            } catch (Exception ex) {
                // A null list also ends up here, logged rather than thrown.
                Logger.LogErr("SaveUpsellList exception: {0}", ex.Message);
            }
        }
        /// <summary>
        /// Re-reads the selection from Cfg instead of using the cached name, loads bundles only if
        /// they are not loaded yet, and updates mSelectedUpsellName so the returned entry has
        /// Selected set.
        /// </summary>
        public UpsellInfo SelectedUpsell()
        {
            string upsellName = Cfg.GetString(UpsellConfigSet, USSelectedUpsell);
            if (mBundles == null) {
                mBundles = new ProductBundleSettings().LoadProductBundles();
            }
            mSelectedUpsellName = upsellName;
            return LoadUpsellByName(upsellName);
        }

        public bool AnyUpsellSelected
        {
            get {
                string upsellName = Cfg.GetString(UpsellConfigSet, USSelectedUpsell);
                // Any stored value other than exactly "None" counts as a selection.
                return upsellName != USNone;
            }
        }
        #endregion Public Methods 

        #region Private Methods (2) 

        private UpsellInfo LoadUpsellByName(string upsellName)
        {
            // The entry starts as a non-selectable "ERROR" item carrying the requested name. An
            // unknown type or an exception returns it with only the fields set so far.
            UpsellInfo uinfo = default(UpsellInfo);
            uinfo.Selectable = false;
            uinfo.Name = "ERROR";
            uinfo.UpsellName = upsellName;
            try
            {
                if (upsellName == mSelectedUpsellName) {
                    uinfo.Selected = true;
                }
                string key = UpsellConfigSet + "\\" + upsellName;
                string type = Cfg.GetString(key, USUpsellType);
                if ( type == USUpsellTypeProductBundle )
                {
                    // Index is 1-based in Cfg: Index 1 maps to mBundles[0]. A value of 0, or one
                    // beyond the bundle count, throws, and the catch below handles it.
                    int index = Cfg.GetInt(key, USIndex) - 1;
                    uinfo.Name = mBundles[index].BundleName;
                    uinfo.RequiredProductId = mBundles[index].Product1;
                    uinfo.RequiredDestination = mBundles[index].Dest1;
                    // The label key depends on whether the bundle's destination is thermal. It is
                    // then filled with the product's text, looked up through its metric-or-English
                    // key.
                    string rpn = "FormSetupDeals.Lab";
                    if ( DestinationMgr.Mgr.IsThermalDestination(mBundles[index].Dest1) )
                    {
                        rpn = "FormSetupDeals.Thermal";
                    }
                    uinfo.RequiredProduct = MediaSupport.Instance.GetTextStringSubst(rpn, new string[] { 
                        MediaSupport.Instance.GetTextString( MediaSupport.Instance.GetMetricOrEnglishKey(mBundles[index].Product1)) });
                    uinfo.RequiredQuantity = Cfg.GetInt(key, USTriggerQuantity);
                    // A bundle upsell can be selected only when the bundle's VelnetoInstalled flag
                    // is false.
                    uinfo.Selectable = !mBundles[index].VelnetoInstalled;
                } 
                else if ( type == USUpsellTypeAutoCollage )
                {
                    uinfo.Name = MediaSupport.Instance.GetTextString(Cfg.GetString(key, USName));
                    uinfo.RequiredProductId = Cfg.GetString(key, USProductId);
                    if (uinfo.RequiredProductId == USImages)
                    {
                        uinfo.RequiredProductId = null;			// "images" is a code for any image
                    }
                    uinfo.RequiredProduct = MediaSupport.Instance.GetTextString(Cfg.GetString(key, USProductIdLabel));
                    uinfo.RequiredQuantity = Cfg.GetInt(key, USTriggerQuantity);
                    uinfo.Selectable = true;
                }
                else if ( type == USNone )
                {
                    // A None entry carries only a display name, with no product or quantity.
                    uinfo.Name = MediaSupport.Instance.GetTextString(Cfg.GetString(key, USName));
                    uinfo.Selectable = true;
                }
                else
                {
                    Logger.LogErr("Unknown UpsellType {0}", type);
                }
            }
            catch (Exception ex)
            {
                Logger.LogErr("LoadUpsellByName exception: {0}", ex.Message);
            }
            return uinfo;
        }

        /// <summary>
        /// Creates the logger on first access.
        /// </summary>
        protected LoggingHelper Logger
        {
            get {
                if (_logger == null) {
                    _logger = new LoggingHelper("UpsellSettings");
                }
                return _logger;
            }
        }
        #endregion Private Methods 

        #region Public Static Fields (13) 

        /// <summary>
        /// The top-level config set, and also the prefix of every per-upsell subkey.
        /// </summary>
        public static readonly string UpsellConfigSet = "UpsellSettings";
        public static readonly string USUpsellList = "UpsellList";
        public static readonly string USUpsellType = "UpsellType";
        public static readonly string USUpsellTypeProductBundle = "ProductBundle";
        public static readonly string USUpsellTypeAutoCollage = "AutoCollage";
        public static readonly string USImages = "images";
        public static readonly string USIndex = "Index";
        public static readonly string USName = "Name";
        public static readonly string USNone = "None";
        public static readonly String USProductId = "ProductId";
        public static readonly string USProductIdLabel = "ProductIdLabel";
        public static readonly string USSelectedUpsell = "SelectedUpsell";
        public static readonly string USTriggerQuantity = "TriggerQuantity";

        #endregion Public Static Fields 

    }
}
