/*
 * Builds the greeting-card product instance behind the composition editor and prepares the state
 * around it. CreateTheProduct reuses or creates the instance: an annual-calendar instance left in
 * State, one built by BorderBackgroundHelper, or one from _mike. It then records the instance's
 * identifier in State, registers it with _mike, applies face backgrounds through
 * UpdateCardBackground, and sets media-surface and orientation attributes from the session and
 * product property rows. InitializeProductQuantity reads _gcpi, so it depends on a product already
 * existing; it picks a starting quantity through InitialQuantity and Is4x8Thermal, then refreshes
 * pricing. The remaining members set fixed editor defaults and handle suggested-text replacement
 * and text-box focus, sending Korean and Chinese input through a separate IME focus control.
 */
using System;
using System.Collections.Generic;
using Velneto.PM.WPF.Models;

using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Windows.Media;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Gui.WPF;

using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ShoppingCart;



using System.Collections;
using Velneto.RetailPlatform.Imaging.ImageObjects;


using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.PM.ContentInteractor;
using System.Linq;
using System.IO;
using Velneto.PM.Views.ImageEdit;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.GreetingCard;

using System.Windows.Threading;
using Velneto.RetailPlatform.NGLU;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device;
using Microsoft.Win32;
using WindowsInput;
using System.Dynamic;
using WindowsInput.Events;
using static System.Windows.Forms.AxHost;
using System.Windows.Media.TextFormatting;
using Velneto.PM.WPF.CommonXL;
using System.Windows.Media.Media3D;
using Velneto.RetailPlatform.Imaging.Transforms;

using System.Xml.Schema;
using static System.Net.Mime.MediaTypeNames;
using Velneto.RetailPlatform.MultiheadHelper;
using CardClass = Velneto.PM.Views.ImageEdit.MGCHelper.CardClass;
using ContentInfo = Velneto.RetailPlatform.ContentService.ServiceRef.ContentInfo;

