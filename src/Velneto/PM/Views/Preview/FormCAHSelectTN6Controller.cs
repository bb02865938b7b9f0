/*
 * Drives the thumbnail selection screen for a list of CreateAtHomeProject entries, working on a
 * list it reads from and writes back to the shared UI state under "create-at-home-information". On
 * the first entry into the form, CheckDestinations picks a destination and service levels for each
 * project and marks it Produceable. Setting a quantity, or opening a project in the "CAHPreview"
 * form, adds or removes the matching product instance in the session's MIKE object; returning from
 * preview restores the copy count from that object. Pricing comes from a lazily fetched
 * PricingHelper, and most enlargement and video members of the base controller are switched off.
 */
namespace Velneto.PM.Views.Preview
{
    using Velneto.PM.AppObjects;
    using Velneto.PM.Common.Session;
    using Velneto.PM.MIKEObjects;
    using Velneto.RetailPlatform.DestinationSupport;
    using Velneto.RetailPlatform.Device;
    using Velneto.RetailPlatform.RalteVan;
    using Velneto.RetailPlatform.GreetingCard;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Imaging.Transforms;
    using Velneto.RetailPlatform.Input;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.OrderConverterInterfaces;
    using Velneto.RetailPlatform.PhotoBook;
    using Velneto.RetailPlatform.ProductSupport;
    using Velneto.RetailPlatform.ShoppingCart;
    using Velneto.RetailPlatform.SpecialtyProduct.Common;
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    /// <summary>
    /// Each public index parameter refers to a position in _CAHFileList, so it must lie within 0 to
    /// Count - 1 or the ArrayList indexer throws.
    /// </summary>
    [CLSCompliant(false)]
    public class FormCAHSelectTN6Controller : FormBatchSelectTN6Controller, FormBatchSelectTN6.IController, FormBatchSelectTN6.IController4, FormBatchSelectTN6.IController3, FormBatchSelectTN6.IController6, ThumbnailCache.ISupplyRenderables, IProvideInitialAndIncrementQuantities
    {
        // Fields
        private PricingHelper _pricingHelper;
        /// <summary>
        /// Holds CreateAtHomeProject items. EnteringForm replaces it with the list stored in state
        /// under "create-at-home-information", and HandleAction and EditThumbnailClicked write it
        /// back.
        /// </summary>
        private ArrayList _CAHFileList = new ArrayList();
        /// <summary>
        /// Assigned in EnteringForm from the session's "session-state" business object.
        /// </summary>
        private Hashtable _sessionstate;
        /// <summary>
        /// The session's MIKE business object, set in EnteringForm; product instances are created,
        /// found and removed through it.
        /// </summary>
        private MIKE _mike;
        /// <summary>
        /// Starts as "product" and is only read and written through WhatToRender.
        /// </summary>
        private string _whatToRender = "product";

        // Methods
        public FormCAHSelectTN6Controller(Navigator navigator)
            : base(navigator)
        {
            // _logger belongs to the base class; each controller gives it its own name.
            _logger = new LoggingHelper("FormCAHSelectTN6Controller");
        }

