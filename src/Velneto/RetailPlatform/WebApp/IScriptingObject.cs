namespace Velneto.RetailPlatform.WebApp
{
    using System;

    /// <summary>
    /// Provides support for adding FCW/JS bridge code to the WBC.
    /// </summary>
    public interface IScriptingObject
    {
        /// <summary>
        /// Occurs when [script event].
        /// </summary>
        event Action<string, object> ScriptEvent;
    }
}
