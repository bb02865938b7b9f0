/*
 * Hosts a Windows Forms PDF viewer inside a WPF user control and lets the user change the copy
 * count and page range through modal on-screen keypads. The constructor matches the viewer's
 * background to the surrounding grid and wires the keypad buttons, and the Unloaded handler
 * removes that wiring. Each keypad handler reads its starting values from a
 * FormDocumentReview2XL.IController found in DataContext and writes the result back only when the
 * dialog returns OK. DisplayPDF and KioskViewRemoved forward to the viewer, and Cleanup releases
 * the viewer and its host, after which neither may be called.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Controls;
using System.Drawing;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.Views.Preview
{
    /// <summary>
    /// Interaction logic for DocumentReview2Container.xaml
    /// </summary>
    public partial class DocumentReview2Container : System.Windows.Controls.UserControl, IComponentConnector
    {
        /// <summary>
        /// InitializeComponent must run first because the named elements used below are created by
        /// it and are null before it.
        /// </summary>
        public DocumentReview2Container()
        {
            this.InitializeComponent();

            // The grid's background must be a SolidColorBrush; any other brush type or none leaves
            // solidBrush null and the next line throws.
            SolidColorBrush solidBrush = _gridPdfReader.Background as SolidColorBrush;
            byte r = solidBrush.Color.R;
            byte g = solidBrush.Color.G;
            byte b = solidBrush.Color.B;

            // Only RGB is copied, so the viewer is always opaque: a grid brush of #80336699 gives
            // the viewer 0x33, 0x66, 0x99 at full alpha.
            _pdfViewerControl.Background = System.Drawing.Color.FromArgb(r, g, b);
            
            this._quantityKeyboardBtn.Click += new RoutedEventHandler(_quantityKeyboardBtn_Click);
            // Subscription happens only here in the constructor, so once Unloaded removes it the
            // buttons stay unwired even if the control is loaded again.
            this.Unloaded += new RoutedEventHandler(DocumentReview2Container_Unloaded);
            this._pageRangeKeyboardBtn.Click += new RoutedEventHandler(_pageRangeKeyboardBtn_Click);
        }

        /// <summary>
        /// Each removal matches an addition in the constructor, and the handler also detaches
        /// itself so it runs at most once.
        /// </summary>
        private void DocumentReview2Container_Unloaded(object sender, RoutedEventArgs e)
        {
            this._quantityKeyboardBtn.Click -= new RoutedEventHandler(_quantityKeyboardBtn_Click);
            this._pageRangeKeyboardBtn.Click -= new RoutedEventHandler(_pageRangeKeyboardBtn_Click);
            this.Unloaded -= new RoutedEventHandler(DocumentReview2Container_Unloaded);
        }

        /// <summary>
        /// Does nothing unless DataContext implements the controller interface.
        /// </summary>
        private void _quantityKeyboardBtn_Click(object sender, RoutedEventArgs e)
        {
            FormDocumentReview2XL.IController c = this.DataContext as FormDocumentReview2XL.IController;
            if (c != null)
            {
                DocumentQuantityKeyboardXL kb = new DocumentQuantityKeyboardXL();
                kb.TitleDatabaseKey = "FormCDCopies.Copies";
                kb.MaxDigits = 4;
                kb.Quantity = c.Quantity;
                // The keypad is modal, so the code below runs only after the user closes it.
                kb.ShowDialog();

                // The try covers only reading the result and assigning it to the controller, so a
                // failing setter is logged rather than thrown, while failures in ShowDialog are
                // not caught here.
                try
                {
                    if (kb.DialogResult == DialogResult.OK)
                    {
                        c.Quantity = kb.Quantity;
                    }
                }
                catch (Exception ex)
                {
                    LoggingHelper logger = new LoggingHelper("DocumentReview2Container");
                    logger.LogErr("Error on Document Quantity keyad button: " + ex.ToString());
                }

                // The keypad is disposed whether the assignment succeeded or was logged.
                kb.Dispose();
                kb = null;
            }
        }

        /// <summary>
        /// Same flow as the quantity handler, but edits the page range string.
        /// </summary>
        private void _pageRangeKeyboardBtn_Click(object sender, RoutedEventArgs e)
        {
            FormDocumentReview2XL.IController c = this.DataContext as FormDocumentReview2XL.IController;
            if (c != null)
            {
                DocumentPageRangeKeyboardXL kb = new DocumentPageRangeKeyboardXL();
                kb.TitleDatabaseKey = "FormDocumentKeyboardXLTitle.PageRange";
                kb.PageRange = c.PageRange;
                // The document's page count goes to the keypad alongside the current range.
                kb.Totalnumofpages = c.NumberOfPages;
                kb.ShowDialog();

                try
                {
                    if (kb.DialogResult == DialogResult.OK)
                    {
                        c.PageRange = kb.PageRange;
                    }
                }
                catch (Exception ex)
                {
                    LoggingHelper logger = new LoggingHelper("DocumentReview2Container");
                    logger.LogErr("Error on Document Quantity keyad button: " + ex.ToString());
                }

                kb.Dispose();
                kb = null;
            }
        }
        
        /// <summary>
        /// Repeats the page range button's logic so clicking the displayed value opens the same
        /// keypad.
        /// </summary>
        private void _pageRangeValue_MouseDown(object sender, MouseButtonEventArgs e)
        {
            FormDocumentReview2XL.IController c = this.DataContext as FormDocumentReview2XL.IController;
            if (c != null)
            {
                DocumentPageRangeKeyboardXL kb = new DocumentPageRangeKeyboardXL();
                kb.TitleDatabaseKey = "FormDocumentKeyboardXLTitle.PageRange";
                kb.PageRange = c.PageRange;
                kb.Totalnumofpages = c.NumberOfPages;
                kb.ShowDialog();

                try
                {
                    if (kb.DialogResult == DialogResult.OK)
                    {
                        c.PageRange = kb.PageRange;
                    }
                }
                catch (Exception ex)
                {
                    LoggingHelper logger = new LoggingHelper("DocumentReview2Container");
                    logger.LogErr("Error on Document Quantity keyad button: " + ex.ToString());
                }

                kb.Dispose();
                kb = null;
            }
        }

        /// <summary>
        /// Returns whatever SetupPDFViewer reports, passing the password through unchanged.
        /// </summary>
        public bool DisplayPDF(string fileName, string pdfPassword, int numberOfPages)
        {
            bool retVal = _pdfViewerControl.SetupPDFViewer(fileName,pdfPassword, numberOfPages);
            
            return retVal;
        }

        public void KioskViewRemoved()
        {
            this._pdfViewerControl.ClearPDFViewer();
        }

        /// <summary>
        /// The null checks let this run more than once; the viewer is disposed before its host.
        /// </summary>
        public void Cleanup()
        {
            if (_pdfViewerControl != null)
            {
                _pdfViewerControl.Dispose();
                _pdfViewerControl = null;
            }

            if (_pdfViewerHost != null)
            {
                // The child is detached first so the host no longer references the disposed viewer
                // when it is itself disposed.
                _pdfViewerHost.Child = null;
                _pdfViewerHost.Dispose();
                _pdfViewerHost = null;
            }
        }
    }
}
