using System.Windows.Forms;

using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Output.CD
{
    /// <summary>
    /// FormAddCDtoOrder allows the customer to add an upsell or archive CD to the order.
    /// </summary>
    public partial class FormAddCDtoOrder : WindowsFormView
    {
        #region Nested Types

        new public interface IController
        {
            #region Methods

            ViewChange InitializeKioskFormView();

            void Timeout();

            void ThinkAndNavigate(
                ViewSettings settings,
                AddCDDialogEventType buttonpressed,
                bool indexPrint);

            string[] GetMessageArgs();
            bool ShowIndexPrints();
            bool MakePictureCD();

            #endregion

            #region Properties

            bool ShowIndexPrintsAdditionalCharge { get; }

            #endregion
        }
        #endregion

        #region Events
        public enum AddCDDialogEventType
        {
            Cancel,
            AllImages,
            SelectedImages,
            // the make-CD options screen's buttons (204 FormSelectMakeCDOptionsXL): archive all pictures, or a custom choice
            Archive = AllImages,
            Custom = SelectedImages
        };
        #endregion

        #region Public Properties
        // Return type casted to actual controller.
        protected new IController MyController
        {
            get { return base.Controller as IController; }
        }
        #endregion
    }
}
