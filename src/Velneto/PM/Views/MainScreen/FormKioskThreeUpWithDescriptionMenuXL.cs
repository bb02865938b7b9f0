using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Common;
using Velneto.PM.CommonForms;
using Velneto.PM.Common.Session;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WPF;
using GUIComponents = Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Config;
using Velneto.PM.GUIComponents;

using Logging = Velneto.RetailPlatform.Logging;
using IMediaSupport = Velneto.RetailPlatform.Media.IMediaSupport;

namespace Velneto.PM.Views.MainScreen
{
	/// <summary>
	/// Summary description for FormKioskThreeUpWithDescriptionMenuXL.
    /// -- 3UpWithDescriptionForm
	/// </summary>
	public class FormKioskThreeUpWithDescriptionMenuXL : KioskFormBaseXL, IKioskViewTransition
	{
		#region Members

		private System.ComponentModel.Container components = null;

		// Logging 
		private Logging.LoggingHelper _logger;

		//Screen controls

		private DoubleScreenPanelControlXL			DoubleControl1;
		private DoubleScreenPanelControlXL			DoubleControl2;
		private ScreenPanelControlXL			PanelControl1;
		private ScreenPanelControlXL			PanelControl2;
		private ScreenPanelControlXL			PanelControl3;

		private BorderPanel[] _separaters;
		private IScreenPanelControlXL[] _appbuttons;
		private IScreenPanelControlXL[] _allScreenPanels;

		//Input parameters
		private string inString;
		private int		menuItemCount;
		private bool _moreShopping;
		private ViewSettings mViewSetting;
		private Velneto.RetailPlatform.Gui.WinForm.BorderPanel separater1;
		private Velneto.RetailPlatform.Gui.WinForm.BorderPanel separater2;
		private Velneto.RetailPlatform.Gui.WinForm.BorderPanel separater3;
		private IMediaSupport _media = MediaSupport.Instance;
        private DummyController _dummy;

        TransparentLabel[] _labels;
        ImageBox[] _images;
        StringBuilder _descriptionText = new StringBuilder();

        private string _menuName;
        const string BULLET_STRING    = "•  ";

        #endregion

        #region General Properties
        /// <summary>
        /// This returns the current controller correctly typed.
        /// </summary>
        private IController MyController
        {
            get
            {
                if (this.Controller == null && this.DebugMode)
                {
                    if (_dummy == null)
                        _dummy = new DummyController(null);
                    return _dummy;
                }
                return this.Controller as IController;
            }
        }
        #endregion
		#region Constructor, despositors, and base events

