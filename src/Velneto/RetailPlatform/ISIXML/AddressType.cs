/*
 * Holds one postal and contact address from an ISI XML order as plain strings, plus a nested
 * locale; XmlSerializer fills it from the order file when Loader reads the order.
 */
using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's AddressType.
    /// </summary>
    [Serializable]
    public class AddressType
    {
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string AddressID { get; set; }
        public string Area { get; set; }
        public string City { get; set; }
        public string CompanyName { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string Initial { get; set; }
        /// <summary>
        /// Country and language are enums, so an order that names a value outside Country2Type or
        /// Language2Type fails to deserialize.
        /// </summary>
        public LocaleType Locale { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Salutation { get; set; }
        public string State { get; set; }
        public string Title { get; set; }
        public string ZipCode { get; set; }
    }
}