using Velneto.PM.WPF.Views.CompositionXL.Common;
namespace Velneto.PM.WPF.Views.CompositionXL
{
    public partial class FormContentBasedCompositionXLController : CompositionControllerBase,  FormContentBasedCompositionXL.IController, IBottomTrayContent, Velneto.PM.WPF.Models.IBackgroundSelection
    {
        private void CreateTheProduct()
        {
            MediaSurface mediaSurface;
            string selectedPrintFinish = "";

            // When an instance already exists, MyGreetingCard is refreshed from it. For a mug
            // greeting whose product ID changed since the original, the instance is retargeted to
            // ProductIdentifier once, and _origMugProductID is cleared so that later calls skip
            // it.
            if (_gcpi is not null)
            {
                MyGreetingCard = _gcpi.GreetingCard;
                if (CardClass == CardClass.MugGreeting && !string.IsNullOrEmpty(_origMugProductID) && !_origMugProductID.Equals(ProductIdentifier) && (_gcpi as MIKEObjects.IAdjustProduct) is not null)
                {
                    (_gcpi as MIKEObjects.IAdjustProduct).AdjustProductID(ProductIdentifier);
                    _origMugProductID = "";
                }
            }


            // The identifier is stored in State further below, so the first call passes this
            // check. Later calls stop here while a card face is shown, which keeps the existing
            // product from being rebuilt.
            if (State.Contains("GreetingCard-Product-Instance-Identifier") && CurrentCardFace is not null)
            {
                return;
            }
            string mediaType = _mediaType;
            // Any application name containing "WrappingPaperApp" creates its product with
            // "thermal" media, whatever _mediaType holds.
            if (_applicationName.Contains("WrappingPaperApp"))
            {
                mediaType = "thermal";
            }

            IProductInstance gcpi;

            // For annual calendars, a prebuilt instance left in State is used once and then
            // removed. Otherwise one is built from content info fetched again by _contentInfo.Id.
            // In both cases all image holes start empty.
            if (BorderBackgroundHelper is not null && BorderBackgroundHelper.AppType == Views.SelectionXL.AppType.AnnualCalendar)
            {
                if (State.Contains("AnnualCalendarProductInstance"))
                {
                    gcpi = State["AnnualCalendarProductInstance"] as IGreetingCardProductInstance;
                    State.Remove("AnnualCalendarProductInstance");
                }
                else
                {
                    var contentInfo = _contentAccess.GetContentInfo(_contentInfo.Id) as ContentInfo;
                    gcpi = BorderBackgroundHelper.CreateAnnualCalendarProductInstance(contentInfo);
                }
                (gcpi as IGreetingCardProductInstance).ClearAllImageHoles();
            }                   
            else
            {
                gcpi = _mike.CreateProduct(ProductIdentifier, ProductDestination, mediaType, _applicationName, Servicetype, contentInfo: _contentInfo);
            }

            // Colors collected for a previous product are cleared before the new instance takes
            // over.
            CardColors.Clear();

            // Writing the identifier here is what makes the guard at the top of this method return
            // on later calls.
            State["GreetingCard-Product-Instance-Identifier"] = gcpi.Identifier;
            _gcpi = gcpi as IGreetingCardProductInstance;
            _gcpi.CreativeContentCategory = _creativeContentCategory;
            MyGreetingCard = _gcpi.GreetingCard;
            // UpdateCardBackground reads MyGreetingCard.GetFace(0), so it runs only when the
            // instance supplies a card.
            if (MyGreetingCard is not null)
            {
                UpdateCardBackground();
            }
            _mike.AddProduct(_gcpi);
            // The print finish comes from the task's "session-state" hashtable. A thermal finish
            // takes precedence over a lab finish, and when neither is present the empty string
            // falls through to DEFAULT.
            Hashtable hashTable = SessionManager.Instance.GetTaskSession(State.TaskId).GetBusinessObject("session-state") as Hashtable;
            if (hashTable.Contains("thermal-print-finish"))
            {
                selectedPrintFinish = (string)hashTable["thermal-print-finish"];
            }else if (hashTable.Contains("lab-print-finish")){
                selectedPrintFinish = (string)hashTable["lab-print-finish"];
            }

            // Matching is exact and case-sensitive: "Matte" gives MATTE, but "matte" or any other
            // text gives DEFAULT.
            switch (selectedPrintFinish)
            {
                case "Glossy": mediaSurface = MediaSurface.GLOSSY; break;
                case "Matte": mediaSurface = MediaSurface.MATTE; break;
                case "Satin": mediaSurface = MediaSurface.Satin; break;
                default:
                    mediaSurface = MediaSurface.DEFAULT;
                    break;
            }
            // Metallic card classes override whatever finish the session chose.
            if (CardClass == CardClass.MetallicMultipack || CardClass == CardClass.MetallicSingle)
            {
                mediaSurface = MediaSurface.Metallic;
            }
            // Two-sided photo-background cards get every image hole filled with the placeholder
            // image.
            if (CardClass == CardClass.PhotoBackground_TwoSided)
            {
                _gcpi.PopulateAllImageHoles(GetPlaceholderImage());
            }

            // The surface is stored as the enum's integer value, not its name.
            _gcpi.SetAttribute("mediasurface", (int)mediaSurface);
            ShowResolutionWarning = false;
            State["is-royalty-based"] = _isRoyalty;
            // The orientation attribute is set only when the product property table asks for it.
            // Landscape requires width strictly greater than height, so a 7x5 card gets
            // TierLandscape while a square 5x5 card gets TierPortrait.
            if(TierOrientationNeeded())
            {
                if(_gcpi.GreetingCard.Width > _gcpi.GreetingCard.Height)
                {
                    _gcpi.SetAttribute("orientation", "TierLandscape");

                }
                else
                {
                    _gcpi.SetAttribute("orientation", "TierPortrait");
                }
            }
        }

        private bool TierOrientationNeeded()
        {
            // Looks up a "TierOrientationNeeded" row for the current destination and product
            // identifier. Only the first matching row counts, its propertyValue must be text
            // Convert.ToBoolean accepts such as "True", and no rows means false.
            bool returnValue = false;
            IRowCollection jobPropertyCollection = (IRowCollection)new BOFactory().GetBO("ProductPropertyCollection", false);
            // Single quotes are doubled so they stay literal inside the filter string: an
            // identifier A'B becomes 'A''B'. A null destination or identifier yields an empty
            // value in the expression.
            string filterExpression = string.Format("propertyName = 'TierOrientationNeeded' AND destination = '{0}' AND productIdentifier = '{1}'", (object)(this.ProductDestination?.Replace("'", "''")), (object)(this.ProductIdentifier?.Replace("'", "''")));
            IRow[] rows = jobPropertyCollection.GetRows(true, filterExpression);
            if (rows.Length > 0)
                returnValue = Convert.ToBoolean(rows[0]["propertyValue"].ToString());
            jobPropertyCollection.Dispose();
            return returnValue;
        }

