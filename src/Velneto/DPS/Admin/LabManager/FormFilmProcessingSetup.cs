/*
 * Admin kiosk form that lets a user edit three film-processing times with spin controls, while a
 * controller loads and stores the values. When the view is activated, the form asks the controller
 * to load, copies the controller's values into the spin controls and disables Save. A change to
 * any spin control enables Save again. Save copies all three control values into the controller's
 * properties before calling its Save. The controller comes from casting the base class's
 * Controller, so it must implement the nested interface.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.DPS.Admin.LabManager
{
    /// <summary>
    /// This class inherit from <see cref="FormSetupBase"/> to allow the modification on controller selected time 
    /// when user push the corresponding button.
    /// </summary>
    public class FormFilmProcessingSetup : FormSetupBase, IKioskViewTransition
    {
        #region IFormFilmProcessingSetupController

        /// <summary>
        /// Contract the form relies on: EnteringForm fills the three properties from storage, Save
        /// stores whatever the properties hold, and Cancel leaves without storing.
        /// </summary>
        public interface IFormFilmProcessingSetupController
        {
            void Save();

            void Cancel();

            void EnteringForm();

            #region Properties

            int FilmPreparationTime
            {
                get;
                set;
            }

            int FilmProcessingTime
            {
                get;
                set;
            }

            int FilmChemicalBathTime
            {
                get;
                set;
            }

            #endregion
        }

        #endregion


        #region Constructors

        public FormFilmProcessingSetup(ViewSettings vs)
            : base(vs)
        {
            InitializeComponent();
        }

        #endregion

        
        #region Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Called when user enter the form.
        /// </summary>
        public void KioskViewActivated()
        {
            // Runs before the property reads below so that they return freshly loaded values.
            MyController.EnteringForm();

            spnCtrlPrepTime.Value = MyController.FilmPreparationTime;
            spnCtrlProcTime.Value = MyController.FilmProcessingTime;
            spnCtrlBathTime.Value = MyController.FilmChemicalBathTime;

            // Save is disabled after the values are assigned, so any ValueChanged raised by those
            // assignments cannot leave Save enabled before the user edits a value.
            btnSave.Enabled = false;
        }

        /// <summary>
        /// This method will be called when user click on save button.
        /// It will call the save of controller.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void btnSave_Click(object sender, EventArgs e)
        {
            // All three values are pushed into the controller first, because the controller's Save
            // stores its own properties, not the controls.
            MyController.FilmProcessingTime = this.spnCtrlProcTime.Value;
            MyController.FilmPreparationTime = this.spnCtrlPrepTime.Value;
            MyController.FilmChemicalBathTime = this.spnCtrlBathTime.Value;

            MyController.Save();
        }

        /// <summary>
        /// This method will be called when user click on cancel buton.
        /// It will call the cancel of controller.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            MyController.Cancel();
        }

        /// <summary>
        /// When value of any spin ctrl changed,
        /// It will enable the save button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void spinCtrl_ValueChanged(object sender, EventArgs e)
        {
            // One handler serves all three spin controls, which are wired to it in
            // InitializeComponent.
            btnSave.Enabled = true;
        }

        #endregion


        #region Properties

        public IFormFilmProcessingSetupController MyController
        {
            get
            {
                // An explicit cast, so a non-null controller that lacks the nested interface
                // throws InvalidCastException here.
                return (IFormFilmProcessingSetupController)base.Controller;
            }
        }

        #endregion


        #region Member Variables

        private System.ComponentModel.IContainer components = null;

        private TransparentLabel transparentLabel2;
        private TransparentLabel transparentLabel1;
        private NumberSpinControl spnCtrlPrepTime;
        private NumberSpinControl spnCtrlProcTime;
        private TransparentLabel lblProcRate;
        private TransparentLabel lblPrepTime;
        private TransparentLabel transparentLabel3;
        private NumberSpinControl spnCtrlBathTime;
        private TransparentLabel lblBathTime;

        #endregion
        
        /// <summary>
        /// Preparation and processing spinners accept 0 to 99 (two digits) and the bath spinner
        /// accepts 0 to 999 (three digits), each stepping by 1.
        /// </summary>
        private void InitializeComponent()
        {

            this.transparentLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.spnCtrlPrepTime = new Velneto.RetailPlatform.Gui.WinForm.NumberSpinControl();
            this.spnCtrlProcTime = new Velneto.RetailPlatform.Gui.WinForm.NumberSpinControl();
            this.lblProcRate = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblPrepTime = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.spnCtrlBathTime = new Velneto.RetailPlatform.Gui.WinForm.NumberSpinControl();
            this.lblBathTime = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "LabManager.FormFilmProcessing.lblTitle";
            this.lblTitle.TextDatabaseKey = "LabManager.FormFilmProcessing.lblTitle";
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.DatabaseKey = "LabManager.lblValuesTo99";
            this.transparentLabel2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk_Standard_Font_Normal;
            this.transparentLabel2.ForeColor = System.Drawing.Color.White;
            this.transparentLabel2.IdentifierForControl = null;
            this.transparentLabel2.Location = new System.Drawing.Point(352, 246);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(100, 40);
            this.transparentLabel2.StaticContentControl = true;
            this.transparentLabel2.TabIndex = 365;
            this.transparentLabel2.Text = "transparentLabel2";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel2.TextAlignLocked = false;
            this.transparentLabel2.TextColorKey = null;
            this.transparentLabel2.TextDatabaseKey = "LabManager.lblValuesTo99";
            this.transparentLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk_Standard_Font_Normal;
            this.transparentLabel2.TextMargin = 0;
            this.transparentLabel2.TextOpacity = ((byte)(255));
            this.transparentLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel2.TextUseParentText = true;
            this.transparentLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "LabManager.lblValuesTo99";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk_Standard_Font_Normal;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(352, 151);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(100, 40);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 364;
            this.transparentLabel1.Text = "transparentLabel1";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "LabManager.lblValuesTo99";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk_Standard_Font_Normal;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = ((byte)(255));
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
            this.spnCtrlPrepTime.Max = 99;
            this.spnCtrlPrepTime.MaxLength = 2;
            this.spnCtrlPrepTime.Min = 0;
            this.spnCtrlPrepTime.Name = "spnCtrlPrepTime";
            this.spnCtrlPrepTime.ReadOnly = false;
            this.spnCtrlPrepTime.Size = new System.Drawing.Size(150, 74);
            this.spnCtrlPrepTime.StepValue = 1;
            this.spnCtrlPrepTime.TabIndex = 363;
            this.spnCtrlPrepTime.UpButtonImageKey = "CommonForm.btnSmallUpArrow";
            this.spnCtrlPrepTime.Value = 0;
            this.spnCtrlPrepTime.ValueChanged += new ValueChangedEventHandler(spinCtrl_ValueChanged);
            // 
            // spnCtrlProcTime
            // 
            this.spnCtrlProcTime.BackColor = System.Drawing.Color.Transparent;
            this.spnCtrlProcTime.DownButtonImageKey = "CommonForm.btnSmallDownArrow";
            this.spnCtrlProcTime.EditBoxImageKey = "CommonAdminForm.SetupField1";
            this.spnCtrlProcTime.LocalizedCoordsLanguage = "";
            this.spnCtrlProcTime.Location = new System.Drawing.Point(355, 191);
            this.spnCtrlProcTime.Max = 99;
            this.spnCtrlProcTime.MaxLength = 2;
            this.spnCtrlProcTime.Min = 0;
            this.spnCtrlProcTime.Name = "spnCtrlProcTime";
            this.spnCtrlProcTime.ReadOnly = false;
            this.spnCtrlProcTime.Size = new System.Drawing.Size(150, 74);
            this.spnCtrlProcTime.StepValue = 1;
            this.spnCtrlProcTime.TabIndex = 362;
            this.spnCtrlProcTime.UpButtonImageKey = "CommonForm.btnSmallUpArrow";
            this.spnCtrlProcTime.Value = 0;
            this.spnCtrlProcTime.ValueChanged += new ValueChangedEventHandler(spinCtrl_ValueChanged);
            // 
            // lblProcRate
            // 
            this.lblProcRate.DatabaseKey = "LabManager.FormFilmProcessing.lblProcRate";
            this.lblProcRate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProcRate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk_Standard_Font_Normal;
            this.lblProcRate.ForeColor = System.Drawing.Color.White;
            this.lblProcRate.IdentifierForControl = null;
            this.lblProcRate.Location = new System.Drawing.Point(21, 191);
            this.lblProcRate.Name = "lblProcRate";
            this.lblProcRate.Size = new System.Drawing.Size(301, 74);
            this.lblProcRate.StaticContentControl = true;
            this.lblProcRate.TabIndex = 361;
            this.lblProcRate.Text = "label";
            this.lblProcRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblProcRate.TextAlignLocked = false;
            this.lblProcRate.TextColorKey = null;
            this.lblProcRate.TextDatabaseKey = "LabManager.FormFilmProcessing.lblProcRate";
            this.lblProcRate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk_Standard_Font_Normal;
            this.lblProcRate.TextMargin = 0;
            this.lblProcRate.TextOpacity = ((byte)(255));
            this.lblProcRate.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblProcRate.TextUseParentText = true;
            this.lblProcRate.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblPrepTime
            // 
            this.lblPrepTime.DatabaseKey = "LabManager.FormFilmProcessing.lblPrepTime";
            this.lblPrepTime.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrepTime.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk_Standard_Font_Normal;
            this.lblPrepTime.ForeColor = System.Drawing.Color.White;
            this.lblPrepTime.IdentifierForControl = null;
            this.lblPrepTime.Location = new System.Drawing.Point(21, 95);
            this.lblPrepTime.Name = "lblPrepTime";
            this.lblPrepTime.Size = new System.Drawing.Size(301, 74);
            this.lblPrepTime.StaticContentControl = true;
            this.lblPrepTime.TabIndex = 360;
            this.lblPrepTime.Text = "label";
            this.lblPrepTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPrepTime.TextAlignLocked = false;
            this.lblPrepTime.TextColorKey = null;
            this.lblPrepTime.TextDatabaseKey = "LabManager.FormFilmProcessing.lblPrepTime";
            this.lblPrepTime.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk_Standard_Font_Normal;
            this.lblPrepTime.TextMargin = 0;
            this.lblPrepTime.TextOpacity = ((byte)(255));
            this.lblPrepTime.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblPrepTime.TextUseParentText = true;
            this.lblPrepTime.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.DatabaseKey = "LabManager.lblValuesTo999";
            this.transparentLabel3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk_Standard_Font_Normal;
            this.transparentLabel3.ForeColor = System.Drawing.Color.White;
            this.transparentLabel3.IdentifierForControl = null;
            this.transparentLabel3.Location = new System.Drawing.Point(352, 342);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(100, 40);
            this.transparentLabel3.StaticContentControl = true;
            this.transparentLabel3.TabIndex = 368;
            this.transparentLabel3.Text = "transparentLabel3";
            this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel3.TextAlignLocked = false;
            this.transparentLabel3.TextColorKey = null;
            this.transparentLabel3.TextDatabaseKey = "LabManager.lblValuesTo999";
            this.transparentLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk_Standard_Font_Normal;
            this.transparentLabel3.TextMargin = 0;
            this.transparentLabel3.TextOpacity = ((byte)(255));
            this.transparentLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel3.TextUseParentText = true;
            this.transparentLabel3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // spnCtrlBathTime
            // 
            this.spnCtrlBathTime.BackColor = System.Drawing.Color.Transparent;
            this.spnCtrlBathTime.DownButtonImageKey = "CommonForm.btnSmallDownArrow";
            this.spnCtrlBathTime.EditBoxImageKey = "CommonAdminForm.SetupField1";
            this.spnCtrlBathTime.LocalizedCoordsLanguage = "";
            this.spnCtrlBathTime.Location = new System.Drawing.Point(355, 287);
            this.spnCtrlBathTime.Max = 999;
            this.spnCtrlBathTime.MaxLength = 3;
            this.spnCtrlBathTime.Min = 0;
            this.spnCtrlBathTime.Name = "spnCtrlBathTime";
            this.spnCtrlBathTime.ReadOnly = false;
            this.spnCtrlBathTime.Size = new System.Drawing.Size(150, 74);
            this.spnCtrlBathTime.StepValue = 1;
            this.spnCtrlBathTime.TabIndex = 367;
            this.spnCtrlBathTime.UpButtonImageKey = "CommonForm.btnSmallUpArrow";
            this.spnCtrlBathTime.Value = 0;
            this.spnCtrlBathTime.ValueChanged += new ValueChangedEventHandler(spinCtrl_ValueChanged);
            // 
            // lblBathTime
            // 
            this.lblBathTime.DatabaseKey = "LabManager.FormFilmProcessing.lblBathTime";
            this.lblBathTime.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBathTime.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk_Standard_Font_Normal;
            this.lblBathTime.ForeColor = System.Drawing.Color.White;
            this.lblBathTime.IdentifierForControl = null;
            this.lblBathTime.Location = new System.Drawing.Point(21, 287);
            this.lblBathTime.Name = "lblBathTime";
            this.lblBathTime.Size = new System.Drawing.Size(301, 74);
            this.lblBathTime.StaticContentControl = true;
            this.lblBathTime.TabIndex = 366;
            this.lblBathTime.Text = "label";
            this.lblBathTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblBathTime.TextAlignLocked = false;
            this.lblBathTime.TextColorKey = null;
            this.lblBathTime.TextDatabaseKey = "LabManager.FormFilmProcessing.lblBathTime";
            this.lblBathTime.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk_Standard_Font_Normal;
            this.lblBathTime.TextMargin = 0;
            this.lblBathTime.TextOpacity = ((byte)(255));
            this.lblBathTime.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblBathTime.TextUseParentText = true;
            this.lblBathTime.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormFilmProcessingSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.spnCtrlBathTime);
            this.Controls.Add(this.lblBathTime);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.spnCtrlPrepTime);
            this.Controls.Add(this.spnCtrlProcTime);
            this.Controls.Add(this.lblProcRate);
            this.Controls.Add(this.lblPrepTime);
            this.Name = "FormFilmProcessingSetup";
            this.Text = "FormFilmProcessingSetup";
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.lblPrepTime, 0);
            this.Controls.SetChildIndex(this.lblProcRate, 0);
            this.Controls.SetChildIndex(this.spnCtrlProcTime, 0);
            this.Controls.SetChildIndex(this.spnCtrlPrepTime, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.transparentLabel2, 0);
            this.Controls.SetChildIndex(this.lblBathTime, 0);
            this.Controls.SetChildIndex(this.spnCtrlBathTime, 0);
            this.Controls.SetChildIndex(this.transparentLabel3, 0);
            this.ResumeLayout(false);

        }
    }
}
