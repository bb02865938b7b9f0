/*
 * Handles layer-change events from the composition editor for a social print product. Drag,
 * resize, rotate, pan, delete and active-hole values are applied to the edited layered object, the
 * text and picture controls are switched to match, and the layered composite is then written back
 * into the editor under _renderLock. KioskViewActivated resets the form's state, shows a
 * please-wait dialog, rewires the controller events and starts a 100 ms timer. Controller
 * callbacks return early while _formActive is false and move themselves onto the UI thread before
 * touching controls. CreativesLoaded fills in the layout thumbnails and then queues RenderPreview,
 * which asks the controller for a preview with or without the active hole.
 */
namespace Velneto.PM.Views.ImageEdit{
 using System;
 using System.Collections.Generic;
 using System.Diagnostics;
 using System.Drawing;
 using System.Drawing.Drawing2D;
 using System.Drawing.Imaging;
 using System.IO;
 using System.Threading;
 using System.Windows.Forms;

 using Microsoft.ApplicationBlocks;

 using Microsoft.ApplicationBlocks.UIProcess;


 using Velneto.PM.AppObjects;
 using Velneto.PM.CommonForms;
 using Velneto.PM.GUIComponents;
 using Velneto.PM.MIKEObjects;
 using Velneto.PM.Views.Keyboards;
 using Velneto.PM.Views.Preview;

 using Velneto.RetailPlatform.BusinessObjects;
 using Velneto.RetailPlatform.Config;
 using Velneto.RetailPlatform.ContentServiceClient;
 using Velneto.RetailPlatform.Gui.WinForm;
 using Velneto.RetailPlatform.Imaging.Common;
 using Velneto.RetailPlatform.GreetingCard;
 using Velneto.RetailPlatform.Imaging.EditHelpers;
 using Velneto.RetailPlatform.Imaging.ImageObjects;
 using Velneto.RetailPlatform.Imaging.Transforms;
 using Velneto.RetailPlatform.Logging;
 using Velneto.RetailPlatform.Media;

 using Velneto.RetailPlatform.LayeredCompositeUtilities;

 using Velneto.RetailPlatform.ShoppingCart;

 using Velneto.RetailPlatform.ShoppingCart.Conversion;

 using Velneto.RetailPlatform.SpecialtyProduct.Common;


