/*
 * Builds the 1024x768 kiosk composition screen in code. It creates an order-summary panel, a
 * quantity stepper, four layout thumbnails, a horizontal scroller, action buttons with captions,
 * previous and next arrows, and hidden wait and no-borders messages. Clicks and scrolling go to
 * the form's own handlers.
 */
#region "Using..."

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using System.Windows.Forms;
using System.Xml.XPath;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;

using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.Views.Keyboards;

using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.Gui;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

using OrderFields = Velneto.PM.GUIComponents.OrderInformationFields;
using LocationLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LocationLimitMode;
using PrimaryLayerRoiTreatment = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.PrimaryLayerRoiTreatment;

using Velneto.PM.Views.Preview;


#endregion

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Form Layout.
    /// </summary>
    public partial class FormSocialPrintComposition : Velneto.PM.GUIComponents.KpkFormBase, IKioskViewTransition,
    IKioskActionSettings, IEditPicturePanel, IDragWindowTarget, IProvideScrollingControls, IProvideIRenderables4, IProvideIRenderables3, IProvideIRenderables2, IProvideIRenderables, IChangeBackgroundPanel, ITextEditPanel, IProvideFontNameList
    {
        /// <summary>
        /// The four layout viewers stack at x=24 on a 95-pixel pitch (155, 250, 345, 440), which
        /// leaves 7-pixel gaps below their 88-pixel height. The SetChildIndex calls run in reverse
        /// add order, and each moves a control to index 0. As a result NoBordersLabel ends up
        /// frontmost, and navigationBackground sits behind the buttons placed over it.
        /// </summary>
        private void InitializeComponent()
        {
            this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFields();
            this.DeleteProductButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.quantityLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.quantityDownBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.quantityValue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.quantityUpBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.layout4 = new Velneto.RetailPlatform.Gui.WinForm.ImaCropViewer();
            this.layout3 = new Velneto.RetailPlatform.Gui.WinForm.ImaCropViewer();
            this.layout2 = new Velneto.RetailPlatform.Gui.WinForm.ImaCropViewer();
            this.layout1 = new Velneto.RetailPlatform.Gui.WinForm.ImaCropViewer();
            this.XofYLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.AddTextLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.AddTextButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.changeThemeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.changeTheme = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.smoothScrollBox1 = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.editLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.editButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.pleaseWaitLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.DeleteLayoutLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.changeViewLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.newSourceLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.newSourceButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.blueReflection2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.blueReflection1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.yellowReflect = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.nextProductButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.previousProductButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.navigationBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.previewComposition = new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor();
            this.NoBordersLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // orderFields
            // 
            this.orderFields.IdentifierForControl = null;
            this.orderFields.LocalizedCoordsLanguage = "";
            this.orderFields.Location = new System.Drawing.Point(746, 628);
            this.orderFields.MaxSelectable = "";
            this.orderFields.MaxSelectableLabelKey = "OrderInformation.MaxSelectable";
            this.orderFields.MaxSelectableVisible = false;
            this.orderFields.Name = "orderFields";
            this.orderFields.OrderTotal = "";
            this.orderFields.OrderTotalVisible = true;
            this.orderFields.PrintsOrdered = "";
            this.orderFields.PrintsOrderedVisible = true;
            this.orderFields.PrintsRemaining = "";
            this.orderFields.PrintsRemainingVisible = false;
            this.orderFields.setPrintsOrderedLabel = "OrderInformation.PrintsOrdered";
            this.orderFields.setTotalPicturesLabel = "OrderInformation.TotalPictures";
            this.orderFields.Size = new System.Drawing.Size(276, 128);
            this.orderFields.StaticContentControl = true;
            this.orderFields.TabIndex = 104;
            this.orderFields.TotalPictures = "";
            this.orderFields.TotalPicturesVisible = true;
            // 
            // DeleteProductButton
            // 
            this.DeleteProductButton.AllowDrop = true;
            this.DeleteProductButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Clicks;
            this.DeleteProductButton.DatabaseKey = "PhotoBook.DeletePicture";
            this.DeleteProductButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.DeleteProductButton.Hilighted = false;
            this.DeleteProductButton.IdentifierForControl = null;
            this.DeleteProductButton.Location = new System.Drawing.Point(595, 380);
            this.DeleteProductButton.Name = "DeleteProductButton";
            this.DeleteProductButton.SecureLogging = false;
            this.DeleteProductButton.Size = new System.Drawing.Size(79, 79);
            this.DeleteProductButton.StaticContentControl = true;
            this.DeleteProductButton.TabIndex = 105;
            this.DeleteProductButton.Text = null;
            this.DeleteProductButton.TextAlignLocked = false;
            this.DeleteProductButton.TextColorKey = null;
            this.DeleteProductButton.TextDatabaseKey = null;
            this.DeleteProductButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.DeleteProductButton.TextMargin = 0;
            this.DeleteProductButton.TextOpacity = ((byte)(255));
            this.DeleteProductButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.DeleteProductButton.TextUseParentText = false;
            this.DeleteProductButton.Trimming = System.Drawing.StringTrimming.Word;
            this.DeleteProductButton.Click += new System.EventHandler(this.DeleteProductButton_Click);
            // 
            // quantityLabel
            // 
            this.quantityLabel.DatabaseKey = "FormOrderSummary.QuantityLabel";
            this.quantityLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.quantityLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Copy;
            this.quantityLabel.ForeColor = System.Drawing.Color.White;
            this.quantityLabel.IdentifierForControl = null;
            this.quantityLabel.Location = new System.Drawing.Point(803, 530);
            this.quantityLabel.Name = "quantityLabel";
            this.quantityLabel.Size = new System.Drawing.Size(147, 65);
            this.quantityLabel.StaticContentControl = true;
            this.quantityLabel.TabIndex = 103;
            this.quantityLabel.Text = "quantityLabel";
            this.quantityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.quantityLabel.TextAlignLocked = false;
            this.quantityLabel.TextColorKey = null;
            this.quantityLabel.TextDatabaseKey = "FormOrderSummary.QuantityLabel";
            this.quantityLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Copy;
            this.quantityLabel.TextMargin = 0;
            this.quantityLabel.TextOpacity = ((byte)(255));
            this.quantityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityLabel.TextUseParentText = true;
            this.quantityLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // quantityDownBtn
            // 
            this.quantityDownBtn.DatabaseKey = "FormBatchCustomSelect2.QuantityDown";
            this.quantityDownBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.quantityDownBtn.Hilighted = false;
            this.quantityDownBtn.IdentifierForControl = null;
            this.quantityDownBtn.Location = new System.Drawing.Point(743, 582);
            this.quantityDownBtn.Name = "quantityDownBtn";
            this.quantityDownBtn.SecureLogging = false;
            this.quantityDownBtn.Size = new System.Drawing.Size(75, 43);
            this.quantityDownBtn.StaticContentControl = true;
            this.quantityDownBtn.TabIndex = 102;
            this.quantityDownBtn.Text = null;
            this.quantityDownBtn.TextAlignLocked = false;
            this.quantityDownBtn.TextColorKey = null;
            this.quantityDownBtn.TextDatabaseKey = null;
            this.quantityDownBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.quantityDownBtn.TextMargin = 0;
            this.quantityDownBtn.TextOpacity = ((byte)(255));
            this.quantityDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.TextUseParentText = false;
            this.quantityDownBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.Click += new System.EventHandler(this.quantityDownBtn_Click);
            // 
            // quantityValue
            // 
            this.quantityValue.DatabaseKey = null;
            this.quantityValue.Font = new System.Drawing.Font("Arial", 10F);
            this.quantityValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Copy;
            this.quantityValue.ForeColor = System.Drawing.Color.Black;
            this.quantityValue.IdentifierForControl = null;
            this.quantityValue.Location = new System.Drawing.Point(750, 545);
            this.quantityValue.Name = "quantityValue";
            this.quantityValue.Size = new System.Drawing.Size(58, 34);
            this.quantityValue.StaticContentControl = true;
            this.quantityValue.TabIndex = 101;
            this.quantityValue.Text = "9";
            this.quantityValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.quantityValue.TextAlignLocked = false;
            this.quantityValue.TextColorKey = null;
            this.quantityValue.TextDatabaseKey = null;
            this.quantityValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Copy;
            this.quantityValue.TextMargin = 0;
            this.quantityValue.TextOpacity = ((byte)(255));
            this.quantityValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityValue.TextUseParentText = true;
            this.quantityValue.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // quantityUpBtn
            // 
            this.quantityUpBtn.DatabaseKey = "FormBatchCustomSelect2.QuantityUp";
            this.quantityUpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.quantityUpBtn.Hilighted = false;
            this.quantityUpBtn.IdentifierForControl = null;
            this.quantityUpBtn.Location = new System.Drawing.Point(743, 500);
            this.quantityUpBtn.Name = "quantityUpBtn";
            this.quantityUpBtn.SecureLogging = false;
            this.quantityUpBtn.Size = new System.Drawing.Size(75, 43);
            this.quantityUpBtn.StaticContentControl = true;
            this.quantityUpBtn.TabIndex = 100;
            this.quantityUpBtn.Text = null;
            this.quantityUpBtn.TextAlignLocked = false;
            this.quantityUpBtn.TextColorKey = null;
            this.quantityUpBtn.TextDatabaseKey = null;
            this.quantityUpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.quantityUpBtn.TextMargin = 0;
            this.quantityUpBtn.TextOpacity = ((byte)(255));
            this.quantityUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.TextUseParentText = false;
            this.quantityUpBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.Click += new System.EventHandler(this.quantityUpBtn_Click);
            // 
            // layout4
            // 
            this.layout4.AllowCropBoxMovement = true;
            this.layout4.BackColor = System.Drawing.Color.SteelBlue;
            this.layout4.CropHeight = 1D;
            this.layout4.CropLineColor = System.Drawing.Color.Red;
            this.layout4.CropLineWidth = 3;
            this.layout4.CropMaxHeight = 1D;
            this.layout4.CropMaxWidth = 1D;
            this.layout4.CropMinHeight = 0D;
            this.layout4.CropMinWidth = 0D;
            this.layout4.CropWidth = 1D;
            this.layout4.CropX = 0D;
            this.layout4.CropY = 0D;
            this.layout4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.layout4.ForeColor = System.Drawing.Color.White;
            this.layout4.Location = new System.Drawing.Point(24, 440);
            this.layout4.MaintainAspectRatio = true;
            this.layout4.Name = "layout4";
            this.layout4.ProcessMouseClicks = true;
            this.layout4.ShadeAlpha = 150;
            this.layout4.ShadeColor = System.Drawing.Color.Gray;
            this.layout4.ShowCropBox = false;
            this.layout4.Size = new System.Drawing.Size(93, 88);
            this.layout4.TabIndex = 99;
            this.layout4.Click += new System.EventHandler(this.layout4_Click);
            // 
            // layout3
            // 
            this.layout3.AllowCropBoxMovement = true;
            this.layout3.BackColor = System.Drawing.Color.SteelBlue;
            this.layout3.CropHeight = 1D;
            this.layout3.CropLineColor = System.Drawing.Color.Red;
            this.layout3.CropLineWidth = 3;
            this.layout3.CropMaxHeight = 1D;
            this.layout3.CropMaxWidth = 1D;
            this.layout3.CropMinHeight = 0D;
            this.layout3.CropMinWidth = 0D;
            this.layout3.CropWidth = 1D;
            this.layout3.CropX = 0D;
            this.layout3.CropY = 0D;
            this.layout3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.layout3.ForeColor = System.Drawing.Color.White;
            this.layout3.Location = new System.Drawing.Point(24, 345);
            this.layout3.MaintainAspectRatio = true;
            this.layout3.Name = "layout3";
            this.layout3.ProcessMouseClicks = true;
            this.layout3.ShadeAlpha = 150;
            this.layout3.ShadeColor = System.Drawing.Color.Gray;
            this.layout3.ShowCropBox = false;
            this.layout3.Size = new System.Drawing.Size(93, 88);
            this.layout3.TabIndex = 98;
            this.layout3.Click += new System.EventHandler(this.layout3_Click);
            // 
            // layout2
            // 
            this.layout2.AllowCropBoxMovement = true;
            this.layout2.BackColor = System.Drawing.Color.SteelBlue;
            this.layout2.CropHeight = 1D;
            this.layout2.CropLineColor = System.Drawing.Color.Red;
            this.layout2.CropLineWidth = 3;
            this.layout2.CropMaxHeight = 1D;
            this.layout2.CropMaxWidth = 1D;
            this.layout2.CropMinHeight = 0D;
            this.layout2.CropMinWidth = 0D;
            this.layout2.CropWidth = 1D;
            this.layout2.CropX = 0D;
            this.layout2.CropY = 0D;
            this.layout2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.layout2.ForeColor = System.Drawing.Color.White;
            this.layout2.Location = new System.Drawing.Point(24, 250);
            this.layout2.MaintainAspectRatio = true;
            this.layout2.Name = "layout2";
            this.layout2.ProcessMouseClicks = true;
            this.layout2.ShadeAlpha = 150;
            this.layout2.ShadeColor = System.Drawing.Color.Gray;
            this.layout2.ShowCropBox = false;
            this.layout2.Size = new System.Drawing.Size(93, 88);
            this.layout2.TabIndex = 97;
            this.layout2.Click += new System.EventHandler(this.layout2_Click);
            // 
            // layout1
            // 
            this.layout1.AllowCropBoxMovement = true;
            this.layout1.BackColor = System.Drawing.Color.SteelBlue;
            this.layout1.CropHeight = 1D;
            this.layout1.CropLineColor = System.Drawing.Color.Red;
            this.layout1.CropLineWidth = 3;
            this.layout1.CropMaxHeight = 1D;
            this.layout1.CropMaxWidth = 1D;
            this.layout1.CropMinHeight = 0D;
            this.layout1.CropMinWidth = 0D;
            this.layout1.CropWidth = 1D;
            this.layout1.CropX = 0D;
            this.layout1.CropY = 0D;
            this.layout1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.layout1.ForeColor = System.Drawing.Color.White;
            this.layout1.Location = new System.Drawing.Point(24, 155);
            this.layout1.MaintainAspectRatio = true;
            this.layout1.Name = "layout1";
            this.layout1.ProcessMouseClicks = true;
            this.layout1.ShadeAlpha = 150;
            this.layout1.ShadeColor = System.Drawing.Color.Gray;
            this.layout1.ShowCropBox = false;
            this.layout1.Size = new System.Drawing.Size(93, 88);
            this.layout1.TabIndex = 96;
            this.layout1.Click += new System.EventHandler(this.layout1_Click);
            // 
            // XofYLabel
            // 
            this.XofYLabel.DatabaseKey = "FormBorderComposition.XofY";
            this.XofYLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.XofYLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText2;
            this.XofYLabel.ForeColor = System.Drawing.Color.White;
            this.XofYLabel.IdentifierForControl = null;
            this.XofYLabel.Location = new System.Drawing.Point(283, 530);
            this.XofYLabel.Name = "XofYLabel";
            this.XofYLabel.Size = new System.Drawing.Size(170, 17);
            this.XofYLabel.StaticContentControl = true;
            this.XofYLabel.TabIndex = 95;
            this.XofYLabel.Text = "Reset";
            this.XofYLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.XofYLabel.TextAlignLocked = false;
            this.XofYLabel.TextColorKey = null;
            this.XofYLabel.TextDatabaseKey = "FormBorderComposition.XofY";
            this.XofYLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText2;
            this.XofYLabel.TextMargin = 0;
            this.XofYLabel.TextOpacity = ((byte)(255));
            this.XofYLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.XofYLabel.TextUseParentText = true;
            this.XofYLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // AddTextLabel
            // 
            this.AddTextLabel.DatabaseKey = "Edit.ChangeText";
            this.AddTextLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.AddTextLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText2;
            this.AddTextLabel.ForeColor = System.Drawing.Color.White;
            this.AddTextLabel.IdentifierForControl = null;
            this.AddTextLabel.Location = new System.Drawing.Point(726, 319);
            this.AddTextLabel.Name = "AddTextLabel";
            this.AddTextLabel.Size = new System.Drawing.Size(116, 32);
            this.AddTextLabel.StaticContentControl = true;
            this.AddTextLabel.TabIndex = 94;
            this.AddTextLabel.Text = "Reset";
            this.AddTextLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.AddTextLabel.TextAlignLocked = false;
            this.AddTextLabel.TextColorKey = null;
            this.AddTextLabel.TextDatabaseKey = "Edit.ChangeText";
            this.AddTextLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText2;
            this.AddTextLabel.TextMargin = 0;
            this.AddTextLabel.TextOpacity = ((byte)(255));
            this.AddTextLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.AddTextLabel.TextUseParentText = true;
            this.AddTextLabel.Trimming = System.Drawing.StringTrimming.Word;
            //
            // AddTextButton
            // 
            this.AddTextButton.AllowDrop = true;
            this.AddTextButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Clicks;
            this.AddTextButton.DatabaseKey = "FormBorderComposition.AddText";
            this.AddTextButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.AddTextButton.Hilighted = false;
            this.AddTextButton.IdentifierForControl = null;
            this.AddTextButton.Location = new System.Drawing.Point(743, 237);
            this.AddTextButton.Name = "AddTextButton";
            this.AddTextButton.SecureLogging = false;
            this.AddTextButton.Size = new System.Drawing.Size(79, 79);
            this.AddTextButton.StaticContentControl = true;
            this.AddTextButton.TabIndex = 93;
            this.AddTextButton.Text = null;
            this.AddTextButton.TextAlignLocked = false;
            this.AddTextButton.TextColorKey = null;
            this.AddTextButton.TextDatabaseKey = null;
            this.AddTextButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.AddTextButton.TextMargin = 0;
            this.AddTextButton.TextOpacity = ((byte)(255));
            this.AddTextButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.AddTextButton.TextUseParentText = false;
            this.AddTextButton.Trimming = System.Drawing.StringTrimming.Word;
            this.AddTextButton.Click += new System.EventHandler(this.AddTextButton_Click);
            // 
            // changeThemeLabel
            // 
            this.changeThemeLabel.DatabaseKey = "EditPanel.ChangeBackground";
            this.changeThemeLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.changeThemeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText2;
            this.changeThemeLabel.ForeColor = System.Drawing.Color.White;
            this.changeThemeLabel.IdentifierForControl = null;
            this.changeThemeLabel.Location = new System.Drawing.Point(890, 441);
            this.changeThemeLabel.Name = "changeThemeLabel";
            this.changeThemeLabel.Size = new System.Drawing.Size(116, 32);
            this.changeThemeLabel.StaticContentControl = true;
            this.changeThemeLabel.TabIndex = 92;
            this.changeThemeLabel.Text = "Reset";
            this.changeThemeLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.changeThemeLabel.TextAlignLocked = false;
            this.changeThemeLabel.TextColorKey = null;
            this.changeThemeLabel.TextDatabaseKey = "EditPanel.ChangeBackground";
            this.changeThemeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText2;
            this.changeThemeLabel.TextMargin = 0;
            this.changeThemeLabel.TextOpacity = ((byte)(255));
            this.changeThemeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.changeThemeLabel.TextUseParentText = true;
            this.changeThemeLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // changeTheme
            // 
            this.changeTheme.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Clicks;
            this.changeTheme.DatabaseKey = "PhotoBook.ChangeTheme";
            this.changeTheme.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.changeTheme.Hilighted = false;
            this.changeTheme.IdentifierForControl = null;
            this.changeTheme.Location = new System.Drawing.Point(908, 359);
            this.changeTheme.Name = "changeTheme";
            this.changeTheme.SecureLogging = false;
            this.changeTheme.Size = new System.Drawing.Size(79, 79);
            this.changeTheme.StaticContentControl = true;
            this.changeTheme.TabIndex = 91;
            this.changeTheme.Text = null;
            this.changeTheme.TextAlignLocked = false;
            this.changeTheme.TextColorKey = null;
            this.changeTheme.TextDatabaseKey = null;
            this.changeTheme.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.changeTheme.TextMargin = 0;
            this.changeTheme.TextOpacity = ((byte)(255));
            this.changeTheme.TextTrimming = System.Drawing.StringTrimming.Word;
            this.changeTheme.TextUseParentText = false;
            this.changeTheme.Trimming = System.Drawing.StringTrimming.Word;

            this.changeTheme.Click += new System.EventHandler(this.changeTheme_Click);
            // 
            // smoothScrollBox1
            // 
            this.smoothScrollBox1.AllowDeselection = true;
            this.smoothScrollBox1.AllowScrollWrap = true;
            this.smoothScrollBox1.AllowSlideScrolling = false;
            this.smoothScrollBox1.BackgroundImageKey = "Photobook.PageScrollerBackground";
            this.smoothScrollBox1.BorderAroundScrollList = 1;
            this.smoothScrollBox1.BorderBetweenControls = 10;
            this.smoothScrollBox1.BorderBetweenRows = 10;
            this.smoothScrollBox1.BorderSize = 1;
            this.smoothScrollBox1.DownButtonImageKey = "FormBatchSelectTN.PageRight";
            this.smoothScrollBox1.EnhanceSlideScrollingControl = 0;
            this.smoothScrollBox1.HideScrollBar = false;
            this.smoothScrollBox1.HorizontalBuffer = 10;
            this.smoothScrollBox1.ImageKeyBackground = "Photobook.PageScrollerBackground";
            this.smoothScrollBox1.ImageKeyDivider = "";
            this.smoothScrollBox1.ImageKeyDownButton = "FormBatchSelectTN.PageRight";
            this.smoothScrollBox1.ImageKeyScrollBar = "FormBorderComposition.LandscapeTrackbar";
            this.smoothScrollBox1.ImageKeyScrollKnob = "FormBorderComposition.HorizTrackKnob";
            this.smoothScrollBox1.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.smoothScrollBox1.ImageKeyUpButton = "FormBatchSelectTN.PageLeft";
            this.smoothScrollBox1.LeftMargin = 0;
            this.smoothScrollBox1.Location = new System.Drawing.Point(0, 550);
            this.smoothScrollBox1.Name = "smoothScrollBox1";
            this.smoothScrollBox1.NumberOfSelectedRow = -1;
            this.smoothScrollBox1.PauseLayoutRedrawing = false;
            this.smoothScrollBox1.PauseUpdating = false;
            this.smoothScrollBox1.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Generic;
            this.smoothScrollBox1.ScrollBarImageKey = "FormBorderComposition.LandscapeTrackbar";
            this.smoothScrollBox1.ScrollingAmount = 5;
            this.smoothScrollBox1.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Generic;
            this.smoothScrollBox1.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Horizontal;
            this.smoothScrollBox1.ScrollingSpeed = 10;
            this.smoothScrollBox1.ScrollingSteps = 10;
            this.smoothScrollBox1.ScrollKnobImageKey = "FormBorderComposition.HorizTrackKnob";
            this.smoothScrollBox1.SelectedRow = -1;
            this.smoothScrollBox1.SelectionAlwaysVisible = false;
            this.smoothScrollBox1.ShowSelectedRow = false;
            this.smoothScrollBox1.Size = new System.Drawing.Size(698, 216);
            this.smoothScrollBox1.TabIndex = 11;
            this.smoothScrollBox1.TopMargin = 0;
            this.smoothScrollBox1.TopRowAlwaysSelected = false;
            this.smoothScrollBox1.UpButtonImageKey = "FormBatchSelectTN.PageLeft";
            this.smoothScrollBox1.UseDeselection = true;
            this.smoothScrollBox1.UseDividers = false;
            this.smoothScrollBox1.UseScrollWrap = true;
            this.smoothScrollBox1.UseSelectedRow = false;
            this.smoothScrollBox1.UseSelectionAlwaysVisible = false;
            this.smoothScrollBox1.UseSlideScrolling = false;
            this.smoothScrollBox1.UseSnapToGrid = true;
            this.smoothScrollBox1.UseTopRowAlwaysSelected = false;
            this.smoothScrollBox1.UseVerticalDivider = false;
            this.smoothScrollBox1.VerticalBuffer = 10;
            this.smoothScrollBox1.VerticalDividerImageKey = "";
            this.smoothScrollBox1.ScrollEvent += new Velneto.RetailPlatform.Gui.WinForm.ScrollEventHandler(this.smoothScrollBox1_ScrollEvent);
            // 
            // editLabel
            // 
            this.editLabel.DatabaseKey = "Edit.EditPhoto";
            this.editLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.editLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText2;
            this.editLabel.ForeColor = System.Drawing.Color.White;
            this.editLabel.IdentifierForControl = null;
            this.editLabel.Location = new System.Drawing.Point(890, 319);
            this.editLabel.Name = "editLabel";
            this.editLabel.Size = new System.Drawing.Size(116, 32);
            this.editLabel.StaticContentControl = true;
            this.editLabel.TabIndex = 88;
            this.editLabel.Text = "Reset";
            this.editLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.editLabel.TextAlignLocked = false;
            this.editLabel.TextColorKey = null;
            this.editLabel.TextDatabaseKey = "Edit.EditPhoto";
            this.editLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText2;
            this.editLabel.TextMargin = 0;
            this.editLabel.TextOpacity = ((byte)(255));
            this.editLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.editLabel.TextUseParentText = true;
            this.editLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // editButton
            // 
            this.editButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Clicks;
            this.editButton.DatabaseKey = "TN6ImageCell.EditsEnlargements";
            this.editButton.Enabled = false;
            this.editButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.editButton.Hilighted = false;
            this.editButton.IdentifierForControl = null;
            this.editButton.Location = new System.Drawing.Point(908, 237);
            this.editButton.Name = "editButton";
            this.editButton.SecureLogging = false;
            this.editButton.Size = new System.Drawing.Size(79, 79);
            this.editButton.StaticContentControl = true;
            this.editButton.TabIndex = 87;
            this.editButton.Text = null;
            this.editButton.TextAlignLocked = false;
            this.editButton.TextColorKey = null;
            this.editButton.TextDatabaseKey = null;
            this.editButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.editButton.TextMargin = 0;
            this.editButton.TextOpacity = ((byte)(255));
            this.editButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.editButton.TextUseParentText = false;
            this.editButton.Trimming = System.Drawing.StringTrimming.Word;
            this.editButton.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // pleaseWaitLbl
            // 
            this.pleaseWaitLbl.DatabaseKey = "Dialog.PleaseWait";
            this.pleaseWaitLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.pleaseWaitLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SessionTimeout;
            this.pleaseWaitLbl.ForeColor = System.Drawing.Color.White;
            this.pleaseWaitLbl.IdentifierForControl = null;
            this.pleaseWaitLbl.Location = new System.Drawing.Point(80, 96);
            this.pleaseWaitLbl.Name = "pleaseWaitLbl";
            this.pleaseWaitLbl.Size = new System.Drawing.Size(610, 440);
            this.pleaseWaitLbl.StaticContentControl = true;
            this.pleaseWaitLbl.TabIndex = 86;
            this.pleaseWaitLbl.Text = "transparentLabel1";
            this.pleaseWaitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pleaseWaitLbl.TextAlignLocked = false;
            this.pleaseWaitLbl.TextColorKey = "ImageCell1.PleaseWait";
            this.pleaseWaitLbl.TextDatabaseKey = "Dialog.PleaseWait";
            this.pleaseWaitLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SessionTimeout;
            this.pleaseWaitLbl.TextMargin = 0;
            this.pleaseWaitLbl.TextOpacity = ((byte)(255));
            this.pleaseWaitLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.pleaseWaitLbl.TextUseParentText = true;
            this.pleaseWaitLbl.Trimming = System.Drawing.StringTrimming.Word;
            this.pleaseWaitLbl.Visible = false;
            // 
            // DeleteLayoutLabel
            // 
            this.DeleteLayoutLabel.DatabaseKey = "Common.Delete";
            this.DeleteLayoutLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.DeleteLayoutLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText2;
            this.DeleteLayoutLabel.ForeColor = System.Drawing.Color.White;
            this.DeleteLayoutLabel.IdentifierForControl = null;
            this.DeleteLayoutLabel.Location = new System.Drawing.Point(582, 463);
            this.DeleteLayoutLabel.Name = "DeleteLayoutLabel";
            this.DeleteLayoutLabel.Size = new System.Drawing.Size(104, 44);
            this.DeleteLayoutLabel.StaticContentControl = true;
            this.DeleteLayoutLabel.TabIndex = 84;
            this.DeleteLayoutLabel.Text = "Reset";
            this.DeleteLayoutLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.DeleteLayoutLabel.TextAlignLocked = false;
            this.DeleteLayoutLabel.TextColorKey = null;
            this.DeleteLayoutLabel.TextDatabaseKey = "Common.Delete";
            this.DeleteLayoutLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText2;
            this.DeleteLayoutLabel.TextMargin = 0;
            this.DeleteLayoutLabel.TextOpacity = ((byte)(255));
            this.DeleteLayoutLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.DeleteLayoutLabel.TextUseParentText = true;
            this.DeleteLayoutLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // changeViewLabel
            // 
            this.changeViewLabel.DatabaseKey = "FormBatchSelectTN.ChangeView";
            this.changeViewLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.changeViewLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText2;
            this.changeViewLabel.ForeColor = System.Drawing.Color.White;
            this.changeViewLabel.IdentifierForControl = null;
            this.changeViewLabel.Location = new System.Drawing.Point(5, 105);
            this.changeViewLabel.Name = "changeViewLabel";
            this.changeViewLabel.Size = new System.Drawing.Size(133, 35);
            this.changeViewLabel.StaticContentControl = true;
            this.changeViewLabel.TabIndex = 83;
            this.changeViewLabel.Text = "Reset";
            this.changeViewLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.changeViewLabel.TextAlignLocked = false;
            this.changeViewLabel.TextColorKey = null;
            this.changeViewLabel.TextDatabaseKey = "FormBatchSelectTN.ChangeView";
            this.changeViewLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText2;
            this.changeViewLabel.TextMargin = 0;
            this.changeViewLabel.TextOpacity = ((byte)(255));
            this.changeViewLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.changeViewLabel.TextUseParentText = true;
            this.changeViewLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // newSourceLabel
            // 
            this.newSourceLabel.DatabaseKey = "EditPanel.GetMorePictures";
            this.newSourceLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.newSourceLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText2;
            this.newSourceLabel.ForeColor = System.Drawing.Color.White;
            this.newSourceLabel.IdentifierForControl = null;
            this.newSourceLabel.Location = new System.Drawing.Point(726, 441);
            this.newSourceLabel.Name = "newSourceLabel";
            this.newSourceLabel.Size = new System.Drawing.Size(116, 32);
            this.newSourceLabel.StaticContentControl = true;
            this.newSourceLabel.TabIndex = 82;
            this.newSourceLabel.Text = "Reset";
            this.newSourceLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.newSourceLabel.TextAlignLocked = false;
            this.newSourceLabel.TextColorKey = null;
            this.newSourceLabel.TextDatabaseKey = "EditPanel.GetMorePictures";
            this.newSourceLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText2;
            this.newSourceLabel.TextMargin = 0;
            this.newSourceLabel.TextOpacity = ((byte)(255));
            this.newSourceLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.newSourceLabel.TextUseParentText = true;
            this.newSourceLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // newSourceButton
            // 
            this.newSourceButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Clicks;
            this.newSourceButton.DatabaseKey = "Common.ChangeDevice";
            this.newSourceButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.newSourceButton.Hilighted = false;
            this.newSourceButton.IdentifierForControl = null;
            this.newSourceButton.Location = new System.Drawing.Point(743, 359);
            this.newSourceButton.Name = "newSourceButton";
            this.newSourceButton.SecureLogging = false;
            this.newSourceButton.Size = new System.Drawing.Size(79, 79);
            this.newSourceButton.StaticContentControl = true;
            this.newSourceButton.TabIndex = 81;
            this.newSourceButton.Text = null;
            this.newSourceButton.TextAlignLocked = false;
            this.newSourceButton.TextColorKey = null;
            this.newSourceButton.TextDatabaseKey = null;
            this.newSourceButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.newSourceButton.TextMargin = 0;
            this.newSourceButton.TextOpacity = ((byte)(255));
            this.newSourceButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.newSourceButton.TextUseParentText = false;
            this.newSourceButton.Trimming = System.Drawing.StringTrimming.Word;
            this.newSourceButton.Click += new System.EventHandler(this.newSourceButton_Click);
            // 
            // blueReflection2
            // 
            this.blueReflection2.DatabaseKey = "Common.SmallBlueReflection";
            this.blueReflection2.IdentifierForControl = "Common.SmallBlueReflection";
            this.blueReflection2.Location = new System.Drawing.Point(924, 442);
            this.blueReflection2.Name = "blueReflection2";
            this.blueReflection2.Size = new System.Drawing.Size(67, 29);
            this.blueReflection2.StaticContentControl = false;
            this.blueReflection2.TabIndex = 80;
            // 
            // blueReflection1
            // 
            this.blueReflection1.DatabaseKey = "Common.SmallBlueReflection";
            this.blueReflection1.IdentifierForControl = "Common.SmallBlueReflection";
            this.blueReflection1.Location = new System.Drawing.Point(924, 307);
            this.blueReflection1.Name = "blueReflection1";
            this.blueReflection1.Size = new System.Drawing.Size(67, 29);
            this.blueReflection1.StaticContentControl = false;
            this.blueReflection1.TabIndex = 79;
            // 
            // yellowReflect
            // 
            this.yellowReflect.DatabaseKey = "Common.LargeYellowReflection";
            this.yellowReflect.IdentifierForControl = "Common.LargeYellowReflection";
            this.yellowReflect.Location = new System.Drawing.Point(910, 182);
            this.yellowReflect.Name = "yellowReflect";
            this.yellowReflect.Size = new System.Drawing.Size(94, 29);
            this.yellowReflect.StaticContentControl = false;
            this.yellowReflect.TabIndex = 78;
            // 
            // nextProductButton
            // 
            this.nextProductButton.DatabaseKey = "WpfScrollbar.Right";
            this.nextProductButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.nextProductButton.Hilighted = false;
            this.nextProductButton.IdentifierForControl = null;
            this.nextProductButton.Location = new System.Drawing.Point(469, 488);
            this.nextProductButton.Name = "nextProductButton";
            this.nextProductButton.SecureLogging = false;
            this.nextProductButton.Size = new System.Drawing.Size(43, 75);
            this.nextProductButton.StaticContentControl = true;
            this.nextProductButton.TabIndex = 64;
            this.nextProductButton.Text = null;
            this.nextProductButton.TextAlignLocked = false;
            this.nextProductButton.TextColorKey = null;
            this.nextProductButton.TextDatabaseKey = null;
            this.nextProductButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.nextProductButton.TextMargin = 0;
            this.nextProductButton.TextOpacity = ((byte)(255));
            this.nextProductButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextProductButton.TextUseParentText = false;
            this.nextProductButton.Trimming = System.Drawing.StringTrimming.Word;
            this.nextProductButton.Click += new System.EventHandler(this.nextProductButton_Click);
            // 
            // previousProductButton
            // 
            this.previousProductButton.DatabaseKey = "WpfScrollbar.Left";
            this.previousProductButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.previousProductButton.Hilighted = false;
            this.previousProductButton.IdentifierForControl = null;
            this.previousProductButton.Location = new System.Drawing.Point(224, 488);
            this.previousProductButton.Name = "previousProductButton";
            this.previousProductButton.SecureLogging = false;
            this.previousProductButton.Size = new System.Drawing.Size(43, 75);
            this.previousProductButton.StaticContentControl = true;
            this.previousProductButton.TabIndex = 63;
            this.previousProductButton.Text = null;
            this.previousProductButton.TextAlignLocked = false;
            this.previousProductButton.TextColorKey = null;
            this.previousProductButton.TextDatabaseKey = null;
            this.previousProductButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.previousProductButton.TextMargin = 0;
            this.previousProductButton.TextOpacity = ((byte)(255));
            this.previousProductButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousProductButton.TextUseParentText = false;
            this.previousProductButton.Trimming = System.Drawing.StringTrimming.Word;
            this.previousProductButton.Click += new System.EventHandler(this.previousProductButton_Click);
            // 
            // navigationBackground
            // 
            this.navigationBackground.DatabaseKey = "Common.LongButtonPlatform";
            this.navigationBackground.IdentifierForControl = "Common.LongButtonPlatform";
            this.navigationBackground.Location = new System.Drawing.Point(704, 248);
            this.navigationBackground.Name = "navigationBackground";
            this.navigationBackground.Size = new System.Drawing.Size(320, 520);
            this.navigationBackground.StaticContentControl = false;
            this.navigationBackground.TabIndex = 61;
            // 
            // previewComposition
            // 
            this.previewComposition.ActiveLayerCorners = ((Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners)((((Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.TopLeft | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.TopRight) 
            | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.BottomLeft) 
            | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.BottomRight)));
            this.previewComposition.BackColor = System.Drawing.Color.White;
            this.previewComposition.DefaultDropShadowAngle = 135F;
            this.previewComposition.DefaultDropShadowBlurWidth = 0.01F;
            this.previewComposition.DefaultDropShadowColor = System.Drawing.Color.Black;
            this.previewComposition.DefaultDropShadowOffset = 0.01F;
            this.previewComposition.DefaultDropShadowOpacity = 0.5F;
            this.previewComposition.DefaultLocationLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LocationLimitMode.None;
            this.previewComposition.DefaultPrimaryLayerRoiTreatment = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.PrimaryLayerRoiTreatment.PanZoom;
            this.previewComposition.DefaultScaleApplicationMode = Velneto.RetailPlatform.Imaging.ImageObjects.ScaleApplicationMode.ImageAndContent;
            this.previewComposition.DefaultScaleLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.ScaleLimitMode.Unlimited;
            this.previewComposition.DefaultSolidMarginColor = System.Drawing.Color.White;
            this.previewComposition.DefaultSolidMarginCropBias = 0.2F;
            this.previewComposition.DefaultSolidMarginWidth = 0.005F;
            this.previewComposition.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.previewComposition.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.previewComposition.HighlightWidth = 3F;
            this.previewComposition.HilightColor = System.Drawing.Color.Red;
            this.previewComposition.LayerHitTestMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HitTestMode.Normal;
            this.previewComposition.Location = new System.Drawing.Point(0, 0);
            this.previewComposition.MinimumContentRoiWH = 0F;
            this.previewComposition.MinimumLayerRoiWH = 0F;
            this.previewComposition.MouseWheelMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.WheelMode.Zoom;
            this.previewComposition.MouseWheelRotateSnaps = false;
            this.previewComposition.Name = "previewComposition";
            this.previewComposition.RoiPanFactor = 0.1F;
            this.previewComposition.RotateSnapDegrees = 0F;
            this.previewComposition.Selectable = true;
            this.previewComposition.SelectionHilightVisibility = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HilightVisibility.Always;
            this.previewComposition.SelectNextLayerOnClick = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.SelectNextLayerOnClickMode.Never;
            this.previewComposition.ShiftFactor = 0.01F;
            this.previewComposition.Size = new System.Drawing.Size(0, 0);
            this.previewComposition.SizeHandleDimension = 25;
            this.previewComposition.TabIndex = 0;
            this.previewComposition.ZoomFactor = 1.05F;
            // 
            // NoBordersLabel
            // 
            this.NoBordersLabel.DatabaseKey = "FormCreatives.NO_BORDERS_AVAILABLE";
            this.NoBordersLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.NoBordersLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText2;
            this.NoBordersLabel.ForeColor = System.Drawing.Color.White;
            this.NoBordersLabel.IdentifierForControl = null;
            this.NoBordersLabel.Location = new System.Drawing.Point(197, 283);
            this.NoBordersLabel.Name = "NoBordersLabel";
            this.NoBordersLabel.Size = new System.Drawing.Size(293, 94);
            this.NoBordersLabel.StaticContentControl = true;
            this.NoBordersLabel.TabIndex = 106;
            this.NoBordersLabel.Text = "Reset";
            this.NoBordersLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.NoBordersLabel.TextAlignLocked = false;
            this.NoBordersLabel.TextColorKey = null;
            this.NoBordersLabel.TextDatabaseKey = "FormCreatives.NO_BORDERS_AVAILABLE";
            this.NoBordersLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText2;
            this.NoBordersLabel.TextMargin = 0;
            this.NoBordersLabel.TextOpacity = ((byte)(255));
            this.NoBordersLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.NoBordersLabel.TextUseParentText = true;
            this.NoBordersLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.NoBordersLabel.Visible = false;
            // 
            // FormSocialPrintComposition
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.NoBordersLabel);
            this.Controls.Add(this.DeleteProductButton);
            this.Controls.Add(this.orderFields);
            this.Controls.Add(this.quantityLabel);
            this.Controls.Add(this.quantityDownBtn);
            this.Controls.Add(this.quantityValue);
            this.Controls.Add(this.quantityUpBtn);
            this.Controls.Add(this.layout4);
            this.Controls.Add(this.layout3);
            this.Controls.Add(this.layout2);
            this.Controls.Add(this.layout1);
            this.Controls.Add(this.XofYLabel);
            this.Controls.Add(this.AddTextLabel);
            this.Controls.Add(this.AddTextButton);
            this.Controls.Add(this.changeThemeLabel);
            this.Controls.Add(this.changeTheme);
            this.Controls.Add(this.smoothScrollBox1);
            this.Controls.Add(this.editLabel);
            this.Controls.Add(this.editButton);
            this.Controls.Add(this.pleaseWaitLbl);
            this.Controls.Add(this.DeleteLayoutLabel);
            this.Controls.Add(this.changeViewLabel);
            this.Controls.Add(this.newSourceLabel);
            this.Controls.Add(this.newSourceButton);
            this.Controls.Add(this.blueReflection2);
            this.Controls.Add(this.blueReflection1);
            this.Controls.Add(this.yellowReflect);
            this.Controls.Add(this.nextProductButton);
            this.Controls.Add(this.previousProductButton);
            this.Controls.Add(this.navigationBackground);
            this.MessageTextKey = "FormSocialPrintComposition.Message";
            this.Name = "FormSocialPrintComposition";
            this.ShowInTaskbar = false;
            this.Text = "FormBorderComposition";
            this.Controls.SetChildIndex(this.navigationBackground, 0);
            this.Controls.SetChildIndex(this.previousProductButton, 0);
            this.Controls.SetChildIndex(this.nextProductButton, 0);
            this.Controls.SetChildIndex(this.yellowReflect, 0);
            this.Controls.SetChildIndex(this.blueReflection1, 0);
            this.Controls.SetChildIndex(this.blueReflection2, 0);
            this.Controls.SetChildIndex(this.newSourceButton, 0);
            this.Controls.SetChildIndex(this.newSourceLabel, 0);
            this.Controls.SetChildIndex(this.changeViewLabel, 0);
            this.Controls.SetChildIndex(this.DeleteLayoutLabel, 0);
            this.Controls.SetChildIndex(this.pleaseWaitLbl, 0);
            this.Controls.SetChildIndex(this.editButton, 0);
            this.Controls.SetChildIndex(this.editLabel, 0);
            this.Controls.SetChildIndex(this.smoothScrollBox1, 0);
            this.Controls.SetChildIndex(this.changeTheme, 0);
            this.Controls.SetChildIndex(this.changeThemeLabel, 0);
            this.Controls.SetChildIndex(this.AddTextButton, 0);
            this.Controls.SetChildIndex(this.AddTextLabel, 0);
            this.Controls.SetChildIndex(this.XofYLabel, 0);
            this.Controls.SetChildIndex(this.layout1, 0);
            this.Controls.SetChildIndex(this.layout2, 0);
            this.Controls.SetChildIndex(this.layout3, 0);
            this.Controls.SetChildIndex(this.layout4, 0);
            this.Controls.SetChildIndex(this.quantityUpBtn, 0);
            this.Controls.SetChildIndex(this.quantityValue, 0);
            this.Controls.SetChildIndex(this.quantityDownBtn, 0);
            this.Controls.SetChildIndex(this.quantityLabel, 0);
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.DeleteProductButton, 0);
            this.Controls.SetChildIndex(this.NoBordersLabel, 0);
            this.ResumeLayout(false);
        }
    }
}
