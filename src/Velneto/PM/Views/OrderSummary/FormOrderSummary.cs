/*
 * Shows the current order as a paged table of up to six line items with quantity and subtotal
 * columns, a total, and up to three upsell slots, taking every value from a controller reached
 * through the nested IController interfaces. The host calls KioskViewActivated each time the view
 * appears. It tells the controller the form is entering, resets paging, fills the labels, shows or
 * hides buttons by controller flags, assigns the upsell slots and plays audio. The button handlers
 * detach the upsell click handlers and pass the press on to the controller. The place-order action
 * goes through only when the controller's minimum-quantity check succeeds; otherwise a message box
 * shows the controller's text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.OrderSummary
{
	public class FormOrderSummary : KioskFormBase, IKioskViewTransition, IKioskActionSettings, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition3
	{
		/// <summary>
		/// Contract the form reads order state from and reports presses to. Line items are
		/// addressed by zero-based index below LineItemCount, and promos by index below
		/// NumberOfPromos.
		/// </summary>
		public interface IController
		{
			void EnteringForm();
			void ExitingForm();
			void MoreShoppingPressed();
			void ReviewItemsPressed();
			void AddCDPressed();
			void AddDVDPressed();
            void CustomButton1Pressed();
			void PromoButtonPressed(string appToLaunch);
			int LineItemCount { get; }
			int NumberOfPromos { get; }
			bool IsPricingEnabled { get; }
			bool IsCDorDVDInOrder { get; }
			bool IsPhotoBookInOrder { get; }
			bool IsCDUpsellEnabled { get; }
			bool IsDVDUpsellEnabled { get; }
			bool IsPhotoBookUpsellEnabled{get;}
			string CDUpsellButtonGraphicID { get; }
			string CDUpsellButtonLabelID { get; }
			string DVDUpsellButtonGraphicID { get; }
			string DVDUpsellButtonLabelID { get; }
			bool IsCustomButton1Enabled { get; }
			string CustomButton1GraphicID { get; }
			string CustomButton1LabelID { get; }
			string TotalLabel { get; }
			string TotalAmountFormatted{ get; }
			string GetLineItemName(int index);
			string GetLineItemAmountFormatted(int index);
            string GetPromoButtonText(int index);
            string GetPromoButtonGraphic(int index);
			string GetPromoButtonApplication(int index);
			bool IsPhotoBookApplication(string appName);
			int GetLineItemQuantity(Int32 index);
			bool PreviousVisible { get; }
			/// <summary>
			/// Declared with a setter, but the form only reads these two flags, once per
			/// activation.
			/// </summary>
			bool ShowOrderMoreButton { get; set; }
			bool ShowReviewButton { get; set; }
			bool CanMakeDVDProduct { get; }
			bool HidePassiveUpsells { get; }
			void DiscountCodePressed();

			// Support for 'Learn More' dialog
			string[] LearnMoreList();
		}

		public interface IController2:IController
		{
            // returns the next active upsell
            string NextActiveUpsell();
            void DoActiveUpsell(string upsell);
		}

		public interface IController3 : IController2
		{
			bool IsPhotoGiftInOrder { get; }
			bool LineItemShowPricing(int _curItemIdx);
			bool IsQualifiedForCoupon {get;}
			bool IsPromoCodeEnabled { get; }
			bool IsLearnMoreEnabled{get;}
			void HandleLearnMore();
		}

		public interface IController4 : IController3
		{
			/// <summary>
			/// Returns true when the order may proceed; when it returns false, msg holds the text
			/// shown to the user.
			/// </summary>
			bool HiddenMinimumPrintQtyBySystemConfigFulfilled(out string msg);
		}
		/// <summary>
		/// Uses as, so this is null when Controller is not an IController; every later member
		/// access then throws.
		/// </summary>
		protected IController MyController
		{
			get
			{
				return Controller as IController;
			}
		}

		/// <summary>
		/// The direct casts below throw InvalidCastException when the controller lacks the derived
		/// interface. KioskViewActivated needs IController3 and HandleAction needs IController4.
		/// </summary>
		protected IController2 MyController2
		{
			get
			{
				return (IController2) MyController;
			}
		}

		protected IController3 MyController3
		{
			get
			{
				return (IController3) MyController;
			}
		}

		protected IController4 MyController4
		{
			get
			{
				return (IController4) MyController;
			}
		}

		/// <summary>
		/// Must match the length of the three line-item label arrays built in the constructor,
		/// because the loops index those arrays up to this bound.
		/// </summary>
		private const Int32 NumLineItems	= 6;
		/// <summary>
		/// Must match the length of the upsell button and label arrays; SetupUpsellPromoButtons
		/// fills at most this many slots.
		/// </summary>
		private const Int32 NumUpsells		= 3;

		private System.ComponentModel.Container components = null;
		private ImageButton orderMoreBtn;
		private TransparentLabel orderMoreLbl;
		private ImageBox imageBox1;
		private TransparentLabel orderSummaryLbl;
		private ImageButton reviewOrderBtn;
		private TransparentLabel reviewOrderLbl;
		private TransparentLabel totalLbl;
		private TransparentLabel totalValue;
		private ImageButton scrollUpBtn;
		private ImageButton scrollDownBtn;
		private TransparentLabel itemLbl;
		private TransparentLabel quantityLbl;
		private TransparentLabel subtotalLbl;
		private TransparentLabel item1Lbl;
		private TransparentLabel quantity1Lbl;
		private TransparentLabel subtotal1Lbl;
		private TransparentLabel quantity2Lbl;
		private TransparentLabel item2Lbl;
		private TransparentLabel quantity3Lbl;
		private TransparentLabel item3Lbl;
		private TransparentLabel quantity4Lbl;
		private TransparentLabel item4Lbl;
		private TransparentLabel quantity5Lbl;
		private TransparentLabel item5Lbl;
		private TransparentLabel quantity6Lbl;
		private TransparentLabel item6Lbl;
		private TransparentLabel subtotal2Lbl;
		private TransparentLabel subtotal3Lbl;
		private TransparentLabel subtotal4Lbl;
		private TransparentLabel subtotal5Lbl;
		private TransparentLabel subtotal6Lbl;
		private ImageButton upsell1Btn;
		private TransparentLabel upsell1Lbl;
		private TransparentLabel upsell2Lbl;
		private ImageButton upsell2Btn;
		private TransparentLabel upsell3Lbl;
		private ImageButton upsell3Btn;
		private ImageBox scrollBackground;
		private ImageBox totalBox;
		private ImageButton customButton1;
		private TransparentLabel customButton1Lbl;
		protected RetailPlatform.Logging.LoggingHelper _logger;
		private TransparentLabel[] _itemLabels;
		private TransparentLabel[] _quantityLabels;
		private TransparentLabel[] _subtotalLabels;
		private TransparentLabel[] _upsellLabels;
		private ImageButton[] _upsellButtons;
		/// <summary>
		/// Kept as single delegate instances so the same handlers can be attached to and detached
		/// from the upsell buttons as the slots are reassigned.
		/// </summary>
		private EventHandler _cdUpsellClickHandler;
		private EventHandler _dvdUpsellClickHandler;
		/// <summary>
		/// Index of the next line item to display; after DisplayLineItems it is one past the last
		/// row shown.
		/// </summary>
		private int _curItemIdx;
		/// <summary>
		/// Zero-based page of six rows.
		/// </summary>
		private int _curPage;
		/// <summary>
		/// Count of upsell slots filled so far, which is also the next free slot.
		/// </summary>
		private int _curUpsellIndex;
		protected string _noUpsellsAudioKey;
		protected string _noUpsellsTextKey;
		private BorderPanel buttonPanel;
		private ImageBox menuDivider;
		private TransparentLabel transparentLabelCoupon;
		private ImageBox imageBoxCouponOffer;
		private ImageButton promoCodeButton;
		private ImageButton learnMoreButton;
		private TransparentLabel promoCodeLabel;
		/// <summary>
		/// Set to true by the review, CD and DVD handlers before control passes to the controller;
		/// available to subclasses.
		/// </summary>
		protected bool IwillBeBack;
		
		/// <summary>
		/// Builds only the controls; the label arrays, handlers and logger stay unset, so runtime
		/// use needs the ViewSettings constructor.
		/// </summary>
		public FormOrderSummary()
		{
			InitializeComponent();
		}

		public FormOrderSummary(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();
			_logger = new RetailPlatform.Logging.LoggingHelper("FormOrderSummary");
			_cdUpsellClickHandler = new EventHandler(cdUpsellBtn_Click);
			_dvdUpsellClickHandler = new EventHandler(dvdUpsellBtn_Click);
			
			// Each navigator attribute below overrides a default only when it is non-empty;
			// otherwise _noUpsellsAudioKey and _noUpsellsTextKey stay null.
			string noUpsellsAudioKey = viewSettings.Navigator.GetAttribute("NoUpsellsAudioKey", "");

			if (noUpsellsAudioKey!=null && noUpsellsAudioKey.Length > 0)
			{
				_noUpsellsAudioKey = noUpsellsAudioKey;
			}

			//Update message text key to special text for splash screen when no upsells to show
			string messageTextKey = viewSettings.Navigator.GetAttribute("MessageTextKey", "");
			if (messageTextKey!=null && messageTextKey.Length > 0)
			{
				// Field initializers run before this body, so a configured key replaces the
				// default message key.
				_messageTextKey = messageTextKey;
			}
			string noUpsellsTextKey = viewSettings.Navigator.GetAttribute("MessageTextKeyNoUpsells", "");

			if (noUpsellsTextKey!=null && noUpsellsTextKey.Length > 0)
			{
				_noUpsellsTextKey = noUpsellsTextKey;
			}
               
  
            //set the yes background
            string backgroundYesKey = viewSettings.Navigator.GetAttribute("BackgroundYesVideo", "");
            if (backgroundYesKey != null && backgroundYesKey.Length > 0)
            {
                // Replaces the background key that InitializeComponent assigned to imageBox1.
                imageBox1.DatabaseKey = backgroundYesKey;
            }

			// Built after InitializeComponent has created the controls; array position is the
			// on-screen row, so index 0 is the top row.
			_itemLabels = new TransparentLabel[] {item1Lbl, item2Lbl, item3Lbl, item4Lbl, item5Lbl, item6Lbl};
			_quantityLabels = new TransparentLabel[] { quantity1Lbl, quantity2Lbl, quantity3Lbl, quantity4Lbl, quantity5Lbl, quantity6Lbl};
			_subtotalLabels = new TransparentLabel[] { subtotal1Lbl, subtotal2Lbl, subtotal3Lbl, subtotal4Lbl, subtotal5Lbl, subtotal6Lbl};

			_upsellLabels = new TransparentLabel[] { upsell1Lbl, upsell2Lbl, upsell3Lbl};
			_upsellButtons = new ImageButton[] { upsell1Btn, upsell2Btn, upsell3Btn};
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

				// Remove 'click' event handlers. This check is necessary because the event
				// handlers are only added when the form has focus, and they are only removed
				// after the form losses focus.
				this.orderMoreBtn.Click -= new System.EventHandler(this.orderMoreBtn_Click);
				this.reviewOrderBtn.Click -= new System.EventHandler(this.reviewOrderBtn_Click);
				this.scrollUpBtn.Click -= new System.EventHandler(this.scrollUpBtn_Click);
				this.scrollDownBtn.Click -= new System.EventHandler(this.scrollDownBtn_Click);
				this.customButton1.Click -= new System.EventHandler(this.customButton1_Click);
				for (int i = 0; i < _upsellButtons.Length; i++)
				{
					this._upsellButtons[i].Click -= _dvdUpsellClickHandler;
					this._upsellButtons[i].Click -= _cdUpsellClickHandler;
					this._upsellButtons[i].Click -= new System.EventHandler(this.promoUpsellBtn_Click);
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Resource key for the subtotal column header, applied only when pricing is enabled;
		/// subclasses can override it.
		/// </summary>
		public virtual string SubTotalText()
		{
			return "FormOrderSummary.SubTotalLabel";
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.orderMoreBtn = new ImageButton();
			this.orderMoreLbl = new TransparentLabel();
			this.imageBox1 = new ImageBox();
			this.orderSummaryLbl = new TransparentLabel();
			this.reviewOrderBtn = new ImageButton();
			this.reviewOrderLbl = new TransparentLabel();
			this.totalLbl = new TransparentLabel();
			this.totalValue = new TransparentLabel();
			this.scrollUpBtn = new ImageButton();
			this.scrollDownBtn = new ImageButton();
			this.itemLbl = new TransparentLabel();
			this.quantityLbl = new TransparentLabel();
			this.subtotalLbl = new TransparentLabel();
			this.item1Lbl = new TransparentLabel();
			this.quantity1Lbl = new TransparentLabel();
			this.subtotal1Lbl = new TransparentLabel();
			this.subtotal2Lbl = new TransparentLabel();
			this.quantity2Lbl = new TransparentLabel();
			this.item2Lbl = new TransparentLabel();
			this.subtotal3Lbl = new TransparentLabel();
			this.quantity3Lbl = new TransparentLabel();
			this.item3Lbl = new TransparentLabel();
			this.subtotal4Lbl = new TransparentLabel();
			this.quantity4Lbl = new TransparentLabel();
			this.item4Lbl = new TransparentLabel();
			this.subtotal5Lbl = new TransparentLabel();
			this.quantity5Lbl = new TransparentLabel();
			this.item5Lbl = new TransparentLabel();
			this.subtotal6Lbl = new TransparentLabel();
			this.quantity6Lbl = new TransparentLabel();
			this.item6Lbl = new TransparentLabel();
			this.upsell1Btn = new ImageButton();
			this.upsell1Lbl = new TransparentLabel();
			this.upsell2Lbl = new TransparentLabel();
			this.upsell2Btn = new ImageButton();
			this.upsell3Lbl = new TransparentLabel();
			this.upsell3Btn = new ImageButton();
			this.scrollBackground = new ImageBox();
			this.totalBox = new ImageBox();
			this.customButton1 = new ImageButton();
			this.customButton1Lbl = new TransparentLabel();
			this.buttonPanel = new BorderPanel();
			this.menuDivider = new ImageBox();
			this.transparentLabelCoupon = new TransparentLabel();
			this.imageBoxCouponOffer = new ImageBox();
			this.promoCodeButton = new ImageButton();
			this.learnMoreButton = new ImageButton();
			this.promoCodeLabel = new TransparentLabel();
			this.SuspendLayout();
			// 
			// orderMoreBtn
			// 
			this.orderMoreBtn.AudioCategory = (AudioCategory)3;
			this.orderMoreBtn.DatabaseKey = "FormOrderSummary.OrderMore";
			this.orderMoreBtn.FontCategory = (TextCategory)12;
			this.orderMoreBtn.Hilighted = false;
			this.orderMoreBtn.IdentifierForControl = null;
			this.orderMoreBtn.Location = new System.Drawing.Point(816, 297);
			this.orderMoreBtn.Name = "orderMoreBtn";
			this.orderMoreBtn.SecureLogging = false;
			this.orderMoreBtn.Size = new System.Drawing.Size(104, 84);
			this.orderMoreBtn.StaticContentControl = true;
			this.orderMoreBtn.TabIndex = 7;
			this.orderMoreBtn.Text = "orderMoreBtn";
			this.orderMoreBtn.TextAlignLocked = false;
			this.orderMoreBtn.TextColorKey = null;
			this.orderMoreBtn.TextDatabaseKey = null;
			this.orderMoreBtn.TextFontCategory = (TextCategory)12;
			this.orderMoreBtn.TextMargin = 0;
			this.orderMoreBtn.TextOpacity = 255;
			this.orderMoreBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.orderMoreBtn.TextUseParentText = false;
			this.orderMoreBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.orderMoreBtn.Click += new System.EventHandler(this.orderMoreBtn_Click);
			// 
			// orderMoreLbl
			// 
			this.orderMoreLbl.DatabaseKey = "FormOrderSummary.OrderMoreLabel";
			this.orderMoreLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.orderMoreLbl.FontCategory = (TextCategory)4;
			this.orderMoreLbl.ForeColor = System.Drawing.Color.White;
			this.orderMoreLbl.IdentifierForControl = null;
			this.orderMoreLbl.Location = new System.Drawing.Point(781, 384);
			this.orderMoreLbl.Name = "orderMoreLbl";
			this.orderMoreLbl.Size = new System.Drawing.Size(176, 80);
			this.orderMoreLbl.StaticContentControl = true;
			this.orderMoreLbl.TabIndex = 8;
			this.orderMoreLbl.Text = "orderMoreLbl";
			this.orderMoreLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.orderMoreLbl.TextAlignLocked = false;
			this.orderMoreLbl.TextColorKey = null;
			this.orderMoreLbl.TextDatabaseKey = "FormOrderSummary.OrderMoreLabel";
			this.orderMoreLbl.TextFontCategory = (TextCategory)4;
			this.orderMoreLbl.TextMargin = 0;
			this.orderMoreLbl.TextOpacity = 255;
			this.orderMoreLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.orderMoreLbl.TextUseParentText = true;
			this.orderMoreLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// imageBox1
			// 
			this.imageBox1.DatabaseKey = "FormOrderSummary.SummaryPlatform";
			this.imageBox1.Location = new System.Drawing.Point(0, 81);
			this.imageBox1.Name = "imageBox1";
			this.imageBox1.Size = new System.Drawing.Size(702, 679);
			this.imageBox1.TabIndex = 9;
			// 
			// orderSummaryLbl
			// 
			this.orderSummaryLbl.DatabaseKey = "FormOrderSummary.OrderSummaryLabel";
			this.orderSummaryLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.orderSummaryLbl.FontCategory = (TextCategory)10;
			this.orderSummaryLbl.ForeColor = System.Drawing.Color.White;
			this.orderSummaryLbl.IdentifierForControl = null;
			this.orderSummaryLbl.Location = new System.Drawing.Point(36, 99);
			this.orderSummaryLbl.Name = "orderSummaryLbl";
			this.orderSummaryLbl.Size = new System.Drawing.Size(617, 26);
			this.orderSummaryLbl.StaticContentControl = true;
			this.orderSummaryLbl.TabIndex = 10;
			this.orderSummaryLbl.Text = "transparentLabel1";
			this.orderSummaryLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.orderSummaryLbl.TextAlignLocked = false;
			this.orderSummaryLbl.TextColorKey = null;
			this.orderSummaryLbl.TextDatabaseKey = "FormOrderSummary.OrderSummaryLabel";
			this.orderSummaryLbl.TextFontCategory = (TextCategory)10;
			this.orderSummaryLbl.TextMargin = 0;
			this.orderSummaryLbl.TextOpacity = 255;
			this.orderSummaryLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.orderSummaryLbl.TextUseParentText = true;
			this.orderSummaryLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// reviewOrderBtn
			// 
			this.reviewOrderBtn.AudioCategory = (AudioCategory)3;
			this.reviewOrderBtn.DatabaseKey = "FormOrderSummary.ReviewItems";
			this.reviewOrderBtn.FontCategory = (TextCategory)12;
			this.reviewOrderBtn.Hilighted = false;
			this.reviewOrderBtn.IdentifierForControl = null;
			this.reviewOrderBtn.Location = new System.Drawing.Point(48, 421);
			this.reviewOrderBtn.Name = "reviewOrderBtn";
			this.reviewOrderBtn.SecureLogging = false;
			this.reviewOrderBtn.Size = new System.Drawing.Size(79, 79);
			this.reviewOrderBtn.StaticContentControl = true;
			this.reviewOrderBtn.TabIndex = 11;
			this.reviewOrderBtn.Text = "reviewOrderBtn";
			this.reviewOrderBtn.TextAlignLocked = false;
			this.reviewOrderBtn.TextColorKey = null;
			this.reviewOrderBtn.TextDatabaseKey = null;
			this.reviewOrderBtn.TextFontCategory = (TextCategory)12;
			this.reviewOrderBtn.TextMargin = 0;
			this.reviewOrderBtn.TextOpacity = 255;
			this.reviewOrderBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.reviewOrderBtn.TextUseParentText = false;
			this.reviewOrderBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.reviewOrderBtn.Click += new System.EventHandler(this.reviewOrderBtn_Click);
			// 
			// reviewOrderLbl
			// 
			this.reviewOrderLbl.DatabaseKey = "FormOrderSummary.ReviewItemsLabel";
			this.reviewOrderLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.reviewOrderLbl.FontCategory = (TextCategory)4;
			this.reviewOrderLbl.ForeColor = System.Drawing.Color.White;
			this.reviewOrderLbl.IdentifierForControl = null;
			this.reviewOrderLbl.Location = new System.Drawing.Point(18, 500);
			this.reviewOrderLbl.Name = "reviewOrderLbl";
			this.reviewOrderLbl.Size = new System.Drawing.Size(140, 36);
			this.reviewOrderLbl.StaticContentControl = true;
			this.reviewOrderLbl.TabIndex = 12;
			this.reviewOrderLbl.Text = "reviewOrderLbl";
			this.reviewOrderLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.reviewOrderLbl.TextAlignLocked = false;
			this.reviewOrderLbl.TextColorKey = null;
			this.reviewOrderLbl.TextDatabaseKey = "FormOrderSummary.ReviewItemsLabel";
			this.reviewOrderLbl.TextFontCategory = (TextCategory)4;
			this.reviewOrderLbl.TextMargin = 0;
			this.reviewOrderLbl.TextOpacity = 255;
			this.reviewOrderLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.reviewOrderLbl.TextUseParentText = true;
			this.reviewOrderLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// totalLbl
			// 
			this.totalLbl.DatabaseKey = "FormOrderSummart.TotalLabel";
			this.totalLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.totalLbl.FontCategory = (TextCategory)10;
			this.totalLbl.ForeColor = System.Drawing.Color.White;
			this.totalLbl.IdentifierForControl = null;
			this.totalLbl.Location = new System.Drawing.Point(328, 422);
			this.totalLbl.Name = "totalLbl";
			this.totalLbl.Size = new System.Drawing.Size(226, 26);
			this.totalLbl.StaticContentControl = true;
			this.totalLbl.TabIndex = 13;
			this.totalLbl.Text = "totalLbl";
			this.totalLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.totalLbl.TextAlignLocked = false;
			this.totalLbl.TextColorKey = null;
			this.totalLbl.TextDatabaseKey = "FormOrderSummart.TotalLabel";
			this.totalLbl.TextFontCategory = (TextCategory)10;
			this.totalLbl.TextMargin = 0;
			this.totalLbl.TextOpacity = 255;
			this.totalLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.totalLbl.TextUseParentText = true;
			this.totalLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// totalValue
			// 
			this.totalValue.DatabaseKey = null;
			this.totalValue.Font = new System.Drawing.Font("Arial", 10F);
			this.totalValue.FontCategory = (TextCategory)25;
			this.totalValue.ForeColor = System.Drawing.Color.White;
			this.totalValue.IdentifierForControl = null;
			this.totalValue.Location = new System.Drawing.Point(567, 422);
			this.totalValue.Name = "totalValue";
			this.totalValue.Size = new System.Drawing.Size(99, 26);
			this.totalValue.StaticContentControl = true;
			this.totalValue.TabIndex = 14;
			this.totalValue.Text = "totalValue";
			this.totalValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.totalValue.TextAlignLocked = false;
			this.totalValue.TextColorKey = null;
			this.totalValue.TextDatabaseKey = null;
			this.totalValue.TextFontCategory = (TextCategory)25;
			this.totalValue.TextMargin = 0;
			this.totalValue.TextOpacity = 255;
			this.totalValue.TextTrimming = System.Drawing.StringTrimming.Word;
			this.totalValue.TextUseParentText = true;
			this.totalValue.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// scrollUpBtn
			// 
			this.scrollUpBtn.DatabaseKey = "Common.ScrollArrowUp";
			this.scrollUpBtn.FontCategory = (TextCategory)12;
			this.scrollUpBtn.Hilighted = false;
			this.scrollUpBtn.IdentifierForControl = null;
			this.scrollUpBtn.Location = new System.Drawing.Point(626, 166);
			this.scrollUpBtn.Name = "scrollUpBtn";
			this.scrollUpBtn.SecureLogging = false;
			this.scrollUpBtn.Size = new System.Drawing.Size(64, 64);
			this.scrollUpBtn.StaticContentControl = true;
			this.scrollUpBtn.TabIndex = 15;
			this.scrollUpBtn.Text = "scrollUpBtn";
			this.scrollUpBtn.TextAlignLocked = false;
			this.scrollUpBtn.TextColorKey = null;
			this.scrollUpBtn.TextDatabaseKey = null;
			this.scrollUpBtn.TextFontCategory = (TextCategory)12;
			this.scrollUpBtn.TextMargin = 0;
			this.scrollUpBtn.TextOpacity = 255;
			this.scrollUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.scrollUpBtn.TextUseParentText = false;
			this.scrollUpBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.scrollUpBtn.Click += new System.EventHandler(this.scrollUpBtn_Click);
			// 
			// scrollDownBtn
			// 
			this.scrollDownBtn.DatabaseKey = "Common.ScrollArrowDown";
			this.scrollDownBtn.FontCategory = (TextCategory)12;
			this.scrollDownBtn.Hilighted = false;
			this.scrollDownBtn.IdentifierForControl = null;
			this.scrollDownBtn.Location = new System.Drawing.Point(626, 362);
			this.scrollDownBtn.Name = "scrollDownBtn";
			this.scrollDownBtn.SecureLogging = false;
			this.scrollDownBtn.Size = new System.Drawing.Size(64, 64);
			this.scrollDownBtn.StaticContentControl = true;
			this.scrollDownBtn.TabIndex = 16;
			this.scrollDownBtn.Text = "scrollDownBtn";
			this.scrollDownBtn.TextAlignLocked = false;
			this.scrollDownBtn.TextColorKey = null;
			this.scrollDownBtn.TextDatabaseKey = null;
			this.scrollDownBtn.TextFontCategory = (TextCategory)12;
			this.scrollDownBtn.TextMargin = 0;
			this.scrollDownBtn.TextOpacity = 255;
			this.scrollDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.scrollDownBtn.TextUseParentText = false;
			this.scrollDownBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.scrollDownBtn.Click += new System.EventHandler(this.scrollDownBtn_Click);
			// 
			// itemLbl
			// 
			this.itemLbl.DatabaseKey = "FormOrderSummary.ItemLabel";
			this.itemLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.itemLbl.FontCategory = (TextCategory)5;
			this.itemLbl.ForeColor = System.Drawing.Color.White;
			this.itemLbl.IdentifierForControl = null;
			this.itemLbl.Location = new System.Drawing.Point(200, 136);
			this.itemLbl.Name = "itemLbl";
			this.itemLbl.Size = new System.Drawing.Size(256, 24);
			this.itemLbl.StaticContentControl = true;
			this.itemLbl.TabIndex = 17;
			this.itemLbl.Text = "itemLbl";
			this.itemLbl.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.itemLbl.TextAlignLocked = false;
			this.itemLbl.TextColorKey = null;
			this.itemLbl.TextDatabaseKey = "FormOrderSummary.ItemLabel";
			this.itemLbl.TextFontCategory = (TextCategory)5;
			this.itemLbl.TextMargin = 0;
			this.itemLbl.TextOpacity = 255;
			this.itemLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.itemLbl.TextUseParentText = true;
			this.itemLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// quantityLbl
			// 
			this.quantityLbl.DatabaseKey = "FormOrderSummary.QuantityLabel";
			this.quantityLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.quantityLbl.FontCategory = (TextCategory)5;
			this.quantityLbl.ForeColor = System.Drawing.Color.White;
			this.quantityLbl.IdentifierForControl = null;
			this.quantityLbl.Location = new System.Drawing.Point(48, 136);
			this.quantityLbl.Name = "quantityLbl";
			this.quantityLbl.Size = new System.Drawing.Size(136, 24);
			this.quantityLbl.StaticContentControl = true;
			this.quantityLbl.TabIndex = 18;
			this.quantityLbl.Text = "quantityLbl";
			this.quantityLbl.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.quantityLbl.TextAlignLocked = false;
			this.quantityLbl.TextColorKey = null;
			this.quantityLbl.TextDatabaseKey = "FormOrderSummary.QuantityLabel";
			this.quantityLbl.TextFontCategory = (TextCategory)5;
			this.quantityLbl.TextMargin = 0;
			this.quantityLbl.TextOpacity = 255;
			this.quantityLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.quantityLbl.TextUseParentText = true;
			this.quantityLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// subtotalLbl
			// 
			this.subtotalLbl.DatabaseKey = "FormOrderSummary.SubTotalLabel";
			this.subtotalLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.subtotalLbl.FontCategory = (TextCategory)5;
			this.subtotalLbl.ForeColor = System.Drawing.Color.White;
			this.subtotalLbl.IdentifierForControl = null;
			this.subtotalLbl.Location = new System.Drawing.Point(358, 139);
			this.subtotalLbl.Name = "subtotalLbl";
			this.subtotalLbl.Size = new System.Drawing.Size(242, 21);
			this.subtotalLbl.StaticContentControl = true;
			this.subtotalLbl.TabIndex = 19;
			this.subtotalLbl.Text = "subtotalLbl";
			this.subtotalLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.subtotalLbl.TextAlignLocked = false;
			this.subtotalLbl.TextColorKey = null;
			this.subtotalLbl.TextDatabaseKey = "FormOrderSummary.SubTotalLabel";
			this.subtotalLbl.TextFontCategory = (TextCategory)5;
			this.subtotalLbl.TextMargin = 0;
			this.subtotalLbl.TextOpacity = 255;
			this.subtotalLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.subtotalLbl.TextUseParentText = true;
			this.subtotalLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// item1Lbl
			// 
			this.item1Lbl.DatabaseKey = null;
			this.item1Lbl.Font = new System.Drawing.Font("Arial", 10F);
			this.item1Lbl.FontCategory = (TextCategory)4;
			this.item1Lbl.ForeColor = System.Drawing.Color.White;
			this.item1Lbl.IdentifierForControl = null;
			this.item1Lbl.Location = new System.Drawing.Point(200, 166);
			this.item1Lbl.Name = "item1Lbl";
			this.item1Lbl.Size = new System.Drawing.Size(282, 40);
			this.item1Lbl.StaticContentControl = true;
			this.item1Lbl.TabIndex = 20;
			this.item1Lbl.Text = "item1Lbl";
			this.item1Lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.item1Lbl.TextAlignLocked = false;
			this.item1Lbl.TextColorKey = null;
			this.item1Lbl.TextDatabaseKey = null;
			this.item1Lbl.TextFontCategory = (TextCategory)4;
			this.item1Lbl.TextMargin = 0;
			this.item1Lbl.TextOpacity = 255;
			this.item1Lbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.item1Lbl.TextUseParentText = true;
			this.item1Lbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// quantity1Lbl
			// 
			this.quantity1Lbl.DatabaseKey = null;
			this.quantity1Lbl.Font = new System.Drawing.Font("Arial", 10F);
			this.quantity1Lbl.FontCategory = (TextCategory)4;
			this.quantity1Lbl.ForeColor = System.Drawing.Color.White;
			this.quantity1Lbl.IdentifierForControl = null;
			this.quantity1Lbl.Location = new System.Drawing.Point(72, 166);
			this.quantity1Lbl.Name = "quantity1Lbl";
			this.quantity1Lbl.Size = new System.Drawing.Size(52, 40);
			this.quantity1Lbl.StaticContentControl = true;
			this.quantity1Lbl.TabIndex = 21;
			this.quantity1Lbl.Text = "quantity1Lbl";
			this.quantity1Lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.quantity1Lbl.TextAlignLocked = false;
			this.quantity1Lbl.TextColorKey = null;
			this.quantity1Lbl.TextDatabaseKey = null;
			this.quantity1Lbl.TextFontCategory = (TextCategory)4;
			this.quantity1Lbl.TextMargin = 0;
			this.quantity1Lbl.TextOpacity = 255;
			this.quantity1Lbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.quantity1Lbl.TextUseParentText = true;
			this.quantity1Lbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// subtotal1Lbl
			// 
			this.subtotal1Lbl.DatabaseKey = null;
			this.subtotal1Lbl.Font = new System.Drawing.Font("Arial", 10F);
			this.subtotal1Lbl.FontCategory = (TextCategory)19;
			this.subtotal1Lbl.ForeColor = System.Drawing.Color.White;
			this.subtotal1Lbl.IdentifierForControl = null;
			this.subtotal1Lbl.Location = new System.Drawing.Point(496, 166);
			this.subtotal1Lbl.Name = "subtotal1Lbl";
			this.subtotal1Lbl.Size = new System.Drawing.Size(104, 40);
			this.subtotal1Lbl.StaticContentControl = true;
			this.subtotal1Lbl.TabIndex = 22;
			this.subtotal1Lbl.Text = "subtotal1Lbl";
			this.subtotal1Lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.subtotal1Lbl.TextAlignLocked = false;
			this.subtotal1Lbl.TextColorKey = null;
			this.subtotal1Lbl.TextDatabaseKey = null;
			this.subtotal1Lbl.TextFontCategory = (TextCategory)19;
			this.subtotal1Lbl.TextMargin = 0;
			this.subtotal1Lbl.TextOpacity = 255;
			this.subtotal1Lbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.subtotal1Lbl.TextUseParentText = true;
			this.subtotal1Lbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// subtotal2Lbl
			// 
			this.subtotal2Lbl.DatabaseKey = null;
			this.subtotal2Lbl.Font = new System.Drawing.Font("Arial", 10F);
			this.subtotal2Lbl.FontCategory = (TextCategory)19;
			this.subtotal2Lbl.ForeColor = System.Drawing.Color.White;
			this.subtotal2Lbl.IdentifierForControl = null;
			this.subtotal2Lbl.Location = new System.Drawing.Point(496, 208);
			this.subtotal2Lbl.Name = "subtotal2Lbl";
			this.subtotal2Lbl.Size = new System.Drawing.Size(104, 40);
			this.subtotal2Lbl.StaticContentControl = true;
			this.subtotal2Lbl.TabIndex = 25;
			this.subtotal2Lbl.Text = "subtotal2Lbl";
			this.subtotal2Lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.subtotal2Lbl.TextAlignLocked = false;
			this.subtotal2Lbl.TextColorKey = null;
			this.subtotal2Lbl.TextDatabaseKey = null;
			this.subtotal2Lbl.TextFontCategory = (TextCategory)19;
			this.subtotal2Lbl.TextMargin = 0;
			this.subtotal2Lbl.TextOpacity = 255;
			this.subtotal2Lbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.subtotal2Lbl.TextUseParentText = true;
			this.subtotal2Lbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// quantity2Lbl
			// 
			this.quantity2Lbl.DatabaseKey = null;
			this.quantity2Lbl.Font = new System.Drawing.Font("Arial", 10F);
			this.quantity2Lbl.FontCategory = (TextCategory)4;
			this.quantity2Lbl.ForeColor = System.Drawing.Color.White;
			this.quantity2Lbl.IdentifierForControl = null;
			this.quantity2Lbl.Location = new System.Drawing.Point(72, 208);
			this.quantity2Lbl.Name = "quantity2Lbl";
			this.quantity2Lbl.Size = new System.Drawing.Size(52, 40);
			this.quantity2Lbl.StaticContentControl = true;
			this.quantity2Lbl.TabIndex = 24;
			this.quantity2Lbl.Text = "quantity2Lbl";
			this.quantity2Lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.quantity2Lbl.TextAlignLocked = false;
			this.quantity2Lbl.TextColorKey = null;
			this.quantity2Lbl.TextDatabaseKey = null;
			this.quantity2Lbl.TextFontCategory = (TextCategory)4;
			this.quantity2Lbl.TextMargin = 0;
			this.quantity2Lbl.TextOpacity = 255;
			this.quantity2Lbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.quantity2Lbl.TextUseParentText = true;
			this.quantity2Lbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// item2Lbl
			// 
			this.item2Lbl.DatabaseKey = null;
			this.item2Lbl.Font = new System.Drawing.Font("Arial", 10F);
			this.item2Lbl.FontCategory = (TextCategory)4;
			this.item2Lbl.ForeColor = System.Drawing.Color.White;
			this.item2Lbl.IdentifierForControl = null;
			this.item2Lbl.Location = new System.Drawing.Point(200, 208);
			this.item2Lbl.Name = "item2Lbl";
			this.item2Lbl.Size = new System.Drawing.Size(282, 40);
			this.item2Lbl.StaticContentControl = true;
			this.item2Lbl.TabIndex = 23;
			this.item2Lbl.Text = "item2Lbl";
			this.item2Lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.item2Lbl.TextAlignLocked = false;
			this.item2Lbl.TextColorKey = null;
			this.item2Lbl.TextDatabaseKey = null;
			this.item2Lbl.TextFontCategory = (TextCategory)4;
			this.item2Lbl.TextMargin = 0;
			this.item2Lbl.TextOpacity = 255;
			this.item2Lbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.item2Lbl.TextUseParentText = true;
			this.item2Lbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// subtotal3Lbl
			// 
			this.subtotal3Lbl.DatabaseKey = null;
			this.subtotal3Lbl.Font = new System.Drawing.Font("Arial", 10F);
			this.subtotal3Lbl.FontCategory = (TextCategory)19;
			this.subtotal3Lbl.ForeColor = System.Drawing.Color.White;
			this.subtotal3Lbl.IdentifierForControl = null;
			this.subtotal3Lbl.Location = new System.Drawing.Point(496, 250);
			this.subtotal3Lbl.Name = "subtotal3Lbl";
			this.subtotal3Lbl.Size = new System.Drawing.Size(104, 40);
			this.subtotal3Lbl.StaticContentControl = true;
			this.subtotal3Lbl.TabIndex = 28;
			this.subtotal3Lbl.Text = "subtotal3Lbl";
			this.subtotal3Lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.subtotal3Lbl.TextAlignLocked = false;
			this.subtotal3Lbl.TextColorKey = null;
			this.subtotal3Lbl.TextDatabaseKey = null;
			this.subtotal3Lbl.TextFontCategory = (TextCategory)19;
			this.subtotal3Lbl.TextMargin = 0;
			this.subtotal3Lbl.TextOpacity = 255;
			this.subtotal3Lbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.subtotal3Lbl.TextUseParentText = true;
			this.subtotal3Lbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// quantity3Lbl
			// 
			this.quantity3Lbl.DatabaseKey = null;
			this.quantity3Lbl.Font = new System.Drawing.Font("Arial", 10F);
			this.quantity3Lbl.FontCategory = (TextCategory)4;
			this.quantity3Lbl.ForeColor = System.Drawing.Color.White;
			this.quantity3Lbl.IdentifierForControl = null;
			this.quantity3Lbl.Location = new System.Drawing.Point(72, 250);
			this.quantity3Lbl.Name = "quantity3Lbl";
			this.quantity3Lbl.Size = new System.Drawing.Size(52, 40);
			this.quantity3Lbl.StaticContentControl = true;
			this.quantity3Lbl.TabIndex = 27;
			this.quantity3Lbl.Text = "quantity3Lbl";
			this.quantity3Lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.quantity3Lbl.TextAlignLocked = false;
			this.quantity3Lbl.TextColorKey = null;
			this.quantity3Lbl.TextDatabaseKey = null;
			this.quantity3Lbl.TextFontCategory = (TextCategory)4;
			this.quantity3Lbl.TextMargin = 0;
			this.quantity3Lbl.TextOpacity = 255;
			this.quantity3Lbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.quantity3Lbl.TextUseParentText = true;
			this.quantity3Lbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// item3Lbl
			// 
			this.item3Lbl.DatabaseKey = null;
			this.item3Lbl.Font = new System.Drawing.Font("Arial", 10F);
			this.item3Lbl.FontCategory = (TextCategory)4;
			this.item3Lbl.ForeColor = System.Drawing.Color.White;
			this.item3Lbl.IdentifierForControl = null;
			this.item3Lbl.Location = new System.Drawing.Point(200, 250);
			this.item3Lbl.Name = "item3Lbl";
			this.item3Lbl.Size = new System.Drawing.Size(282, 40);
			this.item3Lbl.StaticContentControl = true;
			this.item3Lbl.TabIndex = 26;
			this.item3Lbl.Text = "item3Lbl";
			this.item3Lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.item3Lbl.TextAlignLocked = false;
			this.item3Lbl.TextColorKey = null;
			this.item3Lbl.TextDatabaseKey = null;
			this.item3Lbl.TextFontCategory = (TextCategory)4;
			this.item3Lbl.TextMargin = 0;
			this.item3Lbl.TextOpacity = 255;
			this.item3Lbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.item3Lbl.TextUseParentText = true;
			this.item3Lbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// subtotal4Lbl
			// 
			this.subtotal4Lbl.DatabaseKey = null;
			this.subtotal4Lbl.Font = new System.Drawing.Font("Arial", 10F);
			this.subtotal4Lbl.FontCategory = (TextCategory)19;
			this.subtotal4Lbl.ForeColor = System.Drawing.Color.White;
			this.subtotal4Lbl.IdentifierForControl = null;
			this.subtotal4Lbl.Location = new System.Drawing.Point(496, 292);
			this.subtotal4Lbl.Name = "subtotal4Lbl";
			this.subtotal4Lbl.Size = new System.Drawing.Size(104, 40);
			this.subtotal4Lbl.StaticContentControl = true;
			this.subtotal4Lbl.TabIndex = 31;
			this.subtotal4Lbl.Text = "subtotal4Lbl";
			this.subtotal4Lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.subtotal4Lbl.TextAlignLocked = false;
			this.subtotal4Lbl.TextColorKey = null;
			this.subtotal4Lbl.TextDatabaseKey = null;
			this.subtotal4Lbl.TextFontCategory = (TextCategory)19;
			this.subtotal4Lbl.TextMargin = 0;
			this.subtotal4Lbl.TextOpacity = 255;
			this.subtotal4Lbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.subtotal4Lbl.TextUseParentText = true;
			this.subtotal4Lbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// quantity4Lbl
			// 
			this.quantity4Lbl.DatabaseKey = null;
			this.quantity4Lbl.Font = new System.Drawing.Font("Arial", 10F);
			this.quantity4Lbl.FontCategory = (TextCategory)4;
			this.quantity4Lbl.ForeColor = System.Drawing.Color.White;
			this.quantity4Lbl.IdentifierForControl = null;
			this.quantity4Lbl.Location = new System.Drawing.Point(72, 292);
			this.quantity4Lbl.Name = "quantity4Lbl";
			this.quantity4Lbl.Size = new System.Drawing.Size(52, 40);
			this.quantity4Lbl.StaticContentControl = true;
			this.quantity4Lbl.TabIndex = 30;
			this.quantity4Lbl.Text = "quantity4Lbl";
			this.quantity4Lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.quantity4Lbl.TextAlignLocked = false;
			this.quantity4Lbl.TextColorKey = null;
			this.quantity4Lbl.TextDatabaseKey = null;
			this.quantity4Lbl.TextFontCategory = (TextCategory)4;
			this.quantity4Lbl.TextMargin = 0;
			this.quantity4Lbl.TextOpacity = 255;
			this.quantity4Lbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.quantity4Lbl.TextUseParentText = true;
			this.quantity4Lbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// item4Lbl
			// 
			this.item4Lbl.DatabaseKey = null;
			this.item4Lbl.Font = new System.Drawing.Font("Arial", 10F);
			this.item4Lbl.FontCategory = (TextCategory)4;
			this.item4Lbl.ForeColor = System.Drawing.Color.White;
			this.item4Lbl.IdentifierForControl = null;
			this.item4Lbl.Location = new System.Drawing.Point(200, 292);
			this.item4Lbl.Name = "item4Lbl";
			this.item4Lbl.Size = new System.Drawing.Size(282, 40);
			this.item4Lbl.StaticContentControl = true;
			this.item4Lbl.TabIndex = 29;
			this.item4Lbl.Text = "item4Lbl";
			this.item4Lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.item4Lbl.TextAlignLocked = false;
			this.item4Lbl.TextColorKey = null;
			this.item4Lbl.TextDatabaseKey = null;
			this.item4Lbl.TextFontCategory = (TextCategory)4;
			this.item4Lbl.TextMargin = 0;
			this.item4Lbl.TextOpacity = 255;
			this.item4Lbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.item4Lbl.TextUseParentText = true;
			this.item4Lbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// subtotal5Lbl
			// 
			this.subtotal5Lbl.DatabaseKey = null;
			this.subtotal5Lbl.Font = new System.Drawing.Font("Arial", 10F);
			this.subtotal5Lbl.FontCategory = (TextCategory)19;
			this.subtotal5Lbl.ForeColor = System.Drawing.Color.White;
			this.subtotal5Lbl.IdentifierForControl = null;
			this.subtotal5Lbl.Location = new System.Drawing.Point(496, 334);
			this.subtotal5Lbl.Name = "subtotal5Lbl";
			this.subtotal5Lbl.Size = new System.Drawing.Size(104, 40);
			this.subtotal5Lbl.StaticContentControl = true;
			this.subtotal5Lbl.TabIndex = 34;
			this.subtotal5Lbl.Text = "subtotal5Lbl";
			this.subtotal5Lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.subtotal5Lbl.TextAlignLocked = false;
			this.subtotal5Lbl.TextColorKey = null;
			this.subtotal5Lbl.TextDatabaseKey = null;
			this.subtotal5Lbl.TextFontCategory = (TextCategory)19;
			this.subtotal5Lbl.TextMargin = 0;
			this.subtotal5Lbl.TextOpacity = 255;
			this.subtotal5Lbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.subtotal5Lbl.TextUseParentText = true;
			this.subtotal5Lbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// quantity5Lbl
			// 
			this.quantity5Lbl.DatabaseKey = null;
			this.quantity5Lbl.Font = new System.Drawing.Font("Arial", 10F);
			this.quantity5Lbl.FontCategory = (TextCategory)4;
			this.quantity5Lbl.ForeColor = System.Drawing.Color.White;
			this.quantity5Lbl.IdentifierForControl = null;
			this.quantity5Lbl.Location = new System.Drawing.Point(72, 334);
			this.quantity5Lbl.Name = "quantity5Lbl";
			this.quantity5Lbl.Size = new System.Drawing.Size(52, 40);
			this.quantity5Lbl.StaticContentControl = true;
			this.quantity5Lbl.TabIndex = 33;
			this.quantity5Lbl.Text = "quantity5Lbl";
			this.quantity5Lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.quantity5Lbl.TextAlignLocked = false;
			this.quantity5Lbl.TextColorKey = null;
			this.quantity5Lbl.TextDatabaseKey = null;
			this.quantity5Lbl.TextFontCategory = (TextCategory)4;
			this.quantity5Lbl.TextMargin = 0;
			this.quantity5Lbl.TextOpacity = 255;
			this.quantity5Lbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.quantity5Lbl.TextUseParentText = true;
			this.quantity5Lbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// item5Lbl
			// 
			this.item5Lbl.DatabaseKey = null;
			this.item5Lbl.Font = new System.Drawing.Font("Arial", 10F);
			this.item5Lbl.FontCategory = (TextCategory)4;
			this.item5Lbl.ForeColor = System.Drawing.Color.White;
			this.item5Lbl.IdentifierForControl = null;
			this.item5Lbl.Location = new System.Drawing.Point(200, 334);
			this.item5Lbl.Name = "item5Lbl";
			this.item5Lbl.Size = new System.Drawing.Size(282, 40);
			this.item5Lbl.StaticContentControl = true;
			this.item5Lbl.TabIndex = 32;
			this.item5Lbl.Text = "item5Lbl";
			this.item5Lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.item5Lbl.TextAlignLocked = false;
			this.item5Lbl.TextColorKey = null;
			this.item5Lbl.TextDatabaseKey = null;
			this.item5Lbl.TextFontCategory = (TextCategory)4;
			this.item5Lbl.TextMargin = 0;
			this.item5Lbl.TextOpacity = 255;
			this.item5Lbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.item5Lbl.TextUseParentText = true;
			this.item5Lbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// subtotal6Lbl
			// 
			this.subtotal6Lbl.DatabaseKey = null;
			this.subtotal6Lbl.Font = new System.Drawing.Font("Arial", 10F);
			this.subtotal6Lbl.FontCategory = (TextCategory)19;
			this.subtotal6Lbl.ForeColor = System.Drawing.Color.White;
			this.subtotal6Lbl.IdentifierForControl = null;
			this.subtotal6Lbl.Location = new System.Drawing.Point(496, 376);
			this.subtotal6Lbl.Name = "subtotal6Lbl";
			this.subtotal6Lbl.Size = new System.Drawing.Size(104, 40);
			this.subtotal6Lbl.StaticContentControl = true;
			this.subtotal6Lbl.TabIndex = 37;
			this.subtotal6Lbl.Text = "subtotal6Lbl";
			this.subtotal6Lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.subtotal6Lbl.TextAlignLocked = false;
			this.subtotal6Lbl.TextColorKey = null;
			this.subtotal6Lbl.TextDatabaseKey = null;
			this.subtotal6Lbl.TextFontCategory = (TextCategory)19;
			this.subtotal6Lbl.TextMargin = 0;
			this.subtotal6Lbl.TextOpacity = 255;
			this.subtotal6Lbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.subtotal6Lbl.TextUseParentText = true;
			this.subtotal6Lbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// quantity6Lbl
			// 
			this.quantity6Lbl.DatabaseKey = null;
			this.quantity6Lbl.Font = new System.Drawing.Font("Arial", 10F);
			this.quantity6Lbl.FontCategory = (TextCategory)4;
			this.quantity6Lbl.ForeColor = System.Drawing.Color.White;
			this.quantity6Lbl.IdentifierForControl = null;
			this.quantity6Lbl.Location = new System.Drawing.Point(72, 376);
			this.quantity6Lbl.Name = "quantity6Lbl";
			this.quantity6Lbl.Size = new System.Drawing.Size(52, 40);
			this.quantity6Lbl.StaticContentControl = true;
			this.quantity6Lbl.TabIndex = 36;
			this.quantity6Lbl.Text = "quantity6Lbl";
			this.quantity6Lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.quantity6Lbl.TextAlignLocked = false;
			this.quantity6Lbl.TextColorKey = null;
			this.quantity6Lbl.TextDatabaseKey = null;
			this.quantity6Lbl.TextFontCategory = (TextCategory)4;
			this.quantity6Lbl.TextMargin = 0;
			this.quantity6Lbl.TextOpacity = 255;
			this.quantity6Lbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.quantity6Lbl.TextUseParentText = true;
			this.quantity6Lbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// item6Lbl
			// 
			this.item6Lbl.DatabaseKey = null;
			this.item6Lbl.Font = new System.Drawing.Font("Arial", 10F);
			this.item6Lbl.FontCategory = (TextCategory)4;
			this.item6Lbl.ForeColor = System.Drawing.Color.White;
			this.item6Lbl.IdentifierForControl = null;
			this.item6Lbl.Location = new System.Drawing.Point(200, 376);
			this.item6Lbl.Name = "item6Lbl";
			this.item6Lbl.Size = new System.Drawing.Size(282, 40);
			this.item6Lbl.StaticContentControl = true;
			this.item6Lbl.TabIndex = 35;
			this.item6Lbl.Text = "item6Lbl";
			this.item6Lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.item6Lbl.TextAlignLocked = false;
			this.item6Lbl.TextColorKey = null;
			this.item6Lbl.TextDatabaseKey = null;
			this.item6Lbl.TextFontCategory = (TextCategory)4;
			this.item6Lbl.TextMargin = 0;
			this.item6Lbl.TextOpacity = 255;
			this.item6Lbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.item6Lbl.TextUseParentText = true;
			this.item6Lbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// upsell1Btn
			// 
			this.upsell1Btn.AudioCategory = (AudioCategory)3;
			this.upsell1Btn.DatabaseKey = "";
			this.upsell1Btn.FontCategory = (TextCategory)12;
			this.upsell1Btn.Hilighted = false;
			this.upsell1Btn.IdentifierForControl = null;
			this.upsell1Btn.Location = new System.Drawing.Point(76, 559);
			this.upsell1Btn.Name = "upsell1Btn";
			this.upsell1Btn.SecureLogging = false;
			this.upsell1Btn.Size = new System.Drawing.Size(128, 128);
			this.upsell1Btn.StaticContentControl = false;
			this.upsell1Btn.TabIndex = 38;
			this.upsell1Btn.Text = "upsell1Btn";
			this.upsell1Btn.TextAlignLocked = false;
			this.upsell1Btn.TextColorKey = null;
			this.upsell1Btn.TextDatabaseKey = null;
			this.upsell1Btn.TextFontCategory = (TextCategory)12;
			this.upsell1Btn.TextMargin = 0;
			this.upsell1Btn.TextOpacity = 255;
			this.upsell1Btn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.upsell1Btn.TextUseParentText = false;
			this.upsell1Btn.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// upsell1Lbl
			// 
			this.upsell1Lbl.DatabaseKey = null;
			this.upsell1Lbl.Font = new System.Drawing.Font("Arial", 10F);
			this.upsell1Lbl.FontCategory = (TextCategory)5;
			this.upsell1Lbl.ForeColor = System.Drawing.Color.White;
			this.upsell1Lbl.IdentifierForControl = null;
			this.upsell1Lbl.Location = new System.Drawing.Point(52, 696);
			this.upsell1Lbl.Name = "upsell1Lbl";
			this.upsell1Lbl.Size = new System.Drawing.Size(176, 56);
			this.upsell1Lbl.StaticContentControl = true;
			this.upsell1Lbl.TabIndex = 39;
			this.upsell1Lbl.Text = "upsell1Lbl";
			this.upsell1Lbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.upsell1Lbl.TextAlignLocked = false;
			this.upsell1Lbl.TextColorKey = null;
			this.upsell1Lbl.TextDatabaseKey = null;
			this.upsell1Lbl.TextFontCategory = (TextCategory)5;
			this.upsell1Lbl.TextMargin = 0;
			this.upsell1Lbl.TextOpacity = 255;
			this.upsell1Lbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.upsell1Lbl.TextUseParentText = true;
			this.upsell1Lbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// upsell2Lbl
			// 
			this.upsell2Lbl.DatabaseKey = null;
			this.upsell2Lbl.Font = new System.Drawing.Font("Arial", 10F);
			this.upsell2Lbl.FontCategory = (TextCategory)5;
			this.upsell2Lbl.ForeColor = System.Drawing.Color.White;
			this.upsell2Lbl.IdentifierForControl = null;
			this.upsell2Lbl.Location = new System.Drawing.Point(264, 696);
			this.upsell2Lbl.Name = "upsell2Lbl";
			this.upsell2Lbl.Size = new System.Drawing.Size(176, 56);
			this.upsell2Lbl.StaticContentControl = true;
			this.upsell2Lbl.TabIndex = 41;
			this.upsell2Lbl.Text = "upsell2Lbl";
			this.upsell2Lbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.upsell2Lbl.TextAlignLocked = false;
			this.upsell2Lbl.TextColorKey = null;
			this.upsell2Lbl.TextDatabaseKey = null;
			this.upsell2Lbl.TextFontCategory = (TextCategory)5;
			this.upsell2Lbl.TextMargin = 0;
			this.upsell2Lbl.TextOpacity = 255;
			this.upsell2Lbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.upsell2Lbl.TextUseParentText = true;
			this.upsell2Lbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// upsell2Btn
			// 
			this.upsell2Btn.AudioCategory = (AudioCategory)3;
			this.upsell2Btn.DatabaseKey = "";
			this.upsell2Btn.FontCategory = (TextCategory)12;
			this.upsell2Btn.Hilighted = false;
			this.upsell2Btn.IdentifierForControl = null;
			this.upsell2Btn.Location = new System.Drawing.Point(288, 559);
			this.upsell2Btn.Name = "upsell2Btn";
			this.upsell2Btn.SecureLogging = false;
			this.upsell2Btn.Size = new System.Drawing.Size(128, 128);
			this.upsell2Btn.StaticContentControl = false;
			this.upsell2Btn.TabIndex = 40;
			this.upsell2Btn.Text = "upsell2Btn";
			this.upsell2Btn.TextAlignLocked = false;
			this.upsell2Btn.TextColorKey = null;
			this.upsell2Btn.TextDatabaseKey = null;
			this.upsell2Btn.TextFontCategory = (TextCategory)12;
			this.upsell2Btn.TextMargin = 0;
			this.upsell2Btn.TextOpacity = 255;
			this.upsell2Btn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.upsell2Btn.TextUseParentText = false;
			this.upsell2Btn.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// upsell3Lbl
			// 
			this.upsell3Lbl.DatabaseKey = null;
			this.upsell3Lbl.Font = new System.Drawing.Font("Arial", 10F);
			this.upsell3Lbl.FontCategory = (TextCategory)5;
			this.upsell3Lbl.ForeColor = System.Drawing.Color.White;
			this.upsell3Lbl.IdentifierForControl = null;
			this.upsell3Lbl.Location = new System.Drawing.Point(476, 696);
			this.upsell3Lbl.Name = "upsell3Lbl";
			this.upsell3Lbl.Size = new System.Drawing.Size(176, 56);
			this.upsell3Lbl.StaticContentControl = true;
			this.upsell3Lbl.TabIndex = 43;
			this.upsell3Lbl.Text = "upsell3Lbl";
			this.upsell3Lbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.upsell3Lbl.TextAlignLocked = false;
			this.upsell3Lbl.TextColorKey = null;
			this.upsell3Lbl.TextDatabaseKey = null;
			this.upsell3Lbl.TextFontCategory = (TextCategory)5;
			this.upsell3Lbl.TextMargin = 0;
			this.upsell3Lbl.TextOpacity = 255;
			this.upsell3Lbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.upsell3Lbl.TextUseParentText = true;
			this.upsell3Lbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// upsell3Btn
			// 
			this.upsell3Btn.AudioCategory = (AudioCategory)3;
			this.upsell3Btn.DatabaseKey = "";
			this.upsell3Btn.FontCategory = (TextCategory)12;
			this.upsell3Btn.Hilighted = false;
			this.upsell3Btn.IdentifierForControl = null;
			this.upsell3Btn.Location = new System.Drawing.Point(500, 559);
			this.upsell3Btn.Name = "upsell3Btn";
			this.upsell3Btn.SecureLogging = false;
			this.upsell3Btn.Size = new System.Drawing.Size(128, 128);
			this.upsell3Btn.StaticContentControl = false;
			this.upsell3Btn.TabIndex = 42;
			this.upsell3Btn.Text = "upsell3Btn";
			this.upsell3Btn.TextAlignLocked = false;
			this.upsell3Btn.TextColorKey = null;
			this.upsell3Btn.TextDatabaseKey = null;
			this.upsell3Btn.TextFontCategory = (TextCategory)12;
			this.upsell3Btn.TextMargin = 0;
			this.upsell3Btn.TextOpacity = 255;
			this.upsell3Btn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.upsell3Btn.TextUseParentText = false;
			this.upsell3Btn.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// scrollBackground
			// 
			this.scrollBackground.DatabaseKey = "FormOrderSummary.ScrollBackground";
			this.scrollBackground.Location = new System.Drawing.Point(626, 219);
			this.scrollBackground.Name = "scrollBackground";
			this.scrollBackground.Size = new System.Drawing.Size(63, 143);
			this.scrollBackground.TabIndex = 44;
			// 
			// totalBox
			// 
			this.totalBox.DatabaseKey = "FormOrderSummary.TotalBox";
			this.totalBox.Location = new System.Drawing.Point(554, 422);
			this.totalBox.Name = "totalBox";
			this.totalBox.Size = new System.Drawing.Size(122, 30);
			this.totalBox.TabIndex = 57;
			// 
			// customButton1
			// 
			this.customButton1.AudioCategory = (AudioCategory)3;
			this.customButton1.DatabaseKey = "";
			this.customButton1.FontCategory = (TextCategory)12;
			this.customButton1.Hilighted = false;
			this.customButton1.IdentifierForControl = null;
			this.customButton1.Location = new System.Drawing.Point(829, 571);
			this.customButton1.Name = "customButton1";
			this.customButton1.SecureLogging = false;
			this.customButton1.Size = new System.Drawing.Size(79, 79);
			this.customButton1.StaticContentControl = false;
			this.customButton1.TabIndex = 58;
			this.customButton1.Text = "customButton1";
			this.customButton1.TextAlignLocked = false;
			this.customButton1.TextColorKey = null;
			this.customButton1.TextDatabaseKey = null;
			this.customButton1.TextFontCategory = (TextCategory)12;
			this.customButton1.TextMargin = 0;
			this.customButton1.TextOpacity = 255;
			this.customButton1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.customButton1.TextUseParentText = false;
			this.customButton1.Trimming = System.Drawing.StringTrimming.Word;
			this.customButton1.Click += new System.EventHandler(this.customButton1_Click);
			// 
			// customButton1Lbl
			// 
			this.customButton1Lbl.DatabaseKey = "";
			this.customButton1Lbl.Font = new System.Drawing.Font("Arial", 10F);
			this.customButton1Lbl.FontCategory = (TextCategory)4;
			this.customButton1Lbl.ForeColor = System.Drawing.Color.White;
			this.customButton1Lbl.IdentifierForControl = null;
			this.customButton1Lbl.Location = new System.Drawing.Point(790, 658);
			this.customButton1Lbl.Name = "customButton1Lbl";
			this.customButton1Lbl.Size = new System.Drawing.Size(160, 48);
			this.customButton1Lbl.StaticContentControl = true;
			this.customButton1Lbl.TabIndex = 59;
			this.customButton1Lbl.Text = "customButton1Lbl";
			this.customButton1Lbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.customButton1Lbl.TextAlignLocked = false;
			this.customButton1Lbl.TextColorKey = null;
			this.customButton1Lbl.TextDatabaseKey = "";
			this.customButton1Lbl.TextFontCategory = (TextCategory)4;
			this.customButton1Lbl.TextMargin = 0;
			this.customButton1Lbl.TextOpacity = 255;
			this.customButton1Lbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.customButton1Lbl.TextUseParentText = true;
			this.customButton1Lbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// buttonPanel
			// 
			this.buttonPanel.BackColor = System.Drawing.SystemColors.Control;
			this.buttonPanel.DatabaseKey = "Common.LongButtonPanel";
			this.buttonPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonPanel.Location = new System.Drawing.Point(704, 238);
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new System.Drawing.Size(320, 527);
			this.buttonPanel.TabIndex = 60;
			// 
			// menuDivider
			// 
			this.menuDivider.DatabaseKey = "Common.HorizLine";
			this.menuDivider.Location = new System.Drawing.Point(718, 242);
			this.menuDivider.Name = "menuDivider";
			this.menuDivider.Size = new System.Drawing.Size(300, 3);
			this.menuDivider.TabIndex = 95;
			// 
			// transparentLabelCoupon
			// 
			this.transparentLabelCoupon.DatabaseKey = "FormOrderSummary.CouponOffer";
			this.transparentLabelCoupon.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabelCoupon.FontCategory = (TextCategory)3;
			this.transparentLabelCoupon.ForeColor = System.Drawing.Color.White;
			this.transparentLabelCoupon.IdentifierForControl = null;
			this.transparentLabelCoupon.Location = new System.Drawing.Point(147, 469);
			this.transparentLabelCoupon.Name = "transparentLabelCoupon";
			this.transparentLabelCoupon.Size = new System.Drawing.Size(219, 72);
			this.transparentLabelCoupon.StaticContentControl = true;
			this.transparentLabelCoupon.TabIndex = 96;
			this.transparentLabelCoupon.Text = "transparentLabel1";
			this.transparentLabelCoupon.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.transparentLabelCoupon.TextAlignLocked = false;
			this.transparentLabelCoupon.TextColorKey = "";
			this.transparentLabelCoupon.TextDatabaseKey = "FormOrderSummary.CouponOffer";
			this.transparentLabelCoupon.TextFontCategory = (TextCategory)3;
			this.transparentLabelCoupon.TextMargin = 0;
			this.transparentLabelCoupon.TextOpacity = 255;
			this.transparentLabelCoupon.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabelCoupon.TextUseParentText = true;
			this.transparentLabelCoupon.Trimming = System.Drawing.StringTrimming.Word;
			this.transparentLabelCoupon.Visible = false;
			// 
			// imageBoxCouponOffer
			// 
			this.imageBoxCouponOffer.DatabaseKey = "FormOrderSummary.CouponOffer";
			this.imageBoxCouponOffer.Location = new System.Drawing.Point(161, 435);
			this.imageBoxCouponOffer.Name = "imageBoxCouponOffer";
			this.imageBoxCouponOffer.Size = new System.Drawing.Size(67, 49);
			this.imageBoxCouponOffer.TabIndex = 98;
			// 
			// promoCodeButton
			// 
			this.promoCodeButton.AudioCategory = (AudioCategory)3;
			this.promoCodeButton.DatabaseKey = "DiscountCodeButton";
			this.promoCodeButton.FontCategory = (TextCategory)12;
			this.promoCodeButton.Hilighted = false;
			this.promoCodeButton.IdentifierForControl = null;
			this.promoCodeButton.Location = new System.Drawing.Point(409, 466);
			this.promoCodeButton.Name = "promoCodeButton";
			this.promoCodeButton.SecureLogging = false;
			this.promoCodeButton.Size = new System.Drawing.Size(200, 79);
			this.promoCodeButton.StaticContentControl = true;
			this.promoCodeButton.TabIndex = 99;
			this.promoCodeButton.Text = "enterPromoCodeButton";
			this.promoCodeButton.TextAlignLocked = false;
			this.promoCodeButton.TextColorKey = null;
			this.promoCodeButton.TextDatabaseKey = "FormOrderSummary.EnterCode";
			this.promoCodeButton.TextFontCategory = (TextCategory)12;
			this.promoCodeButton.TextMargin = 0;
			this.promoCodeButton.TextOpacity = 255;
			this.promoCodeButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.promoCodeButton.TextUseParentText = false;
			this.promoCodeButton.Trimming = System.Drawing.StringTrimming.Word;
			this.promoCodeButton.Click += new System.EventHandler(this.promoCodeButton_Click);
			// 
			// learnMoreButton
			// 
			this.learnMoreButton.AudioCategory = (AudioCategory)3;
			this.learnMoreButton.DatabaseKey = "InfoButton";
			this.learnMoreButton.FontCategory = (TextCategory)12;
			this.learnMoreButton.Hilighted = false;
			this.learnMoreButton.IdentifierForControl = null;
			this.learnMoreButton.Location = new System.Drawing.Point(597, 466);
			this.learnMoreButton.Name = "learnMoreButton";
			this.learnMoreButton.SecureLogging = false;
			this.learnMoreButton.Size = new System.Drawing.Size(79, 79);
			this.learnMoreButton.StaticContentControl = true;
			this.learnMoreButton.TabIndex = 100;
			this.learnMoreButton.Text = "imageButton1";
			this.learnMoreButton.TextAlignLocked = false;
			this.learnMoreButton.TextColorKey = null;
			this.learnMoreButton.TextDatabaseKey = null;
			this.learnMoreButton.TextFontCategory = (TextCategory)12;
			this.learnMoreButton.TextMargin = 0;
			this.learnMoreButton.TextOpacity = 255;
			this.learnMoreButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.learnMoreButton.TextUseParentText = false;
			this.learnMoreButton.Trimming = System.Drawing.StringTrimming.Word;
			this.learnMoreButton.Click += new System.EventHandler(this.learnMoreButton_Click);
			// 
			// promoCodeLabel
			// 
			this.promoCodeLabel.BackColor = System.Drawing.Color.Transparent;
			this.promoCodeLabel.DatabaseKey = "FormOrderSummary.Promotions";
			this.promoCodeLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.promoCodeLabel.FontCategory = (TextCategory)4;
			this.promoCodeLabel.ForeColor = System.Drawing.Color.Transparent;
			this.promoCodeLabel.IdentifierForControl = null;
			this.promoCodeLabel.Location = new System.Drawing.Point(416, 459);
			this.promoCodeLabel.Name = "promoCodeLabel";
			this.promoCodeLabel.Size = new System.Drawing.Size(240, 20);
			this.promoCodeLabel.StaticContentControl = true;
			this.promoCodeLabel.TabIndex = 101;
			this.promoCodeLabel.Text = "promoCodeLabel";
			this.promoCodeLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.promoCodeLabel.TextAlignLocked = false;
			this.promoCodeLabel.TextColorKey = null;
			this.promoCodeLabel.TextDatabaseKey = "FormOrderSummary.Promotions";
			this.promoCodeLabel.TextFontCategory = (TextCategory)4;
			this.promoCodeLabel.TextMargin = 0;
			this.promoCodeLabel.TextOpacity = 255;
			this.promoCodeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.promoCodeLabel.TextUseParentText = true;
			this.promoCodeLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// FormOrderSummary
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.imageBoxCouponOffer);
			this.Controls.Add(this.transparentLabelCoupon);
			this.Controls.Add(this.orderMoreLbl);
			this.Controls.Add(this.menuDivider);
			this.Controls.Add(this.orderMoreBtn);
			this.Controls.Add(this.customButton1Lbl);
			this.Controls.Add(this.customButton1);
			this.Controls.Add(this.buttonPanel);
			this.Controls.Add(this.totalValue);
			this.Controls.Add(this.totalBox);
			this.Controls.Add(this.totalLbl);
			this.Controls.Add(this.scrollDownBtn);
			this.Controls.Add(this.scrollUpBtn);
			this.Controls.Add(this.scrollBackground);
			this.Controls.Add(this.orderSummaryLbl);
			this.Controls.Add(this.upsell3Lbl);
			this.Controls.Add(this.upsell3Btn);
			this.Controls.Add(this.upsell2Lbl);
			this.Controls.Add(this.upsell2Btn);
			this.Controls.Add(this.upsell1Lbl);
			this.Controls.Add(this.upsell1Btn);
			this.Controls.Add(this.subtotal6Lbl);
			this.Controls.Add(this.quantity6Lbl);
			this.Controls.Add(this.item6Lbl);
			this.Controls.Add(this.subtotal5Lbl);
			this.Controls.Add(this.quantity5Lbl);
			this.Controls.Add(this.item5Lbl);
			this.Controls.Add(this.subtotal4Lbl);
			this.Controls.Add(this.quantity4Lbl);
			this.Controls.Add(this.item4Lbl);
			this.Controls.Add(this.subtotal3Lbl);
			this.Controls.Add(this.quantity3Lbl);
			this.Controls.Add(this.item3Lbl);
			this.Controls.Add(this.subtotal2Lbl);
			this.Controls.Add(this.quantity2Lbl);
			this.Controls.Add(this.item2Lbl);
			this.Controls.Add(this.subtotal1Lbl);
			this.Controls.Add(this.quantity1Lbl);
			this.Controls.Add(this.item1Lbl);
			this.Controls.Add(this.subtotalLbl);
			this.Controls.Add(this.quantityLbl);
			this.Controls.Add(this.itemLbl);
			this.Controls.Add(this.promoCodeLabel);
			this.Controls.Add(this.learnMoreButton);
			this.Controls.Add(this.promoCodeButton);
			this.Controls.Add(this.reviewOrderBtn);
			this.Controls.Add(this.reviewOrderLbl);
			this.Controls.Add(this.imageBox1);
			this.MessageTextKey = "FormOrderSummary.Message";
			this.Name = "FormOrderSummary";
			this.ShowInTaskbar = false;
			this.Text = "FormOrderSummary";
			this.Controls.SetChildIndex(this.imageBox1, 0);
			this.Controls.SetChildIndex(this.reviewOrderLbl, 0);
			this.Controls.SetChildIndex(this.reviewOrderBtn, 0);
			this.Controls.SetChildIndex(this.promoCodeButton, 0);
			this.Controls.SetChildIndex(this.learnMoreButton, 0);
			this.Controls.SetChildIndex(this.promoCodeLabel, 0);
			this.Controls.SetChildIndex(this.itemLbl, 0);
			this.Controls.SetChildIndex(this.quantityLbl, 0);
			this.Controls.SetChildIndex(this.subtotalLbl, 0);
			this.Controls.SetChildIndex(this.item1Lbl, 0);
			this.Controls.SetChildIndex(this.quantity1Lbl, 0);
			this.Controls.SetChildIndex(this.subtotal1Lbl, 0);
			this.Controls.SetChildIndex(this.item2Lbl, 0);
			this.Controls.SetChildIndex(this.quantity2Lbl, 0);
			this.Controls.SetChildIndex(this.subtotal2Lbl, 0);
			this.Controls.SetChildIndex(this.item3Lbl, 0);
			this.Controls.SetChildIndex(this.quantity3Lbl, 0);
			this.Controls.SetChildIndex(this.subtotal3Lbl, 0);
			this.Controls.SetChildIndex(this.item4Lbl, 0);
			this.Controls.SetChildIndex(this.quantity4Lbl, 0);
			this.Controls.SetChildIndex(this.subtotal4Lbl, 0);
			this.Controls.SetChildIndex(this.item5Lbl, 0);
			this.Controls.SetChildIndex(this.quantity5Lbl, 0);
			this.Controls.SetChildIndex(this.subtotal5Lbl, 0);
			this.Controls.SetChildIndex(this.item6Lbl, 0);
			this.Controls.SetChildIndex(this.quantity6Lbl, 0);
			this.Controls.SetChildIndex(this.subtotal6Lbl, 0);
			this.Controls.SetChildIndex(this.upsell1Btn, 0);
			this.Controls.SetChildIndex(this.upsell1Lbl, 0);
			this.Controls.SetChildIndex(this.upsell2Btn, 0);
			this.Controls.SetChildIndex(this.upsell2Lbl, 0);
			this.Controls.SetChildIndex(this.upsell3Btn, 0);
			this.Controls.SetChildIndex(this.upsell3Lbl, 0);
			this.Controls.SetChildIndex(this.orderSummaryLbl, 0);
			this.Controls.SetChildIndex(this.scrollBackground, 0);
			this.Controls.SetChildIndex(this.scrollUpBtn, 0);
			this.Controls.SetChildIndex(this.scrollDownBtn, 0);
			this.Controls.SetChildIndex(this.totalLbl, 0);
			this.Controls.SetChildIndex(this.totalBox, 0);
			this.Controls.SetChildIndex(this.totalValue, 0);
			this.Controls.SetChildIndex(this.buttonPanel, 0);
			this.Controls.SetChildIndex(this.customButton1, 0);
			this.Controls.SetChildIndex(this.customButton1Lbl, 0);
			this.Controls.SetChildIndex(this.orderMoreBtn, 0);
			this.Controls.SetChildIndex(this.menuDivider, 0);
			this.Controls.SetChildIndex(this.orderMoreLbl, 0);
			this.Controls.SetChildIndex(this.transparentLabelCoupon, 0);
			this.Controls.SetChildIndex(this.imageBoxCouponOffer, 0);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Default message key, restored by SetupUpsellPromoButtons whenever at least one upsell
		/// slot is filled.
		/// </summary>
		protected string _messageTextKey = "FormOrderSummary.Message";

		protected override string AudioKey 
		{
			get
			{ 
				// Uses the normal audio when an upsell could appear: a CD or DVD upsell is enabled
				// and no CD or DVD is in the order, or promos exist, or passive upsells are not
				// hidden. Otherwise it uses the no-upsells key.
				if (((MyController.IsCDUpsellEnabled || MyController.IsDVDUpsellEnabled) && 
					!MyController.IsCDorDVDInOrder) ||
					(MyController.NumberOfPromos > 0 || 
					!MyController.HidePassiveUpsells))
				{
					return base.AudioKey;
				}
				else
				{
					return this.NoUpsellsAudioKey;
				}
			}   
			set
			{
				// Writes go straight to the base; only the getter switches keys.
				base.AudioKey = value;
			}
		}
    
		protected virtual string NoUpsellsAudioKey
		{
			get
			{
				// Null when the NoUpsellsAudioKey attribute was absent or empty.
				return this._noUpsellsAudioKey;
			}
		}

		public virtual void KioskViewRemoved()
		{
			MyController.ExitingForm();
		}

		public virtual void KioskViewActivated()
		{
			// Called first so the controller has its state ready before the reads below.
			MyController.EnteringForm();
			// Clears rows and upsell slots left visible by an earlier activation.
			HideLineItems();
			HideUpsells();

			// Scroll controls appear only when the items overflow one page; for example, 7 items
			// show them and 6 do not.
			if (MyController.LineItemCount > NumLineItems)
			{
				this.scrollUpBtn.Show();
				this.scrollDownBtn.Show();
				this.scrollBackground.Show();
			}
			else
			{
				this.scrollUpBtn.Hide();
				this.scrollDownBtn.Hide();
				this.scrollBackground.Hide();
			}

			this.DumpOrderSummaryData();

			// Paging restarts at the top on every activation; DisplayLineItems then advances
			// _curItemIdx past the rows it shows.
			_curItemIdx = 0;
			_curPage = 0;
			DisplayLineItems();

			if (MyController.IsPricingEnabled)
			{
				// Header and total keys come from the controller, so the total caption can differ
				// per order.
				totalLbl.TextDatabaseKey = MyController.TotalLabel;
				subtotalLbl.TextDatabaseKey = this.SubTotalText();
				totalLbl.Show();
				totalBox.Show();
				totalValue.Text = MyController.TotalAmountFormatted;
				totalValue.Show();
				subtotalLbl.Show();
			}
			else
			{
				totalLbl.Hide();
				totalBox.Hide();
				totalValue.Hide();
				subtotalLbl.Hide();
			}

			if (MyController.IsCustomButton1Enabled)
			{
				customButton1.DatabaseKey = MyController.CustomButton1GraphicID;
				customButton1Lbl.DatabaseKey = MyController.CustomButton1LabelID;
				customButton1.Show();
				customButton1Lbl.Show();
			}
			else
			{
				customButton1.Hide();
				customButton1Lbl.Hide();
			}
			
			if (MyController.ShowOrderMoreButton)
			{
				orderMoreBtn.Show();
				orderMoreLbl.Show();
			}
			else
			{
				orderMoreBtn.Hide();
				orderMoreLbl.Hide();
			}

			if (MyController.ShowReviewButton)
			{
				reviewOrderBtn.Show();
				reviewOrderLbl.Show();
			}
			else
			{
				reviewOrderBtn.Hide();
				reviewOrderLbl.Hide();
			}
			
			// Promo, learn-more and coupon controls are hidden first, then re-shown below by the
			// controller flags.
			this.promoCodeButton.Hide();
			this.learnMoreButton.Hide();
			this.promoCodeLabel.Hide();

			//Adding hide stuff for coupon offer
			this.imageBoxCouponOffer.Hide();
			this.transparentLabelCoupon.Hide();

			//Upsell promo buttons, if any, are handled after buttons and lables are hidden
			if (MyController3.IsPromoCodeEnabled)
			{
				this.imageBoxCouponOffer.Visible = false;
				this.transparentLabelCoupon.Visible = false;

				this.promoCodeButton.Enabled = true;
				this.promoCodeButton.Show();
				this.promoCodeButton.RefreshBackground();

				this.promoCodeLabel.Show();
				this.promoCodeLabel.RefreshBackground();

			}
			
			// Learn-more takes the promo button's position when promo codes are off, and sits
			// beside it when they are on.
			if (MyController3.IsLearnMoreEnabled)
			{
				if(!MyController3.IsPromoCodeEnabled)
				{
				    this.learnMoreButton.Location = new System.Drawing.Point(409, 466);
				}
				else
				{
				    this.learnMoreButton.Location = new System.Drawing.Point(597, 466);
				}
				
				this.imageBoxCouponOffer.Visible = false;
				this.transparentLabelCoupon.Visible = false;

				this.learnMoreButton.Show();
                this.learnMoreButton.RefreshBackground();
			}
			else if(MyController3.IsQualifiedForCoupon)
			{
				this.imageBoxCouponOffer.Visible = true;
				this.imageBoxCouponOffer.Show();
				this.imageBoxCouponOffer.RefreshBackground();

				this.transparentLabelCoupon.Visible = true;
				this.transparentLabelCoupon.Show();
			}
			

			if (!MyController.HidePassiveUpsells)
			{
				this.SetupUpsellPromoButtons();
			}
			else
			{
				// Passive upsells hidden means no slots are filled, so the no-upsells text is used
				// directly; it may be null when not configured.
				MessageTextKey = this._noUpsellsTextKey;
			}

			SetupFormName("FormOrderSummary");
			// Runs last, after the message key and visible controls are settled.
			PlayAudio();
		}

		private void orderMoreBtn_Click(object sender, System.EventArgs e)
		{

			// Remove 'click' event handlers. They are only removed when the
			// form has focus, and it must not have focus at this point.
			this._upsellButtons[0].Click -=_cdUpsellClickHandler;
			// The DVD handler is attached only to slot 0 and the CD handler only to slot 0 or 1,
			// which is why just these are detached.
			this._upsellButtons[1].Click -=_cdUpsellClickHandler;
			this._upsellButtons[0].Click -= _dvdUpsellClickHandler;

			MyController.MoreShoppingPressed();
		}

		private void reviewOrderBtn_Click(object sender, System.EventArgs e)
		{

			// Remove 'click' event handlers. They are only removed when the
			// form has focus, and it must not have focus at this point.
			this._upsellButtons[0].Click -=_cdUpsellClickHandler;
			this._upsellButtons[1].Click -=_cdUpsellClickHandler;
			this._upsellButtons[0].Click -= _dvdUpsellClickHandler;

			IwillBeBack = true;
			MyController.ReviewItemsPressed();
		}

		private void customButton1_Click(object sender, System.EventArgs e)
		{
			// Remove 'click' event handlers. They are only removed when the
			// form has focus, and it must not have focus at this point.
			this._upsellButtons[0].Click -=_cdUpsellClickHandler;
			this._upsellButtons[1].Click -=_cdUpsellClickHandler;
			this._upsellButtons[0].Click -= _dvdUpsellClickHandler;

			MyController.CustomButton1Pressed();
		}

		private void scrollUpBtn_Click(object sender, System.EventArgs e)
		{
			// Clamped at page 0. The start index is recomputed from the page, e.g. page 1 starts
			// at item 6.
			_curPage--;

			if (_curPage < 0)	_curPage = 0;

			_curItemIdx = (NumLineItems * _curPage);
			DisplayLineItems();
		}

		private void scrollDownBtn_Click(object sender, System.EventArgs e)
		{
			// No start index is set here: _curItemIdx already points one past the page just shown,
			// so DisplayLineItems continues from there.
			_curPage++;

			DisplayLineItems();
		}

		private void cdUpsellBtn_Click(object sender, System.EventArgs e)
		{
			// Remove 'click' event handlers. They are only removed when the
			// form has focus, and it must not have focus at this point.
			this._upsellButtons[0].Click -=_cdUpsellClickHandler;
			this._upsellButtons[1].Click -=_cdUpsellClickHandler;
			this._upsellButtons[0].Click -= _dvdUpsellClickHandler;

			IwillBeBack = true;
			MyController.AddCDPressed();
		}

		private void dvdUpsellBtn_Click(object sender, System.EventArgs e)
		{
			// Remove 'click' event handlers. They are only removed when the
			// form has focus, and it must not have focus at this point.
			this._upsellButtons[0].Click -=_cdUpsellClickHandler;
			this._upsellButtons[1].Click -=_cdUpsellClickHandler;
			this._upsellButtons[0].Click -= this._dvdUpsellClickHandler;

			IwillBeBack = true;
			MyController.AddDVDPressed();
		}

		private void promoUpsellBtn_Click(object sender, System.EventArgs e)
		{
			// Remove 'click' event handlers. They are only removed when the
			// form has focus, and it must not have focus at this point.
			this._upsellButtons[0].Click -= this._cdUpsellClickHandler;
			this._upsellButtons[1].Click -= this._cdUpsellClickHandler;
			this._upsellButtons[0].Click -= this._dvdUpsellClickHandler;

			// Tag holds the promo application name stored by SetupUpsellPromoButtons.
			MyController.PromoButtonPressed(((ImageButton) sender).Tag.ToString());
		}

		/// <summary>
		/// Hides every content control; subclasses can override it to hide their own controls too.
		/// </summary>
		protected virtual void HideAll()
		{
			HideLineItems();
			HideUpsells();

			imageBox1.Visible = false;
			scrollBackground.Visible = false;
			scrollUpBtn.Visible = false;
			scrollDownBtn.Visible = false;
			totalBox.Visible = false;
			totalLbl.Visible = false;
			totalValue.Visible = false;
			reviewOrderBtn.Visible = false;
			reviewOrderLbl.Visible = false;
			orderMoreBtn.Visible = false;
			orderMoreLbl.Visible = false;
			orderSummaryLbl.Visible = false;
			quantityLbl.Visible = false;
			itemLbl.Visible = false;
			subtotalLbl.Visible = false;
			customButton1.Visible = false;
			customButton1Lbl.Visible = false;

            transparentLabelCoupon.Visible = false;

		}

		/// <summary>
		/// Restores only the background and the fixed headers; rows, totals and buttons must be
		/// shown again by other code such as KioskViewActivated.
		/// </summary>
		protected virtual void UnhideAll()
		{
			imageBox1.Visible = true;
			orderSummaryLbl.Visible = true;
			quantityLbl.Visible = true;
			itemLbl.Visible = true;
		}

		protected void HideLineItems()
		{
			for (int i = 0; i < NumLineItems; i++)
			{
				_itemLabels[i].Hide();
				_quantityLabels[i].Hide();
				_subtotalLabels[i].Hide();
			}
		}

		protected void HideUpsells()
		{
			for (int i = 0; i < NumUpsells; i++)
			{
				_upsellLabels[i].Hide();
				_upsellButtons[i].Hide();
			}
		}

		private void DisplayLineItems()
		{
			HideLineItems();

			// Fills at most six rows, stopping early on the last page. With 14 items, page 0 shows
			// items 0 to 5, page 1 shows 6 to 11, and page 2 shows 12 and 13.
			for (int i = 0; i < NumLineItems && _curItemIdx < MyController.LineItemCount; i ++)
			{
				_itemLabels[i].Text			= MyController.GetLineItemName(_curItemIdx);
				//We need to accommodate the newly added TypeAndOrderSplit Print Types
				int nLineItemQuantity = 0;
				nLineItemQuantity = MyController.GetLineItemQuantity(_curItemIdx);
				if (nLineItemQuantity > 0)
				{
					_quantityLabels[i].Text = nLineItemQuantity.ToString();
				}
				else
				{
					// A quantity of zero or less shows a blank cell instead of a number.
					_quantityLabels[i].Text = " ";
				}
				
				_subtotalLabels[i].Text		= MyController.GetLineItemAmountFormatted(_curItemIdx);

				_itemLabels[i].Show();
				_quantityLabels[i].Show();
                //Show price if show prices set true for order or for the line item
				if (MyController.IsPricingEnabled ||
					MyController3.LineItemShowPricing(_curItemIdx))
				{
					 _subtotalLabels[i].Show();
				}

				_curItemIdx ++;
			}

			// deal with enabling scroll buttons
			if(_curItemIdx >= MyController.LineItemCount)
				scrollDownBtn.Enabled = false;
			else
				scrollDownBtn.Enabled = true;

			// Up is disabled while the shown rows started at item 0. With 14 items: after page 0
			// the index is 6, 6 minus 6 is 0, so up is disabled; after page 2 it is 14, and 14
			// minus 6 is 8, so up is enabled.
			if((_curItemIdx - NumLineItems) <= 0)
				scrollUpBtn.Enabled = false;
			else
				scrollUpBtn.Enabled = true;

		}

		private void SetupUpsellPromoButtons()
		{
			// Slots fill left to right in a fixed priority: DVD, then CD, then promos, until all
			// three are used.
			this._curUpsellIndex = 0;
			if (MyController.IsDVDUpsellEnabled &&
				!MyController.IsCDorDVDInOrder &&
				MyController.CanMakeDVDProduct)
			{
				this._upsellButtons[this._curUpsellIndex].DatabaseKey = MyController.DVDUpsellButtonGraphicID;
				this._upsellLabels[this._curUpsellIndex].TextDatabaseKey = MyController.DVDUpsellButtonLabelID;

				// Each slot detaches all three handlers before attaching one, so repeated
				// activations never stack handlers on a button.
				this._upsellButtons[this._curUpsellIndex].Click -=_cdUpsellClickHandler;
				this._upsellButtons[this._curUpsellIndex].Click -= _dvdUpsellClickHandler;

				this._upsellButtons[this._curUpsellIndex].Click -= new System.EventHandler(this.promoUpsellBtn_Click);
				this._upsellButtons[this._curUpsellIndex].Click += _dvdUpsellClickHandler;
				this._upsellButtons[this._curUpsellIndex].Show();
				this._upsellLabels[this._curUpsellIndex].Show();
				this._curUpsellIndex++;
			}

			// When the DVD upsell took slot 0, the CD upsell lands in slot 1.
			if (MyController.IsCDUpsellEnabled &&
				!MyController.IsCDorDVDInOrder)
			{
				this._upsellButtons[this._curUpsellIndex].DatabaseKey = MyController.CDUpsellButtonGraphicID;
				this._upsellLabels[this._curUpsellIndex].TextDatabaseKey = MyController.CDUpsellButtonLabelID;

				this._upsellButtons[this._curUpsellIndex].Click -= _cdUpsellClickHandler;
				this._upsellButtons[this._curUpsellIndex].Click -= _dvdUpsellClickHandler;

				this._upsellButtons[this._curUpsellIndex].Click -= new System.EventHandler(this.promoUpsellBtn_Click);
				this._upsellButtons[this._curUpsellIndex].Click += _cdUpsellClickHandler;
				this._upsellButtons[this._curUpsellIndex].Show();
				this._upsellLabels[this._curUpsellIndex].Show();
				this._curUpsellIndex++;
			}

			if ( MyController.NumberOfPromos > 0 )
			{
				Int32 idxPromo = 0;
				// Ends when the slots are full or the promos run out; skipped promos use up no
				// slot.
				while (this._curUpsellIndex < this._upsellButtons.Length && idxPromo < MyController.NumberOfPromos )
				{
					bool showButton = true;
					
					// A photo book promo is dropped when the photo book upsell is disabled or a
					// photo book is already in the order.
					if (MyController.IsPhotoBookApplication(MyController.GetPromoButtonApplication(idxPromo)))
					{
						if((!MyController.IsPhotoBookUpsellEnabled) || MyController.IsPhotoBookInOrder)
						{
							showButton = false;
						}
					}
					
					if (showButton)
					{
						this._upsellButtons[this._curUpsellIndex].DatabaseKey = MyController.GetPromoButtonGraphic(idxPromo);
						this._upsellButtons[this._curUpsellIndex].Click -= new System.EventHandler(this.cdUpsellBtn_Click);
						this._upsellButtons[this._curUpsellIndex].Click -= _dvdUpsellClickHandler;
						this._upsellButtons[this._curUpsellIndex].Click -= new System.EventHandler(this.promoUpsellBtn_Click);
						this._upsellButtons[this._curUpsellIndex].Click += new System.EventHandler(this.promoUpsellBtn_Click);
						this._upsellLabels[this._curUpsellIndex].TextDatabaseKey = MyController.GetPromoButtonText(idxPromo);
						// Stored for promoUpsellBtn_Click, which passes it to PromoButtonPressed.
						this._upsellButtons[this._curUpsellIndex].Tag = MyController.GetPromoButtonApplication(idxPromo);
						this._upsellButtons[this._curUpsellIndex].Show();
						this._upsellLabels[this._curUpsellIndex].Show();

						this._curUpsellIndex++;
					}
					
					idxPromo++;
				}
			}

			// Uses the no-upsells text only when nothing was placed and that key is configured;
			// otherwise it uses the normal message key.
			if (this._curUpsellIndex == 0 && 
				this._noUpsellsTextKey != null)
			{
				MessageTextKey = this._noUpsellsTextKey;
			}
			else
			{
				MessageTextKey = this._messageTextKey;
			}

		}


		private void DumpOrderSummaryData()
		{
			object[] arrayPrintNames;
			object[] arrayQuantityPrice;
			
			// Parallel arrays, one entry per line item; each quantity entry is quantity and price
			// joined by a comma, e.g. "2,1.50".
			arrayPrintNames = new object[MyController.LineItemCount];
			arrayQuantityPrice = new object[MyController.LineItemCount];
			for (int i = 0; i < MyController.LineItemCount; i++)
			{
				string printName = MyController.GetLineItemName(i);
				int printQty = MyController.GetLineItemQuantity(i);
				string printPrice = MyController.GetLineItemAmountFormatted(i);
				arrayPrintNames[i] = printName;
				arrayQuantityPrice[i] = printQty.ToString() + "," +
					printPrice;
			}

			// A caching failure is logged and swallowed, so activation goes on.
			try
			{
				// On each activation this runs before SetupFormName, so it uses the Text already
				// on the form.
				string viewName = this.Text;
				CacheViewAutomationData( viewName, arrayPrintNames, arrayQuantityPrice);
			}
			catch (Exception ex)
			{
				_logger.LogErr("in DumpOrderSummaryData() call to CacheViewStateData failed with exception: ",ex.ToString());
			}
		}

		/// <summary>
		/// Also labels the parent when it is a KioskFormContainer; any other parent is left
		/// unchanged.
		/// </summary>
		protected void SetupFormName(string formName)
		{
			this.Text = formName;
			Control parent = this.Parent;
			KioskFormContainer kfc = parent as KioskFormContainer;
			if (kfc == null)
			{
				return;
			}
			kfc.Text = formName;
		}
    #region kiosk methods
		public override bool PreviousVisible
		{
			get
			{
				return MyController.PreviousVisible;
			}
		}

		public override bool StartOverVisible
		{
			get
			{
				return true;
			}
		}

		public virtual bool ActionVisible
		{
			get
			{
				return true;
			}
		}
    
		public virtual string ActionGraphicKey
		{
			get
			{
				return "Navigate.Action.Done";
			}
		}

		public virtual string ActionTextKey
		{
			get
			{
				return "FormOrderSummary.PlaceOrderButton";
			}
		}

		public override void HandleAction()
		{
			string msg;
			// The place-order action proceeds only when the controller's check passes; otherwise
			// the warning is shown and the user stays on this view.
			if (MyController4.HiddenMinimumPrintQtyBySystemConfigFulfilled(out msg))
			{
				base.HandleAction();	
				return;
			}
			ShowMinimumQuantityBySystemConfigNotMetWarning(msg);
		}
		
		/// <summary>
		/// The minimum quantity system config has been not been fulfilled.
		/// We'll show the notFulfilled message to let the user know how many of the printType needs be added to get it fulfilled.  
		/// Once the user clicks OK, we inform him that there are items with qty < min qty with information on what can be 
		/// done to get them fulfilled (go backwards one view to the only possibility for this hidden minimum system config to be not fulfilled).
		/// </summary>
		/// <param name="notFulfilledMsg"></param>
		protected virtual void ShowMinimumQuantityBySystemConfigNotMetWarning(string notFulfilledMsg)
		{
			KioskMessageBox okDialog = new KioskMessageBox();
			okDialog.ButtonDatabaseKeys = "Dialog.Button.OK";
			okDialog.LabelDatabaseKeys = "Common.OK";
			okDialog.AutoDismissButtonIndex = 0; 
			okDialog.AutoDismissSeconds = 0; // disable auto-close
			okDialog.BackgroundDatabaseKey = "Dialog.Background.Info";
			okDialog.Owner = this;
			okDialog.MessageText = notFulfilledMsg;
			// Modal; after it closes, HandleAction returns without running the base action.
			okDialog.ShowDialog();
		}
		#endregion

		private void learnMoreButton_Click(object sender, System.EventArgs e)
		{
			string[] learnMoreList = MyController.LearnMoreList();
			PopUpLearnMore learnMoreDialog = new PopUpLearnMore(learnMoreList);
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed
			// explicitly here.
			learnMoreDialog.ShowDialog(this);

			learnMoreDialog.Dispose();
			learnMoreDialog = null;
		}

		private void promoCodeButton_Click(object sender, System.EventArgs e)
		{
			// All discount-code handling is left to the controller.
			MyController.DiscountCodePressed();
		}
    }
}
