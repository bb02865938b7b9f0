namespace Velneto.RetailPlatform.CardReaderDevice
{
    /// <summary>
    /// The states a card reader device reports in ICardReaderDevice.CardState.
    /// </summary>
    public class CardReaderState
    {
        /// <summary>No card is in the reader (also what CardDipThread answers without a reader).</summary>
        public const int CARD_NOT_IN = 0;
        /// <summary>A card is in the reader, not read yet.</summary>
        public const int CARD_IN_UNKNOWN = 1;
        /// <summary>An encode failed and was cleared.</summary>
        public const int CARD_ERR_ENCODE_CLEAR = 2;
    }
}
