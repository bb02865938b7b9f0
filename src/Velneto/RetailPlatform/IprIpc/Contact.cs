/*
 * Carries a contact across serialization. The constructor copies five public properties, and the
 * base records the source's assembly-qualified type name. CreateContact rebuilds an object of that
 * recorded type from those values.
 */
using System;
using Velneto.RetailPlatform.InternetConnector;

namespace Velneto.RetailPlatform.IprIpc
{
    [Serializable]
    public class Contact : SerializableReplacement
    {
        public Contact(Velneto.RetailPlatform.InternetConnector.Contact source) : base(source)
        {
            FirstName = source.FirstName;
            ID = source.ID;
            LastName = source.LastName;
            Name = source.Name;
            PictureUrl = source.PictureUrl;
        }

        public Velneto.RetailPlatform.InternetConnector.Contact CreateContact()
        {
            // Type.GetType resolves the saved name, and Activator then needs a public
            // parameterless constructor. An unresolved name gives null, so the call throws. The
            // cast fails unless the recorded type is this Contact or derives from it.
            Velneto.RetailPlatform.InternetConnector.Contact contact = (Velneto.RetailPlatform.InternetConnector.Contact)Activator.CreateInstance(Type.GetType(OriginalType));
            contact.FirstName = FirstName;
            contact.ID = ID;
            contact.LastName = LastName;
            contact.Name = Name;
            contact.PictureUrl = PictureUrl;
            SetPrivateFields(contact);
            return contact;
        }

        public string FirstName { get; set; }

        public string ID { get; set; }

        public string LastName { get; set; }

        public string Name { get; set; }

        public string PictureUrl { get; set; }
    }
}