 /// <summary>
 /// Social Print composition view: its preview (the composition editor's layer changes, the creatives and layouts loaded, the rendering).
 /// </summary>
 public partial class FormSocialPrintCompositionXL : KpkFormBaseXL, IKioskViewTransition, IKioskActionSettings, IEditPicturePanel, IDragWindowTarget, IProvideScrollingControls, IProvideIRenderables4, IProvideIRenderables3, IProvideIRenderables2, IProvideIRenderables, IChangeBackgroundPanel, ITextEditPanel, IProvideFontNameList
 {
  /// <summary>
  /// val1 and val2 mean different things for each mode: the new X and Y for LayerMoved, the angle
  /// for LayerRotated, the scale for LayerResized, and the new and previous hole for
  /// ActiveHoleChanged. Only background-image and text layers are handled, so other layer types
  /// skip both the switch and the composite sync. Any exception abandons an open editor edit and is
  /// logged.
  /// </summary>
  private void previewComposition_LayerChanged(int layerIndex, object tag, ImaCompositionEditor.LayerChangeMode whatChanged, double val1, double val2)
  {
   // tag must be an IEditableLayer. This cast sits outside the try block, so any other tag throws
   // to the caller instead of being logged.
   this.LayeredObject = (IEditableLayer)tag;

   try
   {
    if (this.LayeredObject is ILayeredBackgroundImage || this.LayeredObject is ILayeredText)
    {
     switch (whatChanged)
     {
      case ImaCompositionEditor.LayerChangeMode.LayerSelected:
       //Handle Background Drag
       if (isMouseDown)
       {
        // Selecting a layer ends any background drag in progress: the drag window is disposed and
        // nulled, and doNotDrag is cleared, so the next mouse-down can start a new drag.
        isMouseDown = false;
        if (_dragWindow != null)
        {
         doNotDrag = false;
         _dragWindow.Dispose();
         _dragWindow = null;

        }
       }

       MyController.CurrentLayer = layerIndex;

       // For text layers, the colour, font and justification are copied into the controller so the
       // text panels open showing the selected layer's values.
       if (this.LayeredObject is ILayeredText)
       {
        MyController.CurrentColor = ((this.LayeredObject as ILayeredText)).TextColor;
        MyController.CurrentFont = ((this.LayeredObject as ILayeredText)).TextFontName;
        MyController.Justification2 = (this.LayeredObject as ILayeredText).TextJustification;
       }
       UpdateControls(whatChanged);
       break;
      case ImaCompositionEditor.LayerChangeMode.LayerDeleted:
       // This is to guard again delete for the background layer. Layer index of zero means it's background layer.
       if (layerIndex != 0)
       {
        if (this.LayeredObject is ILayeredText)
        {
         // The page node is found through the layer's ClientObj and removed from the
         // CreativePageInfo kept in the editor's Tag, so the page no longer carries the deleted
         // text.
         ILayeredObject layTextToRemove = (ILayeredObject)tag;
         MGCHelper.NodeInfo nodePagView = layTextToRemove.ClientObj as MGCHelper.NodeInfo;
         ((CreativePageInfo)this.previewComposition.Tag)._nodes.Remove(nodePagView);

         // The composite's object list does not include background or floating image layers, so
         // the count of those layers is subtracted from the editor index. For example, with editor
         // layers [background, floating image, text A, text B], deleting text B at index 3 counts
         // 2 image layers and removes composite object 1.
         int backgroundLayerIndex = 0;
         for (int index = 0; index < this.previewComposition.LayerCount; index++)
         {
          IEditableLayer layer = (IEditableLayer)previewComposition.GetLayerTag(index);
          if (layer is ILayeredBackgroundImage || layer is FloatingImageLayer)
           backgroundLayerIndex++;
         }


         LayeredComposite.RemoveLayeredObject(layerIndex - backgroundLayerIndex);
        }
        UpdateControls(whatChanged);
        // -1 tells the controller that no layer is selected after the deletion.
        MyController.CurrentLayer = -1;
        // Causes exception due to missing images when rendered and LayeredObject.Render() called, so call it on invoke when all the images have been properly deleted.
        this.BeginInvoke((MethodInvoker)this.RenderPreview);
       }
       break;
      case ImaCompositionEditor.LayerChangeMode.LayerMoved:
       LayeredObject.XLocation = val1;
       LayeredObject.YLocation = val2;

       UpdateControls(whatChanged);

       break;
      case ImaCompositionEditor.LayerChangeMode.LayerRotated:
       this.LayeredObject.RotationAngle = val1;
       break;
      case ImaCompositionEditor.LayerChangeMode.LayerResized:

       // The resize factor is stored before the text image is rebuilt, so GetImageForEditor
       // renders at the new scale.
       this.LayeredObject.ScaleFactor = val1;

       //THIS LOOKS LIKE A HACK BUT IT IS TO FIX resizing for text objects properly
       if (this.LayeredObject is ILayeredText)
       {
        Image img = this.LayeredObject.GetImageForEditor(this.previewComposition.LongSideSize);

        ILayeredText text = this.LayeredObject as ILayeredText;
        // The rebuilt text image is placed by justification value. Value 3 uses SetLayerImage's
        // default anchor, 1 anchors top-centre and 2 anchors top-right. Any other value leaves the
        // old layer image in place.
        if (text.TextJustification.Value == 3)
         previewComposition.SetLayerImage(layerIndex, img, true);
        else
        {
         if (text.TextJustification.Value == 1)
          previewComposition.SetLayerImage(layerIndex, img, true, ImaCompositionEditor.LayerAnchorPoint.TopCenter);
         else
         {
          if (text.TextJustification.Value == 2)
           previewComposition.SetLayerImage(layerIndex, img, true, ImaCompositionEditor.LayerAnchorPoint.TopRight);
         }
        }

       }
       break;


      case ImaCompositionEditor.LayerChangeMode.LayerImageChanged:
      case ImaCompositionEditor.LayerChangeMode.LayerContentPanned:
       // Image changes and content panning both copy the editor's current region of interest into
       // the layered object, so the crop survives the later composite sync.
       LayeredObject.Roi = new Roi(this.previewComposition.GetLayerRoi(layerIndex));

       if (_editPicturePanel != null)
       {
        _editPicturePanel.UpdateButtons();
       }

       break;

      case ImaCompositionEditor.LayerChangeMode.LayerFromPhotoReplaced:
      case ImaCompositionEditor.LayerChangeMode.LayerFromSinglePhotoReplaced:

       //The photo is replaced at the front in the same entry
       if (Editor is ProductInfo)
       {
        // GetLayerContentRoi fills actualIndex with the position of the photo inside the
        // ProductInfo, which can differ from the editor's layer index.
        int actualIndex = 0;
        Roi r = new Roi(this.previewComposition.GetLayerContentRoi(layerIndex, ref actualIndex));
        // An all-zero region is logged and skipped, so the stored RegionOfInterest of the photo is
        // not overwritten. The break still reaches the composite sync below.
        if ((r.XLoc == 0) && (r.YLoc == 0) && (r.Height == 0) && (r.Width == 0))
        {
         this._logger.LogErr("Error in pagePreviewComposition_LayerChanged: GetLayerContentRoi() returned all RegionOfInterest of 0,0,0,0");
         break;
        }
        ((IImageDataSupplier)(Editor as ProductInfo)[actualIndex]).RegionOfInterest = r;


        if (_editPicturePanel != null)
        {
         _editPicturePanel.UpdateButtons();
        }
       }
       break;
      case ImaCompositionEditor.LayerChangeMode.ActiveHoleChanged:
       previewComposition.SuspendVisualSynchronization();

       if ((_textOptionsPanel != null) && _textOptionsPanel.Visible)
       {
        UpdateTextPanelButtons();
       }

       // val1 is the newly active hole and val2 the previous one. CurrentLayer is reset to 0 and
       // highlights are allowed again.
       MyController.ActiveImageHole = (int)val1;
       MyController.PreviousActiveImageHole = (int)val2;
       MyController.CurrentLayer = 0;
       this.noHighlights = false;
       // An empty hole, or a hole equal to the previous one, gets a full queued RenderPreview.
       // Otherwise the controller is asked directly for a preview that marks the new active hole.
       if (MyController.ActiveImageHoleEmpty)
       {
        this.BeginInvoke((MethodInvoker)this.RenderPreview);
       }
       else
       {
        if (MyController.ActiveImageHole == (int)val2)
         this.BeginInvoke((MethodInvoker)this.RenderPreview);
        else
        {
         MyController.GetPreviewWithActiveHole();
        }
       }
       break;
     }

     //To move again I need this sync here as there are no more syncs for the texts. 
     bool locked = false;
     // locked is only set to true once Monitor.Enter has actually taken the lock, so the finally
     // block releases _renderLock only when this thread holds it.
     try
     {
      Monitor.Enter(_renderLock, ref locked);
      {
       // Opening the LayeredComposite edit, assigning the current composite and committing with
       // EndEdit(true) stores every change from the switch in the editor. This happens after each
       // handled mode.
       LayeredCompositeHelper helper = Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
       helper.LayeredComposite = LayeredComposite;
       Editor.EndEdit(true);
      }
     }
     finally
     {
      if (locked)
      {
       Monitor.Exit(_renderLock);
      }
     }
    }
   }
   catch (Exception ex)
   {
    // If the exception happened while an edit was open (CurrentEdit is non-empty), EndEdit(false)
    // discards it so the editor is not left mid-edit.
    if (Editor != null && Editor.CurrentEdit != null && Editor.CurrentEdit.Length > 0)
    {
     Editor.EndEdit(false);
    }
    _logger.LogErr("Exception thrown in pagePreviewComposition_LayerChanged {0}", ex.ToString());
   }
  }

