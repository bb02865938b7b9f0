/*
 * Kiosk setup screen where the operator picks one of four mug service levels with radio-style
 * toggle buttons and saves the choice. When the view is activated, it clears all four toggles. It
 * then has the controller load the stored level through EnteringForm and checks the toggle that
 * matches. Each click handler checks its own toggle, unchecks the other three and writes the
 * matching level string to the controller. The action button saves through the controller before
 * the base action runs. Every controller call is skipped when the base Controller does not
 * implement IController.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.Views.Setup
{
    public class FormSetupMugOptionsXL : SetupKioskFormBaseXL, IKioskViewTransition, IKioskActionSettings
    {
        private System.ComponentModel.Container components = null;
         private TransparentLabel labelTypeOfService;
        private TransparentLabel labelOneHourService;
        private TransparentLabel labelNextDayService;
        private TransparentLabel labelPickUpLater;
        private TransparentLabel labelMultiDayService;
        private ImageToggleButton toggleOneHourService;
        private ImageToggleButton toggleNextDayService;
        /// <summary>
        /// togglePickUpLater stands for the "Same Day Service" level, and its label takes its text
        /// from the labelSameDayService key.
        /// </summary>
        private ImageToggleButton togglePickUpLater;
        private ImageToggleButton toggleMultiDayService;

        private IController MyController
        {
            // Yields null when the base Controller does not implement IController, which is why
            // every use below checks for null.
            get { return Controller as IController; }
        }
        private LoggingHelper _logger;

        public FormSetupMugOptionsXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            _logger = new LoggingHelper("FormSetupMugOptionsXL");
            // An optional navigator attribute overrides the designer's message key. This has to
            // come after InitializeComponent, because that method also sets MessageTextKey. An
            // empty or absent attribute keeps the designer value.
            string messageTextKey = viewSettings.Navigator.GetAttribute("MessageTextKey", "");
            if (messageTextKey != "")
            {
                base.MessageTextKey = messageTextKey;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelTypeOfService = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelOneHourService = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelNextDayService = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelPickUpLater = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.toggleOneHourService = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.toggleNextDayService = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.togglePickUpLater = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.labelMultiDayService = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.toggleMultiDayService = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.SuspendLayout();
            // 
            // labelTypeOfService
            // 
            this.labelTypeOfService.DatabaseKey = "labelTypeOfService";
            this.labelTypeOfService.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelTypeOfService.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Level3;
            this.labelTypeOfService.ForeColor = System.Drawing.Color.White;
            this.labelTypeOfService.IdentifierForControl = null;
            this.labelTypeOfService.Location = new System.Drawing.Point(132, 156);
            this.labelTypeOfService.Name = "labelTypeOfService";
            this.labelTypeOfService.Size = new System.Drawing.Size(490, 36);
            this.labelTypeOfService.StaticContentControl = true;
            this.labelTypeOfService.TabIndex = 3;
            this.labelTypeOfService.Text = "labelTypeOfService";
            this.labelTypeOfService.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelTypeOfService.TextAlignLocked = false;
            this.labelTypeOfService.TextColorKey = null;
            this.labelTypeOfService.TextDatabaseKey = "labelTypeOfService";
            this.labelTypeOfService.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Level3;
            this.labelTypeOfService.TextMargin = 0;
            this.labelTypeOfService.TextOpacity = 255;
            this.labelTypeOfService.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelTypeOfService.TextUseParentText = true;
            this.labelTypeOfService.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelOneHourService
            // 
            this.labelOneHourService.DatabaseKey = "labelOneHourService";
            this.labelOneHourService.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelOneHourService.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EmphasisNumberColumns;
            this.labelOneHourService.ForeColor = System.Drawing.Color.White;
            this.labelOneHourService.IdentifierForControl = null;
            this.labelOneHourService.Location = new System.Drawing.Point(207, 210);
            this.labelOneHourService.Name = "labelOneHourService";
            this.labelOneHourService.Size = new System.Drawing.Size(415, 36);
            this.labelOneHourService.StaticContentControl = true;
            this.labelOneHourService.TabIndex = 4;
            this.labelOneHourService.Text = "labelOneHourService";
            this.labelOneHourService.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelOneHourService.TextAlignLocked = false;
            this.labelOneHourService.TextColorKey = null;
            this.labelOneHourService.TextDatabaseKey = "labelOneHourService";
            this.labelOneHourService.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EmphasisNumberColumns;
            this.labelOneHourService.TextMargin = 0;
            this.labelOneHourService.TextOpacity = 255;
            this.labelOneHourService.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelOneHourService.TextUseParentText = true;
            this.labelOneHourService.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelNextDayService
            // 
            this.labelNextDayService.DatabaseKey = "labelNextDayService";
            this.labelNextDayService.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelNextDayService.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EmphasisNumberColumns;
            this.labelNextDayService.ForeColor = System.Drawing.Color.White;
            this.labelNextDayService.IdentifierForControl = null;
            this.labelNextDayService.Location = new System.Drawing.Point(207, 371);
            this.labelNextDayService.Name = "labelNextDayService";
            this.labelNextDayService.Size = new System.Drawing.Size(415, 36);
            this.labelNextDayService.StaticContentControl = true;
            this.labelNextDayService.TabIndex = 5;
            this.labelNextDayService.Text = "labelNextDayService";
            this.labelNextDayService.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelNextDayService.TextAlignLocked = false;
            this.labelNextDayService.TextColorKey = null;
            this.labelNextDayService.TextDatabaseKey = "labelNextDayService";
            this.labelNextDayService.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EmphasisNumberColumns;
            this.labelNextDayService.TextMargin = 0;
            this.labelNextDayService.TextOpacity = 255;
            this.labelNextDayService.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelNextDayService.TextUseParentText = true;
            this.labelNextDayService.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelPickUpLater
            // 
            this.labelPickUpLater.DatabaseKey = "labelSameDayService";
            this.labelPickUpLater.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelPickUpLater.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EmphasisNumberColumns;
            this.labelPickUpLater.ForeColor = System.Drawing.Color.White;
            this.labelPickUpLater.IdentifierForControl = null;
            this.labelPickUpLater.Location = new System.Drawing.Point(207, 292);
            this.labelPickUpLater.Name = "labelPickUpLater";
            this.labelPickUpLater.Size = new System.Drawing.Size(415, 36);
            this.labelPickUpLater.StaticContentControl = true;
            this.labelPickUpLater.TabIndex = 6;
            this.labelPickUpLater.Text = "labelPickUpLater";
            this.labelPickUpLater.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPickUpLater.TextAlignLocked = false;
            this.labelPickUpLater.TextColorKey = null;
            this.labelPickUpLater.TextDatabaseKey = "labelSameDayService";
            this.labelPickUpLater.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EmphasisNumberColumns;
            this.labelPickUpLater.TextMargin = 0;
            this.labelPickUpLater.TextOpacity = 255;
            this.labelPickUpLater.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelPickUpLater.TextUseParentText = true;
            this.labelPickUpLater.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // toggleOneHourService
            // 
            this.toggleOneHourService.Checked = false;
            this.toggleOneHourService.DatabaseKey = "Common.Radio";
            this.toggleOneHourService.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EmphasisNumberColumnsSmall;
            this.toggleOneHourService.Hilighted = false;
            this.toggleOneHourService.IdentifierForControl = null;
            this.toggleOneHourService.Location = new System.Drawing.Point(136, 197);
            this.toggleOneHourService.Name = "toggleOneHourService";
            this.toggleOneHourService.SecureLogging = false;
            this.toggleOneHourService.Size = new System.Drawing.Size(65, 65);
            this.toggleOneHourService.StaticContentControl = true;
            this.toggleOneHourService.TabIndex = 7;
            this.toggleOneHourService.Text = "toggleOneHourService";
            this.toggleOneHourService.TextAlignLocked = false;
            this.toggleOneHourService.TextColorKey = null;
            this.toggleOneHourService.TextDatabaseKey = null;
            this.toggleOneHourService.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EmphasisNumberColumnsSmall;
            this.toggleOneHourService.TextMargin = 0;
            this.toggleOneHourService.TextOpacity = 255;
            this.toggleOneHourService.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleOneHourService.TextUseParentText = false;
            this.toggleOneHourService.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleOneHourService.Click += new System.EventHandler(this.toggleOneHourService_Click);
            // 
            // toggleNextDayService
            // 
            this.toggleNextDayService.Checked = false;
            this.toggleNextDayService.DatabaseKey = "Common.Radio";
            this.toggleNextDayService.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EmphasisNumberColumnsSmall;
            this.toggleNextDayService.Hilighted = false;
            this.toggleNextDayService.IdentifierForControl = null;
            this.toggleNextDayService.Location = new System.Drawing.Point(136, 358);
            this.toggleNextDayService.Name = "toggleNextDayService";
            this.toggleNextDayService.SecureLogging = false;
            this.toggleNextDayService.Size = new System.Drawing.Size(65, 65);
            this.toggleNextDayService.StaticContentControl = true;
            this.toggleNextDayService.TabIndex = 8;
            this.toggleNextDayService.Text = "toggleNextDayService";
            this.toggleNextDayService.TextAlignLocked = false;
            this.toggleNextDayService.TextColorKey = null;
            this.toggleNextDayService.TextDatabaseKey = null;
            this.toggleNextDayService.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EmphasisNumberColumnsSmall;
            this.toggleNextDayService.TextMargin = 0;
            this.toggleNextDayService.TextOpacity = 255;
            this.toggleNextDayService.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleNextDayService.TextUseParentText = false;
            this.toggleNextDayService.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleNextDayService.Click += new System.EventHandler(this.toggleNextDayService_Click);
            // 
            // togglePickUpLater
            // 
            this.togglePickUpLater.Checked = false;
            this.togglePickUpLater.DatabaseKey = "Common.Radio";
            this.togglePickUpLater.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EmphasisNumberColumnsSmall;
            this.togglePickUpLater.Hilighted = false;
            this.togglePickUpLater.IdentifierForControl = null;
            this.togglePickUpLater.Location = new System.Drawing.Point(136, 279);
            this.togglePickUpLater.Name = "togglePickUpLater";
            this.togglePickUpLater.SecureLogging = false;
            this.togglePickUpLater.Size = new System.Drawing.Size(65, 65);
            this.togglePickUpLater.StaticContentControl = true;
            this.togglePickUpLater.TabIndex = 9;
            this.togglePickUpLater.Text = "togglePickUpLater";
            this.togglePickUpLater.TextAlignLocked = false;
            this.togglePickUpLater.TextColorKey = null;
            this.togglePickUpLater.TextDatabaseKey = null;
            this.togglePickUpLater.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EmphasisNumberColumnsSmall;
            this.togglePickUpLater.TextMargin = 0;
            this.togglePickUpLater.TextOpacity = 255;
            this.togglePickUpLater.TextTrimming = System.Drawing.StringTrimming.Word;
            this.togglePickUpLater.TextUseParentText = false;
            this.togglePickUpLater.Trimming = System.Drawing.StringTrimming.Word;
            this.togglePickUpLater.Click += new System.EventHandler(this.togglePickUpLater_Click);
            // 
            // labelMultiDayService
            // 
            this.labelMultiDayService.DatabaseKey = "labelMultiDayService";
            this.labelMultiDayService.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelMultiDayService.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EmphasisNumberColumns;
            this.labelMultiDayService.ForeColor = System.Drawing.Color.White;
            this.labelMultiDayService.IdentifierForControl = null;
            this.labelMultiDayService.Location = new System.Drawing.Point(207, 450);
            this.labelMultiDayService.Name = "labelMultiDayService";
            this.labelMultiDayService.Size = new System.Drawing.Size(415, 36);
            this.labelMultiDayService.StaticContentControl = true;
            this.labelMultiDayService.TabIndex = 10;
            this.labelMultiDayService.Text = "transparentLabel1";
            this.labelMultiDayService.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMultiDayService.TextAlignLocked = false;
            this.labelMultiDayService.TextColorKey = null;
            this.labelMultiDayService.TextDatabaseKey = "labelMultiDayService";
            this.labelMultiDayService.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EmphasisNumberColumns;
            this.labelMultiDayService.TextMargin = 0;
            this.labelMultiDayService.TextOpacity = 255;
            this.labelMultiDayService.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelMultiDayService.TextUseParentText = true;
            this.labelMultiDayService.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // toggleMultiDayService
            // 
            this.toggleMultiDayService.Checked = false;
            this.toggleMultiDayService.DatabaseKey = "Common.Radio";
            this.toggleMultiDayService.FontCategory = Velneto.RetailPlatform.Media.TextCategory.EmphasisNumberColumnsSmall;
            this.toggleMultiDayService.Hilighted = false;
            this.toggleMultiDayService.IdentifierForControl = null;
            this.toggleMultiDayService.Location = new System.Drawing.Point(136, 437);
            this.toggleMultiDayService.Name = "toggleMultiDayService";
            this.toggleMultiDayService.SecureLogging = false;
            this.toggleMultiDayService.Size = new System.Drawing.Size(65, 65);
            this.toggleMultiDayService.StaticContentControl = true;
            this.toggleMultiDayService.TabIndex = 11;
            this.toggleMultiDayService.Text = "imageToggleButton1";
            this.toggleMultiDayService.TextAlignLocked = false;
            this.toggleMultiDayService.TextColorKey = null;
            this.toggleMultiDayService.TextDatabaseKey = null;
            this.toggleMultiDayService.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.EmphasisNumberColumnsSmall;
            this.toggleMultiDayService.TextMargin = 0;
            this.toggleMultiDayService.TextOpacity = 255;
            this.toggleMultiDayService.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleMultiDayService.TextUseParentText = false;
            this.toggleMultiDayService.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleMultiDayService.Click += new System.EventHandler(this.toggleMultiDayService_Click);
            // 
            // FormSetupMugOptionsXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.labelMultiDayService);
            this.Controls.Add(this.toggleMultiDayService);
            this.Controls.Add(this.labelNextDayService);
            this.Controls.Add(this.toggleNextDayService);
            this.Controls.Add(this.labelPickUpLater);
            this.Controls.Add(this.togglePickUpLater);
            this.Controls.Add(this.labelOneHourService);
            this.Controls.Add(this.toggleOneHourService);
            this.Controls.Add(this.labelTypeOfService);
            this.MessageTextKey = "FormSetupWideFormatOptions.Message";
            this.Name = "FormSetupMugOptionsXL";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupWideFormatOptions";
            this.Controls.SetChildIndex(this.labelTypeOfService, 0);
            this.Controls.SetChildIndex(this.toggleOneHourService, 0);
            this.Controls.SetChildIndex(this.labelOneHourService, 0);
            this.Controls.SetChildIndex(this.togglePickUpLater, 0);
            this.Controls.SetChildIndex(this.labelPickUpLater, 0);
            this.Controls.SetChildIndex(this.toggleNextDayService, 0);
            this.Controls.SetChildIndex(this.labelNextDayService, 0);
            this.Controls.SetChildIndex(this.toggleMultiDayService, 0);
            this.Controls.SetChildIndex(this.labelMultiDayService, 0);
            this.ResumeLayout(false);

        }

        #region IKioskViewTransition Members


        public void KioskViewActivated()
        {
            // All four are cleared first, so at most one ends up checked. With no controller, none
            // is checked.
            toggleOneHourService.Checked = false;
            toggleNextDayService.Checked = false;
            togglePickUpLater.Checked = false;
            toggleMultiDayService.Checked = false;
            if (MyController != null)
            {
                // This must run before ServiceLevel is read, since it loads the stored level into
                // the controller and resets its change flag.
                MyController.EnteringForm();
                // The cases must match exactly the strings the click handlers write. A null or
                // unrecognised stored value falls to default and shows next-day, the same as "Next
                // Day Service".
                switch(MyController.ServiceLevel)
                {
                    case "One Hour Service":
                    {
                        toggleOneHourService.Checked = true;
                        break;
                    }
                    case "Same Day Service":
                    {
                        togglePickUpLater.Checked = true;
                        break;
                    }
                    case "Multi Day Service":
                    {
                        toggleMultiDayService.Checked = true;
                        break;
                    }
                    default:
                    {
                        toggleNextDayService.Checked = true;
                        break;
                    }
                }
            }
        }
        #endregion

        #region IKioskActionSettings Members


        public bool ActionVisible
        {
            get { return true; }
        }

        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        public string ActionTextKey
        {
            get { return "Navigate.Save"; }
        }

        #endregion

        public override void HandleAction()
        {
            if (MyController != null)
            {
                // Settings are stored before the base action runs. The bool returned by
                // SaveSettings is ignored.
                MyController.SaveSettings();
            }

            base.HandleAction();
        }

        protected override bool PromptForVerify()
        {
            // The base class asks for confirmation only when the controller reports unsaved
            // changes. Without a controller this is always false.
            return (MyController != null && MyController.ChangesMade);
        }

        /// <summary>
        /// The toggles are independent buttons, so radio behaviour is kept by hand: the other three
        /// are cleared and this one is checked. Clicking the level that is already selected does
        /// not mark a change, because the controller's setter ignores equal values.
        /// </summary>
        private void toggleOneHourService_Click(object sender, EventArgs e)
        {
            togglePickUpLater.Checked = false;
            toggleNextDayService.Checked = false;
            toggleMultiDayService.Checked = false;
            toggleOneHourService.Checked = true;
            if (null != MyController)
            {
                MyController.ServiceLevel = "One Hour Service";
            }
        }

        private void toggleNextDayService_Click(object sender, EventArgs e)
        {
            toggleOneHourService.Checked = false;
            togglePickUpLater.Checked = false;
            toggleMultiDayService.Checked = false;
            toggleNextDayService.Checked = true;
            if (null != MyController)
            {
                MyController.ServiceLevel = "Next Day Service";
            }
        }

        private void togglePickUpLater_Click(object sender, EventArgs e)
        {
            toggleOneHourService.Checked = false;
            toggleNextDayService.Checked = false;
            toggleMultiDayService.Checked = false;
            togglePickUpLater.Checked = true;
            if (null != MyController)
            {
                MyController.ServiceLevel = "Same Day Service";
            }
        }

        private void toggleMultiDayService_Click(object sender, EventArgs e)
        {
            toggleOneHourService.Checked = false;
            toggleNextDayService.Checked = false;
            togglePickUpLater.Checked = false;
            toggleMultiDayService.Checked = true;
            if (null != MyController)
            {
                MyController.ServiceLevel = "Multi Day Service";
            }
        }

        #region Nested types: IController Interface

        /// <summary>
        /// The contract the form relies on: EnteringForm loads the stored level, ServiceLevel holds
        /// the pending choice, ChangesMade tracks unsaved edits, and SaveSettings persists them.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            bool SaveSettings();
            bool ChangesMade { get;}
            string ServiceLevel { get; set;}
        }
        #endregion
}
}
