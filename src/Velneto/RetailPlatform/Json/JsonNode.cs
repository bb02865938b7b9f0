using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Velneto.RetailPlatform.Json
{
    /// <summary>A parsed JSON value (a web service's answer) that can be read as XML.</summary>
    public interface IJsonNode
    {
        /// <summary>The value as an XML element named "json": objects become elements, arrays repeat their element.</summary>
        XElement ToXml();
    }

    /// <summary>JSON text parsed with Newtonsoft.Json.</summary>
    public class JsonNode : IJsonNode
    {
        private readonly JToken _token;

        private JsonNode(JToken token)
        {
            _token = token;
        }

        /// <summary>The parsed text, or null when it is no JSON.</summary>
        public static IJsonNode Load(string text)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            try
            {
                return new JsonNode(JToken.Parse(text));
            }
            catch (JsonReaderException)
            {
                return null;
            }
        }

        public XElement ToXml()
        {
            JObject root = new JObject();
            root["json"] = _token;
            return JsonConvert.DeserializeXNode(root.ToString(), _token is JArray ? "json" : null).Root;
        }
    }
}
