/*
 * Declares the contracts, enums, delegates and string keys that a collage background picker works
 * through. IBackgroundHelper exposes four background kinds (styles, pictures, textures, designs)
 * plus orientation. Each kind has bindable collections, tap handlers, current selections and clear
 * methods. Loads, refreshes, tint and colour choices, progress and warnings are reported through
 * events typed by the delegates declared here. IBackgroundSelection and IThemeSelection carry tap
 * callbacks, IThumbnailCacheSupport sets thumbnail cache windows per ThumbnailCacheType, and
 * TintSettings holds the tint palette and tint settings keys.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Velneto.PM.WPF.CommonXL;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.PM.Views.ImageEdit;
using Velneto.PM.WPF.Views.SelectionXL;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Members without explicit values number from zero, so CurrentTheme is 0 and Wedding is 10,
    /// Group then takes 11 and Favorite 12. Generic and SelectedTheme are aliases carrying the same
    /// values as Group and CurrentTheme, so they compare equal to them and cannot both appear as
    /// case labels in one switch. ToString on such a value may also print either name.
    /// </summary>
    public enum DesignBackgroundCategory
    {
        CurrentTheme, AllDesigns, BabiesChildren, Birthday, Everyday, Graduation, HolidaysSeasonal, Pets, Sports, Travel, Wedding,
        // the background helpers' groups: a group of the content service, the favourite designs; their name of the current theme
        Group, Favorite, Generic = Group, SelectedTheme = CurrentTheme
    }
    /// <summary>
    /// Original is 0, so a default or uninitialised value of this type reads as Original.
    /// </summary>
    public enum CollagePictureBackgroundColorType { Original, SoftColor, BW, Sepia, Custom }

    public interface IBackgroundHelper
    {
        #region Styles

        void StyleTapped(CollageBackgroundStyleViewModel styleViewModel);

        ObservableCollection<CollageBackgroundStyleViewModel> Styles { get; }

        CollageBackgroundStyle CurrentBackgroundStyle { get; set; } 

        #endregion

        #region Pictures

        void PictureColorOptionTapped(object pictureColor);

        void ImageTapped(SelectionSetImageViewModel imageViewModel);
        void CleanupPictureProductItems();

        ObservableCollection<CollagePictureBackgroundColorViewModel> PictureColorOptions { get; }

        CollagePictureBackgroundColorType SelectedPictureBackgroundColorType { get; }

        ThreadSafeObservableCollection<SelectionSetImageViewModel> SelectedSet { get; }

        SelectionSetImageViewModel CurrentPictureSelection { get; }

        ObservableCollection<ColorSelectionViewModel> PictureTints { get; }

        ColorSelectionViewModel SelectedPictureCustomTint { get; }

        bool HasSelectedSet { get; }

        event PicturesLoadedHandler PicturesLoaded;

        event PictureRefreshHandler RefreshPicture;

        ColorEffectType GetPictureSelectedColorEffectType();

        void ClearPictureSelection();

        #endregion

        #region Textures

        void TextureTapped(CollageTextureBackgroundViewModel textureViewModel);

        void TintTapped(ColorSelectionViewModel colorViewModel);

        event TexturesLoadedHandler TexturesLoaded;

        event RefreshTexturesHandler RefreshTextures;

        ThreadSafeObservableCollection<CollageTextureBackgroundViewModel> TextureSet { get; }

        CollageTextureBackgroundViewModel CurrentTextureSelection { get; }

        ObservableCollection<ColorSelectionViewModel> TextureTints { get; }

        ColorSelectionViewModel SelectedTextureTint { get; }

        void LoadTextures();

        CollageTextureBackgroundViewModel GetTextureByID(string textureID);

        void ClearTextureSelection();

        #endregion

        #region Designs

        void DesignSelected(CollageDesignBackgroundViewModel designModel);

        void DesignGroupSelected(DesignGroupViewModel designGroupModel);

        event DesignsLoadedHandler DesignsLoaded;

        ThreadSafeObservableCollection<CollageDesignBackgroundViewModel> DesignSet { get; }

        CollageDesignBackgroundViewModel CurrentDesignSelection { get; }

        ThreadSafeObservableCollection<DesignGroupViewModel> DesignGroups { get; }

        bool DesignsInstalled { get; }

        void LoadDesigns();

        bool BackgroundHasLayoutRegion();

        void ClearDesignSelection();

        #endregion

        #region Orientation

        /// <summary>
        /// Items are held as object, so neither what goes into this collection nor the argument
        /// passed to OrientationSelected is type-checked at compile time.
        /// </summary>
        ObservableCollection<object> Orientations { get; }

        void CreateOrientations();

        void OrientationSelected(object orientation);

        #endregion

        #region General

        void ClearOutEverything();

        /// <summary>
        /// The default false comes from this interface declaration when the call is made through an
        /// IBackgroundHelper reference. A default declared on an implementing class applies only to
        /// calls made through that class type.
        /// </summary>
        void Initialize(bool changeBackgroundMode = false);

        void ClearState();

        void RestoreOriginalBackgroundSelectionSettings();

        void DisplayNoPictureSelectedWarning();

        #endregion

        event TintSelectedEventHandler TintSelected;

        event PictureColorOptionSelectedEventHandler PictureColorOptionSelected;
        
        event DisplayOrientationPopupEventHandler OnDisplayOrientationPopup;

        event ShowProgressEventHandler OnShowProgress;

        event HideProgressEventHandler OnHideProgress;

        event ShowNoPictureSelectedWarningEventHandler ShowNoPictureSelectedWarning;

    }

    /// <summary>
    /// Tap callbacks for each background kind, taking the same view model types as the helper's
    /// StyleTapped, DesignSelected, TextureTapped and ImageTapped.
    /// </summary>
    public interface IBackgroundSelection
    {
        void BackgroundStyleTapped(CollageBackgroundStyleViewModel styleViewModel);
        void BackgroundDesignTapped(CollageDesignBackgroundViewModel designViewModel);
        void BackgroundTextureTapped(CollageTextureBackgroundViewModel textureViewModel);
        void BackgroundImageTapped(SelectionSetImageViewModel imageViewModel);
    }

    /// <summary>
    /// Pairs a display label and a list of Filter values with the category they describe. All three
    /// members have setters.
    /// </summary>
    public interface IDesignBackgroundCategoryConfig
    {
        string Label { get; set; }
        System.Collections.Generic.List<Filter> Filters { get; set; }
        DesignBackgroundCategory DesignBackgroundCategory { get; set; }
    }

    public interface ICollageOrientation
    {
        OrientationEnum Orientation { get; }
    }

    /// <summary>
    /// Identifies one background of a theme by its index within that theme, together with an ID and
    /// an image path.
    /// </summary>
    public interface IThemeBackground
    {
        ITheme Theme { get; }
        int BackgroundIndex { get; }
        string ImagePath { get; }
        string BackgroundID { get; }
    }

    public interface IThemeSelection
    {
        void ThemeTapped(ThemeViewModel themeModel);
    }

    public interface IThumbnailCacheSupport
    {
        /// <summary>
        /// Sets the first image index for the cache of the given type.
        /// </summary>
        void SetBackgroundCacheFirstImage(ThumbnailCacheType cacheType, int firstImageIndex);

        /// <summary>
        /// Takes the visible thumbnail count and first visible index but, unlike the overload
        /// below, names no ThumbnailCacheType.
        /// </summary>
        void SetScrollModeWindowSize(int thumbsVisible, int firstImageIndex);

        void SetBackgroundCacheScrollModeWindowSize(ThumbnailCacheType cacheType, int thumbsVisible, int firstImageIndex);
    }

    /// <summary>
    /// Every signature here takes no arguments except two. PictureRefreshHandler passes the
    /// picture's ImageDataViewModel, and PhotoBookBackgroundOrientationSelectionHandler passes a
    /// PageBackgroundInfo and a stickToCurrentLayout flag.
    /// </summary>
    public delegate void ScrollToSelectedTextureHandler();
    public delegate void ScrollToSelectedPictureHandler();
    public delegate void ScrollToSelectedDesignHandler();
    public delegate void PicturesLoadedHandler();
    public delegate void PictureRefreshHandler(ImageDataViewModel pictureModel);
    public delegate void TexturesLoadedHandler();
    public delegate void RefreshTexturesHandler();
    public delegate void DesignsLoadedHandler();
    public delegate void TintSelectedEventHandler();
    public delegate void PictureColorOptionSelectedEventHandler();
    public delegate void PhotoBookBackgroundOrientationSelectionHandler(PageBackgroundInfo pageBackgroundInfo, bool stickToCurrentLayout);
    public delegate void DisplayOrientationPopupEventHandler();
    public delegate void ShowProgressEventHandler();
    public delegate void HideProgressEventHandler();
    public delegate void ShowNoPictureSelectedWarningEventHandler();

    /// <summary>
    /// Custom is 0, so it is the default value of this type.
    /// </summary>
    public enum ThumbnailCacheType { Custom, Picture, Designed, Texture }

    public static class TintSettings
    {
        /// <summary>
        /// Verbatim strings, so each backslash is a literal character in the key. All four keys
        /// share the TintSettingsPrivate prefix and differ only in the part after it.
        /// </summary>
        public const string TINT_PALETTE_KEY = @"TintSettingsPrivate\TintPalette";
        public const string PICTURE_TINT_SETTINGS = @"TintSettingsPrivate\PictureTintSettings";
        public const string TEXTURE_TINT_SETTINGS = @"TintSettingsPrivate\TextureTintSettings";
        public const string SOLID_COLOR_TEXTURE_TINT_SETTINGS = @"TintSettingsPrivate\SolidColorTextureTintSettings";        
    }
}
