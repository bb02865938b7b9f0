/*
 * Declares what a page's picture-background tray needs from its helper. This covers the picture
 * colour options and tints, the set of pictures to choose from and the current choice, and
 * operations to tap, clear and warn. It also covers events for pictures loaded, a colour option
 * chosen, the no-picture warning and scrolling to the selected picture.
 */
using System.Collections.ObjectModel;
using Velneto.PM.WPF.CommonXL;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The picture backgrounds of a page's background tray (the page helpers': PhotoBookBackgroundHelper), typed by
    /// the page helpers' view models; the collage's is SelectionXL.IBackgroundPicture.
    /// </summary>
    public interface IBackgroundPicture
    {
        void PictureColorOptionTapped(object pictureColor);
        void ImageTapped(SelectionSetImageViewModel imageViewModel);
        void CleanupPictureProductItems();

        ObservableCollection<PictureBackgroundColorViewModel> PictureColorOptions { get; }
        PictureBackgroundColorType SelectedPictureBackgroundColorType { get; }
        ThreadSafeObservableCollection<SelectionSetImageViewModel> SelectedSet { get; }
        SelectionSetImageViewModel CurrentPictureSelection { get; }
        ObservableCollection<ColorSelectionViewModel> PictureTints { get; }
        ColorSelectionViewModel SelectedPictureCustomTint { get; }
        ColorEffectType GetPictureSelectedColorEffectType();
        bool HasSelectedSet { get; }

        void ClearPictureSelection();
        double GetPictureColorChoiceOpacity();
        void DisplayNoPictureSelectedWarning();

        event PicturesLoadedHandler PicturesLoaded;
        event PictureColorOptionSelectedEventHandler PictureColorOptionSelected;
        event ShowNoPictureSelectedWarningEventHandler ShowNoPictureSelectedWarning;
        event ScrollToSelectedPictureHandler ScrollToSelectedPicture;
    }
}