        /// <summary>
        /// For each project with a ProductID, walks the enabled destinations in the order
        /// DestinationMgr returns them and stops at the first one that has at least one usable
        /// fulfilment location. That project then gets its service levels, their display keys, its
        /// destination list and Produceable = true. A project with no ProductID, or with no
        /// matching destination, keeps its current values.
        /// </summary>
        private void CheckDestinations()
        {
            string productName = "";
            string[] productDestination = null;
            string mediaType = "";
            // The state must hold "destinations-excluded", or ToString throws before any project
            // is checked. The value is a comma-separated list, so "A,B" excludes destinations A
            // and B; it is compared with exact, case-sensitive string matching.
            string destinationExcluded = base.State["destinations-excluded"].ToString();
            List<string> eliminatedDestinations = new List<string>(destinationExcluded.Split(','));
            StringCollection destinationsAvailable = new StringCollection();
            DestinationMgr mgr = DestinationMgr.Mgr;  
          
            // Fills destinationsAvailable with the enabled destinations; it is read only once for
            // all projects.
            mgr.DestinationEnabled(out destinationsAvailable);
            // A fresh SortedList is made per project, so location choices never carry over from
            // one project to the next.
            for (int i = 0; i < this._CAHFileList.Count; i++)
            {
                SortedList<int, int> validLocationsandSLs = new SortedList<int, int>();
                productName = ((CreateAtHomeProject)_CAHFileList[i]).ProductID;
                if ((productName != null) && (productName.Length != 0))
                {
                    // An exception for one project is logged at the catch below and the loop goes
                    // on with the next project, which leaves that project unchanged.
                    try 
                    {
                        this._logger.LogInfo("checking destinations for product \"{0}\". ", productName);

                        foreach (string destination in destinationsAvailable)
                        {
                            // When "output-immediacy" is present and equals "Hub" exactly, only
                            // the "HUB" destination is kept. In every other case, including a
                            // missing or null entry, "HUB" is skipped and the rest are kept.
                            if (!eliminatedDestinations.Contains(destination))
                            {
                                if(base.State.Contains("output-immediacy") && base.State["output-immediacy"] != null)
                                {
                                    if (!base.State["output-immediacy"].ToString().Equals("Hub"))
                                    {
                                        if (destination.Equals("HUB"))
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        if (!destination.Equals("HUB"))
                                        {
                                            continue;
                                        }
                                    }

                                }
                                else
                                {
                                    if (destination.Equals("HUB"))
                                    {
                                        continue;
                                    }
                                }

                                // Each destination's MediaType property selects which product
                                // destinations the product support manager is asked about.
                                mediaType = mgr.GetPropertyForDestination(destination, "MediaType");
                                productDestination = null;
                                // First asks with the flag set to true, which the log labels the
                                // BTC result. Only a null or empty answer leads to the second
                                // query with false, which the log labels local.
                                ProductSupportMgr.Mgr.GetProductDestinationsAvailable(productName, mediaType, true, out productDestination);
                                if (productDestination  != null && productDestination.Length  > 0)
                                {
                                    this._logger.LogInfo("BTC result for product \"{0}\" on media= {1} was {2}", productName, mediaType, productDestination[0]);
                                }
                                else 
                                {
                                    this._logger.LogInfo("BTC result for product \"{0}\" on media= {1} was null", productName,mediaType);
                                }
                                if (productDestination == null || (productDestination != null && productDestination.Length == 0))
                                {                                  
                                    ProductSupportMgr.Mgr.GetProductDestinationsAvailable(productName, mediaType, false, out productDestination);
                                    if (productDestination != null && productDestination.Length > 0)
                                    {
                                        this._logger.LogInfo("Local result for product \"{0}\" on media= {1} was {2}", productName, mediaType, productDestination[0]);
                                    }
                                    else
                                    {
                                        this._logger.LogInfo("Local result for product \"{0}\" on media= {1} was null", productName, mediaType);
                                    }

                                }
                               

                                // Only the first entry of productDestination is used to look up
                                // service levels and locations, but the whole array is stored on
                                // the project.
                                if ((productDestination != null) && (productDestination.Length != 0))
                                {
                                    
                                    int[] serviceLevels = mgr.GetServiceLevelsForDestination(productDestination[0]);
                                    for (int k = 0; k < serviceLevels.Length; k++)
                                    {
                                        // A service level counts only if its MaxPrintWidth is
                                        // above zero. For the "HUB" destination every service
                                        // level counts, whatever its width.
                                        double retVal = (double) mgr.GetServiceLevelField(serviceLevels[k], productDestination[0], "MaxPrintWidth");
                                        if ((retVal > 0.0) || productDestination[0].ToString().Equals("HUB"))
                                        {
                                            this._logger.LogInfo("found valid pageSize for destination = {0} and service level= {1}", productDestination[0], serviceLevels[k]);
                                            // The result -1 means no fulfilment location. The
                                            // first service level seen for a location wins, so if
                                            // levels 3 and 5 both map to location 2, only 3 is
                                            // kept.
                                            int fulfilllocation = mgr.GetFulfilledLocation(productDestination[0], serviceLevels[k]);
                                            if (fulfilllocation != -1 && !validLocationsandSLs.ContainsKey(fulfilllocation))
                                            {
                                                validLocationsandSLs.Add(fulfilllocation, serviceLevels[k]);
                                            }

                                        }
                                    }

                                    // With no usable location the loop moves on to the next
                                    // destination rather than marking the project unproduceable.
                                    if (validLocationsandSLs.Count == 0)
                                    {
                                        continue;
                                    }

                                    //lets store the service levels in a tagged array
                                    int[] productService = new int[validLocationsandSLs.Count];
                                    // The SortedList iterates in ascending location order, so both
                                    // arrays follow location numbers. For locations {4:7, 1:2}
                                    // this gives productService = [2, 7], and the level for
                                    // location 1 becomes the default selection.
                                    String[] productServiceKeys = new String[validLocationsandSLs.Count];
                                    int nextindex = 0;
                                    foreach (KeyValuePair<int,int> location_SL in validLocationsandSLs)
                                    {
                                        productService[nextindex] = location_SL.Value;
                                        int locationTobeChecked = location_SL.Key;
                                        string tag = null;
                                            
                                        //register fallback distinctions
                                        // In the case that CS, CS3, REALLIA, some printers on MWIL are available to be picked
                                        // as product fulfillers, we change them from hard coded English text to global key.
                                        if ((locationTobeChecked == MultiHeadSettingHelper.Instance.DPSHostSlotNumber) || (locationTobeChecked == MultiHeadSettingHelper.Instance.HostSlotNumber))
                                        {
                                            // Locations that match either host slot number take
                                            // their key from the BTC settings for this media type
                                            // and service level. Other locations get a fixed key
                                            // chosen by whether the destination is "HUB".
                                            tag = BtcSettings.Instance.BTCServiceLevelStringTag(mediaType, location_SL.Value);
                                        }
                                        else
                                        {
                                            if (productDestination[0].ToString().Equals("HUB"))
                                            {
                                                tag = "MenuItem.multi-day-service-hub";

                                            }
                                            else
                                            {
                                                tag = "MenuItem.[digi-prints-minutes]";

                                            }
                                        }

                                        this._logger.LogInfo("storing service level key = {0} ", tag);                                        
                                        productServiceKeys[nextindex] = tag;
                                        nextindex++;
                                    }
                                    ((CreateAtHomeProject)this._CAHFileList[i]).ProductService = productService;
                                    ((CreateAtHomeProject)this._CAHFileList[i]).ProductServiceSelected = productService[0];
                                    ((CreateAtHomeProject)this._CAHFileList[i]).ProductServiceKeys = productServiceKeys;
                                    ((CreateAtHomeProject)this._CAHFileList[i]).ProductDestination = productDestination;
                                    ((CreateAtHomeProject)this._CAHFileList[i]).Produceable = true;
                                    // Leaves the destination loop once a destination has been
                                    // accepted, so later destinations are never checked for this
                                    // project.
                                    break;

                                }
                            }
                        }


                    }
                    catch (Exception e)
                    {
                        // The exception is only logged. The project keeps whatever values it had,
                        // so it stays unproduceable unless it was set earlier.
                        this._logger.LogErr("Exception while checking destinations for product \"{0}\". {1}"
                            , productName, e.ToString());
                    }
                }
            }

        }

