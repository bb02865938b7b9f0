namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// A source that is a document (a PDF, an office file...) printed as it is, not an image to edit
    /// (see DocumentSource).
    /// </summary>
    public interface IDocumentSource : ISource
    {
    }
}
