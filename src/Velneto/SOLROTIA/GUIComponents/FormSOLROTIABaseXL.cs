using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;

namespace Velneto.SOLROTIA.GUIComponents
{
    /// <summary>
    /// Base of the SOLROTIA XL (1920x1080) views, such as its message dialog FormDialogXL: the kiosk's XL form
    /// base, set up from the view's settings.
    /// </summary>
    public class FormSOLROTIABaseXL : KioskFormBaseXL
    {
        public FormSOLROTIABaseXL()
        {
        }

        public FormSOLROTIABaseXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
        }
    }
}
