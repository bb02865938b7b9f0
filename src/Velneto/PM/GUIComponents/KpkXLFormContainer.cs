/*
 * Hosts kiosk views in a 1920x1080 black window and supplies the navigation controls the base
 * container drives through its NavGui overrides: a header strip, an action button and a previous
 * button. NavGuiCreateNavigationGui builds those controls, and the NavGui property setters then
 * map visibility, label keys and click handlers onto them. ConfigureContainerGuiElements asks the
 * active view which optional interfaces it implements (screen info, custom buttons, cart info,
 * logo action) and sets up the header from the answers. Cart text is kept current by subscribing
 * to the session pricing helper's Refreshed event on activation and on language change, and
 * unsubscribing on dispose. Key-up handling offers F12 and F8 diagnostics when configuration
 * allows them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using System.IO;
using System.Runtime.InteropServices;

namespace Velneto.PM.GUIComponents
{
    [System.CLSCompliant(false)]
    public class KpkXLFormContainer : Microsoft.ApplicationBlocks.UIProcess.KioskFormContainer, IKpkFormContainer
    {
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton actionButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton previousButton;
        private ContainerHeader containerHeader;
        /// <summary>
        /// Holds the handler currently attached to previousButton so the next assignment can detach
        /// it first; without it, handlers would pile up and one click would run each of them.
        /// </summary>
        private EventHandler _PreviousEvent;
        /// <summary>
        /// Same role as _PreviousEvent, for actionButton.
        /// </summary>
        private EventHandler _ActionEvent;

        public KpkXLFormContainer()
        {
            InitializeComponent();
            // Lets the form see key events before the focused child control does, which the F12
            // and F8 diagnostics in OnKeyUp rely on.
            KeyPreview = true;
        }

        public KpkXLFormContainer(ViewSettings[] viewSettings, Navigator navigator)
            : base(viewSettings, navigator)
        {
            InitializeComponent();
            // Same key preview as the default constructor, so both construction paths get the
            // diagnostics.
            KeyPreview = true;
        }

       #region Protected interface members

        /// <summary>
        /// When disposing, tears down the navigation controls and unsubscribes from the pricing
        /// helper; a live Refreshed subscription keeps this container reachable from the session's
        /// helper and would route updates to a disposed form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                NavGuiDispose();

                DetachFromPricingHelper();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every control field stays null until this runs, so the NavGui setters, NavGuiInvalidate
        /// and NavGuiDispose depend on it having been called first.
        /// </summary>
        protected override void NavGuiCreateNavigationGui()
        {
            // Create all the UI elements
            containerHeader = new ContainerHeader();
            actionButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            actionButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Narration;

            previousButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            previousButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Narration;

            // Container header
            containerHeader.BackColor = System.Drawing.Color.Black;
            containerHeader.BrandingDatabaseKey = "Branding.Graphic";
            containerHeader.HomeButtonEnabled = true;
            containerHeader.HomeButtonTextKey = "ICE_BTN_STARTOVER";
            containerHeader.HomeButtonVisible = true;
            containerHeader.VelnetoLogoDatabaseKey = "KioskFormBase.VelnetoLogo";
            containerHeader.Location = new System.Drawing.Point(0, 0);
            containerHeader.Name = "containerHeader";
            containerHeader.OrderManagementVisibleWhenIdle = true;
            containerHeader.ScreenTitleDatabaseKey = null;
            containerHeader.ScreenTitleText = "transparentLabel1";
            containerHeader.ScreenTitleUseParentText = true;
            containerHeader.ShoppingCartButtonEnabled = true;
            containerHeader.ShoppingCartButtonText = "Empty";
            containerHeader.ShoppingCartButtonTextKey = null;
            containerHeader.ShoppingCartButtonVisible = true;
            // The header spans the full 1920 px width and is 90 px tall; the buttons at y=100 sit
            // 10 px below it.
            containerHeader.Size = new System.Drawing.Size(1920, 90);
            containerHeader.TabIndex = 9;
            containerHeader.TipsButtonEnabled = true;
            containerHeader.TipsButtonTextKey = "Navigate.Tips";
            containerHeader.TipsButtonVisible = true;

            // Action button
            actionButton.DatabaseKey = "Navigate.Action.Done";
            actionButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ContainerButtonNav;
            actionButton.Hilighted = false;
            actionButton.IdentifierForControl = null;
            // At x=1700 with width 203 the right edge lands at 1903, 17 px in from the screen
            // edge; the previous button at 1497+203=1700 ends exactly where this one starts.
            actionButton.Location = new System.Drawing.Point(1700, 100);
            actionButton.Name = "actionButton";
            actionButton.SecureLogging = false;
            actionButton.Size = new System.Drawing.Size(203, 62);
            actionButton.StaticContentControl = true;
            actionButton.TabIndex = 10;
            actionButton.Text = "actionButton";
            actionButton.TextAlignLocked = false;
            actionButton.TextColorKey = "Container.ActionButton";
            actionButton.TextDatabaseKey = "Common.Done";
            actionButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ContainerButtonNav;
            actionButton.TextMargin = 0;
            actionButton.TextOpacity = 255;
            actionButton.TextTrimming = System.Drawing.StringTrimming.Word;
            actionButton.TextUseParentText = false;
            actionButton.Trimming = System.Drawing.StringTrimming.Word;
            actionButton.UseVisualStyleBackColor = true;

            // Previous button
            previousButton.DatabaseKey = "Navigate.Previous";
            previousButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ContainerButtonNav;
            previousButton.Hilighted = false;
            previousButton.IdentifierForControl = null;
            previousButton.Location = new System.Drawing.Point(1497, 100);
            previousButton.Name = "previousButton";
            previousButton.SecureLogging = false;
            previousButton.Size = new System.Drawing.Size(203, 62);
            previousButton.StaticContentControl = true;
            previousButton.TabIndex = 11;
            previousButton.Text = "leftButton";
            previousButton.TextAlignLocked = false;
            previousButton.TextColorKey = "Container.PreviousButton";
            previousButton.TextDatabaseKey = "Common.Previous";
            previousButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ContainerButtonNav;
            previousButton.TextMargin = 0;
            previousButton.TextOpacity = 255;
            previousButton.TextTrimming = System.Drawing.StringTrimming.Word;
            previousButton.TextUseParentText = false;
            previousButton.Trimming = System.Drawing.StringTrimming.Word;
            previousButton.UseVisualStyleBackColor = true;

            Controls.Add(previousButton);
            Controls.Add(actionButton);
            Controls.Add(containerHeader);
            // Configure contained view/UI order (leftmost on top)
            Controls.SetChildIndex(containerHeader, 0);
            Controls.SetChildIndex(actionButton, 0);
            Controls.SetChildIndex(previousButton, 0);
        }

        protected override void NavGuiInvalidate()
        {
            // Backgrounds are refreshed before Invalidate so that the repaint it queues draws over
            // the current background.
            actionButton.RefreshBackground();
            previousButton.RefreshBackground();
            actionButton.Invalidate();
            previousButton.Invalidate();
            containerHeader.Invalidate(true);
        }

        protected override bool NavGuiActionVisible
        {
            set { actionButton.Visible = value; }
        }

        protected override string NavGuiActionLabelKey
        {
            set { actionButton.TextDatabaseKey = value; }
        }

        protected override string NavGuiActionGraphicKey
        {
            set
            {
            }
        }

        protected override bool NavGuiStartOverVisible
        {
            // Start-over visibility only enables or disables the header home button; the home
            // button itself stays visible.
            set { containerHeader.HomeButtonEnabled = value; }
        }

        protected override bool NavGuiPreviousVisible
        {
            set { previousButton.Visible = value; }
        }

        protected override string NavGuiStartOverLabelKey
        {
            set
            {
            }
        }

        protected override string NavGuiStartOverGraphicKey
        {
            set
            {
            }
        }

        protected override string NavGuiPreviousLabelKey
        {
            set
            {
                // A null key falls back to "ICE_BTN_PREVIOUS", so the previous button always has a
                // text key.
                if(value != null)
                    previousButton.TextDatabaseKey = value;
                else
                    previousButton.TextDatabaseKey = "ICE_BTN_PREVIOUS";
            }
        }

        protected override string NavGuiPreviousGraphicKey
        {
            set
            {
            }
        }

        protected override bool NavGuiActionEnabled
        {
            set { actionButton.Enabled = value; }
        }

        protected override bool NavGuiVisible
        {
            // Setting true shows both buttons and re-enables the home button, but it does not
            // re-enable the custom, cart or tips buttons that setting false turned off;
            // ConfigureContainerGuiElements restores those, which HideBackgroundImageBox calls
            // right after.
            set
            {
                actionButton.Visible = value;
                previousButton.Visible = value;
                containerHeader.HomeButtonEnabled = value;

                if (!value)
                {
                    containerHeader.DisableAllCustomButtons();
                    containerHeader.ShoppingCartButtonEnabled = false;
                    containerHeader.TipsButtonEnabled = false;
                }
            }
        }

        protected override void NavGuiDispose()
        {
            actionButton.Dispose();
            previousButton.Dispose();
            containerHeader.Dispose();
        }

        protected override EventHandler NavGuiPreviousClickHandler
        {
            set
            {
                // Detaches the earlier handler before storing the new one, so exactly one handler
                // is attached at a time.
                if (_PreviousEvent != null)
                    previousButton.Click -= _PreviousEvent;
                _PreviousEvent = value;
                previousButton.Click += _PreviousEvent;
            }
        }

        protected override EventHandler NavGuiStartOverClickHandler
        {
            // Wraps the handler in a parameterless action calling it with this as sender and null
            // args; each assignment replaces the home action, so nothing needs detaching.
            set { containerHeader.HomeButtonAction = () => value(this, null); }
        }

        protected override EventHandler NavGuiActionClickHandler
        {
            set
            {
                if (_ActionEvent != null)
                    actionButton.Click -= _ActionEvent;
                _ActionEvent = value;
                actionButton.Click += _ActionEvent;
            }
        }

        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
        {
            // Fills the whole form with black without calling the base, so the base background
            // painting never runs.
            pevent.Graphics.FillRectangle(Brushes.Black, new Rectangle(new Point(0, 0), Size));
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // OnPaint also skips the base and repaints the same black fill.
            e.Graphics.FillRectangle(Brushes.Black, new Rectangle(new Point(0, 0), Size));
        }

        protected override void HandleLanguageChanged(Object obj, EventArgs args)
        {
            base.HandleLanguageChanged(obj, args);
            // Re-attaching refreshes the cart text so it is built again from localized strings in
            // the new language; the remove-then-add in AttachToPricingHelper keeps this from
            // adding a second subscription.
            AttachToPricingHelper();
        }

        #endregion

        #region Public interface members

        public override void Activate(string viewName)
        {
            // Runs on every activation; repeated calls stay at one Refreshed subscription because
            // the handler is removed before it is added.
            AttachToPricingHelper();
            base.Activate(viewName);
        }

        #endregion

        protected override void SetupBackgroundImageBox()
        {
            // Hides the three base elements the base setup would otherwise show.
            buttonPlatform.Visible = false;
            messageImageBox.Visible = false;
            logoImageBox.Visible = false;
        }

        public override void ConfigureContainerGuiElements()
        {
            base.ConfigureContainerGuiElements();
            IView activeView = GetActiveView();
            KioskFormBaseXL xlView = activeView as KioskFormBaseXL;
            containerHeader.Visible = xlView != null && xlView.ShowHeader;     // a classic view has no room for it

            // Views without queue manager settings get the order-management button hidden while
            // idle.
            IKioskQueueManagerButtonSettings qm = activeView as IKioskQueueManagerButtonSettings;
            if (qm != null)
                this.containerHeader.OrderManagementVisibleWhenIdle = qm.QueueManagerButtonVisibleWhenIdle;
            else
                this.containerHeader.OrderManagementVisibleWhenIdle = false;

            IScreenInfoProvider screenInfo = activeView as IScreenInfoProvider;
            if (screenInfo != null)
            {
                // An empty title key clears both the key and the literal text, so a previous
                // view's title does not remain.
                if (!String.IsNullOrEmpty(screenInfo.ScreenTitleTextKey))
                    containerHeader.ScreenTitleDatabaseKey = screenInfo.ScreenTitleTextKey;
                else
                {
                    containerHeader.ScreenTitleDatabaseKey = "";
                    containerHeader.ScreenTitleText = "";
                }

                containerHeader.TipsButtonVisible = screenInfo.HasTips;
                containerHeader.TipsButtonEnabled = screenInfo.HasTips;
                containerHeader.TipsButtonAction = screenInfo.ShowTipsAction;
            }
            else
            {
                containerHeader.ScreenTitleDatabaseKey = "";
                containerHeader.ScreenTitleText = "";
                containerHeader.TipsButtonVisible = false;
                containerHeader.TipsButtonAction = null;
            }

            ICustomButtonProvider customButtons = activeView as ICustomButtonProvider;
            // Passes the ids about to be set to ClearCustomButtons, then sets each one; a missing
            // provider, a null list or an empty list clears every custom button instead.
            if (customButtons != null && customButtons.CustomButtons != null && customButtons.CustomButtons.Count > 0)
            {
                List<CustomButtonDescription> list = customButtons.CustomButtons;

                List<string> ids = new List<string>();
                foreach (CustomButtonDescription desc in list) ids.Add(desc.ID);

                containerHeader.ClearCustomButtons(ids);

                foreach (CustomButtonDescription desc in list)
                    containerHeader.SetCustomButton(
                        desc.ID, desc.ButtonDatabaseKey, desc.TextDatabaseKey,
                        desc.ClickAction, desc.Enabled, desc.Visible);
            }
            else
            {
                containerHeader.ClearCustomButtons();
            }

            ICartInfoProvider cartInfo = activeView as ICartInfoProvider;
            if (cartInfo != null)
            {
                // A view with no cart action of its own falls back to DefaultCartClickAction.
                if (cartInfo.CartClickAction != null)
                    containerHeader.ShoppingCartButtonAction = cartInfo.CartClickAction;
                else
                    containerHeader.ShoppingCartButtonAction = DefaultCartClickAction;

                containerHeader.ShoppingCartButtonEnabled = cartInfo.CartEnabled;

                // Null or empty CartText leaves the current button text in place, keeping the
                // pricing text written by UpdateShoppingCartText.
                if (!string.IsNullOrEmpty(cartInfo.CartText))
                    containerHeader.ShoppingCartButtonText = cartInfo.CartText;

                containerHeader.ShoppingCartButtonVisible = cartInfo.CartVisible;
            }
            else    // just go with default cart behavior
            {
                // Without a cart provider the cart button stays visible but is disabled and has no
                // action.
                containerHeader.ShoppingCartButtonVisible = true;   // default visible
                containerHeader.ShoppingCartButtonEnabled = false;
                containerHeader.ShoppingCartButtonAction = null;
            }

            ILogoActionProvider logoActionProvider = activeView as ILogoActionProvider;
            if (logoActionProvider != null)
                containerHeader.VelnetoLogoClickedAction = logoActionProvider.LogoClickAction;
            else
                containerHeader.VelnetoLogoClickedAction = null;

            // Only visible buttons get their backgrounds refreshed, since the view behind them may
            // have changed.
            if (this.actionButton.Visible)
            {
                this.actionButton.RefreshBackground();
            }
            if (this.previousButton.Visible)
            {
                this.previousButton.RefreshBackground();
            }
        }

        /// <summary>
        /// Used as the cart action when the view supplies none. ShowDialog blocks until the dialog
        /// closes. An empty or missing pricing helper shows a cart-empty message that dismisses
        /// itself after 30 seconds. Otherwise a summary dialog inside a shaded host is shown when
        /// the view has a controller with state; failing that, a no-cart-info message appears
        /// instead.
        /// </summary>
        private void DefaultCartClickAction()
        {
            PricingHelper priceHelper = this.SessionPricingHelper;
            if (priceHelper == null || priceHelper.Count == 0)
            {
                KioskMessageBoxXL cartEmptyInfo = new KioskMessageBoxXL();
                cartEmptyInfo.TextColor = Color.White;
                cartEmptyInfo.LabelDatabaseKeys = "Common.OK";
                cartEmptyInfo.ButtonDatabaseKeys = "Dialog.Button.Continue";
                cartEmptyInfo.MessageDatabaseKey = "XLFormContainer.CartEmpty";
                cartEmptyInfo.BackgroundDatabaseKey = "Dialog.Background.Info";
                cartEmptyInfo.AutoDismissSeconds = 30;
                cartEmptyInfo.Owner = this;
                cartEmptyInfo.ShowDialog();
                return;
            }

            IView view = GetActiveView();
            if (view != null && view.Controller != null && view.Controller.State != null)
            {
                // The summary dialog needs both the pricing helper and the controller state, which
                // is why all three links in the chain are null-checked above.
                ShoppingCartSummaryDialog cartPopup = new ShoppingCartSummaryDialog(priceHelper, view.Controller.State);
                ShadedBackgroundDialogHost cartDialogHost = new ShadedBackgroundDialogHost();
                cartDialogHost.HostedForm = cartPopup;
                cartDialogHost.Owner = this;
                cartDialogHost.ShowDialog();
            }
            else
            {
                KioskMessageBoxXL noViewDialog = new KioskMessageBoxXL();
                noViewDialog.TextColor = Color.White;
                noViewDialog.LabelDatabaseKeys = "Common.OK";
                noViewDialog.ButtonDatabaseKeys = "Dialog.Button.Continue";
                noViewDialog.MessageDatabaseKey = "XLFormContainer.NoCartInfo";
                noViewDialog.BackgroundDatabaseKey = "Dialog.Background.Info";
                noViewDialog.AutoDismissSeconds = 30;
                noViewDialog.Owner = this;
                noViewDialog.ShowDialog();
            }
        }
        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Configuration is read on every key-up and compared after ToUpper, so "yes" or "Yes"
            // enables the diagnostics while "Y" or a missing value ("NO") does not.
            string stringValue = Cfg.GetString("Startup", "AllowAltTab", "NO").ToUpper();
            bool AllowAltTab = (stringValue == "YES");

            // F12 shows the active form's title and the idle timeout state; it is marked handled
            // only when diagnostics are allowed, and base.OnKeyUp still runs in every case.
            if ((e.KeyCode == Keys.F12) && (AllowAltTab != false))      // Diagnostic for Active View
            {
                Form form = GetActiveView() as Form;
                if (form != null)
                {
                    string strTitle = form.Text + Environment.NewLine;
                    if (KioskIdleTimeout.Enabled)
                        strTitle += "Idle Timeout Enabled (" + KioskIdleTimeout.Interval + ")";
                    else
                        strTitle += "Idle Timeout Disabled";
                    MessageBox.Show(this, strTitle, "Loaded Form");
                }
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.F8)                      // Diagnostic for Active Screen
            {
                // F8 with diagnostics off falls through unhandled to the base.
                if (AllowAltTab)
                {
                    IView view = GetActiveView();
                    string fileName = MakeScreenGrabFileName(view);
                    if (fileName != null)       // will only be null if no view or no view name
                    {
                        // Captures the desktop into a bitmap, saves it as JPEG under the generated
                        // name, and then disposes the bitmap to release its GDI memory.
                        Image bitmap = DesktopCapture.GetDesktopBitmap(this.Handle);
                        bitmap.Save(fileName, ImageFormat.Jpeg);
                        bitmap.Dispose();
                    }
                    e.Handled = true;
                }
            }
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Creates the file name for a screen grab.
        /// The file would be of the form "accountview01.jpg" (where the view name is the name the view was created with).
        /// The file will be located in the "system base\screenshots" directory.
        /// </summary>
        /// <param name="view">View where F8 was pressed.</param>
        /// <returns>File name suitable for saving screen, or null if no view or view name is not specified.</returns>
        internal static string MakeScreenGrabFileName(IView view)
        {
            // The counter uses the "0#" format, so 0 gives "00", 7 gives "07" and 123 gives "123".
            // Trace: with accountview00.jpg and accountview01.jpg present, the loop tries 00, then
            // 01, then returns accountview02.jpg. Only a null view or a null or empty view name
            // yields null. The directory is created if missing, and the name is only checked,
            // never reserved, before the caller saves to it.
            if (view == null) return null;

            string name = view.ViewName;
            if (name == null || name.Length == 0) return null;

            string directory = PathAccessor.Qualify("{system-base}\\screenshots\\");
            if (!Directory.Exists(directory)) Directory.CreateDirectory(directory);

            int i = 0;
            string file;
            do
            {
                file = Path.Combine(directory, name + i.ToString("0#") + ".jpg");
                ++i;
            } while (File.Exists(file));

            return file;
        }

        protected override void AddViewToContainer(Control control)
        {
            // The new view changes what lies behind the buttons, so visible ones refresh their
            // backgrounds after the base adds it.
            base.AddViewToContainer(control);

            if (this.actionButton.Visible)
            {
                this.actionButton.RefreshBackground();
            }
            if (this.previousButton.Visible)
            {
                this.previousButton.RefreshBackground();
            }
        }

        /// <summary>
        /// Sizes the client area and background image box to 1920x1080 and places the version label
        /// near the bottom-left at y=1061; layout is suspended around the changes so they apply
        /// together.
        /// </summary>
        private void InitializeComponent()
        {
            this.backgroundImageBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // versionLabel
            // 
            this.versionLabel.Location = new System.Drawing.Point(9, 1061);
            // 
            // backgroundImageBox
            // 
            this.backgroundImageBox.Size = new System.Drawing.Size(1920, 1080);
            // 
            // KpkXLFormContainer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Name = "KpkXLFormContainer";
            this.backgroundImageBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Looks up the task session by TaskId and falls back to the session keyed by Guid.Empty
        /// only when the task session itself is null; a task session without a "pricing-helper"
        /// object gives null with no fallback.
        /// </summary>
        private PricingHelper SessionPricingHelper
        {
            get
            {
                PricingHelper priceHelper = null;
                ISession session = SessionManager.Instance.GetTaskSession(TaskId);
                if (session != null)
                    priceHelper = session.GetBusinessObject("pricing-helper") as PricingHelper;
                else
                {
                    session = SessionManager.Instance.GetTaskSession(System.Guid.Empty);
                    if (session != null)
                        priceHelper = session.GetBusinessObject("pricing-helper") as PricingHelper;
                }
                return priceHelper;
            }
        }

        /// <summary>
        /// With a helper, the handler is removed before being added, so the subscription count
        /// stays at one however often this runs, and Refresh is then called on the helper. Without
        /// one, the cart text is written at once for zero items, with a formatted zero amount when
        /// pricing is enabled and no price line otherwise.
        /// </summary>
        private void AttachToPricingHelper()
        {
            PricingHelper priceHelper = this.SessionPricingHelper;
            if (priceHelper != null)
            {
                priceHelper.Refreshed -= this.UpdateShoppingCartText;
                priceHelper.Refreshed += this.UpdateShoppingCartText;
                priceHelper.Refresh();
            }
            else
            {
                string strCost = null;
                if (PricingHelper.PricingEnabled)
                    strCost = PricingHelper.FormatAmount(new decimal(0));
                // Zero items takes the "XL_CartIconText_Nitems" path in UpdateShoppingCartText,
                // with "0" substituted.
                UpdateShoppingCartText(strCost, 0);
            }
        }

        private void DetachFromPricingHelper()
        {
            // The helper is looked up again through the session at dispose time, and its handler
            // is removed when one is found.
            PricingHelper priceHelper = this.SessionPricingHelper;
            if (priceHelper != null)
                priceHelper.Refreshed -= this.UpdateShoppingCartText;
        }

        private void UpdateShoppingCartText(string priceText, int numItems)
        {
            // Calls from another thread are queued onto the UI thread with BeginInvoke, and this
            // call returns without waiting; the queued call then runs the rest.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string, int>(UpdateShoppingCartText), new object[] { priceText, numItems });
                return;
            }

            string strCartText;
            ICartInfoProvider cartInfo = GetActiveView() as ICartInfoProvider;
            // A view's CartText wins whenever it is non-null, even when empty, whereas
            // ConfigureContainerGuiElements only uses it when non-empty; an empty string here
            // blanks the button.
            if (cartInfo != null && cartInfo.CartText != null)
                strCartText = cartInfo.CartText;
            else
            {
                // Exactly one item uses the singular string; any other count, zero included, uses
                // the substituted plural string.
                if (numItems == 1)
                    strCartText = MediaSupport.Instance.GetTextString("XL_CartIconText_1item");
                else
                    strCartText = MediaSupport.Instance.GetTextStringSubst("XL_CartIconText_Nitems", new string[] { numItems.ToString() });

                // Example: priceText "4.50" and 3 items give "4.50", a newline, then the plural
                // string with "3" substituted.
                if (!string.IsNullOrEmpty(priceText))
                    strCartText = string.Format("{0}\n{1}", priceText, strCartText);
            }
            containerHeader.ShoppingCartButtonText = strCartText;
            // Update forces the header to repaint now rather than waiting for the message loop.
            containerHeader.Update();
        }

        private bool AlwaysUseWidePanel
        {
            get
            {
                // A view implementing IButtonPlatform decides directly; otherwise a KioskFormBase
                // view's ButtonPlatformVisible is used, and any other view or no view gives false.
                IButtonPlatform buttonPlatformAlwaysWide = this.GetActiveView() as IButtonPlatform;
                if (buttonPlatformAlwaysWide != null)
                    return buttonPlatformAlwaysWide.AlwaysUseWideButtonPlatform;
                else
                {
                    KioskFormBase kiosk = this.GetActiveView() as KioskFormBase;
                    return (kiosk == null) ? false : kiosk.ButtonPlatformVisible;
                }
            }
        }

        public void ShowBackgroundImageBox()
        {
            SetupBackgroundImageBox();
            backgroundImageBox.Visible = true;
            versionLabel.Visible = false;

            // Hiding the navigation also disables the header's custom, cart and tips buttons.
            NavGuiVisible = false;
            Update();
        }

        public void HideBackgroundImageBox()
        {
            backgroundImageBox.Visible = false;
            versionLabel.Visible = true;

            // NavGuiVisible = true does not re-enable the custom, cart and tips buttons, so
            // ConfigureContainerGuiElements must follow to rebuild them from the active view.
            NavGuiVisible = true;
            ConfigureContainerGuiElements();
            Update();
        }
    }
}
