/*
 * Supplies the text entry, premium greeting-card, product overlay and wrapping-paper parts of the
 * composition controller. The text properties raise change notifications so bindings refresh, and
 * UpdateTextBox and ParseTextLines keep the caret of YourTextBox in step with YourText. Premium
 * setup takes a map of design ids to prices out of State once, flags which shape variants exist,
 * and ChangePremiumDesign then switches ProductIdentifier and the mask overlay. The wrapping-paper
 * path creates or reuses a product instance, renders the first face of the current design to a
 * JPEG tile, feeds that tile back in as an input source that fills every image hole, and parks the
 * instance in State under wrap-paper-product-instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.ImageEdit;
using Velneto.PM.WPF.CommonXL;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

using Velneto.PM.WPF.Views.CompositionXL.Common;
namespace Velneto.PM.WPF.Views.CompositionXL
{
	public partial class FormContentBasedCompositionXLController : CompositionControllerBase, FormContentBasedCompositionXL.IController, IBottomTrayContent, Velneto.PM.WPF.Models.IBackgroundSelection
	{
		/// <summary>
		/// Plain data holder for one font entry: its number, family, display text and whether it is
		/// currently selected.
		/// </summary>
		public class FontItem
		{
			public string FontNumber { get; set; }

			public string FontFamily { get; set; }

			public string FontText { get; set; }

			public bool FontSelected { get; set; }
		}

		/// <summary>
		/// Reads per-font settings from configuration. Each lookup uses the section
		/// TextConfig\TextComposeAgg\FontAttributes\&lt;fontName&gt;, which is the TEXT_CONFIG_KEY
		/// root followed by FontAttributes and the font name.
		/// </summary>
		public class FontAttributesHelper
		{
			private const string FontDirectory = "TextConfig\\TextComposeAgg\\FontAttributes";

			private const string Family = "FontFamily";

			private const string Bold = "Bold";

			private const string Italic = "Italic";

			/// <summary>
			/// Returns the configured FontFamily for the font and falls back to the font name
			/// itself, so a font with no entry maps to its own name.
			/// </summary>
			public static string GetFontFamily(string fontName)
			{
				return Cfg.GetString("TextConfig\\TextComposeAgg\\FontAttributes\\" + fontName, "FontFamily", fontName);
			}

			/// <summary>
			/// Reads the Bold flag from the font's own section; GetItalic reads the Italic flag
			/// from the same section in the same way.
			/// </summary>
			public static bool GetBold(string fontName)
			{
				return Cfg.GetBool("TextConfig\\TextComposeAgg\\FontAttributes\\" + fontName, "Bold");
			}

			public static bool GetItalic(string fontName)
			{
				return Cfg.GetBool("TextConfig\\TextComposeAgg\\FontAttributes\\" + fontName, "Italic");
			}
		}

		/// <summary>
		/// Hands back the current text and chooses a caret position. For right-to-left input the
		/// caret moves one before its current place and is clamped at 0; otherwise it goes to the
		/// end of the text. Example: right-to-left with the caret at 0 gives -1, which is clamped
		/// to 0; left-to-right with the text Hello gives 5. The box is focused before the caret is
		/// set.
		/// </summary>
		public virtual void ParseTextLines(out string caption, out int textBoxSelectionStart)
		{
			caption = YourText;
			if (IsRightToLeft)
			{
				textBoxSelectionStart = YourTextBox.SelectionStart - 1;
				if (textBoxSelectionStart < 0)
				{
					textBoxSelectionStart = 0;
				}
			}
			else
			{
				textBoxSelectionStart = YourText.Length;
			}
			FocusTextBox();
			YourTextBox.SelectionStart = textBoxSelectionStart;
		}

		/// <summary>
		/// Every set raises PropertyChanged so bound controls update; the notifying properties that
		/// follow use the same pattern.
		/// </summary>
		public string SuggestedText
		{
			get
			{
				return _suggestedText;
			}
			set
			{
				_suggestedText = value;
				RaisePropertyChanged("SuggestedText");
			}
		}

		public Visibility SuggestedTextVisibility
		{
			get
			{
				return _suggestedTextVisibility;
			}
			set
			{
				_suggestedTextVisibility = value;
				RaisePropertyChanged("SuggestedTextVisibility");
			}
		}

		public bool ResetSuggestedTextVisibility
		{
			get
			{
				return _resetSuggestedTextVisibility;
			}
			set
			{
				_resetSuggestedTextVisibility = value;
				RaisePropertyChanged("ResetSuggestedTextVisibility");
			}
		}

		/// <summary>
		/// Also raises CanPreviousSide, so bindings on that property re-evaluate whenever text
		/// entry is shown or hidden.
		/// </summary>
		public bool TextEntryVisibility
		{
			get
			{
				return _textEntryVisibility;
			}
			set
			{
				_textEntryVisibility = value;
				RaisePropertyChanged("TextEntryVisibility");
				RaisePropertyChanged("CanPreviousSide");
			}
		}

		public string YourText
		{
			get
			{
				return _yourText;
			}
			set
			{
				_yourText = value;
				RaisePropertyChanged("YourText");
			}
		}

		/// <summary>
		/// Inserts data at the caret, then copies the box text into YourText so the bound property
		/// matches the box. CheckForSuggestedText runs first, and the new caret comes from the
		/// position it returns, not from the caret read afterwards. Example: if it returns 4 and
		/// data is ab, the caret ends at 6. The size-up button is then re-enabled or disabled from
		/// CanEnlargeSelectedLayer, because the layer's text has changed.
		/// </summary>
		public void UpdateTextBox(string data)
		{
			int num = CheckForSuggestedText();
			int selectionStart = YourTextBox.SelectionStart;
			YourTextBox.Text = YourTextBox.Text.Insert(selectionStart, data);
			YourText = YourTextBox.Text;
			YourTextBox.SelectionStart = num + data.Length;
			TextAdjustSizeUpButtonEnabled = CanEnlargeSelectedLayer();
		}

		/// <summary>
		/// These selection and availability flags are plain auto-properties with no notification.
		/// UpdatePremiumButtons and CheckForPremiumProducts therefore raise PropertyChanged for
		/// them by name after changing them.
		/// </summary>
		public bool SquareSelected { get; set; }

		public bool RoundedSelected { get; set; }

		public bool ScallopedSelected { get; set; }

		public bool SquareDesignAvailable { get; set; }

		public bool RoundedDesignAvailable { get; set; }

		public bool ScallopedDesignAvailable { get; set; }

		public bool PremiumOverlayVisible { get; set; }

		public bool PremiumPriceVisible { get; set; }

		public bool PremiumCardsVisible
		{
			get
			{
				return _premiumCardsVisible;
			}
			set
			{
				_premiumCardsVisible = value;
				RaisePropertyChanged("PremiumCardsVisible");
			}
		}

		/// <summary>
		/// While the keyboard is open the getter appends _lightWarmGray to the stored key. For
		/// example, GreetingCardDesign.5x7_rounded_portrait_mask becomes
		/// GreetingCardDesign.5x7_rounded_portrait_mask_lightWarmGray. The stored value itself is
		/// never changed.
		/// </summary>
		public string PremiumOverlay
		{
			get
			{
				string result = _premiumOverlay;
				if (KeyboardOpen)
				{
					result = _premiumOverlay + "_lightWarmGray";
				}
				return result;
			}
			set
			{
				_premiumOverlay = value;
				RaisePropertyChanged("PremiumOverlay");
			}
		}

		public string WrappingPaperOverlay => "WrappingPaperComposition.Preview";

		public bool ShowPostcardOverlay
		{
			get
			{
				return _showPostcardOverlay;
			}
			set
			{
				_showPostcardOverlay = value;
				RaisePropertyChanged("ShowPostcardOverlay");
			}
		}

		public bool ShowSmallPostcardOverlay
		{
			get
			{
				return _showSmallPostcardOverlay;
			}
			set
			{
				_showSmallPostcardOverlay = value;
				RaisePropertyChanged("ShowSmallPostcardOverlay");
			}
		}

		public string PostcardOverlay => "PostcardBack.Overlay";

		public Thickness PostcardTextMargin
		{
			get
			{
				return _postcardTextMargin;
			}
			set
			{
				_postcardTextMargin = value;
				RaisePropertyChanged("PostcardTextMargin");
			}
		}

		public bool ShowYardSignOverlay
		{
			get
			{
				return _showYardSignOverlay;
			}
			set
			{
				_showYardSignOverlay = value;
				RaisePropertyChanged("ShowYardSignOverlay");
			}
		}

		public string YardSignOverlay => "YardSign.Overlay";

		public double YardSignOverlayWidth
		{
			get
			{
				return _yardSignOverlayWidth;
			}
			set
			{
				_yardSignOverlayWidth = value;
				RaisePropertyChanged("YardSignOverlayWidth");
			}
		}

		public Thickness YardSignOverlayMargin
		{
			get
			{
				return _yardSignOverlayMargin;
			}
			set
			{
				_yardSignOverlayMargin = value;
				RaisePropertyChanged("YardSignOverlayMargin");
			}
		}

		public bool ShowHangingPhotoStripOverlay
		{
			get
			{
				return _showHangingPhotoStripOverlay;
			}
			set
			{
				_showHangingPhotoStripOverlay = value;
				RaisePropertyChanged("ShowHangingPhotoStripOverlay");
			}
		}

		public string HangingPhotoStripOverlay
		{
			get
			{
				return _hangingPhotoStripOverlay;
			}
			set
			{
				_hangingPhotoStripOverlay = value;
				RaisePropertyChanged("HangingPhotoStripOverlay");
			}
		}

		public double HangingPhotoStripOverlayWidth
		{
			get
			{
				return _hangingPhotoStripOverlayWidth;
			}
			set
			{
				_hangingPhotoStripOverlayWidth = value;
				RaisePropertyChanged("HangingPhotoStripOverlayWidth");
			}
		}

		public Thickness HangingPhotoStripOverlayMargin
		{
			get
			{
				return _hangingPhotoStripOverlayMargin;
			}
			set
			{
				_hangingPhotoStripOverlayMargin = value;
				RaisePropertyChanged("HangingPhotoStripOverlayMargin");
			}
		}

		/// <summary>
		/// Raises PremiumOverlay without setting it, so bindings run the getter again and pick up
		/// the suffix that depends on KeyboardOpen.
		/// </summary>
		public void RefreshOverlay()
		{
			RaisePropertyChanged("PremiumOverlay");
		}

		/// <summary>
		/// Hides the premium cards and overlay first. Only CX3240 flat products go on to load
		/// premium designs and mark the selected shape, and CheckForPremiumProducts must run before
		/// UpdatePremiumButtons so availability is known first. PremiumOverlayVisible does not
		/// notify by itself and can change on either path, so it is raised at the end.
		/// </summary>
		private void PremiumProductSetup()
		{
			PremiumCardsVisible = false;
			PremiumOverlayVisible = false;
			if (IsCX3240FlatProduct)
			{
				CheckForPremiumProducts();
				UpdatePremiumButtons();
			}
			RaisePropertyChanged("PremiumOverlayVisible");
		}

		private void CheckForPremiumProducts()
		{
			// The design map is taken from State once and then removed. A later call that finds no
			// new map keeps the PremiumDesignList already held in the field. Keys are product ids
			// and values are price strings.
			if (State.Contains("PremiumDesignList") && State["PremiumDesignList"] is Dictionary<string, string>)
			{
				PremiumDesignList = State["PremiumDesignList"] as Dictionary<string, string>;
				State.Remove("PremiumDesignList");
				// A single entry offers no alternative, so availability and prices are set only
				// when at least two designs are listed.
				if (PremiumDesignList != null && PremiumDesignList.Count > 1)
				{
					string squarePrice;
					// Each known shape id found in the map marks that shape available. A non-empty
					// price also turns on price display; an empty price leaves the shape offered
					// without a shown price.
					if (PremiumDesignList.TryGetValue("MyGreetingFlatDuplex5x7BrilanixPhoto", out squarePrice))
					{
						SquareDesignAvailable = true;
						if (!string.IsNullOrEmpty(squarePrice))
						{
							PremiumPriceVisible = true;
							SquarePrice = squarePrice;
						}
					}
					string roundPrice;
					if (PremiumDesignList.TryGetValue("MyGreetingFlatDuplexRounded5x7BrilanixPhoto", out roundPrice))
					{
						RoundedDesignAvailable = true;
						if (!string.IsNullOrEmpty(roundPrice))
						{
							PremiumPriceVisible = true;
							RoundPrice = roundPrice;
						}
					}
					string scallopPrice;
					if (PremiumDesignList.TryGetValue("MyGreetingFlatDuplexScalloped5x7BrilanixPhoto", out scallopPrice))
					{
						ScallopedDesignAvailable = true;
						if (!string.IsNullOrEmpty(scallopPrice))
						{
							PremiumPriceVisible = true;
							ScallopPrice = scallopPrice;
						}
					}
				}
			}
			// In S2H user mode, when the product destination is eia in any letter case, prices and
			// premium text are hidden even if the map supplied them.
			if (UserModeSettings.IsEnabled("UM_CLO_S2H_MODE") && _gcpi != null && !string.IsNullOrEmpty(_gcpi.ProductDestination) && _gcpi.ProductDestination.ToLower() == "eia")
			{
				PremiumPriceVisible = false;
				PremiumTextVisible = false;
			}
			RaisePropertyChanged("SquareDesignAvailable");
			RaisePropertyChanged("RoundedDesignAvailable");
			RaisePropertyChanged("ScallopedDesignAvailable");
			RaisePropertyChanged("SquarePrice");
			RaisePropertyChanged("RoundPrice");
			RaisePropertyChanged("ScallopPrice");
			RaisePropertyChanged("PremiumPriceVisible");
			RaisePropertyChanged("PremiumTextVisible");
			// The cards panel becomes visible under the same rule of at least two entries; this
			// property raises its own notification.
			if (PremiumDesignList != null && PremiumDesignList.Count > 1)
			{
				PremiumCardsVisible = true;
			}
		}

		/// <summary>
		/// Clears every shape selection and restores the default drop shadow of 0.35, then selects
		/// the shape that matches ProductIdentifier. Rounded and scalloped designs show a mask
		/// overlay chosen by card orientation and set the drop shadow to 0; the square design shows
		/// no overlay. An id that matches none of the three leaves all shapes unselected. Example:
		/// scalloped in landscape gives GreetingCardDesign.5x7_scalloped_landscape_mask.
		/// </summary>
		private void UpdatePremiumButtons()
		{
			SquareSelected = false;
			RoundedSelected = false;
			ScallopedSelected = false;
			PremiumOverlayVisible = false;
			EditorDropShadowOpacity = 0.35;
			bool landscape = _cardOrientation == MGCHelper.Orientation.Landscape;
			switch (ProductIdentifier)
			{
			case "MyGreetingFlatDuplex5x7BrilanixPhoto":
				SquareSelected = true;
				break;
			case "MyGreetingFlatDuplexRounded5x7BrilanixPhoto":
				RoundedSelected = true;
				PremiumOverlayVisible = true;
				EditorDropShadowOpacity = 0.0;
				PremiumOverlay = landscape ? "GreetingCardDesign.5x7_rounded_landscape_mask" : "GreetingCardDesign.5x7_rounded_portrait_mask";
				break;
			case "MyGreetingFlatDuplexScalloped5x7BrilanixPhoto":
				ScallopedSelected = true;
				PremiumOverlayVisible = true;
				EditorDropShadowOpacity = 0.0;
				PremiumOverlay = landscape ? "GreetingCardDesign.5x7_scalloped_landscape_mask" : "GreetingCardDesign.5x7_scalloped_portrait_mask";
				break;
			}
			RaisePropertyChanged("SquareSelected");
			RaisePropertyChanged("RoundedSelected");
			RaisePropertyChanged("ScallopedSelected");
			RaisePropertyChanged("PremiumOverlayVisible");
		}

		/// <summary>
		/// Command handler for choosing a premium shape, where o is the target product id. It does
		/// nothing without a product instance, outside CX3240 flat products, or when the id equals
		/// the current one. The new id is written to State and _productId before
		/// UpdatePremiumButtons, because that method switches on ProductIdentifier, which returns
		/// _productId once set. The instance is adjusted in place when it supports IAdjustProduct,
		/// and then cart totals are refreshed.
		/// </summary>
		private void ChangePremiumDesign(object o)
		{
			string text = o as string;
			if (_gcpi != null && IsCX3240FlatProduct)
			{
				if (_gcpi.ProductID == text)
				{
					return;
				}
				State["CURRENTPRODUCTID"] = text;
				_productId = text;
				RaisePropertyChanged("HeaderText");
				if (_gcpi is IAdjustProduct)
				{
					(_gcpi as IAdjustProduct).AdjustProductID(text);
				}
				UpdatePremiumButtons();
				RefreshCartTotals();
			}
		}

		/// <summary>
		/// Content passed to CreateProduct when a new wrapping-paper product is built.
		/// </summary>
		private IContentInfo WrappingPaperContentInfo
		{
			get;
			set;
		}

		private IGreetingCardProductInstance WrappingPaperProductInstance
		{
			get;
			set;
		}

		/// <summary>
		/// Resolved on first read. It defaults to 24x36_WrappingPaper unless State holds
		/// WrappingPaperProductId. If that State value is not a string, the cast yields null, so
		/// the lookup repeats on the next read.
		/// </summary>
		private string WrappingPaperProductId
		{
			get
			{
				if (_wrappingPaperProductId == null)
				{
					_wrappingPaperProductId = "24x36_WrappingPaper";
					if (State.Contains("WrappingPaperProductId"))
					{
						_wrappingPaperProductId = (State["WrappingPaperProductId"] as string);
					}
				}
				return _wrappingPaperProductId;
			}
		}

		/// <summary>
		/// Resolved on first read. It asks the product support manager which destinations the
		/// wrapping-paper product has on the current media, filters the list only when it has more
		/// than one entry, and takes the first. When no destinations come back, the default
		/// WrappingPaperPosterLP stays.
		/// </summary>
		private string WrappingPaperDestination
		{
			get
			{
				if (_wrappingPaperDestination == null)
				{
					_wrappingPaperDestination = "WrappingPaperPosterLP";
					ProductSupportMgr.Mgr.GetProductDestinationsAvailable(WrappingPaperProductId, _mediaType, true, out string[] destinationsAvailable);
					if (destinationsAvailable != null && destinationsAvailable.Length != 0)
					{
						if (destinationsAvailable.Length > 1)
						{
							ProductSupportMgr.Mgr.FilterProductDestinations(WrappingPaperProductId, ref destinationsAvailable);
						}
						_wrappingPaperDestination = destinationsAvailable[0];
					}
				}
				return _wrappingPaperDestination;
			}
		}

		/// <summary>
		/// Reuses an instance stored in State when one is present. On return from review, marked by
		/// wrap_paper_prev_from_review, the old quantity is kept in WrappingPaperQuantity and the
		/// instance's items are stripped so they can be rebuilt. When no instance exists, a new one
		/// is created, given the current content category and added. The progress indicator shown
		/// first is hidden by a queued dispatcher call rather than at once.
		/// </summary>
		private void CreateTheWrappingPaperProduct()
		{
			if (State.Contains("wrap-paper-product-instance"))
			{
				WrappingPaperProductInstance = (State["wrap-paper-product-instance"] as IGreetingCardProductInstance);
			}
			if (WrappingPaperProductInstance != null && State.Contains("wrap_paper_prev_from_review"))
			{
				State.Remove("wrap_paper_prev_from_review");
				WrappingPaperQuantity = WrappingPaperProductInstance.Quantity;
				DeleteWrappingPaperProductItems();
			}
			if (WrappingPaperProductInstance == null)
			{
				ShowProgress();
				IProductInstance productInstance = _mike.CreateProduct(WrappingPaperProductId, WrappingPaperDestination, _mediaType, _applicationName, Servicetype, WrappingPaperContentInfo);
				WrappingPaperProductInstance = (productInstance as IGreetingCardProductInstance);
				WrappingPaperProductInstance.CreativeContentCategory = _creativeContentCategory;
				MyWrappingPaperGreetingCard = WrappingPaperProductInstance.GreetingCard;
				_mike.AddProduct(WrappingPaperProductInstance);
				WrappingPaperProductInstance.SetAttribute("mediasurface", 13);
				WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(HideProgress));
			}
		}

		/// <summary>
		/// Discards the wrapping-paper product. The State key is removed first so
		/// CreateTheWrappingPaperProduct cannot pick the old instance back up; then items and
		/// instance are deleted, the card reference is cleared and cart totals are refreshed. A
		/// null State or a null instance skips the matching step.
		/// </summary>
		private void DestroyOldWrappingPaperProduct()
		{
			if (State != null && State.Contains("wrap-paper-product-instance"))
			{
				State.Remove("wrap-paper-product-instance");
			}
			if (WrappingPaperProductInstance != null)
			{
				DeleteWrappingPaperProductItems();
				DeleteWrappingPaperProductInstance();
				MyWrappingPaperGreetingCard = null;
				RefreshCartTotals();
			}
		}

		/// <summary>
		/// Detaches every item from the instance, then deletes only the first item from _mike. A
		/// null instance or an empty item list does nothing. Exceptions are logged and not
		/// rethrown, so callers carry on.
		/// </summary>
		private void DeleteWrappingPaperProductItems()
		{
			if (WrappingPaperProductInstance == null)
			{
				return;
			}
			IProductItem[] productItems = WrappingPaperProductInstance.GetProductItems();
			if (productItems != null && productItems.Length != 0)
			{
				try
				{
					// The first item is kept before the loop because the array reference is
					// dropped afterwards, and this item is the one deleted.
					IProductItem productItem = productItems[0];
					IProductItem[] array = productItems;
					foreach (IProductItem item in array)
					{
						WrappingPaperProductInstance.RemoveProductItem(item);
					}
					productItems = null;
					_mike.DeleteItem(productItem);
				}
				catch (Exception ex)
				{
					Logger.LogErr("Delete Wrapping Paper Product Items: {0}", ex);
				}
			}
		}

		/// <summary>
		/// Sets the quantity to 0, removes the product and deletes it, then clears the property. It
		/// needs a non-null instance. If any step throws, the error is logged and the property
		/// keeps its old reference.
		/// </summary>
		private void DeleteWrappingPaperProductInstance()
		{
			try
			{
				WrappingPaperProductInstance.Quantity = 0;
				_mike.RemoveProduct(WrappingPaperProductInstance);
				_mike.DeleteProduct(WrappingPaperProductInstance);
				WrappingPaperProductInstance = null;
			}
			catch (Exception ex)
			{
				Logger.LogErr("Delete Wrapping Paper Product Instance: {0}", ex);
			}
		}

		/// <summary>
		/// Prepares the JPEG encoder at quality 100 and builds the tile path. The encoder is the
		/// first one whose MIME type, trimmed and lower-cased, is image/jpeg. The path is
		/// {customer-assets-root}\Order_&lt;order id&gt;\WrappingPaperTileImage__&lt;instance
		/// id&gt;.jpg; for example, order 42 and instance 7 give
		/// ...\Order_42\WrappingPaperTileImage__7.jpg. The order folder is created if it is
		/// missing. WrappingPaperProductInstance must already be set.
		/// </summary>
		private void SetupWrappingPaperTilePath()
		{
			ImageCodecInfo[] imageEncoders = ImageCodecInfo.GetImageEncoders();
			int num = imageEncoders.GetLength(0);
			long num2 = 100L;
			EncoderParameter encoderParameter2 = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, num2);
			for (int i = 0; i < num; i++)
			{
				if (imageEncoders[i].MimeType.ToLower().Trim() == "image/jpeg")
				{
					_jpegEncoder = imageEncoders[i];
					break;
				}
			}
			_jpegParameters = new EncoderParameters(1);
			_jpegParameters.Param[0] = encoderParameter2;
			IOrderAccessor orderAccessor = (IOrderAccessor)SessionManager.Instance.GetTaskSession(State.TaskId).GetBusinessObject("order-accessor");
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(PathAccessor.Qualify("{customer-assets-root}"));
			stringBuilder.Append("\\Order_");
			stringBuilder.Append(((int)orderAccessor.Order.Id).ToString());
			if (!Directory.Exists(stringBuilder.ToString()))
			{
				Directory.CreateDirectory(stringBuilder.ToString());
			}
			stringBuilder.Append("\\WrappingPaperTileImage_");
			stringBuilder.Append("_");
			stringBuilder.Append(WrappingPaperProductInstance.Identifier.InstanceID.ToString());
			stringBuilder.Append(".jpg");
			_wrappingPaperTilePath = stringBuilder.ToString();
		}

		/// <summary>
		/// Only applications whose name contains WrappingPaperApp take part. When a wrapping-paper
		/// card exists, the first face of the main design is rendered within
		/// _maxBackgroundDimension on both sides, saved as a JPEG tile and added as an image
		/// source. One item built from that source fills every image hole on every face of the
		/// wrapping-paper card. The instance is then stored in State and the property cleared, so
		/// the State entry read by CreateTheWrappingPaperProduct is the only reference kept.
		/// </summary>
		private void SetupWrappingPaperProductInstance()
		{
			if (!_applicationName.Contains("WrappingPaperApp"))
			{
				return;
			}
			ShowProgress();
			if (MyWrappingPaperGreetingCard != null)
			{
				_wrappingPaperImage = MyGreetingCard.GetFace(0).GetPreviewImage(_maxBackgroundDimension, _maxBackgroundDimension);
				SetupWrappingPaperTilePath();
				_wrappingPaperImage.Save(_wrappingPaperTilePath, _jpegEncoder, _jpegParameters);
				string text = "wrappingPaper-source-collection-";
				ICaptureDevice device = (ICaptureDevice)DeviceManager.Instance.GetDevice(CurrentDeviceIdentifier);
				InputMedia inputMedia = new InputMedia();
				FileImageSource fileImageSource = new FileImageSource
				{
					OnRampEnhanceModeOverride = "None",
					OriginalFileName = _wrappingPaperTilePath,
					MediaObj = inputMedia
				};
				ISource[] pSources = new ISource[1]
				{
					fileImageSource
				};
				// The source collection is created once per controller. Its name ends with the
				// count of existing collections, so with 2 existing it becomes
				// wrappingPaper-source-collection-2. Later calls add to that same collection.
				if (!_sourceCollectionCreated)
				{
					string[] source = _mike.EnumInputSourceCollections();
					string text2 = "0";
					if (source != null)
					{
						text2 = source.Length.ToString();
					}
					text += text2;
					_mike.CreateInputSourceCollection(text, true, true, device);
					_sourceCollectionCreated = true;
					_currentSourceCollection = text;
				}
				_mike.AddSources(pSources, _currentSourceCollection, _applicationName);
				// The tile just added is the last source in the collection, so Last selects it.
				IInputSource inputSource = _mike.GetSources(_currentSourceCollection).Last();
				IProductItem productItem = _mike.CreateItem(null, inputSource, WrappingPaperProductId, WrappingPaperDestination, _applicationName);
				for (int i = 0; i < ((SpecialtyProduct)MyWrappingPaperGreetingCard).NumberOfParts; i++)
				{
					IGreetingCardFace greetingCardFace = MyWrappingPaperGreetingCard.GetFace(i);
					List<IProductInputHole> holes = greetingCardFace.Holes;
					// For each image hole, the item is attached to the face at that hole index and
					// added to the instance again, so the instance receives the item once per
					// image hole it fills.
					for (int j = 0; j < holes.Count; j++)
					{
						if (holes[j].IsForAnImage)
						{
							IProductItem3 productItem2 = productItem as IProductItem3;
							greetingCardFace.AddInput(productItem2.AsIProductCompoundInput, j);
							WrappingPaperProductInstance.AddProductItem(productItem);
						}
					}
				}
			}
			// Stores the controller's content info on the instance when it supports additional
			// creative content. This also runs when no wrapping-paper card exists.
			if (WrappingPaperProductInstance is IAdditionalCreativeContent)
			{
				(WrappingPaperProductInstance as IAdditionalCreativeContent).StoreCreativeContent(_contentInfo);
			}
			State["wrap-paper-product-instance"] = WrappingPaperProductInstance;
			WrappingPaperProductInstance = null;
			WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(HideProgress));
		}

		/// <summary>
		/// True only when a border and background helper exists and reports the vinyl banner
		/// application type.
		/// </summary>
		public bool IsVinylBanner
		{
			get
			{
				if (BorderBackgroundHelper != null)
				{
					return BorderBackgroundHelper.AppType == AppType.VinylBanner;
				}
				return false;
			}
		}

		/// <summary>
		/// Center grommets apply only to vinyl banners whose product id contains 24x96 in any
		/// letter case. For example, an id containing 24X96 gives true, and an empty or blank id
		/// gives false.
		/// </summary>
		public bool ShowVinylBannerCenterGrommets
		{
			get
			{
				if (IsVinylBanner && !string.IsNullOrWhiteSpace(ProductIdentifier))
				{
					return ProductIdentifier.ToLower().Contains("24x96");
				}
				return false;
			}
		}
	}
}
