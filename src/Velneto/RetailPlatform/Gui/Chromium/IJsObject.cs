using System;

namespace Velneto.RetailPlatform.Gui.Chromium
{
    /// <summary>
    /// This interface is used for all JS objects that takes part in the C#-JS communication.
    /// </summary>
    public interface IJsObject
    {
        /// <summary>
        /// Name of this JavaScript object.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// JavaScript that needs executing to initialize this object.
        /// </summary>
        string JavascriptToExecute { get; }    
    }

    /// <summary>
    /// This interface is used for JS objects that sends messages to the C# side.
    /// </summary>
    interface IJavascriptCallback
    {
        /// <summary>
        /// This event is fired when the JS side is sending a message to the C# side.
        /// </summary>
        event System.EventHandler<CallbackEventArgs> CallbackMessage;
    }
}