  /// <summary>
  /// Does nothing when no layer object is set or the editor has no layers. Otherwise text layers go
  /// to the text controls and background or floating image layers go to the picture controls.
  /// </summary>
  private void UpdateControls(ImaCompositionEditor.LayerChangeMode whatChanged)
  {
   if ((LayeredObject == null) || this.previewComposition.LayerCount == 0)
   {
    return;
   }

   if (LayeredObject is ILayeredText)
   {
    UpdateTextControls(whatChanged);
    return;
   }

   if (LayeredObject is ILayeredBackgroundImage || LayeredObject is FloatingImageLayer)
   {
    UpdatePictureControls(whatChanged);
    return;
   }
  }

  private void UpdateTextControls(ImaCompositionEditor.LayerChangeMode whatChanged)
  {
   switch (whatChanged)
   {
    // Selecting text closes any picture edit panel. Its page marker is set to -1, editing status
    // is turned off, and it is disposed and nulled before the text options panel is re-shown.
    case ImaCompositionEditor.LayerChangeMode.LayerSelected:
     editButton.Enabled = false;
     if (_editPicturePanel != null)
     {
      MyController.EditPicturePanelPage = -1;
      SetEditingStatus(false);
      _editPicturePanel.Hide();
      _editPicturePanel.Dispose();
      _editPicturePanel = null;
      editPanelClosedNamed("dummy");
     }
     if (_textOptionsPanel != null)
     {
      ShowTextOptionsPanel();
     }
     UpdateTextPanelButtons();
     break;

    case ImaCompositionEditor.LayerChangeMode.LayerDeleted:
     //  Text is deleted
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
    case ImaCompositionEditor.LayerChangeMode.LayerRotated:
     UpdatePanelButtons();
     break;
    case ImaCompositionEditor.LayerChangeMode.LayerResized:
     UpdatePanelButtons();
     break;
    case ImaCompositionEditor.LayerChangeMode.LayerMoved:
     break;

    // Modes without their own case show the add-text button.
    default:
     this.AddTextButton.Show();
     break;
   }
  }

