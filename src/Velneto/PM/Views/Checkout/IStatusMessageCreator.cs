namespace Velneto.PM.Views.Checkout
{
    using Velneto.RetailPlatform.ShoppingCart;

    /// <summary>
    /// This is an interface to implement a custom message that should appear on the update online status form for
    /// POMM_PHOTO.  This is required when MSD/media tool extensibility is limited.  [#5759]
    /// </summary>
    public interface IStatusMessageCreator
    {
        /// <summary>
        /// The lazy-loaded construction of the message creator that the POMM controller creates references the controller's
        /// text DB prefix when cached upon the [media tool's] request for the status message.  The implementor has access
        /// to the MediaSupport singleton instance to perform the tasks requested as part of this interface.
        /// 
        /// Example:
        ///    PREFIX:
        ///        public string TextDBKeyPrefix { set { _myPrefix = value; } }
        ///    USING:
        ///        MediaSupport.Instance.GetTextString(string.Format("{0}.{1}", _myPrefix, idInTheMessageTable);
        /// </summary>
        string TextDBKeyPrefix { set; }

        /// <summary>
        /// This method returns the localized version of a string to append into the body of the image's status message.
        /// Note that if the status message is a known format to client's POMM intallation (a constant base string with one)
        /// string replace then this method might return the JP version of a simple grouping of words that are spelled out in English,
        /// for example.
        /// </summary>
        /// <returns>The string to append to the body of the message to override when coded (Product 1C)</returns>
        string CreateLocalizedStatusMessageText(IShoppingCart cart);
    }    
}
