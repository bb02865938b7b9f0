/*
 * Builds the reviewed document's PDF off the UI thread, then adds it to the order. EnteringForm
 * resets the customer's choices and starts a BackgroundWorker. On the worker thread,
 * CreateDocumentPdf calls the virtual GetPages and counts the pages. On completion,
 * DocumentPdfCreated stores the file and page count and switches the wait and scan dialogs.
 * AddDocumentToOrder is shared by HandleAction and ScanNewDocument. The virtual PDF hooks let a
 * subclass put another PDF manager behind the same flow.
 */
namespace Velneto.PM.Views.Preview
{
    using Velneto.MITETEC.Helpers;
    using Velneto.PM.AppObjects;
    using Velneto.PM.Common.Session;
    using Velneto.PM.MIKEObjects;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.ProductSupport;
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;
    using System.Collections;
    using System.ComponentModel;

    /// <summary>
    /// Controller of the document review (FormDocumentReviewXL). On entering it makes the PDF of the document's scanned
    /// pages (State "current-document-items") while the please-wait dialog shows; the customer then chooses print mode,
    /// copies and page range. Action puts the document into the order (the document print product of the print mode
    /// and page size, and the document in the session's "selected-document-product-info-list") and navigates on.
    /// </summary>
    public class FormDocumentReviewXLController : KioskFormController, FormDocumentReviewXL.IController
    {
        /// <summary>
        /// A bool in State: when present and true, the Letter page size is used; otherwise A4.
        /// </summary>
        private const string LetterSizeStateKey = "letter-size-mode";

        #region Fields
        protected LoggingHelper _logger;
        private PdfManager _pdfManager;
        private BackgroundWorker _backgroundWorker;
        private DocumentPrintMode _printMode = DocumentPrintMode.SimplexBW;
        private int _quantity = 1;
        /// <summary>
        /// Null means "not read yet". MaximumQuantity fills it from State on first use, and
        /// EnteringForm nulls it so each entry reads it again.
        /// </summary>
        private Nullable<int> _maxQuantity = null;
        private string _pageRange;
        private string _pdfFile;
        private int _numberOfPages;
        #endregion

        public FormDocumentReviewXLController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormDocumentReviewXLController");
        }

        #region Events
        public event ShowWaitDialogHandler ShowWaitDialog;
        public event CloseWaitDialogHandler CloseWaitDialog;
        public event ShowScanDialogHandler ShowScanDialog;
        #endregion

        #region IController
        public void EnteringForm()
        {
            // HandleAction returns at once while this is false, so Action does nothing until
            // something sets it true.
            NavAvailable = false;
            _printMode = DocumentPrintMode.SimplexBW;
            _maxQuantity = null;
            // This also clears any clamp left over from a previous document.
            _quantity = MinimumQuantity;
            _pageRange = null;
            _pdfFile = null;
            _numberOfPages = 0;

            if (ShowWaitDialog != null)
            {
                ShowWaitDialog();
            }

            // State is the only element of the ArrayList that the worker receives as args.Argument
            // in GetPages.
            ArrayList arguments = new ArrayList();
            arguments.Add(State);

            _backgroundWorker = new BackgroundWorker();
            _backgroundWorker.WorkerReportsProgress = false;
            _backgroundWorker.WorkerSupportsCancellation = false;
            _backgroundWorker.DoWork += new DoWorkEventHandler(CreateDocumentPdf);
            _backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(DocumentPdfCreated);
            _backgroundWorker.RunWorkerAsync(arguments);
        }

        public DocumentPrintMode PrintMode
        {
            get { return _printMode; }
            set { _printMode = value; }
        }

        public int Quantity
        {
            get { return _quantity; }
            // Clamped between MinimumQuantity and MaximumQuantity. With the default maximum, 150
            // becomes 99 and 0 becomes 1.
            set { _quantity = Math.Max(MinimumQuantity, Math.Min(MaximumQuantity, value)); }
        }

        public int MaximumQuantity
        {
            get
            {
                // The default is 99. A "maximum-print-count" whose text parses as an int replaces
                // it (for example "20" gives 20); text that does not parse leaves 99.
                if (_maxQuantity == null)
                {
                    _maxQuantity = 99;
                    if (State.Contains("maximum-print-count"))
                    {
                        int max;
                        if (int.TryParse(State["maximum-print-count"].ToString(), out max))
                        {
                            _maxQuantity = max;
                        }
                    }
                }
                return _maxQuantity.Value;
            }
        }

