using System;

namespace Velneto.RetailPlatform.LocalContentManager
{
    /// <summary>
    /// The event data of the local content manager's CurrentProgress event (IManageLocalContent), raised as a content
    /// install, delete or backup goes on.
    /// </summary>
    public class LCMProgressEventArgs : EventArgs
    {
    }
}
