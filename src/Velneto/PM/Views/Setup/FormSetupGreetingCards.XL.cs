/*
 * Edits greeting-card quantity settings for two columns, a basic one and one prefixed "dt", whose
 * controls are shown only when a duplex or thermal output is available. KioskViewActivated copies
 * the controller's values into private working fields, caps both initial quantities at the print
 * limit and enables or disables each up/down arrow to match. The click handlers change only these
 * fields and their text boxes, and set formUpdated when something changed. HandleAction writes
 * every working field back to the controller and calls SaveAllSettings, and PromptForVerify
 * reports whether anything changed since activation.
 */
namespace Velneto.PM.Views.Setup
{
  using System;
  using System.Drawing;
  using System.ComponentModel;
  using System.Windows.Forms;

  using Microsoft.ApplicationBlocks.UIProcess;
  using Velneto.RetailPlatform.Media;
  using Velneto.RetailPlatform.Logging;
  using Velneto.RetailPlatform.Gui.WinForm;
  using Velneto.PM.GUIComponents;
  using Velneto.PM.EnablerManagement;

  /// <summary>
  /// Setup form for greeting card quantity options.
  /// </summary>
  public class FormSetupGreetingCardsXL : SetupKioskFormBaseXL, IKioskViewTransition, IKioskActionSettings
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    private LoggingHelper _logger;

    /// <summary>
    /// Yields null when the base Controller does not implement this controller interface, which is
    /// why activation and HandleAction check it before use.
    /// </summary>
    private FormSetupGreetingCards.IController MyController
    {
      get { return Controller as FormSetupGreetingCards.IController; }
    }
    /// <summary>
    /// Used on activation to pick the metric or English variant of the duplex heading's text key.
    /// </summary>
    private Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;
    private ImageButtonWithLabel customQuantityToggle;
    /// <summary>
    /// Cleared on every activation and set by any toggle click or any arrow click that changes a
    /// value; PromptForVerify returns it.
    /// </summary>
    private bool formUpdated;
    private ImageButtonWithLabel forceEvenQuantityToggle;
    /// <summary>
    /// Working copies of the basic-column settings; they are edited here and only reach the
    /// controller in HandleAction.
    /// </summary>
    private int _incrementFactor;
    private bool _customQuantitiesEnabled;
    private bool _forceEvenQuantitiesEnabled;
    private int _maxIncrement;
    private int _minIncrement;
    private int _initialQuantity;
    /// <summary>
    /// Working copies of the "dt" column settings, handled the same way as the basic ones.
    /// </summary>
    private int _dtincrementFactor;
    private bool _dtcustomQuantitiesEnabled;
    private int _dtmaxIncrement;
    private int _dtminIncrement;
    private int _dtinitialQuantity;
    /// <summary>
    /// Upper bound shared by both initial quantities; the lower bound of 1 is fixed in the click
    /// handlers.
    /// </summary>
    private int _printLimit;
    private ImageButtonWithLabel dtCustomQuantitiesButton;
    private ImageButton downIncrementButton;
    private ImageButton upIncrementButton;
    private TextField incrementFactor;
    private TransparentLabel incrementLabel;
    private ImageButton upQuantityButton;
    private ImageButton downQuantityButton;
    private TextField initialQuantity;
    private TransparentLabel quantityLabel;
    private ImageBox imageBox1;
    private ImageButton dtUpQuanityButton;
    private TextField dtQuantityText;
    private ImageButton dtDownQuantityButton;
    private ImageButton dtUpIncrementButton;
    private ImageButton dtDownIncrementButton;
    private TextField dtIncrementText;
    private TransparentLabel dtquantityLabel;
    private TransparentLabel dtincrementLab;
    private TransparentLabel basicGreetingsLabel;
    private TransparentLabel dtGreetingsLabel;
    private ImageBox imageBox2;

