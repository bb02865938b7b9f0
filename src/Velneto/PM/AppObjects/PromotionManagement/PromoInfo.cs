/*
 * Holds one promotion, either loaded from its settings key (installed) or built in memory from a
 * menu item (an upsell). The _installed flag decides whether PromoActivatedDate and
 * SetPromoEnabledStatus write through to the settings, so changes to an upsell stay in memory.
 * State values come from the State subkey when loading and from the XML fragments given to
 * PromoState, and both feed the one dictionary that GetStateParameter reads. A new promotion is
 * written by AddPromoInfo, which marks it installed only when every write succeeded; DelPromoInfo
 * removes its whole key.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.AppObjects.PromotionManagement
{
    /// <summary>
    /// One promotion: its texts, graphic, application, commands, dates and state values. An installed promotion
    /// is kept under Promotions\Promotions\&lt;PromoID&gt; (its state values under its key State); an upsell
    /// promotion is made from a menu item and kept nowhere.
    /// </summary>
    public class PromoInfo
    {
        /// <summary>
        /// The trailing backslash lets Key append the promotion id directly, so an id of "A1" gives
        /// Promotions\Promotions\A1.
        /// </summary>
        public const string PromotionsKey = @"Promotions\Promotions\";
        /// <summary>
        /// The value PromoActive treats like an empty activation date, as not running.
        /// </summary>
        private const string Inactive = "INACTIVE";

        private static LoggingHelper _log = new LoggingHelper("PromoInfo");

        private string _promoID;
        /// <summary>
        /// True only for the constructor that reads the settings, or after AddPromoInfo succeeded;
        /// it gates every write-through to the settings.
        /// </summary>
        private bool _installed;
        /// <summary>
        /// Starts empty, so an installed promotion with no activation date is not active. The
        /// upsell constructors never change it.
        /// </summary>
        private string _activatedDate = "";
        private string[] _promoState = new string[0];
        /// <summary>
        /// The State subkey values and the PromoState fragments share this dictionary. A later
        /// value of the same name overwrites an earlier one.
        /// </summary>
        private Dictionary<string, string> _stateValues = new Dictionary<string, string>();

        /// <summary>The installed promotion of that id, read from the settings.</summary>
        public PromoInfo(string promoID)
        {
            _promoID = promoID;
            _installed = true;
            string key = Key;
            PromoName = Cfg.GetString(key, "PromoName", "");
            PromoActivateCmd = Cfg.GetString(key, "PromoActivateCmd", "");
            PromoDeactivateCmd = Cfg.GetString(key, "PromoDeactivateCmd", "");
            PromoExpireCmd = Cfg.GetString(key, "PromoExpireCmd", "");
            PromoDeleteCmd = Cfg.GetString(key, "PromoDeleteCmd", "");
            PromoGraphic = Cfg.GetString(key, "PromoGraphic", "");
            PromoAppNav = Cfg.GetString(key, "PromoAppNav", "");
            PromoSetupAppNav = Cfg.GetString(key, "PromoSetupAppNav", "");
            PromoConfigCmd = Cfg.GetString(key, "PromoConfigCmd", "");
            PromoThankYouSegment = Cfg.GetString(key, "PromoThankYouSegment", "");
            PromoSlideShow = Cfg.GetString(key, "PromoSlideShow", "");
            PromoMarketingMessage = Cfg.GetString(key, "PromoMarketingMessage", "");
            PromoMarketingContent = Cfg.GetString(key, "PromoMarketingContent", "");
            ConflictingProducts = Cfg.GetString(key, "ConflictingProducts", "");
            RequiredInputs = Cfg.GetString(key, "RequiredInputs", "");
            PromoStartDate = Cfg.GetString(key, "PromoStartDate", "");
            PromoEndDate = Cfg.GetString(key, "PromoEndDate", "");
            PromoEnabled = Cfg.GetBool(key, "PromoEnabled", false);
            StateParameters = Cfg.GetString(key, "StateParameters", "");
            // Assigns the field and not the property, so loading does not write the same value
            // straight back to the settings.
            _activatedDate = Cfg.GetString(key, "PromoActivatedDate", "");
            string stateKey = key + @"\State";
            // The State subkey is optional. Without it the promotion has no state values until
            // PromoState is set.
            if (Cfg.KeyExists(stateKey))
            {
                foreach (string name in Cfg.GetValueNames(stateKey))
                    _stateValues[name] = Cfg.GetString(stateKey, name, "");
            }
        }

        /// <summary>A new promotion of that id and name, not installed yet (see AddPromoInfo).</summary>
        public PromoInfo(string promoID, string promoName)
            : this(promoID, promoName, "", "", "", "", "")
        {
        }

        /// <summary>A promotion that a menu item offers (an upsell): always active.</summary>
        public PromoInfo(string promoID, string promoName, string promoGraphic, string promoAppNav,
            string promoSlideShow, string promoMarketingMessage, string promoMarketingContent)
        {
            // _installed stays false here, so the promotion counts as active and none of its
            // setters touch the settings.
            _promoID = promoID;
            PromoName = promoName ?? "";
            PromoGraphic = promoGraphic ?? "";
            PromoAppNav = promoAppNav ?? "";
            PromoSlideShow = promoSlideShow ?? "";
            PromoMarketingMessage = promoMarketingMessage ?? "";
            PromoMarketingContent = promoMarketingContent ?? "";
            // The chained assignment gives every command the empty string, so AddPromoInfo never
            // writes a null.
            PromoActivateCmd = PromoDeactivateCmd = PromoExpireCmd = PromoDeleteCmd = "";
            PromoSetupAppNav = PromoConfigCmd = PromoThankYouSegment = "";
            ConflictingProducts = RequiredInputs = StateParameters = "";
            PromoStartDate = PromoEndDate = "";
        }

        private string Key
        {
            get { return PromotionsKey + _promoID; }
        }

        public string PromoID
        {
            get { return _promoID; }
        }

        public string PromoName { get; set; }
        public string PromoActivateCmd { get; set; }
        public string PromoDeactivateCmd { get; set; }
        public string PromoExpireCmd { get; set; }
        public string PromoDeleteCmd { get; set; }
        public string PromoGraphic { get; set; }
        public string PromoAppNav { get; set; }
        public string PromoSetupAppNav { get; set; }
        public string PromoConfigCmd { get; set; }
        public string PromoThankYouSegment { get; set; }
        public string PromoSlideShow { get; set; }
        public string PromoMarketingMessage { get; set; }
        public string PromoMarketingContent { get; set; }
        public string ConflictingProducts { get; set; }
        public string RequiredInputs { get; set; }
        /// <summary>yyyyMMdd, '*' for any digit.</summary>
        public string PromoStartDate { get; set; }
        /// <summary>yyyyMMdd, '*' for any digit.</summary>
        public string PromoEndDate { get; set; }
        public bool PromoEnabled { get; set; }
        /// <summary>The names of the state values the promotion's application gets, comma separated.</summary>
        public string StateParameters { get; set; }

        /// <summary>When the promotion was activated (yyyyMMddHHmmss), or INACTIVE; kept in the settings.</summary>
        public string PromoActivatedDate
        {
            get { return _activatedDate; }
            set
            {
                _activatedDate = value ?? "";
                if (_installed)
                    Cfg.SetString(Key, "PromoActivatedDate", _activatedDate);
            }
        }

        /// <summary>Whether the promotion runs now: an upsell always, an installed one once activated.</summary>
        public bool PromoActive
        {
            get
            {
                if (!_installed)
                    return true;
                // The date is never parsed. Any non-empty value other than INACTIVE counts as
                // active.
                return _activatedDate.Length > 0 && _activatedDate != Inactive;
            }
        }

        /// <summary>The state values, each a &lt;Value Name=".."&gt;..&lt;/Value&gt; element.</summary>
        public string[] PromoState
        {
            get { return _promoState; }
            set
            {
                // A null becomes an empty array. Entries already in the dictionary are kept; the
                // new fragments only add or overwrite.
                _promoState = value ?? new string[0];
                foreach (string fragment in _promoState)
                {
                    // Blank fragments are skipped so that LoadXml is never given an empty
                    // document.
                    if (fragment.Trim().Length == 0)
                        continue;
                    try
                    {
                        // Each fragment is parsed as its own document. Its root's Name attribute
                        // is the key and its InnerText is the value, so any child elements' text
                        // is joined together. A root without Name is dropped without a log entry.
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(fragment.Trim());
                        XmlAttribute name = doc.DocumentElement.Attributes["Name"];
                        if (name != null)
                            _stateValues[name.Value] = doc.DocumentElement.InnerText;
                    }
                    catch (XmlException e)
                    {
                        // Only malformed XML is caught. The bad fragment is logged and skipped,
                        // and the remaining fragments are still read.
                        _log.LogWarn("Promotion {0}: state value {1} ignored ({2})", _promoID, fragment, e.Message);
                    }
                }
            }
        }

        /// <summary>The promotion's state value of that name, or null.</summary>
        public string GetStateParameter(string name)
        {
            string value;
            // The name is trimmed before the lookup, so " Size " finds "Size". The dictionary's
            // default comparer makes the match case-sensitive. A null name gives null.
            if (name != null && _stateValues.TryGetValue(name.Trim(), out value))
                return value;
            return null;
        }

        /// <summary>Enables or disables the promotion and keeps that in the settings.</summary>
        public void SetPromoEnabledStatus(bool isEnabled)
        {
            PromoEnabled = isEnabled;
            // Stored as the text of the bool, the same value the settings constructor reads back
            // through GetBool.
            if (_installed)
                Cfg.SetString(Key, "PromoEnabled", isEnabled.ToString());
        }

        /// <summary>Installs the promotion: writes it under Promotions\Promotions\&lt;PromoID&gt;.</summary>
        public static bool AddPromoInfo(PromoInfo promo)
        {
            // Without an id the key would be Promotions\Promotions\ itself, so such a promotion is
            // refused.
            if (promo == null || string.IsNullOrEmpty(promo._promoID))
                return false;
            string key = promo.Key;
            // The non-short-circuit & runs every write even after one fails. ok ends up false if
            // any of them failed.
            bool ok = Cfg.SetString(key, "PromoName", promo.PromoName)
                & Cfg.SetString(key, "PromoActivateCmd", promo.PromoActivateCmd)
                & Cfg.SetString(key, "PromoDeactivateCmd", promo.PromoDeactivateCmd)
                & Cfg.SetString(key, "PromoExpireCmd", promo.PromoExpireCmd)
                & Cfg.SetString(key, "PromoDeleteCmd", promo.PromoDeleteCmd)
                & Cfg.SetString(key, "PromoGraphic", promo.PromoGraphic)
                & Cfg.SetString(key, "PromoAppNav", promo.PromoAppNav)
                & Cfg.SetString(key, "PromoSetupAppNav", promo.PromoSetupAppNav)
                & Cfg.SetString(key, "PromoConfigCmd", promo.PromoConfigCmd)
                & Cfg.SetString(key, "PromoThankYouSegment", promo.PromoThankYouSegment)
                & Cfg.SetString(key, "PromoSlideShow", promo.PromoSlideShow)
                & Cfg.SetString(key, "PromoMarketingMessage", promo.PromoMarketingMessage)
                & Cfg.SetString(key, "PromoMarketingContent", promo.PromoMarketingContent)
                & Cfg.SetString(key, "ConflictingProducts", promo.ConflictingProducts)
                & Cfg.SetString(key, "RequiredInputs", promo.RequiredInputs)
                & Cfg.SetString(key, "PromoStartDate", promo.PromoStartDate)
                & Cfg.SetString(key, "PromoEndDate", promo.PromoEndDate)
                & Cfg.SetString(key, "PromoEnabled", promo.PromoEnabled.ToString())
                & Cfg.SetString(key, "StateParameters", promo.StateParameters)
                & Cfg.SetString(key, "PromoActivatedDate", promo._activatedDate);
            // Both the loaded state values and those parsed from PromoState are written under the
            // State subkey.
            foreach (KeyValuePair<string, string> value in promo._stateValues)
                ok &= Cfg.SetString(key + @"\State", value.Key, value.Value);
            // On failure the promotion stays uninstalled, but any values already written remain in
            // the settings.
            promo._installed = ok;
            return ok;
        }

        /// <summary>Uninstalls the promotion: removes its settings.</summary>
        public static bool DelPromoInfo(PromoInfo promo)
        {
            // Returns false without deleting anything when the promotion's key is absent.
            if (promo == null || string.IsNullOrEmpty(promo._promoID) || !Cfg.KeyExists(promo.Key))
                return false;
            return Cfg.DeleteKey(promo.Key);
        }

        public override string ToString()
        {
            // The promotion's name is its display text; it is the empty string when no name was
            // given.
            return PromoName;
        }
    }
}
