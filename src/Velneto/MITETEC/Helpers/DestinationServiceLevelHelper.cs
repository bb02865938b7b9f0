/*
 * Finds, for a product, which print destinations it can go to and which service levels each
 * destination offers, for front-of-counter and for BTC flows, and can merge the two. Destinations
 * either come from the product support manager by media types or are passed in. Each destination's
 * media type picks a config section whose text key and service level become ServiceLevelInfo
 * entries, kept only if the destination manager lists that level for the destination. Results are
 * collected per destination in a SortedDictionary ordered by DestinationComparer and wrapped in
 * DestinationServiceLevelInfo, or null when nothing qualifies. The session's output-immediacy
 * value decides hub-only behaviour, and separate methods filter a result in place by level and
 * list the print finishes a destination can offer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Velneto.RetailPlatform.Logging;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Config;
using Velneto.PM.ServicePrints;
using KPKXL = Velneto.MITETEC;


namespace Velneto.MITETEC.Helpers
{
    public class DestinationServiceLevelHelper
    {
        /// <summary>
        /// Shared static logger; every method here logs config, session and dictionary errors
        /// through it rather than throwing.
        /// </summary>
        private static LoggingHelper _logger = new LoggingHelper("DestinationServiceLevelHelper");

        #region - File Constants -

        // Config key to service level helper entry; one key for all mode dependent destination tags
        private const string ServiceLevelHelperKey = "ServiceLevelHelperPrivate\\";

        // Additional BTC multi-apex option to add to existing service level entries
        private const string MultiBTCServiceLevelInfoKey = "MultiBTCServiceLevelInfo";

		//Config key 'value's to service level helper entry
        private const string ServiceLevelValue = "ServiceLevel";
        /// <summary>
        /// Value names read from a media-type section: GetServiceLevelInfo reads ServiceLevel for
        /// front-of-counter and ServiceLevelBTC when isBTC is true, always together with TextKey.
        /// </summary>
        private const string ServiceLevelBTCValue = "ServiceLevelBTC";

        /// <summary>
        /// These numbered level and text-key value names are read only from the shared
        /// MultiBTCServiceLevelInfo section, one pair for each BTC option that the user-mode
        /// section allows.
        /// </summary>
        private const string ServiceLevelBTC2Value = "ServiceLevelBTC2";
        private const string ServiceLevelBTC3Value = "ServiceLevelBTC3";
        private const string ServiceLevelBTC5Value = "ServiceLevelBTC5";

        private const string TextKeyValue = "TextKey";

        private const string TextKeyBTC2Value = "TextKeyBTC2";
        private const string TextKeyBTC3Value = "TextKeyBTC3";
        private const string TextKeyBTC5Value = "TextKeyBTC5";

        /// <summary>
        /// Prefixes joined to a media type to form a value name in the user-mode section; for
        /// example BTC3 with media type "Laser" gives "BTC3Laser", whose config value names the
        /// user-mode setting to check.
        /// </summary>
        private const string BTC2 = "BTC2";
        private const string BTC3 = "BTC3";
        private const string BTC5 = "BTC5";

        /// <summary>
        /// Service value names for gifting destinations, chosen by GetGiftingPriority, so a gifting
        /// destination's section ends in "\Next Day", "\Immediate" or "\Multi Day".
        /// </summary>
        private const string GiftingDefault = "Multi Day";
        private const string GiftingSOLMETOR = "Immediate";
        private const string GiftingDMCLO = "Next Day";
        #endregion

        /// <summary>
        /// Front-of-counter and BTC lookups each query product support separately, with their own
        /// flag; either part may be null, and the merge returns null only when neither yields a
        /// destination.
        /// </summary>
        public static IDestinationServiceLevelInfo GetDestinationServiceLevelInfo(string productID, string mediaTypes, string appMultiBTCUserModeKey)
        {
            IDestinationServiceLevelInfo frontDestServiceLevelInfo = GetFrontOfCounterDestinationServiceLevelInfo(productID, mediaTypes);
            IDestinationServiceLevelInfo btcDestServiceLevelInfo   = GetBTCDestinationServiceLevelInfo(productID, mediaTypes, appMultiBTCUserModeKey);
            return GetMergedDestinationServiceLevelInfo(frontDestServiceLevelInfo, btcDestServiceLevelInfo);
        }

        /// <summary>
        /// Same as the media-type overload, but both sides evaluate the same caller-given
        /// destination list instead of asking product support.
        /// </summary>
        public static IDestinationServiceLevelInfo GetDestinationServiceLevelInfo(string productID, string[] destinations, string appMultiBTCUserModeKey)
        {
            IDestinationServiceLevelInfo frontDestServiceLevelInfo = GetFrontOfCounterDestinationServiceLevelInfo(productID, destinations);
            IDestinationServiceLevelInfo btcDestServiceLevelInfo   = GetBTCDestinationServiceLevelInfo(productID, destinations, appMultiBTCUserModeKey);
            return GetMergedDestinationServiceLevelInfo(frontDestServiceLevelInfo, btcDestServiceLevelInfo);
        }

        /// <summary>
        /// Front of counter printing destinations, filter and sort by service level priority from KIS.
        /// </summary>
        public static IDestinationServiceLevelInfo GetFrontOfCounterDestinationServiceLevelInfo(string productID, string mediaTypes)
        {
            // Stays null both when product support reports failure and when it succeeds but hands
            // back no destination array.
            IDestinationServiceLevelInfo result = null;
            string[] destinations;
            if (ProductSupportMgr.Mgr.GetProductDestinationsAvailableConsiderServiceLevel(productID, mediaTypes, false, out destinations))
            {
                if (destinations != null)
                {
                    result = GetFrontOfCounterDestinationServiceLevelInfo(productID, destinations);
                }
            }

            return result;
        }

        public static IDestinationServiceLevelInfo GetFrontOfCounterDestinationServiceLevelInfo(string productID, string[] destinations)
        {
            // Keys are destination names in DestinationComparer order, so the
            // AvailableDestinations array built at the end follows that order too.
            SortedDictionary<string, List<IServiceLevelInfo>> serviceLevelInfo = new SortedDictionary<string, List<IServiceLevelInfo>>(new KPKXL.Helpers.DestinationComparer());

            if (!string.IsNullOrEmpty(productID) && destinations != null)
            {
                //check whether it's a hub only flow
                string OutputImmediacy = DestinationServiceLevelHelper.GetOutputImmediacy();

                // Hub filtering depends on the session value: "Hub" lets only the HUB destination
                // through, any other non-null value skips HUB, and null lets every destination
                // through.
                foreach (string dest in destinations)
                {
                    // if its a hub only flow lets add the hub dest
                    if (dest == "HUB" && OutputImmediacy != null && OutputImmediacy != "Hub")
                        continue;
                    if (dest != "HUB" && OutputImmediacy != null && OutputImmediacy == "Hub")
                        continue;

                    // The lowered media type only picks the switch case; the original-case value
                    // is what goes into the config path, so config section names must match the
                    // destination property's casing.
                    string mediaType = DestinationMgr.Mgr.GetPropertyForDestination(dest, eDestinationProperty.MediaType.ToString());
                    List<IServiceLevelInfo> sliList = new List<IServiceLevelInfo>();
                    // Each case supplies the last part of the config path: settings values for lab
                    // and hub, fixed names for laser, inkjet and unknown types. For example an
                    // inkjet destination reads the section
                    // "ServiceLevelHelperPrivate\<mediaType>\Immediate Service".
                    switch (mediaType.ToLower())
                    {
                        case "lab":
                            GetServiceLevelInfo(dest, mediaType, LabSettings.Instance.LabOptionTypeOfService, false, ref sliList);
                            break;
                        case "laser":
                            GetServiceLevelInfo(dest, mediaType, "Seconds", false, ref sliList);
                            break;
                        case "hub":
                            GetServiceLevelInfo(dest, mediaType, HubSettings.Instance.ServiceType, false, ref sliList);
                            break;
                        case "inkjet":
                            GetServiceLevelInfo(dest, mediaType, "Immediate Service", false, ref sliList);
                            break;
                        case "gifting":
                            string priority = GetGiftingPriority();
                            GetServiceLevelInfo(dest, mediaType, priority, false, ref sliList);
                            break;
                        default:
                            GetServiceLevelInfo(dest, mediaType, "Seconds", false, ref sliList);
                            break;
                    }

                    // SortedDictionary.Add throws on a repeated destination name; catching it here
                    // keeps the first entry for that name and lets the loop carry on with the
                    // rest.
                    try
                    {
                        // A destination whose configured level the destination manager doesn't
                        // list gets an empty list and is left out, so it never appears in
                        // AvailableDestinations.
                        if (sliList.Count > 0)
                        {
                            serviceLevelInfo.Add(dest, sliList);
                        }
                    }
                    catch (Exception e)
                    {
                        _logger.LogErr("Exception adding destination/service level info to dictionary!  Destination: {0}  Exception {1}", dest, e.ToString());
                    }
                }
            }

            // Callers get null rather than an empty object when no destination qualified, and must
            // check for it.
            if (serviceLevelInfo.Count > 0)
            {
                return new DestinationServiceLevelInfo(serviceLevelInfo.Keys.ToArray(), serviceLevelInfo);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// BTC printing destinations, filter and sort by service level priority from KIS.
        /// Using GetProductDestinationsAvailableConsiderServiceLevel method by mediatypes in the config for all products.
        /// </summary>
        public static IDestinationServiceLevelInfo GetBTCDestinationServiceLevelInfo(string productID, string mediaTypes, string appMultiBTCUserModeKey)
        {
            IDestinationServiceLevelInfo result = null;
            string[] destinations;
            // The true flag asks product support for BTC destinations; the front-of-counter
            // overload passes false.
            if (ProductSupportMgr.Mgr.GetProductDestinationsAvailableConsiderServiceLevel(productID, mediaTypes, true, out destinations))
            {
                if (destinations != null)
                {
                    result = GetBTCDestinationServiceLevelInfo(productID, destinations, appMultiBTCUserModeKey);
                }
            }

            return result;
        }

        /// <summary>
        /// Differs from front-of-counter by reading ServiceLevelBTC values, by adding a transfer
        /// case, and by offering multi-BTC options for laser, inkjet and unknown media types.
        /// </summary>
        public static IDestinationServiceLevelInfo GetBTCDestinationServiceLevelInfo(string productID, string[] destinations, string appMultiBTCUserModeKey)
        {
            // Also check if the flow is Hub Only, if its hub then return null
            string OutputImmediacy = DestinationServiceLevelHelper.GetOutputImmediacy();
            // In a hub-only flow no BTC destination is offered at all, regardless of the
            // destination list.
            if (OutputImmediacy != null && OutputImmediacy == "Hub")
            {
                return null;
            }

            SortedDictionary<string, List<IServiceLevelInfo>> serviceLevelInfo = new SortedDictionary<string, List<IServiceLevelInfo>>(new KPKXL.Helpers.DestinationComparer());

            if (!string.IsNullOrEmpty(productID) && destinations != null)
            {
                // Read once per call; a multi-BTC path is taken only when this user mode is
                // enabled and a non-empty appMultiBTCUserModeKey was passed.
                bool multiBTCEnabled = CachedUserModeSettings.IsEnabled("UM_ALLOW_MULTIPLE_APEX_SERVICE_LEVELS");

                foreach (string dest in destinations)
                {
                    string mediaType = DestinationMgr.Mgr.GetPropertyForDestination(dest, eDestinationProperty.MediaType.ToString());
                    List<IServiceLevelInfo> sliList = new List<IServiceLevelInfo>();
                    switch (mediaType.ToLower())
                    {
                        case "lab":
                            GetServiceLevelInfo(dest, mediaType, LabSettings.Instance.LabOptionTypeOfService, true, ref sliList);
                            break;
                        case "laser":
                            // if multibtc, starting with the userModeKey use the entires in appropriately titled appMultiBTCUserModeKey section of the config.  Otherwise, use the default laser entries using the appropriate config
                            if (multiBTCEnabled && !string.IsNullOrEmpty(appMultiBTCUserModeKey))
                            {
                                GetMultiBTCServiceLevelInfo(dest, appMultiBTCUserModeKey, mediaType, ref sliList);
                            }
                            else
                            {
                                // Without multi-BTC, the service level type from DuplexHelper
                                // names the laser section, yielding at most one entry.
                                GetServiceLevelInfo(dest, mediaType, DuplexHelper.Instance.ServiceLevelType, true, ref sliList);
                            }
                            break;
                        // Same pattern as laser, with the wide-format service level type as the
                        // fallback section name.
                        case "inkjet":
                            if (multiBTCEnabled && !string.IsNullOrEmpty(appMultiBTCUserModeKey))
                            {
                                GetMultiBTCServiceLevelInfo(dest, appMultiBTCUserModeKey, mediaType, ref sliList);
                            }
                            else
                            {
                                GetServiceLevelInfo(dest, mediaType, BtcSettings.Instance.WideFormatServiceLevelType, true, ref sliList);
                            }
                            break;
                        case "gifting":
                            string priority = GetGiftingPriority();
                            GetServiceLevelInfo(dest, mediaType, priority, true, ref sliList);
                            break;
                        // Transfer destinations have no multi-BTC option and always use the mug
                        // service level type.
                        case "transfer":
                            GetServiceLevelInfo(dest, mediaType, BtcSettings.Instance.MugServiceLevelType, true, ref sliList);
                            break;
                        default:
                            // Covers thermal and any other media type; in multi-BTC mode the
                            // Duplex destination property changes which user-mode value names are
                            // read.
                            if (multiBTCEnabled && !string.IsNullOrEmpty(appMultiBTCUserModeKey))
                            {
                                bool duplex = false;
                                // A missing or unparsable Duplex property counts as not duplex.
                                if (!Boolean.TryParse(DestinationMgr.Mgr.GetPropertyForDestination(dest, "Duplex"), out duplex))
                                {
                                    duplex = false;
                                }

                                if (duplex)
                                {
                                    // For example a duplex destination of media type "Thermal"
                                    // becomes "ThermalDuplex", so the user-mode values read are
                                    // "BTC2ThermalDuplex", "BTC3ThermalDuplex" and
                                    // "BTC5ThermalDuplex".
                                    mediaType = mediaType + "Duplex";
                                }
                                GetMultiBTCServiceLevelInfo(dest, appMultiBTCUserModeKey, mediaType, ref sliList);
                            }
                            else
                            {
                                // Non-multi-BTC fallback reads the section named by the thermal
                                // service level type.
                                GetServiceLevelInfo(dest, mediaType, BtcSettings.Instance.ThermalServiceLevelType, true, ref sliList);
                            }
                            break;
                    }

                    try
                    {
                        if (sliList.Count > 0)
                        {
                            serviceLevelInfo.Add(dest, sliList);
                        }
                    }
                    catch (Exception e)
                    {
                        _logger.LogErr("Exception adding destination/service level info to dictionary!  Destination: {0}  Exception {1}", dest, e.ToString());
                    }
                }
            }

            if (serviceLevelInfo.Count > 0)
            {
                return new DestinationServiceLevelInfo(serviceLevelInfo.Keys.ToArray(), serviceLevelInfo);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Service print variant: the service level number and its text tag come from the caller
        /// instead of config, and destinations still come from product support with the BTC flag.
        /// </summary>
        public static IDestinationServiceLevelInfo GetServicePrintBTCDestinationServiceLevelInfo(string productID, string mediaTypes, int serviceLevel, string serviceLevelTextTag)
        {
            IDestinationServiceLevelInfo result = null;
            string[] destinations;
            if (ProductSupportMgr.Mgr.GetProductDestinationsAvailableConsiderServiceLevel(productID, mediaTypes, true, out destinations))
            {
                if (destinations != null)
                {
                    result = GetServicePrintBTCDestinationServiceLevelInfo(productID, destinations, serviceLevel, serviceLevelTextTag);
                }
            }

            return result;
        }

        /// <summary>
        /// Same hub-only rule as the BTC method: a "Hub" immediacy returns null before any
        /// destination is checked.
        /// </summary>
        public static IDestinationServiceLevelInfo GetServicePrintBTCDestinationServiceLevelInfo(string productID, string[] destinations, int serviceLevel, string serviceLevelTextTag)
        {
            string OutputImmediacy = DestinationServiceLevelHelper.GetOutputImmediacy();
            if (OutputImmediacy != null && OutputImmediacy == "Hub")
            {
                return null;
            }

            SortedDictionary<string, List<IServiceLevelInfo>> serviceLevelInfo = new SortedDictionary<string, List<IServiceLevelInfo>>(new KPKXL.Helpers.DestinationComparer());

            if (!string.IsNullOrEmpty(productID) && destinations != null)
            {
                foreach (string dest in destinations)
                {
                    List<IServiceLevelInfo> sliList = new List<IServiceLevelInfo>();

                    // The try here also wraps the availability lookup, so a failure for one
                    // destination is logged and the loop moves on.
                    try
                    {
                        // Zero and negative levels are skipped as well; with serviceLevel 1 every
                        // destination gets an empty list, nothing is added and the method returns
                        // null.
                        if (serviceLevel > 1) // 1 is immediate, don't add
                        {
                            GetBTCServiceLevelInfo(dest, serviceLevel, serviceLevelTextTag, ref sliList);
                        }

                        if (sliList.Count > 0)
                        {
                            serviceLevelInfo.Add(dest, sliList);
                        }
                    }
                    catch (Exception e)
                    {
                        _logger.LogErr("Exception adding destination/service level info to dictionary!  Destination: {0}  Exception {1}", dest, e.ToString());
                    }
                }
            }

            if (serviceLevelInfo.Count > 0)
            {
                return new DestinationServiceLevelInfo(serviceLevelInfo.Keys.ToArray(), serviceLevelInfo);
            }
            else
            {
                return null;
            }
        }


        /// Add support if the passed in ServicePrintID enumeration contains apex service data (i.e. Don't call this function for FNs and GC, that don't pertain).
        public static IDestinationServiceLevelInfo GetServicePrintBTCDestinationServiceLevelInfo(string productID, string[] destinations, string servicePrintID)
        {
            // Every failed step returns null: empty id, a string that doesn't parse as
            // ServicePrintID, NONE, a missing service print or a disabled one.
            if (string.IsNullOrEmpty(servicePrintID))
                return null;
            ServicePrintID myEnumeratedServicePrint;
            if (Enum.TryParse(servicePrintID, out myEnumeratedServicePrint) == false)
                return null;
            if (myEnumeratedServicePrint == ServicePrintID.NONE)
                return null;
            ServicePrint myServicePrint = ServiceLevelHelper.GetServicePrint(myEnumeratedServicePrint);
            if (myServicePrint == null || myServicePrint.IsEnabled == false)
                return null;

            // The text tag shown for the level is the custom text when the service print uses it,
            // otherwise its database menu tag.
            string myApexMenuTag = null;
            if (myServicePrint.UseCustomText)
                myApexMenuTag = myServicePrint.CustomText;
            else
                myApexMenuTag = myServicePrint.DatabaseMenuTag;

            // The delivery enum's integer value becomes the service level, so a delivery that
            // converts to 1 or less yields null from the overload it is passed to.
            int myMyDeliveryInt = (int)myServicePrint.MyDelivery;

            return GetServicePrintBTCDestinationServiceLevelInfo(productID, destinations, myMyDeliveryInt, myApexMenuTag);
        }



        /// <summary>
        /// Mutates the given object in place: every entry whose level differs from serviceLevel is
        /// removed, and destinations left with none are dropped from the dictionary. The
        /// AvailableDestinations array is not changed by this method.
        /// </summary>
        public static void FilterByServiceLevel(IDestinationServiceLevelInfo destServiceLevelInfo, int serviceLevel)
        {

            if (destServiceLevelInfo != null && destServiceLevelInfo.ServiceLevelsForDestinations != null)
            {
                List<string> emptyList = new List<string>();
                // Keys can't be removed while enumerating them, so emptied destinations are only
                // collected here and removed after the loop; the lists themselves may be edited
                // because they are values, not keys.
                foreach (string dest in destServiceLevelInfo.ServiceLevelsForDestinations.Keys)
                {
                    List<IServiceLevelInfo> sliList = destServiceLevelInfo.ServiceLevelsForDestinations[dest];
                    // Walking backwards keeps RemoveAt from shifting entries that haven't been
                    // checked yet.
                    for (int x = sliList.Count - 1; x >= 0; x--)
                    {
                        if (sliList[x].ServiceLevelTagMap.Key != serviceLevel)
                        {
                            sliList.RemoveAt(x);
                        }
                    }

                    if (sliList.Count == 0)
                    {
                        emptyList.Add(dest);
                    }
                    
                }

                // delete empty lists
                if (emptyList.Count > 0)
                {
                    // When the number of emptied destinations equals the length of
                    // AvailableDestinations, the whole dictionary is cleared in one call; for
                    // example three destinations all emptied with three listed gives Clear.
                    if (emptyList.Count == destServiceLevelInfo.AvailableDestinations.Length)
                    {
                        destServiceLevelInfo.ServiceLevelsForDestinations.Clear();
                    }
                    else
                    {
                        for (int x = emptyList.Count - 1; x >= 0; x--)
                        {
                            destServiceLevelInfo.ServiceLevelsForDestinations.Remove(emptyList[x]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// DMCLO is tested first, so it wins when both devices are enabled; with neither enabled
        /// the multi-day value is used.
        /// </summary>
        private static string GetGiftingPriority()
        {
            if (Velneto.PM.EnablerManagement.EnablerManager.IsDeviceEnabled("DMCLO") == true)
            {
                return GiftingDMCLO;
            }
            if (Velneto.PM.EnablerManagement.EnablerManager.IsDeviceEnabled("SOLMETOR") == true)
            {
                return GiftingSOLMETOR;
            }
            return GiftingDefault;
        }

        // we check this session to see if its a hub only flow
        private static string GetOutputImmediacy()
        {
            // Stays null when there is no session, no "session-state" table, no "output-immediacy"
            // entry, or an entry that isn't a string.
            string immediacy = null;

            try
            {
                // The task session is looked up with Guid.Empty as its id.
                ISession session = SessionManager.Instance.GetTaskSession(Guid.Empty);

                if (session != null)
                {
                    Hashtable sessionStateBO = session.GetBusinessObject("session-state") as Hashtable;
                    if (sessionStateBO != null && sessionStateBO.Contains("output-immediacy"))
                        immediacy =  sessionStateBO["output-immediacy"] as string;
                }

                return immediacy;
            }
            catch(Exception exc)
            {
                // Errors are logged and turned into null, which callers treat as no hub
                // restriction.
                _logger.LogErr("There was an error in OutputImmediacy() inside of DestinationServiceLevelHelper.cs: " + exc.ToString());
                return null;
            }
        }
        #region PrintFinishesAvailable
        /// <summary>
        /// Validates print finish from product support and returns what is available
        /// </summary>
        /// <param name="productID">KIS product id</param>
        /// <param name="destination">destination name, used to set the Key of KV pair returned</param>        
        /// <returns>
        /// KVPair Array Of Finishes Supported by Product and Destination
        /// </returns>
        public static KeyValuePair<string, string>[] GetPrintFinishesAvailable(string productID, string destination, int serviceLevel)
        {
            // Each returned pair has the destination's media type as Key and a finish label as
            // Value; the array is never null, but it can be empty for lab and inkjet.
            string finish = null;
            List<KeyValuePair<string, string>> finishesAvailable = new List<KeyValuePair<string, string>>();
            string mediaType = DestinationMgr.Mgr.GetPropertyForDestination(destination, eDestinationProperty.MediaType.ToString());
            // A product forced to glossy gets only the glossy label, before any destination or
            // media type rule is checked.
            if (Velneto.PM.MIKEObjects.MediaSurfaceHelper.IsForceGlossyForProduct(productID))
            {
                finishesAvailable.Add(new KeyValuePair<string, string>(mediaType, Velneto.PM.MIKEObjects.MediaSurfaceHelper.LABEL_FINISH_GLOSSY));
            }
            else if (!string.IsNullOrEmpty(destination) && destination == "EIA" && IsOffsiteProductWithFinishChoice(productID))
            {
                // Only the EIA destination, for an offsite product with the needed application
                // enabled, offers both glossy and matte.
                finishesAvailable.Add(new KeyValuePair<string, string>(mediaType, Velneto.PM.MIKEObjects.MediaSurfaceHelper.LABEL_FINISH_GLOSSY));
                finishesAvailable.Add(new KeyValuePair<string, string>(mediaType, Velneto.PM.MIKEObjects.MediaSurfaceHelper.LABEL_FINISH_MATTE));
            }
            else if (string.IsNullOrEmpty(mediaType))
            {
                // "No" is the Value used when there is no finish choice: here for a missing media
                // type, and below for unknown types and hubs whose product has no known surface.
                finishesAvailable.Add(new KeyValuePair<string, string>(mediaType, "No"));
            }
            else if (mediaType.ToLower() == "lab")
            {
                finish = LabSettings.Instance.LabOptionPrintFinish;
                // The lab setting maps plain and white-border variants to the same label, and
                // AskCustomer adds both labels; any other setting leaves the array empty.
                if (finish == "Glossy" || finish == "GlossyWhiteBorder" || finish == "AskCustomer")
                {
                    finishesAvailable.Add(new KeyValuePair<string, string>(mediaType, Velneto.PM.MIKEObjects.MediaSurfaceHelper.LABEL_FINISH_GLOSSY));
                }
                if (finish == "Matte" || finish == "MatteWhiteBorder" || finish == "AskCustomer")
                {
                    finishesAvailable.Add(new KeyValuePair<string, string>(mediaType, Velneto.PM.MIKEObjects.MediaSurfaceHelper.LABEL_FINISH_MATTE));
                }
            }
            else if (mediaType.ToLower() == "thermal")
            {
                // Thermal finishes need both the configured finish and the destination being
                // listed for that finish at the given service level.
                string[] _glossyDestinations = null;
                string[] _lustreDestinations = null;
                List<string> _glossyDestList = null;
                List<string> _lustreDestList = null;

                // for service prints, the thermal print finish comes from btcsettings instead of the thermalsettings
                if (serviceLevel == 1)
                    finish = ThermalSettings.Instance.GetPrintFinish();
                else
                    finish = BtcSettings.Instance.ThermalPrintFinish;

                // A false return gives an empty list, so the Contains checks below simply fail
                // instead of dealing with null.
                if (DestinationMgr.Mgr.GetEnabledThermalDestinationsByServiceLevelAndFeature(out _glossyDestinations, serviceLevel, eServiceLevelFeatures.GlossyFinish.ToString()))
                    _glossyDestList = new List<string>(_glossyDestinations);
                else
                    _glossyDestList = new List<string>();

                if (DestinationMgr.Mgr.GetEnabledThermalDestinationsByServiceLevelAndFeature(out _lustreDestinations, serviceLevel, eServiceLevelFeatures.LustreFinish.ToString()))
                    _lustreDestList = new List<string>(_lustreDestinations);
                else
                    _lustreDestList = new List<string>();

                if (finish == "Glossy" || finish == "GlossyWhiteBorder" || finish == "AskCustomer")
                {
                    if (_glossyDestList.Contains(destination))
                        finishesAvailable.Add(new KeyValuePair<string, string>(mediaType, Velneto.PM.MIKEObjects.MediaSurfaceHelper.LABEL_FINISH_GLOSSY));
                }
                if (finish == "Satin" || finish == "SatinWhiteBorder" || finish == "AskCustomer")
                {
                    if (_lustreDestList.Contains(destination))
                        finishesAvailable.Add(new KeyValuePair<string, string>(mediaType, Velneto.PM.MIKEObjects.MediaSurfaceHelper.LABEL_FINISH_LUSTRE));
                }
                // Fallback when nothing matched: lustre if the destination supports it, otherwise
                // glossy even when the destination isn't in the glossy list. For example a "Matte"
                // setting on a destination in neither list returns glossy.
                if (finishesAvailable.Count == 0)
                {
                    if (_lustreDestList.Contains(destination))
                        finishesAvailable.Add(new KeyValuePair<string, string>(mediaType, Velneto.PM.MIKEObjects.MediaSurfaceHelper.LABEL_FINISH_LUSTRE));
                    else
                        finishesAvailable.Add(new KeyValuePair<string, string>(mediaType, Velneto.PM.MIKEObjects.MediaSurfaceHelper.LABEL_FINISH_GLOSSY));
                }
            }
            else if (mediaType.ToLower() == "inkjet")
            {
                // Inkjet ignores any finish setting and returns every finish the destination
                // supports at this service level, in glossy, matte, smooth lustre order, possibly
                // none.
                string[] _glossyDestinations = null;
                string[] _matteDestinations = null;
                string[] _lustreDestinations = null;
                List<string> PictureMeGlossyList = null;
                List<string> PictureMeMatteList = null;
                List<string> PictureMeLustreList = null;
                if (DestinationMgr.Mgr.GetEnabledInkjetDestinationsByServiceLevelAndFeature(out _glossyDestinations, serviceLevel, eServiceLevelFeatures.GlossyFinish.ToString()))
                    PictureMeGlossyList = new List<string>(_glossyDestinations);
                else
                    PictureMeGlossyList = new List<string>();

                if (DestinationMgr.Mgr.GetEnabledInkjetDestinationsByServiceLevelAndFeature(out _matteDestinations, serviceLevel, eServiceLevelFeatures.MatteFinish.ToString()))
                    PictureMeMatteList = new List<string>(_matteDestinations);
                else
                    PictureMeMatteList = new List<string>();

                if (DestinationMgr.Mgr.GetEnabledInkjetDestinationsByServiceLevelAndFeature(out _lustreDestinations, serviceLevel, eServiceLevelFeatures.SmoothLuster.ToString()))
                    PictureMeLustreList = new List<string>(_lustreDestinations);
                else
                    PictureMeLustreList = new List<string>();

                if (PictureMeGlossyList.Contains(destination))
                    finishesAvailable.Add(new KeyValuePair<string, string>(mediaType, Velneto.PM.MIKEObjects.MediaSurfaceHelper.LABEL_FINISH_GLOSSY));
                if (PictureMeMatteList.Contains(destination))
                    finishesAvailable.Add(new KeyValuePair<string, string>(mediaType, Velneto.PM.MIKEObjects.MediaSurfaceHelper.LABEL_FINISH_MATTE));
                if (PictureMeLustreList.Contains(destination))
                    finishesAvailable.Add(new KeyValuePair<string, string>(mediaType, Velneto.PM.MIKEObjects.MediaSurfaceHelper.LABEL_FINISH_SMOOTH_LUSTRE));
            }
            else if (mediaType.ToLower() == "hub")
            {
                finish = HubSettings.Instance.GetPrintFinish();
                // Surface names available for the product in the hub catalog; "Satin" there maps
                // to the lustre label.
                List<string> productMediaSurfacesAvailable = Velneto.PM.HubCatalogManagement.HubCatalogManager.ProductMediaSurfacesAvailble(productID);
                if (finish == "Glossy" || finish == "AskCustomer")
                {
                    if (productMediaSurfacesAvailable.Contains("Glossy"))
                        finishesAvailable.Add(new KeyValuePair<string, string>(mediaType, Velneto.PM.MIKEObjects.MediaSurfaceHelper.LABEL_FINISH_GLOSSY));
                }
                if (finish == "Satin" || finish == "AskCustomer")
                {
                    if (productMediaSurfacesAvailable.Contains("Satin"))
                        finishesAvailable.Add(new KeyValuePair<string, string>(mediaType, Velneto.PM.MIKEObjects.MediaSurfaceHelper.LABEL_FINISH_LUSTRE));
                }
                // Fallback order is Satin, then Matte, then Glossy, then "No". For example a
                // "Glossy" setting for a product with only "Matte" returns matte.
                if (finishesAvailable.Count == 0)
                {
                    if (productMediaSurfacesAvailable.Contains("Satin"))
                        finishesAvailable.Add(new KeyValuePair<string, string>(mediaType, Velneto.PM.MIKEObjects.MediaSurfaceHelper.LABEL_FINISH_LUSTRE));
                    else if (productMediaSurfacesAvailable.Contains("Matte"))
                        finishesAvailable.Add(new KeyValuePair<string, string>(mediaType, Velneto.PM.MIKEObjects.MediaSurfaceHelper.LABEL_FINISH_MATTE));
                    else if (productMediaSurfacesAvailable.Contains("Glossy"))
                        finishesAvailable.Add(new KeyValuePair<string, string>(mediaType, Velneto.PM.MIKEObjects.MediaSurfaceHelper.LABEL_FINISH_GLOSSY));
                    else
                        finishesAvailable.Add(new KeyValuePair<string, string>(mediaType, "No"));
                }
            }
            else
            {
                finishesAvailable.Add(new KeyValuePair<string, string>(mediaType, "No"));
            }
            return finishesAvailable.ToArray();
        }

        //if product-destinations are supporting both glossy and matte options then its an offsite area product - check if enablers and product installed
        private static bool IsOffsiteProductWithFinishChoice(string productID)
        {
            // The first category needs either of two EIA applications enabled; the second category
            // is checked only when the first didn't give a match, so a product in the first
            // category with those applications disabled is still tested against the second.
            bool found = false;

            string[] products = ProductSupportMgr.Mgr.GetProductsInCategory("ProdCat_PosterOffsitePrintProducts");
            if (products != null && products.Contains(productID))
            {
                found = (Velneto.PM.EnablerManagement.EnablerManager.IsApplicationEnabled("PosterAppEia") || Velneto.PM.EnablerManagement.EnablerManager.IsApplicationEnabled("PosterAppEiaBTC"));
            }
            if (!found)
            {
                products = ProductSupportMgr.Mgr.GetProductsInCategory("ProdCat_OrwoPosterOffsitePrintProducts");
                if (products != null && products.Contains(productID))
                {
                    found = Velneto.PM.EnablerManagement.EnablerManager.IsApplicationEnabled("OrwoPosterAppEia");
                }
            }

            return found;
        }
        #endregion


        #region - Init Service Info tables -

        /// <summary>
        /// Builds "ServiceLevelHelperPrivate\&lt;mediaType&gt;\&lt;serviceLevelValue&gt;"; for
        /// example media type "Lab" with value "Seconds" reads section
        /// "ServiceLevelHelperPrivate\Lab\Seconds". A blank TextKey is only logged, so the entry
        /// may still be added with that blank text.
        /// </summary>
        private static void GetServiceLevelInfo(string dest, string mediaType, string serviceLevelValue, bool isBTC, ref List<IServiceLevelInfo> sliList)
        {
            StringBuilder constructServiceLevelHelperKey = new StringBuilder(ServiceLevelHelperKey);
            constructServiceLevelHelperKey.Append(mediaType);
            constructServiceLevelHelperKey.Append("\\");
            constructServiceLevelHelperKey.Append(serviceLevelValue);

            string textKey = Cfg.GetString(constructServiceLevelHelperKey.ToString(), TextKeyValue);
            if (string.IsNullOrWhiteSpace(textKey))
            {
                _logger.LogErr("Invalid service value {0} for media type {1}", serviceLevelValue, mediaType);
            }

            int serviceLevel;
            if (isBTC)
            {
                serviceLevel = Cfg.GetInt(constructServiceLevelHelperKey.ToString(), ServiceLevelBTCValue);
            }
            else
            {
                serviceLevel = Cfg.GetInt(constructServiceLevelHelperKey.ToString(), ServiceLevelValue);
            }

            // The configured level counts only if the destination manager lists it for this
            // destination; otherwise sliList is left untouched.
            List<int> serviceLevels = new List<int>(DestinationMgr.Mgr.GetServiceLevelsForDestination(dest));
            if (serviceLevels.Contains(serviceLevel))
            {
                sliList.Add(new ServiceLevelInfo(serviceLevel, textKey));
            }
        }

        /// <summary>
        /// Uses two config sections: the one under the user-mode key says which BTC options are
        /// allowed for this media type, and the shared MultiBTCServiceLevelInfo section supplies
        /// each option's level and text key.
        /// </summary>
        private static void GetMultiBTCServiceLevelInfo(string dest, string appMultiBTCUserModeKey, string mediaType, ref List<IServiceLevelInfo> sliList)
        {
            List<int> serviceLevels = null;
            string textKey;
            int serviceLevel;
            StringBuilder constructServiceLevelHelperKey = new StringBuilder(ServiceLevelHelperKey);

            constructServiceLevelHelperKey.Append(appMultiBTCUserModeKey);
            string BTC2UserModeKey = BTC2 + mediaType;
            string BTC3UserModeKey = BTC3 + mediaType;
            string BTC5UserModeKey = BTC5 + mediaType;

            string allowBTC2 = Cfg.GetString(constructServiceLevelHelperKey.ToString(), BTC2UserModeKey);
            // An option is on only when config names a user-mode setting and that setting is
            // enabled and not hidden; BTC3 and BTC5 below follow the same rule.
            bool isBTC2Enabled = !string.IsNullOrEmpty(allowBTC2) && CachedUserModeSettings.IsEnabled(allowBTC2) && !CachedUserModeSettings.IsHidden(allowBTC2);

            string allowBTC3 = Cfg.GetString(constructServiceLevelHelperKey.ToString(), BTC3UserModeKey);
            bool isBTC3Enabled = !string.IsNullOrEmpty(allowBTC3) && CachedUserModeSettings.IsEnabled(allowBTC3) && !CachedUserModeSettings.IsHidden(allowBTC3);

            string allowBTC5 = Cfg.GetString(constructServiceLevelHelperKey.ToString(), BTC5UserModeKey);
            bool isBTC5Enabled = !string.IsNullOrEmpty(allowBTC5) && CachedUserModeSettings.IsEnabled(allowBTC5) && !CachedUserModeSettings.IsHidden(allowBTC5);

            // Clearing the builder lets it be reused for the shared section path.
            constructServiceLevelHelperKey.Length = 0;
            constructServiceLevelHelperKey.Append(ServiceLevelHelperKey);
            constructServiceLevelHelperKey.Append(MultiBTCServiceLevelInfoKey);

            // Fetched once and reused for all three options.
            serviceLevels = new List<int>(DestinationMgr.Mgr.GetServiceLevelsForDestination(dest));

            // Options are checked independently in BTC2, BTC3, BTC5 order, so up to three entries
            // can be appended, in that order, each only if the destination lists its level.
            if (isBTC2Enabled == true)
            {
                textKey = Cfg.GetString(constructServiceLevelHelperKey.ToString(), TextKeyBTC2Value);
                serviceLevel = Cfg.GetInt(constructServiceLevelHelperKey.ToString(), ServiceLevelBTC2Value);
                if (serviceLevels.Contains(serviceLevel))
                { sliList.Add(new ServiceLevelInfo(serviceLevel, textKey)); }
            }

            if (isBTC3Enabled == true)
            {
                textKey = Cfg.GetString(constructServiceLevelHelperKey.ToString(), TextKeyBTC3Value);
                serviceLevel = Cfg.GetInt(constructServiceLevelHelperKey.ToString(), ServiceLevelBTC3Value);
                if (serviceLevels.Contains(serviceLevel))
                { sliList.Add(new ServiceLevelInfo(serviceLevel, textKey)); }
            }

            if (isBTC5Enabled == true)
            {
                textKey = Cfg.GetString(constructServiceLevelHelperKey.ToString(), TextKeyBTC5Value);
                serviceLevel = Cfg.GetInt(constructServiceLevelHelperKey.ToString(), ServiceLevelBTC5Value);
                if (serviceLevels.Contains(serviceLevel))
                { sliList.Add(new ServiceLevelInfo(serviceLevel, textKey)); }
            }
        }

        /// <summary>
        /// No config involved: the caller's level and text tag are added only when the destination
        /// lists that level.
        /// </summary>
        private static void GetBTCServiceLevelInfo(string dest, int serviceLevel, string serviceLevelTextTag, ref List<IServiceLevelInfo> sliList)
        {
            List<int> serviceLevels = new List<int>(DestinationMgr.Mgr.GetServiceLevelsForDestination(dest));
            if (serviceLevels.Contains(serviceLevel))
            {
                sliList.Add(new ServiceLevelInfo(serviceLevel, serviceLevelTextTag));
            }
        }

        /// <summary>
        /// When both inputs are non-null their dictionaries are merged; when only one is, its
        /// dictionary is copied; in every case the result is re-sorted with DestinationComparer,
        /// and null is returned when nothing is left.
        /// </summary>
        public static IDestinationServiceLevelInfo GetMergedDestinationServiceLevelInfo(IDestinationServiceLevelInfo focDestInfo, IDestinationServiceLevelInfo btcDestInfo)
        {
            SortedDictionary<string, List<IServiceLevelInfo>> newSortedList = null;

            if (focDestInfo != null && btcDestInfo != null)
            {
                IDictionary<string, List<IServiceLevelInfo>> newSList = MergeServiceLevelDictionaries(focDestInfo.ServiceLevelsForDestinations, btcDestInfo.ServiceLevelsForDestinations);
                if (newSList != null)
                {
                    // The merge builds a plain Dictionary, so it is copied into a SortedDictionary
                    // here to restore destination order.
                    newSortedList = new SortedDictionary<string, List<IServiceLevelInfo>>(newSList, new KPKXL.Helpers.DestinationComparer());
                }
            }
            else if (focDestInfo != null && focDestInfo.ServiceLevelsForDestinations != null)
            {
                newSortedList = new SortedDictionary<string, List<IServiceLevelInfo>>(focDestInfo.ServiceLevelsForDestinations, new KPKXL.Helpers.DestinationComparer());
            }
            else if (btcDestInfo != null && btcDestInfo.ServiceLevelsForDestinations != null)
            {
                newSortedList = new SortedDictionary<string, List<IServiceLevelInfo>>(btcDestInfo.ServiceLevelsForDestinations, new KPKXL.Helpers.DestinationComparer());
            }

            if (newSortedList != null && newSortedList.Count > 0)
            {
                return new DestinationServiceLevelInfo(newSortedList.Keys.ToArray(), newSortedList);
            }

            return null;
        }

        /// <summary>
        /// When one side is null the other dictionary itself is returned without copying; the
        /// caller then copies it into a new SortedDictionary.
        /// </summary>
        private static IDictionary<string, List<IServiceLevelInfo>> MergeServiceLevelDictionaries(IDictionary<string, List<IServiceLevelInfo>> focServiceLevels, IDictionary<string, List<IServiceLevelInfo>> btcServiceLevels)
        {
            if (focServiceLevels == null)
                return btcServiceLevels;

            if (btcServiceLevels == null)
                return focServiceLevels;

            IDictionary<string, List<IServiceLevelInfo>> newServiceLevels = new Dictionary<string, List<IServiceLevelInfo>>();
            // The key union visits each destination once, whether it appears in one input or both.
            foreach (string dest in focServiceLevels.Keys.Union(btcServiceLevels.Keys).ToList())
            {
                List<IServiceLevelInfo> sis = new List<IServiceLevelInfo>();

                if (focServiceLevels.Keys.Contains(dest))
                {
                    sis.AddRange(focServiceLevels[dest]);

                    if (btcServiceLevels.Keys.Contains(dest))
                    {
                        // Union also drops repeats within each list; for ServiceLevelInfo, which
                        // doesn't override Equals, items are compared by reference, so entries
                        // with the same level and tag from both sides are both kept.
                        sis = sis.Union(btcServiceLevels[dest]).ToList();
                    }
                }
                else
                {
                    // Destinations found only on the BTC side keep their BTC entries.
                    sis.AddRange(btcServiceLevels[dest]);
                }
                newServiceLevels.Add(dest, sis);
            }

            return newServiceLevels;
        }
        #endregion

        #region - Private Classes -

        /// <summary>
        /// Holds the destination array and dictionary by reference; FilterByServiceLevel edits the
        /// dictionary through the getter, which changes this object's contents.
        /// </summary>
        protected class DestinationServiceLevelInfo : IDestinationServiceLevelInfo
        {
            private string[] _availableDestinations;
            private IDictionary<string, List<IServiceLevelInfo>> _serviceLevelsForDestinations;

            public DestinationServiceLevelInfo(string[] availableDestinations, IDictionary<string, List<IServiceLevelInfo>> serviceLevelsForDestinations)
            {
                _availableDestinations = availableDestinations;
                _serviceLevelsForDestinations = serviceLevelsForDestinations;
            }

            public string[] AvailableDestinations
            {
                get { return _availableDestinations; }
            }

            public IDictionary<string, List<IServiceLevelInfo>> ServiceLevelsForDestinations
            {
                get { return _serviceLevelsForDestinations; }
            }
        }

        protected class ServiceLevelInfo : IServiceLevelInfo
        {
            /// <summary>
            /// Key is the service level number that FilterByServiceLevel compares; Value is the
            /// text key or tag shown for that level.
            /// </summary>
            private KeyValuePair<int, string> _serviceLevelTagMap;

            public ServiceLevelInfo(int serviceLevel, string databaseTag)
            {
                _serviceLevelTagMap = new KeyValuePair<int, string>(serviceLevel, databaseTag);
            }

            public KeyValuePair<int, string> ServiceLevelTagMap { get { return _serviceLevelTagMap; } }
        }
        #endregion
    }
}
