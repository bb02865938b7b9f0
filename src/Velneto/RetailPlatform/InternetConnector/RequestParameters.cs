using System;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.InternetConnector
{
    /// <summary>
    /// The named parameters of a request (its query, or the parameters of one header), kept in name order as the
    /// request signatures need them.
    /// </summary>
    public class RequestParameters
    {
        private readonly SortedDictionary<string, string> _parameters = new SortedDictionary<string, string>(StringComparer.Ordinal);

        /// <summary>The value of a parameter, or null.</summary>
        public string this[string name]
        {
            get
            {
                string value;
                return _parameters.TryGetValue(name, out value) ? value : null;
            }
            set { _parameters[name] = value; }
        }

        /// <summary>What goes between the parameters of a header.</summary>
        public string Separator { get; set; }

        public int Count
        {
            get { return _parameters.Count; }
        }

        /// <summary>The parameters, in name order.</summary>
        public SortedDictionary<string, string> ToDictionary()
        {
            return new SortedDictionary<string, string>(_parameters, StringComparer.Ordinal);
        }

        /// <summary>
        /// The query string: name=value pairs joined by the separator ("&amp;" by default), the values escaped. With a
        /// signature and the name of its parameter, the signature of the other parameters is added (not escaped).
        /// </summary>
        public string GetQuery(string separator, string signatureParameterName, ISignature signature)
        {
            if (signature != null && !string.IsNullOrEmpty(signatureParameterName))
                this[signatureParameterName] = signature.CreateSignature(this);
            if (string.IsNullOrEmpty(separator))
                separator = "&";
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, string> parameter in _parameters)
            {
                string value = parameter.Value ?? string.Empty;
                if (parameter.Key != signatureParameterName)
                    value = Uri.EscapeDataString(value);
                pairs.Add(parameter.Key + "=" + value);
            }
            return string.Join(separator, pairs.ToArray());
        }
    }

    /// <summary>One part of a request body: its name, content header and type, and its text.</summary>
    public class RequestBodyPart
    {
        public string Name { get; set; }
        public string ContentHeader { get; set; }
        public string ContentType { get; set; }
        public string Content { get; set; }
    }
}
