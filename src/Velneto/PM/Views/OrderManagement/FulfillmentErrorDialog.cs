/*
 * Declares the fulfillment error dialog form and the contract its controller fulfills. The
 * contract has lifecycle calls around showing, a ShouldShowForm check and read-only values the
 * dialog displays (error text, detail, alarm key and order id, and help lookup data). It also has
 * flags for which buttons to show and one handler per button.
 */
using System.Drawing.Text;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.OrderManagement
{
    /// <summary>
    /// Summary description for FulfillmentErrorDialog.
    /// </summary>
    public class FulfillmentErrorDialog : KioskFormBase
    {

        /// <summary>
        /// Yields null if the controller does not implement IController, since it uses an as cast.
        /// </summary>
        private IController MyController
        {
            get { return Controller as IController; }
        }

        public FulfillmentErrorDialog()
        {
        }

        /// <summary>
        /// Controller interface.  Note user may instead be a derived controller
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            void LeavingForm();

            ViewChange ShouldShowForm();

            bool HelpButtonVisible
            {
                get;
            }

            bool OrderManagementButtonVisible
            {
                get;
            }

            bool CancelTransactionButtonVisible
            {
                get;
            }

            string ErrorText
            {
                get;
            }

            string ErrorAlarmKey
            {
                get;
            }

            string ErrorAlarmBOOderId
            {
                get;
            }

            void OkButtonTouched();

            void HelpButtonTouched();

            void OrderManagementButtonTouched();

            void CancelTransactionButtonTouched();

            /// <summary>
            /// HelpCode, HelpSourceName and HelpDeviceName carry the values used to look up help
            /// for the current alarm.
            /// </summary>
            int HelpCode
            {
                get;
            }

            string HelpSourceName
            {
                get;
            }

            string HelpDeviceName
            {
                get;
            }

            string ErrorDetail
            {
                get;
            }
        }
    }
}