		public FormKioskThreeUpWithDescriptionMenuXL(ViewSettings viewSettings) : base(viewSettings)
		{
			mViewSetting = viewSettings;

			// Required for Windows Form Designer support
			InitializeComponent();

			_logger = new Logging.LoggingHelper("FormKioskThreeUpWithDescriptionMenuXL");

			inString = viewSettings.Navigator.GetAttribute("MessageTextKey", "");
			if(inString != null && inString.Length > 0)
			{
				this.MessageTextKey = inString;
			}

            _menuName = viewSettings.Navigator.GetAttribute("StartMenu", "");
            if (_menuName == null || _menuName.Length == 0)
            {
                _menuName = "[digi-prints-minutes]";
            }

            _separaters= new BorderPanel[3] {separater1, separater2, separater3};
			_allScreenPanels = new IScreenPanelControlXL[5] {PanelControl1, PanelControl2, PanelControl3, 
							   DoubleControl1, DoubleControl2};
            _labels = new TransparentLabel[3];
			_images = new ImageBox[3];

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (separater1 != null) 
				{
					separater1.Dispose();
					separater1 = null;
				}
				if (separater2 != null) 
				{
					separater2.Dispose();
					separater2 = null;
				}
				if (separater3 != null) 
				{
					separater3.Dispose();
					separater3 = null;
				}

				if (DoubleControl1 != null) 
				{
					DoubleControl1.Dispose();
					DoubleControl1 = null;
				}
				if (DoubleControl2 != null) 
				{
					DoubleControl2.Dispose();
					DoubleControl2 = null;
				}
				if (PanelControl1 != null) 
				{
					PanelControl1.Dispose();
					PanelControl1 = null;
				}
				if (PanelControl2 != null) 
				{
					PanelControl2.Dispose();
					PanelControl2 = null;
				}
				if (PanelControl3 != null) 
				{
					PanelControl3.Dispose();
					PanelControl3 = null;
				}

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #endregion
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.PanelControl1 = new ScreenPanelControlXL();
            this.PanelControl2 = new ScreenPanelControlXL();
            this.PanelControl3 = new ScreenPanelControlXL();
            this.DoubleControl1 = new DoubleScreenPanelControlXL();
            this.DoubleControl2 = new DoubleScreenPanelControlXL();
            this.separater1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.separater2 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.separater3 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.SuspendLayout();
            // 
            // PanelControl1
            // 
            this.PanelControl1.BackColor = System.Drawing.SystemColors.Control;
            this.PanelControl1.Location = new System.Drawing.Point(18, 125);
            this.PanelControl1.Name = "PanelControl1";
            this.PanelControl1.Size = new System.Drawing.Size(492, 1000);
            this.PanelControl1.TabIndex = 56;
            this.PanelControl1.Click += new System.EventHandler(this.appButton_Click);
            // 
            // PanelControl2
            // 
            this.PanelControl2.BackColor = System.Drawing.SystemColors.Control;
            this.PanelControl2.Location = new System.Drawing.Point(507, 125);
            this.PanelControl2.Name = "PanelControl2";
            this.PanelControl2.Size = new System.Drawing.Size(492, 1000);
            this.PanelControl2.TabIndex = 56;
            this.PanelControl2.Click += new System.EventHandler(this.appButton_Click);
            // 
            // PanelControl3
            // 
            this.PanelControl3.BackColor = System.Drawing.SystemColors.Control;
            this.PanelControl3.Location = new System.Drawing.Point(998, 125);
            this.PanelControl3.Name = "PanelControl3";
            this.PanelControl3.Size = new System.Drawing.Size(492, 1000);
            this.PanelControl3.TabIndex = 56;
            this.PanelControl3.Click += new System.EventHandler(this.appButton_Click);
            // 
            // DoubleControl1
            // 
            this.DoubleControl1.BackColor = System.Drawing.SystemColors.Control;
            this.DoubleControl1.Location = new System.Drawing.Point(0, 0);
            this.DoubleControl1.Name = "DoubleControl1";
            this.DoubleControl1.Size = new System.Drawing.Size(742, 1000);
            this.DoubleControl1.TabIndex = 56;
            this.DoubleControl1.Click += new System.EventHandler(this.appButton_Click);
            // 
            // DoubleControl2
            // 
            this.DoubleControl2.BackColor = System.Drawing.SystemColors.Control;
            this.DoubleControl2.Location = new System.Drawing.Point(742, 0);
            this.DoubleControl2.Name = "DoubleControl2";
            this.DoubleControl2.Size = new System.Drawing.Size(742, 1000);
            this.DoubleControl2.TabIndex = 56;
            this.DoubleControl2.Click += new System.EventHandler(this.appButton_Click);
            // 
            // separater1
            // 
            this.separater1.DatabaseKey = "Setup.VerticalLine";
            this.separater1.Location = new System.Drawing.Point(492, 155);
            this.separater1.Name = "separater1";
            this.separater1.Size = new System.Drawing.Size(4, 840);
            this.separater1.TabIndex = 43;
            // 
            // separater2
            // 
            this.separater2.DatabaseKey = "Setup.VerticalLine";
            this.separater2.Location = new System.Drawing.Point(984, 155);
            this.separater2.Name = "separater2";
            this.separater2.Size = new System.Drawing.Size(4, 840);
            this.separater2.TabIndex = 44;
            // 
            // separater3
            // 
            this.separater3.DatabaseKey = "Setup.VerticalLine";
            this.separater3.Location = new System.Drawing.Point(742, 125);
            this.separater3.Name = "separater3";
            this.separater3.Size = new System.Drawing.Size(4, 870);
            this.separater3.TabIndex = 44;
            // 
            // FormKioskThreeUpWithDescriptionMenuXL
            // 
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.PanelControl1);
            this.Controls.Add(this.PanelControl2);
            this.Controls.Add(this.PanelControl3);
            this.Controls.Add(this.separater1);
            this.Controls.Add(this.separater2);
            this.Controls.Add(this.separater3);
            this.Controls.Add(this.DoubleControl1);
            this.Controls.Add(this.DoubleControl2);
            this.MessageTextKey = "FormKioskThreeUpWithDescriptionMenuXL.Message";
            this.Name = "FormKioskThreeUpWithDescriptionMenuXL";
            this.ScreenTitleTextKey = "MainMenuSelectOption.ScreenTitle";
            this.ShowInTaskbar = false;
            this.Text = "FormKioskThreeUpWithDescriptionMenuXL";
            this.Controls.SetChildIndex(this.separater3, 0);
            this.Controls.SetChildIndex(this.separater2, 0);
            this.Controls.SetChildIndex(this.separater1, 0);
            this.Controls.SetChildIndex(this.PanelControl1, 0);
            this.Controls.SetChildIndex(this.PanelControl2, 0);
            this.Controls.SetChildIndex(this.PanelControl3, 0);
            this.Controls.SetChildIndex(this.DoubleControl1, 0);
            this.Controls.SetChildIndex(this.DoubleControl2, 0);
            this.ResumeLayout(false);

		}
		#endregion

