using System;

namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// The events raised by the javascript API of the web app.
    /// </summary>
    public interface IWebAppJsApiController
    {
        event Action ShowKeyboard;

        event Action HideKeyboard;

        event Action RefreshTextFocusEvents;
    }
}