        void InitializeProductQuantity()
        {
            // For wrapping paper, the pending WrappingPaperQuantity moves onto
            // WrappingPaperProductInstance and the counter resets to 1. The greeting-card instance
            // is set to 0 so that it adds nothing.
            try
            {
                int InitialQuantity = this.InitialQuantity();
                if(_applicationName.Contains("WrappingPaperApp"))
                {
                    WrappingPaperProductInstance.Quantity = WrappingPaperQuantity;
                    WrappingPaperQuantity = 1;
                    _gcpi.Quantity = 0;
                }
                else if (_gcpi.Quantity < InitialQuantity)
                    _gcpi.Quantity = InitialQuantity;

                this.RefreshCartTotals();
            }
            catch (Exception e)
            {
                hq.LogErr("Product got trashed:  " + e);
            }
        }

    

        protected int InitialQuantity()
        {
            // Products that are not greeting cards always start at 1. For greeting cards, the 4x8
            // thermal check comes first, and only otherwise can a two-part, non-flat product that
            // is neither single nor multipack force an even quantity.
            int initialQuantity = 1;
            if (IsGreetingCard)
            {
                int parts = _gcpi.GreetingCard.NumberOfParts;
                bool forceEven = false;
                bool is4x8 = false;

                if (Is4x8Thermal())
                {
                    is4x8 = true;
                }
                else if (parts == 2 && !IsCX3240FlatProduct) 
                {
                    if (!IsSingleProduct && !IsMultiPackProduct)
                    {
                        forceEven = true;
                    }
                    else { forceEven = false; }

                }

                // Forced even quantities apply only when the setting is enabled. If it is
                // disabled, the general InitialQuantity setting is used, not the duplex-thermal
                // one. Example: a two-part boxed card with the setting on gives 2, and with it off
                // gives GreetingCardsSettings.InitialQuantity.
                if (forceEven && GreetingCardsSettings.ForceEvenQuantitiesEnabled)
                {
                    initialQuantity = 2;
                }
                else if (is4x8)
                {
                    initialQuantity = GreetingCardsSettings.InitialQuantityDuplexThermal;
                }
                else initialQuantity = GreetingCardsSettings.InitialQuantity;
            }
            return initialQuantity;
        }

        bool Is4x8Thermal()
        {
            // Scans every row of the 'ProdCat_Greetings4x8Thermal' category for an exact,
            // case-sensitive ProductIdentifier match and stops at the first hit. A null product ID
            // returns false without opening the collection.
            bool is4x8 = false;
            IRowCollection rowCollection;
            string productID = _gcpi.ProductID;
            if (productID != null)
            {
                rowCollection = (IRowCollection)new BOFactory().GetBO("CategoryToProductXRefCollection", true);
                IRow[] rows = rowCollection.GetRows(true, "CategoryName = 'ProdCat_Greetings4x8Thermal'");
                if (rows.Length != 0)
                {
                    IRow[] array = rows;
                    foreach (IRow t in array)
                    {
                        if ((t["ProductIdentifier"]).ToString().Equals(productID))
                        {
                            is4x8 = true;
                            break;
                        }
                    }
                }
                // The collection is disposed only when it is not already disposed.
                if (!rowCollection.Disposed)
                {
                    rowCollection.Dispose();
                }
            }
            return is4x8;
        }

        public void RefreshCartTotals()
        {
            // Does nothing when pricing is turned off. PricingEnabled is a static flag on
            // PricingHelper, so the setting is shared rather than per controller.
            if (PricingEnabled)
            {
                MyPricingHelper.Refresh();
            }
        }

        public bool PricingEnabled
        {
            get { return Velneto.PM.AppObjects.PricingHelper.PricingEnabled; }
        }