        #region Base class interface implementations
        /// <summary>
        /// This function does initialization for the view.
        /// It collects the arguments from the controller and displays them in the view.
        /// </summary>
        public void KioskViewActivated()
        {
            // Calculate the number of apps, and thus number to display
            this.MoreShoppingMode = this.MyController.IsMoreShopping();
            this.MessageTextKey = inString;
            this.MyController.EnteringForm(this._menuName, MoreShoppingMode);
            this.menuItemCount= this.MyController.MenuItemCount;

            HideAllControls();

            MyController.DetermineAppButtonLayout(menuItemCount);
            //
            // Load form
            //
            DisplayMenu();
        }

        void menuButton_Click(object sender, EventArgs e)
		{
			int index = (int)((Control)sender).Tag;
			bool refresh = MyController.MenuButtonPressed(index);
			if (refresh)
			{
                DisplayMenu();
			}
		}

		public override void HandleTimeout()
		{
			if (this.MoreShoppingMode)
			{
				base.HandleTimeout();
				return;
			}
			IKioskTimeoutHandler handler  = this.Controller as IKioskTimeoutHandler;
			if (handler != null)
			{
				handler.HandleTimeout();
			}
		}

		public override void HandlePrevious()
		{
			MyController.PreviousClicked();
		}

		public override bool HandleStartOver()
		{
			MyController.StartOverClicked();
			return true;
		}

        private void DisplayMenu()
        {
            this.MessageTextKey = MyController.MenuInstructionsKey;
            if (MyController.DoubleExists)
            {
                this._appbuttons = new IScreenPanelControlXL[2] {DoubleControl1, DoubleControl2};
                this.separater3.Visible = true;
            }
            else
            {
                this._appbuttons = new IScreenPanelControlXL[3] {PanelControl1, PanelControl2, PanelControl3};
                this.separater1.Visible = true;
                this.separater2.Visible = true;
            }
            for (int i =0; i < menuItemCount; i++)
            {
                SetupAppButton(i);
            }
        }
         

        /// <summary>
        /// Hides All controls for Three up Design 
        /// </summary>

        private void HideAllControls()
		{
            foreach (IScreenPanelControlXL p in _allScreenPanels)
            {
                p.HidePanel();
            }
			foreach (BorderPanel p in _separaters)
			{
				p.Visible = false;
			}

        }

        private void appButton_Click(object sender, EventArgs e)
        {
            int index = (int)((Control)sender).Tag;
            bool refresh = MyController.MenuButtonPressed(index);
            if (refresh)
            {
                DisplayMenu();
            }
        }

        /// <summary>
        /// Fills the panel at the given index with its label, graphic, title and bulleted description lines
        /// </summary>
        private void SetupAppButton(int buttonIndex)
        {
            int lineNumber = 0;
            _descriptionText = new StringBuilder();
            string descriptionLine = _media.GetTextString(MyController.DescriptionDatabaseKey(buttonIndex, lineNumber));
            while (descriptionLine != null && descriptionLine.Length > 0)
            {
                _descriptionText.Append(BULLET_STRING + descriptionLine);
                _descriptionText.Append(Environment.NewLine);
                lineNumber++;
                descriptionLine = _media.GetTextString(MyController.DescriptionDatabaseKey(buttonIndex, lineNumber));
            }

            IScreenPanelControlXL panel = _appbuttons[buttonIndex];
            panel.ShowPanel(MyController.LabelDatabaseKey(buttonIndex),
                            MyController.ButtonDatabaseKey(buttonIndex),
                            MyController.DescriptionTitleDatabaseKey(buttonIndex),
                            _descriptionText.ToString());
            (panel as Control).Tag = buttonIndex;
        }

		#endregion

        #region Properties

        private bool MoreShoppingMode
        {
            get { return _moreShopping; }
            set { _moreShopping = value; }
        }

        public class DummyController: KioskFormController, IController
		{
			public DummyController(Navigator navigator) : base(navigator)
			{
			}

            public void EnteringForm(string menuName, bool moreShoppingMode)
            {
               
            }

            public bool MenuButtonPressed(int index)
            {
                return true;
            }

