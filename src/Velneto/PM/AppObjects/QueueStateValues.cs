namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// This enum defines the list of possible states that a queue
    /// can be in when unavailable to receive new jobs.
    /// </summary>
    public enum QueueState : int
    {
        idle = 0,		// inactive
        active,			// active
        error,			// connection error
        down			// down
    }
}
