/*
 * Handles the composition editor's layer-change events one queued event at a time. Each event
 * writes the new position, size, scale, rotation or content area back into the selected editable
 * layer, then refreshes the buttons and panels. The picture-edit, more-pictures and text-option
 * panels are opened and torn down here, and their visibility is recorded in the controller so
 * ShowAnyPanels can restore them later. Per-hole please-wait labels are placed over image holes
 * and blink together from one lazily created 500 ms timer. Controller callbacks are marshalled to
 * the UI thread and become a posted RenderPreview, or an error state when there is no card face.
 */
using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;

using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.PM.MIKEObjects;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

namespace Velneto.PM.Views.ImageEdit
{
	public partial class FormGreetingCardComposition : KpkFormBase, IMorePicturesPanel, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition2, IKioskViewTransition3, Microsoft.ApplicationBlocks.UIProcess.IKioskActionSettings, Microsoft.ApplicationBlocks.UIProcess.IKioskNavigationPanelSettings, IDragWindowTarget, ITextEditPanel, IEditPicturePanel, IProvideFontNameList
	{
		#region Helpers

		/// <summary>
		/// Runs one dequeued editor event. The meaning of val1 and val2 depends on the mode: a hole
		/// index for SelectionHoleChanged, X and Y for LayerPositionChanged, the factor for
		/// LayerScaleChanged, width and height for LayerSizeChanged, and the angle for
		/// LayerRotationChanged. Modes with no case here, such as ContentRotation posted by the pan
		/// buttons, only refresh the controls.
		/// </summary>
		private void ProcessLayerEvent(LayerChangedEvent changeEvent)
		{
			int layerIndex = changeEvent.layerIndex;
			ImaCompositionEditor.LayerChangeMode whatChanged = changeEvent.whatChanged;
			double val1 = changeEvent.val1;
			double val2 = changeEvent.val2;

			this.FormatEditorEvent(layerIndex, whatChanged, val1, val2);

			try
			{
				switch (whatChanged)
				{
					case ImaCompositionEditor.LayerChangeMode.SelectionHoleChanged:
					{
						// The flag set below lets AddNewPictureToPageLargePreview move on to the
						// next empty image hole after a drop. It is true only when the newly
						// selected hole is an empty image hole that is not a ProductInputFFHole.
						this.OnHoleSelected((int)val1);

						if ((SelectedInputHole != null) && 
							(SelectedInputHole.IsForAnImage) &&
							!(SelectedInputHole is ProductInputFFHole) &&
							MyController.ActiveContentHoleEmpty)
						{
							_autoSelectEmptyImageHole = true;
						}
						else
						{
							_autoSelectEmptyImageHole = false;
						}
						break;
					}
					case ImaCompositionEditor.LayerChangeMode.SelectionLayerChanged:
					{
						// Copies the selected text's colour, font and justification into the
						// controller, so the text panels start from its current values.
						// SelectedTextBox is read only after the layer has been checked to be a
						// text layer.
						if ((SelectedEditableLayer != null) && (SelectedEditableLayer is ILayeredTextBoxProperties))
						{
							MyController.CurrentColor = SelectedTextBox.TextColor;
							MyController.CurrentFont = SelectedTextBox.TextFontName;
							MyController.Justification2 = SelectedTextBox.TextJustification;
						}
						this.CardFaceLayerIndex = layerIndex;
						break;
					}
					case ImaCompositionEditor.LayerChangeMode.ContentAreaAndRotationChanged:
					case ImaCompositionEditor.LayerChangeMode.ContentAreaChanged:
					{
						// Copying the editor's content region back into an image layer keeps the
						// layer's stored crop in step with what the editor shows.
						// GetLayerContentRoi takes its index by ref, so the property value is
						// copied into a local first.
						int selectedEditableInputIndex = this.SelectedInputIndex;
						if ((SelectedEditableLayer != null) && (SelectedEditableLayer is EditableImageLayer))
						{
							SelectedEditableLayer.Roi = new Roi(CompositionEditor.GetLayerContentRoi(layerIndex,ref selectedEditableInputIndex));
						}
						break;
					}
					case ImaCompositionEditor.LayerChangeMode.LayerPositionChanged:
					{
						if (SelectedEditableLayer != null)
						{
							SelectedEditableLayer.XLocation = val1;
							SelectedEditableLayer.YLocation = val2;
							// The hole's region is rebuilt from the new location plus the layer's
							// current composed size. For example, a move to (0.2, 0.3) on a 0.5 by
							// 0.4 layer reports Roi(0.2, 0.3, 0.5, 0.4).
							Roi roi = new Roi(SelectedEditableLayer.XLocation,SelectedEditableLayer.YLocation,
								SelectedEditableLayer.ComposedWidth,SelectedEditableLayer.ComposedHeight);
							this.OnHoleRoiChange(SelectedInputIndex, roi); 
						}
						break;
					}
					case ImaCompositionEditor.LayerChangeMode.LayerScaleChanged:
					{
						if (SelectedEditableLayer != null)
						{
							// A scale change alters the rendered bitmap, so the layer is
							// re-rendered and pushed back into the editor, not only stored.
							SelectedEditableLayer.ScaleFactor = val1;
							RefreshLayerInEditor(layerIndex,SelectedEditableLayer);
								
						}
						break;
					}
					case ImaCompositionEditor.LayerChangeMode.LayerSizeChanged:
					{
						if (SelectedEditableLayer != null)
						{
							// A size change both moves the hole's region and needs a fresh render,
							// so the region is reported first and the layer is then re-rendered.
							SelectedEditableLayer.ComposedWidth = val1;
							SelectedEditableLayer.ComposedHeight = val2;
							Roi roi = new Roi(SelectedEditableLayer.XLocation,SelectedEditableLayer.YLocation,
								SelectedEditableLayer.ComposedWidth,SelectedEditableLayer.ComposedHeight);
							this.OnHoleRoiChange(SelectedInputIndex, roi); 
							RefreshLayerInEditor(layerIndex,SelectedEditableLayer);
						}
						break;
					}
					case ImaCompositionEditor.LayerChangeMode.LayerRotationChanged:
					{
						if (SelectedEditableLayer != null)
						{
							// Rotation is stored on the layer and reported to the hole; no
							// re-render happens here.
							SelectedEditableLayer.RotationAngle = val1;
							this.OnHoleRotated(this.SelectedInputIndex,val1);
						}
						break;
					}
				}
				// Controls are refreshed after every mode, handled or not, but not when a case
				// throws.
				UpdateControls(whatChanged);
				UpdatePanelButtons();
			}
			catch(Exception e)
			{
				// On failure, any edit still open in the editor is ended with false before the
				// exception is logged.
				if (Editor != null)
				{
					if (Editor.CurrentEdit != null)
					{
						if (Editor.CurrentEdit.Length > 0)
						{
							Editor.EndEdit(false);
						}
					}
				}
				this._logger.LogErr("Exception thrown in pagePreviewComposition_LayerChanged {0}",e.ToString());
			}
			// Posting the next dequeue through BeginInvoke drains the queue one event per
			// message-loop pass. Events that arrived while this one ran were only queued, because
			// ProcessNextLayerEvent does nothing while _guiUpdateInProgress is set.
			BeginInvoke(new MethodInvoker(ProcessNextLayerEvent));
		}

