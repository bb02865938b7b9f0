using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.WebBrowser
{
    /// <summary>
    /// The web browser of the pages where the customer signs in (the web apps): WebBrowserForm's browser and keyboard.
    /// </summary>
    public class WebLoginForm : WebBrowserForm
    {
        public WebLoginForm()
        {
        }

        public WebLoginForm(ViewSettings settings)
            : base(settings)
        {
        }
    }
}
