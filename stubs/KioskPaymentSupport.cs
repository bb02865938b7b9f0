// Stand-in for the kiosk payment-terminal support library (Velneto.Kiosk.Payment.Support): no payment terminal here, so the factory has no processor.
namespace Velneto.Kiosk.Payment.Support
{
    public interface IKioskPayment
    {
        bool TerminalHealthCheck();
    }

    public class KioskPaymentProcessorFactory
    {
        public IKioskPayment KioskPaymentProcessor
        {
            get { return null; }
        }
    }
}