		/// <summary>
		/// Renders the layer at EditorMaxSize and hands the bitmap to the editor slot at
		/// editorIndex. A render exception shows a message box, and since the image then stays null
		/// the null message box follows as well. In both cases SetLayerImage is skipped, so the
		/// editor keeps its previous image.
		/// </summary>
		private void RefreshLayerInEditor(int editorIndex, IEditableLayer layer)
		{
			Image image = null;
			try
			{
				image = layer.GetImageForEditor(this.EditorMaxSize);
			}
			catch(Exception e)
			{
				MessageBox.Show("Failed to render layer => " + e.ToString());
			}

			if (image != null)
			{
				CompositionEditor.SetLayerImage(editorIndex, image, true);
			}
			else
			{
				MessageBox.Show("LayerImage is null!!!");
			}
		}
		#endregion
		#region winform event handlers
		private void pagePreviewComposition_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{

		}

		private void pagePreviewComposition_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}
		#endregion

		#region Protected Methods
		private void ShowPhotosNeededDialog()
		{
			// Modal one-button notice owned by this form; nothing is read back from it.
			KioskMessageBox kioskMessageBox = new KioskMessageBox();
			kioskMessageBox.BackgroundDatabaseKey = "Dialog.Background.Question";
			kioskMessageBox.ButtonDatabaseKeys    = "Dialog.Yellow.Button.Previous";
			kioskMessageBox.LabelDatabaseKeys     = "Common.OK";
			kioskMessageBox.AutoDismissButtonIndex = 0;
			kioskMessageBox.AutoDismissSeconds     = 0;
			kioskMessageBox.MessageDatabaseKey    = "MyGreetings.PhotosNeeded";
			kioskMessageBox.Owner = this;
			kioskMessageBox.ShowDialog();
		}

