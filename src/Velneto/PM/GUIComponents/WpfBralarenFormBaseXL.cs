using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// The base of the Bralaren XL screens that host a WPF page in an ElementHost (the multi-panel composition
    /// FormMultiPanelProductComposition2XL): the Bralaren form base that disposes its WPF controls with the form,
    /// as WpfKpkFormBaseXL does for the kiosk form base; no version label.
    /// </summary>
    public abstract class WpfBralarenFormBaseXL : BralarenFormBaseXL, IKioskVersionLabelSettings
    {
        protected abstract void DisposeElementHostControls();

        public WpfBralarenFormBaseXL()
        {
        }

        public WpfBralarenFormBaseXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeElementHostControls();
            }

            base.Dispose(disposing);
        }

        public bool VersionLabelVisible
        {
            get { return false; }
        }
    }
}