        /// <summary>
        /// Returns true, with display strings in levels, only for a produceable project that has
        /// more than one service level key. Each string is "FormSystemClean.Start," followed by the
        /// key.
        /// </summary>
        public bool CreateAtHomeMultipleServiceLevels(int index, out string[] levels)
        {
            bool choice = false;
            levels = null;
            if (((CreateAtHomeProject)this._CAHFileList[index]).Produceable)
            {
                string[] keys = ((CreateAtHomeProject)this._CAHFileList[index]).ProductServiceKeys;
                if ((keys != null) && (keys.Length > 1))
                {
                    // levels is sized to the key count, but only the first two entries are filled;
                    // with three keys, levels[2] stays null.
                    levels = new string[keys.Length];
                    levels[0] = "FormSystemClean.Start," + keys[0];
                    levels[1] = "FormSystemClean.Start," + keys[1];
                    choice = true;
                }
            }
            return choice;
        }

        /// <summary>
        /// choice indexes the project's ProductService array, which CheckDestinations filled in
        /// location order. Choice 1 selects the second level, and an index past the end throws.
        /// </summary>
        public void CreateAtHomeSetServiceLevel(int index, int choice)
        {
            int[] serviceLevelsArray = ((CreateAtHomeProject)this._CAHFileList[index]).ProductService;
            ((CreateAtHomeProject)this._CAHFileList[index]).ProductServiceSelected = serviceLevelsArray[choice];
        }

        /// <summary>
        /// A null return means the project is produceable, and error stays null. Otherwise the
        /// product name is returned, or "Common.Size.Unknown" when it is empty, together with an
        /// error text key whenever FileError is not Success.
        /// </summary>
        public string CreateAtHomeProductUnavailable(int index, out string error)
        {
            string productname = null;
            error = null;
            CreateAtHomeProject project = (CreateAtHomeProject)this._CAHFileList[index];
            if (!project.Produceable)
            {
                productname = project.ProductID;
                if ((productname == null) || (productname.Length == 0))
                {
                    productname = "Common.Size.Unknown";
                }
                // FileError goes through int before the cast to GetFileDataResult. Decryption
                // failure gets its own message key, and every other non-success value shares the
                // open-failure key.
                GetFileDataResult fileError = (GetFileDataResult)(int)project.FileError;
                if (!fileError.Equals(GetFileDataResult.Success))
                {
                    if (fileError.Equals(GetFileDataResult.PLI_DecryptionFailed))
                    {
                        error = "FormCheckForCreateAtHome.DecryptionMessageTextKey";
                    }
                    else
                    {
                        error = "FormCheckForCreateAtHome.OpenFailureMessageTextKey";
                    }
                }
            }
            return productname;
        }