            /// <summary>
			/// Returns the button label for the requested index
			/// It is the responsibility of the form to make sure the index is valid
			/// </summary>
			public string LabelDatabaseKey(int index)
            {
                return "";
            }


            public string ButtonDatabaseKey(int index)
            {
                return "";
            }

            /// <summary>
			/// Returns the button image for the requested index
			/// Images are 64 by 64 pixels. If ImageDatabaseKey returns null (not blank), then
			/// a blank image is used. If the key has a value, but the value is missing for the
			/// image, then a broken image icon will be displayed.
			/// 
			/// It is the responsibility of the form to make sure the index is valid
			/// </summary>
			public string ImageDatabaseKey(int index)
            {
                return "";
            }
            public string DescriptionTitleDatabaseKey(int index)
            {
                return "";
            }

            public string DescriptionDatabaseKey(int index, int linenumber)
            {
                return "";
            }

			/// <summary>
			/// Returns the total number of available buttons on the form
			/// </summary>
			public int MenuItemCount
			{
				get
				{
					return 0;
				}
			}

			/// <summary>
			/// Called by the form when the Start Over button is clicked
			/// </summary>
			public bool StartOverClicked()
			{
				return true;
			}

            /// <summary>
            /// Called by the form when the Previous button is clicked
            /// </summary>
            public bool PreviousClicked()
            {
                return true;
            }
            /// <summary>
            /// Returns the location of the menu message key to be used for loading the localized value
            /// </summary>
            public string MenuInstructionsKey
            {
                get
                {
                    return "";
                }
            }

            /// <summary>
            /// Returns the current order message. This could be "there are no current orders" or
            /// "your order number xxxx", or null if the menu isn't from the menu system
            /// </summary>
            public string CurrentOrderMessage
            {
                get
                {
                    return "";
                }
            }

			public bool IsMoreShopping()
			{
				return false;
			}

			/// <summary>
			/// Handles calculation of the number of application buttons (singles or doubles) to use based on the number required
			/// by the actual application.
			/// </summary>
			public void DetermineAppButtonLayout (int numApps)
			{
                
			}
			
			public bool DoubleExists
			{
				get { return false; }
				set { }
			}	
		}

		public interface IController
		{
            #region initialization
            
            /// <summary>
            /// Initializes the controller
            /// </summary>
            /// <param name="menuName"></param>
            /// <param name="moreShoppingMode"></param>
            void EnteringForm(string menuName, bool moreShoppingMode);

            /// <summary>
            /// Called by the form when a menu button is clicked
            /// </summary>
            bool MenuButtonPressed(int index);
            #endregion
            #region Properties update display
            /// <summary>
            /// Returns the button label for the requested index
            /// It is the responsibility of the form to make sure the index is valid
            /// </summary>
            string LabelDatabaseKey(int index);


            /// <summary>
            /// Returns the button image for the requested index
            /// Images are 64 by 64 pixels. If ImageDatabaseKey returns null (not blank), then
            /// a blank image is used. If the key has a value, but the value is missing for the
            /// image, then a broken image icon will be displayed.
            /// 
            /// It is the responsibility of the form to make sure the index is valid
            /// </summary>
            string ButtonDatabaseKey(int index);

            string ImageDatabaseKey(int index);

            string DescriptionTitleDatabaseKey(int index);

            string DescriptionDatabaseKey(int index, int linenumber);

            /// <summary>
            /// Returns the total number of available buttons on the form
            /// </summary>
            int MenuItemCount
            {
                get;
            }
            bool DoubleExists
            {
                get;
                set;
            }

            #endregion
            #region Menu Navigation
            /// <summary>
            /// Called by the form when the Start Over button is clicked
            /// </summary>
            bool StartOverClicked();

            /// <summary>
            /// Called by the form when the Previous button is clicked
            /// </summary>
            bool PreviousClicked();
            #endregion
            #region Display Support
            /// <summary>
            /// Returns the location of the menu message key to be used for loading the localized value
            /// </summary>
            string MenuInstructionsKey
            {
                get;
            }

            /// <summary>
            /// Returns the current order message. This could be "there are no current orders" or
            /// "your order number xxxx", or null if the menu isn't from the menu system
            /// </summary>
            string CurrentOrderMessage
            {
                get;
            }

            bool IsMoreShopping();

            /// <summary>
            /// Handles calculation of the number of application buttons (singles, doubles or triples) to use based on the number required
            /// by the actual application.
            /// </summary>
            void DetermineAppButtonLayout(int numApps);
			
            #endregion
        }

        #endregion
    }
}
