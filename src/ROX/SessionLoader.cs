using System.IO;
using System.Xml.Serialization;

namespace ROX
{
    /// <summary>
    /// Reads a ROX session written by <see cref="SessionSaver"/>.
    /// </summary>
    public static class SessionLoader
    {
        /// <summary>The session held in the XML text <paramref name="xml"/>.</summary>
        public static Session LoadXmlString(string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return (Session)new XmlSerializer(typeof(Session)).Deserialize(reader);
            }
        }
    }
}
