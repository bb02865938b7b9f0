using System.Collections.ObjectModel;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// Handles events from and control of a collage background style popup.
    /// </summary>
    public interface IBackgroundStyle
    {
        /// <summary>
        /// User tapped a style.
        /// </summary>
        /// <param name="style">The tapped style.</param>
        void StyleTapped(object style);

        /// <summary>
        /// Refreshes the styles in the popup styles list in order to reflect
        /// the style of the currently selected theme.
        /// </summary>
        void RefreshCurrentStyle();

        /// <summary>
        /// Collection of available collage styles.
        /// </summary>
        ObservableCollection<object> Styles { get; }

        /// <summary>
        /// Enum indicating which collage background style is currently selected.
        /// </summary>
        object CurrentBackgroundStyle { get; set; }

        /// <summary>
        /// Called when the clear style has been selected.
        /// </summary>
        event CutoutsStyleRemovedEventHandler CutoutsStyleRemoved;
    }
}
