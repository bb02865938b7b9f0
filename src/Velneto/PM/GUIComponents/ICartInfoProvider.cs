namespace Velneto.PM.GUIComponents 
{
    public interface ICartInfoProvider
    {
        /// <summary>
        /// Whether the Cart button is enabled
        /// </summary>
        bool CartEnabled { get; }

        /// <summary>
        /// Whether the Cart button is visible
        /// </summary>
        bool CartVisible { get; }

        /// <summary>
        /// Text displayed for cart button
        /// </summary>
        string CartText { get; }

        /// <summary>
        /// Action invoked when cart button is clicked
        /// </summary>
        System.Action CartClickAction { get; }
    }
}
