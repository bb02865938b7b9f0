using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Misc
{
    //
    // Extends the default FormComboCopyrightLOLController class
    //
    public class FormCAHCopyrightLOLController : FormComboCopyrightLOLController, FormComboCopyrightLOL.IController
    {
        public FormCAHCopyrightLOLController(Navigator navigator)
            : base(navigator)
        { }

        protected override string GetCopyrightBodyTextKey()
        {
            return "CreateAtHome.Copyright";
        }
    }
}
