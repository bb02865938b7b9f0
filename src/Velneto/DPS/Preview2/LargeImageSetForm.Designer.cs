using Microsoft.ApplicationBlocks.UIProcess;
using Gui = Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.DPS.Preview2
{
    partial class LargeImageSetForm
    {
        #region Windows Form Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCancel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnCancel = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblSave = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnSave = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.labelSelectedImageCount = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imgboxSelectedImageCount = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.labelSelectedImagesTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnSelectAll = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.labelTotalImageCount = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelTotalImagesTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.labelViewListTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelSortListTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.dlistSort = new Velneto.RetailPlatform.Gui.WinForm.DropList();
            this.dlistView = new Velneto.RetailPlatform.Gui.WinForm.DropList();
            this.labelOrderNumber = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imgboxPreviewBase = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imgboxOrderSummaryPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.labelPleaseWait = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnDeselectAll = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.ssb_images = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.SuspendLayout();
            // 
            // lblCancel
            // 
            this.lblCancel.DatabaseKey = "CommonForm.Button.Cancel";
            this.lblCancel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCancel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskDialogButton;
            this.lblCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72))))); 
            this.lblCancel.IdentifierForControl = null;
            this.lblCancel.Location = new System.Drawing.Point(896, 565);
            this.lblCancel.Name = "lblCancel";
            this.lblCancel.Size = new System.Drawing.Size(100, 35);
            this.lblCancel.StaticContentControl = true;
            this.lblCancel.TabIndex = 93;
            this.lblCancel.Text = "Done";
            this.lblCancel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblCancel.TextAlignLocked = false;
            this.lblCancel.TextColorKey = null;
            this.lblCancel.TextDatabaseKey = "CommonForm.Button.Cancel";
            this.lblCancel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskDialogButton;
            this.lblCancel.TextMargin = 0;
            this.lblCancel.TextOpacity = ((byte)(255));
            this.lblCancel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblCancel.TextUseParentText = true;
            this.lblCancel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnCancel
            // 
            this.btnCancel.DatabaseKey = "CommonForm.CancelSmallGold";
            this.btnCancel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskDialogTitle;
            this.btnCancel.Hilighted = false;
            this.btnCancel.IdentifierForControl = null;
            this.btnCancel.Location = new System.Drawing.Point(918, 507);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.SecureLogging = false;
            this.btnCancel.Size = new System.Drawing.Size(56, 56);
            this.btnCancel.StaticContentControl = true;
            this.btnCancel.TabIndex = 92;
            this.btnCancel.Text = null;
            this.btnCancel.TextAlignLocked = false;
            this.btnCancel.TextColorKey = null;
            this.btnCancel.TextDatabaseKey = null;
            this.btnCancel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskDialogTitle;
            this.btnCancel.TextMargin = 0;
            this.btnCancel.TextOpacity = ((byte)(255));
            this.btnCancel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnCancel.TextUseParentText = false;
            this.btnCancel.Trimming = System.Drawing.StringTrimming.Word;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblSave
            // 
            this.lblSave.DatabaseKey = "CommonForm.Button.Done";
            this.lblSave.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSave.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskDialogButton;
            this.lblSave.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72))))); 
            this.lblSave.IdentifierForControl = null;
            this.lblSave.Location = new System.Drawing.Point(882, 717);
            this.lblSave.Name = "lblSave";
            this.lblSave.Size = new System.Drawing.Size(122, 22);
            this.lblSave.StaticContentControl = true;
            this.lblSave.TabIndex = 91;
            this.lblSave.Text = "Done";
            this.lblSave.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblSave.TextAlignLocked = false;
            this.lblSave.TextColorKey = null;
            this.lblSave.TextDatabaseKey = "CommonForm.Button.Done";
            this.lblSave.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskDialogButton;
            this.lblSave.TextMargin = 0;
            this.lblSave.TextOpacity = ((byte)(255));
            this.lblSave.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblSave.TextUseParentText = true;
            this.lblSave.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnSave
            // 
            this.btnSave.DatabaseKey = "CommonForm.btnSave";
            this.btnSave.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskDialogTitle;
            this.btnSave.Hilighted = false;
            this.btnSave.IdentifierForControl = null;
            this.btnSave.Location = new System.Drawing.Point(901, 627);
            this.btnSave.Name = "btnSave";
            this.btnSave.SecureLogging = false;
            this.btnSave.Size = new System.Drawing.Size(85, 85);
            this.btnSave.StaticContentControl = true;
            this.btnSave.TabIndex = 90;
            this.btnSave.Text = null;
            this.btnSave.TextAlignLocked = false;
            this.btnSave.TextColorKey = null;
            this.btnSave.TextDatabaseKey = null;
            this.btnSave.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskDialogTitle;
            this.btnSave.TextMargin = 0;
            this.btnSave.TextOpacity = ((byte)(255));
            this.btnSave.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnSave.TextUseParentText = false;
            this.btnSave.Trimming = System.Drawing.StringTrimming.Word;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // labelSelectedImageCount
            // 
            this.labelSelectedImageCount.DatabaseKey = null;
            this.labelSelectedImageCount.Font = new System.Drawing.Font("Arial", 10F);
            this.labelSelectedImageCount.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskText;
            this.labelSelectedImageCount.ForeColor = System.Drawing.Color.White;
            this.labelSelectedImageCount.IdentifierForControl = null;
            this.labelSelectedImageCount.Location = new System.Drawing.Point(891, 264);
            this.labelSelectedImageCount.Name = "labelSelectedImageCount";
            this.labelSelectedImageCount.Size = new System.Drawing.Size(103, 29);
            this.labelSelectedImageCount.StaticContentControl = true;
            this.labelSelectedImageCount.TabIndex = 96;
            this.labelSelectedImageCount.Text = "labelSelectedImageCount";
            this.labelSelectedImageCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelSelectedImageCount.TextAlignLocked = false;
            this.labelSelectedImageCount.TextColorKey = "Text.Value";
            this.labelSelectedImageCount.TextDatabaseKey = null;
            this.labelSelectedImageCount.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskText;
            this.labelSelectedImageCount.TextMargin = 0;
            this.labelSelectedImageCount.TextOpacity = ((byte)(255));
            this.labelSelectedImageCount.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelSelectedImageCount.TextUseParentText = true;
            this.labelSelectedImageCount.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imgboxSelectedImageCount
            // 
            this.imgboxSelectedImageCount.DatabaseKey = "FormLargeImageSet.DisplayField";
            this.imgboxSelectedImageCount.IdentifierForControl = "FormLargeImageSet.DisplayField";
            this.imgboxSelectedImageCount.Location = new System.Drawing.Point(877, 264);
            this.imgboxSelectedImageCount.Name = "imgboxSelectedImageCount";
            this.imgboxSelectedImageCount.Size = new System.Drawing.Size(130, 29);
            this.imgboxSelectedImageCount.StaticContentControl = false;
            this.imgboxSelectedImageCount.TabIndex = 95;
            // 
            // labelSelectedImagesTitle
            // 
            this.labelSelectedImagesTitle.DatabaseKey = "FormPreview.SelectedImages";
            this.labelSelectedImagesTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.labelSelectedImagesTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskDialogButton;
            this.labelSelectedImagesTitle.ForeColor = System.Drawing.Color.White;
            this.labelSelectedImagesTitle.IdentifierForControl = null;
            this.labelSelectedImagesTitle.Location = new System.Drawing.Point(879, 218);
            this.labelSelectedImagesTitle.Name = "labelSelectedImagesTitle";
            this.labelSelectedImagesTitle.Size = new System.Drawing.Size(127, 40);
            this.labelSelectedImagesTitle.StaticContentControl = true;
            this.labelSelectedImagesTitle.TabIndex = 94;
            this.labelSelectedImagesTitle.Text = "labelSelectedImagesTitle";
            this.labelSelectedImagesTitle.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelSelectedImagesTitle.TextAlignLocked = false;
            this.labelSelectedImagesTitle.TextColorKey = null;
            this.labelSelectedImagesTitle.TextDatabaseKey = "FormPreview.SelectedImages";
            this.labelSelectedImagesTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskDialogButton;
            this.labelSelectedImagesTitle.TextMargin = 3;
            this.labelSelectedImagesTitle.TextOpacity = ((byte)(255));
            this.labelSelectedImagesTitle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelSelectedImagesTitle.TextUseParentText = true;
            this.labelSelectedImagesTitle.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "FormLargeImageSet.SelectAll";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskDialogButton; 
            this.transparentLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72))))); 
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(896, 374);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(100, 35);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 220;
            this.transparentLabel1.Text = "Done";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "FormLargeImageSet.SelectAll";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskDialogButton;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = ((byte)(255));
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.DatabaseKey = "FormPreview.SelectAll";
            this.btnSelectAll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskDialogTitle;
            this.btnSelectAll.Hilighted = false;
            this.btnSelectAll.IdentifierForControl = null;
            this.btnSelectAll.Location = new System.Drawing.Point(918, 315);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.SecureLogging = false;
            this.btnSelectAll.Size = new System.Drawing.Size(56, 56);
            this.btnSelectAll.StaticContentControl = true;
            this.btnSelectAll.TabIndex = 219;
            this.btnSelectAll.Text = null;
            this.btnSelectAll.TextAlignLocked = false;
            this.btnSelectAll.TextColorKey = null;
            this.btnSelectAll.TextDatabaseKey = null;
            this.btnSelectAll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskDialogTitle;
            this.btnSelectAll.TextMargin = 0;
            this.btnSelectAll.TextOpacity = ((byte)(255));
            this.btnSelectAll.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnSelectAll.TextUseParentText = false;
            this.btnSelectAll.Trimming = System.Drawing.StringTrimming.Word;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // labelTotalImageCount
            // 
            this.labelTotalImageCount.DatabaseKey = null;
            this.labelTotalImageCount.Font = new System.Drawing.Font("Arial", 10F);
            this.labelTotalImageCount.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskText;
            this.labelTotalImageCount.ForeColor = System.Drawing.Color.White;
            this.labelTotalImageCount.IdentifierForControl = null;
            this.labelTotalImageCount.Location = new System.Drawing.Point(891, 177);
            this.labelTotalImageCount.Name = "labelTotalImageCount";
            this.labelTotalImageCount.Size = new System.Drawing.Size(103, 29);
            this.labelTotalImageCount.StaticContentControl = true;
            this.labelTotalImageCount.TabIndex = 225;
            this.labelTotalImageCount.Text = "labelTotalImageCount";
            this.labelTotalImageCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelTotalImageCount.TextAlignLocked = false;
            this.labelTotalImageCount.TextColorKey = "Text.Value";
            this.labelTotalImageCount.TextDatabaseKey = null;
            this.labelTotalImageCount.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskText;
            this.labelTotalImageCount.TextMargin = 0;
            this.labelTotalImageCount.TextOpacity = ((byte)(255));
            this.labelTotalImageCount.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelTotalImageCount.TextUseParentText = true;
            this.labelTotalImageCount.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelTotalImagesTitle
            // 
            this.labelTotalImagesTitle.DatabaseKey = "FormPreview.TotalImages";
            this.labelTotalImagesTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.labelTotalImagesTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskDialogButton;
            this.labelTotalImagesTitle.ForeColor = System.Drawing.Color.White;
            this.labelTotalImagesTitle.IdentifierForControl = null;
            this.labelTotalImagesTitle.Location = new System.Drawing.Point(879, 131);
            this.labelTotalImagesTitle.Name = "labelTotalImagesTitle";
            this.labelTotalImagesTitle.Size = new System.Drawing.Size(127, 40);
            this.labelTotalImagesTitle.StaticContentControl = true;
            this.labelTotalImagesTitle.TabIndex = 224;
            this.labelTotalImagesTitle.Text = "labelTotalImagesTitle";
            this.labelTotalImagesTitle.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelTotalImagesTitle.TextAlignLocked = false;
            this.labelTotalImagesTitle.TextColorKey = null;
            this.labelTotalImagesTitle.TextDatabaseKey = "FormPreview.TotalImages";
            this.labelTotalImagesTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskDialogButton;
            this.labelTotalImagesTitle.TextMargin = 3;
            this.labelTotalImagesTitle.TextOpacity = ((byte)(255));
            this.labelTotalImagesTitle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelTotalImagesTitle.TextUseParentText = true;
            this.labelTotalImagesTitle.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = "FormLargeImageSet.DisplayField";
            this.imageBox1.IdentifierForControl = "FormLargeImageSet.DisplayField";
            this.imageBox1.Location = new System.Drawing.Point(877, 177);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(130, 29);
            this.imageBox1.StaticContentControl = false;
            this.imageBox1.TabIndex = 226;
            // 
            // labelViewListTitle
            // 
            this.labelViewListTitle.DatabaseKey = "FormPreview.ViewTitle";
            this.labelViewListTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.labelViewListTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskText;
            this.labelViewListTitle.ForeColor = System.Drawing.Color.White;
            this.labelViewListTitle.IdentifierForControl = null;
            this.labelViewListTitle.Location = new System.Drawing.Point(389, 97);
            this.labelViewListTitle.Name = "labelViewListTitle";
            this.labelViewListTitle.Size = new System.Drawing.Size(172, 20);
            this.labelViewListTitle.StaticContentControl = true;
            this.labelViewListTitle.TabIndex = 230;
            this.labelViewListTitle.Text = "labelViewListTitle";
            this.labelViewListTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelViewListTitle.TextAlignLocked = false;
            this.labelViewListTitle.TextColorKey = null;
            this.labelViewListTitle.TextDatabaseKey = "FormPreview.ViewTitle";
            this.labelViewListTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskText;
            this.labelViewListTitle.TextMargin = 0;
            this.labelViewListTitle.TextOpacity = ((byte)(255));
            this.labelViewListTitle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelViewListTitle.TextUseParentText = true;
            this.labelViewListTitle.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelSortListTitle
            // 
            this.labelSortListTitle.DatabaseKey = "FormLargeImageSet.SortMode";
            this.labelSortListTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.labelSortListTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskText;
            this.labelSortListTitle.ForeColor = System.Drawing.Color.White;
            this.labelSortListTitle.IdentifierForControl = null;
            this.labelSortListTitle.Location = new System.Drawing.Point(13, 97);
            this.labelSortListTitle.Name = "labelSortListTitle";
            this.labelSortListTitle.Size = new System.Drawing.Size(172, 20);
            this.labelSortListTitle.StaticContentControl = true;
            this.labelSortListTitle.TabIndex = 229;
            this.labelSortListTitle.Text = "labelSortListTitle";
            this.labelSortListTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelSortListTitle.TextAlignLocked = false;
            this.labelSortListTitle.TextColorKey = "";
            this.labelSortListTitle.TextDatabaseKey = "FormLargeImageSet.SortMode";
            this.labelSortListTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskText;
            this.labelSortListTitle.TextMargin = 0;
            this.labelSortListTitle.TextOpacity = ((byte)(255));
            this.labelSortListTitle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelSortListTitle.TextUseParentText = true;
            this.labelSortListTitle.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // dlistSort
            // 
            this.dlistSort.Enabled = false;
            this.dlistSort.ListBottomImageDBKey = "FormPreview.SortListBottom";
            this.dlistSort.ListItemImageDBKey = "FormPreview.SortListItem";
            this.dlistSort.ListSelectionImageDBKey = "FormPreview.SortListSelection";
            this.dlistSort.ListTopImageDBKey = "FormPreview.SortListTop";
            this.dlistSort.Location = new System.Drawing.Point(192, 91);
            this.dlistSort.Name = "dlistSort";
            this.dlistSort.Size = new System.Drawing.Size(180, 33);
            this.dlistSort.TabIndex = 228;
            this.dlistSort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dlistSort.TextAlignLocked = false;
            this.dlistSort.TextColorKey = "Text.Disabled";
            this.dlistSort.TextDatabaseKey = null;
            this.dlistSort.TextFont = new System.Drawing.Font("HelveticaNeueLT W1G 55 Roman", 9F, System.Drawing.FontStyle.Bold);
            this.dlistSort.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskDialogButton;
            this.dlistSort.TextLangLoaded = "Nederlands";
            this.dlistSort.TextLoaded = null;
            this.dlistSort.TextMargin = 7;
            this.dlistSort.TextOpacity = ((byte)(255));
            this.dlistSort.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dlistSort.TextUseParentText = true;

            this.dlistSort.OnItemSelected += new Velneto.RetailPlatform.Gui.WinForm.DropList.OnItemSelectedHandler(this.dlistSort_OnItemSelected);
            // 
            // dlistView
            // 
            this.dlistView.ListBottomImageDBKey = "FormPreview.LayoutListBottom";
            this.dlistView.ListItemImageDBKey = "FormPreview.LayoutListItem";
            this.dlistView.ListSelectionImageDBKey = "FormPreview.LayoutListSelection";
            this.dlistView.ListTopImageDBKey = "FormPreview.LayoutListTop";
            this.dlistView.Location = new System.Drawing.Point(570, 91);
            this.dlistView.Name = "dlistView";
            this.dlistView.Size = new System.Drawing.Size(81, 33);
            this.dlistView.TabIndex = 227;
            this.dlistView.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dlistView.TextAlignLocked = false;
            this.dlistView.TextColorKey = null;
            this.dlistView.TextDatabaseKey = "";
            this.dlistView.TextFont = new System.Drawing.Font("HelveticaNeueLT W1G 55 Roman", 9F, System.Drawing.FontStyle.Bold);
            this.dlistView.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskDialogButton;
            this.dlistView.TextLangLoaded = "Nederlands";
            this.dlistView.TextLoaded = null;
            this.dlistView.TextMargin = 7;
            this.dlistView.TextOpacity = ((byte)(255));
            this.dlistView.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dlistView.TextUseParentText = true;

            this.dlistView.OnItemSelected +=new Velneto.RetailPlatform.Gui.WinForm.DropList.OnItemSelectedHandler(this.dlistView_OnItemSelected);
            // 
            // labelOrderNumber
            // 
            this.labelOrderNumber.DatabaseKey = "";
            this.labelOrderNumber.Font = new System.Drawing.Font("Arial", 10F);
            this.labelOrderNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskText;
            this.labelOrderNumber.ForeColor = System.Drawing.Color.White;
            this.labelOrderNumber.IdentifierForControl = null;
            this.labelOrderNumber.Location = new System.Drawing.Point(18, 64);
            this.labelOrderNumber.Name = "labelOrderNumber";
            this.labelOrderNumber.Size = new System.Drawing.Size(640, 23);
            this.labelOrderNumber.StaticContentControl = true;
            this.labelOrderNumber.TabIndex = 231;
            this.labelOrderNumber.Text = "labelOrderNumber";
            this.labelOrderNumber.TextAlignLocked = false;
            this.labelOrderNumber.TextColorKey = null;
            this.labelOrderNumber.TextDatabaseKey = "";
            this.labelOrderNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskText;
            this.labelOrderNumber.TextMargin = 0;
            this.labelOrderNumber.TextOpacity = ((byte)(255));
            this.labelOrderNumber.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelOrderNumber.TextUseParentText = true;
            this.labelOrderNumber.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imgboxPreviewBase
            // 
            this.imgboxPreviewBase.DatabaseKey = "FormLargeImageSet.StatusBox3";
            this.imgboxPreviewBase.IdentifierForControl = "FormLargeImageSet.StatusBox3";
            this.imgboxPreviewBase.Location = new System.Drawing.Point(7, 90);
            this.imgboxPreviewBase.Name = "imgboxPreviewBase";
            this.imgboxPreviewBase.Size = new System.Drawing.Size(843, 653);
            this.imgboxPreviewBase.StaticContentControl = false;
            this.imgboxPreviewBase.TabIndex = 232;
            // 
            // imgboxOrderSummaryPlatform
            // 
            this.imgboxOrderSummaryPlatform.DatabaseKey = "FormLargeImageSet.SideBar";
            this.imgboxOrderSummaryPlatform.IdentifierForControl = "FormLargeImageSet.SideBar";
            this.imgboxOrderSummaryPlatform.Location = new System.Drawing.Point(865, 90);
            this.imgboxOrderSummaryPlatform.Name = "imgboxOrderSummaryPlatform";
            this.imgboxOrderSummaryPlatform.Size = new System.Drawing.Size(152, 653);
            this.imgboxOrderSummaryPlatform.StaticContentControl = false;
            this.imgboxOrderSummaryPlatform.TabIndex = 233;
            // 
            // labelPleaseWait
            // 
            this.labelPleaseWait.DatabaseKey = "FormMakeoverOrder.PleaseWait1";
            this.labelPleaseWait.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPleaseWait.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskTitle1;
            this.labelPleaseWait.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72))))); 
            this.labelPleaseWait.IdentifierForControl = null;
            this.labelPleaseWait.Location = new System.Drawing.Point(248, 374);
            this.labelPleaseWait.Name = "labelPleaseWait";
            this.labelPleaseWait.Size = new System.Drawing.Size(351, 95);
            this.labelPleaseWait.StaticContentControl = true;
            this.labelPleaseWait.TabIndex = 335;
            this.labelPleaseWait.Text = "label";
            this.labelPleaseWait.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPleaseWait.TextAlignLocked = false;
            this.labelPleaseWait.TextColorKey = null;
            this.labelPleaseWait.TextDatabaseKey = "FormMakeoverOrder.PleaseWait1";
            this.labelPleaseWait.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskTitle1;
            this.labelPleaseWait.TextMargin = 0;
            this.labelPleaseWait.TextOpacity = ((byte)(255));
            this.labelPleaseWait.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelPleaseWait.TextUseParentText = true;
            this.labelPleaseWait.Trimming = System.Drawing.StringTrimming.Word;
            this.labelPleaseWait.Visible = false;
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.DatabaseKey = "FormLargeImageSet.DeselectAll";
            this.transparentLabel2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskDialogButton;
            this.transparentLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72))))); 
            this.transparentLabel2.IdentifierForControl = null;
            this.transparentLabel2.Location = new System.Drawing.Point(896, 472);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(100, 35);
            this.transparentLabel2.StaticContentControl = true;
            this.transparentLabel2.TabIndex = 338;
            this.transparentLabel2.Text = "Done";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel2.TextAlignLocked = false;
            this.transparentLabel2.TextColorKey = null;
            this.transparentLabel2.TextDatabaseKey = "FormLargeImageSet.DeselectAll";
            this.transparentLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskDialogButton;
            this.transparentLabel2.TextMargin = 0;
            this.transparentLabel2.TextOpacity = ((byte)(255));
            this.transparentLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel2.TextUseParentText = true;
            this.transparentLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnDeselectAll
            // 
            this.btnDeselectAll.DatabaseKey = "FormPreview.DeselectAll";
            this.btnDeselectAll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskDialogTitle;
            this.btnDeselectAll.Hilighted = false;
            this.btnDeselectAll.IdentifierForControl = null;
            this.btnDeselectAll.Location = new System.Drawing.Point(918, 413);
            this.btnDeselectAll.Name = "btnDeselectAll";
            this.btnDeselectAll.SecureLogging = false;
            this.btnDeselectAll.Size = new System.Drawing.Size(56, 56);
            this.btnDeselectAll.StaticContentControl = true;
            this.btnDeselectAll.TabIndex = 337;
            this.btnDeselectAll.Text = null;
            this.btnDeselectAll.TextAlignLocked = false;
            this.btnDeselectAll.TextColorKey = null;
            this.btnDeselectAll.TextDatabaseKey = null;
            this.btnDeselectAll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskDialogTitle;
            this.btnDeselectAll.TextMargin = 0;
            this.btnDeselectAll.TextOpacity = ((byte)(255));
            this.btnDeselectAll.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnDeselectAll.TextUseParentText = false;
            this.btnDeselectAll.Trimming = System.Drawing.StringTrimming.Word;
            this.btnDeselectAll.Click += new System.EventHandler(this.btnDeselectAll_Click);
            // 
            // ssb_images
            // 
            this.ssb_images.AllowDeselection = true;
            this.ssb_images.AllowScrollWrap = false;
            this.ssb_images.AllowSlideScrolling = false;
            this.ssb_images.BackgroundImageKey = "LISBackground";
            this.ssb_images.BorderAroundScrollList = 3;
            this.ssb_images.BorderBetweenControls = 3;
            this.ssb_images.BorderBetweenRows = 3;
            this.ssb_images.BorderSize = 3;
            this.ssb_images.CausesValidation = false;
            this.ssb_images.DownButtonImageKey = "CommonForm.btnScrollDown";
            this.ssb_images.EnhanceSlideScrollingControl = 0;
            this.ssb_images.HideScrollBar = false;
            this.ssb_images.HorizontalBuffer = 3;
            this.ssb_images.ImageKeyBackground = "LISBackground";
            this.ssb_images.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this.ssb_images.ImageKeyDownButton = "CommonForm.btnScrollDown";
            this.ssb_images.ImageKeyScrollBar = "FormLargeImageSet.Scrollbar";
            this.ssb_images.ImageKeyScrollKnob = "CommonForm.btnScrollTracker";
            this.ssb_images.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.ssb_images.ImageKeyUpButton = "CommonForm.btnScrollUp";
            this.ssb_images.LeftMargin = 0;
            this.ssb_images.Location = new System.Drawing.Point(10, 122);
            this.ssb_images.Name = "ssb_images";
            this.ssb_images.NumberOfSelectedRow = -1;
            this.ssb_images.PauseLayoutRedrawing = false;
            this.ssb_images.PauseUpdating = false;
            this.ssb_images.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Never;
            this.ssb_images.ScrollBarImageKey = "FormLargeImageSet.Scrollbar";
            this.ssb_images.ScrollingAmount = 1;
            this.ssb_images.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Never;
            this.ssb_images.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.ssb_images.ScrollingSpeed = 0;
            this.ssb_images.ScrollingSteps = 5;
            this.ssb_images.ScrollKnobImageKey = "CommonForm.btnScrollTracker";
            this.ssb_images.SelectedRow = -1;
            this.ssb_images.SelectionAlwaysVisible = false;
            this.ssb_images.ShowSelectedRow = false;
            this.ssb_images.Size = new System.Drawing.Size(839, 620);
            this.ssb_images.TabIndex = 350;
            this.ssb_images.TopMargin = 0;
            this.ssb_images.TopRowAlwaysSelected = false;
            this.ssb_images.UpButtonImageKey = "CommonForm.btnScrollUp";
            this.ssb_images.UseDeselection = true;
            this.ssb_images.UseDividers = false;
            this.ssb_images.UseScrollWrap = false;
            this.ssb_images.UseSelectedRow = false;
            this.ssb_images.UseSelectionAlwaysVisible = false;
            this.ssb_images.UseSlideScrolling = false;
            this.ssb_images.UseSnapToGrid = true;
            this.ssb_images.UseTopRowAlwaysSelected = false;
            this.ssb_images.UseVerticalDivider = false;
            this.ssb_images.VerticalBuffer = 3;
            this.ssb_images.VerticalDividerImageKey = "FormOrderSettings.ScrollboxLine";
            this.ssb_images.ScrollEvent += new Velneto.RetailPlatform.Gui.WinForm.ScrollEventHandler(this.ssb_images_ScrollEvent);
            // 
            // LargeImageSetForm
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.labelPleaseWait);
            this.Controls.Add(this.ssb_images);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.btnDeselectAll);
            this.Controls.Add(this.labelTotalImageCount);
            this.Controls.Add(this.imageBox1);
            this.Controls.Add(this.labelSelectedImageCount);
            this.Controls.Add(this.labelTotalImagesTitle);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.imgboxSelectedImageCount);
            this.Controls.Add(this.labelSelectedImagesTitle);
            this.Controls.Add(this.lblCancel);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblSave);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.imgboxOrderSummaryPlatform);
            this.Controls.Add(this.labelViewListTitle);
            this.Controls.Add(this.labelSortListTitle);
            this.Controls.Add(this.dlistSort);
            this.Controls.Add(this.dlistView);
            this.Controls.Add(this.imgboxPreviewBase);
            this.Controls.Add(this.labelOrderNumber);
            this.Name = "LargeImageSetForm";
            this.Controls.SetChildIndex(this.labelOrderNumber, 0);
            this.Controls.SetChildIndex(this.imgboxPreviewBase, 0);
            this.Controls.SetChildIndex(this.dlistView, 0);
            this.Controls.SetChildIndex(this.dlistSort, 0);
            this.Controls.SetChildIndex(this.labelSortListTitle, 0);
            this.Controls.SetChildIndex(this.labelViewListTitle, 0);
            this.Controls.SetChildIndex(this.imgboxOrderSummaryPlatform, 0);
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.labelSelectedImagesTitle, 0);
            this.Controls.SetChildIndex(this.imgboxSelectedImageCount, 0);
            this.Controls.SetChildIndex(this.btnSelectAll, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.labelTotalImagesTitle, 0);
            this.Controls.SetChildIndex(this.labelSelectedImageCount, 0);
            this.Controls.SetChildIndex(this.imageBox1, 0);
            this.Controls.SetChildIndex(this.labelTotalImageCount, 0);
            this.Controls.SetChildIndex(this.btnDeselectAll, 0);
            this.Controls.SetChildIndex(this.transparentLabel2, 0);
            this.Controls.SetChildIndex(this.ssb_images, 0);
            this.Controls.SetChildIndex(this.labelPleaseWait, 0);
            this.ResumeLayout(false);
        }

        #endregion

        private Gui.TransparentLabel lblCancel;
        private Gui.ImageButton btnCancel;
        private Gui.TransparentLabel lblSave;
        private Gui.ImageButton btnSave;
        private Gui.TransparentLabel labelSelectedImageCount;
        private Gui.ImageBox imgboxSelectedImageCount;
        private Gui.TransparentLabel labelSelectedImagesTitle;
        private Gui.TransparentLabel transparentLabel1;
        private Gui.ImageButton btnSelectAll;
        private Gui.TransparentLabel labelTotalImageCount;
        private Gui.TransparentLabel labelTotalImagesTitle;
        private Gui.ImageBox imageBox1;
        protected Gui.TransparentLabel labelViewListTitle;
        protected Gui.TransparentLabel labelSortListTitle;
        protected Gui.DropList dlistSort;
        protected Gui.DropList dlistView;
        protected Gui.TransparentLabel labelOrderNumber;
        private Gui.ImageBox imgboxPreviewBase;
        private Gui.ImageBox imgboxOrderSummaryPlatform;
        private Gui.TransparentLabel labelPleaseWait;
        private Gui.TransparentLabel transparentLabel2;
        private Gui.ImageButton btnDeselectAll;
        private Gui.SmoothScrollBox ssb_images;
    }
}
