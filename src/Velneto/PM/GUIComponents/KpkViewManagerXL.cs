/*
 * Creates the XL form container for each view and looks containers up by task id.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Windows.Forms;

namespace Velneto.PM.GUIComponents
{
    public class KpkViewManager : KioskFormViewManager, IKpkViewManager
    {
        public KpkViewManager(NodeSettings[] settings)
            : base(settings)
        {
        }

        protected override KioskFormContainer CreateKioskFormContainer(ViewSettings[] viewSettings, Navigator navigator)
        {
            KioskFormContainer container = new KpkXLFormContainer(viewSettings, navigator);
            // Only the first container created becomes the invoke control; later containers leave
            // it unchanged.
            if (UIPManager.InvokeControl == null)
            {
                UIPManager.InvokeControl = container;
            }

            return container;
        }

        public IKpkFormContainer GetFormContainer(Guid taskId)
        {
            // The 'as' cast gives null when the stored container does not implement
            // IKpkFormContainer.
            IKpkFormContainer container = _activeKioskFormContainers[taskId] as IKpkFormContainer;
            return container;
        }
    }
}
