/*
 * Interface that takes a web app string and returns configuration as values keyed by name.
 */
using System.Collections.Generic;

namespace Velneto.PM.Views.WebApp
{
    public interface IWebAppController2
    {
        void SetWebApp(string webApp);
        Dictionary<string, object> ReadConfiguration();
    }
}