        public virtual string EditsButtonLabel
        {
            get
            {
                return "FormSelectStyle.Preview";
            }
        }

        /// <summary>
        /// Saves the list, the index and the first product instance identifier into state before
        /// moving to "CAHPreview". EnteringForm reads and removes the index and identifier when the
        /// form is shown again.
        /// </summary>
        public override void EditThumbnailClicked(int index)
        {
            CreateAtHomeProject project = (CreateAtHomeProject)this._CAHFileList[index];
            string productUsageLC;
            if (project.Populated)
            {
                productUsageLC = project.ProductUsage.ToLower();
                // A populated photobook or calendar project, matched case-insensitively on
                // ProductUsage, has its MIKE product removed and replaced by a fresh one. This
                // happens before the identifier below is read, so the identifier saved is that of
                // the new instance.
                if (productUsageLC.Contains("photobook") || productUsageLC.Contains("calendar"))
                {
                    project.Populated = false;
                    this.RemoveZaldanoProduct(project);
                    this.DummyZaldanoProduct(project);
                }
            }
            base.State["create-at-home-information"] = this._CAHFileList;
            base.State["create-at-home-index"] = index;
            // Requires ProductInstances to hold at least one entry, or this line throws before
            // navigating.
            ProductInstanceIdentifier productInstance = project.ProductInstances[0].Identifier;
            base.State["create-at-home-product-instance"] = productInstance;
            this.Navigate("CAHPreview");
        }

        /// <summary>
        /// Resolves the session objects, chooses the thermal flag, loads the project list from
        /// state and, when coming back from preview, restores the copy count. The destination check
        /// runs only on the first visit.
        /// </summary>
        public override void EnteringForm()
        {
            ISession currentSession = SessionManager.Instance.GetTaskSession(base.State.TaskId);
            this._mike = currentSession.GetBusinessObject("mike") as MIKE;
            this._sessionstate = (Hashtable)currentSession.GetBusinessObject("session-state");
            // Any media type containing "lab" turns the thermal flag off. A missing "media-type"
            // entry, or any other value, turns it on.
            if (base.State.Contains("media-type") && (base.State["media-type"].ToString().IndexOf("lab") >= 0))
            {
                this._isthermal = false;
            }
            else
            {
                this._isthermal = true;
            }
            bool firstVisit = false;
            // The "FirstVisitTN6CAH" marker survives later entries, so CheckDestinations runs once
            // until HandlePrevious removes the marker.
            if (!base.State.Contains("FirstVisitTN6CAH"))
            {
                firstVisit = true;
                base.State.Add("FirstVisitTN6CAH", "");
            }
            // The "as" cast leaves _CAHFileList null if the state entry is missing or is not an
            // ArrayList.
            this._CAHFileList = base.State["create-at-home-information"] as ArrayList;
            // These entries are present only after EditThumbnailClicked. They are removed here so
            // the restore happens once per return from preview, and the index is passed on as
            // "context-image-index".
            if (base.State.Contains("create-at-home-index"))
            {
                int restoreIndex = (int)base.State["create-at-home-index"];
                ProductInstanceIdentifier restoreProduct = base.State["create-at-home-product-instance"] as ProductInstanceIdentifier;
                base.State.Remove("create-at-home-index");
                base.State.Remove("create-at-home-product-instance");
                base.State["context-image-index"] = restoreIndex;
                CreateAtHomeProject projectEntry = (CreateAtHomeProject)_CAHFileList[restoreIndex];
                string productName = projectEntry.ProductID;
                String appName = base.State["application-name"].ToString();
                IProductInstance restoreProductInstance = null;

                // Looks up MIKE products by ProductID and CreatorID. A single match is taken
                // directly. With several matches, only the one whose identifier equals the saved
                // instance supplies the copy count, and if none matches, Copies stays unchanged.
                IProductInstance[] mikeReferenceArray = this._mike.GetProducts(productName, projectEntry.CreatorID);
                if (mikeReferenceArray.Length > 0)
                {
                    if (mikeReferenceArray.Length == 1)
                    {
                        restoreProductInstance = mikeReferenceArray[0];
                        projectEntry.Copies = restoreProductInstance.Quantity;
                    }
                    else
                    {
                        foreach (IProductInstance nextInstance in mikeReferenceArray)
                        {
                            if (nextInstance.Identifier.Equals(restoreProduct))
                            {
                                restoreProductInstance = nextInstance;
                                projectEntry.Copies = restoreProductInstance.Quantity;
                                break;
                            }
                        }
                    }
                }
            }
            // Runs after the list is loaded, because CheckDestinations writes into the projects
            // held in _CAHFileList.
            if (firstVisit)
            {
                this.CheckDestinations();
            }
        }

