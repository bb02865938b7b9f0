namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// This enum defines the list of available CIP4 Mounting Service Levels
    /// </summary>
    public enum MountedPhotoPanelsServiceLevelNumber : int
    {
        OneHour = 3,                    // OneHour is 3
        SameDay,                        // SameDay is 4
        NextDay,                        // NextDay is 5
        MultiDay                        // MultiDay is 6
    }
}