        public int MinimumQuantity
        {
            get { return 1; }
        }

        /// <summary>The pages to print ("1-3,5"); null prints all pages.</summary>
        public string PageRange
        {
            get { return _pageRange; }
            set { _pageRange = value; }
        }

        /// <summary>The price of the chosen pages and copies in the document product of the print mode and page size.</summary>
        public string Cost
        {
            get
            {
                string cost = "";
                string productID = DocumentProductHelper.GetDocumentProductID(_printMode, PageSize);
                // Priced on pages times copies: 3 pages and 2 copies are priced as 6. If
                // GetUnitPrice2 fails, the cost is shown empty.
                if (!PricingHelper.GetUnitPrice2(productID, ProductDestination(productID), null, PagesToPrint * _quantity, out cost))
                {
                    cost = "";
                }
                return cost;
            }
        }

        public bool IsCostVisible
        {
            get { return PricingHelper.PricingEnabled; }
        }

        public string PDFFile
        {
            get { return _pdfFile; }
        }

        public int NumberOfPages
        {
            get { return _numberOfPages; }
            set { _numberOfPages = value; }
        }

        public bool NeedToDeletePDFFile { get; set; }

        public bool NavAvailable { get; set; }

        /// <summary>The customer scans another document: this one goes into the order as chosen so far.</summary>
        public void ScanNewDocument()
        {
            // Does nothing when no PDF was made, so the navigation still happens without adding a
            // document.
            AddDocumentToOrder();

            // Checked first, so that a second scan in the same task does not add the key again.
            if (!State.Contains("scan_new_document"))
            {
                State.Add("scan_new_document", true);
            }

            Navigate("scanNewDocument");
        }

        public virtual void ClearOutEverything()
        {
            if (_backgroundWorker != null)
            {
                // Removing the handlers means a worker that is still running no longer calls
                // DocumentPdfCreated on a form that has been left.
                _backgroundWorker.DoWork -= new DoWorkEventHandler(CreateDocumentPdf);
                _backgroundWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(DocumentPdfCreated);
                _backgroundWorker.Dispose();
                _backgroundWorker = null;
            }
            _pdfManager = null;
        }
        #endregion

        #region Controller overrides
        public override void HandleAction()
        {
            if (!NavAvailable)
            {
                return;
            }

            // Runs before the base navigation, so the next screen already finds the product in the
            // MIKE.
            AddDocumentToOrder();
            base.HandleAction();
        }
        #endregion

        #region PDF of the document
        private PdfManager PdfManager
        {
            get
            {
                if (_pdfManager == null)
                {
                    _pdfManager = new PdfManager();
                }
                return _pdfManager;
            }
        }

        /// <summary>Makes the PDF of the scanned pages (its name in CreatedPdfFile).</summary>
        protected virtual void GetPages(object sender, DoWorkEventArgs args)
        {
            PdfManager.GetPages(sender, args);
        }

        protected virtual string CreatedPdfFile
        {
            get { return PdfManager.FileName; }
        }

        protected virtual int GetNumberOfPages(string pdfFile)
        {
            return PdfManager.GetNumberOfPages(pdfFile);
        }

        protected virtual void PushDocumentToState(int quantity, int numPages, DocumentPrintMode printMode, IProductInstance instance, string pageRange)
        {
            PdfManager.PushDocumentToState(quantity, numPages, printMode, instance, pageRange);
        }

        private void CreateDocumentPdf(object sender, DoWorkEventArgs args)
        {
            GetPages(sender, args);

            int pages = 0;
            // GetPages reports success with a true bool in args.Result; any other result counts as
            // zero pages. Result is then replaced with the page count that DocumentPdfCreated
            // reads.
            if ((args.Result is bool) && (bool)args.Result)
            {
                pages = GetNumberOfPages(CreatedPdfFile);
            }
            args.Result = pages;
        }

