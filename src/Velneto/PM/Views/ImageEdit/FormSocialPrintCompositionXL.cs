#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.GUIComponentsXL;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;

#endregion

namespace Velneto.PM.Views.ImageEdit
{
	public partial class FormSocialPrintCompositionXL : KpkFormBaseXL
	, IKioskViewTransition
	, IKioskActionSettings
	, IEditPicturePanel
	, IDragWindowTarget
	, IProvideScrollingControls
	, IProvideIRenderables4
	, IProvideIRenderables3
	, IProvideIRenderables2
	, IProvideIRenderables
	, IChangeBackgroundPanel
	, ITextEditPanel
	, IProvideFontNameList
	{
		#region Event Handlers

		private void MyController_PagePreviewReady(CreativePageInfo pageInfo, int holeIndex, bool highLight, System.Drawing.Image img)
		{
			_logger.LogDebug("MyController_PagePreviewReady - Entering");
			try
			{
				if (!_formActive)
					return;

				if (this.InvokeRequired)
				{
					FormSocialPrintComposition.PagePreviewReadyHandler deleg = new FormSocialPrintComposition.PagePreviewReadyHandler(MyController_PagePreviewReady);
					this.BeginInvoke( deleg, new object[] { pageInfo, holeIndex, highLight, img });
					return;
				}

				this.ViewBusy = true;
				lock (_renderLock)
				{
					previewComposition.Tag = pageInfo;

					if (_isChangingLayout)
						previewComposition.Visible = false;

					this.previewComposition.SuspendVisualSynchronization();
					this.previewComposition.RemoveAllLayers(true, false);
					previewComposition.ForeColor = previewComposition.BackColor;

					// get a handle to the image editor
					Editor = MyController.CurrentProductInfo as IEditImage;

					// only deal with getting the image manipulator (CompositeEiditor or LayeredComposite) if we aren't already dealing with it
					if (LayeredComposite == null)
					{
						try
						{
							LayeredCompositeHelper lch;
							lch = Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
							this.LayeredComposite = lch == null ? null : lch.LayeredComposite;
							//The Helper object is cached and will need to be ended to avoid memory leak.
							Editor.EndEdit(false);
						}
						catch (Exception ex)
						{
							if (Editor != null && Editor.CurrentEdit != null && Editor.CurrentEdit.Length > 0)
							{
								Editor.EndEdit(false);
							}

							_logger.LogErr("Exception thrown in pagePreviewComposition_LayerChanged {0}", ex.ToString());
						}
					}

					if (MyController.FixedImageHolesOnCurrentPage > 0)
					{
						Image content = null;
						Image border = null;
						RectangleF innerRect = new RectangleF(0, 0, 1F, 1F);
						List<RectangleF> extraRoi = pageInfo.FixedImageNodeLocations;

						bool activeHoleIsEmpty = this.MyController.ActiveImageHoleEmpty;
						if (activeHoleIsEmpty)
						{
							border = img;
							if (this._emptyHoleBmp == null)
							{
								this._emptyHoleBmp = new Bitmap(10, 10);
							}
							content = this._emptyHoleBmp;
							innerRect = new RectangleF(0.0f, 0.0f, 1F, 1F);
						}
						else
						{
							ProductInfo pInfo = Editor as Velneto.RetailPlatform.ShoppingCart.ProductInfo;

							IImageDataSupplier imgDS = (IImageDataSupplier)pInfo[MyController.ActiveImageHole];

							border = pInfo.GetBorderImage(MyController.ActiveImageHole, this.previewComposition.LongSideSize);
							if (border == null)
							{
								string errorString = "productInfo.GetBorderImage returned a null image. Creative Category Path: ";
								throw new Exception(errorString);
							}

							innerRect = MyController.ActiveImageROI;
							int containerMaxDimension = (int)System.Math.Max((float)this.previewComposition.Width, (float)this.previewComposition.Height);
							content = pInfo.GetHoleContentImage(MyController.ActiveImageHole, (UInt32)containerMaxDimension);
						}

						if (previewComposition.LayerCount == 0)
						{
							previewComposition.AddBorderLayer(border, extraRoi.ToArray(), this.LayeredComposite.Background, 0, content, innerRect);
							if (this._savedBackgroundSize != border.Size)
							{
								this._savedBackgroundSize = border.Size;
								this.previewComposition.ResumeVisualSynchronization();
								this.previewComposition.SuspendVisualSynchronization();
							}
							this.previewComposition.SelectLayerContentHole(0, MyController.ActiveImageHole);
						}
						else
						{
							int layerIndex = 0;
							this.previewComposition.SetLayerImageAndContent(layerIndex, img, true, content, true, innerRect);
						}

					}
					else
					{
						Image background = this.LayeredComposite.Background.GetImageForEditor(this.previewComposition.LongSideSize);
						if (background == null)
						{
							string errorString = "LayeredComposite.Background.GetImageForEditor returned a null image. Creative Category Path: ";
							throw new Exception(errorString);
						}
						previewComposition.AddLayer(background, this.LayeredComposite.Background);
					}

					// add all the other layers
					for (int i = 0; i < LayeredComposite.LayeredObjectCount; ++i)
					{
						ILayeredObject layer = LayeredComposite.GetLayeredObject(i);
						MGCHelper.NodeInfo ni = (MGCHelper.NodeInfo)layer.ClientObj;

						// if suggestedText was specified as referenceIT then force EnableSuggestedText to be true here
						if (ni.textAttributes.SuggestedTextIsSampleTextOnly)
						{
							((ILayeredText) (layer)).EnableSuggestedText = true;						
						}
						_logger.LogInfo("MyController_PagePreviewReady, before call to GetImageForEditor");
						Image layerImage = ((IEditableLayer)layer).GetImageForEditor(this.previewComposition.LongSideSize);
						_logger.LogInfo("MyController_PagePreviewReady, after call to GetImageForEditor");
						// add the composition layer
						int newLayerIndex = previewComposition.AddLayer(layerImage, (IEditableLayer)layer);

						float maxScale = 1.0f;
						RectangleF layerRoi = MyController.LocationLimitModeROI;
						previewComposition.SetLayerContainRoi(newLayerIndex, layerRoi);
						previewComposition.SetLayerLocationLimitMode(newLayerIndex, ImaCompositionEditor.LocationLimitMode.Cover);
						previewComposition.SetLayerScaleApplicationMode(
							newLayerIndex,
							ScaleApplicationMode.Zoom);

						maxScale = layerRoi.Width;
						previewComposition.SetLayerMaxScale(newLayerIndex, maxScale);
                        try
                        {
                            MyController.CurrentFont = ((ILayeredText)layer).TextFontName;
                            MyController.CurrentColor = ((ILayeredText)layer).TextColor;
                            MyController.Justification2 = ((ILayeredText)layer).TextJustification;
                        }
                        catch (Exception exp)
                        {
                            _logger.LogErr("Error trying to update the color, font and justification for the now selected node {0}", exp.ToString());
                        }
						if (!ni.textAttributes.SuggestedTextReadonly)
						{
							// highlight the layer bounds
							previewComposition.EnableLayerBoundsHighlight(
								newLayerIndex,
								Color.FromArgb(128, Color.LightGray),
								DashStyle.Dot,
								new float[] { 2, 2 });
						}
						if ( ni.textAttributes.SuggestedTextReadonly )
						{
							// prevents any transformations             
							previewComposition.SetLayerProperties(
								newLayerIndex,
								Movability.None,
								Sizeability.None,
								Rotatability.None,
								Selectability.SelectedByContentHole);
						}
						else if ( ni.textAttributes.PositionReadonly )
						{
							// prevents any transformations             
							previewComposition.SetLayerProperties(
								newLayerIndex,
								Movability.None,
								Sizeability.None,
								Rotatability.None,
								Selectability.None);
						}
						else
						{
							previewComposition.SetLayerProperties(
								newLayerIndex,
								Movability.OnlyFreeformMove,
								Sizeability.None,
								Rotatability.Free,
								Selectability.None);
						}
					}

					// we have to assign one prime here instead of the last  
					// or else it hilights the last one even if there isn't one
					int lastTextLayer = -1;
					int lastImageLayer = -1;
					int tempLayer = MyController.CurrentLayer;

					// if any holes are empty turn off highlighting altogether
					for (int i = 0; i < MyController.FixedImageHolesOnCurrentPage; i++)
					{
						if (MyController.ImageHoleEmpty(i))
						{
							MyController.CurrentLayer = -1;
							tempLayer = -1;
						}
					}

					for (int i = 0; i < previewComposition.LayerCount; i++)
					{
						// if a text layer
						var currentLayer = (IEditableLayer)previewComposition.GetLayerTag(i);
						if (currentLayer is ILayeredText)
						{
							// make sure it isn't read only	too
							var ni = (MGCHelper.NodeInfo) ((ILayeredObject)currentLayer).ClientObj;
							if (!ni.textAttributes.SuggestedTextReadonly)
							{
								if ((tempLayer == -1) && (lastTextLayer == -1))
								{
									lastTextLayer = i;
								}
							}
						}
						else if (currentLayer is ILayeredBackgroundImage)
						{
							if (tempLayer == -1 && lastImageLayer == -1)
							{
								lastImageLayer = i;
							}
						}
					}

					// the active holes is based on where the text holes are, with no active  text hole tempLayer=-1
					if (tempLayer == -1)
					{
						// if lastTextLayer has something, set tempLayer to it
						if (lastTextLayer != -1)
							tempLayer = lastTextLayer;
						// if lastImageLayer has something and the MyController.PreviousActiveImageHole has something,  set tempLayer to lastImageLayer
						else if (lastImageLayer != -1 && MyController.PreviousActiveImageHole != -1)
							tempLayer = lastImageLayer;
						//  anything else MyController.CurrentLayer should equal -1
					}

					// this makes sure any empty holes are outlined
					for (int i = 0; i < MyController.FixedImageHolesOnCurrentPage; i++)
					{
						// if this hole is empty set the active image layer to the first empty one
						if (MyController.ImageHoleEmpty(i))
						{
							// if there are no image layers, leave it set to the active text layer
							if (lastImageLayer == -1)
							{
								break;
							}

							// if we get here we should set the active image layer to the empty one
							tempLayer = lastImageLayer;
							break;
						}
					}

					if (previewComposition.SelectedLayerIndex != tempLayer)
						previewComposition.SelectedLayerIndex = tempLayer;

					// ok, after all that mess it's finally time to see which hole you've selected
					bool imageHoleFound = false;
					for (int i = 0; i < MyController.FixedImageHolesOnCurrentPage; i++)
					{
						if (MyController.ImageHoleEmpty(i))
						{
							this.MyController.ActiveImageHole = i;
							imageHoleFound = true;
							this.previewComposition.SelectLayerContentHole(0, MyController.ActiveImageHole);
							break;
						}
					}

					// this is so track backs don't set to -1
					if (!imageHoleFound && !highLight)
					{
						if (!TextTypePanelVisible() || !(LayeredObject is ILayeredText))
						{
							previewComposition.SelectedLayerIndex = -1;
						}
					}

					// set the current layer value so it gets stored in there
					MyController.CurrentLayer = this.previewComposition.SelectedLayerIndex;

					if (!previewComposition.Visible)
						previewComposition.Show();

					this.previewComposition.ResumeVisualSynchronization();

					if (_editPicturePanel != null)
					{
						_editPicturePanel.UpdateButtons();
					}

					// make us look nice
					UpdateProductNavigationGUI();
					_curQuantity = MyController.ProductQuantity;
					UpdateQuantityControl();
					UpdateOrderTotals();
					UpdateLayoutTheme();
					UpdateEditPhotoButton();
					UpdatePanelButtons();
					if (_isChangingLayout)
						_isChangingLayout = false;

					this.ViewBusy = false;
				}
			}
			catch (Exception ex)
			{
				_rendering = false;
				this.ViewBusy = false;
				previewComposition.Hide(); // don't allow them to call this again if it failed to render correctly, they'll have to go back
				_logger.LogErr("Exception caught in MyController_PagePreviewReady, may be rendering a file as we leave form.\n" + ex.ToString());
			}
			_rendering = false;
		}

		#endregion Event Handlers

		#region "text panel helper functions"
		// only enable the text panel if a production system node is selected
		private bool TextTypePanelVisible()
		{
			bool ret = false;
			if (_colorPanel != null)
			{
				if (_colorPanel.Visible)
					ret = true;
			}
			if (_positionPanel != null)
			{
				if (_positionPanel.Visible)
					ret = true;
			}
			if (_fontPanel != null)
			{
				if (_fontPanel.Visible)
					ret = true;
			}
			if (_alignmentPanel != null)
			{
				if (_alignmentPanel.Visible)
					ret = true;
			}
			if (_textOptionsPanel != null)
			{
				if (_textOptionsPanel.Visible)
					ret = true;
			}
			return ret;
		}

		private void DisposeEditPanels()
		{
			if (_editPicturePanel != null)
			{
				if (_editPicturePanel.Visible == true)
				{
					MyController.EditPicturePanelPage = _editPicturePanel.CurrentPagePanel;
					_editPicturePanel.Hide();
				}
				else
				{
					MyController.EditPicturePanelPage = -1;
				}

				_editPicturePanel.Dispose();
				_editPicturePanel = null;
				SetEditingStatus(false);
			}

			if (_colorPanel != null)
			{
				if (_colorPanel.Visible == true)
				{
					_colorPanel.Hide();
				}

				_colorPanel.Dispose();
				_colorPanel = null;
			}

			if (_positionPanel != null)
			{
				_positionPanel.Hide();
				_positionPanel.Dispose();
				_positionPanel = null;
			}

			if (_fontPanel != null)
			{
				if (_fontPanel.Visible == true)
				{
					_fontPanel.Hide();
				}

				_fontPanel.Hide();
				_fontPanel.Dispose();
				_fontPanel = null;
			}

			if (_alignmentPanel != null)
			{
				if (_alignmentPanel.Visible == true)
				{
					_alignmentPanel.Hide();
				}

				_alignmentPanel.Dispose();
				_alignmentPanel = null;
			}

			DisposeTextPanel();

		}
		private void DisposeTextPanel()
		{
			if (_textOptionsPanel != null)
			{
				if (_textOptionsPanel.Visible == true)
				{
					_textOptionsPanel.Hide();
				}
				else
				{
					MyController.EditPicturePanelPage = -1;
				}

				_textOptionsPanel.Dispose();
				_textOptionsPanel = null;
			}
		}

		#endregion

		#region start/previous/next/order/cancel handlers

		/// <summary>
		/// Deactivates the view when it is removed
		/// </summary>
		public void KioskViewRemoved()
		{
			this._formActive = false;
		}

		public bool ActionVisible
		{
			get
			{
				return _actionButtonVisible;
			}
		}

		public string ActionGraphicKey
		{
			get
			{
				return "Navigate.Action.Done";
			}
		}

		public string ActionTextKey
		{
			get
			{
				return "Common.Done";
			}
		}

		protected override bool VerifyStartOver()
		{
			bool ret = base.VerifyStartOver();
			if (ret)
				LeavingForm();

			return ret;
		}

		protected override bool VerifyPrevious()
		{
			if (ShowDiscardChangesWarning())
			{
				LeavingForm();
				return true;
			}

			return false;
		}

		public override bool QueueManagerButtonVisible
		{
			get
			{
				return false;
			}
		}

		public override void HandleAction()
		{
			if (_editing)	//we are in text editing, do not allow next composition
				return;
			if (_editPicturePanel != null)
			{
				if (_editPicturePanel.IsEditing)
					return;
			}

			if (MyController.NumberOfProducts == 0)
			{
				ShowNoProductsDialog();
				return;
			}
			if (MyController.GetNextEmptyProduct() == -1)
			{
				LeavingForm();
				base.HandleAction();
				return;
			}
			else
			{
				ShowFillHolesDialog();
				// get the largst from width and height
				int renderSize = 0;
				if (previewComposition.Width >= previewComposition.Height)
				{
					renderSize = previewComposition.Width;
				}
				else
				{
					renderSize = previewComposition.Height;
				}
				MyController.NeedPreviewImageWithActiveHole(renderSize);
				UpdateProductNavigationGUI();
			}
		}

		public override void HandlePrevious()
		{
			if (_editing)	//we are in text editing, do not allow next composition
				return;

			if (_editPicturePanel != null)
			{
				if (_editPicturePanel.IsEditing)
					return;
			}

			base.HandlePrevious();
		}

		public override bool HandleStartOver()
		{
			// If this isn't the current form then return OK
			if (!this.IsActiveForm)
			{
				return true;
			}
			return base.HandleStartOver();
		}

		private void newSourceButton_Click(object sender, EventArgs e)
		{
			if (_editing)	//we are in text editing, do not allow next composition
				return;
			if (_editPicturePanel != null)
			{
				if (_editPicturePanel.IsEditing)
					return;
			}
			LeavingForm();
			MyController.ChangeDevice();
		}

		private void previousProductButton_Click(object sender, EventArgs e)
		{
			if (_editing)	//we are in text editing, do not allow next composition
				return;

			if (_textOptionsPanel != null)
				return;

			if (_isChangingProduct)
				return;

			_isChangingProduct = true;

			int currentIndex = MyController.CurrentLayoutIndex;

			if (MyController.PreviousProduct() == false)
			{
				_isChangingProduct = false;
				return;
			}

			if (currentIndex != MyController.CurrentLayoutIndex)
				_isChangingLayout = true;

			LayeredComposite = null; //No need to call MyController.GetPreviewImageWithoutActiveHole here. It will be called in the function RenderPreview...
			this.BeginInvoke(new MethodInvoker(this.RenderPreview));
			_isChangingProduct = false;
		}

		private void nextProductButton_Click(object sender, EventArgs e)
		{
			if (_editing)	//we are in text editing, do not allow next composition
				return;

			if (_textOptionsPanel != null)
				return;

			if (_isChangingProduct)
				return;

			_isChangingProduct = true;

			int currentIndex = MyController.CurrentLayoutIndex;

			if (MyController.NextProduct() == false)
			{
				_isChangingProduct = false;
				return;
			}

			if (currentIndex != MyController.CurrentLayoutIndex)
				_isChangingLayout = true;

			LayeredComposite = null; //No need to call MyController.GetPreviewImageWithoutActiveHole here. It will be called in the function RenderPreview...
			this.BeginInvoke(new MethodInvoker(this.RenderPreview));
			_isChangingProduct = false;
		}
		#endregion

		#region control setup

		private void initViewer()
		{
			if (previewComposition != null)
			{
				previewComposition.Dispose();
				previewComposition = null;
			}

			previewComposition = new ImaCompositionEditor();
			this.previewComposition.Visible = false;
			this.previewComposition.MouseMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.EditMode.EditContentAndLayersInteractive;
			this.previewComposition.ActiveLayerCorners = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.All;
			this.previewComposition.BackColor = System.Drawing.Color.White;
			this.previewComposition.DefaultDropShadowAngle = 135F;
			this.previewComposition.DefaultDropShadowBlurWidth = 0.01F;
			this.previewComposition.DefaultDropShadowColor = System.Drawing.Color.Black;
			this.previewComposition.DefaultDropShadowOffset = 0.01F;
			this.previewComposition.DefaultDropShadowOpacity = 0.5F;
			this.previewComposition.DefaultLocationLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LocationLimitMode.Contain;
			this.previewComposition.DefaultPrimaryLayerRoiTreatment = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.PrimaryLayerRoiTreatment.CropBias;
			this.previewComposition.DefaultScaleApplicationMode = Velneto.RetailPlatform.Imaging.ImageObjects.ScaleApplicationMode.Zoom;
			this.previewComposition.DefaultScaleLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.ScaleLimitMode.ImageMustCoverLayerRoi;
			this.previewComposition.DefaultSolidMarginColor = System.Drawing.Color.White;
			this.previewComposition.DefaultSolidMarginCropBias = 0.2F;
			this.previewComposition.DefaultSolidMarginWidth = 0.005F;
			this.previewComposition.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.previewComposition.ForeColor = System.Drawing.Color.White;
			this.previewComposition.HighlightWidth = 3F;
			this.previewComposition.HilightColor = System.Drawing.Color.Red;
			this.previewComposition.LayerHitTestMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HitTestMode.ContentRegion;
			this.previewComposition.Location = new System.Drawing.Point(401, 134);
			this.previewComposition.MinimumContentRoiWH = 0.3F;
			this.previewComposition.MinimumLayerRoiWH = 0.3F;
			this.previewComposition.MouseWheelMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.WheelMode.Zoom;
			this.previewComposition.MouseWheelRotateSnaps = false;
			this.previewComposition.Name = "previewComposition";
			this.previewComposition.RoiPanFactor = 0.05F;
			this.previewComposition.RotateSnapDegrees = 0F;
			this.previewComposition.Selectable = true;
			this.previewComposition.SelectionHilightVisibility = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HilightVisibility.Hide;
			this.previewComposition.SelectNextLayerOnClick = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.SelectNextLayerOnClickMode.None;
			this.previewComposition.ShiftFactor = 0.01F;
			this.previewComposition.Size = new System.Drawing.Size(680, 680);
			this.previewComposition.SizeHandleDimension = 25;
			this.previewComposition.TabIndex = 90;
			this.previewComposition.Text = "previewComposition";
			this.previewComposition.ZoomFactor = 1.05F;
			//
			// add the layer selected event
			//
			this.previewComposition.LayerChanged += new ImaCompositionEditor.LayerChangedEvent(this.previewComposition_LayerChanged);
			//
			// add some mouse hanlders
			//
			this.previewComposition.MouseUp += new System.Windows.Forms.MouseEventHandler(this.imaViewer_MouseUp);
			this.previewComposition.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imaViewer_MouseDown);
			//
			// add the viewer to the main control
			//
			this.Controls.Add(this.previewComposition);
			this.Controls.SetChildIndex(this.previewComposition, 0);
		}

