/*
 * Shows a list of retailer setting definitions, supplied by a controller, as pages of up to eleven
 * label and text box pairs, and saves them through that controller. KioskViewActivated fetches the
 * definitions through MyController, works out the page count and fills the first page. Paging, the
 * keyboard button and HandleAction each first copy the visible boxes into the definitions'
 * CurrentValue with SaveScreenToNodes, so edits survive page changes. Enter and Leave handlers
 * track focusIndex and set formUpdated. On the action, every definition is validated; only if all
 * pass are they written to RetailerSettings and post-processed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Media;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.CommonForms;
using Velneto.PM.AppObjects;

using Velneto.PM.GUIComponents;

using Velneto.PM.SaveLoadSettings;

using EPX = EPXCONFIGLib;
using Velneto.RetailPlatform.RBMSupport;

using System.Linq;

namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// This is a copy of the standard setup retailer info screen, modified to allow only a restricted number of retailer info
	/// fields to be displayed.  The specific fields are determined by the Controller instance that is used to handle unique
	/// interactions with the app 
	/// </summary>
	public class FormSetupRetailerInfo : SetupKioskFormBase, IKioskActionSettings, IKioskViewTransition
	{
		#region GUI Variables
		/// <summary>
		/// The paging buttons start hidden and KioskViewActivated shows them only when there are
		/// more definitions than fit on one page.
		/// </summary>
		private ImageButton retailerinfoUpButton;
		private ImageButton retailerinfoDownButton;
		private ImageButton keyboardButton;
		/// <summary>
		/// Image that PositionFocusArrow moves beside whichever text box last raised Enter.
		/// </summary>
		private ImageBox focusArrow;
		private BorderPanel panelMain;
		/// <summary>
		/// Pair labelN/dataN shows the definition at list index currentPage * perPage + N.
		/// </summary>
		private TransparentLabel label0;
		private System.Windows.Forms.TextBox data0;
		private TransparentLabel label1;
		private System.Windows.Forms.TextBox data1;
		private TransparentLabel label2;
		private System.Windows.Forms.TextBox data2;
		private TransparentLabel label3;
		private System.Windows.Forms.TextBox data3;
		private TransparentLabel label4;
		private System.Windows.Forms.TextBox data4;
		private TransparentLabel label5;
		private System.Windows.Forms.TextBox data5;
		private TransparentLabel label6;
		private System.Windows.Forms.TextBox data6;
		private TransparentLabel label7;
		private System.Windows.Forms.TextBox data7;
		private System.Windows.Forms.TextBox data10;
		private TransparentLabel label10;
		private System.Windows.Forms.TextBox data9;
		private TransparentLabel label9;
		private System.Windows.Forms.TextBox data8;
		private TransparentLabel label8;
		private System.ComponentModel.Container components;
		/// <summary>
		/// Both lists are refilled in KioskViewActivated in slot order 0 to 10, so list index i is
		/// labeli/datai; focusIndex, the page offset arithmetic and Tab handling all rely on this
		/// order.
		/// </summary>
		private ArrayList labelControls = new ArrayList();
		private ArrayList dataControls = new ArrayList();
		/// <summary>
		/// Set when a box's text differs between its Enter and Leave, or when the keyboard returns
		/// a different value; reset on activation and read by PromptForVerify.
		/// </summary>
		private bool formUpdated;
		/// <summary>
		/// Text database key of the message PopUpError shows; ValidateAllData sets it on failure.
		/// </summary>
		private string currentError = "";

		/// <summary>
		/// Resolves the definitions' DatabaseKey values into label text in RefreshCurrentPage.
		/// </summary>
		private Velneto.RetailPlatform.Media.IMediaSupport databaseAccessor = Velneto.RetailPlatform.Media.MediaSupport.Instance;

		/// <summary>
		/// Used by showKeyboard to log exceptions from creating or running the keyboard dialog.
		/// </summary>
		private Velneto.RetailPlatform.Logging.LoggingHelper logger = new Velneto.RetailPlatform.Logging.LoggingHelper("DialogTextEntryBase");

		#endregion


		/// <summary>
		/// Contract the Controller must meet. Call order seen here: GetRetailerSettings once per
		/// activation, isValid per definition during validation and after each keyboard edit, then
		/// postProcess per definition followed by a single finalPostProcess on save.
		/// </summary>
		public interface IController
		{
			/// <summary>
			/// Checks whether a value is valid for the node
			/// </summary>
			/// <param name="outstring">The value the user defined finally after all validation</param>
			/// <param name="node">The node this screen is working with.</param>
			bool isValid(string outstring, RetailerSettings.RetailerSettingsDefinition node);

			/// <summary>
			/// Done when we finally save a value.
			/// </summary>
			/// <param name="outstring">The string the user defined finally after all validation</param>
			/// <param name="node">The node this screen is working with.</param>
			void postProcess(string outstring, RetailerSettings.RetailerSettingsDefinition node);

			/// <summary>
			/// Retreive usefule information from the controller.
			/// </summary>
			/// <returns></returns>

			Velneto.PM.AppObjects.RetailerSettings.RetailerSettingsDefinition[] GetRetailerSettings();

			/// <summary>
			/// Called when final postprocessing is allowed on all the data processed.
			/// </summary>
			void finalPostProcess();
		}

		/// <summary>
		/// The as cast gives null when Controller does not implement IController, and any call
		/// through it then throws NullReferenceException.
		/// </summary>
		private IController MyController
		{
			get
			{
			return Controller as IController;
			}
		}

		public FormSetupRetailerInfo(ViewSettings viewSettings) : base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			this.ButtonPlatformVisible = true;
			InitializeComponent();

			// KeyPreview lets the form receive key events before the focused text box, so
			// Handle_KeyUp can take over Tab.
			this.KeyPreview = true;
			this.KeyUp += new KeyEventHandler(Handle_KeyUp);
		}

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Form Designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelMain = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
			this.retailerinfoUpButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.retailerinfoDownButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.keyboardButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.label0 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.data0 = new System.Windows.Forms.TextBox();
			this.label1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.data1 = new System.Windows.Forms.TextBox();
			this.label2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.data2 = new System.Windows.Forms.TextBox();
			this.label3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.data3 = new System.Windows.Forms.TextBox();
			this.label4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.data4 = new System.Windows.Forms.TextBox();
			this.label5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.data5 = new System.Windows.Forms.TextBox();
			this.label6 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.data6 = new System.Windows.Forms.TextBox();
			this.label7 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.data7 = new System.Windows.Forms.TextBox();
			this.focusArrow = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.data10 = new System.Windows.Forms.TextBox();
			this.label10 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.data9 = new System.Windows.Forms.TextBox();
			this.label9 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.data8 = new System.Windows.Forms.TextBox();
			this.label8 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.SuspendLayout();
			// 
			// panelMain
			// 
			this.panelMain.DatabaseKey = "Setup.Panel";
			this.panelMain.Location = new System.Drawing.Point(0, 81);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(704, 679);
			this.panelMain.TabIndex = 1;
			this.panelMain.TabStop = false;
			// 
			// retailerinfoUpButton
			// 
			this.retailerinfoUpButton.DatabaseKey = "Common.SmallArrowUp";
			this.retailerinfoUpButton.Enabled = false;
			this.retailerinfoUpButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
			this.retailerinfoUpButton.Hilighted = false;
			this.retailerinfoUpButton.IdentifierForControl = null;
			this.retailerinfoUpButton.Location = new System.Drawing.Point(27, 96);
			this.retailerinfoUpButton.Name = "retailerinfoUpButton";
			this.retailerinfoUpButton.Size = new System.Drawing.Size(75, 43);
			this.retailerinfoUpButton.StaticContentControl = true;
			this.retailerinfoUpButton.TabIndex = 2;
			this.retailerinfoUpButton.TabStop = false;
			this.retailerinfoUpButton.Text = null;
			this.retailerinfoUpButton.TextAlignLocked = false;
			this.retailerinfoUpButton.TextColorKey = null;
			this.retailerinfoUpButton.TextDatabaseKey = null;
			this.retailerinfoUpButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
			this.retailerinfoUpButton.TextMargin = 0;
			this.retailerinfoUpButton.TextOpacity = ((System.Byte)(255));
			this.retailerinfoUpButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.retailerinfoUpButton.TextUseParentText = false;
			this.retailerinfoUpButton.Trimming = System.Drawing.StringTrimming.Word;
			this.retailerinfoUpButton.Visible = false;
			this.retailerinfoUpButton.Click += new System.EventHandler(this.retailerinfoUp_Click);
			// 
			// retailerinfoDownButton
			// 
			this.retailerinfoDownButton.DatabaseKey = "Common.SmallArrowDown";
			this.retailerinfoDownButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
			this.retailerinfoDownButton.Hilighted = false;
			this.retailerinfoDownButton.IdentifierForControl = null;
			this.retailerinfoDownButton.Location = new System.Drawing.Point(27, 703);
			this.retailerinfoDownButton.Name = "retailerinfoDownButton";
			this.retailerinfoDownButton.Size = new System.Drawing.Size(75, 43);
			this.retailerinfoDownButton.StaticContentControl = true;
			this.retailerinfoDownButton.TabIndex = 4;
			this.retailerinfoDownButton.TabStop = false;
			this.retailerinfoDownButton.Text = null;
			this.retailerinfoDownButton.TextAlignLocked = false;
			this.retailerinfoDownButton.TextColorKey = null;
			this.retailerinfoDownButton.TextDatabaseKey = null;
			this.retailerinfoDownButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
			this.retailerinfoDownButton.TextMargin = 0;
			this.retailerinfoDownButton.TextOpacity = ((System.Byte)(255));
			this.retailerinfoDownButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.retailerinfoDownButton.TextUseParentText = false;
			this.retailerinfoDownButton.Trimming = System.Drawing.StringTrimming.Word;
			this.retailerinfoDownButton.Visible = false;
			this.retailerinfoDownButton.Click += new System.EventHandler(this.retailerinfoDown_Click);
			// 
			// keyboardButton
			// 
			this.keyboardButton.DatabaseKey = "TED.Button";
			this.keyboardButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
			this.keyboardButton.Hilighted = false;
			this.keyboardButton.IdentifierForControl = null;
			this.keyboardButton.Location = new System.Drawing.Point(733, 259);
			this.keyboardButton.Name = "keyboardButton";
			this.keyboardButton.Size = new System.Drawing.Size(79, 79);
			this.keyboardButton.StaticContentControl = true;
			this.keyboardButton.TabIndex = 5;
			this.keyboardButton.TabStop = false;
			this.keyboardButton.Text = null;
			this.keyboardButton.TextAlignLocked = false;
			this.keyboardButton.TextColorKey = null;
			this.keyboardButton.TextDatabaseKey = null;
			this.keyboardButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigate;
			this.keyboardButton.TextMargin = 0;
			this.keyboardButton.TextOpacity = ((System.Byte)(255));
			this.keyboardButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.keyboardButton.TextUseParentText = false;
			this.keyboardButton.Trimming = System.Drawing.StringTrimming.Word;
			this.keyboardButton.Click += new System.EventHandler(this.keyboardButton_Click);
			// 
			// label0
			// 
			this.label0.DatabaseKey = "";
			this.label0.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label0.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.label0.ForeColor = System.Drawing.Color.White;
			this.label0.IdentifierForControl = null;
			this.label0.Location = new System.Drawing.Point(125, 103);
			this.label0.Name = "label0";
			this.label0.Size = new System.Drawing.Size(532, 28);
			this.label0.StaticContentControl = true;
			this.label0.TabIndex = 6;
			this.label0.Text = "label0";
			this.label0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label0.TextAlignLocked = false;
			this.label0.TextColorKey = null;
			this.label0.TextDatabaseKey = "";
			this.label0.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.label0.TextMargin = 0;
			this.label0.TextOpacity = ((System.Byte)(255));
			this.label0.TextTrimming = System.Drawing.StringTrimming.Word;
			this.label0.TextUseParentText = true;
			this.label0.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// data0
			// 
			this.data0.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.data0.Location = new System.Drawing.Point(127, 138);
			this.data0.Name = "data0";
			this.data0.Size = new System.Drawing.Size(532, 35);
			this.data0.TabIndex = 7;
			this.data0.TabStop = false;
			this.data0.Text = "data0";
			this.data0.Enter += new System.EventHandler(this.data0_Enter);
			this.data0.Leave += new System.EventHandler(this.data0_Leave);
			// 
			// label1
			// 
			this.label1.DatabaseKey = "";
			this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.IdentifierForControl = null;
			this.label1.Location = new System.Drawing.Point(125, 179);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(532, 28);
			this.label1.StaticContentControl = true;
			this.label1.TabIndex = 8;
			this.label1.Text = "label1";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label1.TextAlignLocked = false;
			this.label1.TextColorKey = null;
			this.label1.TextDatabaseKey = "";
			this.label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.label1.TextMargin = 0;
			this.label1.TextOpacity = ((System.Byte)(255));
			this.label1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.label1.TextUseParentText = true;
			this.label1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// data1
			// 
			this.data1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.data1.Location = new System.Drawing.Point(127, 214);
			this.data1.Name = "data1";
			this.data1.Size = new System.Drawing.Size(532, 35);
			this.data1.TabIndex = 9;
			this.data1.TabStop = false;
			this.data1.Text = "data1";
			this.data1.Enter += new System.EventHandler(this.data1_Enter);
			this.data1.Leave += new System.EventHandler(this.data1_Leave);
			// 
			// label2
			// 
			this.label2.DatabaseKey = "";
			this.label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.label2.ForeColor = System.Drawing.Color.White;
			this.label2.IdentifierForControl = null;
			this.label2.Location = new System.Drawing.Point(125, 255);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(532, 28);
			this.label2.StaticContentControl = true;
			this.label2.TabIndex = 10;
			this.label2.Text = "label2";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label2.TextAlignLocked = false;
			this.label2.TextColorKey = null;
			this.label2.TextDatabaseKey = "";
			this.label2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.label2.TextMargin = 0;
			this.label2.TextOpacity = ((System.Byte)(255));
			this.label2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.label2.TextUseParentText = true;
			this.label2.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// data2
			// 
			this.data2.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.data2.Location = new System.Drawing.Point(127, 290);
			this.data2.Name = "data2";
			this.data2.Size = new System.Drawing.Size(532, 35);
			this.data2.TabIndex = 11;
			this.data2.TabStop = false;
			this.data2.Text = "data2";
			this.data2.Enter += new System.EventHandler(this.data2_Enter);
			this.data2.Leave += new System.EventHandler(this.data2_Leave);
			// 
			// label3
			// 
			this.label3.DatabaseKey = "";
			this.label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.label3.ForeColor = System.Drawing.Color.White;
			this.label3.IdentifierForControl = null;
			this.label3.Location = new System.Drawing.Point(125, 331);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(532, 28);
			this.label3.StaticContentControl = true;
			this.label3.TabIndex = 12;
			this.label3.Text = "label3";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label3.TextAlignLocked = false;
			this.label3.TextColorKey = null;
			this.label3.TextDatabaseKey = "";
			this.label3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.label3.TextMargin = 0;
			this.label3.TextOpacity = ((System.Byte)(255));
			this.label3.TextTrimming = System.Drawing.StringTrimming.Word;
			this.label3.TextUseParentText = true;
			this.label3.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// data3
			// 
			this.data3.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.data3.Location = new System.Drawing.Point(127, 366);
			this.data3.Name = "data3";
			this.data3.Size = new System.Drawing.Size(532, 35);
			this.data3.TabIndex = 13;
			this.data3.TabStop = false;
			this.data3.Text = "data3";
			this.data3.Enter += new System.EventHandler(this.data3_Enter);
			this.data3.Leave += new System.EventHandler(this.data3_Leave);
			// 
			// label4
			// 
			this.label4.DatabaseKey = "";
			this.label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.label4.ForeColor = System.Drawing.Color.White;
			this.label4.IdentifierForControl = null;
			this.label4.Location = new System.Drawing.Point(125, 407);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(259, 28);
			this.label4.StaticContentControl = true;
			this.label4.TabIndex = 14;
			this.label4.Text = "label4";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label4.TextAlignLocked = false;
			this.label4.TextColorKey = null;
			this.label4.TextDatabaseKey = "";
			this.label4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.label4.TextMargin = 0;
			this.label4.TextOpacity = ((System.Byte)(255));
			this.label4.TextTrimming = System.Drawing.StringTrimming.Word;
			this.label4.TextUseParentText = true;
			this.label4.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// data4
			// 
			this.data4.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.data4.Location = new System.Drawing.Point(127, 442);
			this.data4.Name = "data4";
			this.data4.Size = new System.Drawing.Size(250, 35);
			this.data4.TabIndex = 15;
			this.data4.TabStop = false;
			this.data4.Text = "data4";
			this.data4.Enter += new System.EventHandler(this.data4_Enter);
			this.data4.Leave += new System.EventHandler(this.data4_Leave);
			// 
			// label5
			// 
			this.label5.DatabaseKey = "";
			this.label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.label5.ForeColor = System.Drawing.Color.White;
			this.label5.IdentifierForControl = null;
			this.label5.Location = new System.Drawing.Point(407, 407);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(261, 28);
			this.label5.StaticContentControl = true;
			this.label5.TabIndex = 16;
			this.label5.Text = "label5";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label5.TextAlignLocked = false;
			this.label5.TextColorKey = null;
			this.label5.TextDatabaseKey = "";
			this.label5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.label5.TextMargin = 0;
			this.label5.TextOpacity = ((System.Byte)(255));
			this.label5.TextTrimming = System.Drawing.StringTrimming.Word;
			this.label5.TextUseParentText = true;
			this.label5.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// data5
			// 
			this.data5.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.data5.Location = new System.Drawing.Point(409, 442);
			this.data5.Name = "data5";
			this.data5.Size = new System.Drawing.Size(250, 35);
			this.data5.TabIndex = 17;
			this.data5.TabStop = false;
			this.data5.Text = "data5";
			this.data5.Enter += new System.EventHandler(this.data5_Enter);
			this.data5.Leave += new System.EventHandler(this.data5_Leave);
			// 
			// label6
			// 
			this.label6.DatabaseKey = "";
			this.label6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.label6.ForeColor = System.Drawing.Color.White;
			this.label6.IdentifierForControl = null;
			this.label6.Location = new System.Drawing.Point(125, 483);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(255, 28);
			this.label6.StaticContentControl = true;
			this.label6.TabIndex = 18;
			this.label6.Text = "label6";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label6.TextAlignLocked = false;
			this.label6.TextColorKey = null;
			this.label6.TextDatabaseKey = "";
			this.label6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.label6.TextMargin = 0;
			this.label6.TextOpacity = ((System.Byte)(255));
			this.label6.TextTrimming = System.Drawing.StringTrimming.Word;
			this.label6.TextUseParentText = true;
			this.label6.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// data6
			// 
			this.data6.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.data6.Location = new System.Drawing.Point(127, 518);
			this.data6.Name = "data6";
			this.data6.Size = new System.Drawing.Size(250, 35);
			this.data6.TabIndex = 19;
			this.data6.TabStop = false;
			this.data6.Text = "data6";
			this.data6.Enter += new System.EventHandler(this.data6_Enter);
			this.data6.Leave += new System.EventHandler(this.data6_Leave);
			// 
			// label7
			// 
			this.label7.DatabaseKey = "";
			this.label7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.label7.ForeColor = System.Drawing.Color.White;
			this.label7.IdentifierForControl = null;
			this.label7.Location = new System.Drawing.Point(407, 483);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(261, 28);
			this.label7.StaticContentControl = true;
			this.label7.TabIndex = 20;
			this.label7.Text = "label7";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label7.TextAlignLocked = false;
			this.label7.TextColorKey = null;
			this.label7.TextDatabaseKey = "";
			this.label7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.label7.TextMargin = 0;
			this.label7.TextOpacity = ((System.Byte)(255));
			this.label7.TextTrimming = System.Drawing.StringTrimming.Word;
			this.label7.TextUseParentText = true;
			this.label7.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// data7
			// 
			this.data7.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.data7.Location = new System.Drawing.Point(409, 518);
			this.data7.Name = "data7";
			this.data7.Size = new System.Drawing.Size(250, 35);
			this.data7.TabIndex = 21;
			this.data7.TabStop = false;
			this.data7.Text = "data7";
			this.data7.Enter += new System.EventHandler(this.data7_Enter);
			this.data7.Leave += new System.EventHandler(this.data7_Leave);
			// 
			// focusArrow
			// 
			this.focusArrow.DatabaseKey = "Common.TabArrowB";
			this.focusArrow.Location = new System.Drawing.Point(107, 138);
			this.focusArrow.Name = "focusArrow";
			this.focusArrow.Size = new System.Drawing.Size(20, 43);
			this.focusArrow.TabIndex = 0;
			this.focusArrow.TabStop = false;
			// 
			// data10
			// 
			this.data10.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.data10.Location = new System.Drawing.Point(127, 670);
			this.data10.Name = "data10";
			this.data10.Size = new System.Drawing.Size(532, 35);
			this.data10.TabIndex = 27;
			this.data10.TabStop = false;
			this.data10.Text = "data10";
			this.data10.Enter += new System.EventHandler(this.data10_Enter);
			this.data10.Leave += new System.EventHandler(this.data10_Leave);
			// 
			// label10
			// 
			this.label10.DatabaseKey = "";
			this.label10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label10.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.label10.ForeColor = System.Drawing.Color.White;
			this.label10.IdentifierForControl = null;
			this.label10.Location = new System.Drawing.Point(125, 635);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(532, 28);
			this.label10.StaticContentControl = true;
			this.label10.TabIndex = 26;
			this.label10.Text = "label10";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label10.TextAlignLocked = false;
			this.label10.TextColorKey = null;
			this.label10.TextDatabaseKey = "";
			this.label10.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.label10.TextMargin = 0;
			this.label10.TextOpacity = ((System.Byte)(255));
			this.label10.TextTrimming = System.Drawing.StringTrimming.Word;
			this.label10.TextUseParentText = true;
			this.label10.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// data9
			// 
			this.data9.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.data9.Location = new System.Drawing.Point(409, 594);
			this.data9.Name = "data9";
			this.data9.Size = new System.Drawing.Size(250, 35);
			this.data9.TabIndex = 25;
			this.data9.TabStop = false;
			this.data9.Text = "data9";
			this.data9.Enter += new System.EventHandler(this.data9_Enter);
			this.data9.Leave += new System.EventHandler(this.data9_Leave);
			// 
			// label9
			// 
			this.label9.DatabaseKey = "";
			this.label9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label9.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.label9.ForeColor = System.Drawing.Color.White;
			this.label9.IdentifierForControl = null;
			this.label9.Location = new System.Drawing.Point(407, 559);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(263, 28);
			this.label9.StaticContentControl = true;
			this.label9.TabIndex = 24;
			this.label9.Text = "label9";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label9.TextAlignLocked = false;
			this.label9.TextColorKey = null;
			this.label9.TextDatabaseKey = "";
			this.label9.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.label9.TextMargin = 0;
			this.label9.TextOpacity = ((System.Byte)(255));
			this.label9.TextTrimming = System.Drawing.StringTrimming.Word;
			this.label9.TextUseParentText = true;
			this.label9.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// data8
			// 
			this.data8.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.data8.Location = new System.Drawing.Point(127, 594);
			this.data8.Name = "data8";
			this.data8.Size = new System.Drawing.Size(250, 35);
			this.data8.TabIndex = 23;
			this.data8.TabStop = false;
			this.data8.Text = "data8";
			this.data8.Enter += new System.EventHandler(this.data8_Enter);
			this.data8.Leave += new System.EventHandler(this.data8_Leave);
			// 
			// label8
			// 
			this.label8.DatabaseKey = "";
			this.label8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label8.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.label8.ForeColor = System.Drawing.Color.White;
			this.label8.IdentifierForControl = null;
			this.label8.Location = new System.Drawing.Point(125, 559);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(257, 28);
			this.label8.StaticContentControl = true;
			this.label8.TabIndex = 22;
			this.label8.Text = "label8";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label8.TextAlignLocked = false;
			this.label8.TextColorKey = null;
			this.label8.TextDatabaseKey = "";
			this.label8.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Common;
			this.label8.TextMargin = 0;
			this.label8.TextOpacity = ((System.Byte)(255));
			this.label8.TextTrimming = System.Drawing.StringTrimming.Word;
			this.label8.TextUseParentText = true;
			this.label8.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// FormSetupRetailerInfo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.data10);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.data9);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.data8);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label0);
			this.Controls.Add(this.data7);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.data6);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.data5);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.data4);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.data3);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.data2);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.data1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.data0);
			this.Controls.Add(this.keyboardButton);
			this.Controls.Add(this.retailerinfoDownButton);
			this.Controls.Add(this.retailerinfoUpButton);
			this.Controls.Add(this.focusArrow);
			this.Controls.Add(this.panelMain);
			this.MessageText = "Retailer Info";
			this.MessageTextKey = "FormSetupRetailerInfo.Message";
			this.Name = "FormSetupRetailerInfo";
			this.Text = "FormSetupRetailerInfo";
			this.Controls.SetChildIndex(this.panelMain, 0);
			this.Controls.SetChildIndex(this.focusArrow, 0);
			this.Controls.SetChildIndex(this.retailerinfoUpButton, 0);
			this.Controls.SetChildIndex(this.retailerinfoDownButton, 0);
			this.Controls.SetChildIndex(this.keyboardButton, 0);
			this.Controls.SetChildIndex(this.data0, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.data1, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.data2, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this.data3, 0);
			this.Controls.SetChildIndex(this.label4, 0);
			this.Controls.SetChildIndex(this.data4, 0);
			this.Controls.SetChildIndex(this.label5, 0);
			this.Controls.SetChildIndex(this.data5, 0);
			this.Controls.SetChildIndex(this.label6, 0);
			this.Controls.SetChildIndex(this.data6, 0);
			this.Controls.SetChildIndex(this.label7, 0);
			this.Controls.SetChildIndex(this.data7, 0);
			this.Controls.SetChildIndex(this.label0, 0);
			this.Controls.SetChildIndex(this.label8, 0);
			this.Controls.SetChildIndex(this.data8, 0);
			this.Controls.SetChildIndex(this.label9, 0);
			this.Controls.SetChildIndex(this.data9, 0);
			this.Controls.SetChildIndex(this.label10, 0);
			this.Controls.SetChildIndex(this.data10, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// A flag that determines if the action graphic should be shown on the screen
		/// </summary>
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

		public String ActionTextKey
		{
			get
			{
				return "Navigate.Save";
			}
		}

		/// <summary>
		/// Validate the values and save them through the controller. 
		/// </summary>

		override public void HandleAction()
		{
			// Copies the visible page into CurrentValue first, because validation and saving read
			// CurrentValue for every definition; other pages were already copied when the user
			// paged away.
			SaveScreenToNodes();
			if (!ValidateAllData())
			{
				// On failure the screen stays open and base.HandleAction is not called, so nothing
				// is written.
				PopUpError();
			}
			else
			{
				// Writing and post-processing happen before the base action runs.
				SaveAllData();
				base.HandleAction();
			}
		}

		#region Operational Funcs
		protected override bool PromptForVerify()
		{
			// Asks for verification only if some field was changed since activation.
			if (formUpdated) return true;

			return false;
		}

		#region Variables and methods for paging

		// This array holds the node in the XML file
		private RetailerSettings.RetailerSettingsDefinition[] _retailerSettingsList;

		// This following variables are called in KioskViewActivated
		// because we want to reset the variable every time we load the screen
		private int perPage = 11;
		/// <summary>
		/// Set in KioskViewActivated. focusIndex is a slot on the current page (0 to 10), not an
		/// index into the definitions list.
		/// </summary>
		private int totalNodes;
		private int totalPages;
		private int currentPage;
		private int focusIndex;
		//This string arrays store the original value in local varible before
		//they changed value, if value changed, set formUpdated true;
		string enterVal0;
		string enterVal1;
		string enterVal2;
		string enterVal3;
		string enterVal4;
		string enterVal5;
		string enterVal6;
		string enterVal7;
		string enterVal8;
		string enterVal9;
		string enterVal10;

		/// <summary>
		/// Gets called from UIProcess when this screen load
		/// </summary>


		public void KioskViewActivated()
		{
			//Reset the label controls and data controls
			labelControls.Clear();
			dataControls.Clear();
			// Adding in this exact order keeps list index equal to the control's number; clearing
			// first stops repeated activations from piling up duplicates.
			labelControls.Add(label0);
			dataControls.Add(data0);
			labelControls.Add(label1);
			dataControls.Add(data1);
			labelControls.Add(label2);
			dataControls.Add(data2);
			labelControls.Add(label3);
			dataControls.Add(data3);
			labelControls.Add(label4);
			dataControls.Add(data4);
			labelControls.Add(label5);
			dataControls.Add(data5);
			labelControls.Add(label6);
			dataControls.Add(data6);
			labelControls.Add(label7);
			dataControls.Add(data7);
			labelControls.Add(label8);
			dataControls.Add(data8);
			labelControls.Add(label9);
			dataControls.Add(data9);
			labelControls.Add(label10);
			dataControls.Add(data10);

			foreach (System.Windows.Forms.TextBox tbox in dataControls)
			{
				// Each box's font comes from the media database rather than the designer font.
				tbox.Font = MediaSupport.Instance.GetFont(TextType.FormSetupRetailerInfoData);
			}

			// The returned array is also the working copy: edits are stored in its CurrentValue
			// fields until SaveAllData.
			_retailerSettingsList = MyController.GetRetailerSettings();

			totalNodes = _retailerSettingsList.Length;
			// Ceiling division with at least one page: 0 nodes gives 1, 11 gives (10 / 11) + 1 =
			// 1, 12 gives (11 / 11) + 1 = 2, 23 gives (22 / 11) + 1 = 3.
			totalPages = (totalNodes == 0) ? 1 : (totalNodes - 1) / perPage + 1;
			currentPage = 0;

			// Display the values of the current page on the screen
			RefreshCurrentPage();

			//Focus some text box when this screen is loaded
			((System.Windows.Forms.TextBox)dataControls[0]).Focus();
			// Set explicitly so it is 0 even if the Focus call above does not raise Enter.
			focusIndex = 0;
			// Keep Track the focus of the text box


			//Display the Page Nav Button only when we have more than one page of Items.
			//Otherwise, hide these buttons.
			if (totalNodes > perPage)
			{
				// Shown only when the definitions do not fit on one page, e.g. 12 or more with
				// perPage 11.
				retailerinfoUpButton.Visible = true;
				retailerinfoDownButton.Visible = true;
			}
			else
			{
				retailerinfoUpButton.Visible = false;
				retailerinfoDownButton.Visible = false;
			}

			// Set disable button, we do not want to show enable button if 
			// we are our of range.
			RefreshPageNavButtons();
			this.Visible = true;
			// Set form updated to false until we really change
			formUpdated = false;
		}

		/// <summary>
		/// This method is gets called when the Up-Button pressed.
		/// </summary>
		private void retailerinfoUp_Click(object sender, System.EventArgs e)
		{
			// Must run before currentPage changes, or this page's edits would be written into the
			// wrong definitions. RefreshPageNavButtons disables Up on page 0, so currentPage stays
			// in range.
			SaveScreenToNodes();
			currentPage--;
			RefreshCurrentPage();
			RefreshPageNavButtons();
			((System.Windows.Forms.TextBox)dataControls[0]).Focus();
		}

		/// <summary>
		/// This method is gets called when the Down-Button pressed.
		/// </summary>
		private void retailerinfoDown_Click(object sender, System.EventArgs e)
		{
			SaveScreenToNodes();
			// Same order as the Up handler. Down is disabled on the last page, so currentPage
			// never reaches totalPages.
			currentPage++;
			RefreshCurrentPage();
			RefreshPageNavButtons();
			((System.Windows.Forms.TextBox)dataControls[0]).Focus();
		}

		#endregion

		#region Buttons and Textbox Event Handlers
		/// <summary>
		/// Shows the keyboard for the text box that has the focus.
		/// </summary>
		private void keyboardButton_Click(object sender, System.EventArgs e)
		{
			// Stores the page first so the keyboard starts from the current text and the later
			// screen value is not lost.
			SaveScreenToNodes();

			// Page-relative slot to list index, e.g. page 1 with focus on slot 3 gives 1 * 11 + 3
			// = 14.
			RetailerSettings.RetailerSettingsDefinition currentNode = _retailerSettingsList[currentPage * perPage + focusIndex];
			string inThisValue = ((System.Windows.Forms.TextBox)dataControls[focusIndex]).Text;

			// Returns null only when the keyboard dialog cannot be created; a cancelled dialog
			// returns the original text.
			string resultString = showKeyboard(inThisValue, currentNode);

			if (resultString != null)
			{
				((System.Windows.Forms.TextBox)dataControls[focusIndex]).Text = resultString;
			}

			// whichever changes the value, the formUpdated flag is set true except press escape key.
			if (resultString != null && !resultString.Equals(inThisValue))
			{
				// A cancelled dialog or one that returns identical text leaves the flag unchanged.
				formUpdated = true;
			}
		}

		#region Textbox Enter Event
		/// <summary>
		/// Set the focus position, but do not process the data here.
		/// </summary>
		private void data0_Enter(object sender, EventArgs e)
		{
			// Each Enter handler records its slot, moves the arrow and snapshots the text for the
			// matching Leave handler to compare against.
			focusIndex = 0;
			PositionFocusArrow(data0);
			enterVal0 = data0.Text;
		}

		private void data1_Enter(object sender, EventArgs e)
		{
			focusIndex = 1;
			PositionFocusArrow(data1);
			enterVal1 = data1.Text;
		}

		private void data2_Enter(object sender, EventArgs e)
		{
			focusIndex = 2;
			PositionFocusArrow(data2);
			enterVal2 = data2.Text;
		}

		private void data3_Enter(object sender, EventArgs e)
		{
			focusIndex = 3;
			PositionFocusArrow(data3);
			enterVal3 = data3.Text;
		}

		private void data4_Enter(object sender, EventArgs e)
		{
			focusIndex = 4;
			PositionFocusArrow(data4);
			enterVal4 = data4.Text;
		}

		private void data5_Enter(object sender, EventArgs e)
		{
			focusIndex = 5;
			PositionFocusArrow(data5);
			enterVal5 = data5.Text;
		}

		private void data6_Enter(object sender, EventArgs e)
		{
			focusIndex = 6;
			PositionFocusArrow(data6);
			enterVal6 = data6.Text;
		}

		private void data7_Enter(object sender, EventArgs e)
		{
			focusIndex = 7;
			PositionFocusArrow(data7);
			enterVal7 = data7.Text;
		}

		private void data8_Enter(object sender, EventArgs e)
		{
			focusIndex = 8;
			PositionFocusArrow(data8);
			enterVal8 = data8.Text;
		}

		private void data9_Enter(object sender, EventArgs e)
		{
			focusIndex = 9;
			PositionFocusArrow(data9);
			enterVal9 = data9.Text;
		}

		private void data10_Enter(object sender, EventArgs e)
		{
			focusIndex = 10;
			PositionFocusArrow(data10);
			enterVal10 = data10.Text;
		}

		#endregion

		#region Textbox Leave Event
		/// <summary>
		/// Set the form updated flag, but do not save the data here.
		/// </summary>
		private void data0_Leave(object sender, EventArgs e)
		{
			// Each Leave handler marks the form changed if the text differs from the snapshot
			// taken on Enter; it does not save anything.
			if (!enterVal0.Equals(data0.Text))
			{
				formUpdated = true;
			}
		}

		private void data1_Leave(object sender, EventArgs e)
		{
			if (!enterVal1.Equals(data1.Text))
			{
				formUpdated = true;
			}
		}

		private void data2_Leave(object sender, EventArgs e)
		{
			if (!enterVal2.Equals(data2.Text))
			{
				formUpdated = true;
			}
		}

		private void data3_Leave(object sender, EventArgs e)
		{
			if (!enterVal3.Equals(data3.Text))
			{
				formUpdated = true;
			}
		}

		private void data4_Leave(object sender, EventArgs e)
		{
			if (!enterVal4.Equals(data4.Text))
			{
				formUpdated = true;
			}
		}

		private void data5_Leave(object sender, EventArgs e)
		{
			if (!enterVal5.Equals(data5.Text))
			{
				formUpdated = true;
			}
		}

		private void data6_Leave(object sender, EventArgs e)
		{
			if (!enterVal6.Equals(data6.Text))
			{
				formUpdated = true;
			}
		}

		private void data7_Leave(object sender, EventArgs e)
		{
			if (!enterVal7.Equals(data7.Text))
			{
				formUpdated = true;
			}
		}

		private void data8_Leave(object sender, EventArgs e)
		{
			if (!enterVal8.Equals(data8.Text))
			{
				formUpdated = true;
			}
		}

		private void data9_Leave(object sender, EventArgs e)
		{
			if (!enterVal9.Equals(data9.Text))
			{
				formUpdated = true;
			}
		}

		private void data10_Leave(object sender, EventArgs e)
		{
			if (!enterVal10.Equals(data10.Text))
			{
				formUpdated = true;
			}
		}

		#endregion
		#endregion

		#region Miscellaneous functions

		private void PositionFocusArrow(System.Windows.Forms.TextBox textbox)
		{
			// Centres the arrow vertically on the box and puts it 3 pixels to its left; with the
			// designer sizes for data0, top is 138 + 17 - 21 = 134 and left is 127 - 20 - 3 = 104.
			focusArrow.Top = textbox.Top + textbox.Height / 2 - focusArrow.Size.Height / 2;
			focusArrow.Left = textbox.Left - focusArrow.Width - 3;
		}

		/// <summary>
		/// Handle the TAB key only if in the 11 fields
		/// </summary>
		private void Handle_KeyUp(object sender, KeyEventArgs e)
		{
			// Tab cycles only through the visible boxes on this page and marks the key handled so
			// the default focus change does not also run.
			Keys keyCode = e.KeyCode;
			if (keyCode == Keys.Tab)
			{
				if (! e.Shift)
				{
					// Moves forward when the next box exists and is visible; otherwise it wraps to
					// slot 0. Hidden boxes always come after the last visible one.
					if (focusIndex < dataControls.Count - 1 && ((System.Windows.Forms.TextBox)dataControls[focusIndex+1]).Visible)
						((System.Windows.Forms.TextBox)dataControls[focusIndex+1]).Focus();
					else
						((System.Windows.Forms.TextBox)dataControls[0]).Focus();
				}
				else
				{
					// The box before a visible box is always visible, because RefreshCurrentPage
					// hides only trailing slots.
					if (focusIndex > 0)
						((System.Windows.Forms.TextBox)dataControls[focusIndex-1]).Focus();
					else
					{
						// Shift+Tab on slot 0 scans down from slot 10 for the last visible box,
						// e.g. a 3-item page stops at slot 2; if none is found it stops at slot 0.
						int i = dataControls.Count - 1;
						for (; i > 0; i--)
						{
							if (((System.Windows.Forms.TextBox)dataControls[i]).Visible)
								break;
						}
						((System.Windows.Forms.TextBox)dataControls[i]).Focus();
					}
				}
				e.Handled = true;
			}
		}

		/// <summary>
		/// Save the currently displayed values to the Value of the node.
		/// </summary>
		private void SaveScreenToNodes()
		{
			// Covers only the slots filled on this page, so hidden boxes never overwrite
			// definitions.
			for (int i = 0; i < HowManyOnThisPage(); i++)
			{
				int index = currentPage * perPage + i;
				RetailerSettings.RetailerSettingsDefinition currentNode = _retailerSettingsList[index];
				string inThisValue = ((System.Windows.Forms.TextBox)dataControls[i]).Text;
				// The screen text always becomes CurrentValue; nothing is written to
				// RetailerSettings.Value here.
				_retailerSettingsList[index].CurrentValue = inThisValue;

				if (!(currentNode.KeyValue.Equals(inThisValue)))
				{
					// Points the shared RetailerSettings.CurrentKeyName at any definition whose
					// text differs from its KeyValue; when several differ, the last one on the
					// page wins.
					RetailerSettings.CurrentKeyName = currentNode.KeyName;
				}
			}
		}

		private bool ValidateAllData()
		{
			bool allValid = true;


			// With RBMHelper.IsLicensed true and required fields not all filled, this fails at
			// once with its own message key before any per-definition check.
			if (!(Velneto.PM.AppObjects.RetailerSettings.RequiredFieldsFilledIn()) && RBMHelper.IsLicensed())
			{
				currentError = "RBM_DATA_INCONSISTANCY_ALERT_SHORT";
				return allValid = false;
			}

			// Checks definitions in list order; after the first failure the rest are skipped, so
			// currentError and CurrentKeyName stay on the failing definition.
			for (int i = 0; i < _retailerSettingsList.Length; i++)
			{
				if (allValid)
				{
					RetailerSettings.RetailerSettingsDefinition currentNode = _retailerSettingsList[i];
					RetailerSettings.CurrentKeyName = currentNode.KeyName;
					if (!MyController.isValid(currentNode.CurrentValue, currentNode))
					{
						// The failing definition supplies its own error key for PopUpError.
						currentError = currentNode.ValidateError;
						allValid = false;
					}
				}

			}
			return allValid;
		}

		/// <summary>
		/// Gets called when the data is not valid, pop up an Alert screen.
		/// </summary>
		private void PopUpError()
		{
			KioskMessageBox messageBox = new KioskMessageBox();
			messageBox.TextColor = Color.White;
			messageBox.LabelDatabaseKeys = "Common.OK";
			messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
			// Falls back to a general message key when no specific error was recorded.
			if (currentError == null || currentError.Equals(""))
			{
				currentError = "Validate.GeneralError";
			}

			messageBox.MessageDatabaseKey = currentError;
			messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
			// Modal, so HandleAction does not return until the user dismisses the alert.
			messageBox.ShowDialog();
		}

		/// <summary>
		/// Saves every value and lets the controller post-process each of them.		
		/// </summary>
		private void SaveAllData()
		{
			// For each definition, CurrentKeyName is pointed at it before its CurrentValue is
			// assigned to RetailerSettings.Value and the controller post-processes it.
			for (int i = 0; i < _retailerSettingsList.Length; i++)
			{
				RetailerSettings.RetailerSettingsDefinition currentNode = _retailerSettingsList[i];
				RetailerSettings.CurrentKeyName = currentNode.KeyName;
				RetailerSettings.Value = currentNode.CurrentValue;
				MyController.postProcess(currentNode.CurrentValue, currentNode);
			}
			// Runs once, after every definition has been written and post-processed.
			MyController.finalPostProcess();
		}

		/// <summary>
		/// This method displays current page data on the the screen or hide the data if the
		/// text box is out of range. 
		/// 
		/// </summary>
		private void RefreshCurrentPage()
		{
			// Slots at or beyond the page's item count are hidden; the rest show the matching
			// definition.
			int numOnThisPage = HowManyOnThisPage();
			for (int i = 0; i < perPage; i++)
			{
				if (i >= numOnThisPage)
				{
					((System.Windows.Forms.TextBox)dataControls[i]).Visible = false;
					((TransparentLabel)labelControls[i]).Visible = false;
				}
				else
				{
					int index = currentPage * perPage + i;
					RetailerSettings.RetailerSettingsDefinition currentNode = _retailerSettingsList[index];
					string textI = databaseAccessor.GetTextString(currentNode.DatabaseKey);
					// Required definitions get the database's required marker appended to their
					// label text.
					if (currentNode.Required)
						textI += databaseAccessor.GetTextString("Retailer.RequiredCharacter");
					((TransparentLabel)labelControls[i]).Visible = true;
					((TransparentLabel)labelControls[i]).TextDatabaseKey = textI;
					((System.Windows.Forms.TextBox)dataControls[i]).Visible = true;
					((System.Windows.Forms.TextBox)dataControls[i]).Text = currentNode.CurrentValue;
					((System.Windows.Forms.TextBox)dataControls[i]).MaxLength = currentNode.MaxLength;
				}
			}
		}

		/// <summary>
		/// Enable or Disable the Up or Down Nav button
		/// </summary>
		private void RefreshPageNavButtons()
		{
			// Both start enabled and are then disabled at the ends; with a single page both end up
			// disabled.
			retailerinfoUpButton.Enabled = true;
			retailerinfoDownButton.Enabled = true;
			if (currentPage == 0)
			{
				retailerinfoUpButton.Enabled = false;
			}
			if (currentPage == totalPages - 1)
			{
				retailerinfoDownButton.Enabled = false;
			}
		}

		/// <summary>
		/// This method is a helper function to tell us how many data boxes 
		/// to display in current page.
		/// </summary>
		/// <returns></returns>
		private int HowManyOnThisPage()
		{
			// Every page but the last is full. On the last page the remainder is used, e.g. 25
			// nodes gives 25 % 11 = 3, while 22 gives 0, corrected to 11. With no nodes the result
			// stays 0 and every slot is hidden.
			int numOnThisPage = perPage;
			if (currentPage == totalPages - 1)
			{
				numOnThisPage = totalNodes % perPage;
				if (numOnThisPage == 0 && totalNodes != 0)
				{
					numOnThisPage = perPage;
				}
			}
			return numOnThisPage;
		}
		#endregion

		#region Keyboard Implementation
		/// <summary>
		///  Displays the keyboard dialog for editing the given value of the node.
		/// </summary>

		protected string showKeyboard(string inString, RetailerSettings.RetailerSettingsDefinition node)
		{
			// The keyboard is limited to the definition's MaxLength, the same limit
			// RefreshCurrentPage puts on the text box.
			int maxLength = node.MaxLength;

			// The Required flag is passed to the keyboard as its text-required setting.
			bool allowNull = node.Required;

			Velneto.PM.Views.Keyboards.IKeyboard keyboard = null;
			string retValue = null;

			DialogResult answer;

			//get the keyboard dialog

			try
			{
				keyboard = Velneto.PM.Views.Keyboards.KeyboardFactory.getKeyboardDialog();
			}
			catch (Exception e)
			{
				logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
				// Returning null here tells keyboardButton_Click to leave the box and formUpdated
				// unchanged.
				return null;
			}

			//set its lock state
			keyboard.setTextRequired(allowNull);

			//enter multi line numbers
			keyboard.setNumberOfLines(1);

			//enter max length
			keyboard.setMaxLineLength(maxLength);

			//put in an empty line first
			keyboard.setLineText(1, "");

			//put in the line that we want to appear
			keyboard.setLineText(2, inString);

			//put in another empty line below it
			keyboard.setLineText(3, "");

			//set the proper audio tag
			keyboard.setAudioTag(null);

			//call the dialog and get the return value

			try
			{
				answer = keyboard.doTheDialog(this);
			}
			catch (Exception e)
			{
				logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
				// A dialog exception is treated as Abort, so the original text is returned below.
				answer = DialogResult.Abort;
			}


			//if the entry was cancelled, quit
			retValue = inString;
			if (answer == DialogResult.OK)
			{
				retValue = keyboard.getLineText(2);
			}

			MyController.isValid(retValue, node);

			return retValue;
		}
		#endregion

		#endregion
	}

}
