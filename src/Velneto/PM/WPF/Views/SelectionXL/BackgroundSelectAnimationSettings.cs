namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// This class is designed to be part of an animation object and to serve as
    /// an information location for values needed by its associated animation object.
    /// Add more items here as they are required for other animations.
    /// </summary>
    public static class BackgroundSelectAnimationSettings
    {
        #region Orientation Popup and Mask Fade In/Out Animation Settings
        public const double ORIENTATION_POPUP_FADE_DURATION = 300;
        public const double POPUP_MASK_FADE_DURATION = 300;
        #endregion

        #region Style Options Animation Settings
        public const double STYLE_OPTIONS_FADE_DURATION = 300;
        #endregion
    }
}
