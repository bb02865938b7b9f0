using System;

namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// Thrown by SaveToArchiveItem when the object is not in a state that can be archived.
    /// </summary>
    [Serializable]
    public class InvalidForSaveToArchiveItemException : Exception
    {
        /// <summary>The object is not valid for SaveToArchiveItem.</summary>
        public InvalidForSaveToArchiveItemException()
            : base("The object is not valid for performing a SaveToArchiveItem.")
        {
        }

        /// <summary>The object is not valid for SaveToArchiveItem, as <paramref name="message"/> says.</summary>
        public InvalidForSaveToArchiveItemException(string message)
            : base(message)
        {
        }
    }
}
