/*
 * Kiosk form for choosing a print finish, driven by a controller implementing IController. The
 * controller decides whether the form appears, supplies label and button keys per button index
 * along with the button count, receives the selected index, and may supply warning text.
 */
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Output
{
    public class FormSelectPrintFinish : Microsoft.ApplicationBlocks.UIProcess.KioskFormBase
    {
        #region Properties

        private IController MyController
        {
            get { return Controller as IController; }
        }

        #endregion Properties

        public FormSelectPrintFinish()
        {
        }

        #region Service-Controller Interface

        public interface IController
        {
            void EnteringForm();
            ViewChange ShouldShowForm();
            void ButtonSelected(int index);
            string LabelDatabaseKey(int index);
            string ButtonDatabaseKey(int index);
            int ButtonCount { get; }
            bool ShowWarning();
            string GetWarningText();
        }
        #endregion Service-Controller Interface
    }
}