        public override void ExtractVideoThumbnailClicked(int index)
        {
        }

        public override string GetFavoriteEnlargementProductID(int enlargementIndex)
        {
            return null;
        }

        /// <summary>
        /// Strips the folder and the extension from OriginalFilepath, so "C:\\jobs\\card.pdf" gives
        /// "card". Without a dot, Substring(0, -1) throws and the already assigned "card" style
        /// name with its extension is returned. A null path returns "".
        /// </summary>
        public override string GetThumbnailFilename(int index)
        {
            string name = "";
            try
            {
                CreateAtHomeProject project = (CreateAtHomeProject)_CAHFileList[index];
                int nameStart = project.OriginalFilepath.LastIndexOf("\\") + 1;
                name = project.OriginalFilepath.Substring(nameStart);
                int dotIndex = name.LastIndexOf(".");
                name = name.Substring(0, dotIndex);
            }
            catch (Exception e)
            {
                this._logger.LogWarn("Exception in GetThumbnailFilename, exception = {0}", e.ToString());
            }
            return name;
        }

        public override string GetThumbnailID(int index)
        {
            return "";
        }

        /// <summary>
        /// Shows the ProductID, or the "Common.Size.Unknown" key when it is null or empty.
        /// </summary>
        public override string GetThumbnailInfo(int index)
        {
            CreateAtHomeProject project = (CreateAtHomeProject)_CAHFileList[index];
            string infoString = project.ProductID;
            if ((infoString == null) || infoString.Length == 0)
            {
                return "Common.Size.Unknown";
            }
            return infoString;
        }

        public override int GetThumbnailQuantity(int index)
        {
            CreateAtHomeProject project = (CreateAtHomeProject)_CAHFileList[index];
            return project.Copies;
        }

        public override void HandleAction()
        {
            // Caching is stopped before the list is written back and the base action runs.
            this.StopCaching();
            base.State["create-at-home-information"] = this._CAHFileList;
            base.HandleAction();
        }

        /// <summary>
        /// Undoes this form's state so that entering again starts fresh, including a new
        /// destination check. A failure in StopCaching is swallowed so the rest of the cleanup
        /// still runs.
        /// </summary>
        public override void HandlePrevious()
        {
            try
            {
                this.StopCaching();
            }
            catch
            {
            }
            base.State.Remove("batch-information");
            this.DeleteThumbnailCaches();
            base.State.Remove("context-image-index");
            base.State.Remove("FirstVisitTN6CAH");
            // The session checkpoint is restored after the local state entries are cleared and
            // before the base class navigates back.
            this.RestoreSessionCheckpoint();
            base.HandlePrevious();
        }

        public override bool IsVideoFrameExtractionSupported(int index)
        {
            return false;
        }

        public override bool IsVideoSelectable
        {
            get
            {
                return false;
            }
        }

        public override bool IsVideoSource(int index)
        {
            return false;
        }

        public override int Count
        {
            get
            {
                return this._CAHFileList.Count;
            }
        }

        public override bool MaxEnlargementsReachedForImage(int index)
        {
            return false;
        }

        public override bool ShowFavEnlargementButtons(int index)
        {
            return false;
        }

        public override bool ShowQuickEnlargementButton()
        {
            return false;
        }

        public override int NumberOfPrintsRemaining
        {
            get
            {
                return 0;
            }
        }

        public override int NumberOfSelectableThumbnails
        {
            get
            {
                return _CAHFileList.Count;
            }
        }

        public override int NumberOfThumbnails
        {
            get
            {
                return _CAHFileList.Count;
            }
        }

        public virtual bool CellSelectable
        {
            get
            {
                return true;
            }
        }

        protected override string EnlargementMediaType
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Sums Copies over all projects, so copies of 2, 0 and 3 give 5.
        /// </summary>
        public override int PrintsOrdered
        {
            get
            {
                int quantity = 0;
                for (int i = 0; i < this._CAHFileList.Count; i++)
                {
                    quantity += ((CreateAtHomeProject)this._CAHFileList[i]).Copies;
                }
                return quantity;
            }
        }

        public virtual string PrintsOrderedLabel
        {
            get
            {
                return "CreateAtHome.ProductsOrderedLabel";
            }
        }

