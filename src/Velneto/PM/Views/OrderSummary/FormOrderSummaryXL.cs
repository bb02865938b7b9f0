/*
 * Hosts a WPF order summary container inside a WinForms ElementHost and connects it to a
 * controller that supplies line items, upsells and dialogs. KioskViewActivated subscribes to
 * controller events and sets the container's DataContext. It then either populates upsells, shows
 * the no-upsell message, or starts over when the cart is empty. KioskViewRemoved undoes the same
 * subscriptions, so each activation must be paired with a removal. Event handlers check
 * InvokeRequired and re-enter on the UI thread when needed. Dispose clears controller state and
 * then tears down the ElementHost and its WPF child.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Forms.Integration;

using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.PM.GUIComponents;
using Velneto.PM.CommonForms;
using Velneto.PM.Views.Upsells;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.OrderSummary
{
	/// <summary>
	/// Class FormOrderSummaryXL displays the order summary and provides access to the upsells.
	/// </summary>
	public class FormOrderSummaryXL : KpkFormBaseXL, IKioskViewTransition, IKioskActionSettings, IKioskViewTransition3, IKioskVersionLabelSettings
	{
		#region IController inner classes
		/// <summary>
		/// Merges four older controller interfaces. Members such as EnteringForm, LineItemCount and
		/// IsPricingEnabled are reached below through a cast to FormOrderSummary.IController.
		/// </summary>
		public interface IController : FormOrderSummary.IController4, FormOrderSummary.IController3, FormOrderSummary.IController2, FormOrderSummary.IController
		{
			// Events
			event QuantityChangedHandler QuantityChanged;
			event ShowMessageBoxHandler ShowMessageBox;

            event UpsellsChangedHandler UpsellsLoaded;
            event DisplaySelectedUpsellHandler DisplaySelectedUpsell;
			event LearnMoreHandler LearnMore;
            event AddSelectedUpsellHandler AddSelectedUpsellChanged;
            event ShowPleaseWaitDialogHandler ShowPleaseWait;
            event HidePleaseWaitDialogHandler HidePleaseWait;

            // Methods
			void PopulateUpsells();
            void DeleteProduct(OrderSummaryProductViewModel product);
            void ProcessQuantityChanged();

            void HandleTimeout();

            // Properties
			bool LearnMoreVisible { get; }
            bool ApplyCouponButtonVisible { get; }
            bool CouponOfferVisible { get; }
            bool IsPricingDisplayed { get; }
			bool IsPreviousVisible { get; }

            bool UpsellsAvailable { get; set; }
            bool IsCrossSellEnabled { get; set; }

            UpsellProductViewModel SelectedUpsell { get; set; }

            void LogAnalyticsRejectProduct();
            void LogAnalyticsNoThanks();

            void ResetUpsellList();

            void ClearOutEverything();

            bool IsWebApp { get; }
            bool IsNet2RetailOrder();

            bool ShowMaxPurchaseAmountDialog();
            bool MaxPurchaseAmountExceeded { get; }
            bool MaxPurchaseDialogShown { get; set; }
        }
		#endregion

		/// <summary>
		/// Yields null when the assigned controller does not implement IController. Dispose and
		/// HandleStartOver check for that, while the other members use the result directly and so
		/// need a compatible controller.
		/// </summary>
		protected IController MyController
		{ get { return Controller as IController;}}

		#region components
		private System.ComponentModel.Container components = null;
		protected LoggingHelper _logger = null;
		private bool _viewActive;
		/// <summary>
		/// Default text key, used when upsells are populated; the manifest's MessageTextKey
		/// attribute can replace it.
		/// </summary>
		protected string _messageTextKey = "FormOrderSummary.Message";

		/// <summary>
		/// Both no-upsell keys stay null unless the view manifest supplies them.
		/// </summary>
		protected string _noUpsellsAudioKey;
		protected string _noUpsellsTextKey;
		#endregion

		// Controls for UI
		private System.Windows.Forms.Integration.ElementHost elementHost;
		private OrderSummaryContainer orderSummaryContainer;
		private PleaseWaitDialogXL _pleaseWaitBox;

		#region constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public FormOrderSummaryXL()
		{
			InitializeComponent();
		}

		/// <summary>
		/// overload Constructor
		/// </summary>
		/// <param name="viewSettings">parameter class containing information to properly initialize the form</param>
		public FormOrderSummaryXL(ViewSettings viewSettings) : base (viewSettings)
		{
			InitializeComponent();

			// Only this constructor creates the logger; with the parameterless constructor _logger
			// remains null.
			_logger = new LoggingHelper("FormOrderSummaryXL");

			// parse the settings in the view manifest that may need to be changed
			string key = viewSettings.Navigator.GetAttribute("NoUpsellsAudioKey", "");
			// A null or empty attribute leaves the current value in place, so each manifest entry
			// is optional.
			if (key != null && key.Length > 0)
			{
				_noUpsellsAudioKey = key;
			}

			key = viewSettings.Navigator.GetAttribute("MessageTextKey", "");
			if (key != null && key.Length > 0)
			{
				_messageTextKey = key;
			}

			key = viewSettings.Navigator.GetAttribute("MessageTextKeyNoUpsells", "");
			if (key != null && key.Length > 0)
			{
				_noUpsellsTextKey = key;
			}
        }
        #endregion

        /// <summary>
        /// The Dispose() override. Implements the disposing of all resources managed on this form.
        /// </summary>
        /// <param name="disposing">True if disposing is called for, in which case we do the cleaning up.</param>
        protected override void Dispose(bool disposing)
        {
            // clean up disposable members
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Controller state is cleared before the ElementHost is torn down, while the WPF
                // container still exists.
                if (MyController != null)
                {
                    MyController.ClearOutEverything();
                } // if MyController
                DisposeElementHostControls();
            } // if disposing
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonPlatformVisible = false;
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.orderSummaryContainer = new OrderSummaryContainer();
            this.SuspendLayout();
            // 
            // elementHost
            // 
            this.elementHost.BackColor = System.Drawing.SystemColors.Control;
            this.elementHost.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.elementHost.Location = new System.Drawing.Point(0, 90);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(1920, 990);
            this.elementHost.TabIndex = 1;
            this.elementHost.Text = "elementHostUpsellListContainer";
            this.elementHost.Child = this.orderSummaryContainer;

            // 
            // FormOrderSummaryXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.elementHost);
            this.MessageTextKey = "FormOrderSummary.Message";
            this.Name = "FormOrderSummaryXL";
            this.ScreenTitleTextKey = "XLOrderSummary.Title";
            this.Text = "FormOrderSummaryXL";
            this.ShowInTaskbar = false;
            this.Controls.SetChildIndex(this.elementHost, 0);

            this.ResumeLayout(false);

        }
		#endregion

		#region KioskFormBase Overrides

		/// <summary>
		/// The getter picks the key from UpsellsAvailable, and the setter writes only to the base
		/// key. So while no upsells are available, reading returns NoUpsellsAudioKey whatever was
		/// last assigned.
		/// </summary>
		protected override string AudioKey
		{
			get 
			{
			    if (MyController.UpsellsAvailable)
			        return base.AudioKey;
			    return NoUpsellsAudioKey;
			}
		    set
			{
				base.AudioKey = value;
			}
		}

		/// <summary>
		/// Virtual so a derived form can supply its own no-upsell audio key instead of the manifest
		/// value.
		/// </summary>
		protected virtual string NoUpsellsAudioKey
		{ get { return _noUpsellsAudioKey; } }

		/// <summary>
		/// KioskViewRemoved interface method - called when the form is closing.
		/// If you need to do some clean-up, do it here.
		/// </summary>
		public override void KioskViewRemoved()
		{
			// Cleared first so HandleTimeout ignores ordinary timeouts while the view is being
			// removed.
			_viewActive = false;

			StopCheckingForMediaGone();

			((FormOrderSummary.IController)MyController).ExitingForm();
			MyController.ShowMessageBox -= new ShowMessageBoxHandler(MyController_ShowMessageBox);
			MyController.LearnMore -= new LearnMoreHandler(LearnMore_Handle);

            // unsubscribe from pleasewait events
            MyController.ShowPleaseWait -= new ShowPleaseWaitDialogHandler(MyController_ShowPleaseWait);
            MyController.HidePleaseWait -= new HidePleaseWaitDialogHandler(MyController_HidePleaseWait);

            // QuantityChanged is only subscribed when pricing is enabled, so it is only
            // unsubscribed under the same condition.
            if (((FormOrderSummary.IController)MyController).IsPricingEnabled)
			{
				MyController.QuantityChanged -= new QuantityChangedHandler(MyController_QuantityChanged);
			}

			orderSummaryContainer.KioskViewRemoved();
		}

		/// <summary>
		/// KioskViewActivated interface method - called by base class KioskFormContainer.
		/// </summary>
		public override void KioskViewActivated()
		{
			// set up for autotimeout
            if (!(MyController.IsWebApp || MyController.IsNet2RetailOrder()))
            {
                StartCheckingForMediaGone();
            }

            MyController.ShowMessageBox += new ShowMessageBoxHandler(MyController_ShowMessageBox);
            // subscribe to pleasewait events
            MyController.ShowPleaseWait += new ShowPleaseWaitDialogHandler(MyController_ShowPleaseWait);
            MyController.HidePleaseWait += new HidePleaseWaitDialogHandler(MyController_HidePleaseWait);
            // The as cast leaves the DataContext null when the controller is some other
            // IController implementation.
            orderSummaryContainer.DataContext = MyController as FormOrderSummaryXLController;

			((FormOrderSummary.IController)MyController).EnteringForm();

			MyController.LearnMore += new LearnMoreHandler(LearnMore_Handle);

			SetupFormName("FormOrderSummaryXL");

			// The flag is copied before the container activates, so its activation sees the
			// current limit state.
			orderSummaryContainer.MaxPurchaseAmountExceeded = MyController.MaxPurchaseAmountExceeded;
            orderSummaryContainer.KioskViewActivated();

			if (((FormOrderSummary.IController)MyController).IsPricingEnabled)
			{
				MyController.QuantityChanged += new QuantityChangedHandler(MyController_QuantityChanged);
			}

			// Upsells are skipped when the controller hides passive upsells or the user mode
			// setting is off. In that case the no-upsell text is shown and navigation buttons are
			// enabled at once.
			if (((FormOrderSummary.IController)MyController).HidePassiveUpsells ||
				!UserModeSettings.IsEnabled("UM_ACTIVE_UPSELLS_ENABLED"))
			{
				base.MessageTextKey = _noUpsellsTextKey;
				orderSummaryContainer.EnableNavigationButtons(true);
			}
			else
			{
				// With zero line items the view starts over. VerifyStartOver returns true for an
				// empty cart, so no confirmation is asked.
				if (((FormOrderSummary.IController)MyController).LineItemCount > 0)
				{
					MyController.PopulateUpsells();
					base.MessageTextKey = this._messageTextKey;
				}
				else
				{
					this.HandleStartOver();
				}
			}
			// Set only after all activation steps, including the start-over path, so timeouts
			// before this point are ignored.
			_viewActive = true;

			// show max purchase amount dialog only after showing order summary first
			MyController.ShowMaxPurchaseAmountDialog();
		}

		/// <summary>
		/// Does no work beyond moving itself onto the UI thread.
		/// </summary>
		void MyController_QuantityChanged()
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new QuantityChangedHandler(MyController_QuantityChanged));
				return;
			}
		}


		/// <summary>
		/// Delegate to handle Show Message Box events
		/// </summary>
		/// <param name="model"></param>
		void MyController_ShowMessageBox(MessageBoxModel model)
		{
			if (model != null)
			{
				// Invoke is synchronous and the dialog is modal, so the thread raising the event
				// waits until the box closes or auto-dismisses.
				if (this.InvokeRequired)
				{
					this.Invoke(new ShowMessageBoxHandler(MyController_ShowMessageBox), new object[] {model});
					return;
				}
				KioskMessageWindowXL w = new KioskMessageWindowXL();

				w.DataContext = model;

                // The message window closes by itself after 30 seconds if the user does not
                // respond.
                w.AutoDismissSeconds = 30;

				w.ShowDialog();
			}
		}


        #region PleaseWait

        // display the kiosk's PleaseWait dialog
        private void MyController_ShowPleaseWait()
        {
            // Created lazily; a repeated show while it exists reuses the same dialog.
            if (_pleaseWaitBox == null)
            {
                _pleaseWaitBox = new PleaseWaitDialogXL();
                _pleaseWaitBox.SetLabelText("Dialog.PleaseWait");
                _pleaseWaitBox.SetLabelFontCategory(TextCategory.StatusMessagePleaseWait);
            }
            _pleaseWaitBox.Visible = true;
            _pleaseWaitBox.Update();
        }

        /// <summary>
        /// Hiding disposes the dialog and clears the field, so the next show builds a fresh one.
        /// </summary>
        private void MyController_HidePleaseWait()
        {
            if (_pleaseWaitBox != null)
            {
                _pleaseWaitBox.SendToBack();
                _pleaseWaitBox.Visible = false;
                _pleaseWaitBox.Dispose();
                _pleaseWaitBox = null;
            }
        }
        #endregion


        private void LearnMore_Handle()
		{
			// Topmost keeps the learn-more window above the full-screen kiosk form.
			LearnMoreWindow w = new LearnMoreWindow(((FormOrderSummary.IController)MyController).LearnMoreList());
			w.Topmost = true;
			w.ShowDialog();
		}

		// cache the order summary data for the automation framework to pick up
		private void DumpOrderSummaryData()
		{

			// get the information to dump
			object[] descriptions = new object[((FormOrderSummary.IController)MyController).LineItemCount];
			// Both arrays are sized from LineItemCount, so entry i of each describes the same line
			// item.
			object[] stateInfos = new object[((FormOrderSummary.IController)MyController).LineItemCount];
			
			for (int itemNumber = 0; itemNumber < ((FormOrderSummary.IController)MyController).LineItemCount; itemNumber++)
			{
				// get the description text
				string descText = ((FormOrderSummary.IController)MyController).GetLineItemName(itemNumber);
				
				// generate the state info string
				int quantity = ((FormOrderSummary.IController)MyController).GetLineItemQuantity(itemNumber);
				string amountText = ((FormOrderSummary.IController)MyController).GetLineItemAmountFormatted(itemNumber);
				descriptions[itemNumber] = descText;
				// Each state entry is quantity and formatted amount joined by a comma. For
				// example, quantity 2 with amount text "5.00" gives "2,5.00".
				stateInfos[itemNumber] = quantity.ToString() + "," + amountText;
			}

			try
			{
				// The cache key is the form's Text, which SetupFormName sets during activation.
				string key = Text;
				CacheViewAutomationData(key, descriptions, stateInfos);
			}
			catch (Exception ex)
			{
				_logger.LogErr("in DumpOrderSummaryData() call to CacheViewStateData failed with exception: ", ex.ToString());
			}	
		}

		#endregion

		#region utility methods
		protected void SetupFormName(string formName)
		{
			this.Text = formName;

			// The parent container's caption is updated too, when the form is hosted in a
			// KioskFormContainer.
			KioskFormContainer f = this.Parent as KioskFormContainer;
			if (f != null)
			{
				f.Text = formName;
			}
		}


		#endregion

		#region IKioskViewTransition3 implementation

		public override bool PreviousVisible
		{
			get { return false; }
		}

		public override bool StartOverVisible
		{
			get { return true; }
		}

		/// <summary>
		/// Upsells are reset only when the base start-over actually went ahead.
		/// </summary>
		public override bool HandleStartOver()
		{
			bool ret = base.HandleStartOver();
			if(MyController != null && ret)
				MyController.ResetUpsellList();

			return ret;
		}

		protected override bool VerifyStartOver()
		{
			if(((FormOrderSummary.IController)MyController).LineItemCount == 0)
			{
				return true;        // nothing to lose (when upsells are hidden)
			}
			return base.VerifyStartOver();
		}

		/// <summary>
		/// The action button is hidden; the graphic and text keys below take effect only if a
		/// derived form makes it visible.
		/// </summary>
		public virtual bool ActionVisible
		{
			get { return false; }
		}

		public virtual string ActionGraphicKey
		{
			get { return "Navigate.Action.Done"; }
		}

		public virtual string ActionTextKey
		{
			get { return "FormOrderSummary.PlaceOrderButton"; }
		}

		public override void HandleTimeout()
		{
			// While the max-purchase dialog is up and the limit is exceeded, the timeout runs even
			// if the view is not marked active. It forces the dialog topmost and suppresses the
			// auto-timeout prompt.
			if ((MyController.MaxPurchaseDialogShown) && (MyController.MaxPurchaseAmountExceeded))
			{
				_forceTopmostOnTimeoutDlg = true;
				HandleTimeout(true);            // parameter suppresses showing autotimeout dialog
				return;
			}
			// Otherwise timeouts act only while the view is active, between activation and
			// removal.
			if (_viewActive)
			{
				base.HandleTimeout();
			}
		}

		public bool VersionLabelVisible
		{
			get { return false; }
		}

		public override bool CartEnabled
		{
			get { return false; }
		}
		#endregion

		/// <summary>
		/// Returns the correct key for the subtotal text button
		/// </summary>
		/// <returns></returns>
		public virtual string SubTotalText()
		{
			return "FormOrderSummary.SubTotalLabel";
		}

        #region Clean Up to avoid memory leak while using elementHost
        /// <summary>
        ///  Gets Called whenever Element Host Control is Used
        /// </summary>
        private void DisposeElementHostControls()
        {
            try
            {
                if (elementHost != null)
                {
                    //remove the event handlers from window host controls               
                    if (elementHost.Child is FrameworkElement childFrameworkElement)
                    {
                        // Builds a delegate bound to the host's own
                        // childFrameworkElement_SizeChanged method by name, so the host's handler
                        // can be detached from the child. An exception at any step here is logged,
                        // and the remaining steps are skipped.
                        childFrameworkElement.SizeChanged -= (SizeChangedEventHandler)
                            Delegate.CreateDelegate(
                            typeof(SizeChangedEventHandler), 
                            elementHost, "childFrameworkElement_SizeChanged");
                    }
                    // The child is detached before the host is disposed.
                    elementHost.Child = null;
                    // now deallocate the element host
                    elementHost.Dispose();
                    elementHost.Parent = null;
                    elementHost = null;
                }
                // no need to deallocate the container, since elementHost.Dispose() does it for us.
                orderSummaryContainer = null;
            }
            catch (Exception ex)
            {
                _logger.LogErr(String.Format("Error disposing ElementHost and associated controls: {0}", ex.Message));
            }
        }
        #endregion
    }
}
