using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ReceiptPrinting;
using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.Checkout
{
    /// <summary>
    /// ClaimTicketErrorController - Used by the GUI to interact with the business logic.
    /// </summary>
    public class ClaimTicketErrorController : KioskFormController, FormDialog.IController
    {

        protected FormDialogController _helper;
        public ClaimTicketErrorController(Navigator navigator) : base(navigator)
        {
            _helper = new FormDialogController(navigator);
        }

        public virtual ViewChange InitializeKioskFormView()
        {
            return ViewChange.Show;
        }

        public string[] GetMessageArgs()
        {
            string continueButton= MediaSupport.Instance.GetTextString("ClaimTicketError.Continue");
            ReceiptPrinterDeviceStatus receiptError = (ReceiptPrinterDeviceStatus)State["ReceiptError"];
            return ReceiptErrorMessageMapper.GetMessageArgs(continueButton, receiptError);
        }

        public void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
            _helper.ThinkAndNavigate(settings,buttonpressed);
        }
    }
}
