/*
 * A contact record that can only be read: the constructor sets all five values, and the private
 * setters stop later changes from outside.
 */
using Velneto.RetailPlatform.Device.IPR;
namespace Velneto.RetailPlatform.Device.IPR
{
    public class Contact : IContact
    {
         /// <summary>
         /// The name parameter comes before id, so the arguments are not in the same order as the
         /// properties.
         /// </summary>
         public Contact(string name, string id, string firstName, string lastName, string pictureUrl)
         {
             ID = id;
             Name = name;
             FirstName = firstName;
             LastName = lastName;
             PictureUrl = pictureUrl;
         }
        
         /// <summary>
         /// Returns only Name, which is null if the constructor got null.
         /// </summary>
         public override string ToString()
         {
             return Name;
         }

        public string ID { get; private set; }

        public string Name { get; private set; }

        public string FirstName { get; private set; }

        public string LastName { get; private set; }

        public string PictureUrl { get; private set; }
    }
}
