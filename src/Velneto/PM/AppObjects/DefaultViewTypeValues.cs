namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// enumerated values for all the different VF related screens
    /// </summary>
    public enum DefaultViewType : int
    {
        EIGHT_UP,	// ViewFinder (8up) button          + max of 5 thumb's per screen
        TWELVE_UP,
        TWENTY_FOUR_UP,  // ViewFinder24 (24up) button   + max of 9 thumb's per screen
        // the spellings of the XL prints and enlargements screen (224)
        Eight = EIGHT_UP,
        EightView = EIGHT_UP,
        Twelve = TWELVE_UP,
        TwelveView = TWELVE_UP
    }
}
