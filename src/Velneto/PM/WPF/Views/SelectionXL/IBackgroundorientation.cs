namespace Velneto.PM.WPF.Views.SelectionXL
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// Indicates that the orientation popup is to be displayed.
    /// </summary>
    public delegate void DisplayOrientationPopupEventHandler();

    /// <summary>
    /// Handles events from and control of a collage background style popup.
    /// </summary>
    public interface IBackgroundOrientation
    {
        /// <summary>
        /// Creates the available orientations for a collage background style.
        /// Always create a landscape version first.
        /// </summary>
        void CreateOrientations();

        /// <summary>
        /// Performs necessary processing for a selected orientation.
        /// </summary>
        /// <param name="orientation">The orientation that was selected.</param>
        void OrientationSelected(object orientation);

        /// <summary>
        /// Indicates when the orientation popup is to be displayed.
        /// </summary>
        event DisplayOrientationPopupEventHandler OnDisplayOrientationPopup;

        /// <summary>
        /// Gets a collection of available orientations for the selected collage background.
        /// </summary>
        ObservableCollection<object> Orientations { get; }
    }
}
