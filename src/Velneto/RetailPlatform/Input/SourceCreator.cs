using System;
using System.IO;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// Makes the input source for a file a capture device found. The class comes from the file extension mappings
    /// (e.g. FileCaptureDatastorePrivate\FileExtensionMappings): the key of the file's extension names it in its "Type"
    /// value; an extension without one gives a GenericFileSource.
    /// </summary>
    public static class SourceCreator
    {
        /// <summary>The value of an extension's key that names the source class.</summary>
        public const string SOURCE_TYPE = "Type";

        public static ISource CreateInputSource(string fileExtensionsMappingsKey, string fileName)
        {
            string ext = Path.GetExtension(fileName ?? string.Empty).TrimStart('.').ToLowerInvariant();
            string typeName = ext.Length == 0 ? null : Cfg.GetString(fileExtensionsMappingsKey + "\\" + ext, SOURCE_TYPE, null);
            if (string.IsNullOrEmpty(typeName))
                return new GenericFileSource(fileName);

            Type t = Type.GetType(typeName);
            if (t == null)
                throw new Exception("SourceCreator.CreateInputSource: type \"" + typeName + "\" configured for the extension \"" + ext + "\" was not found");
            return (ISource)Activator.CreateInstance(t, fileName);
        }
    }
}
