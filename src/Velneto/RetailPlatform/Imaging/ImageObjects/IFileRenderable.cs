using Velneto.RetailPlatform.Input;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// Defines an interface used to create an IRenderable from an
    /// image file (a file based source).
    public interface IFileRenderable : IRenderable
    {
        /// <summary>
        /// SuppressImageMetadata is set to true by passing doSuppressImageMetadata = true
        /// in FileRenderable.Create().  In this case, metadata may not be preserved in
        /// the FileRenderable.  It is mainly used to prevent metadata issues in partner use cases.
        /// </summary>
        bool SuppressImageMetadata { get; }
    }
}
