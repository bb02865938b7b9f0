/*
 * Shows a borderless, centered form with up to two write buttons and a back button, records which
 * button was pressed as a string, then closes. Callers pick the label and button content through
 * database keys using the Set methods. They can collapse the layout to one write option with
 * HideWrite2, or restore it with ShowWrite2. After the form closes they read UserChoice. Because
 * UserChoice starts as "GoBack", a form closed without any button click reports the same result as
 * pressing GoBack.
 */
#region Using Directives
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
#endregion

namespace Velneto.PM.CommonForms
{
	public class ArchiveCapacityDialogXL : System.Windows.Forms.Form
	{        
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox1;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel Title;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel Write1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel Write2;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel GoBack;
        private IMediaSupport _mm = MediaSupport.Instance;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel SelectedFilesText;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel ArchiveOptions;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel Quantity1;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel Quantity2;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox2;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox3;
        private System.ComponentModel.Container components = null;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox4;
        private string _userChoice = "GoBack";


		public ArchiveCapacityDialogXL()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            BringToFront();
		}

        public void KioskViewActivated()
        {
        }

        public void SetTitleText(string textID)
        {
            // Refresh repaints the label at once, so a key changed while the form is already on
            // screen shows without waiting for the next paint.
            Title.DatabaseKey = textID;
            Title.Refresh();
        }

        public void SetSelectedFilesText(string textID)
        {
            SelectedFilesText.DatabaseKey = textID;
            SelectedFilesText.Refresh();
        }

        public void SetArchiveOptions(string textID)
        {
            ArchiveOptions.DatabaseKey = textID;
            ArchiveOptions.Refresh();
        }

        public void SetQuantity1(string textID)
        {
            Quantity1.DatabaseKey = textID;
            Quantity1.Refresh();
        }

        public void SetQuantity2(string textID)
        {
            Quantity2.DatabaseKey = textID;
            Quantity2.Refresh();
        }

        /// <summary>
        /// The image key goes to DatabaseKey and the caption key to TextDatabaseKey, which is the
        /// reverse of the parameter order, so check arguments when calling.
        /// </summary>
        public void SetWrite1(string textID, string imageID)
        {
            Write1.DatabaseKey = imageID;
            Write1.TextDatabaseKey = textID;
            Write1.Refresh();
        }       

        /// <summary>
        /// Changes only the caption key and keeps whatever image key Write1 already has.
        /// </summary>
        public void SetWrite1Text(string textID)
        {
            Write1.TextDatabaseKey = textID;
            Write1.Refresh();
        }

        public void SetWrite2Text(string textID)
        {
            Write2.TextDatabaseKey = textID;
            Write2.Refresh();
        }

        public void SetWrite2(string textID, string imageID)
        {
            Write2.DatabaseKey = imageID;
            Write2.TextDatabaseKey = textID;
            Write2.Refresh();
        }

        public void SetGoBack(string textID, string imageID)
        {
            GoBack.DatabaseKey = imageID;
            GoBack.TextDatabaseKey = textID;
            GoBack.Refresh();
        }

        public string UserChoice
        {
            get { return _userChoice; }
            set { _userChoice = value; }
        }
                       
        /// <summary>
        /// Re-centres the two remaining tiles: each is 258 wide, so 225+258=483 leaves a 30-pixel
        /// gap to 513, and 513+258=771 leaves 225 on the right of the 996-wide form. Each button is
        /// moved together with the image box behind it so the pair stays aligned.
        /// </summary>
        public void HideWrite2()
        {
            imageBox2.Location = new Point(225, 210);
            imageBox4.Location = new Point(513, 210);
            Write1.Location = new Point(225, 210);
            GoBack.Location = new Point(513, 210);
            Write2.Visible = false;
            Write2.SendToBack();
            imageBox3.Visible = false;
            imageBox3.SendToBack();
            Write2.Refresh();               
        }

