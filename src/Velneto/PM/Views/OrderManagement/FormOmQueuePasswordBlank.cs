/*
 * Declares a kiosk form whose only code is a typed view of its controller and the controller
 * contract that the form expects.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;

namespace Velneto.PM.Views.OrderManagement
{
    /// <summary>
    /// Summary description for FormOmQueuePasswordBlank.
    /// </summary>
    public class FormOmQueuePasswordBlank : KioskFormBase
    {

        /// <summary>
        /// Null when the assigned controller does not implement the nested IController, because of
        /// the as cast.
        /// </summary>
        private IController MyController
        {
            get
            {
                return Controller as IController;
            }
        }

        public FormOmQueuePasswordBlank()
        {
        }


        public interface IController
        {
            void EnteringForm();
            /// <summary>
            /// 
            /// </summary>
            /// <returns>Nothing or Exit</returns>
            ViewChange ShouldShowForm();
        }
    }
}