    public FormSetupGreetingCardsXL(ViewSettings viewSettings)
      : base(viewSettings)
    {
      // Required for Windows Form Designer support
      InitializeComponent();
      _logger = new LoggingHelper("FormSetupGreetingCardsXL");
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out the basic column at the left and the "dt" column at the right, with a vertical
    /// divider between them. The Checked = true set on the three toggles here is replaced by
    /// controller values on activation.
    /// </summary>
    private void InitializeComponent()
    {
      this.customQuantityToggle = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
      this.forceEvenQuantityToggle = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
      this.downIncrementButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.upIncrementButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.incrementFactor = new Velneto.RetailPlatform.Gui.WinForm.TextField();
      this.incrementLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.upQuantityButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.downQuantityButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.initialQuantity = new Velneto.RetailPlatform.Gui.WinForm.TextField();
      this.quantityLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
      this.dtUpQuanityButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.dtQuantityText = new Velneto.RetailPlatform.Gui.WinForm.TextField();
      this.dtDownQuantityButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.dtUpIncrementButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.dtDownIncrementButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.dtIncrementText = new Velneto.RetailPlatform.Gui.WinForm.TextField();
      this.dtquantityLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.dtincrementLab = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.dtCustomQuantitiesButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
      this.basicGreetingsLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.dtGreetingsLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.imageBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
      this.SuspendLayout();
      // 
      // customQuantityToggle
      // 
      this.customQuantityToggle.ButtonClickTogglesHighlight = true;
      this.customQuantityToggle.ButtonSize = new System.Drawing.Size(32, 32);
      this.customQuantityToggle.Checked = true;
      this.customQuantityToggle.DatabaseKey = "Setup.CheckboxSmall";
      this.customQuantityToggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
      this.customQuantityToggle.Hilighted = true;
      this.customQuantityToggle.IdentifierForControl = null;
      this.customQuantityToggle.Location = new System.Drawing.Point(44, 521);
      this.customQuantityToggle.Name = "customQuantityToggle";
      this.customQuantityToggle.SecureLogging = false;
      this.customQuantityToggle.Size = new System.Drawing.Size(459, 65);
      this.customQuantityToggle.StaticContentControl = true;
      this.customQuantityToggle.TabIndex = 84;
      this.customQuantityToggle.Text = "customQuantityToggle";
      this.customQuantityToggle.TextAlignLocked = false;
      this.customQuantityToggle.TextColorKey = "Form.SmallButtonLabel";
      this.customQuantityToggle.TextDatabaseKey = "FormSetupGreetingCards.QuantityLabel";
      this.customQuantityToggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
      this.customQuantityToggle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.customQuantityToggle.TextMargin = 6;
      this.customQuantityToggle.TextOpacity = ((byte)(255));
      this.customQuantityToggle.TextTrimming = System.Drawing.StringTrimming.Word;
      this.customQuantityToggle.TextUseParentText = false;
      this.customQuantityToggle.Trimming = System.Drawing.StringTrimming.Word;
      this.customQuantityToggle.UseVisualStyleBackColor = true;
      this.customQuantityToggle.Click += new System.EventHandler(this.customQuantityToggle_Click);
      // 
      // forceEvenQuantityToggle
      // 
      this.forceEvenQuantityToggle.ButtonClickTogglesHighlight = true;
      this.forceEvenQuantityToggle.ButtonSize = new System.Drawing.Size(32, 32);
      this.forceEvenQuantityToggle.Checked = true;
      this.forceEvenQuantityToggle.DatabaseKey = "Setup.CheckboxSmall";
      this.forceEvenQuantityToggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
      this.forceEvenQuantityToggle.Hilighted = true;
      this.forceEvenQuantityToggle.IdentifierForControl = null;
      this.forceEvenQuantityToggle.Location = new System.Drawing.Point(628, 706);
      this.forceEvenQuantityToggle.Name = "forceEvenQuantityToggle";
      this.forceEvenQuantityToggle.SecureLogging = false;
      this.forceEvenQuantityToggle.Size = new System.Drawing.Size(459, 65);
      this.forceEvenQuantityToggle.StaticContentControl = true;
      this.forceEvenQuantityToggle.TabIndex = 84;
      this.forceEvenQuantityToggle.Text = "forceEvenQuantityToggle";
      this.forceEvenQuantityToggle.TextAlignLocked = false;
      this.forceEvenQuantityToggle.TextColorKey = "Form.SmallButtonLabel";
      this.forceEvenQuantityToggle.TextDatabaseKey = "FormSetupGreetingCards.ForceEvenQuantityLabel";
      this.forceEvenQuantityToggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
      this.forceEvenQuantityToggle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.forceEvenQuantityToggle.TextMargin = 6;
      this.forceEvenQuantityToggle.TextOpacity = ((byte)(255));
      this.forceEvenQuantityToggle.TextTrimming = System.Drawing.StringTrimming.Word;
      this.forceEvenQuantityToggle.TextUseParentText = false;
      this.forceEvenQuantityToggle.Trimming = System.Drawing.StringTrimming.Word;
      this.forceEvenQuantityToggle.UseVisualStyleBackColor = true;
      this.forceEvenQuantityToggle.Click += new System.EventHandler(this.forceEvenQuantityToggle_Click);
      // 
      // downIncrementButton
      // 
      this.downIncrementButton.AutoClickEnabled = true;
      this.downIncrementButton.DatabaseKey = "Common.SmallArrowDown";
      this.downIncrementButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InvariantCulture;
      this.downIncrementButton.Hilighted = false;
      this.downIncrementButton.IdentifierForControl = null;
      this.downIncrementButton.Location = new System.Drawing.Point(45, 440);
      this.downIncrementButton.Name = "downIncrementButton";
      this.downIncrementButton.SecureLogging = false;
      this.downIncrementButton.Size = new System.Drawing.Size(55, 46);
      this.downIncrementButton.StaticContentControl = true;
      this.downIncrementButton.TabIndex = 24;
      this.downIncrementButton.Text = null;
      this.downIncrementButton.TextAlignLocked = false;
      this.downIncrementButton.TextColorKey = null;
      this.downIncrementButton.TextDatabaseKey = null;
      this.downIncrementButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InvariantCulture;
      this.downIncrementButton.TextMargin = 0;
      this.downIncrementButton.TextOpacity = ((byte)(255));
      this.downIncrementButton.TextTrimming = System.Drawing.StringTrimming.Word;
      this.downIncrementButton.TextUseParentText = false;
      this.downIncrementButton.Trimming = System.Drawing.StringTrimming.Word;
      this.downIncrementButton.Click += new System.EventHandler(this.downIncrementButton_Click);
      // 
      // upIncrementButton
      // 
      this.upIncrementButton.AutoClickEnabled = true;
      this.upIncrementButton.DatabaseKey = "Common.SmallArrowUp";
      this.upIncrementButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InvariantCulture;
      this.upIncrementButton.Hilighted = false;
      this.upIncrementButton.IdentifierForControl = null;
      this.upIncrementButton.Location = new System.Drawing.Point(45, 346);
      this.upIncrementButton.Name = "upIncrementButton";
      this.upIncrementButton.SecureLogging = false;
      this.upIncrementButton.Size = new System.Drawing.Size(55, 46);
      this.upIncrementButton.StaticContentControl = true;
      this.upIncrementButton.TabIndex = 23;
      this.upIncrementButton.Text = null;
      this.upIncrementButton.TextAlignLocked = false;
      this.upIncrementButton.TextColorKey = null;
      this.upIncrementButton.TextDatabaseKey = null;
      this.upIncrementButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InvariantCulture;
      this.upIncrementButton.TextMargin = 0;
      this.upIncrementButton.TextOpacity = ((byte)(255));
      this.upIncrementButton.TextTrimming = System.Drawing.StringTrimming.Word;
      this.upIncrementButton.TextUseParentText = false;
      this.upIncrementButton.Trimming = System.Drawing.StringTrimming.Word;
      this.upIncrementButton.Click += new System.EventHandler(this.upIncrementButton_Click);
      // 
      // incrementFactor
      // 
      this.incrementFactor.CaretBackgroundColor = System.Drawing.Color.White;
      this.incrementFactor.CaretColor = System.Drawing.Color.Black;
      this.incrementFactor.CaretHeight = 20;
      this.incrementFactor.CaretPosition = 0;
      this.incrementFactor.CaretWidth = 2;
      this.incrementFactor.DatabaseKey = "Setup.TextFieldSmallUp";
      this.incrementFactor.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.incrementFactor.ForeColor = System.Drawing.Color.White;
      this.incrementFactor.Location = new System.Drawing.Point(42, 398);
      this.incrementFactor.Name = "incrementFactor";
      this.incrementFactor.Size = new System.Drawing.Size(63, 34);
      this.incrementFactor.SpaceWidth = 6;
      this.incrementFactor.TabIndex = 22;
      this.incrementFactor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.incrementFactor.TextAlignLocked = false;
      this.incrementFactor.TextColorKey = null;
      this.incrementFactor.TextDatabaseKey = "";
      this.incrementFactor.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Currency;
      this.incrementFactor.TextMargin = 0;
      this.incrementFactor.TextOpacity = ((byte)(255));
      this.incrementFactor.TextTrimming = System.Drawing.StringTrimming.Word;
      this.incrementFactor.TextUseParentText = true;
      // 
      // incrementLabel
      // 
      this.incrementLabel.DatabaseKey = "FormSetupGreetingCards.IncrementLabel";
      this.incrementLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
      this.incrementLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CourierBold;
      this.incrementLabel.ForeColor = System.Drawing.Color.White;
      this.incrementLabel.IdentifierForControl = null;
      this.incrementLabel.Location = new System.Drawing.Point(111, 385);
      this.incrementLabel.Name = "incrementLabel";
      this.incrementLabel.Size = new System.Drawing.Size(306, 61);
      this.incrementLabel.StaticContentControl = true;
      this.incrementLabel.TabIndex = 25;
      this.incrementLabel.Text = "label";
      this.incrementLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.incrementLabel.TextAlignLocked = false;
      this.incrementLabel.TextColorKey = null;
      this.incrementLabel.TextDatabaseKey = "FormSetupGreetingCards.IncrementLabel";
      this.incrementLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CourierBold;
      this.incrementLabel.TextMargin = 0;
      this.incrementLabel.TextOpacity = ((byte)(255));
      this.incrementLabel.TextTrimming = System.Drawing.StringTrimming.Word;
      this.incrementLabel.TextUseParentText = true;
      this.incrementLabel.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // upQuantityButton
      // 
      this.upQuantityButton.AutoClickEnabled = true;
      this.upQuantityButton.DatabaseKey = "Common.SmallArrowUp";
      this.upQuantityButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InvariantCulture;
      this.upQuantityButton.Hilighted = false;
      this.upQuantityButton.IdentifierForControl = null;
      this.upQuantityButton.Location = new System.Drawing.Point(45, 181);
      this.upQuantityButton.Name = "upQuantityButton";
      this.upQuantityButton.SecureLogging = false;
      this.upQuantityButton.Size = new System.Drawing.Size(55, 46);
      this.upQuantityButton.StaticContentControl = true;
      this.upQuantityButton.TabIndex = 26;
      this.upQuantityButton.Text = null;
      this.upQuantityButton.TextAlignLocked = false;
      this.upQuantityButton.TextColorKey = null;
      this.upQuantityButton.TextDatabaseKey = null;
      this.upQuantityButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InvariantCulture;
      this.upQuantityButton.TextMargin = 0;
      this.upQuantityButton.TextOpacity = ((byte)(255));
      this.upQuantityButton.TextTrimming = System.Drawing.StringTrimming.Word;
      this.upQuantityButton.TextUseParentText = false;
      this.upQuantityButton.Trimming = System.Drawing.StringTrimming.Word;
      this.upQuantityButton.Click += new System.EventHandler(this.upQuantityButton_Click);
      // 
      // downQuantityButton
      // 
      this.downQuantityButton.AutoClickEnabled = true;
      this.downQuantityButton.DatabaseKey = "Common.SmallArrowDown";
      this.downQuantityButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InvariantCulture;
      this.downQuantityButton.Hilighted = false;
      this.downQuantityButton.IdentifierForControl = null;
      this.downQuantityButton.Location = new System.Drawing.Point(45, 274);
      this.downQuantityButton.Name = "downQuantityButton";
      this.downQuantityButton.SecureLogging = false;
      this.downQuantityButton.Size = new System.Drawing.Size(55, 46);
      this.downQuantityButton.StaticContentControl = true;
      this.downQuantityButton.TabIndex = 27;
      this.downQuantityButton.Text = null;
      this.downQuantityButton.TextAlignLocked = false;
      this.downQuantityButton.TextColorKey = null;
      this.downQuantityButton.TextDatabaseKey = null;
      this.downQuantityButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InvariantCulture;
      this.downQuantityButton.TextMargin = 0;
      this.downQuantityButton.TextOpacity = ((byte)(255));
      this.downQuantityButton.TextTrimming = System.Drawing.StringTrimming.Word;
      this.downQuantityButton.TextUseParentText = false;
      this.downQuantityButton.Trimming = System.Drawing.StringTrimming.Word;
      this.downQuantityButton.Click += new System.EventHandler(this.downQuantityButton_Click);
      // 
      // initialQuantity
      // 
      this.initialQuantity.CaretBackgroundColor = System.Drawing.Color.White;
      this.initialQuantity.CaretColor = System.Drawing.Color.Black;
      this.initialQuantity.CaretHeight = 20;
      this.initialQuantity.CaretPosition = 0;
      this.initialQuantity.CaretWidth = 2;
      this.initialQuantity.DatabaseKey = "Setup.TextFieldSmallUp";
      this.initialQuantity.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.initialQuantity.ForeColor = System.Drawing.Color.White;
      this.initialQuantity.Location = new System.Drawing.Point(42, 233);
      this.initialQuantity.Name = "initialQuantity";
      this.initialQuantity.Size = new System.Drawing.Size(63, 34);
      this.initialQuantity.SpaceWidth = 6;
      this.initialQuantity.TabIndex = 28;
      this.initialQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.initialQuantity.TextAlignLocked = false;
      this.initialQuantity.TextColorKey = null;
      this.initialQuantity.TextDatabaseKey = "";
      this.initialQuantity.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Currency;
      this.initialQuantity.TextMargin = 0;
      this.initialQuantity.TextOpacity = ((byte)(255));
      this.initialQuantity.TextTrimming = System.Drawing.StringTrimming.Word;
      this.initialQuantity.TextUseParentText = true;
      // 
      // quantityLabel
      // 
      this.quantityLabel.DatabaseKey = "FormSetupGreetingCards.InitialQuantityLabel";
      this.quantityLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
      this.quantityLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CourierBold;
      this.quantityLabel.ForeColor = System.Drawing.Color.White;
      this.quantityLabel.IdentifierForControl = null;
      this.quantityLabel.Location = new System.Drawing.Point(111, 220);
      this.quantityLabel.Name = "quantityLabel";
      this.quantityLabel.Size = new System.Drawing.Size(306, 61);
      this.quantityLabel.StaticContentControl = true;
      this.quantityLabel.TabIndex = 29;
      this.quantityLabel.Text = "label";
      this.quantityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.quantityLabel.TextAlignLocked = false;
      this.quantityLabel.TextColorKey = null;
      this.quantityLabel.TextDatabaseKey = "FormSetupGreetingCards.InitialQuantityLabel";
      this.quantityLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CourierBold;
      this.quantityLabel.TextMargin = 0;
      this.quantityLabel.TextOpacity = ((byte)(255));
      this.quantityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
      this.quantityLabel.TextUseParentText = true;
      this.quantityLabel.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // imageBox1
      // 
      this.imageBox1.DatabaseKey = "Setup.HorizontalLine";
      this.imageBox1.IdentifierForControl = "Setup.HorizontalLine";
      this.imageBox1.Location = new System.Drawing.Point(170, 651);
      this.imageBox1.Name = "imageBox1";
      this.imageBox1.Size = new System.Drawing.Size(800, 2);
      this.imageBox1.StaticContentControl = false;
      this.imageBox1.TabIndex = 32;
      // 
      // dtUpQuanityButton
      // 
      this.dtUpQuanityButton.AutoClickEnabled = true;
      this.dtUpQuanityButton.DatabaseKey = "Common.SmallArrowUp";
      this.dtUpQuanityButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InvariantCulture;
      this.dtUpQuanityButton.Hilighted = false;
      this.dtUpQuanityButton.IdentifierForControl = null;
      this.dtUpQuanityButton.Location = new System.Drawing.Point(637, 181);
      this.dtUpQuanityButton.Name = "dtUpQuanityButton";
      this.dtUpQuanityButton.SecureLogging = false;
      this.dtUpQuanityButton.Size = new System.Drawing.Size(55, 46);
      this.dtUpQuanityButton.StaticContentControl = true;
      this.dtUpQuanityButton.TabIndex = 33;
      this.dtUpQuanityButton.Text = null;
      this.dtUpQuanityButton.TextAlignLocked = false;
      this.dtUpQuanityButton.TextColorKey = null;
      this.dtUpQuanityButton.TextDatabaseKey = null;
      this.dtUpQuanityButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InvariantCulture;
      this.dtUpQuanityButton.TextMargin = 0;
      this.dtUpQuanityButton.TextOpacity = ((byte)(255));
      this.dtUpQuanityButton.TextTrimming = System.Drawing.StringTrimming.Word;
      this.dtUpQuanityButton.TextUseParentText = false;
      this.dtUpQuanityButton.Trimming = System.Drawing.StringTrimming.Word;
      this.dtUpQuanityButton.Click += new System.EventHandler(this.dfUpQuanityButton_Click);
      // 
      // dtQuantityText
      // 
      this.dtQuantityText.CaretBackgroundColor = System.Drawing.Color.White;
      this.dtQuantityText.CaretColor = System.Drawing.Color.Black;
      this.dtQuantityText.CaretHeight = 20;
      this.dtQuantityText.CaretPosition = 0;
      this.dtQuantityText.CaretWidth = 2;
      this.dtQuantityText.DatabaseKey = "Setup.TextFieldSmallUp";
      this.dtQuantityText.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.dtQuantityText.ForeColor = System.Drawing.Color.White;
      this.dtQuantityText.Location = new System.Drawing.Point(635, 233);
      this.dtQuantityText.Name = "dtQuantityText";
      this.dtQuantityText.Size = new System.Drawing.Size(63, 34);
      this.dtQuantityText.SpaceWidth = 6;
      this.dtQuantityText.TabIndex = 34;
      this.dtQuantityText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.dtQuantityText.TextAlignLocked = false;
      this.dtQuantityText.TextColorKey = null;
      this.dtQuantityText.TextDatabaseKey = "";
      this.dtQuantityText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Currency;
      this.dtQuantityText.TextMargin = 0;
      this.dtQuantityText.TextOpacity = ((byte)(255));
      this.dtQuantityText.TextTrimming = System.Drawing.StringTrimming.Word;
      this.dtQuantityText.TextUseParentText = true;
      // 
      // dtDownQuantityButton
      // 
      this.dtDownQuantityButton.AutoClickEnabled = true;
      this.dtDownQuantityButton.DatabaseKey = "Common.SmallArrowDown";
      this.dtDownQuantityButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InvariantCulture;
      this.dtDownQuantityButton.Hilighted = false;
      this.dtDownQuantityButton.IdentifierForControl = null;
      this.dtDownQuantityButton.Location = new System.Drawing.Point(637, 274);
      this.dtDownQuantityButton.Name = "dtDownQuantityButton";
      this.dtDownQuantityButton.SecureLogging = false;
      this.dtDownQuantityButton.Size = new System.Drawing.Size(55, 46);
      this.dtDownQuantityButton.StaticContentControl = true;
      this.dtDownQuantityButton.TabIndex = 35;
      this.dtDownQuantityButton.Text = null;
      this.dtDownQuantityButton.TextAlignLocked = false;
      this.dtDownQuantityButton.TextColorKey = null;
      this.dtDownQuantityButton.TextDatabaseKey = null;
      this.dtDownQuantityButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InvariantCulture;
      this.dtDownQuantityButton.TextMargin = 0;
      this.dtDownQuantityButton.TextOpacity = ((byte)(255));
      this.dtDownQuantityButton.TextTrimming = System.Drawing.StringTrimming.Word;
      this.dtDownQuantityButton.TextUseParentText = false;
      this.dtDownQuantityButton.Trimming = System.Drawing.StringTrimming.Word;
      this.dtDownQuantityButton.Click += new System.EventHandler(this.dtDownQuantityButton_Click);
      // 
      // dtUpIncrementButton
      // 
      this.dtUpIncrementButton.AutoClickEnabled = true;
      this.dtUpIncrementButton.DatabaseKey = "Common.SmallArrowUp";
      this.dtUpIncrementButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InvariantCulture;
      this.dtUpIncrementButton.Hilighted = false;
      this.dtUpIncrementButton.IdentifierForControl = null;
      this.dtUpIncrementButton.Location = new System.Drawing.Point(637, 346);
      this.dtUpIncrementButton.Name = "dtUpIncrementButton";
      this.dtUpIncrementButton.SecureLogging = false;
      this.dtUpIncrementButton.Size = new System.Drawing.Size(55, 46);
      this.dtUpIncrementButton.StaticContentControl = true;
      this.dtUpIncrementButton.TabIndex = 36;
      this.dtUpIncrementButton.Text = null;
      this.dtUpIncrementButton.TextAlignLocked = false;
      this.dtUpIncrementButton.TextColorKey = null;
      this.dtUpIncrementButton.TextDatabaseKey = null;
      this.dtUpIncrementButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InvariantCulture;
      this.dtUpIncrementButton.TextMargin = 0;
      this.dtUpIncrementButton.TextOpacity = ((byte)(255));
      this.dtUpIncrementButton.TextTrimming = System.Drawing.StringTrimming.Word;
      this.dtUpIncrementButton.TextUseParentText = false;
      this.dtUpIncrementButton.Trimming = System.Drawing.StringTrimming.Word;
      this.dtUpIncrementButton.Click += new System.EventHandler(this.dtUpIncrementButton_Click);
      // 
      // dtDownIncrementButton
      // 
      this.dtDownIncrementButton.AutoClickEnabled = true;
      this.dtDownIncrementButton.DatabaseKey = "Common.SmallArrowDown";
      this.dtDownIncrementButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InvariantCulture;
      this.dtDownIncrementButton.Hilighted = false;
      this.dtDownIncrementButton.IdentifierForControl = null;
      this.dtDownIncrementButton.Location = new System.Drawing.Point(637, 440);
      this.dtDownIncrementButton.Name = "dtDownIncrementButton";
      this.dtDownIncrementButton.SecureLogging = false;
      this.dtDownIncrementButton.Size = new System.Drawing.Size(55, 46);
      this.dtDownIncrementButton.StaticContentControl = true;
      this.dtDownIncrementButton.TabIndex = 37;
      this.dtDownIncrementButton.Text = null;
      this.dtDownIncrementButton.TextAlignLocked = false;
      this.dtDownIncrementButton.TextColorKey = null;
      this.dtDownIncrementButton.TextDatabaseKey = null;
      this.dtDownIncrementButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InvariantCulture;
      this.dtDownIncrementButton.TextMargin = 0;
      this.dtDownIncrementButton.TextOpacity = ((byte)(255));
      this.dtDownIncrementButton.TextTrimming = System.Drawing.StringTrimming.Word;
      this.dtDownIncrementButton.TextUseParentText = false;
      this.dtDownIncrementButton.Trimming = System.Drawing.StringTrimming.Word;
      this.dtDownIncrementButton.Click += new System.EventHandler(this.dtDownIncrementButton_Click);
      // 
      // dtIncrementText
      // 
      this.dtIncrementText.CaretBackgroundColor = System.Drawing.Color.White;
      this.dtIncrementText.CaretColor = System.Drawing.Color.Black;
      this.dtIncrementText.CaretHeight = 20;
      this.dtIncrementText.CaretPosition = 0;
      this.dtIncrementText.CaretWidth = 2;
      this.dtIncrementText.DatabaseKey = "Setup.TextFieldSmallUp";
      this.dtIncrementText.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.dtIncrementText.ForeColor = System.Drawing.Color.White;
      this.dtIncrementText.Location = new System.Drawing.Point(635, 398);
      this.dtIncrementText.Name = "dtIncrementText";
      this.dtIncrementText.Size = new System.Drawing.Size(63, 34);
      this.dtIncrementText.SpaceWidth = 6;
      this.dtIncrementText.TabIndex = 38;
      this.dtIncrementText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.dtIncrementText.TextAlignLocked = false;
      this.dtIncrementText.TextColorKey = null;
      this.dtIncrementText.TextDatabaseKey = "";
      this.dtIncrementText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Currency;
      this.dtIncrementText.TextMargin = 0;
      this.dtIncrementText.TextOpacity = ((byte)(255));
      this.dtIncrementText.TextTrimming = System.Drawing.StringTrimming.Word;
      this.dtIncrementText.TextUseParentText = true;
      // 
      // dtquantityLabel
      // 
      this.dtquantityLabel.DatabaseKey = "FormSetupGreetingCards.InitialQuantityLabel";
      this.dtquantityLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
      this.dtquantityLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CourierBold;
      this.dtquantityLabel.ForeColor = System.Drawing.Color.White;
      this.dtquantityLabel.IdentifierForControl = null;
      this.dtquantityLabel.Location = new System.Drawing.Point(704, 220);
      this.dtquantityLabel.Name = "dtquantityLabel";
      this.dtquantityLabel.Size = new System.Drawing.Size(307, 61);
      this.dtquantityLabel.StaticContentControl = true;
      this.dtquantityLabel.TabIndex = 39;
      this.dtquantityLabel.Text = "label";
      this.dtquantityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.dtquantityLabel.TextAlignLocked = false;
      this.dtquantityLabel.TextColorKey = null;
      this.dtquantityLabel.TextDatabaseKey = "FormSetupGreetingCards.InitialQuantityLabel";
      this.dtquantityLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CourierBold;
      this.dtquantityLabel.TextMargin = 0;
      this.dtquantityLabel.TextOpacity = ((byte)(255));
      this.dtquantityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
      this.dtquantityLabel.TextUseParentText = true;
      this.dtquantityLabel.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // dtincrementLab
      // 
      this.dtincrementLab.DatabaseKey = "FormSetupGreetingCards.IncrementLabel";
      this.dtincrementLab.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
      this.dtincrementLab.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CourierBold;
      this.dtincrementLab.ForeColor = System.Drawing.Color.White;
      this.dtincrementLab.IdentifierForControl = null;
      this.dtincrementLab.Location = new System.Drawing.Point(704, 385);
      this.dtincrementLab.Name = "dtincrementLab";
      this.dtincrementLab.Size = new System.Drawing.Size(307, 61);
      this.dtincrementLab.StaticContentControl = true;
      this.dtincrementLab.TabIndex = 40;
      this.dtincrementLab.Text = "label";
      this.dtincrementLab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.dtincrementLab.TextAlignLocked = false;
      this.dtincrementLab.TextColorKey = null;
      this.dtincrementLab.TextDatabaseKey = "FormSetupGreetingCards.IncrementLabel";
      this.dtincrementLab.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CourierBold;
      this.dtincrementLab.TextMargin = 0;
      this.dtincrementLab.TextOpacity = ((byte)(255));
      this.dtincrementLab.TextTrimming = System.Drawing.StringTrimming.Word;
      this.dtincrementLab.TextUseParentText = true;
      this.dtincrementLab.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // dtCustomQuantitiesButton
      // 
      this.dtCustomQuantitiesButton.ButtonClickTogglesHighlight = true;
      this.dtCustomQuantitiesButton.ButtonSize = new System.Drawing.Size(32, 32);
      this.dtCustomQuantitiesButton.Checked = true;
      this.dtCustomQuantitiesButton.DatabaseKey = "Setup.CheckboxSmall";
      this.dtCustomQuantitiesButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
      this.dtCustomQuantitiesButton.Hilighted = true;
      this.dtCustomQuantitiesButton.IdentifierForControl = null;
      this.dtCustomQuantitiesButton.Location = new System.Drawing.Point(628, 521);
      this.dtCustomQuantitiesButton.Name = "dtCustomQuantitiesButton";
      this.dtCustomQuantitiesButton.SecureLogging = false;
      this.dtCustomQuantitiesButton.Size = new System.Drawing.Size(459, 65);
      this.dtCustomQuantitiesButton.StaticContentControl = true;
      this.dtCustomQuantitiesButton.TabIndex = 84;
      this.dtCustomQuantitiesButton.Text = "dtCustomQuantitiesButton";
      this.dtCustomQuantitiesButton.TextAlignLocked = false;
      this.dtCustomQuantitiesButton.TextColorKey = "Form.SmallButtonLabel";
      this.dtCustomQuantitiesButton.TextDatabaseKey = "FormSetupGreetingCards.QuantityLabel";
      this.dtCustomQuantitiesButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
      this.dtCustomQuantitiesButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.dtCustomQuantitiesButton.TextMargin = 6;
      this.dtCustomQuantitiesButton.TextOpacity = ((byte)(255));
      this.dtCustomQuantitiesButton.TextTrimming = System.Drawing.StringTrimming.Word;
      this.dtCustomQuantitiesButton.TextUseParentText = false;
      this.dtCustomQuantitiesButton.Trimming = System.Drawing.StringTrimming.Word;
      this.dtCustomQuantitiesButton.UseVisualStyleBackColor = true;
      this.dtCustomQuantitiesButton.Click += new System.EventHandler(this.dtCustomQuantitiesButton_Click);
      // 
      // basicGreetingsLabel
      // 
      this.basicGreetingsLabel.DatabaseKey = "FormSetupGreetingCards.BasicGreetingsSettings";
      this.basicGreetingsLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
      this.basicGreetingsLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CourierBold;
      this.basicGreetingsLabel.ForeColor = System.Drawing.Color.White;
      this.basicGreetingsLabel.IdentifierForControl = null;
      this.basicGreetingsLabel.Location = new System.Drawing.Point(38, 119);
      this.basicGreetingsLabel.Name = "basicGreetingsLabel";
      this.basicGreetingsLabel.Size = new System.Drawing.Size(465, 49);
      this.basicGreetingsLabel.StaticContentControl = true;
      this.basicGreetingsLabel.TabIndex = 43;
      this.basicGreetingsLabel.Text = "label";
      this.basicGreetingsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      this.basicGreetingsLabel.TextAlignLocked = false;
      this.basicGreetingsLabel.TextColorKey = null;
      this.basicGreetingsLabel.TextDatabaseKey = "FormSetupGreetingCards.BasicGreetingsSettings";
      this.basicGreetingsLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CourierBold;
      this.basicGreetingsLabel.TextMargin = 0;
      this.basicGreetingsLabel.TextOpacity = ((byte)(255));
      this.basicGreetingsLabel.TextTrimming = System.Drawing.StringTrimming.Word;
      this.basicGreetingsLabel.TextUseParentText = true;
      this.basicGreetingsLabel.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // dtGreetingsLabel
      // 
      this.dtGreetingsLabel.DatabaseKey = "FormSetupGreetingCards.DuplexGreetingsSettings";
      this.dtGreetingsLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
      this.dtGreetingsLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CourierBold;
      this.dtGreetingsLabel.ForeColor = System.Drawing.Color.White;
      this.dtGreetingsLabel.IdentifierForControl = null;
      this.dtGreetingsLabel.Location = new System.Drawing.Point(631, 89);
      this.dtGreetingsLabel.Name = "dtGreetingsLabel";
      this.dtGreetingsLabel.Size = new System.Drawing.Size(456, 79);
      this.dtGreetingsLabel.StaticContentControl = true;
      this.dtGreetingsLabel.TabIndex = 44;
      this.dtGreetingsLabel.Text = "label";
      this.dtGreetingsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      this.dtGreetingsLabel.TextAlignLocked = false;
      this.dtGreetingsLabel.TextColorKey = null;
      this.dtGreetingsLabel.TextDatabaseKey = "FormSetupGreetingCards.DuplexGreetingsSettings";
      this.dtGreetingsLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CourierBold;
      this.dtGreetingsLabel.TextMargin = 0;
      this.dtGreetingsLabel.TextOpacity = ((byte)(255));
      this.dtGreetingsLabel.TextTrimming = System.Drawing.StringTrimming.Word;
      this.dtGreetingsLabel.TextUseParentText = true;
      this.dtGreetingsLabel.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // imageBox2
      // 
      this.imageBox2.DatabaseKey = "Setup.VerticalLine";
      this.imageBox2.IdentifierForControl = "Setup.VerticalLine";
      this.imageBox2.Location = new System.Drawing.Point(567, 173);
      this.imageBox2.Name = "imageBox2";
      this.imageBox2.Size = new System.Drawing.Size(3, 411);
      this.imageBox2.StaticContentControl = false;
      this.imageBox2.TabIndex = 45;
      // 
      // FormSetupGreetingCardsXL
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(1920, 1080);
      this.Controls.Add(this.imageBox2);
      this.Controls.Add(this.dtGreetingsLabel);
      this.Controls.Add(this.basicGreetingsLabel);
      this.Controls.Add(this.dtCustomQuantitiesButton);
      this.Controls.Add(this.dtincrementLab);
      this.Controls.Add(this.dtquantityLabel);
      this.Controls.Add(this.dtIncrementText);
      this.Controls.Add(this.dtDownIncrementButton);
      this.Controls.Add(this.dtUpIncrementButton);
      this.Controls.Add(this.dtDownQuantityButton);
      this.Controls.Add(this.dtQuantityText);
      this.Controls.Add(this.dtUpQuanityButton);
      this.Controls.Add(this.imageBox1);
      this.Controls.Add(this.forceEvenQuantityToggle);
      this.Controls.Add(this.quantityLabel);
      this.Controls.Add(this.initialQuantity);
      this.Controls.Add(this.downQuantityButton);
      this.Controls.Add(this.upQuantityButton);
      this.Controls.Add(this.incrementLabel);
      this.Controls.Add(this.downIncrementButton);
      this.Controls.Add(this.upIncrementButton);
      this.Controls.Add(this.incrementFactor);
      this.Controls.Add(this.customQuantityToggle);
      this.MessageTextKey = "FormSetupGreetingCards.Message";
      this.Name = "FormSetupGreetingCardsXL";
      this.Text = "FormSetupGreetingCardsXL";
      this.Controls.SetChildIndex(this.customQuantityToggle, 0);
      this.Controls.SetChildIndex(this.incrementFactor, 0);
      this.Controls.SetChildIndex(this.upIncrementButton, 0);
      this.Controls.SetChildIndex(this.downIncrementButton, 0);
      this.Controls.SetChildIndex(this.incrementLabel, 0);
      this.Controls.SetChildIndex(this.upQuantityButton, 0);
      this.Controls.SetChildIndex(this.downQuantityButton, 0);
      this.Controls.SetChildIndex(this.initialQuantity, 0);
      this.Controls.SetChildIndex(this.quantityLabel, 0);
      this.Controls.SetChildIndex(this.forceEvenQuantityToggle, 0);
      this.Controls.SetChildIndex(this.imageBox1, 0);
      this.Controls.SetChildIndex(this.dtUpQuanityButton, 0);
      this.Controls.SetChildIndex(this.dtQuantityText, 0);
      this.Controls.SetChildIndex(this.dtDownQuantityButton, 0);
      this.Controls.SetChildIndex(this.dtUpIncrementButton, 0);
      this.Controls.SetChildIndex(this.dtDownIncrementButton, 0);
      this.Controls.SetChildIndex(this.dtIncrementText, 0);
      this.Controls.SetChildIndex(this.dtquantityLabel, 0);
      this.Controls.SetChildIndex(this.dtincrementLab, 0);
      this.Controls.SetChildIndex(this.dtCustomQuantitiesButton, 0);
      this.Controls.SetChildIndex(this.basicGreetingsLabel, 0);
      this.Controls.SetChildIndex(this.dtGreetingsLabel, 0);
      this.Controls.SetChildIndex(this.imageBox2, 0);
      this.ResumeLayout(false);
    }


    /// <summary>
    /// Runs each time the view is shown and rebuilds all working state from the controller, so
    /// edits that were never saved are dropped.
    /// </summary>
    public void KioskViewActivated()
    {
      formUpdated = false;
      if (MyController != null)
      {
        // Called before any controller property is read below.
        MyController.EnteringForm();
        dtGreetingsLabel.TextDatabaseKey = _mm.GetMetricOrEnglishKey("FormSetupGreetingCards.DuplexGreetingsSettings");

        // If any of these three devices is enabled or the controller reports a duplex thermal
        // destination, the whole "dt" column is shown; otherwise it is hidden. Its values are
        // still loaded and are still saved by HandleAction either way.
        if (Velneto.PM.EnablerManagement.EnablerManager.IsDeviceEnabled("AnyDuplexThermalPrinter")
          || Velneto.PM.EnablerManagement.EnablerManager.IsDeviceEnabled("AnyLocalLargeFormatRollFedThermalPrinters")
          || Velneto.PM.EnablerManagement.EnablerManager.IsDeviceEnabled("AnyLargeFormatThermalBTC")
          || MyController.isDuplexThermalPrinterDestinationEnabled())
        {
          dtUpQuanityButton.Visible = true;
          dtQuantityText.Visible = true;
          dtDownQuantityButton.Visible = true;
          dtUpIncrementButton.Visible = true;
          dtDownIncrementButton.Visible = true;
          dtIncrementText.Visible = true;
          dtquantityLabel.Visible = true;
          dtincrementLab.Visible = true;
          dtCustomQuantitiesButton.Visible = true;
          dtGreetingsLabel.Visible = true;
        }
        else
        {
          dtUpQuanityButton.Visible = false;
          dtQuantityText.Visible = false;
          dtDownQuantityButton.Visible = false;
          dtUpIncrementButton.Visible = false;
          dtDownIncrementButton.Visible = false;
          dtIncrementText.Visible = false;
          dtquantityLabel.Visible = false;
          dtincrementLab.Visible = false;
          dtCustomQuantitiesButton.Visible = false;
          dtGreetingsLabel.Visible = false;
        }

        _maxIncrement = MyController.MaxIncrement;
        _minIncrement = MyController.MinIncrement;
        _initialQuantity = MyController.InitialQuantity;
        _dtmaxIncrement = MyController.MaxIncrementDuplexThermal;
        _dtminIncrement = MyController.MinIncrementDuplexThermal;
        _dtinitialQuantity = MyController.InitialQuantityDuplexThermal;
        _printLimit = MyController.PrintLimit;

        // Only caps values from above. For example, an initial quantity of 12 with a print limit
        // of 10 becomes 10 and its up arrow is disabled. A value below 1 is not raised; its down
        // arrow is simply disabled.
        if (_initialQuantity > _printLimit)
        {
          _initialQuantity = _printLimit;
        }
        if (_dtinitialQuantity > _printLimit)
        {
          _dtinitialQuantity = _printLimit;
        }

        initialQuantity.Text = _initialQuantity.ToString();
        dtQuantityText.Text = _dtinitialQuantity.ToString();

        if (_initialQuantity >= _printLimit)
        {
          upQuantityButton.Enabled = false;
        }
        else
        {
          upQuantityButton.Enabled = true;
        }
        if (_initialQuantity <= 1)
        {
          downQuantityButton.Enabled = false;
        }
        else
        {
          downQuantityButton.Enabled = true;
        }
        if (_dtinitialQuantity >= _printLimit)
        {
          dtUpQuanityButton.Enabled = false;
        }
        else
        {
          dtUpQuanityButton.Enabled = true;
        }
        if (_dtinitialQuantity <= 1)
        {
          dtDownQuantityButton.Enabled = false;
        }
        else
        {
          dtDownQuantityButton.Enabled = true;
        }
        // Increment factors are not clamped to their min and max; only the arrows are disabled. A
        // factor of 7 with a max of 5 shows 7 with the up arrow off, and each down click lowers it
        // by one.
        _incrementFactor = MyController.IncrementFactor;
        incrementFactor.Text = _incrementFactor.ToString();
        _dtincrementFactor = MyController.IncrementFactorDuplexThermal;
        dtIncrementText.Text = _dtincrementFactor.ToString();
        
        // The chained assignment makes each toggle's Checked state and its field start equal.
        // After that the click handlers flip only the field, so the two stay in step only if each
        // click toggles both.
        _customQuantitiesEnabled = customQuantityToggle.Checked = MyController.CustomQuantitiesEnabled;
        _dtcustomQuantitiesEnabled = dtCustomQuantitiesButton.Checked = MyController.CustomQuantitiesEnabledDuplexThermal;
        _forceEvenQuantitiesEnabled = forceEvenQuantityToggle.Checked = MyController.ForceEvenQuantitiesEnabled;

        if (_incrementFactor >= _maxIncrement)
        {
          upIncrementButton.Enabled = false;
        }
        else
        {
          upIncrementButton.Enabled = true;
        }

        if (_incrementFactor <= _minIncrement)
        {
          downIncrementButton.Enabled = false;
            
        }
        else
        {
          downIncrementButton.Enabled = true;
        }
        if (_dtincrementFactor >= _dtmaxIncrement)
        {
          dtUpIncrementButton.Enabled = false;
        }
        else
        {
          dtUpIncrementButton.Enabled = true;
        }

        if (_dtincrementFactor <= _dtminIncrement)
        {
          dtDownIncrementButton.Enabled = false;

        }
        else
        {
          dtDownIncrementButton.Enabled = true;
        }
      }
    }

    /// <summary>
    /// The action button is always shown, using the Done graphic and the Save caption.
    /// </summary>
    public bool ActionVisible
    {
      get { return true; }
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

    /// <summary>
    /// Writes all seven working values, even when nothing changed, then saves. The force-even
    /// setting has only a basic-column property. When there is no controller, nothing is saved but
    /// base.HandleAction still runs.
    /// </summary>
    public override void HandleAction()
    {
      if (MyController != null)
      {
        MyController.IncrementFactor = _incrementFactor;
        MyController.CustomQuantitiesEnabled = _customQuantitiesEnabled;
        MyController.InitialQuantity = _initialQuantity;
        MyController.ForceEvenQuantitiesEnabled = _forceEvenQuantitiesEnabled;

        MyController.IncrementFactorDuplexThermal = _dtincrementFactor;
        MyController.CustomQuantitiesEnabledDuplexThermal = _dtcustomQuantitiesEnabled;
        MyController.InitialQuantityDuplexThermal = _dtinitialQuantity;

        MyController.SaveAllSettings();
      }

      base.HandleAction();
    }

    /// <summary>
    /// A verify prompt is requested only after a change made since the last activation.
    /// </summary>
    protected override bool PromptForVerify()
    {
      if (formUpdated)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Flips the working field, not the control, and marks the form changed.
    /// </summary>
    private void customQuantityToggle_Click(object sender, System.EventArgs e)
    {
      formUpdated = true;
      _customQuantitiesEnabled = !_customQuantitiesEnabled;
    }

    private void forceEvenQuantityToggle_Click(object sender, System.EventArgs e)
    {
      formUpdated = true;
      _forceEvenQuantitiesEnabled = !_forceEvenQuantitiesEnabled;
    }

    /// <summary>
    /// The guard makes held-down auto-clicks past the limit do nothing. For example, with min 1 and
    /// max 5, going from 4 to 5 disables up and enables down. Up is disabled only when the value
    /// equals max exactly.
    /// </summary>
    private void upIncrementButton_Click(object sender, EventArgs e)
    {
      if (_incrementFactor < _maxIncrement)
      {
        formUpdated = true;
        _incrementFactor++;
        incrementFactor.Text = _incrementFactor.ToString();
        if (_incrementFactor == _maxIncrement)
        {
          upIncrementButton.Enabled = false;
        }
        if (_incrementFactor > _minIncrement)
        {
          downIncrementButton.Enabled = true;
        }
      }
    }

    /// <summary>
    /// Mirror of the up handler. With min 1, stepping from 2 to 1 disables down, and any value
    /// below max enables up.
    /// </summary>
    private void downIncrementButton_Click(object sender, EventArgs e)
    {
      if (_incrementFactor > _minIncrement)
      {
        formUpdated = true;
        _incrementFactor--;
        incrementFactor.Text = _incrementFactor.ToString();
        if (_incrementFactor == _minIncrement)
        {
          downIncrementButton.Enabled = false;
        }
        if (_incrementFactor < _maxIncrement)
        { 
          upIncrementButton.Enabled = true; 
        }
      }
    }

    /// <summary>
    /// Keeps the basic initial quantity within 1 to _printLimit. For example, with a limit of 10,
    /// stepping from 9 to 10 disables up.
    /// </summary>
    private void upQuantityButton_Click(object sender, EventArgs e)
    {
      if (_initialQuantity < _printLimit)
      {
        formUpdated = true;
        _initialQuantity++;
        initialQuantity.Text = _initialQuantity.ToString();
        if (_initialQuantity == _printLimit)
        {
          upQuantityButton.Enabled = false;
        }
        if (_initialQuantity > 1)
        {
          downQuantityButton.Enabled = true;
        }
      }
    }

    /// <summary>
    /// 1 is the floor. Stepping from 2 to 1 disables down, and up is re-enabled whenever the value
    /// is below the print limit.
    /// </summary>
    private void downQuantityButton_Click(object sender, EventArgs e)
    {
      if (_initialQuantity > 1)
      {
        formUpdated = true;
        _initialQuantity--;
        initialQuantity.Text = _initialQuantity.ToString();
        if (_initialQuantity == 1)
        {
          downQuantityButton.Enabled = false;
        }
        if (_initialQuantity < _printLimit)
        {
          upQuantityButton.Enabled = true;
        }
      }
    }

    /// <summary>
    /// Same as the basic up-quantity handler, but for the "dt" value, and it uses the same
    /// _printLimit.
    /// </summary>
    private void dfUpQuanityButton_Click(object sender, System.EventArgs e)
    {
      if (_dtinitialQuantity < _printLimit)
      {
        formUpdated = true;
        _dtinitialQuantity++;
        dtQuantityText.Text = _dtinitialQuantity.ToString();
        if (_dtinitialQuantity == _printLimit)
        {
          dtUpQuanityButton.Enabled = false;
        }
        if (_dtinitialQuantity > 1)
        {
          dtDownQuantityButton.Enabled = true;
        }
      }
    }

    /// <summary>
    /// Floor of 1, as in the basic column.
    /// </summary>
    private void dtDownQuantityButton_Click(object sender, System.EventArgs e)
    {
      if (_dtinitialQuantity > 1)
      {
        formUpdated = true;
        _dtinitialQuantity--;
        dtQuantityText.Text = _dtinitialQuantity.ToString();
        if (_dtinitialQuantity == 1)
        {
          dtDownQuantityButton.Enabled = false;
        }
        if (_dtinitialQuantity < _printLimit)
        {
          dtUpQuanityButton.Enabled = true;
        }
      }
    }

    /// <summary>
    /// Bounded by the "dt" max, which can differ from the basic max.
    /// </summary>
    private void dtUpIncrementButton_Click(object sender, System.EventArgs e)
    {
      if (_dtincrementFactor < _dtmaxIncrement)
      {
        formUpdated = true;
        _dtincrementFactor++;
        dtIncrementText.Text = _dtincrementFactor.ToString();
        if (_dtincrementFactor == _dtmaxIncrement)
        {
          dtUpIncrementButton.Enabled = false;
        }
        if (_dtincrementFactor > _dtminIncrement)
        {
          dtDownIncrementButton.Enabled = true;
        }
      }
    }

    /// <summary>
    /// Bounded by the "dt" min, and re-enables up below the "dt" max.
    /// </summary>
    private void dtDownIncrementButton_Click(object sender, System.EventArgs e)
    {
      if (_dtincrementFactor > _dtminIncrement)
      {
        formUpdated = true;
        _dtincrementFactor--;
        dtIncrementText.Text = _dtincrementFactor.ToString();
        if (_dtincrementFactor == _dtminIncrement)
        {
          dtDownIncrementButton.Enabled = false;
        }
        if (_dtincrementFactor < _dtmaxIncrement)
        {
          dtUpIncrementButton.Enabled = true;
        }
      }    
    }
    /// <summary>
    /// Flips only the "dt" custom-quantities field and marks the form changed.
    /// </summary>
    private void dtCustomQuantitiesButton_Click(object sender, System.EventArgs e)
    {
      formUpdated = true;
      _dtcustomQuantitiesEnabled = !_dtcustomQuantitiesEnabled;
    }
  }
}
