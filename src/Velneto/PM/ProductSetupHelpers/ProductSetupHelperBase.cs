/*
 * Sets up each product instance in an order with its default attributes, modifiers and service
 * level, and routes disk products, along with their index prints and cover sheets, to a
 * fulfillment slot. Each Apply step runs only when its rule tree passes; that tree is read from
 * configuration under ProductSetup and the step's name, and EvaluateProductSetupCriteria walks its
 * nested OR and AND subkeys. Lifecycle entry points such as ProductAdded, ProductInputAdded,
 * ProductInputRemoved, PrepareProductForOrder, AdjustProduct and RerouteAndRepriceDisc run these
 * steps in fixed orders, so a later step reads attributes that an earlier one wrote. The
 * session-state hashtable, the shopping cart and the MIKE object are fetched again on every access
 * through the task session that the cached State's TaskId selects. The routing table and
 * DiskRoutingHelper are created lazily per helper, and the business-object factory is a shared
 * static.
 */
using System;
using System.Collections;
using System.CodeDom.Compiler;
using System.IO;
using System.Text;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.ServicePrints;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.BusinessObjects;
using BFFWFactory = Velneto.RetailPlatform.BusinessObjects.BOFactory;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.ProductSetupHelpers
{
    /// <summary>
    /// This class implements the default behavior for a product input selection and product formatting.
    /// </summary>
	[CLSCompliant(false)]
	public class ProductSetupHelperBase:IProductSetupHelper, IProductSetupHelper2, IProductSetupHelper3, IProductSetupHelper4
	{
        /// <summary>
        /// Enabler names that ApplyServiceLevelSetup checks with EnablerManager before it takes a
        /// service level from the duplex settings (laser destinations) or the wide-format settings
        /// (inkjet destinations) in tasks that have more than one media type.
        /// </summary>
        const string APEX_DUPLEX_ENABLER = "APEXDuplexEPLP";
        const string APEX_POSTER_ENABLER = "APEXPosterLP";

        /// <summary>
        /// Task state given to the constructor. Its TaskId selects the session, and it is read for
        /// keys such as default-product, service-type, media-type, VendorID and
        /// allows-white-border.
        /// </summary>
        protected State _state;			// Cached task state

        /// <summary>
        /// Created on first use by the Log property; code should go through Log rather than read
        /// this field directly.
        /// </summary>
        ILoggingHelper _log;
        /// <summary>
        /// One factory is shared by every instance of the class. The BOFactory property creates it
        /// on first access, and only the multi-media-type branch of ApplyServiceLevelSetup uses it.
        /// </summary>
        static IBOFactory _bof = null;


        /// <summary>
        /// Loaded from MultiHeadSettingHelper the first time ApplyDiskRouting gets past its target
        /// checks, then reused for the life of this helper. ApplyDiskRouting reads only element 1,
        /// which maps a destination to a writer slot.
        /// </summary>
        private Hashtable[] _routingTable;
        /// <summary>
        /// Supplies LocationText, which ApplyExportDirectorySetup copies into the exportdirectory
        /// attribute.
        /// </summary>
        private readonly PictureExSetupSettings pictureExSetupSettings = new PictureExSetupSettings();
        /// <summary>
        /// Constructor for the product setup helper.
        /// </summary>
        /// <param name="state">Reference to the existing process state object.</param>
        public ProductSetupHelperBase(State state)
        {
            // _state is stored before Initialize runs so that an override can already use it.
            // Because Initialize is virtual and is called from this constructor, a subclass
            // override runs before the subclass's own constructor body does.
            _state = state;
            Initialize();
        }

        /// <summary>
        /// Empty hook for subclasses, called once from the base constructor.
        /// </summary>
        protected virtual void Initialize()
        {
        }

        static private IBOFactory BOFactory
        {
            get
            {
                // Created on first access and kept in the static field after that, so every helper
                // instance sees the same factory.
                if (_bof==null)
                    _bof = new BFFWFactory();
                return _bof;
            }
        }

        private ISession AppSession
        {
            get
            {
                // The session is looked up on every access instead of being cached, so each
                // property read reflects the task session registered for this TaskId at that
                // moment.
                Guid Id = _state.TaskId;
                return SessionManager.Instance.GetTaskSession(Id);
            }
        }

        protected virtual Hashtable SessionState
        {
            get
            {
                // Per-task hashtable of user choices such as lab-print-finish, lab-print-option,
                // thermal-print-finish, global-white-border and service-level-premium-print, which
                // the Apply steps read.
                return (Hashtable)AppSession.GetBusinessObject("session-state");
            }
        }

        private IShoppingCart ShoppingCart
        {
            get
            {
                // ApplyBackprintStringSetup is the only reader; it takes the customerId customer
                // attribute from this cart.
                return (IShoppingCart)AppSession.GetBusinessObject("shopping-cart");
            }
        }

        private MIKE MikeObject
        {
            get
            {
                // Gives access to the whole order's selected products. Disk routing and index
                // print or cover sheet finishing scan these products so that one instance can
                // follow the others.
                return (MIKE)AppSession.GetBusinessObject("mike");
            }
        }

        ILoggingHelper Log
        {
            get
            {
                // Created lazily with the ProductSetupHelper category the first time anything is
                // logged through this property.
                if (_log == null)
                {
                    _log = new LoggingHelper("ProductSetupHelper");
                }

                return _log;
            }
        }

        void ClearModifiers(IProductInstance instance)
        {
            // Removes every modifier through the array returned by GetArray rather than through
            // the collection it is changing. This includes service-level, print-option and source
            // modifiers, which ProductInputRemoved then rebuilds.
            string[] modifiers = instance.Modifiers.GetArray();

            foreach (string mod in modifiers)
                instance.Modifiers.RemoveModifier(mod);
        }


        /// <summary>
        /// One-argument overload with no behaviour; the per-item work is done by the overload that
        /// also takes an IProductItem.
        /// </summary>
        public virtual void ProductCreated(IProductInstance instance)
        {
        }


		/// <summary>
		/// Called when a product is created. Called for each instance. Use this to apply a preset or preformat the instance.
		/// </summary>
		/// <param name="instance">Reference to the new product instance.</param>
        /// <param name="item">An item with the instance.</param>
        public virtual void ProductCreated(IProductInstance instance, IProductItem item)
        {
            // Both steps depend on the item's input source (scanner or batch scanner), so they run
            // once per item and not in the per-instance ApplyProductAttributes.
            this.ApplyPrintScanSourceSetup(instance, item);
            ApplyBatchPrintScannerSourceSetup(instance, item);
        }

        /// <summary>
        /// Called when an item is removed from the product instance
        /// </summary>
        /// <param name="instance">Instance</param>
        /// <param name="itemRemoved">Item</param>
        public virtual void ProductInputRemoved(IProductInstance instance, IProductItem itemRemoved)
        {
            // Clearing all modifiers and then running the instance-level steps and the per-item
            // steps again for the remaining items rebuilds the modifier set without whatever the
            // removed item contributed. When Quantity is 0 the modifiers stay cleared and nothing
            // is reapplied.
            this.ClearModifiers(instance);
            if (instance.Quantity > 0)
            {
                this.ApplyProductAttributes(instance);
                IProductItem[] remainingItems = instance.GetProductItems();
                if (remainingItems != null)
                {
                    // The removed item is skipped by reference in case GetProductItems still
                    // returns it, so its source-based modifiers are not added back.
                    foreach (IProductItem remainingItem in remainingItems)
                        if (remainingItem != itemRemoved)
                            this.ProductCreated(instance, remainingItem);
                }
            }      
        }

        /// <summary>
        /// Called when a new input has been added to the instance
        /// </summary>
        /// <param name="instance">Instance</param>
        /// <param name="itemAdded">New item</param>
        public virtual void ProductInputAdded(IProductInstance instance, IProductItem itemAdded)
        {
            // Only the per-item steps run for the new item; the instance-level attributes set by
            // ProductAdded are left as they are. An instance with Quantity 0 gets nothing.
            if (instance.Quantity > 0)
            {
                this.ProductCreated(instance, itemAdded);
            }
        }


        public virtual void PrepareProductForOrder(IProductInstance instance)
        {

            // Runs just before ordering. The thermal finish is applied again here because it
            // checks the finish against the instance's current serviceLevel, which routing and
            // service-level steps may have changed since ProductAdded.
            this.ApplyBackprintStringSetup(instance);
            this.ApplyThermalPrintFinishSetup(instance, null);
        }


        public virtual void AdjustProduct(IProductInstance instance)
        {
            // Routing comes before finishing. ApplyIndexPrintFinish looks for a print at the
            // index-print destination that routing chose, and ApplyCoverSheetFinish matches on the
            // cover's destination, which ApplyCoverSheetRouting may just have changed. All three
            // routing steps share the one lazily created DRH.
            this.ApplyDiskRouting(instance, DRH);
            this.ApplyIndexPrintRouting(instance, DRH);
            this.ApplyCoverSheetRouting(instance, DRH);
            this.ApplyIndexPrintFinish(instance);
            this.ApplyCoverSheetFinish(instance);
        }

        public virtual void RerouteAndRepriceDisc(IProductInstance instance)
        {
            // After the disk is rerouted, ApplyServiceLevelSetup fills in a level only if routing
            // left none (it returns early when serviceLevel is set), and ApplyServiceLevelPricing
            // then swaps in the pricing modifier for the resulting level.
            this.ApplyDiskRouting(instance, DRH);
            this.ApplyServiceLevelSetup(instance, null);
            this.ApplyServiceLevelPricing(instance, null);
        }

        /// <summary>Prices the product for its (rerouted) destination and service level again.</summary>
        public virtual void AdjustProductPricing(IProductInstance instance, bool reroutingProduct = false)
        {
            // Only the pricing modifier is redone; the instance's destination and serviceLevel
            // attribute are not touched here.
            this.ApplyServiceLevelPricing(instance, null);
        }

        public virtual void ProductAdded(IProductInstance instance)
        {
            // Instance-level attributes are applied first; then each item gets the per-item source
            // steps. An instance with no items keeps only the instance-level setup.
            ApplyProductAttributes(instance);

            IProductItem[] items = instance.GetProductItems();
            if (items == null)
                return;

            foreach (IProductItem item in items)
                ProductCreated(instance, item);
        }

        private void ApplyProductAttributes(IProductInstance instance)
        {
           // Order matters. ApplyServiceLevelSetup writes serviceLevel before
           // ApplyServiceLevelPricing and ApplyServicePrintPremiumSetup read it.
           // ApplyThermalPrintFinishSetup runs before the level is set, so on a new instance it
           // checks finishes at its default level 1. PrepareProductForOrder later runs it again
           // with the real level.
           this.ApplyExportDirectorySetup(instance, null);
           this.ApplyPrintFinishSetup(instance, null);
           this.ApplyThermalPrintFinishSetup(instance, null);
           this.ApplyWhiteBorderSetup(instance, null);
           this.ApplyPrintOptionSetup(instance, null);
           this.ApplyInternetSourceSetup(instance, null);
           this.ApplyServiceLevelSetup(instance, null);
           this.ApplyServiceLevelPricing(instance, null);
           this.ApplyServicePrintPremiumSetup(instance, null);
           this.ApplyMyGreetingCardPricing(instance, null);
           this.ApplyMattePricing(instance, null);
        }

        /// <summary>
        /// Checks the section ProductSetup joined with key through Path.Combine, with OR at the top
        /// level. Any exception during the walk, such as a null product field, is logged with its
        /// stack trace and counts as false, so the step is skipped.
        /// </summary>
        bool EvaluateProductSetupCriteria(string key, IProductInstance instance, IProductItem item)
        {
            bool result = false;

            try
            {
                result = EvaluateORSection(Path.Combine("ProductSetup", key), instance, item);
            }
            catch(Exception e)
            {
                Log.LogErr("EvaluateProductSetupCriteria caught an exception:\n{0}", e.StackTrace);
            }

            return result;
        }
        bool EvaluateORSection(string key, IProductInstance instance, IProductItem item)
        {
            return EvaluateSection(key, true, instance, item);
        }

        bool EvaluateANDSection(string key, IProductInstance instance, IProductItem item)
        {
            return EvaluateSection(key, false, instance, item);
        }

        /// <summary>
        /// stopAt true gives OR semantics and false gives AND. Values are checked first, then
        /// subkeys whose upper-cased names start with OR or AND recurse. Any other subkey counts as
        /// false, which fails an AND and is ignored by an OR. An empty section returns !stopAt:
        /// false for OR and true for AND.
        /// </summary>
        bool EvaluateSection(string key, bool stopAt, IProductInstance instance, IProductItem item)
        {
            string[] valNames = CachedCfg.GetValueNames(key);

            foreach (string valName in valNames)
            {
                bool pass = EvaluateCriterion(key, valName, instance, item);

                // Example: for an AND section with ProductID1=A and subkey OR1 holding
                // Destination1=B and Destination2=C, an instance A at C passes ProductID1. OR1
                // then fails on B, passes on C and returns true, and the AND reaches its end and
                // returns true.
                if (pass == stopAt)
                    return stopAt;      // short-circuit on the first success if OR, or the first failure if AND
            }


            // Subkeys are reached only when no value name short-circuited. In an OR section every
            // value failed; in an AND section every value passed.
            string[] subKeys = CachedCfg.GetSubKeyNames(key);

            foreach (string subKey in subKeys)
            {
                bool pass;

                // Matched by case-insensitive prefix, so names such as OR1 and AND_Thermal let one
                // section hold several nested groups.
                if (subKey.ToUpper().StartsWith("OR"))
                {
                    pass = EvaluateORSection(Path.Combine(key,subKey), instance, item);
                }
                else if (subKey.ToUpper().StartsWith("AND"))
                {
                    pass = EvaluateANDSection(Path.Combine(key,subKey), instance, item);
                }
                else
                {
                    pass = false;
                }

                if (pass == stopAt)
                    return stopAt;              // short-circuit on the first success if OR, or the first failure if AND
            }

            // Reached without a short-circuit: for OR, nothing matched (false); for AND, nothing
            // failed (true).
            return !stopAt;
        }

        private bool EvaluateCriterion(string key, string valName, IProductInstance instance, IProductItem item)
        {
            // The value name picks the test and the value is its argument. Names are matched by
            // lower-cased prefix, so a suffix such as ProductID1 and ProductID2 lets one section
            // test the same kind of criterion several times.
            string val = CachedCfg.GetString(key, valName);

            string lowerName = valName.ToLower();

            // Equals is called on the instance field, so a null ProductID throws.
            // EvaluateProductSetupCriteria catches that and the whole check becomes false.
            if (lowerName.StartsWith("productid"))
                return instance.ProductID.Equals(val);


            if (lowerName.StartsWith("baseproductid"))
                return instance.BaseProductID.Equals(val);

            if (lowerName.StartsWith("destination"))
                return instance.ProductDestination.Equals(val);


            // Tests only that the key exists in session-state; the stored value does not matter.
            if (lowerName.StartsWith("sessionstatesettingexists"))
            {
                bool gotit = this.SessionState.Contains(val);

                return gotit;
            }

            if (lowerName.StartsWith("mediatype"))
            {
                string mediaType = GetInstanceMediaType(instance);

                return mediaType.Equals(val);
            }

            // The configured value is ignored; the instance passes when its ProductID equals the
            // task state's default-product entry, compared with object Equals.
            if (lowerName.StartsWith("isdefaultproduct"))
            {
                return instance.ProductID.Equals(_state["default-product"]);
            }

            // Item-based criteria such as this one and batchscannersourcepresent are false for
            // instance-level calls, which pass a null item.
            if (lowerName.StartsWith("printscansourcepresent"))
            {
                return CheckForPrintScanSource(item);
            }

            if (lowerName.StartsWith("modifiervalid"))
            {
                bool valid = this.ModifierValid(instance, val);
                return valid;
            }

            if (lowerName.StartsWith("usermodesettingenabled"))
            {
                return CachedUserModeSettings.IsEnabled(val);
            }

            // Written with a leading exclamation mark in configuration; it negates
            // usermodesettingenabled for the same setting name.
            if (lowerName.StartsWith("!usermodesettingenabled"))
            {
                return !CachedUserModeSettings.IsEnabled(val);
            }

           // True when any item's original file name contains the inbox stash folder segment,
           // compared in lower case.
           if (lowerName.StartsWith("cribsourcepresent"))
             {
                 return CheckForCribSource(instance);
              } 

            if (lowerName.StartsWith("batchscannersourcepresent"))
            {
                return CheckForBatchScannerSource(item);
            }
            if (lowerName.StartsWith("workflowname"))
            {
                return this.CheckWorkflowName(instance, val);
            }
            // Unlike sessionstatesettingexists, this looks in the task State rather than the
            // session-state hashtable.
            if (lowerName.StartsWith("statesettingexists"))
            {
                return _state.Contains(val);
            }

            if (lowerName.StartsWith("anymediatype"))
            {
                return AnyMediaType(instance, val);
            }
            // Compares the attribute's string form with the configured text, so an attribute of 5
            // matches the value 5. A missing attribute throws, and EvaluateProductSetupCriteria
            // treats that as false.
            if (lowerName.StartsWith("mediasurface"))
            {
                return instance.GetAttribute("mediasurface").ToString() == val;
            }

            if (lowerName.StartsWith("canappendmodifier"))
            {
                return this.CanAppendModifier(instance, val);
            }

            // Unrecognised value names fail, which ends an AND section with false and is skipped
            // over in an OR section.
            return false;   // default
        }

        bool AnyMediaType(IProductInstance instance, string mediaType)
        {
            this.Log.LogDebug("AnyMediaType - instance media type is '{0}' comparison media type is '{1}'.", instance.ProductMediaType == null ? "NULL" : instance.ProductMediaType, mediaType == null ? "NULL" : mediaType);
            bool gotit = false;
            if ((mediaType != null) && (instance.ProductMediaType != null))
            {
                // The configured value is a comma-separated list; each entry is trimmed and
                // compared case-sensitively. For example, thermal, lab matches an instance whose
                // ProductMediaType is lab. A null list or media type gives false.
                string[] mts = mediaType.Split(',');

                foreach (string mt in mts)
                {
                    string mtToSearchFor = mt.Trim();

                    if (instance.ProductMediaType.Equals(mtToSearchFor))
                    {
                        gotit = true;
                        break;
                    }
                }
            }
            return gotit;
        }



        string GetInstanceMediaType(IProductInstance instance)
        {
            return instance.ProductMediaType;
        }


        bool SessionStateTestX(string sessionStateKey, string testValue)
        {
            // True only when the key exists and its value's ToString equals testValue exactly, so
            // a missing key is false rather than an exception.
            if (!SessionState.Contains(sessionStateKey))
                return false;

            string val = SessionState[sessionStateKey].ToString();

            return val.Equals(testValue);
        }
        
        /// <summary>
        /// This method will test to see if there is a ScanImageSource for this product
        /// </summary>
        private bool CheckForPrintScanSource(IProductItem item)
        {
            bool gotit = false;

            if (item != null)
            {
                // Only the type of the item's source is tested; item.InputSource itself must be
                // non-null.
                gotit = (item.InputSource.Source is IScanImageSource);
            }

            return gotit;
        }        

        /// <summary>
        /// This method will test to see if there is a DocumentScannerImageSource for this product
        /// </summary>
        private bool CheckForBatchScannerSource(IProductItem item)
        {
            bool gotit = false;

            if (item != null)
            {
                gotit = (item.InputSource.Source is IDocumentScannerImageSource);   
            }

            return gotit;
        }        
        
        private bool CheckWorkflowName(IProductInstance instance, string name)
        {
            bool gotit = false;

            IProductItem[] items = instance.GetProductItems();
            // Any one item whose workflow name matches, ignoring case, is enough. Each item must
            // have a non-null WorkflowName.
            foreach (IProductItem prodItem in items)
            {
                if (prodItem.WorkflowName.ToLower() == name.ToLower())
                {
                    gotit = true;
                    break;
                }
            }

            return gotit;
        }        

        private bool CheckForCribSource(IProductInstance instance)
        {
            bool gotit = false;

            IProductItem[] items = instance.GetProductItems();
            foreach (IProductItem prodItem in items)
            {
                // Every item needs an InputSource, a Source and an OriginalFileName. The check
                // passes on the first item whose path contains the stash folder.
                if (prodItem.InputSource.Source.OriginalFileName.ToLower().IndexOf("\\inbox\\stash\\") >= 0)
                {
                    gotit = true;
                    break;
                }
            }

            return gotit;
        }        

        private bool ModifierValid(IProductInstance instance, string modifier)
        {
            // Checks the modifier on its own for the product and destination, without the
            // instance's existing modifiers; CanAppendModifier is the check that includes them.
            bool result = ModifierHelper.Instance.ValidModifierFor(instance.ProductID, instance.ProductDestination, new string[] { modifier });
            return result;
        }

        private bool CanAppendModifier(IProductInstance instance, string newModifier)
        {
            return CanAppendModifier(newModifier, instance.Modifiers, instance.ProductID, instance.BaseProductID, instance.ProductDestination);
        }

        private bool CanAppendModifier(string newModifier, IModifierCollection modColl, string productid, string baseProductID, string destination)
        {
            bool result = false;

            // A modifier the collection already holds is accepted without any validation.
            if(modColl.HasModifier(newModifier))
            {
                result = true;
            }
            else
            {
                string[] existing = modColl.GetArray();

                // The candidate set is the existing modifiers with the new one last. Existing A
                // and B with new C gives A, B, C, which is validated for productid at the
                // destination.
                string[] modifiersToEvaluate = new string[existing.Length + 1];
                Array.Copy(existing, modifiersToEvaluate, existing.Length);
                modifiersToEvaluate[modifiersToEvaluate.Length - 1] = newModifier;
                result = ModifierHelper.Instance.ValidModifierFor(productid, destination, modifiersToEvaluate);

                // If the combination is not valid for the product itself, it can still pass for
                // the base product, but only when a non-empty base product ID exists.
                if (!string.IsNullOrEmpty(baseProductID))
                {
                    Log.LogDebug("Also checking baseProductID {0}", baseProductID);
                    result = result || ModifierHelper.Instance.ValidModifierFor(baseProductID, destination, modifiersToEvaluate);
                }
            }

            return result;
        }


        string getTruncFilename(string filename)
        {
            string result = null;

            if (filename != null)
            {
                // Produces the short name used on backprints. For example,
                // C:\Pics\Beach_Sunset.JPG becomes beach_sunset.jpg and then beach_su. Null gives
                // null.
                result = filename.ToLower();

                int x = result.LastIndexOf("\\");
                // x > 0 rather than >= 0, so a name whose only backslash is at the very start
                // keeps it.
                if (x > 0)
                    result = result.Substring(x + 1);

                // Keeps at most eight characters of the lower-cased name, extension included when
                // the name is short.
                if (result.Length > 8)
                    result = result.Substring(0, 8);
            }

            return result;
        }

        ServicePrints.Delivery ProductServiceLevel(IProductInstance instance)
        {
            // -1 is the no-level value used throughout the class; it is returned when the
            // attribute is absent or cannot be cast to int.
            ServicePrints.Delivery deliverBy = (ServicePrints.Delivery)(-1);

            try
            {
                object obj = null;
                // Multi-page instances keep serviceLevel as a global attribute, so they are read
                // through IMultiPageProductInstance2 rather than GetAttribute.
                if (!(instance is IMultiPageProductInstance2))
                {
                    obj = instance.GetAttribute("serviceLevel");
                }
                else
                {
                    obj = ((IMultiPageProductInstance2)instance).GetGlobalAttribute("serviceLevel");
                }
                if (obj != null)
                    deliverBy = (ServicePrints.Delivery)((int)obj);
            }
            catch (Exception e)
            {
                Log.LogErr("ProductServiceLevel -> Exception casting service level object.\n{0}", e.ToString());
                deliverBy = (ServicePrints.Delivery)(-1);
            }

            return deliverBy;
        }

        protected virtual void ApplyDiskRouting(IProductInstance instance, DiskRoutingHelper drh)
        {
            // Decides where a disk is fulfilled and writes a serviceLevel that sends it there. The
            // requested location comes from the disk routing helper for this destination, and a
            // slot is then chosen from a fallback list.
            if (this.EvaluateProductSetupCriteria("ApplyDiskRouting", instance, null))
            {
                string requestedProductDestination = instance.ProductDestination;
                DiskRoutingHelper.FulfillmentLocation target = drh[requestedProductDestination];

                int appServiceLevel = 0;

                // FollowPrints checks the other selected products that are not CD, DVD or photo
                // gift. The first one fulfilled at the DPS slot switches the target to Apex, and
                // the first at level 1 switches it to ThisKiosk; later products are not looked at.
                if (target == DiskRoutingHelper.FulfillmentLocation.FollowPrints)
                {
                    IProductInstance[] products = MikeObject.GetSelectedProducts();
                    for (int i = 0; i < products.Length; i++)
                    {
                        string instanceDestination = products[i].ProductDestination;
                        // Only print-type products count when deciding which way the disk follows.
                        if (!DestinationMgr.Mgr.IsCDDestination(instanceDestination) &&
                            !DestinationMgr.Mgr.IsDVDDestination(instanceDestination) &&
                            !DestinationMgr.Mgr.IsPhotoGiftDestination(instanceDestination))
                        {
                            int crLevel = 0;

                            object obj = null;
                            if (!(products[i] is IMultiPageProductInstance2))
                            {
                                obj = products[i].GetAttribute("serviceLevel");
                            }
                            else
                            {
                                obj = ((IMultiPageProductInstance2)products[i]).GetGlobalAttribute("serviceLevel");
                            }
                            if (obj != null)
                            {
                                crLevel = (int)obj;
                            }

                            int fl = DestinationMgr.Mgr.GetFulfilledLocation(instanceDestination, crLevel);
                            // The fulfilled location check comes before the level-1 check, so a
                            // level-1 print that is fulfilled at the DPS slot still sends the disk
                            // to Apex.
                            if (fl == (int)MultiheadHelper.DPSSlot)
                            {
                                target = DiskRoutingHelper.FulfillmentLocation.Apex;
                                Log.LogInfo("FollowPrints changed to APEX for {0}", instanceDestination);
                                break;
                            }
                            else if (crLevel == 1)
                            {
                                target = DiskRoutingHelper.FulfillmentLocation.ThisKiosk;
                                Log.LogInfo("FollowPrints changed to ThisKiosk for {0}", instanceDestination);
                                break;
                            }
                        }
                    }
                }

                object at = instance.GetAttribute("serviceLevel");
                if (at != null)
                {
                    appServiceLevel = (int)at;
                }

                // Still FollowPrints means no print decided the target. A disk with no level (0)
                // is forced to ThisKiosk; a disk that already has a level is left unchanged and
                // the method returns.
                if (target == DiskRoutingHelper.FulfillmentLocation.FollowPrints)
                { // Only disks will have this state at the point, so this really applies to disks
                    if (appServiceLevel == 0)
                    {
                        // Disks always need a Service Level assigned!
                        this.Log.LogInfo("Disk does not have a valid servicelevel assigned, and no prints in the order to follow, defaulting to ThisKiosk");
                        target = DiskRoutingHelper.FulfillmentLocation.ThisKiosk;
                    }
                    else
                    {
                        this.Log.LogInfo("No prints to follow, leaving the disk's servicelevel alone. It is {0}.", appServiceLevel);
                        return;
                    }
                }

                // The writer slot is this kiosk's own slot unless routing table element 1 maps the
                // requested destination to another slot.
                int localWriterSlot = (int)MultiheadHelper.SlotNumber;
                if (_routingTable == null)
                    _routingTable = MultiHeadSettingHelper.Instance.GetCurrentRoutingTable();
                Hashtable localHash = _routingTable[1];
                if (localHash.ContainsKey(requestedProductDestination))
                    localWriterSlot = (int)localHash[requestedProductDestination];               

                this.Log.LogInfo("target={0} localWriterSlot={1}", target, localWriterSlot);

                // target is what HAS been requested.  We'll fall back to other locations if necessary.
                int[] susSlots = new int[] { localWriterSlot, (int)MultiheadHelper.DPSSlot };
                // Slots are tried in preference order. By default this is the local writer slot
                // and then DPS, Apex reverses that, ThisKioskOnly allows only the local writer
                // slot, and ThisKiosk uses the default order.
                switch (target)
                {
                    case DiskRoutingHelper.FulfillmentLocation.Apex:
                        susSlots = new int[] { (int)MultiheadHelper.DPSSlot, localWriterSlot };
                        break;
                    case DiskRoutingHelper.FulfillmentLocation.ThisKioskOnly:
                        susSlots = new int[] { localWriterSlot };
                        break;
                }

                bool gotSlot = false;

                // The first slot with any service level fulfilled there wins, and service levels
                // are scanned from the end of the returned list toward the start.
                for (int j = 0; j < susSlots.Length && !gotSlot; j++)
                {
                    int[] serviceLevels = DestinationMgr.Mgr.GetServiceLevelsForDestination(requestedProductDestination);
                    for (int k = (serviceLevels.Length - 1); k >= 0; k--)
                    {
                        if (DestinationMgr.Mgr.GetFulfilledLocation(requestedProductDestination, serviceLevels[k]) == susSlots[j])
                        {
                            gotSlot = true;
                            // The matching level is not stored as is. GetCDDVDServiceLevel turns
                            // it into the value for the configured disk service type, so any level
                            // above 1 becomes 3, 4 or 5.
                            int useService = GetCDDVDServiceLevel(serviceLevels[k], drh);
                            bool changeIt = true;
                            // With multiple Apex service levels allowed, a disk whose existing
                            // level already lands on the chosen slot keeps it. The slot still
                            // counts as found, so no error is logged.
                            if (CachedUserModeSettings.IsEnabled("UM_ALLOW_MULTIPLE_APEX_SERVICE_LEVELS"))
                            {
                                if (0 < appServiceLevel)
                                {
                                    if (DestinationMgr.Mgr.GetFulfilledLocation(requestedProductDestination, appServiceLevel) == susSlots[j])
                                        changeIt = false;
                                }
                            }

                            if (!changeIt)
                                break;
                            this.Log.LogInfo("Changing serviceLevel attribute to {3} per CD/DVD Fulfillment Options so {1} will go to slot {2}. Slowest SL going to that slot is actually {0}. But that gets ignored other than checking for it being > 1.", serviceLevels[k], requestedProductDestination, susSlots[j], useService);
                            instance.SetAttribute("serviceLevel", useService);
                            break;
                        }
                    }
                }

                // No slot in the list has a service level fulfilled there, so the disk keeps its
                // destination and service level.
                if (!gotSlot)
                {
                    this.Log.LogErr("Could not find a service level to route disk properly, leaving product alone. Product={0} target={1}", requestedProductDestination, target);
                }
            }
        }

        protected virtual void ApplyIndexPrintRouting(IProductInstance instance, DiskRoutingHelper drh)
        {
            // The CD interface is checked first, so an instance that implements both interfaces
            // follows only the CD branch. Routing runs only while index prints are enabled.
            if (instance is ICDIndexPrintsSupport)
            {
                if (((ICDIndexPrintsSupport)instance).IndexPrintsForCDProductEnabled == true)
                {
                    this.AdjustCDDVDPrintDestination(instance, drh);
                }
            }
            else if (instance is IDVDIndexPrintsSupport)
            {
                if (((IDVDIndexPrintsSupport)instance).IndexPrintsForDVDProductEnabled == true)
                {
                    this.AdjustCDDVDPrintDestination(instance, drh);
                }
            }
        }

        protected virtual void ApplyIndexPrintFinish(IProductInstance instance)
        {

            string idPrintDest;
            // Finds the index print's destination for whichever interface the instance has, and
            // returns when the instance has index prints disabled or supports neither interface.
            if (instance is ICDIndexPrintsSupport)
            {
                if (((ICDIndexPrintsSupport)instance).IndexPrintsForCDProductEnabled == false)
                {
                    return;
                }
                idPrintDest = ((ICDIndexPrintsSupport)instance).IndexPrintsProductDestination;

            }
            else if (instance is IDVDIndexPrintsSupport)
            {
                if (((IDVDIndexPrintsSupport)instance).IndexPrintsForDVDProductEnabled == false)
                {
                    return;
                }
                idPrintDest = ((IDVDIndexPrintsSupport)instance).DVDIndexPrintsProductDestination;

            }
            else
            {
                return;
            }

            // Copies mediasurface from the first selected product printed at the index print's
            // destination, so the index print matches that print's finish. With no such product,
            // nothing changes.
            IProductInstance[] instances = MikeObject.GetSelectedProducts();
            for (int i = 0; i < instances.Length; i++)
            {
                if (instances[i] != null &&
                    instances[i].ProductDestination == idPrintDest)
                {
                    object finish = instances[i].GetAttribute("mediasurface");

                    if (instance is ICDIndexPrintsSupport)
                    {
                        ((ICDIndexPrintsSupport)instance).IndexPrintProductSetAttribute("mediasurface", finish);
                    }
                    if (instance is IDVDIndexPrintsSupport)
                    {
                        ((IDVDIndexPrintsSupport)instance).DVDIndexPrintProductSetAttribute("mediasurface", finish);
                    }
                    Log.LogInfo("Index Print Finish set to {0}", finish);
                    break;
                }
            }
        }

        protected virtual void ApplyCoverSheetRouting(IProductInstance instance, DiskRoutingHelper drh)
        {
            // The cover is routed against each selected DVD in turn, with the DVD as the disk and
            // the cover as the product to move. With several DVDs, later calls can override the
            // destination set by earlier ones.
            if (instance.ProductID.Equals("DVDCover"))
            {
                //change product destination in one place, then the ApplyDiskRouting will handle it correctly for the disk.
                IProductInstance[] instances = MikeObject.GetSelectedProducts();
                for (int i = 0; i < instances.Length; i++)
                {
                    if (instances[i] is IDVDProductInstance)
                    {
                        this.AdjustCDDVDPrintDestination(instances[i], instance, drh);
                    }
                }
            }
        }

        protected virtual void ApplyCoverSheetFinish(IProductInstance instance)
        {
            if (instance.ProductID.Equals("DVDCover"))
            {
                // Copies mediasurface from the first selected product whose destination equals the
                // cover's destination, then stops.
                IProductInstance[] instances = MikeObject.GetSelectedProducts();
                for (int i = 0; i < instances.Length; i++)
                {
                    // To have a Cover Sheet, you must have a DVD
                    if (instances[i].ProductDestination == instance.ProductDestination)
                    {
                        object finish = instances[i].GetAttribute("mediasurface");
                        instance.SetAttribute("mediasurface", finish);
                        Log.LogInfo("Cover Print Finish set to {0}", finish);
                        break;
                    }
                }
            }
        }

        private void AdjustCDDVDPrintDestination(IProductInstance instance, DiskRoutingHelper drh) {
            this.AdjustCDDVDPrintDestination(instance, instance, drh);
        }
        private void AdjustCDDVDPrintDestination(IProductInstance diskInstance, IProductInstance adjustInstance, DiskRoutingHelper drh)
        {
            string destination = diskInstance.ProductDestination;
            int diskServiceLevel = 0;

            object crObj = null;
            // A missing serviceLevel leaves the disk at 0, which goes to the low-service branch
            // below.
            if (diskInstance.GetAttribute("serviceLevel") != null)
            {
                crObj = diskInstance.GetAttribute("serviceLevel");
                diskServiceLevel = (int)crObj;
            }

            bool assigned = false;
            // Low service (0 or 1) prefers thermal near the disk. If the disk's level-1 location
            // is this kiosk, this kiosk is tried before the host; otherwise the host comes first.
            // Then thermal DPS, lab here and lab DPS are tried, and the first success stops.
            if (diskServiceLevel <= 1)
            {
                // Compares the disk's level-1 fulfillment location with this kiosk's slot to
                // decide whether this kiosk or the host is tried first.
                int diskLocalDestination = DestinationMgr.Mgr.GetFulfilledLocation(diskInstance.ProductDestination, 1);
                if (diskLocalDestination == MultiheadHelper.SlotNumber)
                {
                    assigned = this.AssignedValidDestination(eMediaType.thermal, (int)MultiheadHelper.SlotNumber, adjustInstance, drh, diskInstance);
                    if (!assigned)
                        assigned = this.AssignedValidDestination(eMediaType.thermal, (int)MultiheadHelper.HostSlot, adjustInstance, drh, diskInstance);
                }
                else
                {
                    assigned = this.AssignedValidDestination(eMediaType.thermal, (int)MultiheadHelper.HostSlot, adjustInstance, drh, diskInstance);
                    if (!assigned)
                        assigned = this.AssignedValidDestination(eMediaType.thermal, (int)MultiheadHelper.SlotNumber, adjustInstance, drh, diskInstance);
                }

                if (!assigned)
                    assigned = this.AssignedValidDestination(eMediaType.thermal, (int)MultiheadHelper.DPSSlot, adjustInstance, drh, diskInstance);
                if (!assigned)
                    assigned = this.AssignedValidDestination(eMediaType.lab, (int)MultiheadHelper.SlotNumber, adjustInstance, drh, diskInstance);
                if (!assigned)
                    assigned = this.AssignedValidDestination(eMediaType.lab, (int)MultiheadHelper.DPSSlot, adjustInstance, drh, diskInstance);
            }
            else
            {//High service
                // Higher service prefers the DPS slot: thermal DPS, then lab DPS, lab here,
                // thermal here and thermal host.
                assigned = this.AssignedValidDestination(eMediaType.thermal, (int)MultiheadHelper.DPSSlot, adjustInstance, drh, diskInstance);
                if (!assigned)
                    assigned = this.AssignedValidDestination(eMediaType.lab, (int)MultiheadHelper.DPSSlot, adjustInstance, drh, diskInstance);
                if (!assigned)
                    assigned = this.AssignedValidDestination(eMediaType.lab, (int)MultiheadHelper.SlotNumber, adjustInstance, drh, diskInstance);
                if (!assigned)
                    assigned = this.AssignedValidDestination(eMediaType.thermal, (int)MultiheadHelper.SlotNumber, adjustInstance, drh, diskInstance);
                if (!assigned)
                    assigned = this.AssignedValidDestination(eMediaType.thermal, (int)MultiheadHelper.HostSlot, adjustInstance, drh, diskInstance);
            }

            // With no usable destination, index prints are turned off. A cover sheet has nothing
            // to turn off, so it gets the fixed default destination below instead.
            if (!assigned)
            {
                if (adjustInstance is ICDIndexPrintsSupport)
                {
                    ((ICDIndexPrintsSupport)adjustInstance).IndexPrintsForCDProductEnabled = false;
                } 
                else if (adjustInstance is IDVDIndexPrintsSupport)
                {
                    ((IDVDIndexPrintsSupport)adjustInstance).IndexPrintsForDVDProductEnabled = false;
                } 
                else // Must be the cover sheet
                {
                    adjustInstance.ProductDestination = "68XXLP"; // Default index print size
                }
            }
        }

        private bool AssignedValidDestination(eMediaType mediaType, int slot, IProductInstance instance, DiskRoutingHelper drh, IProductInstance diskInstance)
        {
            // Picks a destination for the index print or cover sheet that is enabled for the media
            // type, offered by the partner product and reachable at slot. On success it then sets
            // a matching serviceLevel and pricing modifier, and returns whether a destination was
            // found.
            this.Log.LogDebug("AssignedValidDestination({0}, {1}, {2} at {3})", mediaType, slot,  instance.ProductID, instance.ProductDestination);
            bool found = false;
            string dest = instance.ProductDestination;
            string mt = null;

            // A product with no destination is never moved; found stays false.
            if (dest != null)
            {
                Log.LogDebug("FULLY ENABLED DESTINATIONS");
                string[] enabledDestinations;
                DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(mediaType, out enabledDestinations);

                mt = "thermal";
                if (mediaType == eMediaType.lab)
                {
                    mt = "lab";
                }

                if (enabledDestinations != null)
                {
                    this.Log.LogDebug("enabled destinations for media type = {0}", string.Join(",", enabledDestinations));

                    // The product to match is the index print product for CD or DVD index prints,
                    // and the base product for a DVDCover. Any other instance uses its own
                    // ProductID.
                    string partnerProdID = instance.ProductID;  // Default to the one we've selected
                    if (instance is ICDIndexPrintsSupport)
                    {
                        partnerProdID = ((ICDIndexPrintsSupport)instance).IndexPrintsProductID;
                    }
                    else if (instance is IDVDIndexPrintsSupport)
                    {
                        partnerProdID = ((IDVDIndexPrintsSupport)instance).DVDIndexPrintsProductID;
                    }
                    else if (instance.ProductID.Equals("DVDCover"))
                    {
                        partnerProdID = instance.BaseProductID;
                    }

                    string[] instanceFullyEnabledDestinations;

                    // The partner product's destinations for this media type. The match below goes
                    // through the enabled list in order, so the first enabled destination the
                    // product also supports wins.
                    ProductSupportMgr.Mgr.GetProductDestinations(partnerProdID, mt, out instanceFullyEnabledDestinations);

                    Log.LogDebug("{0} available at {1}", partnerProdID, instanceFullyEnabledDestinations == null ? "NULL" : string.Join(",", instanceFullyEnabledDestinations));

                    if (instanceFullyEnabledDestinations != null)
                    {
                        for (int i = 0; i < enabledDestinations.Length; i++)
                        {
                            Log.LogDebug("Try IP destination {0}", enabledDestinations[i]);

                            foreach (string testDest in instanceFullyEnabledDestinations)
                            {
                                Log.LogDebug("Try IP small format destination {0}", testDest);
                                if (enabledDestinations[i] == testDest)
                                {
                                    // For a non-host slot, or when this kiosk is the host, the
                                    // slot must have some service level for the destination. When
                                    // the host slot is asked for from another kiosk, any positive
                                    // location at level 1 other than DPS and this kiosk counts.
                                    if ((slot != (int)MultiheadHelper.HostSlot)
                                        || MultiheadHelper.SlotNumber == MultiheadHelper.HostSlot)
                                    {
                                        found = DestinationMgr.Mgr.AnyServiceLevelExists((uint)slot, testDest);
                                    }
                                    else
                                    {
                                        int fl = DestinationMgr.Mgr.GetFulfilledLocation(testDest, 1);
                                        found = (fl > 0) && (fl != (int)MultiheadHelper.DPSSlot) && (fl != (int)MultiheadHelper.SlotNumber);
                                    }

                                    Log.LogDebug("foundIt={0}", found);

                                    if (found)
                                    {
                                        Log.LogDebug("Setting destination to {0}", testDest);
                                        dest = testDest;
                                        // The new destination goes into the index print fields for
                                        // CD and DVD; only a cover sheet has its own
                                        // ProductDestination changed.
                                        if (instance is ICDIndexPrintsSupport)
                                        {
                                            ((ICDIndexPrintsSupport)instance).IndexPrintsProductDestination = testDest;
                                            ((ICDIndexPrintsSupport)instance).IndexPrintsForCDProductEnabled = false;
                                            ((ICDIndexPrintsSupport)instance).IndexPrintsForCDProductEnabled = true;
                                        }
                                        else if (instance is IDVDIndexPrintsSupport)
                                        {
                                            ((IDVDIndexPrintsSupport)instance).DVDIndexPrintsProductDestination = testDest;
                                            ((IDVDIndexPrintsSupport)instance).IndexPrintsForDVDProductEnabled = false;
                                            ((IDVDIndexPrintsSupport)instance).IndexPrintsForDVDProductEnabled = true;
                                        }
                                        else
                                        {
                                            instance.ProductDestination = testDest;
                                        }
                                        break; // out of foreach test testDest
                                    }
                                }
                            }
                            if (found)
                            {
                                break; // Out of for i loop
                            }
                        }
                    }
                }
            }

            // Would like to GetServiceLevelsForDestination, weed out the ones that are not be available for the server print destination (in mediaType)
            // then use (in this order) the remaining SLs, then the slowest service available on that size

            if (found)
            {
                int[] serviceLevels = null;

                bool serviceIsEnabled = CachedUserModeSettings.IsEnabled("UM_ALLOW_MULTIPLE_APEX_SERVICE_LEVELS");
                /**
                 * Default service level is 1.  if it has a locally available CrLevel, force
                 * the application service level to that value.  Most clients will leave it
                 * at 1 since they can't run faster than "4 hour."
                 */
                int diskServiceLevel = 0;
                // Unboxing a missing (null) attribute to int throws NullReferenceException, which
                // is caught here so the disk level stays 0.
                try
                {
                    diskServiceLevel = (int)diskInstance.GetAttribute("serviceLevel");
                }
                catch (System.NullReferenceException e)
                {
                    _log.LogWarn("AssignedValidDestination: fetching diskServiceLevel: {0}", e.ToString());
                }
                
                int checkSlot = DestinationMgr.Mgr.GetFulfilledLocation(dest, diskServiceLevel);
                
                bool checkFalseLocalSlot = false;
                // Uses the same slot rule as the destination search: an exact slot match, or any
                // other positive non-DPS slot when the host is asked for from another kiosk.
                if (((int)MultiheadHelper.HostSlot != slot) || MultiheadHelper.SlotNumber == MultiheadHelper.HostSlot)
                {
                    checkFalseLocalSlot = (checkSlot == slot);
                }
                else
                {
                    checkFalseLocalSlot = (checkSlot > 0) && (checkSlot != (int)MultiheadHelper.DPSSlot) && (checkSlot != (int)MultiheadHelper.SlotNumber);
                }

                if (checkFalseLocalSlot)
                {
                    // When the disk's own level already lands on the slot, only that level is
                    // tried; otherwise every level for the destination is tried in list order.
                    int[] diskCrOnly = new int[1];
                    diskCrOnly[0] = diskServiceLevel;
                    serviceLevels = diskCrOnly;
                }
                if (serviceLevels == null)
                {
                    serviceLevels = DestinationMgr.Mgr.GetServiceLevelsForDestination(dest);
                }
                Log.LogDebug("Service levels for destination = {0}", string.Join(",", Array.ConvertAll<int, string>(serviceLevels, Convert.ToString)));
                // The first level fulfilled at slot is used. If none is, found stays true even
                // though no serviceLevel or modifier was written.
                for (int i = 0; i < serviceLevels.Length; i++)
                {
                    int useService = 0;
                    if (!serviceIsEnabled) {
                        // The stored level is mapped through the disk service type unless multiple
                        // Apex service levels are enabled. For example, level 2 with Next Day
                        // Service is stored as 5.
                        useService = GetCDDVDServiceLevel(serviceLevels[i], drh);
                    } else {
                        useService = serviceLevels[i];
                    }
                    Log.LogDebug("Try service level {0}, useService {1}", serviceLevels[i],useService);
                    bool serviceFound = false;
                    if (((int)MultiheadHelper.HostSlot != slot) || MultiheadHelper.SlotNumber == MultiheadHelper.HostSlot)
                    {
                        serviceFound = (DestinationMgr.Mgr.GetFulfilledLocation(dest, serviceLevels[i]) == slot);
                    }
                    else
                    {
                        checkSlot = DestinationMgr.Mgr.GetFulfilledLocation(dest, serviceLevels[i]);
                        serviceFound = (checkSlot > 0) && (checkSlot != (int)MultiheadHelper.DPSSlot) && (checkSlot != (int)MultiheadHelper.SlotNumber);
                    }

                    Log.LogDebug("found={0}", serviceFound);
                    if (serviceFound)
                    {
                        Log.LogDebug("Setting product attribute and modifier");
                        string modifier = null;

                        // The pricing modifier is looked up with the unmapped level, while the
                        // attribute gets useService. mt is always thermal or lab by this point.
                        if (mt != null && 0 < mt.Length)
                        {
                            modifier = this.FindAcceptableModifier(this._state, dest, mt, (Velneto.PM.ServicePrints.Delivery)(serviceLevels[i]), instance);
                        }
                        Log.LogDebug("modifier {0}", modifier);

                        // Each variant replaces its existing ServiceLevel- modifier instead of
                        // adding a second one, so the product ends up with exactly one
                        // service-level modifier when the lookup returns one.
                        if (instance is ICDIndexPrintsSupport)
                        {
                            ((ICDIndexPrintsSupport)instance).IndexPrintProductSetAttribute("serviceLevel", useService);

                            if (modifier != null && 0 < modifier.Length)
                            {
                                string existingServiceLevelModifier = this.GetServiceLevelModifier(((ICDIndexPrintsSupport)instance).IndexPrintModifiers);
                                if (existingServiceLevelModifier != null)
                                {
                                    ((ICDIndexPrintsSupport)instance).IndexPrintModifiers.RemoveModifier(existingServiceLevelModifier);
                                }

                                ((ICDIndexPrintsSupport)instance).IndexPrintModifiers.AddModifier(modifier);
                            }
                        }
                        else if (instance is IDVDIndexPrintsSupport)
                        {
                            ((IDVDIndexPrintsSupport)instance).DVDIndexPrintProductSetAttribute("serviceLevel", useService);

                            if (modifier != null && 0 < modifier.Length)
                            {
                                string existingServiceLevelModifier = this.GetServiceLevelModifier(((IDVDIndexPrintsSupport)instance).DVDIndexPrintModifiers);
                                if (existingServiceLevelModifier != null)
                                {
                                    ((IDVDIndexPrintsSupport)instance).DVDIndexPrintModifiers.RemoveModifier(existingServiceLevelModifier);
                                }

                                ((IDVDIndexPrintsSupport)instance).DVDIndexPrintModifiers.AddModifier(modifier);
                            }
                        }
                        else if (instance.ProductID.Equals("DVDCover"))
                        {
                            instance.SetAttribute("serviceLevel", useService);

                            if (modifier != null && 0 < modifier.Length)
                            {
                                string existingServiceLevelModifier = this.GetServiceLevelModifier(instance.Modifiers);
                                if (existingServiceLevelModifier != null)
                                {
                                    instance.Modifiers.RemoveModifier(existingServiceLevelModifier);
                                }

                                instance.Modifiers.AddModifier(modifier);
                            }
                        }
                        break;
                    }
                }
            }

            this.Log.LogDebug("AssignedValidDestination returning {0}", found);
            return found;
        }

        private int GetCDDVDServiceLevel(int slot, DiskRoutingHelper drh)
        {
            // The argument is a service level. Levels 1 and below give 1, and higher ones are
            // mapped by the disk routing helper's ServiceLevelType text. For example, Same Day
            // Service gives 4, and an unknown text gives the same as One Hour Service, 3.
            int ret = 1;
            if (slot > 1)
            {
                switch (drh.ServiceLevelType)
                {
                    case "One Hour Service":
                        ret = 3;
                        break;
                    case "Next Day Service":
                        ret = 5;
                        break;
                    case "Same Day Service":
                        ret = 4;
                        break;
                    default:
                        ret = 3;
                        break;
                }
            }

            return ret;
        }

        protected virtual void ApplyExportDirectorySetup(IProductInstance instance, IProductItem item)
        {
            // Every instance that passes the rule gets the same export directory from the picture
            // setup settings.
            if (EvaluateProductSetupCriteria("ApplyExportDirectorySetup", instance, item))
            {
                string s = pictureExSetupSettings.LocationText;
                instance.SetAttribute("exportdirectory", s);
            }
        }


       
        protected virtual void ApplyWhiteBorderSetup(IProductInstance instance, IProductItem item)
        {
            // The lab and thermal rules are handled the same way. When either passes, the border
            // follows session global-white-border, but only if the task state allows white
            // borders. Everything else gets no border. global-white-border must hold a bool, since
            // unboxing a missing value throws.
            if (this.EvaluateProductSetupCriteria("ApplyWhiteBorderSetupLab", instance, item))
            {
                bool appBorder = (bool)SessionState["global-white-border"];
                if (_state.Contains("allows-white-border"))
                    instance.SetAttribute("hasBorder", appBorder);
                else
                    instance.SetAttribute("hasBorder", false);
            }
            else if (EvaluateProductSetupCriteria("ApplyWhiteBorderSetupThermal", instance, item))
            {
                bool appBorder = (bool)SessionState["global-white-border"];
                if (_state.Contains("allows-white-border"))
                    instance.SetAttribute("hasBorder", appBorder);
                else
                    instance.SetAttribute("hasBorder", false);
            }
            else
            {
                instance.SetAttribute("hasBorder", false);
            }
        }
        
        protected virtual void ApplyServicePrintPremiumSetup(IProductInstance instance, IProductItem item)
        {
            this.Log.LogDebug("ApplyServicePrintPremiumSetup -> enter.");

            // A premium surface is applied only when the session print option is exactly
            // Processing-KPT Premium and the product, destination and current level make a service
            // print flagged IsPremiumPrint; any other case returns without changes.
            if (this.EvaluateProductSetupCriteria("ApplyServicePrintPremiumSetup", instance, item))
            {
                string printOption = null;

                if (this.SessionState.ContainsKey("service-level-premium-print"))
                {
                    object obj = this.SessionState["service-level-premium-print"];
                    if (obj != null)
                    {
                        printOption = obj.ToString();
                    }
                }

                if ("Processing-KPT Premium" != printOption)
                {
                    this.Log.LogDebug("ApplyServicePrintPremiumSetup -> option is '{0}' not \"Processing-KPT Premium\".", printOption == null ? "NULL" : printOption);
                    return;
                }
                else
                {
                    // The level comes from ProductServiceLevel, so a product with no level is
                    // checked at -1.
                    ServicePrints.Delivery serviceLevel = this.ProductServiceLevel(instance);

                    if (!ServicePrints.ServiceLevelHelper.ProductIsServicePrint(instance.ProductID, instance.ProductDestination, serviceLevel))
                    {
                        this.Log.LogDebug("ApplyServicePrintPremiumSetup -> product: {0}, destination: {1}, service level: {2} is not a service print.", instance.ProductID, instance.ProductDestination, serviceLevel);
                        return;
                    }
                    else
                    {
                        ServicePrints.ServicePrint sp = ServicePrints.ServiceLevelHelper.GetServicePrint(instance.ProductID, instance.ProductDestination, serviceLevel);

                        if (!sp.IsPremiumPrint)
                        {
                            this.Log.LogDebug("ApplyServicePrintPremiumSetup -> product: {0}, destination: {1}, service level: {2} is not a premium service print.", instance.ProductID, instance.ProductDestination, serviceLevel);
                            return;
                        }
                        else
                        {
                            //21141 - modifier setup for PRINT_PREMIUM is for a modifier, but surface is specified in the config for service print. old fix ONLY worked for slow @ 3210/3510. Need to carry printOption through to config.
                            if (Velneto.RetailPlatform.Config.Cfg.ValueExists("ProductSetup\\PrintOption-to-MediaSurface", printOption))
                            {
                                this.Log.LogDebug("ApplyServicePrintPremiumSetup -> found the PrintOption-to-MediaSurface for {0}.", printOption);
                                // The surface comes from the print option's entry in
                                // PrintOption-to-MediaSurface; when there is no entry, neither
                                // attribute is set.
                                int mediaSurface = Velneto.RetailPlatform.Config.Cfg.GetInt("ProductSetup\\PrintOption-to-MediaSurface", printOption);
                                this.Log.LogDebug("ApplyServicePrintPremiumSetup -> surface is {0} for {1}.", mediaSurface, instance.ProductID);
                                // Each attribute write is wrapped on its own so that a failure
                                // setting mediasurface does not stop IsPremium from being set.
                                try
                                {
                                    instance.SetAttribute("mediasurface", mediaSurface);
                                }
                                catch (Exception e)
                                {
                                    this.Log.LogErr("ApplyServicePrintPremiumSetup -> tried to set the instance mediasurface attribute.{0}{1}", Environment.NewLine, e);
                                }

                                try
                                {
                                    instance.SetAttribute("IsPremium", "true");
                                }
                                catch (Exception e)
                                {
                                    this.Log.LogErr("ApplyServicePrintPremiumSetup -> tried to set the instance mediasurface attribute.{0}{1}", Environment.NewLine, e);
                                }
                            }
                        }
                    }
                }
            }

            this.Log.LogDebug("ApplyServicePrintPremiumSetup -> exit.");  
        }

        protected virtual void ApplyPrintFinishSetup(IProductInstance instance, IProductItem item)
        {
            if (EvaluateProductSetupCriteria("ApplyPrintFinishSetup", instance, item))
            {
                Log.LogDebug("ApplyPrintFinishSetup - passed evaluation of {0} with media {1}.", instance.ProductID, instance.ProductMediaType);
                // Reads lab-print-finish and lab-print-option from session-state; both must be
                // present once a destination exists, because ToString is called on them.
                string destination = instance.ProductDestination;

                // This can happen with greeting cards - probably not in other cases.
                // Usually happens because products are created but don't specify a destination
                if (destination == null || destination.Length == 0)
                {
                    Log.LogDebug("ApplyPrintFinishSetup: product has no destination, skipping");
                    return;
                }

                Log.LogDebug("Applying print finish.");
                string attr = SessionState["lab-print-finish"].ToString();
                string option = SessionState["lab-print-option"].ToString();
                int mediaSurface = 0;
                // For the CT destination the config key can combine option and finish. For
                // example, option Pro and finish Glossy looks up ProGlossy when the option has a
                // surface entry and ApplyPrintOptionSetup passes.
                if (instance.ProductDestination.Equals("CT"))
                {
                    string configString = attr;
                    if (EvaluateProductSetupCriteria("ApplyPrintOptionSetup", instance, item))
                    {
                        if (Cfg.ValueExists("ProductSetup\\PrintOption-to-MediaSurface", option))
                        {
                            configString = option + attr;
                        }
                    }
                    // The CT surface is set only if the bare finish has an entry. The combined key
                    // then falls back to 0 when it has no entry of its own.
                    if (Cfg.ValueExists("ProductSetup\\PrintFinish-to-MediaSurface", attr))
                    {
                        mediaSurface = Cfg.GetInt("ProductSetup\\PrintFinish-to-MediaSurface", configString, 0);
                        instance.SetAttribute("mediasurface", mediaSurface);
                    }
                }
                else
                {
                    // For every other destination, an option with a surface entry wins over the
                    // finish; otherwise the finish's entry is used, and when neither exists
                    // mediasurface is left unchanged.
                    if (EvaluateProductSetupCriteria("ApplyPrintOptionSetup", instance, item) && Cfg.ValueExists("ProductSetup\\PrintOption-to-MediaSurface", option))
                    {
                        mediaSurface = Cfg.GetInt("ProductSetup\\PrintOption-to-MediaSurface", option);
                        instance.SetAttribute("mediasurface", mediaSurface);
                    }
                    else
                    {
                        if (Cfg.ValueExists("ProductSetup\\PrintFinish-to-MediaSurface", attr))
                        {
                            mediaSurface = Cfg.GetInt("ProductSetup\\PrintFinish-to-MediaSurface", attr);
                            instance.SetAttribute("mediasurface", mediaSurface);
                        }
                    }
                }
            }
        }

        protected virtual void ApplyThermalPrintFinishSetup(IProductInstance instance, IProductItem item)
        {
            
            this.Log.LogDebug("ApplyThermalPrintFinishSetup - product {0}, media type {1}.",instance.ProductID, instance.ProductMediaType);
            if (EvaluateProductSetupCriteria("ApplyThermalPrintFinishSetup", instance, item))
            {
                string destination = instance.ProductDestination;

                // This can happen with greeting cards - probably not in other cases.
                // Usually happens because products are created but don't specify a destination
                if (destination == null || destination.Length == 0)
                {
                    Log.LogDebug("ApplyThermalPrintFinishSetup: product has no destination, skipping");
                    return;
                }

                Log.LogDebug("Applying thermal print finish.");
                // The session's thermal finish is used when present, and Glossy otherwise.
                string attr = "Glossy"; // Default finish, in case it is not set.
                if (SessionState.Contains("thermal-print-finish"))
                {
                    attr = SessionState["thermal-print-finish"].ToString();
                }

                // Level 1 is assumed until a serviceLevel is set, which is what the first pass
                // from ApplyProductAttributes sees.
                int servLevel = 1; // In case the product has not yet been assigned a delivery service setting
                object obj = null;
                if (!(instance is IMultiPageProductInstance2))
                {
                    obj = instance.GetAttribute("serviceLevel");
                }
                else
                {
                    obj = ((IMultiPageProductInstance2)instance).GetGlobalAttribute("serviceLevel");
                }
                if (obj != null)
                {
                    servLevel = (int)obj;
                }

                this.Log.LogDebug("dest {0} servicelevel {1} finish {2}",destination, servLevel, attr);
                
                // Finish support is looked up per destination and level through
                // DestinationCanDoFinish.
                if (!this.DestinationCanDoFinish(destination, servLevel, attr))
                {
                    // Note, we changed to this because Glossy has to work all the time as is fixes all the defects,
                    // it should be used in preference to Satin all the time.
                    this.Log.LogWarn("ApplyThermalPrintFinishSetup: {0} at SL {1} can not do finish {2} -- checking fallback choices", destination, servLevel, attr);
                    // Fallbacks are tried in this order; if neither Glossy nor Satin is supported,
                    // the unsupported choice is kept and its surface mapping still applies.
                    string[] trydest = { "Glossy", "Satin" };
                    foreach (string tr in trydest)
                    {
                        if (DestinationCanDoFinish(destination, servLevel, tr))
                        {
                            this.Log.LogWarn("ApplyThermalPrintFinishSetup: fallback finish {0} is available", tr);
                            attr = tr;
                            break;
                        }
                    }
                }

                // Without a ThermalPrintFinish-to-MediaSurface entry for the finish, mediasurface
                // is left unchanged. Multi-page instances are written through SetGlobalAttribute.
                if (Cfg.ValueExists("ProductSetup\\ThermalPrintFinish-to-MediaSurface", attr))
                {
                    int test = Cfg.GetInt("ProductSetup\\ThermalPrintFinish-to-MediaSurface", attr);

                    if (!(instance is IMultiPageProductInstance2))
                    {
                        instance.SetAttribute("mediasurface", test);
                    }
                    else
                    {
                        ((IMultiPageProductInstance2)instance).SetGlobalAttribute("mediasurface", test);
                    }     
                }
            }
        }

        protected virtual void ApplyPrintOptionSetup(IProductInstance instance, IProductItem item)
        {
            if (EvaluateProductSetupCriteria("ApplyPrintOptionSetup", instance, item))
            {
                string option = SessionState["lab-print-option"].ToString();
                // session-state must contain lab-print-option. An option with no mapping, or an
                // empty one, adds no modifier.
                string modifier = Velneto.RetailPlatform.Config.Cfg.GetString("ProductSetup\\PrintOption-to-Modifier", option);
                if ((null != modifier) && (0 < modifier.Length))
                {
                    instance.Modifiers.AddModifier(modifier);
                }
            }
        }

        protected virtual void ApplyPrintScanSourceSetup(IProductInstance instance, IProductItem item)
        {
            if (EvaluateProductSetupCriteria("ApplyPrintScanSourceSetup", instance, item))
            {
                // Scanned sources get both an input and an output attribute modifier together.
                instance.Modifiers.AddModifier("InputAttribute-scanned");
                instance.Modifiers.AddModifier("OutputAttribute-thermal");
            }
        }
        
        protected virtual void ApplyInternetSourceSetup(IProductInstance instance, IProductItem item)
        {
            if (this.EvaluateProductSetupCriteria("ApplyInternetSourceSetup", instance, item))
            {
                instance.Modifiers.AddModifier("InputAttribute-Internet");
            }
        }
        
        protected virtual void ApplyBatchPrintScannerSourceSetup(IProductInstance instance, IProductItem item)
        {
            // The two rule sections are independent, so both can pass and call AddModifier twice
            // with the same name.
            if (EvaluateProductSetupCriteria("ApplyBatchScannerSourceSetup", instance, item))
            {
                instance.Modifiers.AddModifier("InputAttribute-batchScanned");
            }

            if (EvaluateProductSetupCriteria("ApplyBatchScannerSourceSetup2", instance, item))
            {
                instance.Modifiers.AddModifier("InputAttribute-batchScanned");
            }
        }

        protected virtual void ApplyBackprintStringSetup(IProductInstance instance)
        {
            if (EvaluateProductSetupCriteria("ApplyBackprintStringSetup", instance, null))
            {
                string filename = "";

                // Only the first item's source file name is used; missing items, sources or names
                // leave it empty.
                IProductItem[] items = instance.GetProductItems();
                if (items != null && items.Length > 0)
                {
                    IProductItem item = items[0];
                    IInputSource iSource = item.InputSource;
                    if (iSource != null)
                    {
                        ISource source = iSource.Source;
                        if (source != null)
                        {
                            if (source.OriginalFileName != null)
                            {
                                filename = source.OriginalFileName;
                            }
                        }
                    }
                }			

                // Built as the customerId, then a space and the shortened file name when there is
                // one. For example, customer C123 with Beach_Sunset.JPG gives C123 beach_su. A
                // null customerId starts the builder empty.
                StringBuilder backprint = new StringBuilder((string)ShoppingCart.GetCustomerAttribute("customerId"));

                bool includeOriginalFileName = (filename.Length != 0);

                if (includeOriginalFileName)
                {
                    backprint.Append(" ");
                    filename = this.getTruncFilename(filename);
                    backprint.Append(filename);
                }

                instance.BackPrintLines = new string[] { backprint.ToString() };
            }
        }

        protected virtual void ApplyServiceLevelSetup(IProductInstance instance, IProductItem item)
        {
            this.Log.LogDebug("ApplyServiceLevelSetup -> Enter. Product '{0}' with destination '{1}'.", instance.ProductID, instance.ProductDestination);
            
            // Make sure the instance doesn't have a service level.  If it does, just get out.

            object test = null;
            
            // An existing serviceLevel is never overwritten. Routing code relies on this, because
            // the level it set stays when this step runs again.
            try
            {
                test = instance.GetAttribute("serviceLevel");
                
                if (test != null)
                {
                    this.Log.LogDebug("ApplyServiceLevelSetup -> Exit. Instance already has service level '{0}' applied .", test.ToString());
                    return;
                }
            }
            catch (Exception e)
            {
                // Continue on.
                this._log.LogInfo("No service level attribute available.  Continuing as none was set.  {0}", e.ToString());
            }

            // -1 marks no level chosen. The sources are tried in order: the service print's
            // delivery, the task's service-type, the duplex or wide-format setting for multi-media
            // tasks, and finally the first level from 1 to 6 that the destination can fulfil.
            Velneto.PM.ServicePrints.Delivery svcLevel = (Velneto.PM.ServicePrints.Delivery)(-1);;

            // If it's a service print task, make sure the service level does not change and get it.
            if(this.EvaluateProductSetupCriteria("ApplyServicePrintSetupState", instance, item))
            {
                // A service print's delivery is kept only if the destination can be fulfilled at
                // it; a location of -1 means it cannot, so -1 is restored.
                this.Log.LogDebug("ApplyServiceLevelSetup -> Service print task.");

                try
                {
                    svcLevel = ServicePrints.ServiceLevelHelper.ServicePrintDelivery(_state);
                    this.Log.LogDebug("ApplyServiceLevelSetup -> ServicePrintDelivery(_state) returned {0}", svcLevel);

                    if (DestinationMgr.Mgr.GetFulfilledLocation(instance.ProductDestination, (int)svcLevel) == -1)
                    {
                        this.Log.LogWarn("ApplyServiceLevelSetup: {0}: {1} not available at the service print's service level {2}",
                            instance.ProductID, instance.ProductDestination, svcLevel);
                        svcLevel = (ServicePrints.Delivery)(-1);
                    }
                }
                catch (Exception e)
                {
                    this.Log.LogErr("ApplyServiceLevelSetup -> Exception working with a service print in session. Product '{0}'.\n{1}", instance.ProductID, e.ToString());
                    svcLevel = (ServicePrints.Delivery)(-1);
                }
            }

            // Runs only when the service print gave no usable level.
            if (((ServicePrints.Delivery)(-1) == svcLevel) && this.EvaluateProductSetupCriteria("ApplyServiceLevelSetup", instance, item))
            {
                this.Log.LogDebug("ApplyServiceLevelSetup -> Service level task.");

                try
                {
                    // service-type is converted with Convert.ToInt32 and dropped when the
                    // destination cannot be fulfilled at it. Dropping it sets objAppServiceLevel
                    // to null, which lets the media-type branch run.
                    object objAppServiceLevel = _state["service-type"];	// Will be null unless set in task setup

                    if (objAppServiceLevel != null)
                    {
                        int appServiceLevel = Convert.ToInt32(objAppServiceLevel);

                        if (DestinationMgr.Mgr.GetFulfilledLocation(instance.ProductDestination, appServiceLevel) != -1)
                        {
                            svcLevel = (ServicePrints.Delivery)appServiceLevel;
                        }
                        else
                        {
                            this.Log.LogWarn("ApplyServiceLevelSetup: Destination {0} not available at app's service-type service level of {1}. Setting objAppServiceLevel=null and falling through to next check.", instance.ProductDestination, appServiceLevel);
                            objAppServiceLevel = null;
                        }
                    }

                    // Must use media type if available
                    try
                    {
                        // The media-type branch runs only when service-type was missing or
                        // unusable, and only for tasks listing more than one media type.
                        if (_state.Contains("media-type") && objAppServiceLevel == null)
                        {
                            string mt = (string)_state["media-type"];

                            string[] mts = mt.Split(',');
                            if (mts.Length > 1)
                            {
                                this.Log.LogInfo("ApplyServiceLevelSetup: Multiple media type application: {0}", mt);

                                // Destination properties are loaded through the shared factory and
                                // filtered to this destination's MediaType row; the first matching
                                // row decides between laser and inkjet.
                                IRowCollection dpc = (IRowCollection)BOFactory.GetBO("ProductDestinationPropertyCollection", true);
                                dpc.GetRows(true);

                                IRow[] dpcMed = dpc.FindRows(
                                    "[destination]='" + instance.ProductDestination + "'" + 
                                    " and [propertyname]='MediaType'");

                                if (dpcMed.Length < 1)
                                {
                                    this.Log.LogErr("ApplyServiceLevelSetup: dest={0} has no MediaType row", instance.ProductDestination);
                                }
                                else
                                {
                                    string thermOrLab = ((string)dpcMed[0]["propertyvalue"]).ToLower();

                                    this.Log.LogInfo("ApplyServiceLevelSetup: Destination: {0} Media Type: {1}", instance.ProductDestination, thermOrLab);
                                    // A laser destination with the duplex enabler takes the duplex
                                    // helper's service type, and unknown text falls back to
                                    // OneHour. Unlike the earlier sources, this level is not
                                    // checked against the destination.
                                    if (thermOrLab.Equals("laser") && EnablerManager.IsDeviceEnabled(APEX_DUPLEX_ENABLER))
                                    {
                                        switch (DuplexHelper.Instance.ServiceLevelType)
                                        {
                                            case "One Hour Service":
                                                svcLevel = ServicePrints.Delivery.OneHour;
                                                break;
                                            case "Next Day Service":
                                                svcLevel = ServicePrints.Delivery.NextDay;
                                                break;
                                            case "Same Day Service":
                                                svcLevel = ServicePrints.Delivery.SameDay;
                                                break;
                                            default:
                                                svcLevel = ServicePrints.Delivery.OneHour;
                                                break;
                                        }
                                    }
                                    else if (thermOrLab.Equals("inkjet") && EnablerManager.IsDeviceEnabled(APEX_POSTER_ENABLER))
                                    {
                                        // An inkjet destination with the poster enabler maps the
                                        // wide-format service type the same way, with OneHour as
                                        // the fallback.
                                        switch (Velneto.PM.AppObjects.BtcSettings.Instance.WideFormatServiceLevelType)
                                        {
                                            case "One Hour Service":
                                                svcLevel = ServicePrints.Delivery.OneHour;
                                                break;
                                            case "Next Day Service":
                                                svcLevel = ServicePrints.Delivery.NextDay;
                                                break;
                                            case "Same Day Service":
                                                svcLevel = ServicePrints.Delivery.SameDay;
                                                break;
                                            default:
                                                svcLevel = ServicePrints.Delivery.OneHour;
                                                break;
                                        }
                                    }
                                }

                                dpc.Dispose();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        this.Log.LogErr("ApplyServiceLevelSetup -> Exception working with a media-type/service level. Product '{0}'.\n{1}", instance.ProductID, e.ToString());
                    }                    
                }
                catch (Exception e)
                {
                    this.Log.LogErr("ApplyServiceLevelSetup -> Exception working with a service level. Product '{0}'.\n{1}", instance.ProductID, e.ToString());
                    svcLevel = (ServicePrints.Delivery)(-1);
                }
            }
            // Fallback: the first level from 1 to 6 that the destination can fulfil is used. If
            // none can be fulfilled, the instance gets no serviceLevel.
            if (-1 == (int)svcLevel)
            {
                Log.LogWarn("ApplyServiceLevelSetup: couldn't find an acceptable service level, in desperation we'll check service levels 1-6");
                for (ServicePrints.Delivery i = (ServicePrints.Delivery)1; (int)i <= 6; i = (ServicePrints.Delivery)((int)i + 1))
                {
                    if (DestinationMgr.Mgr.GetFulfilledLocation(instance.ProductDestination, (int)i) != -1)
                    {
                        Log.LogWarn("ApplyServiceLevelSetup: first acceptable service level we found was {0} ({1})", i, (int)i);
                        svcLevel = i;
                        break;
                    }
                }
            }
            if (-1 != (int)svcLevel)
            {
                // Multi-page instances get the level as a global attribute, matching where
                // ProductServiceLevel and the pricing step read it.
                if (!(instance is IMultiPageProductInstance2))
                {
                    instance.SetAttribute("serviceLevel", (int)svcLevel);
                }
                else
                {
                    ((IMultiPageProductInstance2)instance).SetGlobalAttribute("serviceLevel", (int)svcLevel);
                }
                this.Log.LogInfo("ApplyServiceLevelSetup -> Product '{0}' with destination '{1}' has service level of '{2}'.", instance.ProductID, instance.ProductDestination, (int)svcLevel);
            }
            
            this.Log.LogDebug("ApplyServiceLevelSetup -> Exit. Service level '{0}' applied to '{1}' with destination '{2}'.", ((int)svcLevel).ToString(), instance.ProductID, instance.ProductDestination);
        }

        protected virtual void ApplyServiceLevelPricing(IProductInstance instance, IProductItem item)
        {
            Log.LogDebug("ApplyServiceLevelPricing -> Enter.\nProduct ID: '{0}'\nMedia Type: '{1}'\nDestination: '{2}'", instance.ProductID, instance.ProductMediaType, instance.ProductDestination);

            // Reads the level the same way ProductServiceLevel does; a missing or uncastable
            // attribute gives -1 and no pricing modifier.
            Velneto.PM.ServicePrints.Delivery svcLevel = (Velneto.PM.ServicePrints.Delivery)(-1);
            try
            {
                object obj = null;
                if (!(instance is IMultiPageProductInstance2))
                {
                    obj = instance.GetAttribute("serviceLevel");
                }
                else
                {
                    obj = ((IMultiPageProductInstance2)instance).GetGlobalAttribute("serviceLevel");
                }
                if (obj != null)
                    svcLevel = (Velneto.PM.ServicePrints.Delivery)((int)obj);
            }
            catch (Exception e)
            {
                this.Log.LogErr("ApplyServiceLevelPricing -> Exception casting service level object.\n{0}", e.ToString());
                svcLevel = (Velneto.PM.ServicePrints.Delivery)(-1);
            }

            this.Log.LogDebug("ApplyServiceLevelPricing -> Service level is '{0}'", svcLevel.ToString());

            if (-1 != (int)svcLevel)
            {
                // Sets the static configuration base on ServiceLevelHelper before each lookup.
                Velneto.PM.ServicePrints.ServiceLevelHelper.ProductSetupConfigBase = "ProductSetup";
                string ipcModifier = "";

                // If it's a service print task, set up pricing based on the service print fields in the catalog UI
                if(this.EvaluateProductSetupCriteria("ApplyServicePrintSetupState", instance, item))
                {
                    this.Log.LogDebug("ApplyServiceLevelPricing -> This task is for a service print.");

                    // Is this instance the service print? If so, get the modifier for the current service level. Otherwise, 
                    // get the modifier for the associated modifier setup in the CA UI.
                    if(Velneto.PM.ServicePrints.ServiceLevelHelper.ProductIsServicePrint(instance.ProductID, instance.ProductMediaType, svcLevel, _state))
                    {
                        // When the instance itself is the service print, its pricing modifier
                        // comes from the service print settings. Every other case asks
                        // FindAcceptableModifier, which checks the modifier against the product.
                        this.Log.LogDebug("ApplyServiceLevelPricing -> The current product is the service print.");
                        ipcModifier = Velneto.PM.ServicePrints.ServiceLevelHelper.PricingModifierForServicePrint(_state);
                    }
                    else
                    {
                        this.Log.LogDebug("ApplyServiceLevelPricing -> The current product is NOT the service print.");

                        ipcModifier = this.FindAcceptableModifier(_state, instance.ProductDestination, instance.ProductMediaType, svcLevel, instance);
                    }
                }
                else
                {
                    this.Log.LogDebug("ApplyServiceLevelPricing -> This task is NOT for a service print.");
                    ipcModifier = this.FindAcceptableModifier(_state, instance.ProductDestination, instance.ProductMediaType, svcLevel, instance);
                }

                // An empty result leaves the existing modifiers alone. A non-empty one replaces
                // the first ServiceLevel- modifier on single-page instances or is set globally on
                // multi-page ones.
                if ((null != ipcModifier) && (0 < ipcModifier.Length))
                {
                    this.Log.LogDebug("ApplyServiceLevelPricing -> Adding modifier '{0}'", ipcModifier);
                    if (!(instance is IMultiPageProductInstance2))
                    {
                        string match = GetServiceLevelModifier(instance.Modifiers);
                        if (match != null)
                            instance.Modifiers.RemoveModifier(match);
                        instance.Modifiers.AddModifier(ipcModifier);
                    }
                    else
                    {
                        ((IMultiPageProductInstance2)instance).SetModifierGlobally(ipcModifier);
                    }

                }
                else
                {
                    this.Log.LogDebug("ApplyServiceLevelPricing -> No modifier added.");
                }
            }
            else
            {
                this.Log.LogDebug("ApplyServiceLevelPricing -> No service level for this product, no pricing modifier applied.");
            }
      

            this.Log.LogDebug("ApplyServiceLevelPricing -> Exit.");
        }
        

        protected virtual void ApplyMyGreetingCardPricing(IProductInstance instance, IProductItem item)
        {
            if (this.EvaluateProductSetupCriteria("ApplyMyGreetingCardPricing", instance, item))
            {
                // VendorID from the task state becomes a pricing modifier when the greetings
                // helper accepts that vendor and the value is non-empty.
                if (_state.Contains("VendorID"))
                {
                    MyGreetingsHelper mh = new MyGreetingsHelper();
                    if (mh.UseVendorModifier((string)_state["VendorID"]))
                    {
                    
                        string vendorMod = (string)_state["VendorID"];
                        if ((null != vendorMod) && (0 < vendorMod.Length))
                        {
                            Log.LogInfo("ApplyMyGreetingPricing -> Adding modifier '{0}'", vendorMod);
                            if (!(instance is IMultiPageProductInstance2))
                            {
                                instance.Modifiers.AddModifier(vendorMod);
                            }
                            else
                            {
                                ((IMultiPageProductInstance2)instance).SetModifierGlobally(vendorMod);
                            }
                        }
                    }                    
                }
            }
        }

        protected virtual void ApplyMattePricing(IProductInstance instance, IProductItem item)
        {
            if (this.EvaluateProductSetupCriteria("ApplyMattePricing", instance, item))
            {
            this.Log.LogInfo("ApplyMattePricing -> Adding modifier '{0}'", "OutputAttribute-MatteFinish");
            // Instances that pass the rule always get the matte finish modifier, with no session
            // input involved.
            instance.Modifiers.AddModifier("OutputAttribute-MatteFinish");
            }
        }

        // New coding for skipping to next service level if the modifier needed is not valid for that instance product ID
        protected virtual string FindAcceptableModifier(State state, string destination, string mediaType, Delivery serviceLevel, IProductInstance instance)
        {
            // Returns the pricing modifier for the destination, media type and level, checked
            // against the product. An empty string means none. The instance's existing
            // ServiceLevel- modifier is removed during the check and put back before returning.
            string result = "";

            if (destination != null)
            {
                result = ServiceLevelHelper.PricingModifierForProduct(state, destination, mediaType, serviceLevel);

                if ((null != result) && (0 < result.Length))
                {
                    IModifierCollection instMod = null;
                    string match = null;
                    // If the instance has no modifier collection, for example when it has no
                    // images, an empty collection is used so the validity check can still run.
                    try
                    {
                        instMod = instance.Modifiers;
                        match = this.GetServiceLevelModifier(instMod);
                        if (match != null)
                        {
                            instMod.RemoveModifier(match);
                        }
                    }
                    catch
                    {
                        instMod = new ModifierCollection();
                        Log.LogWarn("No instance Modifer - maybe cause no images");
                    }

                    string productid = instance.ProductID;
                    // A destination different from the instance's means the caller is pricing a CD
                    // or DVD index print. The disk's own ServiceLevel- modifier is restored, and
                    // the check moves to the index print's modifiers, product ID and destination.
                    string baseProdID = instance.BaseProductID;
                    // Switch to context of the index print or cover sheet if this instance is for whole CD/DVD
                    if (destination != instance.ProductDestination)
                    {
                        if (instance is ICDIndexPrintsSupport)
                        {
                            ICDIndexPrintsSupport idips = (instance as ICDIndexPrintsSupport);
                            if (match != null)
                            {
                                instMod.AddModifier(match);
                            }
                            instMod = idips.IndexPrintModifiers;
                            match = this.GetServiceLevelModifier(instMod);
                            if (match != null)
                            {
                                instMod.RemoveModifier(match);
                            }
                            productid = idips.IndexPrintsProductID;
                            destination = idips.IndexPrintsProductDestination;
                        }
                        else if (instance is IDVDIndexPrintsSupport)
                        {
                            IDVDIndexPrintsSupport idips = (instance as IDVDIndexPrintsSupport);
                            if (match != null)
                            {
                                instMod.AddModifier(match);
                            }
                            instMod = idips.DVDIndexPrintModifiers;
                            match = this.GetServiceLevelModifier(instMod);
                            if (match != null)
                            {
                                instMod.RemoveModifier(match);
                            }
                            productid = idips.DVDIndexPrintsProductID;
                            destination = idips.DVDIndexPrintsProductDestination;
                        }
                        else
                        {
                            this.Log.LogErr("FindAcceptableModifier: destination {0} != instance.ProductDestination {1}, but instance is not a CD/DVD. Confused!", destination, instance.ProductDestination);
                        }
                    }

                    // Example: ServiceLevel-BTC5 invalid for the product falls back to
                    // ServiceLevel-BTC, checked against the instance's own modifiers and IDs; if
                    // that also fails the result is empty. Other invalid modifiers are returned
                    // unchanged after the warning.
                    if (!(this.CanAppendModifier(result, instMod, productid, baseProdID, destination)))
                    {
                        this.Log.LogWarn("Can't append modifier {0} to {1} at {2}", result, instance.ProductID, instance.ProductDestination);
                        bool rv = false;
                        if ("ServiceLevel-BTC5" == result || "ServiceLevel-BTC2" == result)
                        {
                            result = "ServiceLevel-BTC";
                            rv = this.CanAppendModifier(instance, result);
                            this.Log.LogWarn("Tried {0}, {1}", result, rv);
                        }
                        if (!rv)
                        {
                            if ("ServiceLevel-BTC" == result)
                            {
                                result = "";
                                this.Log.LogWarn("Falling back to no modifier");
                            }
                        }
                    }
                    // Puts back the ServiceLevel- modifier removed above, on whichever collection
                    // is current.
                    if (match != null)
                    {
                        instMod.AddModifier(match);
                    }
                }
            }

            return result;
        }

        private string GetServiceLevelModifier(IModifierCollection modColl)
        {
            string result = null;
            // Returns the first modifier whose name starts with ServiceLevel-, compared
            // case-sensitively, or null when there is none.
            foreach (string match in modColl)
            {
                if (match.StartsWith("ServiceLevel-"))
                {
                    result = match;
                    break;
                }
            }
            return result;
        }



        protected virtual bool DestinationCanDoFinish(string dest, int serviceLevel, string finishChoice)
        {
            bool finishValid = false;

            // The finish name becomes a service-level field name, so Glossy looks up GlossyFinish
            // for this destination and level.
            string finishChoiceNorm = finishChoice + "Finish";
            object dbObjectFinishType = DestinationMgr.Mgr.GetServiceLevelField(serviceLevel, dest, finishChoiceNorm);

            // Null or DBNull means the destination does not support the finish; any other value is
            // unboxed as a bool.
            if ((dbObjectFinishType != null) && (System.DBNull.Value != dbObjectFinishType))
            { 
                finishValid = (Boolean)dbObjectFinishType;
            }

            return finishValid;
        }

        protected DiskRoutingHelper DRH
        {
            get
            {
                // Created on first use and reused by every routing call on this helper.
                if (_drh == null)
                    _drh = new DiskRoutingHelper();
                return _drh;
            }
        }

        private DiskRoutingHelper _drh = null;
    }
}
