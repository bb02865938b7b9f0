/*
 * Runs a kiosk screen where a customer previews a selected photo with typed text on it, while a
 * controller reached through the nested interface does the rotating, cropping and text drawing.
 * Every change, whether a button, an image cell or a text edit, ends in RefreshPreview.
 * RefreshPreview renders the selected image, passes it with the edit-box text to the controller,
 * and shows the bitmap the controller returns. Key presses in the edit box are filtered to about
 * three lines of 20 characters. Deleting the order asks for confirmation first.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.DPS.Preview2
{
    public partial class FormPreviewComposition : FormPreviewBase2, IKioskViewTransition, IKioskViewTransition3, IKioskInitializeView
    {
        /// <summary>
        /// The form calls these members and never does image work itself; PreviewImage and
        /// EditBoxTextChanged are only used while WasImageSelected is true.
        /// </summary>
        public interface IPreviewComposition
        {
            bool WasImageSelected { get; }
            void RotateRightClicked();
            void RotateLeftClicked();
            void CropClicked();            
            Bitmap EditBoxTextChanged(string newtext, Bitmap bitmap);
            string GetEditText();
            IRenderable PreviewImage { get; }
            ViewChange ShouldShowView();
        }

        private LoggingHelper _log;

        private bool _acceptnextcharacter = true;

        public FormPreviewComposition(ViewSettings viewSettings) : base(viewSettings)
        {
            // This call is required by the WinForms Designer.
            InitializeComponent();

            _log = new LoggingHelper("FormPreviewComposition");

            _createexplodedviewers = false;
        }

        public FormPreviewComposition()
        {
            // This call is required by the WinForms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// The as-cast yields null when the controller does not implement IPreviewComposition, so
        /// every call through this property needs a matching controller.
        /// </summary>
        private IPreviewComposition MyController
        {
            get
            {
                return this.Controller as IPreviewComposition;
            }
        }

        #region IKioskInitializeView members

        /// <summary>
        /// The controller's answer decides whether this form is shown when navigation lands on it.
        /// </summary>
        ViewChange IKioskInitializeView.InitializeKioskFormView()
        {
            // Use this controller code to determine if the form should be shown (where we land coming in).
            return MyController.ShouldShowView();
        }

        #endregion


        #region IKioskViewTransition Members

        /// <summary>
        /// Called by the dialog when the dialog becomes active, just before it is shown.
        /// </summary>
        public void KioskViewActivated()
        {
            RefreshProductSummary();

            // The text must be loaded before RefreshPreview so the first preview already carries
            // it; if the value differs, setting Text also raises TextChanged and refreshes once
            // more.
            editboxEnterText.Text = MyController.GetEditText();
            EnteringForm();

            RefreshPreview();
        }

        public void KioskViewRemoved()
        {
            ExitingForm();
        }

        #endregion


        private void btnRotateLeft_Click(object sender, EventArgs e)
        {
            MyController.RotateLeftClicked();
            
            RefreshPreview();
        }       

        private void btnRotateRight_Click(object sender, EventArgs e)
        {
            MyController.RotateRightClicked();
           
            RefreshPreview();
        }

        private void btnCrop_Click(object sender, EventArgs e)
        {            
            // Unlike the rotate buttons, no refresh follows here, so any change to the preview
            // rests on the controller.
            MyController.CropClicked();
        }

        private void editboxEnterText_TextChanged(object sender, EventArgs e)
        {
            RefreshPreview();
        }

        /// <summary>
        /// The base handler changes the selected image, so the preview is rebuilt afterwards.
        /// </summary>
        protected override void imageCell_Click(int cellnum, int pagenum)
        {
            base.imageCell_Click(cellnum, pagenum);

            RefreshPreview();
        }

        private void editboxEnterText_KeyDown(object sender, KeyEventArgs e)
        {
            // A key for which ValidateText returns false is swallowed before it reaches the box.
            e.SuppressKeyPress = !ValidateText(e.KeyData);
        }

        private void RefreshPreview()
        {
            try
            {
                // The old image is cleared and hidden first, so a failed render leaves nothing
                // stale on screen.
                imaPreview.ClearImage();
                imaPreview.Hide();

                if (MyController.WasImageSelected)
                {
                    btnCrop.Enabled = true;
                    btnRotateLeft.Enabled = true;
                    btnRotateRight.Enabled = true;
                    btnSaveOrder.Enabled = true;

                    // The render must finish first, because the next line reads imaPreview.Image
                    // and casts it to Bitmap.
                    imaPreview.Render(this.Name, MyController.PreviewImage, Velneto.RetailPlatform.Imaging.Common.ImageSize.Medium, null);
                    // The controller draws the current text over the rendered bitmap, and its
                    // result becomes the displayed image.
                    imaPreview.PreRenderedImageSource =  MyController.EditBoxTextChanged(editboxEnterText.Text, (Bitmap)imaPreview.Image); 
                    imaPreview.Show();

                }
                else
                {
                    // With no image selected, editing and saving are all disabled.
                    btnCrop.Enabled = false;
                    btnRotateLeft.Enabled = false;
                    btnRotateRight.Enabled = false;
                    btnSaveOrder.Enabled = false;

                }

            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while refreshing the preview image. {0}", ex.ToString());
            }
        }

        private bool ValidateText(Keys key)
        {
            bool result = true;

            try
            {
                // Split the string to calculate the number of characters in each line and to find number of lines.
                string[] text = editboxEnterText.Text.Split(new string[] { "\r\n" }, 4, System.StringSplitOptions.None);
                // A split limit of 4 puts any text after a third line break into one fourth
                // element.
                int cursorIndex = editboxEnterText.SelectionStart;

                // Return is refused once three lines exist: "ab\r\ncd\r\nef" splits into 3 parts,
                // so a fourth line cannot be started.
                if (key == Keys.Return)
                {
                    if (text.Length > 2)
                    {
                        result = false;

                    }
                    else
                    {
                        result = true;
                    }
                }

                // Handle the Backspace and Delete keys.
                // Handle the left right and up down.
                else if (key == Keys.Delete || key == Keys.Back || key == Keys.Left || key == Keys.Right || key == Keys.Up || key == Keys.Down)
                {
                    result = true;
                }
                else if (text.Length>0 && (cursorIndex <= text[0].Length))
                {
                    // The caret is in the first line, and typing is allowed while that line has 19
                    // or fewer characters, so it can reach 20 at most.
                    if (text[0].Length + 1 <= 20)
                    {
                        result = true;
                        
                    }
                    else
                    {
                        result = false;

                    }
                }
                else if (text.Length > 1 && (cursorIndex <= (text[0].Length) + (text[1].Length) + 2))
                {
                    // The +2 counts the "\r\n" after line one; with line one "abc" and line two
                    // "de", any caret index up to 3+2+2=7 falls in line two.
                    if (text[1].Length + 1 <= 20)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                else if (text.Length > 2 && (cursorIndex <= (text[0].Length) + (text[1].Length) + (text[2].Length) + 4))
                {
                    // The +4 counts the two line breaks before line three, which has the same
                    // 20-character limit.
                    if (text[2].Length + 1 <= 20)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    // A caret past the third line is not limited.
                    result = true;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred whlie validating the text. {0}", ex.ToString());
                // If validation throws, the key is suppressed.
                result = false;
            }

            return result;
        }

        protected override void btnDeleteOrder_Click(object sender, EventArgs e)
        {
            var formMsgBox = new KioskMessageBox
            {
                TextColor = Color.FromArgb(72, 72, 72),
                LabelDatabaseKeys = "FormManageOrders.lblNoDelete,FormManageOrders.lblYesDelete",
                ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.Yes",
                BackgroundDatabaseKey = "Dialog.Background.Alert",
                MessageDatabaseKey = "FormManageOrders.msgConfirmDelete"
            };

            formMsgBox.ShowDialog();

            // Index 0 is the first button in ButtonDatabaseKeys, the No button.
            if (formMsgBox.ButtonPressed == 0)
            {
                return; // No button - return
            }

            // The order is deleted only after Yes, by the base handler.
            base.btnDeleteOrder_Click(sender, e);
        }

    }
}
