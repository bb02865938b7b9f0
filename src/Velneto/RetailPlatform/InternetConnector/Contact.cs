/*
 * Builds an array of contact records from an XML document by copying the text of five child
 * elements of each friend element into a new Contact. A null or empty input logs a warning and
 * returns an empty array without parsing anything.
 */
using System.Collections.Generic;
using System.Xml;

namespace Velneto.RetailPlatform.InternetConnector
{
    public class Contact
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PictureUrl { get; set; }

        public static Contact[] CreateContactsFromXml(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                Logger.LogWarning("Contact", "CreateContactsFromXml", "xml is null or empty. Contact objects will not be created.");
                return new Contact[]{};
            }

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            List<Contact> contacts = new List<Contact>();
            // The absolute path matches friend elements at any depth under a root element named
            // friends. With any other root name nothing matches, and the result is an empty array.
            foreach (XmlNode friend in doc.DocumentElement.SelectNodes("/friends//friend"))
            {
                Contact nextContact = new Contact();
                nextContact.ID = XmlTransformer.GetSingleNodeInnerText(friend, "id");
                nextContact.Name = XmlTransformer.GetSingleNodeInnerText(friend, "name");
                nextContact.FirstName = XmlTransformer.GetSingleNodeInnerText(friend, "first_name");
                nextContact.LastName = XmlTransformer.GetSingleNodeInnerText(friend, "last_name");
                nextContact.PictureUrl = XmlTransformer.GetSingleNodeInnerText(friend, "picture_url");
                contacts.Add(nextContact);
            }

            return contacts.ToArray();
        }
    }
}
