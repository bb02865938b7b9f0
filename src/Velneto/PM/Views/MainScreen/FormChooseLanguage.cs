using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// Summary description for FormChooseLanguage.
    /// </summary>
    public class FormChooseLanguage : Microsoft.ApplicationBlocks.UIProcess.KioskFormBase, IKioskViewTransition
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region controller interface
        public interface IController
        {
            /// <summary>
            /// returns the list of languages availiable
            /// </summary>
            /// <returns></returns>
            Languages.LanguageDefinition[] GetLanguageList();
            /// <summary>
            /// when a language button is pushed - call back into the controller to switch the context of the
            /// application to that language
            /// </summary>
            /// <param name="lang"></param>
            void LanguageSelected(string lang);
			
			Microsoft.ApplicationBlocks.UIProcess.ViewChange InitializeKioskFormView();
            void HandleTimeout();
        }
        #endregion

        // Constants control placement
        protected int ButtonsPerPage = 12;      // Languages per page
        protected int ButtonWidth = 128;		// Language button width/height
        protected int ButtonHeight = 128;
        protected int LabelWidth = 160;			// Language label width/height
        protected int LabelHeight = 52;
        protected int ButtonsPerRow = 4;		// Number of rows and columns
        protected int FirstButtonX = 50;		// Start position for drawing buttons
        protected int FirstButtonY = 98;
        protected int HorizButtonSpacing = 200;	// horizontal spacing, 4 Per Row
        protected int VerticalButtonSpacing = 193;
        private RetailPlatform.Gui.WinForm.ImageButton prevPageBtn;
        private RetailPlatform.Gui.WinForm.ImageButton nextPageBtn;

        private ArrayList _buttons;
        private int _page;
        private bool _lastPage;
        private RetailPlatform.Gui.WinForm.ImageBox imageBox1;
        private RetailPlatform.Gui.WinForm.ImageBox imageBox2;

        private Languages.LanguageDefinition[] _langs;

        /// <summary>
        /// this form constructor creates a set number of language buttons on the panel we will resize them later
        /// to reflect the number of languages they represent
        /// </summary>
        public FormChooseLanguage(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            _buttons = CreateButtons();
		}

        public override Microsoft.ApplicationBlocks.UIProcess.ViewChange InitializeKioskFormView()
        {
            Microsoft.ApplicationBlocks.UIProcess.ViewChange result = MyController.InitializeKioskFormView();
            return result;
        }

        private IController MyController
        {
            get
            {
                return (IController)base.Controller;
            }
        }

		ArrayList CreateButtons()
		{
			SuspendLayout();
			ArrayList buttons = new ArrayList(ButtonsPerPage);
			for (int i = 0; i < ButtonsPerPage; i++)
			{
				TransparentLabel label = new TransparentLabel();
				label.ForeColor = Color.White;
				label.TextAlign = ContentAlignment.TopCenter;
				label.FontCategory = TextCategory.TickeringDisabled;
				label.Visible = false;

				ImageButton button = new ImageButton();
				button.StaticContentControl = false;
				button.AudioCategory = AudioCategory.Background;
				button.Tag = label;
				button.Visible = false;

				button.Click += new EventHandler(OnLanguageButtonClick);
				label.Click += new EventHandler(OnLanguageButtonClick);

				buttons.Add(button);
                Controls.Add(button);
                Controls.Add(label);
                Controls.SetChildIndex(button, 0);
                Controls.SetChildIndex(label, 0);
			}
            ResumeLayout(false);

            return buttons;
		}

		void LayoutButtons()
		{
			for (int i = 0; i < _buttons.Count; i++)
			{
				ImageButton button = (ImageButton)_buttons[i];
				TransparentLabel label = (TransparentLabel)button.Tag;

				int column = i % ButtonsPerRow;
				int row = i / ButtonsPerRow;

				int x = FirstButtonX + column * HorizButtonSpacing;
				int y = FirstButtonY + row * VerticalButtonSpacing;

				int textX = x + (ButtonWidth - LabelWidth) / 2;
				int textY = y + ButtonHeight;

				label.Location = new Point(textX, textY);
				label.Size = new Size(LabelWidth, LabelHeight);

				button.Location = new Point(x, y);
				button.Size = new Size(ButtonWidth, ButtonHeight);
			}
		}

		void OnLanguageButtonClick(object sender, EventArgs e)
		{
            ImageButton label = sender as ImageButton;
            if (label != null)
            {
				// Get the index of the language selected
                int languageIndex = GetButtonIndex(sender) + (_page * ButtonsPerPage);

				// Notify the Main Screen
				MyController.LanguageSelected(_langs[languageIndex].LanguageID);
            }
		}

		/// <summary>
		///  Shows the language choices depending on the displayed page
		/// </summary>
		bool ShowLanguagePage(int _page)
		{
            // Get the list of Languages
			if (_langs == null)
				_langs = MyController.GetLanguageList();
			
			int langIndex = _page * ButtonsPerPage;
			for (int i = 0;
                i < ButtonsPerPage;
                i++, langIndex++)
			{
                ImageButton button = (ImageButton)_buttons[i];
                TransparentLabel label = (TransparentLabel)button.Tag;
                if (langIndex >= _langs.Length)
				{
					button.Visible = false;
					label.Visible = false;
				}
				else
				{
					// do this so it will refresh
                    label.Text = "langBtn";
                    button.DatabaseKey = _langs[langIndex].ButtonGraphicKey;
                    label.DatabaseKey = _langs[langIndex].DatabaseKey;
					//
					button.Visible = true;
					label.Visible = true;
				}
			}

			return langIndex >= _langs.Length;
		}

        int GetButtonIndex(object button)
        {
			for (int i = 0; i < _buttons.Count; i++)
				if (_buttons[i] == button)
					return i;
			return 0;
		}

		private void prevPageBtn_Click(object sender, System.EventArgs e)
		{
			_lastPage = ShowLanguagePage(--_page);
			SetPaging();
		}

		private void nextPageBtn_Click(object sender, System.EventArgs e)
		{
			_lastPage = ShowLanguagePage(++_page);
			SetPaging();
		}

		private void SetPaging()
		{
			// Disable previous page if at page 0
			if (_page <= 0)
			{
				prevPageBtn.Enabled = false;
			}
			else
			{
				prevPageBtn.Enabled = true;
			}

			// Disable next page if on last page
			if (_lastPage)
			{
				nextPageBtn.Enabled = false;
			}
			else
			{
				nextPageBtn.Enabled = true;
			}
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.prevPageBtn = new RetailPlatform.Gui.WinForm.ImageButton();
            this.nextPageBtn = new RetailPlatform.Gui.WinForm.ImageButton();
			this.imageBox1 = new RetailPlatform.Gui.WinForm.ImageBox();
			this.imageBox2 = new RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
			// 
			// prevPageBtn
			// 
			this.prevPageBtn.AutoClickEnabled = true;
			this.prevPageBtn.DatabaseKey = "Common.LongArrowPrev";
			this.prevPageBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KeyPadFunctional;
			this.prevPageBtn.Hilighted = false;
			this.prevPageBtn.Location = new System.Drawing.Point(269, 699);
			this.prevPageBtn.Name = "prevPageBtn";
			this.prevPageBtn.Size = new System.Drawing.Size(76, 56);
			this.prevPageBtn.TabIndex = 25;
			this.prevPageBtn.Text = "prevPageBtn";
			this.prevPageBtn.TextAlignLocked = false;
			this.prevPageBtn.TextColorKey = null;
			this.prevPageBtn.TextDatabaseKey = null;
			this.prevPageBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KeyPadFunctional;
			this.prevPageBtn.TextMargin = 0;
			this.prevPageBtn.TextOpacity = 255;
			this.prevPageBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.prevPageBtn.TextUseParentText = false;
			this.prevPageBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.prevPageBtn.Click += new System.EventHandler(this.prevPageBtn_Click);
			// 
			// nextPageBtn
			// 
			this.nextPageBtn.AutoClickEnabled = true;
			this.nextPageBtn.DatabaseKey = "Common.LongArrowNext";
			this.nextPageBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KeyPadFunctional;
			this.nextPageBtn.Hilighted = false;
			this.nextPageBtn.Location = new System.Drawing.Point(453, 699);
			this.nextPageBtn.Name = "nextPageBtn";
			this.nextPageBtn.Size = new System.Drawing.Size(76, 56);
			this.nextPageBtn.TabIndex = 26;
			this.nextPageBtn.Text = "nextPageBtn";
			this.nextPageBtn.TextAlignLocked = false;
			this.nextPageBtn.TextColorKey = null;
			this.nextPageBtn.TextDatabaseKey = null;
			this.nextPageBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KeyPadFunctional;
			this.nextPageBtn.TextMargin = 0;
			this.nextPageBtn.TextOpacity = 255;
			this.nextPageBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.nextPageBtn.TextUseParentText = false;
			this.nextPageBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.nextPageBtn.Click += new System.EventHandler(this.nextPageBtn_Click);
			// 
			// imageBox1
			// 
			this.imageBox1.DatabaseKey = "Common.ArrowBar";
			this.imageBox1.Location = new System.Drawing.Point(5, 693);
			this.imageBox1.Name = "imageBox1";
			this.imageBox1.Size = new System.Drawing.Size(818, 66);
			this.imageBox1.TabIndex = 28;
			// 
			// imageBox2
			// 
			this.imageBox2.DatabaseKey = "Common.WidePlatform";
			this.imageBox2.Location = new System.Drawing.Point(5, 82);
			this.imageBox2.Name = "imageBox2";
			this.imageBox2.Size = new System.Drawing.Size(818, 677);
			this.imageBox2.TabIndex = 29;
			// 
			// FormChooseLanguage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ButtonPlatformVisible = false;
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.prevPageBtn);
			this.Controls.Add(this.nextPageBtn);
			this.Controls.Add(this.imageBox1);
			this.Controls.Add(this.imageBox2);
			this.MessageTextKey = "FormChooseLanguage.Message";
			this.Name = "FormChooseLanguage";
			this.Text = "FormChooseLanguage";
			this.Controls.SetChildIndex(this.imageBox2, 0);
			this.Controls.SetChildIndex(this.imageBox1, 0);
			this.Controls.SetChildIndex(this.nextPageBtn, 0);
			this.Controls.SetChildIndex(this.prevPageBtn, 0);
            this.ResumeLayout(false);
		}
		#endregion

        public override void HandleTimeout()
        {
            MyController.HandleTimeout();
        }

        // This form has no previous or startover buttons.
        public override bool PreviousVisible { get { return false; } }
        public override bool StartOverVisible { get { return false; } }

        // IKioskViewTransition
		/// <summary>
		///  Called when the view is activated
		/// </summary>
		public void KioskViewActivated()
		{
            LayoutButtons();        // position the buttons
            _page = 0;              // start on page 0
            _lastPage = ShowLanguagePage(_page); // setup label text and display the first page
            SetPaging();            // enable buttons as needed

            // Cache the item graphics
            CacheLanguageButtonItems();

            // Play background audio
            PlayAudio();
		}

        /// <summary>
        /// Loads the item graphics and strings so they are cached
        /// </summary>
        private void CacheLanguageButtonItems()
        {
            // Get the language list from the controller
            _langs = MyController.GetLanguageList();

            // Loop through the language items and get their images and strings
            foreach (Velneto.RetailPlatform.Media.Languages.LanguageDefinition lang in _langs)
            {
                MediaSupport.Instance.GetButtonGraphic(lang.ButtonGraphicKey, ButtonGraphicType.ImageOnly);
                MediaSupport.Instance.GetTextString(lang.DatabaseKey);
            }
            // Done caching the images
        }
	}

}
