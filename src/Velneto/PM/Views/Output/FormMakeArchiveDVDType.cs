using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Output {
    /// <summary>
    /// Summary description for FormMakeArchiveDVDType.
    /// </summary>

    // Subform defintions
    public class FormMakeArchiveDVDType : KioskFormBase {

        /* Interface that the real controller should implement. */
        public interface IController {
            void EnteringForm();
            void ArchiveMovieFiles();
            void ArchiveAllFiles();
            ViewChange ShouldShowForm();
        }

        private IController MyController {
            get { return this.Controller as IController; }
        }
    }
}
