/*
 * Shows the phone number and the catalog codes of up to two enabled thermal printers, lets the
 * user change them by typing or through a popup numeric keypad, and saves them through the
 * controller. KioskViewActivated fills the fields from the controller and records which printer
 * type each visible slot belongs to in printerId. HandleAction then writes each slot back under
 * that printer type. The text-box focus handlers keep m_txtbox pointing at the box the keypad
 * fills and the arrow marks, and every text change sets the modified flag that PromptForVerify
 * returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;

using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Thermal
{
	/// <summary>
	/// Setup form for the thermal media catalog numbers and the phone number.
	/// </summary>
public class FormSetupThermalMediaCatNumberXL : SetupKioskFormBaseXL, IKioskViewTransition, IKioskActionSettings
	{
	/// <summary>
	/// The "as" cast gives null when Controller does not implement this interface, and each call
	/// below would then throw a NullReferenceException.
	/// </summary>
	private FormSetupThermalMediaCatNumber.IController MyController { get { return Controller as FormSetupThermalMediaCatNumber.IController; } }

  private const int PRINTER_TYPE_COUNT = 5;
  private const int TOTAL_VISIBLE_PRINTER_COUNT = 2;
  private const int PHONE_NUM_ID = 4;
  /// <summary>
  /// Number of code slots filled by the last activation, from 0 to TOTAL_VISIBLE_PRINTER_COUNT;
  /// HandleAction saves only this many.
  /// </summary>
  private int numPrinters;
  /// <summary>
  /// Set by any text change or keypad entry and cleared after loading and after saving, so it means
  /// unsaved user edits.
  /// </summary>
  private bool modified = false;
  //0-6400, 1-68XX, 2-81XX, 3-88XX, 4-80XX
  private const string P6400 = "6400";
  private const string P68XX = "68XX"; 
  private const string P81XX = "81XX";
  private const string P88XX = "88XX";
  private const string P80XX = "80XX";
  /// <summary>
  /// The order here is the printer type index passed to IsPrinterEnabled and getCode, and it
  /// matches the ids stored in printerId.
  /// </summary>
  private string[] printerNames = new string[]{P6400, P68XX, P81XX, P88XX, P80XX};

  /// <summary>
  /// Maps a visible slot to its printer type index; only the first numPrinters entries hold values
  /// from the current activation.
  /// </summary>
  private int[] printerId = new int[5];


  /// <summary>
  /// Text box that receives keypad input and that the tab arrow marks; it follows focus.
  /// </summary>
  private System.Windows.Forms.TextBox m_txtbox;

	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;


	private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
  private TransparentLabel label0;
  private TransparentLabel transparentLabel2;
  private ImageButton popupKeyboardButton;
  private System.Windows.Forms.TextBox phonenumber;
  private TransparentLabel label1;
  private System.Windows.Forms.TextBox codeedit0;
  private System.Windows.Forms.TextBox codeedit1;
  private ImageBox tabArrow;
		
	public FormSetupThermalMediaCatNumberXL( ViewSettings viewSettings ) : base( viewSettings )
    {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormSetupThermalMediaCatNumber");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
      this.label0 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.label1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.codeedit0 = new System.Windows.Forms.TextBox();
      this.codeedit1 = new System.Windows.Forms.TextBox();
      this.transparentLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.phonenumber = new System.Windows.Forms.TextBox();
      this.popupKeyboardButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.tabArrow = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
      this.SuspendLayout();
      // 
      // label0
      // 
      this.label0.DatabaseKey = "";
      this.label0.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
      this.label0.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PEText;
      this.label0.ForeColor = System.Drawing.Color.White;
      this.label0.IdentifierForControl = null;
      this.label0.Location = new System.Drawing.Point(468, 274);
      this.label0.Name = "label0";
      this.label0.Size = new System.Drawing.Size(455, 40);
      this.label0.StaticContentControl = true;
      this.label0.TabIndex = 7;
      this.label0.Text = "label";
      this.label0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.label0.TextAlignLocked = false;
      this.label0.TextColorKey = null;
      this.label0.TextDatabaseKey = "";
      this.label0.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PEText;
      this.label0.TextMargin = 0;
      this.label0.TextOpacity = 255;
      this.label0.TextTrimming = System.Drawing.StringTrimming.Word;
      this.label0.TextUseParentText = true;
      this.label0.Trimming = System.Drawing.StringTrimming.Word;
      this.label0.Visible = false;
      // 
      // label1
      // 
      this.label1.DatabaseKey = "";
      this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
      this.label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PEText;
      this.label1.ForeColor = System.Drawing.Color.White;
      this.label1.IdentifierForControl = null;
      this.label1.Location = new System.Drawing.Point(468, 434);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(455, 40);
      this.label1.StaticContentControl = true;
      this.label1.TabIndex = 8;
      this.label1.Text = "label";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.label1.TextAlignLocked = false;
      this.label1.TextColorKey = null;
      this.label1.TextDatabaseKey = "";
      this.label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PEText;
      this.label1.TextMargin = 0;
      this.label1.TextOpacity = 255;
      this.label1.TextTrimming = System.Drawing.StringTrimming.Word;
      this.label1.TextUseParentText = true;
      this.label1.Trimming = System.Drawing.StringTrimming.Word;
      this.label1.Visible = false;
      // 
      // codeedit0
      // 
      this.codeedit0.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F);
      this.codeedit0.Location = new System.Drawing.Point(468, 317);
      this.codeedit0.Name = "codeedit0";
      this.codeedit0.Size = new System.Drawing.Size(456, 31);
      this.codeedit0.TabIndex = 9;
      this.codeedit0.Visible = false;
      this.codeedit0.TextChanged += new System.EventHandler(this.codeedit0_TextChanged);
      this.codeedit0.GotFocus += new System.EventHandler(this.codeedit0_GotFocus);
      // 
      // codeedit1
      // 
      this.codeedit1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F);
      this.codeedit1.Location = new System.Drawing.Point(468, 477);
      this.codeedit1.Name = "codeedit1";
      this.codeedit1.Size = new System.Drawing.Size(455, 31);
      this.codeedit1.TabIndex = 10;
      this.codeedit1.Visible = false;
      this.codeedit1.TextChanged += new System.EventHandler(this.codeedit1_TextChanged);
      this.codeedit1.GotFocus += new System.EventHandler(this.codeedit1_GotFocus);
      // 
      // transparentLabel2
      // 
      this.transparentLabel2.DatabaseKey = "formSetupThermalMediaCatNumber.phonenumber";
      this.transparentLabel2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
      this.transparentLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PEText;
      this.transparentLabel2.ForeColor = System.Drawing.Color.White;
      this.transparentLabel2.IdentifierForControl = null;
      this.transparentLabel2.Location = new System.Drawing.Point(468, 619);
      this.transparentLabel2.Name = "transparentLabel2";
      this.transparentLabel2.Size = new System.Drawing.Size(455, 40);
      this.transparentLabel2.StaticContentControl = true;
      this.transparentLabel2.TabIndex = 11;
      this.transparentLabel2.Text = "label";
      this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.transparentLabel2.TextAlignLocked = false;
      this.transparentLabel2.TextColorKey = null;
      this.transparentLabel2.TextDatabaseKey = "formSetupThermalMediaCatNumber.phonenumber";
      this.transparentLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PEText;
      this.transparentLabel2.TextMargin = 0;
      this.transparentLabel2.TextOpacity = 255;
      this.transparentLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
      this.transparentLabel2.TextUseParentText = true;
      this.transparentLabel2.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // phonenumber
      // 
      this.phonenumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F);
      this.phonenumber.HideSelection = false;
      this.phonenumber.Location = new System.Drawing.Point(468, 662);
      this.phonenumber.Name = "phonenumber";
      this.phonenumber.Size = new System.Drawing.Size(456, 31);
      this.phonenumber.TabIndex = 12;
      this.phonenumber.TextChanged += new System.EventHandler(this.phonenumber_TextChanged);
      this.phonenumber.GotFocus += new System.EventHandler(this.phonenumber_GotFocus);
      // 
      // popupKeyboardButton
      // 
      this.popupKeyboardButton.DatabaseKey = "keypad.button";
      this.popupKeyboardButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Keyboard;
      this.popupKeyboardButton.Hilighted = false;
      this.popupKeyboardButton.IdentifierForControl = null;
      this.popupKeyboardButton.Location = new System.Drawing.Point(1135, 279);
      this.popupKeyboardButton.Name = "popupKeyboardButton";
      this.popupKeyboardButton.SecureLogging = false;
      this.popupKeyboardButton.Size = new System.Drawing.Size(111, 91);
      this.popupKeyboardButton.StaticContentControl = true;
      this.popupKeyboardButton.TabIndex = 13;
      this.popupKeyboardButton.Text = "popupKeyboard";
      this.popupKeyboardButton.TextAlignLocked = false;
      this.popupKeyboardButton.TextColorKey = null;
      this.popupKeyboardButton.TextDatabaseKey = null;
      this.popupKeyboardButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Keyboard;
      this.popupKeyboardButton.TextMargin = 0;
      this.popupKeyboardButton.TextOpacity = 255;
      this.popupKeyboardButton.TextTrimming = System.Drawing.StringTrimming.Word;
      this.popupKeyboardButton.TextUseParentText = false;
      this.popupKeyboardButton.Trimming = System.Drawing.StringTrimming.Word;
      this.popupKeyboardButton.Click += new System.EventHandler(this.popupKeyboardButton_Click);
      // 
      // tabArrow
      // 
      this.tabArrow.DatabaseKey = "Common.TabArrowB";
      this.tabArrow.IdentifierForControl = "Common.TabArrowB";
      this.tabArrow.Location = new System.Drawing.Point(441, 316);
      this.tabArrow.Name = "tabArrow";
      this.tabArrow.Size = new System.Drawing.Size(20, 43);
      this.tabArrow.StaticContentControl = false;
      this.tabArrow.TabIndex = 15;
      // 
      // FormSetupThermalMediaCatNumberXL
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(1920, 1080);
      this.Controls.Add(this.tabArrow);
      this.Controls.Add(this.popupKeyboardButton);
      this.Controls.Add(this.phonenumber);
      this.Controls.Add(this.transparentLabel2);
      this.Controls.Add(this.codeedit1);
      this.Controls.Add(this.codeedit0);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.label0);
      this.MessageTextKey = "FormSetupThermalMediaCatNumber.Message";
      this.Name = "FormSetupThermalMediaCatNumberXL";
      this.ShowInTaskbar = false;
      this.Text = "FormSetupThermalMediaCatNumber";
      this.Controls.SetChildIndex(this.label0, 0);
      this.Controls.SetChildIndex(this.label1, 0);
      this.Controls.SetChildIndex(this.codeedit0, 0);
      this.Controls.SetChildIndex(this.codeedit1, 0);
      this.Controls.SetChildIndex(this.transparentLabel2, 0);
      this.Controls.SetChildIndex(this.phonenumber, 0);
      this.Controls.SetChildIndex(this.popupKeyboardButton, 0);
      this.Controls.SetChildIndex(this.tabArrow, 0);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
		#endregion

    public void KioskViewActivated()
    {
			//reset some default vars for our Controller
			MyController.EnteringForm();

      //Button platform buttons are hidden, use regular buttons handled at parent page 
      ButtonPlatformVisible = false;

      // Assigning Text raises TextChanged and sets modified, which is why modified is cleared at
      // the end of this method.
      phonenumber.Text = MyController.getPhoneNumber().ToString();

      numPrinters = 0;
      // Stops after two enabled types. For example, with 68XX, 88XX and 80XX enabled, slot 0 gets
      // type 1 and slot 1 gets type 3, and 80XX is never shown.
      for (int i = 0; i < PRINTER_TYPE_COUNT && numPrinters < TOTAL_VISIBLE_PRINTER_COUNT; i++)
      {
        if (MyController.IsPrinterEnabled(printerNames[i]))
        {
          if (printerNames[i] == P68XX)
          {
            GetCodeLabel(numPrinters).Text = MediaSupport.Instance.GetTextString("Printer.6800");
            printerId[numPrinters] = 1;
          }
          else if (printerNames[i] == P81XX)
          {
            GetCodeLabel(numPrinters).Text = MediaSupport.Instance.GetTextString("Printer.8100");
            printerId[numPrinters] = 2;
          }
          else if (printerNames[i] == P88XX)
          {
            GetCodeLabel(numPrinters).Text = MediaSupport.Instance.GetTextString("Printer.8800");
            printerId[numPrinters] = 3;
          }
          else if (printerNames[i] == P80XX)
          {
            GetCodeLabel(numPrinters).Text = MediaSupport.Instance.GetTextString("Printer.8000");
            printerId[numPrinters] = 4;
          }
          else
          {
            GetCodeLabel(numPrinters).Text = MediaSupport.Instance.GetTextString("Printer.6400");
            printerId[numPrinters] = 0;
          }
          // The code is read by type index i, and printerId for this slot was just set to that
          // same value.
          GetCodeEdit(numPrinters).Text = MyController.getCode(i).ToString();
          GetCodeLabel(numPrinters).Visible = true;
          GetCodeLabel(numPrinters).BringToFront();
          GetCodeEdit(numPrinters).Visible = true;
          GetCodeEdit(numPrinters).BringToFront();
          numPrinters++;
        }
      }
      // With no enabled printers, both code boxes stay hidden and the phone number box gets focus
      // instead.
      m_txtbox = (0 == numPrinters) ? phonenumber : codeedit0;
      m_txtbox.Focus();

      // At the beginning press [save] will not prompt to verify
      modified = false;
    }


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

		public override bool HandleStartOver()
		{
			return base.HandleStartOver();
		}

		public string ActionTextKey
		{
			get
			{
				return "Navigate.Save";
			}
		}

		/// <summary>
		/// Save the phone number and the catalog codes
		/// </summary>
		public override void HandleAction()
		{
			// The base action runs before anything is written to the controller.
			base.HandleAction ();
			MyController.setPhoneNumber(phonenumber.Text.ToString());
			// Each visible slot is saved under its stored printer type, not under its slot number.
			for (int i = 0; i < numPrinters; i++)
			{
				MyController.setCode(printerId[i], GetCodeEdit(i).Text);
			}

      // After pressing save, we don't need to verify again if pressing [done] before entering new data
      modified = false;

			// The values are handed to the controller first and persisted only by this call.
			MyController.saveAllSettings();
		}

    /// <summary>
    /// Only if modified by the user since first initialized
    /// </summary>
    protected override bool PromptForVerify()
    {
        // The caller asks for confirmation only while there are unsaved edits.
        return modified;
    }

    private void popupKeyboardButton_Click(object sender, System.EventArgs e)
    {
      NumericKeyboardXL keyboard = new NumericKeyboardXL();
      keyboard.MaxDigits = 24;
      // On cancel the target box keeps its text and the modified flag is left as it was.
      if (keyboard.ShowDialog() != DialogResult.OK)
      {
        _logger.LogInfo("MediaCat number input canceled by user!");
        return;
      }

      // The result replaces the whole text of whichever box last had focus, not only the
      // selection.
      m_txtbox.Text = keyboard.GetPlainText();

      modified = true;
    }


    private void moveArrow()
    {
      // Centres the arrow on the box vertically. For codeedit0, top 317 − (43 − 31) / 2 = 311.
      tabArrow.Top = m_txtbox.Top - (tabArrow.Height - m_txtbox.Height) / 2;
    }

    private void codeedit0_GotFocus(object sender, System.EventArgs e)
    {
      m_txtbox = codeedit0;
      moveArrow();
    }

    private void codeedit1_GotFocus(object sender, System.EventArgs e)
    {
      m_txtbox = codeedit1;
      moveArrow();
    }

    private void phonenumber_GotFocus(object sender, System.EventArgs e)
    {
      m_txtbox = phonenumber;
      moveArrow();
    }

    /// <summary>
    /// Only slot 1 maps to codeedit1, and any other id falls back to codeedit0.
    /// </summary>
    private TextBox GetCodeEdit(int id)
    {
      switch(id)
      {
        case 1:
          return codeedit1;

        default:
          return codeedit0;
      }
    }

    /// <summary>
    /// Same mapping as GetCodeEdit, so label N always sits with code box N.
    /// </summary>
    private Label GetCodeLabel(int id)
    {
      switch(id)
      {
        case 1:
          return label1;

        default:
          return label0;
      }
    }

    /// <summary>
    /// Any text change, including one made in code, counts as a modification.
    /// </summary>
    private void codeedit0_TextChanged(object sender, System.EventArgs e)
    {
      modified = true;
    }

    private void codeedit1_TextChanged(object sender, System.EventArgs e)
    {
      modified = true;
    }

    private void phonenumber_TextChanged(object sender, System.EventArgs e)
    {
      modified = true;
    }
  }
}
