using Velneto.RetailPlatform.Gui.WinForm;
namespace Velneto.DPS.EnterOrder
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using System.ComponentModel;
  using Velneto.DPS.Preview2;
  using System.Drawing.Drawing2D;
  using Velneto.RetailPlatform.Imaging.ImageObjects;
  using System.Timers;
  using Velneto.RetailPlatform.Config;
  using Velneto.DPS.ManageOrders;
  using Microsoft.ApplicationBlocks.UIProcess;

  // Form used for entering an order.

  /// <summary>
  /// Summary description for FormMakeoverOrder.
  /// </summary>
  public partial class FormMakeoverOrder : FormDPSBase, IKioskViewTransition, IKioskViewTransition2
  {
    #region Windows Form Designer generated code
    private void InitializeComponent()
    {
      this.btnStart = new ImageButton();
      this.lblOrderNumber = new TransparentLabel();
      this.lblFirstName = new TransparentLabel();
      this.lblLastName = new TransparentLabel();
      this.lblPhone = new TransparentLabel();
      this.lblEmail = new TransparentLabel();
      this.lblInputSource = new TransparentLabel();
      this.lblPrintSize = new TransparentLabel();
      this.lblStart = new TransparentLabel();
      this.lblInputSetting1 = new TransparentLabel();
      this.lblInputSetting2 = new TransparentLabel();
      this.lblInputSetting3 = new TransparentLabel();
      this.txtInputSetting1 = new TransparentLabel();
      this.txtInputSetting2 = new TransparentLabel();
      this.txtInputSetting3 = new TransparentLabel();
      this.lblOrderInformation = new TransparentLabel();
      this.transparentLabel1 = new TransparentLabel();
      this.lblPriority2 = new TransparentLabel();
      this.btnPriority2 = new ImageToggleButton();
      this.txtOrderID = new TransparentLabel();
      this.txtPhone = new TransparentLabel();
      this.txtFirstName = new TransparentLabel();
      this.txtLastName = new TransparentLabel();
      this.txtEmail = new TransparentLabel();
      this.txtInputSource = new TransparentLabel();
      this.btnCancel = new ImageButton();
      this.transparentLabel4 = new TransparentLabel();
      this.imageBox1 = new ImageBox();
      this.imageBox3 = new ImageBox();
      this.imageBox5 = new ImageBox();
      this.btnEnableFrontPrint = new ImageToggleButton();
      this.lblFrontPrint = new TransparentLabel();
      this.lblSatin = new TransparentLabel();
      this.btnSatin = new ImageToggleButton();
      this.lblGlossy = new TransparentLabel();
      this.btnGlossy = new ImageToggleButton();
      this.transparentLabel5 = new TransparentLabel();
      this.btnAcceptProd1 = new ImageToggleButton();
      this.transparentLabel7 = new TransparentLabel();
      this.lblNameProd1 = new TransparentLabel();
      this.lblQtyProd1 = new TransparentLabel();
      this.lblNameProd2 = new TransparentLabel();
      this.lblQtyProd2 = new TransparentLabel();
      this.btnAcceptProd2 = new ImageToggleButton();
      this.lblNameProd3 = new TransparentLabel();
      this.lblQtyProd3 = new TransparentLabel();
      this.btnAcceptProd3 = new ImageToggleButton();
      this.lblNameProd4 = new TransparentLabel();
      this.lblQtyProd4 = new TransparentLabel();
      this.btnAcceptProd4 = new ImageToggleButton();
      this.lblNameProd5 = new TransparentLabel();
      this.lblQtyProd5 = new TransparentLabel();
      this.btnAcceptProd5 = new ImageToggleButton();
      this.AlarmTextSlider = new ImageButton();
      this.AlarmTextUp = new ImageButton();
      this.AlarmTextDown = new ImageButton();
      this.AlarmTextSliderTrack = new ImageBox();
      this.imageBox6 = new ImageBox();
      this.lblPrintFinishHeader = new TransparentLabel();
      this.imageBox2 = new ImageBox();
      this.timer1 = new System.Timers.Timer();
      this.labelPleaseWait = new TransparentLabel();
      this.btnEnableRedEye = new ImageToggleButton();
      this.transparentLabel6 = new TransparentLabel();
      this.btnPreviewProd1 = new ImageButton();
      this.btnPreviewProd2 = new ImageButton();
      this.btnPreviewProd3 = new ImageButton();
      this.btnPreviewProd4 = new ImageButton();
      this.btnPreviewProd5 = new ImageButton();
      this.btnEnableWhiteBorder = new ImageToggleButton();
      this.transparentLabel2 = new TransparentLabel();
      this.transparentLabel9 = new TransparentLabel();
      this.imageBox7 = new ImageBox();
      this.imageBox8 = new ImageBox();
      this.imageBox9 = new ImageBox();
      this.lblDropListImgProcOptions = new TransparentLabel();
      this.dropListImgProcOptions = new DropList();
      this.lblInputSetting4 = new TransparentLabel();
      this.txtInputSetting4 = new TransparentLabel();
      this.lblPriority = new TransparentLabel();
      this.txtPriority = new TransparentLabel();
      this.picturePackageBase = new ImageBox();
      ((System.ComponentModel.ISupportInitialize)(this.timer1)).BeginInit();
      this.SuspendLayout();
      // 
      // btnStart
      // 
      this.btnStart.DatabaseKey = "FormEnterOrder.btnStart";
      this.btnStart.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnStart.Hilighted = false;
      this.btnStart.IdentifierForControl = null;
      this.btnStart.Location = new System.Drawing.Point(903, 627);
      this.btnStart.Name = "btnStart";
      this.btnStart.SecureLogging = false;
      this.btnStart.Size = new System.Drawing.Size(85, 85);
      this.btnStart.StaticContentControl = true;
      this.btnStart.TabIndex = 41;
      this.btnStart.Text = null;
      this.btnStart.TextAlignLocked = false;
      this.btnStart.TextColorKey = null;
      this.btnStart.TextDatabaseKey = null;
      this.btnStart.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnStart.TextMargin = 0;
      this.btnStart.TextOpacity = 255;
      this.btnStart.TextTrimming = System.Drawing.StringTrimming.Word;
      this.btnStart.TextUseParentText = false;
      this.btnStart.Trimming = System.Drawing.StringTrimming.Word;
      this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
      // 
      // lblOrderNumber
      // 
      this.lblOrderNumber.DatabaseKey = "FormEnterOrder.lblOrderNumber";
      this.lblOrderNumber.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.lblOrderNumber.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblOrderNumber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblOrderNumber.IdentifierForControl = null;
      this.lblOrderNumber.Location = new System.Drawing.Point(22, 120);
      this.lblOrderNumber.Name = "lblOrderNumber";
      this.lblOrderNumber.Size = new System.Drawing.Size(165, 18);
      this.lblOrderNumber.StaticContentControl = true;
      this.lblOrderNumber.TabIndex = 0;
      this.lblOrderNumber.Text = "label";
      this.lblOrderNumber.TextAlignLocked = false;
      this.lblOrderNumber.TextColorKey = null;
      this.lblOrderNumber.TextDatabaseKey = "FormEnterOrder.lblOrderNumber";
      this.lblOrderNumber.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblOrderNumber.TextMargin = 0;
      this.lblOrderNumber.TextOpacity = 255;
      this.lblOrderNumber.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblOrderNumber.TextUseParentText = true;
      this.lblOrderNumber.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // lblFirstName
      // 
      this.lblFirstName.DatabaseKey = "FormEnterOrder.lblFirstName";
      this.lblFirstName.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.lblFirstName.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblFirstName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblFirstName.IdentifierForControl = null;
      this.lblFirstName.Location = new System.Drawing.Point(22, 137);
      this.lblFirstName.Name = "lblFirstName";
      this.lblFirstName.Size = new System.Drawing.Size(165, 18);
      this.lblFirstName.StaticContentControl = true;
      this.lblFirstName.TabIndex = 2;
      this.lblFirstName.Text = "label";
      this.lblFirstName.TextAlignLocked = false;
      this.lblFirstName.TextColorKey = null;
      this.lblFirstName.TextDatabaseKey = "FormEnterOrder.lblFirstName";
      this.lblFirstName.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblFirstName.TextMargin = 0;
      this.lblFirstName.TextOpacity = 255;
      this.lblFirstName.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblFirstName.TextUseParentText = true;
      this.lblFirstName.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // lblLastName
      // 
      this.lblLastName.DatabaseKey = "FormEnterOrder.lblLastName";
      this.lblLastName.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.lblLastName.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblLastName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblLastName.IdentifierForControl = null;
      this.lblLastName.Location = new System.Drawing.Point(22, 154);
      this.lblLastName.Name = "lblLastName";
      this.lblLastName.Size = new System.Drawing.Size(165, 18);
      this.lblLastName.StaticContentControl = true;
      this.lblLastName.TabIndex = 4;
      this.lblLastName.Text = "label";
      this.lblLastName.TextAlignLocked = false;
      this.lblLastName.TextColorKey = null;
      this.lblLastName.TextDatabaseKey = "FormEnterOrder.lblLastName";
      this.lblLastName.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblLastName.TextMargin = 0;
      this.lblLastName.TextOpacity = 255;
      this.lblLastName.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblLastName.TextUseParentText = true;
      this.lblLastName.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // lblPhone
      // 
      this.lblPhone.DatabaseKey = "FormEnterOrder.lblPhone";
      this.lblPhone.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.lblPhone.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblPhone.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblPhone.IdentifierForControl = null;
      this.lblPhone.Location = new System.Drawing.Point(22, 171);
      this.lblPhone.Name = "lblPhone";
      this.lblPhone.Size = new System.Drawing.Size(165, 18);
      this.lblPhone.StaticContentControl = true;
      this.lblPhone.TabIndex = 6;
      this.lblPhone.Text = "label";
      this.lblPhone.TextAlignLocked = false;
      this.lblPhone.TextColorKey = null;
      this.lblPhone.TextDatabaseKey = "FormEnterOrder.lblPhone";
      this.lblPhone.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblPhone.TextMargin = 0;
      this.lblPhone.TextOpacity = 255;
      this.lblPhone.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblPhone.TextUseParentText = true;
      this.lblPhone.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // lblEmail
      // 
      this.lblEmail.DatabaseKey = "FormEnterOrder.lblEmail";
      this.lblEmail.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.lblEmail.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblEmail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblEmail.IdentifierForControl = null;
      this.lblEmail.Location = new System.Drawing.Point(22, 188);
      this.lblEmail.Name = "lblEmail";
      this.lblEmail.Size = new System.Drawing.Size(165, 18);
      this.lblEmail.StaticContentControl = true;
      this.lblEmail.TabIndex = 10;
      this.lblEmail.Text = "label";
      this.lblEmail.TextAlignLocked = false;
      this.lblEmail.TextColorKey = null;
      this.lblEmail.TextDatabaseKey = "FormEnterOrder.lblEmail";
      this.lblEmail.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblEmail.TextMargin = 0;
      this.lblEmail.TextOpacity = 255;
      this.lblEmail.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblEmail.TextUseParentText = true;
      this.lblEmail.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // lblInputSource
      // 
      this.lblInputSource.DatabaseKey = "FormEnterOrder.lblInputSource";
      this.lblInputSource.Font = new System.Drawing.Font("Arial", 9.5F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.lblInputSource.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblInputSource.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblInputSource.IdentifierForControl = null;
      this.lblInputSource.Location = new System.Drawing.Point(33, 222);
      this.lblInputSource.Name = "lblInputSource";
      this.lblInputSource.Size = new System.Drawing.Size(157, 18);
      this.lblInputSource.StaticContentControl = true;
      this.lblInputSource.TabIndex = 179;
      this.lblInputSource.Text = "label";
      this.lblInputSource.TextAlignLocked = false;
      this.lblInputSource.TextColorKey = null;
      this.lblInputSource.TextDatabaseKey = "FormEnterOrder.lblInputSource";
      this.lblInputSource.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblInputSource.TextMargin = 0;
      this.lblInputSource.TextOpacity = 255;
      this.lblInputSource.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblInputSource.TextUseParentText = true;
      this.lblInputSource.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // lblPrintSize
      // 
      this.lblPrintSize.DatabaseKey = "FormMakeover.ProductInfo";
      this.lblPrintSize.Font = new System.Drawing.Font("Arial", 12F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.lblPrintSize.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblPrintSize.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblPrintSize.IdentifierForControl = null;
      this.lblPrintSize.Location = new System.Drawing.Point(399, 91);
      this.lblPrintSize.Name = "lblPrintSize";
      this.lblPrintSize.Size = new System.Drawing.Size(600, 20);
      this.lblPrintSize.StaticContentControl = true;
      this.lblPrintSize.TabIndex = 196;
      this.lblPrintSize.Text = "label";
      this.lblPrintSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblPrintSize.TextAlignLocked = false;
      this.lblPrintSize.TextColorKey = null;
      this.lblPrintSize.TextDatabaseKey = "FormMakeover.ProductInfo";
      this.lblPrintSize.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblPrintSize.TextMargin = 0;
      this.lblPrintSize.TextOpacity = 255;
      this.lblPrintSize.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblPrintSize.TextUseParentText = true;
      this.lblPrintSize.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // lblStart
      // 
      this.lblStart.DatabaseKey = "FormEnterOrder.lblStart";
      this.lblStart.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblStart.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblStart.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblStart.IdentifierForControl = null;
      this.lblStart.Location = new System.Drawing.Point(882, 717);
      this.lblStart.Name = "lblStart";
      this.lblStart.Size = new System.Drawing.Size(122, 22);
      this.lblStart.StaticContentControl = true;
      this.lblStart.TabIndex = 224;
      this.lblStart.Text = "label";
      this.lblStart.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.lblStart.TextAlignLocked = false;
      this.lblStart.TextColorKey = null;
      this.lblStart.TextDatabaseKey = "FormEnterOrder.lblStart";
      this.lblStart.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblStart.TextMargin = 0;
      this.lblStart.TextOpacity = 255;
      this.lblStart.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblStart.TextUseParentText = true;
      this.lblStart.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // lblInputSetting1
      // 
      this.lblInputSetting1.DatabaseKey = "";
      this.lblInputSetting1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblInputSetting1.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblInputSetting1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblInputSetting1.IdentifierForControl = null;
      this.lblInputSetting1.Location = new System.Drawing.Point(33, 256);
      this.lblInputSetting1.Name = "lblInputSetting1";
      this.lblInputSetting1.Size = new System.Drawing.Size(157, 18);
      this.lblInputSetting1.StaticContentControl = true;
      this.lblInputSetting1.TabIndex = 236;
      this.lblInputSetting1.Text = "label";
      this.lblInputSetting1.TextAlignLocked = false;
      this.lblInputSetting1.TextColorKey = null;
      this.lblInputSetting1.TextDatabaseKey = "";
      this.lblInputSetting1.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblInputSetting1.TextMargin = 0;
      this.lblInputSetting1.TextOpacity = 255;
      this.lblInputSetting1.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblInputSetting1.TextUseParentText = true;
      this.lblInputSetting1.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // lblInputSetting2
      // 
      this.lblInputSetting2.DatabaseKey = "";
      this.lblInputSetting2.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.lblInputSetting2.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblInputSetting2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblInputSetting2.IdentifierForControl = null;
      this.lblInputSetting2.Location = new System.Drawing.Point(33, 273);
      this.lblInputSetting2.Name = "lblInputSetting2";
      this.lblInputSetting2.Size = new System.Drawing.Size(157, 18);
      this.lblInputSetting2.StaticContentControl = true;
      this.lblInputSetting2.TabIndex = 237;
      this.lblInputSetting2.Text = "label";
      this.lblInputSetting2.TextAlignLocked = false;
      this.lblInputSetting2.TextColorKey = null;
      this.lblInputSetting2.TextDatabaseKey = "";
      this.lblInputSetting2.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblInputSetting2.TextMargin = 0;
      this.lblInputSetting2.TextOpacity = 255;
      this.lblInputSetting2.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblInputSetting2.TextUseParentText = true;
      this.lblInputSetting2.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // lblInputSetting3
      // 
      this.lblInputSetting3.DatabaseKey = "";
      this.lblInputSetting3.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.lblInputSetting3.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblInputSetting3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblInputSetting3.IdentifierForControl = null;
      this.lblInputSetting3.Location = new System.Drawing.Point(33, 290);
      this.lblInputSetting3.Name = "lblInputSetting3";
      this.lblInputSetting3.Size = new System.Drawing.Size(157, 18);
      this.lblInputSetting3.StaticContentControl = true;
      this.lblInputSetting3.TabIndex = 238;
      this.lblInputSetting3.Text = "label";
      this.lblInputSetting3.TextAlignLocked = false;
      this.lblInputSetting3.TextColorKey = null;
      this.lblInputSetting3.TextDatabaseKey = "";
      this.lblInputSetting3.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblInputSetting3.TextMargin = 0;
      this.lblInputSetting3.TextOpacity = 255;
      this.lblInputSetting3.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblInputSetting3.TextUseParentText = true;
      this.lblInputSetting3.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // txtInputSetting1
      // 
      this.txtInputSetting1.AutoEllipsis = true;
      this.txtInputSetting1.DatabaseKey = "";
      this.txtInputSetting1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtInputSetting1.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.txtInputSetting1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.txtInputSetting1.IdentifierForControl = null;
      this.txtInputSetting1.Location = new System.Drawing.Point(190, 256);
      this.txtInputSetting1.Name = "txtInputSetting1";
      this.txtInputSetting1.Size = new System.Drawing.Size(175, 15);
      this.txtInputSetting1.StaticContentControl = true;
      this.txtInputSetting1.TabIndex = 244;
      this.txtInputSetting1.Text = "label";
      this.txtInputSetting1.TextAlignLocked = false;
      this.txtInputSetting1.TextColorKey = "Text.Value";
      this.txtInputSetting1.TextDatabaseKey = "";
      this.txtInputSetting1.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.txtInputSetting1.TextMargin = 0;
      this.txtInputSetting1.TextOpacity = 255;
      this.txtInputSetting1.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
      this.txtInputSetting1.TextUseParentText = true;
      this.txtInputSetting1.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
      // 
      // txtInputSetting2
      // 
      this.txtInputSetting2.AutoEllipsis = true;
      this.txtInputSetting2.DatabaseKey = "";
      this.txtInputSetting2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtInputSetting2.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.txtInputSetting2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.txtInputSetting2.IdentifierForControl = null;
      this.txtInputSetting2.Location = new System.Drawing.Point(190, 273);
      this.txtInputSetting2.Name = "txtInputSetting2";
      this.txtInputSetting2.Size = new System.Drawing.Size(175, 15);
      this.txtInputSetting2.StaticContentControl = true;
      this.txtInputSetting2.TabIndex = 245;
      this.txtInputSetting2.Text = "label";
      this.txtInputSetting2.TextAlignLocked = false;
      this.txtInputSetting2.TextColorKey = "Text.Value";
      this.txtInputSetting2.TextDatabaseKey = "";
      this.txtInputSetting2.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.txtInputSetting2.TextMargin = 0;
      this.txtInputSetting2.TextOpacity = 255;
      this.txtInputSetting2.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
      this.txtInputSetting2.TextUseParentText = true;
      this.txtInputSetting2.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
      // 
      // txtInputSetting3
      // 
      this.txtInputSetting3.AutoEllipsis = true;
      this.txtInputSetting3.DatabaseKey = "";
      this.txtInputSetting3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtInputSetting3.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.txtInputSetting3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.txtInputSetting3.IdentifierForControl = null;
      this.txtInputSetting3.Location = new System.Drawing.Point(190, 290);
      this.txtInputSetting3.Name = "txtInputSetting3";
      this.txtInputSetting3.Size = new System.Drawing.Size(175, 15);
      this.txtInputSetting3.StaticContentControl = true;
      this.txtInputSetting3.TabIndex = 246;
      this.txtInputSetting3.Text = "label";
      this.txtInputSetting3.TextAlignLocked = false;
      this.txtInputSetting3.TextColorKey = "Text.Value";
      this.txtInputSetting3.TextDatabaseKey = "";
      this.txtInputSetting3.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.txtInputSetting3.TextMargin = 0;
      this.txtInputSetting3.TextOpacity = 255;
      this.txtInputSetting3.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
      this.txtInputSetting3.TextUseParentText = true;
      this.txtInputSetting3.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
      // 
      // lblOrderInformation
      // 
      this.lblOrderInformation.DatabaseKey = "FormEnterOrder.lblOrderInformation";
      this.lblOrderInformation.Font = new System.Drawing.Font("Arial", 12F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.lblOrderInformation.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblOrderInformation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblOrderInformation.IdentifierForControl = null;
      this.lblOrderInformation.Location = new System.Drawing.Point(19, 91);
      this.lblOrderInformation.Name = "lblOrderInformation";
      this.lblOrderInformation.Size = new System.Drawing.Size(350, 20);
      this.lblOrderInformation.StaticContentControl = true;
      this.lblOrderInformation.TabIndex = 261;
      this.lblOrderInformation.Text = "label";
      this.lblOrderInformation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblOrderInformation.TextAlignLocked = false;
      this.lblOrderInformation.TextColorKey = null;
      this.lblOrderInformation.TextDatabaseKey = "FormEnterOrder.lblOrderInformation";
      this.lblOrderInformation.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblOrderInformation.TextMargin = 0;
      this.lblOrderInformation.TextOpacity = 255;
      this.lblOrderInformation.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblOrderInformation.TextUseParentText = true;
      this.lblOrderInformation.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // transparentLabel1
      // 
      this.transparentLabel1.DatabaseKey = "FormEnterOrder.lblOrderSettings";
      this.transparentLabel1.Font = new System.Drawing.Font("Arial", 9.5F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.transparentLabel1.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.transparentLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.transparentLabel1.IdentifierForControl = null;
      this.transparentLabel1.Location = new System.Drawing.Point(22, 205);
      this.transparentLabel1.Name = "transparentLabel1";
      this.transparentLabel1.Size = new System.Drawing.Size(347, 18);
      this.transparentLabel1.StaticContentControl = true;
      this.transparentLabel1.TabIndex = 263;
      this.transparentLabel1.Text = "label";
      this.transparentLabel1.TextAlignLocked = false;
      this.transparentLabel1.TextColorKey = null;
      this.transparentLabel1.TextDatabaseKey = "FormEnterOrder.lblOrderSettings";
      this.transparentLabel1.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.transparentLabel1.TextMargin = 0;
      this.transparentLabel1.TextOpacity = 255;
      this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
      this.transparentLabel1.TextUseParentText = true;
      this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // lblPriority2
      // 
      this.lblPriority2.DatabaseKey = "FormMakeover.TopQueue";
      this.lblPriority2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblPriority2.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.lblPriority2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblPriority2.IdentifierForControl = null;
      this.lblPriority2.Location = new System.Drawing.Point(94, 375);
      this.lblPriority2.Name = "lblPriority2";
      this.lblPriority2.Size = new System.Drawing.Size(250, 40);
      this.lblPriority2.StaticContentControl = true;
      this.lblPriority2.TabIndex = 270;
      this.lblPriority2.Text = "label";
      this.lblPriority2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblPriority2.TextAlignLocked = false;
      this.lblPriority2.TextColorKey = null;
      this.lblPriority2.TextDatabaseKey = "FormMakeover.TopQueue";
      this.lblPriority2.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.lblPriority2.TextMargin = 0;
      this.lblPriority2.TextOpacity = 255;
      this.lblPriority2.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblPriority2.TextUseParentText = true;
      this.lblPriority2.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // btnPriority2
      // 
      this.btnPriority2.Checked = false;
      this.btnPriority2.DatabaseKey = "CommonForm.checkBox";
      this.btnPriority2.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnPriority2.Hilighted = false;
      this.btnPriority2.IdentifierForControl = null;
      this.btnPriority2.Location = new System.Drawing.Point(34, 374);
      this.btnPriority2.Name = "btnPriority2";
      this.btnPriority2.SecureLogging = false;
      this.btnPriority2.Size = new System.Drawing.Size(48, 48);
      this.btnPriority2.StaticContentControl = true;
      this.btnPriority2.TabIndex = 269;
      this.btnPriority2.Tag = "6";
      this.btnPriority2.Text = null;
      this.btnPriority2.TextAlignLocked = false;
      this.btnPriority2.TextColorKey = null;
      this.btnPriority2.TextDatabaseKey = null;
      this.btnPriority2.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnPriority2.TextMargin = 0;
      this.btnPriority2.TextOpacity = 255;
      this.btnPriority2.TextTrimming = System.Drawing.StringTrimming.Word;
      this.btnPriority2.TextUseParentText = false;
      this.btnPriority2.Trimming = System.Drawing.StringTrimming.Word;
      this.btnPriority2.Click += new System.EventHandler(this.btnPriority_Click);
      // 
      // txtOrderID
      // 
      this.txtOrderID.AutoEllipsis = true;
      this.txtOrderID.DatabaseKey = "";
      this.txtOrderID.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtOrderID.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.txtOrderID.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.txtOrderID.IdentifierForControl = null;
      this.txtOrderID.Location = new System.Drawing.Point(190, 120);
      this.txtOrderID.Name = "txtOrderID";
      this.txtOrderID.Size = new System.Drawing.Size(175, 18);
      this.txtOrderID.StaticContentControl = true;
      this.txtOrderID.TabIndex = 275;
      this.txtOrderID.Text = "label";
      this.txtOrderID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.txtOrderID.TextAlignLocked = false;
      this.txtOrderID.TextColorKey = "Text.Value";
      this.txtOrderID.TextDatabaseKey = "";
      this.txtOrderID.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.txtOrderID.TextMargin = 0;
      this.txtOrderID.TextOpacity = 255;
      this.txtOrderID.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
      this.txtOrderID.TextUseParentText = true;
      this.txtOrderID.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
      // 
      // txtPhone
      // 
      this.txtPhone.AutoEllipsis = true;
      this.txtPhone.DatabaseKey = "";
      this.txtPhone.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtPhone.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.txtPhone.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.txtPhone.IdentifierForControl = null;
      this.txtPhone.Location = new System.Drawing.Point(190, 171);
      this.txtPhone.Name = "txtPhone";
      this.txtPhone.Size = new System.Drawing.Size(175, 18);
      this.txtPhone.StaticContentControl = true;
      this.txtPhone.TabIndex = 276;
      this.txtPhone.Text = "label";
      this.txtPhone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.txtPhone.TextAlignLocked = false;
      this.txtPhone.TextColorKey = "Text.Value";
      this.txtPhone.TextDatabaseKey = "";
      this.txtPhone.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.txtPhone.TextMargin = 0;
      this.txtPhone.TextOpacity = 255;
      this.txtPhone.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
      this.txtPhone.TextUseParentText = true;
      this.txtPhone.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
      // 
      // txtFirstName
      // 
      this.txtFirstName.AutoEllipsis = true;
      this.txtFirstName.DatabaseKey = "";
      this.txtFirstName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtFirstName.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.txtFirstName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.txtFirstName.IdentifierForControl = null;
      this.txtFirstName.Location = new System.Drawing.Point(190, 137);
      this.txtFirstName.Name = "txtFirstName";
      this.txtFirstName.Size = new System.Drawing.Size(175, 18);
      this.txtFirstName.StaticContentControl = true;
      this.txtFirstName.TabIndex = 279;
      this.txtFirstName.Text = "label";
      this.txtFirstName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.txtFirstName.TextAlignLocked = false;
      this.txtFirstName.TextColorKey = "Text.Value";
      this.txtFirstName.TextDatabaseKey = "";
      this.txtFirstName.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.txtFirstName.TextMargin = 0;
      this.txtFirstName.TextOpacity = 255;
      this.txtFirstName.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
      this.txtFirstName.TextUseParentText = true;
      this.txtFirstName.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
      // 
      // txtLastName
      // 
      this.txtLastName.AutoEllipsis = true;
      this.txtLastName.DatabaseKey = "";
      this.txtLastName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtLastName.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.txtLastName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.txtLastName.IdentifierForControl = null;
      this.txtLastName.Location = new System.Drawing.Point(190, 154);
      this.txtLastName.Name = "txtLastName";
      this.txtLastName.Size = new System.Drawing.Size(175, 18);
      this.txtLastName.StaticContentControl = true;
      this.txtLastName.TabIndex = 280;
      this.txtLastName.Text = "label";
      this.txtLastName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.txtLastName.TextAlignLocked = false;
      this.txtLastName.TextColorKey = "Text.Value";
      this.txtLastName.TextDatabaseKey = "";
      this.txtLastName.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.txtLastName.TextMargin = 0;
      this.txtLastName.TextOpacity = 255;
      this.txtLastName.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
      this.txtLastName.TextUseParentText = true;
      this.txtLastName.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
      // 
      // txtEmail
      // 
      this.txtEmail.AutoEllipsis = true;
      this.txtEmail.DatabaseKey = "";
      this.txtEmail.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtEmail.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.txtEmail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.txtEmail.IdentifierForControl = null;
      this.txtEmail.Location = new System.Drawing.Point(190, 188);
      this.txtEmail.Name = "txtEmail";
      this.txtEmail.Size = new System.Drawing.Size(175, 18);
      this.txtEmail.StaticContentControl = true;
      this.txtEmail.TabIndex = 281;
      this.txtEmail.Text = "label";
      this.txtEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.txtEmail.TextAlignLocked = false;
      this.txtEmail.TextColorKey = "Text.Value";
      this.txtEmail.TextDatabaseKey = "";
      this.txtEmail.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.txtEmail.TextMargin = 0;
      this.txtEmail.TextOpacity = 255;
      this.txtEmail.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
      this.txtEmail.TextUseParentText = true;
      this.txtEmail.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
      // 
      // txtInputSource
      // 
      this.txtInputSource.AutoEllipsis = true;
      this.txtInputSource.DatabaseKey = "";
      this.txtInputSource.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtInputSource.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.txtInputSource.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.txtInputSource.IdentifierForControl = null;
      this.txtInputSource.Location = new System.Drawing.Point(190, 222);
      this.txtInputSource.Name = "txtInputSource";
      this.txtInputSource.Size = new System.Drawing.Size(175, 15);
      this.txtInputSource.StaticContentControl = true;
      this.txtInputSource.TabIndex = 282;
      this.txtInputSource.Text = "label";
      this.txtInputSource.TextAlignLocked = false;
      this.txtInputSource.TextColorKey = "Text.Value";
      this.txtInputSource.TextDatabaseKey = "";
      this.txtInputSource.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.txtInputSource.TextMargin = 0;
      this.txtInputSource.TextOpacity = 255;
      this.txtInputSource.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
      this.txtInputSource.TextUseParentText = true;
      this.txtInputSource.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
      // 
      // btnCancel
      // 
      this.btnCancel.DatabaseKey = "CommonForm.CancelSmallGold";
      this.btnCancel.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnCancel.Hilighted = false;
      this.btnCancel.IdentifierForControl = null;
      this.btnCancel.Location = new System.Drawing.Point(746, 645);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.SecureLogging = false;
      this.btnCancel.Size = new System.Drawing.Size(56, 56);
      this.btnCancel.StaticContentControl = true;
      this.btnCancel.TabIndex = 283;
      this.btnCancel.Text = null;
      this.btnCancel.TextAlignLocked = false;
      this.btnCancel.TextColorKey = null;
      this.btnCancel.TextDatabaseKey = null;
      this.btnCancel.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnCancel.TextMargin = 0;
      this.btnCancel.TextOpacity = 255;
      this.btnCancel.TextTrimming = System.Drawing.StringTrimming.Word;
      this.btnCancel.TextUseParentText = false;
      this.btnCancel.Trimming = System.Drawing.StringTrimming.Word;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // transparentLabel4
      // 
      this.transparentLabel4.DatabaseKey = "Common.Cancel";
      this.transparentLabel4.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.transparentLabel4.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.transparentLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.transparentLabel4.IdentifierForControl = null;
      this.transparentLabel4.Location = new System.Drawing.Point(724, 704);
      this.transparentLabel4.Name = "transparentLabel4";
      this.transparentLabel4.Size = new System.Drawing.Size(100, 35);
      this.transparentLabel4.StaticContentControl = true;
      this.transparentLabel4.TabIndex = 284;
      this.transparentLabel4.Text = "label";
      this.transparentLabel4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.transparentLabel4.TextAlignLocked = false;
      this.transparentLabel4.TextColorKey = null;
      this.transparentLabel4.TextDatabaseKey = "Common.Cancel";
      this.transparentLabel4.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.transparentLabel4.TextMargin = 0;
      this.transparentLabel4.TextOpacity = 255;
      this.transparentLabel4.TextTrimming = System.Drawing.StringTrimming.Word;
      this.transparentLabel4.TextUseParentText = true;
      this.transparentLabel4.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // imageBox1
      // 
      this.imageBox1.DatabaseKey = "FormMakeover.GroupBox2";
      this.imageBox1.IdentifierForControl = "FormMakeover.GroupBox2";
      this.imageBox1.Location = new System.Drawing.Point(399, 118);
      this.imageBox1.Name = "imageBox1";
      this.imageBox1.Size = new System.Drawing.Size(600, 380);
      this.imageBox1.StaticContentControl = false;
      this.imageBox1.TabIndex = 285;
      // 
      // imageBox3
      // 
      this.imageBox3.DatabaseKey = "FormMakeover.GroupBox3";
      this.imageBox3.IdentifierForControl = "FormMakeover.GroupBox3";
      this.imageBox3.Location = new System.Drawing.Point(19, 533);
      this.imageBox3.Name = "imageBox3";
      this.imageBox3.Size = new System.Drawing.Size(650, 200);
      this.imageBox3.StaticContentControl = false;
      this.imageBox3.TabIndex = 287;
      // 
      // imageBox5
      // 
      this.imageBox5.DatabaseKey = "FormPreview.VerticalLine";
      this.imageBox5.IdentifierForControl = "FormPreview.VerticalLine";
      this.imageBox5.Location = new System.Drawing.Point(873, 621);
      this.imageBox5.Name = "imageBox5";
      this.imageBox5.Size = new System.Drawing.Size(3, 99);
      this.imageBox5.StaticContentControl = false;
      this.imageBox5.TabIndex = 289;
      // 
      // btnEnableFrontPrint
      // 
      this.btnEnableFrontPrint.Checked = false;
      this.btnEnableFrontPrint.DatabaseKey = "CommonForm.checkbox";
      this.btnEnableFrontPrint.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnEnableFrontPrint.Hilighted = false;
      this.btnEnableFrontPrint.IdentifierForControl = null;
      this.btnEnableFrontPrint.Location = new System.Drawing.Point(241, 575);
      this.btnEnableFrontPrint.Name = "btnEnableFrontPrint";
      this.btnEnableFrontPrint.SecureLogging = false;
      this.btnEnableFrontPrint.Size = new System.Drawing.Size(50, 50);
      this.btnEnableFrontPrint.StaticContentControl = true;
      this.btnEnableFrontPrint.TabIndex = 294;
      this.btnEnableFrontPrint.Text = null;
      this.btnEnableFrontPrint.TextAlignLocked = false;
      this.btnEnableFrontPrint.TextColorKey = null;
      this.btnEnableFrontPrint.TextDatabaseKey = null;
      this.btnEnableFrontPrint.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnEnableFrontPrint.TextMargin = 0;
      this.btnEnableFrontPrint.TextOpacity = 255;
      this.btnEnableFrontPrint.TextTrimming = System.Drawing.StringTrimming.Word;
      this.btnEnableFrontPrint.TextUseParentText = false;
      this.btnEnableFrontPrint.Trimming = System.Drawing.StringTrimming.Word;
      this.btnEnableFrontPrint.Click += new System.EventHandler(this.btnEnableFrontPrint_Click);
      // 
      // lblFrontPrint
      // 
      this.lblFrontPrint.DatabaseKey = "FormOrderSettings.lblFrontPrintShort";
      this.lblFrontPrint.Font = new System.Drawing.Font("Arial", 12F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.lblFrontPrint.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblFrontPrint.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblFrontPrint.IdentifierForControl = null;
      this.lblFrontPrint.Location = new System.Drawing.Point(302, 576);
      this.lblFrontPrint.Name = "lblFrontPrint";
      this.lblFrontPrint.Size = new System.Drawing.Size(140, 48);
      this.lblFrontPrint.StaticContentControl = true;
      this.lblFrontPrint.TabIndex = 295;
      this.lblFrontPrint.Text = "label";
      this.lblFrontPrint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblFrontPrint.TextAlignLocked = false;
      this.lblFrontPrint.TextColorKey = null;
      this.lblFrontPrint.TextDatabaseKey = "FormOrderSettings.lblFrontPrintShort";
      this.lblFrontPrint.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblFrontPrint.TextMargin = 0;
      this.lblFrontPrint.TextOpacity = 255;
      this.lblFrontPrint.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblFrontPrint.TextUseParentText = true;
      this.lblFrontPrint.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // lblSatin
      // 
      this.lblSatin.DatabaseKey = "FormEnterOrder.lblSatinFinish";
      this.lblSatin.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblSatin.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblSatin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblSatin.IdentifierForControl = null;
      this.lblSatin.Location = new System.Drawing.Point(90, 655);
      this.lblSatin.Name = "lblSatin";
      this.lblSatin.Size = new System.Drawing.Size(140, 45);
      this.lblSatin.StaticContentControl = true;
      this.lblSatin.TabIndex = 299;
      this.lblSatin.Text = "label";
      this.lblSatin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblSatin.TextAlignLocked = false;
      this.lblSatin.TextColorKey = null;
      this.lblSatin.TextDatabaseKey = "FormEnterOrder.lblSatinFinish";
      this.lblSatin.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblSatin.TextMargin = 0;
      this.lblSatin.TextOpacity = 255;
      this.lblSatin.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblSatin.TextUseParentText = true;
      this.lblSatin.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // btnSatin
      // 
      this.btnSatin.Checked = false;
      this.btnSatin.DatabaseKey = "CommonForm.radioButton";
      this.btnSatin.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnSatin.Hilighted = false;
      this.btnSatin.IdentifierForControl = null;
      this.btnSatin.Location = new System.Drawing.Point(34, 654);
      this.btnSatin.Name = "btnSatin";
      this.btnSatin.SecureLogging = false;
      this.btnSatin.Size = new System.Drawing.Size(48, 48);
      this.btnSatin.StaticContentControl = true;
      this.btnSatin.TabIndex = 298;
      this.btnSatin.Text = null;
      this.btnSatin.TextAlignLocked = false;
      this.btnSatin.TextColorKey = null;
      this.btnSatin.TextDatabaseKey = null;
      this.btnSatin.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnSatin.TextMargin = 0;
      this.btnSatin.TextOpacity = 255;
      this.btnSatin.TextTrimming = System.Drawing.StringTrimming.Word;
      this.btnSatin.TextUseParentText = false;
      this.btnSatin.Trimming = System.Drawing.StringTrimming.Word;
      this.btnSatin.Click += new System.EventHandler(this.btnSatin_Click);
      // 
      // lblGlossy
      // 
      this.lblGlossy.DatabaseKey = "FormEnterOrder.lblGlossyFinish";
      this.lblGlossy.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblGlossy.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblGlossy.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblGlossy.IdentifierForControl = null;
      this.lblGlossy.Location = new System.Drawing.Point(90, 576);
      this.lblGlossy.Name = "lblGlossy";
      this.lblGlossy.Size = new System.Drawing.Size(140, 45);
      this.lblGlossy.StaticContentControl = true;
      this.lblGlossy.TabIndex = 297;
      this.lblGlossy.Text = "label";
      this.lblGlossy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblGlossy.TextAlignLocked = false;
      this.lblGlossy.TextColorKey = null;
      this.lblGlossy.TextDatabaseKey = "FormEnterOrder.lblGlossyFinish";
      this.lblGlossy.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblGlossy.TextMargin = 0;
      this.lblGlossy.TextOpacity = 255;
      this.lblGlossy.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblGlossy.TextUseParentText = true;
      this.lblGlossy.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // btnGlossy
      // 
      this.btnGlossy.Checked = false;
      this.btnGlossy.DatabaseKey = "CommonForm.radioButton";
      this.btnGlossy.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnGlossy.Hilighted = false;
      this.btnGlossy.IdentifierForControl = null;
      this.btnGlossy.Location = new System.Drawing.Point(34, 575);
      this.btnGlossy.Name = "btnGlossy";
      this.btnGlossy.SecureLogging = false;
      this.btnGlossy.Size = new System.Drawing.Size(48, 48);
      this.btnGlossy.StaticContentControl = true;
      this.btnGlossy.TabIndex = 296;
      this.btnGlossy.Text = null;
      this.btnGlossy.TextAlignLocked = false;
      this.btnGlossy.TextColorKey = null;
      this.btnGlossy.TextDatabaseKey = null;
      this.btnGlossy.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnGlossy.TextMargin = 0;
      this.btnGlossy.TextOpacity = 255;
      this.btnGlossy.TextTrimming = System.Drawing.StringTrimming.Word;
      this.btnGlossy.TextUseParentText = false;
      this.btnGlossy.Trimming = System.Drawing.StringTrimming.Word;
      this.btnGlossy.Click += new System.EventHandler(this.btnGlossy_Click);
      // 
      // transparentLabel5
      // 
      this.transparentLabel5.DatabaseKey = "FormMakeover.ProductQuantity";
      this.transparentLabel5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.transparentLabel5.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.transparentLabel5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.transparentLabel5.IdentifierForControl = null;
      this.transparentLabel5.Location = new System.Drawing.Point(614, 121);
      this.transparentLabel5.Name = "transparentLabel5";
      this.transparentLabel5.Size = new System.Drawing.Size(90, 35);
      this.transparentLabel5.StaticContentControl = true;
      this.transparentLabel5.TabIndex = 301;
      this.transparentLabel5.Text = "label";
      this.transparentLabel5.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.transparentLabel5.TextAlignLocked = false;
      this.transparentLabel5.TextColorKey = null;
      this.transparentLabel5.TextDatabaseKey = "FormMakeover.ProductQuantity";
      this.transparentLabel5.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.transparentLabel5.TextMargin = 0;
      this.transparentLabel5.TextOpacity = 255;
      this.transparentLabel5.TextTrimming = System.Drawing.StringTrimming.Word;
      this.transparentLabel5.TextUseParentText = true;
      this.transparentLabel5.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // btnAcceptProd1
      // 
      this.btnAcceptProd1.Checked = false;
      this.btnAcceptProd1.DatabaseKey = "CommonForm.checkbox";
      this.btnAcceptProd1.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnAcceptProd1.Hilighted = false;
      this.btnAcceptProd1.IdentifierForControl = null;
      this.btnAcceptProd1.Location = new System.Drawing.Point(728, 170);
      this.btnAcceptProd1.Name = "btnAcceptProd1";
      this.btnAcceptProd1.SecureLogging = false;
      this.btnAcceptProd1.Size = new System.Drawing.Size(50, 50);
      this.btnAcceptProd1.StaticContentControl = true;
      this.btnAcceptProd1.TabIndex = 302;
      this.btnAcceptProd1.Text = null;
      this.btnAcceptProd1.TextAlignLocked = false;
      this.btnAcceptProd1.TextColorKey = null;
      this.btnAcceptProd1.TextDatabaseKey = null;
      this.btnAcceptProd1.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnAcceptProd1.TextMargin = 0;
      this.btnAcceptProd1.TextOpacity = 255;
      this.btnAcceptProd1.TextTrimming = System.Drawing.StringTrimming.Word;
      this.btnAcceptProd1.TextUseParentText = false;
      this.btnAcceptProd1.Trimming = System.Drawing.StringTrimming.Word;
      this.btnAcceptProd1.Click += new System.EventHandler(this.btnAcceptProd_Click);
      // 
      // transparentLabel7
      // 
      this.transparentLabel7.DatabaseKey = "FormMakeover.ProductName";
      this.transparentLabel7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.transparentLabel7.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.transparentLabel7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.transparentLabel7.IdentifierForControl = null;
      this.transparentLabel7.Location = new System.Drawing.Point(409, 121);
      this.transparentLabel7.Name = "transparentLabel7";
      this.transparentLabel7.Size = new System.Drawing.Size(199, 35);
      this.transparentLabel7.StaticContentControl = true;
      this.transparentLabel7.TabIndex = 304;
      this.transparentLabel7.Text = "label";
      this.transparentLabel7.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      this.transparentLabel7.TextAlignLocked = false;
      this.transparentLabel7.TextColorKey = null;
      this.transparentLabel7.TextDatabaseKey = "FormMakeover.ProductName";
      this.transparentLabel7.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.transparentLabel7.TextMargin = 0;
      this.transparentLabel7.TextOpacity = 255;
      this.transparentLabel7.TextTrimming = System.Drawing.StringTrimming.Word;
      this.transparentLabel7.TextUseParentText = true;
      this.transparentLabel7.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // lblNameProd1
      // 
      this.lblNameProd1.DatabaseKey = "";
      this.lblNameProd1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblNameProd1.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblNameProd1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblNameProd1.IdentifierForControl = null;
      this.lblNameProd1.Location = new System.Drawing.Point(413, 169);
      this.lblNameProd1.Name = "lblNameProd1";
      this.lblNameProd1.Size = new System.Drawing.Size(234, 48);
      this.lblNameProd1.StaticContentControl = true;
      this.lblNameProd1.TabIndex = 306;
      this.lblNameProd1.Text = "label";
      this.lblNameProd1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblNameProd1.TextAlignLocked = false;
      this.lblNameProd1.TextColorKey = "Text.Value";
      this.lblNameProd1.TextDatabaseKey = "";
      this.lblNameProd1.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblNameProd1.TextMargin = 0;
      this.lblNameProd1.TextOpacity = 255;
      this.lblNameProd1.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblNameProd1.TextUseParentText = true;
      this.lblNameProd1.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // lblQtyProd1
      // 
      this.lblQtyProd1.DatabaseKey = "1";
      this.lblQtyProd1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblQtyProd1.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblQtyProd1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblQtyProd1.IdentifierForControl = null;
      this.lblQtyProd1.Location = new System.Drawing.Point(653, 163);
      this.lblQtyProd1.Name = "lblQtyProd1";
      this.lblQtyProd1.Size = new System.Drawing.Size(59, 60);
      this.lblQtyProd1.StaticContentControl = true;
      this.lblQtyProd1.TabIndex = 305;
      this.lblQtyProd1.Text = "label";
      this.lblQtyProd1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblQtyProd1.TextAlignLocked = false;
      this.lblQtyProd1.TextColorKey = "Text.Value";
      this.lblQtyProd1.TextDatabaseKey = "1";
      this.lblQtyProd1.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblQtyProd1.TextMargin = 0;
      this.lblQtyProd1.TextOpacity = 255;
      this.lblQtyProd1.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblQtyProd1.TextUseParentText = true;
      this.lblQtyProd1.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // lblNameProd2
      // 
      this.lblNameProd2.DatabaseKey = "";
      this.lblNameProd2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblNameProd2.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblNameProd2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblNameProd2.IdentifierForControl = null;
      this.lblNameProd2.Location = new System.Drawing.Point(413, 235);
      this.lblNameProd2.Name = "lblNameProd2";
      this.lblNameProd2.Size = new System.Drawing.Size(234, 48);
      this.lblNameProd2.StaticContentControl = true;
      this.lblNameProd2.TabIndex = 309;
      this.lblNameProd2.Text = "label";
      this.lblNameProd2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblNameProd2.TextAlignLocked = false;
      this.lblNameProd2.TextColorKey = "Text.Value";
      this.lblNameProd2.TextDatabaseKey = "";
      this.lblNameProd2.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblNameProd2.TextMargin = 0;
      this.lblNameProd2.TextOpacity = 255;
      this.lblNameProd2.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblNameProd2.TextUseParentText = true;
      this.lblNameProd2.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // lblQtyProd2
      // 
      this.lblQtyProd2.DatabaseKey = "2";
      this.lblQtyProd2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblQtyProd2.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblQtyProd2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblQtyProd2.IdentifierForControl = null;
      this.lblQtyProd2.Location = new System.Drawing.Point(653, 229);
      this.lblQtyProd2.Name = "lblQtyProd2";
      this.lblQtyProd2.Size = new System.Drawing.Size(59, 60);
      this.lblQtyProd2.StaticContentControl = true;
      this.lblQtyProd2.TabIndex = 308;
      this.lblQtyProd2.Text = "label";
      this.lblQtyProd2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblQtyProd2.TextAlignLocked = false;
      this.lblQtyProd2.TextColorKey = "Text.Value";
      this.lblQtyProd2.TextDatabaseKey = "2";
      this.lblQtyProd2.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblQtyProd2.TextMargin = 0;
      this.lblQtyProd2.TextOpacity = 255;
      this.lblQtyProd2.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblQtyProd2.TextUseParentText = true;
      this.lblQtyProd2.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // btnAcceptProd2
      // 
      this.btnAcceptProd2.Checked = false;
      this.btnAcceptProd2.DatabaseKey = "CommonForm.checkbox";
      this.btnAcceptProd2.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnAcceptProd2.Hilighted = false;
      this.btnAcceptProd2.IdentifierForControl = null;
      this.btnAcceptProd2.Location = new System.Drawing.Point(728, 234);
      this.btnAcceptProd2.Name = "btnAcceptProd2";
      this.btnAcceptProd2.SecureLogging = false;
      this.btnAcceptProd2.Size = new System.Drawing.Size(50, 50);
      this.btnAcceptProd2.StaticContentControl = true;
      this.btnAcceptProd2.TabIndex = 307;
      this.btnAcceptProd2.Text = null;
      this.btnAcceptProd2.TextAlignLocked = false;
      this.btnAcceptProd2.TextColorKey = null;
      this.btnAcceptProd2.TextDatabaseKey = null;
      this.btnAcceptProd2.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnAcceptProd2.TextMargin = 0;
      this.btnAcceptProd2.TextOpacity = 255;
      this.btnAcceptProd2.TextTrimming = System.Drawing.StringTrimming.Word;
      this.btnAcceptProd2.TextUseParentText = false;
      this.btnAcceptProd2.Trimming = System.Drawing.StringTrimming.Word;
      this.btnAcceptProd2.Click += new System.EventHandler(this.btnAcceptProd_Click);
      // 
      // lblNameProd3
      // 
      this.lblNameProd3.DatabaseKey = "";
      this.lblNameProd3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblNameProd3.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblNameProd3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblNameProd3.IdentifierForControl = null;
      this.lblNameProd3.Location = new System.Drawing.Point(413, 299);
      this.lblNameProd3.Name = "lblNameProd3";
      this.lblNameProd3.Size = new System.Drawing.Size(234, 48);
      this.lblNameProd3.StaticContentControl = true;
      this.lblNameProd3.TabIndex = 312;
      this.lblNameProd3.Text = "label";
      this.lblNameProd3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblNameProd3.TextAlignLocked = false;
      this.lblNameProd3.TextColorKey = "Text.Value";
      this.lblNameProd3.TextDatabaseKey = "";
      this.lblNameProd3.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblNameProd3.TextMargin = 0;
      this.lblNameProd3.TextOpacity = 255;
      this.lblNameProd3.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblNameProd3.TextUseParentText = true;
      this.lblNameProd3.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // lblQtyProd3
      // 
      this.lblQtyProd3.DatabaseKey = "1";
      this.lblQtyProd3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblQtyProd3.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblQtyProd3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblQtyProd3.IdentifierForControl = null;
      this.lblQtyProd3.Location = new System.Drawing.Point(653, 293);
      this.lblQtyProd3.Name = "lblQtyProd3";
      this.lblQtyProd3.Size = new System.Drawing.Size(59, 60);
      this.lblQtyProd3.StaticContentControl = true;
      this.lblQtyProd3.TabIndex = 311;
      this.lblQtyProd3.Text = "label";
      this.lblQtyProd3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblQtyProd3.TextAlignLocked = false;
      this.lblQtyProd3.TextColorKey = "Text.Value";
      this.lblQtyProd3.TextDatabaseKey = "1";
      this.lblQtyProd3.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblQtyProd3.TextMargin = 0;
      this.lblQtyProd3.TextOpacity = 255;
      this.lblQtyProd3.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblQtyProd3.TextUseParentText = true;
      this.lblQtyProd3.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // btnAcceptProd3
      // 
      this.btnAcceptProd3.Checked = false;
      this.btnAcceptProd3.DatabaseKey = "CommonForm.checkbox";
      this.btnAcceptProd3.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnAcceptProd3.Hilighted = false;
      this.btnAcceptProd3.IdentifierForControl = null;
      this.btnAcceptProd3.Location = new System.Drawing.Point(728, 298);
      this.btnAcceptProd3.Name = "btnAcceptProd3";
      this.btnAcceptProd3.SecureLogging = false;
      this.btnAcceptProd3.Size = new System.Drawing.Size(50, 50);
      this.btnAcceptProd3.StaticContentControl = true;
      this.btnAcceptProd3.TabIndex = 310;
      this.btnAcceptProd3.Text = null;
      this.btnAcceptProd3.TextAlignLocked = false;
      this.btnAcceptProd3.TextColorKey = null;
      this.btnAcceptProd3.TextDatabaseKey = null;
      this.btnAcceptProd3.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnAcceptProd3.TextMargin = 0;
      this.btnAcceptProd3.TextOpacity = 255;
      this.btnAcceptProd3.TextTrimming = System.Drawing.StringTrimming.Word;
      this.btnAcceptProd3.TextUseParentText = false;
      this.btnAcceptProd3.Trimming = System.Drawing.StringTrimming.Word;
      this.btnAcceptProd3.Click += new System.EventHandler(this.btnAcceptProd_Click);
      // 
      // lblNameProd4
      // 
      this.lblNameProd4.DatabaseKey = "";
      this.lblNameProd4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblNameProd4.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblNameProd4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblNameProd4.IdentifierForControl = null;
      this.lblNameProd4.Location = new System.Drawing.Point(413, 363);
      this.lblNameProd4.Name = "lblNameProd4";
      this.lblNameProd4.Size = new System.Drawing.Size(234, 48);
      this.lblNameProd4.StaticContentControl = true;
      this.lblNameProd4.TabIndex = 315;
      this.lblNameProd4.Text = "label";
      this.lblNameProd4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblNameProd4.TextAlignLocked = false;
      this.lblNameProd4.TextColorKey = "Text.Value";
      this.lblNameProd4.TextDatabaseKey = "";
      this.lblNameProd4.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblNameProd4.TextMargin = 0;
      this.lblNameProd4.TextOpacity = 255;
      this.lblNameProd4.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblNameProd4.TextUseParentText = true;
      this.lblNameProd4.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // lblQtyProd4
      // 
      this.lblQtyProd4.DatabaseKey = "1";
      this.lblQtyProd4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblQtyProd4.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblQtyProd4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblQtyProd4.IdentifierForControl = null;
      this.lblQtyProd4.Location = new System.Drawing.Point(653, 357);
      this.lblQtyProd4.Name = "lblQtyProd4";
      this.lblQtyProd4.Size = new System.Drawing.Size(59, 60);
      this.lblQtyProd4.StaticContentControl = true;
      this.lblQtyProd4.TabIndex = 314;
      this.lblQtyProd4.Text = "label";
      this.lblQtyProd4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblQtyProd4.TextAlignLocked = false;
      this.lblQtyProd4.TextColorKey = "Text.Value";
      this.lblQtyProd4.TextDatabaseKey = "1";
      this.lblQtyProd4.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblQtyProd4.TextMargin = 0;
      this.lblQtyProd4.TextOpacity = 255;
      this.lblQtyProd4.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblQtyProd4.TextUseParentText = true;
      this.lblQtyProd4.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // btnAcceptProd4
      // 
      this.btnAcceptProd4.Checked = false;
      this.btnAcceptProd4.DatabaseKey = "CommonForm.checkbox";
      this.btnAcceptProd4.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnAcceptProd4.Hilighted = false;
      this.btnAcceptProd4.IdentifierForControl = null;
      this.btnAcceptProd4.Location = new System.Drawing.Point(728, 362);
      this.btnAcceptProd4.Name = "btnAcceptProd4";
      this.btnAcceptProd4.SecureLogging = false;
      this.btnAcceptProd4.Size = new System.Drawing.Size(50, 50);
      this.btnAcceptProd4.StaticContentControl = true;
      this.btnAcceptProd4.TabIndex = 313;
      this.btnAcceptProd4.Text = null;
      this.btnAcceptProd4.TextAlignLocked = false;
      this.btnAcceptProd4.TextColorKey = null;
      this.btnAcceptProd4.TextDatabaseKey = null;
      this.btnAcceptProd4.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnAcceptProd4.TextMargin = 0;
      this.btnAcceptProd4.TextOpacity = 255;
      this.btnAcceptProd4.TextTrimming = System.Drawing.StringTrimming.Word;
      this.btnAcceptProd4.TextUseParentText = false;
      this.btnAcceptProd4.Trimming = System.Drawing.StringTrimming.Word;
      this.btnAcceptProd4.Click += new System.EventHandler(this.btnAcceptProd_Click);
      // 
      // lblNameProd5
      // 
      this.lblNameProd5.DatabaseKey = "";
      this.lblNameProd5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblNameProd5.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblNameProd5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblNameProd5.IdentifierForControl = null;
      this.lblNameProd5.Location = new System.Drawing.Point(413, 428);
      this.lblNameProd5.Name = "lblNameProd5";
      this.lblNameProd5.Size = new System.Drawing.Size(234, 48);
      this.lblNameProd5.StaticContentControl = true;
      this.lblNameProd5.TabIndex = 318;
      this.lblNameProd5.Text = "label";
      this.lblNameProd5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblNameProd5.TextAlignLocked = false;
      this.lblNameProd5.TextColorKey = "Text.Value";
      this.lblNameProd5.TextDatabaseKey = "";
      this.lblNameProd5.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblNameProd5.TextMargin = 0;
      this.lblNameProd5.TextOpacity = 255;
      this.lblNameProd5.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblNameProd5.TextUseParentText = true;
      this.lblNameProd5.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // lblQtyProd5
      // 
      this.lblQtyProd5.DatabaseKey = "1";
      this.lblQtyProd5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblQtyProd5.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblQtyProd5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblQtyProd5.IdentifierForControl = null;
      this.lblQtyProd5.Location = new System.Drawing.Point(653, 422);
      this.lblQtyProd5.Name = "lblQtyProd5";
      this.lblQtyProd5.Size = new System.Drawing.Size(59, 60);
      this.lblQtyProd5.StaticContentControl = true;
      this.lblQtyProd5.TabIndex = 317;
      this.lblQtyProd5.Text = "label";
      this.lblQtyProd5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblQtyProd5.TextAlignLocked = false;
      this.lblQtyProd5.TextColorKey = "Text.Value";
      this.lblQtyProd5.TextDatabaseKey = "1";
      this.lblQtyProd5.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblQtyProd5.TextMargin = 0;
      this.lblQtyProd5.TextOpacity = 255;
      this.lblQtyProd5.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblQtyProd5.TextUseParentText = true;
      this.lblQtyProd5.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // btnAcceptProd5
      // 
      this.btnAcceptProd5.Checked = false;
      this.btnAcceptProd5.DatabaseKey = "CommonForm.checkbox";
      this.btnAcceptProd5.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnAcceptProd5.Hilighted = false;
      this.btnAcceptProd5.IdentifierForControl = null;
      this.btnAcceptProd5.Location = new System.Drawing.Point(728, 426);
      this.btnAcceptProd5.Name = "btnAcceptProd5";
      this.btnAcceptProd5.SecureLogging = false;
      this.btnAcceptProd5.Size = new System.Drawing.Size(50, 50);
      this.btnAcceptProd5.StaticContentControl = true;
      this.btnAcceptProd5.TabIndex = 316;
      this.btnAcceptProd5.Text = null;
      this.btnAcceptProd5.TextAlignLocked = false;
      this.btnAcceptProd5.TextColorKey = null;
      this.btnAcceptProd5.TextDatabaseKey = null;
      this.btnAcceptProd5.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnAcceptProd5.TextMargin = 0;
      this.btnAcceptProd5.TextOpacity = 255;
      this.btnAcceptProd5.TextTrimming = System.Drawing.StringTrimming.Word;
      this.btnAcceptProd5.TextUseParentText = false;
      this.btnAcceptProd5.Trimming = System.Drawing.StringTrimming.Word;
      this.btnAcceptProd5.Click += new System.EventHandler(this.btnAcceptProd_Click);
      // 
      // AlarmTextSlider
      // 
      this.AlarmTextSlider.DatabaseKey = "CommonForm.btnScrollTracker";
      this.AlarmTextSlider.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.AlarmTextSlider.Hilighted = false;
      this.AlarmTextSlider.IdentifierForControl = null;
      this.AlarmTextSlider.Location = new System.Drawing.Point(954, 203);
      this.AlarmTextSlider.Name = "AlarmTextSlider";
      this.AlarmTextSlider.SecureLogging = false;
      this.AlarmTextSlider.Size = new System.Drawing.Size(33, 63);
      this.AlarmTextSlider.StaticContentControl = true;
      this.AlarmTextSlider.TabIndex = 327;
      this.AlarmTextSlider.Text = null;
      this.AlarmTextSlider.TextAlignLocked = false;
      this.AlarmTextSlider.TextColorKey = null;
      this.AlarmTextSlider.TextDatabaseKey = null;
      this.AlarmTextSlider.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.AlarmTextSlider.TextMargin = 0;
      this.AlarmTextSlider.TextOpacity = 255;
      this.AlarmTextSlider.TextTrimming = System.Drawing.StringTrimming.Word;
      this.AlarmTextSlider.TextUseParentText = false;
      this.AlarmTextSlider.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // AlarmTextUp
      // 
      this.AlarmTextUp.DatabaseKey = "CommonForm.btnScrollUp";
      this.AlarmTextUp.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.AlarmTextUp.Hilighted = false;
      this.AlarmTextUp.IdentifierForControl = null;
      this.AlarmTextUp.Location = new System.Drawing.Point(950, 158);
      this.AlarmTextUp.Name = "AlarmTextUp";
      this.AlarmTextUp.SecureLogging = false;
      this.AlarmTextUp.Size = new System.Drawing.Size(41, 51);
      this.AlarmTextUp.StaticContentControl = true;
      this.AlarmTextUp.TabIndex = 325;
      this.AlarmTextUp.Text = null;
      this.AlarmTextUp.TextAlignLocked = false;
      this.AlarmTextUp.TextColorKey = null;
      this.AlarmTextUp.TextDatabaseKey = null;
      this.AlarmTextUp.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.AlarmTextUp.TextMargin = 0;
      this.AlarmTextUp.TextOpacity = 255;
      this.AlarmTextUp.TextTrimming = System.Drawing.StringTrimming.Word;
      this.AlarmTextUp.TextUseParentText = false;
      this.AlarmTextUp.Trimming = System.Drawing.StringTrimming.Word;
      this.AlarmTextUp.Click += new System.EventHandler(this.AlarmTextUp_Click);
      // 
      // AlarmTextDown
      // 
      this.AlarmTextDown.DatabaseKey = "CommonForm.btnScrollDown";
      this.AlarmTextDown.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.AlarmTextDown.Hilighted = false;
      this.AlarmTextDown.IdentifierForControl = null;
      this.AlarmTextDown.Location = new System.Drawing.Point(950, 437);
      this.AlarmTextDown.Name = "AlarmTextDown";
      this.AlarmTextDown.SecureLogging = false;
      this.AlarmTextDown.Size = new System.Drawing.Size(41, 51);
      this.AlarmTextDown.StaticContentControl = true;
      this.AlarmTextDown.TabIndex = 326;
      this.AlarmTextDown.Text = null;
      this.AlarmTextDown.TextAlignLocked = false;
      this.AlarmTextDown.TextColorKey = null;
      this.AlarmTextDown.TextDatabaseKey = null;
      this.AlarmTextDown.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.AlarmTextDown.TextMargin = 0;
      this.AlarmTextDown.TextOpacity = 255;
      this.AlarmTextDown.TextTrimming = System.Drawing.StringTrimming.Word;
      this.AlarmTextDown.TextUseParentText = false;
      this.AlarmTextDown.Trimming = System.Drawing.StringTrimming.Word;
      this.AlarmTextDown.Click += new System.EventHandler(this.AlarmTextDown_Click);
      // 
      // AlarmTextSliderTrack
      // 
      this.AlarmTextSliderTrack.DatabaseKey = "FormMakeover.ScrollBar2";
      this.AlarmTextSliderTrack.IdentifierForControl = "FormMakeover.ScrollBar2";
      this.AlarmTextSliderTrack.Location = new System.Drawing.Point(955, 162);
      this.AlarmTextSliderTrack.Name = "AlarmTextSliderTrack";
      this.AlarmTextSliderTrack.Size = new System.Drawing.Size(31, 322);
      this.AlarmTextSliderTrack.StaticContentControl = false;
      this.AlarmTextSliderTrack.TabIndex = 328;
      // 
      // imageBox6
      // 
      this.imageBox6.DatabaseKey = "FormMakeover.ProductInfoBox";
      this.imageBox6.IdentifierForControl = "FormMakeover.ProductInfoBox";
      this.imageBox6.Location = new System.Drawing.Point(409, 161);
      this.imageBox6.Name = "imageBox6";
      this.imageBox6.Size = new System.Drawing.Size(539, 323);
      this.imageBox6.StaticContentControl = false;
      this.imageBox6.TabIndex = 331;
      // 
      // lblPrintFinishHeader
      // 
      this.lblPrintFinishHeader.DatabaseKey = "FormMakeover.PrintFinish";
      this.lblPrintFinishHeader.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblPrintFinishHeader.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblPrintFinishHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblPrintFinishHeader.IdentifierForControl = null;
      this.lblPrintFinishHeader.Location = new System.Drawing.Point(33, 542);
      this.lblPrintFinishHeader.Name = "lblPrintFinishHeader";
      this.lblPrintFinishHeader.Size = new System.Drawing.Size(600, 20);
      this.lblPrintFinishHeader.StaticContentControl = true;
      this.lblPrintFinishHeader.TabIndex = 332;
      this.lblPrintFinishHeader.Text = "label";
      this.lblPrintFinishHeader.TextAlignLocked = false;
      this.lblPrintFinishHeader.TextColorKey = null;
      this.lblPrintFinishHeader.TextDatabaseKey = "FormMakeover.PrintFinish";
      this.lblPrintFinishHeader.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblPrintFinishHeader.TextMargin = 0;
      this.lblPrintFinishHeader.TextOpacity = 255;
      this.lblPrintFinishHeader.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblPrintFinishHeader.TextUseParentText = true;
      this.lblPrintFinishHeader.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // imageBox2
      // 
      this.imageBox2.DatabaseKey = "FormMakeover.horizontalLine2";
      this.imageBox2.IdentifierForControl = "FormMakeover.horizontalLine2";
      this.imageBox2.Location = new System.Drawing.Point(409, 226);
      this.imageBox2.Name = "imageBox2";
      this.imageBox2.Size = new System.Drawing.Size(539, 1);
      this.imageBox2.StaticContentControl = false;
      this.imageBox2.TabIndex = 333;
      // 
      // timer1
      // 
      this.timer1.Enabled = true;
      this.timer1.Interval = 250;
      this.timer1.SynchronizingObject = this;
      this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.timer1_Elapsed);
      // 
      // labelPleaseWait
      // 
      this.labelPleaseWait.DatabaseKey = "FormMakeoverOrder.PleaseWait1";
      this.labelPleaseWait.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelPleaseWait.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.labelPleaseWait.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.labelPleaseWait.IdentifierForControl = null;
      this.labelPleaseWait.Location = new System.Drawing.Point(465, 200);
      this.labelPleaseWait.Name = "labelPleaseWait";
      this.labelPleaseWait.Size = new System.Drawing.Size(230, 112);
      this.labelPleaseWait.StaticContentControl = true;
      this.labelPleaseWait.TabIndex = 334;
      this.labelPleaseWait.Text = "label";
      this.labelPleaseWait.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.labelPleaseWait.TextAlignLocked = false;
      this.labelPleaseWait.TextColorKey = null;
      this.labelPleaseWait.TextDatabaseKey = "FormMakeoverOrder.PleaseWait1";
      this.labelPleaseWait.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.labelPleaseWait.TextMargin = 0;
      this.labelPleaseWait.TextOpacity = 255;
      this.labelPleaseWait.TextTrimming = System.Drawing.StringTrimming.Word;
      this.labelPleaseWait.TextUseParentText = true;
      this.labelPleaseWait.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // btnEnableRedEye
      // 
      this.btnEnableRedEye.Checked = false;
      this.btnEnableRedEye.DatabaseKey = "CommonForm.checkbox";
      this.btnEnableRedEye.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnEnableRedEye.Hilighted = false;
      this.btnEnableRedEye.IdentifierForControl = null;
      this.btnEnableRedEye.Location = new System.Drawing.Point(444, 575);
      this.btnEnableRedEye.Name = "btnEnableRedEye";
      this.btnEnableRedEye.SecureLogging = false;
      this.btnEnableRedEye.Size = new System.Drawing.Size(50, 50);
      this.btnEnableRedEye.StaticContentControl = true;
      this.btnEnableRedEye.TabIndex = 335;
      this.btnEnableRedEye.Text = null;
      this.btnEnableRedEye.TextAlignLocked = false;
      this.btnEnableRedEye.TextColorKey = null;
      this.btnEnableRedEye.TextDatabaseKey = null;
      this.btnEnableRedEye.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnEnableRedEye.TextMargin = 0;
      this.btnEnableRedEye.TextOpacity = 255;
      this.btnEnableRedEye.TextTrimming = System.Drawing.StringTrimming.Word;
      this.btnEnableRedEye.TextUseParentText = false;
      this.btnEnableRedEye.Trimming = System.Drawing.StringTrimming.Word;
      this.btnEnableRedEye.Click += new System.EventHandler(this.btnEnableRedEye_Click);
      // 
      // transparentLabel6
      // 
      this.transparentLabel6.DatabaseKey = "FormOrderSettings.RedEye";
      this.transparentLabel6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.transparentLabel6.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.transparentLabel6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.transparentLabel6.IdentifierForControl = null;
      this.transparentLabel6.Location = new System.Drawing.Point(505, 576);
      this.transparentLabel6.Name = "transparentLabel6";
      this.transparentLabel6.Size = new System.Drawing.Size(164, 48);
      this.transparentLabel6.StaticContentControl = true;
      this.transparentLabel6.TabIndex = 336;
      this.transparentLabel6.Text = "label";
      this.transparentLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.transparentLabel6.TextAlignLocked = false;
      this.transparentLabel6.TextColorKey = null;
      this.transparentLabel6.TextDatabaseKey = "FormOrderSettings.RedEye";
      this.transparentLabel6.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.transparentLabel6.TextMargin = 0;
      this.transparentLabel6.TextOpacity = 255;
      this.transparentLabel6.TextTrimming = System.Drawing.StringTrimming.Word;
      this.transparentLabel6.TextUseParentText = true;
      this.transparentLabel6.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // btnPreviewProd1
      // 
      this.btnPreviewProd1.DatabaseKey = "FormEnterOrder.btnInput";
      this.btnPreviewProd1.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnPreviewProd1.Hilighted = false;
      this.btnPreviewProd1.IdentifierForControl = null;
      this.btnPreviewProd1.Location = new System.Drawing.Point(798, 167);
      this.btnPreviewProd1.Name = "btnPreviewProd1";
      this.btnPreviewProd1.SecureLogging = false;
      this.btnPreviewProd1.Size = new System.Drawing.Size(139, 56);
      this.btnPreviewProd1.StaticContentControl = true;
      this.btnPreviewProd1.TabIndex = 337;
      this.btnPreviewProd1.Text = null;
      this.btnPreviewProd1.TextAlignLocked = false;
      this.btnPreviewProd1.TextColorKey = "Text.Value";
      this.btnPreviewProd1.TextDatabaseKey = "FormMakeover.PreviewButton";
      this.btnPreviewProd1.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnPreviewProd1.TextMargin = 0;
      this.btnPreviewProd1.TextOpacity = 255;
      this.btnPreviewProd1.TextTrimming = System.Drawing.StringTrimming.Word;
      this.btnPreviewProd1.TextUseParentText = false;
      this.btnPreviewProd1.Trimming = System.Drawing.StringTrimming.Word;
      this.btnPreviewProd1.Click += new System.EventHandler(this.btnPreviewProd_Click);
      // 
      // btnPreviewProd2
      // 
      this.btnPreviewProd2.DatabaseKey = "FormEnterOrder.btnInput";
      this.btnPreviewProd2.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnPreviewProd2.Hilighted = false;
      this.btnPreviewProd2.IdentifierForControl = null;
      this.btnPreviewProd2.Location = new System.Drawing.Point(798, 231);
      this.btnPreviewProd2.Name = "btnPreviewProd2";
      this.btnPreviewProd2.SecureLogging = false;
      this.btnPreviewProd2.Size = new System.Drawing.Size(139, 56);
      this.btnPreviewProd2.StaticContentControl = true;
      this.btnPreviewProd2.TabIndex = 338;
      this.btnPreviewProd2.Text = null;
      this.btnPreviewProd2.TextAlignLocked = false;
      this.btnPreviewProd2.TextColorKey = "Text.Value";
      this.btnPreviewProd2.TextDatabaseKey = "FormMakeover.PreviewButton";
      this.btnPreviewProd2.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnPreviewProd2.TextMargin = 0;
      this.btnPreviewProd2.TextOpacity = 255;
      this.btnPreviewProd2.TextTrimming = System.Drawing.StringTrimming.Word;
      this.btnPreviewProd2.TextUseParentText = false;
      this.btnPreviewProd2.Trimming = System.Drawing.StringTrimming.Word;
      this.btnPreviewProd2.Click += new System.EventHandler(this.btnPreviewProd_Click);
      // 
      // btnPreviewProd3
      // 
      this.btnPreviewProd3.DatabaseKey = "FormEnterOrder.btnInput";
      this.btnPreviewProd3.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnPreviewProd3.Hilighted = false;
      this.btnPreviewProd3.IdentifierForControl = null;
      this.btnPreviewProd3.Location = new System.Drawing.Point(798, 295);
      this.btnPreviewProd3.Name = "btnPreviewProd3";
      this.btnPreviewProd3.SecureLogging = false;
      this.btnPreviewProd3.Size = new System.Drawing.Size(139, 56);
      this.btnPreviewProd3.StaticContentControl = true;
      this.btnPreviewProd3.TabIndex = 339;
      this.btnPreviewProd3.Text = null;
      this.btnPreviewProd3.TextAlignLocked = false;
      this.btnPreviewProd3.TextColorKey = "Text.Value";
      this.btnPreviewProd3.TextDatabaseKey = "FormMakeover.PreviewButton";
      this.btnPreviewProd3.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnPreviewProd3.TextMargin = 0;
      this.btnPreviewProd3.TextOpacity = 255;
      this.btnPreviewProd3.TextTrimming = System.Drawing.StringTrimming.Word;
      this.btnPreviewProd3.TextUseParentText = false;
      this.btnPreviewProd3.Trimming = System.Drawing.StringTrimming.Word;
      this.btnPreviewProd3.Click += new System.EventHandler(this.btnPreviewProd_Click);
      // 
      // btnPreviewProd4
      // 
      this.btnPreviewProd4.DatabaseKey = "FormEnterOrder.btnInput";
      this.btnPreviewProd4.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnPreviewProd4.Hilighted = false;
      this.btnPreviewProd4.IdentifierForControl = null;
      this.btnPreviewProd4.Location = new System.Drawing.Point(798, 359);
      this.btnPreviewProd4.Name = "btnPreviewProd4";
      this.btnPreviewProd4.SecureLogging = false;
      this.btnPreviewProd4.Size = new System.Drawing.Size(139, 56);
      this.btnPreviewProd4.StaticContentControl = true;
      this.btnPreviewProd4.TabIndex = 340;
      this.btnPreviewProd4.Text = null;
      this.btnPreviewProd4.TextAlignLocked = false;
      this.btnPreviewProd4.TextColorKey = "Text.Value";
      this.btnPreviewProd4.TextDatabaseKey = "FormMakeover.PreviewButton";
      this.btnPreviewProd4.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnPreviewProd4.TextMargin = 0;
      this.btnPreviewProd4.TextOpacity = 255;
      this.btnPreviewProd4.TextTrimming = System.Drawing.StringTrimming.Word;
      this.btnPreviewProd4.TextUseParentText = false;
      this.btnPreviewProd4.Trimming = System.Drawing.StringTrimming.Word;
      this.btnPreviewProd4.Click += new System.EventHandler(this.btnPreviewProd_Click);
      // 
      // btnPreviewProd5
      // 
      this.btnPreviewProd5.DatabaseKey = "FormEnterOrder.btnInput";
      this.btnPreviewProd5.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnPreviewProd5.Hilighted = false;
      this.btnPreviewProd5.IdentifierForControl = null;
      this.btnPreviewProd5.Location = new System.Drawing.Point(798, 423);
      this.btnPreviewProd5.Name = "btnPreviewProd5";
      this.btnPreviewProd5.SecureLogging = false;
      this.btnPreviewProd5.Size = new System.Drawing.Size(139, 56);
      this.btnPreviewProd5.StaticContentControl = true;
      this.btnPreviewProd5.TabIndex = 341;
      this.btnPreviewProd5.Text = null;
      this.btnPreviewProd5.TextAlignLocked = false;
      this.btnPreviewProd5.TextColorKey = "Text.Value";
      this.btnPreviewProd5.TextDatabaseKey = "FormMakeover.PreviewButton";
      this.btnPreviewProd5.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnPreviewProd5.TextMargin = 0;
      this.btnPreviewProd5.TextOpacity = 255;
      this.btnPreviewProd5.TextTrimming = System.Drawing.StringTrimming.Word;
      this.btnPreviewProd5.TextUseParentText = false;
      this.btnPreviewProd5.Trimming = System.Drawing.StringTrimming.Word;
      this.btnPreviewProd5.Click += new System.EventHandler(this.btnPreviewProd_Click);
      // 
      // btnEnableWhiteBorder
      // 
      this.btnEnableWhiteBorder.Checked = false;
      this.btnEnableWhiteBorder.DatabaseKey = "CommonForm.checkbox";
      this.btnEnableWhiteBorder.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnEnableWhiteBorder.Hilighted = false;
      this.btnEnableWhiteBorder.IdentifierForControl = null;
      this.btnEnableWhiteBorder.Location = new System.Drawing.Point(241, 645);
      this.btnEnableWhiteBorder.Name = "btnEnableWhiteBorder";
      this.btnEnableWhiteBorder.SecureLogging = false;
      this.btnEnableWhiteBorder.Size = new System.Drawing.Size(50, 50);
      this.btnEnableWhiteBorder.StaticContentControl = true;
      this.btnEnableWhiteBorder.TabIndex = 343;
      this.btnEnableWhiteBorder.Text = null;
      this.btnEnableWhiteBorder.TextAlignLocked = false;
      this.btnEnableWhiteBorder.TextColorKey = null;
      this.btnEnableWhiteBorder.TextDatabaseKey = null;
      this.btnEnableWhiteBorder.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.btnEnableWhiteBorder.TextMargin = 0;
      this.btnEnableWhiteBorder.TextOpacity = 255;
      this.btnEnableWhiteBorder.TextTrimming = System.Drawing.StringTrimming.Word;
      this.btnEnableWhiteBorder.TextUseParentText = false;
      this.btnEnableWhiteBorder.Trimming = System.Drawing.StringTrimming.Word;
      this.btnEnableWhiteBorder.Click += new System.EventHandler(this.btnEnableWhiteBorder_Click);
      // 
      // transparentLabel2
      // 
      this.transparentLabel2.DatabaseKey = "FormEnterOrder.lblWhiteBorders";
      this.transparentLabel2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.transparentLabel2.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.transparentLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.transparentLabel2.IdentifierForControl = null;
      this.transparentLabel2.Location = new System.Drawing.Point(302, 655);
      this.transparentLabel2.Name = "transparentLabel2";
      this.transparentLabel2.Size = new System.Drawing.Size(349, 48);
      this.transparentLabel2.StaticContentControl = true;
      this.transparentLabel2.TabIndex = 344;
      this.transparentLabel2.Text = "label";
      this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.transparentLabel2.TextAlignLocked = false;
      this.transparentLabel2.TextColorKey = null;
      this.transparentLabel2.TextDatabaseKey = "FormEnterOrder.lblWhiteBorders";
      this.transparentLabel2.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.transparentLabel2.TextMargin = 0;
      this.transparentLabel2.TextOpacity = 255;
      this.transparentLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
      this.transparentLabel2.TextUseParentText = true;
      this.transparentLabel2.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // transparentLabel9
      // 
      this.transparentLabel9.DatabaseKey = "FormMakeover.IncludeProduct";
      this.transparentLabel9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.transparentLabel9.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.transparentLabel9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.transparentLabel9.IdentifierForControl = null;
      this.transparentLabel9.Location = new System.Drawing.Point(708, 121);
      this.transparentLabel9.Name = "transparentLabel9";
      this.transparentLabel9.Size = new System.Drawing.Size(90, 35);
      this.transparentLabel9.StaticContentControl = true;
      this.transparentLabel9.TabIndex = 347;
      this.transparentLabel9.Text = "label";
      this.transparentLabel9.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.transparentLabel9.TextAlignLocked = false;
      this.transparentLabel9.TextColorKey = null;
      this.transparentLabel9.TextDatabaseKey = "FormMakeover.IncludeProduct";
      this.transparentLabel9.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.transparentLabel9.TextMargin = 0;
      this.transparentLabel9.TextOpacity = 255;
      this.transparentLabel9.TextTrimming = System.Drawing.StringTrimming.Word;
      this.transparentLabel9.TextUseParentText = true;
      this.transparentLabel9.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // imageBox7
      // 
      this.imageBox7.DatabaseKey = "FormMakeover.horizontalLine2";
      this.imageBox7.IdentifierForControl = "FormMakeover.horizontalLine2";
      this.imageBox7.Location = new System.Drawing.Point(409, 290);
      this.imageBox7.Name = "imageBox7";
      this.imageBox7.Size = new System.Drawing.Size(539, 1);
      this.imageBox7.StaticContentControl = false;
      this.imageBox7.TabIndex = 348;
      // 
      // imageBox8
      // 
      this.imageBox8.DatabaseKey = "FormMakeover.horizontalLine2";
      this.imageBox8.IdentifierForControl = "FormMakeover.horizontalLine2";
      this.imageBox8.Location = new System.Drawing.Point(409, 354);
      this.imageBox8.Name = "imageBox8";
      this.imageBox8.Size = new System.Drawing.Size(539, 1);
      this.imageBox8.StaticContentControl = false;
      this.imageBox8.TabIndex = 349;
      // 
      // imageBox9
      // 
      this.imageBox9.DatabaseKey = "FormMakeover.horizontalLine2";
      this.imageBox9.IdentifierForControl = "FormMakeover.horizontalLine2";
      this.imageBox9.Location = new System.Drawing.Point(409, 419);
      this.imageBox9.Name = "imageBox9";
      this.imageBox9.Size = new System.Drawing.Size(539, 1);
      this.imageBox9.StaticContentControl = false;
      this.imageBox9.TabIndex = 350;
      // 
      // lblDropListImgProcOptions
      // 
      this.lblDropListImgProcOptions.DatabaseKey = "FormOrderSettings.lblKPT";
      this.lblDropListImgProcOptions.Font = new System.Drawing.Font("Arial", 12F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.lblDropListImgProcOptions.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblDropListImgProcOptions.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblDropListImgProcOptions.IdentifierForControl = null;
      this.lblDropListImgProcOptions.Location = new System.Drawing.Point(19, 468);
      this.lblDropListImgProcOptions.Name = "lblDropListImgProcOptions";
      this.lblDropListImgProcOptions.Size = new System.Drawing.Size(372, 20);
      this.lblDropListImgProcOptions.StaticContentControl = true;
      this.lblDropListImgProcOptions.TabIndex = 351;
      this.lblDropListImgProcOptions.Text = "label";
      this.lblDropListImgProcOptions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblDropListImgProcOptions.TextAlignLocked = false;
      this.lblDropListImgProcOptions.TextColorKey = null;
      this.lblDropListImgProcOptions.TextDatabaseKey = "FormOrderSettings.lblKPT";
      this.lblDropListImgProcOptions.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(5));
      this.lblDropListImgProcOptions.TextMargin = 0;
      this.lblDropListImgProcOptions.TextOpacity = 255;
      this.lblDropListImgProcOptions.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblDropListImgProcOptions.TextUseParentText = true;
      this.lblDropListImgProcOptions.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // dropListImgProcOptions
      // 
      this.dropListImgProcOptions.ListBottomImageDBKey = "FormMakeoverOrder.widePulldownBottom";
      this.dropListImgProcOptions.ListItemImageDBKey = "FormMakeoverOrder.widePulldownListItem";
      this.dropListImgProcOptions.ListSelectionImageDBKey = "FormMakeoverOrder.widePulldownListSelection";
      this.dropListImgProcOptions.ListTopImageDBKey = "FormMakeoverOrder.widePulldownTop";
      this.dropListImgProcOptions.Location = new System.Drawing.Point(19, 490);
      this.dropListImgProcOptions.Name = "dropListImgProcOptions";
      this.dropListImgProcOptions.Size = new System.Drawing.Size(372, 31);
      this.dropListImgProcOptions.TabIndex = 352;
      this.dropListImgProcOptions.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.dropListImgProcOptions.TextAlignLocked = false;
      this.dropListImgProcOptions.TextColorKey = null;
      this.dropListImgProcOptions.TextDatabaseKey = null;
      this.dropListImgProcOptions.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(12));
      this.dropListImgProcOptions.TextLangLoaded = "English - US";
      this.dropListImgProcOptions.TextLoaded = null;
      this.dropListImgProcOptions.TextMargin = 7;
      this.dropListImgProcOptions.TextOpacity = 255;
      this.dropListImgProcOptions.TextTrimming = System.Drawing.StringTrimming.Word;
      this.dropListImgProcOptions.TextUseParentText = true;
      // 
      // lblInputSetting4
      // 
      this.lblInputSetting4.DatabaseKey = "";
      this.lblInputSetting4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblInputSetting4.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblInputSetting4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblInputSetting4.IdentifierForControl = null;
      this.lblInputSetting4.Location = new System.Drawing.Point(33, 307);
      this.lblInputSetting4.Name = "lblInputSetting4";
      this.lblInputSetting4.Size = new System.Drawing.Size(148, 18);
      this.lblInputSetting4.StaticContentControl = true;
      this.lblInputSetting4.TabIndex = 353;
      this.lblInputSetting4.Text = "label";
      this.lblInputSetting4.TextAlignLocked = false;
      this.lblInputSetting4.TextColorKey = null;
      this.lblInputSetting4.TextDatabaseKey = "";
      this.lblInputSetting4.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblInputSetting4.TextMargin = 0;
      this.lblInputSetting4.TextOpacity = 255;
      this.lblInputSetting4.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblInputSetting4.TextUseParentText = true;
      this.lblInputSetting4.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // txtInputSetting4
      // 
      this.txtInputSetting4.AutoEllipsis = true;
      this.txtInputSetting4.DatabaseKey = "";
      this.txtInputSetting4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtInputSetting4.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.txtInputSetting4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.txtInputSetting4.IdentifierForControl = null;
      this.txtInputSetting4.Location = new System.Drawing.Point(190, 307);
      this.txtInputSetting4.Name = "txtInputSetting4";
      this.txtInputSetting4.Size = new System.Drawing.Size(175, 15);
      this.txtInputSetting4.StaticContentControl = true;
      this.txtInputSetting4.TabIndex = 354;
      this.txtInputSetting4.Text = "label";
      this.txtInputSetting4.TextAlignLocked = false;
      this.txtInputSetting4.TextColorKey = "Text.Value";
      this.txtInputSetting4.TextDatabaseKey = "";
      this.txtInputSetting4.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.txtInputSetting4.TextMargin = 0;
      this.txtInputSetting4.TextOpacity = 255;
      this.txtInputSetting4.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
      this.txtInputSetting4.TextUseParentText = true;
      this.txtInputSetting4.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
      // 
      // lblPriority
      // 
      this.lblPriority.DatabaseKey = "FormManageOrders.lblPriority";
      this.lblPriority.Font = new System.Drawing.Font("Arial", 9.5F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.lblPriority.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblPriority.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.lblPriority.IdentifierForControl = null;
      this.lblPriority.Location = new System.Drawing.Point(33, 239);
      this.lblPriority.Name = "lblPriority";
      this.lblPriority.Size = new System.Drawing.Size(157, 18);
      this.lblPriority.StaticContentControl = true;
      this.lblPriority.TabIndex = 355;
      this.lblPriority.Text = "label";
      this.lblPriority.TextAlignLocked = false;
      this.lblPriority.TextColorKey = null;
      this.lblPriority.TextDatabaseKey = "FormManageOrders.lblPriority";
      this.lblPriority.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.lblPriority.TextMargin = 0;
      this.lblPriority.TextOpacity = 255;
      this.lblPriority.TextTrimming = System.Drawing.StringTrimming.Word;
      this.lblPriority.TextUseParentText = true;
      this.lblPriority.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // txtPriority
      // 
      this.txtPriority.AutoEllipsis = true;
      this.txtPriority.DatabaseKey = "";
      this.txtPriority.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtPriority.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.txtPriority.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
      this.txtPriority.IdentifierForControl = null;
      this.txtPriority.Location = new System.Drawing.Point(190, 239);
      this.txtPriority.Name = "txtPriority";
      this.txtPriority.Size = new System.Drawing.Size(175, 15);
      this.txtPriority.StaticContentControl = true;
      this.txtPriority.TabIndex = 356;
      this.txtPriority.Text = "label";
      this.txtPriority.TextAlignLocked = false;
      this.txtPriority.TextColorKey = "Text.Value";
      this.txtPriority.TextDatabaseKey = "";
      this.txtPriority.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
      this.txtPriority.TextMargin = 0;
      this.txtPriority.TextOpacity = 255;
      this.txtPriority.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
      this.txtPriority.TextUseParentText = true;
      this.txtPriority.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
      // 
      // picturePackageBase
      // 
      this.picturePackageBase.DatabaseKey = "FormMakeover.systemBox2";
      this.picturePackageBase.IdentifierForControl = "FormMakeover.systemBox2";
      this.picturePackageBase.Location = new System.Drawing.Point(19, 118);
      this.picturePackageBase.Name = "picturePackageBase";
      this.picturePackageBase.Size = new System.Drawing.Size(350, 230);
      this.picturePackageBase.StaticContentControl = false;
      this.picturePackageBase.TabIndex = 357;
      // 
      // FormMakeoverOrder
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(1024, 768);
      this.Controls.Add(this.txtPriority);
      this.Controls.Add(this.lblPriority);
      this.Controls.Add(this.txtInputSetting4);
      this.Controls.Add(this.lblInputSetting4);
      this.Controls.Add(this.dropListImgProcOptions);
      this.Controls.Add(this.lblDropListImgProcOptions);
      this.Controls.Add(this.txtInputSetting3);
      this.Controls.Add(this.txtInputSetting2);
      this.Controls.Add(this.txtInputSetting1);
      this.Controls.Add(this.txtInputSource);
      this.Controls.Add(this.imageBox9);
      this.Controls.Add(this.imageBox8);
      this.Controls.Add(this.imageBox7);
      this.Controls.Add(this.transparentLabel9);
      this.Controls.Add(this.btnEnableWhiteBorder);
      this.Controls.Add(this.transparentLabel2);
      this.Controls.Add(this.btnPreviewProd5);
      this.Controls.Add(this.btnPreviewProd4);
      this.Controls.Add(this.btnPreviewProd3);
      this.Controls.Add(this.btnPreviewProd2);
      this.Controls.Add(this.btnPreviewProd1);
      this.Controls.Add(this.btnEnableRedEye);
      this.Controls.Add(this.transparentLabel6);
      this.Controls.Add(this.labelPleaseWait);
      this.Controls.Add(this.imageBox2);
      this.Controls.Add(this.lblPrintFinishHeader);
      this.Controls.Add(this.lblNameProd5);
      this.Controls.Add(this.lblQtyProd5);
      this.Controls.Add(this.btnAcceptProd5);
      this.Controls.Add(this.lblNameProd4);
      this.Controls.Add(this.lblQtyProd4);
      this.Controls.Add(this.btnAcceptProd4);
      this.Controls.Add(this.lblNameProd3);
      this.Controls.Add(this.lblQtyProd3);
      this.Controls.Add(this.btnAcceptProd3);
      this.Controls.Add(this.lblNameProd2);
      this.Controls.Add(this.lblQtyProd2);
      this.Controls.Add(this.btnAcceptProd2);
      this.Controls.Add(this.lblNameProd1);
      this.Controls.Add(this.lblQtyProd1);
      this.Controls.Add(this.transparentLabel7);
      this.Controls.Add(this.btnAcceptProd1);
      this.Controls.Add(this.transparentLabel5);
      this.Controls.Add(this.imageBox6);
      this.Controls.Add(this.AlarmTextSlider);
      this.Controls.Add(this.AlarmTextUp);
      this.Controls.Add(this.AlarmTextDown);
      this.Controls.Add(this.AlarmTextSliderTrack);
      this.Controls.Add(this.btnEnableFrontPrint);
      this.Controls.Add(this.lblFrontPrint);
      this.Controls.Add(this.lblSatin);
      this.Controls.Add(this.btnSatin);
      this.Controls.Add(this.lblGlossy);
      this.Controls.Add(this.btnGlossy);
      this.Controls.Add(this.lblEmail);
      this.Controls.Add(this.lblPhone);
      this.Controls.Add(this.lblLastName);
      this.Controls.Add(this.lblFirstName);
      this.Controls.Add(this.lblOrderNumber);
      this.Controls.Add(this.transparentLabel1);
      this.Controls.Add(this.lblInputSource);
      this.Controls.Add(this.imageBox5);
      this.Controls.Add(this.lblPriority2);
      this.Controls.Add(this.btnPriority2);
      this.Controls.Add(this.imageBox3);
      this.Controls.Add(this.imageBox1);
      this.Controls.Add(this.txtPhone);
      this.Controls.Add(this.txtEmail);
      this.Controls.Add(this.txtLastName);
      this.Controls.Add(this.txtFirstName);
      this.Controls.Add(this.txtOrderID);
      this.Controls.Add(this.transparentLabel4);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.lblOrderInformation);
      this.Controls.Add(this.lblStart);
      this.Controls.Add(this.btnStart);
      this.Controls.Add(this.lblPrintSize);
      this.Controls.Add(this.lblInputSetting3);
      this.Controls.Add(this.lblInputSetting2);
      this.Controls.Add(this.lblInputSetting1);
      this.Controls.Add(this.picturePackageBase);
      this.MessageTextKey = "FormEnterOrder.Message";
      this.Name = "FormMakeoverOrder";
      this.ShowInTaskbar = false;
      this.Text = "FormEnterOrder";
      this.Controls.SetChildIndex(this.picturePackageBase, 0);
      this.Controls.SetChildIndex(this.lblInputSetting1, 0);
      this.Controls.SetChildIndex(this.lblInputSetting2, 0);
      this.Controls.SetChildIndex(this.lblInputSetting3, 0);
      this.Controls.SetChildIndex(this.lblPrintSize, 0);
      this.Controls.SetChildIndex(this.btnStart, 0);
      this.Controls.SetChildIndex(this.lblStart, 0);
      this.Controls.SetChildIndex(this.lblOrderInformation, 0);
      this.Controls.SetChildIndex(this.btnCancel, 0);
      this.Controls.SetChildIndex(this.transparentLabel4, 0);
      this.Controls.SetChildIndex(this.txtOrderID, 0);
      this.Controls.SetChildIndex(this.txtFirstName, 0);
      this.Controls.SetChildIndex(this.txtLastName, 0);
      this.Controls.SetChildIndex(this.txtEmail, 0);
      this.Controls.SetChildIndex(this.txtPhone, 0);
      this.Controls.SetChildIndex(this.imageBox1, 0);
      this.Controls.SetChildIndex(this.imageBox3, 0);
      this.Controls.SetChildIndex(this.btnPriority2, 0);
      this.Controls.SetChildIndex(this.lblPriority2, 0);
      this.Controls.SetChildIndex(this.imageBox5, 0);
      this.Controls.SetChildIndex(this.lblInputSource, 0);
      this.Controls.SetChildIndex(this.transparentLabel1, 0);
      this.Controls.SetChildIndex(this.lblOrderNumber, 0);
      this.Controls.SetChildIndex(this.lblFirstName, 0);
      this.Controls.SetChildIndex(this.lblLastName, 0);
      this.Controls.SetChildIndex(this.lblPhone, 0);
      this.Controls.SetChildIndex(this.lblEmail, 0);
      this.Controls.SetChildIndex(this.btnGlossy, 0);
      this.Controls.SetChildIndex(this.lblGlossy, 0);
      this.Controls.SetChildIndex(this.btnSatin, 0);
      this.Controls.SetChildIndex(this.lblSatin, 0);
      this.Controls.SetChildIndex(this.lblFrontPrint, 0);
      this.Controls.SetChildIndex(this.btnEnableFrontPrint, 0);
      this.Controls.SetChildIndex(this.AlarmTextSliderTrack, 0);
      this.Controls.SetChildIndex(this.AlarmTextDown, 0);
      this.Controls.SetChildIndex(this.AlarmTextUp, 0);
      this.Controls.SetChildIndex(this.AlarmTextSlider, 0);
      this.Controls.SetChildIndex(this.imageBox6, 0);
      this.Controls.SetChildIndex(this.transparentLabel5, 0);
      this.Controls.SetChildIndex(this.btnAcceptProd1, 0);
      this.Controls.SetChildIndex(this.transparentLabel7, 0);
      this.Controls.SetChildIndex(this.lblQtyProd1, 0);
      this.Controls.SetChildIndex(this.lblNameProd1, 0);
      this.Controls.SetChildIndex(this.btnAcceptProd2, 0);
      this.Controls.SetChildIndex(this.lblQtyProd2, 0);
      this.Controls.SetChildIndex(this.lblNameProd2, 0);
      this.Controls.SetChildIndex(this.btnAcceptProd3, 0);
      this.Controls.SetChildIndex(this.lblQtyProd3, 0);
      this.Controls.SetChildIndex(this.lblNameProd3, 0);
      this.Controls.SetChildIndex(this.btnAcceptProd4, 0);
      this.Controls.SetChildIndex(this.lblQtyProd4, 0);
      this.Controls.SetChildIndex(this.lblNameProd4, 0);
      this.Controls.SetChildIndex(this.btnAcceptProd5, 0);
      this.Controls.SetChildIndex(this.lblQtyProd5, 0);
      this.Controls.SetChildIndex(this.lblNameProd5, 0);
      this.Controls.SetChildIndex(this.lblPrintFinishHeader, 0);
      this.Controls.SetChildIndex(this.imageBox2, 0);
      this.Controls.SetChildIndex(this.labelPleaseWait, 0);
      this.Controls.SetChildIndex(this.transparentLabel6, 0);
      this.Controls.SetChildIndex(this.btnEnableRedEye, 0);
      this.Controls.SetChildIndex(this.btnPreviewProd1, 0);
      this.Controls.SetChildIndex(this.btnPreviewProd2, 0);
      this.Controls.SetChildIndex(this.btnPreviewProd3, 0);
      this.Controls.SetChildIndex(this.btnPreviewProd4, 0);
      this.Controls.SetChildIndex(this.btnPreviewProd5, 0);
      this.Controls.SetChildIndex(this.transparentLabel2, 0);
      this.Controls.SetChildIndex(this.btnEnableWhiteBorder, 0);
      this.Controls.SetChildIndex(this.transparentLabel9, 0);
      this.Controls.SetChildIndex(this.imageBox7, 0);
      this.Controls.SetChildIndex(this.imageBox8, 0);
      this.Controls.SetChildIndex(this.imageBox9, 0);
      this.Controls.SetChildIndex(this.txtInputSource, 0);
      this.Controls.SetChildIndex(this.txtInputSetting1, 0);
      this.Controls.SetChildIndex(this.txtInputSetting2, 0);
      this.Controls.SetChildIndex(this.txtInputSetting3, 0);
      this.Controls.SetChildIndex(this.lblDropListImgProcOptions, 0);
      this.Controls.SetChildIndex(this.dropListImgProcOptions, 0);
      this.Controls.SetChildIndex(this.lblInputSetting4, 0);
      this.Controls.SetChildIndex(this.txtInputSetting4, 0);
      this.Controls.SetChildIndex(this.lblPriority, 0);
      this.Controls.SetChildIndex(this.txtPriority, 0);
      ((System.ComponentModel.ISupportInitialize)(this.timer1)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion
  }
}
