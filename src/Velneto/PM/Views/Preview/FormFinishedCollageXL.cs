/*
 * Shows the finished collage preview on a 1920x1080 kiosk screen and lets the customer set how
 * many sheets to order, change the collage or add text. On activation it subscribes to the
 * controller's PreviewReady event, then a 100 ms one-shot timer asks the controller for the image;
 * while it waits, a label over the viewer blinks and ViewBusy blocks start-over, back and the
 * action button. PreviewReady is marshalled to the UI thread, stops the blinking, unsubscribes and
 * shows the image. The arrow buttons and the numeric keypad each pass the new quantity to
 * SetProductQuantity and then call UpdateControls. UpdateControls refreshes the cart totals, the
 * quantity field and which arrows are enabled, and warns at most once per activation when prints
 * ordered exceed the controller's maximum, where -1 means no limit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;
using Velneto.PM.GUIComponentsXL;
using Velneto.PM.Views.Keyboards;

namespace Velneto.PM.Views.Preview
{
    public class FormFinishedCollageXL : KioskFormBaseXL, IKioskActionSettings, IKioskViewTransition
    {
        private ImaViewer axImxViewer1;

        /// <summary>
        /// What the XL screen asks of its controller (FormFinishedCollageXLController) beyond FormFinishedCollage's contract.
        /// </summary>
        public interface IController
        {
            bool IsWide();
        }

        /// <summary>
        /// Reads the screen's navigator attributes before the controls are built. Only a
        /// case-insensitive "false" turns a feature off, so a missing or empty attribute leaves it
        /// on.
        /// </summary>
        public FormFinishedCollageXL(ViewSettings viewSettings) : base(viewSettings)
        {
            // If the attribute isn't there, assume True, otherwise look to see if it is False
            // then assume false otherwise assume true
            string val = viewSettings.Navigator.GetAttribute("AllowChangeCollage", "");
            if (val != null && val.ToLower().Equals("false"))
                _allowChangeCollage = false;

            val = viewSettings.Navigator.GetAttribute("AllowTextEdit", "");
            if (val != null && val.ToLower().Equals("false"))
                _allowTextEdit = false;

            // These keys are taken as they come, empty by default, and SetFormState writes them
            // over the change button's designer keys on every activation.
            _changeKey = viewSettings.Navigator.GetAttribute("ChangeCollageBtn", "");
            _changeText = viewSettings.Navigator.GetAttribute("ChangeCollageText", "");
            m_EventLogger = new LoggingHelper("FormFinishedCollage");
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                // Stops the render-delay timer in case the form is disposed before its single tick
                // has fired.
                DisposeTimer();
            }

            base.Dispose(disposing);
        }

    #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.axImxViewer1 = new ImaViewer();
            this.quantityUpBtn = new ImageButton();
            this.quantityDownBtn = new ImageButton();
            this.quantityLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFieldsXL();
            this.transparentLabelPleaseWait = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.quantityValue = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.customQuantityButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.changeCollage = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.addText = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.panelLine1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.panelLine1)).BeginInit();
            this.SuspendLayout();
            // axImxViewer1
            this.axImxViewer1.BackColor = System.Drawing.Color.SteelBlue;
            this.axImxViewer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.axImxViewer1.ForeColor = System.Drawing.Color.White;
            this.axImxViewer1.Location = new System.Drawing.Point(312, 158);
            this.axImxViewer1.Name = "axImxViewer1";
            this.axImxViewer1.Size = new System.Drawing.Size(854, 854);
            this.axImxViewer1.TabIndex = 5;
            // quantityUpBtn
            this.quantityUpBtn.DatabaseKey = "TN8ImageCellXL.QuantityUp";
            this.quantityUpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TN8ImageCellXL;
            this.quantityUpBtn.Hilighted = false;
            this.quantityUpBtn.IdentifierForControl = null;
            this.quantityUpBtn.Location = new System.Drawing.Point(1597, 261);
            this.quantityUpBtn.Name = "quantityUpBtn";
            this.quantityUpBtn.SecureLogging = false;
            this.quantityUpBtn.Size = new System.Drawing.Size(55, 46);
            this.quantityUpBtn.StaticContentControl = true;
            this.quantityUpBtn.TabIndex = 17;
            this.quantityUpBtn.Text = null;
            this.quantityUpBtn.TextAlignLocked = false;
            this.quantityUpBtn.TextColorKey = null;
            this.quantityUpBtn.TextDatabaseKey = null;
            this.quantityUpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TN8ImageCellXL;
            this.quantityUpBtn.TextMargin = 0;
            this.quantityUpBtn.TextOpacity = 255;
            this.quantityUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.TextUseParentText = false;
            this.quantityUpBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.Click += new System.EventHandler(this.quantityUpBtn_Click);
            // quantityDownBtn
            this.quantityDownBtn.DatabaseKey = "TN8ImageCellXL.QuantityDown";
            this.quantityDownBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TN8ImageCellXL;
            this.quantityDownBtn.Hilighted = false;
            this.quantityDownBtn.IdentifierForControl = null;
            this.quantityDownBtn.Location = new System.Drawing.Point(1597, 341);
            this.quantityDownBtn.Name = "quantityDownBtn";
            this.quantityDownBtn.SecureLogging = false;
            this.quantityDownBtn.Size = new System.Drawing.Size(55, 46);
            this.quantityDownBtn.StaticContentControl = true;
            this.quantityDownBtn.TabIndex = 18;
            this.quantityDownBtn.Text = null;
            this.quantityDownBtn.TextAlignLocked = false;
            this.quantityDownBtn.TextColorKey = null;
            this.quantityDownBtn.TextDatabaseKey = null;
            this.quantityDownBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TN8ImageCellXL;
            this.quantityDownBtn.TextMargin = 0;
            this.quantityDownBtn.TextOpacity = 255;
            this.quantityDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.TextUseParentText = false;
            this.quantityDownBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.Click += new System.EventHandler(this.quantityDownBtn_Click);
            // quantityLabel
            this.quantityLabel.DatabaseKey = "";
            this.quantityLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.quantityLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common_Dialog_Text;
            this.quantityLabel.ForeColor = System.Drawing.Color.White;
            this.quantityLabel.IdentifierForControl = null;
            this.quantityLabel.Location = new System.Drawing.Point(1685, 295);
            this.quantityLabel.Name = "quantityLabel";
            this.quantityLabel.Size = new System.Drawing.Size(223, 56);
            this.quantityLabel.StaticContentControl = true;
            this.quantityLabel.TabIndex = 49;
            this.quantityLabel.Text = "quantityLabel";
            this.quantityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.quantityLabel.TextAlignLocked = false;
            this.quantityLabel.TextColorKey = "Dialog.ButtonText";
            this.quantityLabel.TextDatabaseKey = "";
            this.quantityLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common_Dialog_Text;
            this.quantityLabel.TextMargin = 0;
            this.quantityLabel.TextOpacity = 255;
            this.quantityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityLabel.TextUseParentText = true;
            this.quantityLabel.Trimming = System.Drawing.StringTrimming.Word;
            // orderFields
            this.orderFields.IdentifierForControl = null;
            this.orderFields.LocalizedCoordsLanguage = "";
            this.orderFields.Location = new System.Drawing.Point(1491, 890);
            this.orderFields.MaxSelectable = "";
            this.orderFields.MaxSelectableLabelKey = "OrderInformation.MaxSelectable";
            this.orderFields.MaxSelectableVisible = false;
            this.orderFields.Name = "orderFields";
            this.orderFields.OrderTotal = "";
            this.orderFields.OrderTotalVisible = true;
            this.orderFields.PrintsOrdered = "";
            this.orderFields.PrintsOrderedVisible = true;
            this.orderFields.PrintsRemaining = "";
            this.orderFields.PrintsRemainingVisible = false;
            this.orderFields.setPrintsOrderedLabel = "OrderInformation.PrintsOrdered";
            this.orderFields.setTotalPicturesLabel = "OrderInformation.TotalPictures";
            this.orderFields.Size = new System.Drawing.Size(421, 175);
            this.orderFields.StaticContentControl = true;
            this.orderFields.TabIndex = 50;
            this.orderFields.TotalPictures = "";
            this.orderFields.TotalPicturesVisible = true;
            // transparentLabelPleaseWait
            this.transparentLabelPleaseWait.DatabaseKey = "TN6ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.Font = new System.Drawing.Font("Arial", 14F);
            this.transparentLabelPleaseWait.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common_DB_Text;
            this.transparentLabelPleaseWait.ForeColor = System.Drawing.Color.White;
            this.transparentLabelPleaseWait.IdentifierForControl = null;
            this.transparentLabelPleaseWait.Location = new System.Drawing.Point(596, 521);
            this.transparentLabelPleaseWait.Name = "transparentLabelPleaseWait";
            this.transparentLabelPleaseWait.Size = new System.Drawing.Size(264, 72);
            this.transparentLabelPleaseWait.StaticContentControl = true;
            this.transparentLabelPleaseWait.TabIndex = 114;
            this.transparentLabelPleaseWait.Text = "transparentLabel1";
            this.transparentLabelPleaseWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabelPleaseWait.TextAlignLocked = false;
            this.transparentLabelPleaseWait.TextColorKey = "ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.TextDatabaseKey = "TN6ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common_DB_Text;
            this.transparentLabelPleaseWait.TextMargin = 0;
            this.transparentLabelPleaseWait.TextOpacity = 255;
            this.transparentLabelPleaseWait.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelPleaseWait.TextUseParentText = false;
            this.transparentLabelPleaseWait.Trimming = System.Drawing.StringTrimming.Word;
            // quantityValue
            this.quantityValue.DatabaseKey = "TN8ImageCellXL.QuantityFieldBackground";
            this.quantityValue.ForeColor = System.Drawing.Color.White;
            this.quantityValue.Location = new System.Drawing.Point(1597, 312);
            this.quantityValue.Margin = new System.Windows.Forms.Padding(0);
            this.quantityValue.Name = "quantityValue";
            this.quantityValue.Size = new System.Drawing.Size(53, 26);
            this.quantityValue.TabIndex = 117;
            this.quantityValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.quantityValue.TextAlignLocked = false;
            this.quantityValue.TextColorKey = "Common.Color.Blue";
            this.quantityValue.TextDatabaseKey = null;
            this.quantityValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common_Dialog_Text;
            this.quantityValue.TextMargin = 5;
            this.quantityValue.TextOpacity = 255;
            this.quantityValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityValue.TextUseParentText = true;
            // customQuantityButton
            this.customQuantityButton.ButtonSize = new System.Drawing.Size(79, 79);
            this.customQuantityButton.Checked = false;
            this.customQuantityButton.DatabaseKey = "Keypad.Button";
            this.customQuantityButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common_Dialog_Text;
            this.customQuantityButton.Hilighted = false;
            this.customQuantityButton.IdentifierForControl = null;
            this.customQuantityButton.Location = new System.Drawing.Point(1511, 611);
            this.customQuantityButton.Name = "customQuantityButton";
            this.customQuantityButton.SecureLogging = false;
            this.customQuantityButton.Size = new System.Drawing.Size(191, 153);
            this.customQuantityButton.StaticContentControl = true;
            this.customQuantityButton.TabIndex = 118;
            this.customQuantityButton.Text = "customQuantityButton";
            this.customQuantityButton.TextAlignLocked = false;
            this.customQuantityButton.TextColorKey = "Dialog.ButtonText";
            this.customQuantityButton.TextDatabaseKey = "FormBatchCustomSelect2.QuantityButton";
            this.customQuantityButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common_Dialog_Text;
            this.customQuantityButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.customQuantityButton.TextMargin = 0;
            this.customQuantityButton.TextOpacity = 255;
            this.customQuantityButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.customQuantityButton.TextUseParentText = true;
            this.customQuantityButton.Trimming = System.Drawing.StringTrimming.Word;
            this.customQuantityButton.UseVisualStyleBackColor = true;
            this.customQuantityButton.Click += new System.EventHandler(this.customQuantityButton_Click);
            // changeCollage
            this.changeCollage.ButtonSize = new System.Drawing.Size(111, 91);
            this.changeCollage.Checked = false;
            this.changeCollage.DatabaseKey = "FormComboLayout.changeLayout";
            this.changeCollage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common_Dialog_Text;
            this.changeCollage.Hilighted = false;
            this.changeCollage.IdentifierForControl = null;
            this.changeCollage.Location = new System.Drawing.Point(1717, 440);
            this.changeCollage.Name = "changeCollage";
            this.changeCollage.SecureLogging = false;
            this.changeCollage.Size = new System.Drawing.Size(191, 153);
            this.changeCollage.StaticContentControl = true;
            this.changeCollage.TabIndex = 119;
            this.changeCollage.Text = "changeCollage";
            this.changeCollage.TextAlignLocked = false;
            this.changeCollage.TextColorKey = "Dialog.ButtonText";
            this.changeCollage.TextDatabaseKey = "Collage.changeCollage";
            this.changeCollage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common_Dialog_Text;
            this.changeCollage.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.changeCollage.TextMargin = 0;
            this.changeCollage.TextOpacity = 255;
            this.changeCollage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.changeCollage.TextUseParentText = true;
            this.changeCollage.Trimming = System.Drawing.StringTrimming.Word;
            this.changeCollage.UseVisualStyleBackColor = true;
            this.changeCollage.Click += new System.EventHandler(this.changeCollage_Click);
            // addText
            this.addText.ButtonSize = new System.Drawing.Size(111, 91);
            this.addText.Checked = false;
            this.addText.DatabaseKey = "Edit.AddText";
            this.addText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common_Dialog_Text;
            this.addText.Hilighted = false;
            this.addText.IdentifierForControl = null;
            this.addText.Location = new System.Drawing.Point(1505, 440);
            this.addText.Name = "addText";
            this.addText.SecureLogging = false;
            this.addText.Size = new System.Drawing.Size(191, 153);
            this.addText.StaticContentControl = true;
            this.addText.TabIndex = 120;
            this.addText.Text = "addText";
            this.addText.TextAlignLocked = false;
            this.addText.TextColorKey = "Dialog.ButtonText";
            this.addText.TextDatabaseKey = "Edit.AddText";
            this.addText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common_Dialog_Text;
            this.addText.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.addText.TextMargin = 0;
            this.addText.TextOpacity = 255;
            this.addText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.addText.TextUseParentText = true;
            this.addText.Trimming = System.Drawing.StringTrimming.Word;
            this.addText.UseVisualStyleBackColor = true;
            this.addText.Click += new System.EventHandler(this.addText_Click);
            // panelLine1
            this.panelLine1.BackColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(58)))), ((System.Int32)(((System.Byte)(58)))), ((System.Int32)(((System.Byte)(58)))));
            this.panelLine1.Location = new System.Drawing.Point(1489, 770);
            this.panelLine1.Name = "panelLine1";
            this.panelLine1.Size = new System.Drawing.Size(421, 1);
            this.panelLine1.TabIndex = 121;
            this.panelLine1.TabStop = false;
            // FormFinishedCollageXL
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.panelLine1);
            this.Controls.Add(this.addText);
            this.Controls.Add(this.changeCollage);
            this.Controls.Add(this.customQuantityButton);
            this.Controls.Add(this.quantityValue);
            this.Controls.Add(this.transparentLabelPleaseWait);
            this.Controls.Add(this.quantityUpBtn);
            this.Controls.Add(this.quantityLabel);
            this.Controls.Add(this.quantityDownBtn);
            this.Controls.Add(this.orderFields);
            this.Controls.Add(this.axImxViewer1);
            this.Name = "FormFinishedCollageXL";
            this.Controls.SetChildIndex(this.axImxViewer1, 0);
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.quantityDownBtn, 0);
            this.Controls.SetChildIndex(this.quantityLabel, 0);
            this.Controls.SetChildIndex(this.quantityUpBtn, 0);
            this.Controls.SetChildIndex(this.transparentLabelPleaseWait, 0);
            this.Controls.SetChildIndex(this.quantityValue, 0);
            this.Controls.SetChildIndex(this.customQuantityButton, 0);
            this.Controls.SetChildIndex(this.changeCollage, 0);
            this.Controls.SetChildIndex(this.addText, 0);
            this.Controls.SetChildIndex(this.panelLine1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelLine1)).EndInit();
            this.ResumeLayout(false);
        }
    #endregion

    #region IKioskActionSettings Members
        /// <summary>
        /// The action button is shown in every state, even while the view is busy.
        /// </summary>
        public bool ActionVisible
        {
            get { return (true); }
        }

        /// <summary>
        /// Set by SetFormState, so this is null until the first activation.
        /// </summary>
        public string ActionGraphicKey
        {
            get { return (_actionKey); }
        }

        public string ActionTextKey
        {
            get { return (_actionText); }
        }
    #endregion

    #region IKioskViewTransition Members
        /// <summary>
        /// Called each time the screen becomes current. The viewer stays hidden and ViewBusy stays
        /// set until the preview image arrives.
        /// </summary>
        public virtual void KioskViewActivated()
        {
			axImxViewer1.Visible = false;
            MyController.EnteringForm();

            ViewBusy = true;

            SetFormState();
            // A handler is added on every activation, and MyController_PreviewReady removes it
            // when the image arrives.
            MyController.PreviewReady += new FormFinishedCollage.PreviewReadyHandler(MyController_PreviewReady);

            // The please-wait label is laid exactly over the viewer area, 854x854 at the designer
            // size, and starts hidden; the flash timer makes it blink.
            transparentLabelPleaseWait.Location = axImxViewer1.Location;
            transparentLabelPleaseWait.Size = axImxViewer1.Size;
            transparentLabelPleaseWait.Visible = false;
            
            // A Windows Forms timer ticks on the UI thread through the message loop, so the image
            // request runs only after activation has returned.
            _delayRenderTimer = new System.Windows.Forms.Timer();
            _delayRenderTimer.Tick += new EventHandler(_delayRenderTimer_Tick);
            _delayRenderTimer.Interval = 100;
            _delayRenderTimer.Start();
        }
        
        /// <summary>
        /// Runs once. The null test covers a tick that is still queued after the timer was
        /// released.
        /// </summary>
        void _delayRenderTimer_Tick(object sender, EventArgs e)
        {
            if (_delayRenderTimer == null)
                return;
            DisposeTimer();

            try
            {
                ViewBusy = true;

                // The result arrives asynchronously through MyController_PreviewReady.
                MyController.AccessCurrentImage(axImxViewer1.Height > axImxViewer1.Width ? axImxViewer1.Height : axImxViewer1.Width);
            }
            catch (Exception exception)
            {
                m_EventLogger.LogEvent(EventSeverity.Error, EventCategory.Undefined, exception.Message);
                // A failed request clears ViewBusy so navigation is not locked. The flash timer
                // below still starts in this case.
                ViewBusy = false;
            }

            // The setter stops and releases any existing flash timer, and the getter on the next
            // line then creates a new 750 ms timer.
            PleaseWaitFlashTimer = null; // to ensure no double creation
            PleaseWaitFlashTimer.Start();
        }

        /// <summary>
        /// Receives the rendered preview from the controller and swaps the blinking label for the
        /// image.
        /// </summary>
        private void MyController_PreviewReady(Image img)
        {
            // PreviewReady is only signaled on a worker thread.  Main thread needs to Marshal to it.
            if (InvokeRequired)
            {
                // Re-enters this method on the UI thread without blocking the worker thread,
                // passing the same image.
                BeginInvoke(new FormFinishedCollage.PreviewReadyHandler(this.MyController_PreviewReady), new object[] { img });
                return;
            }

            if (PleaseWaitFlashTimer != null) 
            {
                PleaseWaitFlashTimer.Stop();
                PleaseWaitFlashTimer = null;
            }

            transparentLabelPleaseWait.Hide();

            // A new delegate for the same target and method compares equal to the one added in
            // KioskViewActivated, so this removes that subscription.
            MyController.PreviewReady -= new FormFinishedCollage.PreviewReadyHandler(MyController_PreviewReady);

            // Once the handler is removed, then and only then can the preview be set.
            axImxViewer1.PreRenderedImageSource = img;

            axImxViewer1.Show();

            // Releases the guards in HandleStartOver, VerifyPrevious and HandleAction.
            ViewBusy = false;
        }

        /// <summary>
        /// The getter creates the timer on first use. The setter acts only on null, which stops,
        /// unhooks and disposes the timer; any non-null value is ignored. Both accessors lock on
        /// the form.
        /// </summary>
        private System.Windows.Forms.Timer PleaseWaitFlashTimer
        {
            get
            {
                lock(this)
                {
                    if (_pleaseWaitFlashTimer == null)
                    {
                        _pleaseWaitFlashTimer = new System.Windows.Forms.Timer();
                        _pleaseWaitFlashTimer.Interval = 750;
                        _pleaseWaitFlashTimer.Tick += new EventHandler(_pleaseWaitFlashTimer_Tick);
                    }
                    return _pleaseWaitFlashTimer;
                }
            }
            set
            {
                lock(this)
                {
                    if (value == null && _pleaseWaitFlashTimer != null)
                    {
                        _pleaseWaitFlashTimer.Stop();
                        _pleaseWaitFlashTimer.Tick -= new EventHandler(_pleaseWaitFlashTimer_Tick);
                        _pleaseWaitFlashTimer.Dispose();
                        _pleaseWaitFlashTimer = null;
                    }
                    // else ignore
                }
            }
        }

        /// <summary>
        /// Flips the label's visibility on each 750 ms tick, so a full blink takes 1.5 s.
        /// </summary>
        private void _pleaseWaitFlashTimer_Tick(object sender, EventArgs e)
        {
            if (transparentLabelPleaseWait.Visible)
                transparentLabelPleaseWait.Hide();
            else
                transparentLabelPleaseWait.Show();
       }

        /// <summary>
        /// Start-over is refused while the preview is still loading.
        /// </summary>
        public override bool HandleStartOver()
        {
            if (ViewBusy)
                    return false;

            return (base.HandleStartOver());
        }

        /// <summary>
        /// Going back is allowed at once if the controller reports the quantity unchanged;
        /// otherwise only after the customer answers Yes to the discard warning.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            if (ViewBusy)
                return false;

            return (!MyController.QtyChanged(_curQuantity)) || ShowDiscardChangesWarning();
        }

        /// <summary>
        /// Proceeds only when there is no limit (-1) or prints ordered are within it. With a
        /// maximum of 10 and 12 ordered, the warning is shown and the action is not taken.
        /// </summary>
        public override void HandleAction()
        {
            if (ViewBusy)
                return;

            int count = MyController.PrintsOrdered;
            int maxCount = MyController.MaximumPrintCount;
            if (maxCount == -1 || count <= maxCount)
                base.HandleAction();
            else
            {
                ShowPrintsExceededWarning(maxCount);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// The discard warning is shown every time, before the controller is asked to change the
        /// collage.
        /// </summary>
        private void changeCollage_Click(object sender, System.EventArgs e)
        {
            if (ShowDiscardChangesWarning())
                MyController.ChangeCollageClicked();
        }

        private void addText_Click(object sender, System.EventArgs e)
        {
            MyController.AddTextClicked();
        }

        /// <summary>
        /// Steps up by the copies increment: with an increment of 2, 4 becomes 6. Nothing here
        /// checks the maximum; UpdateQuantityControl disables this button when the next step would
        /// pass it.
        /// </summary>
        private void quantityUpBtn_Click(object sender, EventArgs e)
        {
            _curQuantity = _curQuantity + _copyInc;
            MyController.SetProductQuantity(_curQuantity);

            UpdateControls(true);
        }

        /// <summary>
        /// Steps down by the increment. The minimum is kept only because UpdateQuantityControl
        /// disables this button.
        /// </summary>
        private void quantityDownBtn_Click(object sender, EventArgs e)
        {
            _curQuantity = _curQuantity - _copyInc;
            MyController.SetProductQuantity(_curQuantity);

            UpdateControls(true);
        }

        #endregion

        #region Private properties and functions

        /// <summary>
        /// Order totals come first so the cart refresh happens before UpdateQuantityControl reads
        /// PrintsOrdered.
        /// </summary>
        protected void UpdateControls(bool checkMaxPrints)
        {
            UpdateOrderTotals(checkMaxPrints);
            UpdateQuantityControl();
        }

        /// <summary>
        /// Shows the quantity, chooses the singular label key only at exactly 1, and enables each
        /// arrow only if one more step stays in range.
        /// </summary>
        protected virtual void UpdateQuantityControl()
        {
            this.quantityValue.Text = _curQuantity.ToString();
            if (_curQuantity == 1)
                quantityLabel.DatabaseKey = "FormPreview.Sheet";
            else
                quantityLabel.DatabaseKey = "FormPreview.Sheets";

            // With a minimum of 1 and an increment of 1, a quantity of 2 keeps Down enabled (1 is
            // not below 1), and a quantity of 1 disables it.
            if ((_curQuantity - _copyInc) < MyController.MinimumPrintCount)
                quantityDownBtn.Enabled = false;
            else
                quantityDownBtn.Enabled = true;

            // Tests the cart-wide PrintsOrdered, not this product's quantity. With a maximum of
            // 10, 9 ordered and an increment of 2, 11 > 10 disables Up.
            if (MyController.MaximumPrintCount != -1 && (MyController.PrintsOrdered + _copyInc) > MyController.MaximumPrintCount)
                quantityUpBtn.Enabled = false;
            else
                quantityUpBtn.Enabled = true;
        }

        /// <summary>
        /// Fixed-value controller used when there is none and DebugMode is on. It never raises
        /// PreviewReady, so the viewer stays hidden and ViewBusy stays set.
        /// </summary>
        public class DummyController : KioskFormController, FormFinishedCollage.IController
        {
            public DummyController(Navigator navigator) : base(navigator)
            { }

            public void EnteringForm() { }

            public event FormFinishedCollage.PreviewReadyHandler PreviewReady;

            public void AccessCurrentImage(int maxDimension) { }

            public bool QtyChanged(int curQuantity) { return (true); }

            public int PrintsOrdered { get { return (0); } }

            public int MaximumPrintCount { get { return (1); } }

            public int MinimumPrintCount { get { return (1); } }

            public void ChangeCollageClicked() {}

            public void AddTextClicked() {}

            public void SetProductQuantity(int n) { }

            public string GetProductInfo() { return (""); }

            public bool ShowOrderTotal { get { return (false); } }

            public string OrderTotal { get { return (""); } }

            public bool ShowCustomQuantityButton { get { return (false); } }

            public int GetProductQuantity() { return (1); }

            public int CopiesIncrement { get { return (1); } }

            public void RefreshCartTotals() {}
        }

        /// <summary>
        /// Returns the cached DummyController only in debug mode with no controller. Otherwise the
        /// `as` cast yields null if the controller lacks FormFinishedCollage.IController.
        /// </summary>
        private FormFinishedCollage.IController MyController
        {
            get
            {
                if (base.Controller == null && DebugMode)
                {
                    if (_dummy == null)
                        _dummy = new DummyController(null);
                    return _dummy;
                }
                else
                    return base.Controller as FormFinishedCollage.IController;
            }
        }

        /// <summary>
        /// Resets the screen from configuration and the controller on each activation. Any
        /// exception is only logged, so the controls may be left partly updated.
        /// </summary>
        protected virtual void SetFormState()
        {
            try
            {
                changeCollage.Visible   = _allowChangeCollage;
                changeCollage.DatabaseKey       = _changeKey;
                changeCollage.TextDatabaseKey   = _changeText;
                addText.Visible     = _allowTextEdit;

                // Cleared here so the prints-exceeded warning can appear again once in this
                // activation.
                _printsExceededWarningDisplayed = false;
                orderFields.OrderTotalVisible = MyController.ShowOrderTotal;
                orderFields.PrintsOrderedVisible = true;
                orderFields.TotalPicturesVisible = false;
                orderFields.PrintsRemainingVisible = false;
                orderFields.MaxSelectableVisible = false;

                bool customQuantityButtonVisible = MyController.ShowCustomQuantityButton;
                customQuantityButton.Visible = customQuantityButtonVisible;

                _curQuantity = MyController.GetProductQuantity();

                _copyInc = MyController.CopiesIncrement;

                // PREVIEW SCREEN   
                _actionKey = "Navigate.Action.Done";
                _actionText = "Common.Done";

                // QUANITY SCREEN
                _curQuantity = MyController.GetProductQuantity();
                // Raises a quantity below the minimum and writes it back; with a minimum of 1, a
                // stored 0 becomes 1.
                if (_curQuantity < MyController.MinimumPrintCount)
                    _curQuantity = MyController.MinimumPrintCount;
                MyController.SetProductQuantity(_curQuantity);

                _copyInc = MyController.CopiesIncrement;

                // false skips the maximum-prints warning when the screen opens.
                UpdateControls(false);
            }
            catch (Exception exception)
            {
                m_EventLogger.LogEvent(EventSeverity.Error, EventCategory.Undefined, exception.Message);
            }

        }

        /// <summary>
        /// Lets the customer type a quantity. Cancel, empty text, text that is not an integer and
        /// values below 1 all return with no change and no message.
        /// </summary>
        private void customQuantityButton_Click(object sender, System.EventArgs e)
        {
            NumericKeyboardXL keyboard = new NumericKeyboardXL();
            keyboard.TitleDatabaseKey = "Keyboard.EnterQuantityPrompt";
            keyboard.ShowDialog();

            if (keyboard.DialogResult == DialogResult.Cancel)
                return;

            string plainText = keyboard.GetPlainText();
            if (plainText != null && plainText.Length > 0)
            {
                int newQuantity;
                if (!int.TryParse(plainText, out newQuantity))
                    return;

                // Sanity check
                if (newQuantity < 1)
                    return;

                int maximumPicCount = MyController.MaximumPrintCount;
                // Compares the entered quantity, not the cart total, with the maximum. With a
                // maximum of 20 and 50 entered, the message is filled with 20 and 50 and the
                // quantity becomes 20.
                if (maximumPicCount != -1 && newQuantity > maximumPicCount)
                {
                    KioskMessageBoxXL  messageboxcopies = new KioskMessageBoxXL();
                    messageboxcopies.ButtonDatabaseKeys = "Dialog.Button.OK";
                    messageboxcopies.LabelDatabaseKeys = "Common.OK";
                    messageboxcopies.AutoDismissButtonIndex = 0;
                    messageboxcopies.AutoDismissSeconds = 0;
                    string message = MediaSupport.Instance.GetTextStringSubst("FormComboImage.TooManyPictures", new string[]{maximumPicCount.ToString(), newQuantity.ToString()});
                    messageboxcopies.MessageDatabaseKey = message;
                    messageboxcopies.Owner = this;
                    messageboxcopies.BackgroundDatabaseKey = "Dialog.Background.Info";
                    messageboxcopies.ShowDialog();

                    _curQuantity = maximumPicCount;
                }
                else
                    _curQuantity = newQuantity;

                MyController.SetProductQuantity(_curQuantity);

                UpdateControls(true);
            }
        }

        /// <summary>
        /// Returns true only when the first button, labelled Yes, was pressed.
        /// </summary>
        private bool ShowDiscardChangesWarning()
        {
            // Minor warning 1 shows warning for possibly discarding changes.
            KioskMessageBoxXL  messageboxcopies = new KioskMessageBoxXL();
            messageboxcopies.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallRedCancel";
            messageboxcopies.LabelDatabaseKeys = "Common.Yes,Common.No";
            messageboxcopies.AutoDismissButtonIndex = 0;
            messageboxcopies.AutoDismissSeconds = 0;
            messageboxcopies.MessageDatabaseKey = "FormComboLayout.LoseChangesWarning";
            messageboxcopies.BackgroundDatabaseKey = "Dialog.Background.Alert";
            messageboxcopies.Owner = this;
            messageboxcopies.ShowDialog();

            return (messageboxcopies.ButtonPressed == 0);
        }
        
        /// <summary>
        /// Fills the message with the maximum and the current prints ordered, then sets the flag
        /// that MaximumPrintCountCheck tests.
        /// </summary>
        private void ShowPrintsExceededWarning(int maximum)
        {
            KioskMessageBoxXL  messageboxcopies = new KioskMessageBoxXL();
            messageboxcopies.ButtonDatabaseKeys = "Dialog.Button.OK";
            messageboxcopies.LabelDatabaseKeys = "Common.OK";
            messageboxcopies.AutoDismissButtonIndex = 0;
            messageboxcopies.AutoDismissSeconds = 0;
            string message = MediaSupport.Instance.GetTextStringSubst("FormComboImage.TooManyPictures", new string[]{maximum.ToString(), MyController.PrintsOrdered.ToString()});
            messageboxcopies.MessageDatabaseKey = message;
            messageboxcopies.Owner = this;
            messageboxcopies.BackgroundDatabaseKey = "Dialog.Background.Info";
            messageboxcopies.ShowDialog();
            _printsExceededWarningDisplayed = true;
        }

        /// <summary>
        /// The cart is refreshed only when at least one total is shown, and only shown fields are
        /// updated.
        /// </summary>
        protected void UpdateOrderTotals(bool checkMaxPrints)
        {
            if ((orderFields.OrderTotalVisible) || (orderFields.PrintsOrderedVisible))
                MyController.RefreshCartTotals();
            if (orderFields.OrderTotalVisible)
                orderFields.OrderTotal = MyController.OrderTotal;
            if (orderFields.PrintsOrderedVisible)
                orderFields.PrintsOrdered = MyController.PrintsOrdered.ToString();

            if (checkMaxPrints)
                MaximumPrintCountCheck();
        }

        /// <summary>
        /// Warns only if there is a limit, it is exceeded, and no warning has yet been shown in
        /// this activation.
        /// </summary>
        private void MaximumPrintCountCheck()
        {
            int maximum = MyController.MaximumPrintCount;
            if (maximum == -1)
                return;

            if (MyController.PrintsOrdered <= maximum)
                return;
            if (_printsExceededWarningDisplayed)
                return;

            ShowPrintsExceededWarning(maximum);
        }

        /// <summary>
        /// Can be called more than once; after the first call the field is null and it returns at
        /// once. It is called from the tick and from Dispose.
        /// </summary>
        private void DisposeTimer()
        {
            if (_delayRenderTimer == null)
                return;

            _delayRenderTimer.Stop();
            _delayRenderTimer.Tick -= new EventHandler(_delayRenderTimer_Tick);
            _delayRenderTimer.Dispose();
            _delayRenderTimer = null;
        }
        #endregion

        #region Private data

        /// <summary>
        /// Created on first use by MyController and reused afterwards.
        /// </summary>
        private DummyController _dummy;
        private System.ComponentModel.IContainer components;
        protected ImageButton quantityUpBtn;
        protected ImageButton quantityDownBtn;
        protected TransparentLabel quantityLabel;
        protected int _curQuantity;
        /// <summary>
        /// Stays 1 until SetFormState reads the controller's increment.
        /// </summary>
        protected int _copyInc = 1;
        protected string _actionText;       // Key for Action Button text
        protected string _actionKey;        // Key for Action Button
        protected string _changeText;
        protected string _changeKey;
        protected bool _allowChangeCollage = true;
        protected bool _allowTextEdit = true;
        /// <summary>
        /// Set by ShowPrintsExceededWarning and cleared by SetFormState, so the automatic warning
        /// appears at most once per activation.
        /// </summary>
        private bool _printsExceededWarningDisplayed;
        protected Velneto.PM.GUIComponents.OrderInformationFieldsXL orderFields;
        private LoggingHelper m_EventLogger;
        private IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;
        /// <summary>
        /// Non-null only from activation until its first tick or disposal.
        /// </summary>
        private System.Windows.Forms.Timer _delayRenderTimer;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelPleaseWait;
        /// <summary>
        /// Reach this only through PleaseWaitFlashTimer, which creates and releases it under the
        /// lock.
        /// </summary>
        private System.Windows.Forms.Timer _pleaseWaitFlashTimer;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel customQuantityButton;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel changeCollage;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel addText;
        protected System.Windows.Forms.PictureBox panelLine1;
        protected Velneto.RetailPlatform.Gui.WinForm.TextField quantityValue;
        #endregion
    }
}
