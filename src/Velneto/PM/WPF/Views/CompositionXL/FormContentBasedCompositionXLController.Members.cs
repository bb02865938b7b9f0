/*
 * Keeps the editing state of the content based composition screen and the handlers that change it.
 * The state is the product face being shown, the hole chosen on that face, the editor layer that
 * carries the text being edited, and many view-bound flags whose setters raise change notices.
 * Choosing a hole goes through OnHoleSelected: it ends the open layer edit, updates the hole
 * highlights, begins the new edit, and then UpdateControls recomputes every button from the chosen
 * hole. Command handlers change the product model (removing inputs, creating or deleting items,
 * rotating) and then rebuild the editor with ResetWPFImaCompositionEditor and refresh the side
 * thumbnails on a timer. CardFaceIndex, SelectedInputIndex, CardFaceLayerIndex and
 * AddedTextLayerIndex are read by most methods, so face, text and design changes reset them
 * together before the editor is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.ImageEdit;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Orientation = Velneto.RetailPlatform.Imaging.Common.Orientation;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The content based composition controller's members its other pieces use: the card face being edited (its
    /// index, holes, editable layer and text box), the view's bindings (trays, buttons, side selection), the
    /// commands the constructor makes and what they do, the picture tray (the task's selected set) and the product
    /// kind rules (greeting card, DIY ornament, postcard, yard sign).
    /// </summary>
    public partial class FormContentBasedCompositionXLController
    {
        /// <summary>
        /// The same rendering name is given to each tray view model and to the thumbnail cache
        /// built over them in InitializeSelectedSet.
        /// </summary>
        private const string PICTURE_TRAY_RENDERING = "contentbasedtray";

        private int _cardFaceIndex;
        /// <summary>
        /// Starts at -1, so SelectedInputHole is null and no hole counts as chosen until
        /// OnHoleSelected or another handler sets an index.
        /// </summary>
        private int _selectedInputIndex = -1;
        private int _selectedSetCount;
        /// <summary>
        /// Index of the first visible tray thumbnail. It is remembered so that a cache rebuilt by
        /// InitializeSelectedSet starts where the tray was scrolled.
        /// </summary>
        private int _firstTrayImage;
        private bool _editButtonPressed;
        /// <summary>
        /// Set by DoAddTextToPicture just before it leaves for the text screen.
        /// </summary>
        private bool _navigatedToExternalEdit;
        private int _serviceLevel;
        private bool _editsTrayOpen;
        private bool _zoomCropTrayOpen;
        private bool _cropPreviewOpen;
        private bool _keyboardOpen;
        private bool _selectedSetTrayVisible;
        private bool _twoSidesVisible;
        private bool _fourSidesVisible;
        private bool _wrappingPaperVisible;
        private bool _frontSelected;
        private bool _frontInsideSelected;
        private bool _backInsideSelected;
        private bool _backSelected;
        private string _writableText;
        /// <summary>
        /// Holds the same values that DoChangeBorder ("open") and CloseChangeDesignTrays ("hidden")
        /// write.
        /// </summary>
        private string _currentTrayPosition = "open";
        private System.Drawing.Color _currentColor = System.Drawing.Color.Black;
        private string _currentFont;
        /// <summary>
        /// Centered is the default, and the CurrentJustification setter falls back to it when given
        /// null.
        /// </summary>
        private TextJustification _currentJustification = TextJustification.Centered;
        private ObservableCollection<ColorSelectionViewModel> _textColors;
        private object _currentCardSide;

        #region Card face and holes

        /// <summary>The kind of product the content makes (its class); the view's controls follow it.</summary>
        public MGCHelper.CardClass CardClass
        {
            get { return _cardClass; }
            set
            {
                // There is no equality check, so assigning the same class again still raises both
                // the property notice and CardClassChanged.
                _cardClass = value;
                RaisePropertyChanged("CardClass");
                CardClassChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The face (side) of the product being edited.</summary>
        public int CardFaceIndex
        {
            get { return _cardFaceIndex; }
            set
            {
                _cardFaceIndex = value;
                RaisePropertyChanged("CardFaceIndex");
            }
        }

        /// <summary>The editor's layer of the card face.</summary>
        public int CardFaceLayerIndex { get; set; }

        /// <summary>The editor's layer of the text being edited (-1: none); a new one takes the old one's place.</summary>
        private int AddedTextLayerIndex
        {
            get { return _addedTextLayerIndex; }
            set
            {
                // Only a real change acts, so setting the same index again never removes the layer
                // it names.
                if (_addedTextLayerIndex != value)
                {
                    // The old text layer is removed from the editor only while its index is inside
                    // the editor's layer count; an index left over from a rebuilt, smaller editor
                    // is simply replaced. For example, with index 3 and LayerCount 5, layer 3 is
                    // removed and the new value is stored. Setting -1 removes the current text
                    // layer, which is how DoSideChange and DoDeleteText drop it before rebuilding
                    // the editor.
                    if (_addedTextLayerIndex >= 0 && MyWpfEditor != null && _addedTextLayerIndex < MyWpfEditor.LayerCount)
                        MyWpfEditor.RemoveLayer(_addedTextLayerIndex, false, true);
                    _addedTextLayerIndex = value;
                }
            }
        }

        /// <summary>The hole of the card face being edited (-1: none).</summary>
        public int SelectedInputIndex
        {
            get { return _selectedInputIndex; }
            set
            {
                // _activeContentHole is written together with the chosen index, so the two always
                // match when set through this property.
                _selectedInputIndex = value;
                _activeContentHole = value;
            }
        }

        public IProductInputHole SelectedInputHole
        {
            get
            {
                // The bounds check makes -1, or an index left over from another face with more
                // holes, return null instead of throwing.
                if (CurrentCardFace != null && SelectedInputIndex >= 0 && SelectedInputIndex < CurrentCardFace.Holes.Count)
                    return CurrentCardFace.Holes[SelectedInputIndex];
                return null;
            }
        }

        /// <summary>
        /// Null means no layer edit is open. OnHoleSelected checks it to decide whether an edit
        /// must be ended first.
        /// </summary>
        private IEditableLayer2 SelectedEditableLayer { get; set; }

        private ILayeredTextBoxProperties SelectedTextBox
        {
            // The cast yields null when the open layer is not a text box, for example a picture
            // layer. All text controls key off that null.
            get { return SelectedEditableLayer as ILayeredTextBoxProperties; }
        }

        /// <summary>The side (content button) of the product chosen in the side tray.</summary>
        public object CurrentCardSide
        {
            get { return _currentCardSide; }
            set
            {
                _currentCardSide = value;
                RaisePropertyChanged("CurrentCardSide");
            }
        }

        /// <summary>
        /// True when no hole is chosen, when the chosen hole has no input, or when it holds only
        /// the placeholder picture.
        /// </summary>
        private bool ActiveContentHoleEmpty
        {
            get
            {
                IProductInputHole hole = SelectedInputHole;
                return hole == null || hole.Input == null || IsPlaceholderImage(hole.Input.ProductInputImage);
            }
        }

        /// <summary>The editor's holes of the current face (text holes fixed in size).</summary>
        public List<ImaCompositionEditor.HoleInfo> HoleInfosForCurrentCardFace
        {
            get
            {
                // An empty list, not null, is returned when there is no face.
                List<ImaCompositionEditor.HoleInfo> infos = new List<ImaCompositionEditor.HoleInfo>();
                if (CurrentCardFace == null)
                    return infos;
                int i = 0;
                foreach (IProductInputHole hole in CurrentCardFace.Holes)
                {
                    // Holes are sizable both ways by default. Only free form text holes are fixed
                    // in size, because they are the only ones whose type and text flag match
                    // together.
                    Sizeability sizeability = Sizeability.Contractable | Sizeability.Expandable;
                    if (hole is ProductInputFFHole && hole.IsForATextBlock)
                        sizeability = Sizeability.Neither;
                    // Passing i keeps the editor's hole indexes equal to positions in Holes, which
                    // SelectedInputIndex relies on. Every hole is handed over as Unselectable.
                    infos.Add(new ImaCompositionEditor.HoleInfo(hole.InputNormalizedRoi.ToRectangleF(), hole.RotationAngle, i, hole.IsForATextBlock, Selectability.Unselectable, sizeability));
                    i++;
                }
                return infos;
            }
        }

        /// <summary>The first image hole of the current face that has no picture yet (-1: none).</summary>
        public int NextEmptyImageHole
        {
            get
            {
                if (CurrentCardFace == null)
                    return -1;
                for (int i = 0; i < CurrentCardFace.Holes.Count; i++)
                {
                    IProductInputHole hole = CurrentCardFace.Holes[i];
                    // Only predefined image holes count; free form holes are skipped. A hole
                    // holding the placeholder picture counts as empty.
                    if (hole.IsForAnImage && !(hole is ProductInputFFHole) && (hole.Input == null || IsPlaceholderImage(hole.Input.ProductInputImage)))
                        return i;
                }
                return -1;
            }
        }

        /// <summary>True (and the next empty image hole is there) while the automatic choice of empty holes is on.</summary>
        private bool AutoSelectNextImageHole()
        {
            // Free form image products never auto-select, even when an empty predefined hole
            // exists.
            return _autoSelectEmptyImageHole && !CanAddFFImage && NextEmptyImageHole >= 0;
        }

        /// <summary>A hole of the card face was chosen: the edit of the previous one ends, this one's begins.</summary>
        public void OnHoleSelected(int holeIndex, bool updateEditor)
        {
            // The edit of the previous hole is closed before anything else. The argument is true
            // only when the call deselects (holeIndex < 0).
            if (SelectedEditableLayer != null)
                EndEditOnCardFace(holeIndex < 0);

            // The previous hole's highlight properties are reapplied while SelectedInputIndex
            // still names it, before the index moves on.
            ShowContentHoleHighlights(SelectedInputIndex, true);
            // The setter also moves _activeContentHole.
            SelectedInputIndex = holeIndex;
            // An out-of-range or -1 index stays stored but returns here, so such a call only
            // deselects and opens no new edit.
            if (CurrentCardFace == null || SelectedInputIndex < 0 || SelectedInputIndex >= CurrentCardFace.Holes.Count)
                return;

            // The editor's own selection is moved only when updateEditor is set.
            if (updateEditor && MyWpfEditor != null)
                MyWpfEditor.SelectLayerContentHole(CardFaceLayerIndex, SelectedInputIndex);
            ShowContentHoleHighlights(SelectedInputIndex, false);
            // BeginEditOnCardFace must run before UpdateControls, because UpdateControls reads
            // SelectedTextBox, which comes from the layer the edit opens.
            BeginEditOnCardFace();
            UpdateControls();
        }

        private void ShowContentHoleHighlights(int holeIndex, bool showHighlight)
        {
            if (MyWpfEditor == null || CurrentCardFace == null || holeIndex < 0 || holeIndex >= CurrentCardFace.Holes.Count)
                return;
            IProductInputHole hole = CurrentCardFace.Holes[holeIndex];
            // Only text holes get highlight properties; image holes are left as they are.
            if (hole.IsForATextBlock)
            {
                // The angle is negated, but GetRotatedHoleRoi only looks at its magnitude (90 or
                // 270), so the sign does not change the result.
                Roi roi = GetRotatedHoleRoi(CurrentCardFace, hole, hole.RotationAngle * -1);
                MyWpfEditor.SetLayerContentHoleProperties(0, holeIndex, roi.ToRectangleF(), null, showHighlight, null, null, false);
            }
        }

        private static Roi GetRotatedHoleRoi(IGreetingCardFace cardFace, IProductInputHole hole, double angle)
        {
            // For quarter turns the stored region is reoriented by 90 degrees in face pixels and
            // then normalized against the face's width and height. Angles such as 0 or 180 return
            // the stored normalized region unchanged.
            if (Math.Abs(angle) == 90 || Math.Abs(angle) == 270)
            {
                Roi roi = hole.InputNonNormalizedRoi.ReorientRoi(Orientation.Deg90);
                return Roi.CreateNormalizedRoi(roi.XLoc, roi.YLoc, roi.Width, roi.Height, cardFace.Width, cardFace.Height);
            }
            return hole.InputNormalizedRoi;
        }

        /// <summary>The editor's picture of the current face, with or without the chosen hole, with the sample text.</summary>
        private System.Drawing.Image GetCardFacePreview(bool withHole, bool withSampleText)
        {
            // Both sizes come from the editor's laid-out size, clamped by EditorPixelWidth and
            // EditorPixelHeight, so previews match what the editor shows.
            uint width = EditorPixelWidth;
            uint height = EditorPixelHeight;
            // CurrentCardFace is used without a null check, so callers must have a face. The two
            // with-hole variants also use SelectedInputIndex as the hole to show.
            if (withSampleText)
            {
                if (withHole)
                    return CurrentCardFace.GetPreviewImageWithHoleAndSampleText(width, height, SelectedInputIndex, false);
                return CurrentCardFace.GetPreviewImageWithSampleText(width, height, false, null);
            }
            if (withHole)
                return CurrentCardFace.GetPreviewImageWithHole(width, height, SelectedInputIndex);
            return CurrentCardFace.GetPreviewImage(width, height, null);
        }

        private uint EditorPixelWidth
        {
            // The editor's ActualWidth is used once layout has given it one; before that,
            // _maxLayerDimension is used. The result is clamped to between 1 and
            // _maxLayerDimension, and the uint cast truncates. For example, 812.6 becomes 812; an
            // unmeasured editor (0) gets the maximum.
            get { return (uint)Math.Max(1, Math.Min(_maxLayerDimension, MyWpfEditor != null && MyWpfEditor.ActualWidth > 0 ? MyWpfEditor.ActualWidth : _maxLayerDimension)); }
        }

        private uint EditorPixelHeight
        {
            // The same clamping as EditorPixelWidth, applied to the editor's height.
            get { return (uint)Math.Max(1, Math.Min(_maxLayerDimension, MyWpfEditor != null && MyWpfEditor.ActualHeight > 0 ? MyWpfEditor.ActualHeight : _maxLayerDimension)); }
        }

        /// <summary>The editor keeps the product's aspect ratio within the largest editor size.</summary>
        private void SetEditorWidth()
        {
            // A missing card or a non-positive size returns early. This avoids dividing by zero
            // and leaves the previous width in place.
            if (MyGreetingCard == null || MyGreetingCard.Width <= 0 || MyGreetingCard.Height <= 0)
                return;
            // The scale is the smaller of the two fits, so the product fits both limits. For
            // example, with limits 800 by 600 and a card 200 by 300, the fits are 4 and 2, the
            // scale is 2 and the width is 400.
            double scale = Math.Min(MAX_EDITOR_WIDTH / MyGreetingCard.Width, MAX_EDITOR_HEIGHT / MyGreetingCard.Height);
            _editorMaxWidth = Math.Min(MAX_EDITOR_WIDTH, MyGreetingCard.Width * scale);
            // _editorMaxWidth is written directly, so the property notice is raised by hand.
            RaisePropertyChanged("EditorMaxWidth");
        }

        public double EditorMaxWidth
        {
            get { return _editorMaxWidth; }
        }

        /// <summary>The placeholder picture's image (the picture a hole shows before one is chosen).</summary>
        private bool IsPlaceholderImage(object productInputImage)
        {
            // The input may be an input source itself. A product item is first turned into its
            // source through its InputSourceID.
            IInputSource source = productInputImage as IInputSource;
            if (source == null && productInputImage is IProductItem)
                source = _mike != null ? _mike.ConvertInputSourceID(((IProductItem)productInputImage).InputSourceID) : null;
            // With no placeholder configured, nothing is treated as a placeholder.
            if (source == null || _placeHolderImageFileSource == null)
                return false;
            // A match is a file source whose original file name equals the placeholder's, ignoring
            // case. Any other kind of source never counts as the placeholder.
            return source.Source is FileImageSource
                && string.Equals(((FileImageSource)source.Source).OriginalFileName, _placeHolderImageFileSource.OriginalFileName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The placeholder picture as an input of the product (the two sided photo backgrounds start with it).</summary>
        private IInputSource GetPlaceholderImage()
        {
            // Delegates to the shared helper, keyed by the application name and the current device
            // identifier.
            return PlaceHolderImageHelper.Instance.GetInputSource(_mike, _applicationName, CurrentDeviceIdentifier);
        }

        #endregion

        #region Counts of holes and pictures

        private int NumberFixedImageHolesOnFace(int faceIndex)
        {
            IGreetingCardFace face = MyGreetingCard != null ? MyGreetingCard.GetFace(faceIndex) : null;
            if (face == null)
                return 0;
            // Returns 0 for a missing face. Free form holes are excluded, so the count covers
            // predefined image holes only.
            return face.Holes.Count(h => h.IsForAnImage && !(h is ProductInputFFHole));
        }

        private int GetNumberOfPicturesOnFace(int faceIndex)
        {
            IGreetingCardFace face = MyGreetingCard != null ? MyGreetingCard.GetFace(faceIndex) : null;
            if (face == null)
                return 0;
            // Counts filled predefined image holes, leaving out those that show the placeholder.
            // This is the filled counterpart of NumberFixedImageHolesOnFace.
            return face.Holes.Count(h => h.IsForAnImage && !(h is ProductInputFFHole) && h.Input != null && !IsPlaceholderImage(h.Input.ProductInputImage));
        }

        private int NumberOfFaces
        {
            // The card's number of parts is taken as its face count; 0 without a card makes every
            // per-face loop run zero times.
            get { return MyGreetingCard != null ? ((SpecialtyProduct)MyGreetingCard).NumberOfParts : 0; }
        }

        public int NumberFixedImageHolesInCard
        {
            // Sums the per-face counts over faces 0 to NumberOfFaces - 1; with no card the range
            // is empty and the sum is 0.
            get { return Enumerable.Range(0, NumberOfFaces).Sum(i => NumberFixedImageHolesOnFace(i)); }
        }

        public int NumberOfPicturesInCard
        {
            get { return Enumerable.Range(0, NumberOfFaces).Sum(i => GetNumberOfPicturesOnFace(i)); }
        }

        public int NumberFFImageHolesInCard
        {
            get
            {
                // Counts faces, not holes. A face adds one when it accepts safe region input and
                // has no predefined image holes. For example, if only one side of a four-sided
                // card qualifies, the result is 1.
                int count = 0;
                for (int i = 0; i < NumberOfFaces; i++)
                {
                    // MyGreetingCard is not null-checked here, but NumberOfFaces is 0 without a
                    // card, so the loop does not run.
                    IGreetingCardFace face = MyGreetingCard.GetFace(i);
                    if (face != null && face.CanAddSafeRegionInput && face.MaxNumPredefinedHoles(LayoutInputType.Image) == 0)
                        count++;
                }
                return count;
            }
        }

        #endregion

        #region Product kinds

        public bool IsGreetingCard
        {
            get
            {
                // Four classes count as greeting cards; any other class, including those in the
                // DIY lists, does not.
                return CardClass == MGCHelper.CardClass.Photo || CardClass == MGCHelper.CardClass.Stationary
                    || CardClass == MGCHelper.CardClass.Writable || CardClass == MGCHelper.CardClass.PhotoFlat;
            }
        }

        public bool IsDiyOrnament
        {
            get
            {
                // A class counts as a DIY ornament only when it is one of these four values.
                return CardClass == MGCHelper.CardClass.Ornament || CardClass == MGCHelper.CardClass.SnowflakeOrnament
                    || CardClass == MGCHelper.CardClass.BambooOrnament || CardClass == MGCHelper.CardClass.OrnamentCube;
            }
        }

        public bool IsDiyNonOrnament
        {
            get
            {
                // A class that appears in neither DIY list is neither an ornament nor a
                // non-ornament.
                return CardClass == MGCHelper.CardClass.SnowGlobe || CardClass == MGCHelper.CardClass.Coaster
                    || CardClass == MGCHelper.CardClass.SportsMug || CardClass == MGCHelper.CardClass.KeyRing
                    || CardClass == MGCHelper.CardClass.DeskCube || CardClass == MGCHelper.CardClass.SingleCalendarPage
                    || CardClass == MGCHelper.CardClass.Collage2Up || CardClass == MGCHelper.CardClass.Collage3Up
                    || CardClass == MGCHelper.CardClass.Collage4Up || CardClass == MGCHelper.CardClass.CollageCub
                    || CardClass == MGCHelper.CardClass.Bifold;
            }
        }

        private bool ProductIdContains(string part)
        {
            string id = ProductIdentifier;
            // A case-insensitive substring test on the product identifier; an empty or null
            // identifier never matches.
            return !string.IsNullOrEmpty(id) && id.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public bool IsPostcardProduct
        {
            // Both conditions are needed: the flat duplex usage and "Postcard" in the identifier.
            get { return _cardUsage == MGCHelper.Usage.FlatDuplexCard && ProductIdContains("Postcard"); }
        }

        public bool IsYardSignProduct
        {
            get { return ProductIdContains("YardSign"); }
        }

        /// <summary>The flat duplex 5x7 cards with premium (rounded, scalloped) shapes.</summary>
        public bool IsCX3240FlatProduct
        {
            // Both substrings must appear somewhere in the identifier, in any case and any order.
            get { return ProductIdContains("FlatDuplex") && ProductIdContains("5x7"); }
        }

        public bool IsSingleProduct
        {
            get { return ProductIdContains("Single"); }
        }

        public bool IsMultiPackProduct
        {
            get { return ProductIdContains("Multipack") || ProductIdContains("MultiPack"); }
        }

        public bool IsRoyalty
        {
            get { return _isRoyalty; }
            set
            {
                _isRoyalty = value;
                RaisePropertyChanged("IsRoyalty");
            }
        }

        public bool IsWrapped
        {
            get { return _isWrapped; }
            set
            {
                _isWrapped = value;
                RaisePropertyChanged("IsWrapped");
            }
        }

        public System.Windows.Media.Brush WrapColorBrush
        {
            get { return _wrapColorBrush; }
            set
            {
                _wrapColorBrush = value;
                RaisePropertyChanged("WrapColorBrush");
            }
        }

        /// <summary>The destination of the product: the task's, else the first the product is available at.</summary>
        protected string ProductDestination
        {
            get
            {
                // The value is cached once it is non-empty. When no destination is found, the
                // lookup is repeated on the next read.
                if (string.IsNullOrEmpty(_productDestination))
                {
                    // The task's stored "Destination" wins over the product support lookup.
                    if (State.Contains("Destination") && State["Destination"] != null)
                        _productDestination = State["Destination"].ToString();
                    else
                    {
                        string[] destinations;
                        // Only the first available destination is used when the task gives none.
                        Velneto.RetailPlatform.ProductSupport.ProductSupportMgr.Mgr.GetProductDestinationsAvailable(ProductIdentifier, _mediaType, true, out destinations);
                        if (destinations != null && destinations.Length > 0)
                            _productDestination = destinations[0];
                    }
                }
                return _productDestination;
            }
        }

        private int Servicetype
        {
            get { return _serviceLevel; }
        }

        private LoggingHelper Logger
        {
            get { return hq; }
        }

        private PricingHelper MyPricingHelper
        {
            get
            {
                // Created on first use and reused afterwards.
                if (_pricingHelper == null)
                    _pricingHelper = new PricingHelper();
                return _pricingHelper;
            }
        }

        public CompositionEditHelper EditHelperInstance { get; set; }

        /// <summary>The order's products hold this edit: the item whose edits have the ID.</summary>
        private IProductItem FindItemWithProductEditsID(string productEditsId)
        {
            // With no product there is nothing to search, so the result is null.
            if (_gcpi == null)
                return null;
            // Returns the first product item whose compound input is a ProductEdits with the given
            // UniqueID, or null when none matches.
            return _gcpi.GetProductItems().FirstOrDefault(item => item is IProductItem3 && ((IProductItem3)item).AsIProductCompoundInput is ProductEdits
                && ((ProductEdits)((IProductItem3)item).AsIProductCompoundInput).UniqueID == productEditsId);
        }

        #endregion

        #region View bindings

        public string ProductImage
        {
            get { return _productImage; }
            set { _productImage = value; RaisePropertyChanged("ProductImage"); }
        }

        public bool ShowProductImage
        {
            get { return _showProductImage; }
            set { _showProductImage = value; RaisePropertyChanged("ShowProductImage"); }
        }

        public bool ShowResolutionWarning
        {
            get { return _showResolutionWarning; }
            set { _showResolutionWarning = value; RaisePropertyChanged("ShowResolutionWarning"); }
        }

        public double EditorDropShadowOpacity
        {
            get { return _editorDropShadowOpacity; }
            set { _editorDropShadowOpacity = value; RaisePropertyChanged("EditorDropShadowOpacity"); }
        }

        public bool SelectedSetTrayVisible
        {
            get { return _selectedSetTrayVisible; }
            set { _selectedSetTrayVisible = value; RaisePropertyChanged("SelectedSetTrayVisible"); }
        }

        public bool KeyboardOpen
        {
            get { return _keyboardOpen; }
            // Also raises PremiumOverlay, so bindings that depend on the keyboard state re-read
            // it.
            set { _keyboardOpen = value; RaisePropertyChanged("KeyboardOpen"); RaisePropertyChanged("PremiumOverlay"); }
        }

        public bool EditsTrayOpen
        {
            get { return _editsTrayOpen; }
            // The close command's CanExecute is re-queried when the tray changes. The ?. covers
            // setter calls made before the commands exist.
            set { _editsTrayOpen = value; RaisePropertyChanged("EditsTrayOpen"); CloseEditsTrayCommand?.RaiseCanExecuteChanged(); }
        }

        public bool ZoomCropTrayOpen
        {
            get { return _zoomCropTrayOpen; }
            // As with EditsTrayOpen, the matching close command is re-queried.
            set { _zoomCropTrayOpen = value; RaisePropertyChanged("ZoomCropTrayOpen"); CloseZoomCropTrayCommand?.RaiseCanExecuteChanged(); }
        }

        public bool CropPreviewOpen
        {
            get { return _cropPreviewOpen; }
            set { _cropPreviewOpen = value; RaisePropertyChanged("CropPreviewOpen"); }
        }

        public bool YourTextTrayOpen
        {
            get { return _yourTextTrayOpen; }
            set { _yourTextTrayOpen = value; RaisePropertyChanged("YourTextTrayOpen"); CloseYourTextTrayCommand?.RaiseCanExecuteChanged(); }
        }

        public bool ChangeDesignTrayOpen
        {
            get { return _changeDesignTrayOpen; }
            set { _changeDesignTrayOpen = value; RaisePropertyChanged("ChangeDesignTrayOpen"); CloseChangeDesignTrayCommand?.RaiseCanExecuteChanged(); }
        }

        /// <summary>Where the design tray stands ("open", "hidden").</summary>
        public string CurrentTrayPosition
        {
            get { return _currentTrayPosition; }
            set { _currentTrayPosition = value; RaisePropertyChanged("CurrentTrayPosition"); }
        }

        public bool TwoSidesVisible
        {
            get { return _twoSidesVisible; }
            // SmallCardFaceButtonsVisible is derived from this flag, so its notice is raised here
            // too.
            set { _twoSidesVisible = value; RaisePropertyChanged("TwoSidesVisible"); RaisePropertyChanged("SmallCardFaceButtonsVisible"); }
        }

        public bool FourSidesVisible
        {
            get { return _fourSidesVisible; }
            // Also raises SmallCardFaceButtonsVisible, which depends on this flag.
            set { _fourSidesVisible = value; RaisePropertyChanged("FourSidesVisible"); RaisePropertyChanged("SmallCardFaceButtonsVisible"); }
        }

        public bool WrappingPaperVisible
        {
            get { return _wrappingPaperVisible; }
            set { _wrappingPaperVisible = value; RaisePropertyChanged("WrappingPaperVisible"); }
        }

        public bool SmallCardFaceButtonsVisible
        {
            // Needs both the stored flag and a two- or four-sided layout. The wrapping paper
            // layout alone never shows the small face buttons.
            get { return _smallCardFaceButtonsVisible && (TwoSidesVisible || FourSidesVisible); }
        }

        public bool FrontSelected
        {
            get { return _frontSelected; }
            set { _frontSelected = value; RaisePropertyChanged("FrontSelected"); }
        }

        public bool FrontInsideSelected
        {
            get { return _frontInsideSelected; }
            set { _frontInsideSelected = value; RaisePropertyChanged("FrontInsideSelected"); }
        }

        public bool BackInsideSelected
        {
            get { return _backInsideSelected; }
            set { _backInsideSelected = value; RaisePropertyChanged("BackInsideSelected"); }
        }

        public bool BackSelected
        {
            get { return _backSelected; }
            set { _backSelected = value; RaisePropertyChanged("BackSelected"); }
        }

        /// <summary>The side buttons' pictures (front, inside front, inside back, back).</summary>
        public System.Windows.Media.Imaging.BitmapSource FrontFaceImage { get { return _frontFaceImage; } }
        /// <summary>
        /// These getters have no setters; UpdateSmallFaceSelectionButtons fills the fields and
        /// raises the notices.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapSource FrontInsideFaceImage { get { return _frontInsideFaceImage; } }
        public System.Windows.Media.Imaging.BitmapSource BackInsideFaceImage { get { return _backInsideFaceImage; } }
        public System.Windows.Media.Imaging.BitmapSource BackFaceImage { get { return _backFaceImage; } }

        public bool SmallCardTextVisible
        {
            get { return _smallCardTextVisible; }
            set { _smallCardTextVisible = value; RaisePropertyChanged("SmallCardTextVisible"); }
        }

        public bool ShowChangeDesignButton
        {
            get { return _showChangeDesignButton; }
            set { _showChangeDesignButton = value; RaisePropertyChanged("ShowChangeDesignButton"); }
        }

        public bool ShowMugColorsButton
        {
            get { return _showMugColorsButton; }
            set { _showMugColorsButton = value; RaisePropertyChanged("ShowMugColorsButton"); }
        }

        public bool ShowRotateMagnetButton
        {
            get { return _showRotateMagnetButton; }
            set { _showRotateMagnetButton = value; RaisePropertyChanged("ShowRotateMagnetButton"); }
        }

        public bool ShowChangeWhiteBorderButton
        {
            get { return _showChangeWhiteBorderButton; }
            set { _showChangeWhiteBorderButton = value; RaisePropertyChanged("ShowChangeWhiteBorderButton"); }
        }

        public bool ChangeWhiteBorderExpanded
        {
            get { return _changeWhiteBorderExpanded; }
            set { _changeWhiteBorderExpanded = value; RaisePropertyChanged("ChangeWhiteBorderExpanded"); }
        }

        public bool ChangeWhiteBorderAlwaysExpanded
        {
            get { return _changeWhiteBorderAlwaysExpanded; }
            set { _changeWhiteBorderAlwaysExpanded = value; RaisePropertyChanged("ChangeWhiteBorderAlwaysExpanded"); }
        }

        public bool WhiteBorderSelected
        {
            get { return _whiteBorderSelected; }
            set { _whiteBorderSelected = value; RaisePropertyChanged("WhiteBorderSelected"); }
        }

        public bool NoBorderSelected
        {
            get { return _noBorderSelected; }
            set { _noBorderSelected = value; RaisePropertyChanged("NoBorderSelected"); }
        }

        public string BorderButtonText
        {
            // Returns a text resource key, not text. Any _borderType other than "WhiteBorder",
            // null included, gives the no-border key.
            get { return _borderType == "WhiteBorder" ? "Composition.WhiteBorder" : "Composition.NoBorder"; }
        }

        public bool ShowDeletePictureButton
        {
            get { return _showDeletePictureButton; }
            set { _showDeletePictureButton = value; RaisePropertyChanged("ShowDeletePictureButton"); }
        }

        public bool EditPictureButtonEnabled
        {
            get { return _editPictureEnabled; }
            set { _editPictureEnabled = value; RaisePropertyChanged("EditPictureButtonEnabled"); }
        }

        public bool DeletePictureButtonEnabled
        {
            get { return _deletePictureEnabled; }
            set { _deletePictureEnabled = value; RaisePropertyChanged("DeletePictureButtonEnabled"); }
        }

        public bool RotatePictureButtonEnabled
        {
            get { return _rotatePictureEnabled; }
            set { _rotatePictureEnabled = value; RaisePropertyChanged("RotatePictureButtonEnabled"); }
        }

        public bool YourTextButtonEnabled
        {
            get { return _YourTextButtonEnabled; }
            set { _YourTextButtonEnabled = value; RaisePropertyChanged("YourTextButtonEnabled"); }
        }

        public bool ShowYourTextButton
        {
            get { return _showYourTextButton; }
            set { _showYourTextButton = value; RaisePropertyChanged("ShowYourTextButton"); }
        }

        public bool FloatingEditTextButtonVisible
        {
            get { return _floatingEditTextButtonVisible; }
            set { _floatingEditTextButtonVisible = value; RaisePropertyChanged("FloatingEditTextButtonVisible"); }
        }

        public bool EditTextButtonVisible
        {
            get { return _editTextButtonVisible; }
            set { _editTextButtonVisible = value; RaisePropertyChanged("EditTextButtonVisible"); }
        }

        /// <summary>
        /// The Show flags below are plain notifying values; nothing in this class computes them.
        /// </summary>
        public bool ShowEditEnhancementButton { get { return _showEditEnhancementButton; } set { _showEditEnhancementButton = value; RaisePropertyChanged("ShowEditEnhancementButton"); } }
        public bool ShowEditColorEffectsButton { get { return _showEditColorEffectsButton; } set { _showEditColorEffectsButton = value; RaisePropertyChanged("ShowEditColorEffectsButton"); } }
        public bool ShowEditBrightnessContrastButton { get { return _showEditBrightnessContrastButton; } set { _showEditBrightnessContrastButton = value; RaisePropertyChanged("ShowEditBrightnessContrastButton"); } }
        public bool ShowEditColorAdjustButton { get { return _showEditColorAdjustButton; } set { _showEditColorAdjustButton = value; RaisePropertyChanged("ShowEditColorAdjustButton"); } }
        public bool ShowEditRedeyeButton { get { return _showEditRedeyeButton; } set { _showEditRedeyeButton = value; RaisePropertyChanged("ShowEditRedeyeButton"); } }
        public bool ShowEditPeteyeButton { get { return _showEditPeteyeButton; } set { _showEditPeteyeButton = value; RaisePropertyChanged("ShowEditPeteyeButton"); } }
        public bool ShowEditRetouchButton { get { return _showEditRetouchButton; } set { _showEditRetouchButton = value; RaisePropertyChanged("ShowEditRetouchButton"); } }
        public bool ShowEditZoomCropButton { get { return _showEditZoomCropButton; } set { _showEditZoomCropButton = value; RaisePropertyChanged("ShowEditZoomCropButton"); } }
        public bool ShowAddTextToPictureButton { get { return _showAddTextToPictureButton; } set { _showAddTextToPictureButton = value; RaisePropertyChanged("ShowAddTextToPictureButton"); } }
        public bool ShowTextPositionRotateEditorButton { get { return _showTextPositionRotateEditorButton; } set { _showTextPositionRotateEditorButton = value; RaisePropertyChanged("ShowTextPositionRotateEditorButton"); } }

        /// <summary>
        /// The Text editor flags are set by UpdateControls and ChangeTextSize whenever the chosen
        /// hole or text size changes.
        /// </summary>
        public bool TextFontEditorEnabled { get { return _textFontEditorEnabled; } set { _textFontEditorEnabled = value; RaisePropertyChanged("TextFontEditorEnabled"); } }
        public bool TextColorEditorEnabled { get { return _textColorEditorEnabled; } set { _textColorEditorEnabled = value; RaisePropertyChanged("TextColorEditorEnabled"); } }
        public bool TextSizeEditorEnabled { get { return _textSizeEditorEnabled; } set { _textSizeEditorEnabled = value; RaisePropertyChanged("TextSizeEditorEnabled"); } }
        public bool TextAdjustSizeDwnButtonEnabled { get { return _textAdjustSizeDwnButtonEnabled; } set { _textAdjustSizeDwnButtonEnabled = value; RaisePropertyChanged("TextAdjustSizeDwnButtonEnabled"); } }
        public bool TextAdjustSizeUpButtonEnabled { get { return _textAdjustSizeUpButtonEnabled; } set { _textAdjustSizeUpButtonEnabled = value; RaisePropertyChanged("TextAdjustSizeUpButtonEnabled"); } }
        public bool TextAlignmentEditorEnabled { get { return _textAlignmentEditorEnabled; } set { _textAlignmentEditorEnabled = value; RaisePropertyChanged("TextAlignmentEditorEnabled"); } }
        public bool MoveTextUpEnabled { get { return _moveTextUpEnabled; } set { _moveTextUpEnabled = value; RaisePropertyChanged("MoveTextUpEnabled"); } }
        public bool MoveTextDownEnabled { get { return _moveTextDownEnabled; } set { _moveTextDownEnabled = value; RaisePropertyChanged("MoveTextDownEnabled"); } }
        public bool MoveTextLeftEnabled { get { return _moveTextLeftEnabled; } set { _moveTextLeftEnabled = value; RaisePropertyChanged("MoveTextLeftEnabled"); } }
        public bool MoveTextRightEnabled { get { return _moveTextRightEnabled; } set { _moveTextRightEnabled = value; RaisePropertyChanged("MoveTextRightEnabled"); } }
        public bool RotateTextEnabled { get { return _rotateTextEnabled; } set { _rotateTextEnabled = value; RaisePropertyChanged("RotateTextEnabled"); } }
        public bool NextTextButtonEnabled { get { return _nextTextButtonEnabled; } set { _nextTextButtonEnabled = value; RaisePropertyChanged("NextTextButtonEnabled"); } }
        public bool DeleteTextButtonEnabled { get { return _deleteTextButtonEnabled; } set { _deleteTextButtonEnabled = value; RaisePropertyChanged("DeleteTextButtonEnabled"); } }

        /// <summary>
        /// Read-only; the CurrentJustification setter updates all three fields and raises their
        /// notices.
        /// </summary>
        public bool TextLeftAlignmentSelected { get { return _textLeftAlignmentSelected; } }
        public bool TextCenterAlignmentSelected { get { return _textCenterAlignmentSelected; } }
        public bool TextRightAlignmentSelected { get { return _textRightAlignmentSelected; } }

        /// <summary>The text box of the keyboard tray (the view hands it over).</summary>
        public System.Windows.Controls.TextBox YourTextBox { get; set; }

        /// <summary>The input method's (Korean, Chinese) text box of the view, where it has one.</summary>
        public System.Windows.Forms.Control FocusControl { get; set; }

        /// <summary>The text of a writable card's writing hole.</summary>
        public string WritableText
        {
            get { return _writableText; }
            set { _writableText = value; RaisePropertyChanged("WritableText"); }
        }

        public System.Drawing.Color CurrentColor
        {
            get { return _currentColor; }
            set { _currentColor = value; RaisePropertyChanged("CurrentColor"); }
        }

        public string CurrentFont
        {
            get { return _currentFont; }
            set { _currentFont = value; RaisePropertyChanged("CurrentFont"); }
        }

        public TextJustification CurrentJustification
        {
            get { return _currentJustification; }
            set
            {
                // Null falls back to Centered.
                _currentJustification = value ?? TextJustification.Centered;
                int justify = _currentJustification.Value;
                // Exactly one flag is true when Value equals one of the three constants; any other
                // value leaves all three false.
                _textLeftAlignmentSelected = justify == TextJustification.Left;
                _textCenterAlignmentSelected = justify == TextJustification.Center;
                _textRightAlignmentSelected = justify == TextJustification.Right;
                RaisePropertyChanged("CurrentJustification");
                RaisePropertyChanged("TextLeftAlignmentSelected");
                RaisePropertyChanged("TextCenterAlignmentSelected");
                RaisePropertyChanged("TextRightAlignmentSelected");
            }
        }

        /// <summary>The colors the text color tray offers.</summary>
        public ObservableCollection<ColorSelectionViewModel> TextColors
        {
            get { return _textColors; }
            // Replacing the collection raises no change notice. Adding to or removing from it does
            // notify, through ObservableCollection.
            set { _textColors = value; }
        }

        #endregion

        #region Commands

        public RpDelegateCommand EditPictureCommand { get; private set; }
        public RpDelegateCommand BritContCommand { get; private set; }
        public RpDelegateCommand ColorBalanceCommand { get; private set; }
        public RpDelegateCommand ColorEffectsCommand { get; private set; }
        public RpDelegateCommand EnhanceCommand { get; private set; }
        public RpDelegateCommand CloseEditsTrayCommand { get; private set; }
        public RpDelegateCommand ZoomCropCommand { get; private set; }
        public RpDelegateCommand CloseZoomCropTrayCommand { get; private set; }
        public RpDelegateCommand RotateMagnetCommand { get; private set; }
        public RpDelegateCommand RotatePictureCommand { get; private set; }
        public RpDelegateCommand DeletePictureCommand { get; private set; }
        public RpDelegateCommand ChangeBorderCommand { get; private set; }
        public RpDelegateCommand RemoveRedeyeCommand { get; private set; }
        public RpDelegateCommand RemovePeteyeCommand { get; private set; }
        public RpDelegateCommand RetouchCommand { get; private set; }
        public RpDelegateCommand AddTextToPictureCommand { get; private set; }
        public RpDelegateCommand CloseChangeDesignTrayCommand { get; private set; }
        public RpDelegateCommand LowResCommand { get; private set; }
        public RpDelegateCommand SideChangedCommand { get; private set; }
        public RpDelegateCommand ChangeMugCommand { get; private set; }
        public RpDelegateCommand ChangeWhiteBorderCommand { get; private set; }
        public RpDelegateCommand YourTextCommand { get; private set; }
        public RpDelegateCommand EditTextButtonCommand { get; private set; }
        public RpDelegateCommand CloseYourTextTrayCommand { get; private set; }
        public RpDelegateCommand AddMoreTextCommand { get; private set; }
        public RpDelegateCommand DeleteTextCommand { get; private set; }
        public RpDelegateCommand NextTextCommand { get; private set; }
        public RpDelegateCommand TextFontCommand { get; private set; }
        public RpDelegateCommand TextColorCommand { get; private set; }
        public RpDelegateCommand TextPositionRotateCommand { get; private set; }
        public RpDelegateCommand TextAdjustSizeUpCommand { get; private set; }
        public RpDelegateCommand TextAdjustSizeDwnCommand { get; private set; }
        public RpDelegateCommand TextLeftAlignmentCommand { get; private set; }
        public RpDelegateCommand TextCenterAlignmentCommand { get; private set; }
        public RpDelegateCommand TextRightAlignmentCommand { get; private set; }
        public RpDelegateCommand MoveTextLeftCommand { get; private set; }
        public RpDelegateCommand MoveTextUpCommand { get; private set; }
        public RpDelegateCommand MoveTextRightCommand { get; private set; }
        public RpDelegateCommand MoveTextDownCommand { get; private set; }
        public RpDelegateCommand RotateTextCommand { get; private set; }
        public RpDelegateCommand ReplaceSuggestedTextCommand { get; private set; }
        public RpDelegateCommand SelectPremiumCommand { get; private set; }

        /// <summary>
        /// The redeye, pet eye and retouch handlers all go through SetupImageEdit; none of them
        /// passes which edit was chosen.
        /// </summary>
        private void DoRemoveRedeye()
        {
            SetupImageEdit();
        }

        private void DoRemovePetEye()
        {
            SetupImageEdit();
        }

        private void DoFacialRetouch()
        {
            SetupImageEdit();
        }

        /// <summary>Text on the picture: the picture's edit goes to the text screen ("add-text").</summary>
        private void DoAddTextToPicture()
        {
            // Only a hole whose input is a ProductEdits can be traced to its product item; any
            // other hole makes the command do nothing.
            IProductItem item = SelectedInputHole != null && SelectedInputHole.Input is ProductEdits
                ? FindItemWithProductEditsID(((ProductEdits)SelectedInputHole.Input).UniqueID) : null;
            if (item == null)
                return;
            // The item is stored under two keys, and the flag is stored as well.
            // FinishImageTextEdit checks these keys when the screen comes back.
            State["item-to-edit"] = item;
            State["image-to-edit"] = item;
            State["card-picture-text-edit"] = true;
            // State is saved before navigating, so the keys set above are kept for the return.
            SaveState();
            _navigatedToExternalEdit = true;
            PrepareToNavigate(false);
            Navigate("add-text");
        }

        /// <summary>The picture of the chosen hole turns a quarter clockwise.</summary>
        private void DoRotatePicture()
        {
            IProductItem item = SelectedInputHole != null && SelectedInputHole.Input is ProductEdits
                ? FindItemWithProductEditsID(((ProductEdits)SelectedInputHole.Input).UniqueID) : null;
            if (item == null)
                return;
            // The open layer edit is ended before the rotation, so the editor is not left holding
            // the pre-rotation layer.
            ShowProgress();
            EndEditOnCardFace(false);
            // Rotates the item by 90 degrees; the editor is then rebuilt from the changed model.
            MIKE.RotateItem(item, 90, true);
            ResetWPFImaCompositionEditor();
            RefreshSmallCardFaceOnTimer();
            // HideProgress is queued with BeginInvoke rather than called, so it runs only after
            // this handler has returned to the dispatcher.
            WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() => HideProgress()));
        }

        /// <summary>A two pack magnet's side turns a quarter (its side button and the editor with it).</summary>
        private void DoRotateMagnet()
        {
            double angle;
            // Face 0 uses side one's angle; any other face index uses side two's.
            if (CardFaceIndex == 0)
            {
                // The angle steps through 0, 90, 180 and 270 and wraps; for example, 270 + 90
                // gives 0. It is also written to State.
                _sideOneRotateAngle = (_sideOneRotateAngle + 90) % 360;
                angle = _sideOneRotateAngle;
                State["rotateSideOne"] = angle;
            }
            else
            {
                _sideTwoRotateAngle = (_sideTwoRotateAngle + 90) % 360;
                angle = _sideTwoRotateAngle;
                State["rotateSideTwo"] = angle;
            }
            // One transform object is shared by the editor and the side button, so both show the
            // same turn.
            RotateTransform transform = new RotateTransform(angle);
            if (MyWpfEditor != null)
            {
                // An origin of 0.5, 0.5 turns the editor about its center rather than its top-left
                // corner.
                MyWpfEditor.RenderTransformOrigin = new Point(0.5, 0.5);
                MyWpfEditor.RenderTransform = transform;
            }
            ContentButton side = CardFaceIndex == 0 ? SideOneSmallButton : SideTwoSmallButton;
            if (side != null)
            {
                side.RenderTransformOrigin = new Point(0.5, 0.5);
                side.RenderTransform = transform;
            }
        }

        /// <summary>The picture of the chosen hole is taken out of the product; the hole shows empty.</summary>
        private void DoDeleteCurrentPicture()
        {
            IProductInputHole hole = SelectedInputHole;
            // Only an image hole that holds an input can be emptied; anything else is ignored.
            if (hole == null || !hole.IsForAnImage || hole.Input == null)
                return;
            ShowProgress();
            EndEditOnCardFace(false);
            // The item is looked up before the input is removed, because the lookup uses the
            // hole's input.
            IProductItem item = hole.Input is ProductEdits ? FindItemWithProductEditsID(((ProductEdits)hole.Input).UniqueID) : null;
            // The input leaves the face's part first; its product item is then removed from the
            // product and deleted.
            CurrentCardFace.MyCard.RemoveFromPart(hole.Input, true, CardFaceIndex);
            if (item != null)
            {
                _gcpi.RemoveProductItem(item);
                _mike.DeleteItem(item);
            }
            // The index is saved, cleared for the rebuild, and then selected again, so the emptied
            // hole stays chosen in the new editor.
            int index = SelectedInputIndex;
            SelectedInputIndex = -1;
            ResetWPFImaCompositionEditor();
            if (index >= 0)
                OnHoleSelected(index, true);
            // The warning, the tray use counts and the thumbnails are updated only after the
            // picture is gone.
            UpdateLowResolutionWarning();
            RefreshSelectedSetUseCounts();
            RefreshSmallCardFaceOnTimer();
            WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() => HideProgress()));
        }

        /// <summary>Another design (border) for the product: the design tray opens.</summary>
        private void DoChangeBorder()
        {
            // Opening the tray also sets its position to "open" and raises ChangeDesignStarted for
            // the view.
            ChangeDesignTrayOpen = true;
            CurrentTrayPosition = "open";
            ChangeDesignStarted?.Invoke();
        }

        private void CloseChangeDesignTrays()
        {
            // Closing mirrors DoChangeBorder: the position becomes "hidden" and ChangeDesignEnded
            // is raised.
            ChangeDesignTrayOpen = false;
            CurrentTrayPosition = "hidden";
            ChangeDesignEnded?.Invoke();
        }

        /// <summary>Another side of the product was chosen (its index, the side button's parameter).</summary>
        private void DoSideChange(object side)
        {
            int index;
            // The parameter's text must parse as an int. The current face, a missing card, or an
            // index at or beyond the face count is ignored.
            if (side == null || !int.TryParse(side.ToString(), out index) || index == CardFaceIndex || MyGreetingCard == null || index >= NumberOfFaces)
                return;
            // A flagged caption on the chosen text blocks the side change, and the warning is
            // shown instead.
            if (TextCaptionContainsProfanity(true, false))
            {
                ShowProfanityDialog();
                return;
            }
            ShowProgress();
            // The editor is hidden and its edit ended before the indexes change, so nothing is
            // drawn against the wrong face.
            WpfEditorVisible = Visibility.Hidden;
            EndEditOnCardFace(false);
            PagesChanging?.Invoke();
            // Automatic choice of empty image holes is turned on again for the new face.
            _autoSelectEmptyImageHole = true;
            CardFaceIndex = index;
            // All hole and layer indexes are reset before the editor is rebuilt. Setting
            // AddedTextLayerIndex to -1 removes the old text layer from the old editor.
            SelectedInputIndex = -1;
            CardFaceLayerIndex = -1;
            AddedTextLayerIndex = -1;
            UpdateSideSelection();
            ResetWPFImaCompositionEditor();
            UpdateSmallFaceSelectionButtons();
            WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() => HideProgress()));
        }

        /// <summary>Back to the mug choice ("change-mug"), keeping the composition.</summary>
        private void DoChangeMug()
        {
            // The current product identifier is remembered before leaving for the mug choice.
            _origMugProductID = ProductIdentifier;
            SaveState();
            PrepareToNavigate(false);
            Navigate("change-mug");
        }

        /// <summary>White border or none for the hanging photo strip (the button's parameter "WhiteBorder"/"NoBorder").</summary>
        private void DoChangeWhiteBorder(object borderType)
        {
            // A string parameter wins. Without one, the choice toggles; for example, with
            // WhiteBorderSelected true the type becomes "NoBorder".
            string type = borderType as string ?? (WhiteBorderSelected ? "NoBorder" : "WhiteBorder");
            _borderType = type;
            WhiteBorderSelected = type == "WhiteBorder";
            NoBorderSelected = !WhiteBorderSelected;
            // Only the white border choice copies its stored content info over the design's.
            // Choosing no border writes nothing back.
            if (WhiteBorderSelected && State.Contains("hanging-photo-strip-white-border-contentInfo"))
                State["CreativeGreetingsProductContentInfo"] = State["hanging-photo-strip-white-border-contentInfo"];
            RaisePropertyChanged("BorderButtonText");
        }

        /// <summary>The text tray opens on the chosen text (or the first text of the face).</summary>
        private void DoYourText()
        {
            // If the chosen hole is not text, the first editable text hole is chosen; a face with
            // none makes the command do nothing.
            if (!IsSelectedInputHoleTextBlock)
            {
                int textHole = FirstTextHole(0);
                if (textHole < 0)
                    return;
                OnHoleSelected(textHole, true);
            }
            YourTextTrayOpen = true;
            SelectedSetTrayVisible = false;
            ShowKeyboard?.Invoke();
            FocusTextBox();
        }

        private void DoEditText()
        {
            // Marks that the edit button was used, then runs the same path as the text button.
            _editButtonPressed = true;
            DoYourText();
        }

        /// <summary>A text of its own: a free form text box in the face's safe region (with the caption, if any).</summary>
        private void DoAddMoreText(string caption)
        {
            // Only faces that accept safe region input can take free form text.
            if (CurrentCardFace == null || !CurrentCardFace.CanAddSafeRegionInput)
                return;
            EndEditOnCardFace(true);
            ITextBox textBox = CurrentCardFace.GetDefaultTextBox();
            if (!string.IsNullOrEmpty(caption) && textBox is IBaseLayeredText)
                ((IBaseLayeredText)textBox).TextCaption = caption;
            TextBoxCollection textBoxes = new TextBoxCollection();
            textBoxes.Add(textBox);
            // The loop keeps the last region the dictionary yields, or null when the face has
            // none.
            string safeRegionId = null;
            if (CurrentCardFace.SafeRegions != null)
                foreach (ISafeRegion region in CurrentCardFace.SafeRegions.Values)
                    safeRegionId = region.ID;
            // AddFreeFormInput returns the new hole's index. The editor is rebuilt so it knows
            // that hole, and then the hole is selected.
            int hole = CurrentCardFace.AddFreeFormInput(safeRegionId, textBoxes, null, false);
            SelectedInputIndex = -1;
            ResetWPFImaCompositionEditor();
            OnHoleSelected(hole, true);
            // Set after OnHoleSelected, whose UpdateControls clears it, so it holds until the next
            // UpdateControls, which may then open the keyboard.
            _textEditInProgress = true;
        }

        /// <summary>The chosen text is taken off the face.</summary>
        private void DoDeleteText()
        {
            // Only text holes can be deleted here.
            if (!IsSelectedInputHoleTextBlock)
                return;
            EndEditOnCardFace(false);
            IProductCompoundInput input = SelectedInputHole.Input;
            if (input != null)
                CurrentCardFace.MyCard.RemoveFromPart(input, true, CardFaceIndex);
            _textDeletionInProgress = true;
            // Recorded after the removal: true when no editable text hole remains on the face.
            _lastTextOnFaceDeleted = FirstTextHole(0) < 0;
            YourText = "";
            // Indexes are reset before the rebuild, as in DoSideChange, and the text layer leaves
            // the old editor.
            SelectedInputIndex = -1;
            CardFaceLayerIndex = -1;
            AddedTextLayerIndex = -1;
            ResetWPFImaCompositionEditor();
            RefreshSmallCardFaceOnTimer();
        }

        /// <summary>The next editable text of the face (after the chosen one, round).</summary>
        private void DoNextText()
        {
            // A flagged caption blocks moving on, and the warning is shown instead.
            if (TextCaptionContainsProfanity(true, false))
            {
                ShowProfanityDialog();
                return;
            }
            // The search starts after the chosen hole and wraps to the start. For example, with
            // text holes 1 and 4 and hole 4 chosen, hole 1 is next; with only hole 4, nothing
            // changes. With no hole chosen (-1) the search starts at 0.
            int next = FirstTextHole(SelectedInputIndex + 1);
            if (next < 0)
                next = FirstTextHole(0);
            if (next < 0 || next == SelectedInputIndex)
                return;
            // The flag is raised only around the selection call.
            _textNavigationInProgress = true;
            OnHoleSelected(next, true);
            _textNavigationInProgress = false;
        }

        private int FirstTextHole(int from)
        {
            if (CurrentCardFace == null)
                return -1;
            // Math.Max keeps a negative start at 0.
            for (int i = Math.Max(0, from); i < CurrentCardFace.Holes.Count; i++)
            {
                IProductInputHole hole = CurrentCardFace.Holes[i];
                // An editable text hole is a text block whose input is a text box collection whose
                // first box is not read-only suggested text; only the first box decides.
                if (hole.IsForATextBlock && hole.Input is ITextBoxCollection && !((ITextBoxCollection)hole.Input)[0].SuggestedTextReadOnly)
                    return i;
            }
            return -1;
        }

        private void DoTextFont()
        {
            // The font, color and position handlers only raise CollapseTextEditTrayItemsStackPanel
            // when the view subscribes.
            CollapseTextEditTrayItemsStackPanel?.Invoke();
        }

        private void DoTextColor()
        {
            CollapseTextEditTrayItemsStackPanel?.Invoke();
        }

        private void DoTextPositionRotate()
        {
            CollapseTextEditTrayItemsStackPanel?.Invoke();
        }

        private void DoTextAdjustSizeUp()
        {
            // Size steps are ±_sizeChange points.
            ChangeTextSize(_sizeChange);
        }

        private void DoTextAdjustSizeDwn()
        {
            ChangeTextSize(-_sizeChange);
        }

        /// <summary>The chosen text grows or shrinks by points, within its font's limits.</summary>
        private void ChangeTextSize(int points)
        {
            ILayeredTextBoxProperties text = SelectedTextBox;
            if (text == null)
                return;
            // The starting size is the set size, else the best fit size, else half the
            // application's maximum.
            float size = text.FontPointSize ?? text.FontPointSizeBestFit ?? _defaultApplicationMaxFontSize / 2f;
            // The text's own limits apply first, then the range 1 to the application maximum. For
            // example, from a best fit of 18 with a step of 2 and a max of 20, the size becomes 20
            // and the up button turns off.
            size += points;
            if (text.FontPointSizeMax.HasValue)
                size = Math.Min(size, text.FontPointSizeMax.Value);
            if (text.FontPointSizeMin.HasValue)
                size = Math.Max(size, text.FontPointSizeMin.Value);
            size = Math.Max(1f, Math.Min(size, _defaultApplicationMaxFontSize));
            text.FontPointSize = size;
            // The layer is redrawn at the text layer's index, and the buttons are re-evaluated for
            // the new size.
            RefreshLayerInEditor(AddedTextLayerIndex, SelectedEditableLayer);
            TextAdjustSizeUpButtonEnabled = CanEnlargeSelectedLayer();
            // The down button stays enabled while the size is above the text's minimum, or above 1
            // when it has none.
            TextAdjustSizeDwnButtonEnabled = size > (text.FontPointSizeMin ?? 1f);
            RefreshSmallCardFaceOnTimer();
        }

        /// <summary>The chosen text can grow while it is below its largest size.</summary>
        private bool CanEnlargeSelectedLayer()
        {
            ILayeredTextBoxProperties text = SelectedTextBox;
            if (text == null)
                return false;
            // A missing size counts as 0, so such text can grow unless its maximum is 0 or less.
            float size = text.FontPointSize ?? text.FontPointSizeBestFit ?? 0f;
            float max = text.FontPointSizeMax ?? _defaultApplicationMaxFontSize;
            return size < max;
        }

        /// <summary>The chosen text's alignment (TextJustification Left 1, Right 2, Center 3).</summary>
        private void DoTextAlignment(int justification)
        {
            // The new justification is kept even when no text box is chosen, and the keyboard's
            // box follows it in any case.
            CurrentJustification = new TextJustification(justification);
            if (SelectedTextBox != null)
            {
                SelectedTextBox.TextJustification = CurrentJustification;
                RefreshLayerInEditor(AddedTextLayerIndex, SelectedEditableLayer);
                RefreshSmallCardFaceOnTimer();
            }
            TextAlignYourTextBox();
        }

        /// <summary>The keyboard's text box aligns as the chosen text does.</summary>
        private void TextAlignYourTextBox()
        {
            if (YourTextBox == null)
                return;
            // A null justification is treated as centered. Any value other than Left or Right
            // centers the keyboard's text.
            int justify = CurrentJustification != null ? CurrentJustification.Value : TextJustification.Center;
            YourTextBox.TextAlignment = justify == TextJustification.Left ? TextAlignment.Left
                : justify == TextJustification.Right ? TextAlignment.Right : TextAlignment.Center;
        }

        /// <summary>The chosen text moves a step (the editor's shift) in the direction.</summary>
        private void DoMoveText(ImaCompositionEditor.ShiftDirection direction)
        {
            // Nothing moves without an editor and a text layer.
            if (MyWpfEditor == null || AddedTextLayerIndex < 0)
                return;
            // The flag is raised only during the editor's shift.
            _movingTextBox = true;
            MyWpfEditor.ShiftLayer(AddedTextLayerIndex, direction);
            _movingTextBox = false;
            // The editor is disabled until the timer fires; UpdateControls then re-asks the editor
            // which directions are still open.
            StartEnableEditorTimer();
            UpdateControls();
        }

        /// <summary>The chosen text turns a quarter.</summary>
        private void DoRotateText()
        {
            if (SelectedEditableLayer == null)
                return;
            // The flag is raised only during the rotation and refresh.
            _rotatingTextBox = true;
            // The angle steps by a quarter and wraps; for example, 270 becomes 0. The hole is then
            // told its new angle.
            double angle = (SelectedEditableLayer.RotationAngle + 90) % 360;
            SelectedEditableLayer.RotationAngle = angle;
            OnHoleRotated(SelectedInputIndex, angle);
            FinishRefreshSmallCardFace();
            _rotatingTextBox = false;
        }

        /// <summary>Where the chosen text stands after a move or resize: its hole and the editor's layer follow.</summary>
        private void PositionTextEditControl()
        {
            if (SelectedEditableLayer == null || SelectedInputIndex < 0)
                return;
            // The region is built from the layer's position and composed size; the hole is updated
            // only when that region is valid.
            Roi roi = new Roi(SelectedEditableLayer.XLocation, SelectedEditableLayer.YLocation, SelectedEditableLayer.ComposedWidth, SelectedEditableLayer.ComposedHeight);
            if (ProductItemEditHelper.IsValidRoi(roi))
                OnHoleRoiChange(SelectedInputIndex, roi);
        }

        #endregion

        #region Text

        /// <summary>The customer's text goes into the chosen text box (without its line breaks of the keyboard).</summary>
        private void ParseTextLines()
        {
            string caption;
            int selectionStart;
            // The overload returns the caption. It is not applied while the box shows sample text,
            // or when no text box is chosen.
            ParseTextLines(out caption, out selectionStart);
            if (SelectedTextBox != null && caption != null && !_isSampleText)
            {
                SelectedTextBox.TextCaption = caption;
                // Writable text layers also copy the caption into WritableText.
                if (SelectedEditableLayer is IEditableWritableTextLayer)
                    WritableText = caption;
                RefreshLayerInEditor(AddedTextLayerIndex, SelectedEditableLayer);
                RefreshSmallCardFaceOnTimer();
            }
        }

        /// <summary>Where a suggested text stands in the keyboard's text box, it goes; the caret's place is returned.</summary>
        private int CheckForSuggestedText()
        {
            if (YourTextBox == null)
                return 0;
            // Sample text, or an unchanged suggested text while an example box exists, is cleared
            // when typing starts. The caret then goes to 0.
            if (_isSampleText || (!string.IsNullOrEmpty(SuggestedText) && YourTextBox.Text == SuggestedText && _exampleTextBox != null))
            {
                YourTextBox.Text = "";
                YourText = "";
                _isSampleText = false;
                return 0;
            }
            // Otherwise the caret's current position is returned.
            return YourTextBox.SelectionStart;
        }

        /// <summary>True where the text of the chosen text box (or of any on the face) has words the kiosk refuses.</summary>
        private bool TextCaptionContainsProfanity(bool selectedOnly, bool checkYourText)
        {
            IProfanityChecker checker = ProfanityChecker.Instance;
            // Without a checker, no text is ever flagged.
            if (checker == null)
                return false;
            // YourText is checked first, and only when asked.
            if (checkYourText && !string.IsNullOrEmpty(YourText) && checker.IsProfanity(YourText))
                return true;
            // With selectedOnly, only the chosen text box's caption is checked.
            if (selectedOnly)
                return SelectedTextBox != null && !string.IsNullOrEmpty(SelectedTextBox.TextCaption) && checker.IsProfanity(SelectedTextBox.TextCaption);
            if (CurrentCardFace == null)
                return false;
            // Otherwise every text box of every hole on the current face is checked; other faces
            // are not.
            foreach (IProductInputHole hole in CurrentCardFace.Holes)
            {
                ITextBoxCollection texts = hole.Input as ITextBoxCollection;
                if (texts != null)
                    foreach (ITextBox text in texts)
                    {
                        IBaseLayeredText layered = text as IBaseLayeredText;
                        if (layered != null && !string.IsNullOrEmpty(layered.TextCaption) && checker.IsProfanity(layered.TextCaption))
                            return true;
                    }
            }
            return false;
        }

        private void ShowProfanityDialog()
        {
            // A single-button message built from the warning text resource.
            ShowMessage(new MessageBoxModel
            {
                ContentText = MediaSupport.Instance.GetTextString("Composition.ProfanityWarning"),
                Type = Velneto.RetailPlatform.Gui.WPF.MessageWindowType.Ok,
                OkText = "Common.OK",
            });
        }

        /// <summary>An edit of the picture's text (the text screen) came back: its item is the one to edit.</summary>
        private void FinishImageTextEdit()
        {
            // All three must hold: the text-edit flag, a stored item and an edit helper; otherwise
            // nothing changes.
            if (State.Contains("card-picture-text-edit") && State.Contains("item-to-edit") && EditHelperInstance != null)
                EditHelperInstance.CurrentProductItem = State["item-to-edit"] as IProductItem;
        }

        /// <summary>The text of the DIY products' instructions goes with the order ("instruction-text").</summary>
        private void AddInstructionText()
        {
            if (_gcpi == null)
                return;
            // The key is built from the CardClass name.
            string key = "ContentBasedComposition.Instructions." + CardClass;
            string text = MediaSupport.Instance.GetTextString(key);
            // An empty result, or one equal to the key itself, is taken as no instructions for
            // this class, so no attribute is set.
            if (!string.IsNullOrEmpty(text) && text != key)
                _gcpi.SetAttribute("instruction-text", text);
        }

        /// <summary>The text colors: the card's colors, else the kiosk's text colors.</summary>
        private ObservableCollection<ColorSelectionViewModel> CreateTextColors()
        {
            // The card's colors are copied first; the fixed list is used only when the card has
            // none.
            ObservableCollection<ColorSelectionViewModel> colors = new ObservableCollection<ColorSelectionViewModel>(CardColors);
            if (colors.Count == 0)
            {
                foreach (System.Drawing.Color color in new[] { System.Drawing.Color.Black, System.Drawing.Color.White, System.Drawing.Color.DarkRed,
                    System.Drawing.Color.DarkBlue, System.Drawing.Color.DarkGreen, System.Drawing.Color.Gold, System.Drawing.Color.Gray })
                {
                    // Each fallback color uses its .NET color name as its label.
                    colors.Add(new ColorSelectionViewModel(color.Name, color));
                }
            }
            return colors;
        }

        #endregion

        #region Controls state

        /// <summary>The view's buttons follow the chosen hole (picture or text) and the tray.</summary>
        private void UpdateControls()
        {
            IProductInputHole hole = SelectedInputHole;
            // The picture buttons need a real picture; a placeholder counts as none.
            bool picture = hole != null && hole.IsForAnImage && hole.Input != null && !IsPlaceholderImage(hole.Input.ProductInputImage);
            EditPictureButtonEnabled = picture;
            DeletePictureButtonEnabled = picture;
            RotatePictureButtonEnabled = picture;

            // The text controls need a text hole and an open text box layer, so they stay off
            // until BeginEditOnCardFace has opened one.
            bool text = hole != null && hole.IsForATextBlock && SelectedTextBox != null;
            TextFontEditorEnabled = text;
            TextColorEditorEnabled = text;
            TextSizeEditorEnabled = text;
            TextAlignmentEditorEnabled = text;
            TextAdjustSizeUpButtonEnabled = text && CanEnlargeSelectedLayer();
            TextAdjustSizeDwnButtonEnabled = text;
            // SelectedTextBox is read only when text is true, so the short circuit keeps it from
            // being null here.
            RotateTextEnabled = text && SelectedTextBox.IsRotatable;
            // Only free form text can be deleted; predefined text holes keep their text.
            DeleteTextButtonEnabled = text && hole is ProductInputFFHole;
            // These depend on whether the face has any editable text, not on the current choice.
            NextTextButtonEnabled = FirstTextHole(0) >= 0;
            ShowYourTextButton = FirstTextHole(0) >= 0;
            YourTextButtonEnabled = ShowYourTextButton;
            FloatingEditTextButtonVisible = text && !YourTextTrayOpen;
            EditTextButtonVisible = text;

            // Move buttons come from the editor's CanShiftLayer for the text layer; otherwise all
            // four are off.
            if (text && MyWpfEditor != null && AddedTextLayerIndex >= 0 && SelectedTextBox.IsMovable)
            {
                bool up, down, left, right;
                MyWpfEditor.CanShiftLayer(AddedTextLayerIndex, out up, out down, out left, out right);
                MoveTextUpEnabled = up;
                MoveTextDownEnabled = down;
                MoveTextLeftEnabled = left;
                MoveTextRightEnabled = right;
            }
            else
            {
                MoveTextUpEnabled = MoveTextDownEnabled = MoveTextLeftEnabled = MoveTextRightEnabled = false;
            }

            // The keyboard opens once per pending text edit, and the flag is always cleared
            // afterwards.
            if (text && !_skipOpenKeyboard && !KeyboardOpen && !YourTextTrayOpen && _textEditInProgress)
                ShowKeyboard?.Invoke();
            _textEditInProgress = false;
        }

        /// <summary>The side buttons show each side's picture; the chosen side is marked.</summary>
        private void UpdateSmallFaceSelectionButtons()
        {
            if (MyGreetingCard == null)
                return;
            int faces = NumberOfFaces;
            // Face 0 is the front. Faces 1 and 2 are the insides only when there are more than two
            // faces; the last face is the back when there are at least two. For example, 2 faces
            // give front 0 and back 1; 4 faces give 0, 1, 2 and 3.
            _frontFaceImage = faces > 0 ? GetSmallFaceImage(0) : null;
            _frontInsideFaceImage = faces > 2 ? GetSmallFaceImage(1) : null;
            _backInsideFaceImage = faces > 2 ? GetSmallFaceImage(2) : null;
            _backFaceImage = faces > 1 ? GetSmallFaceImage(faces - 1) : null;
            RaisePropertyChanged("FrontFaceImage");
            RaisePropertyChanged("FrontInsideFaceImage");
            RaisePropertyChanged("BackInsideFaceImage");
            RaisePropertyChanged("BackFaceImage");
            UpdateSideSelection();
        }

        private System.Windows.Media.Imaging.BitmapSource GetSmallFaceImage(int faceIndex)
        {
            IGreetingCardFace face = MyGreetingCard.GetFace(faceIndex);
            if (face == null)
                return null;
            // Square previews are rendered with sample text; the System.Drawing image is disposed
            // after its conversion.
            using (System.Drawing.Image image = face.GetPreviewImageWithSampleText(SMALL_FACE_DIMENSION, SMALL_FACE_DIMENSION, false, null))
            {
                return image == null ? null : WpfGuiUtils.ConvertImageToBitmapSource(image);
            }
        }

        private void UpdateSideSelection()
        {
            int faces = NumberOfFaces;
            // Uses the same face mapping as the images, so a one-face product marks only the
            // front.
            FrontSelected = CardFaceIndex == 0;
            FrontInsideSelected = faces > 2 && CardFaceIndex == 1;
            BackInsideSelected = faces > 2 && CardFaceIndex == 2;
            BackSelected = faces > 1 && CardFaceIndex == faces - 1;
        }

        /// <summary>The side buttons show for the products of two (flat duplex) or four (folded) sides.</summary>
        private void InitializePageSelectionButtons()
        {
            int faces = NumberOfFaces;
            // Wrapping paper is checked first. Otherwise 2 faces show two sides and 4 or more show
            // four; 1 or 3 faces set neither. These flags are only ever set true here.
            if (CardClass == MGCHelper.CardClass.WrappingPaper)
                WrappingPaperVisible = true;
            else if (faces == 2)
                TwoSidesVisible = true;
            else if (faces >= 4)
                FourSidesVisible = true;
            UpdateSmallFaceSelectionButtons();
        }

        /// <summary>The hanging photo strip's border choice starts with the borderless design.</summary>
        private void InitShowBorder()
        {
            // Other products hide the border button and keep their border state.
            if (CardClass != MGCHelper.CardClass.HangingPhotoStrip)
            {
                ShowChangeWhiteBorderButton = false;
                return;
            }
            // The selection follows _borderType; anything other than "WhiteBorder" selects no
            // border.
            WhiteBorderSelected = _borderType == "WhiteBorder";
            NoBorderSelected = !WhiteBorderSelected;
        }

        /// <summary>A picture of a hole is too small for its size: the low resolution sign shows.</summary>
        private void UpdateLowResolutionWarning()
        {
            bool lowRes = false;
            // With no product the warning is off; one item whose resolution is not OK is enough to
            // turn it on.
            if (_gcpi != null)
            {
                foreach (IProductItem item in _gcpi.GetProductItems())
                {
                    if (item != null && !item.ProductResolutionOK)
                    {
                        lowRes = true;
                        break;
                    }
                }
            }
            ShowResolutionWarning = lowRes;
        }

        private void StopHideProgressBarTimer()
        {
            // Stops the timer and drops it, so a later call finds none.
            if (_hideProgressBarTimer != null)
            {
                _hideProgressBarTimer.Stop();
                _hideProgressBarTimer = null;
            }
        }

        /// <summary>The editor takes the next text move after a short pause (the text settles first).</summary>
        private void StartEnableEditorTimer()
        {
            // A running timer is stopped first, which briefly re-enables the editor; it is then
            // disabled again, so repeated moves restart the pause.
            StopEnableEditorTimer();
            if (MyWpfEditor != null)
                MyWpfEditor.IsEnabled = false;
            _enableEditorTimer = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromMilliseconds(ENABLE_EDITOR_TIME) };
            // On the tick the timer stops itself, which re-enables the editor, and the side
            // thumbnail is refreshed.
            _enableEditorTimer.Tick += (s, e) =>
            {
                StopEnableEditorTimer();
                RefreshSmallCardFaceOnTimer();
            };
            _enableEditorTimer.Start();
        }

        private void StopEnableEditorTimer()
        {
            if (_enableEditorTimer != null)
            {
                _enableEditorTimer.Stop();
                _enableEditorTimer = null;
            }
            if (MyWpfEditor != null)
                MyWpfEditor.IsEnabled = true;
        }

        /// <summary>True once per press of Continue (a second press while the first is handled is dropped).</summary>
        private bool PermissionToHandleAction
        {
            get
            {
                // Reading the property changes state: the first reader gets true and sets the
                // flag, and later reads get false. Nothing here sets _actionHandled back.
                lock (_actionHandledLock)
                {
                    if (_actionHandled)
                        return false;
                    _actionHandled = true;
                    return true;
                }
            }
        }

        #endregion

        #region Picture tray (the task's selected set)

        /// <summary>The pictures the customer chose for the product (SelectionImageViewModel).</summary>
        public ObservableCollection<object> SelectedSet { get; private set; }

        public int SelectedSetCount
        {
            get { return _selectedSetCount; }
            set { _selectedSetCount = value; RaisePropertyChanged("SelectedSetCount"); }
        }

        private ImageSetThumbnailCache SelectedSetCache { get; set; }

        public event ScrollPictureTrayToEndHandler ScrollPictureTrayToEnd;

        /// <summary>The tray's pictures: the sources of the task's selected set ("SelectedImageSetID").</summary>
        private void InitializeSelectedSet()
        {
            // The tray is emptied and the old cache disposed before rebuilding, so stale
            // thumbnails are not kept.
            SelectedSet.Clear();
            if (SelectedSetCache != null)
            {
                SelectedSetCache.Dispose();
                SelectedSetCache = null;
            }
            // Without the task's selected set ID, the tray stays empty with a count of 0.
            if (_mike == null || !State.Contains("SelectedImageSetID"))
            {
                SelectedSetCount = 0;
                return;
            }
            // The stored State value is cast to SelectedSetIdentifier to look up the set.
            ISelectedSet set = _mike.GetSelectedSet((SelectedSetIdentifier)State["SelectedImageSetID"]);
            List<ImageDataViewModel> images = new List<ImageDataViewModel>();
            if (set != null)
            {
                foreach (IInputSource source in set.InputSourcesInSet)
                {
                    SelectionImageViewModel image = new SelectionImageViewModel(source, source.Identifier.ToString(), PICTURE_TRAY_RENDERING);
                    int useCount;
                    // Each picture's use count comes from the product's items; with no product it
                    // is 0.
                    image.UseCount = _gcpi != null && ImageUsedInProduct(source, out useCount) ? useCount : 0;
                    SelectedSet.Add(image);
                    images.Add(image);
                }
            }
            SelectedSetCount = SelectedSet.Count;
            if (images.Count > 0)
                SelectedSetCache = new ImageSetThumbnailCache(images, PICTURE_TRAY_RENDERING, 150, false, 8, 1, 1, _firstTrayImage, 1, null);
            // The flag is used once: it is removed and the tray scrolls to its end.
            if (State.Contains("addMorePictures"))
            {
                State.Remove("addMorePictures");
                ScrollPictureTrayToEnd?.Invoke();
            }
        }

        private void RefreshSelectedSetUseCounts()
        {
            // OfType skips any tray entry that is not a SelectionImageViewModel.
            foreach (SelectionImageViewModel image in SelectedSet.OfType<SelectionImageViewModel>())
            {
                int useCount;
                image.UseCount = ImageUsedInProduct(image.InputSource, out useCount) ? useCount : 0;
            }
        }

        public void SetFirstImage(int firstImageIndex)
        {
            // The index is kept even without a cache, so the next cache built starts there.
            _firstTrayImage = firstImageIndex;
            if (SelectedSetCache != null)
                SelectedSetCache.FirstImage = firstImageIndex;
        }

        public void SetScrollModeWindowSize(int numThumbsVisible, int firstImageIndex)
        {
            // Same as SetFirstImage, but the cache's window size is also reset.
            _firstTrayImage = firstImageIndex;
            if (SelectedSetCache != null)
                SelectedSetCache.SetScrollModeWindowSize(numThumbsVisible, 1, 1, firstImageIndex);
        }

        /// <summary>The tapped picture goes into the chosen hole (a new item of the product).</summary>
        private void AddImageToProduct(SelectionImageViewModel image)
        {
            if (image == null || _gcpi == null)
                return;
            // A MaxItems of 0 or less means no limit. With a limit of 4 and 4 items, the warning
            // shows and nothing is added.
            if (_gcpi.MaxItems > 0 && _gcpi.GetProductItems().Length >= _gcpi.MaxItems)
            {
                ShowMaxImagesWarning();
                return;
            }
            // The new item uses the product's ID and destination.
            IProductItem item = _mike.CreateItem(null, image.InputSource, _gcpi.ProductID, _gcpi.ProductDestination, _applicationName);
            AddProductItemToFaceAndProduct(item);
            // The tapped picture's count rises by one directly instead of all counts being
            // recounted.
            image.UseCount++;
            UpdateLowResolutionWarning();
            RefreshSmallCardFaceOnTimer();
        }

        /// <summary>The tapped picture takes the place of the chosen hole's picture.</summary>
        private void ReplaceImageInProduct(SelectionImageViewModel image)
        {
            IProductInputHole hole = SelectedInputHole;
            if (image == null || hole == null)
                return;
            // The old input leaves the face, and its product item is removed and deleted, before
            // the new item is added.
            if (hole.Input != null)
            {
                IProductItem old = hole.Input is ProductEdits ? FindItemWithProductEditsID(((ProductEdits)hole.Input).UniqueID) : null;
                CurrentCardFace.MyCard.RemoveFromPart(hole.Input, true, CardFaceIndex);
                if (old != null)
                {
                    _gcpi.RemoveProductItem(old);
                    _mike.DeleteItem(old);
                }
            }
            IProductItem item = _mike.CreateItem(null, image.InputSource, _gcpi.ProductID, _gcpi.ProductDestination, _applicationName);
            AddProductItemToFaceAndProduct(item);
            // All counts are recounted, since the replaced picture's count also drops.
            RefreshSelectedSetUseCounts();
            UpdateLowResolutionWarning();
            RefreshSmallCardFaceOnTimer();
        }

        #endregion

        #region Background and design helper

        private void BackgroundHelper_TintSelected()
        {
            // Without a card, a tint choice changes nothing.
            if (MyGreetingCard != null)
            {
                UpdateCardBackground();
                ResetWPFImaCompositionEditor();
            }
        }

        private void BackgroundHelper_OnShowProgress()
        {
            ShowProgress();
        }

        private void BackgroundHelper_OnHideProgress()
        {
            HideProgress();
        }

        /// <summary>Another design was chosen: the product is made anew on its content, the pictures go with it.</summary>
        private void BackgroundHelper_OnCreativeDesignSelected(DesignSelectionViewModel model, Velneto.RetailPlatform.ContentServiceClient.ContentInfo contentInfo)
        {
            // A null content info leaves the current design as it is.
            if (contentInfo == null)
                return;
            ShowProgress();
            State["CreativeGreetingsProductContentInfo"] = contentInfo;
            _contentInfo = contentInfo;
            // The sources of the current pictures are collected first, because CleanOutProduct
            // removes the items they come from.
            IProductItem[] items = _gcpi != null ? _gcpi.GetProductItems() : new IProductItem[0];
            List<IInputSource> sources = new List<IInputSource>();
            foreach (IProductItem item in items)
            {
                IInputSource source = item != null ? _mike.ConvertInputSourceID(item.InputSourceID) : null;
                if (source != null)
                    sources.Add(source);
            }
            EndEditOnCardFace(false);
            CleanOutProduct();
            CardFaceIndex = 0;
            SelectedInputIndex = -1;
            // The product is made again from the new content, starting on face 0 with no hole
            // chosen.
            CreateTheProduct();
            foreach (IInputSource source in sources)
            {
                // Each source goes into the next empty predefined image hole, in order. Sources
                // left over when the holes run out are dropped.
                int hole = NextEmptyImageHole;
                if (hole < 0)
                    break;
                SelectedInputIndex = hole;
                AddProductItemToFaceAndProduct(_mike.CreateItem(null, source, _gcpi.ProductID, _gcpi.ProductDestination, _applicationName));
            }
            // After the refill the selection is cleared, the trays close, and quantity, editor and
            // side buttons are rebuilt.
            SelectedInputIndex = -1;
            CloseChangeDesignTrays();
            InitializeProductQuantity();
            ResetWPFImaCompositionEditor();
            UpdateSmallFaceSelectionButtons();
            WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() => HideProgress()));
        }

        #endregion
    }
}
