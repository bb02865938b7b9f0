using System;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Setup.MainMenuOptionsXL
{
    /// <summary>
    /// Setup main menu options view.
    /// </summary>
    public partial class FormSetupMainMenuOptionsXL : SetupKioskFormBaseXL, IKioskActionSettings, IKioskViewTransition
    {
        #region Private data
        
        
        /// <summary>
        /// Default main menu views.
        /// </summary>
        public enum DefaultMainMenuView
        {
            /// <summary>
            /// Original main menu
            /// </summary>
            KPKMAIN_MENU,
            /// <summary>
            /// Main Menu with More Options tab menu
            /// </summary>
            MOREOPT_MENU,
            /// <summary>
            /// Main Menu with More Options button menu
            /// </summary>
            MOREOPTBTN_MENU,
            /// <summary>
            /// Main Menu with Touch Here View menu
            /// </summary>
            TOUCHHEREOPT_MENU
        }

        /// <summary>
        /// Controller's interface for the view.
        /// </summary>
        public interface IController
        {
            /// <summary>
            /// Default main menu view.
            /// </summary>
            DefaultMainMenuView DefaultView { get; set; }
            /// <summary>
            /// Are settings changed?
            /// </summary>
            bool SettingsChanged { get; }
            /// <summary>
                    /// Save settings.
                    /// </summary>
            void SaveSettings();
            /// <summary>
            /// Called when entering the view.
            /// </summary>
            void EnteringForm();
            /// <summary>
            /// Called when leaving the view.
            /// </summary>
            void LeavingForm();
        }

        /// <summary>
        /// Button array to support the radio group.
        /// </summary>
        private ImageToggleButton[] _viewToggles;

        /// <summary>
        /// Radio group to control the main menu view toggles.
        /// </summary>
        private RadioGroup _defaultViews;

        #endregion
        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="FormSetupMainMenuOptionsXL"/> class.
        /// </summary>
        /// <param name="viewSettings">View settings.</param>
        public FormSetupMainMenuOptionsXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            this.BorderPanelVisible = false;

            // Form controls.
            _viewToggles = new ImageToggleButton[] { OriginalKpkMainOptBtn, MoreOptTabMenuOptBtn, MoreOptBtnMenuOptBtn, TouchHereMenuOptBtn };
            _defaultViews = new RadioGroup(_viewToggles);
            _defaultViews.SelectionChanged += new EventHandler(defaultViews_SelectionChanged);
        }

        #endregion
        #region Propertie
        /// <summary>
        /// Get controller
        /// </summary>
        private IController MyController
        {
            get { return Controller as IController; }
        }
        #endregion
        #region IKioskActionSettings Members
        /// <summary>
        /// In most cases, this needs to be true, since the point of the form is 
        /// to get the user to be able to enter data and then confirm it.
        /// </summary>
        public bool ActionVisible
        {
            get { return true; }
        }

        /// <summary>
        /// Graphic key of the action button.
        /// </summary>
        public String ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        /// <summary>
        /// Text key of the action button.
        /// </summary>
        public String ActionTextKey
        {
            get { return "Navigate.Save"; }
        }
        #endregion
        #region IKioskViewTransition Members
        /// <summary>
        /// Called when the view is activated.
        /// </summary>
        public void KioskViewActivated()
        {
            MyController.EnteringForm();

            InitializeControls();
        }
        #endregion
        #region Public methods


        /// <summary>
        /// User touched the Save button.
        /// </summary>
        public override void HandleAction()
        {
            MyController.SaveSettings();
            MyController.LeavingForm();
            base.HandleAction();
        }

        /// <summary>
        /// Whether to ask for the verify dialog.
        /// </summary>
        /// <returns>True if the settings were changed.</returns>
        protected override bool PromptForVerify()
        {
            return MyController.SettingsChanged;
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Initialize the controls from the controller.
        /// </summary>
        private void InitializeControls()
        {
            switch (MyController.DefaultView)
            {
                case DefaultMainMenuView.MOREOPT_MENU:
                    OriginalKpkMainOptBtn.Checked = false;
                    MoreOptTabMenuOptBtn.Checked = true;
                    MoreOptBtnMenuOptBtn.Checked = false;
                    TouchHereMenuOptBtn.Checked = false;
                    break;
                case DefaultMainMenuView.MOREOPTBTN_MENU:
                    OriginalKpkMainOptBtn.Checked = false;
                    MoreOptTabMenuOptBtn.Checked = false;
                    MoreOptBtnMenuOptBtn.Checked = true;
                    TouchHereMenuOptBtn.Checked = false;
                    break;
                case DefaultMainMenuView.TOUCHHEREOPT_MENU:
                    OriginalKpkMainOptBtn.Checked = false;
                    MoreOptTabMenuOptBtn.Checked = false;
                    MoreOptBtnMenuOptBtn.Checked = false;
                    TouchHereMenuOptBtn.Checked = true;
                    break;
                default:
                    OriginalKpkMainOptBtn.Checked = true;
                    MoreOptTabMenuOptBtn.Checked = false;
                    MoreOptBtnMenuOptBtn.Checked = false;
                    TouchHereMenuOptBtn.Checked = false;
                    break;

            }

            _defaultViews.AlwaysOneChecked = true;
            _defaultViews.Initialize();
        }

        /// <summary>
        /// Tell controller we've change the selection
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments.</param>
        private void defaultViews_SelectionChanged(object sender, EventArgs e)
        {
            if (_defaultViews.CheckedButtonIndex >= 0)
            {
                switch (_defaultViews.CheckedButtonIndex)
                {
                    case (int)DefaultMainMenuView.MOREOPT_MENU:
                        MyController.DefaultView = DefaultMainMenuView.MOREOPT_MENU;
                        break;
                    case (int)DefaultMainMenuView.MOREOPTBTN_MENU:
                        MyController.DefaultView = DefaultMainMenuView.MOREOPTBTN_MENU;
                        break;
                    case (int)DefaultMainMenuView.TOUCHHEREOPT_MENU:
                        MyController.DefaultView = DefaultMainMenuView.TOUCHHEREOPT_MENU;
                        break;
                    default:
                        MyController.DefaultView = DefaultMainMenuView.KPKMAIN_MENU;
                        break;
                }
            }
        }

        /// <summary>
        /// Dispose 
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _defaultViews.SelectionChanged -= new EventHandler(defaultViews_SelectionChanged);

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion
       
    }
}