		private void ShowAddPictureTextDialog()
		{
			// ButtonPressed follows the order of the comma-separated keys: 0 is the photo choice,
			// 1 is text and 2 is cancel.
			KioskMessageBox kioskMessageBox = new KioskMessageBox();
			kioskMessageBox.BackgroundDatabaseKey = "Dialog.Background.Question";
			kioskMessageBox.ButtonDatabaseKeys    = "FormOmOrderDetails.ChangeQty,FormBorderComposition.AddText,Dialog.Button.Cancel";
			kioskMessageBox.LabelDatabaseKeys     = "MyGreetings.YourPhoto,MyGreetings.YourText,Common.Cancel";
			kioskMessageBox.AutoDismissButtonIndex = 0;
			kioskMessageBox.AutoDismissSeconds     = 0;
			kioskMessageBox.MessageDatabaseKey    = "MyGreetings.PlaceHolderMessage";
			kioskMessageBox.Owner = this;
			kioskMessageBox.ShowDialog();
			
			if (kioskMessageBox.ButtonPressed == 2)
			{
				return;
			}
			
			if(kioskMessageBox.ButtonPressed == 1)
			{
				this.yourText();
			}

			if(kioskMessageBox.ButtonPressed == 0)
			{
				this.yourPicture();
			}
		}

		private void ShowWritableTextNeededDialog()
		{
			// Same one-button layout as ShowPhotosNeededDialog, with a different message key.
			KioskMessageBox kioskMessageBox = new KioskMessageBox();
			kioskMessageBox.BackgroundDatabaseKey = "Dialog.Background.Question";
			kioskMessageBox.ButtonDatabaseKeys    = "Dialog.Yellow.Button.Previous";
			kioskMessageBox.LabelDatabaseKeys     = "Common.OK";
			kioskMessageBox.AutoDismissButtonIndex = 0;
			kioskMessageBox.AutoDismissSeconds     = 0;
			kioskMessageBox.MessageDatabaseKey    = "MyGreetings.WritableTextNeeded";
			kioskMessageBox.Owner = this;
			kioskMessageBox.ShowDialog();
		}
		/// <summary>
		/// Restores the panels recorded by DisposeEditPanels. An EditPicturePanelPage of -1 means
		/// no edit panel, and any value from 0 up reopens the panel on that page. A true
		/// MorePicturesPanelVisible reopens the photo list.
		/// </summary>
		private void ShowAnyPanels()
		{
			if (MyController.EditPicturePanelPage >= 0)
			{
				if (_editPicturePanel == null)
				{
					_editPicturePanel = new FormEditPicturePanel(this);
				}

				// The editor stays in Select mode while the edit panel is up; setting
				// editPanelClosed returns it to None.
				currentEditor.MouseMode = ImaCompositionEditor.EditMode.Select;
				_editPicturePanel.setCurrentPagePanel(MyController.EditPicturePanelPage);
				_editPicturePanel.Owner = this;
				_editPicturePanel.UpdateButtons();
				_editPicturePanel.Show();
			}

			if (MyController.MorePicturesPanelVisible)
			{	//one of the pictures panels/Lists

				if (_morePicturesPanel == null)
				{
					int displayIndex = 0;

					// This is integer halving, so an InitialDisplayImageIndex of 5 gives display
					// index 2. It is used only when the panel is first created; an existing panel
					// is simply shown again.
					displayIndex = this.InitialDisplayImageIndex/2;
					//the pictures panel needs an index based on its own
					//layout of 1-6 instead of the ordering MIKE uses
					this.InitialDisplayImageIndex = 0;	//never select an image on FormCarousel returning

					_morePicturesPanel = new FormMorePicturesPanel(this, MyController.CurrentProductItems, displayIndex);
					_morePicturesPanel.Owner = this;
					_morePicturesPanel.setTitle = _media.GetTextString("MyGreetings.YourPhoto");
				}
				_morePicturesPanel.Show();
				base.MessageTextKey = "FormMyGreetingsComposition.MessageMorePictures";
				
			}
		}

