using Velneto.PM.WPF.CommonXL;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views.SelectionXL;

namespace Velneto.PM.WPF.Views.SelectionXL {
    /// <summary>
    /// Handles events from a design selection user control.
    /// </summary>
    public delegate void DesignsLoadedHandler();

    /// <summary>
    /// An interface that will allow the abstraction of listing design element resources.
    /// </summary>
    public interface IBackgroundDesign {

        /// <summary>
        /// Changes the layout from the one that is currently displayed to
        /// the layout that has corresponds to the given model.
        /// </summary>
        /// <param name="designModel">The model that the UI should fetch the design for.</param>
        void DesignSelected(CollageDesignBackgroundViewModel designModel);

        /// <summary>
        /// Changes the layout from the one that is currently displayed to
        /// the layout that has corresponds to the given design group model.
        /// </summary>
        /// <param name="designGroupModel">The design group model that the UI should fetch the designs for.</param>
        void DesignGroupSelected(DesignGroupViewModel designGroupModel);

        /// <summary>
		/// Indicates whether a particular design is considered installed.
		/// </summary>
        bool DesignsInstalled { get; }

        /// <summary>
        /// A method that will load all types of design resources that the
        /// current PSD may allow.
        /// </summary>
        void LoadDesigns();

        /// <summary>
        /// Merely checks if the design in-place has a layout region (not SVG design).
        /// </summary>
        bool BackgroundHasLayoutRegion();

        /// <summary>
        /// Clears existing selections.
        /// </summary>
        void ClearDesignSelection();

        /// <summary>
        /// Called when the content service catalog has been loaded.
        /// </summary>
        event DesignsLoadedHandler DesignsLoaded;

        /// <summary>
        /// An event that fires to tell the UI that the selected design should be scrolled into view.
        /// </summary>
        event ScrollToSelectedDesignHandler ScrollToSelectedDesign;

        /// <summary>
		/// Set of available designs.
		/// </summary>
        ThreadSafeObservableCollection<CollageDesignBackgroundViewModel> DesignSet { get; }

        /// <summary>
		/// Current design selection.
		/// </summary>
        CollageDesignBackgroundViewModel CurrentDesignSelection { get; }

        /// <summary>
		/// Available design groups.
		/// </summary>
        ThreadSafeObservableCollection<DesignGroupViewModel> DesignGroups { get; }
    }
}