        /// <summary>
        /// Fetched from the task session on first use and then cached. The KKC flag is set from
        /// "UsingKKC" in the session-state table only at that first fetch, and defaults to false
        /// when the key is absent.
        /// </summary>
        protected PricingHelper MyPricingHelper
        {
            get
            {
                if (_pricingHelper == null)
                {
                    ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
                    _pricingHelper = (PricingHelper)session.GetBusinessObject("pricing-helper");
                    Hashtable ht = (Hashtable)session.GetBusinessObject("session-state");
                    
                    if (ht.ContainsKey("UsingKKC"))
                    {
                        _pricingHelper.SetUsingKKC((bool)(ht["UsingKKC"]));
                    }
                    else
                    {
                        _pricingHelper.SetUsingKKC(false);
                    }
                    return _pricingHelper;
                }
                return _pricingHelper;
            }
        }

        protected override void MarkVideoSourceProductsUnSelectable()
        {
        }

        /// <summary>
        /// Starts from "maximum-print-count" in state, or -1 when it is absent. A PhotoBook usage
        /// always replaces that value with the photobook helper's per-order maximum. Usages not
        /// listed in the switch keep the state value.
        /// </summary>
        public int PrintMaxForProduct(int index)
        {
            int max = -1;
            if (base.State.Contains("maximum-print-count"))
            {
                max = (int)base.State["maximum-print-count"];
            }
            CreateAtHomeProject item = (CreateAtHomeProject)_CAHFileList[index];
            string usage = item.ProductUsage;
            bool demandSheet;
            bool duplexCard;
            switch (usage)
            {
                case "PhotoBook":
                    max = PhotoBookHelper.Instance.Current_MaxBooksPerOrder;
                    break;

                case "Calendars":
                case "DuplexCalendar":
                case "Greeting Cards":
                case "DuplexGreeting":
                case "DuplexMyGreeting":
                case "GreetingCardsDuplex":
                    demandSheet = false;
                    duplexCard = false;
                    // The first out value, which FindGreetingCardType sets for the
                    // "ProdCat_Greetings4x8Thermal" category, is what lands in duplexCard. The
                    // flat flag goes to demandSheet and is not read afterwards.
                    this.FindGreetingCardType(item.ProductID, out duplexCard, out demandSheet);
                    // When even quantities are forced, an odd limit is raised by one, so a maximum
                    // of 5 becomes 6. A limit of -1 is left as it is.
                    if (duplexCard  && GreetingCardsSettings.ForceEvenQuantitiesEnabled   &&      (max != -1 && (max % 2) == 1))
                    {
                        max++;
                    }
                    break;
               
            }
            return max;
        }

        public override bool ShowEditsButton
        {
            get
            {
                return true;
            }
        }

        public override bool ShowPrintsRemaining
        {
            get
            {
                return false;
            }
        }

        public string WhatToRender
        {
            get
            {
                return this._whatToRender;
            }
            set
            {
                this._whatToRender = value;
            }
        }

        public override bool EditableSource(int index)
        {
            return true;
        }

        public override int AddFavoriteEnlargement(int index, string productID)
        {
            return -1;
        }

        public override bool EnlargementsEnabled
        {
            get
            {
                return false;
            }
        }

        public override void RefreshCartTotals()
        {
            this.MyPricingHelper.Refresh();
        }

        public override void ChangePrintLayout()
        {
        }

        public override void RotateThumbnailClicked(int index)
        {
        }

        /// <summary>
        /// Does nothing for an unproduceable project. Going from zero copies to any positive count
        /// creates a MIKE product, and going from a positive count to zero removes it. A change
        /// between two positive counts only updates quantities.
        /// </summary>
        public override void SetThumbnailQuantity(int index, int quantity)
        {
            CreateAtHomeProject theProject = (CreateAtHomeProject)_CAHFileList[index];
            if (theProject.Produceable)
            {
                if ((quantity > 0) && (theProject.Copies == 0))
                {
                    // This runs before the quantity loop below, so the loop sets the quantity on
                    // the new instance, which DummyZaldanoProduct created with quantity 0.
                    DummyZaldanoProduct(theProject);
                }
                else if ((quantity == 0) && (theProject.Copies > 0))
                {
                    RemoveZaldanoProduct(theProject);
                    // Clearing Populated means a later EditThumbnailClicked skips the photobook
                    // and calendar rebuild for this project.
                    theProject.Populated = false;
                }
                theProject.Copies = quantity;
                if (quantity > 0)
                {
                    IProductInstance[] availableProducts = theProject.ProductInstances;
                    for (int i = 0; i < availableProducts.Length; i++)
                    {
                        // Photobook instances keep their own quantity; only the other instances
                        // take the thumbnail count.
                        if (!(availableProducts[i] is IPhotoBookProductInstance))
                        {
                            availableProducts[i].Quantity = quantity;
                        }
                    }
                }
            }
        }

