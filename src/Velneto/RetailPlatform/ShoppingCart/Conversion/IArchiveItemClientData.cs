namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// What the client that archives an input adds to ISaveToArchiveItem.SaveToArchiveItem.
    /// </summary>
    public interface IArchiveItemClientData
    {
        /// <summary>The prefix given to the names of the files copied into the archive.</summary>
        string CopiedFileNamePrefix { get; }
    }
}