  private void UpdatePictureControls(ImaCompositionEditor.LayerChangeMode whatChanged)
  {
   //last chance check to see if ActiveHole is empty
   if (MyController.ActiveImageHoleEmpty)
   {

    this.editButton.Enabled = false;
   }
   else
   {
    this.editButton.Enabled = true;
   }

   switch (whatChanged)
   {
    case ImaCompositionEditor.LayerChangeMode.LayerSelected:

     // Selecting a picture layer closes each open text-related panel: options, colour, position,
     // font and alignment. Each is hidden, disposed and nulled, and each one closed is reported
     // through editPanelClosedNamed.
     if (_textOptionsPanel != null)
     {
      _textOptionsPanel.Hide();
      _textOptionsPanel.Dispose();
      _textOptionsPanel = null;
      editPanelClosedNamed("dummy");
     }
     if (_colorPanel != null)
     {
      _colorPanel.Hide();
      _colorPanel.Dispose();
      _colorPanel = null;
      editPanelClosedNamed("dummy");
     }
     if (_positionPanel != null)
     {
      _positionPanel.Hide();
      _positionPanel.Dispose();
      _positionPanel = null;
      editPanelClosedNamed("dummy");
     }
     if (_fontPanel != null)
     {
      _fontPanel.Hide();
      _fontPanel.Dispose();
      _fontPanel = null;
      editPanelClosedNamed("dummy");
     }
     if (_alignmentPanel != null)
     {
      _alignmentPanel.Hide();
      _alignmentPanel.Dispose();
      _alignmentPanel = null;
      editPanelClosedNamed("dummy");
     }
     break;
   }

   // Panel buttons are refreshed for every change mode, not only for selection.
   UpdatePanelButtons();
  }

