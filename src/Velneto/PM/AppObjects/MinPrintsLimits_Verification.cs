/*
 * Decides whether the cart in a task session meets a configured minimum print count. When it
 * fails, it also builds a localized message. Print_MIN_LIMITS_Fulfilled is the entry point: if the
 * feature is on, it takes the pricing helper from the session, reads the limits for the counting
 * mode, and passes them to Print_MinLimitsFulfilled_FOR. That method applies the rule for the
 * mode: by product, by combined service level or by destination. The helpers turn configured media
 * types, page dimensions and categories into destination names and product identifiers for those
 * checks. All settings are read through the single configuration helper created in the
 * constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.NGLU;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.BusinessObjects;

using Velneto.RetailPlatform.DestinationSupport;

using Velneto.PM.EnablerManagement;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Holds no cart state, only a logger and a configuration helper, so every call reads the
    /// session and configuration afresh.
    /// </summary>
    public class MinPrintLimitsByServiceLevel
    {
        /// <summary>
        /// logging
        /// </summary>
        LoggingHelper _log;
        /// <summary>
        /// Source of every limit, message tag, category list and media-type list used below.
        /// </summary>
        PrintLimitAndThreshold_SysConfig_Helper _configHelper;

        /// <summary>
        /// constructors
        /// </summary>
        public MinPrintLimitsByServiceLevel()
        {
            _log = new LoggingHelper();
            _configHelper = new PrintLimitAndThreshold_SysConfig_Helper();
        }

        /// <summary>
        /// feature state check check
        /// </summary>
        /// <returns></returns>
        public bool IsEnabled()
        {
            // When this is false, Print_MIN_LIMITS_Fulfilled passes every cart without touching
            // the session.
            return _configHelper.IsMinPrintLimitEnabled();
        }

        /// <summary>
        /// Merge all queries here
        /// </summary>
        /// <param name="state"></param>
        /// <param name="notFulfilledMsg"></param>
        /// <returns></returns>
        public bool Print_MIN_LIMITS_Fulfilled(State state, out string notFulfilledMsg)
        {
            // Starts empty so callers always receive a non-null string, including on a pass.
            notFulfilledMsg = "";
            bool fulfilled = true;

            if (!IsEnabled())   
                return fulfilled;

            // pre-requisite items
            ISession session = SessionManager.Instance.GetTaskSession(state.TaskId);
            IShoppingCart shoppingCart = (IShoppingCart)session.GetBusinessObject("shopping-cart");
            // The pricing helper supplies every print count used here; the explicit cast throws if
            // the session holds a different type under this key.
            PricingHelper pricingHelper = (PricingHelper)session.GetBusinessObject("pricing-helper");

            // for limits by product feature we sample contentof cart
            CountPrintLimitsVia CountLimitsBy = CountPrintLimitsVia.ByProduct;

            if (CountLimitsBy == CountPrintLimitsVia.ByProduct)
            {
                // The layout of the array depends on the mode: ByProduct reads only the first
                // entry, while the service-level and destination modes read the first two.
                int[] minPrintLIMITForSystem = _configHelper.GetMinLimits(CountLimitsBy); 

                fulfilled = Print_MinLimitsFulfilled_FOR(CountLimitsBy, minPrintLIMITForSystem, pricingHelper, out notFulfilledMsg);
            }
            else
            {
                // if any of the items in cart satisfy minimum print limit then there is no need to do the 
                // count based on destination.
                if ( ContentsOfCartFulfillsPrintLimits( pricingHelper))
                    return fulfilled;

                // countying for SL might not match with configuration
                // if APEX system is off. in that case do check for destination;
                CountLimitsBy = PrintLimitAndThreshold_SysConfig.DetermineSysConfig();

                // DetermineSysConfig returns ByCombinedServiceLevel when the APEX device is
                // enabled and ByDestination otherwise, so these limits are read for that mode.
                int[] minPrintLIMITForSystem = _configHelper.GetMinLimits(CountLimitsBy); 

                fulfilled = Print_MinLimitsFulfilled_FOR(CountLimitsBy, minPrintLIMITForSystem, pricingHelper, out notFulfilledMsg);
            }
 
            return fulfilled;
        }

        /// <summary>
        /// checks if cart contents enough to allow the package
        /// </summary>
        /// <param name="pricingHelper"></param>
        /// <returns></returns>
        bool ContentsOfCartFulfillsPrintLimits(PricingHelper pricingHelper)
        {
            // With no pricing helper, the cart is treated as having no qualifying content.
            if (pricingHelper == null)
                return false;

            List<string> myLineItems = pricingHelper.DestinationsOfMyLineItems();

            List<string> acceptedDestinations = _configHelper.GetDestinationsThatFulfillMinPrintLimit();
            // Only destinations that DestinationMgr reports as available for the configured media
            // types are added.
            List<string> destinationsOfMedia = getDestinationsForMediaType( _configHelper.GetMediaTypeOfDestinationsThatFulfillMinPrintLimit() );

            // merge the media type destinations into the list for easy matching.
            foreach (string dest in destinationsOfMedia)
            {
                // Merging without duplicates: configured {"A","B"} and media destinations
                // {"B","C"} give {"A","B","C"}.
                if (!acceptedDestinations.Contains(dest))
                    acceptedDestinations.Add(dest);
            }

            bool fulfilled = false;

            for (int i = 0; i < acceptedDestinations.Count; i++)
            {
                // Stops at the first accepted destination found among the cart's line-item
                // destinations.
                if (myLineItems.Contains(acceptedDestinations[i]))
                {
                    fulfilled = true;
                    break;
                }
            }

            if (!fulfilled)
            {
                // Fallback when no destination matches: any print in one of these categories is
                // enough to qualify.
                List<string> categories = _configHelper.GetProductCategoriesThatFulfillMinPrintLimit();

                for (int i = 0; i < categories.Count; i++)
                {
                    if (pricingHelper.PrintsPerCategory(categories[i]) > 0)
                    {
                        fulfilled = true;
                        break;
                    }
                }
            }

            return fulfilled;
        }


        /// <summary>
        /// verifies product level types
        /// </summary>
        /// <param name="pricingHelper"></param>
        /// <returns>True means pass, EnoughPrints</returns>
        bool Is_PrintLimitFor_ByProduct_Satisfied(PricingHelper pricingHelper)
        {
            // With no pricing helper the check reports not satisfied.
            if (pricingHelper == null)
                return false;

            // if print count is greater than System's Print Min Limit than no need to check for other allowed products.
            if (pricingHelper.PrintsOrdered(false) + pricingHelper.PrintsOrdered(true) >= _configHelper.GetMinLimits(CountPrintLimitsVia.ByProduct)[0])
                return true;

            // here we are forcing customer to buy prints only. 
            // if customer to buy prints (just three, say) then 
            // the customer can buy any number of of calendars.
            List<string> productCategoriesToEnforce = _configHelper.GetProductCategoriesThatEnforcePrintMinimum();
            // Sums prints only in enforced categories, counted over products of the configured
            // page size and using the exception destinations. Categories that are not enforced add
            // nothing.
            int totalPrints = 0;

            // Identifiers of products whose page dimensions match the configured size; only these
            // count toward enforced categories.
            List<string> productsWithPageSizes = CreateListOfProductsWithTheseDimensions();

            // amongst the SelectProduct media types there might be some types that 
            // might need the extra print to satify feature requirement, then add those to exceptions list.
            List<string> exceptions = getDestinationsForMediaType( _configHelper.GetByProductExceptions() );

            for (int i = 0; i < productCategoriesToEnforce.Count; i++)
            {
                int printsInCategory = pricingHelper.PrintsPerCategory(productCategoriesToEnforce[i], productsWithPageSizes, exceptions);
                totalPrints += printsInCategory;
            }
            
            // if we have atleast 1 print produce in cart, yes means later enough prints         
            if (totalPrints > 0)
                return false;
            // Reached when the total print count is below the first ByProduct limit. The cart
            // fails if it holds any enforced print and passes if it holds none. With a limit of 3:
            // one enforced print gives 1 > 0 and fails; zero enforced prints passes.
            return true;
        }

        /// <summary>
        /// create a list of products that has a print produce in one of the dimensions e.g. 4x4
        /// </summary>
        /// <returns></returns>
        public List<string> CreateListOfProductsWithTheseDimensions()
        {
            // Only one configured dimension pair is used; it is wrapped in a list because
            // BuildFilterWithPageDimensions takes a list.
            double[] dimensions = _configHelper.GetDimension1();

            List<double[]> test = new List<double[]>();
            test.Add(dimensions);

            List<string> retVal = new List<string>();
            BOFactory factory = new BOFactory();

            IProductInfoCollection productInfoCollection = factory.GetBO("ProductInfoCollection") as IProductInfoCollection;
            
            string filter = productInfoCollection.BuildFilterWithPageDimensions(test);

            if (!string.IsNullOrWhiteSpace(filter) && test.Count > 0)
            {
                // The family restriction is appended only to a non-empty dimension filter, so an
                // empty filter stays empty when passed to GetRows.
                filter += " and productfamily='1'";
            }

            IRow[] foundProduct = productInfoCollection.GetRows(true, filter);

            foreach (IRow eachProduct in foundProduct)
            {
                // Each matching row contributes its productIdentifier string; duplicates are not
                // removed.
                retVal.Add((string)eachProduct["productIdentifier"]);
            }
            // The collection is disposed only after all identifiers have been copied out.
            productInfoCollection.Dispose();
            return retVal;
        }

        /// <summary>
        /// Returns names of available destinations for each media type in order. Names from
        /// different media types are not deduplicated, and an empty input gives an empty list.
        /// </summary>
        List<string> getDestinationsForMediaType(List<string> mediaTypes)
        {
            List<string> retVal = new List<string>();

            for (int i = 0; i < mediaTypes.Count; i++)
            {
                string mediaType = mediaTypes[i];

                Hashtable h = DestinationMgr.Mgr.GetPropertiesForMediaType(mediaType);
                double[] size;
                double[] loadLimits = null;
                string[] name;

                // Only the names are kept; the size and load-limit outputs are discarded.
                bool available = DestinationMgr.Mgr.DestinationAvailable(h, null, out name, out size, out loadLimits);

                if (available == true)
                {
                    foreach (string eachDest in name)
                    {
                        retVal.Add(eachDest);
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// gets destinations that has media type Label.
        /// </summary>
        /// <returns></returns>
        List<string> getLabDestinations()
        {
            List<string> retVal = new List<string>();

            // Same lookup as getDestinationsForMediaType, fixed to the Label media type; the
            // result marks which destinations count as lab in the ByDestination check.
            string mediaType = eMediaType.Label.ToString();

            Hashtable h = DestinationMgr.Mgr.GetPropertiesForMediaType(mediaType);
            double[] size;
            double[] loadLimits = null;
            string[] name;

            bool available = DestinationMgr.Mgr.DestinationAvailable(h, null, out name, out size, out loadLimits);

            if (available == true)
            {
                foreach (string eachDest in name)
                {
                    retVal.Add(eachDest);
                }
            }
            return retVal;

        }

        /// <summary>
        /// min-print for creditpack/productpackage/servicelevel
        /// APEX system: minimum print limits, two limits in all
        /// threshold: two limits LocalPrints  with no UPLOAD followed
        ///              LabServices with No UPLOAD only
        /// </summary>
        /// <param name="CountLimitsBy"></param>
        /// <param name="minPrintLIMITForSystem"></param>
        /// <param name="pricingHelper"></param>
        /// <param name="notMetMsg"></param>
        /// <returns></returns>
        bool Print_MinLimitsFulfilled_FOR(CountPrintLimitsVia CountLimitsBy
            , int[] minPrintLIMITForSystem
            , PricingHelper pricingHelper
            , out string notMetMsg)
        {
            bool fullfills = true;
            notMetMsg = "";

            // An empty cart always fails, and it does so with an empty message.
            if (pricingHelper.Count <= 0)
                return false;

            if (CountLimitsBy == CountPrintLimitsVia.ByProduct)
            {
                if (Is_PrintLimitFor_ByProduct_Satisfied(pricingHelper))
                    return fullfills;

                // The message tag is looked up with an empty way and filled with the first
                // ByProduct limit, e.g. a limit of 3 becomes the text "3".
                notMetMsg = _configHelper.GetMessageTag(CountLimitsBy, "");
                string message = MediaSupport.Instance.GetTextStringSubst(notMetMsg, new string[] { _configHelper.GetMinLimits(CountPrintLimitsVia.ByProduct)[0].ToString() });
                notMetMsg = message;
               
                return ! fullfills;
            }
            if (CountLimitsBy == CountPrintLimitsVia.ByCombinedServiceLevel)
            {
                // A misconfigured limit array is logged and treated as a pass, so the cart is not
                // blocked.
                if (minPrintLIMITForSystem == null || minPrintLIMITForSystem.Length != 2)
                {
                    _log.LogErr("Verification of MIN Print limits for CombinedServiceLevel(with APEX); config does not have 2 limits");
                    return fullfills;
                }

                // Indexed by service level: index 1 is local (SL1) and indices 2–6 are APEX
                // levels.
                int[] prints = pricingHelper.PrintsPerSLOrdered();

                // local prints: SL1
                int Configlocal = minPrintLIMITForSystem[0];
                int orderedLocal = prints[1];

                // APEX prints: SL2-6
                int Configapex = minPrintLIMITForSystem[1];
                int orderedApex = prints[2] + prints[3] + prints[4] + prints[5] + prints[6];

                // A cart passes if either group reaches a positive limit. A limit of 0 or less
                // never lets that group pass the cart. With limits {5,10}: local 3 and APEX 12
                // passes, while local 3 and APEX 0 enters this block.
                if ((orderedLocal < Configlocal || Configlocal <= 0) && (orderedApex < Configapex || Configapex <= 0))
                {
                    // A group with zero prints is not checked, so only groups that were ordered
                    // can fail.
                    if (orderedLocal != 0 && orderedLocal < Configlocal)
                    {
                        _log.LogErr("Minimum print limit for local prints (SL1) is not fulfilled (cnt=" + orderedLocal + ",limit=" + Configlocal + ")");
          
                        string way = "Seconds";
                        notMetMsg = _configHelper.GetMessageTag(CountLimitsBy, way);
                        string message = MediaSupport.Instance.GetTextStringSubst(notMetMsg, new string[] { Configlocal.ToString() });
                        notMetMsg = message;

                        fullfills = false;
                    }
                    // The APEX check runs only if the local check passed, so at most one message
                    // is produced.
                    if (fullfills && orderedApex != 0 && orderedApex < Configapex)
                    {
                        _log.LogErr("Minimum print limit for APEX prints (SL2-6) is not fulfilled(cnt=" + orderedApex + ",limit=" + Configapex + ")");

                        string way = "APEX";
                        notMetMsg = _configHelper.GetMessageTag(CountLimitsBy, way);
                        string message = MediaSupport.Instance.GetTextStringSubst(notMetMsg, new string[] { Configapex.ToString() });
                        notMetMsg = message;

                        fullfills = false;
                    }
                }
            }
            else if (CountLimitsBy == CountPrintLimitsVia.ByDestination)
            {
                int[] othersSL;
                // Reads othersSL[1] as non-lab local prints and othersSL[2] as lab prints; lab
                // destinations come from getLabDestinations.
                int[] prints = pricingHelper.PrintsPerDestinationAndSLOrdered(getLabDestinations(), out othersSL);
                
                int ConfiglocalPrints = minPrintLIMITForSystem[0];
                int OrderedlocalPrints = othersSL[1];

                // As in the service-level mode, a zero count means nothing was ordered for that
                // group, so no minimum applies.
                if (OrderedlocalPrints != 0 && OrderedlocalPrints < ConfiglocalPrints)
                {
                    _log.LogErr("Minimum print limit for local prints (non-lab) is not fulfilled (cnt=" + OrderedlocalPrints + ",limit=" + ConfiglocalPrints + ")");
                    
                    string way="Seconds";
                    notMetMsg = _configHelper.GetMessageTag( CountLimitsBy, way );
                    string message = MediaSupport.Instance.GetTextStringSubst(notMetMsg, new string[] { ConfiglocalPrints.ToString() });

                    notMetMsg = message;

                    fullfills = false;
                }

                int ConfigLabPrints = minPrintLIMITForSystem[1];
                int OrderedLabPrints = othersSL[2];

                // This check runs even if the local check failed; when both fail, the lab message
                // replaces the local one.
                if (OrderedLabPrints != 0 && OrderedLabPrints < ConfigLabPrints)
                {
                    _log.LogErr("Minimum print limit for Lab prints is not fulfilled(cnt=" + OrderedLabPrints + ",limit=" + ConfigLabPrints + ")");
                    
                    string way="LAB";
                    notMetMsg = _configHelper.GetMessageTag( CountLimitsBy, way );
                    string message = MediaSupport.Instance.GetTextStringSubst(notMetMsg, new string[] { ConfigLabPrints.ToString() });

                    notMetMsg = message;

                    fullfills = false;
                }
            }
            // True unless a mode-specific check above set it to false. A CountLimitsBy value
            // matching none of the branches passes.
            return fullfills;
        }
    }
}
