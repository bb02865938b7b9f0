using System.IO;
using System.Xml.Serialization;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// Writes an ISI XML order file.
    /// </summary>
    public static class Saver
    {
        /// <summary>
        /// Writes <paramref name="order"/> to the file <paramref name="pathname"/>; <paramref name="namespaces"/> (may be
        /// null) names the XML namespaces to declare.
        /// </summary>
        public static void Save(Order order, XmlSerializerNamespaces namespaces, string pathname)
        {
            using (StreamWriter writer = new StreamWriter(pathname))
            {
                new XmlSerializer(typeof(Order)).Serialize(writer, order, namespaces);
            }
        }
    }
}
