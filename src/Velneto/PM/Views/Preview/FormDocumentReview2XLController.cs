/*
 * Moves the document review's PDF work onto a PdfManager2. The base controller's four virtual
 * hooks (GetPages, CreatedPdfFile, GetNumberOfPages, PushDocumentToState) each forward to a single
 * instance made on first use. This lets the base class's background work and order handling run
 * unchanged against it. The instance lives until ClearOutEverything releases its cached images and
 * drops it, and any later hook call makes a fresh one.
 */
namespace Velneto.PM.Views.Preview
{
    using Velneto.MITETEC.Helpers;
    using Velneto.PM.MIKEObjects;
    using Microsoft.ApplicationBlocks.UIProcess;
    using System.ComponentModel;

    /// <summary>
    /// Controller of the second document review (FormDocumentReview2XL): the document review of FormDocumentReviewXLController,
    /// its PDF made and counted by PdfManager2 (PdfProcessor: a password-protected PDF keeps its password), the preview's
    /// rasterized pages dropped at the end.
    /// </summary>
    public class FormDocumentReview2XLController : FormDocumentReviewXLController, FormDocumentReview2XL.IController
    {
        private PdfManager2 _pdfManager2;

        public FormDocumentReview2XLController(Navigator navigator)
            : base(navigator)
        {
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormDocumentReview2XLController");
        }

        public string PdfPassword
        {
            // Null until DocumentPdfCreated has stored a PDF, so the view gets no password before
            // there is a document to open.
            get { return string.IsNullOrEmpty(PDFFile) ? null : PdfManager2.PdfPassword; }
        }

        public override void ClearOutEverything()
        {
            base.ClearOutEverything();
            if (_pdfManager2 != null)
            {
                _pdfManager2.DisposeCachedImages();
                _pdfManager2 = null;
            }
        }

        private PdfManager2 PdfManager2
        {
            get
            {
                if (_pdfManager2 == null)
                {
                    _pdfManager2 = new PdfManager2();
                }
                return _pdfManager2;
            }
        }

        protected override void GetPages(object sender, DoWorkEventArgs args)
        {
            PdfManager2.GetPages(sender, args);
        }

        protected override string CreatedPdfFile
        {
            get { return PdfManager2.FileName; }
        }

        protected override int GetNumberOfPages(string pdfFile)
        {
            // This runs on the background worker thread from CreateDocumentPdf, and passes the
            // manager's password so a protected file can still be counted.
            return PdfManager2.GetNumberOfPages2(pdfFile, PdfManager2.PdfPassword);
        }

        protected override void PushDocumentToState(int quantity, int numPages, DocumentPrintMode printMode, IProductInstance instance, string pageRange)
        {
            PdfManager2.PushDocumentToState(quantity, numPages, printMode, instance, pageRange);
        }
    }
}
