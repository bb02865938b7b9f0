using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.MITETEC.Helpers;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Input;
using Xunit;

namespace Velneto.Tests
{
    // The document review (127: FormDocumentReview2XL's controller; its view is WPF, not run here) over a copy
    // of the shipped system base: entering with two scanned pages makes their PDF (PdfManager2) behind the wait dialog,
    // counts its pages and asks to scan another document; Action puts the document with the chosen copies and page range
    // into the session's document list, keeps its PDF and navigates "action" (no document print product is configured
    // here, so no product goes into the cart).
    [Collection("SystemBase")]
    public class DocumentReviewTests
    {
        class RecordingNavigator : Navigator
        {
            public string Last;
            public RecordingNavigator(string graph) : base(graph) { }
            public override void Navigate(string navigateValue) { Last = navigateValue; }
        }

        static void ReviewOrdersThePdfOfTheScannedPages()
        {
            Application.DoEvents();
            DeviceManager.Instance.InitDevices();
            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            Guid taskId = Guid.NewGuid();
            var navigator = new RecordingNavigator("Prints");
            navigator.CurrentState = StateFactory.Load("Prints", taskId);
            State state = navigator.CurrentState;
            state["application-name"] = "Prints";
            ISession session = SessionDAL.CreateSession(taskId);
            var mike = (MIKE)session.GetBusinessObject("mike");
            var input = Path.Combine(Environment.GetEnvironmentVariable("SYSTEMBASE"), "input");
            Directory.CreateDirectory(input);
            mike.CreateInputSourceCollection("Scanned", true, true, null);
            var pages = new List<IProductItem>();
            foreach (var name in new[] { "page1", "page2" })
            {
                string file = Path.Combine(input, name + ".jpg");
                using (var picture = new Bitmap(85, 110))
                    picture.Save(file, ImageFormat.Jpeg);
                IInputSource source = mike.AddSource(SourceCreator.CreateInputSource(@"FileCaptureDatastorePrivate\FileExtensionMappings", file), "Scanned", "Prints");
                pages.Add(mike.CreateItem((IProductItem)null, source, "4x6", "Local", "Prints", null));
            }
            state["current-document-items"] = pages;
            var review = new FormDocumentReview2XLController(navigator);
            bool waiting = false, askedToScan = false;
            review.ShowWaitDialog += () => waiting = true;
            review.CloseWaitDialog += () => waiting = false;
            review.ShowScanDialog += () => askedToScan = true;

            review.EnteringForm();
            Assert.True(waiting);
            DateTime end = DateTime.Now.AddSeconds(60);
            while (waiting && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }

            Assert.False(waiting);
            Assert.True(askedToScan);
            Assert.Equal(2, review.NumberOfPages);
            Assert.True(File.Exists(review.PDFFile));
            Assert.True(review.NeedToDeletePDFFile);

            // Action waits until the view has the PDF (NavAvailable); the copies stay within 1 and the maximum
            review.HandleAction();
            Assert.Null(navigator.Last);
            review.NavAvailable = true;
            review.Quantity = 0;
            Assert.Equal(1, review.Quantity);
            review.Quantity = 3;
            review.PageRange = "2";
            review.HandleAction();

            Assert.Equal("action", navigator.Last);
            var document = Assert.Single((List<IDocumentPrintProductInfo>)state["selected-document-product-info-list"]);
            Assert.Equal(review.PDFFile, document.FullName);
            Assert.Equal(2, document.NumberOfPages);
            Assert.Equal(3, document.Quantity);
            Assert.Equal("2", document.PageRange);
            Assert.False(review.NeedToDeletePDFFile);
            Assert.False(state.Contains("current-document-items"));
        }

        [Fact]
        public void ReviewOrdersThePdfOfTheScannedPagesInTheChosenCopiesAndRange()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(ReviewOrdersThePdfOfTheScannedPages));
        }

        class DocumentPrintApp : Velneto.PM.ApplicationControllers.DocumentPrintAppController
        {
            public bool OtherChecksPass() { return CheckOther(); }
        }

        // The document print application is offered while the customer's session carried over from a task holds an
        // empty cart, and left out once the cart holds a product.
        [Fact]
        public void DocumentPrintIsOfferedWhileTheCartIsEmpty()
        {
            SetupTests.InFreshDomain(() => SetupTests.Run(() =>
            {
                Guid taskId = Guid.NewGuid();
                ISession session = SessionDAL.CreateSession(taskId);
                SessionManager.Instance.ContinueSession(taskId);
                Assert.Same(session, SessionManager.Instance.GetTaskSession(Guid.Empty));
                var mike = (MIKE)session.GetBusinessObject("mike");
                Assert.Empty(mike.GetSelectedProducts());
                Assert.True(new DocumentPrintApp().OtherChecksPass());

                IProductInstance product = mike.CreateProduct("4x6", "Local", "Thermal", "Prints");
                mike.AddProduct(product);
                product.Quantity = 1;
                Assert.False(new DocumentPrintApp().OtherChecksPass());
            }));
        }
    }
}