		private void DisposeEditPanels()
		{
			DisposeEditPanels(false);
		}
		/// <summary>
		/// disposeEverything affects only the more-pictures panel. By default that panel is hidden
		/// and kept for reuse; with true it is also disposed. The edit panel and every text padlock
		/// panel are disposed either way.
		/// </summary>
		private void DisposeEditPanels(bool disposeEverything)
		{
			if (_editPicturePanel != null)
			{
				// The panel's visible state is saved in the controller before disposal, so
				// ShowAnyPanels can bring it back on the same page. A hidden panel records -1, so
				// it stays closed.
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
			}

			if (_morePicturesPanel != null)
			{
				// The recorded flag mirrors whether the list was showing at this moment;
				// ShowAnyPanels reads it back.
				if (_morePicturesPanel.Visible == true)
				{
					MyController.MorePicturesPanelVisible  = true;
				}
				else
				{
					MyController.MorePicturesPanelVisible = false;
				}
				_morePicturesPanel.Hide();
				if (disposeEverything == true)
				{
					_morePicturesPanel.Dispose();
					_morePicturesPanel = null;
				}
			}

			//dispose all the padlock panels
			if (_textOptionsPanel != null)
			{
				_textOptionsPanel.Hide();
				_textOptionsPanel.Dispose();
				_textOptionsPanel = null;
			}
			if (_colorPanel != null)
			{
				_colorPanel.Hide();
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
				_fontPanel.Hide();
				_fontPanel.Dispose();
				_fontPanel = null;
			}
			if (_alignmentPanel != null)
			{
				_alignmentPanel.Hide();
				_alignmentPanel.Dispose();
				_alignmentPanel = null;
			}
		}
		#endregion
		#region Complex imaging imagehole editing graphics

		/// <summary>
		/// Places image hole i's please-wait label over the hole. GetHoleRectangle is offset by the
		/// editor's location to get form coordinates: a hole at (10, 20) in an editor at (100, 50)
		/// puts the label at (110, 70), with the hole's size. If the loaded text measures wider
		/// than the label, the label switches to the smaller PageNumberSmall category.
		/// </summary>
		private void PositionPleaseWaitLabel(Graphics g,int i)
		{
			
			Rectangle rectangle = this.MyController.GetHoleRectangle(i);
			
			rectangle.X += this.CompositionEditor.Location.X;
			rectangle.Y += this.CompositionEditor.Location.Y;

			this._imageHolePleaseWaitLabels[i].Location = new Point(rectangle.X,rectangle.Y);
			this._imageHolePleaseWaitLabels[i].Size = new Size(rectangle.Width,rectangle.Height);

			string text = this._imageHolePleaseWaitLabels[i].TextLoaded;

			if (g.MeasureString(text,this._imageHolePleaseWaitLabels[i].TextFont).Width > this._imageHolePleaseWaitLabels[i].Width)
			{
				this._imageHolePleaseWaitLabels[i].FontCategory = Velneto.RetailPlatform.Media.TextCategory.PageNumberSmall;
			}
		}
		/// <summary>
		/// Shows the label at once and registers its hole index so the flash timer toggles it. The
		/// list is locked because the timer tick copies it under the same lock.
		/// </summary>
		private void ActivateImageHolePleaseWait(int imageHole)
		{
			this._imageHolePleaseWaitLabels[imageHole].RefreshBackground();
			this._imageHolePleaseWaitLabels[imageHole].Visible = true;
			this._imageHolePleaseWaitLabels[imageHole].Update();

			lock(_activePleaseWaitLabels)
			{
				this._activePleaseWaitLabels.Add(imageHole);
			}
		}
		/// <summary>
		/// Toggles one shared flag on each tick, so all active labels blink in phase. The list is
		/// cloned under the lock and iterated outside it, so additions during the loop do not
		/// disturb the enumeration. Null label slots are skipped.
		/// </summary>
		private void ImageHolePleaseWaitFlashTimer_Tick(object sender,EventArgs e)
		{
			ArrayList activeLabels;
			lock(_activePleaseWaitLabels)
			{
				activeLabels = (ArrayList)_activePleaseWaitLabels.Clone();

			}			
			this._imageHolePleaseWaitVisible = !this._imageHolePleaseWaitVisible;

			foreach (int indexOfActiveLabel in activeLabels)
			{
				if (this._imageHolePleaseWaitLabels[indexOfActiveLabel] != null)
				{
					this._imageHolePleaseWaitLabels[indexOfActiveLabel].Visible = this._imageHolePleaseWaitVisible;
				}	
			} 
		}

