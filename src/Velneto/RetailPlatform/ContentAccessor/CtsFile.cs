/*
 * Reads and writes CTS files as XML for ICtsFileIO. Reading deserializes the whole file with
 * XmlSerializer, and writing goes to SimpleCTSWriter with a fixed DTD path.
 */
using System.IO;
using System.Xml.Serialization;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Common.CTS;

namespace Velneto.RetailPlatform.ContentAccessor
{
    internal class CtsFile : ICtsFileIO
    {
        public CTSFile ReadFile(string ctsPathname)
        {
            using (StreamReader readAllText = new StreamReader(ctsPathname))
            {
                XmlSerializer ctsReader = new XmlSerializer(typeof(CTSFile));
                // The 'as' cast returns null instead of throwing when the deserialized object is
                // not a CTSFile.
                CTSFile file = ctsReader.Deserialize(readAllText) as CTSFile;
                return file;
            }
        }

        public void WriteFile(CTSFile ctsfile, string pathname)
        {
            string relativePath = @"\CTS\DTD\CTS.DTD";  // Expects this path to be contained in the pathname
            SimpleCTSWriter.WriteCTSFile(ctsfile, pathname, relativePath);
        }
    }
}
