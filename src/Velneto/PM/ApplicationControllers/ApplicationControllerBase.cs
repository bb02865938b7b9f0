/*
 * Decides whether a kiosk menu application can be offered, and prepares the task state when that
 * application is launched. GetAvailability stores the settings source in _settings and then runs a
 * fixed chain of checks, most of which read comma-separated lists from those settings and memoize
 * their results in AvailabilityInformationCache under string keys. The first check that fails
 * picks the Availability value returned. The indexer reads the same settings to choose menu button
 * text and graphic keys. At launch, TaskInitialize loads the UIProcess State and fills it in
 * order: values copied from settings and one-time data, a product setup helper, the image
 * enhancement mode, a numeric service-type code and the pricing currency. Every member except the
 * indexer and SessionType reads _settings without a null test, so GetAvailability must have run on
 * the instance first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Common.Session;
using Velneto.PM.EnablerManagement;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.ProductSetupHelpers;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;
using Velneto.PM.ServicePrints;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.ProductSupport;


namespace Velneto.PM.ApplicationControllers
{
	/// <summary>
	/// </summary>
	[CLSCompliant(false)]
	public class ApplicationControllerBase : MenuItemControllerBase, ITaskInitializer, ISessionSettings, IOneTimeSettingsSource
    {
        /// <summary>
        /// Set only by GetAvailability. Every check, TaskInitialize and the menu-key properties
        /// read keys from this field rather than from their own settings arguments.
        /// </summary>
        protected ISettingsSource _settings;
        protected Dictionary<string, object> _oneTimeStateData;

        /// <summary>State values for the next launch only (the main menu hands them on), set into its State by SetStateValues.</summary>
        public object OneTimeStateData
        {
            get { return _oneTimeStateData; }
            // The as-cast turns any other type, including a Hashtable, into null instead of
            // throwing. A null field makes SetStateValues skip the one-time copy.
            set { _oneTimeStateData = value as Dictionary<string, object>; }
        }
        /// <summary>
        /// Holds the names returned by the most recent DeviceHelper.DeviceAvailable call.
        /// CheckInputDevices writes it, and so do the receipt printer, CD and DVD branches of
        /// CheckOutputDevice, so its contents depend on which check ran last.
        /// </summary>
        protected string[] _availableInput;
        protected BatchConfigurationHelper _batchConfigHelper = null;
        /// <summary>
        /// Filled once by Initialize in the constructor and then looked up by ServicePrintID in
        /// CheckOutputImmediacy and in the service-print button keys.
        /// </summary>
        protected ServicePrintCollection servicePrintCol = new ServicePrintCollection();
        /// <summary>
        /// Written as a side effect of each successful lookup in servicePrintCol, so it holds
        /// whichever service print was resolved last.
        /// </summary>
        protected ServicePrint _currentServicePrint;
        /// <summary>
        /// Passed to every ProductSupportMgr query made in this class.
        /// </summary>
        protected IBOFactory _factory;
        
        protected LoggingHelper _log = new LoggingHelper("ApplicationControllerBase");

		public ApplicationControllerBase()
		{
            _batchConfigHelper = new BatchConfigurationHelper();
            // The collection is initialized before any member that looks up service prints can
            // run.
            servicePrintCol.Initialize();

            _factory = new BOFactory();
        }

        #region Custom ServiceHandlerBase code

        /// <summary>
        /// The checks run in a fixed order, and the first one that fails decides the result. For
        /// example, if the output immediacy mismatches and a device is also missing, the result is
        /// MismatchedImmediacy because that check runs first. CheckOtherDevices and CheckOther both
        /// report ConfigurationError, so a caller cannot tell them apart. Only the enabler failure
        /// changes the user mode menu; the later failures leave the setting visible.
        /// </summary>
        public override Availability GetAvailability(ISettingsSource settings)
        {
            // The parameter is saved before any check runs, because every check reads the field
            // rather than taking settings as an argument.
            _settings = settings;
 
            // Hiding happens only on the enabler failure path. Every other outcome, including
            // later failures, passes through the unhide step that follows.
            if (!CheckEnablers())
            {
                // don't want to show this option in the UM menu
                HideAppUserModeSetting();
                return Availability.NotEnabled;
            }

            // the CheckEnablers call unhid us if we were hidden (so we'll ALWAYS show if approved) w/out this next step
            // make sure we're unhidden if we're supposed to be
            UnhideAppUserModeSetting();

            // Immediacy is compared before the user mode and device checks, so an application from
            // the wrong delivery mode is reported as mismatched no matter how its devices stand.
            if (!CheckOutputImmediacy())
            {
                return Availability.MismatchedImmediacy;
            }
        
            if (!CheckUserModeSettings())
            {
                return Availability.Disabled;
            }

            if (!CheckInputDevices())
            {
                return Availability.MissingDevice;
            }

            if (!CheckOtherDevices())
            {
                return Availability.ConfigurationError;
            }

            if (!CheckOutputDevices())
            {
                return Availability.MissingOutputDevice;
            }

            if (!CheckSystemModel())
            {
                return Availability.SystemModelUnavailable;
            }

            if (!CheckContent())
            {
                return Availability.MissingContent;
            }

            if (!CheckOther())
            {
                return Availability.ConfigurationError;
            }

            return Availability.Available;
        }

        /// <summary>
        /// A CLO application (its orders are fulfilled online through the CLO destination) is available only while
        /// that destination is enabled.
        /// </summary>
        protected Availability CheckForCLOAvailability(ISettingsSource settings)
        {
            System.Collections.Specialized.StringCollection enabled;
            // Availability requires all three: the destination manager reports success, returns a
            // collection, and that collection contains the exact, case-sensitive entry "CLO". If
            // any one of them fails, the result is NotEnabled.
            if (DestinationMgr.Mgr.DestinationEnabled(out enabled) && enabled != null && enabled.Contains("CLO"))
            {
                return Availability.Available;
            }
            return Availability.NotEnabled;
        }

        /// <summary>Whether the kiosk takes CLO orders now (its CLO destination is enabled).</summary>
        protected bool AllowCLOMode
        {
            // Recomputed on every read with no caching, so it follows the live destination state.
            get { return CheckForCLOAvailability(_settings) == Availability.Available; }
        }

        /// <summary>
        /// The four-argument overload does the work. This overload never forces the
        /// behind-the-counter thermal destination.
        /// </summary>
        public override Availability GetAvailabilityForProduct(ISettingsSource settings, string product, string MMappKey)
        {
            return GetAvailabilityForProduct(settings, product, MMappKey, false);
        }

        /// <summary>
        /// Checks whether one product ID appears among the products of the configured categories
        /// for the current media type and destination. A match gives Available; anything else gives
        /// MissingContent. Both outcomes are cached per menu application key and product.
        /// Categories, media type and destination are read from the stored _settings field.
        /// </summary>
        public virtual Availability GetAvailabilityForProduct(ISettingsSource settings, string product, string MMappKey, bool forceBTCthermal)
        {
            string vProductCategories = _settings["ProductCategories"];

            // check for featuredGreeting and instant background and adjust the category accordingly
            string vFeaturedGreeting = _settings["State\\featuredGreeting"];
            // Only the exact, case-sensitive string "true" switches to the greeting category
            // mapping.
            if (null != vFeaturedGreeting && vFeaturedGreeting.Equals("true"))
            {
                MyGreetingsHelper vMyGreetingsHelper = new MyGreetingsHelper(true);
                string vSize2 = _settings["State\\size2"];

                // When size2 is present, only the exact string "true" counts as true; "True" or
                // any other text passes false. An empty category returned by the helper keeps the
                // configured list.
                if (null != vSize2) // if size2 is not null then we came from choose size2 page
                {
                    bool vSize2bool = false;
                    vSize2bool = vSize2.Equals("true");
                    string vNewCategory = vMyGreetingsHelper.GetNewCategory(vSize2bool);
                    if (vNewCategory.Length > 0)
                        vProductCategories = vNewCategory;
                }
                else // otherwise category is pure standard
                {
                    // Without size2, the configured category list is mapped instead. As above, an
                    // empty mapping leaves the list unchanged.
                    string vNewCategory = vMyGreetingsHelper.MapCategories(vProductCategories);
                    if (vNewCategory.Length > 0)
                        vProductCategories = vNewCategory;
                }
            }

            // An empty category list counts as available without touching the cache, so nothing is
            // stored for this product.
            if (null == vProductCategories || 0 == vProductCategories.Trim().Length)
            {
                // SHOULD be set if the workflow is architected correctly,
                // and MIGHT not be set if the launch GroupMember's availability is false for some reason

                // we see this quite a bit, because actually bypassing
                // GetAvailabilityForProduct if the category is "" would speed
                // up 'av' calls quite a bit (rather than this)

                return Availability.Available;
            }

            // A missing media type becomes the empty string, which is then passed on as the media
            // type property.
            string vMediaType = _settings["State\\media-type"];
            if (vMediaType == null)
            {
                vMediaType = "";
            }

            // Resolution: a configured destination wins. If none is configured and forceBTCthermal
            // is true, the destination becomes "BehindTheCounterThermal"; otherwise it becomes "".
            // The same rule appears in CheckOutputDevice and CheckContent.
            string vDestination = _settings["State\\Destination"];		// gotta match the right state var name	one day; the widescreenheader wf was originally built with "state\destination" set, rather than the "state\macrodestination" name menuitemcommon likes, and it seemed best to honor the original set for this itemhandler, so we can keep dpsoffiste working 
            if (vDestination == null && forceBTCthermal)
            {
                vDestination = "BehindTheCounterThermal";
            }
            else
            {
                if (vDestination == null)
                {
                    vDestination = "";
                }
            }

            // The key holds only the menu application key and the product, for example
            // "appProduct:Main:4x6". A cached answer is therefore reused whatever the current
            // categories, media type or destination are.
            string rKey = "appProduct" + ":" + MMappKey + ":" + product;

            // A cached true maps to Available and a cached false to MissingContent, the same
            // mapping as the uncached path at the end.
            if (AvailabilityInformationCache.Contains(rKey))
            {
                bool i = AvailabilityInformationCache.GetBool(rKey);
                _log.LogDebug("AIC {0} returning {1}", rKey, i);
                if (true == i)
                {
                    return Availability.Available;
                }

                return Availability.MissingContent;
            }

            string vCategoryList = vProductCategories.Trim();
            // Entries are split on commas but not trimmed one by one, so "Prints, Cards" yields "
            // Cards" with a leading space.
            string[] productCategories = vCategoryList.Split(new Char[] { ',' });

            Hashtable pProperties = new Hashtable(1);
            // The media type always goes into the property table. The behind-the-counter flag is
            // added only for that destination, which lets the product query tell the two cases
            // apart.
            pProperties.Add(eDestinationProperty.MediaType, vMediaType);
            if (vDestination.Equals("BehindTheCounterThermal"))
            {
                pProperties.Add(eDestinationProperty.BehindTheCounter, "true");
            }

            bool vRC = false;
            ProductSelectionList pps = null;

            // The product and every returned ID are lowercased before comparing, so the match
            // ignores case, for example "4X6" matches "4x6".
            string lowerProduct = product.ToLower();

            switch (vDestination)
            {
                // Collects every enabled destination in the DPS slot that supports any of the
                // comma-separated media types, then limits the product query to those
                // destinations. The arrays are concatenated, so a destination serving two media
                // types appears twice. If no destination is found, no query runs, pps stays null
                // and the product is cached as missing.
                case "BehindTheCounterThermal":
                    {
                        string[] availableDestinations = null;
                        if (null == vMediaType)
                        {
                            DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(eMediaType.MEDIA_TYPE_ANY, MultiheadHelper.DPSSlot, out availableDestinations);
                        }
                        else
                        {
                            string[] vMediaList = vMediaType.Split(new Char[] { ',' });
                            ArrayList vArrayList = new ArrayList();
                            foreach (string thisMedia in vMediaList)
                            {
                                string[] tmpAvailableDestinations = null;
                                DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(thisMedia, MultiheadHelper.DPSSlot, out tmpAvailableDestinations);
                                if (null != tmpAvailableDestinations && tmpAvailableDestinations.Length > 0)
                                {
                                    vArrayList.AddRange(tmpAvailableDestinations);
                                }
                            }
                            availableDestinations = (string[])vArrayList.ToArray(typeof(string));
                        }

                        if (null != availableDestinations && 0 < availableDestinations.Length)
                        {
                            // The only inputs that differ from the default branch are the
                            // destination array and the behind-the-counter property.
                            pps = ProductSupportMgr.Mgr.GetProductsEx(productCategories, null, null, null, 0, availableDestinations, pProperties, null, true, _factory);
                        }

                        break;
                    }
                default:
                    {
                        // With any other destination value, including "", products are queried
                        // with no destination filter. Only the media type property narrows the
                        // result.
                        pps = ProductSupportMgr.Mgr.GetProductsEx(productCategories, null, null, null, 0, null, pProperties, null, true, _factory); 
                        _log.LogDebug("default path, media_type {0}, product count {1}", vMediaType, pps == null ? 0 : pps.Count);
                        break;
                    }
            }

            // The loop ends at the first matching ID. A null or empty list leaves vRC false.
            if (pps != null && pps.Count > 0)
            {
                string[] productIDs = pps.getProductIDs();
                foreach (string productID in productIDs)
                {
                    if (productID.ToLower().CompareTo(lowerProduct) == 0)
                    {
                        vRC = true;
                        break;
                    }
                }
            }

            // Both outcomes are cached, so a product that is missing now stays missing until the
            // cache entry is cleared.
            AvailabilityInformationCache.SetBool(rKey, vRC);

            if (true == vRC)
            {
                return Availability.Available;
            }

            return Availability.MissingContent;
        }

        /// <summary>
        /// Overrides two GUI keys with values derived from kiosk settings; every other key, and
        /// both keys when no override exists, fall through to the base indexer. The text key tries,
        /// in order, the lab service level, the thermal service level and the service-print button
        /// text under "GUI\TextKeys\"; the first configured entry wins. For example, if the lab
        /// level is "One Hour Service" and "GUI\TextKeys\One Hour Service" exists, that value is
        /// returned even if a thermal key also exists.
        /// </summary>
        public override string this[string valName]
        {
            get
            {
                // Before GetAvailability has stored a settings source, every key goes straight to
                // the base indexer.
                if (_settings == null)
                {
                    return base[valName];
                }

                switch (valName)
                {
                    case "GUI\\TextKey":
                        if (_settings["GUI\\TextKeys\\" + LabServiceLevelTextKey] != null)
                        {
                            return _settings["GUI\\TextKeys\\" + LabServiceLevelTextKey];
                        }
                        if (_settings["GUI\\TextKeys\\" + BTCThermalServiceLevelTextKey] != null)
                        {
                            return _settings["GUI\\TextKeys\\" + BTCThermalServiceLevelTextKey];
                        }
                        // ServicePrintButtonTextKey is "" when no service print is configured, so
                        // this probe then reads the bare "GUI\TextKeys\" key.
                        if (_settings["GUI\\TextKeys\\" + ServicePrintButtonTextKey] != null)
                        {
                            return _settings["GUI\\TextKeys\\" + ServicePrintButtonTextKey];
                        }
                        break;
                    case "GUI\\GraphicKey":
                        // The graphic chain tries the lab graphic key first, then the thermal
                        // service level, the prints-in-minutes brand key ("KPT" or "Default") and
                        // finally the service-print delivery and product key.
                        if (_settings["GUI\\GraphicKeys\\" + LabServiceLevelGraphicKey] != null)
                        {
                            return _settings["GUI\\GraphicKeys\\" + LabServiceLevelGraphicKey];
                        }
                        if (_settings["GUI\\GraphicKeys\\" + BTCThermalServiceLevelTextKey] != null)
                        {
                            return _settings["GUI\\GraphicKeys\\" + BTCThermalServiceLevelTextKey];
                        }
                        if (_settings["GUI\\GraphicKeys\\" + PrintsInMinutesGraphicKey] != null)
                        {
                            return _settings["GUI\\GraphicKeys\\" + PrintsInMinutesGraphicKey];
                        }
                        if (_settings["GUI\\GraphicKeys\\" + ServicePrintButtonGraphicKey] != null)
                        {
                            return _settings["GUI\\GraphicKeys\\" + ServicePrintButtonGraphicKey];
                        }
                        break;
                }

                return base[valName];
            }
        }

        #endregion

        #region ITaskInitializer

		/// <summary>
		/// This method is called during launch from the ApplicationLauncher.
		/// It allows child classes to modify the state dictionary and other
		/// initialization behaviors before launch.
		/// </summary>
		/// <param name="taskId"></param>
		public virtual void TaskInitialize(Guid taskId)
		{
			// The LaunchName setting names the state to load for this task. All following steps
			// write into that same State object.
			string launchName = _settings["LaunchName"];
			Microsoft.ApplicationBlocks.UIProcess.State state = StateFactory.Load(launchName, taskId);

			// The order matters. SetServiceLevel and SetShoppingCartUnits read service-type,
			// output-immediacy and media-type, which are only present once SetStateValues has
			// copied them from settings or one-time data. The product setup helper receives the
			// same State object.
			SetStateValues(state);
			SetProductSetupHelper(state);
            // Sets a static property, so the enhancement mode applies to every ImageSource, not
            // just this task.
            Velneto.RetailPlatform.Imaging.ImageObjects.ImageSource.OnRampEnhanceMode = OnRampEnhanceMode;
			SetServiceLevel(state);
			SetShoppingCartUnits(state);
		}

        /// <summary>
        /// This method is called from TaskInitialize in order to allow the
        /// settings to be used to fill in initial state values for the task.
        /// </summary>
        /// <param name="state"></param>
		protected virtual void SetStateValues(Microsoft.ApplicationBlocks.UIProcess.State state)
		{
            // StateParameters lists state names separated by commas. Each one is copied from the
            // setting "State\<name>". For example, "media-type,Destination" sets
            // state["media-type"] from "State\media-type". A name with no setting writes null into
            // the state.
            string stateParams = _settings["StateParameters"];
            if (state != null && stateParams != null)
            {
                // The whole list is trimmed but each entry is not, so spaces after commas become
                // part of the state key.
                string[] stateList = stateParams.Trim().Split(new Char[] { ',' });
                foreach (string s in stateList)
                {
                    state[s] = _settings["State\\" + s];
                }
            }

            // One-time values are copied after the configured ones, so they replace any key both
            // sources set. Clearing the dictionary afterwards keeps them from reaching a later
            // launch.
            if (_oneTimeStateData != null && _oneTimeStateData.Count > 0)
            {
                foreach (KeyValuePair<string,object> kvp in _oneTimeStateData)
                {
                    state[kvp.Key] = kvp.Value;
                }
                _oneTimeStateData.Clear();
            }

            // These keys are written after the one-time data, so a one-time value for either key
            // is always overwritten by the configured limit.
            state["maximum-print-count"] = MaxPrintCount;
            state["maximum-wide-print-count"] = MaxWidePrintCount;

            string initialProduct = DefaultProduct;
            // default-product is set only when a media type is configured and the batch helper
            // returns a non-null size for it.
            if (initialProduct != null)
            {
                state["default-product"] = initialProduct;
            }
		}

        /// <summary>
        /// Keeps an existing service-type that converts to an int and otherwise writes a generated
        /// code. The codes used are: "1" by default, "2" immediate, "3" one hour, "4" pick up later
        /// or same day, "5" next day. Which settings source picks the code depends on
        /// output-immediacy and, for behind-the-counter thermal, on the media type.
        /// </summary>
        protected virtual void SetServiceLevel(Microsoft.ApplicationBlocks.UIProcess.State state)
        {
            if (state.Contains("service-type"))
            {
                object service = state["service-type"];
                if (service != null)
                {
                    bool validConversion = true;
                    try
                    {
                        // Convert.ToInt32 accepts numeric values and numeric strings such as "3".
                        // Text such as "fast" throws and falls through to regeneration. A null
                        // value skips the test and is also regenerated.
                        Convert.ToInt32(service);
                    }
                    catch
                    {
                        validConversion = false;
                        _log.LogWarn("SetServiceLevel - the existing State 'service-type' key has a value of {0} which can't be converted into an int. The service-type value will be replaced with a generated value.", service);
                    }

                    if (validConversion)
                    {
                        return;
                    }
                    else
                    {
                        // value in state wasn't in the right format so
                        // let this function generate a value to go in state
                    }
                }
            }

            // if the service-type hasn't been set, assume immediate service (i.e. service-type "1")
            string serviceType = "1";  
            // "1" is written before any other test, so it stays whenever output-immediacy is
            // missing or matches none of the values handled below.
            state["service-type"] = serviceType;

            if (state != null)
            {
                if (state.Contains("output-immediacy"))
                {
                    object val = state["output-immediacy"];

                    // For behind-the-counter thermal, the media string chooses the settings source
                    // by substring. "thermal" uses the thermal service level, "laser" the duplex
                    // level and "inkjet" the wide-format level. When no media type is in the
                    // state, the thermal level is used. A media type containing none of the three
                    // words stores "1".
                    if (val.ToString().Equals("btc-thermal"))
                    {
                        if (state.Contains("media-type"))
                        {
                            string media = (string)state["media-type"];
                            if (media.Contains("thermal"))
                            {
                                // Example: with media containing "thermal" and a thermal level of
                                // "One Hour Service", the code becomes "3". An unrecognized level
                                // text gives "2".
                                switch (BtcSettings.Instance.ThermalServiceLevelType)
                                {
                                    case "Immediate Service":		// offsite in-store gets immediate service
                                        serviceType = "2";
                                        break;
                                    case "One Hour Service":
                                        serviceType = "3";
                                        break;
                                    case "Pick Up Later":
                                        serviceType = "4";
                                        break;
                                    default:
                                        serviceType = "2";
                                        break;
                                }
                            }
                            else if (media.Contains("laser"))
                                {
                                    // Unrecognized duplex levels default to "3", the same code as
                                    // one hour.
                                    switch (DuplexHelper.Instance.ServiceLevelType)
                                    {
                                        case "One Hour Service":
                                            serviceType = "3";		// off-site can't print instantly (he says with a straight face)
                                            break;
                                        case "Next Day Service":
                                            serviceType = "5";
                                            break;
                                        case "Same Day Service":
                                            serviceType = "4";
                                            break;
                                        default:
                                            serviceType = "3";
                                            break;
                                    }
                                }
                                else if (media.Contains("inkjet"))
                                    {
                                        // The wide-format mapping matches the duplex one: one hour
                                        // "3", same day "4", next day "5", anything else "3".
                                        switch (BtcSettings.Instance.WideFormatServiceLevelType)
                                        {
                                            case "One Hour Service":
                                                serviceType = "3";		// off-site can't print instantly (he says with a straight face)
                                                break;
                                            case "Next Day Service":
                                                serviceType = "5";
                                                break;
                                            case "Same Day Service":
                                                serviceType = "4";
                                                break;
                                            default:
                                                serviceType = "3";
                                                break;
                                        }
                                    }
                        }
                        else
                        {
                            switch (BtcSettings.Instance.ThermalServiceLevelType)
                            {
                                case "Immediate Service":		// offsite in-store gets immediate service
                                    serviceType = "2";
                                    break;
                                case "One Hour Service":
                                    serviceType = "3";
                                    break;
                                case "Pick Up Later":
                                    serviceType = "4";
                                    break;
                                default:
                                    serviceType = "2";
                                    break;
                            }
                        }

                        state["service-type"] = serviceType;
                        return;
                    }

                    if (val.ToString().Equals("btc-lab") ||
                        val.ToString().Equals("btc-gifting") ||
                        val.ToString().Equals("ruckzuck-btc"))
                    {
                        // Only "One Hour Service" gives "3". Next day, pick up later and any
                        // unrecognized lab level all give "5".
                        switch (LabSettings.Instance.LabOptionTypeOfService)
                        {
                            case "One Hour Service":
                                serviceType = "3";
                                break;
                            case "Next Day Service":
                                serviceType = "5";
                                break;
                            case "Pick Up Later":
                                serviceType = "5";
                                break;
                            default:
                                serviceType = "5";
                                break;
                        }

                        state["service-type"] = serviceType;
                        return;
                    }

                    if (val.ToString().Equals("btc"))
                    {
                        // A plain "btc" session takes its code from the delivery of the service
                        // print described in the state, stored as the enum's integer value.
                        ServicePrint sp = ServiceLevelHelper.ServicePrintFromState(state);
                        Delivery MyDelivery = sp.MyDelivery;
                        state["service-type"] = ((int)MyDelivery).ToString();
                        return;
                    }
                    
                    if (val.ToString().Equals("btc-rimage"))
                    {
                        // Any other output-immediacy value, for example "seconds", matches none of
                        // these blocks and keeps "1".
                        serviceType = "3";       // one hour both for wide format and thermal
                        state["service-type"] = serviceType;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the pricing currency only while the "BraritoCLOPaymentSpecial" device enabler is
        /// on; otherwise the current currency is left alone. Exceptions are logged and swallowed,
        /// so launch continues with whatever currency was set before the failure.
        /// </summary>
        protected virtual void SetShoppingCartUnits(Microsoft.ApplicationBlocks.UIProcess.State state)
        {
            if (!EnablerManager.IsDeviceEnabled("BraritoCLOPaymentSpecial"))
            {
                return;
            }
            try
            {
                if (state.Contains("output-immediacy"))
                {
                    object val = state["output-immediacy"];
                    // "btc-lab", "hours" and "gifting" price in euros. Every other immediacy
                    // value, including "btc-thermal", prices in units.
                    if (val.ToString().Equals("btc-lab"))
                    {
                        PricingHelper.Currency = "euros";
                    }
                    else if (val.ToString().Equals("hours"))
                    {
                        PricingHelper.Currency = "euros";
                    }
                    else if (val.ToString().Equals("gifting"))
                    {
                        PricingHelper.Currency = "euros";
                    }
                    else
                    {
                        PricingHelper.Currency = "units";
                    }
                }
                else
                {
                    // Without an immediacy in the task state, the code falls back to the session
                    // stored under Guid.Empty. It writes units when that session, its
                    // session-state table or the table's output-immediacy entry is missing. When
                    // the table does hold an immediacy, the currency is left unchanged.
                    ISession session = SessionManager.Instance.GetTaskSession(Guid.Empty);
                    if (session != null)
                    {
                        Hashtable appState = session.GetBusinessObject("session-state") as Hashtable;
                        if (appState != null)
                        {
                            if (!appState.Contains("output-immediacy"))
                            {
                                PricingHelper.Currency = "units";
                            }
                        }
                        else
                        {
                            PricingHelper.Currency = "units";
                        }
                    }
                    else
                    {
                        PricingHelper.Currency = "units";
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception caught trying to SetShoppingCartUnits. " + ex.Message + ex.StackTrace);
            }
        }

        protected virtual void SetProductSetupHelper(Microsoft.ApplicationBlocks.UIProcess.State state)
        {
            // The helper is attached to the "mike" object of this task's session. A missing
            // session or missing object means no helper is created at all.
            Guid taskGuid = state.TaskId;
            ISession session = SessionManager.Instance.GetTaskSession(taskGuid);
            if (session == null) return;
            
            MIKE mike = (MIKE)session.GetBusinessObject("mike");
            if (mike == null) return;
            
            IProductSetupHelper psh = CreateProductSetupHelper(state);
            // CreateProductSetupHelper may return null, and that null is assigned too.
            mike.ProductSetupHelper = psh;
        }

        /// <summary>
        /// The ProductSetupHelperType setting decides the result. When it is absent, the base
        /// helper is used. When it is blank, null is returned. Otherwise the named type is created
        /// with the State as its only constructor argument.
        /// </summary>
        protected virtual IProductSetupHelper CreateProductSetupHelper(Microsoft.ApplicationBlocks.UIProcess.State state)
        {
            // default to the generic ProductSetupHelper
            string productSetupHelperTypeName = _settings["ProductSetupHelperType"];
            if (productSetupHelperTypeName == null)
            {
                return new ProductSetupHelperBase(state);
            }

            if (productSetupHelperTypeName.Trim().Length == 0)
            {
                // don't want to be there
                return null;
            }

            Type type;
            object tempObject;
            IProductSetupHelper psh;

            try
            {
                // Type.GetType resolves a bare type name only in the calling assembly or mscorlib;
                // other types need an assembly-qualified name. An unresolved name returns null,
                // which makes CreateInstance throw. Any failure is logged with the configured name
                // and rethrown, so TaskInitialize stops.
                type = Type.GetType(productSetupHelperTypeName);
                tempObject = Activator.CreateInstance(type, new object[] { state });
                psh = (IProductSetupHelper)tempObject;
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception trying to instantiate ProductSetupHelper: " + productSetupHelperTypeName + "\n" + ex.ToString());
                throw ex;
            }

            return psh;
        }

        /// <summary>
        /// Every listed setting must match, and the first mismatch returns false. A leading '!'
        /// means the setting must be off. For example, "UM_A,!UM_B" passes only when UM_A is
        /// enabled and UM_B is disabled. An empty list passes.
        /// </summary>
        protected virtual bool CheckUserModeSettings()
        {
            //  <add key="UserModeSettings" value="UM_RUCKZUCK_PRINT_ENABLED"/>
            string us = _settings["UserModeSettings"];
            if (null == us || 0 == us.Trim().Length)
            {
                return true;
            }

            string userSettingsTrimmedCommaSeparatedString = us.Trim();
            foreach (string userSetting in userSettingsTrimmedCommaSeparatedString.Split(new Char[] { ','}))
            {
                // Entries are not trimmed, so a space after a comma becomes part of the setting
                // name and the '!' test sees the space first.
                string theUserSetting = userSetting;

                bool expectedToBeEnabled = true;
                if (0 < theUserSetting.Length)
                {
                    if ('!' == theUserSetting[0]) // exclamation, i.e. pretty much "Not" / "Donot" - if we start with this we want to expect the user mode setting to be OFF, not ON, for us
                    {
                        theUserSetting = theUserSetting.Substring(1);
                        expectedToBeEnabled = false;
                    }
                }

                if (expectedToBeEnabled != CachedUserModeSettings.IsEnabled(theUserSetting))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes the hidden flag only when the cached value says the setting is hidden, then drops
        /// that name's cached entry so the next IsHidden call does not return the value from before
        /// the write. A missing ApplicationUserModeSetting does nothing.
        /// </summary>
        protected void UnhideAppUserModeSetting()
        {
            // unhide the corresponding user mode setting in the UM menu if we've enabled this application
            string vName = _settings["ApplicationUserModeSetting"];
            if (null != vName)
            {
                if (CachedUserModeSettings.IsHidden(vName))
                {
                    UserModeSettings.Setup.SetHidden(vName, false);
                    CachedUserModeSettings.Clear(vName);
                }
            }
        }

        /// <summary>
        /// Mirror of UnhideAppUserModeSetting: hides the setting only when the cache says it is
        /// visible, then clears the cached entry.
        /// </summary>
        private void HideAppUserModeSetting()
        {
            // hide the corresponding user mode setting in the UM menu if this application isn't enabled
            string vName = _settings["ApplicationUserModeSetting"];
            if (null != vName)
            {
                if (!CachedUserModeSettings.IsHidden(vName))
                {
                    UserModeSettings.Setup.SetHidden(vName, true);
                    CachedUserModeSettings.Clear(vName);
                }
            }
        }

        /// <summary>
        /// Enablers combine with OR: the first enabled entry returns true. This differs from
        /// CheckUserModeSettings, where every entry must match. Each result is cached under
        /// "enabler:&lt;name&gt;". With "X,Y", a disabled X is cached as false and an enabled Y
        /// then returns true. Entries after the first true are neither evaluated nor cached. An
        /// empty list passes.
        /// </summary>
        protected virtual bool CheckEnablers()
        {
            string vEnablers = _settings["Enablers"];

            if (null == vEnablers || 0 == vEnablers.Trim().Length)
            {
                return true;
            }

            string vEnablerListString = vEnablers.Trim();
            string[] enablers = vEnablerListString.Split(new Char[] { ',' });

            for (int i = 0; i < enablers.Length; i++)
            {
                bool eval = false;
                string key = "enabler:" + enablers[i];

                if (!AvailabilityInformationCache.Contains(key))
                {
                    eval = EnablerManager.IsApplicationEnabled(enablers[i]);
                    AvailabilityInformationCache.SetBool(key, eval);
                }
                else
                {
                    eval = AvailabilityInformationCache.GetBool(key);
                }

                if (eval)
                {
                    return true;
                }
            }

            return false;
        }

        protected virtual bool CheckInputDevices()
        {
            string vInputDevices = _settings["InputDevices"];
            if (null == vInputDevices || 0 == vInputDevices.Trim().Length)
            {
                return true;
            }

            // The cache key uses the raw setting text, so the same devices written with different
            // spacing or order get separate entries.
            string vCacheKey = "input:" + vInputDevices;
            if (AvailabilityInformationCache.Contains(vCacheKey))
            {
                return AvailabilityInformationCache.GetBool(vCacheKey);
            }

            DeviceHelper vDeviceHelper = new DeviceHelper();
            string vInputDeviceListString = vInputDevices.Trim();
            string[] vInputDeviceList = vInputDeviceListString.Split(new Char[] { ',' });
            // The field is only refreshed on a cache miss. On a hit it keeps the names from an
            // earlier check.
            _availableInput = vDeviceHelper.DeviceAvailable(vInputDeviceList);

            bool inputDevicesAvailable = false;

            // One available device is enough, for example one of "Card,USB" present passes.
            if (null != _availableInput && 0 < _availableInput.Length)
            {
                inputDevicesAvailable = true;
            }

            AvailabilityInformationCache.SetBool(vCacheKey, inputDevicesAvailable);
            return inputDevicesAvailable;
        }

        /// <summary>
        /// Works like CheckInputDevices under an "other:" key prefix, but the available names are
        /// kept in a local instead of _availableInput.
        /// </summary>
        protected virtual bool CheckOtherDevices()
        {
            string vOtherDevices = _settings["OtherDevices"];
            if (null == vOtherDevices || 0 == vOtherDevices.Trim().Length)
            {
                return true;
            }

            string vCacheKey = "other:" + vOtherDevices;
            if (AvailabilityInformationCache.Contains(vCacheKey))
            {
                return AvailabilityInformationCache.GetBool(vCacheKey);
            }

            DeviceHelper vDeviceHelper = new DeviceHelper();

            string vOtherDeviceListString = vOtherDevices.Trim();
            string[] vOtherList = vOtherDeviceListString.Split(new Char[] { ',' });

            string[] vAvailable = vDeviceHelper.DeviceAvailable(vOtherList);

            bool otherDevicesAvailable = false;

            if (null != vAvailable && 0 < vAvailable.Length)
            {
                otherDevicesAvailable = true;
            }

            AvailabilityInformationCache.SetBool(vCacheKey, otherDevicesAvailable);
            return otherDevicesAvailable;
        }

        /// <summary>
        /// Another OR over a comma list: the first output device that passes returns true. Each
        /// device has its own cached entry in CheckOutputDevice. An empty list passes.
        /// </summary>
        protected virtual bool CheckOutputDevices()
        {
            string vOutputDevices = _settings["OutputDevices"];
            if (null == vOutputDevices || 0 == vOutputDevices.Trim().Length)
            {
                return true;
            }

            string vOutputDeviceListString = vOutputDevices.Trim();
            string[] vOutputDeviceList = vOutputDeviceListString.Split(new Char[] { ',' });

            for (int i = 0; i < vOutputDeviceList.Length; i++)
            {
                if (CheckOutputDevice(vOutputDeviceList[i]))
                {
                    return true;
                }
            }

            return false;
        }

        protected virtual bool CheckOutputDevice(string dev)
        {
            return CheckOutputDevice(dev, false);
        }

        /// <summary>
        /// Checks one output device or destination and caches the answer under
        /// "output:&lt;dev&gt;", extended with ":&lt;destination&gt;" when a destination is set,
        /// for example "output:A6:BehindTheCounterThermal". The key uses dev untrimmed, while the
        /// switch compares it trimmed and uppercased, so " a6" and "A6" share a branch but not a
        /// cache entry.
        /// </summary>
        protected virtual bool CheckOutputDevice(string dev, bool forceBTCthermal)
        {
            string vDestination = _settings["State\\Destination"];
            if (vDestination == null && forceBTCthermal)
            {
                vDestination = "BehindTheCounterThermal";
            }
            else
            {
                if (vDestination == null)
                {
                    vDestination = "";
                }
            }

            string vCacheKey = "output:" + dev;
            if (vDestination.Length > 0)
            {
                vCacheKey = vCacheKey + ":" + vDestination;
            }


            if (AvailabilityInformationCache.Contains(vCacheKey))
            {
                return AvailabilityInformationCache.GetBool(vCacheKey);
            }

            bool rc = false;
            bool useBTCthermal = false;

            switch (dev.Trim().ToUpper())
            {
                case "A6":
                    {
                        // A6 and A4 query the thermal destinations, asking for the
                        // behind-the-counter variant only when the resolved destination is
                        // "BehindTheCounterThermal".
                        if (vDestination.Equals("BehindTheCounterThermal"))
                        {
                            useBTCthermal = true;
                        }
                        rc = DestinationMgr.Mgr.ThermalA6DestinationAvailable(useBTCthermal);

                        if (false == rc)
                        {
                            _log.LogInfo("CheckOutputDevice: Small-format (A6) Destination not available");
                        }

                        break;
                    }
                case "A4":
                    {
                        if (vDestination.Equals("BehindTheCounterThermal"))
                        {
                            useBTCthermal = true;
                        }
                        rc = DestinationMgr.Mgr.ThermalA4DestinationAvailable(useBTCthermal);

                        if (false == rc)
                        {
                            _log.LogInfo("CheckOutputDevice: Large-format (A4) Destination not available");
                        }

                        break;
                    }
                case "LAB":
                    {
                        // The lab check ignores the destination setting, although the destination
                        // still becomes part of the cache key.
                        rc = DestinationMgr.Mgr.LabDestinationAvailable();

                        if (false == rc)
                        {
                            _log.LogInfo("CheckOutputDevice: Lab Destination not available");
                        }

                        break;
                    }
                case "FLOPPY":
                    {
                        // if this gets deferred to a capabilities check we'll either go purely by inihw, or we'll hack this
                        // special case back in
                        rc = CachedUserModeSettings.IsEnabled("UM_FLOPPY_INPUT_ENABLED");
                        
                        if (false == rc)
                        {
                            _log.LogInfo("CheckOutputDevice: Floppy not enabled");
                        }
                        break;
                    }
                case "RECEIPTPRINTER":
                    {
                        DeviceHelper vDeviceHelper = new DeviceHelper();

                        string[] vOutputDeviceListString = { "ReceiptPrinterSet" };
                        // The receipt printer, CD and DVD branches each test a single device set
                        // name through DeviceHelper, and they overwrite _availableInput with the
                        // result.
                        _availableInput = vDeviceHelper.DeviceAvailable(vOutputDeviceListString);
                        if (null != _availableInput && 0 < _availableInput.Length)
                        {
                            rc = true;
                        }
                        else
                        {
                            _log.LogInfo("CheckOutputDevice: Receipt printer not available");
                        }
                        break;
                    }
                case "CDOUTPUT":
                    {
                        DeviceHelper vDeviceHelper = new DeviceHelper();

                        string[] vOutputDeviceListString = { "CDOutputSet" };
                        _availableInput = vDeviceHelper.DeviceAvailable(vOutputDeviceListString);
                        if (null != _availableInput && 0 < _availableInput.Length)
                        {
                            rc = true;
                        }
                        else
                        {
                            _log.LogInfo("CheckOutputDevice: CD output not available");
                        }
                        break;
                    }
                case "DVDOUTPUT":
                    {
                        DeviceHelper vDeviceHelper = new DeviceHelper();

                        string[] vOutputDeviceListString = { "DVDOutputSet" };
                        _availableInput = vDeviceHelper.DeviceAvailable(vOutputDeviceListString);
                        if (null != _availableInput && 0 < _availableInput.Length)
                        {
                            rc = true;
                        }
                        else
                        {
                            _log.LogInfo("CheckOutputDevice: DVD output not available");
                        }
                        break;
                    }
                default:
                    {
                        // Any other name is treated as a destination name and passes when its
                        // "enabled" property parses as true. bool.Parse accepts "true" or "false"
                        // in any case. Other text, or null, throws, and the exception leaves this
                        // method before anything is cached.
                        bool bEnabled = bool.Parse(DestinationMgr.Mgr.GetPropertyForDestination(dev.Trim(), "enabled"));
                        if (bEnabled)
                        {
                            rc = true;
                        }
                        else
                        {
                            _log.LogInfo("CheckOutputDevice: destination {0} not enabled", dev.Trim());
                        }
                        break;
                    }
            }

            // Both outcomes are cached under the key built above.
            AvailabilityInformationCache.SetBool(vCacheKey, rc);
            return rc;
        }

        /// <summary>
        /// Hook for subclasses to rewrite the category list. Only CheckContent calls it;
        /// GetAvailabilityForProduct reads ProductCategories unchanged.
        /// </summary>
        protected virtual string OverrideProductList(string list, ISettingsSource settings)
        {
            return list;
        }
        protected virtual bool CheckContent()
        {
            return CheckContent(false);
        }

        /// <summary>
        /// Passes when any product in any configured category can be produced for the media type
        /// and destination, as ProductSupportMgr.AnyProductAvailable reports. The combined result
        /// is cached under "prodcats:&lt;list&gt;:&lt;media&gt;", extended with
        /// ":&lt;destination&gt;" when set, for example
        /// "prodcats:Prints,Cards:thermal:BehindTheCounterThermal". An empty list passes without
        /// caching.
        /// </summary>
        protected virtual bool CheckContent(bool forceBTCthermal)
        {
            string productList = _settings["ProductCategories"];
            productList = OverrideProductList(productList, _settings);
            
            if (null == productList || 0 == productList.Trim().Length)
            {
                return true;
            }

            string mediaType = _settings["State\\media-type"];
            if (mediaType == null)
            {
                mediaType = "";
            }
            
            string vDestination = _settings["State\\Destination"];		// gotta match the right state var name	one day; the widescreenheader wf was originally built with "state\destination" set, rather than the "state\macrodestination" name menuitemcommon likes, and it seemed best to honor the original set for this itemhandler, so we can keep dpsoffiste working 
            if (vDestination == null && forceBTCthermal)
            {
                // Same destination resolution as GetAvailabilityForProduct: a configured
                // destination wins, then the forced thermal destination, then "".
                vDestination = "BehindTheCounterThermal";
            }
            else
            {
                if (vDestination == null)
                {
                    vDestination = "";
                }
            }

            string d1 = "prodcats" + ":" + productList + ":" + mediaType;

            if (vDestination.Length > 0)
            {
                d1 = d1 + ":" + vDestination;
            }

            if (AvailabilityInformationCache.Contains(d1))
            {
                bool i = AvailabilityInformationCache.GetBool(d1);
                _log.LogDebug("AIC {0} returning {1}", d1, i);
                return i;
            }
            string vCategoryList = productList.Trim();
            string[] productCategories = vCategoryList.Split(new Char[] { ',' });

            Hashtable pProperties = new Hashtable(1);
            pProperties.Add(eDestinationProperty.MediaType, mediaType);
            if (vDestination.Equals("BehindTheCounterThermal"))
            {
                pProperties.Add(eDestinationProperty.BehindTheCounter, "true");
            }

            bool result = false;
            switch (vDestination)
            {
                // Limits the query to enabled DPS-slot destinations that support one of the
                // comma-separated media types. If none exists, no query runs and the result stays
                // false.
                case "BehindTheCounterThermal":
                    {
                        // if they gave us an explicit media type query the destination mgr for destinations supporting these media type
                        string[] availableDestinations = null;
                        if (null == mediaType)
                        {
                            DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(eMediaType.MEDIA_TYPE_ANY, MultiheadHelper.DPSSlot, out availableDestinations);
                        }
                        else
                        {
                            string[] vMediaList = mediaType.Split(new Char[] { ',' });
                            ArrayList vArrayList = new ArrayList();
                            foreach (string thisMedia in vMediaList)
                            {
                                string[] tmpAvailableDestinations = null;
                                DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(thisMedia, MultiheadHelper.DPSSlot, out tmpAvailableDestinations);
                                if (null != tmpAvailableDestinations && tmpAvailableDestinations.Length > 0)
                                {
                                    vArrayList.AddRange(tmpAvailableDestinations);
                                }
                            }
                            availableDestinations = (string[])vArrayList.ToArray(typeof(string));
                        }

                        if(null != availableDestinations && availableDestinations.Length>0)
                        {
                            //Optimization of the product check for BTC only or dual delivery kiosk
                            //using the media type filter on the product check.
                            //ie Check if one of the products of the category is printable on a destination
                            //supporting the selected media type.
                            //If yes, the content is considered to be available
                            //This assumes that the choice could be made later in the workflow
                            //between the different media type.
                            result = ProductSupportMgr.Mgr.AnyProductAvailable(productCategories, availableDestinations, pProperties, _factory);
                        }

                        break;
                    }
                default:
                    {
                        // Any other destination, including "", queries with no destination filter.
                        result = ProductSupportMgr.Mgr.AnyProductAvailable(productCategories, null, pProperties, _factory);
                        break;
                    }
            }

            // The combined answer is cached before the per-category pass, and it is the only value
            // returned.
            AvailabilityInformationCache.SetBool(d1, result);

            bool allAvailable = false;
            // With more than one category, each category's own answer is also cached under a
            // single-category key, for example "prodcats:Prints:thermal" and
            // "prodcats:Cards:thermal" for "Prints,Cards". Categories that already have an entry
            // are skipped. These answers only fill the cache and do not change the returned
            // result. Entries are not trimmed, so " Cards" builds its key with the space.
            if (productCategories != null && productCategories.Length > 1)
            {
                foreach (string cat in productCategories)
                {
                    string d2 = "prodcats" + ":" + cat + ":" + mediaType;
                    if (vDestination.Length > 0)
                    {
                        d2 = d2 + ":" + vDestination;
                    }
                    if (!AvailabilityInformationCache.Contains(d2))
                    {
                        switch (vDestination)
                        {
                            case "BehindTheCounterThermal":
                                {
                                    // if they gave us an explicit media type query the destination mgr for destinations supporting these media type
                                    string[] availableDestinations = null;
                                    if (null == mediaType)
                                    {
                                        DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(eMediaType.MEDIA_TYPE_ANY, MultiheadHelper.DPSSlot, out availableDestinations);
                                    }
                                    else
                                    {
                                        string[] vMediaList = mediaType.Split(new Char[] { ',' });
                                        ArrayList vArrayList = new ArrayList();
                                        foreach (string thisMedia in vMediaList)
                                        {
                                            string[] tmpAvailableDestinations = null;
                                            DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(thisMedia, MultiheadHelper.DPSSlot, out tmpAvailableDestinations);
                                            if (null != tmpAvailableDestinations && tmpAvailableDestinations.Length > 0)
                                            {
                                                vArrayList.AddRange(tmpAvailableDestinations);
                                            }
                                        }
                                        availableDestinations = (string[])vArrayList.ToArray(typeof(string));
                                    }

                                    if (null != availableDestinations && availableDestinations.Length > 0)
                                    {
                                        // Each category is queried alone, with the same
                                        // destination set and properties as the combined query.
                                        allAvailable = ProductSupportMgr.Mgr.AnyProductAvailable(new string[] { cat }, availableDestinations, pProperties, _factory);
                                    }
                                    break;
                                }
                            default:
                                {
                                    allAvailable = ProductSupportMgr.Mgr.AnyProductAvailable(new string[] { cat }, null, pProperties, _factory);
                                    break;
                                }
                        }

                        _log.LogDebug("Setting AIC {0} to {1}", d2, allAvailable);
                        AvailabilityInformationCache.SetBool(d2, allAvailable);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Compares the immediacy the workflow wants with the one the session already holds, in two
        /// modes. When UM_REGULATE_OFFSITE_APPLICATIONS is off, ruckzuck applications and other
        /// applications are kept apart, and otherwise the values must be equal, with many
        /// missing-value cases passing. When it is on, kiosk-like immediacies are treated as
        /// interchangeable, and behind-the-counter service prints are resolved to their
        /// destinations.
        /// </summary>
        protected virtual bool CheckOutputImmediacy()
        {
            if (!CachedUserModeSettings.IsEnabled("UM_REGULATE_OFFSITE_APPLICATIONS"))
            {
                String wfImmediacy;
                ISession session;
                Hashtable appState;
                Object output_immediacy;
                String appImmediacy;
                wfImmediacy = _settings["State\\output-immediacy"];
                // Application-wide state is read from the session stored under Guid.Empty and its
                // "session-state" table.
                session = SessionManager.Instance.GetTaskSession(Guid.Empty);
                appState = null;
                output_immediacy = null;
                if (session != null)
                {
                    appState = session.GetBusinessObject("session-state") as Hashtable;
                    if (appState != null)
                    {
                        output_immediacy = appState["output-immediacy"];
                        if (output_immediacy != null)
                        {
                            appImmediacy = output_immediacy.ToString();
                            // A ruckzuck session only accepts a ruckzuck workflow, and a
                            // non-ruckzuck session rejects one. For example, session
                            // "ruckzuck-btc" with workflow "seconds" returns false. If neither
                            // side contains "ruckzuck", the checks below decide.
                            if (appImmediacy.Contains("ruckzuck"))
                            {

                                if (wfImmediacy != null && wfImmediacy.Contains("ruckzuck"))
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                if (wfImmediacy != null && wfImmediacy.Contains("ruckzuck"))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }

                // With the APEX device enabler on, every non-ruckzuck pairing passes.
                if (EnablerManager.IsDeviceEnabled("APEX"))
                {
                    return true;
                }

                // Every missing piece passes: no workflow immediacy, no session, no session-state,
                // no entry, a null or empty value. A "gifting" session also accepts any workflow.
                if (wfImmediacy == null)
                {
                    return true;
                }

                if (session == null)
                {
                    return true;
                }

                if (appState == null)
                {
                    return true;
                }

                if (!appState.Contains("output-immediacy"))
                {
                    return true;
                }

                if (output_immediacy == null)
                {
                    return true;
                }

                appImmediacy = output_immediacy.ToString();

                if (appImmediacy.Length == 0)
                {
                    return true;
                }

                if (appImmediacy.Equals("gifting"))
                {
                    return true;
                }

                // Otherwise the two values must be exactly equal. Session "btc-lab" with workflow
                // "btc-lab" passes, and session "seconds" with workflow "btc-lab" fails.
                return appImmediacy.Equals(wfImmediacy);
            }

            // Regulated mode: a missing session or session-state table passes. A missing settings
            // or session immediacy is treated as "".
            ISession taskSession = SessionManager.Instance.GetTaskSession(Guid.Empty);
            if (taskSession == null)
            {
                return true;
            }

            Hashtable sessionState = taskSession.GetBusinessObject("session-state") as Hashtable;
            string settingsImmediacy = _settings["State\\output-immediacy"];
            if (settingsImmediacy == null)
            {
                settingsImmediacy = "";
            }

            string sessionImmediacy = null;
            if (sessionState == null)
            {
                return true;
            }

            if (!sessionState.Contains("output-immediacy"))
            {
                sessionImmediacy = "";
            }
            else
            {
                sessionImmediacy = (string)sessionState["output-immediacy"];
            }

            // a behind-the-counter session takes its immediacy from the destination of its service print
            if (sessionImmediacy.Equals("btc"))
            {
                IServicePrintSetup sessionSetup = null;
                if (sessionState.Contains("service-print"))
                {
                    object sessionServicePrintValue = sessionState["service-print"];
                    string sessionServicePrint = sessionServicePrintValue.ToString();
                    ServicePrintID sessionId = (ServicePrintID)Enum.Parse(typeof(ServicePrintID), sessionServicePrint);
                    if (servicePrintCol.Contains(sessionId))
                    {
                        _currentServicePrint = (ServicePrint)servicePrintCol[sessionId];
                        sessionSetup = (IServicePrintSetup)_currentServicePrint;
                        if (sessionSetup.MyServicePrintDestination == ServicePrintDestination.Kiosk)
                        {
                            sessionImmediacy = "seconds";
                        }
                        else if (sessionSetup.MyServicePrintDestination == ServicePrintDestination.BtcThermal)
                        {
                            sessionImmediacy = "btc-thermal";
                        }
                        else if (sessionSetup.MyServicePrintDestination == ServicePrintDestination.BtcLab)
                        {
                            sessionImmediacy = "btc-lab";
                        }
                    }
                }
            }

            // A "btc" workflow matches a session still at "btc". Otherwise the workflow's own
            // service print decides. Kiosk-like session values accept a Kiosk or BtcThermal print,
            // and "btc-lab" accepts a BtcLab print. Anything else falls through to the checks
            // below, where a "btc" workflow only equals a "btc" session.
            if (settingsImmediacy.Equals("btc"))
            {
                if (sessionImmediacy.Equals("btc"))
                {
                    return true;
                }

                string workflowServicePrint = _settings["State\\service-print"];
                ServicePrint workflowPrint = null;
                if (workflowServicePrint != null)
                {
                    ServicePrintID workflowId = (ServicePrintID)Enum.Parse(typeof(ServicePrintID), workflowServicePrint);
                    if (servicePrintCol.Contains(workflowId))
                    {
                        workflowPrint = (ServicePrint)servicePrintCol[workflowId];
                    }
                }

                switch (sessionImmediacy)
                {
                    case "seconds":
                    case "btc-thermal":
                    case "none":
                    case "":
                        if (workflowPrint != null &&
                            (workflowPrint.MyServicePrintDestination == ServicePrintDestination.Kiosk ||
                             workflowPrint.MyServicePrintDestination == ServicePrintDestination.BtcThermal))
                        {
                            return true;
                        }
                        break;
                    case "btc-lab":
                        if (workflowPrint != null && workflowPrint.MyServicePrintDestination == ServicePrintDestination.BtcLab)
                        {
                            return true;
                        }
                        break;
                }
            }

            // kiosk and behind-the-counter thermal immediacies are interchangeable
            switch (sessionImmediacy)
            {
                case "seconds":
                    if (settingsImmediacy.Equals("btc-thermal") || settingsImmediacy.Equals("none") || settingsImmediacy.Equals(""))
                    {
                        return true;
                    }
                    break;
                case "btc-thermal":
                    if (settingsImmediacy.Equals("seconds") || settingsImmediacy.Equals("none") || settingsImmediacy.Equals(""))
                    {
                        return true;
                    }
                    break;
                case "none":
                    if (settingsImmediacy.Equals("btc-thermal") || settingsImmediacy.Equals("seconds") || settingsImmediacy.Equals(""))
                    {
                        return true;
                    }
                    break;
                case "":
                    if (settingsImmediacy.Equals("btc-thermal") || settingsImmediacy.Equals("seconds") || settingsImmediacy.Equals("none"))
                    {
                        return true;
                    }
                    break;
            }

            return sessionImmediacy.Equals(settingsImmediacy);
        }

        protected virtual bool CheckSystemModel()
        {
            // The setting lists system models this application cannot run on. An empty list
            // passes, and otherwise SystemModelHelper compares the current model against each
            // entry.
            string systemIncompatibleModels = _settings["SystemIncompatibleModels"];
            if (null == systemIncompatibleModels || 0 == systemIncompatibleModels.Trim().Length)
            {
                return true;
            }

            string model = Sysver.SysModel;

            string modelListString = systemIncompatibleModels.Trim();
            string[] systemIncompatibleModelsList = modelListString.Split(new Char[] { ',' });

            SystemModelHelper smm = new SystemModelHelper();
            if (smm.IsModelIncompatible(model, systemIncompatibleModelsList))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hook for subclasses to add a final condition, reported as ConfigurationError. The base
        /// version always passes.
        /// </summary>
        protected virtual bool CheckOther()
        {
            return true;
        }

        #endregion

        #region Availability Support

        /// <summary>
        /// Read from a new BasicSettings on each access, and written into state as
        /// maximum-print-count at launch.
        /// </summary>
        protected virtual int MaxPrintCount
        {
            get
            {
                BasicSettings c = new BasicSettings();
                return c.PrintLimit;
            }
        }


        protected virtual int MaxWidePrintCount
        {
            get
            {
                // With the APEX enabler on, the wide-format limit comes from the
                // behind-the-counter settings; otherwise it comes from the poster settings.
                if (EnablerManager.IsDeviceEnabled("APEX"))
                {
                    BtcSettings c = new BtcSettings();
                    return c.WideFormatPrintLimit;
                }
                else
                {
                    PosterSettings c = new PosterSettings();
                    return c.WideFormatPrintLimit;
                }
            }
        }

        /// <summary>
        /// Null when no media type is configured, which makes SetStateValues leave default-product
        /// unset. Otherwise it is the batch configuration's default size for that media-type
        /// string.
        /// </summary>
        protected virtual string DefaultProduct
        {
            get
            {
                string mediaType = _settings["State\\media-type"];
                if (null == mediaType)
                {
                    return null;
                }
                return _batchConfigHelper.GetDefaultSize(mediaType);
            }
        }

        #endregion

        #region Menu Button Support

        /// <summary>
        /// The lab type-of-service text itself serves as the key suffix, so the indexer probes
        /// "GUI\TextKeys\" followed by, for example, "One Hour Service".
        /// </summary>
        protected virtual string LabServiceLevelTextKey
        {
            get
            {
                // Lab Service Level  - value from xml db
                string serviceLevelTextKey = LabSettings.Instance.LabOptionTypeOfService;

                return serviceLevelTextKey;
            }
        }

        protected virtual string LabServiceLevelGraphicKey
        {
            get
            {
                string serviceLevelGraphicKey = LabSettings.Instance.LabOptionTypeOfService;
                bool promoteVelneto = LabSettings.Instance.LabOptionPromoteVelneto;
                // When the promote flag is off, a fixed suffix is appended, so "Next Day Service"
                // becomes the suffixed graphic key shown in the comment below.
                if (!promoteVelneto)
                {
                    // "Next Day Service Non Velneto" - extension to graphic key for non-velneto
                    serviceLevelGraphicKey += " Non Velneto";
                }
                return serviceLevelGraphicKey;
            }
        }

        /// <summary>
        /// The thermal service level text is probed in both indexer chains, under TextKeys and
        /// under GraphicKeys.
        /// </summary>
        protected virtual string BTCThermalServiceLevelTextKey
        {
            get
            {
                return BtcSettings.Instance.ThermalServiceLevelType;
            }
        }

        protected virtual string BTCThermalServiceLevelGraphicKey
        {
            get
            {
                return BtcSettings.Instance.ThermalServiceLevelType;
            }
        }

        protected virtual string BTCDuplexServiceLevelTextKey
        {
            get
            {
                return DuplexHelper.Instance.ServiceLevelType;
            }
        }

        protected virtual string BTCDuplexServiceLevelGraphicKey
        {
            get
            {
                return DuplexHelper.Instance.ServiceLevelType;
            }
        }

        protected virtual string BTCWideFormatServiceLevelTextKey
        {
            get
            {
                return BtcSettings.Instance.WideFormatServiceLevelType;
            }
        }

        protected virtual string BTCWideFormatServiceLevelGraphicKey
        {
            get
            {
                return BtcSettings.Instance.WideFormatServiceLevelType;
            }
        }

        /// <summary>
        /// Returns "" when GUI\ServicePrint is unset or names a print that is not in the
        /// collection. Otherwise it returns the print's custom text when that option is on, or its
        /// database menu tag. Enum.Parse is case-sensitive and throws on unknown names. A
        /// successful lookup also replaces _currentServicePrint.
        /// </summary>
        protected virtual string ServicePrintButtonTextKey
        {
            get
            {
                string ret = "";
                if (_settings["GUI\\ServicePrint"] != null)
                {
                    string servicePrintType = _settings["GUI\\ServicePrint"];

                    ServicePrintID id = (ServicePrintID)Enum.Parse(typeof(ServicePrintID), servicePrintType);

                    if (servicePrintCol.Contains(id))
                    {
                        _currentServicePrint = (ServicePrint)servicePrintCol[id];
                        IServicePrintSetup iospDescription = (IServicePrintSetup)_currentServicePrint;
                        if (iospDescription.UseCustomText)
                        {
                            ret = iospDescription.CustomText;
                        }
                        else
                        {
                            ret = iospDescription.DatabaseMenuTag;
                        }
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Builds "&lt;delivery name&gt;\&lt;product id&gt;" from the configured service print, or
        /// returns "" under the same conditions as the text key. It also replaces
        /// _currentServicePrint.
        /// </summary>
        protected virtual string ServicePrintButtonGraphicKey
        {
            get
            {
                string ret = "";
                if (_settings["GUI\\ServicePrint"] != null)
                {
                    string servicePrintType = _settings["GUI\\ServicePrint"];

                    ServicePrintID id = (ServicePrintID)Enum.Parse(typeof(ServicePrintID), servicePrintType);

                    if (servicePrintCol.Contains(id))
                    {
                        _currentServicePrint = (ServicePrint)servicePrintCol[id];
                        IServicePrintSetup iospDescription = (IServicePrintSetup)_currentServicePrint;
                        ret = iospDescription.MyDelivery.ToString() + "\\" + iospDescription.ProductId;
                    }
                }
                return ret;
            }
        }
        protected virtual string PrintsInMinutesGraphicKey
        {
            get
            {
                // Used by the graphic chain in the indexer: "KPT" when that branding setting is
                // on, otherwise "Default".
                bool kptEnabled = CachedUserModeSettings.IsEnabled("UM_KPT_BRANDING_ENABLED");
                if (kptEnabled)
                {
                    return "KPT";
                }
                return "Default";
            }
        }
        #endregion

        #region Imaging

        /// <summary>
        /// Indicates the value of the onramp_enhancementmode configuration setting
        /// </summary>
        protected virtual string OnRampEnhanceMode
        {
            // A new preferences helper is read on every access. TaskInitialize copies the value
            // into the static ImageSource setting at each launch.
            get
            {
                ImagingPrefsHelper prefs = new ImagingPrefsHelper();
                string val = prefs.ImageProcessing;
                return val;
            }
        }

        #endregion

        public string SessionType
        {
            get
            {
                string sessionType = null;
                // Null before GetAvailability has stored settings or when SessionType is not
                // configured.
                if (_settings != null)
                {
                    sessionType = _settings["SessionType"];
                }

                return sessionType;
            }
        }
    }
}