		/// <summary>
		/// The first read creates, wires and enables the 500 ms timer, so reading the property
		/// starts the flashing. Only assigning null has an effect: it stops, unhooks and disposes
		/// the timer. A non-null value is ignored.
		/// </summary>
		private System.Windows.Forms.Timer ImageHolePleaseWaitFlashTimer
		{
			get
			{
				lock(this)
				{
					if (this._imageHolePleaseWaitFlashTimer == null)
					{
						this._imageHolePleaseWaitFlashTimer = new System.Windows.Forms.Timer();
						this._imageHolePleaseWaitFlashTimer.Interval = 500;
						this._imageHolePleaseWaitFlashTimer.Tick += new System.EventHandler(this.ImageHolePleaseWaitFlashTimer_Tick);
						this._imageHolePleaseWaitFlashTimer.Enabled = true;
					}
					return this._imageHolePleaseWaitFlashTimer;
				}
			}
			set
			{
				lock(this)
				{
					if (value == null)
					{
						if (this._imageHolePleaseWaitFlashTimer != null)
						{
							this._imageHolePleaseWaitFlashTimer.Stop();
							this._imageHolePleaseWaitFlashTimer.Tick -= new System.EventHandler(this.ImageHolePleaseWaitFlashTimer_Tick);
							this._imageHolePleaseWaitFlashTimer.Dispose();
							this._imageHolePleaseWaitFlashTimer = null;
						}
					}
				}
			}
		}
		#endregion

		#region FormGreetingCardComposition callbacks

		/// <summary>
		/// Ignored once the form has been removed (_formActive false). A call from another thread
		/// re-posts itself to the UI thread. On the UI thread, RenderPreview is posted rather than
		/// run inline, so it runs after the current handler returns.
		/// </summary>
		private void MyController_WritableImageRendered()
		{
			_logger.LogInfo("MyController_WritableImageRendered called");

			try
			{
				if (!_formActive)
				{
					return;
				}
				if (InvokeRequired)
				{
					this.BeginInvoke(new CreativesLoadedHandler(MyController_WritableImageRendered));
					return;
				}
				this.BeginInvoke(new MethodInvoker(RenderPreview));
			}
			catch(Exception ex)
			{
				_logger.LogWarn("Exception caught in MyController_WritableImageRendered.\n" + ex.ToString());
			}
		}
		private void MyController_CreativesLoaded()
		{
			_logger.LogDebug("MyController_CreativesLoaded - Entering");
			try
			{
				if (!_formActive)
				{
					return;
				}
				if (InvokeRequired)
				{
					this.BeginInvoke(new CreativesLoadedHandler(MyController_CreativesLoaded));
					return;
				}

				// A missing card face is turned into an exception, so the catch below puts the
				// form into its could-not-display state.
				if(this.MyController.CurrentCardFace != null)
				{
					this.BeginInvoke(new MethodInvoker(RenderPreview));
				}
				else
				{
					throw new Exception("Current creative is null. Creative Category Path: " + this.MyController.DisplayCreativeCategoryPath);
				}
			}
			catch(Exception ex)
			{
				// Error state: busy is cleared, PleaseWaitFlashTimer is set to null, the page and
				// edit buttons are disabled, the editor is hidden and the could-not-display text
				// is shown. This also runs if BeginInvoke itself throws.
				base.ViewBusy = false;
				PleaseWaitFlashTimer = null;

				EnableAllPageSelectionButtons(false);
				this.imageButtonEditPhoto.Enabled = false;
				this.imageButtonYourText.Enabled = false;
				this.imageButtonYourPicture.Enabled = false;
				this.imageButtonSave.Enabled = false;
				this.imageButtonTextEdit.Hide();

				this.currentEditor.Hide();
				this.transparentLabelPleaseWait.Hide();

				this.transparentLabelMiscText.TextDatabaseKey = "MyGreetings.CouldNotDisplayCard";
				this.transparentLabelMiscText.Show();

				_logger.LogErr("Exception caught in MyController_CreativesLoaded.\n" + ex.ToString());
			}
		} 
		/// <summary>
		/// HookUpEventHandlers attaches only the CreativesLoaded handler, so that is the only one
		/// removed here.
		/// </summary>
		private void UnHookEventHandlers()
		{
			MyController.CreativesLoaded-= new CreativesLoadedHandler(MyController_CreativesLoaded);
		}
		private void HookUpEventHandlers()
		{
			// Removing before adding leaves a single subscription even though this runs on every
			// activation. For a standard event, removing a handler that is not attached does
			// nothing.
			MyController.CreativesLoaded-= new CreativesLoadedHandler(MyController_CreativesLoaded);
			MyController.CreativesLoaded+= new CreativesLoadedHandler(MyController_CreativesLoaded);
		}

