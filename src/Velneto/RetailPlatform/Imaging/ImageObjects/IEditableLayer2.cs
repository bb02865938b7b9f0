namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// This is an IEditableLayer implementation that has an EndEdit method.
    /// </summary>
    public interface IEditableLayer2 : IEditableLayer
    {
        void EndEdit(bool bCommit);
    }
}