        public override bool ShowWarningForThumbnail(int index)
        {
            return false;
        }

        protected override string VideoCodec(int index)
        {
            return "";
        }

        protected override string VideoFormat(int index)
        {
            return "";
        }

        public override string VideoTime(int index)
        {
            return "";
        }

        /// <summary>
        /// A non-null image whose Size cannot be read is dropped without raising ThumbnailReady. A
        /// null image marks the project unproduceable but is still passed on.
        /// </summary>
        protected override void ThumbnailCache_OnImageReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, Image img)
        {
            if (img != null)
            {
                try
                {
                    Size size = img.Size;
                }
                catch
                {
                    return;
                }
            }
            if (img == null)
            {
                CreateAtHomeProject projectEntry = (CreateAtHomeProject)this._CAHFileList[imageIndexOverall];
                projectEntry.Produceable = false;
            }
            // Only images for the page on display are forwarded to the view; others are only
            // cached.
            if (pageIndex == this._currentPage)
            {
                this.RaiseThumbnailReady(imageIndexOverall, img);
            }
        }

        public override string OrderTotal
        {
            get
            {
                // Reading the total goes through MyPricingHelper, so it triggers the lazy fetch if
                // it has not yet happened.
                return PricingHelper.FormatAmount(MyPricingHelper.Total);
            }
        }

        public override int WidePrintsOrdered
        {
            get
            {
                return 0;
            }
        }

        public override string TotalPicturesLabel
        {
            get
            {
                return "CreateAtHome.TotalProductsLabel";
            }
        }

        public override int TotalImages
        {
            get
            {
                return this._CAHFileList.Count;
            }
        }

        public override bool QuickEnlargeEnabledinSetup
        {
            get
            {
                return false;
            }
        }

        public override bool DoublePrintsEnabledinSetup
        {
            get
            {
                return false;
            }
        }


        public override bool ChangePrintSizeEnabledinSetup
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// No minimum quantity check is made here: the result is always true and the failed
        /// destination is empty.
        /// </summary>
        public override bool MinimumProductQuantitiesOrdered(out string failedDestination)
        {
            failedDestination = "";
            return true;
        }

        /// <summary>
        /// Renders from the project's ThumbnailPath rather than its OriginalFilepath, tagged with a
        /// fixed media type string.
        /// </summary>
        public override IRenderable GetRenderableImage(int index)
        {
            CreateAtHomeProject entry = (CreateAtHomeProject)_CAHFileList[index];
            ImageSource imageSource = new FileImageSource();
            
            imageSource.OriginalFileName = entry.ThumbnailPath;

            imageSource.MediaObj = new InputMedia();
            imageSource.MediaObj.MediaType = "IDS_PICTURE_EXCHANGE_KIOSK_DEVICE";

            return imageSource;
        }
        #region FindGreetingCardType
        /// <summary>
        /// FindGreetingCardType - for the given product, returns true or false flags if it is Flat, or formatted
        /// </summary>
        /// <param name="productID">the product under consideration</param>
        /// <param name="is4x8Thermal">out parm. true for 4x8Thermal cards</param>
        /// <param name="isFlat">out parm. true for flat cards</param>
        private void FindGreetingCardType(string productID, out bool is4x8Thermal, out bool isFlat)
        {
            // Both flags start false, so a null productID or no matching rows returns false for
            // both.
            is4x8Thermal = false;
            isFlat = false;


            string proudctIdtoBeTested = productID;
            if (proudctIdtoBeTested != null)
            {
                Velneto.RetailPlatform.BusinessObjects.IBOFactory boFactory = new Velneto.RetailPlatform.BusinessObjects.BOFactory();
                Velneto.RetailPlatform.BusinessObjects.IRowCollection productGrpsCollection = (Velneto.RetailPlatform.BusinessObjects.IRowCollection)boFactory.GetBO("CategoryToProductXRefCollection", true);
                // Filters the product-to-category table by ProductIdentifier, with single quotes
                // doubled inside the literal. A product in several categories can set both flags.
                Velneto.RetailPlatform.BusinessObjects.IRow[] prodGrpRows = productGrpsCollection.GetRows(true, "ProductIdentifier = '" + proudctIdtoBeTested.Replace("'", "''") + "'");

                if (prodGrpRows != null)
                {
                    foreach (Velneto.RetailPlatform.BusinessObjects.IRow row in prodGrpRows)
                    {
                        string categoryname = row["CategoryName"].ToString();
                        // Only names containing "Greeting" are checked, and each flag needs an
                        // exact category name match.
                        if (categoryname.Contains("Greeting"))
                        {
                            if (categoryname == "ProdCat_Greetings4x8Thermal")
                                is4x8Thermal = true;
                            if (categoryname == "ProdCat_MyGreetingsFlat_SpecialtyProducts")
                                isFlat = true;
                        }
                    }
                }
            }
        }
        #endregion
        #region DummyZaldanoProduct
        /// <summary>
        /// Requires ProductDestination with at least one entry, which CheckDestinations sets, and
        /// "application-name" in state. The selected service level is written to "service-type" in
        /// state before MIKE creates the product.
        /// </summary>
        private void DummyZaldanoProduct(CreateAtHomeProject theProject)
        {
            string productname = theProject.ProductID;
            string[] destinations = theProject.ProductDestination;
            string destination = destinations[0];
            string mediaType = DestinationMgr.Mgr.GetPropertyForDestination(destination, "MediaType");
            string appName = base.State["application-name"].ToString();
            base.State["service-type"] = theProject.ProductServiceSelected;
            IProductInstance[] mikeReferenceArray;
            // If CreateProduct returns null, nothing is added and ProductInstances keeps its
            // previous value.
            IProductInstance mikeProductInstance = this._mike.CreateProduct(productname, "C@H", destination, mediaType, theProject.CreatorID);
            if (mikeProductInstance != null)
            {
                this._mike.AddProduct(mikeProductInstance);
                // Non-photobook instances start at quantity 0, and SetThumbnailQuantity sets the
                // real count afterwards.
                if (!(mikeProductInstance is IPhotoBookProductInstance))
                {
                    mikeProductInstance.Quantity = 0;
                }
                mikeReferenceArray = new IProductInstance[] { mikeProductInstance };
                theProject.ProductInstances = mikeReferenceArray;
            }
        }
        #endregion

