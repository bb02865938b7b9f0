/*
 * A kiosk setup screen that lets the user switch the Windows receipt printer on or off, step
 * through printer names, test the selected printer and save. The form keeps no printer state of
 * its own; it reads and writes everything through an IController got from MyController. On
 * activation it calls EnteringForm and then RefreshForm, and each click handler updates the
 * controller and calls RefreshForm again, so the controls always mirror controller state. Saving
 * goes through SaveAllSettings, and PromptForVerify copies the on-screen values into the
 * controller before asking ChangesMade.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;



namespace Velneto.PM.Views.Receipt
{
	/// <summary>
	/// Setup form for the Windows receipt printer.
	/// Here you can enable the Windows printer and select which printer to use.
	/// </summary>
	public class FormWindowsPrinterSetup : SetupKioskFormBase, IKioskViewTransition, IKioskActionSettings
	{
		/// <summary>
		/// The form checks IsPrinterUpButtonEnabled or IsPrinterDownButtonEnabled before calling
		/// PreviousPrinter or NextPrinter, and reads SelectedPrinter and IsWindowsPrinterEnabled
		/// after each change.
		/// </summary>
		public interface IController
		{
			bool IsWindowsPrinterEnabled { get; set; }
			string[] PrinterNames { get; }
			string SelectedPrinter { get; set; }
			void NextPrinter();
			void PreviousPrinter();
			bool IsPrinterUpButtonEnabled { get; }
			bool IsPrinterDownButtonEnabled { get; }
			bool SaveAllSettings();		
			void EnteringForm();
			bool ChangesMade { get; }
			bool IsPrinterReady { get; }
		}

		/// <summary>
		/// Returns fixed values: enabled, ready, changes made, both arrows enabled, an empty name
		/// list and a constant selected printer; its setters and navigation methods do nothing.
		/// </summary>
		public class DummyController : KioskFormController, IController
		{
			public DummyController( Navigator navigator) : base( navigator )
			{
			}

			#region Implementation of IController

			public bool SaveAllSettings()
			{
				return true;
			}

			public void EnteringForm()
			{
			}

			public bool ChangesMade { get { return true; } }

            public bool IsWindowsPrinterEnabled { get { return true; } set { } }
			public string[] PrinterNames { get { return new string[] {}; } }
			public string SelectedPrinter { get { return @"\\server\printer"; } set { } }
			public void NextPrinter()
			{
			}
			public void PreviousPrinter()
			{
			}
			public bool IsPrinterUpButtonEnabled { get { return true; } }
			public bool IsPrinterDownButtonEnabled { get { return true; } }

			public bool IsPrinterReady {get { return true; } }
        
			#endregion
   

		}

		/// <summary>
		/// Gives a lazily created DummyController only when Controller is null and DebugMode is on;
		/// otherwise casts Controller, which yields null if it does not implement IController. Only
		/// HandleAction and PromptForVerify check for null.
		/// </summary>
		private IController MyController
		{
			get
			{
				if (this.Controller == null && 
					this.DebugMode)
				{
					if (_dummy == null)
					{
						_dummy = new DummyController( null );
					}

					return _dummy;
				}
				else
				{
					return Controller as IController;
				}
			}
		}


		private System.ComponentModel.Container components = null;
		private LoggingHelper _logger;
		/// <summary>
		/// Cached so repeated MyController reads return the same dummy instance.
		/// </summary>
		private DummyController _dummy;
        private ImageBox horizRule1;
        private ImageToggleButton _enableWindowsPrinterBtn;
        private TransparentLabel _enableWindowsPrinterLbl;
        private TransparentLabel _printerNameLbl;
        private TextField primaryField;
        private ImageButton _printerNameUpBtn;
        private ImageButton _testPrinterConnectionBtn;
        private TransparentLabel _windowsPrinterTestLbl;
        private TransparentLabel _lblAvailablePrinters;
        private ImageButton _printerNameDownBtn;

        public FormWindowsPrinterSetup(ViewSettings viewSettings)
            : base(viewSettings)
        {
            this.InitializeComponent();
            // Created after InitializeComponent; the click handlers log through it.
            _logger = new LoggingHelper("FormWindowsPrinterSetup");
        }

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._enableWindowsPrinterBtn = new ImageToggleButton();
            this._enableWindowsPrinterLbl = new TransparentLabel();
            this.horizRule1 = new ImageBox();
            this._printerNameLbl = new TransparentLabel();
            this._printerNameUpBtn = new ImageButton();
            this._printerNameDownBtn = new ImageButton();
            this.primaryField = new TextField();
            this._testPrinterConnectionBtn = new ImageButton();
            this._windowsPrinterTestLbl = new TransparentLabel();
            this._lblAvailablePrinters = new TransparentLabel();
            this.SuspendLayout();
            // 
            // _enableWindowsPrinterBtn
            // 
            this._enableWindowsPrinterBtn.Checked = false;
            this._enableWindowsPrinterBtn.DatabaseKey = "Common.Checkbox";
            this._enableWindowsPrinterBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common3;
            this._enableWindowsPrinterBtn.Hilighted = false;
            this._enableWindowsPrinterBtn.Location = new System.Drawing.Point(41, 113);
            this._enableWindowsPrinterBtn.Name = "_enableWindowsPrinterBtn";
            this._enableWindowsPrinterBtn.Size = new System.Drawing.Size(79, 79);
            this._enableWindowsPrinterBtn.TabIndex = 0;
            this._enableWindowsPrinterBtn.Text = "checkBoxButton";
            this._enableWindowsPrinterBtn.TextAlignLocked = false;

            this._enableWindowsPrinterBtn.TextColorKey = null;
            this._enableWindowsPrinterBtn.TextDatabaseKey = null;
            this._enableWindowsPrinterBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common3;

            this._enableWindowsPrinterBtn.TextMargin = 0;
            this._enableWindowsPrinterBtn.TextOpacity = ((byte)(255));
            this._enableWindowsPrinterBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this._enableWindowsPrinterBtn.TextUseParentText = false;
            this._enableWindowsPrinterBtn.Trimming = System.Drawing.StringTrimming.Word;
            this._enableWindowsPrinterBtn.Click += new System.EventHandler(this._enableWindowsPrinterBtn_Click);
            // 
            // _enableWindowsPrinterLbl
            // 
            this._enableWindowsPrinterLbl.DatabaseKey = "FormWindowsPrinterSetup.EnableWindowsPrinter";
            this._enableWindowsPrinterLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this._enableWindowsPrinterLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common1;
            this._enableWindowsPrinterLbl.ForeColor = System.Drawing.Color.White;
            this._enableWindowsPrinterLbl.Location = new System.Drawing.Point(135, 120);
            this._enableWindowsPrinterLbl.Name = "_enableWindowsPrinterLbl";
            this._enableWindowsPrinterLbl.Size = new System.Drawing.Size(533, 64);
            this._enableWindowsPrinterLbl.TabIndex = 1;
            this._enableWindowsPrinterLbl.Text = "label";
            this._enableWindowsPrinterLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._enableWindowsPrinterLbl.TextAlignLocked = false;
            this._enableWindowsPrinterLbl.TextColorKey = null;
            this._enableWindowsPrinterLbl.TextDatabaseKey = "FormWindowsPrinterSetup.EnableWindowsPrinter";
            this._enableWindowsPrinterLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common1;
            this._enableWindowsPrinterLbl.TextMargin = 0;
            this._enableWindowsPrinterLbl.TextOpacity = ((byte)(255));
            this._enableWindowsPrinterLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this._enableWindowsPrinterLbl.TextUseParentText = true;
            this._enableWindowsPrinterLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // horizRule1
            // 
            this.horizRule1.DatabaseKey = "Setup.HorizontalLine";
            this.horizRule1.Location = new System.Drawing.Point(33, 208);
            this.horizRule1.Name = "horizRule1";
            this.horizRule1.Size = new System.Drawing.Size(649, 3);
            this.horizRule1.TabIndex = 0;
            this.horizRule1.TabStop = false;
            // 
            // _printerNameLbl
            // 
            this._printerNameLbl.DatabaseKey = "FormWindowsPrinterSetup.NoPrinterConfigured";
            this._printerNameLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this._printerNameLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common1;
            this._printerNameLbl.ForeColor = System.Drawing.Color.White;
            this._printerNameLbl.Location = new System.Drawing.Point(48, 278);
            this._printerNameLbl.Name = "_printerNameLbl";
            this._printerNameLbl.Size = new System.Drawing.Size(408, 32);
            this._printerNameLbl.TabIndex = 8;
            this._printerNameLbl.Text = "label";
            this._printerNameLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._printerNameLbl.TextAlignLocked = false;
            this._printerNameLbl.TextColorKey = null;
            this._printerNameLbl.TextDatabaseKey = "FormWindowsPrinterSetup.NoPrinterConfigured";
            this._printerNameLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common1;
            this._printerNameLbl.TextMargin = 0;
            this._printerNameLbl.TextOpacity = ((byte)(255));
            this._printerNameLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this._printerNameLbl.TextUseParentText = true;
            this._printerNameLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _printerNameUpBtn
            // 
            this._printerNameUpBtn.DatabaseKey = "Common.SmallArrowUp";
            this._printerNameUpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageButtonText;
            this._printerNameUpBtn.Hilighted = false;
            this._printerNameUpBtn.Location = new System.Drawing.Point(469, 249);
            this._printerNameUpBtn.Name = "_printerNameUpBtn";
            this._printerNameUpBtn.Size = new System.Drawing.Size(75, 43);
            this._printerNameUpBtn.TabIndex = 11;
            this._printerNameUpBtn.Text = "_printerNameUpBtn";
            this._printerNameUpBtn.TextAlignLocked = false;

            this._printerNameUpBtn.TextColorKey = null;
            this._printerNameUpBtn.TextDatabaseKey = null;
            this._printerNameUpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageButtonText;

            this._printerNameUpBtn.TextMargin = 0;
            this._printerNameUpBtn.TextOpacity = ((byte)(255));
            this._printerNameUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this._printerNameUpBtn.TextUseParentText = false;
            this._printerNameUpBtn.Trimming = System.Drawing.StringTrimming.Word;
            this._printerNameUpBtn.Click += new System.EventHandler(this._printerNameUpBtn_Click);
            // 
            // _printerNameDownBtn
            // 
            this._printerNameDownBtn.DatabaseKey = "Common.SmallArrowDown";
            this._printerNameDownBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageButtonText;
            this._printerNameDownBtn.Hilighted = false;
            this._printerNameDownBtn.Location = new System.Drawing.Point(469, 294);
            this._printerNameDownBtn.Name = "_printerNameDownBtn";
            this._printerNameDownBtn.Size = new System.Drawing.Size(75, 43);
            this._printerNameDownBtn.TabIndex = 12;
            this._printerNameDownBtn.Text = "_printerNameDownBtn";
            this._printerNameDownBtn.TextAlignLocked = false;

            this._printerNameDownBtn.TextColorKey = null;
            this._printerNameDownBtn.TextDatabaseKey = null;
            this._printerNameDownBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageButtonText;
 
            this._printerNameDownBtn.TextMargin = 0;
            this._printerNameDownBtn.TextOpacity = ((byte)(255));
            this._printerNameDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this._printerNameDownBtn.TextUseParentText = false;
            this._printerNameDownBtn.Trimming = System.Drawing.StringTrimming.Word;
            this._printerNameDownBtn.Click += new System.EventHandler(this._printerNameDownBtn_Click);
            // 
            // primaryField
            // 
            this.primaryField.DatabaseKey = "Pricing.FieldMedNotSelected";
            this.primaryField.ForeColor = System.Drawing.Color.White;
            this.primaryField.Location = new System.Drawing.Point(43, 273);
            this.primaryField.Name = "primaryField";
            this.primaryField.Size = new System.Drawing.Size(418, 43);
            this.primaryField.TabIndex = 31;
            this.primaryField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.primaryField.TextAlignLocked = true;

            this.primaryField.TextColorKey = null;
            this.primaryField.TextDatabaseKey = null;
            this.primaryField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common2;

            this.primaryField.TextMargin = 5;
            this.primaryField.TextOpacity = ((byte)(255));
            this.primaryField.TextTrimming = System.Drawing.StringTrimming.Word;
            this.primaryField.TextUseParentText = true;
            // 
            // _testPrinterConnectionBtn
            // 
            this._testPrinterConnectionBtn.DatabaseKey = "FormRemoteManagementSetup.BtnTestConnectionIcon";
            this._testPrinterConnectionBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageButtonText;
            this._testPrinterConnectionBtn.Hilighted = false;
            this._testPrinterConnectionBtn.Location = new System.Drawing.Point(578, 253);
            this._testPrinterConnectionBtn.Name = "_testPrinterConnectionBtn";
            this._testPrinterConnectionBtn.Size = new System.Drawing.Size(79, 79);
            this._testPrinterConnectionBtn.TabIndex = 32;
            this._testPrinterConnectionBtn.TabStop = false;
            this._testPrinterConnectionBtn.TextAlignLocked = false;

            this._testPrinterConnectionBtn.TextColorKey = null;
            this._testPrinterConnectionBtn.TextDatabaseKey = null;
            this._testPrinterConnectionBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageButtonText;

            this._testPrinterConnectionBtn.TextMargin = 0;
            this._testPrinterConnectionBtn.TextOpacity = ((byte)(255));
            this._testPrinterConnectionBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this._testPrinterConnectionBtn.TextUseParentText = false;
            this._testPrinterConnectionBtn.Trimming = System.Drawing.StringTrimming.Word;
            this._testPrinterConnectionBtn.Click += new System.EventHandler(this._testPrinterConnectionBtn_Click);
            // 
            // _windowsPrinterTestLbl
            // 
            this._windowsPrinterTestLbl.DatabaseKey = "FormWindowsPrinterSetup.TestPrinterLabel";
            this._windowsPrinterTestLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this._windowsPrinterTestLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common1;
            this._windowsPrinterTestLbl.ForeColor = System.Drawing.Color.White;
            this._windowsPrinterTestLbl.Location = new System.Drawing.Point(566, 333);
            this._windowsPrinterTestLbl.Name = "_windowsPrinterTestLbl";
            this._windowsPrinterTestLbl.Size = new System.Drawing.Size(104, 46);
            this._windowsPrinterTestLbl.TabIndex = 33;
            this._windowsPrinterTestLbl.Text = "transparentLabel1";
            this._windowsPrinterTestLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._windowsPrinterTestLbl.TextAlignLocked = false;

            this._windowsPrinterTestLbl.TextColorKey = null;
            this._windowsPrinterTestLbl.TextDatabaseKey = "FormWindowsPrinterSetup.TestPrinterLabel";
            this._windowsPrinterTestLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common1;

            this._windowsPrinterTestLbl.TextMargin = 0;
            this._windowsPrinterTestLbl.TextOpacity = ((byte)(255));
            this._windowsPrinterTestLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this._windowsPrinterTestLbl.TextUseParentText = true;
            this._windowsPrinterTestLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _lblAvailablePrinters
            // 
            this._lblAvailablePrinters.DatabaseKey = "FormWindowsPrinterSetup.AvailablePrinters";
            this._lblAvailablePrinters.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this._lblAvailablePrinters.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common1;
            this._lblAvailablePrinters.ForeColor = System.Drawing.Color.White;
            this._lblAvailablePrinters.Location = new System.Drawing.Point(42, 225);
            this._lblAvailablePrinters.Name = "_lblAvailablePrinters";
            this._lblAvailablePrinters.Size = new System.Drawing.Size(420, 44);
            this._lblAvailablePrinters.TabIndex = 34;
            this._lblAvailablePrinters.Text = "label";
            this._lblAvailablePrinters.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this._lblAvailablePrinters.TextAlignLocked = false;

            this._lblAvailablePrinters.TextColorKey = null;
            this._lblAvailablePrinters.TextDatabaseKey = "FormWindowsPrinterSetup.AvailablePrinters";
            this._lblAvailablePrinters.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common1;

            this._lblAvailablePrinters.TextMargin = 0;
            this._lblAvailablePrinters.TextOpacity = ((byte)(255));
            this._lblAvailablePrinters.TextTrimming = System.Drawing.StringTrimming.Word;
            this._lblAvailablePrinters.TextUseParentText = true;
            this._lblAvailablePrinters.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormWindowsPrinterSetup
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this._lblAvailablePrinters);
            this.Controls.Add(this._windowsPrinterTestLbl);
            this.Controls.Add(this._testPrinterConnectionBtn);
            this.Controls.Add(this._printerNameLbl);
            this.Controls.Add(this.primaryField);
            this.Controls.Add(this._printerNameDownBtn);
            this.Controls.Add(this._printerNameUpBtn);
            this.Controls.Add(this._enableWindowsPrinterLbl);
            this.Controls.Add(this._enableWindowsPrinterBtn);
            this.Controls.Add(this.horizRule1);
            this.MessageTextKey = "FormWindowsPrinterSetup.Message";
            this.Name = "FormWindowsPrinterSetup";
            this.ShowInTaskbar = false;
            this.Text = "FormReceiptBarcodeSetup";
            this.Controls.SetChildIndex(this.horizRule1, 0);
            this.Controls.SetChildIndex(this._enableWindowsPrinterBtn, 0);
            this.Controls.SetChildIndex(this._enableWindowsPrinterLbl, 0);
            this.Controls.SetChildIndex(this._printerNameUpBtn, 0);
            this.Controls.SetChildIndex(this._printerNameDownBtn, 0);
            this.Controls.SetChildIndex(this.primaryField, 0);
            this.Controls.SetChildIndex(this._printerNameLbl, 0);
            this.Controls.SetChildIndex(this._testPrinterConnectionBtn, 0);
            this.Controls.SetChildIndex(this._windowsPrinterTestLbl, 0);
            this.Controls.SetChildIndex(this._lblAvailablePrinters, 0);
            this.ResumeLayout(false);

		}

		#endregion



		#region IKioskViewTransition Members

		/// <summary>
		/// EnteringForm runs first so that RefreshForm reads the values the controller prepares on
		/// entry.
		/// </summary>
		public void KioskViewActivated()
		{
			MyController.EnteringForm();
			this.RefreshForm();
		}

		#endregion

		#region IKioskActionSettings Members

		public bool ActionVisible
		{
			get
			{
				return true;
			}
		}

		public string ActionGraphicKey
		{
			get
			{
				return "Navigate.Action.Done";
			}
		}

		public string ActionTextKey
		{
			get
			{
				return "Navigate.Save";
			}
		}

		#endregion

		/// <summary>
		/// The save result is ignored; base.HandleAction runs whether or not saving succeeded.
		/// </summary>
		public override void HandleAction()
		{
			if (MyController != null)
			{
				MyController.SaveAllSettings();
			}

			base.HandleAction();
		}


		/// <summary>
		/// This has side effects: it writes the checkbox state and the shown printer name into the
		/// controller before returning ChangesMade. A null controller returns false.
		/// </summary>
		protected override bool PromptForVerify()
		{
			if (MyController != null)
			{
				MyController.IsWindowsPrinterEnabled = this._enableWindowsPrinterBtn.Checked;
				// RefreshForm sets the label text to null when no printer is chosen, so this skips
				// writing an empty name back.
				if (_printerNameLbl.Text != null && _printerNameLbl.Text != string.Empty)
				{
                    MyController.SelectedPrinter = _printerNameLbl.Text;
				}
				return MyController.ChangesMade;
			}
			else
			{
				return false;
			}
		}

		public override void HandlePrevious()
		{
			base.HandlePrevious();
		}

		public override bool HandleStartOver()
		{
			return base.HandleStartOver();
		}

		#region refresh form
		/// <summary>
		/// Works in two steps: the printer name decides the label and the test button, then the
		/// enabled flag may disable everything. Example: enabled with no printer leaves the test
		/// button disabled from step one while the arrows follow the controller.
		/// </summary>
		private void RefreshForm()
		{
			string selectedPrinter = MyController.SelectedPrinter;
			if (selectedPrinter == null || string.Empty == selectedPrinter)
			{
				this._printerNameLbl.Text = null;
				this._printerNameLbl.DatabaseKey = "FormWindowsPrinterSetup.NoPrinterConfigured";
				this._testPrinterConnectionBtn.Enabled = false;
			}
			else
			{
				this._printerNameLbl.Text = selectedPrinter;
				this._printerNameLbl.DatabaseKey = null;
				this._testPrinterConnectionBtn.Enabled = true;
			}

            bool state = MyController.IsWindowsPrinterEnabled;
			this._enableWindowsPrinterBtn.Checked = state;
			// A disabled printer overrides step one, so the test button is off even when a name is
			// shown.
			if (state == false)
			{
                this._printerNameLbl.Enabled = false;
				this._printerNameUpBtn.Enabled = false;
				this._printerNameDownBtn.Enabled = false;
				this._testPrinterConnectionBtn.Enabled = false;
			}
			else
			{
				this._printerNameLbl.Enabled = true;
				this._printerNameUpBtn.Enabled = MyController.IsPrinterUpButtonEnabled;
				this._printerNameDownBtn.Enabled = MyController.IsPrinterDownButtonEnabled;
			}
		}

		#endregion

		#region event handlers
		private void _enableWindowsPrinterBtn_Click(object sender, EventArgs e)
		{
			_logger.LogInfo("FormWindowsPrinterSetup : enableWindowsPrinterBtn Clicked.");

			// Reads Checked after the click and refreshes so the label and arrows follow the new
			// state.
			MyController.IsWindowsPrinterEnabled = _enableWindowsPrinterBtn.Checked;
			RefreshForm();
		}

		private void _printerNameUpBtn_Click(object sender, EventArgs e)
		{
			_logger.LogInfo("FormWindowsPrinterSetup : _printerNameUpBtn Clicked.");

			// Checked again here because the controller decides whether a move is possible;
			// nothing refreshes if it is not.
			if( MyController.IsPrinterUpButtonEnabled )
			{
				MyController.PreviousPrinter();
				RefreshForm();
			}
		}

		private void _printerNameDownBtn_Click(object sender, EventArgs e)
		{
			_logger.LogInfo("FormWindowsPrinterSetup : _printerNameDownBtn Clicked.");
			// The down arrow moves forward through the list via NextPrinter, the mirror of the up
			// arrow.
			if( MyController.IsPrinterDownButtonEnabled )
			{
				MyController.NextPrinter();
				RefreshForm();
			}

		}

		#endregion

		#region Other Controller Events

		private void _testPrinterConnectionBtn_Click(object sender, EventArgs e)
		{
			_logger.LogInfo("FormWindowsPrinterSetup : _testPrinterConnectionBtn Clicked.");
			string buttonDBKeys = null;
			string labelDBKeys = null;
			string msgDBKeys = null;

			// The three keys are chosen together: OK keys with the success message when ready,
			// Cancel keys with the failure message otherwise.
			if(MyController.IsPrinterReady)
			{
				buttonDBKeys = "Dialog.Button.OK";
				labelDBKeys = "Common.OK";
				msgDBKeys = "FormWindowsPrinterSetup.TestConnectionOK";
			}
			else
			{
				buttonDBKeys = "Dialog.Button.Cancel";
				labelDBKeys = "Comon.Cancel";
				msgDBKeys = "FormWindowsPrinterSetup.TestConnectionFailed";
			}

			KioskMessageBox kkmbox = new KioskMessageBox();
			kkmbox.ButtonDatabaseKeys = buttonDBKeys;
			kkmbox.LabelDatabaseKeys = labelDBKeys;
			kkmbox.MessageDatabaseKey = msgDBKeys;
			// Shown modally, so this handler does not return until the box is closed.
			kkmbox.ShowDialog();
		}

		#endregion

	}
}
