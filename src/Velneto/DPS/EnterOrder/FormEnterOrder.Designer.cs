namespace Velneto.DPS.EnterOrder
{
    using System;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using Velneto.DPS.AppObjects;
    using Velneto.RetailPlatform.BusinessObjects;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.LabMgr;
    using Velneto.RetailPlatform.Media;
    using Microsoft.ApplicationBlocks.UIProcess;
    using LABMANAGERSERVICELib;
    using Velneto.DPS.ManageOrders;
    using Velneto.RetailPlatform.Device;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Input;

    /// <summary>
    /// This is the enter order screen.
    /// </summary>
    public partial class FormEnterOrder : FormDPSBase, IKioskViewTransition, IKioskViewTransition2, IKioskLanguageChangeHandler
    {
        private void InitializeComponent()
        {
            btnStart                = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            lblOrderNumber          = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            btnFilm                 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            btnDigital              = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            btnArchive              = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            btnModify               = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            lblFirstName            = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            lblLastName             = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            lblPhone                = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            lblEmail                = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            lblPicturePackages      = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            lblInputSource          = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            lblOrderSettings        = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            lblModify               = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            btnPackage_0            = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            btnPackage_1            = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            btnPackage_2            = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            btnPackage_3            = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            btnPackage_4            = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            btnPackage_5            = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            btnRecall               = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            lblPrintSize            = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            lblProduct              = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            btnProductUp            = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            btnProductDown          = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            lblIndexPrint           = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            lblMoreProducts         = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            lblStart                = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            btnIndexPrint           = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            editOrderNumber         = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            editFirstname           = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            editLastname            = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            lblOrderInformation     = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            btnFlatbedScan          = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            lblEnablePreview        = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            btnEnablePreview        = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            lblSatinFinish          = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            btnSatinFinish          = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            lblGlossyFinish         = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            btnGlossyFinish         = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();

            fieldProduct = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            lblProducts             = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();

            lblWhiteBorders         = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            btnWhiteBorders         = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            lblRecall               = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            Input_imageBox          = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            OrderSettingsWide_imageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            PrintSize_imageBox      = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            MoreProducts_imageBox   = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            imageBox1               = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            OrderedProductList_SmoothScrollBox = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            btnFilmDrop             = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            ssb_ordersettingspane   = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            btnResetOrder           = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            lblResetOrder           = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            borderPhone             = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            borderEmail             = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            borderTwinCheck         = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            lblAdditionalInfo       = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            lblFullImage            = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            btnFullImage            = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            btnProject              = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();

            txtClaimCheck           = new ColorfulTextInput();
            txtPhone1               = new ColorfulTextInput();
            txtEmail                = new ColorfulTextInput();
            txtLastName             = new ColorfulTextInput();
            txtFirstName            = new ColorfulTextInput();
            txtOrderNumber          = new ColorfulTextInput();
            ssb_MoreProductsList    = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            SuspendLayout();
            // 
            // btnStart
            // 
            btnStart.DatabaseKey                = "FormEnterOrder.btnStart";
            btnStart.FontCategory               = Velneto.RetailPlatform.Media.TextCategory.cat_11_TextBtn_BtnText;
            btnStart.Hilighted                  = false;
            btnStart.IdentifierForControl       = null;
            btnStart.Location                   = new System.Drawing.Point(903, 627);
            btnStart.Name                       = "btnStart";
            btnStart.SecureLogging              = false;
            btnStart.Size                       = new System.Drawing.Size(85, 85);
            btnStart.StaticContentControl       = true;
            btnStart.TabIndex                   = 41;
            btnStart.Text                       = null;
            btnStart.TextAlignLocked            = false;
            btnStart.TextColorKey               = null;
            btnStart.TextDatabaseKey            = null;
            btnStart.TextFontCategory           = Velneto.RetailPlatform.Media.TextCategory.cat_11_TextBtn_BtnText;
            btnStart.TextMargin                 = 0;
            btnStart.TextOpacity                = 255;
            btnStart.TextTrimming               = System.Drawing.StringTrimming.Word;
            btnStart.TextUseParentText          = false;
            btnStart.Trimming                   = System.Drawing.StringTrimming.Word;
            btnStart.Click                      += new EventHandler(btnStart_Click);
            // 
            // lblOrderNumber
            // 
            lblOrderNumber.DatabaseKey = "FormEnterOrder.lblOrderNumber";
            lblOrderNumber.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lblOrderNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblOrderNumber.ForeColor = Color.FromArgb(72, 72, 72);
            lblOrderNumber.IdentifierForControl = null;
            lblOrderNumber.Location = new System.Drawing.Point(20, 87);
            lblOrderNumber.Name = "lblOrderNumber";
            lblOrderNumber.Size = new System.Drawing.Size(143, 22);
            lblOrderNumber.StaticContentControl = true;
            lblOrderNumber.TabIndex = 0;
            lblOrderNumber.Text = "label";
            lblOrderNumber.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            lblOrderNumber.TextAlignLocked = false;
            lblOrderNumber.TextColorKey = null;
            lblOrderNumber.TextDatabaseKey = "FormEnterOrder.lblOrderNumber";
            lblOrderNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblOrderNumber.TextMargin = 1;
            lblOrderNumber.TextOpacity = 255;
            lblOrderNumber.TextTrimming = System.Drawing.StringTrimming.Word;
            lblOrderNumber.TextUseParentText = true;
            lblOrderNumber.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnFilm
            // 
            btnFilm.DatabaseKey                 = "FormEnterOrder.btnInputSmall";
            btnFilm.Font                        = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            btnFilm.FontCategory                = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnFilm.ForeColor                   = Color.FromArgb(72, 72, 72);
            btnFilm.Hilighted                   = false;
            btnFilm.IdentifierForControl        = null;
            btnFilm.Location                    = new System.Drawing.Point(26, 237);
            btnFilm.Name                        = "btnFilm";
            btnFilm.SecureLogging               = false;
            btnFilm.Size                        = new System.Drawing.Size(121, 48);
            btnFilm.StaticContentControl        = true;
            btnFilm.TabIndex                    = 19;
            btnFilm.Tag                         = "InputSourceFilm";
            btnFilm.Text                        = null;
            btnFilm.TextAlignLocked             = false;
            btnFilm.TextColorKey                = "Text.Value";
            btnFilm.TextDatabaseKey             = "FormEnterOrder.lblFilm";
            btnFilm.TextFontCategory            = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnFilm.TextMargin                  = 0;
            btnFilm.TextOpacity                 = 255;
            btnFilm.TextTrimming                = System.Drawing.StringTrimming.Word;
            btnFilm.TextUseParentText           = false;
            btnFilm.Trimming                    = System.Drawing.StringTrimming.Word;
            btnFilm.Click                       += new EventHandler(btnInputSource_Click);
            // 
            // btnDigital
            // 
            btnDigital.DatabaseKey              = "FormEnterOrder.btnInputSmall";
            btnDigital.Font                     = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            btnDigital.FontCategory             = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnDigital.ForeColor                = Color.FromArgb(72, 72, 72);
            btnDigital.Hilighted                = false;
            btnDigital.IdentifierForControl     = null;
            btnDigital.Location                 = new System.Drawing.Point(26, 345);
            btnDigital.Name                     = "btnDigital";
            btnDigital.SecureLogging            = false;
            btnDigital.Size                     = new System.Drawing.Size(121, 48);
            btnDigital.StaticContentControl     = true;
            btnDigital.TabIndex                 = 20;
            btnDigital.Tag                      = "InputSourceDigital";
            btnDigital.Text                     = null;
            btnDigital.TextAlignLocked          = false;
            btnDigital.TextColorKey             = "Text.Value";
            btnDigital.TextDatabaseKey          = "FormEnterOrder.lblDigital";
            btnDigital.TextFontCategory         = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnDigital.TextMargin               = 0;
            btnDigital.TextOpacity              = 255;
            btnDigital.TextTrimming             = System.Drawing.StringTrimming.Word;
            btnDigital.TextUseParentText        = false;
            btnDigital.Trimming                 = System.Drawing.StringTrimming.Word;
            btnDigital.Click                    += new EventHandler(btnInputSource_Click);
            // 
            // btnArchive
            // 
            btnArchive.DatabaseKey              = "FormEnterOrder.btnInputSmall";
            btnArchive.Font                     = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            btnArchive.FontCategory             = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnArchive.ForeColor                = Color.FromArgb(72, 72, 72);
            btnArchive.Hilighted                = false;
            btnArchive.IdentifierForControl     = null;
            btnArchive.Location                 = new System.Drawing.Point(163, 237);
            btnArchive.Name                     = "btnArchive";
            btnArchive.SecureLogging            = false;
            btnArchive.Size                     = new System.Drawing.Size(121, 48);
            btnArchive.StaticContentControl     = true;
            btnArchive.TabIndex                 = 21;
            btnArchive.Tag                      = "InputSourceArchive";
            btnArchive.Text                     = null;
            btnArchive.TextAlignLocked          = false;
            btnArchive.TextColorKey             = "Text.Value";
            btnArchive.TextDatabaseKey          = "FormEnterOrder.lblArchive";
            btnArchive.TextFontCategory         = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnArchive.TextMargin               = 0;
            btnArchive.TextOpacity              = 255;
            btnArchive.TextTrimming             = System.Drawing.StringTrimming.Word;
            btnArchive.TextUseParentText        = false;
            btnArchive.Trimming                 = System.Drawing.StringTrimming.Word;
            btnArchive.Click                    += new EventHandler(btnInputSource_Click);
            // 
            // btnModify
            // 
            btnModify.DatabaseKey               = "FormEnterOrder.btnModifySmall";
            btnModify.FontCategory              = Velneto.RetailPlatform.Media.TextCategory.cat_11_TextBtn_BtnText;
            btnModify.Hilighted                 = false;
            btnModify.IdentifierForControl      = null;
            btnModify.Location                  = new System.Drawing.Point(766, 288);
            btnModify.Name                      = "btnModify";
            btnModify.SecureLogging             = false;
            btnModify.Size                      = new System.Drawing.Size(56, 56);
            btnModify.StaticContentControl      = true;
            btnModify.TabIndex                  = 22;
            btnModify.Text                      = null;
            btnModify.TextAlignLocked           = false;
            btnModify.TextColorKey              = null;
            btnModify.TextDatabaseKey           = null;
            btnModify.TextFontCategory          = Velneto.RetailPlatform.Media.TextCategory.cat_11_TextBtn_BtnText;
            btnModify.TextMargin                = 0;
            btnModify.TextOpacity               = 255;
            btnModify.TextTrimming              = System.Drawing.StringTrimming.Word;
            btnModify.TextUseParentText         = false;
            btnModify.Trimming                  = System.Drawing.StringTrimming.Word;
            btnModify.Click                     += new EventHandler(btnModify_Click);
            // 
            // lblFirstName
            // 
            lblFirstName.DatabaseKey = "FormEnterOrder.lblFirstName";
            lblFirstName.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lblFirstName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblFirstName.ForeColor = Color.FromArgb(72, 72, 72);
            lblFirstName.IdentifierForControl = null;
            lblFirstName.Location = new System.Drawing.Point(173, 87);
            lblFirstName.Name = "lblFirstName";
            lblFirstName.Size = new System.Drawing.Size(143, 22);
            lblFirstName.StaticContentControl = true;
            lblFirstName.TabIndex = 2;
            lblFirstName.Text = "label";
            lblFirstName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            lblFirstName.TextAlignLocked = false;
            lblFirstName.TextColorKey = null;
            lblFirstName.TextDatabaseKey = "FormEnterOrder.lblFirstName";
            lblFirstName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblFirstName.TextMargin = 1;
            lblFirstName.TextOpacity = 255;
            lblFirstName.TextTrimming = System.Drawing.StringTrimming.Word;
            lblFirstName.TextUseParentText = true;
            lblFirstName.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblLastName
            // 
            lblLastName.DatabaseKey = "FormEnterOrder.lblLastName";
            lblLastName.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lblLastName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblLastName.ForeColor = Color.FromArgb(72, 72, 72);
            lblLastName.IdentifierForControl = null;
            lblLastName.Location = new System.Drawing.Point(324, 87);
            lblLastName.Name = "lblLastName";
            lblLastName.Size = new System.Drawing.Size(197, 22);
            lblLastName.StaticContentControl = true;
            lblLastName.TabIndex = 4;
            lblLastName.Text = "label";
            lblLastName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            lblLastName.TextAlignLocked = false;
            lblLastName.TextColorKey = null;
            lblLastName.TextDatabaseKey = "FormEnterOrder.lblLastName";
            lblLastName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblLastName.TextMargin = 1;
            lblLastName.TextOpacity = 255;
            lblLastName.TextTrimming = System.Drawing.StringTrimming.Word;
            lblLastName.TextUseParentText = true;
            lblLastName.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblPhone
            // 
            lblPhone.DatabaseKey = "FormEnterOrder.lblPhone";
            lblPhone.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lblPhone.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblPhone.ForeColor = Color.FromArgb(72, 72, 72);
            lblPhone.IdentifierForControl = null;
            lblPhone.Location = new System.Drawing.Point(20, 142);
            lblPhone.Name = "lblPhone";
            lblPhone.Size = new System.Drawing.Size(128, 22);
            lblPhone.StaticContentControl = true;
            lblPhone.TabIndex = 6;
            lblPhone.Text = "label";
            lblPhone.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            lblPhone.TextAlignLocked = false;
            lblPhone.TextColorKey = null;
            lblPhone.TextDatabaseKey = "FormEnterOrder.lblPhone";
            lblPhone.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblPhone.TextMargin = 1;
            lblPhone.TextOpacity = 255;
            lblPhone.TextTrimming = System.Drawing.StringTrimming.Word;
            lblPhone.TextUseParentText = true;
            lblPhone.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblEmail
            // 
            lblEmail.DatabaseKey = "FormEnterOrder.lblEmail";
            lblEmail.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lblEmail.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblEmail.ForeColor = Color.FromArgb(72, 72, 72);
            lblEmail.IdentifierForControl = null;
            lblEmail.Location = new System.Drawing.Point(154, 142);
            lblEmail.Name = "lblEmail";
            lblEmail.Size = new System.Drawing.Size(200, 22);
            lblEmail.StaticContentControl = true;
            lblEmail.TabIndex = 8;
            lblEmail.Text = "label";
            lblEmail.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            lblEmail.TextAlignLocked = false;
            lblEmail.TextColorKey = null;
            lblEmail.TextDatabaseKey = "FormEnterOrder.lblEmail";
            lblEmail.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblEmail.TextMargin = 1;
            lblEmail.TextOpacity = 255;
            lblEmail.TextTrimming = System.Drawing.StringTrimming.Word;
            lblEmail.TextUseParentText = true;
            lblEmail.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblPicturePackages
            // 
            lblPicturePackages.DatabaseKey = "FormEnterOrder.lblPicturePackages";
            lblPicturePackages.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lblPicturePackages.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_5_PageHeader_SectionHeader;
            lblPicturePackages.ForeColor = Color.FromArgb(72, 72, 72);
            lblPicturePackages.IdentifierForControl = null;
            lblPicturePackages.Location = new System.Drawing.Point(613, 86);
            lblPicturePackages.Name = "lblPicturePackages";
            lblPicturePackages.Size = new System.Drawing.Size(395, 24);
            lblPicturePackages.StaticContentControl = true;
            lblPicturePackages.TabIndex = 178;
            lblPicturePackages.Text = "label";
            lblPicturePackages.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            lblPicturePackages.TextAlignLocked = false;
            lblPicturePackages.TextColorKey = null;
            lblPicturePackages.TextDatabaseKey = "FormEnterOrder.lblPicturePackages";
            lblPicturePackages.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_5_PageHeader_SectionHeader;
            lblPicturePackages.TextMargin = 0;
            lblPicturePackages.TextOpacity = 255;
            lblPicturePackages.TextTrimming = System.Drawing.StringTrimming.Word;
            lblPicturePackages.TextUseParentText = true;
            lblPicturePackages.Trimming = System.Drawing.StringTrimming.Word;


            // 
            // lblInputSource
            // 
            lblInputSource.DatabaseKey = "FormEnterOrder.lblInputSource";
            lblInputSource.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lblInputSource.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_5_PageHeader_SectionHeader;
            lblInputSource.ForeColor = Color.FromArgb(72, 72, 72);
            lblInputSource.IdentifierForControl = null;
            lblInputSource.Location = new System.Drawing.Point(20, 204);
            lblInputSource.Name = "lblInputSource";
            lblInputSource.Size = new System.Drawing.Size(270, 24);
            lblInputSource.StaticContentControl = true;
            lblInputSource.TabIndex = 179;
            lblInputSource.Text = "label";
            lblInputSource.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            lblInputSource.TextAlignLocked = false;
            lblInputSource.TextColorKey = null;
            lblInputSource.TextDatabaseKey = "FormEnterOrder.lblInputSource";
            lblInputSource.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_5_PageHeader_SectionHeader;
            lblInputSource.TextMargin = 0;
            lblInputSource.TextOpacity = 255;
            lblInputSource.TextTrimming = System.Drawing.StringTrimming.Word;
            lblInputSource.TextUseParentText = true;
            lblInputSource.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblOrderSettings
            // 
            lblOrderSettings.DatabaseKey = "FormEnterOrder.lblOrderSettings";
            lblOrderSettings.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lblOrderSettings.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_5_PageHeader_SectionHeader;
            lblOrderSettings.ForeColor = Color.FromArgb(72, 72, 72);
            lblOrderSettings.IdentifierForControl = null;
            lblOrderSettings.Location = new System.Drawing.Point(304, 204);
            lblOrderSettings.Name = "lblOrderSettings";
            lblOrderSettings.Size = new System.Drawing.Size(292, 24);
            lblOrderSettings.StaticContentControl = true;
            lblOrderSettings.TabIndex = 180;
            lblOrderSettings.Text = "label";
            lblOrderSettings.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            lblOrderSettings.TextAlignLocked = false;
            lblOrderSettings.TextColorKey = null;
            lblOrderSettings.TextDatabaseKey = "FormEnterOrder.lblOrderSettings";
            lblOrderSettings.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_5_PageHeader_SectionHeader;
            lblOrderSettings.TextMargin = 0;
            lblOrderSettings.TextOpacity = 255;
            lblOrderSettings.TextTrimming = System.Drawing.StringTrimming.Word;
            lblOrderSettings.TextUseParentText = true;
            lblOrderSettings.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblModify
            // 
            lblModify.DatabaseKey = "FormEnterOrder.lblModify";
            lblModify.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lblModify.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblModify.ForeColor = Color.FromArgb(72, 72, 72);
            lblModify.IdentifierForControl = null;
            lblModify.Location = new System.Drawing.Point(760, 343);
            lblModify.Name = "lblModify";
            lblModify.Size = new System.Drawing.Size(70, 45);
            lblModify.StaticContentControl = true;
            lblModify.TabIndex = 181;
            lblModify.Text = "label";
            lblModify.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            lblModify.TextAlignLocked = false;
            lblModify.TextColorKey = "";
            lblModify.TextDatabaseKey = "FormEnterOrder.lblModify";
            lblModify.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblModify.TextMargin = 0;
            lblModify.TextOpacity = 255;
            lblModify.TextTrimming = System.Drawing.StringTrimming.Word;
            lblModify.TextUseParentText = true;
            lblModify.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnPackage_0
            // 
            btnPackage_0.DatabaseKey            = "FormEnterOrder.btnInputSmall";
            btnPackage_0.Font                   = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            btnPackage_0.FontCategory           = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnPackage_0.ForeColor              = Color.FromArgb(72, 72, 72);
            btnPackage_0.Hilighted              = false;
            btnPackage_0.IdentifierForControl   = null;
            btnPackage_0.Location               = new System.Drawing.Point(613, 114);
            btnPackage_0.Name                   = "btnPackage_0";
            btnPackage_0.SecureLogging          = false;
            btnPackage_0.Size                   = new System.Drawing.Size(121, 48);
            btnPackage_0.StaticContentControl   = true;
            btnPackage_0.TabIndex               = 13;
            btnPackage_0.Tag                    = "0";
            btnPackage_0.Text                   = null;
            btnPackage_0.TextAlignLocked        = false;
            btnPackage_0.TextColorKey           = "Text.Value";
            btnPackage_0.TextDatabaseKey        = "";
            btnPackage_0.TextFontCategory       = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnPackage_0.TextMargin             = 8;
            btnPackage_0.TextOpacity            = 255;
            btnPackage_0.TextTrimming           = System.Drawing.StringTrimming.Word;
            btnPackage_0.TextUseParentText      = true;
            btnPackage_0.Trimming               = System.Drawing.StringTrimming.Word;
            btnPackage_0.Click                  += new EventHandler(btnPackage_X_Click);
            // 
            // btnPackage_1
            // 
            btnPackage_1.DatabaseKey            = "FormEnterOrder.btnInputSmall";
            btnPackage_1.Font                   = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            btnPackage_1.FontCategory           = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnPackage_1.ForeColor              = Color.FromArgb(72, 72, 72);
            btnPackage_1.Hilighted              = false;
            btnPackage_1.IdentifierForControl   = null;
            btnPackage_1.Location               = new System.Drawing.Point(750, 114);
            btnPackage_1.Name                   = "btnPackage_1";
            btnPackage_1.SecureLogging          = false;
            btnPackage_1.Size                   = new System.Drawing.Size(121, 48);
            btnPackage_1.StaticContentControl   = true;
            btnPackage_1.TabIndex               = 14;
            btnPackage_1.Tag                    = "1";
            btnPackage_1.Text                   = null;
            btnPackage_1.TextAlignLocked        = false;
            btnPackage_1.TextColorKey           = "Text.Value";
            btnPackage_1.TextDatabaseKey        = "";
            btnPackage_1.TextFontCategory       = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnPackage_1.TextMargin             = 8;
            btnPackage_1.TextOpacity            = 255;
            btnPackage_1.TextTrimming           = System.Drawing.StringTrimming.Word;
            btnPackage_1.TextUseParentText      = true;
            btnPackage_1.Trimming               = System.Drawing.StringTrimming.Word;
            btnPackage_1.Click                  += new EventHandler(btnPackage_X_Click);
            // 
            // btnPackage_2
            // 
            btnPackage_2.DatabaseKey            = "FormEnterOrder.btnInputSmall";
            btnPackage_2.Font                   = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            btnPackage_2.FontCategory           = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnPackage_2.ForeColor              = Color.FromArgb(72, 72, 72);
            btnPackage_2.Hilighted              = false;
            btnPackage_2.IdentifierForControl   = null;
            btnPackage_2.Location               = new System.Drawing.Point(887, 114);
            btnPackage_2.Name                   = "btnPackage_2";
            btnPackage_2.SecureLogging          = false;
            btnPackage_2.Size                   = new System.Drawing.Size(121, 48);
            btnPackage_2.StaticContentControl   = true;
            btnPackage_2.TabIndex               = 15;
            btnPackage_2.Tag                    = "2";
            btnPackage_2.Text                   = null;
            btnPackage_2.TextAlignLocked        = false;
            btnPackage_2.TextColorKey           = "Text.Value";
            btnPackage_2.TextDatabaseKey        = "";
            btnPackage_2.TextFontCategory       = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnPackage_2.TextMargin             = 8;
            btnPackage_2.TextOpacity            = 255;
            btnPackage_2.TextTrimming           = System.Drawing.StringTrimming.Word;
            btnPackage_2.TextUseParentText      = true;
            btnPackage_2.Trimming               = System.Drawing.StringTrimming.Word;
            btnPackage_2.Click                  += new EventHandler(btnPackage_X_Click);
            // 
            // btnPackage_3
            // 
            btnPackage_3.DatabaseKey            = "FormEnterOrder.btnInputSmall";
            btnPackage_3.Font                   = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            btnPackage_3.FontCategory           = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnPackage_3.ForeColor              = Color.FromArgb(72, 72, 72);
            btnPackage_3.Hilighted              = false;
            btnPackage_3.IdentifierForControl   = null;
            btnPackage_3.Location               = new System.Drawing.Point(613, 168);
            btnPackage_3.Name                   = "btnPackage_3";
            btnPackage_3.SecureLogging          = false;
            btnPackage_3.Size                   = new System.Drawing.Size(121, 48);
            btnPackage_3.StaticContentControl   = true;
            btnPackage_3.TabIndex               = 16;
            btnPackage_3.Tag                    = "3";
            btnPackage_3.Text                   = null;
            btnPackage_3.TextAlignLocked        = false;
            btnPackage_3.TextColorKey           = "Text.Value";
            btnPackage_3.TextDatabaseKey        = "";
            btnPackage_3.TextFontCategory       = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnPackage_3.TextMargin             = 8;
            btnPackage_3.TextOpacity            = 255;
            btnPackage_3.TextTrimming           = System.Drawing.StringTrimming.Word;
            btnPackage_3.TextUseParentText      = true;
            btnPackage_3.Trimming               = System.Drawing.StringTrimming.Word;
            btnPackage_3.Click                  += new EventHandler(btnPackage_X_Click);
            // 
            // btnPackage_4
            // 
            btnPackage_4.DatabaseKey            = "FormEnterOrder.btnInputSmall";
            btnPackage_4.Font                   = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            btnPackage_4.FontCategory           = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnPackage_4.ForeColor              = Color.FromArgb(72, 72, 72);
            btnPackage_4.Hilighted              = false;
            btnPackage_4.IdentifierForControl   = null;
            btnPackage_4.Location               = new System.Drawing.Point(750, 168);
            btnPackage_4.Name                   = "btnPackage_4";
            btnPackage_4.SecureLogging          = false;
            btnPackage_4.Size                   = new System.Drawing.Size(121, 48);
            btnPackage_4.StaticContentControl   = true;
            btnPackage_4.TabIndex               = 17;
            btnPackage_4.Tag                    = "4";
            btnPackage_4.Text                   = null;
            btnPackage_4.TextAlignLocked        = false;
            btnPackage_4.TextColorKey           = "Text.Value";
            btnPackage_4.TextDatabaseKey        = "";
            btnPackage_4.TextFontCategory       = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnPackage_4.TextMargin             = 8;
            btnPackage_4.TextOpacity            = 255;
            btnPackage_4.TextTrimming           = System.Drawing.StringTrimming.Word;
            btnPackage_4.TextUseParentText      = true;
            btnPackage_4.Trimming               = System.Drawing.StringTrimming.Word;
            btnPackage_4.Click                  += new EventHandler(btnPackage_X_Click);
            // 
            // btnPackage_5
            // 
            btnPackage_5.DatabaseKey            = "FormEnterOrder.btnInputSmall";
            btnPackage_5.Font                   = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            btnPackage_5.FontCategory           = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnPackage_5.ForeColor              = Color.FromArgb(72, 72, 72);
            btnPackage_5.Hilighted              = false;
            btnPackage_5.IdentifierForControl   = null;
            btnPackage_5.Location               = new System.Drawing.Point(887, 168);
            btnPackage_5.Name                   = "btnPackage_5";
            btnPackage_5.SecureLogging          = false;
            btnPackage_5.Size                   = new System.Drawing.Size(121, 48);
            btnPackage_5.StaticContentControl   = true;
            btnPackage_5.TabIndex               = 18;
            btnPackage_5.Tag                    = "5";
            btnPackage_5.Text                   = null;
            btnPackage_5.TextAlignLocked        = false;
            btnPackage_5.TextColorKey           = "Text.Value";
            btnPackage_5.TextDatabaseKey        = "";
            btnPackage_5.TextFontCategory       = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnPackage_5.TextMargin             = 8;
            btnPackage_5.TextOpacity            = 255;
            btnPackage_5.TextTrimming           = System.Drawing.StringTrimming.Word;
            btnPackage_5.TextUseParentText      = true;
            btnPackage_5.Trimming               = System.Drawing.StringTrimming.Word;
            btnPackage_5.Click                  += new EventHandler(btnPackage_X_Click);
            // 
            // btnRecall
            // 
            btnRecall.DatabaseKey               = "FormEnterOrder.btnRecall3";
            btnRecall.Enabled                   = false;
            btnRecall.Font                      = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            btnRecall.FontCategory              = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnRecall.ForeColor                 = Color.FromArgb(72, 72, 72);
            btnRecall.Hilighted                 = false;
            btnRecall.IdentifierForControl      = null;
            btnRecall.Location                  = new System.Drawing.Point(536, 110);
            btnRecall.Name                      = "btnRecall";
            btnRecall.SecureLogging             = false;
            btnRecall.Size                      = new System.Drawing.Size(56, 56);
            btnRecall.StaticContentControl      = true;
            btnRecall.TabIndex                  = 12;
            btnRecall.Text                      = null;
            btnRecall.TextAlignLocked           = false;
            btnRecall.TextColorKey              = "Text.Value";
            btnRecall.TextDatabaseKey           = "";
            btnRecall.TextFontCategory          = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnRecall.TextMargin                = 0;
            btnRecall.TextOpacity               = 255;
            btnRecall.TextTrimming              = System.Drawing.StringTrimming.Word;
            btnRecall.TextUseParentText         = false;
            btnRecall.Trimming                  = System.Drawing.StringTrimming.Word;
            btnRecall.Click                     += new EventHandler(btnRecall_Click);
            // 
            // lblPrintSize
            // 
            lblPrintSize.DatabaseKey = "FormEnterOrder.lblPrintSize";
            lblPrintSize.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lblPrintSize.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_5_PageHeader_SectionHeader;
            lblPrintSize.ForeColor = Color.FromArgb(72, 72, 72);
            lblPrintSize.IdentifierForControl = null;
            lblPrintSize.Location = new System.Drawing.Point(20, 402);
            lblPrintSize.Name = "lblPrintSize";
            lblPrintSize.Size = new System.Drawing.Size(454, 24);
            lblPrintSize.StaticContentControl = true;
            lblPrintSize.TabIndex = 196;
            lblPrintSize.Text = "label";
            lblPrintSize.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            lblPrintSize.TextAlignLocked = false;
            lblPrintSize.TextColorKey = null;
            lblPrintSize.TextDatabaseKey = "FormEnterOrder.lblPrintSize";
            lblPrintSize.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_5_PageHeader_SectionHeader;
            lblPrintSize.TextMargin = 0;
            lblPrintSize.TextOpacity = 255;
            lblPrintSize.TextTrimming = System.Drawing.StringTrimming.Word;
            lblPrintSize.TextUseParentText = true;
            lblPrintSize.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblProduct
            // 
            lblProduct.DatabaseKey = "Product";
            lblProduct.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lblProduct.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblProduct.ForeColor = Color.FromArgb(72, 72, 72);
            lblProduct.IdentifierForControl = null;
            lblProduct.Location = new System.Drawing.Point(28, 432);
            lblProduct.Name = "lblProduct";
            lblProduct.Size = new System.Drawing.Size(66, 35);
            lblProduct.StaticContentControl = true;
            lblProduct.TabIndex = 197;
            lblProduct.Text = "label";
            lblProduct.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            lblProduct.TextAlignLocked = false;
            lblProduct.TextColorKey = null;
            lblProduct.TextDatabaseKey = "Product";
            lblProduct.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblProduct.TextMargin = 0;
            lblProduct.TextOpacity = 255;
            lblProduct.TextTrimming = System.Drawing.StringTrimming.Word;
            lblProduct.TextUseParentText = true;
            lblProduct.Trimming = System.Drawing.StringTrimming.Word;
            lblProduct.Visible = false;
            // 
            // btnProductUp
            // 
            btnProductUp.DatabaseKey            = "FormEnterOrder.btnUp";
            btnProductUp.FontCategory           = Velneto.RetailPlatform.Media.TextCategory.cat_11_TextBtn_BtnText;
            btnProductUp.Hilighted              = false;
            btnProductUp.IdentifierForControl   = null;
            btnProductUp.Location               = new System.Drawing.Point(35, 468);
            btnProductUp.Name                   = "btnProductUp";
            btnProductUp.SecureLogging          = false;
            btnProductUp.Size                   = new System.Drawing.Size(51, 51);
            btnProductUp.StaticContentControl   = true;
            btnProductUp.TabIndex               = 23;
            btnProductUp.Text                   = null;
            btnProductUp.TextAlignLocked        = false;
            btnProductUp.TextColorKey           = null;
            btnProductUp.TextDatabaseKey        = null;
            btnProductUp.TextFontCategory       = Velneto.RetailPlatform.Media.TextCategory.cat_11_TextBtn_BtnText;
            btnProductUp.TextMargin             = 0;
            btnProductUp.TextOpacity            = 255;
            btnProductUp.TextTrimming           = System.Drawing.StringTrimming.Word;
            btnProductUp.TextUseParentText      = false;
            btnProductUp.Trimming               = System.Drawing.StringTrimming.Word;
            btnProductUp.Visible                = false;
            // 
            // btnProductDown
            // 
            btnProductDown.DatabaseKey          = "FormEnterOrder.btnDown";
            btnProductDown.FontCategory         = Velneto.RetailPlatform.Media.TextCategory.cat_11_TextBtn_BtnText;
            btnProductDown.Hilighted            = false;
            btnProductDown.IdentifierForControl = null;
            btnProductDown.Location             = new System.Drawing.Point(35, 550);
            btnProductDown.Name                 = "btnProductDown";
            btnProductDown.SecureLogging        = false;
            btnProductDown.Size                 = new System.Drawing.Size(51, 51);
            btnProductDown.StaticContentControl = true;
            btnProductDown.TabIndex             = 25;
            btnProductDown.Text                 = null;
            btnProductDown.TextAlignLocked      = false;
            btnProductDown.TextColorKey         = null;
            btnProductDown.TextDatabaseKey      = null;
            btnProductDown.TextFontCategory     = Velneto.RetailPlatform.Media.TextCategory.cat_11_TextBtn_BtnText;
            btnProductDown.TextMargin           = 0;
            btnProductDown.TextOpacity          = 255;
            btnProductDown.TextTrimming         = System.Drawing.StringTrimming.Word;
            btnProductDown.TextUseParentText    = false;
            btnProductDown.Trimming             = System.Drawing.StringTrimming.Word;
            btnProductDown.Visible              = false;
            // 
            // lblIndexPrint
            // 
            lblIndexPrint.DatabaseKey = "FormEnterOrder.lblIndexPrint";
            lblIndexPrint.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lblIndexPrint.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblIndexPrint.ForeColor = Color.FromArgb(72, 72, 72);
            lblIndexPrint.IdentifierForControl = null;
            lblIndexPrint.Location = new System.Drawing.Point(235, 674);
            lblIndexPrint.Name = "lblIndexPrint";
            lblIndexPrint.Size = new System.Drawing.Size(70, 45);
            lblIndexPrint.StaticContentControl = true;
            lblIndexPrint.TabIndex = 218;
            lblIndexPrint.Text = "label";
            lblIndexPrint.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            lblIndexPrint.TextAlignLocked = false;
            lblIndexPrint.TextColorKey = null;
            lblIndexPrint.TextDatabaseKey = "FormEnterOrder.lblIndexPrint";
            lblIndexPrint.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblIndexPrint.TextMargin = 0;
            lblIndexPrint.TextOpacity = 255;
            lblIndexPrint.TextTrimming = System.Drawing.StringTrimming.Word;
            lblIndexPrint.TextUseParentText = true;
            lblIndexPrint.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblMoreProducts
            // 
            lblMoreProducts.DatabaseKey = "FormEnterOrder.lblMoreProducts";
            lblMoreProducts.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lblMoreProducts.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_5_PageHeader_SectionHeader;
            lblMoreProducts.ForeColor = Color.FromArgb(72, 72, 72);
            lblMoreProducts.IdentifierForControl = null;
            lblMoreProducts.Location = new System.Drawing.Point(494, 402);
            lblMoreProducts.Name = "lblMoreProducts";
            lblMoreProducts.Size = new System.Drawing.Size(166, 24);
            lblMoreProducts.StaticContentControl = true;
            lblMoreProducts.TabIndex = 219;
            lblMoreProducts.Text = "label";
            lblMoreProducts.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            lblMoreProducts.TextAlignLocked = false;
            lblMoreProducts.TextColorKey = null;
            lblMoreProducts.TextDatabaseKey = "FormEnterOrder.lblMoreProducts";
            lblMoreProducts.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_5_PageHeader_SectionHeader;
            lblMoreProducts.TextMargin = 0;
            lblMoreProducts.TextOpacity = 255;
            lblMoreProducts.TextTrimming = System.Drawing.StringTrimming.Word;
            lblMoreProducts.TextUseParentText = true;
            lblMoreProducts.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblStart
            // 
            lblStart.DatabaseKey = "FormEnterOrder.lblStart";
            lblStart.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lblStart.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblStart.ForeColor = Color.FromArgb(72, 72, 72);
            lblStart.IdentifierForControl = null;
            lblStart.Location = new System.Drawing.Point(882, 717);
            lblStart.Name = "lblStart";
            lblStart.Size = new System.Drawing.Size(122, 22);
            lblStart.StaticContentControl = true;
            lblStart.TabIndex = 224;
            lblStart.Text = "label";
            lblStart.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            lblStart.TextAlignLocked = false;
            lblStart.TextColorKey = "";
            lblStart.TextDatabaseKey = "FormEnterOrder.lblStart";
            lblStart.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblStart.TextMargin = 0;
            lblStart.TextOpacity = 255;
            lblStart.TextTrimming = System.Drawing.StringTrimming.Word;
            lblStart.TextUseParentText = true;
            lblStart.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnIndexPrint
            // 
            btnIndexPrint.Checked               = false;
            btnIndexPrint.DatabaseKey           = "CommonForm.checkbox";
            btnIndexPrint.FontCategory          = Velneto.RetailPlatform.Media.TextCategory.cat_11_TextBtn_BtnText;
            btnIndexPrint.Hilighted             = false;
            btnIndexPrint.IdentifierForControl  = null;
            btnIndexPrint.Location              = new System.Drawing.Point(245, 621);
            btnIndexPrint.Name                  = "btnIndexPrint";
            btnIndexPrint.SecureLogging         = false;
            btnIndexPrint.Size                  = new System.Drawing.Size(50, 50);
            btnIndexPrint.StaticContentControl  = true;
            btnIndexPrint.TabIndex              = 38;
            btnIndexPrint.Text                  = null;
            btnIndexPrint.TextAlignLocked       = false;
            btnIndexPrint.TextColorKey          = null;
            btnIndexPrint.TextDatabaseKey       = null;
            btnIndexPrint.TextFontCategory      = Velneto.RetailPlatform.Media.TextCategory.cat_11_TextBtn_BtnText;
            btnIndexPrint.TextMargin            = 0;
            btnIndexPrint.TextOpacity           = 255;
            btnIndexPrint.TextTrimming          = System.Drawing.StringTrimming.Word;
            btnIndexPrint.TextUseParentText     = false;
            btnIndexPrint.Trimming              = System.Drawing.StringTrimming.Word;
            btnIndexPrint.Click                 += new EventHandler(btnIndexPrint_Click);
            // 
            // editOrderNumber
            // 
            editOrderNumber.DatabaseKey = "FormEnterOrder.editOrderNumber";
            editOrderNumber.IdentifierForControl = "FormEnterOrder.editOrderNumber";
            editOrderNumber.Location = new System.Drawing.Point(20, 114);
            editOrderNumber.Name = "editOrderNumber";
            editOrderNumber.Size = new System.Drawing.Size(143, 29);
            editOrderNumber.StaticContentControl = false;
            editOrderNumber.TabIndex = 249;
            // 
            // editFirstname
            // 
            editFirstname.DatabaseKey = "FormEnterOrder.editOrderNumber";
            editFirstname.IdentifierForControl = "FormEnterOrder.editOrderNumber";
            editFirstname.Location = new System.Drawing.Point(173, 114);
            editFirstname.Name = "editFirstname";
            editFirstname.Size = new System.Drawing.Size(143, 29);
            editFirstname.StaticContentControl = false;
            editFirstname.TabIndex = 250;
            // 
            // editLastname
            // 
            editLastname.DatabaseKey = "FormEnterOrder.EditLastName3";
            editLastname.IdentifierForControl = "FormEnterOrder.EditLastName3";
            editLastname.Location = new System.Drawing.Point(324, 114);
            editLastname.Name = "editLastname";
            editLastname.Size = new System.Drawing.Size(197, 29);
            editLastname.StaticContentControl = false;
            editLastname.TabIndex = 251;
            // 
            // lblOrderInformation
            // 
            lblOrderInformation.DatabaseKey = "FormEnterOrder.lblOrderInformation";
            lblOrderInformation.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lblOrderInformation.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_5_PageHeader_SectionHeader;
            lblOrderInformation.ForeColor = Color.FromArgb(72, 72, 72);
            lblOrderInformation.IdentifierForControl = null;
            lblOrderInformation.Location = new System.Drawing.Point(19, 64);
            lblOrderInformation.Name = "lblOrderInformation";
            lblOrderInformation.Size = new System.Drawing.Size(584, 19);
            lblOrderInformation.StaticContentControl = true;
            lblOrderInformation.TabIndex = 261;
            lblOrderInformation.Text = "label";
            lblOrderInformation.TextAlignLocked = false;
            lblOrderInformation.TextColorKey = null;
            lblOrderInformation.TextDatabaseKey = "FormEnterOrder.lblOrderInformation";
            lblOrderInformation.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_5_PageHeader_SectionHeader;
            lblOrderInformation.TextMargin = 0;
            lblOrderInformation.TextOpacity = 255;
            lblOrderInformation.TextTrimming = System.Drawing.StringTrimming.Word;
            lblOrderInformation.TextUseParentText = true;
            lblOrderInformation.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnFlatbedScan
            // 
            btnFlatbedScan.DatabaseKey          = "FormEnterOrder.btnInputSmall";
            btnFlatbedScan.Font                 = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            btnFlatbedScan.FontCategory         = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnFlatbedScan.ForeColor            = Color.FromArgb(72, 72, 72);
            btnFlatbedScan.Hilighted            = false;
            btnFlatbedScan.IdentifierForControl = null;
            btnFlatbedScan.Location             = new System.Drawing.Point(26, 291);
            btnFlatbedScan.Name                 = "btnFlatbedScan";
            btnFlatbedScan.SecureLogging        = false;
            btnFlatbedScan.Size                 = new System.Drawing.Size(121, 48);
            btnFlatbedScan.StaticContentControl = true;
            btnFlatbedScan.TabIndex             = 262;
            btnFlatbedScan.Tag                  = "InputSourceBatchScanner";
            btnFlatbedScan.Text                 = null;
            btnFlatbedScan.TextAlignLocked      = false;
            btnFlatbedScan.TextColorKey         = "Text.Value";
            btnFlatbedScan.TextDatabaseKey      = "FormEnterOrder.lblFlatbedScan";
            btnFlatbedScan.TextFontCategory     = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnFlatbedScan.TextMargin           = 0;
            btnFlatbedScan.TextOpacity          = 255;
            btnFlatbedScan.TextTrimming         = System.Drawing.StringTrimming.Word;
            btnFlatbedScan.TextUseParentText    = false;
            btnFlatbedScan.Trimming             = System.Drawing.StringTrimming.Word;
            btnFlatbedScan.Click                += new EventHandler(btnInputSource_Click);
            // 
            // lblEnablePreview
            // 
            lblEnablePreview.DatabaseKey = "FormEnterOrder.lblPreview";
            lblEnablePreview.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lblEnablePreview.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblEnablePreview.ForeColor = Color.FromArgb(72, 72, 72);
            lblEnablePreview.IdentifierForControl = null;
            lblEnablePreview.Location = new System.Drawing.Point(916, 292);
            lblEnablePreview.Name = "lblEnablePreview";
            lblEnablePreview.Size = new System.Drawing.Size(85, 48);
            lblEnablePreview.StaticContentControl = true;
            lblEnablePreview.TabIndex = 264;
            lblEnablePreview.Text = "label";
            lblEnablePreview.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblEnablePreview.TextAlignLocked = false;
            lblEnablePreview.TextColorKey = "";
            lblEnablePreview.TextDatabaseKey = "FormEnterOrder.lblPreview";
            lblEnablePreview.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblEnablePreview.TextMargin = 0;
            lblEnablePreview.TextOpacity = 255;
            lblEnablePreview.TextTrimming = System.Drawing.StringTrimming.Word;
            lblEnablePreview.TextUseParentText = true;
            lblEnablePreview.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnEnablePreview
            // 
            btnEnablePreview.Checked               = false;
            btnEnablePreview.DatabaseKey           = "CommonForm.checkbox";
            btnEnablePreview.FontCategory          = Velneto.RetailPlatform.Media.TextCategory.cat_11_TextBtn_BtnText;
            btnEnablePreview.Hilighted             = false;
            btnEnablePreview.IdentifierForControl  = null;
            btnEnablePreview.Location              = new System.Drawing.Point(855, 291);
            btnEnablePreview.Name                  = "btnEnablePreview";
            btnEnablePreview.SecureLogging         = false;
            btnEnablePreview.Size                  = new System.Drawing.Size(50, 50);
            btnEnablePreview.StaticContentControl  = true;
            btnEnablePreview.TabIndex              = 263;
            btnEnablePreview.Text                  = null;
            btnEnablePreview.TextAlignLocked       = false;
            btnEnablePreview.TextColorKey          = null;
            btnEnablePreview.TextDatabaseKey       = null;
            btnEnablePreview.TextFontCategory      = Velneto.RetailPlatform.Media.TextCategory.cat_11_TextBtn_BtnText;
            btnEnablePreview.TextMargin            = 0;
            btnEnablePreview.TextOpacity           = 255;
            btnEnablePreview.TextTrimming          = System.Drawing.StringTrimming.Word;
            btnEnablePreview.TextUseParentText     = false;
            btnEnablePreview.Trimming              = System.Drawing.StringTrimming.Word;
            btnEnablePreview.Click                 += new EventHandler(btnEnablePreview_Click);
            // 
            // lblSatinFinish
            // 
            lblSatinFinish.DatabaseKey = "FormEnterOrder.lblSatinFinish";
            lblSatinFinish.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lblSatinFinish.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblSatinFinish.ForeColor = Color.FromArgb(72, 72, 72);
            lblSatinFinish.IdentifierForControl = null;
            lblSatinFinish.Location = new System.Drawing.Point(95, 671);
            lblSatinFinish.Name = "lblSatinFinish";
            lblSatinFinish.Size = new System.Drawing.Size(95, 42);
            lblSatinFinish.StaticContentControl = true;
            lblSatinFinish.TabIndex = 270;
            lblSatinFinish.Text = "label";
            lblSatinFinish.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblSatinFinish.TextAlignLocked = false;
            lblSatinFinish.TextColorKey = null;
            lblSatinFinish.TextDatabaseKey = "FormEnterOrder.lblSatinFinish";
            lblSatinFinish.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblSatinFinish.TextMargin = 0;
            lblSatinFinish.TextOpacity = 255;
            lblSatinFinish.TextTrimming = System.Drawing.StringTrimming.Word;
            lblSatinFinish.TextUseParentText = true;
            lblSatinFinish.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnSatinFinish
            // 
            btnSatinFinish.Checked               = false;
            btnSatinFinish.DatabaseKey           = "CommonForm.radioButton";
            btnSatinFinish.FontCategory          = Velneto.RetailPlatform.Media.TextCategory.cat_11_TextBtn_BtnText;
            btnSatinFinish.Hilighted             = false;
            btnSatinFinish.IdentifierForControl  = null;
            btnSatinFinish.Location              = new System.Drawing.Point(35, 672);
            btnSatinFinish.Name                  = "btnSatinFinish";
            btnSatinFinish.SecureLogging         = false;
            btnSatinFinish.Size                  = new System.Drawing.Size(50, 50);
            btnSatinFinish.StaticContentControl  = true;
            btnSatinFinish.TabIndex              = 269;
            btnSatinFinish.Text                  = null;
            btnSatinFinish.TextAlignLocked       = false;
            btnSatinFinish.TextColorKey          = null;
            btnSatinFinish.TextDatabaseKey       = null;
            btnSatinFinish.TextFontCategory      = Velneto.RetailPlatform.Media.TextCategory.cat_11_TextBtn_BtnText;
            btnSatinFinish.TextMargin            = 0;
            btnSatinFinish.TextOpacity           = 255;
            btnSatinFinish.TextTrimming          = System.Drawing.StringTrimming.Word;
            btnSatinFinish.TextUseParentText     = false;
            btnSatinFinish.Trimming              = System.Drawing.StringTrimming.Word;
            btnSatinFinish.Click                 += new EventHandler(btnSatinFinish_Click);
            // 
            // lblGlossyFinish
            // 
            lblGlossyFinish.DatabaseKey = "FormEnterOrder.lblGlossyFinish";
            lblGlossyFinish.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lblGlossyFinish.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblGlossyFinish.ForeColor = Color.FromArgb(72, 72, 72);
            lblGlossyFinish.IdentifierForControl = null;
            lblGlossyFinish.Location = new System.Drawing.Point(93, 615);
            lblGlossyFinish.Name = "lblGlossyFinish";
            lblGlossyFinish.Size = new System.Drawing.Size(95, 42);
            lblGlossyFinish.StaticContentControl = true;
            lblGlossyFinish.TabIndex = 268;
            lblGlossyFinish.Text = "label";
            lblGlossyFinish.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblGlossyFinish.TextAlignLocked = false;
            lblGlossyFinish.TextColorKey = null;
            lblGlossyFinish.TextDatabaseKey = "FormEnterOrder.lblGlossyFinish";
            lblGlossyFinish.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblGlossyFinish.TextMargin = 0;
            lblGlossyFinish.TextOpacity = 255;
            lblGlossyFinish.TextTrimming = System.Drawing.StringTrimming.Word;
            lblGlossyFinish.TextUseParentText = true;
            lblGlossyFinish.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnGlossyFinish
            // 
            btnGlossyFinish.Checked               = false;
            btnGlossyFinish.DatabaseKey           = "CommonForm.radioButton";
            btnGlossyFinish.FontCategory          = Velneto.RetailPlatform.Media.TextCategory.cat_11_TextBtn_BtnText;
            btnGlossyFinish.Hilighted             = false;
            btnGlossyFinish.IdentifierForControl  = null;
            btnGlossyFinish.Location              = new System.Drawing.Point(35, 613);
            btnGlossyFinish.Name                  = "btnGlossyFinish";
            btnGlossyFinish.SecureLogging         = false;
            btnGlossyFinish.Size                  = new System.Drawing.Size(50, 50);
            btnGlossyFinish.StaticContentControl  = true;
            btnGlossyFinish.TabIndex              = 267;
            btnGlossyFinish.Text                  = null;
            btnGlossyFinish.TextAlignLocked       = false;
            btnGlossyFinish.TextColorKey          = null;
            btnGlossyFinish.TextDatabaseKey       = null;
            btnGlossyFinish.TextFontCategory      = Velneto.RetailPlatform.Media.TextCategory.cat_11_TextBtn_BtnText;
            btnGlossyFinish.TextMargin            = 0;
            btnGlossyFinish.TextOpacity           = 255;
            btnGlossyFinish.TextTrimming          = System.Drawing.StringTrimming.Word;
            btnGlossyFinish.TextUseParentText     = false;
            btnGlossyFinish.Trimming              = System.Drawing.StringTrimming.Word;
            btnGlossyFinish.Click                 += new EventHandler(btnGlossyFinish_Click);

            // 
            // fieldProduct
            // 
            fieldProduct.CaretBackgroundColor = Color.White;
            fieldProduct.CaretColor = Color.Black;
            fieldProduct.CaretHeight = 20;
            fieldProduct.CaretPosition = 0;
            fieldProduct.CaretWidth = 2;
            fieldProduct.DatabaseKey = "FormEnterOrder.editNumber";
            fieldProduct.ForeColor = Color.White;
            fieldProduct.Location = new System.Drawing.Point(33, 520);
            fieldProduct.Name = "fieldProduct";
            fieldProduct.Size = new System.Drawing.Size(54, 29);
            fieldProduct.SpaceWidth = 6;
            fieldProduct.TabIndex = 273;
            fieldProduct.TextAlign = ContentAlignment.MiddleCenter;
            fieldProduct.TextAlignLocked = false;
            fieldProduct.TextColorKey = "Text.Value";
            fieldProduct.TextDatabaseKey = null;
            fieldProduct.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            fieldProduct.TextMargin = 5;
            fieldProduct.TextOpacity = 255;
            fieldProduct.TextTrimming = System.Drawing.StringTrimming.Word;
            fieldProduct.TextUseParentText = true;
            fieldProduct.Visible = false;

            // 
            // lblProducts
            // 
            lblProducts.DatabaseKey = "FormPreviewOrder.lblOrderSummary";
            lblProducts.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lblProducts.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_5_PageHeader_SectionHeader;
            lblProducts.ForeColor = Color.FromArgb(72, 72, 72);
            lblProducts.IdentifierForControl = null;
            lblProducts.Location = new System.Drawing.Point(711, 400);
            lblProducts.Name = "lblProducts";
            lblProducts.Size = new System.Drawing.Size(258, 24);
            lblProducts.StaticContentControl = true;
            lblProducts.TabIndex = 275;
            lblProducts.Text = "label";
            lblProducts.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            lblProducts.TextAlignLocked = false;
            lblProducts.TextColorKey = null;
            lblProducts.TextDatabaseKey = "FormPreviewOrder.lblOrderSummary";
            lblProducts.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_5_PageHeader_SectionHeader;
            lblProducts.TextMargin = 0;
            lblProducts.TextOpacity = 255;
            lblProducts.TextTrimming = System.Drawing.StringTrimming.Word;
            lblProducts.TextUseParentText = true;
            lblProducts.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblWhiteBorders
            // 
            lblWhiteBorders.DatabaseKey = "FormEnterOrder.lblWhiteBorders";
            lblWhiteBorders.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lblWhiteBorders.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblWhiteBorders.ForeColor = Color.FromArgb(72, 72, 72);
            lblWhiteBorders.IdentifierForControl = null;
            lblWhiteBorders.Location = new System.Drawing.Point(316, 674);
            lblWhiteBorders.Name = "lblWhiteBorders";
            lblWhiteBorders.Size = new System.Drawing.Size(70, 45);
            lblWhiteBorders.StaticContentControl = true;
            lblWhiteBorders.TabIndex = 277;
            lblWhiteBorders.Text = "label";
            lblWhiteBorders.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            lblWhiteBorders.TextAlignLocked = false;
            lblWhiteBorders.TextColorKey = null;
            lblWhiteBorders.TextDatabaseKey = "FormEnterOrder.lblWhiteBorders";
            lblWhiteBorders.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblWhiteBorders.TextMargin = 0;
            lblWhiteBorders.TextOpacity = 255;
            lblWhiteBorders.TextTrimming = System.Drawing.StringTrimming.Word;
            lblWhiteBorders.TextUseParentText = true;
            lblWhiteBorders.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnWhiteBorders
            // 
            btnWhiteBorders.Checked               = false;
            btnWhiteBorders.DatabaseKey           = "CommonForm.checkbox";
            btnWhiteBorders.FontCategory          = Velneto.RetailPlatform.Media.TextCategory.cat_11_TextBtn_BtnText;
            btnWhiteBorders.Hilighted             = false;
            btnWhiteBorders.IdentifierForControl  = null;
            btnWhiteBorders.Location              = new System.Drawing.Point(326, 621);
            btnWhiteBorders.Name                  = "btnWhiteBorders";
            btnWhiteBorders.SecureLogging         = false;
            btnWhiteBorders.Size                  = new System.Drawing.Size(50, 50);
            btnWhiteBorders.StaticContentControl  = true;
            btnWhiteBorders.TabIndex              = 276;
            btnWhiteBorders.Text                  = null;
            btnWhiteBorders.TextAlignLocked       = false;
            btnWhiteBorders.TextColorKey          = null;
            btnWhiteBorders.TextDatabaseKey       = null;
            btnWhiteBorders.TextFontCategory      = Velneto.RetailPlatform.Media.TextCategory.cat_11_TextBtn_BtnText;
            btnWhiteBorders.TextMargin            = 0;
            btnWhiteBorders.TextOpacity           = 255;
            btnWhiteBorders.TextTrimming          = System.Drawing.StringTrimming.Word;
            btnWhiteBorders.TextUseParentText     = false;
            btnWhiteBorders.Trimming              = System.Drawing.StringTrimming.Word;
            btnWhiteBorders.Click                 += new EventHandler(btnWhiteBorders_Click);
            // 
            // lblRecall
            // 
            lblRecall.DatabaseKey = "FormEnterOrder.lblRecall";
            lblRecall.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lblRecall.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblRecall.ForeColor = Color.FromArgb(72, 72, 72);
            lblRecall.IdentifierForControl = null;
            lblRecall.Location = new System.Drawing.Point(529, 165);
            lblRecall.Name = "lblRecall";
            lblRecall.Size = new System.Drawing.Size(70, 45);
            lblRecall.StaticContentControl = true;
            lblRecall.TabIndex = 280;
            lblRecall.Text = "label";
            lblRecall.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            lblRecall.TextAlignLocked = false;
            lblRecall.TextColorKey = null;
            lblRecall.TextDatabaseKey = "FormEnterOrder.lblRecall";
            lblRecall.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblRecall.TextMargin = 1;
            lblRecall.TextOpacity = 255;
            lblRecall.TextTrimming = System.Drawing.StringTrimming.Word;
            lblRecall.TextUseParentText = true;
            lblRecall.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Input_imageBox
            // 
            Input_imageBox.DatabaseKey = "FormEnterOrder.InputBox3";
            Input_imageBox.IdentifierForControl = "FormEnterOrder.InputBox3";
            Input_imageBox.Location = new System.Drawing.Point(20, 231);
            Input_imageBox.Name = "Input_imageBox";
            Input_imageBox.Size = new System.Drawing.Size(270, 170);
            Input_imageBox.StaticContentControl = false;
            Input_imageBox.TabIndex = 281;
            // 
            // OrderSettingsWide_imageBox
            // 
            OrderSettingsWide_imageBox.DatabaseKey = "FormEnterOrder.OrderSettingsWideBox3";
            OrderSettingsWide_imageBox.IdentifierForControl = "FormEnterOrder.OrderSettingsWideBox3";
            OrderSettingsWide_imageBox.Location = new System.Drawing.Point(304, 231);
            OrderSettingsWide_imageBox.Name = "OrderSettingsWide_imageBox";
            OrderSettingsWide_imageBox.Size = new System.Drawing.Size(705, 170);
            OrderSettingsWide_imageBox.StaticContentControl = false;
            OrderSettingsWide_imageBox.TabIndex = 282;
            // 
            // PrintSize_imageBox
            // 
            PrintSize_imageBox.DatabaseKey = "FormEnterOrder.PrintSizesBox3";
            PrintSize_imageBox.Location = new System.Drawing.Point(20, 429);
            PrintSize_imageBox.Name = "PrintSize_imageBox";
            PrintSize_imageBox.Size = new System.Drawing.Size(454, 304);
            PrintSize_imageBox.TabIndex = 283;
            // 
            // MoreProducts_imageBox
            // 
            MoreProducts_imageBox.DatabaseKey = "FormEnterOrder.MoreProductsBox3";
            MoreProducts_imageBox.Location = new System.Drawing.Point(494, 429);
            MoreProducts_imageBox.Name = "MoreProducts_imageBox";
            MoreProducts_imageBox.Size = new System.Drawing.Size(167, 304);
            MoreProducts_imageBox.TabIndex = 284;
            // 
            // imageBox1
            // 
            imageBox1.DatabaseKey = "FormEnterOrder.InputBox3";
            imageBox1.IdentifierForControl = "FormEnterOrder.InputBox3";
            imageBox1.Location = new System.Drawing.Point(602, 69);
            imageBox1.Name = "imageBox1";
            imageBox1.Size = new System.Drawing.Size(1, 155);
            imageBox1.StaticContentControl = false;
            imageBox1.TabIndex = 286;
            // 
            // OrderedProductList_SmoothScrollBox
            // 
            OrderedProductList_SmoothScrollBox.BorderAroundScrollList = 1;
            OrderedProductList_SmoothScrollBox.BorderBetweenControls = 2;
            OrderedProductList_SmoothScrollBox.BorderBetweenRows = 0;
            OrderedProductList_SmoothScrollBox.CausesValidation = false;
            OrderedProductList_SmoothScrollBox.HideScrollBar = false;
            OrderedProductList_SmoothScrollBox.ImageKeyBackground = "FormOrderEntry.orderSummaryScrollbox";
            OrderedProductList_SmoothScrollBox.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            OrderedProductList_SmoothScrollBox.ImageKeyDownButton = "CommonForm.btnScrollDown";
            OrderedProductList_SmoothScrollBox.ImageKeyScrollBar = "FormLargeImageSet.Scrollbar";
            OrderedProductList_SmoothScrollBox.ImageKeyScrollKnob = "CommonForm.btnScrollTracker";
            OrderedProductList_SmoothScrollBox.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            OrderedProductList_SmoothScrollBox.ImageKeyUpButton = "CommonForm.btnScrollUp";
            OrderedProductList_SmoothScrollBox.Location = new System.Drawing.Point(711, 429);
            OrderedProductList_SmoothScrollBox.Name = "OrderedProductList_SmoothScrollBox";
            OrderedProductList_SmoothScrollBox.NumberOfSelectedRow = -1;
            OrderedProductList_SmoothScrollBox.PauseLayoutRedrawing = false;
            OrderedProductList_SmoothScrollBox.ScrollingAmount = 1;
            OrderedProductList_SmoothScrollBox.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Alway;
            OrderedProductList_SmoothScrollBox.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            OrderedProductList_SmoothScrollBox.ScrollingSpeed = 0;
            OrderedProductList_SmoothScrollBox.ScrollingSteps = 2;
            OrderedProductList_SmoothScrollBox.Size = new System.Drawing.Size(297, 180);
            OrderedProductList_SmoothScrollBox.TabIndex = 290;
            OrderedProductList_SmoothScrollBox.UseDeselection = true;
            OrderedProductList_SmoothScrollBox.UseDividers = true;
            OrderedProductList_SmoothScrollBox.UseScrollWrap = false;
            OrderedProductList_SmoothScrollBox.UseSelectedRow = false;
            OrderedProductList_SmoothScrollBox.UseSelectionAlwaysVisible = false;
            OrderedProductList_SmoothScrollBox.UseSlideScrolling = false;
            OrderedProductList_SmoothScrollBox.UseSnapToGrid = true;
            OrderedProductList_SmoothScrollBox.UseTopRowAlwaysSelected = false;
            // 
            // btnFilmDrop
            // 
            btnFilmDrop.DatabaseKey             = "FormEnterOrder.btnInputSmall";
            btnFilmDrop.Font                    = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            btnFilmDrop.FontCategory            = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnFilmDrop.ForeColor               = Color.FromArgb(72, 72, 72);
            btnFilmDrop.Hilighted               = false;
            btnFilmDrop.IdentifierForControl    = null;
            btnFilmDrop.Location                = new System.Drawing.Point(163, 291);
            btnFilmDrop.Name                    = "btnFilmDrop";
            btnFilmDrop.SecureLogging           = false;
            btnFilmDrop.Size                    = new System.Drawing.Size(121, 48);
            btnFilmDrop.StaticContentControl    = true;
            btnFilmDrop.TabIndex                = 293;
            btnFilmDrop.Tag                     = "InputSource35mm";
            btnFilmDrop.Text                    = null;
            btnFilmDrop.TextAlignLocked         = false;
            btnFilmDrop.TextColorKey            = "Text.Value";
            btnFilmDrop.TextDatabaseKey         = "FormEnterOrder.lblFilmDrop";
            btnFilmDrop.TextFontCategory        = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnFilmDrop.TextMargin              = 0;
            btnFilmDrop.TextOpacity             = 255;
            btnFilmDrop.TextTrimming            = System.Drawing.StringTrimming.Word;
            btnFilmDrop.TextUseParentText       = false;
            btnFilmDrop.Trimming                = System.Drawing.StringTrimming.Word;
            btnFilmDrop.Click                   += new EventHandler(btnInputSource_Click);
            // 
            // ssb_ordersettingspane
            // 
            ssb_ordersettingspane.BorderAroundScrollList = 1;
            ssb_ordersettingspane.BorderBetweenControls = 2;
            ssb_ordersettingspane.BorderBetweenRows = 0;
            ssb_ordersettingspane.CausesValidation = false;
            ssb_ordersettingspane.HideScrollBar = false;
            ssb_ordersettingspane.ImageKeyBackground = "FormOrderEntry.orderSummaryScrollbox";
            ssb_ordersettingspane.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            ssb_ordersettingspane.ImageKeyDownButton = "CommonForm.btnScrollDown";
            ssb_ordersettingspane.ImageKeyScrollBar = "FormLargeImageSet.Scrollbar";
            ssb_ordersettingspane.ImageKeyScrollKnob = "CommonForm.btnSmallScrollTracker";
            ssb_ordersettingspane.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            ssb_ordersettingspane.ImageKeyUpButton = "CommonForm.btnScrollUp";
            ssb_ordersettingspane.Location = new System.Drawing.Point(308, 235);
            ssb_ordersettingspane.Name = "ssb_ordersettingspane";
            ssb_ordersettingspane.NumberOfSelectedRow = -1;
            ssb_ordersettingspane.PauseLayoutRedrawing = false;
            ssb_ordersettingspane.ScrollingAmount = 1;
            ssb_ordersettingspane.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Alway;
            ssb_ordersettingspane.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            ssb_ordersettingspane.ScrollingSpeed = 0;
            ssb_ordersettingspane.ScrollingSteps = 2;
            ssb_ordersettingspane.Size = new System.Drawing.Size(425, 162);
            ssb_ordersettingspane.TabIndex = 298;
            ssb_ordersettingspane.UseDeselection = true;
            ssb_ordersettingspane.UseDividers = false;
            ssb_ordersettingspane.UseScrollWrap = false;
            ssb_ordersettingspane.UseSelectedRow = false;
            ssb_ordersettingspane.UseSelectionAlwaysVisible = false;
            ssb_ordersettingspane.UseSlideScrolling = false;
            ssb_ordersettingspane.UseSnapToGrid = true;
            ssb_ordersettingspane.UseTopRowAlwaysSelected = false;
            // 
            // btnResetOrder
            // 
            btnResetOrder.DatabaseKey = "FormEnterOrder.btnResetOrder";
            btnResetOrder.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_11_TextBtn_BtnText;
            btnResetOrder.Hilighted = false;
            btnResetOrder.IdentifierForControl = null;
            btnResetOrder.Location = new System.Drawing.Point(750, 648);
            btnResetOrder.Name = "btnResetOrder";
            btnResetOrder.SecureLogging = false;
            btnResetOrder.Size = new System.Drawing.Size(56, 56);
            btnResetOrder.StaticContentControl = true;
            btnResetOrder.TabIndex = 301;
            btnResetOrder.Text = null;
            btnResetOrder.TextAlignLocked = false;
            btnResetOrder.TextColorKey = null;
            btnResetOrder.TextDatabaseKey = null;
            btnResetOrder.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_11_TextBtn_BtnText;
            btnResetOrder.TextMargin = 0;
            btnResetOrder.TextOpacity = 255;
            btnResetOrder.TextTrimming = System.Drawing.StringTrimming.Word;
            btnResetOrder.TextUseParentText = false;
            btnResetOrder.Trimming = System.Drawing.StringTrimming.Word;
            btnResetOrder.Click += new EventHandler(btnResetOrder_Click);
            // 
            // lblResetOrder
            // 
            lblResetOrder.DatabaseKey = "FormEnterOrder.lblResetOrder";
            lblResetOrder.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lblResetOrder.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblResetOrder.ForeColor = Color.FromArgb(72, 72, 72);
            lblResetOrder.IdentifierForControl = null;
            lblResetOrder.Location = new System.Drawing.Point(734, 705);
            lblResetOrder.Name = "lblResetOrder";
            lblResetOrder.Size = new System.Drawing.Size(87, 34);
            lblResetOrder.StaticContentControl = true;
            lblResetOrder.TabIndex = 302;
            lblResetOrder.Text = "label";
            lblResetOrder.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            lblResetOrder.TextAlignLocked = false;
            lblResetOrder.TextColorKey = "";
            lblResetOrder.TextDatabaseKey = "FormEnterOrder.lblResetOrder";
            lblResetOrder.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblResetOrder.TextMargin = 0;
            lblResetOrder.TextOpacity = 255;
            lblResetOrder.TextTrimming = System.Drawing.StringTrimming.Word;
            lblResetOrder.TextUseParentText = true;
            lblResetOrder.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // borderPhone
            // 
            borderPhone.DatabaseKey             = "FormEnterOrder.EditPhone3";
            borderPhone.Location                = new System.Drawing.Point(20, 167);
            borderPhone.Name                    = "borderPhone";
            borderPhone.Size                    = new System.Drawing.Size(128, 29);
            borderPhone.TabIndex                = 303;
            // 
            // borderEmail
            // 
            borderEmail.DatabaseKey             = "FormEnterOrder.EditEmail3";
            borderEmail.Location                = new System.Drawing.Point(154, 167);
            borderEmail.Name                    = "borderEmail";
            borderEmail.Size                    = new System.Drawing.Size(200, 29);
            borderEmail.TabIndex                = 304;
            borderTwinCheck.DatabaseKey         = "FormEnterOrder.EditEmail3";
            borderTwinCheck.Location            = new System.Drawing.Point(360, 167);
            borderTwinCheck.Name                = "borderTwinCheck";
            borderTwinCheck.Size                = new System.Drawing.Size(161, 29);
            borderTwinCheck.TabIndex            = 305;
            // 
            // lblAdditionalInfo
            // 
            lblAdditionalInfo.DatabaseKey = "FormEnterOrder.AdditionalInfo";
            lblAdditionalInfo.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lblAdditionalInfo.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblAdditionalInfo.ForeColor = Color.FromArgb(72, 72, 72);
            lblAdditionalInfo.IdentifierForControl = null;
            lblAdditionalInfo.Location = new System.Drawing.Point(360, 141);
            lblAdditionalInfo.Name = "lblAdditionalInfo";
            lblAdditionalInfo.Size = new System.Drawing.Size(161, 22);
            lblAdditionalInfo.StaticContentControl = true;
            lblAdditionalInfo.TabIndex = 10;
            lblAdditionalInfo.Text = "Claim Check";
            lblAdditionalInfo.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            lblAdditionalInfo.TextAlignLocked = false;
            lblAdditionalInfo.TextColorKey = null;
            lblAdditionalInfo.TextDatabaseKey = "FormEnterOrder.AdditionalInfo";
            lblAdditionalInfo.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblAdditionalInfo.TextMargin = 1;
            lblAdditionalInfo.TextOpacity = 255;
            lblAdditionalInfo.TextTrimming = System.Drawing.StringTrimming.Word;
            lblAdditionalInfo.TextUseParentText = true;
            lblAdditionalInfo.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblFullImage
            // 
            lblFullImage.DatabaseKey = "FormEnterOrder.lblFullImage";
            lblFullImage.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            lblFullImage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblFullImage.ForeColor = Color.FromArgb(72, 72, 72);
            lblFullImage.IdentifierForControl = null;
            lblFullImage.Location = new System.Drawing.Point(397, 674);
            lblFullImage.Name = "lblFullImage";
            lblFullImage.Size = new System.Drawing.Size(70, 45);
            lblFullImage.StaticContentControl = true;
            lblFullImage.TabIndex = 307;
            lblFullImage.Text = "label";
            lblFullImage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            lblFullImage.TextAlignLocked = false;
            lblFullImage.TextColorKey = null;
            lblFullImage.TextDatabaseKey = "FormEnterOrder.lblFullImage";
            lblFullImage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            lblFullImage.TextMargin = 0;
            lblFullImage.TextOpacity = 255;
            lblFullImage.TextTrimming = System.Drawing.StringTrimming.Word;
            lblFullImage.TextUseParentText = true;
            lblFullImage.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnFullImage
            // 
            btnFullImage.Checked               = false;
            btnFullImage.DatabaseKey           = "CommonForm.checkbox";
            btnFullImage.FontCategory          = Velneto.RetailPlatform.Media.TextCategory.cat_11_TextBtn_BtnText;
            btnFullImage.Hilighted             = false;
            btnFullImage.IdentifierForControl  = null;
            btnFullImage.Location              = new System.Drawing.Point(407, 621);
            btnFullImage.Name                  = "btnFullImage";
            btnFullImage.SecureLogging         = false;
            btnFullImage.Size                  = new System.Drawing.Size(50, 50);
            btnFullImage.StaticContentControl  = true;
            btnFullImage.TabIndex              = 306;
            btnFullImage.Text                  = null;
            btnFullImage.TextAlignLocked       = false;
            btnFullImage.TextColorKey          = null;
            btnFullImage.TextDatabaseKey       = null;
            btnFullImage.TextFontCategory      = Velneto.RetailPlatform.Media.TextCategory.cat_11_TextBtn_BtnText;
            btnFullImage.TextMargin            = 0;
            btnFullImage.TextOpacity           = 255;
            btnFullImage.TextTrimming          = System.Drawing.StringTrimming.Word;
            btnFullImage.TextUseParentText     = false;
            btnFullImage.Trimming              = System.Drawing.StringTrimming.Word;
            btnFullImage.Click                 += new EventHandler(btnFullImage_Click);
            // 
            // btnProject
            // 
            btnProject.DatabaseKey             = "FormEnterOrder.btnInputSmall";
            btnProject.Font                    = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            btnProject.FontCategory            = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnProject.ForeColor               = Color.FromArgb(72, 72, 72);
            btnProject.Hilighted               = false;
            btnProject.IdentifierForControl    = null;
            btnProject.Location                = new System.Drawing.Point(161, 345);
            btnProject.Name                    = "btnProject";
            btnProject.SecureLogging           = false;
            btnProject.Size                    = new System.Drawing.Size(121, 48);
            btnProject.StaticContentControl    = true;
            btnProject.TabIndex                = 308;
            btnProject.Tag                     = "InputSourceDigitalProject";
            btnProject.Text                    = null;
            btnProject.TextAlignLocked         = false;
            btnProject.TextColorKey            = "Text.Value";
            btnProject.TextDatabaseKey         = "FormEnterOrder.lblProject";
            btnProject.TextFontCategory        = Velneto.RetailPlatform.Media.TextCategory.cat_3_List_ListText;
            btnProject.TextMargin              = 0;
            btnProject.TextOpacity             = 255;
            btnProject.TextTrimming            = System.Drawing.StringTrimming.Word;
            btnProject.TextUseParentText       = false;
            btnProject.Trimming                = System.Drawing.StringTrimming.Word;
            btnProject.Click                   += new EventHandler(btnInputSource_Click);
            // 
            // txtClaimCheck
            // 	
            txtClaimCheck.BorderStyle = BorderStyle.None;
            txtClaimCheck.Font        = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            txtClaimCheck.Location    = new System.Drawing.Point(368, 172);
            txtClaimCheck.MaxLength   = 24;
            txtClaimCheck.Name        = "txtClaimCheck";
            txtClaimCheck.Size        = new System.Drawing.Size(145, 19);
            txtClaimCheck.TabIndex    = 10;
            txtClaimCheck.TextChanged +=new EventHandler(txtClaimCheck_TextChanged);
            txtClaimCheck.KeyPress    +=new KeyPressEventHandler(txtClaimCheck_KeyPress);
            // 
            // txtPhone1
            // 	
            txtPhone1.BorderStyle = BorderStyle.None;
            txtPhone1.Font        = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            txtPhone1.Location    = new System.Drawing.Point(26, 172);
            txtPhone1.MaxLength   = 13;
            txtPhone1.Name        = "txtPhone1";
            txtPhone1.Size        = new System.Drawing.Size(117, 19);
            txtPhone1.TabIndex    = 7;
            txtPhone1.Text        = "1234567890123";
            txtPhone1.TextChanged += new EventHandler(txtPhone1_TextChanged);
            // 
            // txtEmail
            // 	
            txtEmail.BorderStyle = BorderStyle.None;
            txtEmail.Font        = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            txtEmail.Location    = new System.Drawing.Point(161, 172);
            txtEmail.MaxLength   = 100;
            txtEmail.Name        = "txtEmail";
            txtEmail.Size        = new System.Drawing.Size(186, 19);
            txtEmail.TabIndex    = 9;
            txtEmail.TextChanged += new EventHandler(txtEmail_TextChanged);
            // 
            // txtLastName
            // 	
            txtLastName.BorderStyle = BorderStyle.None;
            txtLastName.Font        = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            txtLastName.Location    = new System.Drawing.Point(331, 119);
            txtLastName.MaxLength   = 64;
            txtLastName.Name        = "txtLastName";
            txtLastName.Size        = new System.Drawing.Size(179, 19);
            txtLastName.TabIndex    = 5;
            txtLastName.TextChanged += new EventHandler(txtLastName_TextChanged);
            // 
            // txtFirstName
            // 	
            txtFirstName.BorderStyle = BorderStyle.None;
            txtFirstName.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            txtFirstName.Location = new System.Drawing.Point(181, 119);
            txtFirstName.MaxLength = 64;
            txtFirstName.Name = "txtFirstName";
            txtFirstName.Size = new System.Drawing.Size(129, 19);
            txtFirstName.TabIndex = 3;
            txtFirstName.TextChanged += new EventHandler(txtFirstName_TextChanged);
            // 
            // txtOrderNumber
            // 	
            txtOrderNumber.BorderStyle = BorderStyle.None;
            txtOrderNumber.Font        = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
            txtOrderNumber.Location    = new System.Drawing.Point(29, 119);
            txtOrderNumber.MaxLength   = 7;
            txtOrderNumber.Name        = "txtOrderNumber";
            txtOrderNumber.Size        = new System.Drawing.Size(123, 19);
            txtOrderNumber.TabIndex    = 1;
            txtOrderNumber.TextChanged += new EventHandler(txtOrderNumber_TextChanged);

            // 
            // ssb_MoreProductsList
            // 
            ssb_MoreProductsList.BorderAroundScrollList = 1;
            ssb_MoreProductsList.BorderBetweenControls = 5;
            ssb_MoreProductsList.BorderBetweenRows = 5;
            ssb_MoreProductsList.CausesValidation = false;
            ssb_MoreProductsList.HideScrollBar = false;
            ssb_MoreProductsList.ImageKeyBackground = "FormOrderEntry.orderSummaryScrollbox";
            ssb_MoreProductsList.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            ssb_MoreProductsList.ImageKeyDownButton = "CommonForm.btnScrollDown";
            ssb_MoreProductsList.ImageKeyScrollBar = "FormLargeImageSet.Scrollbar";
            ssb_MoreProductsList.ImageKeyScrollKnob = "CommonForm.btnScrollTracker";
            ssb_MoreProductsList.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            ssb_MoreProductsList.ImageKeyUpButton = "CommonForm.btnScrollUp";
            ssb_MoreProductsList.Location = new System.Drawing.Point(494, 429);
            ssb_MoreProductsList.Name = "ssb_MoreProductsList";
            ssb_MoreProductsList.NumberOfSelectedRow = -1;
            ssb_MoreProductsList.PauseLayoutRedrawing = false;
            ssb_MoreProductsList.ScrollingAmount = 2;
            ssb_MoreProductsList.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Alway;
            ssb_MoreProductsList.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            ssb_MoreProductsList.ScrollingSpeed = 0;
            ssb_MoreProductsList.ScrollingSteps = 2;
            ssb_MoreProductsList.Size = new System.Drawing.Size(201, 304);
            ssb_MoreProductsList.TabIndex = 311;
            ssb_MoreProductsList.UseDeselection = true;
            ssb_MoreProductsList.UseDividers = false;
            ssb_MoreProductsList.UseScrollWrap = false;
            ssb_MoreProductsList.UseSelectedRow = false;
            ssb_MoreProductsList.UseSelectionAlwaysVisible = false;
            ssb_MoreProductsList.UseSlideScrolling = false;
            ssb_MoreProductsList.UseSnapToGrid = true;
            ssb_MoreProductsList.UseTopRowAlwaysSelected = false;
            // 
            // FormEnterOrder
            // 
            AutoScaleBaseSize                   = new System.Drawing.Size(5, 13);
            ClientSize                          = new System.Drawing.Size(1024, 768);
            Controls.Add(ssb_MoreProductsList);
            Controls.Add(btnProject);
            Controls.Add(lblFullImage);
            Controls.Add(btnFullImage);
            Controls.Add(txtClaimCheck);
            Controls.Add(borderTwinCheck);
            Controls.Add(lblResetOrder);
            Controls.Add(btnResetOrder);
            Controls.Add(ssb_ordersettingspane);
            Controls.Add(btnFilmDrop);
            Controls.Add(OrderedProductList_SmoothScrollBox);
            Controls.Add(imageBox1);
            Controls.Add(btnFlatbedScan);
            Controls.Add(btnFilm);
            Controls.Add(btnDigital);
            Controls.Add(btnArchive);
            Controls.Add(Input_imageBox);
            Controls.Add(lblRecall);
            Controls.Add(lblWhiteBorders);
            Controls.Add(btnWhiteBorders);
            Controls.Add(lblProducts);
            Controls.Add(fieldProduct);
            Controls.Add(lblSatinFinish);
            Controls.Add(btnSatinFinish);
            Controls.Add(lblGlossyFinish);
            Controls.Add(btnGlossyFinish);
            Controls.Add(lblEnablePreview);
            Controls.Add(btnEnablePreview);
            Controls.Add(lblOrderInformation);
            Controls.Add(lblStart);
            Controls.Add(lblModify);
            Controls.Add(btnModify);
            Controls.Add(btnStart);
            Controls.Add(lblMoreProducts);
            Controls.Add(lblIndexPrint);
            Controls.Add(btnIndexPrint);
            Controls.Add(btnProductDown);
            Controls.Add(btnProductUp);
            Controls.Add(lblProduct);
            Controls.Add(lblPrintSize);
            Controls.Add(lblOrderSettings);
            Controls.Add(MoreProducts_imageBox);
            Controls.Add(PrintSize_imageBox);
            Controls.Add(OrderSettingsWide_imageBox);
            Controls.Add(lblInputSource);
            Controls.Add(btnPackage_5);
            Controls.Add(btnPackage_4);
            Controls.Add(btnPackage_3);
            Controls.Add(btnPackage_2);
            Controls.Add(btnPackage_1);
            Controls.Add(btnPackage_0);
            Controls.Add(lblPicturePackages);
            Controls.Add(txtPhone1);
            Controls.Add(txtEmail);
            Controls.Add(txtLastName);
            Controls.Add(editLastname);
            Controls.Add(txtFirstName);
            Controls.Add(editFirstname);
            Controls.Add(txtOrderNumber);
            Controls.Add(editOrderNumber);
            Controls.Add(btnRecall);
            Controls.Add(lblEmail);
            Controls.Add(lblPhone);
            Controls.Add(lblLastName);
            Controls.Add(lblFirstName);
            Controls.Add(lblOrderNumber);
            Controls.Add(borderPhone);
            Controls.Add(borderEmail);
            Controls.Add(lblAdditionalInfo);
            MessageTextKey                      = "FormEnterOrder.Message";
            Name                                = "FormEnterOrder";
            ShowInTaskbar                       = false;
            Text                                = "FormEnterOrder";
            Controls.SetChildIndex(lblAdditionalInfo, 0);
            Controls.SetChildIndex(borderEmail, 0);
            Controls.SetChildIndex(borderPhone, 0);
            Controls.SetChildIndex(lblOrderNumber, 0);
            Controls.SetChildIndex(lblFirstName, 0);
            Controls.SetChildIndex(lblLastName, 0);
            Controls.SetChildIndex(lblPhone, 0);
            Controls.SetChildIndex(lblEmail, 0);
            Controls.SetChildIndex(btnRecall, 0);
            Controls.SetChildIndex(editOrderNumber, 0);
            Controls.SetChildIndex(txtOrderNumber, 0);
            Controls.SetChildIndex(editFirstname, 0);
            Controls.SetChildIndex(txtFirstName, 0);
            Controls.SetChildIndex(editLastname, 0);
            Controls.SetChildIndex(txtLastName, 0);
            Controls.SetChildIndex(txtEmail, 0);
            Controls.SetChildIndex(txtPhone1, 0);
            Controls.SetChildIndex(lblPicturePackages, 0);
            Controls.SetChildIndex(btnPackage_0, 0);
            Controls.SetChildIndex(btnPackage_1, 0);
            Controls.SetChildIndex(btnPackage_2, 0);
            Controls.SetChildIndex(btnPackage_3, 0);
            Controls.SetChildIndex(btnPackage_4, 0);
            Controls.SetChildIndex(btnPackage_5, 0);
            Controls.SetChildIndex(lblInputSource, 0);
            Controls.SetChildIndex(OrderSettingsWide_imageBox, 0);
            Controls.SetChildIndex(PrintSize_imageBox, 0);
            Controls.SetChildIndex(MoreProducts_imageBox, 0);
            Controls.SetChildIndex(lblOrderSettings, 0);
            Controls.SetChildIndex(lblPrintSize, 0);
            Controls.SetChildIndex(lblProduct, 0);
            Controls.SetChildIndex(btnProductUp, 0);
            Controls.SetChildIndex(btnProductDown, 0);
            Controls.SetChildIndex(btnIndexPrint, 0);
            Controls.SetChildIndex(lblIndexPrint, 0);
            Controls.SetChildIndex(lblMoreProducts, 0);
            Controls.SetChildIndex(btnStart, 0);
            Controls.SetChildIndex(btnModify, 0);
            Controls.SetChildIndex(lblModify, 0);
            Controls.SetChildIndex(lblStart, 0);
            Controls.SetChildIndex(lblOrderInformation, 0);
            Controls.SetChildIndex(btnEnablePreview, 0);
            Controls.SetChildIndex(lblEnablePreview, 0);
            Controls.SetChildIndex(btnGlossyFinish, 0);
            Controls.SetChildIndex(lblGlossyFinish, 0);
            Controls.SetChildIndex(btnSatinFinish, 0);
            Controls.SetChildIndex(lblSatinFinish, 0);
            Controls.SetChildIndex(fieldProduct, 0);
            Controls.SetChildIndex(lblProducts, 0);
            Controls.SetChildIndex(btnWhiteBorders, 0);
            Controls.SetChildIndex(lblWhiteBorders, 0);
            Controls.SetChildIndex(lblRecall, 0);
            Controls.SetChildIndex(Input_imageBox, 0);
            Controls.SetChildIndex(btnArchive, 0);
            Controls.SetChildIndex(btnDigital, 0);
            Controls.SetChildIndex(btnFilm, 0);
            Controls.SetChildIndex(btnFlatbedScan, 0);
            Controls.SetChildIndex(imageBox1, 0);
            Controls.SetChildIndex(OrderedProductList_SmoothScrollBox, 0);
            Controls.SetChildIndex(btnFilmDrop, 0);
            Controls.SetChildIndex(ssb_ordersettingspane, 0);
            Controls.SetChildIndex(btnResetOrder, 0);
            Controls.SetChildIndex(lblResetOrder, 0);
            Controls.SetChildIndex(borderTwinCheck, 0);
            Controls.SetChildIndex(txtClaimCheck, 0);
            Controls.SetChildIndex(btnFullImage, 0);
            Controls.SetChildIndex(lblFullImage, 0);
            Controls.SetChildIndex(btnProject, 0);
            Controls.SetChildIndex(ssb_MoreProductsList, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