		private void EnableAllPageSelectionButtons(bool enable)
		{
			// Visibility is reset from the card usage first, so buttons hidden for a flat card
			// stay hidden whatever enable is.
			HidePageSelectionButtons();
			
			this.imageButtonSide0.Enabled = enable;
			this.imageButtonSide1.Enabled = enable;
			this.imageButtonSide2.Enabled = enable;
			this.imageButtonSide3.Enabled = enable;
			this.imageButtonPreviousSide.Enabled = enable;
			this.imageButtonNextSide.Enabled = enable;
		}
		private void HidePageSelectionButtons()
		{
			// FlatCard hides every side button, previous/next and the change-view label.
			// FlatDuplexCard keeps sides 0 and 1 and the navigation but hides sides 2 and 3. Any
			// other usage shows everything.
			bool visibleFront = true;
			bool visibleBack  = true;
			if(this.MyController.CardUsage == MGCHelper.Usage.FlatCard)
				visibleBack = false;
			if(this.MyController.CardUsage == MGCHelper.Usage.FlatDuplexCard)
				visibleFront = false;
			
			this.imageButtonSide0.Visible        = visibleBack;
			this.imageButtonSide1.Visible        = visibleBack ;
			this.imageButtonSide2.Visible        = visibleBack && visibleFront;
			this.imageButtonSide3.Visible        = visibleBack && visibleFront; 
			this.imageButtonPreviousSide.Visible = visibleBack;
			this.imageButtonNextSide.Visible     = visibleBack;
			this.transparentLabelChangeView.Visible   = visibleBack;
			
		}

		#endregion

		#region Private methods

		private void UpdateControls(ImaCompositionEditor.LayerChangeMode whatChanged)
		{

			if (CompositionEditor.LayerCount == 0)
			{	//Empty Composition -- No text or images (shouldn't happen)
				return;
			}

			// Face 0 is the front, where only an image hole enables the picture buttons. On other
			// faces, YourPicture also depends on CanAddSafeRegionInput or on a ProductInputFFHole
			// being selected.
			if (this.CurrentFaceIndex == 0)
			{	//Front of card
				if ((SelectedInputHole != null) && (SelectedInputHole.IsForAnImage))
				{	//image hole
					this.imageButtonYourPicture.Enabled = true;
					this.imageButtonEditPhoto.Enabled = true;
					this.imageButtonTextEdit.Hide();
				}
				else
				{	//text
					this.imageButtonYourPicture.Enabled = false;
					this.imageButtonEditPhoto.Enabled = false;
				}
			}
			else
			{	//back of card 
				if ((this.MyController.CurrentCardFace.CanAddSafeRegionInput) ||
					((SelectedInputHole != null) && (SelectedInputHole is ProductInputFFHole)))
				{
					this.imageButtonYourPicture.Enabled = true;
				}
				else
				{
					this.imageButtonYourPicture.Enabled = false;
				}
				
				// On non-front faces, EditPhoto is only ever switched on here; for a text
				// selection it keeps whatever state it had.
				if ((SelectedInputHole != null) && (SelectedInputHole.IsForAnImage))
				{
					this.imageButtonEditPhoto.Enabled = true;
					this.imageButtonTextEdit.Hide();
				}
			}	

			// The per-kind handler runs next: text holes drive the padlock panels and image holes
			// the picture controls. With no hole selected, neither runs.
			if ((SelectedInputHole != null) && (SelectedInputHole.IsForATextBlock))
			{	//text layer - handle the padlocks
				UpdateTextControls(whatChanged);
			}
			else if((SelectedInputHole != null) && (SelectedInputHole.IsForAnImage))
			{	//image layer
				UpdatePictureControls(whatChanged);
			}
		}

