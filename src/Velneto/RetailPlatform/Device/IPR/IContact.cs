/*
 * A contact seen through read-only strings: an id, a display name, first and last names, and a
 * picture URL.
 */
using System;

namespace Velneto.RetailPlatform.Device.IPR
{
    public interface IContact
    {
        String ID { get; }
        String Name { get; }
        String FirstName { get; }
        String LastName { get; }
        String PictureUrl { get; }
    }
}
