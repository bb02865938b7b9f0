namespace Velneto.RetailPlatform.Http
{
    /// <summary>
    /// A form-data part that carries a file (FileFormDataContent); FormData sends these after the plain parts.
    /// </summary>
    public interface IFileFormDataContent : IFormDataContent
    {
        string FilenameValue { get; }
        string FileName { get; }
    }
}