		#endregion

		#region Image Cell setup
		protected virtual void imageCell_ImageCellTouched(object sender, EventArgs e)
		{
			if (_editing)	//we are in text editing, do not allow next composition
				return;

			// return if _textOptionsPanel != null
			if (_textOptionsPanel != null)
				return;

			if (_rendering)
				return;

			if (MyController.CurrentProduct == null)
				return;

			// if the cells aren't visible don't do anything
			if (this.layout1.Visible == false)
				return;

			IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;
			if (cell == null)
				return;

			// first thing to do is make sure we can handle the movie, if not don't allow expanding the cell
			if (cell.VideoMode == true || cell.Selectable == false)
			{
				// expand the cell if it's selected
				if (!cell.Expanded)
				{
					// first collapse the other cells
					this.CollapseAllCells(cell);
					cell.Expanded = true;
					return;
				}
				else
				{
					CollapseAllCells(null);
					return;
				}
			}
			// else we are going to select the image, so collapse all the other cells
			CollapseAllCells(cell);
			int imageIndex = GetImageIndex(sender);

			if (MyController.ActiveImageHoleEmpty)
			{
				cell.Quantity = 1;
				this.Invalidate(true);
				this.Update();
				// if the hole is empty, just add the image
				MyController.ImageSelected(cell.CellIndex);
				AddNewPictureToPageLargePreview(imageIndex, _dropPosition);
				UpdateThumbnailSelectedStatus();
				return;
			}
			// if this is the background then, delete the picture first
			if (previewComposition.SelectedLayerIndex == 0)
			{
				MyController.DeletePictureFromPage(MyController.ActiveImageHole, true);
			}
			MyController.ImageSelected(cell.CellIndex);

			AddNewPictureToPageLargePreview(imageIndex, _dropPosition);
			UpdateThumbnailSelectedStatus();
			this.Invalidate(true);
			this.Update();

			// This logic adds down the image to the next hole if there are multiple holes empty. This will
			// happen with batch so you don't want to do this.
			int activeFixedImageHole = MyController.ActiveImageHole;
			if ((MyController.ActiveImageHoleEmpty) && !_editing)
			{
				MyController.ActiveImageHole = activeFixedImageHole;
			}
		}

