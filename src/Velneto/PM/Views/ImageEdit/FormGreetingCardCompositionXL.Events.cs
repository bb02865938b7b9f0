/*
 * Turns layer change notices from the composition editor into updates of the selected editable
 * layer, the card hole's region and the toolbar buttons. It also manages the floating picture and
 * text panels and the flashing "please wait" labels over image holes. ProcessLayerEvent handles
 * one queued event, applies it in a switch, refreshes controls through UpdateControls and
 * UpdateTextControls, and then posts ProcessNextLayerEvent, so events drain one per message loop
 * pass. Controller callbacks that may arrive on worker threads re-post themselves to the UI thread
 * and then queue RenderPreview. The flash timer and ActivateImageHolePleaseWait share a
 * lock-protected list of active hole indices.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.MIKEObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.GUIComponentsXL;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;

using Constants = Velneto.PM.MIKEObjects.Constants;
using LayerChangeMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangeMode;
using EditMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.EditMode;

namespace Velneto.PM.Views.ImageEdit
{
	public partial class FormGreetingCardCompositionXL : KpkFormBaseXL,
		IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IKioskNavigationPanelSettings, IDragWindowTarget, IMorePicturesPanel, ITextEditPanel, IEditPicturePanel, IProvideFontNameList
	{
		/// <summary>
		/// The meaning of val1 and val2 depends on the mode: the hole index for HoleSelected, x and
		/// y for LayerMoved, width and height for LayerResized, the scale factor for
		/// ScaleMaintained and the angle for LayerRotated. Exceptions from the switch or the
		/// control updates are logged and swallowed.
		/// </summary>
		private void ProcessLayerEvent(
			LayerChangedEvent changeEvent	// event inputs
			)
		{
			int layerIndex = changeEvent.layerIndex;
			string layerTag = changeEvent.tag;
			LayerChangeMode whatChanged = changeEvent.whatChanged;
			double val1 = changeEvent.val1;
			double val2 = changeEvent.val2;

			FormatEditorEvent(layerIndex, whatChanged, val1, val2);

			try
			{
				switch (whatChanged)
				{
					case LayerChangeMode.HoleSelected:	// image loaded into a hole -- (handled in response to the SelectedInputHoleChanged event)
						// val1 is truncated to an int hole index. The auto-select flag becomes
						// true only for an image hole that is not a ProductInputFFHole while the
						// active content hole is empty. Every other selection clears it, so a
						// stale true never outlives the next selection.
						OnHoleSelected((int)val1);
						if (SelectedInputHole != null && SelectedInputHole.IsForAnImage && 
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

					case LayerChangeMode.TextSelected:	// text selected
						// The selected text box's color, font and justification are copied into
						// the controller so the text panels open showing the current values.
						// CardFaceLayerIndex is updated even when the selected layer is not a text
						// layer.
						if (SelectedEditableLayer != null && SelectedEditableLayer is ILayeredTextBoxProperties)
						{
							MyController.CurrentColor = SelectedTextBox.TextColor;
							MyController.CurrentFont = SelectedTextBox.TextFontName;
							MyController.Justification2 = SelectedTextBox.TextJustification;
						}
						CardFaceLayerIndex = CompositionEditor.SelectedLayerIndex;
						break;

					case LayerChangeMode.ImageMadeEmpty:
					case LayerChangeMode.ImageContentSelected:
						// The index is passed by ref, so the editor can write one back without
						// SelectedInputIndex itself being assigned.
						int inputIndex = SelectedInputIndex;
						if (SelectedEditableLayer != null && (SelectedEditableLayer is EditableImageLayer))
						{
							((EditableImageLayer)SelectedEditableLayer).Roi =
								new Roi(CompositionEditor.GetLayerContentRoi(layerIndex, ref inputIndex));
						}
						break;
					case LayerChangeMode.LayerMoved:	// the layer has been moved
						if (SelectedEditableLayer != null)
						{
							// Only the location changes; the region is rebuilt from the new
							// position and the unchanged composed size. For example, a 300x200
							// layer moved to (120, 40) gives Roi(120, 40, 300, 200).
							SelectedEditableLayer.XLocation = val1;
							SelectedEditableLayer.YLocation = val2;
							Roi holeRoi = new Roi(
								SelectedEditableLayer.XLocation, 
								SelectedEditableLayer.YLocation, 
								SelectedEditableLayer.ComposedWidth, 
								SelectedEditableLayer.ComposedHeight);
							OnHoleRoiChange(SelectedInputIndex, holeRoi);
						}
						break;
					case LayerChangeMode.ScaleMaintained:	// the layer has been scaled, but aspect ratio has been maintained
						if (SelectedEditableLayer != null) 
						{
							// An aspect-kept scale stores only the factor and re-renders the layer
							// image. The hole region is not recomputed here.
							SelectedEditableLayer.ScaleFactor = val1;
							RefreshLayerInEditor(layerIndex, SelectedEditableLayer);
						}
						break;
					case LayerChangeMode.LayerResized:	// the layer has been resized, so we don't maintain aspect ratio
						if (SelectedEditableLayer != null) 
						{
							// Width and height are set independently, so the aspect ratio may
							// change. The hole region is reported first, then the editor image is
							// regenerated at the new size.
							SelectedEditableLayer.ComposedWidth = val1;
							SelectedEditableLayer.ComposedHeight = val2;
							Roi holeRoi = new Roi(
								SelectedEditableLayer.XLocation, 
								SelectedEditableLayer.YLocation, 
								SelectedEditableLayer.ComposedWidth, 
								SelectedEditableLayer.ComposedHeight); 
							OnHoleRoiChange(SelectedInputIndex, holeRoi);
							RefreshLayerInEditor(layerIndex, SelectedEditableLayer);
						}
						break;
					case LayerChangeMode.LayerRotated:	// the layer has been rotated
						if (SelectedEditableLayer != null)
						{
							// Rotation stores the angle and forwards it to the hole. The editor
							// image is not re-rendered.
							SelectedEditableLayer.RotationAngle = val1;
							OnHoleRotated(SelectedInputIndex, val1);
						}
						break;
				}
				// This runs for every mode, including modes with no case above such as
				// LayerDeselected. That is how deselection reaches UpdateTextControls.
				UpdateControls(whatChanged);

				UpdatePanelButtons();
			}
			catch (Exception ex)
			{
				if (Editor != null && Editor.CurrentEdit != null && Editor.CurrentEdit.Length > 0)
				{
					// call end edit on a label to clean that up in case there was a label being edited.
					Editor.EndEdit(false);
				}

				// Because the exception is swallowed, control still reaches the BeginInvoke below,
				// so the remaining queued events keep being processed after a failure.
				_logger.LogErr("Exception thrown in pagePreviewComposition_LayerChanged {0}", ex.ToString());
			}

			// process the next layer if there is one and dont do it from within this function for performance reasons
			BeginInvoke(new MethodInvoker(ProcessNextLayerEvent));
		}

		/// <summary>
		/// Rasterizes the layer at EditorMaxSize and pushes the result into the editor slot. Any
		/// exception from rendering is swallowed, so the editor keeps showing the previous image.
		/// </summary>
		private void RefreshLayerInEditor(int editorIndex, IEditableLayer layer)
		{
			Image img = null;
			try
			{
				img = layer.GetImageForEditor(EditorMaxSize);
			} 
			catch (Exception)
			{
			}
			if (img != null)
			{
				CompositionEditor.SetLayerImage(editorIndex, img, true);
			}
		}

		private void pagePreviewComposition_MouseUp(object sender, MouseEventArgs e)
		{
		}

		private void pagePreviewComposition_MouseDown(object sender, MouseEventArgs e)
		{
			// noop
		}

		#region Greeting Cards Events
		/// <summary>
		/// The "PhotosNeeded" warning dialog.
		/// </summary>
		private void ShowPhotosNeededDialog()
		{
			// Shows a modal single-button warning owned by this form. Control returns only after
			// it is dismissed.
			KioskMessageBoxXL dialog = new KioskMessageBoxXL();
			dialog.BackgroundDatabaseKey = "Dialog.Background.Question";
			dialog.ButtonDatabaseKeys = "Dialog.Yellow.Button.Previous";
			dialog.LabelDatabaseKeys = "Common.OK";
			dialog.AutoDismissButtonIndex = 0;
			dialog.AutoDismissSeconds = 0;
			dialog.MessageDatabaseKey = "MyGreetings.PhotosNeeded";
			dialog.Owner = this;
			dialog.ShowDialog();
		}

		/// <summary>
		/// The "Add Picture or Text" dialog.
		/// </summary>
		private void ShowAddPictureTextDialog()
		{
			// ButtonPressed is the index into the comma-separated button list: 0 is picture, 1 is
			// text and 2 is cancel. Any other value falls through with no action.
			KioskMessageBoxXL dialog = new KioskMessageBoxXL();
			dialog.BackgroundDatabaseKey = "Dialog.Background.Question";
    	dialog.ButtonDatabaseKeys = "FormOmOrderDetails.ChangeQty,FormBorderComposition.AddText,Dialog.Button.Cancel";
			dialog.LabelDatabaseKeys = "MyGreetings.YourPhoto,MyGreetings.YourText,Common.Cancel";
			dialog.AutoDismissButtonIndex = 0;
			dialog.AutoDismissSeconds = 0;
			dialog.MessageDatabaseKey = "MyGreetings.PlaceHolderMessage";
			dialog.Owner = this;

			dialog.ShowDialog();
			if (dialog.ButtonPressed == 2)	// cancel
			{
				return;
			}
			else if (dialog.ButtonPressed == 1) // add text
			{
				yourText();
			}
			else if (dialog.ButtonPressed == 0) // add picture
			{
				yourPicture();
			}
		}

		/// <summary>
		/// Uses the same single-button layout as the photos-needed warning, with a different
		/// message key.
		/// </summary>
		private void ShowWritableTextNeededDialog()
		{
			KioskMessageBoxXL dialog = new KioskMessageBoxXL();
			dialog.BackgroundDatabaseKey = "Dialog.Background.Question";
			dialog.ButtonDatabaseKeys = "Dialog.Yellow.Button.Previous";
			dialog.LabelDatabaseKeys = "Common.OK";
			dialog.AutoDismissButtonIndex = 0;
			dialog.AutoDismissSeconds = 0;
			dialog.MessageDatabaseKey = "MyGreetings.WritableTextNeeded";
			dialog.Owner = this;
			dialog.ShowDialog();
		}
		#endregion

		/// <summary>
		/// Reopens panels from state saved in the controller. An EditPicturePanelPage of -1 or less
		/// means the picture edit panel stays closed, and DisposeEditPanels writes -1 when that
		/// panel was hidden. Both panels use the same fixed screen position.
		/// </summary>
		private void ShowAnyPanels()
		{
			if (MyController.EditPicturePanelPage >= 0)
			{
				if (_editPicturePanel == null)
				{
					_editPicturePanel = new FormEditPicturePanelXL(this);
				}
				// While the picture edit panel is open, a click selects a layer and a drag moves
				// it.
				CompositionEditor.MouseMode = EditMode.EditLayerOnClickAndMove;
				_editPicturePanel.setCurrentPagePanel(MyController.EditPicturePanelPage);
				_editPicturePanel.Owner = this;
				_editPicturePanel.UpdateButtons();
				_editPicturePanel.Location = new System.Drawing.Point(1480, 89);
				_editPicturePanel.Show();
			}
			if (MyController.MorePicturesPanelVisible)
			{
				if (_morePicturesPanel == null)
				{
					// The stored index is halved and then reset to 0, so only the first creation
					// of the panel uses it; for example, 6 opens at item 3. Later calls reuse the
					// existing panel and skip this block.
					int displayedImageIndex=InitialDisplayImageIndex/2;
					InitialDisplayImageIndex = 0;
					_morePicturesPanel = new FormMorePicturesPanelXL(this, MyController.CurrentProductItems, displayedImageIndex);
					_morePicturesPanel.Owner = this;
					_morePicturesPanel.setTitle =_media.GetTextString("MyGreetings.YourPhoto");
					_morePicturesPanel.Location = new System.Drawing.Point(1480, 89);
				}
			
				_morePicturesPanel.Show();
				this.MessageTextKey = "FormMyGreetingsComposition.MessageMorePictures";
			}
		}

		private void DisposeEditPanels()
		{
			DisposeEditPanels(false);
		}

		/// <summary>
		/// Saves each panel's visibility into the controller before tearing it down, so
		/// ShowAnyPanels can restore it later. The picture edit panel and the five text panels are
		/// always disposed. The more-pictures panel is only hidden unless disposeEverything is
		/// true, and the parameterless overload passes false.
		/// </summary>
		private void DisposeEditPanels(bool disposeEverything)
		{
			if (_editPicturePanel != null)
			{
				if (_editPicturePanel.Visible)
				{
					// Remembers the open page so ShowAnyPanels can reopen it on the same page.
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
				if (_morePicturesPanel.Visible)
				{
					MyController.MorePicturesPanelVisible = true;
				}
				else
				{
					MyController.MorePicturesPanelVisible = false;
				}
				_morePicturesPanel.Hide();
				if (disposeEverything)
				{
					_morePicturesPanel.Dispose();
					_morePicturesPanel = null;
				}
			}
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

		/// <summary>
		/// The hole rectangle is relative to the editor, so adding the editor's location converts
		/// it to form coordinates. For example, a hole at (50, 30) in an editor at (200, 100) puts
		/// the label at (250, 130).
		/// </summary>
		private void PositionPleaseWaitLabel(Graphics g, int i)
		{
			Rectangle rectHole = MyController.GetHoleRectangle(i);

			rectHole.X += CompositionEditor.Location.X;
			rectHole.Y += CompositionEditor.Location.Y;

			_imageHolePleaseWaitLabels[i].Location = new System.Drawing.Point(rectHole.X, rectHole.Y);
			_imageHolePleaseWaitLabels[i].Size = new System.Drawing.Size(rectHole.Width, rectHole.Height);
			// If the loaded text is wider than the label, the label switches to the smaller font
			// category. Nothing here switches it back.
			if (g.MeasureString(_imageHolePleaseWaitLabels[i].TextLoaded, _imageHolePleaseWaitLabels[i].TextFont).Width > _imageHolePleaseWaitLabels[i].Width)
			{	// need smaller font for place holder with PleaseWait and text. Will use smaller font when needed.
				_imageHolePleaseWaitLabels[i].FontCategory = TextCategory.FormMyGreetingsComposition_TransparentLabelPleaseWaitTooLongSize;
			}
		}

		/// <summary>
		/// The label is shown and painted at once with Update, then registered under the lock so
		/// the flash timer starts toggling it. Calling this twice for the same hole adds the index
		/// twice.
		/// </summary>
		private void ActivateImageHolePleaseWait(int imageHole)
		{
			_imageHolePleaseWaitLabels[imageHole].RefreshBackground();
			_imageHolePleaseWaitLabels[imageHole].Visible = true;
			_imageHolePleaseWaitLabels[imageHole].Update();
			lock (_activePleaseWaitLabels)
			{
				_activePleaseWaitLabels.Add(imageHole);
			}
		}
		/// <summary>
		/// The list is cloned under the lock, so iteration runs without holding it and cannot fail
		/// if another thread adds an index meanwhile. One shared flag flips per tick, so all active
		/// labels blink in step. At the 500 ms interval, each label is visible for half a second
		/// and then hidden for half a second.
		/// </summary>
		private void ImageHolePleaseWaitFlashTimer_Tick(object sender, EventArgs e)
		{
			ArrayList arrayclone;
			lock (_activePleaseWaitLabels)
			{
				arrayclone = (ArrayList)_activePleaseWaitLabels.Clone();
			}
			_imageHolePleaseWaitVisible = !_imageHolePleaseWaitVisible;
			foreach (int i in arrayclone)
			{
				if (_imageHolePleaseWaitLabels[i] != null)
				{
					_imageHolePleaseWaitLabels[i].Visible = _imageHolePleaseWaitVisible;
				}
			}
		}

		/// <summary>
		/// The getter creates and starts the timer on first access. The setter acts only on null,
		/// stopping, unhooking and disposing the timer; non-null values are ignored. Both accessors
		/// lock on the form instance.
		/// </summary>
		private System.Windows.Forms.Timer ImageHolePleaseWaitFlashTimer
		{
			get
			{
				lock (this)
				{
					if (_imageHolePleaseWaitFlashTimer == null)
					{
						_imageHolePleaseWaitFlashTimer = new System.Windows.Forms.Timer();
						_imageHolePleaseWaitFlashTimer.Interval = 500;
						_imageHolePleaseWaitFlashTimer.Tick += new EventHandler(ImageHolePleaseWaitFlashTimer_Tick);
						_imageHolePleaseWaitFlashTimer.Enabled = true;
					}
					return _imageHolePleaseWaitFlashTimer;
				}
			}
			set
			{
				lock (this)
				{
					if (value == null && _imageHolePleaseWaitFlashTimer != null)
					{
						_imageHolePleaseWaitFlashTimer.Stop();
						_imageHolePleaseWaitFlashTimer.Tick -= new EventHandler(ImageHolePleaseWaitFlashTimer_Tick);
						_imageHolePleaseWaitFlashTimer.Dispose();
						_imageHolePleaseWaitFlashTimer = null;
					}
				}
			}
		}

		/// <summary>
		/// Notifications are ignored while the form is inactive. A call from a worker thread
		/// re-posts itself to the UI thread, and the UI-thread call then queues RenderPreview
		/// instead of rendering inline.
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

				if (InvokeRequired)	// background tread caller -- marshall to UI thread
				{
					BeginInvoke(new FormGreetingCardComposition.CreativesLoadedHandler(MyController_WritableImageRendered));
					return;
				}

				BeginInvoke(new MethodInvoker(RenderPreview));
			}
			catch (Exception ex)
			{
				_logger.LogWarn("Exception caught in MyController_WritableImageRendered.\n" + ex.ToString());
			}
		}

		/// <summary>
		/// ViewBusy is cleared before any check, so the busy state ends even when the form is
		/// inactive. A missing card face is thrown on purpose so that the catch block puts the form
		/// into its "could not display card" state.
		/// </summary>
		private void MyController_CreativesLoaded()
		{
			ViewBusy = false;
			_logger.LogInfo("MyController_CreativesLoaded - Entering");
			try
			{
				if (!_formActive)
				{
					return;
				}

				// make sure caller is the UI thread
				if (InvokeRequired)	// background tread caller -- marshall to UI thread
				{
					BeginInvoke(new FormGreetingCardComposition.CreativesLoadedHandler(MyController_CreativesLoaded));
					return;
				}

				if (MyController.CurrentCardFace != null)
				{
					BeginInvoke(new MethodInvoker(RenderPreview));
				}
				else
				{
					throw new Exception("CurrentCardFace is null. Creative Category Path: " + MyController.DisplayCreativeCategoryPath);
				}
			}
			catch (Exception ex)
			{
				ViewBusy = false;
				PleaseWaitFlashTimer = null;

				// This also reapplies page button visibility through HidePageSelectionButtons
				// before disabling them.
				EnableAllPageSelectionButtons(false);
				imageButtonEditPhoto.Enabled = false;
				imageButtonYourText.Enabled = false;
				imageButtonYourPicture.Enabled = false;
				imageButtonTextEdit.Hide();

				CompositionEditor.Hide();
				transparentLabelPleaseWait.Hide();
				transparentLabelMiscText.TextDatabaseKey = "MyGreetings.CouldNotDisplayCard";
				transparentLabelMiscText.Show();

				_logger.LogErr("Exception caught in MyController_CreativesLoaded.\n" + ex.ToString());
			}
		}

		private void UnHookEventHandlers()
		{
			MyController.CreativesLoaded -= new FormGreetingCardComposition.CreativesLoadedHandler(MyController_CreativesLoaded);
		}

		/// <summary>
		/// Removing the handler before adding it keeps repeated calls from subscribing it twice.
		/// </summary>
		private void HookUpEventHandlers()
		{
			MyController.CreativesLoaded -= new FormGreetingCardComposition.CreativesLoadedHandler(MyController_CreativesLoaded);
			MyController.CreativesLoaded += new FormGreetingCardComposition.CreativesLoadedHandler(MyController_CreativesLoaded);
		}

		private void EnableAllPageSelectionButtons(bool enable)
		{
			HidePageSelectionButtons();

			imageButtonSide0.Enabled = enable;
			imageButtonSide1.Enabled = enable;
			imageButtonSide2.Enabled = enable;
			imageButtonSide3.Enabled = enable;
			imageButtonPreviousSide.Enabled = enable;
			imageButtonNextSide.Enabled = enable;
		}

		/// <summary>
		/// Folded notes hide every side button and the change-view label. Postcards show only sides
		/// 0 and 1 with the previous and next buttons. Any other usage shows all four sides.
		/// </summary>
		private void HidePageSelectionButtons()
		{
			bool isFront = true;
			bool isLarge = true;

			if (MyController.CardUsage == MGCHelper.Usage.gcFoldedNotes)
			{
				isLarge = false;
			}
			if (MyController.CardUsage == MGCHelper.Usage.gcPostCard)
			{
				isFront = false;
			}

			imageButtonSide0.Visible = isLarge;
			imageButtonSide1.Visible = isLarge;
			imageButtonSide2.Visible = (isLarge && isFront);
			imageButtonSide3.Visible = (isLarge && isFront);
			imageButtonPreviousSide.Visible = isLarge;
			imageButtonNextSide.Visible = isLarge;
			transparentLabelChangeView.Visible = isLarge;
		}

		/// <summary>
		/// Does nothing while the editor has no layers. On face 0, the picture buttons follow
		/// whether the selected hole takes an image. On other faces, "your picture" depends on the
		/// face allowing a safe-region input or on an FF hole. Edit photo is only ever enabled
		/// there and is otherwise left as it was.
		/// </summary>
		private void UpdateControls(LayerChangeMode whatChanged)
		{
			if (CompositionEditor.LayerCount == 0)
			{
				return;
			}

			if (CurrentFaceIndex == 0)
			{
				if (SelectedInputHole != null && SelectedInputHole.IsForAnImage)
				{
					imageButtonYourPicture.Enabled = true;
					imageButtonEditPhoto.Enabled = true;
					imageButtonTextEdit.Hide();
				}
				else
				{
					imageButtonYourPicture.Enabled = false;
					imageButtonEditPhoto.Enabled = false;
				}
			}
			else
			{
				if (MyController.CurrentCardFace.CanAddSafeRegionInput ||
						(SelectedInputHole != null && (SelectedInputHole is ProductInputFFHole)))
				{
					imageButtonYourPicture.Enabled = true;
				}
				else
				{
					imageButtonYourPicture.Enabled = false;
				}

				if (SelectedInputHole != null && SelectedInputHole.IsForAnImage)
				{
					imageButtonEditPhoto.Enabled = true;
					imageButtonTextEdit.Hide();
				}
			}

			// The type-specific update runs only when a hole is selected; text holes are checked
			// first.
			if (SelectedInputHole != null && SelectedInputHole.IsForATextBlock)
			{
				UpdateTextControls(whatChanged);
			}
			else if (SelectedInputHole != null && SelectedInputHole.IsForAnImage)
			{
				UpdatePictureControls(whatChanged);
			}
		}

		private void UpdateTextControls(LayerChangeMode whatChanged)
		{
			switch (whatChanged)
			{
				case LayerChangeMode.TextSelected:
					{
						// Selecting text closes the picture edit panel and resets its page to -1,
						// so ShowAnyPanels will not reopen it. The more-pictures panel is only
						// hidden, and auto-popup is turned off so it stays hidden.
						imageButtonEditPhoto.Enabled = false;
						if (_editPicturePanel != null)
						{
							MyController.EditPicturePanelPage = -1;
							_editPicturePanel.Hide();
							_editPicturePanel.Dispose();
							_editPicturePanel = null;
							editPanelClosedNamed("dummy");
						}
						if (_morePicturesPanel != null)
						{
							_morePicturesPanel.Hide();
							MyController.AutoPopupPicturesPanelOnEntry = false;
							MyController.MorePicturesPanelVisible = false;
							EnableAllPageSelectionButtons(true);
						}
						if (_textOptionsPanel != null)
						{
							ShowTextOptionsPanel();
						}
					}
					PositionTextEditControl();
					if (_textOptionsPanel != null)
					{
						// Line editing is allowed by setting the FontSize, Justification, and Position properties
						// on the text panel.

						// Changing FontSize, Justification, FontName, or Color on one TextBox will change
						// Size, Justification, FontName, or Color on all lines in the same TextBoxCollection
						// because at this time in the project XML editing there is no line spacing attribute
						// so we don't want the lines to bleed into one another on the card.
						// Therefore, Line Editing should be allowed/disallowed on the entire TextBoxCollection.

						// Changing the Position on one TextBox in a collection can be turned on or off using the 
						// ReadOnly attribute. This allows a card creator to make the card as tight as possible
						// in the designer and then change the position of individual lines to correct or adjust.
						// Therefore, Line Editing should be allowed/disallowed
						// for a TextBoxCollection and individually on each line.

						ITextBoxCollection textBoxCollection = (SelectedInputHole.Input as ITextBoxCollection);
						// Permissions are read from the first line of the collection and applied
						// as the collection's settings.
						ITextBox textBox = textBoxCollection[0];

						// The experience point is unlocked by the FontReadOnly tag in the project XML.
						MyController.FontEnabled = !textBox.FontNameReadOnly;
						// Color only needs to be allowed in the TextBoxCollection since that is the only visible means
						// we have of changing color.
						MyController.ColorEnabled = !textBox.TextColorReadOnly;
						// The experience point is unlocked by the FontSizeReadOnly tag in the project XML.
						MyController.SizeDownEnabled = !textBox.FontSizeReadOnly;
						MyController.SizeUpEnabled = !textBox.FontSizeReadOnly;
						MyController.AlignmentEnabled = !textBox.JustificationReadOnly;
						// Position editing is disabled only for a layer that is both fully
						// rotatable and not movable. Every other combination enables it.
						if (SelectedEditableLayer != null && SelectedEditableLayer.Rotatability == Rotatability.FullySpecifiable
							&& SelectedEditableLayer.Movability == Movability.MovementDisabled)
						{
							MyController.PositionEnabled = false;
						}
						else
						{
							MyController.PositionEnabled = true;
						}
					}

					UpdatePanelButtons();
					break;
				case LayerChangeMode.LayerDeselected:
					// Deselection turns off every text panel capability, including edit and
					// delete, so the panels show as inactive.
					imageButtonTextEdit.Hide();

					// Desensitize the text panel
					MyController.FontEnabled = false;
					MyController.ColorEnabled = false;
					MyController.SizeDownEnabled = false;
					MyController.SizeUpEnabled = false;
					MyController.AlignmentEnabled = false;
					MyController.PositionEnabled = false;

					MyController.EditTextEnabled = false;
					MyController.DeleteTextEnabled = false;

					UpdatePanelButtons();
					break;
				case LayerChangeMode.LayerMoved:
					// Moving, rotating or scaling a text layer repositions the text edit control
					// so it follows the layer.
					PositionTextEditControl();
					UpdatePanelButtons();
					break;
				case LayerChangeMode.LayerRotated:
					PositionTextEditControl();
					UpdatePanelButtons();
					break;
				case LayerChangeMode.ScaleMaintained:
					PositionTextEditControl();
					UpdatePanelButtons();
					break;
				case LayerChangeMode.ImageContentMoved:
				case LayerChangeMode.ImageContentResized:
				case LayerChangeMode.ImageContentRotated:
				default:
					//unused
					break;
			}
		}
	}
}