  #region Needed for Highlighting
  public override void KioskViewActivated()
  {
   // Clearing the layered object and composite means nothing from a previous visit is edited or
   // rendered until new creatives load.
   LayeredObject = null;
   LayeredComposite = null;

   _savedBackgroundSize.Width = -1;
   _savedBackgroundSize.Height = -1;

   // display please wait dialog
   if (_pleaseWaitDlg == null)
    _pleaseWaitDlg = new PleaseWaitDialog();

   if (_pleaseWaitDlg != null)
   {
    _pleaseWaitDlg.SetLabelText("Dialog.PleaseWait");
    _pleaseWaitDlg.SetLabelFontCategory(TextCategory.DialogTitle);
    // The dialog is owned by whichever form is currently active, so it stays above that form while
    // the view loads.
    _pleaseWaitDlg.Owner = Form.ActiveForm;
    _pleaseWaitDlg.Visible = true;
    _pleaseWaitDlg.BringToFront();
    _pleaseWaitDlg.Update();
   }

   // The four layout thumbnails stay hidden until SetUpLayouts finds an image for them.
   this.layout1.Visible = false;
   this.layout2.Visible = false;
   this.layout3.Visible = false;
   this.layout4.Visible = false;
   // Setting _formActive lets the controller callbacks and RenderPreview run. They return
   // immediately while it is false.
   _formActive = true;
   _rendering = false;

   SetEditingStatus(false);

   this.previewComposition.Visible = false;

   // Each handler is removed before it is added, so activating the view again does not subscribe
   // it twice.
   MyController.CreativesLoaded -= new FormSocialPrintComposition.CreativesLoadedHandler(MyController_CreativesLoaded);
   MyController.CreativesLoaded += new FormSocialPrintComposition.CreativesLoadedHandler(MyController_CreativesLoaded);

   MyController.ThemesLoaded -= new FormSocialPrintComposition.ThemesLoadedHandler(MyController_ThemesLoaded);
   MyController.ThemesLoaded += new FormSocialPrintComposition.ThemesLoadedHandler(MyController_ThemesLoaded);

   MyController.NoBordersLoaded -= new FormSocialPrintComposition.NoBordersLoadedHandler(MyController_NoBordersLoaded);
   MyController.NoBordersLoaded += new FormSocialPrintComposition.NoBordersLoadedHandler(MyController_NoBordersLoaded);

   // A failure to rebuild the viewer is only logged, and activation carries on.
   try
   {
    //recreate Viewer in case changes to file have occured
    this.initViewer();
   }
   catch (Exception ex)
   {
    this._logger.LogInfo("FormBorderComposition: Problem disposing and reinstantiating viewer" + ex.ToString() + ex.StackTrace);
   }

   try
   {
    // A corner graphic that cannot be loaded is ignored and does not stop activation.
    System.Drawing.Image cornerZoomIcon = MediaSupport.Instance.GetButtonGraphic("Corner.Zoom", ButtonGraphicType.Enabled);
    previewComposition.SetLayerCornerGraphic(ImaCompositionEditor.LayerCorners.ResizeScale, cornerZoomIcon);
   }
   catch (System.Exception)
   {
   }

   // MaxDimension takes the longer side of the preview control. For example, an 800×600 control
   // gives 800.
   if (this.previewComposition.Width >= this.previewComposition.Height)
   {
    MyController.MaxDimension = this.previewComposition.Width;
   }
   else
   {
    MyController.MaxDimension = this.previewComposition.Height;
   }

   MyController.PreviewSize = new Size(previewComposition.Width, previewComposition.Height);
   // PagePreviewReady is subscribed before EnteringForm, so a preview raised while the controller
   // enters the form is still received.
   MyController.PagePreviewReady -= new FormSocialPrintComposition.PagePreviewReadyHandler(MyController_PagePreviewReady);
   MyController.PagePreviewReady += new FormSocialPrintComposition.PagePreviewReadyHandler(MyController_PagePreviewReady);


   MyController.EnteringForm();

   if (MyController.IsPricingEnabled)
    orderFields.OrderTotalVisible = true;
   else
    orderFields.OrderTotalVisible = false;

   _actionButtonVisible = true;
   this.ConfigureContainerGuiElements();

   this.DeleteProductButton.Enabled = true;
   this.changeTheme.Enabled = true;

   this.changeViewLabel.Visible = true;
   this.newSourceButton.Enabled = true;

   this.NoBordersLabel.Visible = false;

   this.editButton.Enabled = false;

   _curQuantity = MyController.ProductQuantity;
   this.UpdateQuantityControl();
   this.XofYLabel.Visible = true;




   // With no sources and no thumbnails (both below 1), the wait dialog is hidden and a modal
   // message is shown. NoImagesFound is then queued to run after activation returns, and the rest
   // of the setup is skipped.
   if (1 > MyController.NumberOfSources && 1 > MyController.NumberOfThumbnails)
   {
    if (_pleaseWaitDlg != null)
    {
     _pleaseWaitDlg.Visible = false;
    }
    // 3472 issue fix
    _logger.LogWarn("BatchInformation contains no valid images - backing up");
    KioskMessageBoxXL descriptionDlg = new KioskMessageBoxXL();
    descriptionDlg.TextColor = System.Drawing.Color.White;
    descriptionDlg.LabelDatabaseKeys = "Common.OK";
    descriptionDlg.ButtonDatabaseKeys = "Dialog.Button.OK";
    descriptionDlg.MessageDatabaseKey = "FormCheckForImages.Failure.NoImagesFound";
    descriptionDlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
    descriptionDlg.ShowDialog();
    this.BeginInvoke(new NoImagesFoundDelegate(this.NoImagesFound));
    return;
   }

   this.MessageTextKey = "FormSocialPrintComposition.Message";

   this.SetupSmoothScroller();
   this.SetupFormForProductsSet();

   this.UpdateProductNavigationGUI();
   _initialImage = 0;

   // The rest of activation continues in _delayActivateTimer_Tick, 100 ms after this method
   // returns.
   _delayActivateTimer = new System.Windows.Forms.Timer();
   _delayActivateTimer.Tick += new EventHandler(this._delayActivateTimer_Tick);
   _delayActivateTimer.Interval = 100;
   _delayActivateTimer.Start();
  }

