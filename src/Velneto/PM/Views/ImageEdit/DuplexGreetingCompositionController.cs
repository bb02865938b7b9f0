/*
 * Builds a four-page folded greeting card (front, back and two inside faces) on top of a
 * single-page template composition base. It also draws a preview that shows the front, with its
 * photo holes, next to the first inside face. On entry it resolves the four border identifiers
 * from the business-object cross-reference tables. It then either creates and registers a new
 * multi-page product instance or, in preview-only mode, adopts one already placed in State. The
 * preview layout comes from a configured background bitmap and its rectangles, or from splitting
 * the preview area in two when none is configured; PreviewSize then renders text annotations, and
 * PrepComposition and DecorateBorder layer the background, the inside render, the front text and
 * the labels. Text editing is reached through dialogs that set State entries and navigation flags
 * before AddText navigates, and the same flags decide which cached bitmaps OnBgThreadCleanup
 * frees.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using Microsoft.ApplicationBlocks.UIProcess;

using KCfg = Velneto.RetailPlatform.Config.Cfg;
using KMedia = Velneto.RetailPlatform.Media;
using KProdSupport = Velneto.RetailPlatform.ProductSupport;
using KShopCart = Velneto.RetailPlatform.ShoppingCart;
using KBusObj = Velneto.RetailPlatform.BusinessObjects;

using KMIKEObjects = Velneto.PM.MIKEObjects;

using KImageObjects = Velneto.RetailPlatform.Imaging.ImageObjects;
using KImageCommon = Velneto.RetailPlatform.Imaging.Common;
using KImageEditHelpers = Velneto.RetailPlatform.Imaging.EditHelpers;

using AppObjects = Velneto.PM.AppObjects;

using Velneto.RetailPlatform.Logging;



namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Controller for the duplex greeting card: the base class sees a single logical page (the card
	/// front), while the back and inside faces are set up and drawn here.
	/// </summary>
	public class DuplexGreetingCompositionController : TemplateCompositionController, AppObjects.ICreateDuplexGreetingPreview
	{
		#region Private Constants

		/// <summary>
		/// Page positions inside the four-page product instance; CreateTheProduct inserts pages at
		/// these indices, and GetDefaultIdentifier switches on them to pick a property name.
		/// </summary>
		protected const int _frontIndex = 0;
		protected const int _backIndex = 1;
		protected const int _inside1Index = 2;
		protected const int _inside2Index = 3;

		#endregion
		#region Private Fields

		/// <summary>
		/// On-screen rectangle of the card front within the preview bitmap; it is returned as the
		/// border rectangle, and every image hole rectangle is derived from it.
		/// </summary>
		protected Rectangle _frontRect = new Rectangle(0,0,0,0);
		protected string _frontBorderIdentifier = null;
		protected KShopCart.ProductInfo.ProductDefinition _frontProdDef = null;
		/// <summary>
		/// Rendered text annotation for the front, created lazily by
		/// GeneratePreviewsOfTextAnnotations and drawn at the border's origin in DecorateBorder.
		/// </summary>
		protected System.Drawing.Image _frontText = null;
		protected Rectangle _insideRect = new Rectangle(0,0,0,0);
		protected string _insideBorderIdentifier = null;
		protected KShopCart.ProductInfo.ProductDefinition _insideProdDef = null;
		protected System.Drawing.Image _insideText = null;
		/// <summary>
		/// Cached composite of the inside render plus its text; PrepComposition builds it once and
		/// then redraws it until cleanup disposes it.
		/// </summary>
		protected System.Drawing.Image _insideImage = null;
		/// <summary>
		/// Back and second-inside identifiers are only read when CreateTheProduct builds the pages.
		/// </summary>
		protected string _backBorderIdentifier = null;
		protected string _inside2BorderIdentifier = null;
		/// <summary>
		/// Private clone of the configured background bitmap; whether it is null decides which
		/// layout path PreviewSize and ProductOrientation take.
		/// </summary>
		protected System.Drawing.Image _coolBackgroundImage = null;
		/// <summary>
		/// Configured preview rectangle; its width and height set the preview aspect and are
		/// reported as DesiredPreviewArea, and a zero size means no background is configured.
		/// </summary>
		protected Rectangle _coolOnScreenRect = new Rectangle(0,0,0,0);
		/// <summary>
		/// Read from configuration and rescaled together with the front and inside rectangles when
		/// the preview size changes.
		/// </summary>
		protected Rectangle _labelRect = new Rectangle(0,0,0,0);
		/// <summary>
		/// Fetched on first use by DrawLabel and disposed only when leaving for good.
		/// </summary>
		protected Font _labelFont = null;
		protected KMIKEObjects.IMultiPageProductInstance _productInstance = null;
		/// <summary>
		/// Set by the text dialogs to record which face is about to be edited;
		/// NavigateAfterNonImageHoleClick requires one of them to be set, and cleanup uses them to
		/// drop that face's cached bitmaps.
		/// </summary>
		protected bool _navigatingAwayForFrontText = false;
		protected bool _navigatingAwayForInsideText = false;
		/// <summary>
		/// Either "addText" or "modifyText", depending on whether the chosen face already has a
		/// text edit; AddText consumes it.
		/// </summary>
		protected string _addTextNavigationValue = null;
		/// <summary>
		/// Cache for ProductDestination: null means it has not been looked up yet, and an empty
		/// string means the lookup found no destination.
		/// </summary>
		protected string _productDestination = null;
		/// <summary>
		/// When a handler is attached, RaisePreviewReadyEvent delivers images through it instead of
		/// through the base class.
		/// </summary>
		private EventHandler _previewImageReady;

		#endregion
		#region Creation and destruction

		// for production
		public DuplexGreetingCompositionController(Navigator navigator) : base(navigator)
		{
		}

		// for preview
		public DuplexGreetingCompositionController()
		{
		}

		#endregion
		#region Overridable property accessors

		protected override string LoggingSource
		{
			get {return "DuplexGreetingCompositionController";}
		}

		#endregion
		#region Overridable methods

		// Called once when app navigates to this controller from somewhere else.  Typically you'll create the product instance
		// in this function
		protected override void HandleEnteringForm()
		{
			// Cleared on every entry so that a return from the text editor starts with no pending
			// text navigation.
			_navigatingAwayForFrontText = false;
			_navigatingAwayForInsideText = false;

			// Setup runs only on the first entry; coming back from the text editor keeps the
			// existing product instance and its edits.
			if(_productInstance == null)
			{
				// Clearing the cache first makes the getter do a fresh lookup, because it returns
				// any non-null cached value unchanged.
				_productDestination = null;
				_productDestination = ProductDestination;

				// Fills the front, inside, back and second-inside identifiers, which the two
				// definitions below are looked up from.
				GetBorderIdentifiers();
				_frontProdDef = KShopCart.ProductInfo.GetDefinition(_frontBorderIdentifier);
				_insideProdDef = KShopCart.ProductInfo.GetDefinition(_insideBorderIdentifier);

				// Preview mode adopts the instance already stored in State and insists that it has
				// exactly four pages; otherwise a new product is built.
				if(_previewOnly)
				{
					_productInstance = State["current-product-instance"] as KMIKEObjects.IMultiPageProductInstance;
					if(_productInstance == null)
						throw new Exception("While in DuplexGreetingCompositionController, State[\"current-product-instance\"] not set to an object that implements IMultiPageProductInstance");

					if(_productInstance.NumberofPagesInProduct != 4)
						throw new Exception("While in DuplexGreetingCompositionController, State[\"current-product-instance\"] not set to a MultiPageProductInstance with four pages");
				}
				else
				{
					CreateTheProduct();
					// Only do this for non-preview, since a case needs to make sure that the quantity is <= the min print count
					// The SetProductQuantity call assumes default quantity is 1
					SetProductQuantity();
				}

				// Only page 0 and its first image hole are ever active, because the base class is
				// told there is a single page.
				_productInstance.CurrentPageIndex = 0;
				_activePageIndex = 0;
				_activeImageHoleIndexForPage = new int[1];
				_activeImageHoleIndexForPage[0] = 0;
			}

			base.HandleEnteringForm();
		}

		/// <summary>
		/// With a configured background, the orientation follows that rectangle's shape: for
		/// example, 800x600 gives Landscape. Without one, a wide front canvas (say 7x5) reports
		/// Portrait, because PreviewSize then stacks the front above the inside, which makes the
		/// overall area taller than it is wide.
		/// </summary>
		public override OrientationEnum ProductOrientation
		{
			get
			{
				// Loads the background and its rectangles if that has not been done yet; it
				// returns at once when a background is already loaded.
				SetupCoolBackgroundImage();
				if(_coolOnScreenRect.Width > 0 && _coolOnScreenRect.Height > 0)
				{
					bool coolRectLandscape = (_coolOnScreenRect.Width > _coolOnScreenRect.Height);

					return (coolRectLandscape == false) ? 
						OrientationEnum.Portrait :
						OrientationEnum.Landscape;
				}

				// Otherwise - we need to figure it out manually - if min border dim is portrait - we need to flip
				// the preview area to portrait - otherwise we want to make sure we're in landscape
				return (_frontProdDef.CanvasWidth > _frontProdDef.CanvasHeight) ? 
						OrientationEnum.Portrait :
						OrientationEnum.Landscape;
			}
		}

		/// <summary>
		/// Lays out the front and inside rectangles for the given preview size, renders the text
		/// annotations, and then passes the size to the base class.
		/// </summary>
		public override Size PreviewSize
		{
			set
			{
				if(_coolBackgroundImage != null)
				{
					// First we want to determine the screen coords for _coolOnScreenRect -- this will dictate
					// the max dimensions of our preview and where we can draw...
					if(value.Width != _coolOnScreenRect.Width ||
						value.Height != _coolOnScreenRect.Height)
					{
						// Fits the background rectangle into the requested area while keeping its
						// aspect. For example, a 400x300 rectangle in a 1000x600 area first
						// becomes 1000x750, which is too tall, so it becomes 800x600, centred with
						// offsets of 100 and 0.
						int newCoolWidth = value.Width;
						int newCoolHeight = (newCoolWidth * _coolOnScreenRect.Height) / _coolOnScreenRect.Width;
						if(newCoolHeight > value.Height)
						{
							newCoolHeight = value.Height;
							newCoolWidth = (newCoolHeight * _coolOnScreenRect.Width) / _coolOnScreenRect.Height;
						}

						int xOffset = (value.Width - newCoolWidth) / 2;
						int yOffset = (value.Height - newCoolHeight) / 2;

						// Now we need to figure out the scale factor between _coolOnScreenRect and (newCoolWidth, newCoolHeight)
						// since we want to scale the dimensions of _frontRect and _insideRect (and _labelRect)
						// by that amount and then adjust to xOffset, yOffset
						double xFactor = ((double)newCoolWidth / (double)_coolOnScreenRect.Width);
						double yFactor = ((double)newCoolHeight / (double)_coolOnScreenRect.Height);
						// The two factors differ only by integer rounding; taking the smaller one
						// keeps the scaled rectangles inside the fitted area.
						double scaleFactor = Math.Min(xFactor, yFactor);

						// The front, inside and label rectangles are scaled from their current
						// values and then shifted by the centring offsets.
						_frontRect = AdjustRectangle(_frontRect, scaleFactor, xOffset, yOffset);
						_insideRect = AdjustRectangle(_insideRect, scaleFactor, xOffset, yOffset);
						_labelRect = AdjustRectangle(_labelRect, scaleFactor, xOffset, yOffset);

						// Only the size is stored; the X and Y of the background rectangle are
						// left unchanged.
						_coolOnScreenRect.Width = newCoolWidth;
						_coolOnScreenRect.Height = newCoolHeight;
					}

					// Runs after the rectangles are final, because CreateTextImage sizes each text
					// bitmap from its rectangle's larger dimension; only missing bitmaps are
					// created.
					GeneratePreviewsOfTextAnnotations();
					base.PreviewSize = value;
				}
				else
				{
					double minW = _frontProdDef.CanvasWidth;
					double minH = _frontProdDef.CanvasHeight;
					// Here "landscape" means the two panels sit side by side, which happens when
					// the front canvas is at least as tall as it is wide.
					bool landscape = (minH >= minW);

					// Each half is half the width minus 8 pixels, which leaves a 16-pixel gap. For
					// example, an 800-pixel width gives a front panel 392 wide at X 0 and an
					// inside panel starting at X 408.
					if(landscape)
					{
						_frontRect.X = 0;
						_frontRect.Y = 0;
						_frontRect.Width = value.Width/2 - 8;
						_frontRect.Height = value.Height;

						_insideRect.X = value.Width/2 + 8;
						_insideRect.Y = 0;
						_insideRect.Width = _frontRect.Width;
						_insideRect.Height = _frontRect.Height;
					}
					else
					{
						_frontRect.X = 0;
						_frontRect.Y = 0;
						_frontRect.Width = value.Width;
						_frontRect.Height = value.Height/2 - 8;

						_insideRect.X = 0;
						_insideRect.Y = value.Height/2 + 8;
						_insideRect.Width = _frontRect.Width;
						_insideRect.Height = _frontRect.Height;
					}

					int frontWidth = _frontRect.Width;
					// Fits the canvas aspect into the panel, rounding to the nearest pixel. With a
					// 5x7 canvas in a 392x500 panel, the height would be 549, which is too tall,
					// so the height becomes 500 and the width 357.
					int frontHeight = (int)((((double)_frontRect.Width) * minH / minW) + 0.5);

					if(frontHeight > _frontRect.Height)
					{
						frontHeight = _frontRect.Height;
						frontWidth = (int)((((double)_frontRect.Height) * minW / minH) + 0.5);
						// For side-by-side panels, the narrowed front moves right so that it meets
						// the gap, for example by 35 pixels when it shrinks from 392 to 357; the
						// inside panel keeps its left edge next to the gap.
						if(landscape)
						{
							// Move it to the right side
							_frontRect.X = _frontRect.X + (_frontRect.Width - frontWidth);
						}
						else
						{
							// For stacked panels, both are centred horizontally at the same X.
							_frontRect.X = _frontRect.X + ((_frontRect.Width - frontWidth)/2);
							_insideRect.X = _frontRect.X;
						}
					}
					else
					{
						// When the width limits the size, side-by-side panels are both centred
						// vertically, while a stacked front drops to the bottom of its half so
						// that it meets the gap.
						if(landscape)
						{
							// Center it vertically
							_frontRect.Y = _frontRect.Y + ((_frontRect.Height - frontHeight)/2);
							_insideRect.Y = _frontRect.Y;
						}
						else
						{
							// Move it to the bottom
							_frontRect.Y = _frontRect.Y + (_frontRect.Height - frontHeight);
						}
					}

					_frontRect.Width = frontWidth;
					_frontRect.Height = frontHeight;

					// The inside panel always gets the same size as the front.
					_insideRect.Width = frontWidth;
					_insideRect.Height = frontHeight;

					GeneratePreviewsOfTextAnnotations();
					base.PreviewSize = value;
				}
			}
		}

		public override bool ProvideChangeInputButton
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The add-text button is offered only outside preview mode.
		/// </summary>
		public override bool ProvideAddTextButton
		{
			get
			{
				return (_previewOnly == false);
			}
		}

		public override bool QueryAddText()
		{
			return QueryAddText(false);
		}

		/// <summary>
		/// Asks which face should get text and prepares State for the edit screen; it returns true
		/// only when the user picked the front or the inside. When it is called from HandleAction
		/// and either face already has text, it returns false without showing the dialog.
		/// </summary>
		protected bool QueryAddText(bool bDuringHandleAction)
		{
			if(_previewOnly)
				return false;

			KImageObjects.IEditImage editableImageOfInside = _productInstance.GetEditableProduct(_inside1Index);
			KImageObjects.IEditImage editableImageOfFront = _productInstance.GetEditableProduct(_frontIndex);

			// A face counts as having text when a text edit is present in its edit chain.
			bool insideAlreadyHasText = editableImageOfInside.EditIsInChain(KImageCommon.EditNames.TextName);
			bool frontAlreadyHasText = editableImageOfFront.EditIsInChain(KImageCommon.EditNames.TextName);

			if(bDuringHandleAction)
			{
				// Don't query -- just assume the user wants to add text to the page he's on
				if(insideAlreadyHasText || frontAlreadyHasText)
					return false;
			}

			// The message depends on the caller and on whether either face already has text.
			string msgKey;
			if(bDuringHandleAction)
				msgKey = "FormBorderComposition.AddTextNow";
			else
				msgKey = (insideAlreadyHasText || frontAlreadyHasText) ? "DuplexGreetingCompositionController.ModifyTextQuestion" : "DuplexGreetingCompositionController.AddTextQuestion";

			string cancelButtonKey;
			if(bDuringHandleAction)
				cancelButtonKey = "FormBorderComposition.ContinueNoText";
			else
				cancelButtonKey = "Common.Cancel";

			// Buttons are, in order, front (0), inside (1) and cancel (2); only the label of the
			// third button changes with the caller.
			KioskMessageBox dialog = new KioskMessageBox();
			dialog.BackgroundDatabaseKey = "Dialog.Background.Question";
			dialog.ButtonDatabaseKeys = "DuplexGreetingCompositionController.AddTextToFrontOfCard,"+
				"DuplexGreetingCompositionController.AddTextToInsideOfCard,"+
				"Common.SmallRedCancel";
			dialog.LabelDatabaseKeys = "DuplexGreetingCompositionController.AddTextToFrontOfCard,"+
				"DuplexGreetingCompositionController.AddTextToInsideOfCard,"+
				cancelButtonKey;
			dialog.AutoDismissButtonIndex = 0;
			dialog.AutoDismissSeconds = 0;
			dialog.MessageDatabaseKey = msgKey;
			dialog.ShowDialog();

			// The cancel button leaves all flags and State untouched.
			if(dialog.ButtonPressed == 2)
				return false;

			// The only other button left is 1, so every choice that is not the front means the
			// inside.
			_navigatingAwayForFrontText = (dialog.ButtonPressed == 0);
			_navigatingAwayForInsideText = !_navigatingAwayForFrontText;

			if(_navigatingAwayForFrontText)
			{
				State["image-to-edit"] = editableImageOfFront;
				State["Creative-ProductID"] = _frontBorderIdentifier;
				Log.LogInfo("Navigate away for front text:: Front Border Identifier: " + _frontBorderIdentifier);
				_addTextNavigationValue = frontAlreadyHasText ? "modifyText" : "addText";
			}
			else
			{
				State["image-to-edit"] = editableImageOfInside;
				State["Creative-ProductID"] = _insideBorderIdentifier;
				Log.LogInfo("Navigate away for inside text:: Inside Border Identifier: " + _insideBorderIdentifier);
				_addTextNavigationValue = insideAlreadyHasText ? "modifyText" : "addText";
			}

			//
			// Issue a command to flush the image to be edited from cache, because we want the
			// image to be re-examined when we get back around here
			//
			if(_navigatingAwayForFrontText) 
				new FlushCachedBorderRequest(0, this);
			else new FlushPreviewWithoutHighlightRequest(0, this);

			// True tells the caller to follow up with AddText, which uses the navigation value set
			// above.
			return true;
		}

		/// <summary>
		/// Navigates to the text editor using the value prepared by QueryAddText or
		/// HandleNonImageHoleClick.
		/// </summary>
		public override void AddText()
		{
			if(_previewOnly)
				return;

			string newState = _addTextNavigationValue;
			// Cleared before navigating so that a later call cannot reuse a stale choice.
			_addTextNavigationValue = null;
			// The background thread is shut down and the navigation event raised before the actual
			// navigation.
			ShutdownBgThread();
			RaiseNavigatingToEditEvent();
			Navigate(newState);
		}

		public override string MessageTextKey
		{
			get {return "FormBorderComposition.DuplexGreeting.Message";}
		}

		public override Rectangle DesiredPreviewArea
		{
			get {return _coolOnScreenRect;}
		}

		/// <summary>
		/// Counts empty holes on page 0 and returns null when every hole is filled. For example, 3
		/// holes with 1 empty give the "needs one more image" key, and a one-hole card with an
		/// empty hole gives the single-image key.
		/// </summary>
		public override string NeedImagesDialogMessageKey
		{
			get 
			{
				int nHoles = this.NumberOfImageHoles;
				int nEmptyHoles = 0;
				for(int j = 0; j < nHoles; ++j)
				{
					if(GetImageHoleInput(0, j) == null)
						++nEmptyHoles;
				}

				if(nEmptyHoles == 0)
					return null;

				return (nHoles == 1) ?
						"FormBorderComposition.SingleImageCardNeedsAnImage" :
						((nEmptyHoles == 1) ?
							"FormBorderComposition.MultiImageCardNeedsOneMoreImage" :
							"FormBorderComposition.MultiImageCardNeedsMoreImages");
			}
		}

		/// <summary>
		/// True when the active hole already has an image. Otherwise it shows a message (the "add"
		/// text if every hole is empty, the "select" text if some are filled) and returns false.
		/// </summary>
		public override bool OkayToShowEditPanelNow
		{
			get 
			{
				if(GetImageHoleInput(0, _activeImageHoleIndexForPage[0]) != null)
					return true;

				int nHoles = NumberOfImageHoles;
				int nEmptyHoles = 0;
				for(int j = 0; j < nHoles; ++j)
				{
					if(GetImageHoleInput(0, j) == null)
						++nEmptyHoles;
				}

				string dialogMsgKey = (nEmptyHoles == nHoles) ?
					"FormBorderComposition.AddImageBeforeEditCard" :
					"FormBorderComposition.SelectImageBeforeEditCard";

				// Show a dialog
				KioskMessageBox messageBox = new KioskMessageBox();
				messageBox.LabelDatabaseKeys = "Common.OK";
				messageBox.ButtonDatabaseKeys = "Dialog.Yellow.Button.Previous";
				messageBox.BackgroundDatabaseKey = "Dialog.Background.Question";
				messageBox.MessageDatabaseKey = dialogMsgKey;
				messageBox.AutoDismissButtonIndex = 0;
				messageBox.AutoDismissSeconds = 0;
				messageBox.ShowDialog();

				return false; 
			}
		}

		/// <summary>
		/// Hit test with inclusive edges, checked against every hole rectangle on the front.
		/// </summary>
		public override bool IsImageHoleClick(int x, int y)
		{
			int nHoles = GetNumberOfImageHoles(this.ActivePageIndex);

			for(int i = 0; i < nHoles; ++i)
			{
				Rectangle imageHoleRect = GetImageHoleRect(0, i);
				if(x < imageHoleRect.Left || x > imageHoleRect.Right ||
					y < imageHoleRect.Top || y > imageHoleRect.Bottom)
					continue;

				return true;
			}

			return false;
		}

		/// <summary>
		/// The front rectangle is tested first, so a point inside both rectangles counts as the
		/// front; a click outside both returns with needToNavigate still false.
		/// </summary>
		public override void HandleNonImageHoleClick(int x, int y, out bool needToNavigate)
		{
			needToNavigate = false;
			if(x >= _frontRect.Left && x <= _frontRect.Right && y >= _frontRect.Top && y <= _frontRect.Bottom)
			{
				KImageObjects.IEditImage editableImageOfFront = _productInstance.GetEditableProduct(_frontIndex);

				bool frontAlreadyHasText = editableImageOfFront.EditIsInChain(KImageCommon.EditNames.TextName);

				// Show a dialog
				KioskMessageBox messageBox = new KioskMessageBox();
				messageBox.LabelDatabaseKeys = "Common.Yes,Common.No";
				messageBox.ButtonDatabaseKeys = "Dialog.Button.Yes,Dialog.Button.No";
				messageBox.BackgroundDatabaseKey = "Dialog.Background.Question";
				messageBox.MessageDatabaseKey = frontAlreadyHasText ?
					"FormBorderComposition.ModifyTextFrontQuestion" :
					"FormBorderComposition.AddTextFrontQuestion";
				messageBox.AutoDismissButtonIndex = 0;
				messageBox.AutoDismissSeconds = 0;
				messageBox.ShowDialog();

				if(messageBox.ButtonPressed == 1) // 0 == "Yes", 1 == "No"
					return;

				// Time to navigate away to the "ImageEdit" controller
				State["Creative-ProductID"] = _frontBorderIdentifier;
				State["image-to-edit"] = editableImageOfFront;
				_navigatingAwayForFrontText = true;
				_navigatingAwayForInsideText = false;
				_addTextNavigationValue = frontAlreadyHasText ? "modifyText" : "addText";

				//
				// Issue a command to flush the image to be edited from cache, because we want the
				// image to be re-examined when we get back around here
				//
				new FlushCachedBorderRequest(0, this);

				needToNavigate = true;
			}
			else if(x >= _insideRect.Left && x <= _insideRect.Right && y >= _insideRect.Top && y <= _insideRect.Bottom)
			{
				KImageObjects.IEditImage editableImageOfInside = _productInstance.GetEditableProduct(_inside1Index);

				bool insideAlreadyHasText = editableImageOfInside.EditIsInChain(KImageCommon.EditNames.TextName);

				// Show a dialog
				KioskMessageBox messageBox = new KioskMessageBox();
				messageBox.LabelDatabaseKeys = "Common.Yes,Common.No";
				messageBox.ButtonDatabaseKeys = "Dialog.Button.Yes,Dialog.Button.No";
				messageBox.BackgroundDatabaseKey = "Dialog.Background.Question";
				messageBox.MessageDatabaseKey = insideAlreadyHasText ?
					"FormBorderComposition.ModifyTextInsideQuestion" :
					"FormBorderComposition.AddTextInsideQuestion";
				messageBox.AutoDismissButtonIndex = 0;
				messageBox.AutoDismissSeconds = 0;
				messageBox.ShowDialog();

				if(messageBox.ButtonPressed == 1) // 0 == "Yes", 1 == "No"
					return;

				// Time to navigate away to the "ImageEdit" controller
				State["Creative-ProductID"] = _insideBorderIdentifier;
				State["image-to-edit"] = editableImageOfInside;
				_navigatingAwayForFrontText = false;
				_navigatingAwayForInsideText = true;
				_addTextNavigationValue = insideAlreadyHasText ? "modifyText" : "addText";

				//
				// Issue a command to flush the image to be edited from cache, because we want the
				// image to be re-examined when we get back around here
				//
				new FlushPreviewWithoutHighlightRequest(0, this);
				needToNavigate = true;
			}
		}

		/// <summary>
		/// Only valid after HandleNonImageHoleClick reported needToNavigate, which always sets one
		/// of the two flags.
		/// </summary>
		public override void NavigateAfterNonImageHoleClick(int x, int y)
		{
			if(_navigatingAwayForFrontText || _navigatingAwayForInsideText)
				AddText();
			else throw new Exception("DuplexGreetingCompositionController.NavigateAfterNonImageHoleClick called, but it appears that HandleNonImageHoleClick returned needToNavigate = false (so this function should never have been called)");
		}

		/// <summary>
		/// Offers text one last time when neither face has any. Otherwise it finishes: it publishes
		/// the instance to State and resets Creative-ProductID to the front identifier, which an
		/// earlier text navigation may have set to the inside.
		/// </summary>
		public override void HandleAction()
		{
			if(_previewOnly)
				return;

			if(QueryAddText(true))
			{
				AddText();
			}
			else
			{
				// Marks this as a final exit, so OnBgThreadCleanup, which reads the flag, frees
				// every cached bitmap and the font.
				_navigatingAwayForGood = true;
				ShutdownBgThread();
				State["current-product-instance"] = _productInstance;
				Log.LogInfo("Handle Action: State[\"Current-ProductID\"] = :"+State["Creative-ProductID"].ToString());
				State["Creative-ProductID"] = _frontBorderIdentifier;
				Log.LogInfo("Handle Action: Active Image Hole = :"+ActiveImageHole);
				base.HandleAction();
			}
		}



		/// <summary>
		/// Going back discards the card: the instance is removed from State and deleted together
		/// with its placed items.
		/// </summary>
		public override void HandlePrevious()
		{
			if(_previewOnly)
				return;

			_navigatingAwayForGood = true;
			ShutdownBgThread();
			State.Remove("current-product-instance");
			DeleteTheProduct();
			base.HandlePrevious();
		}

		/// <summary>
		/// A timeout or start-over discards the product in the same way as going back.
		/// </summary>
		protected override void HandleCleanupForTimeOutOrStartOver()
		{
			_navigatingAwayForGood = true;
			ShutdownBgThread();
			State.Remove("current-product-instance");
			DeleteTheProduct();
			base.HandleCleanupForTimeOutOrStartOver();
		}

		/// <summary>
		/// We want to clean up some of the big guys before we exit the background thread,
		/// assuming that this is where these chunks of memory
		/// were allocated in the first place.
		/// </summary>
		protected override void OnBgThreadCleanup()
		{
			// Disposal depends on why the controller is leaving: a final exit frees everything, a
			// trip to edit inside text frees the inside composite and its text so both are rebuilt
			// with the new text, and a trip to edit front text frees only the front text.
			if(_navigatingAwayForGood)
			{
				if(_labelFont != null)
				{
					_labelFont.Dispose();
					_labelFont = null;
				}
			}

			if(_navigatingAwayForGood || _navigatingAwayForInsideText)
			{
				if(_insideImage != null)
				{
					_insideImage.Dispose();
					_insideImage = null;
				}
				if(_insideText != null)
				{
					_insideText.Dispose();
					_insideText = null;
				}
			}

			if(_navigatingAwayForGood || _navigatingAwayForFrontText)
			{
				if(_frontText != null)
				{
					_frontText.Dispose();
					_frontText = null;
				}
			}

			if(_navigatingAwayForGood)
			{
				if(_coolBackgroundImage != null)
				{
					_coolBackgroundImage.Dispose();
					_coolBackgroundImage = null;
				}
				// A zero rectangle, together with the null background, lets
				// SetupCoolBackgroundImage load everything again on the next use.
				_coolOnScreenRect = new Rectangle(0, 0, 0, 0);
			}

			base.OnBgThreadCleanup();
		}

		// Calls into the base class -- but overrides to return the results through the
		// Init(navigator)/GetPreviewImage() mechanism.
		protected override bool RaisePreviewReadyEvent(System.Drawing.Image img)
		{
			// The only time we shouldn't have a preview-ready event handler installed is
			// if this controller was never configured for preview mode...
			if(_previewImageReady != null)
			{
				// If the handler throws, the error is logged and the image is disposed here; the
				// method returns true in every case.
				try
				{
					AppObjects.DuplexGreetingPreviewResults previewResults = 
						new AppObjects.DuplexGreetingPreviewResults();
					
					previewResults.Image = img;

					// On a normal return, the image handed over in the results belongs to the
					// handler.
					_previewImageReady(this, previewResults);
				}
				catch(Exception ex)
				{
					Log.LogErr("Exception caught in DuplexGreetingCompositionController.RaisePreviewReadyEvent: {0}", ex.ToString());
					if(img != null)
					{
						img.Dispose();
					}
				}
			}
			else base.RaisePreviewReadyEvent(img);
		    
			return true;
		}

		#endregion
		#region Overridable methods related to image holes...

		/// <summary>
		/// Adds a centred crop whose aspect matches the hole's printed aspect. For example, a hole
		/// that is 0.5 by 0.5 of a 5x7 canvas gives a ratio of about 0.714; for a 3000x2000 image
		/// the crop height would be 4200, which is too tall, so the crop is 1429x2000, normalised
		/// to 0.476 by 1.0 at left 0.262 and top 0.
		/// </summary>
		protected override void ApplyDefaultCrop(int pageIndex, int holeIndex, KMIKEObjects.IProductItem pi)
		{
			try
			{
				if(_previewOnly)
					return;

				double holeCompWidth = _frontProdDef.GetImageHoleCompositionWidth(holeIndex);
				double holeCompHeight = _frontProdDef.GetImageHoleCompositionHeight(holeIndex);
				double compositionRatio = holeCompWidth
										* _frontProdDef.CanvasWidth 
										/ (holeCompHeight * _frontProdDef.CanvasHeight);

				KImageObjects.IImageDataSupplier ids1 = pi.ItemDataSupplier;
				// The pixel size and orientation come from the supplier nested inside the item's
				// data supplier.
				KImageObjects.IImageDataSupplier ids2 = ids1.Supplier;
				double imageWidth = ids2.Width;
				double imageHeight = ids2.Height;
				KImageCommon.Orientation orientation = ids2.Orientation;
				// A quarter-turn rotation swaps width and height, so the crop matches the image as
				// it is displayed.
				if(orientation == KImageCommon.Orientation.RotateLeft
					|| orientation == KImageCommon.Orientation.RotateRight)
				{
					double swap = imageWidth;
					imageWidth = imageHeight;
					imageHeight = swap;
				}
			
				// Create a crop that results in a (nearly) instant crop when the image is
				// placed in here
				double roiWidth = imageWidth;
				double roiHeight = imageWidth / compositionRatio;
				if(roiHeight > imageHeight)
				{
					roiHeight = imageHeight;
					roiWidth = imageHeight * compositionRatio;
				}
				roiWidth /= imageWidth;
				roiHeight /= imageHeight;
				double roiLeft = (1.0 - roiWidth) / 2.0;
				double roiTop = (1.0 - roiHeight) / 2.0;

				// The crop is written as an edit on the item's supplier; UserApplied is set to
				// false so it is recorded as a default rather than as a user choice.
				KImageObjects.IEditImage editImg = ids1 as KImageObjects.IEditImage;
				KImageCommon.IEditFormHelper form = editImg.BeginEdit(KImageCommon.EditNames.CropName, false);
				form.WriteNamedRoiParameter(KImageCommon.ParameterNames.CropRegion, new KImageCommon.Roi(roiLeft, roiTop, roiWidth, roiHeight));
				((KImageObjects.IImageEditHelper)form).UserApplied = false;
				editImg.EndEdit(true);
			}
			catch(Exception ex)
			{
				// Exceptions are logged and not rethrown, so the caller goes on to insert the item
				// anyway.
				Log.LogErr("Exception caught in TemplatedCompositionController.ApplyDefaultCrop: {0}", ex.ToString());
			}
		}

		/// <summary>
		/// The base class sees only the front; the other three faces are never exposed as pages.
		/// </summary>
		protected override int NumberOfPages
		{
			get {return 1;}
		}

		protected override string GetBorderProductIdentifier(int pageIndex)
		{
			return _frontBorderIdentifier;
		}

		/// <summary>
		/// The border always covers the whole front rectangle.
		/// </summary>
		protected override KImageCommon.Roi GetBorderROI(int pageIndex)
		{
			return new KImageCommon.Roi(0.0, 0.0, 1.0, 1.0);
		}

		protected override Rectangle GetBorderRectangle(int pageIndex)
		{			
			return _frontRect;
		}

		protected override int GetNumberOfImageHoles(int pageIndex)
		{
			return _frontProdDef.InputCount;
		}
		
		/// <summary>
		/// Reads page 0 of the instance whatever pageIndex is passed.
		/// </summary>
		protected override KMIKEObjects.IProductItem GetImageHoleInput(int pageIndex, int holeIndex)
		{
			return _productInstance.ProductItemAt(0, holeIndex);
		}
		
		/// <summary>
		/// Hole positions are fractions of the front, converted to pixels and rounded. For example,
		/// relX 0.1 and width 0.5 on a front at X 35 and 357 pixels wide give X 71 and width 179.
		/// </summary>
		protected override Rectangle GetImageHoleRect(int pageIndex, int holeIndex)
		{
			// Relative to the preview area of the card front
			double relX = _frontProdDef.GetImageHoleXLocation(holeIndex);
			double relY = _frontProdDef.GetImageHoleYLocation(holeIndex);
			
			// Convert fractional composition positions into pixel positions
			double width = _frontProdDef.GetImageHoleCompositionWidth(holeIndex);
			double height = _frontProdDef.GetImageHoleCompositionHeight(holeIndex);

			int x = (int)(relX * _frontRect.Width + 0.5) + _frontRect.X;
			int y = (int)(relY * _frontRect.Height + 0.5)+ _frontRect.Y;
			int w = (int)(width * _frontRect.Width + 0.5);
			int h = (int)(height * _frontRect.Height + 0.5);

			return new System.Drawing.Rectangle(x, y, w, h);
		}

		/// <summary>
		/// The default crop is applied before the item is placed in the active hole.
		/// </summary>
		protected override void InsertImageIntoActiveImageHole(KMIKEObjects.IProductItem item)
		{
			if(_previewOnly)
				return;

			int holeIndex = _activeImageHoleIndexForPage[0];
			ApplyDefaultCrop(0, holeIndex, item);
			_productInstance.InsertProductItemIntoPage(0, holeIndex, item);
		}

		protected override void RemoveImageFromActiveImageHole()
		{
			if(_previewOnly)
				return;

			int holeIndex = _activeImageHoleIndexForPage[0];
			_productInstance.RemoveProductItemFromPage(0, holeIndex, true);
		}

		/// <summary>
		/// Draws the background first, then the inside panel: either from the cached composite or
		/// from a new render of the inside border with its text.
		/// </summary>
		protected override void PrepComposition(Bitmap composition, int pageIndex)
		{
			// Draw cool background image (if available)...
			if(_coolBackgroundImage != null)
			{
				// CCTControl has indicated that there are times when we want to scale the background
				// image to be drawn at _coolOnScreenRect size.  There are other times when we should
				// just draw the background image pixel-to-pixel.

				using(Graphics gfx = Graphics.FromImage(composition))
				{
					// Centres the background rectangle within the composition bitmap.
					int coolOffsetX = (composition.Width - _coolOnScreenRect.Width) / 2;
					int coolOffsetY = (composition.Height - _coolOnScreenRect.Height) / 2;

					// The bitmap is drawn unscaled when one dimension matches the composition
					// exactly and the other fits; otherwise it is stretched to the background
					// rectangle.
					bool bSimpleDraw = false;
					if(composition.Width == _coolBackgroundImage.Width &&
						composition.Height >= _coolBackgroundImage.Height)
						bSimpleDraw = true;
					else if(composition.Width >= _coolBackgroundImage.Width &&
						composition.Height == _coolBackgroundImage.Height)
						bSimpleDraw = true;

					if(bSimpleDraw)
					{
						gfx.DrawImageUnscaled(_coolBackgroundImage, coolOffsetX, coolOffsetY);
					}
					else
					{
						Rectangle rect = new Rectangle(coolOffsetX, coolOffsetY, _coolOnScreenRect.Width, _coolOnScreenRect.Height);
						gfx.DrawImage(_coolBackgroundImage, rect, 0, 0, _coolBackgroundImage.Width, _coolBackgroundImage.Height, GraphicsUnit.Pixel);
					}
				}
			}

			// Draw image and label on the inside of the card...
			if(_insideImage != null)
			{
				using(Graphics gfx = Graphics.FromImage(composition))
				{
					gfx.DrawImageUnscaled(_insideImage, _insideRect.X, _insideRect.Y);
					DrawInsideLabel(gfx, composition);
				}
			}
			else // Just the label
			{
				// Force a different dest value so the border won't be cached anymore...
				KShopCart.ProductInfo insPi = new KShopCart.ProductInfo(_insideBorderIdentifier,
																		"DummyDestination");

				int rectW = _insideRect.Width;
				int rectH = _insideRect.Height;
				// Renders at the inside panel's larger side; for example, a 357x500 panel gives
				// 500.
				uint maxDim = (uint)((rectW > rectH) ? rectW : rectH);

				KImageObjects.RenderRequest renderRequest = new KImageObjects.RenderRequest("DuplexGreetingCompositionController::PrepComposition",
																							insPi,
																							null,
																							maxDim,
																							KImageCommon.ImageSize.Layer);
				System.Drawing.Image insImage = null;
				// Blocks until the render thread returns the bitmap, or null.
				KImageObjects.RenderThread.Queue.AddAndWait(renderRequest, out insImage);
				if(insImage == null)
				{
					Log.LogErr("DuplexGreetingCompositionController failed to render preview of inside of card (border identifier = \"{0}\")", _insideBorderIdentifier);
					return;
				}

				try
				{
					// Draw text on the inside of the card...
					if(_insideText != null)
					{
						using(Graphics gfx = Graphics.FromImage(insImage))
						{
							// SourceOver blending lets the transparent parts of the text bitmap
							// keep the render underneath.
							gfx.CompositingMode = CompositingMode.SourceOver;
							gfx.DrawImageUnscaled(_insideText, 0, 0);
						}
					}

					// Transfer ownership...
					_insideImage = insImage;
					// Nulling the local copy stops the finally block from disposing the bitmap
					// that the field now owns.
					insImage = null;

					// Now draw the border/photos/text composition on the inside of the card...
					if(_insideImage != null)
					{
						using(Graphics gfx = Graphics.FromImage(composition))
						{
							gfx.DrawImageUnscaled(_insideImage, _insideRect.X, _insideRect.Y);
							DrawInsideLabel(gfx, composition);
						}
					}
				}
				catch(Exception ex)
				{
					Log.LogErr("Exception caught in DuplexGreetingCompositionController.PrepComposition, finishing work on the inside of the card: {0}", ex.ToString());
					// On failure the cached composite is dropped and the exception is rethrown to
					// the caller.
					if(_insideImage != null)
					{
						_insideImage.Dispose();
						_insideImage = null;
					}
					throw ex;
				}
				finally
				{
					// Disposes the render only when ownership was never handed to the field.
					if(insImage != null)
					{
						insImage.Dispose();
						insImage = null;
					}
				}
			}
		}

		/// <summary>
		/// Overlays the front text on the border image; the front label is drawn only when no
		/// configured background is in use.
		/// </summary>
		protected override void DecorateBorder(System.Drawing.Image img)
		{
			// Draw text annotation on the front of the card...
			if(_frontText != null)
			{
				using(Graphics gfx = Graphics.FromImage(img))
				{
					gfx.CompositingMode = CompositingMode.SourceOver;
					gfx.DrawImageUnscaled(_frontText, 0, 0);
				}
			}

			// Now add the LE label...
			if(_coolBackgroundImage != null)
				return;

			DrawFrontLabel(img);
		}

		protected void DrawInsideLabel(Graphics gfx, System.Drawing.Image img)
		{
		}

		/// <summary>
		/// The label sits at the bottom of the image, inset by 5 pixels: right-aligned when the
		/// front canvas is wider than tall, and left-aligned otherwise.
		/// </summary>
		protected void DrawFrontLabel(System.Drawing.Image img)
		{
			StringAlignment horzAlign;
			if(_frontProdDef.CanvasWidth > _frontProdDef.CanvasHeight)
				horzAlign = StringAlignment.Far;
			else horzAlign = StringAlignment.Near;

			DrawLabel(null, img, 
				"DuplexGreetingCompositionController.Front",
				new Rectangle(5, 5, img.Width-10, img.Height-10),
				horzAlign,
				StringAlignment.Far);
		}

		/// <summary>
		/// Draws a localised text string in black. It uses the given Graphics or creates one over
		/// the image and disposes only the one it created; any exception is logged as a warning.
		/// </summary>
		protected void DrawLabel(Graphics gfx, System.Drawing.Image img,
								string textKey, Rectangle rect, 
								StringAlignment horzAlign, StringAlignment vertAlign)
		{
			Graphics shouldDispose = null;

			try
			{
				KMedia.IMediaSupport mediaSupport = KMedia.MediaSupport.Instance;

				if(_labelFont == null)
					_labelFont = mediaSupport.GetFontForCategory(KMedia.TextCategory.DefaultBodyText);

				if(gfx == null)
				{
					shouldDispose = Graphics.FromImage(img);
					gfx = shouldDispose;
				}

				using(Brush blackBrush = new SolidBrush(Color.FromArgb(0, 0, 0)))
				{
					StringFormat fmt = new StringFormat();
					fmt.Alignment = horzAlign;
					fmt.LineAlignment = vertAlign;
					gfx.DrawString(mediaSupport.GetTextString(textKey),
								_labelFont,
								blackBrush, 
								rect, 
								fmt);
				}
			}
			catch(Exception ex)
			{
				Log.LogWarn("Exception caught in DuplexGreetingCompositionController.DrawLabel: {0}", ex.ToString());
			}
			finally
			{
				if(shouldDispose != null)
					shouldDispose.Dispose();
			}
		}

		#endregion
		#region Private Instance Methods

		/// <summary>
		/// Looked up once and cached: the first destination available for the current product and
		/// media type, or an empty string when none is available.
		/// </summary>
		private string ProductDestination
		{
			get
			{
				if(_productDestination != null)
					return  _productDestination;

				string productID = (string)State["CURRENTPRODUCTID"];
				string mediaType = (string)State["media-type"];
				string applicationName = (string)State["application-name"];

				_productDestination = "";
				string[] productDestinations;
				bool bBehindCounter = false;
				try
				{
					// If State has no Destination entry, or it is not a string, the exception is
					// swallowed and the behind-the-counter flag stays false.
					string destination = (string)State["Destination"];
					if(destination.Equals("BehindTheCounterThermal"))
						bBehindCounter = true;
				}
				catch
				{
				}

				KProdSupport.ProductSupportMgr.Mgr.GetProductDestinationsAvailable(
				productID,mediaType, bBehindCounter, out productDestinations);
				if(productDestinations != null && productDestinations.Length > 0)
					_productDestination = productDestinations[0];

				Log.LogInfo("DuplexGreetingCompositionController.CreateTheProduct - destination = \"{0}\"", _productDestination);
				return _productDestination;
			}
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a quoted filter literal; for example,
		/// it's becomes it''s. Null passes through.
		/// </summary>
		private static string EscapeFilterValue(string value)
		{
			return (value == null) ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Takes the front identifier from State and finds the virtual product it represents. It
		/// then gathers every product that virtual product represents and keys each one by the last
		/// digit of its sort value: 1 for the second inside, 2 for the inside, and 3 for the back.
		/// Missing faces fall back to configured defaults. It returns false when no cross-reference
		/// row exists or when any step throws.
		/// </summary>
		private bool GetBorderIdentifiers()
		{
			try
			{                
				_frontBorderIdentifier = State["Creative-ProductID"].ToString();

				KBusObj.IBOFactory boFactory = new KBusObj.BOFactory();
				KBusObj.IRowCollectionBase virtualToRepresentedXrefCollection =
					(KBusObj.IRowCollectionBase)boFactory.GetBO("VirtualToRepresentedProductXRefCollection");
				string virtualToRepresentedXrefFilter =
					"RepresentedProductIdentifier = '" + EscapeFilterValue(_frontBorderIdentifier) + "'";
                
				KBusObj.IRow[] rows = virtualToRepresentedXrefCollection.GetRows(true, virtualToRepresentedXrefFilter);
				if(rows.Length == 0)
				{
					// No rows...
					Log.LogErr("GetRows against VirtualToRepresentedProductXRefCollection with filter \"{0}\" returned no rows",
						virtualToRepresentedXrefFilter);
					return false;
				}

				// It is assumed that:
				// 1) There will be three or more productIds that match on GetRows
				// 2) The productIds are an exact match for productId, 
				//		except the last digit has been increased by one, two, and sometimes three.
				//		These suffixes are used to identify and iterate through the inside/back cools.
    		
				string virtualProdId = (string)rows[0]["VirtualProductIdentifier"];
				virtualToRepresentedXrefFilter =
					"VirtualProductIdentifier = '" + EscapeFilterValue(virtualProdId) + "'";
				rows = virtualToRepresentedXrefCollection.GetRows(true, virtualToRepresentedXrefFilter);

				System.Collections.Hashtable productIdBySortValueDigit = new System.Collections.Hashtable();
				// With a single row there is only the front, so all three other faces use their
				// defaults.
				if(rows.Length > 1)
				{
					KBusObj.IRowCollectionBase categoryToProdXrefCollection =
						(KBusObj.IRowCollectionBase)boFactory.GetBO("CategoryToProductXRefCollection");
					for(int i=0; i < rows.Length; i++)
					{
					   string prodId = (string)rows[i]["RepresentedProductIdentifier"];
					   int sortVal = GetSortValue(prodId, categoryToProdXrefCollection);
					   // Keys on the last digit, so a sort value of 1042 files its product under 2
					   // (the inside). A later product with the same digit replaces an earlier
					   // one, and a failed lookup (0) lands on a key that is never read.
					   productIdBySortValueDigit[sortVal%10] = prodId;
					}
				}

				// Shared by reference so that the property collection, the filter prefix and the
				// orientation are set up at most once across the three default lookups.
				KBusObj.IRowCollectionBase productPropertyCollection = null;
				string productPropertyFilterPrefix = null;
				bool bLandscape = false;

				if(productIdBySortValueDigit.ContainsKey(1))
					_inside2BorderIdentifier = (string)productIdBySortValueDigit[1];
				else _inside2BorderIdentifier = GetDefaultIdentifier(3, boFactory, ref productPropertyCollection, ref productPropertyFilterPrefix, ref bLandscape);
				if(productIdBySortValueDigit.ContainsKey(2))
					_insideBorderIdentifier = (string)productIdBySortValueDigit[2];
				else _insideBorderIdentifier = GetDefaultIdentifier(2, boFactory, ref productPropertyCollection, ref productPropertyFilterPrefix, ref bLandscape);
				if(productIdBySortValueDigit.ContainsKey(3))
					_backBorderIdentifier = (string)productIdBySortValueDigit[3];
				else _backBorderIdentifier = GetDefaultIdentifier(1/*back*/, boFactory, ref productPropertyCollection, ref productPropertyFilterPrefix, ref bLandscape);

				return true;
			}
			catch(Exception ex)
			{
				Log.LogErr("Exception caught in DuplexGreetingCompositionController.GetBorderIdentifiers(): {0}", ex.ToString());
			}

			return false;
		}

		/// <summary>
		/// Returns the SortValue of the first matching row, or 0 when there is no row or the lookup
		/// throws.
		/// </summary>
		private int GetSortValue(string productIdentifier, KBusObj.IRowCollectionBase xrefCollection)
		{
			try
			{
				string filter = "ProductIdentifier = '" + EscapeFilterValue(productIdentifier) + "'";
				KBusObj.IRow[] rows = xrefCollection.GetRows(true, filter);
				if(rows.Length == 0)
				{
					// No rows...
					Log.LogErr("GetRows against CategoryToProductXRefCollection with filter \"{0}\" returned no rows",
							filter);
					return 0;
				}

				int val = (int)(rows[0]["SortValue"]);
				return val;
			}
			catch(Exception ex)
			{
				Log.LogErr("Exception caught in DuplexGreetingCompositionController.GetSortValue(\"{0}\"): {1}", productIdentifier, ex.ToString());
			}

			return 0;
		}

		/// <summary>
		/// Reads a property named, for example, "DefaultCardInside1-Portrait" for the current
		/// product and destination, and returns its value from the first matching row, or null when
		/// none is found or on error.
		/// </summary>
		private string GetDefaultIdentifier(int faceIndex, KBusObj.IBOFactory boFactory, ref KBusObj.IRowCollectionBase productPropertyCollection,
											ref string filterPrefix, ref bool bLandscape)
		{
			try
			{
				if(productPropertyCollection == null)
				{
					productPropertyCollection =
						(KBusObj.IRowCollectionBase)boFactory.GetBO("ProductPropertyCollection");

					// Get the front product definition to find out what the dimensions of the card
					// are...
					KShopCart.ProductInfo.ProductDefinition frontPdef = KShopCart.ProductInfo.GetDefinition(_frontBorderIdentifier);
					// Orientation for the property name: landscape when the front canvas is wider
					// than tall.
					bLandscape = (frontPdef.CanvasWidth > frontPdef.CanvasHeight);
				}

				if(filterPrefix == null)
				{
					// The prefix ends with an open quote, ready for the face and orientation part
					// of the property name to be appended and closed.
					string productIdentifier = State["CURRENTPRODUCTID"].ToString();
					string destination = ProductDestination;

					StringBuilder sb = new StringBuilder();
					sb.Append("ProductIdentifier = '");
					sb.Append(EscapeFilterValue(productIdentifier));
					sb.Append("' AND Destination = '");
					sb.Append(EscapeFilterValue(destination));
					sb.Append("' AND PropertyName = '");
					filterPrefix = sb.ToString();
				}

				string faceName;
				switch(faceIndex)
				{
					case _backIndex: faceName = "DefaultCardBack-"; break;
					case _inside1Index: faceName = "DefaultCardInside1-"; break;
					case _inside2Index: faceName = "DefaultCardInside2-"; break;
					default:
						Log.LogErr("Bad face index value ({0}) passed to DuplexGreetingCompositionController.GetDefaultIdentifier (expected back={1}, inside1={2}, or inside2={3})",
							faceIndex, _backIndex, _inside1Index, _inside2Index);
						return null;
				}

				// Now build the whole filter...
				string propertyNameFilter;
				if(bLandscape)
					propertyNameFilter = filterPrefix + faceName + "Landscape'";
				else propertyNameFilter = filterPrefix + faceName + "Portrait'";

				// Get the property to be "DefaultCardBack-Landscape" or "DefaultCardInside1-Portrait", etc...
				KBusObj.IRow[] rows = productPropertyCollection.GetRows(true, propertyNameFilter);
				if(rows.Length == 0)
				{
					// No rows...
					Log.LogErr("GetRows against ProductPropertyCollection with filter \"{0}\" returned no rows",
						propertyNameFilter);
					return null;
				}

				string productId = (rows[0]["PropertyValue"]).ToString();
				return productId;
			}
			catch(Exception ex)
			{
				Log.LogErr("Exception in DuplexGreetingCompositionController.GetDefaultIdentifier: {0}", ex.ToString());
			}
			
			return null;
		}

		/// <summary>
		/// Creates the product and registers it with _mike, then inserts the four faces at their
		/// fixed indices and gives each page the destination tag and the spec file of its own
		/// definition. Failures are logged and not rethrown.
		/// </summary>
		private void CreateTheProduct()
		{
			try
			{
				if(_previewOnly)
					return;

				KShopCart.ProductInfo.ProductDefinition backPdef = KShopCart.ProductInfo.GetDefinition(_backBorderIdentifier);
				KShopCart.ProductInfo.ProductDefinition inside2Pdef = KShopCart.ProductInfo.GetDefinition(_inside2BorderIdentifier);

				string productID = (string)State["CURRENTPRODUCTID"];
				string mediaType = (string)State["media-type"];
				string application = (string)State["application-name"];
				string destination = ProductDestination;

				KMIKEObjects.IProductInstance productInstance = _mike.CreateProduct(productID, destination, mediaType, application);
				
				if(productInstance == null)
				{
					Log.LogErr("DuplexGreetingCompositionController.CreateTheProduct - MIKE.CreateProduct(\"{0}\",\"{1}\",\"{2}\",\"{3}\") returned null",
						productID, destination, mediaType, application);
					return;
				}

				_mike.AddProduct(productInstance);

				// Check if the product implements the IMultiPageProductInstance interface
				_productInstance = productInstance as KMIKEObjects.IMultiPageProductInstance;
				if(_productInstance == null)
				{
					Log.LogErr("DuplexGreetingCompositionController.CreateTheProduct - MIKE.CreateProduct(\"{0}\",\"{1}\",\"{2}\",\"{3}\") returned product instance that does not implement IMultiPageProductInstance",
						productID, destination, mediaType, application);
					return;
				}

				KShopCart.IProductInfo5 pi = null;
				_productInstance.InsertPageAt(_frontIndex, _frontBorderIdentifier);
				_productInstance.InsertPageAt(_backIndex, _backBorderIdentifier);
				_productInstance.InsertPageAt(_inside1Index, _insideBorderIdentifier);
				_productInstance.InsertPageAt(_inside2Index, _inside2BorderIdentifier);

				// CurrentPageIndex selects which page GetPage returns, so each block sets it
				// before editing that page.
				_productInstance.CurrentPageIndex = 0;
				pi = (KShopCart.IProductInfo5)_productInstance.GetPage();
				string tag = pi.ProductTag; // just referencing it since we're just intending to set the destination
				pi.ProductDestinationTag = ProductDestination;
				pi.SetSpecFileName(_frontProdDef.CtsFileName, false);

				_productInstance.CurrentPageIndex = 1;
				pi = (KShopCart.IProductInfo5)_productInstance.GetPage();
				tag = pi.ProductTag; // just referencing it since we're just intending to set the destination
				pi.ProductDestinationTag = ProductDestination;
				pi.SetSpecFileName(backPdef.CtsFileName, false);
			
				_productInstance.CurrentPageIndex = 2;
				pi = (KShopCart.IProductInfo5)_productInstance.GetPage();
				tag = pi.ProductTag; // just referencing it since we're just intending to set the destination
				pi.ProductDestinationTag = ProductDestination;
				pi.SetSpecFileName(_insideProdDef.CtsFileName, false);
					
				_productInstance.CurrentPageIndex = 3;
				pi = (KShopCart.IProductInfo5)_productInstance.GetPage();
				tag = pi.ProductTag; // just referencing it since we're just intending to set the destination
				pi.ProductDestinationTag = ProductDestination;
				pi.SetSpecFileName(inside2Pdef.CtsFileName, false);

				// Leaves the front selected, as the rest of the controller expects.
				_productInstance.CurrentPageIndex = 0;
			}
			catch(Exception ex)
			{
				Log.LogErr("Exception caught in DuplexGreetingCompositionController.CreateTheProduct: {0}",
							ex.ToString());
			}
		}

		/// <summary>
		/// Removes and deletes each item placed on the front, sets the quantity to zero, then
		/// removes and deletes the product. The field is cleared in every case, so the next entry
		/// builds a new product.
		/// </summary>
		private void DeleteTheProduct()
		{
			try
			{
				if(_previewOnly || _productInstance == null)
					return;

				for(int i = 0; i < _frontProdDef.InputCount; ++i)
				{
					KMIKEObjects.IProductItem pi = _productInstance.ProductItemAt(0, i);
					if(pi != null)
					{
						_productInstance.RemoveProductItemFromPage(0, i, true);
						_mike.DeleteItem(pi);
					}
				}

				((KMIKEObjects.IProductInstance)_productInstance).Quantity = 0;
				_mike.RemoveProduct(_productInstance);
				_mike.DeleteProduct(_productInstance);
			}
			catch(Exception ex)
			{
				Log.LogErr("DuplexGreetingCompositionController.DeleteTheProduct caught an exception: {0}", ex.ToString());
			}
			finally
			{
				_productInstance = null;
			}
		}

		/// <summary>
		/// Only bitmaps that are still missing are generated; a face with no text yields null and
		/// is tried again on the next call.
		/// </summary>
		private void GeneratePreviewsOfTextAnnotations()
		{
			if(_frontText == null)
				_frontText = CreateTextImage(true);
			if(_insideText == null)
				_insideText = CreateTextImage(false);
		}

		/// <summary>
		/// Returns null when the face has no text edit or its helper is not a TextHelper; otherwise
		/// it renders the text at the larger side of that face's rectangle.
		/// </summary>
		private System.Drawing.Image CreateTextImage(bool frontOfCard)
		{
			System.Drawing.Image img = null;
			try
			{
				int pageIndex = frontOfCard ? _frontIndex : _inside1Index;
				KImageObjects.IEditImage editableImage = _productInstance.GetEditableProduct(pageIndex);
				if(editableImage == null)
				{
					Log.LogWarn("Null editable product in DuplexGreetingCompositionController.CreateTextImage({0})", frontOfCard);
					return null;
				}

				if(editableImage.EditIsInChain(KImageCommon.EditNames.TextName) == false)
					return null;

				KImageEditHelpers.TextHelper textEdit =
					editableImage.GetEdit(KImageCommon.EditNames.TextName) as KImageEditHelpers.TextHelper;

				if(textEdit == null)
				{
					Log.LogWarn("Text edit helper is not of type TextHelper in DuplexGreetingCompositionController.CreateTextImage({0})", frontOfCard);
					return null;
				}

				int maxDim;
				if(frontOfCard)
				{
					maxDim = (_frontRect.Width > _frontRect.Height) ? 
						_frontRect.Width :_frontRect.Height;
				}
				else
				{
					maxDim = (_insideRect.Width > _insideRect.Height) ? 
						_insideRect.Width :_insideRect.Height;
				}

				img = textEdit.GenerateImageOfText(maxDim);
			}
			catch(Exception ex)
			{
				Log.LogErr("Exception caught in DuplexGreetingCompositionController.CreateTextImage({0}): {1}", frontOfCard, ex.ToString());
			}

			return img;
		}

		/// <summary>
		/// Loads the background and its rectangles from a configuration section built from the
		/// product ID and the page orientation. If no bitmap key is configured or the bitmap cannot
		/// be loaded, every rectangle stays zero, which selects the split layout. The front and
		/// inside rectangles are then narrowed and centred when the page is smaller than the paper.
		/// </summary>
		private void SetupCoolBackgroundImage()
		{
			try
			{
				// Returning early keeps any rectangles that PreviewSize has already rescaled.
				if(_coolBackgroundImage != null) // Already set up
					return;

				// Reset first, so that any early return leaves the all-zero state.
				_coolOnScreenRect = new Rectangle(0, 0, 0, 0);
				_frontRect = new Rectangle(0, 0, 0, 0);
				_insideRect = new Rectangle(0, 0, 0, 0);
				_labelRect = new Rectangle(0, 0, 0, 0);

				double frontW = _frontProdDef.PageWidth;
				double frontH = _frontProdDef.PageHeight;

				string productID = ((KMIKEObjects.IProductInstance)_productInstance).ProductID;
				StringBuilder sectionPath = new StringBuilder();
				sectionPath.Append("DuplexGreetingCards\\DuplexGreetingCompositionController\\Backgrounds\\");
				sectionPath.Append(productID);
				sectionPath.Append("\\");
				sectionPath.Append(frontW > frontH ? "Landscape" : "Portrait");

				string background = sectionPath.ToString();
				
				string coolBackgroundToUse = KCfg.GetString(background, "BitmapKey", "");
				if(coolBackgroundToUse == null || coolBackgroundToUse.Length == 0)
				{
					Log.LogWarn("No cool background defined for duplex greeting card product \"{0}\" (config value \"{1}\\{2}\")", productID, background, "BitmapKey");
					return;
				}

				_coolBackgroundImage = KMedia.MediaSupport.Instance.GetBitmap(coolBackgroundToUse);
				if(_coolBackgroundImage == null)
				{
					Log.LogWarn("Failed to retrieve cool background for duplex greeting card product \"{0}\" (config value \"{1}\\{2}\" = \"{3}\")",
						productID, background, "BitmapKey", coolBackgroundToUse);
					return;
				}
				// Cloning gives this controller its own copy, which it can dispose in
				// OnBgThreadCleanup.
				_coolBackgroundImage = (System.Drawing.Image)_coolBackgroundImage.Clone();

				_coolOnScreenRect = new Rectangle(KCfg.GetInt(background, "XLoc"),
					KCfg.GetInt(background, "YLoc"),
					KCfg.GetInt(background, "Width"),
					KCfg.GetInt(background, "Height"));
				_frontRect = new Rectangle(KCfg.GetInt(background, "FrontX"),
					KCfg.GetInt(background, "FrontY"),
					KCfg.GetInt(background, "FrontW"),
					KCfg.GetInt(background, "FrontH"));
				_insideRect = new Rectangle(KCfg.GetInt(background, "InsideX"),
					KCfg.GetInt(background, "InsideY"),
					KCfg.GetInt(background, "InsideW"),
					KCfg.GetInt(background, "InsideH"));
				_labelRect = new Rectangle(KCfg.GetInt(background, "InsideLabelX"),
					KCfg.GetInt(background, "InsideLabelY"),
					KCfg.GetInt(background, "InsideLabelW"),
					KCfg.GetInt(background, "InsideLabelH"));

				double paperW, paperH;
				paperW = KCfg.GetDouble(background, "PaperWidth");
				paperH = KCfg.GetDouble(background, "PaperHeight");

				// For example, a page 5 wide on paper 5.5 wide shrinks a 330-pixel rectangle to
				// 300 pixels and moves it right by 15 pixels.
				if(frontW < paperW)
				{
					int oldWidth = _frontRect.Width;
					_frontRect.Width = (int)(oldWidth * (frontW/paperW));
					_frontRect.X = _frontRect.X + (oldWidth - _frontRect.Width)/2;

					oldWidth = _insideRect.Width;
					_insideRect.Width = (int)(oldWidth * (frontW/paperW));
					_insideRect.X = _insideRect.X + (oldWidth - _insideRect.Width)/2;
				}

				if(frontH < paperH)
				{
					int oldHeight = _frontRect.Height;
					_frontRect.Height = (int)(oldHeight * (frontH/paperH));
					_frontRect.Y = _frontRect.Y + (oldHeight - _frontRect.Height)/2;

					oldHeight = _insideRect.Height;
					_insideRect.Height = (int)(oldHeight * (frontH/paperH));
					_insideRect.Y = _insideRect.Y + (oldHeight - _insideRect.Height)/2;
				}
			}
			catch(Exception ex)
			{
				// Any failure restores the all-zero, no-background state so that the split layout
				// is used.
				Log.LogErr("Exception caught in DuplexGreetingCompositionController.DesiredPreviewArea: {0}", ex.ToString());
				if(_coolBackgroundImage != null)
				{
					_coolBackgroundImage.Dispose();
					_coolBackgroundImage = null;
				}
				_coolOnScreenRect = new Rectangle(0, 0, 0, 0);
				_frontRect = new Rectangle(0, 0, 0, 0);
				_insideRect = new Rectangle(0, 0, 0, 0);
				_labelRect = new Rectangle(0, 0, 0, 0);
			}
		}

		/// <summary>
		/// Scales each component with rounding and then adds the offsets. For example,
		/// (10,20,100,50) at scale 2 with offsets 100 and 0 becomes (120,40,200,100).
		/// </summary>
		private Rectangle AdjustRectangle(Rectangle rect, double scaleFactor, int xOffset, int yOffset)
		{
			int x = rect.X;
			int y = rect.Y;
			int width = rect.Width;
			int height = rect.Height;

			x = (int)((x * scaleFactor) + 0.5) + xOffset;
			y = (int)((y * scaleFactor) + 0.5) + yOffset;
			width = (int)((width * scaleFactor) + 0.5);
			height = (int)((height * scaleFactor) + 0.5);

			return new Rectangle(x, y, width, height);
		}

		/// <summary>
		/// Sets the quantity only when State holds a minimum print count, which must be stored as
		/// an int.
		/// </summary>
		private void SetProductQuantity()
		{
			if (State.Contains("minimum-print-count"))
			{
				KMIKEObjects.IProductInstance pI = _productInstance;
				pI.Quantity = (int)State["minimum-print-count"];
			}			
		}

		#endregion
		#region ICreateDuplexGreetingPreview implementation

		/// <summary>
		/// Causes this object (configured for preview-only mode of course) to perform its
		/// initialization.  In particular, the product instance is initialized.  The navigator
		/// parameter is used to install a global exit handler which will be called
		/// when the application is restarted or the session times out.
		/// </summary>
		public void Init(Navigator navigator)
		{
			// Init is allowed only in preview mode and only once, because the adopted product
			// instance marks it as already done.
			if(_previewOnly == false)
				throw new Exception("DuplexGreetingCompositionController -- ICreateDuplexGreetingPreview.Init can only be called when the controller was constructed for PREVIEW-ONLY mode");
			if(_productInstance != null)
				throw new Exception("DuplexGreetingCompositionController -- ICreateDuplexGreetingPreview.Init appears to have been called more than once.");

			SetNavigator(navigator);
			EnteringForm();
		}

		/// <summary>
		/// Landscape here means ProductOrientation reports Landscape, so it follows the same
		/// background-or-canvas rule.
		/// </summary>
		public bool PreviewShouldBeLandscape
		{
			get 
			{
				if(_previewOnly == false)
					throw new Exception("DuplexGreetingCompositionController -- ICreateDuplexGreetingPreview.PreviewShouldBeLandscape can only be called when the controller was constructed for PREVIEW-ONLY mode");
		        
				return ProductOrientation == OrientationEnum.Landscape;
			}
		}

		/// <summary>
		/// Returns the configured background size, or 0x0 when no background is configured; this
		/// method does not check for preview mode.
		/// </summary>
		public Size GetDesiredPreviewSize()
		{
			SetupCoolBackgroundImage();
			return DesiredPreviewArea.Size;
		}

		/// <summary>
		/// May be called once, in preview mode only. A size whose shape disagrees with
		/// ProductOrientation is only logged; it is still applied.
		/// </summary>
		public void SetPreviewSize(int w, int h)
		{
			if(_previewOnly == false)
				throw new Exception("DuplexGreetingCompositionController -- ICreateDuplexGreetingPreview.SetPreviewSize can only be called when the controller was constructed for PREVIEW-ONLY mode");
			if(_previewImageWidth != 0 || _previewImageHeight != 0)
				throw new Exception("DuplexGreetingCompositionController -- ICreateDuplexGreetingPreview.SetPreviewSize appears to have been called after the preview size was already set");

			// Use the ProductOrientation property to decide if we really need to be drawing
			// landscape or portrait...
			if(ProductOrientation == OrientationEnum.Landscape)
			{
				if(w < h)
					Log.LogInfo("DuplexGreetingCompositionController({0},{1}) called for landscape preview", w, h);
			}
			else
			{
				if(w > h)
					Log.LogInfo("DuplexGreetingCompositionController({0},{1}) called for portrait preview", w, h);
			}

			PreviewSize = new Size(w, h);
		}

		/// <summary>
		/// Lock-free add and remove: each one re-reads the delegate and retries the
		/// compare-exchange until no other thread has changed it between the read and the swap.
		/// </summary>
		public event EventHandler OnPreviewImageReady
		{
			add 
			{
				EventHandler inCS, out_sCS, res;
				
				out_sCS = _previewImageReady;
				
				do
				{
					inCS = out_sCS;
					res = (EventHandler)Delegate.Combine(inCS, value);
					out_sCS = System.Threading.Interlocked.CompareExchange(ref _previewImageReady, 
																			res, inCS);
				} while(out_sCS != inCS);
			}
			remove
			{
				EventHandler inCS, out_sCS, res;
				
				out_sCS = _previewImageReady;
				
				do{
					inCS = out_sCS;
					res = (EventHandler)Delegate.Remove(inCS, value);
					out_sCS = System.Threading.Interlocked.CompareExchange(ref _previewImageReady, 
																			res, inCS);
				} while(out_sCS != inCS);
			}
		}

		/// <summary>
		/// Asks the base class for a preview; the finished bitmap arrives through
		/// OnPreviewImageReady by way of RaisePreviewReadyEvent.
		/// </summary>
		public void GeneratePreviewImage()
		{
			NeedPreviewImage();
		}

		#endregion
	}
}
