using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.WebBrowser
{
    /// <summary>
    /// The web browser of the XL pages where the customer signs in (the web apps, a payment provider's page):
    /// WebBrowserFormXL's browser and keyboard.
    /// </summary>
    public class WebLoginFormXL : WebBrowserFormXL
    {
        public WebLoginFormXL()
        {
        }

        public WebLoginFormXL(ViewSettings settings)
            : base(settings)
        {
        }
    }
}
