/*
 * Lets an operator view and edit six integer workflow times through spin controls, and passes them
 * to and from a controller reached through the base form's Controller property. On activation it
 * calls EnteringForm first, then copies each controller value into its spin control, hides the
 * canvas row when DisplayCanvas is false, and disables Save. Any change in a spin control
 * re-enables Save. The Save click copies all six values back into the controller before calling
 * Save, and Cancel goes straight to the controller.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;

#endregion

namespace Velneto.DPS.Admin.LabManager
{
    /// <summary>
    /// Each setting is one row: a label on the left, a spin control at x 355, and a range label
    /// under the spin control.
    /// </summary>
    public class FormWorkflowTimeSetup : FormSetupBase, IKioskViewTransition
    {
        #region IFormWorkflowTimeSetupFormController Interface

        /// <summary>
        ///   Form's View Controller Interface.
        /// </summary>
        public interface IFormWorkflowTimeSetupController
        {
            /// <summary>
            ///   Method to save the keyed data.
            /// </summary>
            void Save();

            /// <summary>
            ///   Method to cancel the keyed data.
            /// </summary>
            void Cancel();

            /// <summary>
            ///   Method called when entering form
            /// </summary>
            void EnteringForm();

            /// <summary>
            ///   Read/Write property for FilmScanningPrepTime
            ///   this is meant to be a one-way binding
            /// </summary>
            int FilmScanningPrepTime
            {
                get;
                set;
            }

            /// <summary>
            ///   Read/Write property for ImagePreviewRate
            ///   this is meant to be a one-way binding
            /// </summary>
            int ImagePreviewRate
            {
                get;
                set;
            }

            /// <summary>
            ///   Read/Write property for CDDVDLoadingTime
            ///   this is meant to be a one-way binding
            /// </summary>
            int CDDVDLoadingTime
            {
                get;
                set;
            }

            /// <summary>
            ///   Read/Write property for PackagingTime
            ///   this is meant to be a one-way binding
            /// </summary>
            int PackagingTime
            {
                get;
                set;
            }

            /// <summary>
            ///   Read/Write property for PhotoBookBindingTime
            ///   this is meant to be a one-way binding
            /// </summary>
            int PhotoBookBindingTime
            {
                get;
                set;
            }            
            int CanvasFinishingTime
            {
                get;
                set;
            }
            /// <summary>
            /// Only read by the form; when false, the canvas row is hidden on activation.
            /// </summary>
            bool DisplayCanvas
            {
                get;
            }
        }
        #endregion

        private IContainer components = null;
        private TransparentLabel transparentLabel3;
        private NumberSpinControl spnCtrlPackTime;
        private TransparentLabel lblPackTime;
        private TransparentLabel transparentLabel2;
        private TransparentLabel transparentLabel1;
        private NumberSpinControl spnCtrlPrepTime;
        private NumberSpinControl spnCtrlPrevTime;
        private TransparentLabel lblPrevRate;
        private TransparentLabel lblPrepTime;
        private TransparentLabel lblCanvasRange;
        private NumberSpinControl spnCtrlCanvasTime;
        private TransparentLabel lblCanvasTime;
        private TransparentLabel transparentLabel6;
        private TransparentLabel transparentLabel7;
        private NumberSpinControl spnCtrlBindTime;
        private NumberSpinControl spnCtrlLoadTime;
        private TransparentLabel lblLoadTime;
        private TransparentLabel lblBindTime;

        private bool _canvasEnabled = true;
        /// <summary>
        /// The canvas spin control and its two labels, which are hidden together as one unit.
        /// </summary>
        private Control[] _arrCanvasControls;

        /// <summary>
        ///   Constructor.
        /// </summary>
        /// <param name = "vs"> The ViewSettings object that holds the Controller instance </param>
        public FormWorkflowTimeSetup(ViewSettings vs)
            : base(vs)
        {
            InitializeComponent();
           
            // This must come after InitializeComponent, because the fields are null until it
            // creates the controls.
            _arrCanvasControls = new Control[] { spnCtrlCanvasTime, lblCanvasTime, lblCanvasRange };
        }
        #region IKioskViewTransition Members

        /// <summary>
        ///   Method called to notify the screen to setup all the controls.
        /// </summary>
        public void KioskViewActivated()
        {
            // Notify controller that we are entering the form
            MyController.EnteringForm();

            // Update fields to latest values from lab manager
            spnCtrlPrepTime.Value = MyController.FilmScanningPrepTime;
            // Each controller value must fit its control's Min and Max: 0 to 999 for most rows,
            // and 0 to 99 for loading and canvas times.
            spnCtrlPrevTime.Value = MyController.ImagePreviewRate;
            spnCtrlPackTime.Value = MyController.PackagingTime;
            spnCtrlLoadTime.Value = MyController.CDDVDLoadingTime;
            spnCtrlBindTime.Value = MyController.PhotoBookBindingTime;
            spnCtrlCanvasTime.Value = MyController.CanvasFinishingTime;

            // Hidden canvas controls still hold the value loaded from the controller, so Save
            // writes that value back unchanged.
            if (!MyController.DisplayCanvas)
            {
                foreach (Control c in _arrCanvasControls)
                {
                    //Hide the controls
                    c.Enabled = false;
                    // Disabling as well as hiding stops input to the canvas controls.
                    c.Visible = false;
                }
            }

            // Disable the save button
            btnSave.Enabled = false;
        }

        #endregion

        #region Methods
        /// <summary>
        ///   Return a properly cast Controller
        /// </summary>
        public IFormWorkflowTimeSetupController MyController
        {
            get
            {
                // Throws InvalidCastException if the controller in the ViewSettings does not
                // implement IFormWorkflowTimeSetupController.
                return (IFormWorkflowTimeSetupController)Controller;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Nothing in InitializeComponent assigns components, so the null check is what
                // makes this call skip.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///   Method called when the Done button is pressed.
        /// </summary>
        protected override void btnSave_Click(object sender, EventArgs e)
        {            
            // Pass the parameters from spin controls to the controller
            MyController.FilmScanningPrepTime = spnCtrlPrepTime.Value;
            // All values are assigned before Save() so the controller saves what is on screen,
            // including the canvas time when its row is hidden.
            MyController.ImagePreviewRate = spnCtrlPrevTime.Value;
            MyController.PackagingTime = spnCtrlPackTime.Value;
            MyController.CDDVDLoadingTime = spnCtrlLoadTime.Value;
            MyController.PhotoBookBindingTime = spnCtrlBindTime.Value;
            MyController.CanvasFinishingTime = spnCtrlCanvasTime.Value;

            // Call the controller to process the Done button
            MyController.Save();
        }

        /// <summary>
        ///   Method called when the Cancel button is pressed.
        /// </summary>
        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            // Call the controller to handle the cancel button press
            MyController.Cancel();
        }
      
        #endregion 


        #region Initialize Component

        /// <summary>
        /// The spin controls for loading and canvas times allow two digits (Max 99), and the others
        /// allow three digits (Max 999). Every spin control uses StepValue 1 and subscribes to
        /// spinCtrl_ValueChanged.
        /// </summary>
        private void InitializeComponent()
        {            
            this.transparentLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.spnCtrlPackTime = new Velneto.RetailPlatform.Gui.WinForm.NumberSpinControl();
            this.lblPackTime = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.spnCtrlPrepTime = new Velneto.RetailPlatform.Gui.WinForm.NumberSpinControl();
            this.spnCtrlPrevTime = new Velneto.RetailPlatform.Gui.WinForm.NumberSpinControl();
            this.lblPrevRate = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblPrepTime = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblCanvasRange = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.spnCtrlCanvasTime = new Velneto.RetailPlatform.Gui.WinForm.NumberSpinControl();
            this.lblCanvasTime = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel6 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel7 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.spnCtrlBindTime = new Velneto.RetailPlatform.Gui.WinForm.NumberSpinControl();
            this.spnCtrlLoadTime = new Velneto.RetailPlatform.Gui.WinForm.NumberSpinControl();
            this.lblLoadTime = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblBindTime = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "LabManager.FormWorkflowSetup.lblTitle";
            this.lblTitle.TextDatabaseKey = "LabManager.FormWorkflowSetup.lblTitle";
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.DatabaseKey = "LabManager.lblValuesTo999";
            this.transparentLabel3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel3.ForeColor = System.Drawing.Color.White;
            this.transparentLabel3.IdentifierForControl = null;
            this.transparentLabel3.Location = new System.Drawing.Point(352, 342);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(100, 40);
            this.transparentLabel3.StaticContentControl = true;
            this.transparentLabel3.TabIndex = 377;
            this.transparentLabel3.Text = "transparentLabel3";
            this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel3.TextAlignLocked = false;
            this.transparentLabel3.TextColorKey = null;
            this.transparentLabel3.TextDatabaseKey = "LabManager.lblValuesTo999";
            this.transparentLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel3.TextMargin = 0;
            this.transparentLabel3.TextOpacity = 255;
            this.transparentLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel3.TextUseParentText = true;
            this.transparentLabel3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // spnCtrlPackTime
            // 
            this.spnCtrlPackTime.BackColor = System.Drawing.Color.Transparent;
            this.spnCtrlPackTime.DownButtonImageKey = "CommonForm.btnSmallDownArrow";
            this.spnCtrlPackTime.EditBoxImageKey = "CommonAdminForm.SetupField1";
            this.spnCtrlPackTime.LocalizedCoordsLanguage = "";
            this.spnCtrlPackTime.Location = new System.Drawing.Point(355, 287);
            this.spnCtrlPackTime.Max = 999;
            this.spnCtrlPackTime.MaxLength = 3;
            this.spnCtrlPackTime.Min = 0;
            this.spnCtrlPackTime.Name = "spnCtrlPackTime";
            this.spnCtrlPackTime.ReadOnly = false;
            this.spnCtrlPackTime.Size = new System.Drawing.Size(150, 74);
            this.spnCtrlPackTime.StepValue = 1;
            this.spnCtrlPackTime.TabIndex = 376;
            this.spnCtrlPackTime.UpButtonImageKey = "CommonForm.btnSmallUpArrow";
            this.spnCtrlPackTime.Value = 0;
            this.spnCtrlPackTime.ValueChanged += new Velneto.RetailPlatform.Gui.WinForm.ValueChangedEventHandler(this.spinCtrl_ValueChanged);
            // 
            // lblPackTime
            // 
            this.lblPackTime.DatabaseKey = "LabManager.FormWorkflowSetup.lblPackagingTime";
            this.lblPackTime.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPackTime.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.lblPackTime.ForeColor = System.Drawing.Color.White;
            this.lblPackTime.IdentifierForControl = null;
            this.lblPackTime.Location = new System.Drawing.Point(21, 287);
            this.lblPackTime.Name = "lblPackTime";
            this.lblPackTime.Size = new System.Drawing.Size(301, 74);
            this.lblPackTime.StaticContentControl = true;
            this.lblPackTime.TabIndex = 375;
            this.lblPackTime.Text = "label";
            this.lblPackTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPackTime.TextAlignLocked = false;
            this.lblPackTime.TextColorKey = null;
            this.lblPackTime.TextDatabaseKey = "LabManager.FormWorkflowSetup.lblPackagingTime";
            this.lblPackTime.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.lblPackTime.TextMargin = 0;
            this.lblPackTime.TextOpacity = 255;
            this.lblPackTime.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblPackTime.TextUseParentText = true;
            this.lblPackTime.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.DatabaseKey = "LabManager.lblValuesTo999";
            this.transparentLabel2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel2.ForeColor = System.Drawing.Color.White;
            this.transparentLabel2.IdentifierForControl = null;
            this.transparentLabel2.Location = new System.Drawing.Point(352, 246);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(100, 40);
            this.transparentLabel2.StaticContentControl = true;
            this.transparentLabel2.TabIndex = 374;
            this.transparentLabel2.Text = "transparentLabel2";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel2.TextAlignLocked = false;
            this.transparentLabel2.TextColorKey = null;
            this.transparentLabel2.TextDatabaseKey = "LabManager.lblValuesTo999";
            this.transparentLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel2.TextMargin = 0;
            this.transparentLabel2.TextOpacity = 255;
            this.transparentLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel2.TextUseParentText = true;
            this.transparentLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "LabManager.lblValuesTo999";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(352, 151);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(100, 40);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 373;
            this.transparentLabel1.Text = "transparentLabel1";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "LabManager.lblValuesTo999";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = 255;
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // spnCtrlPrepTime
            // 
            this.spnCtrlPrepTime.BackColor = System.Drawing.Color.Transparent;
            this.spnCtrlPrepTime.DownButtonImageKey = "CommonForm.btnSmallDownArrow";
            this.spnCtrlPrepTime.EditBoxImageKey = "CommonAdminForm.SetupField1";
            this.spnCtrlPrepTime.LocalizedCoordsLanguage = "";
            this.spnCtrlPrepTime.Location = new System.Drawing.Point(355, 95);
            this.spnCtrlPrepTime.Max = 999;
            this.spnCtrlPrepTime.MaxLength = 3;
            this.spnCtrlPrepTime.Min = 0;
            this.spnCtrlPrepTime.Name = "spnCtrlPrepTime";
            this.spnCtrlPrepTime.ReadOnly = false;
            this.spnCtrlPrepTime.Size = new System.Drawing.Size(150, 74);
            this.spnCtrlPrepTime.StepValue = 1;
            this.spnCtrlPrepTime.TabIndex = 372;
            this.spnCtrlPrepTime.UpButtonImageKey = "CommonForm.btnSmallUpArrow";
            this.spnCtrlPrepTime.Value = 0;
            this.spnCtrlPrepTime.ValueChanged += new Velneto.RetailPlatform.Gui.WinForm.ValueChangedEventHandler(this.spinCtrl_ValueChanged);
            // 
            // spnCtrlPrevTime
            // 
            this.spnCtrlPrevTime.BackColor = System.Drawing.Color.Transparent;
            this.spnCtrlPrevTime.DownButtonImageKey = "CommonForm.btnSmallDownArrow";
            this.spnCtrlPrevTime.EditBoxImageKey = "CommonAdminForm.SetupField1";
            this.spnCtrlPrevTime.LocalizedCoordsLanguage = "";
            this.spnCtrlPrevTime.Location = new System.Drawing.Point(355, 191);
            this.spnCtrlPrevTime.Max = 999;
            this.spnCtrlPrevTime.MaxLength = 3;
            this.spnCtrlPrevTime.Min = 0;
            this.spnCtrlPrevTime.Name = "spnCtrlPrevTime";
            this.spnCtrlPrevTime.ReadOnly = false;
            this.spnCtrlPrevTime.Size = new System.Drawing.Size(150, 74);
            this.spnCtrlPrevTime.StepValue = 1;
            this.spnCtrlPrevTime.TabIndex = 371;
            this.spnCtrlPrevTime.UpButtonImageKey = "CommonForm.btnSmallUpArrow";
            this.spnCtrlPrevTime.Value = 0;
            this.spnCtrlPrevTime.ValueChanged += new Velneto.RetailPlatform.Gui.WinForm.ValueChangedEventHandler(this.spinCtrl_ValueChanged);
            // 
            // lblPrevRate
            // 
            this.lblPrevRate.DatabaseKey = "LabManager.FormWorkflowSetup.lblPreviewRate";
            this.lblPrevRate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrevRate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.lblPrevRate.ForeColor = System.Drawing.Color.White;
            this.lblPrevRate.IdentifierForControl = null;
            this.lblPrevRate.Location = new System.Drawing.Point(21, 191);
            this.lblPrevRate.Name = "lblPrevRate";
            this.lblPrevRate.Size = new System.Drawing.Size(301, 74);
            this.lblPrevRate.StaticContentControl = true;
            this.lblPrevRate.TabIndex = 370;
            this.lblPrevRate.Text = "label";
            this.lblPrevRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPrevRate.TextAlignLocked = false;
            this.lblPrevRate.TextColorKey = null;
            this.lblPrevRate.TextDatabaseKey = "LabManager.FormWorkflowSetup.lblPreviewRate";
            this.lblPrevRate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.lblPrevRate.TextMargin = 0;
            this.lblPrevRate.TextOpacity = 255;
            this.lblPrevRate.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblPrevRate.TextUseParentText = true;
            this.lblPrevRate.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblPrepTime
            // 
            this.lblPrepTime.DatabaseKey = "LabManager.FormWorkflowSetup.lblPrepTime";
            this.lblPrepTime.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrepTime.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.lblPrepTime.ForeColor = System.Drawing.Color.White;
            this.lblPrepTime.IdentifierForControl = null;
            this.lblPrepTime.Location = new System.Drawing.Point(21, 95);
            this.lblPrepTime.Name = "lblPrepTime";
            this.lblPrepTime.Size = new System.Drawing.Size(301, 74);
            this.lblPrepTime.StaticContentControl = true;
            this.lblPrepTime.TabIndex = 369;
            this.lblPrepTime.Text = "label";
            this.lblPrepTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPrepTime.TextAlignLocked = false;
            this.lblPrepTime.TextColorKey = null;
            this.lblPrepTime.TextDatabaseKey = "LabManager.FormWorkflowSetup.lblPrepTime";
            this.lblPrepTime.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.lblPrepTime.TextMargin = 0;
            this.lblPrepTime.TextOpacity = 255;
            this.lblPrepTime.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblPrepTime.TextUseParentText = true;
            this.lblPrepTime.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblCanvasRange
            // 
            this.lblCanvasRange.DatabaseKey = "LabManager.lblValuesTo99";
            this.lblCanvasRange.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCanvasRange.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.lblCanvasRange.ForeColor = System.Drawing.Color.White;
            this.lblCanvasRange.IdentifierForControl = null;
            this.lblCanvasRange.Location = new System.Drawing.Point(352, 630);
            this.lblCanvasRange.Name = "lblCanvasRange";
            this.lblCanvasRange.Size = new System.Drawing.Size(100, 40);
            this.lblCanvasRange.StaticContentControl = true;
            this.lblCanvasRange.TabIndex = 386;
            this.lblCanvasRange.Text = "transparentLabel4";
            this.lblCanvasRange.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblCanvasRange.TextAlignLocked = false;
            this.lblCanvasRange.TextColorKey = null;
            this.lblCanvasRange.TextDatabaseKey = "LabManager.lblValuesTo99";
            this.lblCanvasRange.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.lblCanvasRange.TextMargin = 0;
            this.lblCanvasRange.TextOpacity = 255;
            this.lblCanvasRange.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblCanvasRange.TextUseParentText = true;
            this.lblCanvasRange.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // spnCtrlCanvasTime
            // 
            this.spnCtrlCanvasTime.BackColor = System.Drawing.Color.Transparent;
            this.spnCtrlCanvasTime.DownButtonImageKey = "CommonForm.btnSmallDownArrow";
            this.spnCtrlCanvasTime.EditBoxImageKey = "CommonAdminForm.SetupField1";
            this.spnCtrlCanvasTime.LocalizedCoordsLanguage = "";
            this.spnCtrlCanvasTime.Location = new System.Drawing.Point(355, 575);
            this.spnCtrlCanvasTime.Max = 99;
            this.spnCtrlCanvasTime.MaxLength = 2;
            this.spnCtrlCanvasTime.Min = 0;
            this.spnCtrlCanvasTime.Name = "spnCtrlCanvasTime";
            this.spnCtrlCanvasTime.ReadOnly = false;
            this.spnCtrlCanvasTime.Size = new System.Drawing.Size(150, 74);
            this.spnCtrlCanvasTime.StepValue = 1;
            this.spnCtrlCanvasTime.TabIndex = 385;
            this.spnCtrlCanvasTime.UpButtonImageKey = "CommonForm.btnSmallUpArrow";
            this.spnCtrlCanvasTime.Value = 0;
            this.spnCtrlCanvasTime.ValueChanged += new Velneto.RetailPlatform.Gui.WinForm.ValueChangedEventHandler(this.spinCtrl_ValueChanged);
            // 
            // lblCanvasTime
            // 
            this.lblCanvasTime.DatabaseKey = "LabManager.FormWorkflowSetup.lblCanvasFinishing";
            this.lblCanvasTime.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCanvasTime.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.lblCanvasTime.ForeColor = System.Drawing.Color.White;
            this.lblCanvasTime.IdentifierForControl = null;
            this.lblCanvasTime.Location = new System.Drawing.Point(21, 575);
            this.lblCanvasTime.Name = "lblCanvasTime";
            this.lblCanvasTime.Size = new System.Drawing.Size(301, 74);
            this.lblCanvasTime.StaticContentControl = true;
            this.lblCanvasTime.TabIndex = 384;
            this.lblCanvasTime.Text = "label";
            this.lblCanvasTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCanvasTime.TextAlignLocked = false;
            this.lblCanvasTime.TextColorKey = null;
            this.lblCanvasTime.TextDatabaseKey = "LabManager.FormWorkflowSetup.lblCanvasFinishing";
            this.lblCanvasTime.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.lblCanvasTime.TextMargin = 0;
            this.lblCanvasTime.TextOpacity = 255;
            this.lblCanvasTime.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblCanvasTime.TextUseParentText = true;
            this.lblCanvasTime.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel6
            // 
            this.transparentLabel6.DatabaseKey = "LabManager.lblValuesTo99";
            this.transparentLabel6.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel6.ForeColor = System.Drawing.Color.White;
            this.transparentLabel6.IdentifierForControl = null;
            this.transparentLabel6.Location = new System.Drawing.Point(352, 534);
            this.transparentLabel6.Name = "transparentLabel6";
            this.transparentLabel6.Size = new System.Drawing.Size(100, 40);
            this.transparentLabel6.StaticContentControl = true;
            this.transparentLabel6.TabIndex = 383;
            this.transparentLabel6.Text = "transparentLabel6";
            this.transparentLabel6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel6.TextAlignLocked = false;
            this.transparentLabel6.TextColorKey = null;
            this.transparentLabel6.TextDatabaseKey = "LabManager.lblValuesTo99";
            this.transparentLabel6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel6.TextMargin = 0;
            this.transparentLabel6.TextOpacity = 255;
            this.transparentLabel6.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel6.TextUseParentText = true;
            this.transparentLabel6.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel7
            // 
            this.transparentLabel7.DatabaseKey = "LabManager.lblValuesTo999";
            this.transparentLabel7.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel7.ForeColor = System.Drawing.Color.White;
            this.transparentLabel7.IdentifierForControl = null;
            this.transparentLabel7.Location = new System.Drawing.Point(352, 439);
            this.transparentLabel7.Name = "transparentLabel7";
            this.transparentLabel7.Size = new System.Drawing.Size(100, 40);
            this.transparentLabel7.StaticContentControl = true;
            this.transparentLabel7.TabIndex = 382;
            this.transparentLabel7.Text = "transparentLabel7";
            this.transparentLabel7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel7.TextAlignLocked = false;
            this.transparentLabel7.TextColorKey = null;
            this.transparentLabel7.TextDatabaseKey = "LabManager.lblValuesTo999";
            this.transparentLabel7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.transparentLabel7.TextMargin = 0;
            this.transparentLabel7.TextOpacity = 255;
            this.transparentLabel7.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel7.TextUseParentText = true;
            this.transparentLabel7.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // spnCtrlBindTime
            // 
            this.spnCtrlBindTime.BackColor = System.Drawing.Color.Transparent;
            this.spnCtrlBindTime.DownButtonImageKey = "CommonForm.btnSmallDownArrow";
            this.spnCtrlBindTime.EditBoxImageKey = "CommonAdminForm.SetupField1";
            this.spnCtrlBindTime.LocalizedCoordsLanguage = "";
            this.spnCtrlBindTime.Location = new System.Drawing.Point(355, 383);
            this.spnCtrlBindTime.Max = 999;
            this.spnCtrlBindTime.MaxLength = 3;
            this.spnCtrlBindTime.Min = 0;
            this.spnCtrlBindTime.Name = "spnCtrlBindTime";
            this.spnCtrlBindTime.ReadOnly = false;
            this.spnCtrlBindTime.Size = new System.Drawing.Size(150, 74);
            this.spnCtrlBindTime.StepValue = 1;
            this.spnCtrlBindTime.TabIndex = 381;
            this.spnCtrlBindTime.UpButtonImageKey = "CommonForm.btnSmallUpArrow";
            this.spnCtrlBindTime.Value = 0;
            this.spnCtrlBindTime.ValueChanged += new Velneto.RetailPlatform.Gui.WinForm.ValueChangedEventHandler(this.spinCtrl_ValueChanged);
            // 
            // spnCtrlLoadTime
            // 
            this.spnCtrlLoadTime.BackColor = System.Drawing.Color.Transparent;
            this.spnCtrlLoadTime.DownButtonImageKey = "CommonForm.btnSmallDownArrow";
            this.spnCtrlLoadTime.EditBoxImageKey = "CommonAdminForm.SetupField1";
            this.spnCtrlLoadTime.LocalizedCoordsLanguage = "";
            this.spnCtrlLoadTime.Location = new System.Drawing.Point(355, 479);
            this.spnCtrlLoadTime.Max = 99;
            this.spnCtrlLoadTime.MaxLength = 2;
            this.spnCtrlLoadTime.Min = 0;
            this.spnCtrlLoadTime.Name = "spnCtrlLoadTime";
            this.spnCtrlLoadTime.ReadOnly = false;
            this.spnCtrlLoadTime.Size = new System.Drawing.Size(150, 74);
            this.spnCtrlLoadTime.StepValue = 1;
            this.spnCtrlLoadTime.TabIndex = 380;
            this.spnCtrlLoadTime.UpButtonImageKey = "CommonForm.btnSmallUpArrow";
            this.spnCtrlLoadTime.Value = 0;
            this.spnCtrlLoadTime.ValueChanged += new Velneto.RetailPlatform.Gui.WinForm.ValueChangedEventHandler(this.spinCtrl_ValueChanged);
            // 
            // lblLoadTime
            // 
            this.lblLoadTime.DatabaseKey = "LabManager.FormWorkflowSetup.lblCDDVDLoadingTime";
            this.lblLoadTime.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoadTime.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.lblLoadTime.ForeColor = System.Drawing.Color.White;
            this.lblLoadTime.IdentifierForControl = null;
            this.lblLoadTime.Location = new System.Drawing.Point(21, 479);
            this.lblLoadTime.Name = "lblLoadTime";
            this.lblLoadTime.Size = new System.Drawing.Size(301, 74);
            this.lblLoadTime.StaticContentControl = true;
            this.lblLoadTime.TabIndex = 379;
            this.lblLoadTime.Text = "label";
            this.lblLoadTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLoadTime.TextAlignLocked = false;
            this.lblLoadTime.TextColorKey = null;
            this.lblLoadTime.TextDatabaseKey = "LabManager.FormWorkflowSetup.lblCDDVDLoadingTime";
            this.lblLoadTime.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.lblLoadTime.TextMargin = 0;
            this.lblLoadTime.TextOpacity = 255;
            this.lblLoadTime.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblLoadTime.TextUseParentText = true;
            this.lblLoadTime.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblBindTime
            // 
            this.lblBindTime.DatabaseKey = "LabManager.FormWorkflowSetup.lblBindingTime";
            this.lblBindTime.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBindTime.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.lblBindTime.ForeColor = System.Drawing.Color.White;
            this.lblBindTime.IdentifierForControl = null;
            this.lblBindTime.Location = new System.Drawing.Point(21, 383);
            this.lblBindTime.Name = "lblBindTime";
            this.lblBindTime.Size = new System.Drawing.Size(301, 74);
            this.lblBindTime.StaticContentControl = true;
            this.lblBindTime.TabIndex = 378;
            this.lblBindTime.Text = "label";
            this.lblBindTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblBindTime.TextAlignLocked = false;
            this.lblBindTime.TextColorKey = null;
            this.lblBindTime.TextDatabaseKey = "LabManager.FormWorkflowSetup.lblBindingTime";
            this.lblBindTime.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.lblBindTime.TextMargin = 0;
            this.lblBindTime.TextOpacity = 255;
            this.lblBindTime.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblBindTime.TextUseParentText = true;
            this.lblBindTime.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormWorkflowTimeSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.lblCanvasRange);
            this.Controls.Add(this.spnCtrlCanvasTime);
            this.Controls.Add(this.lblCanvasTime);
            this.Controls.Add(this.transparentLabel6);
            this.Controls.Add(this.transparentLabel7);
            this.Controls.Add(this.spnCtrlBindTime);
            this.Controls.Add(this.spnCtrlLoadTime);
            this.Controls.Add(this.lblLoadTime);
            this.Controls.Add(this.lblBindTime);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.spnCtrlPackTime);
            this.Controls.Add(this.lblPackTime);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.spnCtrlPrepTime);
            this.Controls.Add(this.spnCtrlPrevTime);
            this.Controls.Add(this.lblPrevRate);
            this.Controls.Add(this.lblPrepTime);
            this.Name = "FormWorkflowTimeSetup";
            this.Text = "FormWorkflowTimeSetup";
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.lblPrepTime, 0);
            this.Controls.SetChildIndex(this.lblPrevRate, 0);
            this.Controls.SetChildIndex(this.spnCtrlPrevTime, 0);
            this.Controls.SetChildIndex(this.spnCtrlPrepTime, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.transparentLabel2, 0);
            this.Controls.SetChildIndex(this.lblPackTime, 0);
            this.Controls.SetChildIndex(this.spnCtrlPackTime, 0);
            this.Controls.SetChildIndex(this.transparentLabel3, 0);
            this.Controls.SetChildIndex(this.lblBindTime, 0);
            this.Controls.SetChildIndex(this.lblLoadTime, 0);
            this.Controls.SetChildIndex(this.spnCtrlLoadTime, 0);
            this.Controls.SetChildIndex(this.spnCtrlBindTime, 0);
            this.Controls.SetChildIndex(this.transparentLabel7, 0);
            this.Controls.SetChildIndex(this.transparentLabel6, 0);
            this.Controls.SetChildIndex(this.lblCanvasTime, 0);
            this.Controls.SetChildIndex(this.spnCtrlCanvasTime, 0);
            this.Controls.SetChildIndex(this.lblCanvasRange, 0);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Shared by all six spin controls, so an edit in any row enables Save until the next
        /// activation disables it again.
        /// </summary>
        private void spinCtrl_ValueChanged(object sender, EventArgs e)
        {
            btnSave.Enabled = true;
        }
        
    }
}