        void UpdateCardBackground()
        {
            // SetEditorWidth runs even when there is no background helper or selection; the
            // background changes below touch only the first face.
            SetEditorWidth();
            if (BorderBackgroundHelper is not null && BorderBackgroundHelper.CurrentDesignSelectionViewModel is not null)
            {
                IGreetingCardFace face = MyGreetingCard.GetFace(0);
                if (face is not null)
                {
                    // Theme styles use the selected background, falling back to one found in the
                    // card content. A user tint is applied only for ThemeRandom. Every other style
                    // clears both the override and the tint.
                    if ((BorderBackgroundHelper.DesignStyle == DesignStyle.Theme || BorderBackgroundHelper.DesignStyle == DesignStyle.ThemeRandom))
                    {
                        if (BorderBackgroundHelper.CurrentDesignSelectionViewModel.Background is null)
                        {
                            face.BackgroundOverride = GetCardContentBackground();
                        }
                        else
                        {
                            face.BackgroundOverride = BorderBackgroundHelper.CurrentDesignSelectionViewModel.Background;
                        }
                        if (BorderBackgroundHelper.DesignStyle == DesignStyle.ThemeRandom)
                        {
                            face.BackgroundUserTint = BorderBackgroundHelper.CurrentBackgroundTint;
                        }
                        else
                        {
                            face.BackgroundUserTint = null;
                        }
                    }
                    else
                    {
                        face.BackgroundOverride = null;
                        face.BackgroundUserTint = null;
                    }
                    // A wrapped face's System.Drawing color is copied channel by channel into a
                    // WPF brush. IsWrapped is only ever set to true here, so an unwrapped face
                    // leaves the earlier value in place.
                    if (face is IWrappedSpecialtyProductPart wrap && wrap.IsWrapped)
                    {
                        System.Drawing.Color c = wrap.WrapColor;
                        System.Windows.Media.Color mediaColor = System.Windows.Media.Color.FromArgb(c.A, c.R, c.G, c.B);
                        WrapColorBrush = new SolidColorBrush(mediaColor);
                        IsWrapped = true;
                    }
                }
            }
        }

        /// <summary>
        /// Find the background image within content
        /// </summary>
        /// <returns></returns>
        private IBackground? GetCardContentBackground()
        {
            // Returns null when State holds no card content. Theme content returns the first entry
            // of its own Backgrounds. Other content scans the first face for image assets whose
            // Description ends with "__BACKGROUND"; every match is turned into a Background, but
            // only the first is returned.
            IBackground? background = null;
            ICardContent? cardContent = State["CreativeGreetingsProductContentInfo"] as ICardContent;
            if(cardContent is not null)
            {
                if (cardContent is ITheme)
                {
                    ITheme? themeInfo = cardContent as ITheme;
                    if(themeInfo is not null && themeInfo.Backgrounds.Count > 0)
                    {
                        background = themeInfo.Backgrounds[0];
                    }
                }
                else
                {
                    List<IBackground> backgrounds = new List<IBackground>();
                    foreach(IAssetInfo asset in cardContent.Faces[0].AssetInfos)
                    {
                        if(asset is not null && asset.Type == AssetType.IMAGE && asset.Description.EndsWith("__BACKGROUND"))
                        {
                            string thumbnailUrl = asset.URL;
                            if (!String.IsNullOrEmpty(thumbnailUrl))
                            {
                                // Absolute file: URIs become local paths, and other schemes keep
                                // the URL. A string that is not an absolute URI makes the Uri
                                // constructor throw.
                                Uri uri = new Uri(thumbnailUrl);
                                if (uri is not null && uri.Scheme.ToLower() == "file")
                                {
                                    thumbnailUrl = uri.LocalPath;
                                }
                            }
 
                            // The background name is the local file name without its extension.
                            // The language comes from the card content, not from the asset.
                            var newBack = new Background(cardContent.Language, System.IO.Path.GetFileNameWithoutExtension(asset.LocalFilename), asset.LocalFilename, asset.Description, thumbnailUrl);
                            if (newBack is not null)
                            {
                                backgrounds.Add(newBack);
                            }
                        }
                    }
                    if(backgrounds.Count > 0)
                    {
                        background = backgrounds[0];
                    }
                }
            }
            return background;
        }

