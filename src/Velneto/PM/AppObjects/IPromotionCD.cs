namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Interface for PromoCD sorting
    /// </summary>
    public interface IPromotionCD
    {
        /// <summary>
        /// Gets the promotion CD letter.
        /// </summary>
        /// <returns>returns the string value representing this promo CD.  Either "A" or "B"</returns>
        string getPromotionCDLetter();
        /// <summary>
        /// Tells whether the PromoCD for this product exists or not
        /// </summary>
        /// <returns>returns <c>true</c> if [CD exists]; otherwise, <c>false</c>.</returns>
        bool CDExists();
        /// <summary>
        /// gets a number giving an index for all the different promo CDs
        /// </summary>
        /// <returns>int values, ie 0,1,2,3,4 for promo CDs.  PromoCD_A, PromoCD_B, PromoCD_A_AND_B, PromoCD_SPLIT_A
        /// and PromoCD_SPLIT_B</returns>
        int getPromotionCDType();
    }
}
