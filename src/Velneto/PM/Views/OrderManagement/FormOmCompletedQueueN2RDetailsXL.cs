/*
 * Shows the details of one completed order on a kiosk screen: vendor, consumer and product
 * information taken from the controller when the view becomes active. KioskViewActivated calls the
 * controller's EnteringForm first and only then reads the three information properties, so the
 * controller must have them ready by that point. Vendor and consumer strings are comma-separated
 * and are shown one field per line, while product lines fill a read-only scrolling text box. The
 * Done action goes back a screen, and a timeout starts over. The cart, previous, start-over,
 * queue-manager and version controls are hidden.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Windows;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Net2RetailServices;
using Velneto.RetailPlatform.Gui.WinForm;
using System.ComponentModel;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;


namespace Velneto.PM.Views.OrderManagement {
  public class FormOmCompletedQueueN2RDetailsXL
    : KioskFormBaseXL, IKioskViewTransition, IKioskActionSettings, IKioskVersionLabelSettings {
    private Velneto.RetailPlatform.Gui.WinForm.ImageBox vendorInfoImageBox;
    private Velneto.RetailPlatform.Gui.WinForm.ImageBox consumerInfoImageBox;
    private Velneto.RetailPlatform.Gui.WinForm.ImageBox ProductInfoImageBox;
    private Velneto.RetailPlatform.Gui.WinForm.ImageBox backgroundImageBox;
    private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel vendorInfoLabel;
    private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel consumerInfoLabel;
    private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel productInfoLabel;
    private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel vendorInfoData;
    private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel consumerInfoData;
    private System.Windows.Forms.TextBox productInfoData;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IMediaSupport _mm = MediaSupport.Instance;
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Hold the last formatted vendor and consumer text, reset to an empty string whenever the
    /// controller supplies null or empty input.
    /// </summary>
    private string _vendorInfo = "";
    private string _consumerInfo = "";
    /// <summary>
    /// The cast uses "as", so a controller of another type gives null and the first call in
    /// KioskViewActivated throws a NullReferenceException.
    /// </summary>
    private FormOmCompletedQueueN2RDetails.IController MyController { get { return Controller as FormOmCompletedQueueN2RDetails.IController; } }
    LoggingHelper _logger;
    public FormOmCompletedQueueN2RDetailsXL(ViewSettings viewSettings)
      : base(viewSettings) {
      InitializeComponent();

      _logger = new LoggingHelper("FormOmCompletedQueueN2RDetailsXL");

      this.ScreenTitleTextKey = "OrderManagement.OrderTrackingDetailsTitle";
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Designer Code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.backgroundImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
      this.vendorInfoImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
      this.consumerInfoImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
      this.ProductInfoImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
      this.vendorInfoLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.consumerInfoLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.productInfoLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.vendorInfoData = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.consumerInfoData = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.productInfoData = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // backgroundImageBox
      // 
      this.backgroundImageBox.DatabaseKey = "OrderManagement.DetailsBackground";
      this.backgroundImageBox.IdentifierForControl = "OrderManagement.DetailsBackground";
      this.backgroundImageBox.Location = new System.Drawing.Point(126, 110);
      this.backgroundImageBox.Name = "backgroundImageBox";
      this.backgroundImageBox.Size = new System.Drawing.Size(1225, 795);
      this.backgroundImageBox.StaticContentControl = false;
      this.backgroundImageBox.TabIndex = 2;
      // 
      // vendorInfoImageBox
      // 
      this.vendorInfoImageBox.DatabaseKey = "OrderManagement.VendorInfo";
      this.vendorInfoImageBox.IdentifierForControl = "OrderManagement.VendorInfo";
      this.vendorInfoImageBox.Location = new System.Drawing.Point(151, 165);
      this.vendorInfoImageBox.Name = "vendorInfoImageBox";
      this.vendorInfoImageBox.Size = new System.Drawing.Size(573, 98);
      this.vendorInfoImageBox.StaticContentControl = false;
      this.vendorInfoImageBox.TabIndex = 3;
      // 
      // consumerInfoImageBox
      // 
      this.consumerInfoImageBox.DatabaseKey = "OrderManagement.ConsumerInfoLarge";
      this.consumerInfoImageBox.IdentifierForControl = "OrderManagement.ConsumerInfoLarge";
      this.consumerInfoImageBox.Location = new System.Drawing.Point(151, 326);
      this.consumerInfoImageBox.Name = "consumerInfoImageBox";
      this.consumerInfoImageBox.Size = new System.Drawing.Size(573, 394);
      this.consumerInfoImageBox.StaticContentControl = false;
      this.consumerInfoImageBox.TabIndex = 4;
      // 
      // ProductInfoImageBox
      // 
      this.ProductInfoImageBox.DatabaseKey = "OrderManagement.ProductInfoLarge";
      this.ProductInfoImageBox.IdentifierForControl = "OrderManagement.ProductInfoLarge";
      this.ProductInfoImageBox.Location = new System.Drawing.Point(750, 165);
      this.ProductInfoImageBox.Name = "ProductInfoImageBox";
      this.ProductInfoImageBox.Size = new System.Drawing.Size(511, 555);
      this.ProductInfoImageBox.StaticContentControl = false;
      this.ProductInfoImageBox.TabIndex = 6;
      // 
      // vendorInfoLabel
      // 
      this.vendorInfoLabel.DatabaseKey = "OrderManagement.VendorInfoLbl";
      this.vendorInfoLabel.Font = new System.Drawing.Font("Arial", 10F);
      this.vendorInfoLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MallTitle;
      this.vendorInfoLabel.ForeColor = System.Drawing.Color.White;
      this.vendorInfoLabel.IdentifierForControl = null;
      this.vendorInfoLabel.Location = new System.Drawing.Point(151, 128);
      this.vendorInfoLabel.Name = "vendorInfoLabel";
      this.vendorInfoLabel.Size = new System.Drawing.Size(469, 24);
      this.vendorInfoLabel.StaticContentControl = true;
      this.vendorInfoLabel.TabIndex = 7;
      this.vendorInfoLabel.Text = "transparenttitleLabel";
      this.vendorInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.vendorInfoLabel.TextAlignLocked = false;
      this.vendorInfoLabel.TextColorKey = "Dialog.ButtonText";
      this.vendorInfoLabel.TextDatabaseKey = "OrderManagement.VendorInfoLbl";
      this.vendorInfoLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MallTitle;
      this.vendorInfoLabel.TextMargin = 0;
      this.vendorInfoLabel.TextOpacity = ((byte)(255));
      this.vendorInfoLabel.TextTrimming = System.Drawing.StringTrimming.Word;
      this.vendorInfoLabel.TextUseParentText = true;
      this.vendorInfoLabel.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // consumerInfoLabel
      // 
      this.consumerInfoLabel.DatabaseKey = "OrderManagement.ConsumerInfoLbl";
      this.consumerInfoLabel.Font = new System.Drawing.Font("Arial", 10F);
      this.consumerInfoLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MallTitle;
      this.consumerInfoLabel.ForeColor = System.Drawing.Color.White;
      this.consumerInfoLabel.IdentifierForControl = null;
      this.consumerInfoLabel.Location = new System.Drawing.Point(151, 286);
      this.consumerInfoLabel.Name = "consumerInfoLabel";
      this.consumerInfoLabel.Size = new System.Drawing.Size(469, 24);
      this.consumerInfoLabel.StaticContentControl = true;
      this.consumerInfoLabel.TabIndex = 8;
      this.consumerInfoLabel.Text = "transparenttitleLabel";
      this.consumerInfoLabel.TextAlignLocked = false;
      this.consumerInfoLabel.TextColorKey = "Dialog.ButtonText";
      this.consumerInfoLabel.TextDatabaseKey = "OrderManagement.ConsumerInfoLbl";
      this.consumerInfoLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MallTitle;
      this.consumerInfoLabel.TextMargin = 0;
      this.consumerInfoLabel.TextOpacity = ((byte)(255));
      this.consumerInfoLabel.TextTrimming = System.Drawing.StringTrimming.Word;
      this.consumerInfoLabel.TextUseParentText = true;
      this.consumerInfoLabel.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // productInfoLabel
      // 
      this.productInfoLabel.DatabaseKey = "OrderManagement.ProductInfoLbl";
      this.productInfoLabel.Font = new System.Drawing.Font("Arial", 10F);
      this.productInfoLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MallTitle;
      this.productInfoLabel.ForeColor = System.Drawing.Color.White;
      this.productInfoLabel.IdentifierForControl = null;
      this.productInfoLabel.Location = new System.Drawing.Point(750, 128);
      this.productInfoLabel.Name = "productInfoLabel";
      this.productInfoLabel.Size = new System.Drawing.Size(469, 24);
      this.productInfoLabel.StaticContentControl = true;
      this.productInfoLabel.TabIndex = 10;
      this.productInfoLabel.Text = "transparentLabel3";
      this.productInfoLabel.TextAlignLocked = false;
      this.productInfoLabel.TextColorKey = "Dialog.ButtonText";
      this.productInfoLabel.TextDatabaseKey = "OrderManagement.ProductInfoLbl";
      this.productInfoLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MallTitle;
      this.productInfoLabel.TextMargin = 0;
      this.productInfoLabel.TextOpacity = ((byte)(255));
      this.productInfoLabel.TextTrimming = System.Drawing.StringTrimming.Word;
      this.productInfoLabel.TextUseParentText = true;
      this.productInfoLabel.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // vendorInfoData
      // 
      this.vendorInfoData.DatabaseKey = null;
      this.vendorInfoData.Font = new System.Drawing.Font("Arial", 10F);
      this.vendorInfoData.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MallTitleData;
      this.vendorInfoData.ForeColor = System.Drawing.Color.White;
      this.vendorInfoData.IdentifierForControl = null;
      this.vendorInfoData.Location = new System.Drawing.Point(160, 171);
      this.vendorInfoData.Name = "vendorInfoData";
      this.vendorInfoData.Size = new System.Drawing.Size(556, 84);
      this.vendorInfoData.StaticContentControl = true;
      this.vendorInfoData.TabIndex = 14;
      this.vendorInfoData.Text = "transparenttitleLabel";
      this.vendorInfoData.TextAlignLocked = false;
      this.vendorInfoData.TextColorKey = null;
      this.vendorInfoData.TextDatabaseKey = null;
      this.vendorInfoData.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MallTitleData;
      this.vendorInfoData.TextMargin = 0;
      this.vendorInfoData.TextOpacity = ((byte)(255));
      this.vendorInfoData.TextTrimming = System.Drawing.StringTrimming.Word;
      this.vendorInfoData.TextUseParentText = true;
      this.vendorInfoData.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // consumerInfoData
      // 
      this.consumerInfoData.DatabaseKey = null;
      this.consumerInfoData.Font = new System.Drawing.Font("Arial", 10F);
      this.consumerInfoData.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MallTitleData;
      this.consumerInfoData.ForeColor = System.Drawing.Color.White;
      this.consumerInfoData.IdentifierForControl = null;
      this.consumerInfoData.Location = new System.Drawing.Point(160, 332);
      this.consumerInfoData.Name = "consumerInfoData";
      this.consumerInfoData.Size = new System.Drawing.Size(556, 382);
      this.consumerInfoData.StaticContentControl = true;
      this.consumerInfoData.TabIndex = 15;
      this.consumerInfoData.Text = "transparenttitleLabel";
      this.consumerInfoData.TextAlignLocked = false;
      this.consumerInfoData.TextColorKey = null;
      this.consumerInfoData.TextDatabaseKey = null;
      this.consumerInfoData.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MallTitleData;
      this.consumerInfoData.TextMargin = 0;
      this.consumerInfoData.TextOpacity = ((byte)(255));
      this.consumerInfoData.TextTrimming = System.Drawing.StringTrimming.Word;
      this.consumerInfoData.TextUseParentText = true;
      this.consumerInfoData.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // productInfoData
      // 
      this.productInfoData.BackColor = System.Drawing.SystemColors.Control;
      this.productInfoData.Font = new System.Drawing.Font("Courier New", 12F);
      this.productInfoData.Location = new System.Drawing.Point(750, 165);
      this.productInfoData.Multiline = true;
      this.productInfoData.Name = "productInfoData";
      this.productInfoData.ReadOnly = true;
      this.productInfoData.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.productInfoData.Size = new System.Drawing.Size(511, 555);
      this.productInfoData.TabIndex = 17;
      // 
      // FormOmCompletedQueueN2RDetailsXL
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(240)))), ((int)(((byte)(237)))));
      this.ClientSize = new System.Drawing.Size(1920, 1080);
      this.ControlBox = false;
      this.Controls.Add(this.productInfoData);
      this.Controls.Add(this.consumerInfoData);
      this.Controls.Add(this.vendorInfoData);
      this.Controls.Add(this.productInfoLabel);
      this.Controls.Add(this.consumerInfoLabel);
      this.Controls.Add(this.vendorInfoLabel);
      this.Controls.Add(this.ProductInfoImageBox);
      this.Controls.Add(this.consumerInfoImageBox);
      this.Controls.Add(this.vendorInfoImageBox);
      this.Controls.Add(this.backgroundImageBox);
      this.MaximizeBox = false;
      this.MessageText = "";
      this.MinimizeBox = false;
      this.Name = "FormOmCompletedQueueN2RDetailsXL";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "FormOmCompletedQueueN2RDetailsXL";
      this.Controls.SetChildIndex(this.backgroundImageBox, 0);
      this.Controls.SetChildIndex(this.vendorInfoImageBox, 0);
      this.Controls.SetChildIndex(this.consumerInfoImageBox, 0);
      this.Controls.SetChildIndex(this.ProductInfoImageBox, 0);
      this.Controls.SetChildIndex(this.vendorInfoLabel, 0);
      this.Controls.SetChildIndex(this.consumerInfoLabel, 0);
      this.Controls.SetChildIndex(this.productInfoLabel, 0);
      this.Controls.SetChildIndex(this.vendorInfoData, 0);
      this.Controls.SetChildIndex(this.consumerInfoData, 0);
      this.Controls.SetChildIndex(this.productInfoData, 0);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
    public override bool CartVisible { get { return false; } }

    /// <summary>
    /// Acts like the Done action: both return to the previous view through HandlePrevious.
    /// </summary>
    private void okButton_Click(object sender, EventArgs e) {
      HandlePrevious();
    }

    #region IKioskViewTransition Members

    public void KioskViewActivated() {
      // EnteringForm must run before the information properties are read, since the three setters
      // below depend on what the controller holds at that moment.
      MyController.EnteringForm();

      SetVendorInfo(MyController.VendorInformation);
      SetConsumerInfo(MyController.ConsumerInformation);
      SetProductInfo(MyController.ProductInformation);
    }
    #endregion

    #region IKioskActionSettings Members

    public bool ActionVisible { get { return true; } }

    public string ActionGraphicKey { get { return "Common.SmallDone"; } }

    public string ActionTextKey { get { return "Common.Done"; } }

    #endregion

    public override bool PreviousVisible {
      get { return false; }
    }

    public override bool StartOverVisible {
      get { return false; }
    }

    public override void HandleAction() {
      HandlePrevious();
    }

    /// <summary>
    /// An idle timeout returns to the start of the flow rather than to the previous screen.
    /// </summary>
    public override void HandleTimeout() {
      HandleStartOver();
    }

    /// <summary>
    /// Both checks return true, so leaving by previous or start-over is never blocked from this
    /// form.
    /// </summary>
    protected override bool VerifyPrevious() { return true; }
    protected override bool VerifyStartOver() { return true; }

    public override bool QueueManagerButtonVisible {
      get {
          return false;
      }
    }

    #region IKioskVersionLabelSettings Members

    public virtual bool VersionLabelVisible {
      get {
          return false;
      }
    }

    #endregion

    /// <summary>
    /// Null or empty input clears the label; otherwise each comma becomes a line break, so
    /// "Shop,Main St" shows as two lines.
    /// </summary>
    void SetVendorInfo(string str) {
      if ((str == null) || str.Length == 0)
        _vendorInfo = "";
      else {
        _vendorInfo = SplitInfo(str);

      }
      vendorInfoData.Text = _vendorInfo;
    }

    void SetConsumerInfo(string str) {
      if ((str == null) || str.Length == 0)
        _consumerInfo = "";
      else {
        _consumerInfo = SplitInfo(str);
      }
      consumerInfoData.Text = _consumerInfo;
    }
    /// <summary>
    /// A null or empty array leaves the text box's earlier lines in place, whereas the vendor and
    /// consumer setters clear their labels.
    /// </summary>
    void SetProductInfo(string[] lines){
        if ((lines != null) && lines.Length>0) {
            productInfoData.Lines = lines;
        }
    }
    /// <summary>
    /// Splits on commas and joins with "\n" without trimming, so "a, b," becomes "a", " b" and an
    /// empty last line. Returns null for null or empty input, which both callers rule out first.
    /// </summary>
    string SplitInfo(string info) {
      if ((info == null) || info.Length == 0)
        return null;
      StringBuilder b = new StringBuilder();
      string[] strings = info.Split(",".ToCharArray());
      for (int i=0; i<strings.Length; i++) {
        b.Append(strings[i]);
        if (i+1 < strings.Length)
          b.Append("\n");
      }
      return b.ToString();
    }
  }
}