		/// <summary>
		/// This method collapses all the other extended cells
		/// </summary>
		/// <param name="cell"></param>
		protected void CollapseAllCells(IBatchSelectionImageCell3 cell)
		{
			for (int i = 0, iCount = _imageCells.Length; i < iCount; ++i)
			{
				if (_imageCells[i] != null && _imageCells[i].Visible == true)
				{
					_imageCells[i].Expanded = false;
				}
			}
		}

		// the video thumb extraction button was clicked
		protected virtual void imageCell_ExtractVideoButtonClicked(object sender, EventArgs e)
		{
			IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;
			if (cell != null)
			{
				MyController3.ExtractVideoThumbnailClicked(cell.CellIndex);
			}
		}

		private void buttonEdit_Click(object sender, EventArgs e)
		{
			if (MyController.ActiveImageHoleEmpty)
			{
				ShowFillHolesDialog();
				return;
			}

			if (previewComposition.SelectedLayerIndex != 0)
			{
				previewComposition.SelectedLayerIndex = 0;
				MyController.ActiveImageHole = 0;
			}

			if (_editPicturePanel == null)
			{
				ArrayList buttons = new ArrayList(_buttonArray.Length);
				foreach (string s in _buttonArray)
				{
					buttons.Add(s);
				}
				_editPicturePanel = new FormEditPicturePanelXL(this, buttons);
			}
			ShowEditPanel();
		}

		private IBatchSelectionImageCell3[] CreateImageCells()
		{
			IBatchSelectionImageCell3[] cell = new IBatchSelectionImageCell3[this.ImageCellCount];
			for (int i = 0; i < this.ImageCellCount; ++i)
			{
				cell[i] = CreateImageCell(i);
				this.Controls.Add((Control)cell[i]);
				this.Controls.SetChildIndex((Control)cell[i], 1);
			}
			return cell;
		}

		#endregion
	}
}