        #region RemoveZaldanoProduct
        /// <summary>
        /// Looks up MIKE products with the same ProductID and CreatorID and deletes those equal to
        /// one of the project's instances. If any project instance is a photobook instance, every
        /// product found by that lookup matches.
        /// </summary>
        public void RemoveZaldanoProduct(CreateAtHomeProject theProject)
        {
            string productName = theProject.ProductID;
            this._logger.LogInfo(" removing C@H product : " + productName);
            IProductInstance[] deletedProductInstances = theProject.ProductInstances;
            String appName = base.State["application-name"].ToString();
            IProductInstance mikeInstance = null;
            IProductInstance mikeProductInstance = null;
            IProductInstance[] mikeReferenceArray = this._mike.GetProducts(productName, theProject.CreatorID);
            if (mikeReferenceArray.Length > 0)
            {
                for (int mikeTableIndex = 0; mikeTableIndex < mikeReferenceArray.Length; mikeTableIndex++)
                {
                    mikeProductInstance = mikeReferenceArray[mikeTableIndex];
                    for (int tableIndex = 0; tableIndex < deletedProductInstances.Length; tableIndex++)
                    {
                        if (((IProductInstance)deletedProductInstances[tableIndex]).Equals(mikeProductInstance)
                            || deletedProductInstances[tableIndex] is IPhotoBookProductInstance)
                        {
                            mikeInstance = mikeProductInstance;
                            try
                            {
                                // Product items are removed before the product is removed from
                                // MIKE and then deleted.
                                IProductItem[] removeArray = mikeInstance.GetProductItems();
                                foreach (IProductItem item in removeArray)
                                {
                                    mikeInstance.RemoveProductItem(item);
                                }
                                this._mike.RemoveProduct(mikeInstance);
                                this._mike.DeleteProduct(mikeInstance);
                            }
                            catch (Exception e)
                            {
                                // A failure is logged, and the loops go on to the next pairing.
                                this._logger.LogWarn(" removing product from Mike: " + e.ToString());
                            }
                            mikeInstance = null;
                        }
                    }
                }
            }
        }
        #endregion

        // IProvideInitialAndIncrementQuantities Members

        public int GetInitialQuantityForThumbnail(int index)
        {
            // Both values come straight from the project, and the same index rules as the other
            // thumbnail accessors apply.
            return ((CreateAtHomeProject)_CAHFileList[index]).InitialQuantity;
        }

        public int GetIncrementQuantityForThumbnail(int index)
        {
            return ((CreateAtHomeProject)_CAHFileList[index]).IncrementQuantity;
        }
    }
}
