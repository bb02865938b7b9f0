/*
 * Builds the composition editor's layers for the current greeting card page whenever the
 * controller reports a finished preview, then picks a layer to select and updates buttons and
 * messages. MyController_PagePreviewReady moves itself onto the UI thread and works under
 * _renderLock. Folded and postcard front pages get a border layer with content holes; every other
 * page gets a background layer and one floating layer per image hole. EasterEggTextJam and
 * AddPlaceHolder may then add layers, and text layers are rebuilt from LayeredComposite. When the
 * controller needs a writable rendering, the handler hides the editor and requests one instead of
 * finishing. Any exception leaves the form in an error state with navigation disabled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.GUIComponentsXL;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.ImageEdit
{
    public partial class FormMyGreetingsCompositionXL : KpkFormBaseXL, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IKioskNavigationPanelSettings, IDragWindowTarget, IMorePicturesPanel, ITextEditPanel, IEditPicturePanel
    {

        #region events

        /// <summary>
        /// Handles the controller's PagePreviewReady event. Only a preview for the controller's
        /// current page changes the editor. The img argument is used as the border background when
        /// the active hole is empty, or as the new image for layer 0 once layers exist. ViewBusy is
        /// set here and cleared only at the end when no writable rendering is pending, or in the
        /// catch block.
        /// </summary>
        void MyController_PagePreviewReady(int page, CreativePageInfo pageInfo, int holeIndex, Image img)
        {
            _logger.LogInfo("MyController_PagePreviewReady - Entering");
            try
            {
            // Previews that arrive while the form is inactive are dropped, so no layers are built
            // on a form that is not showing.
            if (!_formActive)
                return;
            // The event can be raised off the UI thread. The call is re-posted with the same four
            // arguments through BeginInvoke, so the raising thread does not wait. The re-posted
            // call then runs on the UI thread, where InvokeRequired is false.
            if (InvokeRequired)
            {
                FormMyGreetingsComposition.PagePreviewReadyHandler h = new FormMyGreetingsComposition.PagePreviewReadyHandler(MyController_PagePreviewReady);
                BeginInvoke(h, new object[] { page, pageInfo, holeIndex, img });
                return;
            }
            ViewBusy = true;
            PleaseWaitFlashTimer = null;//Turn off the please wait message
            transparentLabelPleaseWait.Hide();


            // This if governs the whole lock block, so a preview for any other page skips all
            // editor work and only reaches the closing log line.
            if (page == MyController.CurrentPage)
            lock (_renderLock)
            {
                // Keeps the page info on the editor's Tag while its layers describe this page.
                currentEditor.Tag = pageInfo;
                // Visual synchronization stays suspended through the entire rebuild and is resumed
                // only after the layers are in place, just before a layer is selected.
                currentEditor.SuspendVisualSynchronization();
                //temporarily turn off invalid regions so as to not affect performance when removing existing layers
                currentEditor.ForeColor = currentEditor.BackColor;
                Editor = MyController.CurrentProductInfo as IEditImage;

                // The layered composite is fetched once and cached in the field. BeginEdit and
                // EndEdit(false) are paired. If the helper is not a LayeredCompositeHelper, the
                // field stays null and a later call retries.
                if (LayeredComposite == null)
                {
                    LayeredCompositeHelper helper = Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                    LayeredComposite = helper != null ? helper.LayeredComposite : null;
                    Editor.EndEdit(false);
                }

                // The border path needs all three conditions: a folded or postcard card, the front
                // page (page 0), and at least one fixed image hole. Every other case takes the
                // layer-per-hole path in the else branch.
                if ( ( ( MyController.CardClass == MGCHelper.CardClass.Folded ) || ( MyController.CardClass == MGCHelper.CardClass.Postcard ) ) &&
                    MyController.FixedImageHolesOnCurrentPage > 0 && MyController.CurrentPage == 0)
                {
                    Image loadedBitmap = null;
                    Image backgroundBmp = null;
                    RectangleF contentRoi = new RectangleF(0, 0, 1, 1);
                    List<RectangleF> content_rects = pageInfo.FixedImageNodeLocations;

                    // With an empty active hole, the preview itself becomes the background and a
                    // cached 10x10 bitmap fills the hole, with a full-frame ROI of (0,0,1,1).
                    if (MyController.ActiveImageHoleEmpty)
                    {
                        backgroundBmp = img;

                        if( _emptyHoleBmp == null)_emptyHoleBmp = new Bitmap(10,10);
                        loadedBitmap = _emptyHoleBmp;
                        contentRoi = new RectangleF(0, 0, 1, 1);

                    }
                    else
                    {

                        // With a filled hole, the border comes from the page info and the hole
                        // content is rendered for the editor. The ProductInfo cast returns null if
                        // Editor is some other type.
                        ProductInfo folded = Editor as ProductInfo;

                        backgroundBmp = pageInfo._background;                        

                        if( System.IO.File.Exists("C:\\temp\\greetingsborderImage.png"))
                        {
                            backgroundBmp.Save("C:\\temp\\greetingsborderImage.png");                            
                        }

                        // A missing border image raises an exception, which the outer catch turns
                        // into the could-not-display message.
                        if (backgroundBmp == null)
                            throw new Exception("productInfo.GetBorderImage returned a null image. Creative Category Path: " +
                                                MyController.DisplayCreativeCategoryPath);

                        contentRoi = MyController.ActiveImageROI;

                        float edw = currentEditor.Width;
                        float edh = currentEditor.Height;
                        float widthandtemp = edw;
                        float heightandtemp = edh;
                        // The hole content is requested at the editor's longer side. For example,
                        // an 800x600 editor gives a sidelength of 800.
                        uint sidelength = (uint)Math.Max(widthandtemp, heightandtemp);
                        loadedBitmap = folded.GetHoleContentImage(MyController.ActiveImageHole, sidelength);

                        if (System.IO.File.Exists("C:\\temp\\greetingsholeContentImage.png") )
                        {
                            loadedBitmap.Save("C:\\temp\\greetingsholeContentImage.png");
                        }
                    }


                    // The first build adds the border layer at index 0. Later previews only swap
                    // the image, content and ROI of layer 0, so layers above it are kept.
                    if (currentEditor.LayerCount == 0)
                    {
                        currentEditor.AddBorderLayer(backgroundBmp, content_rects.ToArray(), LayeredComposite.Background, 0, loadedBitmap, contentRoi);


                        //detect when the background size changes. sort of hack.
                        if (_savedBackgroundSize != backgroundBmp.Size)
                        {
                            // Resuming and then immediately suspending again makes the editor
                            // synchronize once with the new background size, while it stays
                            // suspended for the rest of the rebuild.
                            _savedBackgroundSize = backgroundBmp.Size;
                            currentEditor.ResumeVisualSynchronization();
                            currentEditor.SuspendVisualSynchronization();
                        }
                        // Marks the controller's active hole as the selected content hole inside
                        // border layer 0.
                        currentEditor.SelectLayerContentHole(0, MyController.ActiveImageHole);
                    }

                    else currentEditor.SetLayerImageAndContent(0, img, true, loadedBitmap, true, contentRoi);
                }
                else
                {
                    // The non-border path rebuilds from nothing, so all existing layers are
                    // removed first.
                    currentEditor.RemoveAllLayers(true, false);
                    if (MyController.NeedWritableRendering)
                    {
                        // The editor is hidden while a writable rendering is still to come. It is
                        // shown again near the end only when none is needed.
                        this.currentEditor.Hide();
                    }

                    if (MyController.CardClass == MGCHelper.CardClass.Digest && MyController.CurrentPage == 0 &&
                        !MyController.WritableImageAvailable)
                    {
                        transparentLabelMiscText.TextDatabaseKey = "MyGreetings.YourTextHere";
                        transparentLabelMiscText.Show();
                        transparentLabelMiscText.Hide();
                    }

                    else transparentLabelMiscText.Hide();

                    // The background is sized to the editor's long side. A null result throws and
                    // ends up in the outer catch.
                    Image im = LayeredComposite.Background.GetImageForEditor(currentEditor.LongSideSize);
                                       

                    if (im == null)
                        throw new Exception("LayeredComposite.Background.GetImageForEditor returned a null image. Creative Category Path: " +
                                            MyController.DisplayCreativeCategoryPath);

                    currentEditor.AddLayer(im, LayeredComposite.Background);

                    ProductInfo prodInfo = (ProductInfo)Editor;

                    int numHoles = prodInfo.CurrentNumberOfInputs;

                    // Adds one floating layer per input hole. Each layer gets the creative's
                    // aspect ratio plus the hole's ROI width and height; for example, a 1500x1000
                    // creative gives w / h = 1.5. The cast of prodInfo[i] to IImageDataSupplier
                    // throws if an input is not one.
                    for( int i = 0; i<numHoles; i++)
                    {
                        double w = MyController.CurrentCreative.Width;
                        double h = MyController.CurrentCreative.Height;
                        Roi r = MyController.CurrentCreative.ImageHoleRoi(i);
                        FloatingImageLayer fil = new FloatingImageLayer((IImageDataSupplier)prodInfo[i],
                                                                         w / h, r.Width, r.Height);
                        currentEditor.AddLayer(prodInfo.GetHoleContentImage(i, (uint)Math.Max(currentEditor.Width, currentEditor.Height)), fil );
                    }
                }

                // The easter egg can add a text object to LayeredComposite here, before the text
                // layers are rebuilt below, so that object gets a layer like any other text.
                EasterEggTextJam(pageInfo);

                // May add a half-transparent placeholder layer; this happens before the text
                // layers are added.
                AddPlaceHolder(pageInfo);

            	_logger.LogInfo("MyController_PagePreviewReady - Adding Text Layers");


                // Text layers are skipped while a picture is being added. The flag is cleared
                // right after this block either way, so only one preview is affected.
                if (!_addingPictureInProgress)
                {//Text Layers
                    // The loop counts down so that removing a layer never shifts the index of a
                    // layer not yet visited. It stops at index 1, so layer 0 is never removed
                    // here.
                    for (int i = currentEditor.LayerCount - 1; i > 0; i--)
                    {
                        object o = currentEditor.GetLayerTag(i);
                        if (o is LayeredText)
                            currentEditor.RemoveLayer(i, false, false, false);
                    }
                    // Every layered object is given a new editor layer. The casts require each
                    // object's ClientObj to be a NodeInfo and the object to be an ILayeredText;
                    // any other type throws, and the outer catch handles it.
                    for (int i = 0; i < LayeredComposite.LayeredObjectCount; i++)
                    {
                        ILayeredObject lo = LayeredComposite.GetLayeredObject(i);
                        MGCHelper.NodeInfo nodeInfo = (MGCHelper.NodeInfo) lo.ClientObj;

                        if (nodeInfo.textAttributes.SuggestedTextIsSampleTextOnly)
                            ((ILayeredText) lo).EnableSuggestedText = true; //for the suggestedtext

                        Image im = lo.GetImageForEditor(currentEditor.LongSideSize);
                        int layerIndex = currentEditor.AddLayer(im, lo);

                        // The starting value of 1.0 is overwritten: the maximum scale becomes the
                        // width of the LocationLimitModeROI. For example, an ROI width of 0.8
                        // limits the layer to a scale of 0.8.
                        double aspectRatio2 = 1.0f;
                        RectangleF roi2 = MyController.LocationLimitModeROI;
                        currentEditor.SetLayerContainRoi(layerIndex, roi2);
                        currentEditor.SetLayerLocationLimitMode(layerIndex, ImaCompositionEditor.LocationLimitMode.Freedom);
                        currentEditor.SetLayerScaleApplicationMode(layerIndex, ScaleApplicationMode.PreservePixelSize);
                        aspectRatio2 = roi2.Width;

                        currentEditor.SetLayerMaxScale(layerIndex, aspectRatio2);

                        // The controller's font, color and justification are set from each text
                        // layer in turn, so the last layer's values are the ones that remain. A
                        // failure is only logged and does not stop the loop.
                        try
                        {
                            MyController.CurrentFont = ((ILayeredText) lo).TextFontName;
                            MyController.CurrentColor = ((ILayeredText) lo).TextColor;
                            MyController.Justification2 = ((ILayeredText)lo).TextJustification;
                        }
                        catch (Exception e)
                        {
                            _logger.LogErr("Error trying to update the color, font and justification for the now selected node {0}", e.ToString());
                        }

                        // Only text whose suggested text is editable gets the dotted gray and
                        // white bounds outline.
                        if (!nodeInfo.textAttributes.SuggestedTextReadonly)
                        {
                            Color boundsColor1 = Color.Gray, boundsColor2 = Color.White;
                            currentEditor.EnableLayerBoundsHighlight(layerIndex, Color.FromArgb(255, boundsColor1), Color.FromArgb(128, boundsColor2), DashStyle.Dot, new float[] {2.0f, 2.0f});
                        }

                        //Tweak movability here if 'text'; text is readonly in this mode
                        if (nodeInfo.textAttributes.SuggestedTextReadonly)
                            currentEditor.SetLayerProperties(layerIndex, Movability.Locked, Sizeability.Locked, Rotatability.Disabled, Selectability.Disabled);
                        else if (nodeInfo.textAttributes.PositionReadonly ||
                            ( MyController.CardClass == MGCHelper.CardClass.Digest && MyController.CurrentPage == 0 ) )
                            currentEditor.SetLayerProperties(layerIndex, Movability.Locked, Sizeability.Locked, Rotatability.Disabled, Selectability.Enabled);
                        else
                            currentEditor.SetLayerProperties(layerIndex, Movability.Enabled, Sizeability.Locked, Rotatability.Enabled, Selectability.Enabled);
                    }
                }

                _addingPictureInProgress = false;
				_logger.LogInfo("MyController_PagePreviewReady - Selecting Layer");

				

				// These hold the first text, picture and background layer indexes; -1 means none
				// was found.
				int backgroundLayer = -1;
				int picLayer = -1;
				int textLayer = -1;
				int selectedLayerIndex = MyController.CurrentLayer;


				// On a folded or postcard front page, any empty fixed hole clears the controller's
				// current layer, which forces the fallback choice below.
				if ( MyController.CardClass == MGCHelper.CardClass.Folded ||
					MyController.CardClass == MGCHelper.CardClass.Postcard )
				{
					if (MyController.CurrentPage == 0)
					{
						for (int i = 0; i < MyController.FixedImageHolesOnCurrentPage; i++)
						{
							if (MyController.ImageHoleEmpty(i))
							{
								MyController.CurrentLayer = -1;
								selectedLayerIndex = -1;
							}
						}
					}
				}


				// Fallback candidates are recorded only when no layer is selected: the first
				// editable text layer, the first floating image layer, and the first background
				// layer. The cast to IEditableLayer throws on a tag of any other type.
				for (int i = 0; i < currentEditor.LayerCount; i++)
				{
					IEditableLayer o = (IEditableLayer)currentEditor.GetLayerTag(i);
					if (o is ILayeredText)
					{
						MGCHelper.NodeInfo nodeInfo = (MGCHelper.NodeInfo)((ILayeredObject)o).ClientObj;
						if (!nodeInfo.textAttributes.SuggestedTextReadonly && selectedLayerIndex == -1 && textLayer == -1)
							textLayer = i;
					}
					else if (o is FloatingImageLayer && selectedLayerIndex == -1 && picLayer == -1)
					{
						picLayer = i;
					}
					else if (o is ILayeredBackgroundImage && selectedLayerIndex == -1 && backgroundLayer == -1)
					{
						backgroundLayer = i;
					}
				}

				// The fallback order is text, then picture, then background. For example, with
				// text at index 3 and a picture at index 1, index 3 is selected.
				if (selectedLayerIndex == -1)
				{
					if (textLayer != -1)
						selectedLayerIndex = textLayer;
					else if (picLayer != -1)
						selectedLayerIndex = picLayer;
					else if (backgroundLayer != -1)
						selectedLayerIndex = backgroundLayer;
				}

				// On a folded or postcard front page with any empty fixed hole, the background
				// layer overrides the text or picture choice, as long as a background layer was
				// found.
				if ( MyController.CardClass == MGCHelper.CardClass.Folded ||
					MyController.CardClass == MGCHelper.CardClass.Postcard )
				{
					if (MyController.CurrentPage == 0)
					{
						for (int i = 0; i < MyController.FixedImageHolesOnCurrentPage; i++)
						{
							if (MyController.ImageHoleEmpty(i))
							{
								if (backgroundLayer != -1)
									selectedLayerIndex = backgroundLayer;
								break;
							}
						}
					}
				}

				// Synchronization resumes only after all layers are added, so the editor redraws
				// once for the whole rebuild.
				currentEditor.ResumeVisualSynchronization();
                

                // Selecting -1 leaves no layer selected; this happens when no candidate was found.
                currentEditor.SelectedLayerIndex = selectedLayerIndex;

                UpdateForm();

              // With auto-select enabled and the active hole already filled, the active hole moves
              // to the first empty fixed hole on the front page, which is then selected inside
              // layer 0.
              if (_autoSelectEmptyImageHole && !MyController.ImageHoleEmpty(MyController.ActiveImageHole))
                {
                    if ( ( MyController.CardClass == MGCHelper.CardClass.Folded ) ||
                    ( MyController.CardClass == MGCHelper.CardClass.Postcard ) )
                    {
                        if (MyController.CurrentPage == 0)
                        {
                            for (int i = 0; i < MyController.FixedImageHolesOnCurrentPage; i++)
                            {
                                if (MyController.ImageHoleEmpty(i))
                                {
                                    MyController.ActiveImageHole = i;
                                    currentEditor.SelectLayerContentHole(0, MyController.ActiveImageHole);
                                    break;
                                }
                            }
                        }
                    }
                }

                // The controller's current layer is taken from the editor after UpdateForm and any
                // hole selection, so the two agree.
                MyController.CurrentLayer = currentEditor.SelectedLayerIndex;
                if (!currentEditor.Visible)
                {
                    if (MyController.NeedWritableRendering)
                    {
                        currentEditor.Hide();
                    }
                    else
                        currentEditor.Show();
                }

                // The text edit button is hidden whenever a background or picture layer is
                // selected.
                if (currentEditor.SelectedLayerIndex != -1)
                {
                    IEditableLayer selectedLayerTag = (IEditableLayer)currentEditor.GetLayerTag(currentEditor.SelectedLayerIndex);
                    if (selectedLayerTag is ILayeredBackgroundImage || selectedLayerTag is FloatingImageLayer)
                        imageButtonTextEdit.Hide();
                }

                // A pending writable rendering keeps ViewBusy true and shows the wait message. The
                // next preview event finishes the work.
                if (MyController.NeedWritableRendering)
                {
                    imageButtonTextEdit.Hide();
                    transparentLabelMiscText.Hide();
                    StartPreviewPleaseWaitMsg(false);
                    MyController.GenerateWritableImage();//Will cause this script to be called again.
                }
                else
                {
                    //Disable the wait msg
                    PleaseWaitFlashTimer = null;

                    if (MyController.CardClass == MGCHelper.CardClass.Digest &&
                        MyController.CurrentPage == 0 && MyController.WritableImageAvailable)
                        transparentLabelMiscText.Hide();

                    // The picture panel is refreshed only when the view is about to become idle.
                    if (_editPicturePanel != null)
                        _editPicturePanel.UpdateButtons();
                    ViewBusy = false;
                }
            }//lock

            _logger.LogInfo("MyController_PagePreviewReady - Leaving");
            }//try
            catch( Exception e)
            {
                // Any failure, including the null-image and cast exceptions above, clears the busy
                // state. It disables page navigation and all three edit buttons, hides the editor
                // and shows the could-not-display text.
                ViewBusy = false;
                PleaseWaitFlashTimer = null;//Turn off the please wait message
                EnableAllPageSelectionButtons(false);
                imageButtonEditPhoto.Enabled = false;
                imageButtonYourText.Enabled = false;
                imageButtonYourPicture.Enabled = false;
                imageButtonTextEdit.Hide();
                currentEditor.Hide();
                transparentLabelPleaseWait.Hide();
                transparentLabelMiscText.TextDatabaseKey = "MyGreetings.CouldNotDisplayCard";
                transparentLabelMiscText.Show();
                _logger.LogErr("Exception caught in MyController_PagePreviewReady, may be rendering a file as we leave form.\n" + e.ToString());
            }
        }//MyController_PagePreviewReady

        /// <summary>
        /// Adds hidden content to landscape digest cards when the controller's EasterEgg flag is
        /// set. On page 2 with no layered objects, it adds a read-only credits text node to both
        /// the page info and the composite. On page 3 with exactly one object whose suggested
        /// caption starts with "Created", it moves that object left by 0.1 and replaces its
        /// caption.
        /// </summary>
        void EasterEggTextJam(CreativePageInfo pageInfo)
        {
            //The 'do you know jack' easter egg:
            if (MyController.CurrentPage == 2 && MyController.CardClass == MGCHelper.CardClass.Digest && MyController.CardOrientation == MGCHelper.Orientation.Landscape
                 && MyController.EasterEgg && LayeredComposite.LayeredObjectCount == 0)
            {
                string s = "";
                string font = "Arial";
                // Positions are fractions of the page: 50/1000 gives a 0.05 margin and 900/1000 a
                // 0.9 size, so the box spans 0.05 to 0.95 on both axes.
                float xpos = 50 / 1000.0f, ypos = 50 / 1000.0f,
                    width = 900 / 1000.0f, height = 900 / 1000.0f;
                RectangleF location =
                    new RectangleF(xpos, ypos, width, height);
                MGCHelper.NodeInfo nodeInfo = new MGCHelper.NodeInfo();
                MGCHelper.TextAttributes aTextAttributes = new MGCHelper.TextAttributes();

                s = "Software\n";
                s += "Alan Carver, Pete Lindgren, Oscar Delaney, Nora Whitfield,\nGary Pembrook, Lisa Pembrook, Hank Ostrow, Hugh Dunmore,\nJoan Marsh, Ellen Voss, Carla Denton, Neil Hartley, Owen Fairbanks\n\n";
                s += "Commercialization\n";
                s += "Paul Granger, Irene Stoll, Wanda Ellis\n\n";
                s += "Content\n";
                s += "Tara Quinlan, Rosa Benning, Ellen Voss, \nCarla Denton, Megan Archer\n\n";
                s += "Advanced Development\n";
                s += "Oscar Delaney\n\n";
                s += "Quality Assurance and Testing\n";
                s += "Lou Fenwick, Carl Brandt, Vera Holcomb, Glen Sutter, Frank Ames,\nWalt Kessler, Seth Morrow, Earl Dobson, Ravi Sandhu\n\n";
                s += "Release Engineering\n";
                s += "Dean Colby, Jack Rennick, Mark Tolliver";

                // Red, green and blue are all 0, so the text color is black.
                int red = 0, green = 0, blue = 0;
                font = "Comic Sans MS";

                nodeInfo.imageAttributes = null;
                nodeInfo.nodeType = MGCHelper.NodeType.Text;
                nodeInfo.userFilled = false;
                aTextAttributes.Location = location;
                aTextAttributes.Font = font;
                aTextAttributes.FontColor = new double[] { red, green, blue };
                aTextAttributes.FontColorReadonly = false;
                aTextAttributes.FontReadonly = true;
                aTextAttributes.FontSize = 12;
                aTextAttributes.FontSizeReadonly = true;
                aTextAttributes.Justification = new TextJustification(3);
                aTextAttributes.JustificationReadonly = true;
                aTextAttributes.PositionReadonly = true;
                aTextAttributes.SuggestedText = s;
                aTextAttributes.SuggestedTextIsAppendable = false;
                aTextAttributes.SuggestedTextIsSampleTextOnly = true;
                // Because SuggestedTextReadonly is true, the handler's text loop locks this layer
                // and makes it unselectable, and it gets no bounds outline.
                aTextAttributes.SuggestedTextReadonly = true;
                nodeInfo.textAttributes = aTextAttributes;
                // The node is added to the page's nodes and its text to the composite, which the
                // handler then turns into an editor layer.
                pageInfo._nodes.Add(nodeInfo);

                Velneto.RetailPlatform.Imaging.Common.Roi roi = new Velneto.RetailPlatform.Imaging.Common.Roi(aTextAttributes.Location.X, aTextAttributes.Location.Y, width, height);

                LayeredText text = new LayeredText(s, Color.FromArgb(red, green, blue), font, aTextAttributes.Justification, false, false, false);
                // The point size of 12 is converted to a text size relative to the creative's
                // width and height.
                text.TextSize = text.ConvertToTextSize((int)aTextAttributes.FontSize, MyController.CurrentCreative.Width, MyController.CurrentCreative.Height);
                text.ClientObj = nodeInfo;
                text.TextCaption = s;
                LayeredComposite.AddLayeredObject(text);
                // Alignment is set after the text is added to the composite, using the same ROI as
                // the node's location.
                text.SetTextAlignmentToJustification(roi);
            }

            //The 'Created By' easter egg:
            if (MyController.CurrentPage == 3 && MyController.CardClass == MGCHelper.CardClass.Digest && MyController.CardOrientation == MGCHelper.Orientation.Landscape
                 && MyController.EasterEgg && LayeredComposite.LayeredObjectCount == 1)
            {
                for (int i = 0; i < LayeredComposite.LayeredObjectCount; i++)
                {
                    ILayeredText layeredText = (ILayeredText)LayeredComposite.GetLayeredObject(0);
                    if (layeredText.SuggestedTextCaption.StartsWith("Created"))
                    {
                        ((IEditableLayer)layeredText).XLocation -= .1;
                        layeredText.TextCaption = "Created By \nVelneto's\nPicture Maker Kiosk Team!";
                    }
                }
            }
        }

		/// <summary>
		/// Adds a placeholder layer on three kinds of page. The first is a digest front page with
		/// no writable image yet. The second is page 1 when pageInfo._pictures and the composite
		/// are both empty. The third is page 2 of a card that is not Flat, with an empty composite.
		/// </summary>
		void AddPlaceHolder(CreativePageInfo pageInfo)
		{
			int textCount = pageInfo._pictures.Count;
			int picCount = MyController.GetNumberOfPicturesOnCurrentPage();
			if (
				( MyController.CardClass == MGCHelper.CardClass.Digest && MyController.CurrentPage == 0 && !MyController.WritableImageAvailable)
				||
				( textCount == 0 && MyController.CurrentPage == 1 && LayeredComposite.LayeredObjectCount == 0) ||
				(MyController.CurrentPage == 2 && LayeredComposite.LayeredObjectCount == 0 && MyController.CardClass != MGCHelper.CardClass.Flat)
				)
			{
				RectangleF placeHolderROI = MyController.PlaceHolderROI;

				// The bitmap size is the ROI fraction times the editor size. For example, an
				// 800x600 editor and an ROI of 0.5 x 0.25 give 400x150.
				int placeHolderW = (int)Math.Round((currentEditor.Width * placeHolderROI.Width));
				int placeHolderH = (int)Math.Round((currentEditor.Height * placeHolderROI.Height));

				// The previous placeholder bitmap is disposed before it is replaced, so only one
				// stays alive at a time. The field keeps the current one referenced while the
				// editor uses it.
				if( _placeHolderBmp != null)
					_placeHolderBmp.Dispose();

				_placeHolderBmp = new Bitmap(placeHolderW, placeHolderH, PixelFormat.Format32bppArgb);

                using( Graphics graphics = Graphics.FromImage( _placeHolderBmp ))
                {
                    graphics.FillRectangle( Brushes.WhiteSmoke, 0, 0, _placeHolderBmp.Width, _placeHolderBmp.Height );
                    
                    string message;
				// Page 1 gets the placeholder message; the other qualifying pages get the
				// your-text-here string.
				if (MyController.CurrentPage == 1)
						message = _media.GetTextString("MyGreetings.PlaceHolderMessage");
				else
						message = _media.GetTextString("MyGreetings.YourTextHere");

                    // The message is drawn centered in the middle 80% of the width, leaving a 10%
                    // margin on each side, and is cut with an ellipsis if it is too long.
                    GuiUtils.DrawText(
                        graphics,
                        message,
                        0,
                        new Rectangle( (int)( _placeHolderBmp.Width * 0.1), 0, (int)(_placeHolderBmp.Width * 0.8), _placeHolderBmp.Height ),
                        StringTrimming.EllipsisCharacter,
                        false,
                        ContentAlignment.MiddleCenter,
                        "MarketingMessage",
                        Color.LightGray,
                        255,
                        MediaSupport.Instance.GetFontForCategory(TextCategory.MarketingMessage),
                        this.Font );
                }

				// The placeholder layer is tagged with the composite's Background object, whose
				// ClientObj is cleared first.
				LayeredComposite.Background.ClientObj = null;
				
				int layerIndex = currentEditor.AddFloatingLayer(_placeHolderBmp, LayeredComposite.Background, placeHolderROI.X, placeHolderROI.Y, placeHolderROI.Width, 0.0f, 2);
                // The placeholder can be selected but cannot be moved, resized or rotated.
                currentEditor.SetLayerProperties(layerIndex, Movability.Locked, Sizeability.Locked, Rotatability.Disabled, Selectability.Enabled);
                currentEditor.SetLayerScaleApplicationMode(layerIndex, ScaleApplicationMode.Preview);

				// A half-transparent gray dotted outline and 0.5 opacity set the placeholder apart
				// from real content.
				currentEditor.EnableLayerBoundsHighlight(layerIndex, Color.FromArgb(128, Color.Gray), DashStyle.Dot, new float[] { 2, 2 });
				float opacity = 0.5f;
				currentEditor.SetLayerOpacity(layerIndex, opacity);
			}
		}

        /// <summary>
        /// Detaches the three controller handlers that HookUpEventHandlers attaches.
        /// </summary>
        void UnHookEventHandlers()
        {
            MyController.PagePreviewReady -= MyController_PagePreviewReady;
            MyController.CreativesLoaded -= MyController_CreativesLoaded;
            MyController.WritableImageRendered -= MyController_WritableImageRendered;
        }

        void HookUpEventHandlers()
        {
            // Each handler is removed before it is added, so calling this method repeatedly leaves
            // every handler attached exactly once.
            MyController.PagePreviewReady -= MyController_PagePreviewReady;
            MyController.PagePreviewReady += MyController_PagePreviewReady;
            MyController.CreativesLoaded -= MyController_CreativesLoaded;
            MyController.CreativesLoaded += MyController_CreativesLoaded;
            MyController.WritableImageRendered -= MyController_WritableImageRendered;
            MyController.WritableImageRendered += MyController_WritableImageRendered;
        }
		/// <summary>
		/// Calls HidePageSelectionButtons then enables/disables the 4 page skip buttons and 2 page arrows based on 1 flag.
		/// </summary>
		private void EnableAllPageSelectionButtons(bool enable)
		{
			// The handler's catch block passes false, which leaves all six navigation buttons
			// disabled.
			this.HidePageSelectionButtons();
				imageButtonSide0.Enabled = enable;
				imageButtonSide1.Enabled = enable;
				imageButtonSide2.Enabled = enable;
				imageButtonSide3.Enabled = enable;
			imageButtonPreviousSide.Enabled = enable;
			imageButtonNextSide.Enabled = enable;
		}
        #endregion
    }
}
