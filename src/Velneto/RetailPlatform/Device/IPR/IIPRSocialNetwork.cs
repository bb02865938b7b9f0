/*
 * Contact lookup and status posting for a device, each paired with a flag, and both post overloads
 * return a bool.
 */
using System;

namespace Velneto.RetailPlatform.Device.IPR
{
    public interface IIprSocialNetwork
    {
        bool IsGetContactsAvailable { get; }
        bool IsStatusUpdateAvailable { get; }
		IContact[] GetContacts();
        bool PostStatusUpdate(String message);
	    /// <summary>
	    /// This overload takes five strings: name, caption, link, picture and description.
	    /// </summary>
	    bool PostStatusUpdate(String name, String caption, String link, String picture, String description);
    }
}
