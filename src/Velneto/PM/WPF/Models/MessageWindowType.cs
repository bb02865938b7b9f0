namespace Velneto.PM.WPF.Models
{
    /// <summary>
    /// Possible types of message windows that can be created.
    /// </summary>
    public enum MessageWindowType
    {
        /// <summary>
        /// Information window to pass information back to the user.
        /// </summary>
        INFO = 0,

        /// <summary>
        /// Alert window type that can have any type of message.
        /// </summary>
        ALERT = 1,

        /// <summary>
        /// No message window type (not valid for creation of MessageWindowModels).
        /// </summary>
        NONE = 2
    }
}
