/*
 * A kiosk setup screen where an operator pages through product bundles from a controller. For each
 * bundle the operator can edit its name, enabled flag, first quantity and two
 * product-and-destination choices, all held in memory. Pressing the action button writes the whole
 * list back through the controller. KioskViewActivated loads the bundle array and six parallel
 * string arrays, then ShowCurrentBundle redraws the widgets from mCurrentBundleIndex. The bundle
 * and product spin handlers change an index or the current BundleInfo and then call
 * ShowCurrentBundle again.
 */
namespace Velneto.PM.Views.Setup {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Microsoft.ApplicationBlocks.UIProcess;
	using Velneto.RetailPlatform.BusinessObjects;
	using Velneto.RetailPlatform.Device;
	using Velneto.RetailPlatform.Gui.WinForm;
	using Velneto.RetailPlatform.Logging;
	using Velneto.RetailPlatform.Media;
	using Velneto.PM.AppObjects;
	using Velneto.PM.Views.Keyboards;

	public class FormSetupDeals : Velneto.PM.GUIComponents.SetupKioskFormBase, IKioskViewTransition, IKioskActionSettings {

		private System.ComponentModel.Container components = null; // Required designer variable

		/// <summary>
		/// Created on first use by the Logger property.
		/// </summary>
		private LoggingHelper _logger;
		private ImageBox bigPlatform;
		private ImageToggleButton enableButton;
		private ImageButton prod1Up;
		private ImageButton prod1Down;
		private TextField prod1Name;
		private TransparentLabel andLabel;
		private ImageButton prod2Up;
		private ImageButton prod2Down;
		private TextField prod2Name;
		private TransparentLabel enableLabel;
		private ImageButton changeNameButton;
		private ImageButton qtyUp;
		private ImageButton qtyDown;
		private TransparentLabel changeNameLabel;
		private TransparentLabel qty2Label;
		private ImageButton dealDownButton;
		private ImageButton dealUpButton;
		private TextField dealName;
		private TextField qty1;
		/// <summary>
		/// Created once by MyController and reused on later reads.
		/// </summary>
		private DummyController _dummy;

		// keep track of bundles now so we can do multiple editing before saving
		protected BundleInfo[] mBundleList;
		/// <summary>
		/// Position in mBundleList of the bundle on screen; it stays in range because
		/// ShowCurrentBundle disables the bundle spin buttons at either end.
		/// </summary>
		protected int mCurrentBundleIndex;

		/// <summary>
		/// Slot 1 product codes; mDestination1List holds display formats with a {0} placeholder and
		/// mRealDest1List holds destination ids, all read with the same index, so the three arrays
		/// must be equally long.
		/// </summary>
		protected string[] mProduct1List;
		protected string[] mDestination1List;
		protected string[] mRealDest1List;
		/// <summary>
		/// Recomputed by FixProductWidgets on every ShowCurrentBundle, so it always points at the
		/// entry matching the current bundle's Product1 and Dest1.
		/// </summary>
		protected int mCurrentProduct1Index;

		protected string[] mProduct2List;
		protected string[] mDestination2List;
		protected string[] mRealDest2List;
		protected int mCurrentProduct2Index;

		#region Accessors

		/// <summary>
		/// Gives the dummy only when no controller is attached and DebugMode is set; otherwise it
		/// is the as-cast, which is null if Controller does not implement IController.
		/// </summary>
		private IController MyController {
			get {
				if ((Controller == null) && (DebugMode == true)) {
					if (_dummy == null) {
						_dummy = new DummyController(null);
					}
					return _dummy;
				}
				return Controller as IController;
			}
		}

		#endregion