  private void MyController_NoBordersLoaded()
  {
   _logger.LogDebug("MyController_NoBordersLoaded - Entering");
   try
   {
    // Ignored while the form is inactive. Calls from another thread repost themselves with
    // BeginInvoke so the controls are only changed on the UI thread.
    if (_formActive == false) return;
    if (this.InvokeRequired == true)
    {
     this.BeginInvoke(new FormSocialPrintComposition.NoBordersLoadedHandler(MyController_NoBordersLoaded));
     return;
    }

    // With no borders loaded, product actions, theme change, new source, add text and quantity
    // buttons are disabled and the no-borders label is shown. Update repaints at once.
    _actionButtonVisible = false;
    this.ConfigureContainerGuiElements();

    this.DeleteProductButton.Enabled = false;
    this.changeTheme.Enabled = false;

    this.changeViewLabel.Visible = false;
    this.newSourceButton.Enabled = false;
    this.AddTextButton.Enabled = false;
    this.quantityDownBtn.Enabled = false;
    this.quantityUpBtn.Enabled = false;

    this.NoBordersLabel.Visible = true;
    this.Update();
   }
   catch (Exception ex)
   {
    // ViewBusy is cleared on failure so the view is not left marked busy.
    ViewBusy = false;
    _logger.LogErr("Exception caught in MyController_NoBordersLoaded.\n" + ex.ToString());
   }
  }

  private void MyController_CreativesLoaded()
  {
   try
   {
    if (_formActive == false) return;
    if (this.InvokeRequired == true)
    {
     this.BeginInvoke(new FormSocialPrintComposition.CreativesLoadedHandler(MyController_CreativesLoaded));
     return;
    }

    // While the layout is being changed, only the theme of the existing layouts is updated.
    // Otherwise the layouts are set up from the start.
    if (_isChangingLayout)
    {
     UpdateLayoutTheme();
    }
    else
    {
     SetUpLayouts();
    }

    if (null != MyController.CurrentCreative)
    {
     // Clearing the composite before the queued render makes the preview build from the newly
     // loaded creative.
     LayeredComposite = null;
     this.BeginInvoke((MethodInvoker)this.RenderPreview);
    }
    else
    {
     // A null creative is thrown into the catch below, which logs the error and clears ViewBusy.
     throw new System.Exception("Current creative is null. Creative Category Path: ");
    }

   }
   catch (Exception ex)
   {
    ViewBusy = false;
    _logger.LogErr("Exception caught in MyController_CreativesLoaded.\n" + ex.ToString());
   }

  }

