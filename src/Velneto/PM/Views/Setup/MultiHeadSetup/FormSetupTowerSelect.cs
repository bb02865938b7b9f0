/*
 * Lets the user page through cabinet pictures with arrow buttons and save the chosen position.
 * When the view is activated, KioskViewActivated calls EnteringForm on the controller and copies
 * its image keys, name keys and selected index into the form. It then sets the arrow states and
 * draws the current picture. The arrows move the shared index and redraw. HandleAction writes the
 * index back before running the base action, so activation must come first, since the arrays stay
 * null until then.
 */
namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Microsoft.ApplicationBlocks.UIProcess;
	using Velneto.RetailPlatform.Device;
   	using Velneto.RetailPlatform.Media;
	using Velneto.RetailPlatform.Gui.WinForm;
	using Velneto.RetailPlatform.Logging;
	
	using Velneto.PM.CommonForms;
	using Velneto.PM.GUIComponents;
	using Velneto.PM.AppObjects;

	public class FormSetupTowerSelect : SetupKioskFormBase, IKioskViewTransition, IKioskActionSettings
	{
        /// <summary>
        /// Image keys and name keys are read by the same index, so CabinetNames needs at least as
        /// many entries as CabinetImages.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            string[] CabinetImages { get; }
            string[] CabinetNames { get; }
            int SelectedIndex { get; set; }

        }

        LoggingHelper _logger;

        IController MyController
        {
            get
            {
                return Controller as IController;
            }
        }

        private System.Windows.Forms.PictureBox cabinetImage;
        private ImageButton nextCabinet;
        private ImageButton prevCabinet;
        private TransparentLabel cabinetName;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Position into both arrays; the arrow enable states keep it between 0 and the last image
        /// index.
        /// </summary>
        int _cabinetIndex;
        int CabinetIndex { get { return _cabinetIndex; } set { _cabinetIndex = value; } }

        string[] _cabinetImages;
        string[] CabinetImages { get { return _cabinetImages; } set { _cabinetImages = value; } }

        string[] _cabinetNames;
        string[] CabinetNames { get { return _cabinetNames; } set { _cabinetNames = value; } }

		public FormSetupTowerSelect(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();
            _logger = new LoggingHelper("FormSetupTowerSelect");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        private void nextCabinet_Click(object sender, System.EventArgs e)
        {
            // Next is enabled only below the last index, so this stays in range: with 3 images,
            // index 1 becomes 2 and Next then turns off.
            CabinetIndex++;
            ShowCabinetImage();
            EnableDisableButtons();
        }

        private void prevCabinet_Click(object sender, System.EventArgs e)
        {
            // Prev is enabled only above 0, so the index never goes negative here.
            CabinetIndex--;
            ShowCabinetImage();
            EnableDisableButtons();
        }

        private void EnableDisableButtons()
        {
            // Bounds come from CabinetImages alone; with an empty array and index 0 both arrows
            // end up disabled.
            nextCabinet.Enabled = (CabinetIndex < CabinetImages.Length -1);
            prevCabinet.Enabled = (CabinetIndex > 0);
        }

        #region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.cabinetImage = new System.Windows.Forms.PictureBox();
            this.nextCabinet = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.prevCabinet = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.cabinetName = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            ((System.ComponentModel.ISupportInitialize)(this.cabinetImage)).BeginInit();
            this.SuspendLayout();
            // 
            // cabinetImage
            // 
            this.cabinetImage.BackColor = System.Drawing.Color.Black;
            this.cabinetImage.Location = new System.Drawing.Point(115, 100);
            this.cabinetImage.Name = "cabinetImage";
            this.cabinetImage.Size = new System.Drawing.Size(540, 400);
            this.cabinetImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.cabinetImage.TabIndex = 8;
            this.cabinetImage.TabStop = false;
            // 
            // nextCabinet
            // 
            this.nextCabinet.DatabaseKey = "Common.LongArrowNext";
            this.nextCabinet.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormMessage;
            this.nextCabinet.Hilighted = false;
            this.nextCabinet.IdentifierForControl = null;
            this.nextCabinet.Location = new System.Drawing.Point(506, 526);
            this.nextCabinet.Name = "nextCabinet";
            this.nextCabinet.Size = new System.Drawing.Size(76, 56);
            this.nextCabinet.StaticContentControl = true;
            this.nextCabinet.TabIndex = 9;
            this.nextCabinet.Text = "imageButton1";
            this.nextCabinet.TextAlignLocked = false;
            this.nextCabinet.TextColorKey = null;
            this.nextCabinet.TextDatabaseKey = null;
            this.nextCabinet.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormMessage;
            this.nextCabinet.TextMargin = 0;
            this.nextCabinet.TextOpacity = 255;
            this.nextCabinet.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextCabinet.TextUseParentText = false;
            this.nextCabinet.Trimming = System.Drawing.StringTrimming.Word;
            this.nextCabinet.UseVisualStyleBackColor = true;
            this.nextCabinet.Click += new System.EventHandler(this.nextCabinet_Click);
            // 
            // prevCabinet
            // 
            this.prevCabinet.DatabaseKey = "Common.LongArrowPrev";
            this.prevCabinet.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormMessage;
            this.prevCabinet.Hilighted = false;
            this.prevCabinet.IdentifierForControl = null;
            this.prevCabinet.Location = new System.Drawing.Point(189, 526);
            this.prevCabinet.Name = "prevCabinet";
            this.prevCabinet.Size = new System.Drawing.Size(76, 56);
            this.prevCabinet.StaticContentControl = true;
            this.prevCabinet.TabIndex = 10;
            this.prevCabinet.Text = "imageButton1";
            this.prevCabinet.TextAlignLocked = false;
            this.prevCabinet.TextColorKey = null;
            this.prevCabinet.TextDatabaseKey = null;
            this.prevCabinet.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormMessage;
            this.prevCabinet.TextMargin = 0;
            this.prevCabinet.TextOpacity = 255;
            this.prevCabinet.TextTrimming = System.Drawing.StringTrimming.Word;
            this.prevCabinet.TextUseParentText = false;
            this.prevCabinet.Trimming = System.Drawing.StringTrimming.Word;
            this.prevCabinet.UseVisualStyleBackColor = true;
            this.prevCabinet.Click += new System.EventHandler(this.prevCabinet_Click);
            // 
            // cabinetName
            // 
            this.cabinetName.DatabaseKey = null;
            this.cabinetName.Font = new System.Drawing.Font("Arial", 10F);
            this.cabinetName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CustomerPrefsPrimaryLabel;
            this.cabinetName.ForeColor = System.Drawing.Color.White;
            this.cabinetName.IdentifierForControl = null;
            this.cabinetName.Location = new System.Drawing.Point(271, 517);
            this.cabinetName.Name = "cabinetName";
            this.cabinetName.Size = new System.Drawing.Size(229, 65);
            this.cabinetName.StaticContentControl = true;
            this.cabinetName.TabIndex = 11;
            this.cabinetName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cabinetName.TextAlignLocked = false;
            this.cabinetName.TextColorKey = null;
            this.cabinetName.TextDatabaseKey = null;
            this.cabinetName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CustomerPrefsPrimaryLabel;
            this.cabinetName.TextMargin = 0;
            this.cabinetName.TextOpacity = 255;
            this.cabinetName.TextTrimming = System.Drawing.StringTrimming.Word;
            this.cabinetName.TextUseParentText = true;
            this.cabinetName.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormSetupTowerSelect
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.cabinetName);
            this.Controls.Add(this.prevCabinet);
            this.Controls.Add(this.nextCabinet);
            this.Controls.Add(this.cabinetImage);
            this.MessageTextKey = "Setup.TowerSelectInstructions";
            this.Name = "FormSetupTowerSelect";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupTowerSelect";
            this.Controls.SetChildIndex(this.cabinetImage, 0);
            this.Controls.SetChildIndex(this.nextCabinet, 0);
            this.Controls.SetChildIndex(this.prevCabinet, 0);
            this.Controls.SetChildIndex(this.cabinetName, 0);
            ((System.ComponentModel.ISupportInitialize)(this.cabinetImage)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        public void KioskViewActivated()
        {
            // This call is to improve scan response instructions.  The controller
            // doesn't care if it gets called multiple times.
            MyController.EnteringForm();
            CabinetImages = MyController.CabinetImages;
            CabinetNames = MyController.CabinetNames;
            // Starts at the controller's SelectedIndex, which HandleAction sets, rather than at 0.
            CabinetIndex = MyController.SelectedIndex;
            EnableDisableButtons();

            ShowCabinetImage();
        }

		public override void HandleAction()
        {
            PleaseWaitDialog pleasewait = new PleaseWaitDialog();
            pleasewait.SetLabelFontCategory(TextCategory.DialogMessage);
            pleasewait.SetLabelText("Dialog.PleaseWait");
            pleasewait.Visible = true;
            pleasewait.BringToFront();
            // Update paints the dialog now, before the work below keeps the UI thread busy.
            pleasewait.Update();
            // Stored before base.HandleAction so the choice is already in the controller when the
            // base action runs.
            MyController.SelectedIndex = CabinetIndex;
            base.HandleAction();
            pleasewait.Visible = false;
            pleasewait.Dispose();
            pleasewait = null;
        }

        public void ShowCabinetImage()
        {
            // An index outside either array throws here, so the caller must set it in range first.
            Bitmap bm = MediaSupport.Instance.GetBitmap(CabinetImages[CabinetIndex]);
            cabinetImage.Image = bm;
            cabinetName.Text = "";
            cabinetName.TextDatabaseKey = CabinetNames[CabinetIndex];
        }

        #region IKioskActionSettings Members

        /// <summary>
        /// The action button is always shown, with the Done graphic and the Save text keys.
        /// </summary>
        public bool ActionVisible
        {
            get { return true; }
        }

        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        public string ActionTextKey
        {
            get { return "Navigate.Save"; }
        }

        #endregion


	}
}
