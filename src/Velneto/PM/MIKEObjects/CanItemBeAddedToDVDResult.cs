namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// Return value from the IDVDProductInstance CanItemBeAdded method.
    /// </summary>
    public enum CanItemBeAddedToDVDResult
    {
        ItemCanBeAddedToDVD = 0, 
        ItemTooLargeForDVDCapacity = 1,
        ItemCausesMaximumDVDsToBeExceeded = 2,
        // the DVD output screens' spellings (203)
        OK = ItemCanBeAddedToDVD,
        TooBig = ItemTooLargeForDVDCapacity,
        True = ItemCanBeAddedToDVD,             // 203 FormMakeArchiveDVDTypeController
        // the DVD thumbnail screen's spellings (011 FormDVDSelectTN6Controller)
        Success = ItemCanBeAddedToDVD,
        TooLarge = ItemTooLargeForDVDCapacity,
        MaxDVDsExceeded = ItemCausesMaximumDVDsToBeExceeded
    };
}