        private void DocumentPdfCreated(object sender, RunWorkerCompletedEventArgs args)
        {
            // The worker is unhooked and dropped here, so the next EnteringForm builds a fresh
            // one.
            _backgroundWorker.DoWork -= new DoWorkEventHandler(CreateDocumentPdf);
            _backgroundWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(DocumentPdfCreated);
            _backgroundWorker.Dispose();
            _backgroundWorker = null;

            int pages = 0;
            // When Error is set, reading args.Result throws, so the result is read only on
            // success.
            if (args.Error != null)
            {
                _logger.LogErr("Error creating the document's PDF: " + args.Error.ToString());
            }
            else
            {
                pages = (int)args.Result;
            }

            // With zero pages, _pdfFile stays null. AddDocumentToOrder then adds nothing and no
            // scan dialog appears.
            if (pages > 0)
            {
                _pdfFile = CreatedPdfFile;
                _numberOfPages = pages;
                // Marks the file as not yet part of an order; AddDocumentToOrder clears the mark
                // once the document is pushed.
                NeedToDeletePDFFile = true;
            }
            else
            {
                _logger.LogErr("No PDF of the document to review");
            }

            if (CloseWaitDialog != null)
            {
                CloseWaitDialog();
            }
            if ((pages > 0) && (ShowScanDialog != null))
            {
                ShowScanDialog();
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// The document goes into the order: its print product (copies of the chosen pages) and the document itself;
        /// its PDF stays, and the scanned pages are done with.
        /// </summary>
        private void AddDocumentToOrder()
        {
            if (string.IsNullOrEmpty(_pdfFile))
            {
                return;
            }

            string productID = DocumentProductHelper.GetDocumentProductID(_printMode, PageSize);
            IProductInstance product = DocumentProductHelper.CreateProduct(productID, State, Mike);
            // If CreateProduct returns null, the document is still pushed to State, with a null
            // instance. For example, range "1-2" with 3 copies gives a quantity of 6.
            if (product != null)
            {
                Mike.AddProduct(product);
                product.Quantity = PagesToPrint * _quantity;
            }
            PushDocumentToState(_quantity, _numberOfPages, _printMode, product, _pageRange);
            NeedToDeletePDFFile = false;

            // The scanned pages and their thumbnails are removed from State once the document is
            // in the order.
            State.Remove("current-document-items");
            State.Remove("cached-document-thumbnails");
        }

        /// <summary>The number of pages the page range names (all pages without a range).</summary>
        protected int PagesToPrint
        {
            get
            {
                if (string.IsNullOrEmpty(_pageRange))
                {
                    return _numberOfPages;
                }

                // Traced with 10 pages and range "1-3,5,7-20": 1-3 gives 3, 5 gives 1, and 7-20 is
                // clipped to 7-10 for 4, making 8. A part without a leading number is skipped,
                // "4-x" counts as page 4, a reversed "5-3" adds 0, and overlaps count twice
                // ("1-3,2" gives 4).
                int pages = 0;
                foreach (string part in _pageRange.Split(','))
                {
                    string[] ends = part.Split('-');
                    int first, last;
                    if (!int.TryParse(ends[0], out first))
                    {
                        continue;
                    }
                    if ((ends.Length < 2) || !int.TryParse(ends[1], out last))
                    {
                        last = first;
                    }
                    first = Math.Max(first, 1);
                    last = Math.Min(last, _numberOfPages);
                    if (last >= first)
                    {
                        pages += last - first + 1;
                    }
                }
                return pages;
            }
        }

        private DocumentPageSize PageSize
        {
            get
            {
                // The stored value is cast straight to bool; a missing key means A4.
                if (State.Contains(LetterSizeStateKey) && (bool)State[LetterSizeStateKey])
                {
                    return DocumentPageSize.Letter;
                }
                return DocumentPageSize.A4;
            }
        }

        private string ProductDestination(string productID)
        {
            string[] destinations = null;
            try
            {
                string outputImmediacy = (string)State["output-immediacy"];
                // "btc" anywhere in the output immediacy, in any case, asks for the BTC
                // destinations.
                bool isBTC = (outputImmediacy != null) && outputImmediacy.ToLower().Contains("btc");
                ProductSupportMgr.Mgr.GetProductDestinationsAvailable(productID, (string)State["media-type"], isBTC, out destinations);
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error getting the destinations of product " + productID + ": " + ex.Message);
            }
            // Only the first available destination is used. Any failure is logged and gives null.
            return ((destinations != null) && (destinations.Length > 0)) ? destinations[0] : null;
        }

        private MIKE Mike
        {
            // Looked up from the task session on each use instead of being kept in a field.
            get { return SessionManager.Instance.GetTaskSession(State.TaskId).GetBusinessObject("mike") as MIKE; }
        }
        #endregion
    }
}
