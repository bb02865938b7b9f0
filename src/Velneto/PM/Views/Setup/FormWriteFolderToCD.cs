/*
 * A form whose MyController hard-casts Controller, so any other controller type throws on access.
 */
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Setup
{
    public class FormWriteFolderToCD : KioskFormBase
    {
        FormWriteFolderToCDController MyController
        {
            get { return (FormWriteFolderToCDController)Controller; }
        }

        public FormWriteFolderToCD()
        {
        }
    }
}
