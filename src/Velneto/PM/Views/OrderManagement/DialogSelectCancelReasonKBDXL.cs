using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.OrderManagement
{
    /// <summary>
    /// The XL message box that confirms the cancellation of Net2Retail orders and asks for the reason (see
    /// DialogSelectCancelReasonKBD).
    /// </summary>
    public class DialogSelectCancelReasonKBDXL : KioskMessageBoxXL
    {
        private readonly CancelReasonOptions _reasons = new CancelReasonOptions();

        protected override void SetupButtonsAndCoordinates()
        {
            base.SetupButtonsAndCoordinates();
            _reasons.PlaceIn(this, messageLabel);
        }

        public int GetReasonCode()
        {
            return _reasons.ReasonCode;
        }

        public string GetReasonText()
        {
            return _reasons.ReasonText;
        }
    }
}
