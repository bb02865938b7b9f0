using System.Collections.ObjectModel;
using Velneto.PM.Views.ImageEdit;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.CommonXL;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// Handles events from and control of picture resources.
    /// </summary>
    public interface IBackgroundPicture
    {
        /// <summary>
        /// Prepares the animations for a picture color selection, and allows WPF to update its UI based on a selection.
        /// </summary>
        /// <param name="pictureColor">What has been selected.</param>
        void PictureColorOptionTapped(object pictureColor);

        /// <summary>
        /// Handles picture type tapped event
        /// </summary>
        /// <param name="imageViewModel">SelectionSetImageViewModel</param>
        void ImageTapped(SelectionSetImageViewModel imageViewModel);

        /// <summary>
        /// Cleans up all the ProductItems created for the pictures in this background.
        /// </summary>
        void CleanupPictureProductItems();

        #region IBackgroundPicture properties.

        /// <summary>
        /// Collection of valid picture color options.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<CollagePictureBackgroundColorViewModel> PictureColorOptions { get; }

        /// <summary>
        /// Current picture color type selection.
        /// </summary>
        CollagePictureBackgroundColorType SelectedPictureBackgroundColorType { get; }

        /// <summary>
        /// Selected Set from ContentService.
        /// </summary>
        ThreadSafeObservableCollection<SelectionSetImageViewModel> SelectedSet { get; }

        /// <summary>
        /// Current picture selection.
        /// </summary>
        SelectionSetImageViewModel CurrentPictureSelection { get; }

        /// <summary>
        /// Collection of valid picture custom tints.
        /// </summary>
        ObservableCollection<ColorSelectionViewModel> PictureTints { get; }

        /// <summary>
        /// Current picture custom tint.
        /// </summary>
        ColorSelectionViewModel SelectedPictureCustomTint { get; }

        /// <summary>
        /// Gets color effect the selected background.
        /// </summary>
        /// <returns>The color effect applied to selected background.</returns>
        ColorEffectType GetPictureSelectedColorEffectType();

        /// <summary>
        /// Did a user select a picture first?
        /// </summary>
        bool HasSelectedSet { get; }

        #endregion

        #region Clear interface

        /// <summary>
        /// Method to clear the selection for this interface.
        /// </summary>
        void ClearPictureSelection();

        /// <summary>
        /// Method to indicate to the point that gets to the opacity of the currently selected color choice.
        /// </summary>
        double GetPictureColorChoiceOpacity();

        /// <summary>
        /// Method to set a 'no resource has been selected' indication in the UI.
        /// </summary>
        void DisplayNoPictureSelectedWarning();

        #endregion

        /// <summary>
        /// Called when picture resources have been loaded.
        /// </summary>
        event PicturesLoadedHandler PicturesLoaded;

        /// <summary>
        /// Called when a picture background color option is selected.
        /// </summary>
        event PictureColorOptionSelectedEventHandler PictureColorOptionSelected;

        /// <summary>
        /// Called when the UI event occurs where a 'no image selected event' should be shown.
        /// </summary>
        event ShowNoPictureSelectedWarningEventHandler ShowNoPictureSelectedWarning;

        /// <summary>
        /// An event that fires to tell the UI that the it needs to scroll to the currently selected picture.
        /// </summary>
        event ScrollToSelectedPictureHandler ScrollToSelectedPicture;
    }
}
