using System.IO;
using System.Xml.Serialization;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// Reads an ISI XML order file.
    /// </summary>
    public static class Loader
    {
        /// <summary>The order held in the file <paramref name="pathname"/>.</summary>
        public static Order LoadFromFile(string pathname)
        {
            using (StreamReader reader = new StreamReader(pathname))
            {
                return (Order)new XmlSerializer(typeof(Order)).Deserialize(reader);
            }
        }
    }
}
