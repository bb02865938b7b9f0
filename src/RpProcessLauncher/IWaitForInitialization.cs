namespace RpProcessLauncher
{
    /// <summary>
    /// Marks a program that RpProcessLauncher starts and then waits for: the program writes
    /// "ProcessInitializationSuccess" (or "ProcessInitializationFailed") to its standard output once it has started.
    /// </summary>
    public interface IWaitForInitialization
    {
    }

    /// <summary>
    /// A program to wait for that names how long its start may take.
    /// </summary>
    public interface IWaitForInitialization2 : IWaitForInitialization
    {
        int TimeoutInSeconds { get; }
    }
}
