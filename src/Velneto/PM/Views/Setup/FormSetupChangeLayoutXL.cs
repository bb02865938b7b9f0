/*
 * Shows a kiosk setup screen with two toggle buttons for double prints and print size. Their
 * values come from the controller and go back to it, for either thermal or lab mode. The
 * constructor fixes the mode from the view's "Mode" attribute. KioskViewActivated loads both
 * buttons and clears the change flag, clicks set that flag so PromptForVerify asks for
 * confirmation, and HandleAction saves both values before the base class handles the action.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.CMSSupport;
using Velneto.PM.CommonForms;
using Velneto.PM.ModuleSupport.TopScreenModule;
using Velneto.PM.SaveLoadSettings;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Summary description for FormSetupChangeLayoutXL.
	/// </summary>
	public class FormSetupChangeLayoutXL : SetupKioskFormBaseXL, IKioskActionSettings, IKioskViewTransition
	{
		private ImageButtonWithLabel DoublePrintsCheck;
		private ImageButtonWithLabel ChangePrintSizeCheck;
        private Container components;
		private bool _isthermal;
		private bool _settingsChanged;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="viewSettings"></param>
		public FormSetupChangeLayoutXL(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();

			// Only the exact, case-sensitive value "lab" selects lab mode; a missing or empty
			// value, or any other value such as "Lab", leaves thermal mode.
			string tempmode = viewSettings.Navigator.GetAttribute("Mode", "");
			if (tempmode == null || tempmode.Length < 1)
				_isthermal = true;
			else if (tempmode == "lab")
				_isthermal = false;
			else
				_isthermal = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if ( components != null )
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Gets MyController.
		/// </summary>
		private FormSetupChangeLayout.IController MyController 
		{
			// The as cast yields null when the controller does not implement this interface, so
			// calls through this property would then throw NullReferenceException.
			get {return base.Controller as FormSetupChangeLayout.IController;}
		}

		#region Velneto Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.DoublePrintsCheck = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.ChangePrintSizeCheck = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // DoublePrintsCheck
            // 
            this.DoublePrintsCheck.ButtonClickTogglesHighlight = true;
            this.DoublePrintsCheck.ButtonSize = new System.Drawing.Size(32, 32);
            this.DoublePrintsCheck.Checked = true;
            this.DoublePrintsCheck.DatabaseKey = "Setup.CheckboxSmall";
            this.DoublePrintsCheck.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text2;
            this.DoublePrintsCheck.Hilighted = true;
            this.DoublePrintsCheck.IdentifierForControl = null;
            this.DoublePrintsCheck.Location = new System.Drawing.Point(84, 158);
            this.DoublePrintsCheck.Name = "DoublePrintsCheck";
            this.DoublePrintsCheck.SecureLogging = false;
            this.DoublePrintsCheck.Size = new System.Drawing.Size(396, 65);
            this.DoublePrintsCheck.StaticContentControl = true;
            this.DoublePrintsCheck.TabIndex = 84;
            this.DoublePrintsCheck.Text = "DoublePrintsCheck";
            this.DoublePrintsCheck.TextAlignLocked = false;
            this.DoublePrintsCheck.TextColorKey = "Form.SmallButtonLabel";
            this.DoublePrintsCheck.TextDatabaseKey = "FormSetupChangeLayout.DoublePrints";
            this.DoublePrintsCheck.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text2;
            this.DoublePrintsCheck.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.DoublePrintsCheck.TextMargin = 6;
            this.DoublePrintsCheck.TextOpacity = 255;
            this.DoublePrintsCheck.TextTrimming = System.Drawing.StringTrimming.Word;
            this.DoublePrintsCheck.TextUseParentText = false;
            this.DoublePrintsCheck.Trimming = System.Drawing.StringTrimming.Word;
            this.DoublePrintsCheck.UseVisualStyleBackColor = true;
            this.DoublePrintsCheck.Click += new System.EventHandler(this.CheckBox_Click);
            // 
            // ChangePrintSizeCheck
            // 
            this.ChangePrintSizeCheck.ButtonClickTogglesHighlight = true;
            this.ChangePrintSizeCheck.ButtonSize = new System.Drawing.Size(32, 32);
            this.ChangePrintSizeCheck.Checked = true;
            this.ChangePrintSizeCheck.DatabaseKey = "Setup.CheckboxSmall";
            this.ChangePrintSizeCheck.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Text2;
            this.ChangePrintSizeCheck.Hilighted = true;
            this.ChangePrintSizeCheck.IdentifierForControl = null;
            this.ChangePrintSizeCheck.Location = new System.Drawing.Point(84, 323);
            this.ChangePrintSizeCheck.Name = "ChangePrintSizeCheck";
            this.ChangePrintSizeCheck.SecureLogging = false;
            this.ChangePrintSizeCheck.Size = new System.Drawing.Size(396, 65);
            this.ChangePrintSizeCheck.StaticContentControl = true;
            this.ChangePrintSizeCheck.TabIndex = 84;
            this.ChangePrintSizeCheck.Text = "ChangePrintSizeCheck";
            this.ChangePrintSizeCheck.TextAlignLocked = false;
            this.ChangePrintSizeCheck.TextColorKey = "Form.SmallButtonLabel";
            this.ChangePrintSizeCheck.TextDatabaseKey = "FormSetupChangeLayout.ChangePrintSize";
            this.ChangePrintSizeCheck.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Text2;
            this.ChangePrintSizeCheck.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ChangePrintSizeCheck.TextMargin = 6;
            this.ChangePrintSizeCheck.TextOpacity = 255;
            this.ChangePrintSizeCheck.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ChangePrintSizeCheck.TextUseParentText = false;
            this.ChangePrintSizeCheck.Trimming = System.Drawing.StringTrimming.Word;
            this.ChangePrintSizeCheck.UseVisualStyleBackColor = true;
            this.ChangePrintSizeCheck.Click += new System.EventHandler(this.CheckBox_Click);
            // 
            // FormSetupChangeLayoutXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.ChangePrintSizeCheck);
            this.Controls.Add(this.DoublePrintsCheck);
            this.MessageTextKey = "FormSetupChangeLayout.Message";
            this.Name = "FormSetupChangeLayoutXL";
            this.Text = "FormSetupChangeLayoutXL";
            this.Controls.SetChildIndex(this.DoublePrintsCheck, 0);
            this.Controls.SetChildIndex(this.ChangePrintSizeCheck, 0);
            this.ResumeLayout(false);

		}

		#endregion

		#region IKioskActionSettings Members

		/// <summary>
		/// Gets Visible.
		/// </summary>
		public bool ActionVisible
		{
			get { return true; }
		}

		/// <summary>
		/// Gets ActionGraphicKey.
		/// </summary>
		public string  ActionGraphicKey
		{
			get { return "Navigate.Action.Done"; }
		}
		
		/// <summary>
		/// Gets ActionTextKey.
		/// </summary>
		public string ActionTextKey
		{
			get { return "Navigate.Save"; }
		}
    
		#endregion

		#region SetupKioskFormBase Overrides

		/// <summary>
		/// Prompt only when settings have changed.
		/// </summary>
		/// <returns></returns>
		protected override bool PromptForVerify()
		{
			// True only after a click since the last activation, so a visit with no clicks skips
			// the verify prompt.
			return _settingsChanged;
		}

		#endregion

		#region IKioskViewTransition Members

		/// <summary>
		/// When view is activated...
		/// </summary>
		public void KioskViewActivated()
		{
			// Cleared before the buttons are loaded so the prompt reflects only clicks made after
			// this activation.
			_settingsChanged = false;

            //Set defaults
            this.DoublePrintsCheck.Checked = this.MyController.GetDoublePrints(_isthermal);
            this.ChangePrintSizeCheck.Checked = this.MyController.GetChangePrintSize(_isthermal);

            // Run after loading so the enabled states match the values just read from the
            // controller.
            this.CheckforDisabledButton();
		}

		/// <summary>
		/// Handles when a user clicks a navigation button.
		/// </summary>
		public override void HandleAction()
		{
            // Saved before base.HandleAction runs, using the thermal or lab mode fixed in the
            // constructor.
            this.MyController.SaveSettings(_isthermal, this.DoublePrintsCheck.Checked,
                false, this.ChangePrintSizeCheck.Checked);

			base.HandleAction ();
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Handles when a user clicks a button.
		/// </summary>
		/// <param name="sender">Object that raised event.</param>
		/// <param name="e">Event Arguments.</param>
		private void CheckBox_Click(object sender, EventArgs e)
		{
			// Any click sets the flag, even one that returns a button to the value it was loaded
			// with.
			_settingsChanged = true;
            this.CheckforDisabledButton();
		}

		#endregion

		#region Helper Functions

        /// <summary>
        /// Re-enables both buttons, counts how many are checked and, once the count reaches two,
        /// disables each one left unchecked.
        /// </summary>
        private void CheckforDisabledButton()
        {
            this.DoublePrintsCheck.Enabled = true;
            this.ChangePrintSizeCheck.Enabled = true;
            int checkbuttoncounter = 0;
            if (this.DoublePrintsCheck.Checked == true)
            {
                checkbuttoncounter++;
            }
            if (this.ChangePrintSizeCheck.Checked == true)
            {
                checkbuttoncounter++;
            }
            if (checkbuttoncounter >= 2)
            {
                //Disable one of the good buttons.  Can't have them all
                if (this.DoublePrintsCheck.Checked != true)
                {
                    this.DoublePrintsCheck.Enabled = false;
                }
                if (this.ChangePrintSizeCheck.Checked != true)
                {
                    this.ChangePrintSizeCheck.Enabled = false;
                }
            }
        }

        #endregion
    }
}
