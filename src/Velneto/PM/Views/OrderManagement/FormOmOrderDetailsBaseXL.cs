/*
 * Full-screen order details view for order management. On activation it asks the controller which
 * controls to show, fills the completed-products count, and starts a refresh timer that re-reads
 * that count while the form is visible. The remake button sends the order again through the
 * controller while a please-wait box is shown. The navigation buttons and the cart, queue manager
 * and layout controls are fixed by overrides. Previous, start over and timeout each dispose the
 * timer first, so it cannot fire after the view is left.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.GUIComponents ;
using Velneto.PM.Views.Preview ;
using Velneto.PM.AppObjects ;
using Velneto.PM.CommonForms ;
using Velneto.PM.OrderManagementSupport ;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.Views.OrderManagement;
using Velneto.RetailPlatform.Net2RetailServices;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Input;


namespace Velneto.PM.Views.OrderManagement
{
	/// <summary>
	/// Order details view that shows the products completed and allows the order to be remade.
	/// </summary>
	public class FormOmOrderDetailsBaseXL : FormBatchSelectTN32XL, IKioskActionHandler, IKioskViewTransition, IKioskActionSettings, INavigationPanelReflectionSettings
	
	{
		protected ImageButtonWithLabel buttonReMake;
		protected TextField fieldProductsCompleted;
		protected TransparentLabel labelProductsCompleted;

		/// <summary>
		/// This default refresh period, in seconds, applies when the navigator supplies no
		/// RefreshTimeInSeconds attribute.
		/// </summary>
		private static int DEF_SEC_TO_REFRESH = 10;
		protected PleaseWaitDialogXL _pleaseWaitBox = null;
		private System.Windows.Forms.Timer _refreshTimer = null;
		private int _refreshTimerInSeconds = DEF_SEC_TO_REFRESH;
		/// <summary>
		/// Name of the navigator attribute that overrides the refresh period.
		/// </summary>
		private string _refreshTimerViewXmlName = "RefreshTimeInSeconds";

		private System.ComponentModel.Container components = null;

		public FormOmOrderDetailsBaseXL(ViewSettings viewSettings) : base(viewSettings)
		{
			// needed for Windows Form Designer support
			InitializeComponent();

			// A non-empty attribute is parsed as whole seconds, and Int32.Parse throws on
			// non-numeric text during construction. A value of 0 leaves the timer without a Tick
			// handler (see RefreshTimer).
			String refresh = viewSettings.Navigator.GetAttribute(_refreshTimerViewXmlName, "");

			if (refresh != null && refresh.Length > 0)
			{
				_refreshTimerInSeconds = Int32.Parse(refresh);
			}
		}


		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// The three controller views are casts of the same Controller object, and each yields null
		/// when that interface is not implemented. The OM1 use in FormShowAdjustQtyDialog sits
		/// inside a catch, so a missing interface there gives -1.
		/// </summary>
		private FormOmOrderDetailsBase.IController MyController
		{
			get{return this.Controller as FormOmOrderDetailsBase.IController;}
		}


		private FormOmOrderDetailsBase.IController3 MyController3
		{
			get{return this.Controller as FormOmOrderDetailsBase.IController3;}
		}


		private FormOmOrderDetailsBase.IControllerOM1 MyControllerOM1
		{
			get{return this.Controller as FormOmOrderDetailsBase.IControllerOM1;}
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonReMake = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.fieldProductsCompleted = new Velneto.RetailPlatform.Gui.WinForm.TextField();
			this.labelProductsCompleted = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			((System.ComponentModel.ISupportInitialize)(this.panelLine1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelLine2)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonReMake
			// 
			this.buttonReMake.ButtonSize = new System.Drawing.Size(111, 91);
			this.buttonReMake.Checked = false;
			this.buttonReMake.DatabaseKey = "FormOmOrderQueueBase.Resend";
			this.buttonReMake.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(11));
			this.buttonReMake.Hilighted = false;
			this.buttonReMake.IdentifierForControl = null;
			this.buttonReMake.Location = new System.Drawing.Point(1505, 402);
			this.buttonReMake.Name = "buttonReMake";
			this.buttonReMake.SecureLogging = false;
			this.buttonReMake.Size = new System.Drawing.Size(191, 153);
			this.buttonReMake.StaticContentControl = true;
			this.buttonReMake.TabIndex = 53;
			this.buttonReMake.Text = null;
			this.buttonReMake.TextAlignLocked = false;
			this.buttonReMake.TextColorKey = "Dialog.ButtonText";
			this.buttonReMake.TextDatabaseKey = "FormOmCompletedOrders.ResendButtonLabel";
			this.buttonReMake.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(11));
			this.buttonReMake.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.buttonReMake.TextMargin = 0;
			this.buttonReMake.TextOpacity = 255;
			this.buttonReMake.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonReMake.TextUseParentText = false;
			this.buttonReMake.Trimming = System.Drawing.StringTrimming.Word;
			this.buttonReMake.UseVisualStyleBackColor = true;
			this.buttonReMake.Click += new System.EventHandler(this.buttonReMake_Click);
			// 
			// fieldProductsCompleted
			// 
			this.fieldProductsCompleted.DatabaseKey = "Common.QuantityBackground";
			this.fieldProductsCompleted.ForeColor = System.Drawing.Color.White;
			this.fieldProductsCompleted.Location = new System.Drawing.Point(1740, 1023);
			this.fieldProductsCompleted.Name = "fieldProductsCompleted";
			this.fieldProductsCompleted.Size = new System.Drawing.Size(134, 27);
			this.fieldProductsCompleted.TabIndex = 54;
			this.fieldProductsCompleted.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.fieldProductsCompleted.TextAlignLocked = false;
			this.fieldProductsCompleted.TextColorKey = "Common.Color.Blue";
			this.fieldProductsCompleted.TextDatabaseKey = null;
			this.fieldProductsCompleted.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(4));
			this.fieldProductsCompleted.TextMargin = 5;
			this.fieldProductsCompleted.TextOpacity = 255;
			this.fieldProductsCompleted.TextTrimming = System.Drawing.StringTrimming.Word;
			this.fieldProductsCompleted.TextUseParentText = true;
			// 
			// labelProductsCompleted
			// 
			this.labelProductsCompleted.DatabaseKey = "FormOmOrderDetails.PrintsCompleted";
			this.labelProductsCompleted.Font = new System.Drawing.Font("Arial", 10F);
			this.labelProductsCompleted.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(26));
			this.labelProductsCompleted.ForeColor = System.Drawing.Color.White;
			this.labelProductsCompleted.IdentifierForControl = null;
			this.labelProductsCompleted.Location = new System.Drawing.Point(1738, 969);
			this.labelProductsCompleted.Name = "labelProductsCompleted";
			this.labelProductsCompleted.Size = new System.Drawing.Size(138, 52);
			this.labelProductsCompleted.StaticContentControl = true;
			this.labelProductsCompleted.TabIndex = 55;
			this.labelProductsCompleted.Text = "transparentLabel1";
			this.labelProductsCompleted.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.labelProductsCompleted.TextAlignLocked = false;
			this.labelProductsCompleted.TextColorKey = "Dialog.ButtonText";
			this.labelProductsCompleted.TextDatabaseKey = "FormOmOrderDetails.PrintsCompleted";
			this.labelProductsCompleted.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(26));
			this.labelProductsCompleted.TextMargin = 0;
			this.labelProductsCompleted.TextOpacity = 255;
			this.labelProductsCompleted.TextTrimming = System.Drawing.StringTrimming.Word;
			this.labelProductsCompleted.TextUseParentText = true;
			this.labelProductsCompleted.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// FormOmOrderDetailsBase
			// 
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.labelProductsCompleted);
			this.Controls.Add(this.fieldProductsCompleted);
			this.Controls.Add(this.buttonReMake);
			this.Name = this.Text;
			this.Text = "FormOmOrderDetailsBase";
			this.Controls.SetChildIndex(this.favEnlarge1Button, 0);
			this.Controls.SetChildIndex(this.favEnlarge2Button, 0);
			this.Controls.SetChildIndex(this.panelLine1, 0);
			this.Controls.SetChildIndex(this.panelLine2, 0);
			this.Controls.SetChildIndex(this.orderFields, 0);
			this.Controls.SetChildIndex(this.changeLayoutButton, 0);
			this.Controls.SetChildIndex(this.buttonDoublePrints, 0);
			this.Controls.SetChildIndex(this.buttonSelectAll, 0);
			this.Controls.SetChildIndex(this.buttonDeselectAll, 0);
			this.Controls.SetChildIndex(this.buttonChangeView1, 0);
			this.Controls.SetChildIndex(this.buttonReMake, 0);
			this.Controls.SetChildIndex(this.fieldProductsCompleted, 0);
			this.Controls.SetChildIndex(this.labelProductsCompleted, 0);
			((System.ComponentModel.ISupportInitialize)(this.panelLine1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelLine2)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Sets visiblity of various options.
		/// </summary>
		private void SetVisibilityOfStuff()
		{
			// Thumbnail and print quantity select-all buttons.

			bool selectable = MyController.AreThumbnailsSelectable();

			// Select-all and deselect-all follow thumbnail selectability, matching
			// imageCell_ImageCellTouched, which ignores touches when cells are not selectable.
			this.buttonSelectAll.Visible = selectable;
			this.buttonDeselectAll.Visible = selectable;			
			this.buttonReMake.Visible = this.MyController.IsRemakeVisible();
			this.fieldProductsCompleted.Visible = this.MyController.IsProductsCompletedVisible();
			this.labelProductsCompleted.Visible = this.MyController.IsProductsCompletedVisible();
			// The count is written as text here and again on each refresh tick.
			this.fieldProductsCompleted.Text = "" + MyController.ProductsCompleted;
			
			// These inherited controls are always hidden on this view, whatever the base form
			// sets.
			this.changeLayoutButton.Visible = false;
			this.buttonDoublePrints.Visible = false;
			this.buttonChangeView1.Visible = false;
			this.orderFields.Visible = true;
			
		}
		/// <summary>
		/// The "cart" is never shown.
		/// </summary>
		public override bool CartVisible
		{
			get
			{
				return false;
 			}
		}
		protected override void InitializeImageCell(IBatchSelectionImageCell3 cell, int index)
		{
			// After base initialisation, each cell is cast to TN32ImageCellXL to swap its warning
			// glyph, so a cell of any other type throws here.
			base.InitializeImageCell (cell, index);
			((TN32ImageCellXL) cell).WarningGlyphDatabaseKey = "TN6ImageCell.RedWarningGlyph";
		}
		/// <summary>
		/// Both cell-edit button keys return the same change-quantity key, so the button looks the
		/// same whether or not enlargements are allowed.
		/// </summary>
		protected override string CellEditsNoEnlargementsButtonKey
		{
			get
			{
				return "FormOmOrderDetails.ChangeQty";
			}
		}
		protected override string CellEditsAndEnlargementsButtonKey
		{
			get
			{
				return "FormOmOrderDetails.ChangeQty";
			}
		}
		protected override bool EnableChangeViewButton(int viewNumber)
		{
			return false;
		}
		protected override bool ShowDoublePrintsButton()
		{
			return false;
		}
		/// <summary>
		/// Passes the touch on only when thumbnails are selectable.
		/// </summary>
		protected override void imageCell_ImageCellTouched(object sender, EventArgs e)
		{
			if (MyController.AreThumbnailsSelectable())
			{
				base.imageCell_ImageCellTouched (sender, e);
			}
		}
		/// <summary>
		/// Shows the dialog to adjust the makeover quantity of a product.
		/// Returns the new quantity, or -1 if it was not changed.
		/// </summary>
		private int FormShowAdjustQtyDialog(int index)
		{
			// -1 means unchanged. It is returned when the dialog is not confirmed or when any step
			// throws.
			int newQuantity = -1;

			try
			{
				OmProductInfo info = this.MyControllerOM1.GetProdInfo(index);

				// The dialog gets the product as its render source, its current makeover quantity,
				// a one-based item number (index 0 shows "1") and the controller's
				// MaximumPrintCount as the upper limit.
				FormReviewOrderAdjustItemsXL dlg = new FormReviewOrderAdjustItemsXL(
					(IRenderable) info,										//_info
					info.ProductMakeoverQuantity,							//quantity
					"" + (index + 1),										//number
					info.ProductName,						//productName
					((FormBatchSelectTN6.IController) MyController).MaximumPrintCount	//max
					);

				dlg.Update ();

				if (dlg.ShowDialog () == System.Windows.Forms.DialogResult.OK)
				{
					// On OK, the chosen quantity is written back into the product info object as
					// well as returned.
					newQuantity = info.ProductMakeoverQuantity = dlg.Quantity;
							
				}
				dlg.Dispose ();
				dlg = null;
			}
			catch(Exception) {}

			return newQuantity;
		}
		public override bool PreviousVisible
		{
			get
			{
				return true;
			}
		}
		public override String PreviousBtnKey
		{
			get
			{
				return "Common.SmallDone";
			}
		}
		public override String PreviousTextKey
		{
			get
			{
				return "Common.Done";
			}
		}

		public override bool StartOverVisible
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// The start-over slot is shown as a Previous button, while the previous slot above shows
		/// Done.
		/// </summary>
		public override String StartOverBtnKey
		{
			get
			{
				return "Navigate.Previous";
			}
		}
		public override String StartOverTextKey
		{
			get
			{
				return "ICE_BTN_PREVIOUS";
			}
		}
		public String PreviousReflectionKey
		{
			get
			{
				return "Common.SmallYellowReflection";
			}
		}
		public String ActionReflectionKey
		{
			get
			{
				return null;
			}
		}
		public String StartOverReflectionKey
		{
			get
			{
				return null;
			}
		}

		public override bool QueueManagerButtonVisible
		{
			get
			{
				return false;
			}
		}
		public override bool QueueManagerButtonVisibleWhenIdle
		{
			get
			{
				return false;
			}
		}
		public bool ActionVisible
		{
			get
			{
				return false;
			}
		}


		protected override bool VerifyStartOver()
		{
			return true;
		}

		protected override bool VerifyPrevious()
		{
			return true;
		}

		public override void HandlePrevious()
		{
			// Dispose of timer here to prevent user from activating it in the background while
			// viewing confirmation dialog.
			RefreshTimer = null;

			base.HandlePrevious();
		}

		public override bool HandleStartOver()
		{
			// Dispose of timer here to prevent user from activating it in the background while
			// viewing confirmation dialog.
			RefreshTimer = null;

			base.HandleStartOver();
			return (true);
		}
		#region TIMEOUT FUNCTIONALITY

		public override void HandleTimeout()
		{
			// A timeout calls the base start-over path directly rather than this class's
			// HandleStartOver, so the timer is disposed here first.
			RefreshTimer = null;
			base.HandleStartOver();
		}

		#endregion
		/// <summary>
		/// Updates the visibility of the controls and starts the refresh timer.
		/// </summary>
		public override  void KioskViewActivated()
		{
			base.KioskViewActivated ();

			SetVisibilityOfStuff();

			// The getter builds a fresh timer whenever the last one was disposed, so each
			// activation starts a new one.
			RefreshTimer.Start();

		}



		/// <summary>
		/// Re-send the order.
		/// </summary>
		private void buttonReMake_Click(object sender, EventArgs e)
		{
			try
			{
				// A remake is attempted only when the order has prints. With zero prints the click
				// does nothing, and the finally clears a wait box that was never shown.
				if (((FormBatchSelectTN6.IController) MyController).PrintsOrdered > 0)
				{
					this.MyPleaseWait = "Dialog.PleaseWait";

					// The view then collapses all cells and refreshes quantities regardless of the
					// flag RemakeOrder returns.
					MyController.RemakeOrder(true);

					this.CollapseAllCells ((IBatchSelectionImageCell3) null);

					QuantityChanged ();

					// Sleeping one second on the UI thread keeps the please-wait box up at least
					// that long before the finally removes it.
					System.Threading.Thread.Sleep(1000);
				}
			}
			finally
			{
				this.MyPleaseWait = null;
			}
		}
		/// <summary>
		/// Setting a text key shows a new please-wait box with that text. Setting null hides and
		/// disposes the current box, if any.
		/// </summary>
		private string MyPleaseWait
		{
			set
			{
				if (value == null)
				{
					if (_pleaseWaitBox != null)
					{
						_pleaseWaitBox.Visible = false;
						_pleaseWaitBox.Dispose();
						_pleaseWaitBox = null;
					}
				}
				else
				{
					_pleaseWaitBox = new PleaseWaitDialogXL();
				
					_pleaseWaitBox.SetLabelText(value);

					_pleaseWaitBox.SetLabelFontCategory(TextCategory.PleaseWaitDialog);

					_pleaseWaitBox.Visible = true;

					_pleaseWaitBox.Update ();
				}
			}
		}


		private void _refreshTimer_Tick(Object myObject,EventArgs myEventArgs)
		{
			// Each tick disposes the current timer and, only while the form is visible, builds and
			// starts a new one through the getter. Once the view is hidden, no timer remains until
			// the next activation.
			RefreshTimer = null;

			/* 
				* We don't really need to do anything other than disposing of the old timer and creating another one.
				* Try to minimize the amount of work this method is doing since we don't have another thread to do work in.
				*/
			if (this.Visible)
			{
				fieldProductsCompleted.Text = "" + MyController.ProductsCompleted;

				RefreshTimer.Start();
			}
		}


		#region Refresh Timer properties

		private System.Windows.Forms.Timer RefreshTimer
		{
			get
			{
				// The lock keeps creation here and disposal in the setter from interleaving.
				lock (this)
				{
					if (_refreshTimer == null)
					{
						// Create a timer with a specified interval.
						_refreshTimer = new System.Windows.Forms.Timer();

						// Only a non-zero period sets an interval and hooks the Tick handler; for
						// example, 10 seconds gives Interval 10000 ms. With 0, the started timer
						// runs at its default interval but refreshes nothing.
						if (_refreshTimerInSeconds != 0)
						{
							// convert to milliseconds
							_refreshTimer.Interval = 1000 * _refreshTimerInSeconds;

							// Hook up the Elapsed event for the timer.
							_refreshTimer.Tick += new EventHandler(_refreshTimer_Tick);
						}
					}

					return _refreshTimer;
				}
			}
			set
			{
				try
				{
					lock (this)
					{
						// Only null is acted on: it stops, unhooks and disposes the timer so the
						// getter builds a new one. A non-null value is ignored.
						if (value == null && _refreshTimer != null)
						{
							_refreshTimer.Stop();

							_refreshTimer.Tick -= new EventHandler(_refreshTimer_Tick);

							_refreshTimer.Dispose();

							_refreshTimer = null;
						}

					}
				}
				catch (Exception){}

			}
		}
		#endregion Refresh Timer properties

		#region Do not use overrides


		/// <summary>
		/// Left empty so this view never starts or stops the base form's media-gone checks.
		/// </summary>
		protected override void StartCheckingForMediaGoneIfNeeded()
		{
		}


		protected override void StopCheckingForMediaGoneIfNeeded()
		{
		}

		#endregion Do not use overrides

	}//end class
}//end namespace
