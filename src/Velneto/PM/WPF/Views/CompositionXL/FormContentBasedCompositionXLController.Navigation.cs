/*
 * Drives the composition screen through its navigation lifecycle: entering the form, continuing to
 * the next step, going back, starting over, timing out, and placing a tapped image into the
 * product. EnteringForm2 reads content info and flags from the shared State dictionary and maps
 * the content class to a CardClass with per-product UI settings. It then builds the product, picks
 * up edits made on other screens and resets the editor. ContinuePressed and HandlePrevious check
 * the product and clean up State before calling Navigate or the base handler. The work is
 * bracketed by ShowProgress and a HideProgress queued on the application dispatcher, and
 * NavigationEnabled is switched off while the form is being set up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using SD = System.Drawing;
using WF = System.Windows.Forms;
using SW = System.Windows;

using Velneto.MITETEC.Helpers;
using KPKXL = Velneto.MITETEC;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponents;
using Velneto.PM.GUIComponentsXL;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.ImageEdit;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.Views.Preview;
using Velneto.PM.WPF.CommonXL;
using Velneto.PM.WPF.Views.CompositionXL;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.Collage;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.Gui.WPF;

using Velneto.PM.WPF.Views.CompositionXL.Common;
namespace Velneto.PM.WPF.Views.CompositionXL
{
    public partial class FormContentBasedCompositionXLController : CompositionControllerBase, FormContentBasedCompositionXL.IController, IBottomTrayContent, Velneto.PM.WPF.Models.IBackgroundSelection
    {

        public void EnteringForm2()
        {
            // Progress stays shown and navigation stays disabled for the whole setup.
            // NavigationEnabled is turned back on near the end of this method, and HideProgress is
            // queued on the dispatcher as the last step.
            ShowProgress();
            NavigationEnabled = false;
            if (YourTextBox != null)
            {
                YourTextBox.Text = "";
            }
            // The Usage string is parsed into _cardUsage only when it exactly names a defined
            // MGCHelper.Usage member; Enum.IsDefined compares names case-sensitively. Otherwise
            // _cardUsage keeps whatever value it held before.
            if (State.Contains("CreativeGreetingsProductContentInfo"))
            {
                _contentInfo = State["CreativeGreetingsProductContentInfo"] as IContentInfo;
                if (_contentInfo.Usage != null && Enum.IsDefined(typeof(MGCHelper.Usage), _contentInfo.Usage))
                {
                    _cardUsage = (MGCHelper.Usage)Enum.Parse(typeof(MGCHelper.Usage), _contentInfo.Usage);
                }
            }

            //	 We need to remove this to get rid of the "back" bug
            if (State.Contains("CreativeGreetingsProduct"))
            {
                State.Remove("CreativeGreetingsProduct");
            }
            // Any tile product instance left in State is dropped on entry; CleanUpState removes
            // the same key when leaving backwards.
            if (State.Contains("wrap-paper-tile-product-instance"))
            {
                State.Remove("wrap-paper-tile-product-instance");
            }

            // An explicit CreativeContentCategory takes priority over NavigationPath, and when
            // neither key is present the category becomes an empty string. For example, with both
            // keys in State, CreativeContentCategory is used. The "as string" cast yields null if
            // the stored value is not a string.
            if (State.Contains("NavigationPath") && !State.Contains("CreativeContentCategory"))
            {
                _creativeContentCategory = State["NavigationPath"] as string;
            }
            else if (State.Contains("CreativeContentCategory"))
            {
                _creativeContentCategory = State["CreativeContentCategory"] as string;
            }
            else
            {
                _creativeContentCategory = "";
            }

            // The match on the content class is exact and case-sensitive. A class not listed here
            // leaves CardClass and every flag as it was. Several spellings share one class, for
            // example "Border", "Custom Border" and "Bordered Canvas" all become CardClass.Border.
            switch (_contentInfo.Class)
            {
                case "Photo Greeting Card":
                    CardClass = MGCHelper.CardClass.PhotoGreetingCard;
                    break;

                case "Stationery Greeting Card":
                    CardClass = MGCHelper.CardClass.StationaryGreetingCard;
                    break;

                case "Writeable Greeting Card":
                    CardClass = MGCHelper.CardClass.WritableGreetingCard;
                    break;

                case "Photo Greeting Card Flat":
                    CardClass = MGCHelper.CardClass.PhotoGreetingCardFlat;
                    break;

                case "Banner":
                    CardClass = MGCHelper.CardClass.Banner;
                    ShowChangeDesignButton = true;
                    EditorTextEditMaxWidth = 840;
                    break;

                case "Mugs":
                    CardClass = MGCHelper.CardClass.Mug;
                    ShowChangeDesignButton = true;
                    // Only plain mugs consult ShouldShowMugColorsButton; the travel mug case below
                    // never sets the colors button.
                    ShowMugColorsButton = ShouldShowMugColorsButton();
                    SetProductImage();
                    ShowProductImage = true;
                    EditorTextEditMaxWidth = 740;
                    break;

                case "Travel Mugs":
                    CardClass = MGCHelper.CardClass.TravelMug;
                    ShowChangeDesignButton = true;
                    SetProductImage();
                    ShowProductImage = true;
                    EditorTextEditMaxWidth = 740;
                    break;

                case "Ornament":
                    CardClass = MGCHelper.CardClass.Ornament;
                    break;

                case "SnowflakeOrnament":
                    CardClass = MGCHelper.CardClass.SnowflakeOrnament;
                    break;

                case "SnowGlobe":
                    CardClass = MGCHelper.CardClass.SnowGlobe;
                    break;

                case "TwoPackMagnet":
                    CardClass = MGCHelper.CardClass.TwoPackMagnet;
                    ShowRotateMagnetButton = true;
                    SmallCardTextVisible = false;
                    break;

                case "Desk Cube":
                    CardClass = MGCHelper.CardClass.DeskCube;
                    break;

                case "Ornament Cube":
                    CardClass = MGCHelper.CardClass.OrnamentCube;
                    break;

                case "Custom Panel":
                    CardClass = MGCHelper.CardClass.CustomPanel;
                    break;

                case "Bamboo Ornament":
                    CardClass = MGCHelper.CardClass.BambooOrnament;
                    ShowChangeDesignButton = true;
                    break;

                case "Coaster":
                    CardClass = MGCHelper.CardClass.Coaster;
                    break;

                case "SportsMug":
                    CardClass = MGCHelper.CardClass.SportsMug;
                    break;

                case "KeyRing":
                    CardClass = MGCHelper.CardClass.KeyRing;
                    break;

                case "Border":
                case "Custom Border":
                case "Bordered Canvas":
                    CardClass = MGCHelper.CardClass.Border;
                    ShowChangeDesignButton = true;
                    break;

                case "Wrapping Paper Tile":
                case "Wrapping Paper":
                    CardClass = MGCHelper.CardClass.WrappingPaper;
                    ShowChangeDesignButton = true;
                    // The wrapping paper product is built here only when its content info is
                    // already in State; otherwise only the class and the change-design button are
                    // set.
                    if (State.Contains("WrappingProductContentInfo"))
                    {
                        WrappingPaperContentInfo = State["WrappingProductContentInfo"] as IContentInfo;
                        CreateTheWrappingPaperProduct();
                    }
                    break;

                case "Annual Calendar":
                    CardClass = MGCHelper.CardClass.Calendar;
                    ShowChangeDesignButton = true;
                    break;

                case "Hanging Photo Strip":
                    CardClass = MGCHelper.CardClass.HangingPhotoStrip;
                    // The border controls are shown, and forced to stay expanded, only when the
                    // white-border content info is present in State.
                    if (State.Contains("hanging-photo-strip-white-border-contentInfo"))
                    {
                        this.ShowChangeWhiteBorderButton = true;
                        this.ChangeWhiteBorderExpanded = true;
                        this.ChangeWhiteBorderAlwaysExpanded = true;
                        // Reached only when both border flags hold the same value. The block
                        // records "NoBorder" as the border type and then reassigns
                        // NoBorderSelected from WhiteBorderSelected.
                        if (this.WhiteBorderSelected == this.NoBorderSelected)
                        {
                            this.NoBorderSelected = true;
                            _borderType = "NoBorder";
                            this.NoBorderSelected = !this.WhiteBorderSelected;
                        }
                        // Lets bindings re-read the border button text after the border flags
                        // change.
                        RaisePropertyChanged("BorderButtonText");
                    }
                    break;
            }

            // Only a strictly wider-than-tall design counts as landscape, so a square design is
            // portrait. For example, 6 by 4 is Landscape and 5 by 5 is Portrait.
            if (_contentInfo.Width > _contentInfo.Height)
            {
                _cardOrientation = MGCHelper.Orientation.Landscape;
            }
            else
            {
                _cardOrientation = MGCHelper.Orientation.Portrait;
            }

            if (State.Contains("is-royalty-based"))
            {
                State.Remove("is-royalty-based");
            }

            // Runs after CardClass, orientation and any wrapping paper product have been set
            // above; premium setup and text colors follow it.
            CreateTheProduct();

            PremiumProductSetup();

            TextColors = this.CreateTextColors();
            RaisePropertyChanged("TextColors");
            // IsRoyalty is true only when _gcpi implements ISupplyContentVendorInfo, its lookup ID
            // is non-empty, and the helper reports that ID as royalty based. Any other case,
            // including a null _gcpi, gives false.
            string sContentId = (_gcpi as ISupplyContentVendorInfo)?.RoyaltyBasedLookupID;
            IsRoyalty = !string.IsNullOrEmpty(sContentId) && RoyaltyBasedContentHelper.Instance.IsRoyaltyBased(sContentId);

            // Because "image-to-edit" is also removed here, the image pickup block below is
            // skipped on this entry.
            if (State.Contains("card-text-edit")) // made changes to one of the smaller faces
            {
                State.Remove("card-text-edit");
                State.Remove("image-to-edit");
            }

            if (State.Contains("card-picture-text-edit")) // made changes to one of the smaller faces
            {
                State.Remove("card-picture-text-edit");
                CropPreviewOpen = false;
                EditsTrayOpen = false;
            }

            // The edited item is pushed into the edit helper only while the edits tray is open and
            // State holds an IProductItem. The low-resolution warning is refreshed either way.
            if (State.Contains("image-to-edit")) // made changes to a picture in a hole; pick up the changes
            {
                if (this.EditsTrayOpen)
                {
                    IProductItem editItem = State["item-to-edit"] as IProductItem;
                    if (editItem != null)
                    {
                        EditHelperInstance.CurrentProductItem = editItem;
                    }
                }

                this.UpdateLowResolutionWarning();
            }

            // The stored hole index must be a boxed int for this cast; -1 means no hole is
            // selected.
            if (State.Contains("GreetingCard-Current-Hole-Index")) // no changes made, but hole could have changed
            {
                this.SelectedInputIndex = (int)this.State["GreetingCard-Current-Hole-Index"];
            }
            else
            {
                this.SelectedInputIndex = -1;
            }

            // The selected set is rebuilt when it is empty or when State asks for more pictures.
            if (SelectedSet.Count == 0 || State.Contains("addMorePictures"))
            {
                InitializeSelectedSet();
            }

            InitShowBorder();   // if showing border, must initialized before coming in here

            // The delete button is shown whenever the card has at least one freeform or fixed
            // image hole.
            if (NumberFFImageHolesInCard == 0 && NumberFixedImageHolesInCard == 0)
            {
                ShowDeletePictureButton = false;
            }
            else
            {
                ShowDeletePictureButton = true;
            }

            // All side views and face selections are cleared before InitializePageSelectionButtons
            // runs.
            TwoSidesVisible = false;
            FourSidesVisible = false;
            WrappingPaperVisible = false;
            FrontSelected = false;
            FrontInsideSelected = false;
            BackInsideSelected = false;
            BackSelected = false;

            // _skipOpenKeyboard is held true across the editor and button resets below and cleared
            // again before the method ends.
            _timeSpan = 9000;
            _textNavigationInProgress = false;
            _skipOpenKeyboard = true;
            InitializePageSelectionButtons();
            ResetWPFImaCompositionEditor();
            InitializeProductQuantity();
            FadeInButtons?.Invoke();
            UpdateCrashRecoveryData();   // no longer needed, but other things depend on the method executes, so... leave it here.

            // auto-add images to DIY ornaments, non-ornaments and two-pack magnets
            if (IsDiyOrnament || IsDiyNonOrnament || CardClass == MGCHelper.CardClass.TwoPackMagnet)
            {
                // _alreadyAutoAddedImages keeps images from being added again on later entries; in
                // the code shown it is reset only in HandlePrevious.
                if (!_alreadyAutoAddedImages)
                {
                    AutoAddImagesForDIY();
                }
            }

            // The large postcard overlay needs the back side selected and the overlay enabled;
            // otherwise it is hidden if it is currently shown. The small overlay below is only
            // ever switched on here.
            if (IsPostcardProduct && BackSelected && _postcardOverlayEnabled)
            {
                ShowPostcardOverlay = true;
            }
            else if (ShowPostcardOverlay) //already visible
            {
                ShowPostcardOverlay = false;
            }

            if (IsPostcardProduct && _postcardOverlayEnabled)
            {
                ShowSmallPostcardOverlay = true;
            }

            // Prepopulated Yard Sign Overlay
            if (IsYardSignProduct)
            {
                ShowYardSignOverlay = true;
            }

            // Prepopulated Hanging Strip Overlay
            if (CardClass == MGCHelper.CardClass.HangingPhotoStrip)
            {
                ShowHangingPhotoStripOverlay = true;
            }

            SuggestedTextVisibility = Visibility.Visible;
            _skipOpenKeyboard = false;
            NavigationEnabled = true;
            // The stored original mug product ID is cleared on every entry.
            _origMugProductID = "";
            UpdateControls();

            // BeginInvoke queues HideProgress on the application dispatcher instead of calling it
            // directly, so it runs after the current dispatcher work.
            WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() => HideProgress()));
        }

        /// <summary>
        /// Detaches the layer-changed handler and clears every editor layer; EnteringForm2 rebuilds
        /// the editor through ResetWPFImaCompositionEditor. EditorChanging is raised only for
        /// wrapped products.
        /// </summary>
        public void LeavingForm()
        {
            if (MyWpfEditor != null)
            {
                MyWpfEditor.LayerChanged -= this.WpfImaCompositionEditor_LayerChanged;
                MyWpfEditor.RemoveAllLayers(true);
            }

            TwoSidesVisible = FourSidesVisible = WrappingPaperVisible = false;
            if (this.IsWrapped)
            {
                EditorChanging?.Invoke();
            }
        }

        public void BackgroundStyleTapped(object styleViewModel)
        {
            // Does nothing without a helper. The cast throws InvalidCastException if the helper is
            // not a BackgroundHelperBase.
            if(BorderBackgroundHelper != null)
                ((BackgroundHelperBase)BorderBackgroundHelper).StyleTapped(styleViewModel);
        }

        public void BackgroundTapped(object model)
        {
            // A model that is not a DesignSelectionViewModel reaches the helper as null through
            // the "as" cast.
            if (BorderBackgroundHelper != null)
                BorderBackgroundHelper.DesignSelected(model as DesignSelectionViewModel);
        }

        /// <summary>
        /// Uses the wrapping paper product ID when State holds one, and the default preselected
        /// product ID otherwise. An empty or null ID gives an empty header; any other ID is
        /// resolved through its metric or English text key.
        /// </summary>
        public override string HeaderText
        {
            get
            {
                string id;

                if (State.Contains("WrappingPaperProductId"))
                {
                    id = State["WrappingPaperProductId"].ToString();
                }
                else
                {
                    id = KPKXL.Helpers.PreselectedProductHelper.GetDefaultProductID(State);
                }

                if (string.IsNullOrEmpty(id))
                {
                    return string.Empty;
                }
                else
                {
                    var key = MediaSupport.Instance.GetMetricOrEnglishKey(id);
                    return MediaSupport.Instance.GetTextString(key);
                }
            }
        }

        /// <summary>
        /// With a resolution warning showing, continuing needs confirmation. ContinuePressed runs
        /// from the OK command, and only if PermissionToHandleAction is true. The cancel choice has
        /// text but no command attached.
        /// </summary>
        public override void HandleAction()
        {
            if (ShowResolutionWarning)
            {
                var model = new MessageBoxModel 
                {
                    ContentText = MediaSupport.Instance.GetTextString("FormBorderComposition.ResolutionWarningMessage"), 
                    Type = MessageWindowType.Ok, 
                    OkText = "Common.IncludePicture", 
                    CancelText = "FormOrderSummary.ChangeOrderLabel", 
                    OkCommand = new RpDelegateCommand(o =>
                    {
                        if (PermissionToHandleAction) { ContinuePressed(); }
                    }, o => { return true;})
                };
                
                ShowMessage(model);

            }
            else
            {
                if (PermissionToHandleAction) { ContinuePressed(); }
            }
        }

        /// <summary>
        /// Checks run in this order: profanity in captions, then missing text on a writable card,
        /// then the picture count. Navigation happens only when all three pass.
        /// </summary>
        protected virtual void ContinuePressed()
        {
            if (TextCaptionContainsProfanity(true, false))
            {
                ShowProfanityDialog();
            }
            // Make sure the user has added text to writable cards before continuing
            else if (_cardClass == MGCHelper.CardClass.WritableGreetingCard && string.IsNullOrEmpty(WritableText))
            {
                // On OK, _actionHandled is reset. If the user is not on face 0, the editor is
                // switched back to face 0 with every selection index cleared so the text can be
                // entered there.
                var messageModel = new MessageBoxModel
                {
                    Type = MessageWindowType.Ok,
                    ContentText = MediaSupport.Instance.GetTextString("MyGreetings.WritableTextNeeded"),
                    OkText = "Common.OK",
                    OkCommand = new RpDelegateCommand(o =>
                    {
                        _actionHandled = false; 
                        if (CardFaceIndex != 0)
                        {
                            ShowProgress();
                            WpfEditorVisible = Visibility.Hidden;
                            EndEditOnCardFace(false);
                            UpdateSmallFaceSelectionButtons();
                            PagesChanging?.Invoke();
                            _autoSelectEmptyImageHole = true;
                            CardFaceIndex = 0;
                            SelectedInputIndex = -1;
                            CardFaceLayerIndex = -1;
                            AddedTextLayerIndex = -1;
                            CurrentCardSide = null;
                            ResetWPFImaCompositionEditor();
                            
                            WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() => HideProgress()));
                        }
                    }, o => { return true;})
                };
                
                ShowMessage(messageModel);
            }
            else
            {
                // Continuing requires the picture count to equal the number of fixed image holes.
                // For example, with 3 fixed holes and 2 pictures the "photos needed" message is
                // shown instead.
                if (NumberOfPicturesInCard == NumberFixedImageHolesInCard)
                {
                    ShowProgress();
                    NavigationEnabled = false;
                    // _continuePressed is true only for the duration of the save steps below and
                    // is cleared before Navigate. The selection indices are set to -1 so no hole
                    // or layer stays selected.
                    _continuePressed = true;
                    SelectedInputIndex = -1;
                    CardFaceLayerIndex = -1;
                    AddedTextLayerIndex = -1;

                    // With a hole selected on a greeting card, the editor is reset; with no hole
                    // selected, the face is updated. A selected hole on a non-greeting product
                    // gets neither.
                    if (this.SelectedInputHole != null && this.IsGreetingCard)
                    {
                        this.ResetWPFImaCompositionEditor();
                    }
                    else if (this.SelectedInputHole == null)
                    {
                        UpdateGreetingCardFace();
                    }
                    // Steps run in this order: end the face edit, save state, set up the wrapping
                    // paper instance, prepare navigation, and add DIY instruction text.
                    // HideProgress is queued before Navigate is called.
                    EndEditOnCardFace(true);
                    SaveState();
                    SetupWrappingPaperProductInstance();
                    PrepareToNavigate( false);
                    if (this.IsDiyOrnament || this.IsDiyNonOrnament)
                    {
                        this.AddInstructionText();
                    }
                    _continuePressed = false;
                    _writableCardFaceImage = null;
                    
                    WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() => HideProgress()));

                    Navigate("continue");
                }
                else
                {
                    var model = new MessageBoxModel
                    {
                        Type = MessageWindowType.Ok,
                        ContentText = MediaSupport.Instance.GetTextString("Composition.PhotosNeeded"),
                        OkText = "Common.OK",
                        OkCommand = new RpDelegateCommand(o =>
                        {
                            // Finds the first face whose picture count differs from its fixed hole
                            // count. For example, with 4 parts where face 0 is full and face 1 is
                            // short, newIndex becomes 1. If that face is not the current one, the
                            // editor switches to it.
                            _actionHandled = false;
                            int newIndex = -1;
                            FloatingEditTextButtonVisible=false;
                            CurrentCardSide = null;
                            for (int i = 0; i < ((SpecialtyProduct)MyGreetingCard).NumberOfParts; i++)
                            {
                                if (GetNumberOfPicturesOnFace(i) != NumberFixedImageHolesOnFace(i))
                                {
                                    newIndex = i;
                                    break;
                                }
                            }

                            if (newIndex > -1 && CardFaceIndex != newIndex)
                            {
                                ShowProgress();
                                WpfEditorVisible = Visibility.Hidden;
                                EndEditOnCardFace(false);
                                UpdateSmallFaceSelectionButtons();
                                PagesChanging?.Invoke();
                                _autoSelectEmptyImageHole = true;
                                CardFaceIndex = newIndex;
                                SelectedInputIndex = -1;
                                CardFaceLayerIndex = -1;
                                AddedTextLayerIndex = -1;
                                ResetWPFImaCompositionEditor();
                                
                                WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() => HideProgress()));
                            }
                            else if (AutoSelectNextImageHole())
                            {

                                SelectedInputIndex = NextEmptyImageHole;
                                MyWpfEditor.SelectLayerContentHole(0, SelectedInputIndex);
                            }
                            else if (this.IsSelectedInputHoleTextBlock)
                            {
                                ShowProgress();
                                WpfEditorVisible = Visibility.Hidden;
                                EndEditOnCardFace(false);
                                UpdateSmallFaceSelectionButtons();
                                PagesChanging?.Invoke();
                                _autoSelectEmptyImageHole = true;
                                // This branch is reached only when newIndex is -1 or equals
                                // CardFaceIndex, so the face index stays the same and only the
                                // editor is reset.
                                CardFaceIndex = newIndex > -1 ? newIndex : CardFaceIndex;
                                SelectedInputIndex = -1;
                                CardFaceLayerIndex = -1;
                                AddedTextLayerIndex = -1;
                                ResetWPFImaCompositionEditor();
                                
                                WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() => HideProgress()));
                            }
                        }, o => { return true;})
                    };

                    ShowMessage(model);
                    // When the message closes itself, the OK command is run directly so the
                    // redirect to the incomplete face still happens.
                    if (model.AutoDismissed && model.OkCommand.CanExecute(null))
                    {
                        model.OkCommand.Execute(null);
                    }
                }
            }
        }

        public bool IsSelectedInputHoleTextBlock
        {
            get
            {
                // Gives false when no hole is selected.
                return SelectedInputHole != null && SelectedInputHole.IsForATextBlock;
            }
        }

        public override void HandlePrevious()
        {
            // The tray is opened before the confirmation appears. On OK the helper events are
            // detached, State and the form's fields are cleaned up, and then base.HandlePrevious
            // runs. Cancel changes nothing.
            this.CurrentTrayPosition = "open";
            string message = MediaSupport.Instance.GetTextString("Setup.VerifyPrevious");

            MessageBoxModel model = new MessageBoxModel
            {
                Type = MessageWindowType.OkCancel,
                ContentText = message,
                OkText = "Common.OK",
                OkCommand = new RpDelegateCommand(o =>
                {
                    // Unsubscribing here keeps the background helper from calling back into this
                    // controller after leaving the form.
                    if(BorderBackgroundHelper != null)
                    {
                        BorderBackgroundHelper.TintSelected -= this.BackgroundHelper_TintSelected;
                        BorderBackgroundHelper.OnShowProgress -= this.BackgroundHelper_OnShowProgress;
                        BorderBackgroundHelper.OnHideProgress -= this.BackgroundHelper_OnHideProgress;
                        BorderBackgroundHelper.OnCreativeDesignSelected -= this.BackgroundHelper_OnCreativeDesignSelected;
                    }

                    NavigationEnabled = false;
                    CardFaceIndex = 0;

                    TwoSidesVisible = false;
                    FourSidesVisible = false;
                    WrappingPaperVisible = false;

                    RaisePropertyChanged("SmallCardFaceButtonsVisible");
                    RaisePropertyChanged("WrappingPaperVisible");
                    RaisePropertyChanged("FourSidesVisible");
                    this.EndEditOnCardFace(false);
                    this.PrepareToNavigate(true);
                    // CleanUpState runs after PrepareToNavigate(true), and the product fields and
                    // text are cleared after it.
                    this.CleanUpState();
                    this._writableCardFaceImage = null;
                    _alreadyAutoAddedImages = false;
                    _productDestination = null;
                    _sourceCollectionCreated = false;
                    WritableText = null;
                    YourText = "";
                    CardColors.Clear();
                    base.HandlePrevious();
                }, o => { return true;}),

                CancelText = "Common.Cancel",
                CancelCommand = new RpDelegateCommand(o => {}, o => { return true;}),
            };
           
            ShowMessage(model);

        }

        private void ShowLowResWarning()
        {
            MessageBoxModel model = new MessageBoxModel { ContentText = MediaSupport.Instance.GetTextString("FormPhotoIDZoopCrop.LowResWarning"), Type = MessageWindowType.Ok };
            ShowMessage(model);
        }

        /// <summary>
        /// True when any hole on the current face is a writable design text block. A null face or a
        /// face without holes gives false. The loop visits every hole, but the result would be the
        /// same if it stopped at the first match.
        /// </summary>
        private bool WritableCardFace
        {
            get
            {
                bool retVal = false;
                if (this.CurrentCardFace != null && this.CurrentCardFace.Holes.Count > 0)
                {
                    foreach (IProductInputHole hole in this.CurrentCardFace.Holes)
                    {
                        if (hole.IsWritableDesignTextBlock)
                        {
                            retVal = true;
                        }
                    }
                }
                return retVal;
            }
        }

        #region StateMethods

        /// <summary>
        /// Removes each product, face and edit key this form stores in State. Checking Contains
        /// first means a missing key is simply skipped.
        /// </summary>
        public void CleanUpState()
        {
            if (State.Contains("GreetingCard-Card-Face-Index"))
            {
                State.Remove("GreetingCard-Card-Face-Index");
            }
            if (State.Contains("current-product-instance"))
            {
                State.Remove("current-product-instance");
            }
            if (State.Contains("wrap-paper-product-instance"))
            {
                State.Remove("wrap-paper-product-instance");
            }
            if (State.Contains("wrap-paper-tile-product-instance"))
            {
                State.Remove("wrap-paper-tile-product-instance");
            }
            if (State.Contains("image-to-edit"))
            {
                State.Remove("image-to-edit");
            }
            if (State.Contains("card-orientation"))
            {
                State.Remove("card-orientation");
            }
            if (State.Contains("GreetingCard-Product-Instance-Identifier"))
            {
                State.Remove("GreetingCard-Product-Instance-Identifier");
            }
            if (State.Contains("GreetingCard-Current-Hole-Index"))
            {
                State.Remove("GreetingCard-Current-Hole-Index");
            }
            
            if(State.Contains("PremiumDesignList"))
            {
                State.Remove("PremiumDesignList");
            }

            // Two-pack magnets also drop their stored rotations. One zero-angle RotateTransform,
            // centred by the 0.5,0.5 origin, is shared by the editor and both side buttons so all
            // three return to upright.
            if (CardClass == MGCHelper.CardClass.TwoPackMagnet)
            {
                if (State.Contains("rotateSideOne"))
                {
                    State.Remove("rotateSideOne");
                }
                if (State.Contains("rotateSideTwo"))
                {
                    State.Remove("rotateSideTwo");
                }

                _sideOneRotateAngle = 0;
                _sideTwoRotateAngle = 0;

                RotateTransform transform = new RotateTransform(0);
                MyWpfEditor.RenderTransformOrigin = new SW.Point(0.5, 0.5);
                SideOneSmallButton.RenderTransformOrigin = new SW.Point(0.5, 0.5);
                SideOneSmallButton.RenderTransform = transform;
                SideTwoSmallButton.RenderTransformOrigin = new SW.Point(0.5, 0.5);
                SideTwoSmallButton.RenderTransform = transform;

                MyWpfEditor.RenderTransform = transform;
            }

            _productId = "";

            // Unless a new product is being created, the print finish entries are removed from the
            // task session's state and the "appmgr" session is restored. _mike is cleared even
            // when no session is found.
            if (!State.Contains("create-new-product"))
            {
                ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                if (session != null)
                {
                    System.Collections.Hashtable appState = session.GetBusinessObject("session-state") as System.Collections.Hashtable;

                    if (appState.Contains("thermal-print-finish"))
                    {
                        appState.Remove("thermal-print-finish");
                    }
                    if (appState.Contains("lab-print-finish"))
                    {
                        appState.Remove("lab-print-finish");
                    }
                }
                _mike = null;

                session?.RestoreSession("appmgr");
            }
        }

        #endregion StateMethods
        public override bool HandleStartOver()
        {
            // Start over is refused, and false returned, while the view is busy or a text
            // navigation is running. Otherwise _startingOver is set before navigation is prepared.
            if (ViewBusy || _textNavigationInProgress)
            {
                return false;
            }
            _startingOver = true;
           
            PrepareToNavigate(true);
            CleanUpDictionaries();
            
            return base.HandleStartOver();
        }

        private void CleanUpDictionaries()
        {
            // Calling this again does nothing, because the list is null after the first call.
            if (PremiumDesignList != null)
            {
                PremiumDesignList.Clear();
                PremiumDesignList = null;
            }
        }

        public override void HandleTimeout()
        {
            // Performs the same cleanup as start over, but without the busy check, before the base
            // timeout handling.
            PrepareToNavigate(true);
            CleanUpDictionaries();
            base.HandleTimeout();
        }

        #region PropertyFields

        public Velneto.RetailPlatform.GreetingCard.GreetingCard MyGreetingCard
        {
            get;
            set;
        }

        public Velneto.RetailPlatform.GreetingCard.GreetingCard MyWrappingPaperGreetingCard
        {
            get;
            set;
        }

        public Velneto.RetailPlatform.GreetingCard.IGreetingCardFace CurrentCardFace
        {
            get
            {
                // Returns null when there is no card or CardFaceIndex is negative; the index is
                // otherwise accepted from 0 up to NumberOfParts inclusive.
                if (MyGreetingCard != null && CardFaceIndex >= 0 && CardFaceIndex <= MyGreetingCard.NumberOfParts)
                    return MyGreetingCard.GetFace(CardFaceIndex);
                else
                    return null;
            }
        }

        #endregion

        #region CardFaceSelection

        public void ImageTapped(SelectionImageViewModel image)
        {
            // Ignores taps while an earlier placement is still running; the flag is cleared on
            // both the normal and the exception path.
            if (_imagePlacementInProgress)
            {
                return;
            }

            ShowProgress();

            try
            {
                _imagePlacementInProgress = true;
                // On a face that allows freeform images, the first image hole is selected before
                // the branches below choose an action.
                if (CanAddFFImage) // if we can add a freeform image, set the selected input hole to the first image hole we find.
                {
                    List<IProductInputHole> inputHoles = CurrentCardFace.Holes;
                    for (int i = 0; i < inputHoles.Count; i++)
                    {
                        IProductInputHole hole = inputHoles[i];
                        if (hole != null && hole.IsForAnImage)
                        {
                            OnHoleSelected(i, true);
                            break;
                        }
                    }
                }
                // An empty, selected, non-freeform image hole on a face without freeform support
                // gets the image added, and the same hole is reselected.
                if (SelectedInputHole is ProductInputFFHole == false && SelectedInputHole != null && SelectedInputHole.IsForAnImage && ActiveContentHoleEmpty && !CanAddFFImage)
                {
                    AddImageToProduct(image);
                    OnHoleSelected(SelectedInputIndex, true);
                }
                else if (CanAddFFImage)
                {
                    EndEditOnCardFace(false);
                    AddImageToProduct(image);
                    SelectedInputIndex = -1;
                    CardFaceLayerIndex = 0;
                    AddedTextLayerIndex = -1;
                    ResetWPFImaCompositionEditor();
                }
                else if (SelectedInputHole != null && SelectedInputHole.IsForAnImage && SelectedInputHole is ProductInputFFHole)
                {
                    EndEditOnCardFace(false);
                    ReplaceImageInProduct(image);
                    SelectedInputIndex = -1;
                    CardFaceLayerIndex = 0;
                    AddedTextLayerIndex = -1;
                    ResetWPFImaCompositionEditor();
                }
                else if (SelectedInputHole != null && SelectedInputHole.IsForAnImage)
                {
                    ReplaceImageInProduct(image);
                    OnHoleSelected(SelectedInputIndex, true);
                }
                else
                {
                    // Shown when no image hole is selected; this message has no OK or cancel
                    // choice.
                    MessageBoxModel model = new MessageBoxModel { ContentText = MediaSupport.Instance.GetTextString("Composition.SelectAnImageHole"), Type = MessageWindowType.None };
                    ShowMessage(model);
                }

                _imagePlacementInProgress = false;

                // After placing an image, the editor moves to the next empty image hole when
                // auto-selection finds one.
                if (AutoSelectNextImageHole())
                {
                    SelectedInputIndex = NextEmptyImageHole;
                    MyWpfEditor.SelectLayerContentHole(0, SelectedInputIndex);
                }
            }
            catch (Exception e)
            {
                // The error is logged and the flag cleared; the exception is not rethrown, so
                // HideProgress below is still queued.
                hq.LogErr("FormGreetingCardCompositionXL::AddNewPictureToPageLargePreview - " + e?.ToString() + e.StackTrace);
                _imagePlacementInProgress = false;
            }

            WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() => HideProgress()));
        }

        public bool CanAddFFImage
        {
            get
            {
                // True when the face accepts safe-region input and defines no image holes of its
                // own. For example, a face with one predefined image hole gives false.
                return CurrentCardFace.CanAddSafeRegionInput && CurrentCardFace.MaxNumPredefinedHoles(LayoutInputType.Image) == 0;
            }
        }
        #endregion
    }
}
