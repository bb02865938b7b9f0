/*
 * Embeds a Windows Forms PDF reader control in a WPF user control and offers modal keypads for the
 * copy count and page range. The constructor copies the grid's colour onto the reader and
 * subscribes the keypad buttons, and Unloaded unsubscribes them. Every keypad path pulls its
 * starting value from a FormDocumentReviewXL.IController in DataContext and pushes the new value
 * back only on an OK result. DisplayPDF and KioskViewRemoved delegate to the reader, and Cleanup
 * disposes the reader and its host, so those two calls must not follow it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Drawing;
using Velneto.PM.GUIComponentsXL;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Controls;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Preview
{
    /// <summary>
    /// Interaction logic for DocumentReviewContainer.xaml
    /// </summary>
    public partial class DocumentReviewContainer : System.Windows.Controls.UserControl, IComponentConnector
    {
        /// <summary>
        /// The named controls used below exist only after InitializeComponent has run.
        /// </summary>
        public DocumentReviewContainer()
        {
            this.InitializeComponent();

            // Requires a SolidColorBrush background; otherwise the cast yields null and reading
            // Color throws.
            SolidColorBrush solidBrush = _gridPdfReader.Background as SolidColorBrush;
            byte r = solidBrush.Color.R;
            byte g = solidBrush.Color.G;
            byte b = solidBrush.Color.B;

            // FromArgb with three values sets alpha to 255, so any transparency in the grid brush
            // is lost, e.g. #40112233 becomes opaque 0x11, 0x22, 0x33.
            _adobeReaderControl.Background = System.Drawing.Color.FromArgb(r, g, b);
            
            this._quantityKeyboardBtn.Click += new RoutedEventHandler(_quantityKeyboardBtn_Click);
            // These handlers are attached only once, so after the first Unloaded the keypad
            // buttons no longer respond even if the control is shown again.
            this.Unloaded += new RoutedEventHandler(DocumentReviewContainer_Unloaded);
            this._pageRangeKeyboardBtn.Click += new RoutedEventHandler(_pageRangeKeyboardBtn_Click);
        }

        /// <summary>
        /// Mirrors the constructor's subscriptions and removes itself too, so it cannot run twice.
        /// </summary>
        private void DocumentReviewContainer_Unloaded(object sender, RoutedEventArgs e)
        {
            this._quantityKeyboardBtn.Click -= new RoutedEventHandler(_quantityKeyboardBtn_Click);
            this._pageRangeKeyboardBtn.Click -= new RoutedEventHandler(_pageRangeKeyboardBtn_Click);
            this.Unloaded -= new RoutedEventHandler(DocumentReviewContainer_Unloaded);
        }

        /// <summary>
        /// Silently skips everything when DataContext is not the expected controller.
        /// </summary>
        private void _quantityKeyboardBtn_Click(object sender, RoutedEventArgs e)
        {
            FormDocumentReviewXL.IController c = this.DataContext as FormDocumentReviewXL.IController;
            if (c != null)
            {
                DocumentQuantityKeyboardXL kb = new DocumentQuantityKeyboardXL();
                kb.TitleDatabaseKey = "FormCDCopies.Copies";
                kb.MaxDigits = 4;
                kb.Quantity = c.Quantity;
                // ShowDialog blocks until the keypad closes, so DialogResult is final when read
                // below.
                kb.ShowDialog();

                // Only the result check and controller assignment are guarded; an exception there
                // is logged and the keypad is still disposed below.
                try
                {
                    if (kb.DialogResult == DialogResult.OK)
                    {
                        c.Quantity = kb.Quantity;
                    }
                }
                catch (Exception ex)
                {
                    LoggingHelper logger = new LoggingHelper("DocumentReviewContainer");
                    logger.LogErr("Error on Document Quantity keyad button: " + ex.ToString());
                }

                // Disposal happens on every path that reaches here, including OK, cancel and a
                // logged exception.
                kb.Dispose();
                kb = null;
            }
        }

        /// <summary>
        /// Follows the quantity handler's pattern for the page range value.
        /// </summary>
        private void _pageRangeKeyboardBtn_Click(object sender, RoutedEventArgs e)
        {
            FormDocumentReviewXL.IController c = this.DataContext as FormDocumentReviewXL.IController;
            if (c != null)
            {
                DocumentPageRangeKeyboardXL kb = new DocumentPageRangeKeyboardXL();
                kb.TitleDatabaseKey = "FormDocumentKeyboardXLTitle.PageRange";
                kb.PageRange = c.PageRange;
                // The keypad receives the total page count together with the current range.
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
                    LoggingHelper logger = new LoggingHelper("DocumentReviewContainer");
                    logger.LogErr("Error on Document Quantity keyad button: " + ex.ToString());
                }

                kb.Dispose();
                kb = null;
            }
        }

        /// <summary>
        /// Opens the same page range keypad as the button, so clicking the shown value edits it
        /// too.
        /// </summary>
        private void _pageRangeValue_MouseDown(object sender, MouseButtonEventArgs e)
        {
            FormDocumentReviewXL.IController c = this.DataContext as FormDocumentReviewXL.IController;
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
                    LoggingHelper logger = new LoggingHelper("DocumentReviewContainer");
                    logger.LogErr("Error on Document Quantity keyad button: " + ex.ToString());
                }

                kb.Dispose();
                kb = null;
            }
        }

        /// <summary>
        /// Takes no password, unlike the other container's variant, and returns the reader's setup
        /// result unchanged.
        /// </summary>
        public bool DisplayPDF(string fileName, int numberOfPages)
        {
            bool retVal = _adobeReaderControl.SetupPDFViewer(fileName, numberOfPages);
            
            return retVal;
        }

        public void KioskViewRemoved()
        {
            this._adobeReaderControl.ClearPDFViewer();
        }

        /// <summary>
        /// Safe to call repeatedly because each field is nulled after disposal; the reader goes
        /// before its host.
        /// </summary>
        public void Cleanup()
        {
            if (_adobeReaderControl != null)
            {
                _adobeReaderControl.Dispose();
                _adobeReaderControl = null;
            }

            if (_adobeReaderHost != null)
            {
                // Detaching the child before disposing the host leaves the host without a
                // reference to the already disposed reader.
                _adobeReaderHost.Child = null;
                _adobeReaderHost.Dispose();
                _adobeReaderHost = null;
            }
        }
    }
}
