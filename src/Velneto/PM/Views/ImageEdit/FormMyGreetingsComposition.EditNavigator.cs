/*
 * Runs the greeting card composition screen while it is in front of the user. Activation picks a
 * flat or folded card editor as currentEditor, wires up handlers and asks the controller to load
 * creatives; suspension or removal closes the edit panels and stops the media check. Button tags
 * from the edit, pictures and text panels go to currentEditor for pan, zoom, rotate and layer
 * removal, or to MyController for picture edits and page changes. The move and zoom enabled
 * properties depend on the type of the selected layer in LayeredObject. Adding, replacing,
 * swapping, deleting and floating rotation queue RenderPreview with BeginInvoke instead of
 * rendering inline. KioskViewActivated must run first, because every editing member uses the
 * editor it selects.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Resources;
using System.Diagnostics;
using System.Reflection;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.GreetingCard;

using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Velneto.RetailPlatform.Media;

using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Summary description for FormMyGreetings.
	/// </summary>
	/// 
	public partial class FormMyGreetingsComposition : Velneto.PM.GUIComponents.KpkFormBase, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IKioskNavigationPanelSettings,
		IDragWindowTarget, IMorePicturesPanel, ITextEditPanel, IEditPicturePanel
	{

		/// <summary>
		/// The controller alone decides whether this form is shown; its ViewChange is passed back
		/// to the kiosk framework unchanged.
		/// </summary>
		public override ViewChange InitializeKioskFormView()
		{
            return MyController.ShouldShowForm();
		}

		/// <summary>
		/// Called when the view has been activated and is in the foreground.  In this
		/// method, the view should be initialized and take appropriate action to be
		/// displayed based on the current application state.
		/// </summary>
		public void KioskViewActivated()
		{
            _logger.LogInfo("KioskViewActivated - Entering"); 
            this.Interval = 3000;

            StartCheckingForMediaGone();
            
			// Resets the per-visit flags. Clearing _addingPictureInProgress lets
			// AddNewPictureToPageLargePreview accept a drop again after an earlier visit left it
			// set.
			_autoSelectEmptyImageHole = true;
			_addingPictureInProgress = false;

			// A width and height of -1 cannot be a measured control size, so the saved background
			// size stays distinct from any real one until it is recorded.
			this._savedBackgroundSize.Width = -1;
			this._savedBackgroundSize.Height = -1;

            this.Viewer.Hide();
            

			this.ViewBusy = false;

			_formActive = true;

            // Drops any layer selection left from an earlier visit before the controller's
            // EnteringForm runs.
            LayeredObject = null;
            LayeredComposite = null;

            MyController.EnteringForm();
			
			imageBoxCardBackground.Visible = MyController.ShowViews();

			// FlatCard and FlatDuplexCard both use flatCardEditor and hide the folded one. Every
			// other usage uses foldedCardEditor and hides the flat one. The editor not chosen
			// stays hidden for the whole visit.
			if(MyController.CardUsage == MGCHelper.Usage.FlatCard) 
            {
				this.foldedCardEditor.Hide();
				this.currentEditor = flatCardEditor;
			}
			else if(MyController.CardUsage == MGCHelper.Usage.FlatDuplexCard) 
            {
				this.foldedCardEditor.Hide();
				this.currentEditor = flatCardEditor;
			}
			else 
            {
				this.flatCardEditor.Hide();
				this.currentEditor = foldedCardEditor;
			}

			// Must follow the editor choice, because the controller's preview size is copied from
			// whichever editor became current.
			MyController.PreviewSize = new Size(currentEditor.Width, currentEditor.Height);

			// Handlers are hooked before InitializeForm, so events raised while the form
			// initializes already reach this class.
			HookUpEventHandlers();

			InitializeForm();

			StartPreviewPleaseWaitMsg(false);

			// ViewBusy is raised before loading starts and is cleared at once only if
			// LoadCreatives returns false. While it stays true, anyButtonClick ignores every
			// button.
			this.ViewBusy = true;
			if(!MyController.LoadCreatives())
				this.ViewBusy = false;

			PlayAudio();
		}

		/// <summary>
		/// When called from a non-UI thread, runs itself again on the UI thread through a blocking
		/// Invoke with the same flag.
		/// </summary>
		private void SetDoingLengthyOperation(bool working)
		{
			if(this.InvokeRequired)
				this.Invoke(new HelperDelegate(SetDoingLengthyOperation), new object[] {working});
		}



		public void KioskViewReActivated()
		{
			// This is not called on this view since the other
			// fragmented views are so involved
		}
		
		public void KioskViewSuspended()
		{
			// This form may be suspended behind another form with panels/dialogs popping up.
			// This will prevent an editing panel from being active and blocking other stuff.
			// Conversely, another form with panels/dialogs popped up could suspend this form.
			// This will prevent the panel from staying active and interfering with other forms
			// Therefore, when this form is suspended we shut down any panels.

			_logger.LogInfo("Form is no longer in the front.  We will dismiss the edit panels because it may block other forms and dialogs");

			DisposeEditPanels();
		}

		/// <summary>
		/// Counterpart of KioskViewActivated: clears _formActive and stops the media check that
		/// activation started.
		/// </summary>
		public override void KioskViewRemoved()
		{
			_formActive = false;

            StopCheckingForMediaGone();
		}


		#region IKioskActionSettings Member

		/// <summary>
		/// The action button is hidden on this screen, but its graphic and text keys are still
		/// supplied for the action settings.
		/// </summary>
		public bool ActionVisible{get{return false;}}
        public string ActionGraphicKey { get { return "Navigate.Action.Done"; } }
		public string ActionTextKey {get{return "PM2K_CONTINUE_LBL";}}

		#endregion

		#region IKioskNavigationPanelSettings Member

		/// <summary>
		/// Previous and Start Over are both hidden in the navigation panel while this screen is up.
		/// </summary>
		public override bool PreviousVisible{get{return false;}}
		public override bool StartOverVisible{get{return false;}}
        

        

		#endregion


		

		#region IMorePicturesPanel Member

		/// <summary>
		/// Returns false while an earlier add is still pending. Under _renderLock, a filled active
		/// hole is replaced only when the selected layer's tag is a background image or floating
		/// image layer; an empty hole gets the picture added instead. On success the render is
		/// queued and the in-progress flag is set. Example: dropping index 3 on a filled floating
		/// layer calls ReplacePictureOnPage(3) and returns true, and a second drop before the flag
		/// is cleared returns false.
		/// </summary>
		public bool AddNewPictureToPageLargePreview(int imageIndex, Point dropPoint)
		{
			if(_addingPictureInProgress)
				return false;

			this.InitialDisplayImageIndex = imageIndex;
            lock (_renderLock)
            {
                try
                {
                    
                    
                    if (false == MyController.ActiveImageHoleEmpty)
                    {
                        // This is a hard cast, so a tag that is not an IEditableLayer throws here;
                        // the catch below logs it and the method returns false.
                        IEditableLayer editLayerRef = (IEditableLayer)currentEditor.GetLayerTag(currentEditor.SelectedLayerIndex);
                        if (editLayerRef is ILayeredBackgroundImage || editLayerRef is FloatingImageLayer)
                        {                            
                            MyController.ReplacePictureOnPage(imageIndex);
                            // BeginInvoke queues the render on the UI thread, so it runs after
                            // this lock is released and the method has returned.
                            BeginInvoke(new MethodInvoker(RenderPreview));

                            _addingPictureInProgress = true;
                            return true;
                        }
                        else
                        {
                            //Not an active image hole
                            //just exit
                            return false;
                        }
                    }
                    else
                    {
                        MyController.AddPictureToPage(imageIndex);
                        BeginInvoke(new MethodInvoker(RenderPreview));

                        _addingPictureInProgress = true;
                        return true;
                    }
                }
                catch (Exception exp)
                {
                    _logger.LogErr("FormMyGreetingsComposition: Error adding the image to the page:" + exp + exp.StackTrace);
                }
            }

			return false;
		}
        
        /// <summary>
        /// Drops onto the smooth scroller are always refused by this form.
        /// </summary>
        public bool AddNewPictureToPageOnSmoothScroller(int imageIndex, Point dropPoint)
		{
            return false;
        }

		/// <summary>
		/// Only the "changeInput" tag is acted on; any other tag is ignored.
		/// </summary>
		public void morePicturesButtonClick(string buttonTag)
		{
			switch(buttonTag)
			{
				case "changeInput":		//displayUserPicturesButton

				// The flag is set before LeavingForm so that it is already in place when the user
				// pictures are requested.
				this.MyController.AutoPopupPicturesPanelOnEntry = true;

				LeavingForm(true);
				this.InitialDisplayImageIndex = 0;
				MyController.GetUserPictures();
				break;

			}
		}

		/// <summary>
		/// Write-only. Showing the panel disables the page selection buttons, hiding it enables
		/// them again, and the controller keeps the same visibility value.
		/// </summary>
		public bool MorePicturesPanelVisible
		{
			set 
            {
				EnableAllPageSelectionButtons(!value);
				this.MyController.MorePicturesPanelVisible = value;
			}
		}

		/// <summary>
		/// Accepted to satisfy the interface; the value has no effect on this form.
		/// </summary>
		public bool ChangeBackgroundPanelVisible
		{
			set {}
		}

		#endregion

		#region IEditPicturePanel Member

		/// <summary>
		/// Follows currentEditor, so the bounds reported depend on whether the flat or folded
		/// editor was chosen at activation.
		/// </summary>
		public Rectangle previewerBounds
		{
            get { return currentEditor.Bounds; }
		}

		/// <summary>
		/// A new fixed 1 by 1 rectangle at the origin is returned on every call.
		/// </summary>
		public Rectangle scrollerBounds
		{
			get
			{
				Rectangle scrollerBounds = new Rectangle(0,0,1,1);
				return scrollerBounds;
			}
		}

		public void ShowMaxPicturesPerPageWarning(Form owner)
		{
		}

		public bool rotateEnabled
		{
			get 
            { return _rotateEnabled; }
			set 
            { _rotateEnabled = value; }
		}

		/// <summary>
		/// The getter always reports true. Setting either value enables the page selection buttons
		/// again, disposes the edit panels and puts the editor into DoNothing mouse mode.
		/// </summary>
		public bool editPanelClosed
		{
			get 
            { return true; }
			set{ 
                EnableAllPageSelectionButtons(true);
                DisposeEditPanels();
                this.currentEditor.MouseMode = ImaCompositionEditor.EditMode.DoNothing;
            }
		}

		#endregion

		#region IPanelButtonEvent Member

		/// <summary>
		/// Ignored entirely while ViewBusy is set. The layer type decides the target: a
		/// FloatingImageLayer is zoomed or panned as a whole layer, while any other value,
		/// including a text layer or null, acts on the content inside the selected layer.
		/// </summary>
		public void anyButtonClick(string buttonTag)
		{
			if(this.ViewBusy)
				return;

			// Only the four pan cases assign this; each one reads, shifts, clamps and writes back
			// the rectangle.
			RectangleF contentRoi;

            IEditableLayer editLayerRef = LayeredObject;

			switch(buttonTag) 
            {
				case "ZoomIn":
					if(editLayerRef is FloatingImageLayer) {
						//Send to Zoom In Layer
						this.currentEditor.ZoomLayerIn(currentEditor.SelectedLayerIndex);
					}
					else {
						//Send to Zoom In Image in Layer
						this.currentEditor.ZoomLayerContentIn(currentEditor.SelectedLayerIndex);
					}
					break;
				case "ZoomOut":
					if(editLayerRef is FloatingImageLayer) {
						//Send to Zoom Out Layer
						this.currentEditor.ZoomLayerOut(currentEditor.SelectedLayerIndex);
					}
					else {
						//Send to Zoom Out Image in Layer
						this.currentEditor.ZoomLayerContentOut(currentEditor.SelectedLayerIndex);
					}
					break;
				case "moveLeft":
					if(editLayerRef is FloatingImageLayer) {
						//Pan the Layer.
						contentRoi = this.currentEditor.GetLayerRoi (this.currentEditor.SelectedLayerIndex);
					}
					else {
						//Pan the image in Layer.
						int zoomLevel = 0;
						contentRoi = this.currentEditor.GetLayerContentRoi (this.currentEditor.SelectedLayerIndex, ref zoomLevel);
					}
					// Each step is ZoomFactor - 1, and the right edge is clamped to 1. Example:
					// with ZoomFactor 1.1, X 0.85 and Width 0.2, X becomes 0.95; 0.95 + 0.2 = 1.15
					// is over 1, so X is set to 1 - 0.2 = 0.8.
					contentRoi.X += (this.currentEditor.ZoomFactor - 1);
					if((contentRoi.X + contentRoi.Width) > 1)
						contentRoi.X = 1 - contentRoi.Width;
					if(editLayerRef is FloatingImageLayer) {
						this.currentEditor.SetLayerRoi (this.currentEditor.SelectedLayerIndex, contentRoi);
						// After the ROI is written, the layer change handler is called by hand
						// with the matching change mode and new origin, as if the editor had
						// reported the move.
						pagePreviewComposition_LayerChanged(this.currentEditor.SelectedLayerIndex, editLayerRef, 
                            Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangeMode.LAYER_ROI_CHANGED,
							contentRoi.X, contentRoi.Y);

					}
					else {
						this.currentEditor.SetLayerContentRoi (this.currentEditor.SelectedLayerIndex, contentRoi);
						pagePreviewComposition_LayerChanged(this.currentEditor.SelectedLayerIndex, 
                            editLayerRef, 
                            Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangeMode.LAYER_CONTENT_ROI_CHANGED,
							contentRoi.X, contentRoi.Y);
					}
					break;
				case "moveRight":
					if(editLayerRef is FloatingImageLayer) {
						//Pan the Layer.
						contentRoi = this.currentEditor.GetLayerRoi (this.currentEditor.SelectedLayerIndex);
					}
					else {
						//Pan the image in Layer.
						int zoomLevel = 0;
						contentRoi = this.currentEditor.GetLayerContentRoi (this.currentEditor.SelectedLayerIndex, ref zoomLevel);
					}
					// moveRight moves X the other way and clamps it at 0. Example: X 0.05 with a
					// step of 0.1 gives -0.05, which becomes 0.
					contentRoi.X -= (this.currentEditor.ZoomFactor - 1);
					if(contentRoi.X < 0)
						contentRoi.X = 0;
					if(editLayerRef is FloatingImageLayer) {
						this.currentEditor.SetLayerRoi (this.currentEditor.SelectedLayerIndex, contentRoi);
						pagePreviewComposition_LayerChanged(this.currentEditor.SelectedLayerIndex, editLayerRef, 
                            Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangeMode.LAYER_ROI_CHANGED,
							contentRoi.X, contentRoi.Y);
					}
					else {
						this.currentEditor.SetLayerContentRoi (this.currentEditor.SelectedLayerIndex, contentRoi);
						pagePreviewComposition_LayerChanged(this.currentEditor.SelectedLayerIndex, editLayerRef, 
                            Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangeMode.LAYER_CONTENT_ROI_CHANGED,
							contentRoi.X, contentRoi.Y);
					}
					break;
				case "moveUp":
					if(editLayerRef is FloatingImageLayer) {
						//Pan the Layer.
						contentRoi = this.currentEditor.GetLayerRoi (this.currentEditor.SelectedLayerIndex);
					}
					else {
						//Pan the image in Layer.
						int zoomLevel = 0;
						contentRoi = this.currentEditor.GetLayerContentRoi (this.currentEditor.SelectedLayerIndex, ref zoomLevel);
					}
					// The vertical counterpart of moveLeft: Y grows by ZoomFactor - 1 and the
					// bottom edge is held at 1.
					contentRoi.Y += (this.currentEditor.ZoomFactor - 1);
					if((contentRoi.Y + contentRoi.Height) > 1)
						contentRoi.Y = 1 - contentRoi.Height;
					if(editLayerRef is FloatingImageLayer) {
						this.currentEditor.SetLayerRoi (this.currentEditor.SelectedLayerIndex, contentRoi);
						pagePreviewComposition_LayerChanged(this.currentEditor.SelectedLayerIndex, editLayerRef, 
                            Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangeMode.LAYER_ROI_CHANGED,
							contentRoi.X, contentRoi.Y);
					}
					else {
						this.currentEditor.SetLayerContentRoi (this.currentEditor.SelectedLayerIndex, contentRoi);
						pagePreviewComposition_LayerChanged(this.currentEditor.SelectedLayerIndex, editLayerRef, 
                            Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangeMode.LAYER_CONTENT_ROI_CHANGED,
							contentRoi.X, contentRoi.Y);
					}
					break;
				case "moveDown":
					if(editLayerRef is FloatingImageLayer) {
						//Pan the Layer.
						contentRoi = this.currentEditor.GetLayerRoi (this.currentEditor.SelectedLayerIndex);
					}
					else {
						//Pan the image in Layer.
						int zoomLevel = 0;
						contentRoi = this.currentEditor.GetLayerContentRoi (this.currentEditor.SelectedLayerIndex, ref zoomLevel);
					}
					// Y shrinks by ZoomFactor - 1 and is held at 0.
					contentRoi.Y -= (this.currentEditor.ZoomFactor - 1);
					if(contentRoi.Y < 0)
						contentRoi.Y = 0;
					if(editLayerRef is FloatingImageLayer) {
						this.currentEditor.SetLayerRoi (this.currentEditor.SelectedLayerIndex, contentRoi);
						pagePreviewComposition_LayerChanged(this.currentEditor.SelectedLayerIndex, editLayerRef, 
                            Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangeMode.LAYER_ROI_CHANGED,
							contentRoi.X, contentRoi.Y);
					}
					else {
						this.currentEditor.SetLayerContentRoi (this.currentEditor.SelectedLayerIndex, contentRoi);
						pagePreviewComposition_LayerChanged(this.currentEditor.SelectedLayerIndex, editLayerRef, 
                            Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangeMode.LAYER_CONTENT_ROI_CHANGED,
							contentRoi.X, contentRoi.Y);
					}
					break;
				case "Rotate":
					// For a background image, the controller records the rotation and the editor
					// turns the layer content with Rotate270FlipNone directly, so no full render
					// is queued. Any layer type other than background or floating is left
					// unrotated.
					if(editLayerRef is ILayeredBackgroundImage) {
						//ROTATE ONLY THE CONTENT TO THE GIVEN ANGLE.
						this.MyController.RotatePicture();
						this.currentEditor.RotateFlipLayerContentImage (this.currentEditor.SelectedLayerIndex, System.Drawing.RotateFlipType.Rotate270FlipNone);
					}
					else if(editLayerRef is FloatingImageLayer) {
						//Floating Image Layer rotationLevel is not synced with its MAIN_FORM_ROTATION_LEVEL_KEY
						//It is synced only to its ConfigInfo.ROTATION_LEVEL_KEY.
						//So send the Rotation for that specific Layer only
						this.MyController.RotateFloatingPicture();
						// For a floating layer only the controller changes, so the preview has to
						// be rendered again to show the turn.
						this.BeginInvoke(new MethodInvoker(RenderPreview));
					}
					break;
				case "Enhancement":
					// Each picture edit button disposes the edit panels before handing off to the
					// controller, so no panel stays up over the edit that follows.
					this.DisposeEditPanels();
					this.MyController.EnhancePictureEdit();
					break;
				case "RetouchEditButton":
					this.DisposeEditPanels();
					this.MyController.RetouchPictureEdit();
					break;
				case "PetEyeEditButton":
					this.DisposeEditPanels();
					this.MyController.PetEyePictureEdit();
					break;
				case "RedEyeEditButton":
					this.DisposeEditPanels();
					this.MyController.RedEyePictureEdit();
					break;
				case "BritContEditButton":
					this.DisposeEditPanels();
					this.MyController.BritContPictureEdit();
					break;
				case "SepiaEditButton":
					this.DisposeEditPanels();
					this.MyController.SepiaPictureEdit();
					break;
				case "ColorAdjustEditButton":
					this.DisposeEditPanels();
					this.MyController.ColorAdjustPictureEdit();
					break;
				case "VibrancyEditButton":
					this.DisposeEditPanels();
					// The VibrancyEditButton tag is routed to ColorRestoreEdit.
					this.MyController.ColorRestoreEdit();
					break;
				case "ZoomCropEditButton":
					this.DisposeEditPanels();
					this.MyController.ZoomCropPictureEdit();
					break;
				case "DeletePictureButton":
					this.DisposeEditPanels();
					// The picture is removed from both the controller's page and the editor's
					// layers. CurrentLayer -1 then leaves nothing selected, and a render is queued
					// to redraw the page.
					this.MyController.DeletePictureFromPage( false );
					this.currentEditor.RemoveLayer (this.currentEditor.SelectedLayerIndex, false);
                    this.MyController.CurrentLayer = -1;
                    this.BeginInvoke(new MethodInvoker(RenderPreview));
					break;
				default:
					break;
			}
		}

		#endregion

		#region IEditNavigator Member

		/// <summary>
		/// All four move properties follow the same rule: false with no selection (-1). A floating
		/// layer asks the editor whether the layer ROI can pan, a background image asks about the
		/// content ROI, a text layer returns a stored field, and any other type gives false.
		/// Setters ignore the value.
		/// </summary>
		public bool moveDownEnabled
		{
			get
			{
				bool baseButtonVisible = false;
				if(this.currentEditor.SelectedLayerIndex == -1)
					return baseButtonVisible;

				if(LayeredObject is FloatingImageLayer) {
					ImaCompositionEditor.RoiPanDirection panDirection = (ImaCompositionEditor.RoiPanDirection)this.currentEditor.CanPanLayerRoi(this.currentEditor.SelectedLayerIndex);
					// The pan direction is a bit mask, and each property tests only its own bit.
					// Example: a mask with DOWN and LEFT set enables moveDown and moveLeft, while
					// moveUp and moveRight stay false.
					baseButtonVisible = (((int)panDirection & (int)ImaCompositionEditor.RoiPanDirection.DOWN) == (int)ImaCompositionEditor.RoiPanDirection.DOWN);
				}
				else if(LayeredObject is ILayeredBackgroundImage) {
					ImaCompositionEditor.RoiPanDirection panDirection = (ImaCompositionEditor.RoiPanDirection)this.currentEditor.CanPanLayerContentRoi(this.currentEditor.SelectedLayerIndex);
					baseButtonVisible = (((int)panDirection & (int)ImaCompositionEditor.RoiPanDirection.DOWN) == (int)ImaCompositionEditor.RoiPanDirection.DOWN);
				}
				else if(LayeredObject is ILayeredText) {
					// For text the result comes from _moveDownEnabled, which this ignored setter
					// never changes.
					baseButtonVisible = this._moveDownEnabled;
				}
				return baseButtonVisible;
			}
			set
			{
			}
		}

		public bool moveLeftEnabled
		{
			get
			{
				bool baseButtonVisible = false;
				if(this.currentEditor.SelectedLayerIndex == -1)
					return baseButtonVisible;

				if(LayeredObject is FloatingImageLayer) {
					ImaCompositionEditor.RoiPanDirection panDirection = (ImaCompositionEditor.RoiPanDirection)this.currentEditor.CanPanLayerRoi(this.currentEditor.SelectedLayerIndex);
					baseButtonVisible = (((int)panDirection & (int)ImaCompositionEditor.RoiPanDirection.LEFT) == (int)ImaCompositionEditor.RoiPanDirection.LEFT);
				}
				else if(LayeredObject is ILayeredBackgroundImage) {
					ImaCompositionEditor.RoiPanDirection panDirection = (ImaCompositionEditor.RoiPanDirection)this.currentEditor.CanPanLayerContentRoi(this.currentEditor.SelectedLayerIndex);
					baseButtonVisible = (((int)panDirection & (int)ImaCompositionEditor.RoiPanDirection.LEFT) == (int)ImaCompositionEditor.RoiPanDirection.LEFT);
				}
				else if(LayeredObject is ILayeredText) {
					baseButtonVisible = this._moveLeftEnabled;
				}
				return baseButtonVisible;
			}
			set
			{
			}
		}

		public bool moveRightEnabled
		{
			get
			{
				bool baseButtonVisible = false;
				if(this.currentEditor.SelectedLayerIndex == -1)
					return baseButtonVisible;

				if(LayeredObject is FloatingImageLayer) {
					ImaCompositionEditor.RoiPanDirection panDirection = (ImaCompositionEditor.RoiPanDirection)this.currentEditor.CanPanLayerRoi(this.currentEditor.SelectedLayerIndex);
					baseButtonVisible = (((int)panDirection & (int)ImaCompositionEditor.RoiPanDirection.RIGHT) == (int)ImaCompositionEditor.RoiPanDirection.RIGHT);
				}
				else if(LayeredObject is ILayeredBackgroundImage) {
					ImaCompositionEditor.RoiPanDirection panDirection = (ImaCompositionEditor.RoiPanDirection)this.currentEditor.CanPanLayerContentRoi(this.currentEditor.SelectedLayerIndex);
					baseButtonVisible = (((int)panDirection & (int)ImaCompositionEditor.RoiPanDirection.RIGHT) == (int)ImaCompositionEditor.RoiPanDirection.RIGHT);
				}
				else if(LayeredObject is ILayeredText) {
					baseButtonVisible = this._moveRightEnabled;
				}
				return baseButtonVisible;
			}
			set
			{
			}
		}

		public bool moveUpEnabled
		{
			get
			{
				bool baseButtonVisible = false;
				if(this.currentEditor.SelectedLayerIndex == -1)
					return baseButtonVisible;

				if(LayeredObject is FloatingImageLayer) {
					ImaCompositionEditor.RoiPanDirection panDirection = (ImaCompositionEditor.RoiPanDirection)this.currentEditor.CanPanLayerRoi(this.currentEditor.SelectedLayerIndex);
					baseButtonVisible = (((int)panDirection & (int)ImaCompositionEditor.RoiPanDirection.UP) == (int)ImaCompositionEditor.RoiPanDirection.UP);
				}
				else if(LayeredObject is ILayeredBackgroundImage) {
					ImaCompositionEditor.RoiPanDirection panDirection = (ImaCompositionEditor.RoiPanDirection)this.currentEditor.CanPanLayerContentRoi(this.currentEditor.SelectedLayerIndex);
					baseButtonVisible = (((int)panDirection & (int)ImaCompositionEditor.RoiPanDirection.UP) == (int)ImaCompositionEditor.RoiPanDirection.UP);
				}
				else if(LayeredObject is ILayeredText) {
					baseButtonVisible = this._moveUpEnabled;
				}
				return baseButtonVisible;
			}
			set
			{
			}
		}

		/// <summary>
		/// Floating and text layers use layer zoom checks, background images use content zoom
		/// checks, and no selection or any other type gives false. The setter ignores its value.
		/// </summary>
		public bool zoomInEnabled
		{
			get
			{
				bool baseButtonVisible = false;
				if(this.currentEditor.SelectedLayerIndex == -1)
					return baseButtonVisible;

				if(LayeredObject is FloatingImageLayer) {
					baseButtonVisible = this.currentEditor.CanZoomLayerIn(this.currentEditor.SelectedLayerIndex);					
				}
				else if(LayeredObject is ILayeredBackgroundImage) {
					baseButtonVisible = this.currentEditor.CanZoomContentIn(this.currentEditor.SelectedLayerIndex);
				}
				else if(LayeredObject is ILayeredText) {
					baseButtonVisible = this.currentEditor.CanZoomLayerIn(this.currentEditor.SelectedLayerIndex);
				}
				return baseButtonVisible;
			}
			set
			{
			}
		}

		/// <summary>
		/// Mirrors zoomInEnabled with the zoom-out checks, including false when nothing is
		/// selected.
		/// </summary>
		public bool zoomOutEnabled
		{
			get
			{
				bool baseButtonVisible = false;
				if(this.currentEditor.SelectedLayerIndex == -1)
					return baseButtonVisible;

				if(LayeredObject is FloatingImageLayer) {
					baseButtonVisible = this.currentEditor.CanZoomLayerOut(this.currentEditor.SelectedLayerIndex);					
				}
				else if(LayeredObject is ILayeredBackgroundImage) {
					baseButtonVisible = this.currentEditor.CanZoomContentOut(this.currentEditor.SelectedLayerIndex);
				}
				else if(LayeredObject is ILayeredText) {
					baseButtonVisible = this.currentEditor.CanZoomLayerOut(this.currentEditor.SelectedLayerIndex);
				}
				return baseButtonVisible;
			}
			set
			{
			}
		}


		#endregion

		#region ITextEditPanel Members

		/// <summary>
		/// Every text panel flag reads from and writes to the controller, so this form keeps no
		/// copy of its own.
		/// </summary>
		public bool colorEnabled
		{
			get {return this.MyController.ColorEnabled;}
			set {this.MyController.ColorEnabled = value;}
		}

		public bool fontEnabled
		{
			get {return this.MyController.FontEnabled;}
			set {this.MyController.FontEnabled = value;}
		}

		public bool alignmentEnabled
		{
			get {return this.MyController.AlignmentEnabled;}
			set {this.MyController.AlignmentEnabled = value;}
		}

		public bool positionEnabled
		{
			get {return this.MyController.PositionEnabled;}
			set {this.MyController.PositionEnabled = value;}
		}

		public bool addTextEnabled
		{
			get {return this.MyController.AddTextEnabled;}
			set {this.MyController.AddTextEnabled = value;}
		}

		public bool editTextEnabled
		{
			get {return this.MyController.EditTextEnabled;}
			set {this.MyController.EditTextEnabled = value;}
		}

		public bool deleteTextEnabled
		{
			get {return this.MyController.DeleteTextEnabled;}
			set {this.MyController.DeleteTextEnabled = value;}
		}
		#endregion

		#region IDragWindowTarget Member

		//Gets called when Create() is called on the DragWindow
		public Point	Position
		{
			// Keeps the screen point from the drag window. WasLetGo converts it to client
			// coordinates only for the bounds test.
			set { _dropPosition = value; }
		}

		//Gets called when MouseUP occurs on the DragWindow
		//Drop the selected image into the Number page editor whereever mouse was released.
		public void	WasLetGo(Velneto.PM.GUIComponents.DragWindow dw)
		{
			bool showHUD = false;

			// Nothing is swapped unless a layer is selected and the editor holds at least one
			// layer.
			if(LayeredObject == null || currentEditor.LayerCount == 0)
				return;

			// Bounds is compared with the point after PointToClient, while GetLayersAtScreenPoint
			// receives the raw screen point.
			if(this.currentEditor.Bounds.Contains(this.PointToClient(_dropPosition))) {
				try {
					int[] destinationPicture = this.currentEditor.GetLayersAtScreenPoint(_dropPosition);

					// A swap needs a layer under the drop point, a selected layer other than index
					// 0, and a first hit that differs from the selection. Example: selected 2
					// dropped on layer 3 swaps; dropped on layer 2, or with layer 0 selected,
					// nothing happens.
					if(destinationPicture != null && destinationPicture.Length > 0 && 
						this.currentEditor.SelectedLayerIndex != 0 && destinationPicture[0] != this.currentEditor.SelectedLayerIndex) {
							// The 'as' casts give null for tags that are not CreativePictureInfo,
							// and those nulls are passed to the controller as they are.
							CreativePictureInfo sourceLayerTag = this.currentEditor.GetLayerTag(this.currentEditor.SelectedLayerIndex) as CreativePictureInfo;
							CreativePictureInfo destLayerTag = this.currentEditor.GetLayerTag(destinationPicture[0]) as CreativePictureInfo;

							MyController.SwapPicturesInPage(MyController.CurrentPage, sourceLayerTag, destLayerTag);
							BeginInvoke(new MethodInvoker(RenderPreview));
							this._logger.LogInfo("FormMyGreetingsComposition--WasLetGo(): " + "MyController.CurrentLayer:" + MyController.CurrentLayer.ToString() + 
								"destinationPicture:" + destinationPicture[0].ToString() + 
								"Current Page:" + MyController.CurrentPage);
					}
				}
				catch(Exception ex) {
					this._logger.LogErr("FormMyGreetingsComposition--WasLetGo(): " + "Dropped on Preview Page" + ex + ex.StackTrace);
				}
			}

			// After any drop that gets past the first check, the stored position goes back to the
			// origin and the drag window is disposed.
			this._dropPosition = new Point(0,0);
			if(_dragWindow != null) {
				_dragWindow.Dispose();
				_dragWindow = null;
			}


			if(showHUD)
			{
				ShowMessageBoxWarning("FormMyGreetingComposition.MaxPicturesPerPageReached", new string[] { this.MyController.MaxPicturesPerPage.ToString() } , this);
			}
		}

		#endregion

        /// <summary>
        /// The queue manager button is hidden both during normal use and when idle.
        /// </summary>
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

        /// <summary>
        /// With no arguments the key is used directly as the message key. Otherwise the text is
        /// built by substituting the arguments through _media. The dialog has one OK button that is
        /// pressed automatically after 30 seconds, and ShowDialog blocks until it closes.
        /// </summary>
        protected void ShowMessageBoxWarning(string textKey, string[] messageArgs, Form owner)
        {
            KioskMessageBox dialog = new KioskMessageBox();            

            dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
            dialog.LabelDatabaseKeys = "Common.OK";

            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 30;

            if(messageArgs == null)
            {
                dialog.MessageDatabaseKey = textKey;
            }
            else
			{
                dialog.MessageText = this._media.GetTextStringSubst(textKey, messageArgs);			
			}

            dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";

            dialog.Owner = owner;

            dialog.StartPosition = FormStartPosition.Manual;
            // Both message boxes open at this fixed position instead of centring on the owner.
            dialog.Location = new Point(10, 121);

            dialog.ShowDialog();      
        }

        /// <summary>
        /// Same dialog as the warning, but the key is always passed through without argument
        /// substitution.
        /// </summary>
        protected void ShowMessageBoxError(string textKey, Form owner)
        {
            KioskMessageBox dialog = new KioskMessageBox();            

            dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
            dialog.LabelDatabaseKeys = "Common.OK";

            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 30;            

            dialog.MessageDatabaseKey = textKey;

            dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";

            dialog.Owner = owner;

            dialog.StartPosition = FormStartPosition.Manual;
            dialog.Location = new Point(10, 121);

            dialog.ShowDialog();            
        }

        /// <summary>
        /// Returns null for a negative index (no selection) and for a tag that is not an
        /// ILayeredObject; otherwise returns the selected layer's tag.
        /// </summary>
        private ILayeredObject SelectedLayer(ImaCompositionEditor editor)
        {
            int index = editor.SelectedLayerIndex;
            if (index < 0)
                return null;

            return editor.GetLayerTag(index) as ILayeredObject;
        }
	}
}