		public FormSetupDeals(ViewSettings viewSettings) : base(viewSettings) {
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.bigPlatform = new ImageBox();
			this.enableButton = new ImageToggleButton();
			this.prod1Up = new ImageButton();
			this.prod1Down = new ImageButton();
			this.prod1Name = new TextField();
			this.andLabel = new TransparentLabel();
			this.prod2Up = new ImageButton();
			this.prod2Down = new ImageButton();
			this.prod2Name = new TextField();
			this.enableLabel = new TransparentLabel();
			this.changeNameButton = new ImageButton();
			this.qtyUp = new ImageButton();
			this.qtyDown = new ImageButton();
			this.changeNameLabel = new TransparentLabel();
			this.qty2Label = new TransparentLabel();
			this.dealDownButton = new ImageButton();
			this.dealUpButton = new ImageButton();
			this.dealName = new TextField();
			this.qty1 = new TextField();
			this.SuspendLayout();
			// 
			// bigPlatform
			// 
			this.bigPlatform.DatabaseKey = "Setup.Panel";
			this.bigPlatform.Location = new System.Drawing.Point(0, 81);
			this.bigPlatform.Name = "bigPlatform";
			this.bigPlatform.Size = new System.Drawing.Size(704, 679);
			this.bigPlatform.TabIndex = 44;
			// 
			// enableButton
			// 
			this.enableButton.Checked = false;
			this.enableButton.DatabaseKey = "Setup.CheckboxSmall";
			this.enableButton.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
			this.enableButton.Hilighted = false;
			this.enableButton.Location = new System.Drawing.Point(176, 216);
			this.enableButton.Name = "enableButton";
			this.enableButton.Size = new System.Drawing.Size(57, 57);
			this.enableButton.TabIndex = 49;
			this.enableButton.Text = "imageButton1";
			this.enableButton.TextAlignLocked = false;
			this.enableButton.TextColorKey = null;
			this.enableButton.TextDatabaseKey = null;
			this.enableButton.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
			this.enableButton.TextMargin = 0;
			this.enableButton.TextOpacity = 255;
			this.enableButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.enableButton.TextUseParentText = false;
			this.enableButton.Trimming = System.Drawing.StringTrimming.Word;
			this.enableButton.Click += new System.EventHandler(this.enableButton_Click);
			// 
			// prod1Up
			// 
			this.prod1Up.DatabaseKey = "IMAGECELL_SPIN_UP_BTN";
			this.prod1Up.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
			this.prod1Up.Hilighted = false;
			this.prod1Up.Location = new System.Drawing.Point(360, 328);
			this.prod1Up.Name = "prod1Up";
			this.prod1Up.Size = new System.Drawing.Size(67, 38);
			this.prod1Up.TabIndex = 55;
			this.prod1Up.TextAlignLocked = false;
			this.prod1Up.TextColorKey = null;
			this.prod1Up.TextDatabaseKey = null;
			this.prod1Up.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
			this.prod1Up.TextMargin = 0;
			this.prod1Up.TextOpacity = 255;
			this.prod1Up.TextTrimming = System.Drawing.StringTrimming.Word;
			this.prod1Up.TextUseParentText = false;
			this.prod1Up.Trimming = System.Drawing.StringTrimming.Word;
			this.prod1Up.Click += new System.EventHandler(this.prod1Up_Click);
			// 
			// prod1Down
			// 
			this.prod1Down.DatabaseKey = "IMAGECELL_SPIN_DOWN_BTN";
			this.prod1Down.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
			this.prod1Down.Hilighted = false;
			this.prod1Down.Location = new System.Drawing.Point(360, 368);
			this.prod1Down.Name = "prod1Down";
			this.prod1Down.Size = new System.Drawing.Size(67, 38);
			this.prod1Down.TabIndex = 56;
			this.prod1Down.TextAlignLocked = false;
			this.prod1Down.TextColorKey = null;
			this.prod1Down.TextDatabaseKey = null;
			this.prod1Down.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
			this.prod1Down.TextMargin = 0;
			this.prod1Down.TextOpacity = 255;
			this.prod1Down.TextTrimming = System.Drawing.StringTrimming.Word;
			this.prod1Down.TextUseParentText = false;
			this.prod1Down.Trimming = System.Drawing.StringTrimming.Word;
			this.prod1Down.Click += new System.EventHandler(this.prod1Down_Click);
			// 
			// prod1Name
			// 
			this.prod1Name.DatabaseKey = "Setup.LongTextField";
			this.prod1Name.ForeColor = System.Drawing.Color.White;
			this.prod1Name.Location = new System.Drawing.Point(168, 328);
			this.prod1Name.Name = "prod1Name";
			this.prod1Name.Size = new System.Drawing.Size(192, 80);
			this.prod1Name.TabIndex = 57;
			this.prod1Name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.prod1Name.TextAlignLocked = false;
			this.prod1Name.TextColorKey = null;
			this.prod1Name.Text = "4x6\" thermal print";
			this.prod1Name.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(20));
			this.prod1Name.TextMargin = 5;
			this.prod1Name.TextOpacity = 255;
			this.prod1Name.TextTrimming = System.Drawing.StringTrimming.Word;
			this.prod1Name.TextUseParentText = true;
			// 
			// andLabel
			// 
			this.andLabel.DatabaseKey = "FormSetupDeals.And";
			this.andLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.andLabel.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(27));
			this.andLabel.ForeColor = System.Drawing.Color.White;
			this.andLabel.Location = new System.Drawing.Point(472, 352);
			this.andLabel.Name = "andLabel";
			this.andLabel.Size = new System.Drawing.Size(56, 24);
			this.andLabel.TabIndex = 96;
			this.andLabel.Text = "transparentLabel2";
			this.andLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.andLabel.TextAlignLocked = false;
			this.andLabel.TextColorKey = null;
			this.andLabel.TextDatabaseKey = "FormSetupDeals.And";
			this.andLabel.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(27));
			this.andLabel.TextMargin = 0;
			this.andLabel.TextOpacity = 255;
			this.andLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.andLabel.TextUseParentText = true;
			this.andLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// prod2Up
			// 
			this.prod2Up.DatabaseKey = "IMAGECELL_SPIN_UP_BTN";
			this.prod2Up.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
			this.prod2Up.Hilighted = false;
			this.prod2Up.Location = new System.Drawing.Point(360, 448);
			this.prod2Up.Name = "prod2Up";
			this.prod2Up.Size = new System.Drawing.Size(67, 38);
			this.prod2Up.TabIndex = 58;
			this.prod2Up.TextAlignLocked = false;
			this.prod2Up.TextColorKey = null;
			this.prod2Up.TextDatabaseKey = null;
			this.prod2Up.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
			this.prod2Up.TextMargin = 0;
			this.prod2Up.TextOpacity = 255;
			this.prod2Up.TextTrimming = System.Drawing.StringTrimming.Word;
			this.prod2Up.TextUseParentText = false;
			this.prod2Up.Trimming = System.Drawing.StringTrimming.Word;
			this.prod2Up.Click += new System.EventHandler(this.prod2Up_Click);
			// 
			// prod2Down
			// 
			this.prod2Down.DatabaseKey = "IMAGECELL_SPIN_DOWN_BTN";
			this.prod2Down.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
			this.prod2Down.Hilighted = false;
			this.prod2Down.Location = new System.Drawing.Point(360, 488);
			this.prod2Down.Name = "prod2Down";
			this.prod2Down.Size = new System.Drawing.Size(67, 38);
			this.prod2Down.TabIndex = 59;
			this.prod2Down.TextAlignLocked = false;
			this.prod2Down.TextColorKey = null;
			this.prod2Down.TextDatabaseKey = null;
			this.prod2Down.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
			this.prod2Down.TextMargin = 0;
			this.prod2Down.TextOpacity = 255;
			this.prod2Down.TextTrimming = System.Drawing.StringTrimming.Word;
			this.prod2Down.TextUseParentText = false;
			this.prod2Down.Trimming = System.Drawing.StringTrimming.Word;
			this.prod2Down.Click += new System.EventHandler(this.prod2Down_Click);
			// 
			// prod2Name
			// 
			this.prod2Name.DatabaseKey = "Setup.LongTextField";
			this.prod2Name.ForeColor = System.Drawing.Color.White;
			this.prod2Name.Location = new System.Drawing.Point(168, 440);
			this.prod2Name.Name = "prod2Name";
			this.prod2Name.Size = new System.Drawing.Size(192, 80);
			this.prod2Name.TabIndex = 60;
			this.prod2Name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.prod2Name.TextAlignLocked = false;
			this.prod2Name.TextColorKey = null;
			this.prod2Name.Text = "VELNETO Picture CD";
			this.prod2Name.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(20));
			this.prod2Name.TextMargin = 5;
			this.prod2Name.TextOpacity = 255;
			this.prod2Name.TextTrimming = System.Drawing.StringTrimming.Word;
			this.prod2Name.TextUseParentText = true;
			// 
			// enableLabel
			// 
			this.enableLabel.DatabaseKey = "FormSetupDeals.Enable";
			this.enableLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.enableLabel.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(27));
			this.enableLabel.ForeColor = System.Drawing.Color.White;
			this.enableLabel.Location = new System.Drawing.Point(248, 224);
			this.enableLabel.Name = "enableLabel";
			this.enableLabel.Size = new System.Drawing.Size(168, 40);
			this.enableLabel.TabIndex = 97;
			this.enableLabel.Text = "transparentLabel1";
			this.enableLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.enableLabel.TextAlignLocked = false;
			this.enableLabel.TextColorKey = null;
			this.enableLabel.TextDatabaseKey = "FormSetupDeals.Enable";
			this.enableLabel.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(27));
			this.enableLabel.TextMargin = 0;
			this.enableLabel.TextOpacity = 255;
			this.enableLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.enableLabel.TextUseParentText = true;
			this.enableLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// changeNameButton
			// 
			this.changeNameButton.DatabaseKey = "TED.Button";
			this.changeNameButton.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
			this.changeNameButton.Hilighted = false;
			this.changeNameButton.Location = new System.Drawing.Point(568, 112);
			this.changeNameButton.Name = "changeNameButton";
			this.changeNameButton.Size = new System.Drawing.Size(79, 79);
			this.changeNameButton.TabIndex = 51;
			this.changeNameButton.Text = "imageButton1";
			this.changeNameButton.TextAlignLocked = false;
			this.changeNameButton.TextColorKey = null;
			this.changeNameButton.TextDatabaseKey = null;
			this.changeNameButton.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
			this.changeNameButton.TextMargin = 0;
			this.changeNameButton.TextOpacity = 255;
			this.changeNameButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.changeNameButton.TextUseParentText = false;
			this.changeNameButton.Trimming = System.Drawing.StringTrimming.Word;
			this.changeNameButton.Click += new System.EventHandler(this.changeNameButton_Click);
			// 
			// qtyUp
			// 
			this.qtyUp.AutoClickEnabled = true;
			this.qtyUp.AutoClicksPerSecond = 10F;
			this.qtyUp.DatabaseKey = "IMAGECELL_SPIN_UP_BTN";
			this.qtyUp.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
			this.qtyUp.Hilighted = false;
			this.qtyUp.Location = new System.Drawing.Point(80, 304);
			this.qtyUp.Name = "qtyUp";
			this.qtyUp.Size = new System.Drawing.Size(67, 38);
			this.qtyUp.TabIndex = 53;
			this.qtyUp.TextAlignLocked = false;
			this.qtyUp.TextColorKey = null;
			this.qtyUp.TextDatabaseKey = null;
			this.qtyUp.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
			this.qtyUp.TextMargin = 0;
			this.qtyUp.TextOpacity = 255;
			this.qtyUp.TextTrimming = System.Drawing.StringTrimming.Word;
			this.qtyUp.TextUseParentText = false;
			this.qtyUp.Trimming = System.Drawing.StringTrimming.Word;
			this.qtyUp.Click += new System.EventHandler(this.qtyUp_Click);
			this.qtyUp.AutoClick += new System.EventHandler(this.qtyUp_Click);
			// 
			// qtyDown
			// 
			this.qtyDown.AutoClickEnabled = true;
			this.qtyDown.AutoClicksPerSecond = 10F;
			this.qtyDown.DatabaseKey = "IMAGECELL_SPIN_DOWN_BTN";
			this.qtyDown.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
			this.qtyDown.Hilighted = false;
			this.qtyDown.Location = new System.Drawing.Point(80, 384);
			this.qtyDown.Name = "qtyDown";
			this.qtyDown.Size = new System.Drawing.Size(67, 38);
			this.qtyDown.TabIndex = 54;
			this.qtyDown.TextAlignLocked = false;
			this.qtyDown.TextColorKey = null;
			this.qtyDown.TextDatabaseKey = null;
			this.qtyDown.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
			this.qtyDown.TextMargin = 0;
			this.qtyDown.TextOpacity = 255;
			this.qtyDown.TextTrimming = System.Drawing.StringTrimming.Word;
			this.qtyDown.TextUseParentText = false;
			this.qtyDown.Trimming = System.Drawing.StringTrimming.Word;
			this.qtyDown.Click += new System.EventHandler(this.qtyDown_Click);
			this.qtyDown.AutoClick += new System.EventHandler(this.qtyDown_Click);
			// 
			// changeNameLabel
			// 
			this.changeNameLabel.DatabaseKey = "FormSetupDeals.ChangeName";
			this.changeNameLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.changeNameLabel.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(19));
			this.changeNameLabel.ForeColor = System.Drawing.Color.White;
			this.changeNameLabel.Location = new System.Drawing.Point(536, 192);
			this.changeNameLabel.Name = "changeNameLabel";
			this.changeNameLabel.Size = new System.Drawing.Size(136, 48);
			this.changeNameLabel.TabIndex = 99;
			this.changeNameLabel.Text = "transparentLabel3";
			this.changeNameLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.changeNameLabel.TextAlignLocked = false;
			this.changeNameLabel.TextColorKey = null;
			this.changeNameLabel.TextDatabaseKey = "FormSetupDeals.ChangeName";
			this.changeNameLabel.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(19));
			this.changeNameLabel.TextMargin = 0;
			this.changeNameLabel.TextOpacity = 255;
			this.changeNameLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.changeNameLabel.TextUseParentText = true;
			this.changeNameLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// qty2Label
			// 
			this.qty2Label.DatabaseKey = "1";
			this.qty2Label.Font = new System.Drawing.Font("Arial", 10F);
			this.qty2Label.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(21));
			this.qty2Label.ForeColor = System.Drawing.Color.White;
			this.qty2Label.Location = new System.Drawing.Point(72, 464);
			this.qty2Label.Name = "qty2Label";
			this.qty2Label.Size = new System.Drawing.Size(75, 40);
			this.qty2Label.TabIndex = 101;
			this.qty2Label.Text = "transparentLabel1";
			this.qty2Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.qty2Label.TextAlignLocked = false;
			this.qty2Label.TextColorKey = null;
			this.qty2Label.TextDatabaseKey = "1";
			this.qty2Label.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(21));
			this.qty2Label.TextMargin = 0;
			this.qty2Label.TextOpacity = 255;
			this.qty2Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this.qty2Label.TextUseParentText = true;
			this.qty2Label.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// dealDownButton
			// 
			this.dealDownButton.DatabaseKey = "IMAGECELL_SPIN_DOWN_BTN";
			this.dealDownButton.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
			this.dealDownButton.Hilighted = false;
			this.dealDownButton.Location = new System.Drawing.Point(40, 152);
			this.dealDownButton.Name = "dealDownButton";
			this.dealDownButton.Size = new System.Drawing.Size(67, 38);
			this.dealDownButton.TabIndex = 113;
			this.dealDownButton.TextAlignLocked = false;
			this.dealDownButton.TextColorKey = null;
			this.dealDownButton.TextDatabaseKey = null;
			this.dealDownButton.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
			this.dealDownButton.TextMargin = 0;
			this.dealDownButton.TextOpacity = 255;
			this.dealDownButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.dealDownButton.TextUseParentText = false;
			this.dealDownButton.Trimming = System.Drawing.StringTrimming.Word;
			this.dealDownButton.Click += new System.EventHandler(this.dealDownButton_Click);
			// 
			// dealUpButton
			// 
			this.dealUpButton.DatabaseKey = "IMAGECELL_SPIN_UP_BTN";
			this.dealUpButton.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
			this.dealUpButton.Hilighted = false;
			this.dealUpButton.Location = new System.Drawing.Point(40, 112);
			this.dealUpButton.Name = "dealUpButton";
			this.dealUpButton.Size = new System.Drawing.Size(67, 38);
			this.dealUpButton.TabIndex = 112;
			this.dealUpButton.TextAlignLocked = false;
			this.dealUpButton.TextColorKey = null;
			this.dealUpButton.TextDatabaseKey = null;
			this.dealUpButton.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
			this.dealUpButton.TextMargin = 0;
			this.dealUpButton.TextOpacity = 255;
			this.dealUpButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.dealUpButton.TextUseParentText = false;
			this.dealUpButton.Trimming = System.Drawing.StringTrimming.Word;
			this.dealUpButton.Click += new System.EventHandler(this.dealUpButton_Click);
			// 
			// dealName
			// 
			this.dealName.DatabaseKey = "Setup.LongTextField";
			this.dealName.ForeColor = System.Drawing.Color.White;
			this.dealName.Location = new System.Drawing.Point(144, 128);
			this.dealName.Name = "dealName";
			this.dealName.Size = new System.Drawing.Size(344, 40);
			this.dealName.TabIndex = 114;
			this.dealName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.dealName.TextAlignLocked = false;
			this.dealName.TextColorKey = null;
			this.dealName.Text = "Product Bundle #1";
			this.dealName.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(20));
			this.dealName.TextMargin = 5;
			this.dealName.TextOpacity = 255;
			this.dealName.TextTrimming = System.Drawing.StringTrimming.Word;
			this.dealName.TextUseParentText = true;
			// 
			// qty1
			// 
			this.qty1.DatabaseKey = "Setup.LongTextField";
			this.qty1.ForeColor = System.Drawing.Color.White;
			this.qty1.Location = new System.Drawing.Point(73, 340);
			this.qty1.Name = "qty1";
			this.qty1.Size = new System.Drawing.Size(80, 40);
			this.qty1.TabIndex = 115;
			this.qty1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.qty1.TextAlignLocked = false;
			this.qty1.TextColorKey = null;
			this.qty1.Text = "25";
			this.qty1.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(20));
			this.qty1.TextMargin = 0;
			this.qty1.TextOpacity = 255;
			this.qty1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.qty1.TextUseParentText = true;
			// 
			// FormSetupDeals
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.qty1);
			this.Controls.Add(this.dealName);
			this.Controls.Add(this.dealDownButton);
			this.Controls.Add(this.dealUpButton);
			this.Controls.Add(this.qty2Label);
			this.Controls.Add(this.changeNameLabel);
			this.Controls.Add(this.qtyDown);
			this.Controls.Add(this.qtyUp);
			this.Controls.Add(this.changeNameButton);
			this.Controls.Add(this.enableLabel);
			this.Controls.Add(this.prod2Name);
			this.Controls.Add(this.prod2Down);
			this.Controls.Add(this.prod2Up);
			this.Controls.Add(this.andLabel);
			this.Controls.Add(this.prod1Name);
			this.Controls.Add(this.prod1Down);
			this.Controls.Add(this.prod1Up);
			this.Controls.Add(this.enableButton);
			this.Controls.Add(this.bigPlatform);
			this.MessageTextKey = "FormSetupDeals.Message";
			this.Name = "FormSetupDeals";
			this.ShowInTaskbar = false;
			this.Text = "FormSetupDeals";
			this.Controls.SetChildIndex(this.bigPlatform, 0);
			this.Controls.SetChildIndex(this.enableButton, 0);
			this.Controls.SetChildIndex(this.prod1Up, 0);
			this.Controls.SetChildIndex(this.prod1Down, 0);
			this.Controls.SetChildIndex(this.prod1Name, 0);
			this.Controls.SetChildIndex(this.andLabel, 0);
			this.Controls.SetChildIndex(this.prod2Up, 0);
			this.Controls.SetChildIndex(this.prod2Down, 0);
			this.Controls.SetChildIndex(this.prod2Name, 0);
			this.Controls.SetChildIndex(this.enableLabel, 0);
			this.Controls.SetChildIndex(this.changeNameButton, 0);
			this.Controls.SetChildIndex(this.qtyUp, 0);
			this.Controls.SetChildIndex(this.qtyDown, 0);
			this.Controls.SetChildIndex(this.changeNameLabel, 0);
			this.Controls.SetChildIndex(this.qty2Label, 0);
			this.Controls.SetChildIndex(this.dealUpButton, 0);
			this.Controls.SetChildIndex(this.dealDownButton, 0);
			this.Controls.SetChildIndex(this.dealName, 0);
			this.Controls.SetChildIndex(this.qty1, 0);
			this.ResumeLayout(false);
		}
		#endregion

		#region IKioskViewTransition Members

		public void KioskViewActivated() {
			MyController.EnteringForm();

			mBundleList = MyController.LoadProductBundles();

			mProduct1List = MyController.LoadProduct1List();
			mProduct2List = MyController.LoadProduct2List();
			mDestination1List = MyController.LoadDestination1List();
			mDestination2List = MyController.LoadDestination2List();
			mRealDest1List = MyController.LoadRealDest1List();
			mRealDest2List = MyController.LoadRealDest2List();
			// Every activation reloads the list from the controller and starts at the first
			// bundle, so edits not saved through HandleAction are dropped.
			mCurrentBundleIndex = 0;

			// FixProductWidgets reads prodlist[0] without a length check, so empty product lists
			// must end the screen here with an alert and a step back.
			if ((mProduct1List == null) || (mProduct1List.Length == 0) || (mProduct2List == null) || (mProduct2List.Length == 0)) {
				Logger.LogErr("product1list {0} items, product2list {1} items", (mProduct1List == null) ? 0 : mProduct1List.Length, (mProduct2List == null) ? 0 : mProduct2List.Length);

				Velneto.RetailPlatform.Gui.WPF.KioskMessageWindowXL messageWindow = new Velneto.RetailPlatform.Gui.WPF.KioskMessageWindowXL();
				messageWindow.LabelDatabaseKeys = "Common.OK";
				messageWindow.ButtonDatabaseKeys = "Dialog.Button.OK";
				messageWindow.MessageDatabaseKey = "FormSetupDeals.NoBundles";
				messageWindow.BackgroundDatabaseKey = "Dialog.Background.Alert";
				messageWindow.ShowDialog();

				HandlePrevious();
				return;
			}

			ShowCurrentBundle();

		}

		/// <summary>
		/// Reads the bundle at mCurrentBundleIndex and rewrites every widget from it; product
		/// indexes are resolved first because the spin buttons and name texts depend on them.
		/// </summary>
		private void ShowCurrentBundle() {
			BundleInfo bundle = this.mBundleList[this.mCurrentBundleIndex];
			this.dealName.Text = bundle.BundleName;
			this.enableButton.Checked = bundle.Enabled;
			this.qty1.Text = bundle.Quantity1.ToString();

			// May replace a product and destination that match no list entry with the first entry;
			// the label text it sets is overwritten further down.
			FixProductWidgets(ref bundle.Product1, ref bundle.Dest1, this.mProduct1List, this.mRealDest1List, this.prod1Name, this.prod1Up, this.prod1Down, ref this.mCurrentProduct1Index);
			FixProductWidgets(ref bundle.Product2, ref bundle.Dest2, this.mProduct2List, this.mRealDest2List, this.prod2Name, this.prod2Up, this.prod2Down, ref this.mCurrentProduct2Index);
			FixQuantityButtons(bundle.Quantity1, this.qtyUp, this.qtyDown);

			// Disabling at the ends is what keeps the bundle spin handlers from stepping the index
			// outside the array.
			this.dealUpButton.Enabled = (this.mCurrentBundleIndex > 0);
			this.dealDownButton.Enabled = (this.mCurrentBundleIndex < (this.mBundleList.Length - 1));

			// Keeps each destination in step with the matched product index.
			bundle.Dest1 = this.mRealDest1List[this.mCurrentProduct1Index];
			bundle.Dest2 = this.mRealDest2List[this.mCurrentProduct2Index];
			IMediaSupport media = MediaSupport.Instance;
			// Fills the display format's {0} with the localized product text; with the dummy data,
			// index 0 uses "thermal {0}" together with the text looked up for the key derived from
			// "4x6".
			string temp = media.GetTextStringSubst(this.mDestination1List[this.mCurrentProduct1Index],
				new string[1] { media.GetTextString(media.GetMetricOrEnglishKey(bundle.Product1)) }
			);
			this.prod1Name.Text = temp;
			temp = media.GetTextStringSubst(this.mDestination2List[this.mCurrentProduct2Index],
				new string[1] { media.GetTextString(media.GetMetricOrEnglishKey(bundle.Product2)) }
			);
			this.prod2Name.Text = temp;
		}

		/// <summary>
		/// Linear search for the first entry whose product and real destination both match. With
		/// the dummy slot 2 lists, "Picture CD" with "localcd" matches index 1, which enables up
		/// and disables down. When nothing matches, the index and values fall back to entry 0.
		/// </summary>
		private void FixProductWidgets(ref string prodid, ref string dest, string[] prodlist, string[] realdestlist, TextField label, ImageButton upBtn, ImageButton downBtn, ref int currprodindex) {
			bool found = false;
			currprodindex = 0;
			while (currprodindex < prodlist.Length) {
				if ((prodlist[currprodindex] == prodid) && (realdestlist[currprodindex] == dest)) {
					found = true;
					break;
				}
				currprodindex++;
			}

			if (!found) {
				currprodindex = 0;
				label.Text = prodlist[0];
				prodid = prodlist[0];
				dest = realdestlist[0];
			}

			// A single choice cannot be spun, so both arrows are hidden and their enabled state is
			// left alone.
			if (prodlist.Length < 2) {
				upBtn.Visible = false;
				downBtn.Visible = false;
				return;
			}

			upBtn.Enabled = (currprodindex > 0);
			downBtn.Enabled = (currprodindex < (prodlist.Length -1));
		}

		/// <summary>
		/// Keeps quantity within 1 to Quantity1Max; with the dummy maximum of 999, a quantity of 1
		/// disables down and 999 disables up.
		/// </summary>
		private void FixQuantityButtons(int qty, Velneto.RetailPlatform.Gui.WinForm.ImageButton upBtn, Velneto.RetailPlatform.Gui.WinForm.ImageButton downBtn) {
			downBtn.Enabled = (qty > 1);
			upBtn.Enabled = (qty < this.MyController.Quantity1Max);
		}

		/// <summary>
		/// "Up" moves toward index 0 in the bundle list.
		/// </summary>
		private void dealUpButton_Click(object sender, EventArgs e) {
			this.mCurrentBundleIndex--;
			ShowCurrentBundle();
		}

		private void dealDownButton_Click(object sender, EventArgs e) {
			this.mCurrentBundleIndex++;
			ShowCurrentBundle();
		}

		private void changeNameButton_Click(object sender, EventArgs e) {
			IKeyboard keyboardDialog = null;
			try {
				keyboardDialog = KeyboardFactory.getKeyboardDialog();
			}
			catch (Exception ex) {
				Logger.LogErr("Couldn't get keyboard dialog: {0}", ex.Message);
				return;
			}

			keyboardDialog.setTextRequired(true);
			keyboardDialog.setNumberOfLines(1);
			keyboardDialog.setMaxLineLength(this.MyController.MaxNameLength);
			keyboardDialog.setLineText(1, "");
			keyboardDialog.setLineText(2, this.mBundleList[this.mCurrentBundleIndex].BundleName);
			keyboardDialog.setLineText(3, "");
			keyboardDialog.setAudioTag(null);

			DialogResult result;
			try {
				result = keyboardDialog.doTheDialog(this);
				if (result == DialogResult.OK) {
					this.mBundleList[this.mCurrentBundleIndex].BundleName = keyboardDialog.getLineText(2);
					this.dealName.Text = this.mBundleList[this.mCurrentBundleIndex].BundleName;
				}
			} catch (Exception ex) {
				Logger.LogErr("Failed in doTheDialog: {0}", ex.Message);
				result = DialogResult.Abort;
			}
		}

		/// <summary>
		/// Stores the toggle state in the in-memory bundle; nothing is saved until HandleAction.
		/// </summary>
		private void enableButton_Click(object sender, EventArgs e) {
			this.mBundleList[this.mCurrentBundleIndex].Enabled = this.enableButton.Checked;
		}
		/// <summary>
		/// Also runs on AutoClick at 10 per second while held, and does no bounds check of its own,
		/// so it relies on FixQuantityButtons disabling the button at the limit.
		/// </summary>
		private void qtyUp_Click(object sender, EventArgs e) {
			this.mBundleList[this.mCurrentBundleIndex].Quantity1++;
			this.qty1.Text = this.mBundleList[this.mCurrentBundleIndex].Quantity1.ToString();
			FixQuantityButtons(this.mBundleList[this.mCurrentBundleIndex].Quantity1, this.qtyUp, this.qtyDown);
		}

		private void qtyDown_Click(object sender, EventArgs e) {
			this.mBundleList[this.mCurrentBundleIndex].Quantity1--;
			this.qty1.Text = this.mBundleList[this.mCurrentBundleIndex].Quantity1.ToString();
			FixQuantityButtons(this.mBundleList[this.mCurrentBundleIndex].Quantity1, this.qtyUp, this.qtyDown);
		}

		/// <summary>
		/// Pre-decrements the index so the new product and its destination come from the same
		/// entry; FixProductWidgets disabled this button at index 0.
		/// </summary>
		private void prod1Up_Click(object sender, EventArgs e) {
			this.mBundleList[this.mCurrentBundleIndex].Product1 = this.mProduct1List[--this.mCurrentProduct1Index];
			this.mBundleList[this.mCurrentBundleIndex].Dest1 = this.mRealDest1List[this.mCurrentProduct1Index];
			ShowCurrentBundle();
		}

		/// <summary>
		/// Pre-increments, mirroring prod1Up_Click; the button is disabled at the last entry.
		/// </summary>
		private void prod1Down_Click(object sender, EventArgs e) {
			this.mBundleList[this.mCurrentBundleIndex].Product1 = this.mProduct1List[++this.mCurrentProduct1Index];
			this.mBundleList[this.mCurrentBundleIndex].Dest1 = this.mRealDest1List[this.mCurrentProduct1Index];
			ShowCurrentBundle();
		}

		/// <summary>
		/// Same stepping as prod1Up_Click, applied to the slot 2 arrays.
		/// </summary>
		private void prod2Up_Click(object sender, EventArgs e) {
			this.mBundleList[this.mCurrentBundleIndex].Product2 = this.mProduct2List[--this.mCurrentProduct2Index];
			this.mBundleList[this.mCurrentBundleIndex].Dest2 = this.mRealDest2List[this.mCurrentProduct2Index];
			ShowCurrentBundle();
		}

		private void prod2Down_Click(object sender, EventArgs e) {
			this.mBundleList[this.mCurrentBundleIndex].Product2 = this.mProduct2List[++this.mCurrentProduct2Index];
			this.mBundleList[this.mCurrentBundleIndex].Dest2 = this.mRealDest2List[this.mCurrentProduct2Index];
			ShowCurrentBundle();
		}

		#endregion

		#region IKioskActionSettings Members

		public bool ActionVisible {
      get { return true; }
		}

    public string ActionGraphicKey {
      get { return "Navigate.Action.Done"; }
    }

    public string ActionTextKey {
      get {
				return "Navigate.Save";
			}
    }

		/// <summary>
		/// Saves every bundle edited since activation in one call, then lets the base class carry
		/// on.
		/// </summary>
		public override void HandleAction() {
			if (this.MyController != null) {
				this.MyController.SaveProductBundles(this.mBundleList);
			}
			base.HandleAction();
		}

		#endregion

		#region Utility Accessors

		/// <summary>
		/// Lazy so a logger is made only if something is logged.
		/// </summary>
		protected LoggingHelper Logger {
			get {
				if (_logger == null) {
					_logger = new LoggingHelper("FormSetupDeals");
				}
				return _logger;
			}
		}

		#endregion

		/// <summary>
		/// The controller interface
		/// </summary>
		public interface IController {
			/// <summary>
			/// Called before the view is displayed
			/// </summary>
			void EnteringForm();

			/// <summary>
			/// The array returned here must hold at least one bundle, because ShowCurrentBundle
			/// indexes it at 0.
			/// </summary>
			BundleInfo[] LoadProductBundles();
			void SaveProductBundles(BundleInfo[] list);
			/// <summary>
			/// Each product list must match its destination and real destination lists in length
			/// and order.
			/// </summary>
			string[]  LoadProduct1List();
			string[]  LoadProduct2List();
			string[]  LoadDestination1List();
			string[]  LoadDestination2List();
			string[]  LoadRealDest1List();
			string[]  LoadRealDest2List();
			/// <summary>
			/// Upper bound used by FixQuantityButtons for Quantity1.
			/// </summary>
			int Quantity1Max { get;}
			/// <summary>
			/// Passed to the keyboard as the maximum line length for bundle names.
			/// </summary>
			int MaxNameLength { get;}
		}

		/// <summary>
		/// A dummy controller implementation used for testing in design mode only
		/// </summary>
		public class DummyController : KioskFormController, FormSetupDeals.IController {
			#region Constructors

			public DummyController(Navigator navigator) : base(navigator) {
			}

			#endregion

			#region IController Members

			public void EnteringForm() {
			}

			public ViewChange ShouldShowForm() {
				return ViewChange.Show;
			}

			/// <summary>
			/// Only names and quantities are set, so on display FixProductWidgets usually falls
			/// back to the first product entry.
			/// </summary>
			public BundleInfo[] LoadProductBundles() {
				BundleInfo bundle1 = new BundleInfo();
				BundleInfo bundle2 = new BundleInfo();
				bundle1.BundleName = "Product Bundle #1";
				bundle1.Quantity1 = 30;
				bundle1.Quantity2 = 1;
				bundle2.BundleName = "Product Bundle #2";
				bundle2.Quantity1 = 30;
				bundle2.Quantity2 = 1;
				return new BundleInfo[] { bundle1, bundle2 };
			}

			public void SaveProductBundles(BundleInfo[] list) {
			}

			public string[] LoadProduct1List() {
				return new string[] { "4x6", "8x10" };
			}

			public string[] LoadProduct2List() {
				return new string[] { "8x10", "Picture CD" };
			}

			/// <summary>
			/// One format per product entry; ShowCurrentBundle fills the {0} with the product text.
			/// </summary>
			public string[] LoadDestination1List() {
				return new string[] { "thermal {0}", "thermal {0}" };
			}

			public string[] LoadDestination2List() {
				return new string[] { "thermal {0}", "{0}" };
			}

			public string[] LoadRealDest1List() {
				return new string[] { "68XXLP", "8XXXLP" };
			}

			public string[] LoadRealDest2List() {
				return new string[] { "68XXLP", "localcd" };
			}

			public int Quantity1Max {
				get { return 999; }
			}

			public int MaxNameLength {
				get { return 60; }
			}

			#endregion
		}
	}
}
