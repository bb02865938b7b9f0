namespace Microsoft.ApplicationBlocks.UIProcess
{
    /// <summary>
    /// Determines whether a navigation event can continue or should be stopped.
    /// </summary>
    public interface IPermissionToNavigate
    {
        /// <summary>
        /// Gets whether the current navigation is allowed.
        /// </summary>
        bool PermissionToNavigate {get;}

    }

}
