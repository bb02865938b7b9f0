/*
 * Builds the header band at the top of the XL container and keeps its layout in step with which
 * buttons are shown. The fixed buttons and any number of custom buttons, keyed by ID, all come
 * from NewButton. Clicks go through Run to Action properties or to the customActions table, which
 * are read only when the click happens. The shownButtons list, not Visible, records which buttons
 * are shown. LayoutButtons reads that list and places the buttons again on every resize, show,
 * hide or clear.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// The band across the top of the XL container: Velneto logo, branding graphic, screen title, the views' custom
    /// buttons, and the Tips, shopping cart and Start Over (home) buttons. Each button runs the action it is given.
    /// </summary>
    [CLSCompliant(false)]
    public class ContainerHeader : UserControl
    {
        /// <summary>
        /// Every button slot has this width. The logo and branding take the first two slots from
        /// the left, so the title never starts before 320.
        /// </summary>
        private const int ButtonWidth = 160;

        private readonly ImageButton logoButton;
        private readonly ImageButton brandingImage;
        private readonly TransparentLabel screenTitle;
        private readonly ImageButton tipsButton;
        private readonly ImageButton shoppingCartButton;
        private readonly ImageButton homeButton;
        /// <summary>
        /// Custom buttons are keyed by the caller's ID. Their click actions are held in
        /// customActions, so a new action can replace the old one without adding a second click
        /// handler.
        /// </summary>
        private readonly Dictionary<string, ImageButton> customButtons = new Dictionary<string, ImageButton>();
        private readonly Dictionary<string, Action> customActions = new Dictionary<string, Action>();
        /// <summary>
        /// This list is the record of which buttons are shown. LayoutButtons and the *Visible
        /// getters read it because a control's Visible reads false until its form shows.
        /// </summary>
        private readonly List<Control> shownButtons = new List<Control>();
        private string screenTitleDatabaseKey;

        public ContainerHeader()
        {
            logoButton = NewButton("logoButton");
            brandingImage = NewButton("brandingImage");
            // The branding button gets no click handler and is disabled, so it serves only as a
            // picture.
            brandingImage.Enabled = false;
            screenTitle = new TransparentLabel();
            screenTitle.Name = "screenTitle";
            screenTitle.TextAlign = ContentAlignment.MiddleCenter;
            screenTitle.TextFontCategory = TextCategory.ContainerButtonNav;
            tipsButton = NewButton("tipsButton");
            shoppingCartButton = NewButton("shoppingCartButton");
            homeButton = NewButton("homeButton");

            // The handlers read the action properties only when clicked, so callers may set or
            // replace them at any time after construction. An unset (null) action makes the click
            // do nothing.
            logoButton.Click += delegate { Run(VelnetoLogoClickedAction); };
            tipsButton.Click += delegate { Run(TipsButtonAction); };
            shoppingCartButton.Click += delegate { Run(ShoppingCartButtonAction); };
            homeButton.Click += delegate { Run(HomeButtonAction); };

            Controls.Add(logoButton);
            Controls.Add(brandingImage);
            Controls.Add(screenTitle);
            Controls.Add(tipsButton);
            Controls.Add(shoppingCartButton);
            Controls.Add(homeButton);
        }

        /// <summary>
        /// Gives every header button, custom ones included, the same audio and font categories.
        /// </summary>
        private static ImageButton NewButton(string name)
        {
            ImageButton button = new ImageButton();
            button.Name = name;
            button.AudioCategory = AudioCategory.Narration;
            button.FontCategory = TextCategory.ContainerButtonNav;
            button.TextFontCategory = TextCategory.ContainerButtonNav;
            button.StaticContentControl = true;
            return button;
        }

        private static void Run(Action action)
        {
            if (action != null)
                action();
        }

        #region Logo and branding

        public string VelnetoLogoDatabaseKey
        {
            get { return logoButton.DatabaseKey; }
            set { logoButton.DatabaseKey = value; }
        }

        public Action VelnetoLogoClickedAction { get; set; }

        public string BrandingDatabaseKey
        {
            get { return brandingImage.DatabaseKey; }
            set { brandingImage.DatabaseKey = value; }
        }

        #endregion

        #region Screen title

        /// <summary>
        /// Media key of the title; an empty key leaves the title to ScreenTitleText (or the parent's text).
        /// </summary>
        public string ScreenTitleDatabaseKey
        {
            get { return screenTitleDatabaseKey; }
            set
            {
                screenTitleDatabaseKey = value;
                // An empty key is passed on as null so that the label falls back to
                // ScreenTitleText or the parent's text.
                screenTitle.TextDatabaseKey = string.IsNullOrEmpty(value) ? null : value;
            }
        }

        public string ScreenTitleText
        {
            get { return screenTitle.Text; }
            set { screenTitle.Text = value; }
        }

        public bool ScreenTitleUseParentText
        {
            get { return screenTitle.TextUseParentText; }
            set { screenTitle.TextUseParentText = value; }
        }

        #endregion

        #region Home (Start Over) button

        public Action HomeButtonAction { get; set; }

        public bool HomeButtonEnabled
        {
            get { return homeButton.Enabled; }
            set { homeButton.Enabled = value; }
        }

        public bool HomeButtonVisible
        {
            // Reads shownButtons rather than homeButton.Visible, so the answer is right even
            // before the form is shown.
            get { return shownButtons.Contains(homeButton); }
            set { ShowButton(homeButton, value); }
        }

        public string HomeButtonTextKey
        {
            get { return homeButton.TextDatabaseKey; }
            set { homeButton.TextDatabaseKey = value; }
        }

        #endregion

        #region Tips button

        public Action TipsButtonAction { get; set; }

        public bool TipsButtonEnabled
        {
            get { return tipsButton.Enabled; }
            set { tipsButton.Enabled = value; }
        }

        public bool TipsButtonVisible
        {
            get { return shownButtons.Contains(tipsButton); }
            set { ShowButton(tipsButton, value); }
        }

        public string TipsButtonTextKey
        {
            get { return tipsButton.TextDatabaseKey; }
            set { tipsButton.TextDatabaseKey = value; }
        }

        #endregion

        #region Shopping cart button

        public Action ShoppingCartButtonAction { get; set; }

        public bool ShoppingCartButtonEnabled
        {
            get { return shoppingCartButton.Enabled; }
            set { shoppingCartButton.Enabled = value; }
        }

        public bool ShoppingCartButtonVisible
        {
            get { return shownButtons.Contains(shoppingCartButton); }
            set { ShowButton(shoppingCartButton, value); }
        }

        public string ShoppingCartButtonText
        {
            get { return shoppingCartButton.Text; }
            set { shoppingCartButton.Text = value; }
        }

        public string ShoppingCartButtonTextKey
        {
            get { return shoppingCartButton.TextDatabaseKey; }
            set { shoppingCartButton.TextDatabaseKey = value; }
        }

        #endregion

        /// <summary>
        /// Whether the order management (queue manager) button shows while the kiosk is idle.
        /// </summary>
        public bool OrderManagementVisibleWhenIdle { get; set; }

        #region Custom buttons

        /// <summary>
        /// Shows (creating it if needed) the custom button <paramref name="id"/>.
        /// </summary>
        public void SetCustomButton(string id, string buttonDatabaseKey, string textDatabaseKey, Action clickAction, bool enabled, bool visible)
        {
            ImageButton button;
            // The first call for an ID creates the button and adds it to the header. Later calls
            // with the same ID reuse it and only update its settings.
            if (!customButtons.TryGetValue(id, out button))
            {
                button = NewButton("custom_" + id);
                string buttonId = id;
                // The handler looks up the action by ID at click time, so the action given by the
                // latest SetCustomButton call is the one that runs.
                button.Click += delegate
                {
                    Action action;
                    if (customActions.TryGetValue(buttonId, out action))
                        Run(action);
                };
                customButtons.Add(id, button);
                Controls.Add(button);
            }
            // The indexer overwrites any earlier action for this ID. A null clickAction leaves the
            // button shown but doing nothing when clicked.
            customActions[id] = clickAction;
            button.DatabaseKey = buttonDatabaseKey;
            button.TextDatabaseKey = textDatabaseKey;
            button.Enabled = enabled;
            ShowButton(button, visible);
        }

        /// <summary>
        /// Removes every custom button.
        /// </summary>
        public void ClearCustomButtons()
        {
            ClearCustomButtons(new List<string>());
        }

        /// <summary>
        /// Removes the custom buttons whose ID is not in <paramref name="keepIds"/>.
        /// </summary>
        public void ClearCustomButtons(List<string> keepIds)
        {
            // Enumerates a copy of the keys, because removing entries from customButtons while
            // enumerating it directly would throw.
            foreach (string id in new List<string>(customButtons.Keys))
            {
                if (keepIds.Contains(id))
                    continue;
                ImageButton button = customButtons[id];
                customButtons.Remove(id);
                customActions.Remove(id);
                shownButtons.Remove(button);
                Controls.Remove(button);
                // The button has just left Controls and both tables, so nothing else holds it and
                // it is disposed here.
                button.Dispose();
            }
            // Lays the header out again so that the remaining buttons close up from the right edge
            // and the title widens.
            LayoutButtons();
        }

        public void DisableAllCustomButtons()
        {
            // Only greys the buttons out. They stay in shownButtons and keep their places, so the
            // layout does not change.
            foreach (ImageButton button in customButtons.Values)
                button.Enabled = false;
        }

        #endregion

        /// <summary>
        /// Shows or hides a button and lays the header out again (Visible alone reads false until the form shows).
        /// </summary>
        private void ShowButton(Control button, bool visible)
        {
            button.Visible = visible;
            // Removing the button before adding it keeps it in the list at most once, even when it
            // is shown twice in a row.
            shownButtons.Remove(button);
            if (visible)
                shownButtons.Add(button);
            LayoutButtons();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutButtons();
        }

        /// <summary>
        /// Logo and branding on the left; from the right: home, cart, tips, then the custom buttons; the title between.
        /// </summary>
        private void LayoutButtons()
        {
            // Worked example with Width 1366 and home, cart, tips and one custom button shown. The
            // right edge steps 1366 → 1206 → 1046 → 886 → 726, so the title spans from 320 to 726
            // and is 406 wide.
            int height = Height;
            logoButton.Bounds = new Rectangle(0, 0, ButtonWidth, height);
            brandingImage.Bounds = new Rectangle(ButtonWidth, 0, ButtonWidth, height);

            int right = Width;
            // The fixed buttons are placed first, so home is always rightmost, then the cart, then
            // tips. Hidden ones are skipped and leave no gap.
            foreach (ImageButton button in new ImageButton[] { homeButton, shoppingCartButton, tipsButton })
            {
                if (!shownButtons.Contains(button))
                    continue;
                right -= ButtonWidth;
                button.Bounds = new Rectangle(right, 0, ButtonWidth, height);
            }
            // Shown custom buttons continue leftward from where the fixed buttons end.
            foreach (ImageButton button in customButtons.Values)
            {
                if (!shownButtons.Contains(button))
                    continue;
                right -= ButtonWidth;
                button.Bounds = new Rectangle(right, 0, ButtonWidth, height);
            }

            // The title starts just after the logo and branding slots.
            int left = 2 * ButtonWidth;
            // If the buttons reach past x = 320, right - left would be negative. The title's width
            // is then held at zero while those buttons overlap the left slots.
            screenTitle.Bounds = new Rectangle(left, 0, Math.Max(0, right - left), height);
        }
    }
}
