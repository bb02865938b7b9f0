namespace Velneto.RetailPlatform.CardReaderDevice
{
    /// <summary>
    /// The results of the card reader commands (read, deduct, write RID, unlock) and of the card data parser.
    /// </summary>
    public class ResultErrorCodes
    {
        public const int SUCCESS = 0;
        public const int FAIL_UNSPECIFIED_ERROR = 1;
        public const int CARD_NOT_SEATED = 2;
        public const int CARD_NOT_KYC = 3;
        public const int CARD_WRONG_RETAILER = 4;
        public const int CARD_IS_BLANK = 5;
        public const int CARD_ALREADY_ENCODED = 6;
        public const int NO_SAM_ERROR = 7;
        public const int CARD_NO_INIT_VALUE = 8;
        public const int CARD_ENCODE_NO_RETAILER = 9;
        public const int CARD_INSUFFICIENT_FUNDS = 10;
        public const int CARD_IS_NOT_CREDIT_ERROR = 11;
    }
}
