/*
 * Builds and refreshes the WPF composition editor for photo book cover and ancillary pages.
 * DoPreviewPageReady holds the render lock while it renders the page's border with the active hole
 * open and renders the hole's content. It puts both in layer 0, then rebuilds the text layers from
 * the page's layered composite. The hole index, and the left or right stored layer index, depend
 * on whether the page is the back page, the back cover or the front page. AddLayeredTextForPage
 * creates the cover text layers from text node containers, saves them back into the page's
 * layered-composite edit and records each container in a State dictionary. That dictionary lets a
 * recovered session restore text layers whose client object is missing. Helper properties read and
 * write the active hole's crop region, and DoHighlight adds a green cutout outline as an extra
 * layer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.ImageEdit;
using Velneto.PM.WPF.CommonXL;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views.CompositionXL.Common;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Brushes = System.Drawing.Brushes;
using Color = System.Drawing.Color;
using DashStyle = System.Drawing.Drawing2D.DashStyle;
using Image = System.Drawing.Image;
using Languages = Velneto.RetailPlatform.Media.Languages;
using Pen = System.Drawing.Pen;
using Rectangle = System.Drawing.Rectangle;
using ScaleApplicationMode = Velneto.RetailPlatform.Imaging.ImageObjects.ScaleApplicationMode;
using Size = System.Windows.Size;

namespace Velneto.PM.WPF.Views.CompositionXL
{
	//This is the controller for the Photo Book Pages 

	public partial class FormPhotoBookCompositionXLController : PhotoBookControllerBase, IThumbnailCacheSupport , FormPhotoBookCompositionXL.IController, Velneto.PM.WPF.Models.IBackgroundSelection, ILayoutStyleSelection, IBottomTrayWithModesContent, IBottomTrayContent
	{
		/// <summary>
		/// Rebuilds the editor layers for one page model. Layer 0 is kept as the border-and-hole
		/// layer. Every LayeredText layer above it is removed and added again from
		/// LayeredComposite, unless a hole selection is in progress. Visual synchronization is
		/// suspended for the whole rebuild so the editor does not redraw after each layer change.
		/// </summary>
		private void DoPreviewPageReady(Velneto.RetailPlatform.Gui.WPF.WpfImaCompositionEditor wpfImaCompositionEditor, PhotoBookPageViewModel pageModel)
		{
			// Resets maxScale, width and height from the current page before rendering; the
			// text-layer loop below overwrites maxScale again with the ROI width.
			FindProductDimensions();

			lock (_renderLock)
			{
				Image border = null;
				Image borderHoleContent = null;
				// The back page uses the right-hand hole index; every other page type uses the
				// default one.
				int activeImageHole = _wpfImaCompositionEditorActiveImageHole;

				if (CurrentPageType == PhotoBookPageType.BackPage)
				{
					activeImageHole = _wpfImaCompositionEditorActiveImageHoleRight;
				}
				wpfImaCompositionEditor.Tag = this.CurrentPreviewPage;
				wpfImaCompositionEditor.SuspendVisualSynchronization();

				#region Process image holes
				// Holes for current proof/background image
				if (this.GetMyPhotoBookPage().Holes.Count > 0)
				{
					// For an empty hole, border stays null and only a 10x10 bitmap is passed as
					// hole content, so no preview render is done.
					if (ActiveImageHoleEmpty)
					{
						// A white 10x10 image will be displayed in the image hole, no need to call GetPreviewImageWithHole
						borderHoleContent = new Bitmap(10, 10);
					}
					else
					{
						// The border is rendered at the model's preview size with the active hole
						// left open, so the hole content can show through it.
						border = ((ISpecialtyProductPart)pageModel.Page).GetPreviewImageWithHole(
							(uint)pageModel.PreviewWidth,
							(uint)pageModel.PreviewHeight,
							activeImageHole);

						if (System.IO.File.Exists("C:\\temp\\CCovPreview_borderImage_new.png"))
						{
							border.Save("C:\\temp\\CCovPreview_borderImage_new.png");
						}

						if (border == null)
						{
							throw new Exception("productInfo.GetBorderImage returned a null image.  ");
						}

						// GetImageInActiveHole does not return null: a failed render falls back to
						// a 10x10 bitmap.
						borderHoleContent = GetImageInActiveHole(pageModel);

						if (System.IO.File.Exists("C:\\temp\\CCovPreview_holeContentImage_new.png"))
						{
							borderHoleContent.Save("C:\\temp\\CCovPreview_holeContentImage_new.png");
						}
					}
				}
				#endregion

				// The composite is also stored per side: a front page goes to
				// RightLayeredComposite, and every other type, the back cover included, goes to
				// LeftLayeredComposite.
				LayeredComposite = GetPageLayeredCompositeObjectForCurrentPage(pageModel);
				if (pageModel.PageType == PhotoBookDisplayPageType.FrontPage)
				{
					RightLayeredComposite = LayeredComposite;
				}
				else
				{
					LeftLayeredComposite = LayeredComposite;
				}

				#region Add border layer with image hole if not already in composite editor
				// Add border layer with image hole if not already in composite editor
				if (wpfImaCompositionEditor.LayerCount == 0)
				{
					// On an empty editor the border layer is inserted at index 0, and the returned
					// index is kept per side for UpdateImaCompositionSelectedLayerIndex. Page
					// types other than back cover and front page get no border layer here.
					if (LayeredComposite != null)
					{
						if (pageModel.PageType == PhotoBookDisplayPageType.BackCover)
						{
							_wpfImaCompositionCurrentSelectedImageLayerLeft = wpfImaCompositionEditor.AddBorderLayer(
								border,
								this.CurrentPageHoleRectangles,
								this.CurrentPageHoleRotationAngles,
								LayeredComposite.Background,
								0, //indexToInsert 
								borderHoleContent,
								ActiveImageROI);
						}
						else if (pageModel.PageType == PhotoBookDisplayPageType.FrontPage)
						{
							_wpfImaCompositionCurrentSelectedImageLayerRight = wpfImaCompositionEditor.AddBorderLayer(
								border,
								this.CurrentPageHoleRectangles,
								this.CurrentPageHoleRotationAngles,
								LayeredComposite.Background,
								0, //indexToInsert 
								borderHoleContent,
								ActiveImageROI);
						}
						_holeSelectionInProcess = false; // clear flag 
					}
				}
				#endregion
				else
				{
					// When the editor already has layers, only the current page model gets a new
					// border and hole content in layer 0; other models keep their images.
					if (pageModel == this.CurrentPageModel)
					{
						wpfImaCompositionEditor.SetLayerImageAndContent(0, border, true, borderHoleContent, true, ActiveImageROI);
					}
					_holeSelectionInProcess = false; // clear flag 
				}

				// Index of the topmost layer. The loop walks downward so that removing a layer
				// does not shift indices still to be visited, and it stops above 0 so the border
				// layer survives.
				int textLayerIndex = wpfImaCompositionEditor.LayerCount - 1;
				// While a hole is being selected, the text layers are left as they are and only
				// layer 0 changes.
				if (!_selectingImageHole)
				{
					//delete all the text layers
					for (int i = textLayerIndex; i > 0; i--)
					{
						if (wpfImaCompositionEditor.GetLayerTag(i) is LayeredText)
						{
							wpfImaCompositionEditor.RemoveLayer(i, true, true);
						}
					}

					if (LayeredComposite != null)
					{
						#region Render the layered objects
						// Render the layered objects
						for (int i = 0; i < LayeredComposite.LayeredObjectCount; i++)
						{
							ILayeredObject layeredObject = LayeredComposite.GetLayeredObject(i);

							// After crash recovery a LayeredText may have no ClientObj. It is
							// looked up in the State dictionary filled by AddClientObjToStateData,
							// keyed by page type and suggested caption.
							if (CrashCheckpointSupport.Instance.UsingRecoveredDataInSession)
							{
								_logger.LogInfo("DoPreviewPageReady - using recovered data for the session, attempt to fix up missing TextNodeContainer objects for the ILayeredObjects on this page");

								if (layeredObject is LayeredText)
								{
									LayeredText layeredText = layeredObject as LayeredText;

									if (layeredText.ClientObj == null)
									{
										_logger.LogInfo("DoPreviewPageReady - ClientObj is null for text layer at index = {0}", i);
										TextNodeContainer container = GetTextNodeContainer((int)pageModel.Page.PageType, layeredText.SuggestedTextCaption);

										if (container != null)
										{
											_logger.LogInfo("DoPreviewPageReady - setting up the ClientObj property with the TextNodeContainer found in the State data for ID = {0}", layeredText.SuggestedTextCaption);
											layeredText.ClientObj = container;
										}
										else
										{
											_logger.LogWarn("DoPreviewPageReady - no TextNodeContainer found in the State data for ID = {0}", layeredText.SuggestedTextCaption);
										}
									}
								}
							}

							// update SuggestedTextIsSampleTextOnly
							if (layeredObject.ClientObj != null && ((TextNodeContainer)layeredObject.ClientObj).textAttributes.SuggestedTextIsSampleTextOnly)
							{
								((ILayeredText)layeredObject).EnableSuggestedText = true;
							}

							// The text is rendered at the editor's larger side; for an 800x600
							// editor that is 800 pixels.
							Image text = ((IEditableLayer)layeredObject).GetImageForEditor((int)Math.Max(wpfImaCompositionEditor.ActualWidth, wpfImaCompositionEditor.ActualHeight));;
							if (text != null)
							{
								int layerIndex = wpfImaCompositionEditor.AddLayer(text, (IEditableLayer)layeredObject);

								// Each text layer is held inside LocationLimitModeROI until the
								// user moves it, and it keeps the ROI size when scaled. It can
								// move only within that limit and cannot be sized, rotated or
								// selected. Its bounds are drawn as a dotted red and
								// half-transparent white outline.
								var roi = LocationLimitModeROI;

								wpfImaCompositionEditor.SetLayerContainRoi(layerIndex, roi);
								wpfImaCompositionEditor.SetLayerLocationLimitMode(layerIndex,
								Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LocationLimitMode.ConstrainUntilModified);
								wpfImaCompositionEditor.SetLayerScaleApplicationMode(layerIndex, ScaleApplicationMode.KeepRoiSize);

								// maxScale is shared with FindProductDimensions; here it becomes
								// the width of the limit ROI for this layer.
								maxScale = roi.Width;
								wpfImaCompositionEditor.SetLayerMaxScale(layerIndex, maxScale);

								wpfImaCompositionEditor.SetLayerProperties(layerIndex,
								Movability.MovableWithinLocationLimit, Sizeability.NonSizable, Rotatability.NonRotatable,
								Selectability.Unselectable);

								wpfImaCompositionEditor.EnableLayerBoundsHighlight(
								layerIndex, Color.FromArgb(255, Color.Red), Color.FromArgb(128, Color.White),
								DashStyle.Dot, new[] { 1f, 1f });
							}
							else
							{
								_logger.LogErr("Could not add ILayeredObject for Text! Could not render image for text layer.");
							}
						}
						#endregion
					}
				}
				wpfImaCompositionEditor.ResumeVisualSynchronization();
			}
		}

		/// <summary>
		/// Puts the page's longer side in width and its shorter side in height, and sets maxScale
		/// to at least 1 from the short-to-long ratio. For a 12 x 8 page: width 12, height 8, ratio
		/// 8/12, so maxScale is 1. Any exception is logged and leaves the earlier values in place.
		/// </summary>
		private void FindProductDimensions()
		{
			try
			{
				if (GetMyPhotoBookPage().Width > GetMyPhotoBookPage().Height)
				{
					maxScale = Math.Max(1, GetMyPhotoBookPage().Height / GetMyPhotoBookPage().Width);
					width = GetMyPhotoBookPage().Width;
					height = GetMyPhotoBookPage().Height;
				}
				else
				{
					maxScale = Math.Max(1, GetMyPhotoBookPage().Width / GetMyPhotoBookPage().Height);
					width = GetMyPhotoBookPage().Height;
					height = GetMyPhotoBookPage().Width;
				}
			}
			catch (Exception exception)
			{
				_logger.LogErr("Error setting max scale of imaCompositionEditor {0}", exception.ToString());
			}
		}

		/// <summary>
		/// The current page model gets its side's stored border layer selected: the back cover uses
		/// the left index and the front page uses the right one. Any other model gets -1, which
		/// clears the selection, and other page types of the current model leave it unchanged.
		/// </summary>
		private void UpdateImaCompositionSelectedLayerIndex(Velneto.RetailPlatform.Gui.WPF.WpfImaCompositionEditor wpfImaCompositionEditor,
		IPhotoBookPageViewModel pageModel)
		{
			if (wpfImaCompositionEditor != null)
			{
				if (pageModel == this.CurrentPageModel)
				{
					if (pageModel.PageType == PhotoBookDisplayPageType.BackCover)
					{
						wpfImaCompositionEditor.SelectedLayerIndex = _wpfImaCompositionCurrentSelectedImageLayerLeft;
					}
					else if (pageModel.PageType == PhotoBookDisplayPageType.FrontPage)
					{
						wpfImaCompositionEditor.SelectedLayerIndex = _wpfImaCompositionCurrentSelectedImageLayerRight;
					}
				}
				else
				{
					wpfImaCompositionEditor.SelectedLayerIndex = -1;
				}
			}
		}

		/// <summary>
		/// Skipped while starting over. Otherwise it renders the page without its inputs at preview
		/// size and puts that image in the layer named "background", disposing the previous bitmap
		/// first. If the render returns null, that layer is removed instead.
		/// </summary>
		private void ResetWPFImaCompositionEditorBackground(IPhotoBookPageViewModel pageModel)
		{
			if (_startingOver)
			{
				return;
			}
			if (pageModel != null && pageModel.Page != null)
			{
				WPFImaCompositionEditor.SuspendVisualSynchronization();
				int titleIndex = WPFImaCompositionEditor.GetLayerIndex("background");

				if (_titleBackground != null)
				{
					_titleBackground.Dispose();
					_titleBackground = null;
				}

				_titleBackground = pageModel.Page.GetPreviewImageWithoutInputs(
					(uint)pageModel.PreviewWidth, (uint)pageModel.PreviewHeight, null);

				if (_titleBackground != null)
				{
					WPFImaCompositionEditor.SetLayerImage(titleIndex, _titleBackground, true);
				}
				else
				{
					WPFImaCompositionEditor.RemoveLayer(titleIndex, true, true);
				}

				WPFImaCompositionEditor.ResumeVisualSynchronization();
			}
		}

		/// <summary>
		/// Cutout info comes from the current product ID when no cutout is stored, and from _cutout
		/// otherwise. When the cutout is on, the first cutout ROI is scaled from product units to
		/// editor pixels. For example, a product 10 wide, an editor 500 pixels wide and a cutout at
		/// x 2 with width 3 give x 100 and width 150.
		/// </summary>
		private void DoHighlight(PhotoBookPageViewModel pageModel)
		{
			PhotoBookHelper.CutOutHelper cut;
			if (_cutout == null)
			{
				//use prodid for current size
				cut = PhotoBookHelper.Instance.GetCutOutInfoForSize(_currentProductID);
			}
			else
			{
				//use existing cutout info
				cut = new PhotoBookHelper.CutOutHelper(_cutout);
			}

			if ((cut != null) && (cut.IsOn))
			{
				try
				{
					Size prodSize = GetCollageProductSize();

					Roi cutoutArea = ((ISpecialtyPage)pageModel.Page).CutoutNonNormalizedRois[0];

					//in pixels for ccov iso in doc coordinates
					double widthOfCutout = (cutoutArea.Width * WPFImaCompositionEditor.ActualWidth) / prodSize.Width;
					double heightCutoutOfCutout = (cutoutArea.Height * WPFImaCompositionEditor.ActualHeight) / prodSize.Height;

					double xrect = (cutoutArea.XLoc * WPFImaCompositionEditor.ActualWidth) / prodSize.Width;
					double yrect = (cutoutArea.YLoc * WPFImaCompositionEditor.ActualHeight) / prodSize.Height;

					// A full-editor bitmap that is transparent apart from the 6-pixel green
					// outline, so the page stays visible under the "box" layer.
					bmp = new Bitmap((int)WPFImaCompositionEditor.ActualWidth, (int)WPFImaCompositionEditor.ActualHeight);
					Rectangle rectangle = new Rectangle((int)xrect, (int)yrect, (int)widthOfCutout, (int)heightCutoutOfCutout);

					using (Graphics graphics = Graphics.FromImage(bmp))
					{
						using (Pen pen = new Pen(Brushes.Green, 6))
						{
							graphics.DrawRectangle(pen, rectangle);
						}
					}

					WPFImaCompositionEditor.DefaultScaleApplicationMode = ScaleApplicationMode.KeepImageSize;

					int index = WPFImaCompositionEditor.AddLayer(bmp, "box", 0, 0, 1, 0, 99, Selectability.Selectable,
						Rotatability.NonRotatable, Movability.OutsideLocationLimit, Sizeability.NonSizable);

					// The layer index is kept so the highlight layer can be found again later.
					_cutoutHighlightLayer = index;

					WPFImaCompositionEditor.SetLayerProperties(index, Movability.OutsideLocationLimit, Sizeability.NonSizable);
				}
				catch
				{
					_logger.LogErr("no highlight.  Only mismatch of cutout from xml to database should get here");
				}
			}
		}

		/// <summary>
		/// Orders the product size by the stored usage. If the ProductUsage State string contains
		/// "portrait", width is the shorter side; otherwise, even with no State entry, width is the
		/// longer side. An 8 x 10 product becomes 10 x 8 when the usage is not portrait.
		/// </summary>
		private Size GetCollageProductSize()
		{
			double collageWidth, collageHeight;

			Size prodSize = GetProductSize();

			string originalUsage = "";

			if (State.Contains(Constants.CollageState.ProductUsage.ToString()))
			{
				originalUsage = (string)State[Constants.CollageState.ProductUsage.ToString()];
			}

			if (originalUsage.Contains("portrait"))
			{
				collageWidth = Math.Min(prodSize.Width, prodSize.Height);
				collageHeight = Math.Max(prodSize.Width, prodSize.Height);
			}
			else
			{
				collageWidth = Math.Max(prodSize.Width, prodSize.Height);
				collageHeight = Math.Min(prodSize.Width, prodSize.Height);
			}

			prodSize.Width = collageWidth;
			prodSize.Height = collageHeight;
			return prodSize;
		}

		// Returns the currently selected input hole
		private IProductInputHole CurrentPictureInfo
		{
			// Custom covers read holes from the product instance's page and use the right-hand
			// index on the back page. Other books read CurrentPhotoBookPage with the default
			// index. The result is null when there are no holes or the index is past the end of
			// the list.
			get
			{
				int activeImageHole = _wpfImaCompositionEditorActiveImageHole;
				IProductInputHole holeToReturn = null;

				if (_isCustomCover)
				{
					if (CurrentPageType == PhotoBookPageType.BackPage)
					{
						activeImageHole = _wpfImaCompositionEditorActiveImageHoleRight;
					}

					if (_pbProdInstance.GetPhotoBookPage().Holes != null &&
						activeImageHole < _pbProdInstance.GetPhotoBookPage().Holes.Count)
					{
						holeToReturn = _pbProdInstance.GetPhotoBookPage().Holes[activeImageHole];
					}
				}
				else
				{
					if (CurrentPhotoBookPage.Holes != null &&
						activeImageHole < CurrentPhotoBookPage.Holes.Count)
					{
						holeToReturn = CurrentPhotoBookPage.Holes[activeImageHole];
					}
				}

				return holeToReturn;
			}
		}

		// Aka roiNormCrop
		private RectangleF ActiveImageROI
		{
			// Reads the crop region from the Crop edit of the active hole's input. It defaults to
			// the whole normalized image (0,0,1,1) when there is no hole or input, or when reading
			// fails. If the edit was opened before the failure, it is closed with EndEdit(false).
			get
			{
				Roi cropRect = new Roi(0, 0, 1, 1);
				bool opened = false;
				IEditImage image = null;

				try
				{
					IProductInputHole productInputHole = CurrentPictureInfo;

					if (productInputHole != null && productInputHole.Input != null)
					{
						image = productInputHole.Input as IEditImage;
						IEditFormHelper editHelper = image.BeginEdit(EditNames.CropName, true);
						opened = true;
						cropRect = (Roi)editHelper.ReadNamedRoiParameter(ParameterNames.CropRegion);
						image.EndEdit(true);
					}
				}
				catch (Exception)
				{
					if (opened && image != null)
					{
						image.EndEdit(false);
					}
				}

				return cropRect.ToRectangleF();
			}
			set
			{
				// Writes the value as RegionOfInterest of the product item at the active hole
				// index, using the right-hand index on the back page. The same index selects the
				// item and is passed to GetItemDataSupplier.
				Roi roiRead = new Roi(value);
				IProductItem[] productItems = _pbProdInstance.GetProductItems();

				int activeImageHole = _wpfImaCompositionEditorActiveImageHole;

				if (CurrentPageType == PhotoBookPageType.BackPage)
				{
					activeImageHole = _wpfImaCompositionEditorActiveImageHoleRight;
				}

				ProductEdits pictureInfoEdit = productItems[activeImageHole].GetItemDataSupplier(activeImageHole) as IEditImage as ProductEdits;
				pictureInfoEdit.RegionOfInterest = roiRead;
			}
		}

		/// <summary>
		/// Publishes, in hole order, each hole's normalized ROI and rotation angle as the arrays
		/// AddBorderLayer receives. If an exception occurs, whatever was gathered before it is
		/// still published.
		/// </summary>
		private void DetermineCurrentPageHoleInfo(PhotoBookPageViewModel pageModel)
		{
			IPhotoBookPage currentPage = pageModel.Page;
			var currentPageHoleRectangles = new List<RectangleF>();
			var currentPageHoleRotationAngles = new List<double>();

			try
			{
				double angle;

				// for each hole, get the hole layout info...
				foreach (IProductInputHole currentPageHole in currentPage.Holes)
				{
					angle = currentPageHole.RotationAngle;
					currentPageHoleRotationAngles.Add(angle);
					Roi layoutRoi = currentPageHole.ImageNormalizedRoi;
					currentPageHoleRectangles.Add(layoutRoi.ToRectangleF());
				}
			}
			catch
			{
			}

			CurrentPageHoleRectangles = currentPageHoleRectangles.ToArray();
			CurrentPageHoleRotationAngles = currentPageHoleRotationAngles.ToArray();
		}

		/// <summary>
		/// Reads the composite through a layered-composite edit and closes that edit with
		/// EndEdit(true). On an exception, EndEdit(false) is called only while an edit is still
		/// open, so no edit is left pending. A missing composite is logged, and null is returned.
		/// </summary>
		private ILayeredComposite GetPageLayeredCompositeObjectForCurrentPage(PhotoBookPageViewModel pageModel)
		{
			ILayeredComposite composite = null;
			IEditImage editImage = null;

			try
			{
				editImage = pageModel.Page as IEditImage;
				var layeredCompositeHelper = editImage.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
				composite = (layeredCompositeHelper != null) ? layeredCompositeHelper.LayeredComposite : null;
				editImage.EndEdit(true);
			}
			catch (Exception ex)
			{
				if (editImage != null && editImage.CurrentEdit != null && editImage.CurrentEdit.Length > 0)
				{
					editImage.EndEdit(false);
				}
				_logger.LogErr("Exception in GetPageLayeredCompositeObjectForCurrentPage :" + ex.ToString());
			}

			if (composite == null)
			{
				_logger.LogErr("LayeredComposite==null");
			}
			return composite;
		}

		/// <summary>
		/// Renders the active hole's input at twice the editor's larger side; an 800x600 editor
		/// gives 1600 pixels. AddAndWait blocks until the render queue delivers the image.
		/// </summary>
		private Image GetImageInActiveHole(PhotoBookPageViewModel pageModel)
		{
			Image imageInActiveHole = null;
			int pixelSize = (int)Math.Max(WPFImaCompositionEditor.ActualWidth, WPFImaCompositionEditor.ActualHeight) * 2;

			int activeImageHole = _wpfImaCompositionEditorActiveImageHole;
			if (CurrentPageType == PhotoBookPageType.BackPage)
			{
				activeImageHole = _wpfImaCompositionEditorActiveImageHoleRight;
			}

			try
			{
				RenderRequest renderRequestHole = new RenderRequest("FormCCovCompositionController+activeholeimage",
					pageModel.Page.Holes[activeImageHole].Input as Velneto.RetailPlatform.Input.IRenderable, null, (uint)pixelSize);

				renderRequestHole.InputRes = ImageSize.Pixel;
				renderRequestHole.Priority = 0;
				// The crop and product-input crop edits are left out, so the whole input image is
				// rendered; the crop is handed to the editor separately through ActiveImageROI.
				renderRequestHole.EditExclusions = String.Concat(EditNames.CropName, ",", EditNames.ProductInputCropName);
				RenderThread.Queue.AddAndWait(renderRequestHole, out imageInActiveHole);
			}
			catch (Exception ex)
			{
				_logger.LogErr("GetImageInActiveHole():  Render request Failed! " + ex.ToString());
			}

			if (imageInActiveHole == null)
			{
				imageInActiveHole = new Bitmap(10, 10);
			}
			return imageInActiveHole;
		}

		/// <summary>
		/// Raising PropertyChanged lets bound UI pick up the new button text key.
		/// </summary>
		public string AddTextButtonText
		{
			get { return _addTextButtonText; }
			set
			{
				_addTextButtonText = value;
				RaisePropertyChanged("AddTextButtonText");
			}
		}

		#region private methods
		/// <summary>
		/// Sets the button text key and makes sure the current page has text layers; any exception
		/// is only logged.
		/// </summary>
		private void PrepPhotobookCovers()
		{
			_logger.LogDebug("PrepPhotobookCovers - Entering");
			IPhotoBookPage pageInfo = null;

			try
			{
				AddTextButtonText = "Edit.ChangeText";
				pageInfo = GetMyPhotoBookPage();

				AddLayeredTextForPage(pageInfo);
			}
			catch (Exception ex)
			{
				_logger.LogErr("Exception in PrepPhotobookCovers :" + ex.ToString());
			}
		}

		/// <summary>
		/// This function is needed because ancilliary pages (front/back)
		/// do not have a layered composite. All pages of covers do not
		/// have a layered composite. For all these to work with the logic
		/// added for text layers in custom covers, this function is needed.
		/// </summary>
		/// <param name="pageInfo"></param>
		private bool AddLayeredTextForPage(IPhotoBookPage pageInfo)
		{
			// Returns true only when the composite was written back. It returns false when the
			// page has no composite, when text layers already exist, or when the outer step fails.
			bool retVal = false;

			try
			{
				var pageImage = pageInfo;
				var pageLayeredCompositeHelper = pageImage.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;

				ILayeredComposite pageLayeredComposite = (pageLayeredCompositeHelper != null) ? pageLayeredCompositeHelper.LayeredComposite : null;
				pageImage.EndEdit(true);

				// Need to remove the layered composite that we are using to display the custom cover
				// text labels. We were reusing the contents of this layered composite for calls to AddLayeredTextForPage
				// during display -- which was causing D&D errors
				if (base.State.Contains("photobook-custom-cover-changed"))
				{
					if (pageLayeredComposite != null)
                    {
						pageLayeredComposite.RemoveLayeredObjects();
                    }
					// The flag is removed only while the back page is handled; on other page types
					// it stays set, so later calls keep clearing their composites.
					if (CurrentPageType == PhotoBookPageType.BackPage)
					{
						base.State.Remove("photobook-custom-cover-changed");
					}
				}

				if (pageLayeredComposite == null)
				{
					return retVal;
				}

				// A composite that already holds text layers is left unchanged, so repeated calls
				// do not add duplicate text.
				if (pageLayeredComposite.LayeredObjectCount > 0 && NumberOfTextLayersOnCurrentPage(pageLayeredComposite) > 0)
				{
					return retVal;
				}

				try
				{
					Dictionary<string, TextNodeContainer> nodeContainers = TextNodeHelper.Instance.CreateTextNodeDictionaryForPage(_pbProdInstance, pageInfo);

					foreach (string textLabel in nodeContainers.Keys)
					{
						TextNodeContainer container = nodeContainers[textLabel];
						container.TextBox.Language = Languages.CurrentCultureCode;

						LayeredText layeredText = new LayeredText()
						{
							TextColor = container.TextBox.TextColor.Value,
							TextFontName = container.TextBox.FontName
						};

						// The font's maximum point size is converted into a text size relative to
						// the page's width and height.
						layeredText.TextSize = layeredText.ConvertToTextSize(
							(int)container.TextBox.FontPointSizeMax.Value,
							GetMyPhotoBookPage().PageWidth,
							GetMyPhotoBookPage().PageHeight);

						layeredText.TextJustification = new TextJustification(container.TextBox.Justification.ToString());

						// Sample-only text gets no real caption; the suggested text is shown in
						// its place.
						if (container.TextBox.SuggestedTextIsSampleTextOnly)
						{
							layeredText.TextCaption = null;
							layeredText.SuggestedTextCaption = container.TextBox.SuggestedText;
							layeredText.EnableSuggestedText = true;
						}

						layeredText.ClientObj = nodeContainers[textLabel];

						// I am explicitly adding the client objects to State here because we have found an issue in a custom cover book
						// where the client objects come back null when using the other reentrant versions of the methods.
						AddClientObjToStateData((int)pageInfo.PageType, layeredText.SuggestedTextCaption, layeredText.ClientObj as TextNodeContainer);

						Roi textBoxRoi = container.ROI;
						pageLayeredComposite.AddLayeredObject(layeredText);
						// Alignment is set after the layer is added, using the container's text
						// box ROI.
						layeredText.SetTextAlignmentToJustification(textBoxRoi);
					}
				}
				catch (Exception ex)
				{
					_logger.LogErr("AddLayeredTextForPage: Exception getting text layers for custom cover type " + ex.ToString());
				}

				((pageImage.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper)).LayeredComposite = pageLayeredComposite;
				pageImage.EndEdit(true);
				// Reaching this point means the composite, with or without new text layers, was
				// stored back through a fresh layered-composite edit.
				retVal = true;
			}
			catch (Exception ex)
			{
				_logger.LogErr("AddLayeredTextForPage: Exception getting/saving LayeredComposite for custom cover type " + ex.ToString());
			}

			return retVal;
		}

		/// <summary>
		/// Add the client objects for the text nodes for a given cover page to State so they can be fetched vs.
		/// being re-fetched from the BHD. This was nessicary to address a weird bug where reordering covers was clearing
		/// out the project name.
		/// </summary>
		private void AddClientObjToStateData(int currentPageType, string textNodeContainerId, TextNodeContainer textNodeContainer)
		{
			// The key comes from CreateTextNodeContainerKey using the page type and the suggested
			// caption. The dictionary is created in State on first use. A duplicate key keeps the
			// first container and only logs a warning.
			try
			{
				StringBuilder stateKey = CreateTextNodeContainerKey(currentPageType, textNodeContainerId);

				if (base.State.Contains("photobook-custom-cover-text-node-client-objs"))
				{
					_logger.LogInfo("AddClientObjToStateData: State has an entry for 'photobook-custom-cover-text-node-client-objs', adding a new one with key = {0}", stateKey.ToString());

					Dictionary<string, TextNodeContainer> clientObjs = (Dictionary<string, TextNodeContainer>)base.State["photobook-custom-cover-text-node-client-objs"];

					if (!clientObjs.ContainsKey(stateKey.ToString()))
					{
						clientObjs.Add(stateKey.ToString(), textNodeContainer);
					}
					else
					{
						_logger.LogWarn("AddClientObjToStateData: client objects dictionary already contains a key = {0}", stateKey.ToString());
					}
				}

				else
				{
					_logger.LogInfo("AddClientObjToStateData: State does not have an entry for 'photobook-custom-cover-text-node-client-objs', creating one");

					Dictionary<string, TextNodeContainer> clientObjs = new Dictionary<string, TextNodeContainer>();
					_logger.LogInfo("AddClientObjToStateData: Adding an entry for 'photobook-custom-cover-text-node-client-objs' with key = {0}", stateKey.ToString());
					clientObjs.Add(stateKey.ToString(), textNodeContainer);
					base.State.Add("photobook-custom-cover-text-node-client-objs", clientObjs);
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr("AddClientObjToStateData: exception during processing, ex = {0}", ex);
			}
		}

		/// <summary>
		/// Looks up the same key AddClientObjToStateData builds. It returns null when State has no
		/// dictionary, when the key is absent, or when an error occurs.
		/// </summary>
		private TextNodeContainer GetTextNodeContainer(int currentPageType, string textNodeContainerId)
		{
			TextNodeContainer textNodeContainer = null;

			try
			{
				StringBuilder stateKey = CreateTextNodeContainerKey(currentPageType, textNodeContainerId);
				if (base.State.Contains("photobook-custom-cover-text-node-client-objs"))
				{
					_logger.LogInfo("GetTextNodeContainer: State has an entry for 'photobook-custom-cover-text-node-client-objs'");
					Dictionary<string, TextNodeContainer> clientObjs = (Dictionary<string, TextNodeContainer>)base.State["photobook-custom-cover-text-node-client-objs"];

					bool wasFound = clientObjs.ContainsKey(stateKey.ToString());

					if (wasFound)
					{
						textNodeContainer = clientObjs[stateKey.ToString()];
						_logger.LogInfo("GetTextNodeContainer: returning the TextNodeContainer in the client objects dictionary with key = {0}", stateKey.ToString());
					}
					else
					{
						_logger.LogWarn("GetTextNodeContainer: client objects dictionary does not contain entry with key = {0}", stateKey.ToString());
						textNodeContainer = null;
					}
				}

				else
				{
					_logger.LogInfo("GetTextNodeContainer: State does not have an entry for 'photobook-custom-cover-text-node-client-objs'");
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr("GetTextNodeContainer: exception during processing, ex = {0}", ex);
				textNodeContainer = null;
			}

			return textNodeContainer;
		}
		#endregion

	}
}
