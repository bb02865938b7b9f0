/*
 * Form field contracts where ContentType is read-only; file fields add read-only FilenameValue and
 * FileName.
 */
namespace Velneto.RetailPlatform.Http.Server
{
    public interface IFormDataContent
    {
        string Name { get; set; }
        string ContentType { get; }
        string MimeType { get; set; }
    }

    public interface IFileFormDataContent : IFormDataContent
    {
        string FilenameValue { get; }
        string FileName { get; }
    }
}
