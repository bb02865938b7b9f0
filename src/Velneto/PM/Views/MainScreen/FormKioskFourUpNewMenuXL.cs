/*
 * Shows a kiosk menu of up to four choices in a fixed grid of quadrant tiles, and lets a
 * controller decide what each tile shows. The constructor reads a message key and a start menu
 * name from the navigator settings, with a default menu name as fallback, and collects every tile
 * and separator line into arrays. On activation it asks the controller for the shopping mode and
 * item count, hides everything, lets the controller choose a layout, and fills the chosen tiles in
 * index order. Each filled tile is tagged with its index, so a click reports that index back to
 * the controller. Start-over, previous and most timeouts are passed on to the controller.
 */
namespace Velneto.PM.Views.MainScreen
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Velneto.PM.AppObjects;
    using Velneto.PM.Common.Session;
    using Velneto.PM.GUIComponents;
    using Velneto.PM.TaskEndManagement;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Network;
    using Microsoft.ApplicationBlocks.UIProcess;

    public class FormKioskFourUpNewMenuXL : KioskFormBaseXL, IKioskViewTransition
    {
        private System.ComponentModel.Container components;
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        private DoubleScreenQuadrantControlXL DoubleControl1;
        private DoubleScreenQuadrantControlXL DoubleControl2;
        private ScreenQuadrantControlXL QuadControl1;
        private ScreenQuadrantControlXL QuadControl2;
        private ScreenQuadrantControlXL QuadControl3;
        private ScreenQuadrantControlXL QuadControl4;
        /// <summary>
        /// All four separator lines, used only to hide them; _showSeparaters holds the subset shown
        /// for the current layout.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox[] _separaters;
        /// <summary>
        /// Tiles of the current layout, in the order menu item indexes map onto them; DisplayMenu
        /// rebuilds this on every activation.
        /// </summary>
        private IScreenQuadControlXL[] _appbuttons;
        /// <summary>
        /// All six tiles, including the two double-width ones that overlap pairs of single tiles;
        /// HideAllControls walks this.
        /// </summary>
        private IScreenQuadControlXL[] _allScreenQuads;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox[] _showSeparaters;
        /// <summary>
        /// Raw MessageTextKey from the navigator, possibly empty; it is assigned again to
        /// MessageTextKey on every activation.
        /// </summary>
        private string inString;
        /// <summary>
        /// Count reported by the controller; each index from zero to count minus one must have a
        /// slot in the layout array chosen by DisplayMenu.
        /// </summary>
        private int menuItemCount;
        private bool _moreShoppingMode;
        private ViewSettings mViewSettings;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox separater4;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox separater2;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox separater1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox separater3;
        private string _menuName;
        /// <summary>
        /// The as cast yields null when Controller is not of this interface type.
        /// </summary>
        private FormKioskFourUpNewMenu.IController MyController
        {
            get { return Controller as FormKioskFourUpNewMenu.IController; }
        }

        public FormKioskFourUpNewMenuXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            mViewSettings = viewSettings;

            // InitializeComponent must run before the arrays below are built, because it creates
            // the controls they reference.
            InitializeComponent();

            // Create a logger
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormKioskFourUpNew");

            // Look to see if there is a message key defined
            inString = viewSettings.Navigator.GetAttribute("MessageTextKey", "");

            // If a value was defined in our xml navigation file then use it.
            if (inString != null && inString.Length > 0)
            {
                // Override the default / hardcoded value
                MessageTextKey = inString;
            }


            // Picks which menu the controller enters; a missing or empty attribute falls back to
            // the default name.
            _menuName = viewSettings.Navigator.GetAttribute("StartMenu", "");

            if ((_menuName == null) || (_menuName.Length == 0))
            {
                _menuName = "[digi-prints-minutes]";
            }

            // Setup the list of separaters.
            _separaters =
                new Velneto.RetailPlatform.Gui.WinForm.ImageBox[] { separater1, separater2, separater3, separater4 };

            // Create the list of all possible quadrants.
            _allScreenQuads = new IScreenQuadControlXL[]
                              { QuadControl1, QuadControl2, QuadControl3, QuadControl4, DoubleControl1, DoubleControl2 };

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Children are released only on an explicit dispose; each field is nulled, so a second
            // call skips it.
            if (disposing)
            {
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
                if (QuadControl1 != null)
                {
                    QuadControl1.Dispose();
                    QuadControl1 = null;
                }
                if (QuadControl2 != null)
                {
                    QuadControl2.Dispose();
                    QuadControl2 = null;
                }
                if (QuadControl3 != null)
                {
                    QuadControl3.Dispose();
                    QuadControl3 = null;
                }
                if (QuadControl4 != null)
                {
                    QuadControl4.Dispose();
                    QuadControl4 = null;
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The previous key is handled entirely by the controller.
        /// </summary>
        public override void HandlePrevious()
        {
            MyController.PreviousClicked();
        }

        /// <summary>
        /// Handle key press of start over key depending on application
        /// </summary>
        /// <returns>Always return true since the start over was handled.</returns>
        public override bool HandleStartOver()
        {
            MyController.StartOverClicked();
            // return true to let the base class know that the start-over event was handled.
            return true;
        }


        /// <summary>
        /// Handle a tmeout event from the IKioskTimeoutHandler interface.
        /// </summary>
        public override void HandleTimeout()
        {
            // In more-shopping mode the base class handles the timeout; otherwise the controller
            // handles it if it implements IKioskTimeoutHandler, and if not the timeout is ignored
            // here.
            if (this.MoreShoppingMode)
            {
                // MoreShopping is off to the races. Let it take care of things from here-on-in
                base.HandleTimeout();
            }
            else
            {
                IKioskTimeoutHandler timeoutInterface = this.Controller as IKioskTimeoutHandler;

                // See if the Controller implements the interface
                if (timeoutInterface != null)
                {
                    // If so let the controller handle the timeout.
                    timeoutInterface.HandleTimeout();
                }
            }
        }

        // Return the MoreShoppingMode
        private bool MoreShoppingMode
        {
            // Set once per activation from the controller, in KioskViewActivated.
            get { return _moreShoppingMode; }
            set { _moreShoppingMode = value; }
        }
        
        #region Windows Form Designer generated code
        /// <summary>
        /// The four single tiles are 488x389, at (128,110), (867,110), (128,573) and (867,573);
        /// each 1227-wide double tile spans both columns of one row. Every tile's Click goes to
        /// appButton_Click. Because each SetChildIndex call moves a control to the front,
        /// DoubleControl2 ends front-most.
        /// </summary>
        private void InitializeComponent()
        {
            QuadControl4 = new ScreenQuadrantControlXL();
            QuadControl3 = new ScreenQuadrantControlXL();
            QuadControl2 = new ScreenQuadrantControlXL();
            QuadControl1 = new ScreenQuadrantControlXL();
            DoubleControl2 = new DoubleScreenQuadrantControlXL();
            DoubleControl1 = new DoubleScreenQuadrantControlXL();
            separater4 = new ImageBox();
            separater2 = new ImageBox();
            separater1 = new ImageBox();
            separater3 = new ImageBox();
            SuspendLayout();
            //
            // QuadControl4
            //
            QuadControl4.BackColor = SystemColors.Control;
            QuadControl4.IdentifierForControl = "quadControl4";
            QuadControl4.Location = new System.Drawing.Point(867, 573);
            QuadControl4.Name = "QuadControl4";
            QuadControl4.Size = new System.Drawing.Size(488, 389);
            QuadControl4.StaticContentControl = true;
            QuadControl4.TabIndex = 54;
            QuadControl4.Click += appButton_Click;
            //
            // QuadControl3
            //
            QuadControl3.BackColor = SystemColors.Control;
            QuadControl3.IdentifierForControl = "quadControl3";
            QuadControl3.Location = new System.Drawing.Point(128, 573);
            QuadControl3.Name = "QuadControl3";
            QuadControl3.Size = new System.Drawing.Size(488, 389);
            QuadControl3.StaticContentControl = true;
            QuadControl3.TabIndex = 53;
            QuadControl3.Click += appButton_Click;
            //
            // QuadControl2
            //
            QuadControl2.BackColor = SystemColors.Control;
            QuadControl2.IdentifierForControl = "quadContol2";
            QuadControl2.Location = new System.Drawing.Point(867, 110);
            QuadControl2.Name = "QuadControl2";
            QuadControl2.Size = new System.Drawing.Size(488, 389);
            QuadControl2.StaticContentControl = true;
            QuadControl2.TabIndex = 52;
            QuadControl2.Click += appButton_Click;
            //
            // QuadControl1
            //
            QuadControl1.BackColor = SystemColors.Control;
            QuadControl1.IdentifierForControl = "quadControl1";
            QuadControl1.Location = new System.Drawing.Point(128, 110);
            QuadControl1.Name = "QuadControl1";
            QuadControl1.Size = new System.Drawing.Size(488, 389);
            QuadControl1.StaticContentControl = true;
            QuadControl1.TabIndex = 51;
            QuadControl1.Click += appButton_Click;
            //
            // DoubleControl2
            //
            DoubleControl2.BackColor = SystemColors.Control;
            DoubleControl2.IdentifierForControl = "applicationButton1";
            DoubleControl2.Location = new System.Drawing.Point(128, 573);
            DoubleControl2.Name = "DoubleControl2";
            DoubleControl2.Size = new System.Drawing.Size(1227, 379);
            DoubleControl2.StaticContentControl = true;
            DoubleControl2.TabIndex = 62;
            DoubleControl2.Click += appButton_Click;
            //
            // DoubleControl1
            //
            DoubleControl1.BackColor = SystemColors.Control;
            DoubleControl1.IdentifierForControl = "applicationButton1";
            DoubleControl1.Location = new System.Drawing.Point(128, 110);
            DoubleControl1.Name = "DoubleControl1";
            DoubleControl1.Size = new System.Drawing.Size(1227, 379);
            DoubleControl1.StaticContentControl = true;
            DoubleControl1.TabIndex = 61;
            DoubleControl1.Click += appButton_Click;
            //
            // separater4
            //
            this.separater4.DatabaseKey = "Setup.VerticalLine";
            this.separater4.IdentifierForControl = "Setup.VerticalLine";

            this.separater4.Location = new System.Drawing.Point(739, 106);
            this.separater4.Name = "separater4";
            this.separater4.Size = new System.Drawing.Size(3, 411);
            this.separater4.StaticContentControl = false;
            this.separater4.TabIndex = 63;

            //
            // separater2
            //
            this.separater2.DatabaseKey = "Setup.HorizontalLine";
            this.separater2.IdentifierForControl = "Setup.HorizontalLine";

            this.separater2.Location = new System.Drawing.Point(739, 533);
            this.separater2.Name = "separater2";
            this.separater2.Size = new System.Drawing.Size(668, 3);
            this.separater2.StaticContentControl = false;
            this.separater2.TabIndex = 64;

            //
            // separater1
            //
            this.separater1.DatabaseKey = "Setup.HorizontalLine";
            this.separater1.IdentifierForControl = "Setup.HorizontalLine";

            this.separater1.Location = new System.Drawing.Point(74, 533);
            this.separater1.Name = "separater1";
            this.separater1.Size = new System.Drawing.Size(668, 3);
            this.separater1.StaticContentControl = false;
            this.separater1.TabIndex = 65;

            //
            // separater3
            //
            this.separater3.DatabaseKey = "Setup.VerticalLine";
            this.separater3.IdentifierForControl = "Setup.VerticalLine";

            this.separater3.Location = new System.Drawing.Point(739, 554);
            this.separater3.Name = "separater3";
            this.separater3.Size = new System.Drawing.Size(3, 411);
            this.separater3.StaticContentControl = false;
            this.separater3.TabIndex = 66;

            //
            // FormKioskFourUpNewMenuXL
            //
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ClientSize = new System.Drawing.Size(1920, 1080);
            Controls.Add(DoubleControl2);
            Controls.Add(DoubleControl1);
            Controls.Add(QuadControl4);
            Controls.Add(QuadControl3);
            Controls.Add(QuadControl2);
            Controls.Add(QuadControl1);
            Controls.Add(separater3);
            Controls.Add(separater1);
            Controls.Add(separater2);
            Controls.Add(separater4);
            MessageTextKey = "FormKioskTwoUpWithDescriptonMenu.Message";
            Name = "FormKioskFourUpNewMenuXL";
            ScreenTitleTextKey = "FormKioskFourUpNewMenuXL.ScreenTitle";
            ShowInTaskbar = false;
            Text = "FormKioskFourUpNewMenu";
            Controls.SetChildIndex(separater4, 0);
            Controls.SetChildIndex(separater2, 0);
            Controls.SetChildIndex(separater1, 0);
            Controls.SetChildIndex(separater3, 0);
            Controls.SetChildIndex(QuadControl1, 0);
            Controls.SetChildIndex(QuadControl2, 0);
            Controls.SetChildIndex(QuadControl3, 0);
            Controls.SetChildIndex(QuadControl4, 0);
            Controls.SetChildIndex(DoubleControl1, 0);
            Controls.SetChildIndex(DoubleControl2, 0);
            ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Controller calls this method when we enter this view/form
        /// </summary>
        public void KioskViewActivated()
        {
            // The mode is read first because EnteringForm receives it; the item count is read only
            // after EnteringForm has been given the menu and mode.
            MoreShoppingMode = MyController.IsMoreShopping();
            MessageTextKey = inString;
            MyController.EnteringForm(_menuName, MoreShoppingMode);

            menuItemCount = MyController.MenuItemCount;

            // Hiding everything first clears tiles and lines left visible by a previous activation
            // with a different layout.
            HideAllControls();

            // The controller's layout decision is read back through DoubleExists and SingleExists
            // in DisplayMenu.
            MyController.DetermineAppButtonLayout(menuItemCount);



            DisplayMenu();
        }
        private void DisplayMenu()
        {
            MessageTextKey = MyController.MenuInstructionsKey;

            // There are three layouts. With no double there are four single tiles. With a double
            // and a single, the top double is followed by the two bottom singles; for example,
            // with count 3, index 0 goes to DoubleControl1, 1 to QuadControl3 and 2 to
            // QuadControl4, and the top vertical line separater4 is left hidden. Otherwise there
            // are two doubles and only the two horizontal lines.
            if (!MyController.DoubleExists)
            {
                _appbuttons = new IScreenQuadControlXL[] { QuadControl1, QuadControl2, QuadControl3, QuadControl4 };
                _showSeparaters =
                  new Velneto.RetailPlatform.Gui.WinForm.ImageBox[] { separater1, separater2, separater3, separater4 };
            }
            else if (MyController.DoubleExists && MyController.SingleExists)
            {
                _appbuttons = new IScreenQuadControlXL[] { DoubleControl1, QuadControl3, QuadControl4 };
                _showSeparaters =
                  new Velneto.RetailPlatform.Gui.WinForm.ImageBox[] { separater1, separater2, separater3 };
            }
            else
            {
                _appbuttons = new IScreenQuadControlXL[] { DoubleControl1, DoubleControl2 };
                _showSeparaters =
                  new Velneto.RetailPlatform.Gui.WinForm.ImageBox[] { separater1, separater2 };
            }

            // Slot i gets menu item i; slots at or beyond the count stay hidden.
            for (int i = 0; i < menuItemCount; i++)
            {
                SetupAppButton(i);
            }

            // Which lines are shown depends only on the layout, not on how many items were filled.
            foreach (Velneto.RetailPlatform.Gui.WinForm.ImageBox imgBox in _showSeparaters)
            {
                imgBox.Visible = true;
            }
        }

        private void HideAllControls()
        {
            foreach (IScreenQuadControlXL quadControl in _allScreenQuads)
            {
                quadControl.HideQuadrant();
            }

            // Hide all of the separator lines
            foreach (Velneto.RetailPlatform.Gui.WinForm.ImageBox box in _separaters)
            {
                box.Visible = false;
            }
        }

        private void appButton_Click(object sender, System.EventArgs e)
        {
            // Tag holds the slot index set by SetupAppButton; the cast unboxes it back to an int.
            int appButtonPressed = (int)(((Control)sender).Tag);

            MyController.MenuButtonPressed(appButtonPressed);
        }

        private void SetupAppButton(int buttonIndex)
        {
            // Arguments are label, graphic, animation, text and text-detail keys for the same
            // index. The Tag assignment must follow ShowQuadrant, because ShowQuadrant sets Tag to
            // the button key and the click handler needs the index.
            _appbuttons[buttonIndex].ShowQuadrant(MyController.LabelDatabaseKey(buttonIndex),
                                                  MyController.ButtonDatabaseKey(buttonIndex),
                                                  MyController.AnimationDatabaseKey(buttonIndex),
                                                  MyController.MTextDatabaseKey(buttonIndex),
                                                  MyController.MTextDetailDatabaseKey(buttonIndex));
            (this._appbuttons[buttonIndex] as Control).Tag = buttonIndex;
        }
    }
}
