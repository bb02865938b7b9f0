namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// Implemented by a form that tells the container which button platform it wants.
    /// </summary>
    public interface IButtonPlatform
    {
        /// <summary>
        /// Indicates that the form will use only the wide button platform, no matter whether it is desktop or kiosk.
        /// </summary>
        bool AlwaysUseWideButtonPlatform { get; }
    }
}
