namespace Velneto.PM.GUIComponents
{
    public interface IScreenInfoProvider
    {
        /// <summary>
        /// Whether form has tips (and whether tips button appears)
        /// </summary>
        bool HasTips { get; }

        /// <summary>
        /// Show tips action
        /// </summary>
        System.Action ShowTipsAction { get; }

        /// <summary>
        /// Title of screen (appears as main title instead of activity, for example)
        /// </summary>
        string ScreenTitleTextKey { get; }
    }
}
