/*
 * Drives the greeting card composition screen: its kiosk view lifecycle, placing and replacing
 * pictures in card holes, the pan, zoom, rotate and edit buttons of the edit panels, drag-and-drop
 * swapping of pictures, and the queue of layer-change events from the composition editor.
 * Activation builds the editor, hands its size to the controller and starts loading creatives;
 * later user actions go first to MyController and then redraw through BeginInvoke(RenderPreview)
 * or by reselecting a hole. The edit panels poll the enabled properties to grey out buttons, and
 * these read live state from CompositionEditor and the selected layer. Picture placement runs
 * under the static _renderLock, and ViewBusy blocks button handling while work is pending.
 */
namespace Velneto.PM.Views.ImageEdit
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.Drawing.Text;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;


	using Velneto.RetailPlatform.Gui.WinForm;
	using Velneto.RetailPlatform.Imaging.ImageObjects;
	using Velneto.RetailPlatform.Imaging.Transforms;
	using Velneto.RetailPlatform.Logging;
	using Velneto.RetailPlatform.Media;
	using Velneto.RetailPlatform.ProductSupport;
	using Velneto.RetailPlatform.SpecialtyProduct.Common;
	using Velneto.RetailPlatform.ContentAccessor;
	using GreetingCard = MGCHelper;
	using Velneto.PM.AppObjects;
	using Velneto.PM.GUIComponents;
	using Microsoft.ApplicationBlocks.UIProcess;
	using Velneto.RetailPlatform.GreetingCard;

	/// <summary>
	/// Summary description for FormGreetingCardComposition.
	/// </summary>
	public partial class FormGreetingCardCompositionXL : KpkFormBaseXL, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IKioskNavigationPanelSettings, IDragWindowTarget,
		IMorePicturesPanel, ITextEditPanel, IEditPicturePanel, IProvideFontNameList
	{
		#region Kiosk View Methods

		// Called from Next State of UFCH to determine *and* set view visibility
		public override ViewChange InitializeKioskFormView()
		{
			// The controller decides whether this form should be shown; the result is passed back
			// unchanged.
			ViewChange viewChange = MyController.ShouldShowForm();

			return viewChange;
		}

		// called before HandleAllNonViewTransitionObjects() and InitializeForm()
		//

		public override void KioskViewActivated()
		{
            _logger.LogInfo("KioskViewActivated - Entering");
			// The interval is set before media polling starts so the check runs at this period
			// from the first tick.
			this.Interval = 3000;
			StartCheckingForMediaGone();

			// Per-visit state is reset here, before the controller and editor are touched, so
			// nothing from an earlier visit to this form carries over.
			imageButtonTextEdit.Hide();
			_autoSelectEmptyImageHole = true;
			_renderErrorDialog = null;
			// Both dimensions are set to -1 on each activation.
			_savedBackgroundSize.Width = _savedBackgroundSize.Height = -1;
			ViewBusy = false;
			_formActive = true;
            
            // The controller is told the form is being entered before the editor is built and
            // before it is asked for views or creatives.
            MyController.EnteringForm();
            
            imageBoxCardBackground.Visible = MyController.ShowViews();

            // The editor must be set up and assigned to CompositionEditor before its Width and
            // Height are read for PreviewSize below.
            SetupImaCompositionEditor();
            CompositionEditor = foldedCardEditor;

            MyController.PreviewSize = new Size(CompositionEditor.Width, CompositionEditor.Height);

			// Handlers are hooked up before InitializeForm and before creatives load, so events
			// raised during loading reach this form.
			HookUpEventHandlers();
			InitializeForm();
			StartPreviewPleaseWaitMsg(false);
			// ViewBusy is raised around the creative load; if LoadCreatives reports false it is
			// cleared at once, otherwise it stays set for the load to finish.
			ViewBusy = true;
			if (!MyController.LoadCreatives())
            {
                ViewBusy = false;
            }
		}

		/// <summary>
		/// When called from a worker thread, the method re-invokes itself on the UI thread through
		/// Invoke with the same flag, so the caller waits for that call to finish.
		/// </summary>
		private void SetDoingLengthyOperation(bool working)
		{
			if (this.InvokeRequired)
			{
				HelperDelegate d = new HelperDelegate(this.SetDoingLengthyOperation);
				this.Invoke(d, new object[] { working });
			}
		}
		
		public void KioskViewReActivated()
		{
		}

        // Called when the form is no longer in front; dismisses the edit panels
        //
        public void KioskViewSuspended()
        {
            this._logger.LogInfo("Form is no longer in the front.  We will dismiss the edit panels because it may block other forms and dialogs");
            // The edit panels are disposed here so they cannot sit over forms and dialogs shown
            // while this form is in the background.
            DisposeEditPanels();
        }

		public override void KioskViewRemoved()
		{
			// Clearing _formActive and stopping media polling undo the matching steps of
			// KioskViewActivated.
			_formActive = false;
			StopCheckingForMediaGone();
		}
		public bool ActionVisible
		{
			get { return true; }
		}
		public string ActionGraphicKey
		{
			get { return "Navigate.Action.Done"; }
		}
		public string ActionTextKey
		{
			get { return "Common.Done"; }
		}
		public override bool PreviousVisible
		{
			get { return true; }
		}
		public override bool StartOverVisible
		{
			get { return true; }
		}

		#region

		/// <summary>
		/// Places the picture at imageIndex into the card; which branch runs depends on the
		/// selected hole, its type and whether the face can take a new safe-region input. Visual
		/// synchronization is suspended before the try and resumed after the catch, so it is
		/// resumed even when an exception is logged.
		/// </summary>
		public bool AddNewPictureToPageLargePreview(int imageIndex, Point dropPoint)
		{

			bool retVal = false;
			InitialDisplayImageIndex = imageIndex;
            CompositionEditor.SuspendVisualSynchronization();
			try
			{
				// _renderLock is static, so every instance of this form shares it with the other
				// code that renders under the same lock.
				lock (_renderLock)
				{
	                // On face index 1 each image hole is passed to OnHoleSelected in turn, in hole
	                // order, before the branches below read SelectedInputHole.
	                if (CurrentFaceIndex == 1)
	                {
	                    // Select the image holes on the back face
	                    var inputs = CurrentCardFace.Holes;
	                    for (int i = 0; i < inputs.Count; i++)
	                    {
	                        var hole = inputs[i];
	                        if (hole != null && hole.IsForAnImage)
	                        {
	                            OnHoleSelected(i);
	                        }
	                    }
	                }
	                // Case Touch Up to Fill an existing Image Input  (Replace)
					if(!(SelectedInputHole is ProductInputFFHole) 
	                        && SelectedInputHole != null 
	                        && SelectedInputHole.IsForAnImage 
	                        && MyController.ActiveContentHoleEmpty
	                        && !MyController.CurrentCardFace.CanAddSafeRegionInput)
					{
						// Fills an empty, non-FF image hole that is selected when the face cannot
						// take a new input; the hole's editable layer is then fetched again and
						// reselected so the editor shows the new picture.
						MyController.AddPictureToPage(imageIndex);

	                    SelectedEditableLayer = CurrentCardFace.GetEditableInput(SelectedInputIndex);
	                    OnHoleSelected(SelectedInputIndex);
					}
	                // No input selected
	                else if (CurrentCardFace.CanAddSafeRegionInput)
					{
	                    // The current edit is ended before the picture is added, then the
	                    // selection, layer index and added-text index are cleared; rendering is
	                    // queued with BeginInvoke so it runs after this call and the lock are
	                    // released.
	                    EndEditOnCardFace(false);
	                    MyController.AddPictureToPage(imageIndex);
	                    
	                    SelectedInputIndex = -1;
	                    CardFaceLayerIndex = 0;
	                    AddedTextLayerIndex = -1;
	                    BeginInvoke(new MethodInvoker(this.RenderPreview));
					}                    // In FF Product, there is only one image hole
					else if (SelectedInputHole != null && SelectedInputHole.IsForAnImage && SelectedInputHole is ProductInputFFHole)
					{
	                    // An FF hole is replaced rather than filled, and the selection is cleared
	                    // in the same way as when a new input is added.
	                    EndEditOnCardFace(false);
						MyController.ReplacePictureOnPage(imageIndex);
	                    SelectedInputIndex=-1;
	                    CardFaceLayerIndex = 0;
	                    AddedTextLayerIndex = -1;
	                    BeginInvoke(new MethodInvoker(this.RenderPreview));
					}
					// Case Touch Up to Replace an Image Hole
					else if (SelectedInputHole != null && SelectedInputHole.IsForAnImage)
					{
						// Any other image hole that is selected has its picture replaced in place
						// and is then reselected so the editor reloads its layer.
						MyController.ReplacePictureOnPage(imageIndex);

	                    SelectedEditableLayer = CurrentCardFace.GetEditableInput(SelectedInputIndex);
	                    OnHoleSelected(SelectedInputIndex);
					}

	                // For folded cards and folded notecards on face 0, once the active hole has
	                // content, the next empty image hole is selected automatically;
	                // NextEmptyImageHole of -1 means none is left, and _autoSelectEmptyImageHole
	                // can switch this off.
	                if (MyController.CardClass == GreetingCard.CardClass.FoldedCard || MyController.CardClass == GreetingCard.CardClass.FoldedNotecard)
	                {
	                    if (CurrentFaceIndex == 0 && 
	                        !MyController.ActiveContentHoleEmpty && 
	                        _autoSelectEmptyImageHole && 
	                        MyController.NextEmptyImageHole != -1) //Automatically select next empty image hole
	                    {
	                        MyController.ActiveContentHole = MyController.NextEmptyImageHole;
	                        // The editor is told to select that hole on layer 0 so its selection
	                        // matches the controller.
	                        CompositionEditor.SelectLayerContentHole(0, MyController.ActiveContentHole);
	                    }
	                }

	                UpdateForm();
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr("FormGreetingCardComposition::AddPictureToImageHole" + ex + ex.StackTrace);
			}

            CompositionEditor.ResumeVisualSynchronization();
			
			return retVal;
		}

		#endregion

		public bool AddNewPictureToPageOnSmoothScroller(int imageIndex, Point dropPoint)
		{
			bool retVal = false;
			return retVal;
		}

		// handle each button event
		public void morePicturesButtonClick(string buttonTag)
		{
			_renderErrorDialog = null;
			switch (buttonTag)
			{
				case "changeInput":
					MyController.AutoPopupPicturesPanelOnEntry = true;
					// The flag is set before leaving so the pictures panel opens again when the
					// form is re-entered; the display index is reset to 0 before the controller
					// fetches pictures.
					LeavingForm(true);

					InitialDisplayImageIndex = 0;
					MyController.GetUserPictures();
					break;

			}
		}

		/// <summary>
		/// Show and hide the more pictures
		/// </summary>
		public bool MorePicturesPanelVisible
		{
			set
			{
				// The page selection buttons are disabled while the pictures panel is shown and
				// enabled again when it is hidden.
				EnableAllPageSelectionButtons(!value);

				MyController.MorePicturesPanelVisible = value;

			}
		}

		/// <summary>
		/// Show and hide the background picker
		/// </summary>
		public bool ChangeBackgroundPanelVisible
		{
			set
			{
			}
		}

		public System.Drawing.Rectangle previewerBounds
		{
			get { return this.CompositionEditor.Bounds; }
		}

        /// <remarks>
        /// Used by Edit Panel
        /// </remarks>
        /// <value>The scrollerBounds.</value>
		public System.Drawing.Rectangle scrollerBounds
		{
			get
			{
				return new Rectangle(0, 0, 1, 1);
			}
		}
		public void ShowMaxPicturesPerPageWarning(System.Windows.Forms.Form owner)
		{
			//This is only needed for the smooth scroller, not the operative large preview area.  We will consider the case where this was called
			//and the MorePicturesPanel is shut down
			//
		}
		/// <summary>
		/// Enables and disables rotation
		/// </summary>
		public bool rotateEnabled
		{
			get
			{
				return _rotateEnabled;
			}
			set
			{
				_rotateEnabled = value;
			}
		}

		public bool editPanelClosed
		{
			set
			{
				// Closing the edit panel enables the page buttons again and disposes the panels.
				this.EnableAllPageSelectionButtons(true);
				DisposeEditPanels();
                //This is done to prevent moving of the first layer
                CompositionEditor.MouseMode = ImaCompositionEditor.EditMode.Idle;
						
			}
			get { return true; }
		}

		// Handle the buttons which incrementally adjust the image position and zoom
		//
		public void anyButtonClick(string buttonTag)
		{
			// Button presses are ignored while ViewBusy is set or when no layer is selected
			// (SelectedLayerIndex of -1).
			if (ViewBusy)
				return;

			if(CompositionEditor.SelectedLayerIndex == -1)
                return;

			try
			{
                switch (buttonTag)
                {
                    // Zoom and pan act only on image layers; for them they change the picture
                    // inside its hole, not the hole itself.
                    case "ZoomIn":
                        if (SelectedEditableLayer is EditableImageLayer)
                        {
                            CompositionEditor.ZoomLayerContentIn(CompositionEditor.SelectedLayerIndex);
                        }
                        break;
                    case "ZoomOut":
                        if (SelectedEditableLayer is EditableImageLayer)
                        {
                            CompositionEditor.ZoomLayerContentOut(CompositionEditor.SelectedLayerIndex);
                        }
                        break;
                    case "moveLeft":
                        if (SelectedEditableLayer is EditableImageLayer)
                        {
                            int r = 0;
                            // The ROI is in 0 to 1 units of the picture; adding the step moves the
                            // visible window right, so the picture appears to move left. The step
                            // is ZoomFactor - 1, for example 0.1 when ZoomFactor is 1.1. With X =
                            // 0.75 and Width = 0.2, X becomes 0.85, the right edge 1.05 passes 1,
                            // and X is clamped to 0.8.
                            RectangleF roi = CompositionEditor.GetLayerContentRoi(CompositionEditor.SelectedLayerIndex, ref r);
                            roi.X += CompositionEditor.ZoomFactor - 1.0f;

                            if ((roi.X + roi.Width) > 1.0f)
                                roi.X = 1.0f - roi.Width;

                            CompositionEditor.SetLayerContentRoi(CompositionEditor.SelectedLayerIndex, roi);
                            // Update Edit Panel coordinates
                            pagePreviewComposition_LayerChanged(CompositionEditor.SelectedLayerIndex, null, ImaCompositionEditor.LayerChangeMode.LayerContentRoiChanged, roi.X, roi.Y);
                        }
                        break;
                    case "moveRight":
                        if (SelectedEditableLayer is EditableImageLayer)
                        {
                            int r = 0;
                            RectangleF roi = CompositionEditor.GetLayerContentRoi(CompositionEditor.SelectedLayerIndex, ref r);
                            // Moving right lowers X by the same step, and X is clamped at 0 so the
                            // window never goes past the left edge of the picture.
                            roi.X -= CompositionEditor.ZoomFactor - 1.0f;

                            if (roi.X < 0.0f)
                                roi.X = 0.0f;

                            CompositionEditor.SetLayerContentRoi(CompositionEditor.SelectedLayerIndex, roi);
                            // Update Edit Panel coordinates
                            pagePreviewComposition_LayerChanged(CompositionEditor.SelectedLayerIndex, null, ImaCompositionEditor.LayerChangeMode.LayerContentRoiChanged, roi.X, roi.Y);
                        }
                        break;
                    case "moveUp":
                        if (SelectedEditableLayer is EditableImageLayer)
                        {
                            int r = 0;
                            RectangleF roi = CompositionEditor.GetLayerContentRoi(CompositionEditor.SelectedLayerIndex, ref r);

                            // Raising Y moves the window down over the picture, so the picture
                            // appears to move up; Y is clamped so Y + Height stays at most 1.
                            roi.Y += CompositionEditor.ZoomFactor - 1.0f;

                            if ((roi.Y + roi.Height) > 1.0f)
                                roi.Y = 1.0f - roi.Height;

                            CompositionEditor.SetLayerContentRoi(CompositionEditor.SelectedLayerIndex, roi);
                            // Update Edit Panel coordinates
                            pagePreviewComposition_LayerChanged(CompositionEditor.SelectedLayerIndex, null, ImaCompositionEditor.LayerChangeMode.LayerContentRoiChanged, roi.X, roi.Y);
                        }
                        break;
                    case "moveDown":
                        if (SelectedEditableLayer is EditableImageLayer)
                        {
                            int r = 0;
                            RectangleF roi = CompositionEditor.GetLayerContentRoi(CompositionEditor.SelectedLayerIndex, ref r);

                            // Lowering Y moves the window up, and Y is clamped at 0 at the top
                            // edge.
                            roi.Y -= CompositionEditor.ZoomFactor - 1.0f;

                            if (roi.Y < 0.0f)
                                roi.Y = 0.0f;

                            CompositionEditor.SetLayerContentRoi(CompositionEditor.SelectedLayerIndex, roi);
                            // Update Edit Panel coordinates
                            pagePreviewComposition_LayerChanged(CompositionEditor.SelectedLayerIndex, null, ImaCompositionEditor.LayerChangeMode.LayerContentRoiChanged, roi.X, roi.Y);
                        }
                        break;
                    case "Rotate":
                        if (SelectedEditableLayer is EditableImageLayer)
                        {
                            // The controller records the rotation first; the editor then turns the
                            // layer content with Rotate270FlipNone, which is a quarter turn
                            // counterclockwise.
                            MyController.RotatePicture();
                            CompositionEditor.RotateFlipLayerContentImage(CompositionEditor.SelectedLayerIndex, RotateFlipType.Rotate270FlipNone);
                        }
                        break;
                    case "Enhancement":
                        // Each picture-edit button disposes the edit panels before handing the
                        // edit to the controller, so no panel is left open over the edit screen.
                        DisposeEditPanels();
                        MyController.EnhancePictureEdit();
                        break;
                    case "RetouchEditButton":
                        DisposeEditPanels();
                        MyController.RetouchPictureEdit();
                        break;
                    case "PetEyeEditButton":
                        DisposeEditPanels();
                        MyController.PetEyePictureEdit();
                        break;
                    case "RedEyeEditButton":
                        DisposeEditPanels();
                        MyController.RedEyePictureEdit();
                        break;
                    case "BritContEditButton":
                        DisposeEditPanels();
                        MyController.BritContPictureEdit();
                        break;
                    case "SepiaEditButton":
                        DisposeEditPanels();
                        MyController.SepiaPictureEdit();
                        break;
                    case "ColorAdjustEditButton":
                        DisposeEditPanels();
                        MyController.ColorAdjustPictureEdit();
                        break;
                    case "VibrancyEditButton":
                        DisposeEditPanels();
                        MyController.ColorRestoreEdit();
                        break;
                    case "ZoomCropEditButton":
                        DisposeEditPanels();
                        MyController.ZoomCropPictureEdit();
                        break;
                    case "DeletePictureButton":
                        DisposeEditPanels();
                        // For an FF hole the edit on the face is ended, and if the active content
                        // hole is itself an FF hole it is removed through OnHoleRemoved before the
                        // controller deletes the picture.
                        if (SelectedInputHole != null && SelectedInputHole is ProductInputFFHole)
                        {
                            EndEditOnCardFace(true);
                            bool onImageHole = (CurrentCardFace.Holes[MyController.ActiveContentHole] is ProductInputFFHole);
                            if (onImageHole)
                            {
                                OnHoleRemoved(MyController.ActiveContentHole);
                            }
                        }
                        MyController.DeletePictureFromPage();
                        // The preview is redrawn through BeginInvoke, so it runs after this
                        // handler returns.
                        BeginInvoke(new MethodInvoker(this.RenderPreview));
                        break;
                }
			}
            catch (Exception exception)
            {
                // Exceptions from any button are logged and not rethrown, so the panel stays
                // usable.
                _logger.LogErr("Exception caught in anyButtonClick {0}", exception.ToString());
            }
		}

		/// <summary>
		/// Properties to enable or disable buttons
		/// </summary>
		public bool moveDownEnabled
		{
			get
			{
                bool enabled = false;
				// Each move and zoom flag is false when no layer is selected; text layers use the
				// stored flag, and image layers ask the editor which way the ROI can still pan.
				if (CompositionEditor.SelectedLayerIndex == -1)
                    return enabled;
                if (SelectedEditableLayer is ILayeredTextBoxProperties)
                    enabled = _moveDownEnabled;
                else if (SelectedEditableLayer is EditableImageLayer)
                {
                    var roi = CompositionEditor.CanPanLayerContentRoi(CompositionEditor.SelectedLayerIndex);
                    // The direction flag is masked out of the combined RoiPanDirection value, so
                    // other directions set at the same time do not matter.
                    enabled = (roi & ImaCompositionEditor.RoiPanDirection.Down) == ImaCompositionEditor.RoiPanDirection.Down;
                }
				return enabled;
			}
			set // left-over dummy setter
			{
			}
		}

		public bool moveLeftEnabled
		{
			get
			{
                bool enabled = false;
                if (CompositionEditor.SelectedLayerIndex == -1)
                    return enabled;
                if (SelectedEditableLayer is ILayeredTextBoxProperties)
                    enabled = _moveLeftEnabled;
                else if (SelectedEditableLayer is EditableImageLayer)
                {
                    var roi = CompositionEditor.CanPanLayerContentRoi(CompositionEditor.SelectedLayerIndex);
                    // moveLeft raises the ROI X, so it is enabled by the Right pan direction;
                    // moveRight below checks Left for the same reason.
                    enabled = (roi & ImaCompositionEditor.RoiPanDirection.Right) == ImaCompositionEditor.RoiPanDirection.Right;
                }
				return enabled;
			}
			set // left-over dummy setter
			{
			}
		}

		public bool moveRightEnabled
		{
			get
			{
                bool enabled = false;
                if (CompositionEditor.SelectedLayerIndex == -1)
                    return enabled;
                if (SelectedEditableLayer is ILayeredTextBoxProperties)
                    enabled = _moveRightEnabled;
                else if (SelectedEditableLayer is EditableImageLayer)
                {
                    var roi = CompositionEditor.CanPanLayerContentRoi(CompositionEditor.SelectedLayerIndex);
                    enabled = (roi & ImaCompositionEditor.RoiPanDirection.Left) == ImaCompositionEditor.RoiPanDirection.Left;
                }
				return enabled;
			}
			set // left-over dummy setter
			{
			}
		}
        
		public bool moveUpEnabled
		{
			get
			{
                bool enabled = false;
				if (CompositionEditor.SelectedLayerIndex == -1)
                    return enabled;
                if (SelectedEditableLayer is ILayeredTextBoxProperties)
                    enabled = _moveUpEnabled;
                else if (SelectedEditableLayer is EditableImageLayer)
                {
                    var roi = CompositionEditor.CanPanLayerContentRoi(CompositionEditor.SelectedLayerIndex);
                    enabled = (roi & ImaCompositionEditor.RoiPanDirection.Up) == ImaCompositionEditor.RoiPanDirection.Up;
                }
				return enabled;
			}
			set // left-over dummy setter
			{
			}
		}
        
		public bool zoomInEnabled
		{
			get
			{
                bool enabled = false;
                if (CompositionEditor.SelectedLayerIndex == -1)
                    return enabled;
                // Text layers zoom the whole layer, so the layer-level check is used; image layers
                // zoom their content inside the hole.
                if (SelectedEditableLayer is ILayeredTextBoxProperties)
                    enabled = CompositionEditor.CanZoomLayerIn(CompositionEditor.SelectedLayerIndex);
                else if (SelectedEditableLayer is EditableImageLayer)
                    enabled = CompositionEditor.CanZoomContentIn(CompositionEditor.SelectedLayerIndex);
				return enabled;
			}
			set // left-over dummy setter
			{
			}
		}

		public bool zoomOutEnabled
		{
			get
			{
                bool enabled = false;
                if (CompositionEditor.SelectedLayerIndex == -1)
                    return enabled;
                if (SelectedEditableLayer is ILayeredTextBoxProperties)
                    enabled = CompositionEditor.CanZoomLayerOut(CompositionEditor.SelectedLayerIndex);
                else if (SelectedEditableLayer is EditableImageLayer)
                    enabled = CompositionEditor.CanZoomContentOut(CompositionEditor.SelectedLayerIndex);
				return enabled;
			}
			set // left-over dummy setter
			{
			}
		}


		/// <summary>
		/// Handle the Text Edit Panel states 
		/// </summary>
		public bool colorEnabled
		{
			// The text-edit states are kept by the controller; these properties read and write its
			// values directly.
			get { return MyController.ColorEnabled; }
			set// left-over dummy setter
			{
				MyController.ColorEnabled = value;
			}
		}
		public bool fontEnabled
		{
			get { return MyController.FontEnabled; }
			set // left-over dummy setter
			{
				MyController.FontEnabled = value;
			}
		}
		public bool alignmentEnabled
		{
			get { return MyController.AlignmentEnabled; }
			set // left-over dummy setter
			{
				MyController.AlignmentEnabled = value;
			}
		}
		public bool positionEnabled
		{
			get { return MyController.PositionEnabled; }
			set // left-over dummy setter
			{
				MyController.PositionEnabled = value;
			}
		}
		public bool addTextEnabled
		{
			get { return MyController.AddTextEnabled; }
			set // left-over dummy setter
			{
				MyController.AddTextEnabled = value;
			}
		}
		public bool editTextEnabled
		{
			get
			{
				return MyController.EditTextEnabled;
			}
			set // left-over dummy setter
			{
				MyController.EditTextEnabled = value;
			}
		}
		public bool deleteTextEnabled
		{
			get
			{
				return MyController.DeleteTextEnabled; ;
			}
			set // left-over dummy setter
			{
				MyController.DeleteTextEnabled = value;
			}
		}

		public Point Position
		{
			set
			{
				// The drop point is stored here in screen coordinates and read by WasLetGo when
				// the drag window is released.
				_dropPosition = value;
			}
		}

		// This is an IDragWindowTarget function
		//
		public void WasLetGo(DragWindow dw)
		{
			// warnUser starts false and is checked after the drag window has been disposed.
			bool warnUser = false;
			// With no layers in the editor there is nothing to drop on, and the method returns
			// before the drop point is reset or the drag window is disposed.
			if (CompositionEditor.LayerCount == 0)
            {
                return;
            }
			// The screen point is converted to client coordinates to test it against the editor
			// bounds, but GetLayersAtScreenPoint is given the screen point itself.
			if (CompositionEditor.Bounds.Contains(PointToClient(_dropPosition)))
			{
				try
				{
                    // Get the layered indices
                    int[] layerIndices = CompositionEditor.GetLayersAtScreenPoint(_dropPosition);
                    // Indicates that there is a new target layer
                    
                    if (layerIndices != null && layerIndices.Length > 0 && CompositionEditor.SelectedLayerIndex != 0 &&
                        layerIndices[0] != CompositionEditor.SelectedLayerIndex )
					{
                        // Both tags are cast with as, so a layer whose tag is not a
                        // CreativePictureInfo is passed to the controller as null.
                        CreativePictureInfo sourceImage = CompositionEditor.GetLayerTag(CompositionEditor.SelectedLayerIndex) as CreativePictureInfo;
                        CreativePictureInfo destinationImage = CompositionEditor.GetLayerTag(layerIndices[0]) as CreativePictureInfo;
                        MyController.SwapPicturesInPage(CurrentFaceIndex, sourceImage, destinationImage);
                        // The swap is applied by the controller, and the preview is redrawn later
                        // through BeginInvoke.
                        BeginInvoke(new MethodInvoker(this.RenderPreview));
                        string function = "FormGreetingCardComposition--WasLetGo(): MyController.CurrentLayer:" + MyController.CurrentLayer.ToString()
                            +"destinationPicture:"+ layerIndices[0].ToString()
                            +"Current Page:" + this.CurrentFaceIndex;
                        this._logger.LogInfo(function);  
					}
				}
				catch (Exception ex)
				{
					_logger.LogErr("FormGreetingCardComposition--WasLetGo(): Dropped on Preview Page" + ex + ex.StackTrace);
				}
			}

			// The drop point is reset and the drag window disposed whether or not a swap happened
			// or an exception was logged.
			_dropPosition = new Point(0, 0);
			if (null != _dragWindow)
			{
				_dragWindow.Dispose();
				_dragWindow = null;
			}
			
			if (warnUser)
			{
				string function = "FormMyGreetingComposition.MaxPicturesPerPageReached";
				string[] arg = new string[] { MyController.MaxPicturesPerPage.ToString() };
				this.ShowMessageBoxWarning(function, arg, this);
			}
		}

		public override bool QueueManagerButtonVisible
		{
			get { return false; }
		}

		public override bool QueueManagerButtonVisibleWhenIdle
		{
			get { return false; }
		}

		#endregion

		#region Private Utilities

		/// <summary>
		/// This is a special show messagebox function to handle messages that come from a background thread
		/// The controller can call this function as an override to show a message box.
		/// </summary>
		/// <param name="textKey"></param>
		/// <param name="owner"></param>
		protected void ShowMessageBoxWarning(string textKey, string[] messageArgs, System.Windows.Forms.Form owner)
		{
			// Prepare the dialog
			KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
			// The box has one OK button, and index 0 lets it close on its own after 30 seconds.
			messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
			messageBox.LabelDatabaseKeys = "Common.OK";
			messageBox.AutoDismissButtonIndex = 0;
			messageBox.AutoDismissSeconds = 30;
			// Without arguments the box looks up the message by key; with arguments the text is
			// first fetched from _media with the arguments substituted.
			if (messageArgs == null)
				messageBox.MessageDatabaseKey = textKey;
			else
                messageBox.MessageText = _media.GetTextStringSubst(textKey, messageArgs);

			messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
			messageBox.Owner = owner;

			messageBox.StartPosition = FormStartPosition.Manual;
			// The box is placed at a fixed point, and ShowDialog blocks until it is closed by the
			// user or by the timeout.
			messageBox.Location = new System.Drawing.Point(10, 121);
			// Display the dialog

			messageBox.ShowDialog();
		}

		/// <summary>
		/// This is a special show messagebox function to handle messages that come from a background thread
		/// The controller can call this function as an override to show a message box.
		/// </summary>
		/// <param name="textKey"></param>
		/// <param name="owner"></param>
		protected void ShowMessageBoxError(string textKey, System.Windows.Forms.Form owner)
		{
			// Prepare the dialog
			KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
			messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
			messageBox.LabelDatabaseKeys = "Common.OK";
			messageBox.AutoDismissButtonIndex = 0;
			messageBox.AutoDismissSeconds = 30;
			// This variant takes no arguments, so the key is always passed to the box for lookup.
			messageBox.MessageDatabaseKey = textKey;

			messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
			messageBox.Owner = owner;

			messageBox.StartPosition = FormStartPosition.Manual;
			messageBox.Location = new System.Drawing.Point(10, 121);
			// Display the dialog

			messageBox.ShowDialog();
		}



		/// <summary>
		/// For debugging
		/// </summary>
		/// <param name="editorIndex"></param>
		/// <param name="whatChanged"></param>
		/// <param name="val1"></param>
		/// <param name="val2"></param>
		/// <returns></returns>
		private string FormatEditorEvent(int editorIndex, ImaCompositionEditor.LayerChangeMode whatChanged, double val1, double val2)
		{
			// For example index 2, a ROI change and values 0.5 and 0.25 give "Index = 2, Event =
			// LayerContentRoiChanged, val1 = 0.5, val2 = 0.25".
			const string format = "Index = {0}, Event = {1}, val1 = {2}, val2 = {3}";
			var value = String.Format(format, editorIndex, whatChanged.ToString(), val1, val2);

			return value;
		}

		#endregion

        /// <summary>
        /// Event handler for the ImaCompositionEditor LayerChanged Event
        /// </summary>
        /// <param name="layerIndex"></param>
        /// <param name="tag"></param>
        /// <param name="whatChanged"></param>
        /// <param name="val1"></param>
        /// <param name="val2"></param>
        private void pagePreviewComposition_LayerChanged(int layerIndex, Object tag, ImaCompositionEditor.LayerChangeMode whatChanged, double val1, double val2)
        {
            // The event is queued first and then processing is attempted, so an event raised while
            // another is being handled waits in the queue.
            layerChangedQueue.Enqueue(new LayerChangedEvent(layerIndex, tag, whatChanged, val1, val2));
            ProcessNextLayerEvent();
        }

        private void ProcessNextLayerEvent()
        {
            // _guiUpdateInProgress blocks re-entry while ProcessLayerEvent runs; each call handles
            // only one event, so any others stay queued until a later call.
            if (!_guiUpdateInProgress && layerChangedQueue.Count > 0)
            {
                _guiUpdateInProgress = true;
                LayerChangedEvent eventInfo = layerChangedQueue.Dequeue();
                ProcessLayerEvent(eventInfo);
                _guiUpdateInProgress = false;
            }
        }
	} // end of FormGreetingCardComposition
} // end of namespace
