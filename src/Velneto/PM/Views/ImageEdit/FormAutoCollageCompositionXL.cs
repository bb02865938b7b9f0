using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

// Imaging API
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Media;

// AppObjects
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.Preview;

// Virtual Keyboard
using Velneto.PM.GUIComponentsXL;
using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// XL Version of the Form to manage the auto collage composition page
    /// </summary>
    public partial class FormAutoCollageCompositionXL : KpkFormBaseXL, 
                                                        IKioskViewTransition,
                                                        IKioskViewTransition3,
                                                        IKioskActionSettings,
                                                        IDragWindowTarget,
                                                        IEditPicturePanel,
                                                        IEffectsPanel,
                                                        IEditPagePanel,
                                                        IChangeBackgroundPanel,
                                                        IMorePicturesPanel
    {
        // The controller for this dialog
        private FormAutoCollageComposition.IController MyController
        {
            get { return Controller as FormAutoCollageComposition.IController; }
        }

        // a lock object used to block attempts to start a new page render while a render is in progress
        private static object _renderLock = new object();

        protected Velneto.RetailPlatform.Logging.LoggingHelper _logger;

        private int _currentPreviewPage;
        private int _selectedLayerIndex = 1;  // default to picture layer in layout (this assumes composition layers are ordered background, picture layer(s), text)
        private bool _applyEffectsToPage = true;   // apply effects defaults to page
        private bool _applyEffectsToBook = false;   // apply book effects to all pages
        private PictureInfo _selectedPictureInfo;
        private ProductItemIdentifier _selectedProductItemID;
        private DragWindow _dragWindow;
        private Point _dropPosition;
        private bool _rotateEnabled = true;
        private FormEditPicturePanelXL _editPanel;
        private FormEffectsPanelXL _effectsPanel;
        private FormEditPagePanelXL _editPagePanel;
        private FormChangeBackgroundPanelXL _changeBackgroundPanel;
        private FormMorePicturesPanelXL _morePicturesPanel;
        private KioskMessageBoxXL _renderErrorDialog;
        private IMediaSupport _media;
        private Dictionary<PictureInfo, int> _clipboardPictures;
        public class UndoStackInfo
        {
            public UndoStackInfo(UndoAction undoAction, ArrayList undoInfo)
            {
                _undoAction = undoAction;
                _undoInfo = undoInfo;
            }

            public UndoAction _undoAction;
            public ArrayList _undoInfo;
        }
        protected Stack<UndoStackInfo> _undoStack;
        public enum UndoAction
        {
            ChangeLayout,
            Shuffle,
            MakeBigger,
            MakeSmaller,
            SwapPictures,
            MovePicture
        };
        private bool _wasOnPicturesState;
        private bool _forcePrevious;

        // Constructors...
        /// <summary>
        /// Default constructor
        /// </summary>
        public FormAutoCollageCompositionXL()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor that takes ViewSettings
        /// </summary>
        /// <param name="viewSettings"></param>
        public FormAutoCollageCompositionXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();

            pagePreviewComposition.DefaultScaleApplicationMode = ScaleApplicationMode.Post;
            pagePreviewComposition.LayerHitTestMode = ImaCompositionEditor.HitTestMode.OpaqueLayerHitTest;
            pagePreviewComposition.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.ApplyConstraints;
            _logger = new LoggingHelper("FormAutoCollageComposition");
            _media = MediaSupport.Instance;

        }

        /// <summary>
        /// Called when the form becomes the active kiosk view. Implementation from IKioskWizardView
        /// </summary>
        public override void KioskViewActivated()
        {
            _logger.LogInfo("KioskViewActivated - Entering");
            Interval = 3000; // three seconds between checks for removed media
            StartCheckingForMediaGone();

            _forcePrevious = false;

            // dispose of any error prompt dialog that might be open
            if (_renderErrorDialog != null)
            {
                _renderErrorDialog.Dispose();
                _renderErrorDialog = null;
            }

            MyController.EnteringForm();

            // Hook up the event(s) for the LayoutPages() method
            MyController.PageLayoutProgress -= new FormAutoCollageComposition.PageLayoutProgressHandler(MyController_PageLayoutProgress);
            MyController.PageLayoutProgress += new FormAutoCollageComposition.PageLayoutProgressHandler(MyController_PageLayoutProgress);
            MyController.PageLayoutComplete -= new FormAutoCollageComposition.PageLayoutCompleteHandler(MyController_PageLayoutComplete);
            MyController.PageLayoutComplete += new FormAutoCollageComposition.PageLayoutCompleteHandler(MyController_PageLayoutComplete);

            // Hook up the event(s) for preview page processing
            MyController.PreviewPageReady -= new FormAutoCollageComposition.PreviewPageReadyHandler(MyController_PreviewPageReady);
            MyController.PreviewPageReady += new FormAutoCollageComposition.PreviewPageReadyHandler(MyController_PreviewPageReady);

            // Setup colors, start off the page display area hidden, initialize the progress bar and show it
            GuiUtils.SetProgressBarColors(progressBar,
                            _media.GetColor("ProgressBar.Background", Color.White),
                            MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue));
            progressBar.Value = 0;

            // hide the display area
            pagePreviewComposition.Hide();

            pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.Drag;
            _selectedPictureInfo = null;
            _media.GetMetricOrEnglishKey(MyController.PhotoBookName);

            _undoStack = new Stack<UndoStackInfo>();

            // No control should be enabled if there is page to page
            EnableAllButtons(false);

            MyController.LayoutPages();
        }

        /// <summary>
        /// Called when the form is removed from the kiosk view
        /// </summary>
        public override void KioskViewRemoved()
        {
            StopCheckingForMediaGone();
        }

        /// <summary>
        /// Implementation of the IKioskView: handle a timeout. Called when the inactivity timeout event occurs
        /// </summary>
        public override void HandleTimeout()
        {
            DisposeEditPanels();
            base.HandleTimeout();
        }

        public override void HandleAction()
        {
            if (!pagePreviewComposition.Visible)
            {
                // Do nothing while we are not visible because we are working on layouts.
                return;
            }

            if (((_editPagePanel != null) && !(_editPagePanel.isClipboardEmpty())) || (MyController.BlankPagesExist()))
            {
                string warning;
                if ((_editPagePanel != null) && !(_editPagePanel.isClipboardEmpty()) && (MyController.BlankPagesExist()))
                    warning = "PhotoBook.DeletePictureAndPageWarning";
                else if (MyController.BlankPagesExist())
                    warning = "PhotoBook.DeletePageWarning";
                else
                    warning = "PhotoBook.DeletePictureWarning";
                if (!ShowDeleteImageorBlankPageWarning(warning))
                {
                    return;
                }
                if (_editPagePanel != null)
                    _editPagePanel.removeAllPicturesFromClipboard();
            }
            RemoveEventHandlers();
            DisposeEditPanels();
            _undoStack.Clear();
            base.HandleAction();
        }

        public override bool HandleStartOver()
        {
            if (!pagePreviewComposition.Visible)
            {
                // Do nothing while we are not visible because we are working on layouts.
                return false;
            }
            return base.HandleStartOver();
        }

        protected override bool VerifyStartOver()
        {
            if (ForceStartOver)
            {
                MyController.ClearOutEverything();
                RemoveEventHandlers();
                DisposeEditPanels();
                _undoStack.Clear();
                return true;
            }
            else
            {
                if (pagePreviewComposition.Visible &&
                    base.VerifyStartOver())
                {
                    MyController.ClearOutEverything();
                    RemoveEventHandlers();
                    DisposeEditPanels();
                    _undoStack.Clear();
                    return true;
                }
                else
                    return false;
            }
        }

        protected bool ShowDiscardChangesWarning()
        {
            // Setup the message dialog box
            KioskMessageBoxXL msgDlg = new KioskMessageBoxXL();
            msgDlg.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallRedCancel";
            msgDlg.LabelDatabaseKeys = "FormBatchSelectTN.BackupYes,FormBatchSelectTN.BackupNo";
            msgDlg.AutoDismissButtonIndex = 0;
            msgDlg.AutoDismissSeconds = 0;
            msgDlg.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
            msgDlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
            msgDlg.Owner = this;

            // Show the message box warning
            msgDlg.ShowDialog();

            // quit on yes, else, don't quit
            return (msgDlg.ButtonPressed == 0);
        }

        public override void HandlePrevious()
        {
            //We want handle previous if our preview composition is visible
            //Or if we we requested a force previous
            if ((pagePreviewComposition.Visible) || (_forcePrevious))
            {
                base.HandlePrevious();
            }
        }

        protected override bool VerifyPrevious()
        {
            bool verified = false;
            if (_forcePrevious)
            {
                // We don't want to raise the Screen not supported media detect dialog if we are doing Verify Previous since
                // the media is always remove during verify previous
                base.StopCheckingForMediaGone();

                // we learned that it is really ok to clear this out even if it has
                // not been requested because clearly this will not hurt anything if
                // the user is not changing any settings...
                MyController.ClearOutEverything();
                RemoveEventHandlers();
                DisposeEditPanels();
                _undoStack.Clear();
                verified = true;
            }
            else
            {
                verified = ShowDiscardChangesWarning();
                if (verified)
                {
                    // We don't want to raise the Screen not supported media detect dialog since the user
                    // choose to discard all the changes
                    base.StopCheckingForMediaGone();

                    // we learned that it is really ok to clear this out even if it has
                    // not been requested because clearly this will not hurt anything if
                    // the user is not changing any settings...
                    MyController.ClearOutEverything();
                    RemoveEventHandlers();
                    DisposeEditPanels();
                    _undoStack.Clear();
                }
            }
            return verified;
        }

        public bool ActionVisible
        {
            get
            {
                return true;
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
                return "Common.Continue";
            }
        }

        public override bool QueueManagerButtonVisible
        {
            get
            {
                return false;
            }
        }

        private int LastPage
        {
            get { return MyController.NumberOfPages - 1; }
        }

        private void RemoveEventHandlers()
        {
            MyController.PageLayoutProgress -= new FormAutoCollageComposition.PageLayoutProgressHandler(MyController_PageLayoutProgress);
            MyController.PageLayoutComplete -= new FormAutoCollageComposition.PageLayoutCompleteHandler(MyController_PageLayoutComplete);
            MyController.PreviewPageReady -= new FormAutoCollageComposition.PreviewPageReadyHandler(MyController_PreviewPageReady);
        }

        protected bool ShowDeleteImageorBlankPageWarning(string textKey)
        {
            // Setup the message dialog box
            KioskMessageBoxXL msgDlg = new KioskMessageBoxXL();
            msgDlg.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallRedCancel";
            msgDlg.LabelDatabaseKeys = "Common.Continue,Common.Cancel";
            msgDlg.AutoDismissButtonIndex = 0;
            msgDlg.AutoDismissSeconds = 0;
            msgDlg.MessageDatabaseKey = textKey;
            msgDlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
            msgDlg.Owner = this;

            // Show the message box warning
            msgDlg.ShowDialog();

            // quit on yes, else, don't quit
            return (msgDlg.ButtonPressed == 0);
        }

        protected void ShowMessageBoxWarning(string textKey, string[] messageArgs, Form owner)
        {
            // Setup the message dialog box
            KioskMessageBoxXL msgDlg = new KioskMessageBoxXL();
            msgDlg.ButtonDatabaseKeys = "Dialog.Button.OK";
            msgDlg.LabelDatabaseKeys = "Common.OK";
            msgDlg.AutoDismissButtonIndex = 0;
            msgDlg.AutoDismissSeconds = 0;
            if (messageArgs == null)
                msgDlg.MessageDatabaseKey = textKey;
            else
                msgDlg.MessageText = _media.GetTextStringSubst(textKey, messageArgs);
            msgDlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
            msgDlg.Owner = owner;

            // For the moment just always show at the top of the screen.
            msgDlg.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            msgDlg.Location = new Point(10, 121);

            // Show the message box warning
            msgDlg.ShowDialog();
        }

        private void UpdatePagingButtons()
        {
            if (_editPagePanel != null)
            {
                _editPagePanel.SetDeletePictureButtonEnabled((MyController.GetNumberOfPicturesOnPage(_currentPreviewPage) > 1));
            }
        }

        private void UpdateLayoutButtons()
        {
            // No picture add on 0 th page so no swap button...
            if ((_currentPreviewPage == 0) && MyController.IsCutoutOn)
            {
                changeLayoutBtn.Enabled = false;
                makeBiggerBtn.Enabled = false;
            }
            else
            {
                changeLayoutBtn.Enabled = MyController.CanGetNextLayout(_currentPreviewPage);
                makeBiggerBtn.Enabled = MyController.CanMakeBigger(_currentPreviewPage, _selectedPictureInfo);
            }

            // Enable makesmaller button
            makeSmallerBtn.Enabled = ((MyController.GetNumberOfPicturesOnPage(_currentPreviewPage) > 1));

            // Enable undo button
            undoBtn.Enabled = (_undoStack.Count > 0);
        }

        private void DisposeEditPanels()
        {
            if (_editPanel != null)
            {
                if (_editPanel.Visible)
                {
                    MyController.EditPicturePanelPage = _editPanel.CurrentPagePanel;
                    _editPanel.Hide();
                }
                else
                {
                    MyController.EditPicturePanelPage = -1;
                }
                _editPanel.Dispose();
                _editPanel = null;
            }
            if (_editPagePanel != null)
            {
                _editPagePanel.Hide();
                _editPagePanel.Dispose();
                _editPagePanel = null;
            }
            if (_effectsPanel != null)
            {
                _effectsPanel.Hide();
                _effectsPanel.Dispose();
                _effectsPanel = null;
            }
            if (_changeBackgroundPanel != null)
            {
                if (_changeBackgroundPanel.Visible)
                {
                    MyController.ChangeBackgroundPanelVisible = true;
                }
                else
                {
                    MyController.ChangeBackgroundPanelVisible = false;
                }
                _changeBackgroundPanel.Hide();
                _changeBackgroundPanel.Dispose();
                _changeBackgroundPanel = null;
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
                _morePicturesPanel.Dispose();
                _morePicturesPanel = null;
            }
        }

        private void EnableAllButtons(bool enabled)
        {
            changeLayoutBtn.Enabled = enabled;
            makeSmallerBtn.Enabled = enabled;
            makeBiggerBtn.Enabled = enabled;
            undoBtn.Enabled = enabled;
            editPictureBtn.Enabled = enabled;
            editPageBtn.Enabled = enabled;
            effectsBtn.Enabled = enabled;
            addPageTextBtn.Enabled = enabled;
        }

        private void MyController_PageLayoutProgress(int percentComplete)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new FormAutoCollageComposition.PageLayoutProgressHandler(this.DoLayoutProgress), new object[] { percentComplete });
            }
            else
            {
                DoLayoutProgress(percentComplete);
            }
        }

        private void DoLayoutProgress(int percentComplete)
        {
            if (!MediaRemovedDialogUp)
            {
                // While a PageLayout batch is in progress, hide the display area and show the progress bar
                if (percentComplete >= 0)
                {
                    // hide the display area
                    if (pagePreviewComposition.Visible == true)
                        pagePreviewComposition.Hide();

                    // always update whether you need to or not.  Just in case.
                    if (progressBar.Visible == false)
                        progressBar.Show();

                    // This is needed for the case when we are to create the first page of layout.
                    // We are subcribing to some events that will help create the layout pages.  The problem is that we
                    // don't seem to be done doing the Show() of the progress bar before we get some of the events that
                    // could show the updated progress.  We know that we will get the wellcome back at least once, so 
                    // when we see it we can check what is the initial state and repaint this dialog if it was not hidden before.
                    Update();
                }

                // Update the progress bar with the percent complete value
                if (percentComplete >= 0)
                    progressBar.Value = percentComplete;
            }
        }

        private void MyController_PageLayoutComplete()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new FormAutoCollageComposition.PageLayoutCompleteHandler(this.DoLayoutComplete));
            }
            else
            {
                DoLayoutComplete();
            }
        }

        private void DoLayoutComplete()
        {
            if (IsActiveForm && !MediaRemovedDialogUp)
            {
                // hide the progress bar, we are all done
                progressBar.Hide();

                MyController.GetPreviewPage(_currentPreviewPage);

                // play a song
                PlayAudio();

                UpdatePagingButtons();

                // Need to show any panels that we are suppose to show
                ShowAnyPanels();
            }
        }

        private void ShowAnyPanels()
        {
            // Check to see if edit panel was visible    
            if (MyController.EditPicturePanelPage >= 0)
            {
                if (_editPanel == null)
                {
                    _editPanel = new FormEditPicturePanelXL(this);
                }
                pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.None;
                _editPanel.setCurrentPagePanel(MyController.EditPicturePanelPage);
                _editPanel.Owner = this;
                _editPanel.Location = new Point(1480, 89);
                _editPanel.Show();
            }
            // Was backgound panle visible
            if (MyController.ChangeBackgroundPanelVisible)
            {
                if (_changeBackgroundPanel == null)
                {
                    if (MyController.MyPicturesTheme || _wasOnPicturesState)
                    {
                        _changeBackgroundPanel = new FormChangeBackgroundPanelXL(this, MyController.InputSources());
                    }
                    else if (MyController.MyPhotoBookTheme)
                    {
                        if (MyController.IsPlainTheme())
                        {
                            _changeBackgroundPanel = new FormChangeBackgroundPanelXL(this, MyController.GetGraphicBackgrounds());
                        }
                        else
                        {
                            _changeBackgroundPanel = new FormChangeBackgroundPanelXL(this, MyController.GetPhotobookBackgrounds());
                        }
                    }
                    else
                    {
                        _changeBackgroundPanel = new FormChangeBackgroundPanelXL(this, MyController.GetGraphicBackgrounds());
                    }
                }
                _changeBackgroundPanel.Owner = this;
                _changeBackgroundPanel.Location = new Point(1480, 89);
                _changeBackgroundPanel.Show();
            }
            // Was more pictures panle visible            
            if (MyController.MorePicturesPanelVisible)
            {
                if (_morePicturesPanel == null)
                {
                    _morePicturesPanel = new FormMorePicturesPanelXL(this, MyController.CurrentProductItems);
                }
                _morePicturesPanel.Owner = this;
                _morePicturesPanel.Location = new Point(1480, 89);
                _morePicturesPanel.Show();
            }                    
        }
        
        private void MyController_PreviewPageReady(int pageIndex, PageInfo page, Dictionary<string, Image> renderedImages)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new FormAutoCollageComposition.PreviewPageReadyHandler(this.DoPreviewPageReady), new object[] { pageIndex, page, renderedImages });
            }
            else
            {
                DoPreviewPageReady(pageIndex, page, renderedImages);
            }
        }
        
        private void DoPreviewPageReady(int pageIndex, PageInfo page, Dictionary<string, Image> renderedImages = null)
        {
            try
            {
                bool rendered = true;
                
                if(renderedImages != null)
                {
                    rendered = (page.NumberPicturesRendered(renderedImages) == page._pictures.Count);
                }
                if(!rendered)
                {
                    _logger.LogWarn("PreviewPageReady was called with all images rendered but while handeling the event this is no longer true. Lets wait until that image get rendered.");
                    return;
                }
                
                // Check the background set ins PageInfo instance to see if the image is ready
                if (page._background == null)
                {
                    // don't repaint if we don't have the background, we don't have enough to be displayed
                    return;
                }

                if (pageIndex == _currentPreviewPage)
                {
                    lock (_renderLock)
                    {
                        // Set the PageInfo information as a tag
                        pagePreviewComposition.Tag = page;

                        pagePreviewComposition.SuspendVisualSynchronization();

                        // Remove any existing layers
                        pagePreviewComposition.RemoveAllLayers(false);

                        // Add the background layer
                        int bkgLayerIndex = pagePreviewComposition.AddLayer(page._background,
                                                                      "background",
                                                                      0.0, 0.0,  // position
                                                                      1.0, 0.0,  // size and rotation
                                                                      ImaCompositionEditor.ZOrderGroup.Bottom,
                                                                      Selectability.Unselectable,
                                                                      Rotatability.NotRotatable,
                                                                      Movability.NotMovable,
                                                                      Sizeability.NotSizeable);

                        double pageVariableInHeight = MyController.ProductPageHeightInches;
                        double pageVariableInWidth = MyController.ProductPageWidthInches;
                        double bkgImageHeight = page._background.Height;
                        double bkgImageWidth = page._background.Width;

                        // ROI between 0 and 1
                        double markingMargineInBkgWidth = 0.0;
                        double markingMargineInBkgHeight = 0.0;
                        double aspectRatio = 0.0;

                        // Let's start with width
                        // Figure Out Aspect Ratio
                        aspectRatio = pageVariableInWidth / pageVariableInHeight;
                        double roiWidth = bkgImageWidth;
                        double roiHeight = bkgImageWidth / aspectRatio;

                        if (roiHeight > bkgImageHeight)
                        {
                            roiHeight = bkgImageHeight;
                            roiWidth = bkgImageHeight * aspectRatio;
                        }

                        // Let's now center the ROI in the background.
                        markingMargineInBkgWidth = (bkgImageWidth - roiWidth) / 2;

                        // Let's now center the ROI in the background.
                        markingMargineInBkgHeight = (bkgImageHeight - roiHeight) / 2;

                        RectangleF roi = new RectangleF();
                        roi.X = 0.0f;
                        roi.Y = 0.0f;
                        roi.Width = 1.0f;
                        roi.Height = 1.0f;
                        roi.X += (float)(markingMargineInBkgWidth / bkgImageWidth * roi.Width);
                        roi.Y += (float)(markingMargineInBkgHeight / bkgImageHeight * roi.Height);
                        roi.Width = (float)(roiWidth / bkgImageWidth * roi.Width);
                        roi.Height = (float)(roiHeight / bkgImageHeight * roi.Height);

                        pagePreviewComposition.SetLayerRoi(bkgLayerIndex, roi);

                        // Add the pictures...
                        foreach (PictureInfo picInfo in page._pictures)
                        {
                            double scale = picInfo._pictureWidthInInches / page._pageWidthInInches;
                            double locationX = picInfo._pictureLocXInInches / page._pageWidthInInches;
                            double locationY = picInfo._pictureLocYInInches / page._pageHeightInInches;

                            int layerIndex = pagePreviewComposition.AddFloatingLayer(picInfo._picture,
                                                                                     picInfo,
                                                                                     locationX, locationY,       //position
                                                                                     scale, 0,
                                                                                     ImaCompositionEditor.ZOrderGroup.Middle);

                            pagePreviewComposition.SetLayerRoi(layerIndex, picInfo.Roi);

                            pagePreviewComposition.SetLayerProperties(
                                    layerIndex,
                                    Movability.MovableWithinBoundaries,
                                    Sizeability.SizeableWithinBoundaries, null, null);

                            if (page._bordersEnabled)
                            {
                                pagePreviewComposition.SetLayerSolidMarginSettings(layerIndex, true,
                                                                                    null, null, null);
                            }
                            if (page._dropShadowsEnabled)
                            {
                                pagePreviewComposition.SetLayerDropShadowSettings(layerIndex, true,
                                                                                   null, null, null, null, null);

                            }

                            // Set the selected layer index based on if this picture is the selected picture
                            ProductItemIdentifier pii = picInfo.TheProductItemIdentifier;
                            if ((pii != null) && (_selectedProductItemID != null) &&
                                (pii.ItemID == _selectedProductItemID.ItemID))
                            {
                                pagePreviewComposition.SelectedLayerIndex = layerIndex;
                            }
                        }  //  foreach (PictureInfo picInfo in page._pictures)

                        // ensure some object in the page is selected
                        SelectImage();

                        // Add the page text layer
                        Image pageTextImage = MyController.GetPageTextImage(pageIndex, Math.Max(pagePreviewComposition.Size.Width, pagePreviewComposition.Size.Height));
                        if (pageTextImage != null)
                        {
                            pagePreviewComposition.AddLayer(pageTextImage,
                                                           "text",
                                                           0.0, 0.0,  // position
                                                           1.0, 0.0,  // size and rotation
                                                           ImaCompositionEditor.ZOrderGroup.Top,
                                                           Selectability.Unselectable,
                                                           Rotatability.NotRotatable,
                                                           Movability.NotMovable,
                                                           Sizeability.NotSizeable);
                        }

                        pagePreviewComposition.ResumeVisualSynchronization();

                        // if the display area is currently hidden, we can show it now
                        if (pagePreviewComposition.Visible == false)
                            pagePreviewComposition.Show();
                    }

                    // Enable the buttons now...
                    EnableAllButtons(true);

                    UpdateLayoutButtons();

                    _rotateEnabled = true;
                    if (_editPanel != null)
                    {
                        _editPanel.UpdateButtons();
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("DoPreviewPageReady(): Error updating ImaCompositionEditor!  " + e.ToString());

                ShowProblemWithImagesDialog();
            }
        }

        private void pagePreviewComposition_LayerChanged(int layerIndex, object tag, ImaCompositionEditor.LayerChangeMode whatChanged, double val1, double val2)
        {
            switch (whatChanged)
            {
                case ImaCompositionEditor.LayerChangeMode.SelectedLayerIndex:
                    _selectedLayerIndex = layerIndex;
                    _selectedPictureInfo = tag as PictureInfo;
                    _selectedProductItemID = _selectedPictureInfo.TheProductItemIdentifier;
                    makeBiggerBtn.Enabled = MyController.CanMakeBigger(_currentPreviewPage, _selectedPictureInfo);
                    if (_editPanel != null)
                        _editPanel.UpdateButtons();
                    break;
                case ImaCompositionEditor.LayerChangeMode.MovedViaMouse:
                case ImaCompositionEditor.LayerChangeMode.SizedViaMouse:
                    // User has dragged the layer, so capture the new ROI 
                    PictureInfo pInfo = tag as PictureInfo;
                    if (pInfo != null)
                    {
                        pInfo.Roi = pagePreviewComposition.GetLayerRoi(pagePreviewComposition.SelectedLayerIndex);
                        if (_editPanel != null)
                        {
                            _editPanel.UpdateButtons();
                        }
                    }
                    break;
            }
        }

        private void ShowProblemWithImagesDialog()
        {
            if (_renderErrorDialog == null)
            {
                // Setup the message dialog box
                _renderErrorDialog = new KioskMessageBoxXL();
                _renderErrorDialog.ButtonDatabaseKeys = "Dialog.Button.OK";
                _renderErrorDialog.LabelDatabaseKeys = "Common.OK";
                _renderErrorDialog.AutoDismissButtonIndex = 0;
                _renderErrorDialog.AutoDismissSeconds = 0;
                _renderErrorDialog.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
                _renderErrorDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
                _renderErrorDialog.Owner = this;

                // Show the message box warning
                _renderErrorDialog.ShowDialog();
                _forcePrevious = true;
                HandlePrevious();
            }
        }

        /// <summary>
        /// Makes an affected picture bigger
        /// </summary>
        private void makeBiggerBtn_Click(object sender, EventArgs e)
        {
            DisposeEditPanels();   // this fixes a crash in FormEditPicturePanelXL into the MakeBigger code...

            // Get the picture we are swapping out
            PictureInfo oldPicInfo = pagePreviewComposition.GetLayerTag(_selectedLayerIndex) as PictureInfo;

            // get the title of the layout before we make a bigger change
            string oldTitle = MyController.GetCurrentLayoutTitle(_currentPreviewPage);

            // Now let's do it...
            MyController.MakePictureBigger(_currentPreviewPage, oldPicInfo);

            // get the title of the layout after we call the function
            string title = MyController.GetCurrentLayoutTitle(_currentPreviewPage);

            // Pic we are swapping with in layout change
            PictureInfo newPicInfo = pagePreviewComposition.GetLayerTag(_selectedLayerIndex) as PictureInfo;
            ArrayList undoInfo = null;
            if (oldTitle.Equals(title))
            {
                // if the layout has not changed, we have done a swap on:
                // 0 - current page index
                // 1 - oldpicture
                // 2 - newpicture
                ArrayList arr1 = new ArrayList();
                arr1.Add(_currentPreviewPage);
                arr1.Add(oldPicInfo.Copy());
                arr1.Add(newPicInfo.Copy());                        
                undoInfo = arr1;
                _undoStack.Push(new UndoStackInfo(UndoAction.SwapPictures, undoInfo));
            }
            else
            {
                // if the layouts are not displaying the same information, then a new layout was chosen and we want
                // to undo the change by requesting the previous layout.  We only record:
                // the current page index and the layout title before the change
                ArrayList arr1 = new ArrayList();
                arr1.Add(_currentPreviewPage);
                arr1.Add(oldTitle);  // layout before the change
                undoInfo = arr1;
                _undoStack.Push(new UndoStackInfo(UndoAction.MakeBigger, undoInfo));
            }
            
            // Since this is something they can undo, then don'r enable undone
            UpdateLayoutButtons();
        }

        /// <summary>
        /// Makes an affected picture smaller
        /// </summary>
        private void makeSmallerBtn_Click(object sender, EventArgs e)
        {
            // Get the picture we are swapping out
            PictureInfo oldPicInfo = pagePreviewComposition.GetLayerTag(_selectedLayerIndex) as PictureInfo;

            // get the index of the current layout data before we call the function
            int currIndex = MyController.GetCurrentLayoutIndex(_currentPreviewPage);
            string oldTitle = MyController.GetCurrentLayoutTitle(_currentPreviewPage);

            // Now let's do it...
            MyController.MakePictureSmaller(_currentPreviewPage, currIndex, oldPicInfo);

            // get the new index of layout data after we call the function
            int newIndex = MyController.GetCurrentLayoutIndex(_currentPreviewPage);

            MyController.GetPreviewPage(_currentPreviewPage);

            // Pic we are swapping with in layout change
            PictureInfo newPicInfo = pagePreviewComposition.GetLayerTag(_selectedLayerIndex) as PictureInfo;
            ArrayList undoInfo = null;
            if(currIndex == newIndex) 
            {
                // if the count has not changed, we have done a swap on:
                // 0 - current page index
                // 1 - oldpicture
                // 2 - newpicture
                ArrayList arr1 = new ArrayList();
                arr1.Add(_currentPreviewPage);                    
                arr1.Add(oldPicInfo.Copy());
                arr1.Add(newPicInfo.Copy());        
                undoInfo = arr1;
                _undoStack.Push(new UndoStackInfo(UndoAction.SwapPictures, undoInfo));
            }
            else
            {
                // if the layouts are not displaying the same information, then a new layout was chosen and we want
                // to undo the change by requesting the previous layout.  We only record:
                // the current page index and current layout index
                ArrayList arr1 = new ArrayList();
                arr1.Add(_currentPreviewPage);
                arr1.Add(currIndex);     // current one            
                arr1.Add(oldTitle);      // layout before the change
                undoInfo = arr1;
                _undoStack.Push(new UndoStackInfo(UndoAction.MakeSmaller, undoInfo));
            }

            // Since this is something they can undo, then don'r enable undone
            UpdateLayoutButtons();
        }

        /// <summary>
        /// Changes the layout for a page on the large preview area
        /// </summary>
        private void changeLayoutBtn_Click(object sender, EventArgs e)
        {
            // index to next layout
            MyController.GetNextLayout(_currentPreviewPage);

            // Now let's do it...
            MyController.GetPreviewPage(_currentPreviewPage);

            // Since this is something they can undo, then don'r enable undone
            _undoStack.Push(new UndoStackInfo(UndoAction.ChangeLayout, null));
            UpdateLayoutButtons();
        }

        private void undoBtn_Click(object sender, EventArgs e)
        {
            UndoStackInfo undoInfo = _undoStack.Pop();
            switch (undoInfo._undoAction)
            {
                case UndoAction.ChangeLayout:
                    MyController.GetPreviousLayout(_currentPreviewPage);
                    MyController.GetPreviewPage(_currentPreviewPage);
                    break;

                case UndoAction.Shuffle:
                    MyController.UnShuffleLayout(_currentPreviewPage);
                    MyController.GetPreviewPage(_currentPreviewPage);
                    break;

                case UndoAction.SwapPictures:
                    int currentPage = (int)undoInfo._undoInfo[0];
                    PictureInfo oldPicInfo = undoInfo._undoInfo[1] as PictureInfo;
                    PictureInfo newPicInfo = undoInfo._undoInfo[2] as PictureInfo;
                    MyController.SwapPicturesInPage(currentPage, oldPicInfo, newPicInfo);
                    MyController.GetPreviewPage(_currentPreviewPage);
                    break;

                case UndoAction.MovePicture:
                    int currentPageIndex = (int)undoInfo._undoInfo[0];
                    PictureInfo undoPictureInfo = undoInfo._undoInfo[1] as PictureInfo;
                    int fromPage = (int)undoInfo._undoInfo[2];
                    MyController.MovePictureToPage(currentPageIndex, undoPictureInfo, fromPage);
                    _selectedLayerIndex = 1;
                    MyController.GetPreviewPage(_currentPreviewPage);
                    break;

                case UndoAction.MakeBigger:
                    currentPage = (int)undoInfo._undoInfo[0];
                    string title = (string)undoInfo._undoInfo[1];
                    MyController.GetSpecificLayout(currentPage, title);
                    MyController.GetPreviewPage(_currentPreviewPage);
                    break;

                case UndoAction.MakeSmaller:
                    currentPage = (int)undoInfo._undoInfo[0];
                    title = (string)undoInfo._undoInfo[2];
                    MyController.GetSpecificLayout(currentPage, title);
                    MyController.GetPreviewPage(_currentPreviewPage);
                    break;
            }
            UpdateLayoutButtons();
        }

        private void addPageTextBtn_Click(object sender, EventArgs e)
        {
            this.DisposeEditPanels();

            // hide the page text layer to get the freeze correct
            int pageTextIndex = pagePreviewComposition.GetLayerIndex("text");
            if (pageTextIndex >= 0)
                pagePreviewComposition.SetLayerVisibility(pageTextIndex, false);

            // get a "freeze" of the page
            Image imageCopy = pagePreviewComposition.Freeze();

            // restore the page text layer
            if (pageTextIndex >= 0)
                pagePreviewComposition.SetLayerVisibility(pageTextIndex, true);

            MyController.AddPageTextButtonClicked(_currentPreviewPage, imageCopy);
        }

        /// <summary>
        /// Edits an affected picture
        /// </summary>
        private void editPictureBtn_Click(object sender, EventArgs e)
        {
            pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.None;

            if (_editPanel == null)
            {
                _editPanel = new FormEditPicturePanelXL(this);
            }
            _editPanel.Owner = this;
            _editPanel.Location = new Point(1480, 89);
            _editPanel.Show();
        }

        private void editPageBtn_Click(object sender, EventArgs e)
        {
            if (_editPagePanel == null)
            {
                _editPagePanel = new FormEditPagePanelXL(this, _clipboardPictures);
            }
            _editPagePanel.SetAddPageButtonEnabled(!(MyController.NumberOfPages == MyController.MaxNumberOfPages));
            _editPagePanel.SetDeletePictureButtonEnabled((MyController.GetNumberOfPicturesOnPage(_currentPreviewPage) > 1));
            _editPagePanel.showAddPageButton = false;
            _editPagePanel.showClipboard = false;
            _editPagePanel.Owner = this;
            _editPagePanel.Location = new Point(1480, 89);
            _editPagePanel.Show();
        }

        /// <summary>
        /// Edit effects for the collage page
        /// </summary>
        private void effectsBtn_Click(object sender, EventArgs e)
        {
            if (_effectsPanel == null)
                _effectsPanel = new FormEffectsPanelXL(this);
            PageInfo page = null;
            page = pagePreviewComposition.Tag as PageInfo;
            _effectsPanel.Effects["Effect.DropShadow"] = page._dropShadowsEnabled;
            _effectsPanel.Effects["Effect.Border"] = page._bordersEnabled;
            _effectsPanel.showApplyToPageBook = false;
            _effectsPanel.UpdateButtons();
            _effectsPanel.Owner = this;
            _effectsPanel.Location = new Point(1480, 89);
            _effectsPanel.Show();
        }

        /// <summary>
        /// Gets called when we try capture a pic from the big preview
        /// to move to the small preview.
        /// </summary>
        private void pagePreviewComposition_MouseDown(object sender, MouseEventArgs e)
        {
            if (pagePreviewComposition.MouseMode == ImaCompositionEditor.EditMode.Drag)
            {
                // Check if we are on a picture
                if (_selectedPictureInfo != null)
                {
                    int[] layersAtPoint = pagePreviewComposition.GetLayersAtPoint(e.Location);

                    // The first layer is always the image. The picture is always second layer                
                    if ((layersAtPoint != null) && (layersAtPoint.Length > 0))
                    {                        
                        // we have a valid viewer to capture the image from.
                        _dragWindow = new DragWindow();
                        _dragWindow.Opacity = 0.5;
                        _dragWindow.Location = PointToScreen(
                            new Point(pagePreviewComposition.Location.X + e.X - _selectedPictureInfo._picture.Width / 8,
                                      pagePreviewComposition.Location.Y + e.Y - _selectedPictureInfo._picture.Height / 8));

                        _dropPosition = _dragWindow.Location;
                        _dragWindow.Image = _selectedPictureInfo._picture;
                        _dragWindow.TopMost = true;
                        _dragWindow.Show();

                        // we want to size the drag window so we can know it is in "drag" mode instead of
                        // just display mode.
                        _dragWindow.Width = _dragWindow.Image.Width / 4;
                        _dragWindow.Height = _dragWindow.Image.Height / 4;

                        _dragWindow.BringToFront();
                        _dragWindow.StartDragging(this);
                    }
                }
            }
        }

        /// <summary>
        /// Implementation of IDragWindowTarget. Gets called when the drag window is
        /// moved via the mouse.
        /// </summary>
        public Point Position
        {
            set
            {
                _dropPosition = value;
            }
        }

        public void WasLetGo(DragWindow dw)
        {
            // capture the point in screen coordinates...
            if (pagePreviewComposition.Bounds.Contains(PointToClient(_dropPosition)))
            {
                int[] layersAtPoint = pagePreviewComposition.GetLayersAtScreenPoint(_dropPosition);

                // The first layer is the background, then the pictures.
                if ((layersAtPoint != null) && (layersAtPoint.Length > 0) && (_selectedLayerIndex != 0) && (layersAtPoint[0] != _selectedLayerIndex))
                {
                    // Get the picture we are swapping out
                    PictureInfo oldPicInfo = pagePreviewComposition.GetLayerTag(_selectedLayerIndex) as PictureInfo;

                    // Get the new picture
                    PictureInfo newPicInfo = pagePreviewComposition.GetLayerTag(layersAtPoint[0]) as PictureInfo;

                    ArrayList undoInfo = new ArrayList();
                    undoInfo.Add(_currentPreviewPage);
                    undoInfo.Add(newPicInfo.Copy());                    // order gets swapped here...
                    undoInfo.Add(oldPicInfo.Copy());

                    MyController.SwapPicturesInPage(_currentPreviewPage, oldPicInfo, newPicInfo);
                    _undoStack.Push(new UndoStackInfo(UndoAction.SwapPictures, undoInfo));
                    MyController.GetPreviewPage(_currentPreviewPage);

                    // Since this is something they can undo, then don'r enable undone
                    UpdateLayoutButtons();
                }
            }
            //If we release the picture in the editpage panel we will remove the picture and bring it to the paging panel
            else if (_editPagePanel != null)
            {
                PictureInfo pic = pagePreviewComposition.GetLayerTag(_selectedLayerIndex) as PictureInfo;
                bool worked = _editPagePanel.dropPicOnClipboard(pic, _dropPosition);
                if (worked)
                {
                    MyController.DeletePictureFromPage(_currentPreviewPage, pic);
                    MyController.GetPreviewPage(_currentPreviewPage);
                }
            }
            _dropPosition = new Point(0, 0);
            if (_dragWindow != null)
            {
                _dragWindow.Dispose();
                _dragWindow = null;
            }
        }

        #region IEditPicturePanel Members

        public void anyButtonClick(string buttonTag)
        {
            if (_selectedPictureInfo != null)
            {
                _undoStack.Clear();
                UpdateLayoutButtons();

                switch (buttonTag)
                {
                    case "ZoomIn":
                        pagePreviewComposition.ZoomLayerIn(_selectedLayerIndex);
                        break;
                    case "ZoomOut":
                        pagePreviewComposition.ZoomLayerOut(_selectedLayerIndex);
                        break;
                    case "moveLeft":
                        pagePreviewComposition.PanLayerRoi(_selectedLayerIndex, ImaCompositionEditor.RoiPanDirection.Left);
                        break;
                    case "moveRight":
                        pagePreviewComposition.PanLayerRoi(_selectedLayerIndex, ImaCompositionEditor.RoiPanDirection.Right);
                        break;
                    case "moveUp":
                        pagePreviewComposition.PanLayerRoi(_selectedLayerIndex, ImaCompositionEditor.RoiPanDirection.Up);
                        break;
                    case "moveDown":
                        pagePreviewComposition.PanLayerRoi(_selectedLayerIndex, ImaCompositionEditor.RoiPanDirection.Down);
                        break;

                    // XL Edit Buttons (bottom panel)
                    case "Rotate":
                        _rotateEnabled = false;
                        MyController.RotatePicture(_currentPreviewPage, _selectedPictureInfo);
                        MyController.GetPreviewPage(_currentPreviewPage);
                        break;
                    case "Enhancement":
                        DisposeEditPanels();
                        MyController.EnhancePictureEdit(_currentPreviewPage, _selectedPictureInfo);
                        break;
                    case "RetouchEditButton":
                        DisposeEditPanels();
                        MyController.RetouchPictureEdit(_currentPreviewPage, _selectedPictureInfo);
                        break;
                    case "PetEyeEditButton":
                        DisposeEditPanels();
                        MyController.PetEyePictureEdit(_currentPreviewPage, _selectedPictureInfo);
                        break;
                    case "RedEyeEditButton":
                        DisposeEditPanels();
                        MyController.RedEyePictureEdit(_currentPreviewPage, _selectedPictureInfo);
                        break;
                    case "BritContEditButton":
                        DisposeEditPanels();
                        MyController.BritContPictureEdit(_currentPreviewPage, _selectedPictureInfo);
                        break;
                    case "SepiaEditButton":
                        DisposeEditPanels();
                        MyController.SepiaPictureEdit(_currentPreviewPage, _selectedPictureInfo);
                        break;
                    case "ColorAdjustEditButton":
                        DisposeEditPanels();
                        MyController.ColorAdjustPictureEdit(_currentPreviewPage, _selectedPictureInfo);
                        break;
                    case "VibrancyEditButton":
                        DisposeEditPanels();
                        MyController.ColorRestoreEdit(_currentPreviewPage, _selectedPictureInfo);
                        break;
                    case "ZoomCropEditButton":
                        DisposeEditPanels();
                        MyController.ZoomCropPictureEdit(_currentPreviewPage, _selectedPictureInfo);
                        break;
                    case "AddTextEditButton":
                        DisposeEditPanels();
                        MyController.AddPictureTextEdit(_currentPreviewPage, _selectedPictureInfo);
                        break;
                }
            }
        }

        public bool moveDownEnabled
        {
            get
            {
                ImaCompositionEditor.RoiPanDirection directions = this.pagePreviewComposition.CanPanLayerRoi(this._selectedLayerIndex);
                bool panDown = ((directions & ImaCompositionEditor.RoiPanDirection.Down) == ImaCompositionEditor.RoiPanDirection.Down);
                return panDown;
            }
            set { ;}
        }

        public bool moveLeftEnabled
        {
            get
            {
                ImaCompositionEditor.RoiPanDirection directions = this.pagePreviewComposition.CanPanLayerRoi(this._selectedLayerIndex);
                bool panLeft = ((directions & ImaCompositionEditor.RoiPanDirection.Left) == ImaCompositionEditor.RoiPanDirection.Left);
                return panLeft;
            }
            set { ;}
        }

        public bool moveRightEnabled
        {
            get
            {
                ImaCompositionEditor.RoiPanDirection directions = this.pagePreviewComposition.CanPanLayerRoi(this._selectedLayerIndex);
                bool panRight = ((directions & ImaCompositionEditor.RoiPanDirection.Right) == ImaCompositionEditor.RoiPanDirection.Right);
                return panRight;
            }
            set { ;}
        }

        public bool moveUpEnabled
        {
            get
            {
                ImaCompositionEditor.RoiPanDirection directions = this.pagePreviewComposition.CanPanLayerRoi(this._selectedLayerIndex);
                bool panUp = ((directions & ImaCompositionEditor.RoiPanDirection.Up) == ImaCompositionEditor.RoiPanDirection.Up);
                return panUp;
            }
            set { ;}
        }

        public bool zoomInEnabled
        {
            get
            {
                return pagePreviewComposition.CanZoomLayerIn(_selectedLayerIndex);
            }
            set { ;}
        }

        public bool zoomOutEnabled
        {
            get
            {
                return pagePreviewComposition.CanZoomLayerOut(_selectedLayerIndex);
            }
            set { ;}
        }

        public bool editPanelClosed
        {
            get { return false; }
            set
            {
                pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.Drag;
            }
        }
        #endregion

        #region IEffectsPanel Members

        /// <summary>
        /// Applies the clicked effect to whatever other effects are set 
        /// </summary>
        /// <param name="effectClicked">The name name of the effect clicked</param>
        public void ApplyEffects(string effectClicked)
        {
            _undoStack.Clear();
            UpdateLayoutButtons();

            PageInfo page = null;     // for now just apply to page           
            switch (effectClicked)
            {
                case "Effect.DropShadow":
                    bool dropShadow = _effectsPanel.Effects[effectClicked];
                    page = pagePreviewComposition.Tag as PageInfo;
                    page._dropShadowsEnabled = dropShadow;
                    DoPreviewPageReady(_currentPreviewPage, page);
                    break;
                case "Effect.Border":
                    bool border = _effectsPanel.Effects[effectClicked];
                    page = pagePreviewComposition.Tag as PageInfo;
                    page._bordersEnabled = border;
                    DoPreviewPageReady(_currentPreviewPage, page);
                    break;
            }
        }

        /// <summary>
        /// Gets/Sets whether to apply to the page
        /// </summary>
        public bool ApplyToPage
        {
            get { return _applyEffectsToPage; }
            set { _applyEffectsToPage = value; }
        }

        /// <summary>
        /// gets sets whether to apply to whole book
        /// </summary>
        public bool ApplyToBook
        {
            get { return _applyEffectsToBook; }
            set { _applyEffectsToBook = value; }
        }

        /// <summary>
        /// Gets or sets the value that indicates whether the effects panel 
        /// is closed or displayed
        /// </summary>
        public bool EffectsPanelClosed
        {
            get { return false; }
            set { /*nothing I can see to do here*/ }
        }

        #endregion

        #region IEditPagePanel Members

        /// <summary>
        /// Adds a picture to the page
        /// </summary>
        /// <param name="picInfo">The PictureInfo to add</param>
        /// <param name="page">Allows the caller to know what page 
        /// the image was successfully added to</param>
        /// <returns>True upon success</returns>
        public bool AddPictureToPageLargePreview(PictureInfo picInfo, Point dropPoint, out int page)
        {
            _undoStack.Clear();
            UpdateLayoutButtons();
           
            page = 0;

            try
            {
                if ((_currentPreviewPage == 0) && (MyController.GetNumberOfPicturesOnPage(_currentPreviewPage) < MyController.MaxPicturesPerPage))
                {
                    PictureInfo tmpPicInfo = picInfo;
                    MyController.AddPictureToPage(tmpPicInfo, _currentPreviewPage);
                    MyController.GetPreviewPage(_currentPreviewPage);
                
                    return true;
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("FormAutoCollageComposition: Error adding the image to the page:" + e + e.StackTrace);
                return false;
            }
                
            return false;
        }

        public bool AddPictureToPageOnSmoothScroller(PictureInfo picInfo, Point dropPoint, out int page)
        {
            page = 0;
            return false;
        }

        public void ShowMaxPicturesPerPageWarning(Form owner)
        {
            string messageKey = "FormPhotoBookComposition.MaxPicturesPerPageReached";
            ShowMessageBoxWarning(messageKey, new string[] { MyController.MaxPicturesPerPage.ToString() }, owner);
        }

        public void editPageButtonClick(string buttonTag)
        {
            switch (buttonTag)
            {
                case "getMorePictures":
                    DisposeEditPanels();                    
                    _morePicturesPanel = new FormMorePicturesPanelXL(this, MyController.CurrentProductItems);
                    _morePicturesPanel.Owner = this;
                    _morePicturesPanel.Location = new Point(1480, 89);
                    _morePicturesPanel.Show();
                    break;
                case "deletePicture":
                    _undoStack.Clear();
                    UpdateLayoutButtons();
                    PictureInfo delPic = pagePreviewComposition.GetLayerTag(_selectedLayerIndex) as PictureInfo;
                    MyController.DeletePictureFromPage(_currentPreviewPage, delPic);
                    _selectedLayerIndex = 1;
                    MyController.GetPreviewPage(_currentPreviewPage);
                    break;
                case "changeBackground":
                    if (MyController.MyPicturesTheme)
                    {
                        DisposeEditPanels();
                        _changeBackgroundPanel = new FormChangeBackgroundPanelXL(this, MyController.InputSources());
                        _changeBackgroundPanel.Owner = this;
                        _changeBackgroundPanel.Location = new Point(1480, 89);
                        _changeBackgroundPanel.Show();
                    }
                    else if (MyController.MyPhotoBookTheme)
                    {
                        DisposeEditPanels();
                        if (MyController.IsPlainTheme())
                        {
                            _changeBackgroundPanel = new FormChangeBackgroundPanelXL(this, MyController.GetGraphicBackgrounds());
                        }
                        else
                        {
                            _changeBackgroundPanel = new FormChangeBackgroundPanelXL(this, MyController.GetPhotobookBackgrounds());
                        }
                        _changeBackgroundPanel.Owner = this;
                        _changeBackgroundPanel.Location = new Point(1480, 89);
                        _changeBackgroundPanel.Show();
                    }
                    else
                    {
                        DisposeEditPanels();
                        _changeBackgroundPanel = new FormChangeBackgroundPanelXL(this, MyController.GetGraphicBackgrounds());
                        _changeBackgroundPanel.Owner = this;
                        _changeBackgroundPanel.Location = new Point(1480, 89);
                        _changeBackgroundPanel.Show();
                    }
                    break;
                case "movePicture":
                    break;
            }
        }

        /// <summary>
        /// Wired to the thumbnail picture in the clipboard portion of the editpage panel; nothing to do on this screen.
        /// </summary>
        public void clipboardImageClick(object sender, EventArgs e)
        {
        }

        public void clipboardImageMouseMove(object sender, MouseEventArgs m)
        {
        }

        public void clipboardImageMouseUp(object sender, MouseEventArgs m)
        {
        }

        public void clipboardImageMouseDown(object sender, MouseEventArgs m)
        {
        }

        public bool EditPagePanelClosed
        {
            get { return true; /*setting to true means this screen will handle the back and next buttons...*/ }
            set { }
        }

        #endregion

        #region IBrowsePanel Members

        public void UnSelectImage()
        {
            pagePreviewComposition.SelectedLayerIndex = -1;
        }

        public void SelectImage()
        {
            PageInfo page = null;
            page = pagePreviewComposition.Tag as PageInfo;

            if (page._pictures.Count > 0)
            {
                if (pagePreviewComposition.SelectedLayerIndex <= 0)
                {
                    // this should be a valid value for the picture location (this issue was
                    // first seen when moving the slider back to the left all the way...)
                    pagePreviewComposition.SelectedLayerIndex = 1;
                }
            }
        }

        public int CurrentPreviewPage
        {
            get { return _currentPreviewPage; }
        }

        public Rectangle previewerBounds
        {
            get { return pagePreviewComposition.Bounds; }
        }

        #endregion

        #region IChangeBackgroundPanel Members

        /// <summary>
        /// unaffected by any panel events...
        /// </summary>
        public void backgroundPanelImaViewer_MouseMove(object sender, MouseEventArgs m)
        {
        }

        public void backgroundPanelImaViewer_MouseDown(object sender, MouseEventArgs m)
        {
        }

        public void backgroundPanelImaViewer_MouseUp(object sender, MouseEventArgs m)
        {
        }

        public void backgroundPanelImaViewer_Click(object sender, EventArgs e)
        {
        }

        public Rectangle scrollerBounds
        {
            get { return pagePreviewComposition.Bounds; }
        }

        public void ApplyBackgroundToLargePreview(int backgroundIndex)
        {
            _undoStack.Clear();
            UpdateLayoutButtons();
            MyController.ApplyBackground(backgroundIndex);
            MyController.GetPreviewPage(_currentPreviewPage);
        }

        public void ApplyGraphicBackgroundToLargePreview(int backgroundIndex)
        {
            _undoStack.Clear();
            UpdateLayoutButtons();
            MyController.ApplyGraphicBackground(backgroundIndex);
            MyController.GetPreviewPage(_currentPreviewPage);
        }

        public void ApplyBackgroundToSmoothScroller(int backgroundIndex, Point _dropPosition)
        {
        }

        public void ApplyPictureBackgroundToLargePreview(int imageIndex)
        {
            try
            {
                _undoStack.Clear();
                UpdateLayoutButtons();
                MyController.ApplyPictureToBackground(imageIndex);
                MyController.GetPreviewPage(_currentPreviewPage);
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception in ApplyPictureBackgroundToLargePreview(): " + e.ToString());
            }
        }

        public void ApplyPictureBackgroundToSmoothScroller(int imageIndex, Point _dropPosition)
        {
        }

        public void changeBackgroundButtonClick(string buttonTag)
        {
            switch (buttonTag)
            {
                case "changeTheme":
                    DisposeEditPanels();
                    _wasOnPicturesState = false;
                    MyController.ChangeBackground();
                    break;
                case "useMyPicture":
                    DisposeEditPanels();
                    _changeBackgroundPanel = new FormChangeBackgroundPanelXL(this, MyController.InputSources());
                    _changeBackgroundPanel.Owner = this;
                    _changeBackgroundPanel.Location = new Point(1480, 89);
                    _changeBackgroundPanel.Show();
                    break;
                case "changeInput":
                    DisposeEditPanels();
                    _wasOnPicturesState = true;
                    MyController.ChangeInput();
                    break;
            }
        }

        #endregion

        #region IMorePicturesPanel Members

        /// <summary>
        /// This method will be called when we drag and drop a picture
        /// </summary>        
        /// <param name="imageIndex">The soruce of the PictureInfo from MyController</param>
        /// <returns>True upon success</returns>
        public bool AddNewPictureToPageLargePreview(int imageIndex, Point dropPoint)
        {
            _undoStack.Clear();
            UpdateLayoutButtons();
            try
            {
                if ((_currentPreviewPage == 0) && (MyController.GetNumberOfPicturesOnPage(_currentPreviewPage) < MyController.MaxPicturesPerPage))
                {
                    MyController.AddNewPictureToPage(imageIndex, _currentPreviewPage);
                    MyController.GetPreviewPage(_currentPreviewPage);

                    return true;
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("FormAutoCollageComposition: Error adding the image to the page:" + e + e.StackTrace);
                return false;
            }
            return false;
        }

        public bool AddNewPictureToPageOnSmoothScroller(int imageIndex, Point dropPoint)
        {
            return false;
        }

        public void morePicturesButtonClick(string buttonTag)
        {
            switch (buttonTag)
            {
                case "changeInput":
                    DisposeEditPanels();
                    MyController.ChangeInput();
                    break;
            }
        }

        public bool MorePicturesPanelVisible
        {
            set { MyController.MorePicturesPanelVisible = value; }
        }

        public bool ChangeBackgroundPanelVisible
        {
            set { MyController.ChangeBackgroundPanelVisible = value; }
        }

        #endregion

        #region IBaseEditPanel Members

        public void editPanelClosedNamed(string name)
        {
            switch (name)
            {
                case "FormMorePicturesPanel":
                    break;
                case "TextOptionsPanel":
                    break;              // ignore, assume I don't need to do anything
                case "ColorSelectionPanel2":
                    break;              // ignore, assume I don't need to do anything
                case "PositionDialog":
                    break;              // ignore, assume I don't need to do anything
                case "AlignmentDialog":
                    break;              // ignore, assume I don't need to do anything
                case "ColorSelectionDialog2":
                    break;              // ignore, assume I don't need to do anything
                case "FontSelectionPanel2":
                    break;              // ignore, assume I don't need to do anything
            }
        }

        #endregion

        #region IKioskView implementations

        /// <summary>
        /// Called when this view becomes active again after being suspended
        /// </summary>
        public void KioskViewReActivated()
        {
        }

        /// <summary>
        /// Called when a higher priority view is about to become active
        /// </summary>
        public void KioskViewSuspended()
        {
            _logger.LogInfo("Form is no longer in the front.  We will dismiss the edit panels because it may block other forms and dialogs");

            DisposeEditPanels();
        }

        #endregion

        #region IEditPicturePanel Members

        /// <summary>
        /// Gets/Sets whether the rotate button should be enabled or not
        /// </summary>
        public bool rotateEnabled
        {
            get { return _rotateEnabled; }
            set { _rotateEnabled = value; }
        }

        #endregion

        #region Media Removed

        protected override bool MediaRemovedRetry()
        {
            RemoveEventHandlers();
            MyController.ClearOutEverything();
            MyController.EnteringForm();

            // Hook up the event(s) for the LayoutPages() method
            MyController.PageLayoutProgress += new FormAutoCollageComposition.PageLayoutProgressHandler(MyController_PageLayoutProgress);
            MyController.PageLayoutComplete += new FormAutoCollageComposition.PageLayoutCompleteHandler(MyController_PageLayoutComplete);

            // Hook up the event(s) for preview page processing
            MyController.PreviewPageReady += new FormAutoCollageComposition.PreviewPageReadyHandler(MyController_PreviewPageReady);

            MyController.LayoutPages();

            return true;
        }

        #endregion

        #region IThumbSelectImageBrowsePanel implementation

        public bool IsVideoSource(int index)
        {
            return false;
        }

        public bool IsVideoFrameExtractionSupported(int index)
        {
            return false;
        }

        public bool IsVideoSelectable
        {
            get { return false; }
        }

        public string VideoTime(int index)
        {
            return "";
        }

        public void ExtractVideoThumbnailClicked(int index)
        { }

        public int InitialDisplayImageIndex
        { 
            get { return 0; }
        }

        public int NumberOfSelectableThumbnails
        {
            get { return 0; }
        }

        #endregion
    }
}
