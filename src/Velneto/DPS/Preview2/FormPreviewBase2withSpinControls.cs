/*
 * Adds five filter spin columns, a quantity spinner and select-all, accept and reject buttons to
 * the FormPreviewBase2 preview form. It keeps them in step with a controller typed as the nested
 * IPreviewBase2withSpinControls interface. Each button handler first forwards the press to the
 * controller, then calls RefreshForm, which reads captions, displayed values and enabled states
 * back from the controller, so this form keeps no filter or quantity state of its own. Accept,
 * reject and quantity presses also call the inherited RefreshProductSummary before RefreshForm.
 * Each constructor runs InitializeComponent before any refresh can happen, because RefreshForm
 * writes to every control it creates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.Preview2
{
    /// <summary>
    /// The inherited Controller must implement IPreviewBase2withSpinControls. Each RefreshForm
    /// overwrites the DatabaseKey values that the designer gives the caption and value labels.
    /// </summary>
    public class FormPreviewBase2withSpinControls : FormPreviewBase2
    {
        /// <summary>
        /// This filter value indicates a filter should be indeterminate (...)
        /// </summary>
        public const int INDETERMINATE_VALUE = -9999;

        /// <summary>
        /// Disposed in Dispose only when it is non-null.
        /// </summary>
        private IContainer components;

        #region Protected Fields
        /// <summary>
        /// Caption labels above the five filter columns, from lblSpin1 at x=686 to lblSpin5 at
        /// x=885; RefreshForm sets each DatabaseKey from the matching FilterNKey.
        /// </summary>
        protected TransparentLabel lblSpin5;
        protected TransparentLabel lblSpin4;
        protected TransparentLabel lblSpin3;
        protected TransparentLabel lblSpin2;
        protected TransparentLabel lblSpin1;
        /// <summary>
        /// Value labels, one per column; RefreshForm puts FilterNValue into DatabaseKey after
        /// mapping the indeterminate marker to a dash.
        /// </summary>
        protected TransparentLabel txtField5;
        protected TransparentLabel txtField4;
        protected TransparentLabel txtField3;
        protected TransparentLabel txtField2;
        protected TransparentLabel txtField1;
        /// <summary>
        /// Boxes placed behind the value labels; InitializeComponent brings the txtField labels to
        /// the front after these boxes, so the values sit on top.
        /// </summary>
        protected ImageBox field5;
        protected ImageBox field4;
        protected ImageBox field3;
        protected ImageBox field1;
        protected ImageBox field2;
        /// <summary>
        /// Up buttons call FilterNClicked(true); each refresh resets their Enabled from
        /// EnableFilterNUp.
        /// </summary>
        protected ImageButton btnUp5;
        protected ImageButton btnUp4;
        protected ImageButton btnUp3;
        protected ImageButton btnUp2;
        protected ImageButton btnUp1;
        /// <summary>
        /// Down buttons call FilterNClicked(false); their Enabled comes from EnableFilterNDown.
        /// </summary>
        protected ImageButton btnDown2;
        protected ImageButton btnDown3;
        protected ImageButton btnDown4;
        protected ImageButton btnDown5;
        protected ImageButton btnDown1;
        /// <summary>
        /// Select-all button with its caption placed below it at y=276.
        /// </summary>
        protected TransparentLabel lblSelectAll;
        protected ImageButton btnSelectAll;
        /// <summary>
        /// Accept and reject buttons with captions, in the same row as select-all.
        /// </summary>
        protected TransparentLabel lblAccept;
        protected TransparentLabel lblReject;
        protected ImageButton btnReject;
        protected ImageButton btnAccept;
        /// <summary>
        /// Caption for the quantity column at x=952, to the right of filter 5.
        /// </summary>
        protected TransparentLabel transparentLabel1;
        /// <summary>
        /// Quantity value label, fed from QuantityValue through NumberOrIndeterminate.
        /// </summary>
        protected TransparentLabel txtFieldQty;

        protected ImageButton btnQtyUp;
        protected ImageButton btnQtyDown;
        /// <summary>
        /// Box behind txtFieldQty, layered below it the same way as the filter boxes.
        /// </summary>
        protected ImageBox imageBox1;
        #endregion

        /// <summary>
        /// Passes the view settings to FormPreviewBase2 and then builds this form's controls.
        /// </summary>
        public FormPreviewBase2withSpinControls(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Uses FormPreviewBase2's parameterless constructor and then builds the same controls.
        /// </summary>
        public FormPreviewBase2withSpinControls()
        {
            InitializeComponent();
        }

        #region Private Properties
        /// <summary>
        /// Returns the controller in the appropriate interface
        /// </summary>
        private IPreviewBase2withSpinControls MyController
        {
            get
            {
                // Because this is an as-cast, a controller without this interface gives null, and
                // the first member access in RefreshForm or a handler throws
                // NullReferenceException.
                return Controller as IPreviewBase2withSpinControls;
            }
        }
        #endregion

        /// <summary>
        /// Reflects database toggle properties in the UI.
        /// </summary>
        /// <remarks>
        /// This is a good routine to call any time the filter database key changes.
        /// </remarks>
        protected override void RefreshForm()
        {
            // The base refresh runs first. Every controller property below is read again on each
            // call, so the display always follows the controller's current state.
            base.RefreshForm();

            // Controller keys replace the designer keys, such as FormPreviewOrder.lblRed, on the
            // first refresh.
            lblSpin1.DatabaseKey = MyController.Filter1Key;
            lblSpin2.DatabaseKey = MyController.Filter2Key;
            lblSpin3.DatabaseKey = MyController.Filter3Key;
            lblSpin4.DatabaseKey = MyController.Filter4Key;
            lblSpin5.DatabaseKey = MyController.Filter5Key;

            // A value equal to the string form of INDETERMINATE_VALUE shows as "-"; any other
            // text, for example "3", is shown unchanged.
            txtField1.DatabaseKey = NumberOrIndeterminate(MyController.Filter1Value);
            txtField2.DatabaseKey = NumberOrIndeterminate(MyController.Filter2Value);
            txtField3.DatabaseKey = NumberOrIndeterminate(MyController.Filter3Value);
            txtField4.DatabaseKey = NumberOrIndeterminate(MyController.Filter4Value);
            txtField5.DatabaseKey = NumberOrIndeterminate(MyController.Filter5Value);

            // Each button's Enabled comes straight from its own controller flag; the form applies
            // no range or limit logic itself.
            btnUp1.Enabled = MyController.EnableFilter1Up;
            btnUp2.Enabled = MyController.EnableFilter2Up;
            btnUp3.Enabled = MyController.EnableFilter3Up;
            btnUp4.Enabled = MyController.EnableFilter4Up;
            btnUp5.Enabled = MyController.EnableFilter5Up;

            btnDown1.Enabled = MyController.EnableFilter1Down;
            btnDown2.Enabled = MyController.EnableFilter2Down;
            btnDown3.Enabled = MyController.EnableFilter3Down;
            btnDown4.Enabled = MyController.EnableFilter4Down;
            btnDown5.Enabled = MyController.EnableFilter5Down;

            //Quantity

            btnQtyUp.Enabled = MyController.EnableQuantityUp;
            // Quantity follows the same pattern of enable flags and formatting as the filters,
            // including the dash for the indeterminate marker.
            btnQtyDown.Enabled = MyController.EnableQuantityDown;
            txtFieldQty.DatabaseKey = NumberOrIndeterminate(MyController.QuantityValue);

            // Select All/Accept/Reject
            btnSelectAll.Enabled = MyController.EnableSelectAll;
            // Accept and reject enable states are refreshed with the rest, so they reflect any
            // selection change the handlers just made.
            btnAccept.Enabled = MyController.EnableAccept;
            btnReject.Enabled = MyController.EnableReject;
        }

        /// <summary>
        /// The check is plain string equality against INDETERMINATE_VALUE.ToString(). So "-9999"
        /// becomes "-", but " -9999" or "-9999.0" pass through unchanged, and null is returned as
        /// null.
        /// </summary>
        protected string NumberOrIndeterminate(string value)
        {
            // Return a dash if indeterminate and the number otherwise
            if (value == INDETERMINATE_VALUE.ToString())
            {
                return "-";
            }
            return value;
        }

        #region Event Handlers
        /// <summary>
        /// Handles a user press of the filter 1 up button
        /// </summary>
        private void btnUp1_Click(object sender, EventArgs e)
        {
            // The controller is updated before RefreshForm so that the refresh reads the new value
            // and enable flags. With the order reversed, the form would show the old state until
            // the next press.
            MyController.Filter1Clicked(true);
            RefreshForm();
        }

        /// <summary>
        /// Handles a user press of the filter 2 up button
        /// </summary>
        private void btnUp2_Click(object sender, EventArgs e)
        {
            MyController.Filter2Clicked(true);
            RefreshForm();
        }

        /// <summary>
        /// Handles a user press of the filter 3 up button
        /// </summary>
        private void btnUp3_Click(object sender, EventArgs e)
        {
            MyController.Filter3Clicked(true);
            RefreshForm();
        }

        /// <summary>
        /// Handles a user press of the filter 4 up button
        /// </summary>
        private void btnUp4_Click(object sender, EventArgs e)
        {
            MyController.Filter4Clicked(true);
            RefreshForm();
        }

        /// <summary>
        /// Handles a user press of the filter 5 up button
        /// </summary>
        private void btnUp5_Click(object sender, EventArgs e)
        {
            MyController.Filter5Clicked(true);
            RefreshForm();
        }

        /// <summary>
        /// Handles a user press of the filter 1 down button
        /// </summary>
        private void btnDown1_Click(object sender, EventArgs e)
        {
            // The down handlers mirror the up handlers and pass increased = false for the same
            // filter number.
            MyController.Filter1Clicked(false);
            RefreshForm();
        }

        /// <summary>
        /// Handles a user press of the filter 2 down button
        /// </summary>
        private void btnDown2_Click(object sender, EventArgs e)
        {
            MyController.Filter2Clicked(false);
            RefreshForm();
        }

        /// <summary>
        /// Handles a user press of the filter 3 down button
        /// </summary>
        private void btnDown3_Click(object sender, EventArgs e)
        {
            MyController.Filter3Clicked(false);
            RefreshForm();
        }

        /// <summary>
        /// Handles a user press of the filter 4 down button
        /// </summary>
        private void btnDown4_Click(object sender, EventArgs e)
        {
            MyController.Filter4Clicked(false);
            RefreshForm();
        }

        /// <summary>
        /// Handles a user press of the filter 5 down button
        /// </summary>
        private void btnDown5_Click(object sender, EventArgs e)
        {
            MyController.Filter5Clicked(false);
            RefreshForm();
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            // Only RefreshForm follows here. Unlike accept, reject and quantity, select-all does
            // not refresh the product summary.
            MyController.SelectAllClicked();
            RefreshForm();
        }

        /// <summary>
        /// Virtual so subclasses can change it. An override that does not call base must make the
        /// controller call, RefreshProductSummary and RefreshForm itself, or the summary and
        /// buttons go stale.
        /// </summary>
        protected virtual void btnAccept_Click(object sender, EventArgs e)
        {
            MyController.AcceptedClicked();
            RefreshProductSummary();
            RefreshForm();
        }

        /// <summary>
        /// Same sequence as accept: controller first, then the summary, then the form.
        /// </summary>
        protected virtual void btnReject_Click(object sender, EventArgs e)
        {
            MyController.RejectedClicked();
            RefreshProductSummary();
            RefreshForm();
        }

        /// <summary>
        /// Quantity changes refresh the product summary as well as the spinner's own value and
        /// buttons.
        /// </summary>
        protected virtual void btnQtyUp_Click(object sender, EventArgs e)
        {
            MyController.QuantityIncreased();
            RefreshProductSummary();
            RefreshForm();
        }

        /// <summary>
        /// Mirrors the up handler through QuantityDecreased; EnableQuantityDown, read on refresh,
        /// decides whether the button stays pressable.
        /// </summary>
        protected virtual void btnQtyDown_Click(object sender, EventArgs e)
        {
            MyController.QuantityDecreased();
            RefreshProductSummary();
            RefreshForm();
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // base.Dispose runs whether or not disposing is true, so FormPreviewBase2 always gets
            // its own cleanup.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Lays out the filter columns in rows: captions at y=98, up buttons at y=123, value boxes
        /// at y=157, down buttons at y=184. The quantity column is at x≈952–1013, and the
        /// select-all, accept and reject buttons are at y=222 with captions at y=276. Each
        /// SetChildIndex(x, 0) moves x to the front, so the last call wins. That puts txtField1–5
        /// in front of field1–5, and txtFieldQty in front of imageBox1. SuspendLayout and
        /// ResumeLayout hold back layout until all controls are added.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblSpin5 = new TransparentLabel();
            this.lblSpin4 = new TransparentLabel();
            this.lblSpin3 = new TransparentLabel();
            this.lblSpin2 = new TransparentLabel();
            this.lblSpin1 = new TransparentLabel();
            this.txtField5 = new TransparentLabel();
            this.txtField4 = new TransparentLabel();
            this.txtField3 = new TransparentLabel();
            this.txtField2 = new TransparentLabel();
            this.txtField1 = new TransparentLabel();
            this.field5 = new ImageBox();
            this.field4 = new ImageBox();
            this.field3 = new ImageBox();
            this.field1 = new ImageBox();
            this.field2 = new ImageBox();
            this.btnUp5 = new ImageButton();
            this.btnUp4 = new ImageButton();
            this.btnUp3 = new ImageButton();
            this.btnUp2 = new ImageButton();
            this.btnUp1 = new ImageButton();
            this.btnDown2 = new ImageButton();
            this.btnDown3 = new ImageButton();
            this.btnDown4 = new ImageButton();
            this.btnDown5 = new ImageButton();
            this.btnDown1 = new ImageButton();
            this.lblSelectAll = new TransparentLabel();
            this.btnSelectAll = new ImageButton();
            this.lblAccept = new TransparentLabel();
            this.lblReject = new TransparentLabel();
            this.btnReject = new ImageButton();
            this.btnAccept = new ImageButton();
            this.transparentLabel1 = new TransparentLabel();
            this.txtFieldQty = new TransparentLabel();
            this.btnQtyUp = new ImageButton();
            this.btnQtyDown = new ImageButton();
            this.imageBox1 = new ImageBox();
            this.SuspendLayout();
            // 
            // dlistView
            // 
            this.dlistView.TextLangLoaded = "Nederlands";
            // 
            // lblSpin5
            // 
            this.lblSpin5.DatabaseKey = "FormPreviewOrder.lblContrast";
            this.lblSpin5.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblSpin5.FontCategory = TextCategory.Label;
            this.lblSpin5.ForeColor = Color.FromArgb(72, 72, 72);
            this.lblSpin5.IdentifierForControl = null;
            this.lblSpin5.Location = new Point(885, 98);
            this.lblSpin5.Name = "lblSpin5";
            this.lblSpin5.Size = new Size(61, 24);
            this.lblSpin5.StaticContentControl = true;
            this.lblSpin5.TabIndex = 272;
            this.lblSpin5.Text = "label";
            this.lblSpin5.TextAlign = ContentAlignment.BottomCenter;
            this.lblSpin5.TextAlignLocked = false;
            this.lblSpin5.TextColorKey = null;
            this.lblSpin5.TextDatabaseKey = "FormPreviewOrder.lblContrast";
            this.lblSpin5.TextFontCategory = TextCategory.Label;
            this.lblSpin5.TextMargin = 0;
            this.lblSpin5.TextOpacity = 255;
            this.lblSpin5.TextTrimming = StringTrimming.Word;
            this.lblSpin5.TextUseParentText = true;
            this.lblSpin5.Trimming = StringTrimming.Word;
            // 
            // lblSpin4
            // 
            this.lblSpin4.DatabaseKey = "FormPreviewOrder.lblDensity";
            this.lblSpin4.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblSpin4.FontCategory = TextCategory.Label;
            this.lblSpin4.ForeColor = Color.FromArgb(72, 72, 72);
            this.lblSpin4.IdentifierForControl = null;
            this.lblSpin4.Location = new Point(827, 98);
            this.lblSpin4.Name = "lblSpin4";
            this.lblSpin4.Size = new Size(43, 24);
            this.lblSpin4.StaticContentControl = true;
            this.lblSpin4.TabIndex = 271;
            this.lblSpin4.Text = "label";
            this.lblSpin4.TextAlign = ContentAlignment.BottomCenter;
            this.lblSpin4.TextAlignLocked = false;
            this.lblSpin4.TextColorKey = null;
            this.lblSpin4.TextDatabaseKey = "FormPreviewOrder.lblDensity";
            this.lblSpin4.TextFontCategory = TextCategory.Label;
            this.lblSpin4.TextMargin = 0;
            this.lblSpin4.TextOpacity = 255;
            this.lblSpin4.TextTrimming = StringTrimming.Word;
            this.lblSpin4.TextUseParentText = true;
            this.lblSpin4.Trimming = StringTrimming.Word;
            // 
            // lblSpin3
            // 
            this.lblSpin3.DatabaseKey = "FormPreviewOrder.lblBlue";
            this.lblSpin3.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblSpin3.FontCategory = TextCategory.Label;
            this.lblSpin3.ForeColor = Color.FromArgb(72, 72, 72);
            this.lblSpin3.IdentifierForControl = null;
            this.lblSpin3.Location = new Point(780, 98);
            this.lblSpin3.Name = "lblSpin3";
            this.lblSpin3.Size = new Size(43, 24);
            this.lblSpin3.StaticContentControl = true;
            this.lblSpin3.TabIndex = 270;
            this.lblSpin3.Text = "label";
            this.lblSpin3.TextAlign = ContentAlignment.BottomCenter;
            this.lblSpin3.TextAlignLocked = false;
            this.lblSpin3.TextColorKey = null;
            this.lblSpin3.TextDatabaseKey = "FormPreviewOrder.lblBlue";
            this.lblSpin3.TextFontCategory = TextCategory.Label;
            this.lblSpin3.TextMargin = 0;
            this.lblSpin3.TextOpacity = 255;
            this.lblSpin3.TextTrimming = StringTrimming.Word;
            this.lblSpin3.TextUseParentText = true;
            this.lblSpin3.Trimming = StringTrimming.Word;
            // 
            // lblSpin2
            // 
            this.lblSpin2.DatabaseKey = "FormPreviewOrder.lblGreen";
            this.lblSpin2.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblSpin2.FontCategory = TextCategory.Label;
            this.lblSpin2.ForeColor = Color.FromArgb(72, 72, 72);
            this.lblSpin2.IdentifierForControl = null;
            this.lblSpin2.Location = new Point(733, 98);
            this.lblSpin2.Name = "lblSpin2";
            this.lblSpin2.Size = new Size(43, 24);
            this.lblSpin2.StaticContentControl = true;
            this.lblSpin2.TabIndex = 269;
            this.lblSpin2.Text = "label";
            this.lblSpin2.TextAlign = ContentAlignment.BottomCenter;
            this.lblSpin2.TextAlignLocked = false;
            this.lblSpin2.TextColorKey = null;
            this.lblSpin2.TextDatabaseKey = "FormPreviewOrder.lblGreen";
            this.lblSpin2.TextFontCategory = TextCategory.Label;
            this.lblSpin2.TextMargin = 0;
            this.lblSpin2.TextOpacity = 255;
            this.lblSpin2.TextTrimming = StringTrimming.Word;
            this.lblSpin2.TextUseParentText = true;
            this.lblSpin2.Trimming = StringTrimming.Word;
            // 
            // lblSpin1
            // 
            this.lblSpin1.DatabaseKey = "FormPreviewOrder.lblRed";
            this.lblSpin1.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblSpin1.FontCategory = TextCategory.Label;
            this.lblSpin1.ForeColor = Color.FromArgb(72, 72, 72);
            this.lblSpin1.IdentifierForControl = null;
            this.lblSpin1.Location = new Point(686, 98);
            this.lblSpin1.Name = "lblSpin1";
            this.lblSpin1.Size = new Size(43, 24);
            this.lblSpin1.StaticContentControl = true;
            this.lblSpin1.TabIndex = 268;
            this.lblSpin1.Text = "20 x 30\\ncm";
            this.lblSpin1.TextAlign = ContentAlignment.BottomCenter;
            this.lblSpin1.TextAlignLocked = false;
            this.lblSpin1.TextColorKey = null;
            this.lblSpin1.TextDatabaseKey = "FormPreviewOrder.lblRed";
            this.lblSpin1.TextFontCategory = TextCategory.Label;
            this.lblSpin1.TextMargin = 0;
            this.lblSpin1.TextOpacity = 255;
            this.lblSpin1.TextTrimming = StringTrimming.Word;
            this.lblSpin1.TextUseParentText = true;
            this.lblSpin1.Trimming = StringTrimming.Word;
            // 
            // txtField5
            // 
            this.txtField5.DatabaseKey = "";
            this.txtField5.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtField5.FontCategory = TextCategory.Label;
            this.txtField5.ForeColor = Color.FromArgb(72, 72, 72);
            this.txtField5.IdentifierForControl = null;
            this.txtField5.Location = new Point(895, 158);
            this.txtField5.Name = "txtField5";
            this.txtField5.Size = new Size(41, 20);
            this.txtField5.StaticContentControl = true;
            this.txtField5.TabIndex = 267;
            this.txtField5.Text = "0";
            this.txtField5.TextAlign = ContentAlignment.MiddleCenter;
            this.txtField5.TextAlignLocked = false;
            this.txtField5.TextColorKey = "Text.Value";
            this.txtField5.TextDatabaseKey = "";
            this.txtField5.TextFontCategory = TextCategory.Label;
            this.txtField5.TextMargin = 0;
            this.txtField5.TextOpacity = 255;
            this.txtField5.TextTrimming = StringTrimming.Word;
            this.txtField5.TextUseParentText = true;
            this.txtField5.Trimming = StringTrimming.Word;
            // 
            // txtField4
            // 
            this.txtField4.DatabaseKey = "";
            this.txtField4.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtField4.FontCategory = TextCategory.Label;
            this.txtField4.ForeColor = Color.FromArgb(72, 72, 72);
            this.txtField4.IdentifierForControl = null;
            this.txtField4.Location = new Point(828, 158);
            this.txtField4.Name = "txtField4";
            this.txtField4.Size = new Size(41, 20);
            this.txtField4.StaticContentControl = true;
            this.txtField4.TabIndex = 266;
            this.txtField4.Text = "0";
            this.txtField4.TextAlign = ContentAlignment.MiddleCenter;
            this.txtField4.TextAlignLocked = false;
            this.txtField4.TextColorKey = "Text.Value";
            this.txtField4.TextDatabaseKey = "";
            this.txtField4.TextFontCategory = TextCategory.Label;
            this.txtField4.TextMargin = 0;
            this.txtField4.TextOpacity = 255;
            this.txtField4.TextTrimming = StringTrimming.Word;
            this.txtField4.TextUseParentText = true;
            this.txtField4.Trimming = StringTrimming.Word;
            // 
            // txtField3
            // 
            this.txtField3.DatabaseKey = "";
            this.txtField3.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtField3.FontCategory = TextCategory.Label;
            this.txtField3.ForeColor = Color.FromArgb(72, 72, 72);
            this.txtField3.IdentifierForControl = null;
            this.txtField3.Location = new Point(781, 158);
            this.txtField3.Name = "txtField3";
            this.txtField3.Size = new Size(41, 20);
            this.txtField3.StaticContentControl = true;
            this.txtField3.TabIndex = 265;
            this.txtField3.Text = "0";
            this.txtField3.TextAlign = ContentAlignment.MiddleCenter;
            this.txtField3.TextAlignLocked = false;
            this.txtField3.TextColorKey = "Text.Value";
            this.txtField3.TextDatabaseKey = "";
            this.txtField3.TextFontCategory = TextCategory.Label;
            this.txtField3.TextMargin = 0;
            this.txtField3.TextOpacity = 255;
            this.txtField3.TextTrimming = StringTrimming.Word;
            this.txtField3.TextUseParentText = true;
            this.txtField3.Trimming = StringTrimming.Word;
            // 
            // txtField2
            // 
            this.txtField2.DatabaseKey = "";
            this.txtField2.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtField2.FontCategory = TextCategory.Label;
            this.txtField2.ForeColor = Color.FromArgb(72, 72, 72);
            this.txtField2.IdentifierForControl = null;
            this.txtField2.Location = new Point(734, 158);
            this.txtField2.Name = "txtField2";
            this.txtField2.Size = new Size(41, 20);
            this.txtField2.StaticContentControl = true;
            this.txtField2.TabIndex = 264;
            this.txtField2.Text = "0";
            this.txtField2.TextAlign = ContentAlignment.MiddleCenter;
            this.txtField2.TextAlignLocked = false;
            this.txtField2.TextColorKey = "Text.Value";
            this.txtField2.TextDatabaseKey = "";
            this.txtField2.TextFontCategory = TextCategory.Label;
            this.txtField2.TextMargin = 0;
            this.txtField2.TextOpacity = 255;
            this.txtField2.TextTrimming = StringTrimming.Word;
            this.txtField2.TextUseParentText = true;
            this.txtField2.Trimming = StringTrimming.Word;
            // 
            // txtField1
            // 
            this.txtField1.DatabaseKey = "";
            this.txtField1.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtField1.FontCategory = TextCategory.Label;
            this.txtField1.ForeColor = Color.FromArgb(72, 72, 72);
            this.txtField1.IdentifierForControl = null;
            this.txtField1.Location = new Point(687, 158);
            this.txtField1.Name = "txtField1";
            this.txtField1.Size = new Size(41, 20);
            this.txtField1.StaticContentControl = true;
            this.txtField1.TabIndex = 263;
            this.txtField1.Text = "0";
            this.txtField1.TextAlign = ContentAlignment.MiddleCenter;
            this.txtField1.TextAlignLocked = false;
            this.txtField1.TextColorKey = "Text.Value";
            this.txtField1.TextDatabaseKey = "";
            this.txtField1.TextFontCategory = TextCategory.Label;
            this.txtField1.TextMargin = 0;
            this.txtField1.TextOpacity = 255;
            this.txtField1.TextTrimming = StringTrimming.Word;
            this.txtField1.TextUseParentText = true;
            this.txtField1.Trimming = StringTrimming.Word;
            // 
            // field5
            // 
            this.field5.DatabaseKey = "FormPreviewOrder.numberField";
            this.field5.IdentifierForControl = "FormPreviewOrder.numberField";
            this.field5.Location = new Point(888, 157);
            this.field5.Name = "field5";
            this.field5.Size = new Size(54, 22);
            this.field5.StaticContentControl = false;
            this.field5.TabIndex = 262;
            // 
            // field4
            // 
            this.field4.DatabaseKey = "FormPreviewOrder.numberField";
            this.field4.IdentifierForControl = "FormPreviewOrder.numberField";
            this.field4.Location = new Point(821, 157);
            this.field4.Name = "field4";
            this.field4.Size = new Size(54, 22);
            this.field4.StaticContentControl = false;
            this.field4.TabIndex = 261;
            // 
            // field3
            // 
            this.field3.DatabaseKey = "FormPreviewOrder.numberField";
            this.field3.IdentifierForControl = "FormPreviewOrder.numberField";
            this.field3.Location = new Point(774, 157);
            this.field3.Name = "field3";
            this.field3.Size = new Size(54, 22);
            this.field3.StaticContentControl = false;
            this.field3.TabIndex = 260;
            // 
            // field1
            // 
            this.field1.DatabaseKey = "FormPreviewOrder.numberField";
            this.field1.IdentifierForControl = "FormPreviewOrder.numberField";
            this.field1.Location = new Point(680, 157);
            this.field1.Name = "field1";
            this.field1.Size = new Size(54, 22);
            this.field1.StaticContentControl = false;
            this.field1.TabIndex = 258;
            // 
            // field2
            // 
            this.field2.DatabaseKey = "FormPreviewOrder.numberField";
            this.field2.IdentifierForControl = "FormPreviewOrder.numberField";
            this.field2.Location = new Point(727, 157);
            this.field2.Name = "field2";
            this.field2.Size = new Size(54, 22);
            this.field2.StaticContentControl = false;
            this.field2.TabIndex = 259;
            // 
            // btnUp5
            // 
            this.btnUp5.DatabaseKey = "FormPreview2.PlusButton";
            this.btnUp5.FontCategory = TextCategory.Button;
            this.btnUp5.Hilighted = false;
            this.btnUp5.IdentifierForControl = null;
            this.btnUp5.Location = new Point(894, 123);
            this.btnUp5.Name = "btnUp5";
            this.btnUp5.SecureLogging = false;
            this.btnUp5.Size = new Size(43, 29);
            this.btnUp5.StaticContentControl = true;
            this.btnUp5.TabIndex = 257;
            this.btnUp5.Text = null;
            this.btnUp5.TextAlignLocked = false;
            this.btnUp5.TextColorKey = null;
            this.btnUp5.TextDatabaseKey = null;
            this.btnUp5.TextFontCategory = TextCategory.Button;
            this.btnUp5.TextMargin = 0;
            this.btnUp5.TextOpacity = 255;
            this.btnUp5.TextTrimming = StringTrimming.Word;
            this.btnUp5.TextUseParentText = false;
            this.btnUp5.Trimming = StringTrimming.Word;
            this.btnUp5.Click += new EventHandler(this.btnUp5_Click);
            // 
            // btnUp4
            // 
            this.btnUp4.DatabaseKey = "FormPreview2.PlusButton";
            this.btnUp4.FontCategory = TextCategory.Button;
            this.btnUp4.Hilighted = false;
            this.btnUp4.IdentifierForControl = null;
            this.btnUp4.Location = new Point(827, 123);
            this.btnUp4.Name = "btnUp4";
            this.btnUp4.SecureLogging = false;
            this.btnUp4.Size = new Size(43, 29);
            this.btnUp4.StaticContentControl = true;
            this.btnUp4.TabIndex = 256;
            this.btnUp4.Text = null;
            this.btnUp4.TextAlignLocked = false;
            this.btnUp4.TextColorKey = null;
            this.btnUp4.TextDatabaseKey = null;
            this.btnUp4.TextFontCategory = TextCategory.Button;
            this.btnUp4.TextMargin = 0;
            this.btnUp4.TextOpacity = 255;
            this.btnUp4.TextTrimming = StringTrimming.Word;
            this.btnUp4.TextUseParentText = false;
            this.btnUp4.Trimming = StringTrimming.Word;
            this.btnUp4.Click += new EventHandler(this.btnUp4_Click);
            // 
            // btnUp3
            // 
            this.btnUp3.DatabaseKey = "FormPreview2.PlusButton";
            this.btnUp3.FontCategory = TextCategory.Button;
            this.btnUp3.Hilighted = false;
            this.btnUp3.IdentifierForControl = null;
            this.btnUp3.Location = new Point(780, 123);
            this.btnUp3.Name = "btnUp3";
            this.btnUp3.SecureLogging = false;
            this.btnUp3.Size = new Size(43, 29);
            this.btnUp3.StaticContentControl = true;
            this.btnUp3.TabIndex = 255;
            this.btnUp3.Text = null;
            this.btnUp3.TextAlignLocked = false;
            this.btnUp3.TextColorKey = null;
            this.btnUp3.TextDatabaseKey = null;
            this.btnUp3.TextFontCategory = TextCategory.Button;
            this.btnUp3.TextMargin = 0;
            this.btnUp3.TextOpacity = 255;
            this.btnUp3.TextTrimming = StringTrimming.Word;
            this.btnUp3.TextUseParentText = false;
            this.btnUp3.Trimming = StringTrimming.Word;
            this.btnUp3.Click += new EventHandler(this.btnUp3_Click);
            // 
            // btnUp2
            // 
            this.btnUp2.DatabaseKey = "FormPreview2.PlusButton";
            this.btnUp2.FontCategory = TextCategory.Button;
            this.btnUp2.Hilighted = false;
            this.btnUp2.IdentifierForControl = null;
            this.btnUp2.Location = new Point(733, 123);
            this.btnUp2.Name = "btnUp2";
            this.btnUp2.SecureLogging = false;
            this.btnUp2.Size = new Size(43, 29);
            this.btnUp2.StaticContentControl = true;
            this.btnUp2.TabIndex = 254;
            this.btnUp2.Text = null;
            this.btnUp2.TextAlignLocked = false;
            this.btnUp2.TextColorKey = null;
            this.btnUp2.TextDatabaseKey = null;
            this.btnUp2.TextFontCategory = TextCategory.Button;
            this.btnUp2.TextMargin = 0;
            this.btnUp2.TextOpacity = 255;
            this.btnUp2.TextTrimming = StringTrimming.Word;
            this.btnUp2.TextUseParentText = false;
            this.btnUp2.Trimming = StringTrimming.Word;
            this.btnUp2.Click += new EventHandler(this.btnUp2_Click);
            // 
            // btnUp1
            // 
            this.btnUp1.DatabaseKey = "FormPreview2.PlusButton";
            this.btnUp1.FontCategory = TextCategory.Button;
            this.btnUp1.Hilighted = false;
            this.btnUp1.IdentifierForControl = null;
            this.btnUp1.Location = new Point(686, 123);
            this.btnUp1.Name = "btnUp1";
            this.btnUp1.SecureLogging = false;
            this.btnUp1.Size = new Size(43, 29);
            this.btnUp1.StaticContentControl = true;
            this.btnUp1.TabIndex = 253;
            this.btnUp1.Text = null;
            this.btnUp1.TextAlignLocked = false;
            this.btnUp1.TextColorKey = null;
            this.btnUp1.TextDatabaseKey = null;
            this.btnUp1.TextFontCategory = TextCategory.Button;
            this.btnUp1.TextMargin = 0;
            this.btnUp1.TextOpacity = 255;
            this.btnUp1.TextTrimming = StringTrimming.Word;
            this.btnUp1.TextUseParentText = false;
            this.btnUp1.Trimming = StringTrimming.Word;
            this.btnUp1.Click += new EventHandler(this.btnUp1_Click);
            // 
            // btnDown2
            // 
            this.btnDown2.DatabaseKey = "FormPreview2.MinusButton";
            this.btnDown2.FontCategory = TextCategory.Button;
            this.btnDown2.Hilighted = false;
            this.btnDown2.IdentifierForControl = null;
            this.btnDown2.Location = new Point(733, 184);
            this.btnDown2.Name = "btnDown2";
            this.btnDown2.SecureLogging = false;
            this.btnDown2.Size = new Size(43, 29);
            this.btnDown2.StaticContentControl = true;
            this.btnDown2.TabIndex = 252;
            this.btnDown2.Text = null;
            this.btnDown2.TextAlignLocked = false;
            this.btnDown2.TextColorKey = null;
            this.btnDown2.TextDatabaseKey = null;
            this.btnDown2.TextFontCategory = TextCategory.Button;
            this.btnDown2.TextMargin = 0;
            this.btnDown2.TextOpacity = 255;
            this.btnDown2.TextTrimming = StringTrimming.Word;
            this.btnDown2.TextUseParentText = false;
            this.btnDown2.Trimming = StringTrimming.Word;
            this.btnDown2.Click += new EventHandler(this.btnDown2_Click);
            // 
            // btnDown3
            // 
            this.btnDown3.DatabaseKey = "FormPreview2.MinusButton";
            this.btnDown3.FontCategory = TextCategory.Button;
            this.btnDown3.Hilighted = false;
            this.btnDown3.IdentifierForControl = null;
            this.btnDown3.Location = new Point(780, 184);
            this.btnDown3.Name = "btnDown3";
            this.btnDown3.SecureLogging = false;
            this.btnDown3.Size = new Size(43, 29);
            this.btnDown3.StaticContentControl = true;
            this.btnDown3.TabIndex = 251;
            this.btnDown3.Text = null;
            this.btnDown3.TextAlignLocked = false;
            this.btnDown3.TextColorKey = null;
            this.btnDown3.TextDatabaseKey = null;
            this.btnDown3.TextFontCategory = TextCategory.Button;
            this.btnDown3.TextMargin = 0;
            this.btnDown3.TextOpacity = 255;
            this.btnDown3.TextTrimming = StringTrimming.Word;
            this.btnDown3.TextUseParentText = false;
            this.btnDown3.Trimming = StringTrimming.Word;
            this.btnDown3.Click += new EventHandler(this.btnDown3_Click);
            // 
            // btnDown4
            // 
            this.btnDown4.DatabaseKey = "FormPreview2.MinusButton";
            this.btnDown4.FontCategory = TextCategory.Button;
            this.btnDown4.Hilighted = false;
            this.btnDown4.IdentifierForControl = null;
            this.btnDown4.Location = new Point(827, 184);
            this.btnDown4.Name = "btnDown4";
            this.btnDown4.SecureLogging = false;
            this.btnDown4.Size = new Size(43, 29);
            this.btnDown4.StaticContentControl = true;
            this.btnDown4.TabIndex = 250;
            this.btnDown4.Text = null;
            this.btnDown4.TextAlignLocked = false;
            this.btnDown4.TextColorKey = null;
            this.btnDown4.TextDatabaseKey = null;
            this.btnDown4.TextFontCategory = TextCategory.Button;
            this.btnDown4.TextMargin = 0;
            this.btnDown4.TextOpacity = 255;
            this.btnDown4.TextTrimming = StringTrimming.Word;
            this.btnDown4.TextUseParentText = false;
            this.btnDown4.Trimming = StringTrimming.Word;
            this.btnDown4.Click += new EventHandler(this.btnDown4_Click);
            // 
            // btnDown5
            // 
            this.btnDown5.DatabaseKey = "FormPreview2.MinusButton";
            this.btnDown5.FontCategory = TextCategory.Button;
            this.btnDown5.Hilighted = false;
            this.btnDown5.IdentifierForControl = null;
            this.btnDown5.Location = new Point(894, 184);
            this.btnDown5.Name = "btnDown5";
            this.btnDown5.SecureLogging = false;
            this.btnDown5.Size = new Size(43, 29);
            this.btnDown5.StaticContentControl = true;
            this.btnDown5.TabIndex = 249;
            this.btnDown5.Text = null;
            this.btnDown5.TextAlignLocked = false;
            this.btnDown5.TextColorKey = null;
            this.btnDown5.TextDatabaseKey = null;
            this.btnDown5.TextFontCategory = TextCategory.Button;
            this.btnDown5.TextMargin = 0;
            this.btnDown5.TextOpacity = 255;
            this.btnDown5.TextTrimming = StringTrimming.Word;
            this.btnDown5.TextUseParentText = false;
            this.btnDown5.Trimming = StringTrimming.Word;
            this.btnDown5.Click += new EventHandler(this.btnDown5_Click);
            // 
            // btnDown1
            // 
            this.btnDown1.DatabaseKey = "FormPreview2.MinusButton";
            this.btnDown1.FontCategory = TextCategory.Button;
            this.btnDown1.Hilighted = false;
            this.btnDown1.IdentifierForControl = null;
            this.btnDown1.Location = new Point(686, 184);
            this.btnDown1.Name = "btnDown1";
            this.btnDown1.SecureLogging = false;
            this.btnDown1.Size = new Size(43, 29);
            this.btnDown1.StaticContentControl = true;
            this.btnDown1.TabIndex = 248;
            this.btnDown1.Text = null;
            this.btnDown1.TextAlignLocked = false;
            this.btnDown1.TextColorKey = null;
            this.btnDown1.TextDatabaseKey = null;
            this.btnDown1.TextFontCategory = TextCategory.Button;
            this.btnDown1.TextMargin = 0;
            this.btnDown1.TextOpacity = 255;
            this.btnDown1.TextTrimming = StringTrimming.Word;
            this.btnDown1.TextUseParentText = false;
            this.btnDown1.Trimming = StringTrimming.Word;
            this.btnDown1.Click += new EventHandler(this.btnDown1_Click);
            // 
            // lblSelectAll
            // 
            this.lblSelectAll.DatabaseKey = "FormPreview.SelectAll";
            this.lblSelectAll.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectAll.FontCategory = TextCategory.Label;
            this.lblSelectAll.ForeColor = Color.White;
            this.lblSelectAll.IdentifierForControl = null;
            this.lblSelectAll.Location = new Point(675, 276);
            this.lblSelectAll.Name = "lblSelectAll";
            this.lblSelectAll.Size = new Size(70, 45);
            this.lblSelectAll.StaticContentControl = true;
            this.lblSelectAll.TabIndex = 278;
            this.lblSelectAll.Text = "transparentLabel2";
            this.lblSelectAll.TextAlign = ContentAlignment.TopCenter;
            this.lblSelectAll.TextAlignLocked = false;
            this.lblSelectAll.TextColorKey = "";
            this.lblSelectAll.TextDatabaseKey = "FormPreview.SelectAll";
            this.lblSelectAll.TextFontCategory = TextCategory.Label;
            this.lblSelectAll.TextMargin = 0;
            this.lblSelectAll.TextOpacity = 255;
            this.lblSelectAll.TextTrimming = StringTrimming.Word;
            this.lblSelectAll.TextUseParentText = true;
            this.lblSelectAll.Trimming = StringTrimming.Word;
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.DatabaseKey = "FormPreview.SelectAll";
            this.btnSelectAll.FontCategory = TextCategory.Button;
            this.btnSelectAll.Hilighted = false;
            this.btnSelectAll.IdentifierForControl = null;
            this.btnSelectAll.Location = new Point(682, 222);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.SecureLogging = false;
            this.btnSelectAll.Size = new Size(56, 56);
            this.btnSelectAll.StaticContentControl = true;
            this.btnSelectAll.TabIndex = 277;
            this.btnSelectAll.Text = null;
            this.btnSelectAll.TextAlignLocked = false;
            this.btnSelectAll.TextColorKey = null;
            this.btnSelectAll.TextDatabaseKey = null;
            this.btnSelectAll.TextFontCategory = TextCategory.Button;
            this.btnSelectAll.TextMargin = 0;
            this.btnSelectAll.TextOpacity = 255;
            this.btnSelectAll.TextTrimming = StringTrimming.Word;
            this.btnSelectAll.TextUseParentText = false;
            this.btnSelectAll.Trimming = StringTrimming.Word;
            this.btnSelectAll.Click += new EventHandler(this.btnSelectAll_Click);
            // 
            // lblAccept
            // 
            this.lblAccept.DatabaseKey = "FormPreviewOrder.lblAccept";
            this.lblAccept.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblAccept.FontCategory = TextCategory.Label;
            this.lblAccept.ForeColor = Color.White;
            this.lblAccept.IdentifierForControl = null;
            this.lblAccept.Location = new Point(762, 276);
            this.lblAccept.Name = "lblAccept";
            this.lblAccept.Size = new Size(70, 45);
            this.lblAccept.StaticContentControl = true;
            this.lblAccept.TabIndex = 276;
            this.lblAccept.Text = "transparentLabel6";
            this.lblAccept.TextAlign = ContentAlignment.TopCenter;
            this.lblAccept.TextAlignLocked = false;
            this.lblAccept.TextColorKey = "";
            this.lblAccept.TextDatabaseKey = "FormPreviewOrder.lblAccept";
            this.lblAccept.TextFontCategory = TextCategory.Label;
            this.lblAccept.TextMargin = 0;
            this.lblAccept.TextOpacity = 255;
            this.lblAccept.TextTrimming = StringTrimming.Word;
            this.lblAccept.TextUseParentText = true;
            this.lblAccept.Trimming = StringTrimming.Word;
            // 
            // lblReject
            // 
            this.lblReject.DatabaseKey = "FormPreviewOrder.lblReject";
            this.lblReject.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblReject.FontCategory = TextCategory.Label;
            this.lblReject.ForeColor = Color.White;
            this.lblReject.IdentifierForControl = null;
            this.lblReject.Location = new Point(849, 276);
            this.lblReject.Name = "lblReject";
            this.lblReject.Size = new Size(70, 45);
            this.lblReject.StaticContentControl = true;
            this.lblReject.TabIndex = 275;
            this.lblReject.Text = "transparentLabel4";
            this.lblReject.TextAlign = ContentAlignment.TopCenter;
            this.lblReject.TextAlignLocked = false;
            this.lblReject.TextColorKey = "";
            this.lblReject.TextDatabaseKey = "FormPreviewOrder.lblReject";
            this.lblReject.TextFontCategory = TextCategory.Label;
            this.lblReject.TextMargin = 0;
            this.lblReject.TextOpacity = 255;
            this.lblReject.TextTrimming = StringTrimming.Word;
            this.lblReject.TextUseParentText = true;
            this.lblReject.Trimming = StringTrimming.Word;
            // 
            // btnReject
            // 
            this.btnReject.DatabaseKey = "FormPreviewOrder.btnReject";
            this.btnReject.FontCategory = TextCategory.Button;
            this.btnReject.Hilighted = false;
            this.btnReject.IdentifierForControl = null;
            this.btnReject.Location = new Point(856, 222);
            this.btnReject.Name = "btnReject";
            this.btnReject.SecureLogging = false;
            this.btnReject.Size = new Size(56, 56);
            this.btnReject.StaticContentControl = true;
            this.btnReject.TabIndex = 274;
            this.btnReject.Text = null;
            this.btnReject.TextAlignLocked = false;
            this.btnReject.TextColorKey = null;
            this.btnReject.TextDatabaseKey = null;
            this.btnReject.TextFontCategory = TextCategory.Button;
            this.btnReject.TextMargin = 0;
            this.btnReject.TextOpacity = 255;
            this.btnReject.TextTrimming = StringTrimming.Word;
            this.btnReject.TextUseParentText = false;
            this.btnReject.Trimming = StringTrimming.Word;
            this.btnReject.Click += new EventHandler(this.btnReject_Click);
            // 
            // btnAccept
            // 
            this.btnAccept.DatabaseKey = "FormPreviewOrder.btnAccept";
            this.btnAccept.FontCategory = TextCategory.Button;
            this.btnAccept.Hilighted = false;
            this.btnAccept.IdentifierForControl = null;
            this.btnAccept.Location = new Point(769, 222);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.SecureLogging = false;
            this.btnAccept.Size = new Size(56, 56);
            this.btnAccept.StaticContentControl = true;
            this.btnAccept.TabIndex = 273;
            this.btnAccept.Text = null;
            this.btnAccept.TextAlignLocked = false;
            this.btnAccept.TextColorKey = null;
            this.btnAccept.TextDatabaseKey = null;
            this.btnAccept.TextFontCategory = TextCategory.Button;
            this.btnAccept.TextMargin = 0;
            this.btnAccept.TextOpacity = 255;
            this.btnAccept.TextTrimming = StringTrimming.Word;
            this.btnAccept.TextUseParentText = false;
            this.btnAccept.Trimming = StringTrimming.Word;
            this.btnAccept.Click += new EventHandler(this.btnAccept_Click);
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "FormMakeover.ProductQuantity";
            this.transparentLabel1.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel1.FontCategory = TextCategory.Label;
            this.transparentLabel1.ForeColor = Color.FromArgb(72, 72, 72);
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new Point(952, 98);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new Size(61, 24);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 355;
            this.transparentLabel1.Text = "label";
            this.transparentLabel1.TextAlign = ContentAlignment.BottomCenter;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "FormMakeover.ProductQuantity";
            this.transparentLabel1.TextFontCategory = TextCategory.Label;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = 255;
            this.transparentLabel1.TextTrimming = StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = StringTrimming.Word;
            // 
            // txtFieldQty
            // 
            this.txtFieldQty.DatabaseKey = "";
            this.txtFieldQty.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtFieldQty.FontCategory = TextCategory.Label;
            this.txtFieldQty.ForeColor = Color.FromArgb(72, 72, 72);
            this.txtFieldQty.IdentifierForControl = null;
            this.txtFieldQty.Location = new Point(962, 158);
            this.txtFieldQty.Name = "txtFieldQty";
            this.txtFieldQty.Size = new Size(41, 20);
            this.txtFieldQty.StaticContentControl = true;
            this.txtFieldQty.TabIndex = 354;
            this.txtFieldQty.Text = "0";
            this.txtFieldQty.TextAlign = ContentAlignment.MiddleCenter;
            this.txtFieldQty.TextAlignLocked = false;
            this.txtFieldQty.TextColorKey = "Text.Value";
            this.txtFieldQty.TextDatabaseKey = "";
            this.txtFieldQty.TextFontCategory = TextCategory.Label;
            this.txtFieldQty.TextMargin = 0;
            this.txtFieldQty.TextOpacity = 255;
            this.txtFieldQty.TextTrimming = StringTrimming.Word;
            this.txtFieldQty.TextUseParentText = true;
            this.txtFieldQty.Trimming = StringTrimming.Word;
            // 
            // btnQtyUp
            // 
            this.btnQtyUp.DatabaseKey = "FormPreview2.PlusButton";
            this.btnQtyUp.FontCategory = TextCategory.Button;
            this.btnQtyUp.Hilighted = false;
            this.btnQtyUp.IdentifierForControl = null;
            this.btnQtyUp.Location = new Point(961, 123);
            this.btnQtyUp.Name = "btnQtyUp";
            this.btnQtyUp.SecureLogging = false;
            this.btnQtyUp.Size = new Size(43, 29);
            this.btnQtyUp.StaticContentControl = true;
            this.btnQtyUp.TabIndex = 353;
            this.btnQtyUp.Text = null;
            this.btnQtyUp.TextAlignLocked = false;
            this.btnQtyUp.TextColorKey = null;
            this.btnQtyUp.TextDatabaseKey = null;
            this.btnQtyUp.TextFontCategory = TextCategory.Button;
            this.btnQtyUp.TextMargin = 0;
            this.btnQtyUp.TextOpacity = 255;
            this.btnQtyUp.TextTrimming = StringTrimming.Word;
            this.btnQtyUp.TextUseParentText = false;
            this.btnQtyUp.Trimming = StringTrimming.Word;
            this.btnQtyUp.Click += new EventHandler(this.btnQtyUp_Click);
            // 
            // btnQtyDown
            // 
            this.btnQtyDown.DatabaseKey = "FormPreview2.MinusButton";
            this.btnQtyDown.FontCategory = TextCategory.Button;
            this.btnQtyDown.Hilighted = false;
            this.btnQtyDown.IdentifierForControl = null;
            this.btnQtyDown.Location = new Point(961, 184);
            this.btnQtyDown.Name = "btnQtyDown";
            this.btnQtyDown.SecureLogging = false;
            this.btnQtyDown.Size = new Size(43, 29);
            this.btnQtyDown.StaticContentControl = true;
            this.btnQtyDown.TabIndex = 352;
            this.btnQtyDown.Text = null;
            this.btnQtyDown.TextAlignLocked = false;
            this.btnQtyDown.TextColorKey = null;
            this.btnQtyDown.TextDatabaseKey = null;
            this.btnQtyDown.TextFontCategory = TextCategory.Button;
            this.btnQtyDown.TextMargin = 0;
            this.btnQtyDown.TextOpacity = 255;
            this.btnQtyDown.TextTrimming = StringTrimming.Word;
            this.btnQtyDown.TextUseParentText = false;
            this.btnQtyDown.Trimming = StringTrimming.Word;
            this.btnQtyDown.Click += new EventHandler(this.btnQtyDown_Click);
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = "FormPreviewOrder.numberField";
            this.imageBox1.IdentifierForControl = "FormPreviewOrder.numberField";
            this.imageBox1.Location = new Point(955, 157);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new Size(54, 22);
            this.imageBox1.StaticContentControl = false;
            this.imageBox1.TabIndex = 356;
            // 
            // FormPreviewBase2withSpinControls
            // 
            this.ClientSize = new Size(1024, 768);
            this.Controls.Add(this.txtFieldQty);
            this.Controls.Add(this.imageBox1);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.btnQtyUp);
            this.Controls.Add(this.btnQtyDown);
            this.Controls.Add(this.lblSelectAll);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.lblAccept);
            this.Controls.Add(this.lblReject);
            this.Controls.Add(this.btnReject);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.lblSpin5);
            this.Controls.Add(this.lblSpin4);
            this.Controls.Add(this.lblSpin3);
            this.Controls.Add(this.lblSpin2);
            this.Controls.Add(this.lblSpin1);
            this.Controls.Add(this.txtField5);
            this.Controls.Add(this.txtField4);
            this.Controls.Add(this.txtField3);
            this.Controls.Add(this.txtField2);
            this.Controls.Add(this.txtField1);
            this.Controls.Add(this.field5);
            this.Controls.Add(this.field4);
            this.Controls.Add(this.field3);
            this.Controls.Add(this.field1);
            this.Controls.Add(this.field2);
            this.Controls.Add(this.btnUp5);
            this.Controls.Add(this.btnUp4);
            this.Controls.Add(this.btnUp3);
            this.Controls.Add(this.btnUp2);
            this.Controls.Add(this.btnUp1);
            this.Controls.Add(this.btnDown2);
            this.Controls.Add(this.btnDown3);
            this.Controls.Add(this.btnDown4);
            this.Controls.Add(this.btnDown5);
            this.Controls.Add(this.btnDown1);
            this.Name = "FormPreviewBase2withSpinControls";
            this.Controls.SetChildIndex(this.btnSaveOrder, 0);
            this.Controls.SetChildIndex(this.btnDeleteOrder, 0);
            this.Controls.SetChildIndex(this.OrderedProductList_SmoothScrollBox, 0);
            this.Controls.SetChildIndex(this.ssb_images, 0);
            this.Controls.SetChildIndex(this.dlistView, 0);
            this.Controls.SetChildIndex(this.labelOrderNumber, 0);
            this.Controls.SetChildIndex(this.labelViewListTitle, 0);
            this.Controls.SetChildIndex(this.btnDown1, 0);
            this.Controls.SetChildIndex(this.btnDown5, 0);
            this.Controls.SetChildIndex(this.btnDown4, 0);
            this.Controls.SetChildIndex(this.btnDown3, 0);
            this.Controls.SetChildIndex(this.btnDown2, 0);
            this.Controls.SetChildIndex(this.btnUp1, 0);
            this.Controls.SetChildIndex(this.btnUp2, 0);
            this.Controls.SetChildIndex(this.btnUp3, 0);
            this.Controls.SetChildIndex(this.btnUp4, 0);
            this.Controls.SetChildIndex(this.btnUp5, 0);
            this.Controls.SetChildIndex(this.field2, 0);
            this.Controls.SetChildIndex(this.field1, 0);
            this.Controls.SetChildIndex(this.field3, 0);
            this.Controls.SetChildIndex(this.field4, 0);
            this.Controls.SetChildIndex(this.field5, 0);
            this.Controls.SetChildIndex(this.txtField1, 0);
            this.Controls.SetChildIndex(this.txtField2, 0);
            this.Controls.SetChildIndex(this.txtField3, 0);
            this.Controls.SetChildIndex(this.txtField4, 0);
            this.Controls.SetChildIndex(this.txtField5, 0);
            this.Controls.SetChildIndex(this.lblSpin1, 0);
            this.Controls.SetChildIndex(this.lblSpin2, 0);
            this.Controls.SetChildIndex(this.lblSpin3, 0);
            this.Controls.SetChildIndex(this.lblSpin4, 0);
            this.Controls.SetChildIndex(this.lblSpin5, 0);
            this.Controls.SetChildIndex(this.btnAccept, 0);
            this.Controls.SetChildIndex(this.btnReject, 0);
            this.Controls.SetChildIndex(this.lblReject, 0);
            this.Controls.SetChildIndex(this.lblAccept, 0);
            this.Controls.SetChildIndex(this.btnSelectAll, 0);
            this.Controls.SetChildIndex(this.lblSelectAll, 0);
            this.Controls.SetChildIndex(this.btnQtyDown, 0);
            this.Controls.SetChildIndex(this.btnQtyUp, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.imageBox1, 0);
            this.Controls.SetChildIndex(this.txtFieldQty, 0);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// All the services and views required at runtime.
        /// </summary>
        public interface IPreviewBase2withSpinControls : IPreviewBase2
        {
            /// <summary>
            /// The key for the first filter on the item.
            /// </summary>
            string Filter1Key
            {
                // RefreshForm reads this on every call and assigns it to lblSpin1.DatabaseKey; the
                // other FilterNKey members feed lblSpin2–5 the same way.
                get;
            }

            /// <summary>
            /// The key for the second filter on the item.
            /// </summary>
            string Filter2Key
            {
                get;
            }

            /// <summary>
            /// The key for the third filter on the item.
            /// </summary>
            string Filter3Key
            {
                get;
            }

            /// <summary>
            /// The key for the fourth filter on the item.
            /// </summary>
            string Filter4Key
            {
                get;
            }

            /// <summary>
            /// The key for the fifth filter on the item.
            /// </summary>
            string Filter5Key
            {
                get;
            }

            /// <summary>
            /// The text to be displayed in the cursor representing the filter value on the item.
            /// </summary>
            string Filter1Value
            {
                // Returning the string form of INDETERMINATE_VALUE makes the form show "-" instead
                // of the value.
                get;
            }

            /// <summary>
            /// The text to be displayed in the cursor representing the filter value on the item.
            /// </summary>
            string Filter2Value
            {
                get;
            }

            /// <summary>
            /// The text to be displayed in the cursor representing the filter value on the item.
            /// </summary>
            string Filter3Value
            {
                get;
            }

            /// <summary>
            /// The text to be displayed in the cursor representing the filter value on the item.
            /// </summary>
            string Filter4Value
            {
                get;
            }

            /// <summary>
            /// The text to be displayed in the cursor representing the filter value on the item.
            /// </summary>
            string Filter5Value
            {
                get;
            }

            /// <summary>
            /// Triggers appropriate action when the user clicks the up/down arrows for filter 1 on this item.
            /// </summary>
            /// <param name="increased">greater than (+) if true.  Less than (-) if false.</param>
            void Filter1Clicked(bool increased);

            /// <summary>
            /// Triggers appropriate action when the user clicks the up/down arrows for filter 2 on this item.
            /// </summary>
            /// <param name="increased">greater than (+) if true.  Less than (-) if false.</param>
            void Filter2Clicked(bool increased);

            /// <summary>
            /// Triggers appropriate action when the user clicks the up/down arrows for filter 3 on this item.
            /// </summary>
            /// <param name="increased">greater than (+) if true.  Less than (-) if false.</param>
            void Filter3Clicked(bool increased);

            /// <summary>
            /// Triggers appropriate action when the user clicks the up/down arrows for filter 4 on this item.
            /// </summary>
            /// <param name="increased">greater than (+) if true.  Less than (-) if false.</param>
            void Filter4Clicked(bool increased);

            /// <summary>
            /// Triggers appropriate action when the user clicks the up/down arrows for filter 5 on this item.
            /// </summary>
            /// <param name="increased">greater than (+) if true.  Less than (-) if false.</param>
            void Filter5Clicked(bool increased);

            /// <summary>
            /// returns whether the filter 1 "up" button should be enabled.
            /// </summary>
            bool EnableFilter1Up
            {
                // Read on every RefreshForm to set btnUp1.Enabled; a false value stops further up
                // presses for filter 1.
                get;
            }

            /// <summary>
            /// returns whether the filter 2 "up" button should be enabled.
            /// </summary>
            bool EnableFilter2Up
            {
                get;
            }

            /// <summary>
            /// returns whether the filter 3 "up" button should be enabled.
            /// </summary>
            bool EnableFilter3Up
            {
                get;
            }

            /// <summary>
            /// returns whether the filter 4 "up" button should be enabled.
            /// </summary>
            bool EnableFilter4Up
            {
                get;
            }

            /// <summary>
            /// returns whether the filter 5 "up" button should be enabled.
            /// </summary>
            bool EnableFilter5Up
            {
                get;
            }

            /// <summary>
            /// returns whether the filter 1 "down" button should be enabled.
            /// </summary>
            bool EnableFilter1Down
            {
                // Read on every RefreshForm to set btnDown1.Enabled.
                get;
            }

            /// <summary>
            /// returns whether the filter 2 "down" button should be enabled.
            /// </summary>
            bool EnableFilter2Down
            {
                get;
            }

            /// <summary>
            /// returns whether the filter 3 "down" button should be enabled.
            /// </summary>
            bool EnableFilter3Down
            {
                get;
            }

            /// <summary>
            /// returns whether the filter 4 "down" button should be enabled.
            /// </summary>
            bool EnableFilter4Down
            {
                get;
            }

            /// <summary>
            /// returns whether the filter 5 "down" button should be enabled.
            /// </summary>
            bool EnableFilter5Down
            {
                get;
            }
            /// <summary>
            /// Returns whether the quantity "up" button should be enabled.
            /// </summary>
            bool EnableQuantityUp
            {
                // Sets btnQtyUp.Enabled on each refresh.
                get;
            }
            /// <summary>
            /// Returns whether the quantity "down" button should be enabled.
            /// </summary>
            bool EnableQuantityDown
            {
                // Sets btnQtyDown.Enabled on each refresh.
                get;
            }

            /// <summary>
            /// Passed through NumberOrIndeterminate into txtFieldQty; return the string form of
            /// INDETERMINATE_VALUE to show a dash.
            /// </summary>
            string QuantityValue
            {
                get;
            }

            /// <summary>
            /// Called by btnQtyUp_Click, which then calls RefreshProductSummary and RefreshForm.
            /// </summary>
            void QuantityIncreased();
            /// <summary>
            /// Called by btnQtyDown_Click, followed by the same two refreshes.
            /// </summary>
            void QuantityDecreased();

            /// <summary>
            /// Sets btnSelectAll.Enabled on each refresh.
            /// </summary>
            bool EnableSelectAll
            {
                get;
            }

            /// <summary>
            /// Sets btnAccept.Enabled on each refresh.
            /// </summary>
            bool EnableAccept
            {
                get;
            }

            /// <summary>
            /// Sets btnReject.Enabled on each refresh.
            /// </summary>
            bool EnableReject
            {
                get;
            }

            /// <summary>
            /// Gets triggered when user toggles the select all/none button.
            /// </summary>
            void SelectAllClicked();

            /// <summary>
            /// Gets triggered when the Accept All/None button is clicked by the user.
            /// </summary>
            void AcceptedClicked();

            /// <summary>
            /// Gets triggered when the Reject All/None button is clicked by the user.
            /// </summary>
            void RejectedClicked();
        }
    }
}
