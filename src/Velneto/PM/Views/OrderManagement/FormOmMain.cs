/*
 * Declares the order-management main form and the IController contract its controller implements:
 * entry, the show-or-redirect decision, visibility of three optional queue buttons, five button
 * presses, and previous or start-over handling.
 */
using System.Windows.Forms;


using Microsoft.ApplicationBlocks.UIProcess;








namespace Velneto.PM.Views.OrderManagement
{
    public class FormOmMain : KioskFormBase
    {


        /// <summary>
        /// Null when the attached controller does not implement IController, since the as cast does
        /// not throw.
        /// </summary>
        private IController MyController
        {
            get
            {
                return this.Controller as IController;
            }
        }



        public FormOmMain()
        {
        }



        //
        // interface that we expect our Controller class to implement
        //
        public interface IController
        {
            void EnteringForm();
            ViewChange ShouldShowForm();

            bool ShouldShowCompletedQueueButton();
            bool ShouldShowImportQueueButton();
            bool ShouldShowUploadQueueButton();

            void ActiveQueueButtonPressed();
            void CompletedQueueButtonPressed();
            void UploadQueueButtonPressed();
            void ImportQueueButtonPressed();
            void AlarmQueueButtonPressed();

            void HandlePrevious();
            bool HandleStartOver();
        }



    }
}