        private void SetupWPFImaCompositionEditor(WpfImaCompositionEditor editor)
        {
            // Applies a fixed set of defaults. Mouse-wheel actions and rotation snapping are off,
            // layers hit-test normally, a selection highlight is always drawn in red, and scaling
            // starts from the original image under an upscale limit.
            editor.Focusable = true;
            editor.ActiveLayerCorners = ImaCompositionEditor.LayerCorners.NoCorners;
            editor.Background = new SolidColorBrush(System.Windows.Media.Colors.White);
            editor.DefaultDropShadowAngle = 135f;
            editor.DefaultDropShadowBlurWidth = 0.01f;
            editor.DefaultDropShadowColor = System.Drawing.Color.Black;
            editor.DefaultDropShadowOffset = 0.01f;
            editor.DefaultDropShadowOpacity = 0.5f;
            editor.DefaultLocationLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LocationLimitMode.LayerDesignRoiInScopeRoi;
            editor.DefaultPrimaryLayerRoiTreatment = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.PrimaryLayerRoiTreatment.FitScopeRoi;
            editor.DefaultScaleApplicationMode = ScaleApplicationMode.FromOriginalImage;
            editor.DefaultScaleLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.ScaleLimitMode.EnforceUpScaleLimit;
            editor.DefaultSolidMarginColor = System.Drawing.Color.White;
            editor.DefaultSolidMarginCropBias = 0.2f;
            editor.DefaultSolidMarginWidth = 0.005f;
            editor.DisabledColor = System.Drawing.Color.FromArgb(128, 128, 128, 128);
            editor.Foreground = new SolidColorBrush(System.Windows.Media.Colors.White);
            editor.HighlightWidth = 3f;
            editor.HilightColor = System.Drawing.Color.Red;
            editor.LayerHitTestMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HitTestMode.RegularHit;
            editor.MinimumContentRoiWH = 0f;
            editor.MinimumLayerRoiWH = 0.5f;
            editor.MouseWheelMode = ImaCompositionEditor.WheelMode.Off;
            editor.MouseWheelRotateSnaps = false;
            editor.Name = "wpfImaCompositionEditor";
            editor.RoiPanFactor = 0.1f;
            editor.RotateSnapDegrees = 0f;
            editor.SelectionHilightVisibility = ImaCompositionEditor.HilightVisibility.VisibleAlways;
            editor.SelectNextLayerOnClick = ImaCompositionEditor.SelectNextLayerOnClickMode.OnMousePress;
            editor.ShiftFactor = 0.01f;
            editor.SizeHandleDimension = 25;
            editor.TabIndex = 8;
            editor.ZoomFactor = 1.05f;

        }

        /// <summary>
        /// Raises a change notification on every set, even when the value is unchanged, so bound
        /// views always refresh the header.
        /// </summary>
        public string SuggestedTextHeader
        {
            get { return _suggestedTextHeader; }
            set { _suggestedTextHeader = value;
                RaisePropertyChanged("SuggestedTextHeader");
            }
        }

       
        private void DoReplaceSuggestedText()
        {
            // CheckForIME copies YourText into the IME control, so it must come after this
            // assignment and after the lines are reparsed.
            YourText = _suggestedTextReplacement;
            ParseTextLines();
            CheckForIME();
        }

        private void CheckForIME()
        {
            // For IME languages, the text is mirrored into FocusControl. Korean puts the caret at
            // the end of the text, and the Chinese languages put it at the start. The cast expects
            // FocusControl to be a WinForms TextBox.
            if(IsIME && FocusControl != null)
            {
                FocusControl.Text = YourText;
                System.Windows.Forms.TextBox t = FocusControl as System.Windows.Forms.TextBox;
                if (Velneto.RetailPlatform.Media.Languages.Current == "Korean")
                {
                    t.SelectionStart = t.Text.Length;
                }
                else
                {
                    t.SelectionStart = 0;
                }
                FocusTextBox();
            }
        }

        public bool IsIME
        {
            get
            {
                // True only for exact matches of the three language names "Korean", "Chinese -
                // Simplified" and "Chinese - Traditional".
                bool _isIME = false;
                if (Languages.Current == "Korean" || Languages.Current == "Chinese - Simplified" || Languages.Current == "Chinese - Traditional")
                {
                    _isIME = true;
                }
                return _isIME;
            }
        }
        public bool IsRightToLeft { get; set; }

        public void FocusTextBox()
        {
            // IME languages focus FocusControl directly. Otherwise focusing YourTextBox is queued
            // on the current thread's dispatcher and runs after the work already pending there;
            // the returned operation is discarded.
            if (IsIME)
            {
                if (FocusControl != null)
                {
                    FocusControl.Focus();
                }
            }
            else if (YourTextBox is not null)
            {
                _ = Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                {
                    FocusYourTextBox();
                    return;
                }));
            }
        }

        private void FocusYourTextBox()
        {
            YourTextBox.Focus();
            // While KeyboardOpen is true, focusing the text box also hides the selected-set tray.
            if (KeyboardOpen)
            {
                SelectedSetTrayVisible = false;
            }
        }
    }
}
