/*
 * Lets a user reshape and move an image inside a template by dragging its four corners, or the
 * image itself, over the 3D viewport that the base control draws. On load, or when the data
 * context changes, it builds one 3D model and matrix transform per TemplateData entry. It converts
 * each entry's corner coordinates into canvas points, kept in four lists indexed like
 * TemplateData, and shows corner handle images and an outline polygon for the active entry only.
 * Mouse handlers are attached only in edit mode; each drag step writes new corner values into
 * TemplateData, marks the view model dirty and recomputes the active model's matrix.
 * ShowEditGraphics and the mouse handlers index the corner lists by the active index, so
 * UpdatePoints must fill those lists first.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Shapes;
using System;
using System.Windows.Media.Imaging;
using System.Windows.Markup;
using System.Windows.Media.Converters;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;



namespace Velneto.PM.Views.Upsells
{
	/// <summary>
	/// Adds corner editing to the base template control. It uses inherited members such as
	/// viewport3D, templateImage, templateCanvas, model3DGeometriesGroup, _3DModels, _3DTransforms,
	/// _mesh and _template, which are not declared here.
	/// </summary>
	public class UpsellTemplateEditControl : UpsellTemplateControl
    {
        public UpsellTemplateEditControl()
        {
            _logger = new LoggingHelper("UpsellTemplateEditControl");
			// Everything else is wired from these two handlers; DataContextChanged is subscribed
			// only inside Loaded and removed in Unloaded.
			Loaded += UpsellTemplateEditControl_Loaded;
			Unloaded += UpsellTemplateEditControl_Unloaded;
        }

		#region Data Members

        /// <summary>
        /// Largest distance in pixels, checked on each axis separately, between a click and a
        /// corner for the click to grab that corner. A click 15 px right and 19 px below a corner
        /// grabs it; 20 px on either axis does not, because the test is strict.
        /// </summary>
        private const double MAX_CORNER_PIXEL_DIFF = 20;
        /// <summary>
        /// Width and height of each handle image. Handles are placed at the corner minus 25, half
        /// of this size, so each image is centred on its corner.
        /// </summary>
        private const double CORNER_IMAGE_SIZE = 50;

        /// <summary>
        /// Set on mouse down when a corner or the image was hit, and cleared on mouse up; MouseMove
        /// does nothing while it is false.
        /// </summary>
        private bool _isDragging = false;
        /// <summary>
        /// Last viewport position during a whole-image drag. Each move takes its offset from here
        /// and then resets it, so offsets are incremental.
        /// </summary>
        private System.Windows.Point _dragPositionPoint;
        /// <summary>
        /// TransformPoints value, cast to int, of the corner being dragged; -1 means the whole
        /// image or nothing is being dragged.
        /// </summary>
        private int _indexDragging = -1;
        /// <summary>
        /// Index of the TemplateData entry being shown and edited. It indexes the four corner
        /// lists, _3DModels and _3DTransforms alike.
        /// </summary>
        private int _activeTempDataIndex;


        /// <summary>
        /// Canvas-space corner positions (viewport point plus the viewport's Canvas.Left/Top), one
        /// entry per TemplateData entry in the same order. UpdatePoints fills them and ClearLists
        /// empties them.
        /// </summary>
        private List<System.Windows.Point> _lowerLeft = new List<System.Windows.Point>();
        private List<System.Windows.Point> _upperLeft = new List<System.Windows.Point>();
        private List<System.Windows.Point> _lowerRight = new List<System.Windows.Point>();
        private List<System.Windows.Point> _upperRight = new List<System.Windows.Point>();

        /// <summary>
        /// Handle images: upper-left and lower-right share one bitmap, lower-left and upper-right
        /// the other. They stay null until CreateEditGraphics runs and are set back to null on
        /// Unloaded.
        /// </summary>
        private Image _lowerLeftCornerImage;
        private Image _upperLeftCornerImage;
        private Image _lowerRightCornerImage;
        private Image _upperRightCornerImage;
        /// <summary>
        /// Outline of the active entry with points in the order lower-left, upper-left,
        /// upper-right, lower-right. UpdateDragPoint writes to indices 0 to 3 by that order, so
        /// ShowEditGraphics must keep it.
        /// </summary>
        private Polygon _editPolygon;

        private LoggingHelper _logger;

		#endregion

		#region Dependency Properties

		public bool IsEditMode
		{
			get { return (bool)GetValue(IsEditModeProperty); }
			set { SetValue(IsEditModeProperty, value); }
		}

		/// <summary>
		/// Defaults to true, so a new control starts in edit mode.
		/// </summary>
		public static readonly DependencyProperty IsEditModeProperty =
			DependencyProperty.Register("IsEditMode",
										typeof(bool),
										typeof(UpsellTemplateEditControl),
										new UIPropertyMetadata(true, new PropertyChangedCallback(IsEditModeChanged)));

		/// <summary>
		/// In edit mode the viewport is placed one z-level above the background image and made
		/// translucent, so the template shows through while editing. Out of edit mode it goes one
		/// level below at full opacity and every model is shown. For example, a background ZIndex
		/// of 5 gives the viewport 6 while editing and 4 otherwise.
		/// </summary>
		public static void IsEditModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			UpsellTemplateEditControl control = d as UpsellTemplateEditControl;
			if (control != null)
			{
                      int backgroundImageIndex = (int)control.templateImage.GetValue(Panel.ZIndexProperty);

				if (control.IsEditMode)
				{
					control.viewport3D.Opacity = control.EditModeOpacity;
                          control.viewport3D.SetValue(Panel.ZIndexProperty, backgroundImageIndex + 1);

					// Before load there are no models or handles yet, and the Loaded handler
					// applies edit mode itself.
					if (control.IsLoaded)
					{
						// hide the other data geometries and tie our edit handlers to the one (active) transform entry we care about
						control.model3DGeometriesGroup.Children = null;
						// If the active index is past the last model, the group stays empty
						// instead of throwing.
						if (control._3DModels.Count > control._activeTempDataIndex)
						{
							control.model3DGeometriesGroup.Children = new Model3DCollection(new Model3D[] { control._3DModels[control._activeTempDataIndex] });
						}

						// Removing first keeps the handlers from being attached twice, since
						// adding a handler that is already subscribed would make it run twice per
						// event.
						control.UnregisterMouseEvents();
						control.RegisterMouseEvents();

						control.ShowEditGraphics();
					}
				}
				else
				{
					control.model3DGeometriesGroup.Children = null;
					// Hands the whole _3DModels collection to the group, so every entry is drawn
					// at once outside edit mode.
					control.model3DGeometriesGroup.Children = control._3DModels;

					control.UnregisterMouseEvents();
					control.HideEditGraphics();

					control.viewport3D.Opacity = 1.0;
                    control.viewport3D.SetValue(Panel.ZIndexProperty, backgroundImageIndex - 1);
				}
			}
		}

		public double EditModeOpacity
		{
			get { return (double)GetValue(EditModeOpacityProperty); }
			set { SetValue(EditModeOpacityProperty, value); }
		}

		/// <summary>
		/// Defaults to 0.65, so the viewport is partly see-through while editing.
		/// </summary>
		public static readonly DependencyProperty EditModeOpacityProperty =
			DependencyProperty.Register("EditModeOpacity",
										typeof(double),
										typeof(UpsellTemplateEditControl),
										new UIPropertyMetadata(0.65, new PropertyChangedCallback(EditModeOpacityChanged)));

		/// <summary>
		/// Applies the new value straight to the viewport regardless of IsEditMode.
		/// </summary>
		public static void EditModeOpacityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			UpsellTemplateEditControl control = d as UpsellTemplateEditControl;
			if (control != null)
			{
				control.viewport3D.Opacity = control.EditModeOpacity;
			}
		}

		#endregion

		#region Properties

        /// <summary>
        /// Indicates which templatedata item is showing the viewport3d control
        /// </summary>
        public int ActiveTemplateDataIndex
        {
            get{return _activeTempDataIndex;}
            // Acts only on a real change. It hides the handles, shows just the chosen entry's
            // model, and in edit mode redraws the handles from the corner lists at the new index.
            // Those lists must therefore already hold an entry for that index.
            set{ 
                if (value != _activeTempDataIndex)
                {
                    _activeTempDataIndex = value;

                    HideEditGraphics();

                    //hide all the other items in the visual collection on the viewport3d control
                    model3DGeometriesGroup.Children = null;
                    if (this._3DModels.Count > _activeTempDataIndex)
                    {
                        model3DGeometriesGroup.Children = new Model3DCollection(new Model3D[] { this._3DModels[_activeTempDataIndex] });
                    }

                    if (this.IsEditMode)
                    {
                        ShowEditGraphics();
                    }
                }
            }
        }
		#endregion

		#region Event Handlers

		/// <summary>
		/// Builds everything on first display: it sets z-order, reads the view model, sizes the
		/// viewport, creates models and handles, and fills the corner lists in that order.
		/// </summary>
		private void UpsellTemplateEditControl_Loaded(object sender, RoutedEventArgs e)
        {
            // there is a problem the initial sizing of the DDU (or whatever) of one tile in the workflow
            // they fix themselves later because we have a change in actualsize
            this.templateCanvas.Width = this.ActualWidth;
            this.templateCanvas.Height = this.ActualHeight;

			// The viewport's z-order is set relative to the background image's current ZIndex.
			int backgroundImageIndex = (int)templateImage.GetValue(Panel.ZIndexProperty);

			if (IsEditMode)
			{
				viewport3D.Opacity = EditModeOpacity;
				viewport3D.SetValue(Panel.ZIndexProperty, backgroundImageIndex + 1);
			}

			// If the DataContext is not an UpsellTemplateViewModel, nothing more happens, and
			// DataContextChanged is not subscribed.
			_template = this.DataContext as UpsellTemplateViewModel;

			if (_template != null)
			{
                // Sizes the viewport from the displayed template image's aspect ratio. Returning
                // here also skips the DataContextChanged subscription below.
                if (!UpdateViewport(templateImage.ActualWidth / templateImage.ActualHeight))
                {
                    return;
                }

                if (_template.HasData && _template.HasRenderedImages)
                {

					// make sure these are empty before we start
                    _lowerLeft = new List<System.Windows.Point>();
					_lowerRight = new List<System.Windows.Point>();
					_upperLeft = new List<System.Windows.Point>();
					_upperRight = new List<System.Windows.Point>();


                	// Models and transforms come first, then the handle graphics, then the corner
                	// lists. ShowEditGraphics reads those lists, so UpdatePoints must run before
                	// it.
                	CreateViewportVisuals();
                	CreateEditGraphics();
					if (IsEditMode)
					{
						RegisterMouseEvents();
					}
                	UpdatePoints();
                	if (IsEditMode)
                	{
                		ShowEditGraphics();
                	}
                	else
                	{
                		HideEditGraphics();
                	}
				}

				this.DataContextChanged += UpsellTemplateEditControl_DataContextChanged;
			}
		}

		/// <summary>
		/// Hides the handles before setting their fields to null, because HideEditGraphics skips
		/// null fields and could not reach them afterwards.
		/// </summary>
		private void UpsellTemplateEditControl_Unloaded(object sender, RoutedEventArgs e)
		{
			DataContextChanged -= UpsellTemplateEditControl_DataContextChanged;
            _mesh = null;
			_template = null;
			ClearLists();
			HideEditGraphics();
			_lowerLeftCornerImage = null;
			_lowerRightCornerImage = null;
			_upperLeftCornerImage = null;
			_upperRightCornerImage = null;
			_editPolygon = null;
			UnregisterMouseEvents();
		}

        /// <summary>
        /// Rebuilds the models and corner lists for a new view model while the control is shown. It
        /// reuses the handle images made in Loaded instead of creating new ones.
        /// </summary>
        private void UpsellTemplateEditControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsLoaded)
            {
                // The old models and corner lists are dropped before the new context is read. If
                // any step below returns early, the control is left empty.
                this.model3DGeometriesGroup.Children = null;

                ClearLists();

                _template = this.DataContext as UpsellTemplateViewModel;
                if (_template != null)
                {
                    BitmapSource bitmap = null;
                    try
                    {
                        // The image file is loaded only to read its pixel size. Here the aspect
                        // ratio comes from the file, whereas Loaded takes it from the displayed
                        // image's actual size.
                        bitmap = new BitmapImage(new Uri(_template.ImageFile, UriKind.RelativeOrAbsolute));
                        if (bitmap == null)
                            return;
                    }
                    catch (Exception ex)
                    {
                        // A bad path or unreadable file is logged and the control stays empty.
                        _logger.LogErr("Error creating template bitmap: " + ex.Message);
                        return;
                    }

                    // For example, a 1600 x 1200 file gives a ratio of 1600 / 1200 ≈ 1.333.
                    if (!UpdateViewport((double)bitmap.PixelWidth / (double)bitmap.PixelHeight))
                    {
                        return;
                    }

                    // Clear out the previous graphics
                    bitmap = null;
                    // Resets the mouse handlers to match IsEditMode and hides the old handles
                    // before the new data is drawn.
                    UnregisterMouseEvents();
                    HideEditGraphics();
                    if (this.IsEditMode)
                    {
                        RegisterMouseEvents();
                    }

                    if (_template.HasData && _template.HasRenderedImages == true)
                    {
                        CreateViewportVisuals();
                        UpdatePoints();
						
						if (this.IsEditMode)
                        {
                            ShowEditGraphics();
                        }
                    }
                }
                else
                {
                    UnregisterMouseEvents();
                    HideEditGraphics();
                }
            }
        }

        /// <summary>
        /// Decides whether a press grabs a corner, grabs the image, or does nothing. A grabbed
        /// corner jumps straight to the pointer.
        /// </summary>
        private void UpsellTemplateEditControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs args)
        {
            System.Windows.Point viewportPosition = args.GetPosition(viewport3D);

            // The result is a mesh hit only when the click lands on the rendered image, so a
            // non-null model3D means the image itself was clicked.
            RayMeshGeometry3DHitTestResult result = VisualTreeHelper.HitTest(viewport3D, viewportPosition) as RayMeshGeometry3DHitTestResult;
            ModelVisual3D model3D = null;
            if (result != null)
            {
                model3D = result.VisualHit as ModelVisual3D;
            }

            // Corner lists hold canvas coordinates, so the viewport-relative click is shifted by
            // the viewport's Canvas.Left/Top before comparing. With a left of 40 and a click at X
            // 100, the canvas X is 140; a corner at 150 differs by 10 and is grabbed.
            double left = (double)viewport3D.GetValue(Canvas.LeftProperty);
            double top = (double)viewport3D.GetValue(Canvas.TopProperty);

            _indexDragging = -1;

            // Without a corner entry for the active index there is nothing to grab.
            if (_lowerLeft == null || _lowerLeft.Count <= _activeTempDataIndex)
            {
                return;
            }

            // Begin dragging one of the control points if we can
            if (Math.Abs(_lowerLeft[_activeTempDataIndex].X - (viewportPosition.X + left)) < MAX_CORNER_PIXEL_DIFF &&
                Math.Abs(_lowerLeft[_activeTempDataIndex].Y - (viewportPosition.Y + top)) < MAX_CORNER_PIXEL_DIFF)
            {
                _indexDragging = (int)TransformPoints.LowerLeft;
            }
            else if (Math.Abs(_upperLeft[_activeTempDataIndex].X - (viewportPosition.X + left)) < MAX_CORNER_PIXEL_DIFF &&
                     Math.Abs(_upperLeft[_activeTempDataIndex].Y - (viewportPosition.Y + top)) < MAX_CORNER_PIXEL_DIFF)
            {
                _indexDragging = (int)TransformPoints.UpperLeft;

            }
            else if (Math.Abs(_upperRight[_activeTempDataIndex].X - (viewportPosition.X + left)) < MAX_CORNER_PIXEL_DIFF &&
                     Math.Abs(_upperRight[_activeTempDataIndex].Y - (viewportPosition.Y + top)) < MAX_CORNER_PIXEL_DIFF)
            {
                _indexDragging = (int)TransformPoints.UpperRight;

            }
            else if (Math.Abs(_lowerRight[_activeTempDataIndex].X - (viewportPosition.X + left)) < MAX_CORNER_PIXEL_DIFF &&
                     Math.Abs(_lowerRight[_activeTempDataIndex].Y - (viewportPosition.Y + top)) < MAX_CORNER_PIXEL_DIFF)
            {
                _indexDragging = (int)TransformPoints.LowerRight;

            }

            // Moves the grabbed corner to the click position at once, then recomputes the active
            // model's matrix from the updated TemplateData.
            if (_template != null && _template.HasData && _indexDragging >= 0)
            {
                // Move a control point
                UpdateDragPoint(_template.TemplateData[_activeTempDataIndex], _indexDragging, viewportPosition);
                _template.IsDirty = true;
                _3DTransforms[_activeTempDataIndex].Matrix = CalculateNonAffineTransform(GetTransformPoints(_template.TemplateData[_activeTempDataIndex]));
            }

            // Begin dragging image if we are inside it
            if (_indexDragging < 0 &&
                model3D != null)
            {
                _dragPositionPoint = viewportPosition;
            }

            // Begin dragging either corner or image if applicable
            if (_indexDragging >= 0 || model3D != null)
            {
                _isDragging = true;
            }

            // Marked handled even when nothing was hit.
            args.Handled = true;
        }

        /// <summary>
        /// While a drag is active, either moves the grabbed corner to the pointer or shifts all
        /// four corners by the pointer's movement since the last event.
        /// </summary>
        private void UpsellTemplateEditControl_MouseMove(object sender, MouseEventArgs args)
        {
            if (_isDragging == false)
            {
                return;
            }

            System.Windows.Point viewportPosition = args.GetPosition(viewport3D);

            if (_template != null && _template.HasData)
            {
                if (_indexDragging >= 0)
                {
                    // move the control point
                    UpdateDragPoint(_template.TemplateData[_activeTempDataIndex], _indexDragging, viewportPosition);
                    _template.IsDirty = true;
                    _3DTransforms[_activeTempDataIndex].Matrix = CalculateNonAffineTransform(GetTransformPoints(_template.TemplateData[_activeTempDataIndex]));
                }
                else
                {
                    double xOffset = viewportPosition.X - _dragPositionPoint.X;
                    double yOffset = viewportPosition.Y - _dragPositionPoint.Y;

                    // Corner lists are in canvas space, but UpdateDragPoint expects viewport
                    // coordinates and adds left/top back. A corner at canvas (140, 90), with left
                    // 40, top 10 and an offset of (5, -3), is passed as (105, 77) and stored as
                    // (145, 87).
                    double left = (double)viewport3D.GetValue(Canvas.LeftProperty);
                    double top = (double)viewport3D.GetValue(Canvas.TopProperty);

                    // move the entire image
                    UpdateDragPoint(_template.TemplateData[_activeTempDataIndex],
                        (int)TransformPoints.LowerLeft,
                        new System.Windows.Point(_lowerLeft[_activeTempDataIndex].X + xOffset - left,
                        _lowerLeft[_activeTempDataIndex].Y + yOffset - top));

                    UpdateDragPoint(_template.TemplateData[_activeTempDataIndex],
                        (int)TransformPoints.UpperLeft,
                        new System.Windows.Point(_upperLeft[_activeTempDataIndex].X + xOffset - left,
                        _upperLeft[_activeTempDataIndex].Y + yOffset - top));

                    UpdateDragPoint(_template.TemplateData[_activeTempDataIndex],
                        (int)TransformPoints.LowerRight,
                        new System.Windows.Point(_lowerRight[_activeTempDataIndex].X + xOffset - left,
                        _lowerRight[_activeTempDataIndex].Y + yOffset - top));

                    UpdateDragPoint(_template.TemplateData[_activeTempDataIndex],
                        (int)TransformPoints.UpperRight,
                        new System.Windows.Point(_upperRight[_activeTempDataIndex].X + xOffset - left,
                        _upperRight[_activeTempDataIndex].Y + yOffset - top));

                    _template.IsDirty = true;
                    _3DTransforms[_activeTempDataIndex].Matrix = CalculateNonAffineTransform(GetTransformPoints(_template.TemplateData[_activeTempDataIndex]));

                    // Moves the anchor so the next move measures only its own step.
                    _dragPositionPoint = viewportPosition;
                }
            }

            args.Handled = true;
        }

        /// <summary>
        /// Ends a corner or image drag. A release with no drag in progress is left unhandled.
        /// </summary>
        private void UpsellTemplateEditControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs args)
        {
            if (_isDragging)
            {
                _isDragging = false;
                args.Handled = true;
                _indexDragging = -1;
            }
        }

        #endregion

        #region Non Dependency Properties

        /// <summary>
        /// Callers always call UnregisterMouseEvents first, so each handler is attached at most
        /// once.
        /// </summary>
        private void RegisterMouseEvents()
        {
            MouseLeftButtonDown += UpsellTemplateEditControl_MouseLeftButtonDown;
            MouseMove += UpsellTemplateEditControl_MouseMove;
            MouseLeftButtonUp +=UpsellTemplateEditControl_MouseLeftButtonUp;
        }

        private void UnregisterMouseEvents()
        {
            MouseLeftButtonDown -= UpsellTemplateEditControl_MouseLeftButtonDown;
            MouseMove -= UpsellTemplateEditControl_MouseMove;
            MouseLeftButtonUp -= UpsellTemplateEditControl_MouseLeftButtonUp;
        }

		/// <summary>
		/// Creates one model and transform per TemplateData entry through SetupGeometry. This keeps
		/// _3DModels and _3DTransforms in the same order as TemplateData, which the mouse handlers
		/// rely on.
		/// </summary>
		private void CreateViewportVisuals()
        {
            for (int i = 0; i < _template.TemplateData.Count; i++)
            {
                // Create geometry to render the data from the renderedimage coordinates
                int renderedImageIndex = 0;
                // With fewer rendered images than entries, the extra entries reuse the last image;
                // three entries with two images give entry 2 image 1.
                if (i > _template.RenderedImages.Count - 1)
                {
                    renderedImageIndex = _template.RenderedImages.Count - 1;
                }
                else
                {
                    renderedImageIndex = i;
                }

                // The aspect ratio includes margins. Width 300 plus margins 10 and 10 gives 320,
                // and height 200 plus 10 and 10 gives 220, so the ratio is about 1.4545.
                double templateHeight = _template.TemplateData[i].Height + _template.MarginBottom + _template.MarginTop;
                double templateWidth = _template.TemplateData[i].Width + _template.MarginLeft + _template.MarginRight;

                double templateAspectRatio = 1;

                // A zero or negative size falls back to a square ratio of 1.
                if (templateWidth > 0 && templateHeight > 0)
                {
                    templateAspectRatio = templateWidth / templateHeight;
                }

                // Only entries still in their initial state are reset and cropped, so earlier
                // corner edits are kept.
                if (_template.TemplateData[i].IsInitial())
                {
                    _template.TemplateData[i].Initialize();
                    // adjust for the fact that the rendered image coordinates are initialized for aspect ratio = 1
                    if (templateAspectRatio <= 1)
                    {
                        // For a ratio of 0.5 the offset is (1 - 0.5) / 2 = 0.25. Both left X
                        // values rise by 0.25 and both right X values fall by 0.25, so the
                        // horizontal span narrows by 0.5.
                        double cropOffset = (1 - templateAspectRatio) / 2;

                        _template.TemplateData[i].XLowerLeft += cropOffset;
                        _template.TemplateData[i].XUpperLeft += cropOffset;
                        _template.TemplateData[i].XLowerRight -= cropOffset;
                        _template.TemplateData[i].XUpperRight -= cropOffset;
                    }
                    else
                    {
                        // For a ratio of 2 the offset is (1 - 1/2) / 2 = 0.25. The lower Y values
                        // rise and the upper Y values fall, so the vertical span narrows by 0.5.
                        double cropOffset = (1 - 1 / templateAspectRatio) / 2;

                        _template.TemplateData[i].YLowerLeft += cropOffset;
                        _template.TemplateData[i].YUpperLeft -= cropOffset;
                        _template.TemplateData[i].YLowerRight += cropOffset;
                        _template.TemplateData[i].YUpperRight -= cropOffset;
                    }
                }

                ImageBrush originalImage = GetImageBrush(_template.RenderedImages[renderedImageIndex], templateAspectRatio, _template.ApplyDefaultCrop);
                if (originalImage != null)
                {
                    // When we are in edit mode (this object), always use the original image we have saved so
                    // we can reedit the tile. Once the user finishes, the EditControlModel's FinishEdit() routine should 
                    // be called which handles creating a new rendered image based on the new cropping.
                    SetupGeometry(_template.TemplateData[i], originalImage);
                }
            }
            // Only the active entry's model is put into the group.
            if (_3DModels.Count > _activeTempDataIndex)
            {
                model3DGeometriesGroup.Children = new Model3DCollection(new Model3D[] { _3DModels[_activeTempDataIndex] });
            }

        }

		/// <summary>
		/// Takes a point in viewport coordinates. It stores the canvas-space point in the corner
		/// list, handle and polygon, and the converted transform point in TemplateData. A move is
		/// accepted only if the corner stays on its side of its two neighbours, with canvas Y
		/// growing downwards; otherwise nothing changes.
		/// </summary>
		private void UpdateDragPoint(TemplateData data, int index, System.Windows.Point viewportPoint)
		{
            if (data == null)
            {
                return;
            }

            double left = (double)viewport3D.GetValue(Canvas.LeftProperty);
            double top = (double)viewport3D.GetValue(Canvas.TopProperty);

            // Update screen point
            System.Windows.Point newPoint = new System.Windows.Point(viewportPoint.X + left, viewportPoint.Y + top);

            // Convert to transform point
            System.Windows.Point transformPoint = ConvertScreenToTransform(viewportPoint);

			switch ((TransformPoints) index)
            {
                case TransformPoints.UpperLeft:
                    // Upper-left must stay left of upper-right and above lower-left.
                    if (newPoint.X < _upperRight[_activeTempDataIndex].X && newPoint.Y < _lowerLeft[_activeTempDataIndex].Y)
                    {
                        data.XUpperLeft = transformPoint.X;
                        data.YUpperLeft = transformPoint.Y;
                        _upperLeft[_activeTempDataIndex] = newPoint;
                        if (_upperLeftCornerImage != null)
                        {
                            _upperLeftCornerImage.SetValue(Canvas.LeftProperty, _upperLeft[_activeTempDataIndex].X - 25);
                            _upperLeftCornerImage.SetValue(Canvas.TopProperty, _upperLeft[_activeTempDataIndex].Y - 25);
                        }

                        if (_editPolygon != null)
                        {
                            _editPolygon.Points[1] = newPoint;
                        }
                    }
                    break;
                case TransformPoints.LowerRight:
                    // Lower-right must stay right of lower-left and below upper-right.
                    if (newPoint.X > _lowerLeft[_activeTempDataIndex].X && newPoint.Y > _upperRight[_activeTempDataIndex].Y)
                    {
                        data.XLowerRight = transformPoint.X;
                        data.YLowerRight = transformPoint.Y;
                        _lowerRight[_activeTempDataIndex] = newPoint;
                        if (_lowerRightCornerImage != null)
                        {
                            _lowerRightCornerImage.SetValue(Canvas.LeftProperty, _lowerRight[_activeTempDataIndex].X - 25);
                            _lowerRightCornerImage.SetValue(Canvas.TopProperty, _lowerRight[_activeTempDataIndex].Y - 25);
                        }

                        if (_editPolygon != null)
                        {
                            _editPolygon.Points[3] = newPoint;
                        }
                    }
                    break;
                case TransformPoints.UpperRight:
                    // Upper-right must stay right of upper-left and above lower-right.
                    if (newPoint.X > _upperLeft[_activeTempDataIndex].X && newPoint.Y < _lowerRight[_activeTempDataIndex].Y)
                    {
                        data.XUpperRight = transformPoint.X;
                        data.YUpperRight = transformPoint.Y;
                        _upperRight[_activeTempDataIndex] = newPoint;
                        if (_upperRightCornerImage != null)
                        {
                            _upperRightCornerImage.SetValue(Canvas.LeftProperty, _upperRight[_activeTempDataIndex].X - 25);
                            _upperRightCornerImage.SetValue(Canvas.TopProperty, _upperRight[_activeTempDataIndex].Y - 25);
                        }

                        if (_editPolygon != null)
                        {
                            _editPolygon.Points[2] = newPoint;
                        }
                    }
                    break;
                case TransformPoints.LowerLeft:
                // Any index that is not a named corner is treated as lower-left.
                default:
                    if (newPoint.X < _lowerRight[_activeTempDataIndex].X && newPoint.Y > _upperLeft[_activeTempDataIndex].Y)
                    {
                        data.XLowerLeft = transformPoint.X;
                        data.YLowerLeft = transformPoint.Y;
                        _lowerLeft[_activeTempDataIndex] = newPoint;
                        if (_lowerLeftCornerImage != null)
                        {
                            _lowerLeftCornerImage.SetValue(Canvas.LeftProperty, _lowerLeft[_activeTempDataIndex].X - 25);
                            _lowerLeftCornerImage.SetValue(Canvas.TopProperty, _lowerLeft[_activeTempDataIndex].Y - 25);
                        }

                        if (_editPolygon != null)
                        {
                            _editPolygon.Points[0] = newPoint;
                        }
                    }
                    break;
            }
        }

		/// <summary>
		/// Appends one canvas point per corner for each TemplateData entry. It adds instead of
		/// replacing, so the lists must be cleared first, or stale entries would shift every index.
		/// </summary>
		private void UpdatePoints()
		{
			if (_template != null && _template.HasData)
			{
                for (int i = 0; i < _template.TemplateData.Count; i++)
                {
                    _lowerLeft.Add(ConvertTransformToScreen(new System.Windows.Point(_template.TemplateData[i].XLowerLeft, _template.TemplateData[i].YLowerLeft)));
                    _upperLeft.Add(ConvertTransformToScreen(new System.Windows.Point(_template.TemplateData[i].XUpperLeft, _template.TemplateData[i].YUpperLeft)));
                    _lowerRight.Add(ConvertTransformToScreen(new System.Windows.Point(_template.TemplateData[i].XLowerRight, _template.TemplateData[i].YLowerRight)));
                    _upperRight.Add(ConvertTransformToScreen(new System.Windows.Point(_template.TemplateData[i].XUpperRight, _template.TemplateData[i].YUpperRight)));
                }
			}
		}

        /// <summary>
        /// Each corner bitmap is looked up by key, frozen, and shared by two handle images. If a
        /// path is empty, those two handles stay null, and ShowEditGraphics and HideEditGraphics
        /// skip them. The polygon is always created.
        /// </summary>
        private void CreateEditGraphics()
        {
            string cornerArrow1 = MediaSupport.Instance.GetBitmapPath("Edit.CropEditorCornerArrow1");
            string cornerArrow2 = MediaSupport.Instance.GetBitmapPath("Edit.CropEditorCornerArrow2");

            if (String.IsNullOrEmpty(cornerArrow1) == false)
            {
                // The single-argument Uri constructor requires an absolute path.
                BitmapImage bitmap = new BitmapImage(new Uri(cornerArrow1));
                if (bitmap != null)
                {
                    if(bitmap.CanFreeze) bitmap.Freeze();
                    _upperLeftCornerImage = new Image();
                    _upperLeftCornerImage.Width = CORNER_IMAGE_SIZE;
                    _upperLeftCornerImage.Height = CORNER_IMAGE_SIZE;
                    _upperLeftCornerImage.Source = bitmap;
                    // Handles sit at z-level 101, above the polygon at 100, so they stay
                    // clickable-looking on top of the outline.
                    _upperLeftCornerImage.SetValue(Panel.ZIndexProperty, 101);
                    this.templateCanvas.Children.Add(_upperLeftCornerImage);

                    _lowerRightCornerImage = new Image();
                    _lowerRightCornerImage.Width = CORNER_IMAGE_SIZE;
                    _lowerRightCornerImage.Height = CORNER_IMAGE_SIZE;
                    _lowerRightCornerImage.Source = bitmap;
                    _lowerRightCornerImage.SetValue(Panel.ZIndexProperty, 101);
                    this.templateCanvas.Children.Add(_lowerRightCornerImage);
                }
                else
                {
                    _logger.LogErr("Could not create Edit.CropEditorCornerArrow1");
                }
            }

            if (String.IsNullOrEmpty(cornerArrow2) == false)
            {
                BitmapImage bitmap = new BitmapImage(new Uri(cornerArrow2));
                if (bitmap != null)
                {
                    if (bitmap.CanFreeze) bitmap.Freeze();

                    _lowerLeftCornerImage = new Image();
                    _lowerLeftCornerImage.Width = CORNER_IMAGE_SIZE;
                    _lowerLeftCornerImage.Height = CORNER_IMAGE_SIZE;
                    _lowerLeftCornerImage.Source = bitmap;
                    _lowerLeftCornerImage.SetValue(Panel.ZIndexProperty, 101);
                    this.templateCanvas.Children.Add(_lowerLeftCornerImage);

                    _upperRightCornerImage = new Image();
                    _upperRightCornerImage.Width = CORNER_IMAGE_SIZE;
                    _upperRightCornerImage.Height = CORNER_IMAGE_SIZE;
                    _upperRightCornerImage.Source = bitmap;
                    _upperRightCornerImage.SetValue(Panel.ZIndexProperty, 101);
                    this.templateCanvas.Children.Add(_upperRightCornerImage);
                }
                else
                {
                    _logger.LogErr("Could not create Edit.CropEditorCornerArrow2");
                }
            }

            _editPolygon = new Polygon();
            _editPolygon.StrokeThickness = 2;
            _editPolygon.Stroke = (SolidColorBrush)new BrushConverter().ConvertFrom("#00aef0");
            _editPolygon.SetValue(Panel.ZIndexProperty,100);
            this.templateCanvas.Children.Add(_editPolygon);
        }

		/// <summary>
		/// Centres each handle on its corner, at corner minus half of CORNER_IMAGE_SIZE, and
		/// rebuilds the polygon from the corner lists. The lists must hold an entry at the active
		/// index.
		/// </summary>
		private void ShowEditGraphics()
        {
            if (_upperLeftCornerImage != null)
            {
                _upperLeftCornerImage.SetValue(Canvas.LeftProperty, _upperLeft[_activeTempDataIndex].X - 25);
                _upperLeftCornerImage.SetValue(Canvas.TopProperty, _upperLeft[_activeTempDataIndex].Y - 25);
                _upperLeftCornerImage.Visibility = Visibility.Visible;
            }

            if (_lowerLeftCornerImage != null)
            {
                _lowerLeftCornerImage.SetValue(Canvas.LeftProperty, _lowerLeft[_activeTempDataIndex].X - 25);
                _lowerLeftCornerImage.SetValue(Canvas.TopProperty, _lowerLeft[_activeTempDataIndex].Y -25);
                _lowerLeftCornerImage.Visibility = Visibility.Visible;
            }

            if (_upperRightCornerImage != null)
            {
                _upperRightCornerImage.SetValue(Canvas.LeftProperty, _upperRight[_activeTempDataIndex].X - 25);
                _upperRightCornerImage.SetValue(Canvas.TopProperty, _upperRight[_activeTempDataIndex].Y - 25);
                _upperRightCornerImage.Visibility = Visibility.Visible;
            }

            if (_lowerRightCornerImage != null)
            {
                _lowerRightCornerImage.SetValue(Canvas.LeftProperty, _lowerRight[_activeTempDataIndex].X - 25);
                _lowerRightCornerImage.SetValue(Canvas.TopProperty, _lowerRight[_activeTempDataIndex].Y - 25);
                _lowerRightCornerImage.Visibility = Visibility.Visible;
            }

            if (_editPolygon != null)
            {
                // Cleared and refilled in lower-left, upper-left, upper-right, lower-right order,
                // the order UpdateDragPoint's point indices assume.
                _editPolygon.Points.Clear();
                _editPolygon.Points.Add(new System.Windows.Point(_lowerLeft[_activeTempDataIndex].X, _lowerLeft[_activeTempDataIndex].Y));
                _editPolygon.Points.Add(new System.Windows.Point(_upperLeft[_activeTempDataIndex].X, _upperLeft[_activeTempDataIndex].Y));
                _editPolygon.Points.Add(new System.Windows.Point(_upperRight[_activeTempDataIndex].X, _upperRight[_activeTempDataIndex].Y));
                _editPolygon.Points.Add(new System.Windows.Point(_lowerRight[_activeTempDataIndex].X, _lowerRight[_activeTempDataIndex].Y));
                _editPolygon.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Hidden keeps the elements in layout. The null checks let this run before
        /// CreateEditGraphics or after Unloaded.
        /// </summary>
        private void HideEditGraphics()
        {
            if (_upperLeftCornerImage != null)
	{
                _upperLeftCornerImage.Visibility = Visibility.Hidden;
	}

            if (_lowerLeftCornerImage != null)
	{
                _lowerLeftCornerImage.Visibility = Visibility.Hidden;
	}

            if (_upperRightCornerImage != null)
	{
                _upperRightCornerImage.Visibility = Visibility.Hidden;
	}

            if (_lowerRightCornerImage != null)
	{
                _lowerRightCornerImage.Visibility = Visibility.Hidden;
	}

            if (_editPolygon != null)
	{
                _editPolygon.Visibility = Visibility.Hidden;
	}
        }

        /// <summary>
        /// All models share _mesh and differ only in material and transform. The transform is kept
        /// in _3DTransforms so the mouse handlers can replace its Matrix without rebuilding the
        /// model. If GetTransformPoints gives null, the transform keeps the identity matrix.
        /// </summary>
        private void SetupGeometry(TemplateData templateData, ImageBrush brush)
		{
			DiffuseMaterial material = new DiffuseMaterial(brush);
			if (material.CanFreeze) material.Freeze();

			// Set up the transform which we will later modify
			MatrixTransform3D transform = new MatrixTransform3D();

			List<System.Windows.Point> transformPoints = GetTransformPoints(templateData);
			if (transformPoints != null)
			{
                transform.Matrix = CalculateNonAffineTransform(transformPoints);
			}

			// Create the 3d geometry
			GeometryModel3D model3D = new GeometryModel3D(_mesh, material);
			model3D.Transform = transform;

			_3DTransforms.Add(transform);
			_3DModels.Add(model3D);
		}

        /// <summary>
        /// Clears the base lists and then the four corner lists, so UpdatePoints can refill
        /// everything with matching indices.
        /// </summary>
        protected override void ClearLists()
        {
            base.ClearLists();

            if (_lowerLeft != null)
			{
				_lowerLeft.Clear();
			}

			if (_lowerRight != null)
			{
				_lowerRight.Clear();
			}

			if (_upperLeft != null)
			{
				_upperLeft.Clear();
			}

			if (_upperRight != null)
			{
				_upperRight.Clear();
			}


        }

        #endregion
    }
}
