using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// The base of the Bralaren XL screens (batch select TN8, DVD preview, the greeting and social print
    /// compositions): the kiosk form base with media detection and removal, as BralarenNavigator is the
    /// Bralaren KpkNavigator.
    /// </summary>
    public class BralarenFormBaseXL : KpkFormBaseXL
    {
        public BralarenFormBaseXL()
        {
        }

        public BralarenFormBaseXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
        }
    }
}