        /// <summary>
        /// Restores the designer's three-tile layout at 87, 369 and 651, with 24-pixel gaps and 87
        /// on each side. imageBox3 is raised before Write2 so that Write2 ends up above its
        /// backdrop in the z-order.
        /// </summary>
        public void ShowWrite2()
        {
            imageBox2.Location = new Point(87, 210);
            imageBox4.Location = new Point(651, 210);
            Write1.Location = new Point(87, 210);
            GoBack.Location = new Point(651, 210);
            imageBox3.Visible = true;
            imageBox3.BringToFront();
            Write2.Visible = true;
            Write2.BringToFront();
            Write2.Refresh();    
        }

        /// <summary>
        /// Only hides the second quantity line; the labels above it keep their positions.
        /// </summary>
        public void HideQuantity2()
        {
            Quantity2.Visible = false;
            Quantity2.SendToBack();
            Quantity2.Refresh();
        }

        public void ShowQuantity2()
        {
            Quantity2.Visible = true;
            Quantity2.BringToFront();
            Quantity2.Refresh();
        }

        /// <summary>
        /// Only the background image and the client area follow windowSize. All other controls keep
        /// their designer coordinates, which assume a 996-wide form.
        /// </summary>
        public ArchiveCapacityDialogXL(Size windowSize)
        {
            InitializeComponent();

            imageBox1.Size = new Size(windowSize.Width, windowSize.Height);
            ClientSize = new Size(windowSize.Width, windowSize.Height); 
  
            BringToFront();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                // imageBox1 is disposed directly and its field nulled, so a repeated Dispose call
                // skips it.
                if (imageBox1 != null)
                {
                    imageBox1.Dispose();
                    imageBox1 = null;
                }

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
            this.Write1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.Title = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.Write2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.GoBack = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SelectedFilesText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ArchiveOptions = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.Quantity1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.Quantity2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBox3 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBox4 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // Write1
            // 
            this.Write1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Write1.ButtonClickTogglesHighlight = true;
            this.Write1.ButtonGfxMode = Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel.GraphicsStretchMethod.ScaleToFit;
            this.Write1.ButtonSize = new System.Drawing.Size(90, 180);
            this.Write1.Checked = false;
            this.Write1.DatabaseKey = "ArchiveCapacityDialogXL.Write1USBImage";
            this.Write1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormTextSmall;
            this.Write1.ForeColor = System.Drawing.SystemColors.Control;
            this.Write1.Hilighted = false;
            this.Write1.IdentifierForControl = null;
            this.Write1.Location = new System.Drawing.Point(87, 210);
            this.Write1.Name = "Write1";
            this.Write1.SecureLogging = false;
            this.Write1.Size = new System.Drawing.Size(258, 258);
            this.Write1.StaticContentControl = true;
            this.Write1.TabIndex = 88;
            this.Write1.Text = null;
            this.Write1.TextAlignLocked = false;
            this.Write1.TextColorKey = null;
            this.Write1.TextDatabaseKey = "ArchiveCapacityDialogXL.Write1USB";
            this.Write1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormTextSmall;
            this.Write1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.Write1.TextMargin = 6;
            this.Write1.TextOpacity = 255;
            this.Write1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Write1.TextUseParentText = false;
            this.Write1.Trimming = System.Drawing.StringTrimming.Word;
            this.Write1.UseVisualStyleBackColor = false;
            this.Write1.Click += new System.EventHandler(this.Write1_Click);
            // 
            // Title
            // 
            this.Title.DatabaseKey = "ArchiveCapacityDialogXL.1USBTitle";
            this.Title.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.Title.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormText;
            this.Title.ForeColor = System.Drawing.Color.White;
            this.Title.IdentifierForControl = null;
            this.Title.Location = new System.Drawing.Point(112, 61);
            this.Title.Name = "Title";
            this.Title.Size = new System.Drawing.Size(772, 134);
            this.Title.StaticContentControl = true;
            this.Title.TabIndex = 60;
            this.Title.Tag = "\\0";
            this.Title.Text = "label";
            this.Title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Title.TextAlignLocked = true;
            this.Title.TextColorKey = null;
            this.Title.TextDatabaseKey = "ArchiveCapacityDialogXL.1USBTitle";
            this.Title.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormText;
            this.Title.TextMargin = 0;
            this.Title.TextOpacity = 255;
            this.Title.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Title.TextUseParentText = true;
            this.Title.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = "FormSelectImageNumberXL.SelectImageNumberBackground";
            this.imageBox1.IdentifierForControl = "FormSelectImageNumberXL.SelectImageNumberBackground";
            this.imageBox1.Location = new System.Drawing.Point(0, -1);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(996, 674);
            this.imageBox1.StaticContentControl = false;
            this.imageBox1.TabIndex = 2;
            // 
            // Write2
            // 
            this.Write2.ButtonClickTogglesHighlight = true;
            this.Write2.ButtonGfxMode = Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel.GraphicsStretchMethod.ScaleToFit;
            this.Write2.ButtonSize = new System.Drawing.Size(90, 180);
            this.Write2.Checked = false;
            this.Write2.DatabaseKey = "ArchiveCapacityDialogXL.Write2USBImage";
            this.Write2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormTextSmall;
            this.Write2.ForeColor = System.Drawing.SystemColors.Control;
            this.Write2.Hilighted = false;
            this.Write2.IdentifierForControl = null;
            this.Write2.Location = new System.Drawing.Point(369, 210);
            this.Write2.Name = "Write2";
            this.Write2.SecureLogging = false;
            this.Write2.Size = new System.Drawing.Size(258, 258);
            this.Write2.StaticContentControl = true;
            this.Write2.TabIndex = 89;
            this.Write2.Text = null;
            this.Write2.TextAlignLocked = false;
            this.Write2.TextColorKey = null;
            this.Write2.TextDatabaseKey = "ArchiveCapacityDialogXL.Write2USB";
            this.Write2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormTextSmall;
            this.Write2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.Write2.TextMargin = 6;
            this.Write2.TextOpacity = 255;
            this.Write2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Write2.TextUseParentText = false;
            this.Write2.Trimming = System.Drawing.StringTrimming.Word;
            this.Write2.UseVisualStyleBackColor = true;
            this.Write2.Click += new System.EventHandler(this.Write2_Click);
            // 
            // GoBack
            // 
            this.GoBack.ButtonClickTogglesHighlight = true;
            this.GoBack.ButtonGfxMode = Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel.GraphicsStretchMethod.ScaleToFit;
            this.GoBack.ButtonSize = new System.Drawing.Size(90, 180);
            this.GoBack.Checked = false;
            this.GoBack.Cursor = System.Windows.Forms.Cursors.Default;
            this.GoBack.DatabaseKey = "ArchiveCapacityDialogXL.GoBackImage";
            this.GoBack.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormTextSmall;
            this.GoBack.ForeColor = System.Drawing.SystemColors.Control;
            this.GoBack.Hilighted = false;
            this.GoBack.IdentifierForControl = null;
            this.GoBack.Location = new System.Drawing.Point(651, 210);
            this.GoBack.Name = "GoBack";
            this.GoBack.SecureLogging = false;
            this.GoBack.Size = new System.Drawing.Size(258, 258);
            this.GoBack.StaticContentControl = true;
            this.GoBack.TabIndex = 90;
            this.GoBack.Text = null;
            this.GoBack.TextAlignLocked = false;
            this.GoBack.TextColorKey = null;
            this.GoBack.TextDatabaseKey = "ArchiveCapacityDialogXL.GoBack";
            this.GoBack.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormTextSmall;
            this.GoBack.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.GoBack.TextMargin = 6;
            this.GoBack.TextOpacity = 255;
            this.GoBack.TextTrimming = System.Drawing.StringTrimming.Word;
            this.GoBack.TextUseParentText = false;
            this.GoBack.Trimming = System.Drawing.StringTrimming.Word;
            this.GoBack.UseVisualStyleBackColor = true;
            this.GoBack.Click += new System.EventHandler(this.GoBack_Click);
            // 
            // SelectedFilesText
            // 
            this.SelectedFilesText.DatabaseKey = "ArchiveCapacityDialogXL.SelectedFilesText";
            this.SelectedFilesText.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SelectedFilesText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormTextHelp;
            this.SelectedFilesText.ForeColor = System.Drawing.Color.White;
            this.SelectedFilesText.IdentifierForControl = null;
            this.SelectedFilesText.Location = new System.Drawing.Point(117, 23);
            this.SelectedFilesText.Name = "SelectedFilesText";
            this.SelectedFilesText.Size = new System.Drawing.Size(767, 38);
            this.SelectedFilesText.StaticContentControl = true;
            this.SelectedFilesText.TabIndex = 91;
            this.SelectedFilesText.Tag = "\\0";
            this.SelectedFilesText.Text = "label";
            this.SelectedFilesText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.SelectedFilesText.TextAlignLocked = true;
            this.SelectedFilesText.TextColorKey = null;
            this.SelectedFilesText.TextDatabaseKey = "ArchiveCapacityDialogXL.SelectedFilesText";
            this.SelectedFilesText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormTextHelp;
            this.SelectedFilesText.TextMargin = 0;
            this.SelectedFilesText.TextOpacity = 255;
            this.SelectedFilesText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.SelectedFilesText.TextUseParentText = true;
            this.SelectedFilesText.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ArchiveOptions
            // 
            this.ArchiveOptions.DatabaseKey = "ArchiveCapacityDialogXL.ArchiveOptions";
            this.ArchiveOptions.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ArchiveOptions.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormTextHelp;
            this.ArchiveOptions.ForeColor = System.Drawing.Color.White;
            this.ArchiveOptions.IdentifierForControl = null;
            this.ArchiveOptions.Location = new System.Drawing.Point(122, 492);
            this.ArchiveOptions.Name = "ArchiveOptions";
            this.ArchiveOptions.Size = new System.Drawing.Size(762, 37);
            this.ArchiveOptions.StaticContentControl = true;
            this.ArchiveOptions.TabIndex = 93;
            this.ArchiveOptions.Tag = "\\0";
            this.ArchiveOptions.Text = "label";
            this.ArchiveOptions.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ArchiveOptions.TextAlignLocked = true;
            this.ArchiveOptions.TextColorKey = null;
            this.ArchiveOptions.TextDatabaseKey = "ArchiveCapacityDialogXL.ArchiveOptions";
            this.ArchiveOptions.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormTextHelp;
            this.ArchiveOptions.TextMargin = 0;
            this.ArchiveOptions.TextOpacity = 255;
            this.ArchiveOptions.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ArchiveOptions.TextUseParentText = true;
            this.ArchiveOptions.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Quantity1
            // 
            this.Quantity1.DatabaseKey = "ArchiveCapacityDialogXL.Quantity1";
            this.Quantity1.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.Quantity1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Whvga4LineMopColorMobileSubtitleTV;
            this.Quantity1.ForeColor = System.Drawing.Color.White;
            this.Quantity1.IdentifierForControl = null;
            this.Quantity1.Location = new System.Drawing.Point(122, 529);
            this.Quantity1.Name = "Quantity1";
            this.Quantity1.Size = new System.Drawing.Size(762, 25);
            this.Quantity1.StaticContentControl = true;
            this.Quantity1.TabIndex = 94;
            this.Quantity1.Tag = "\\0";
            this.Quantity1.Text = "label";
            this.Quantity1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Quantity1.TextAlignLocked = true;
            this.Quantity1.TextColorKey = null;
            this.Quantity1.TextDatabaseKey = "ArchiveCapacityDialogXL.Quantity1";
            this.Quantity1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Whvga4LineMopColorMobileSubtitleTV;
            this.Quantity1.TextMargin = 0;
            this.Quantity1.TextOpacity = 255;
            this.Quantity1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Quantity1.TextUseParentText = true;
            this.Quantity1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Quantity2
            // 
            this.Quantity2.DatabaseKey = "ArchiveCapacityDialogXL.Quantity2";
            this.Quantity2.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.Quantity2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Whvga4LineMopColorMobileSubtitleTV;
            this.Quantity2.ForeColor = System.Drawing.Color.White;
            this.Quantity2.IdentifierForControl = null;
            this.Quantity2.Location = new System.Drawing.Point(127, 554);
            this.Quantity2.Name = "Quantity2";
            this.Quantity2.Size = new System.Drawing.Size(757, 19);
            this.Quantity2.StaticContentControl = true;
            this.Quantity2.TabIndex = 95;
            this.Quantity2.Tag = "\\0";
            this.Quantity2.Text = "label";
            this.Quantity2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Quantity2.TextAlignLocked = true;
            this.Quantity2.TextColorKey = null;
            this.Quantity2.TextDatabaseKey = "ArchiveCapacityDialogXL.Quantity2";
            this.Quantity2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Whvga4LineMopColorMobileSubtitleTV;
            this.Quantity2.TextMargin = 0;
            this.Quantity2.TextOpacity = 255;
            this.Quantity2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Quantity2.TextUseParentText = true;
            this.Quantity2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox2
            // 
            this.imageBox2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.imageBox2.DatabaseKey = "ArchiveCapacityDialogXL.USBBackground";
            this.imageBox2.IdentifierForControl = "ArchiveCapacityDialogXL.USBBackground";
            this.imageBox2.Location = new System.Drawing.Point(87, 210);
            this.imageBox2.Name = "imageBox2";
            this.imageBox2.Size = new System.Drawing.Size(258, 258);
            this.imageBox2.StaticContentControl = false;
            this.imageBox2.TabIndex = 96;
            // 
            // imageBox3
            // 
            this.imageBox3.DatabaseKey = "ArchiveCapacityDialogXL.USBBackground";
            this.imageBox3.IdentifierForControl = "ArchiveCapacityDialogXL.USBBackground";
            this.imageBox3.Location = new System.Drawing.Point(369, 210);
            this.imageBox3.Name = "imageBox3";
            this.imageBox3.Size = new System.Drawing.Size(258, 258);
            this.imageBox3.StaticContentControl = false;
            this.imageBox3.TabIndex = 97;
            // 
            // imageBox4
            // 
            this.imageBox4.DatabaseKey = "ArchiveCapacityDialogXL.USBBackground";
            this.imageBox4.IdentifierForControl = "ArchiveCapacityDialogXL.USBBackground";
            this.imageBox4.Location = new System.Drawing.Point(651, 210);
            this.imageBox4.Name = "imageBox4";
            this.imageBox4.Size = new System.Drawing.Size(258, 258);
            this.imageBox4.StaticContentControl = false;
            this.imageBox4.TabIndex = 98;
            // 
            // ArchiveCapacityDialogXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(996, 651);
            this.ControlBox = false;
            this.Controls.Add(this.Write1);
            this.Controls.Add(this.imageBox2);
            this.Controls.Add(this.Write2);
            this.Controls.Add(this.imageBox3);
            this.Controls.Add(this.GoBack);
            this.Controls.Add(this.imageBox4);
            this.Controls.Add(this.Quantity2);
            this.Controls.Add(this.Quantity1);
            this.Controls.Add(this.ArchiveOptions);
            this.Controls.Add(this.SelectedFilesText);
            this.Controls.Add(this.Title);
            this.Controls.Add(this.imageBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ArchiveCapacityDialogXL";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PleaseWaitBox";
            this.ResumeLayout(false);

		}
		#endregion        

        /// <summary>
        /// Each button handler stores a fixed string and closes the form. "Write1", "Write2" and
        /// "GoBack" are the only values this form assigns to UserChoice.
        /// </summary>
        private void Write1_Click(object sender, System.EventArgs e)
        {
            UserChoice = "Write1";
            Close();
        }

        private void Write2_Click(object sender, System.EventArgs e)
        {
            UserChoice = "Write2";
            Close();
        }
             
        private void GoBack_Click(object sender, System.EventArgs e)
        {
            UserChoice = "GoBack";
            Close();
        }        
	}
}
