/*
 * Runs the checkout step that copies the customer's input source files and reports progress to the
 * copy-progress form. EnteringForm must run first: it stops background copies, takes file counts
 * from the task's MIKE object, subscribes to its copy events and picks an input media category.
 * DoBegin then starts the copy, and LeavingForm unsubscribes. Each copy event updates counters,
 * records sources that could not be found with the product instances using them, and raises
 * OnProgress with totals and a percentage. Afterwards RemoveIncompleteProducts or
 * RemoveMissingImages can drop what those sources affect, and HandleAction moves on or back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Checkout
{
	public class ControllerCopyProgressCheckout : ControllerBase, FormCopyProgressCheckoutXL.IController, IKioskActionHandler, IKioskPreviousHandler
	{
		/// <summary>
		/// Set in EnteringForm; the other members use it without a null check, so EnteringForm must
		/// have run before them.
		/// </summary>
		protected MIKE mike;
		/// <summary>
		/// Files still to copy at entry; zero makes DoBegin report completion without starting a
		/// copy.
		/// </summary>
		protected int Total;
        protected int Successful;
		protected int Failed;
        /// <summary>
        /// Files treated as copied before this pass, TotalUsed minus Total; a start event can raise
        /// it when it reports fewer files to copy than expected.
        /// </summary>
        protected int AlreadyCopied;
        /// <summary>
        /// Files used by products; the denominator of PercentDone.
        /// </summary>
        protected int TotalUsed;
        /// <summary>
        /// Source-identifier-to-products index, built lazily by BackMap.
        /// </summary>
        private Dictionary<string, List<IProductInstance>> mSourceIdToInstanceMap = null;
        /// <summary>
        /// Identifiers reported missing, in event order; the same identifier reported twice is
        /// stored twice.
        /// </summary>
        private List<string> mMissingSources;
        /// <summary>
        /// Distinct product instances that use a missing source; RemoveIncompleteProducts zeroes
        /// exactly these.
        /// </summary>
        private List<ProductInstanceIdentifier> mIncompleteProductInstanceIDs;
        /// <summary>
        /// The same instances grouped per ProductID with summed quantities, exposed through
        /// IncompleteProductList.
        /// </summary>
        private List<FormCopyProgressCheckoutXL.ProductLineItem> mIncompleteProducts;
        private LoggingHelper _logger;

		/// <summary>
		/// Raised once by DoBegin when nothing needs copying, otherwise after each copy event.
		/// </summary>
		public event FormCopyProgressCheckoutXL.ProgressHandler OnProgress;
		
        public ControllerCopyProgressCheckout(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper(nameof(ControllerCopyProgressCheckout));

		}
		
		/// <summary>
		/// Prepares a copy pass. Example: TotalUsed 10 and Total 4 give AlreadyCopied 6. Any
		/// exception is logged and swallowed, so members assigned after the failing step keep their
		/// earlier values.
		/// </summary>
		public void EnteringForm()
		{
            try
            {
                ISession task = SessionManager.Instance.GetTaskSession(State.TaskId);
                mike = task.GetBusinessObject("mike") as MIKE;
                mike.TerminateBackgroundCopyOperations();
                AlreadyCopied = 0;
                TotalUsed = mike.NumberOfFilesUsedInProducts(false);
                Total = mike.NumberOfFilesToCopy(false);
                mike.OnCopyInputSourceFilesEvent += new CopyInputSourceFilesEventHandler(OnCopyInputSourceFilesEvent);
                AlreadyCopied = TotalUsed - Total;
                _logger.LogInfo("EnteringForm: {0} total input sources yet to copy, already copied {1}, total sources used {2}",
                                 Total, AlreadyCopied, TotalUsed);
                Successful = Failed = 0;
                mMissingSources = new List<string>();
                mIncompleteProductInstanceIDs = new List<ProductInstanceIdentifier>();
                mIncompleteProducts = new List<FormCopyProgressCheckoutXL.ProductLineItem>();

                // Wifi wins over Removable when both session values match; if neither matches the
                // category stays Generic.
                InputMediaCategory = "Generic";
                Hashtable sessionState = (Hashtable)task.GetBusinessObject("session-state");

                if ((string)sessionState["current-capture-device"] == "IPR-WIFI")
                {
                    InputMediaCategory = "Wifi";
                }
                else if ((string)sessionState["removable-media-used"] == "true")
                {
                    InputMediaCategory = "Removable";
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception finding collections to copy exception message = " + e.Message);
            }
        }

        public string InputMediaCategory
        {
            get; set;
        }

        /// <summary>
        /// Lets HandleAction navigate "continue" at most once per pass; DoBegin resets it.
        /// </summary>
        private bool navigated = false;
        public void DoBegin()
		{
            navigated = false;
            try
            {
                // With nothing to copy, no copy is started, so this single 100% report is the only
                // progress DoBegin produces; exceptions from either branch are logged, not
                // rethrown.
                if (Total == 0)
                {
                    if (OnProgress != null)
                    {
                        // there are no files to copy, but nonetheless it is done.
                        FormCopyProgressCheckoutXL.ProgressArgs progressArgs = new FormCopyProgressCheckoutXL.ProgressArgs();
                        progressArgs.PercentDone = 100;
                        OnProgress(this, progressArgs);
                    }
                }
                else
                { 
                    // Do the copy
                    mike.CopyInputSourceFiles(new ArrayList((System.Collections.ICollection)this.mike.EnumInputSourceCollections()), false);
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("DoBegin: exception: {0}", e.ToString());
            }
        }

        /// <summary>
        /// Asks MIKE to cancel the running copy; counters and missing-source lists are left as they
        /// are.
        /// </summary>
        public void DoCancel()
        {
            mike.CancelCopyInputSourceFiles();
        }

        public List<FormCopyProgressCheckoutXL.ProductLineItem> IncompleteProductList
        {
            get
            {
                return mIncompleteProducts;
            }
        }
        
        /// <summary>
        /// Sets quantity to zero for every product instance that uses a missing source instead of
        /// deleting it. An ArchiveDVD instance also zeroes every DVDCover product with the same
        /// workflow name, which can catch more than one matching cover.
        /// </summary>
        public void RemoveIncompleteProducts()
        {
            foreach (ProductInstanceIdentifier piid in mIncompleteProductInstanceIDs)
            {
                IProductInstance p = mike.ConvertProductInstanceID(piid);
                _logger.LogWarn("RemoveIncompleteProducts: removing piid {0} - {1} x {2} @ {3}",
                                 piid.InstanceID, p.Quantity, p.ProductID, p.ProductDestination);
                if (p is ArchiveDVDProductInstance)
                {
                    // There's no way to know the corresponding IndexSheet product instance given the ArchiveDVD product instance,
                    // but we can guess based on matching workflow names.
                    List<IProductInstance> indexSheetProductInstances = new List<IProductInstance>(mike.GetProducts("DVDCover", p.WorkflowName));
                    foreach (IProductInstance indexPI in indexSheetProductInstances)
                    {
                        _logger.LogWarn("RemoveIncompleteProducts: also removing {0}", indexPI.ProductID);
                        indexPI.Quantity = 0;
                    }
                }
                p.Quantity = 0;
            }
        }

        /// <summary>
        /// For each missing source, removes from each product using it the first item whose source
        /// identifier matches, compared case-insensitively. Photo books use their own removal;
        /// other products are zeroed once no items remain. A failure on one product is logged and
        /// the loop goes on.
        /// </summary>
        public void RemoveMissingImages()
        {
            foreach (string sourceId in mMissingSources)
            {
                foreach (IProductInstance p in BackMap(sourceId))
                {
                    _logger.LogWarn("RemoveMissingImages: removing {0} from {1} piid {2}", sourceId, p.ProductID, p.Identifier.InstanceID);
                    IProductItem[] items = p.GetProductItems();
                    try
                    {
                        IProductItem pi = items.FirstOrDefault(i => i.InputSource != null && i.InputSource.Source != null && string.Compare(i.InputSource.Source.Identifier, sourceId, true) == 0);
                        if (pi == null)
                        {
                            _logger.LogErr("RemoveMissingImages: can't find ProductItem corresponding to Source {0}", sourceId);
                        }
                        else if (p is IPhotoBookProductInstance)
                        {
                            ((IPhotoBookProductInstance)p).RemoveProductItemFromBook(pi, false);
                        }
                        else
                        {
                            p.RemoveProductItem(pi);
                            if (p.NumberOfItemsInProduct <= 0)
                            {
                                p.Quantity = 0;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        _logger.LogErr("RemoveMissingImages: {0}", e.ToString());
                    }

                }
            }
        }


        /// <summary>
        /// A new delegate still removes the handler because delegates compare equal by target and
        /// method; without this MIKE would keep calling this controller.
        /// </summary>
        public void LeavingForm()
		{
            mike.OnCopyInputSourceFilesEvent -= new CopyInputSourceFilesEventHandler(OnCopyInputSourceFilesEvent);
        }


        /// <summary>
        /// Returns the product instances whose items reference sourceId. The index is built from
        /// all products on the first call and then reused, so later product changes are not
        /// reflected; each product appears at most once per identifier. Lookup is an exact,
        /// case-sensitive key match, and a null or unknown identifier yields a new empty list.
        /// </summary>
        protected List<IProductInstance> BackMap(string sourceId)
        {

            if (mSourceIdToInstanceMap == null)
            {
                mSourceIdToInstanceMap = new Dictionary<string, List<IProductInstance>>();
                foreach (IProductInstance p in mike.GetAllProducts())
                {
                    foreach (IProductItem item in p.GetProductItems())
                    {
                        if (item.InputSource != null && item.InputSource.Source != null)
                        {
                            string s = item.InputSource.Source.Identifier;
                            // Items with a null identifier are logged and left out of the index.
                            if (s == null)
                            {
                                _logger.LogWarn("BackMap: id was null for ProductID {0} ProductItem Identifier {1}", p.ProductID, item.Identifier.ItemID);
                            }
                            else
                            {
                                if (mSourceIdToInstanceMap.ContainsKey(s) == false)
                                {
                                    mSourceIdToInstanceMap[s] = new List<IProductInstance>();
                                }
                                if (mSourceIdToInstanceMap[s].Contains(p) == false)
                                {
                                    mSourceIdToInstanceMap[s].Add(p);
                                }
                            }
                        }
                    }
                }
            }
            if (sourceId == null)
            {
                _logger.LogWarn("BackMap: sourceId passed in was null, returning empty ProductInstance list");
                return new List<IProductInstance>();
            }
            List<IProductInstance> instances;
            if (!mSourceIdToInstanceMap.TryGetValue(sourceId, out instances))
            {
                return new List<IProductInstance>();
            }
            return instances;
        }

        /// <summary>
        /// Handles every copy event from MIKE: updates counters by event type, then always sends a
        /// progress report, and may restart the copy.
        /// </summary>
        private void OnCopyInputSourceFilesEvent(object sender, CopyInputSourceFilesEventArgs args)
        {
            bool finished = false;
            _logger.LogInfo("event type {0}, total files {1}, copied so far {2}", args.EventType, args.TotalFilesToCopy, args.FilesCopied);

            switch (args.EventType)
            {
                case (CopyInputSourceFilesEventArgs.CopyInputSourceFilesEventType.CopyInputSourceFileStart):
                    // Example: TotalUsed 10, AlreadyCopied 6 and a start event reporting 3 files
                    // to copy give 9 < 10, so AlreadyCopied becomes 7, making AlreadyCopied plus
                    // files to copy equal TotalUsed again.
                    if (args.TotalFilesToCopy + this.AlreadyCopied < this.TotalUsed)
                    {
                        // things were copied but the user subsequently made changes in the job and did not
                        // complete it, leaving aberrant files in user_input. we recalculate to compensate.
                        AlreadyCopied = this.TotalUsed - args.TotalFilesToCopy;
                        _logger.LogInfo("OnCopyInputSourceFilesEvent: recalculating AlreadyCopied={0} by TotalUsed={1} - args.TotalFilesToCopy={2}"
                            , this.AlreadyCopied, this.TotalUsed, args.TotalFilesToCopy);
                    }
                    break;
                case (CopyInputSourceFilesEventArgs.CopyInputSourceFilesEventType.CopyInputSourceFileFailToFind):
                    // problem case: if there is an old log.txt which has files that aren't here,
                    // or 2 log.txt lines that refer to the same file,
                    // our count statistics can end up offscale.
                    Failed++;

                    // Track the products and input source files which were not found, so that we can
                    // delete them if the user tries to proceed, or inform the user that they won't be completed.
                    string missingSourceId = args.Identifier;
                    mMissingSources.Add(missingSourceId);
                    // Each affected instance is recorded once, and its quantity is added to the
                    // line for its ProductID, so two instances of one product with quantities 2
                    // and 3 give one line of 5.
                    foreach (IProductInstance pinst in BackMap(missingSourceId))
                    {
                        if (!mIncompleteProductInstanceIDs.Contains(pinst.Identifier))
                        {
                            mIncompleteProductInstanceIDs.Add(pinst.Identifier);
                            _logger.LogInfo("Adding missing product identifier={0} productid={1}", pinst.Identifier.InstanceID, pinst.ProductID);
                            FormCopyProgressCheckoutXL.ProductLineItem incompleteProduct = mIncompleteProducts.FirstOrDefault(item => item.ProductKey == pinst.ProductID);
                            if (incompleteProduct == null)
                            {
                                incompleteProduct = new FormCopyProgressCheckoutXL.ProductLineItem();
                                incompleteProduct.ProductKey = pinst.ProductID;
                                mIncompleteProducts.Add(incompleteProduct);
                            }
                            incompleteProduct.Quantity += pinst.Quantity;
                        }
                    }
                    break;
                case (CopyInputSourceFilesEventArgs.CopyInputSourceFilesEventType.CopyInputSourceFilesComplete):
                    // This is only supposed to happen when they're all finished, but there is a bug
                    // where it can happen early. Instead just set a flag.
                    finished = true;
                    _logger.LogInfo("CopyInputSourceFilesComplete event received");
                    break;
            }

            // notify GUI
            FormCopyProgressCheckoutXL.ProgressArgs returnValues = new FormCopyProgressCheckoutXL.ProgressArgs();
            returnValues.TotalItems = TotalUsed;
            // Failed is subtracted here and added back in the percentage, so the percentage rests
            // only on AlreadyCopied plus FilesCopied.
            returnValues.Successful = AlreadyCopied + args.FilesCopied - Failed;
            returnValues.Failed = Failed;

            if (args.FilesCopied >= args.TotalFilesToCopy)
            {
                // the answer will go bonkers because we can potentially count files twice if there are errors
                // and two lines in the log.txt referring to the same file. cap it off at 100%.
                returnValues.PercentDone = 100;
            }
            else
            {
                // Integer division truncates. Example: TotalUsed 10, AlreadyCopied 6, FilesCopied
                // 2, Failed 1 give Successful 7 and PercentDone (7+1)*100/10 = 80.
                returnValues.PercentDone = returnValues.TotalItems > 0 ? (returnValues.Successful + returnValues.Failed) * 100 / returnValues.TotalItems : 0;
            }

            if (OnProgress != null)
            {
                OnProgress(this, returnValues);
            }

            // The progress report has already gone out before this check, so the form shows the
            // short percentage while the wait and retry run on the thread that raised the event.
            if (finished && returnValues.PercentDone < 100)
            {
                _logger.LogWarn("CopyInputSourceFilesComplete but not 100% done");
                // an occasional side-effect of this problem is that it happens immediately. when this happens
                // the platform remains in 0% mode and doesn't react to your attempts to restart it. so
                // the best we can do here is wait 5 seconds in case it's a race condition.
                Thread.Sleep(5000);
                // redo the search for input source files. this is important because some may already have been completed
                // and this will only pick up the straggling ones.
                mike.CopyInputSourceFiles(new ArrayList((System.Collections.ICollection)this.mike.EnumInputSourceCollections()), false);
            }

        }

        /// <summary>
        /// With no selected products left it goes back exactly as HandlePrevious does; otherwise it
        /// navigates "continue" once per pass.
        /// </summary>
        public void HandleAction()
		{
            if (mike.GetSelectedProducts().Length == 0)
            {
                HandlePrevious();
            }
            else
            {
                if (!navigated)
                {
                    navigated = true;
                    Navigate("continue");
                }
            }
        }

		/// <summary>
		/// Navigates "cancel"; HandleAction also ends here when no products are selected.
		/// </summary>
		public void HandlePrevious()
		{
            Navigate("cancel");
		}
    }
}