  /// <summary>
  /// Marks rendering as started. The controller produces a preview that highlights the active hole
  /// when some holes are still empty, or a full preview otherwise. Failures are logged, and the
  /// edit button still follows the active hole's state.
  /// </summary>
  protected virtual void RenderPreview()
  {
   //We don't have access to the editor here.
   //Call IContorller to do that
   if (_formActive == false)
    return;
   try
   {
    this._rendering = true;
    if (!MyController.AllImageHolesFilled)
     MyController.GetPreviewWithActiveHole();
    else
     MyController.GetPreview();

   }
   catch (System.Exception e)
   {
    _logger.LogErr("Error in Render Preview when calling GetPreviewWithActiveHole or GetPreview: {0}", e.ToString());
   }

   //disable any buttons that shouldn't be enabled (pan mode)
   if (MyController.ActiveImageHoleEmpty)
   {
    this.editButton.Enabled = false;
    return;
   }
   this.editButton.Enabled = true;

  }

  /// <summary>
  /// SetInitialProduct runs first so the controller's layout images and CurrentLayoutIndex refer to
  /// the initial product. Up to four layouts get a thumbnail, and any with a null image stays
  /// hidden.
  /// </summary>
  private void SetUpLayouts()
  {
   MyController.SetInitialProduct();
   if (null != MyController.GetLayoutImage(0))
   {
    this.layout1.PreRenderedImageSource = MyController.GetLayoutImage(0);
    this.layout1.Visible = true;
    this.layout1.Update();
   }
   if (null != MyController.GetLayoutImage(1))
   {
    this.layout2.PreRenderedImageSource = MyController.GetLayoutImage(1);
    this.layout2.Visible = true;
    this.layout2.Update();
   }
   if (null != MyController.GetLayoutImage(2))
   {
    this.layout3.PreRenderedImageSource = MyController.GetLayoutImage(2);
    this.layout3.Visible = true;
    this.layout3.Update();
   }
   if (null != MyController.GetLayoutImage(3))
   {
    this.layout4.PreRenderedImageSource = MyController.GetLayoutImage(3);
    this.layout4.Visible = true;
    this.layout4.Update();
   }

   // The crop box marks the current layout. An index outside 0–3 falls back to marking the first
   // layout.
   switch (MyController.CurrentLayoutIndex)
   {
    case 0:
     this.layout1.ShowCropBox = true;
     this.layout2.ShowCropBox = false;
     this.layout3.ShowCropBox = false;
     this.layout4.ShowCropBox = false;
     break;
    case 1:
     this.layout2.ShowCropBox = true;
     this.layout1.ShowCropBox = false;
     this.layout3.ShowCropBox = false;
     this.layout4.ShowCropBox = false;
     break;
    case 2:
     this.layout3.ShowCropBox = true;
     this.layout2.ShowCropBox = false;
     this.layout1.ShowCropBox = false;
     this.layout4.ShowCropBox = false;
     break;
    case 3:
     this.layout4.ShowCropBox = true;
     this.layout2.ShowCropBox = false;
     this.layout3.ShowCropBox = false;
     this.layout1.ShowCropBox = false;
     break;
    default:
     this.layout1.ShowCropBox = true;
     this.layout2.ShowCropBox = false;
     this.layout3.ShowCropBox = false;
     this.layout4.ShowCropBox = false;
     break;
   }
  }

  /// <summary>
  /// Reads only the scale of the selected layer from the editor. The other values filled by
  /// GetLayerInfo are ignored.
  /// </summary>
  private bool CanShrinkSelectedLayer()
  {
   int selectedLayerIndex = previewComposition.SelectedLayerIndex;
   Object tag = null;
   double angle = 0;
   double locX = 0;
   double locY = 0;
   double scale = 0;
   previewComposition.GetLayerInfo(selectedLayerIndex, ref tag, ref locX, ref locY, ref scale, ref angle);
   // A scale equal to minScale already counts as too small, so shrinking is refused at that limit
   // as well as below it.
   if (scale <= minScale)
   {
    return false;
   }
   return true;
  }
  #endregion
 }

}
