namespace Velneto.RetailPlatform.HttpProxyIPR
{
    /// <summary>
    /// The priorities of a command (Command.Priority, set by IPRPost: 1 the first to be sent, 3 the last).
    /// The command queue hands out the LOW numbers first; asked for HIGH, it takes any command.
    /// </summary>
    public enum PRIORITIES
    {
        LOW = 1,
        MEDIUM = 2,
        HIGH = 3
    }
}
