namespace Velneto.PM.Views.OrderSummary
{
    partial class FormOrderSummaryUpsell
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox2;
        private AxShockwaveFlashObjects.AxShockwaveFlash flashViewer;
        private System.Windows.Forms.PictureBox picbxPreview2;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelPleaseWait;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel makemyownButtonLbl;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton makemyownButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton yesPleaseButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel yesPleaseLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelOrderTotal;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel editAutopopLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton editAutopopButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton[] SetSongRadioButtons;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton Song2Button;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton Song1Button;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton Song3Button;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox longButtonPlatform;
        private System.ComponentModel.BackgroundWorker popper;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _logger.LogInfo("Disposing FormOrderSummaryUpsell");
                if (flashViewer != null)
                {
                    StopMovie();
                    flashViewer.Dispose();
                    flashViewer = null;
                }
                ShowNavButtonsTimer = null;
                MyPleaseWaitDialog = null;
                if (editormakeTimer != null)
                {
                    editormakeTimer.Enabled = false;
                    editormakeTimer.Elapsed -= new System.Timers.ElapsedEventHandler(this.editormakeTimer_Elapsed);
                    editormakeTimer.Stop();
                    editormakeTimer.Dispose();
                    editormakeTimer = null;
                }
                MyController.PreviewReady -= new PreviewReadyHandler(MyController_PreviewReady);
                RemoveMessageFilter();

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOrderSummaryUpsell));
            this.imageBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.picbxPreview2 = new System.Windows.Forms.PictureBox();
            this.flashViewer = new AxShockwaveFlashObjects.AxShockwaveFlash();
            this.transparentLabelPleaseWait = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.makemyownButtonLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.makemyownButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.yesPleaseButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.yesPleaseLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelOrderTotal = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.editAutopopLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.editAutopopButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.Song2Button = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.Song1Button = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.Song3Button = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.longButtonPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.popper = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.picbxPreview2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flashViewer)).BeginInit();
            this.SuspendLayout();
            // 
            // imageBox2
            // 
            this.imageBox2.DatabaseKey = "FormOrderSummaryUpsell.MoviePlatform";
            this.imageBox2.IdentifierForControl = "FormOrderSummaryUpsell.MoviePlatform";
            this.imageBox2.Location = new System.Drawing.Point(0, 81);
            this.imageBox2.Name = "imageBox2";
            this.imageBox2.Size = new System.Drawing.Size(702, 679);
            this.imageBox2.StaticContentControl = false;
            this.imageBox2.TabIndex = 64;
            // 
            // picbxPreview2
            // 
            this.picbxPreview2.Location = new System.Drawing.Point(1024, 768);
            this.picbxPreview2.Name = "picbxPreview2";
            this.picbxPreview2.Size = new System.Drawing.Size(350, 200);
            this.picbxPreview2.TabIndex = 8;
            this.picbxPreview2.TabStop = false;
            this.picbxPreview2.Visible = false;
            // 
            // flashViewer
            // 
            this.flashViewer.Enabled = true;
            this.flashViewer.Location = new System.Drawing.Point(24, 91);
            this.flashViewer.Name = "flashViewer";
            this.flashViewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("flashViewer.OcxState")));
            this.flashViewer.Size = new System.Drawing.Size(664, 656);
            this.flashViewer.TabIndex = 65;
            this.flashViewer.Visible = false;
            // 
            // transparentLabelPleaseWait
            // 
            this.transparentLabelPleaseWait.DatabaseKey = "Dialog.PleaseWait";
            this.transparentLabelPleaseWait.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabelPleaseWait.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageCellLabel;
            this.transparentLabelPleaseWait.ForeColor = System.Drawing.Color.White;
            this.transparentLabelPleaseWait.IdentifierForControl = null;
            this.transparentLabelPleaseWait.Location = new System.Drawing.Point(264, 392);
            this.transparentLabelPleaseWait.Name = "transparentLabelPleaseWait";
            this.transparentLabelPleaseWait.Size = new System.Drawing.Size(195, 58);
            this.transparentLabelPleaseWait.StaticContentControl = true;
            this.transparentLabelPleaseWait.TabIndex = 66;
            this.transparentLabelPleaseWait.Text = "transparentLabel1";
            this.transparentLabelPleaseWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabelPleaseWait.TextAlignLocked = false;
            this.transparentLabelPleaseWait.TextColorKey = "ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.TextDatabaseKey = "Dialog.PleaseWait";
            this.transparentLabelPleaseWait.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageCellLabel;
            this.transparentLabelPleaseWait.TextMargin = 0;
            this.transparentLabelPleaseWait.TextOpacity = 255;
            this.transparentLabelPleaseWait.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelPleaseWait.TextUseParentText = false;
            this.transparentLabelPleaseWait.Trimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelPleaseWait.Visible = false;
            // 
            // makemyownButtonLbl
            // 
            this.makemyownButtonLbl.DatabaseKey = "FormOrderSummaryUpsell.MakeMyOwn";
            this.makemyownButtonLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.makemyownButtonLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelSmallWhite;
            this.makemyownButtonLbl.ForeColor = System.Drawing.Color.White;
            this.makemyownButtonLbl.IdentifierForControl = null;
            this.makemyownButtonLbl.Location = new System.Drawing.Point(787, 641);
            this.makemyownButtonLbl.Name = "makemyownButtonLbl";
            this.makemyownButtonLbl.Size = new System.Drawing.Size(162, 48);
            this.makemyownButtonLbl.StaticContentControl = true;
            this.makemyownButtonLbl.TabIndex = 68;
            this.makemyownButtonLbl.Text = "makemyownButtonLbl";
            this.makemyownButtonLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.makemyownButtonLbl.TextAlignLocked = false;
            this.makemyownButtonLbl.TextColorKey = null;
            this.makemyownButtonLbl.TextDatabaseKey = "FormOrderSummaryUpsell.MakeMyOwn";
            this.makemyownButtonLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelSmallWhite;
            this.makemyownButtonLbl.TextMargin = 0;
            this.makemyownButtonLbl.TextOpacity = 255;
            this.makemyownButtonLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.makemyownButtonLbl.TextUseParentText = true;
            this.makemyownButtonLbl.Trimming = System.Drawing.StringTrimming.Word;
            this.makemyownButtonLbl.Visible = false;
            // 
            // makemyownButton
            // 
            this.makemyownButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.GenericButton1;
            this.makemyownButton.DatabaseKey = "FormOrderSummaryUpsell.MakeMyOwn";
            this.makemyownButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallButton;
            this.makemyownButton.Hilighted = false;
            this.makemyownButton.IdentifierForControl = null;
            this.makemyownButton.Location = new System.Drawing.Point(828, 573);
            this.makemyownButton.Name = "makemyownButton";
            this.makemyownButton.SecureLogging = false;
            this.makemyownButton.Size = new System.Drawing.Size(77, 65);
            this.makemyownButton.StaticContentControl = false;
            this.makemyownButton.TabIndex = 67;
            this.makemyownButton.Text = "makemyownButton";
            this.makemyownButton.TextAlignLocked = false;
            this.makemyownButton.TextColorKey = null;
            this.makemyownButton.TextDatabaseKey = null;
            this.makemyownButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallButton;
            this.makemyownButton.TextMargin = 0;
            this.makemyownButton.TextOpacity = 255;
            this.makemyownButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.makemyownButton.TextUseParentText = false;
            this.makemyownButton.Trimming = System.Drawing.StringTrimming.Word;
            this.makemyownButton.Visible = false;
            this.makemyownButton.Click += new System.EventHandler(this.makemyownButton_Click);
            // 
            // yesPleaseButton
            // 
            this.yesPleaseButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.GenericButton1;
            this.yesPleaseButton.DatabaseKey = "FormOrderSummaryUpsell.AddToOrderSmall";
            this.yesPleaseButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallButton;
            this.yesPleaseButton.Hilighted = false;
            this.yesPleaseButton.IdentifierForControl = null;
            this.yesPleaseButton.Location = new System.Drawing.Point(828, 317);
            this.yesPleaseButton.Name = "yesPleaseButton";
            this.yesPleaseButton.SecureLogging = false;
            this.yesPleaseButton.Size = new System.Drawing.Size(77, 65);
            this.yesPleaseButton.StaticContentControl = false;
            this.yesPleaseButton.TabIndex = 69;
            this.yesPleaseButton.Text = "imageButton1";
            this.yesPleaseButton.TextAlignLocked = false;
            this.yesPleaseButton.TextColorKey = null;
            this.yesPleaseButton.TextDatabaseKey = null;
            this.yesPleaseButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallButton;
            this.yesPleaseButton.TextMargin = 0;
            this.yesPleaseButton.TextOpacity = 255;
            this.yesPleaseButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.yesPleaseButton.TextUseParentText = false;
            this.yesPleaseButton.Trimming = System.Drawing.StringTrimming.Word;
            this.yesPleaseButton.Visible = false;
            this.yesPleaseButton.Click += new System.EventHandler(this.yesPleaseButton_Click);
            // 
            // yesPleaseLabel
            // 
            this.yesPleaseLabel.DatabaseKey = "FormOrderSummaryUpsell.AddToOrder";
            this.yesPleaseLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.yesPleaseLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelSmallWhite;
            this.yesPleaseLabel.ForeColor = System.Drawing.Color.White;
            this.yesPleaseLabel.IdentifierForControl = null;
            this.yesPleaseLabel.Location = new System.Drawing.Point(787, 383);
            this.yesPleaseLabel.Name = "yesPleaseLabel";
            this.yesPleaseLabel.Size = new System.Drawing.Size(162, 48);
            this.yesPleaseLabel.StaticContentControl = true;
            this.yesPleaseLabel.TabIndex = 70;
            this.yesPleaseLabel.Text = "transparentLabel1";
            this.yesPleaseLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.yesPleaseLabel.TextAlignLocked = false;
            this.yesPleaseLabel.TextColorKey = null;
            this.yesPleaseLabel.TextDatabaseKey = "FormOrderSummaryUpsell.AddToOrder";
            this.yesPleaseLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelSmallWhite;
            this.yesPleaseLabel.TextMargin = 0;
            this.yesPleaseLabel.TextOpacity = 255;
            this.yesPleaseLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.yesPleaseLabel.TextUseParentText = true;
            this.yesPleaseLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.yesPleaseLabel.Visible = false;
            // 
            // labelOrderTotal
            // 
            this.labelOrderTotal.DatabaseKey = "Product Name";
            this.labelOrderTotal.Font = new System.Drawing.Font("Arial", 10F);
            this.labelOrderTotal.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelSmallWhite;
            this.labelOrderTotal.ForeColor = System.Drawing.Color.White;
            this.labelOrderTotal.IdentifierForControl = null;
            this.labelOrderTotal.Location = new System.Drawing.Point(718, 255);
            this.labelOrderTotal.Name = "labelOrderTotal";
            this.labelOrderTotal.Size = new System.Drawing.Size(300, 40);
            this.labelOrderTotal.StaticContentControl = true;
            this.labelOrderTotal.TabIndex = 72;
            this.labelOrderTotal.Text = "transparentLabel1";
            this.labelOrderTotal.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelOrderTotal.TextAlignLocked = false;
            this.labelOrderTotal.TextColorKey = null;
            this.labelOrderTotal.TextDatabaseKey = "Product Name";
            this.labelOrderTotal.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelSmallWhite;
            this.labelOrderTotal.TextMargin = 0;
            this.labelOrderTotal.TextOpacity = 255;
            this.labelOrderTotal.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelOrderTotal.TextUseParentText = true;
            this.labelOrderTotal.Trimming = System.Drawing.StringTrimming.Word;
            this.labelOrderTotal.Visible = false;
            // 
            // editAutopopLabel
            // 
            this.editAutopopLabel.DatabaseKey = "FormOrderSummaryUpsell.EditThisOne";
            this.editAutopopLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.editAutopopLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelSmallWhite;
            this.editAutopopLabel.ForeColor = System.Drawing.Color.White;
            this.editAutopopLabel.IdentifierForControl = null;
            this.editAutopopLabel.Location = new System.Drawing.Point(787, 512);
            this.editAutopopLabel.Name = "editAutopopLabel";
            this.editAutopopLabel.Size = new System.Drawing.Size(162, 48);
            this.editAutopopLabel.StaticContentControl = true;
            this.editAutopopLabel.TabIndex = 74;
            this.editAutopopLabel.Text = "transparentLabel1";
            this.editAutopopLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.editAutopopLabel.TextAlignLocked = false;
            this.editAutopopLabel.TextColorKey = null;
            this.editAutopopLabel.TextDatabaseKey = "FormOrderSummaryUpsell.EditThisOne";
            this.editAutopopLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelSmallWhite;
            this.editAutopopLabel.TextMargin = 0;
            this.editAutopopLabel.TextOpacity = 255;
            this.editAutopopLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.editAutopopLabel.TextUseParentText = true;
            this.editAutopopLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.editAutopopLabel.Visible = false;
            // 
            // editAutopopButton
            // 
            this.editAutopopButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.GenericButton1;
            this.editAutopopButton.DatabaseKey = "FormOrderSummaryUpsell.EditThisOne";
            this.editAutopopButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallButton;
            this.editAutopopButton.Hilighted = false;
            this.editAutopopButton.IdentifierForControl = null;
            this.editAutopopButton.Location = new System.Drawing.Point(828, 444);
            this.editAutopopButton.Name = "editAutopopButton";
            this.editAutopopButton.SecureLogging = false;
            this.editAutopopButton.Size = new System.Drawing.Size(77, 65);
            this.editAutopopButton.StaticContentControl = false;
            this.editAutopopButton.TabIndex = 73;
            this.editAutopopButton.Text = "imageButton1";
            this.editAutopopButton.TextAlignLocked = false;
            this.editAutopopButton.TextColorKey = null;
            this.editAutopopButton.TextDatabaseKey = null;
            this.editAutopopButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallButton;
            this.editAutopopButton.TextMargin = 0;
            this.editAutopopButton.TextOpacity = 255;
            this.editAutopopButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.editAutopopButton.TextUseParentText = false;
            this.editAutopopButton.Trimming = System.Drawing.StringTrimming.Word;
            this.editAutopopButton.Visible = false;
            this.editAutopopButton.Click += new System.EventHandler(this.editAutopopButton_Click);
            // 
            // Song2Button
            // 
            this.Song2Button.AutoSize = true;
            this.Song2Button.Checked = false;
            this.Song2Button.DatabaseKey = "FormOrderSummaryUpsell.SongButton";
            this.Song2Button.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.Song2Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelSmallWhite;
            this.Song2Button.ForeColor = System.Drawing.Color.White;
            this.Song2Button.Hilighted = false;
            this.Song2Button.IdentifierForControl = null;
            this.Song2Button.Location = new System.Drawing.Point(243, 673);
            this.Song2Button.Name = "Song2Button";
            this.Song2Button.SecureLogging = false;
            this.Song2Button.Size = new System.Drawing.Size(225, 79);
            this.Song2Button.StaticContentControl = true;
            this.Song2Button.TabIndex = 77;
            this.Song2Button.Text = "NoLabel";
            this.Song2Button.TextAlignLocked = false;
            this.Song2Button.TextColorKey = null;
            this.Song2Button.TextDatabaseKey = "FormOrderSummaryUpsell.Song2";
            this.Song2Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelSmallWhite;
            this.Song2Button.TextMargin = 0;
            this.Song2Button.TextOpacity = 255;
            this.Song2Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Song2Button.TextUseParentText = true;
            this.Song2Button.Trimming = System.Drawing.StringTrimming.Word;
            this.Song2Button.Visible = false;
            this.Song2Button.Click += new System.EventHandler(this.Song2Button_Click);
            // 
            // Song1Button
            // 
            this.Song1Button.AutoSize = true;
            this.Song1Button.Checked = false;
            this.Song1Button.DatabaseKey = "FormOrderSummaryUpsell.SongButton";
            this.Song1Button.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.Song1Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelSmallWhite;
            this.Song1Button.ForeColor = System.Drawing.Color.White;
            this.Song1Button.Hilighted = false;
            this.Song1Button.IdentifierForControl = null;
            this.Song1Button.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Song1Button.Location = new System.Drawing.Point(17, 673);
            this.Song1Button.Name = "Song1Button";
            this.Song1Button.SecureLogging = false;
            this.Song1Button.Size = new System.Drawing.Size(225, 79);
            this.Song1Button.StaticContentControl = true;
            this.Song1Button.TabIndex = 76;
            this.Song1Button.Text = null;
            this.Song1Button.TextAlignLocked = false;
            this.Song1Button.TextColorKey = null;
            this.Song1Button.TextDatabaseKey = "FormOrderSummaryUpsell.Song1";
            this.Song1Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelSmallWhite;
            this.Song1Button.TextMargin = 0;
            this.Song1Button.TextOpacity = 255;
            this.Song1Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Song1Button.TextUseParentText = true;
            this.Song1Button.Trimming = System.Drawing.StringTrimming.Word;
            this.Song1Button.Visible = false;
            this.Song1Button.Click += new System.EventHandler(this.Song1Button_Click);
            // 
            // Song3Button
            // 
            this.Song3Button.AutoSize = true;
            this.Song3Button.Checked = false;
            this.Song3Button.DatabaseKey = "FormOrderSummaryUpsell.SongButton";
            this.Song3Button.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.Song3Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelSmallWhite;
            this.Song3Button.ForeColor = System.Drawing.Color.White;
            this.Song3Button.Hilighted = false;
            this.Song3Button.IdentifierForControl = null;
            this.Song3Button.Location = new System.Drawing.Point(469, 673);
            this.Song3Button.Name = "Song3Button";
            this.Song3Button.SecureLogging = false;
            this.Song3Button.Size = new System.Drawing.Size(225, 79);
            this.Song3Button.StaticContentControl = true;
            this.Song3Button.TabIndex = 78;
            this.Song3Button.Text = "AskLabel";
            this.Song3Button.TextAlignLocked = false;
            this.Song3Button.TextColorKey = null;
            this.Song3Button.TextDatabaseKey = "FormOrderSummaryUpsell.Song3";
            this.Song3Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelSmallWhite;
            this.Song3Button.TextMargin = 0;
            this.Song3Button.TextOpacity = 255;
            this.Song3Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Song3Button.TextUseParentText = true;
            this.Song3Button.Trimming = System.Drawing.StringTrimming.Word;
            this.Song3Button.Visible = false;
            this.Song3Button.Click += new System.EventHandler(this.Song3Button_Click);
            // 
            // longButtonPlatform
            // 
            this.longButtonPlatform.DatabaseKey = "Common.LongButtonPlatform";
            this.longButtonPlatform.IdentifierForControl = "Common.LongButtonPlatform";
            this.longButtonPlatform.Location = new System.Drawing.Point(704, 241);
            this.longButtonPlatform.Name = "longButtonPlatform";
            this.longButtonPlatform.Size = new System.Drawing.Size(320, 520);
            this.longButtonPlatform.StaticContentControl = false;
            this.longButtonPlatform.TabIndex = 94;
            // 
            // popper
            // 
            this.popper.WorkerSupportsCancellation = true;
            // 
            // FormOrderSummaryUpsell
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.transparentLabelPleaseWait);
            this.Controls.Add(this.Song2Button);
            this.Controls.Add(this.Song1Button);
            this.Controls.Add(this.Song3Button);
            this.Controls.Add(this.editAutopopLabel);
            this.Controls.Add(this.editAutopopButton);
            this.Controls.Add(this.labelOrderTotal);
            this.Controls.Add(this.yesPleaseLabel);
            this.Controls.Add(this.yesPleaseButton);
            this.Controls.Add(this.makemyownButtonLbl);
            this.Controls.Add(this.makemyownButton);
            this.Controls.Add(this.picbxPreview2);
            this.Controls.Add(this.flashViewer);
            this.Controls.Add(this.imageBox2);
            this.Controls.Add(this.longButtonPlatform);
            this.Name = "FormOrderSummaryUpsell";
            this.ShowInTaskbar = false;
            this.Text = "FormOrderSummaryUpsell";
            this.Controls.SetChildIndex(this.longButtonPlatform, 0);
            this.Controls.SetChildIndex(this.imageBox2, 0);
            this.Controls.SetChildIndex(this.flashViewer, 0);
            this.Controls.SetChildIndex(this.picbxPreview2, 0);
            this.Controls.SetChildIndex(this.makemyownButton, 0);
            this.Controls.SetChildIndex(this.makemyownButtonLbl, 0);
            this.Controls.SetChildIndex(this.yesPleaseButton, 0);
            this.Controls.SetChildIndex(this.yesPleaseLabel, 0);
            this.Controls.SetChildIndex(this.labelOrderTotal, 0);
            this.Controls.SetChildIndex(this.editAutopopButton, 0);
            this.Controls.SetChildIndex(this.editAutopopLabel, 0);
            this.Controls.SetChildIndex(this.Song3Button, 0);
            this.Controls.SetChildIndex(this.Song1Button, 0);
            this.Controls.SetChildIndex(this.Song2Button, 0);
            this.Controls.SetChildIndex(this.transparentLabelPleaseWait, 0);
            ((System.ComponentModel.ISupportInitialize)(this.picbxPreview2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flashViewer)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