		/// <summary>
		/// Text-side reaction to an editor event; only the five modes below do anything. It is
		/// reached only while the selected hole is a text hole, because UpdateControls checks
		/// IsForATextBlock first.
		/// </summary>
		private void UpdateTextControls(ImaCompositionEditor.LayerChangeMode whatChanged)
		{
			switch (whatChanged)
			{
				case ImaCompositionEditor.LayerChangeMode.SelectionLayerChanged:
				{
					this.imageButtonEditPhoto.Enabled = false;
					if (this._editPicturePanel != null)
					{
						// Setting the page to -1 before disposal keeps ShowAnyPanels from
						// reopening the picture panel.
						this.MyController.EditPicturePanelPage = -1;
						this._editPicturePanel.Hide();
						this._editPicturePanel.Dispose();
						this._editPicturePanel = null;
						this.editPanelClosedNamed("dummy");
					}

					if (this._morePicturesPanel != null)
					{
						this._morePicturesPanel.Hide();
						// Clearing both flags stops the photo list from reopening by itself. The
						// panel is only hidden, not disposed.
						MyController.AutoPopupPicturesPanelOnEntry = false;
						MyController.MorePicturesPanelVisible = false;
						this.EnableAllPageSelectionButtons(true);
					}


					if (_textOptionsPanel != null)
                    {
                        ShowTextOptionsPanel();
					}
					PositionTextEditControl();
					if (_textOptionsPanel != null)
					{
						// The padlocks follow the first text box in the hole: each read-only flag
						// disables its matching control, and size up and size down share
						// FontSizeReadOnly. This runs only while the text options panel exists.
						ITextBoxCollection tbc = this.SelectedInputHole.Input as ITextBoxCollection;
						ITextBox tb = tbc[0];
						this.MyController.FontEnabled = !tb.FontNameReadOnly;
						this.MyController.ColorEnabled = !tb.TextColorReadOnly;
						this.MyController.SizeDownEnabled = !tb.FontSizeReadOnly;
						this.MyController.SizeUpEnabled = !tb.FontSizeReadOnly;
						this.MyController.AlignmentEnabled = !tb.JustificationReadOnly;

						// Position stays available unless the layer is both MultipleFixed in
						// rotation and Fixed in movement.
						if ((this.SelectedEditableLayer!= null) &&
							(this.SelectedEditableLayer.Rotatability == Rotatability.MultipleFixed) &&
							(this.SelectedEditableLayer.Movability == Movability.Fixed) )
						{
							this.MyController.PositionEnabled = false;
						}
						else
						{
							this.MyController.PositionEnabled = true;
						}
					}
					UpdatePanelButtons();

					break;
				}
			case ImaCompositionEditor.LayerChangeMode.SelectionCleared:
				{
					// Clearing the selection disables every text control in the controller and
					// hides the text-edit button.
					this.imageButtonTextEdit.Hide();
					this.MyController.FontEnabled = false;
					this.MyController.ColorEnabled = false;
					this.MyController.SizeDownEnabled = false;
					this.MyController.SizeUpEnabled = false;
					this.MyController.AlignmentEnabled = false;
					this.MyController.PositionEnabled = false;
					this.MyController.EditTextEnabled = false;
					this.MyController.DeleteTextEnabled = false;
					UpdatePanelButtons();
					break;
				}
				case ImaCompositionEditor.LayerChangeMode.LayerPositionChanged:
				{
					// Moves, rotations and scale changes only call PositionTextEditControl again
					// and refresh the panel buttons.
					PositionTextEditControl();
					UpdatePanelButtons();
					break;
				}
				case ImaCompositionEditor.LayerChangeMode.LayerRotationChanged:
				{
					PositionTextEditControl();
					UpdatePanelButtons();
					break;
				}
				case ImaCompositionEditor.LayerChangeMode.LayerScaleChanged:
				{
					PositionTextEditControl();
					UpdatePanelButtons();
					break;
				}
			}
		}
		#endregion


	}

	 
}
