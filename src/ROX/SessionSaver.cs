using System.IO;
using System.Xml.Serialization;

namespace ROX
{
    /// <summary>
    /// Writes a ROX session (the labeled objects of a conversion) as XML.
    /// </summary>
    public static class SessionSaver
    {
        /// <summary>The XML text of <paramref name="session"/>.</summary>
        public static string Serialize(Session session)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(Session)).Serialize(writer, session);
                return writer.ToString();
            }
        }
    }
}
