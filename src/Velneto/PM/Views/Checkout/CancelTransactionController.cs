using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Checkout
{
    /// <summary>
    /// Summary description for CancelTransactionController.
    /// </summary>
    public class CancelTransactionController : KioskFormController, FormDialog.IController
    {
        public CancelTransactionController(Navigator navigator)
            : base(navigator)
        {

        }

        public virtual ViewChange InitializeKioskFormView()
        {
            ViewChange retVal = ViewChange.Show;

            return retVal;
        }

        public string[] GetMessageArgs()
        {
            return null;
        }

        public void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
            this.Navigate("continue");
        }

    }
}
