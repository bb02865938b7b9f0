using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// Receipt printing view that reports its activation to the controller.
    /// </summary>
    public class FormPrintReceipt : Velneto.PM.Views.Checkout.FormPrintReceipt, IKioskViewTransition
    {
        public FormPrintReceipt(ViewSettings viewSettings)
            : base(viewSettings)
        {
            base.MessageTextKey = "ReceiptPrinting.Message";
        }

        public override Microsoft.ApplicationBlocks.UIProcess.ViewChange InitializeKioskFormView()
        {
            base.InitializeKioskFormView();
            return Microsoft.ApplicationBlocks.UIProcess.ViewChange.NoChange;
        }
        public void KioskViewActivated()
        {
            #region TrackView
            Velneto.PM.Views.WebApp.IController controller = base.Controller as Velneto.PM.Views.WebApp.IController;
            // If this fails, we don't want to stop the view from loading.
            if (controller != null)
            {
                controller.ViewActivated();
            }
            #endregion TrackView
        }
    }
}
