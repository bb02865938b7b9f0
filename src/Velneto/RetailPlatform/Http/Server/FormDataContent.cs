/*
 * Serializable form field holding a name, MIME type and untyped value; ContentType starts as
 * TypeInput and may be switched to TypeFile.
 */
namespace Velneto.RetailPlatform.Http.Server
{
    using System;

    [Serializable]
    public class FormDataContent
    {
        public const string TypeInput = "input";
        public const string TypeFile = "file";

        public FormDataContent()
        {
            ContentType = TypeInput;
        }

        public string Name { get; set; }
        public string ContentType { get; set; }
        public string MimeType { get; set; }

        public object Value { get; set; }
    }
}
