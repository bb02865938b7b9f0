namespace Velneto.PM.WPF.Views.SelectionXL {
    /// <summary>
    /// Methods to implement for a object that handles top-tier navigation 
    /// for the background select object.
    /// </summary>
    public interface IBackgroundSelection {
        /// <summary>
        /// When a background style is tapped.
        /// </summary>
        /// <param name="styleViewModel"></param>
        void BackgroundStyleTapped(object styleViewModel);

        /// <summary>
        /// When a background resource is tapped.
        /// </summary>
        /// <param name="model">The tapped model.</param>
        void BackgroundTapped(object model);
    }
}
