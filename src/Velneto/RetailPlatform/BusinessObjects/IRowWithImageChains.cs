namespace Velneto.RetailPlatform.BusinessObjects
{
    /// <summary>
    /// A row whose fields may hold image chains managed by field handlers (SpecialFieldRow).
    /// </summary>
    public interface IRowWithImageChains
    {
        void DropManagedImageChainReferences();
    }
}
