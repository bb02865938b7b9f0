namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// Classes implementing this interface allow us to remove an edit with specific details 
    /// </summary>
    public interface IRecentlyEditedItem
    {
        /// <summary>
        /// list of edits that the client specifies to be removed before the print
        /// </summary>
        string[] RecentlyEditedItemEditsToRemove { get; set; }

    }
}
