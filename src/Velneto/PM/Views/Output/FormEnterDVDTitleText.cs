using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Output {
    /// <summary>
    /// Summary description for FormEnterDVDTitleText.
    /// </summary>
    public class FormEnterDVDTitleText : KioskFormBase {

        //Interface that the real controller should implement.
        public interface IController {
            void EnteringForm();
            string[] DVDTitleText { get;set;}           
        }

        private IController MyController {
            get { return this.Controller as IController; }
        }
    }
}
