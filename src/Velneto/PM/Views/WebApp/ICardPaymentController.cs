using System;

namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// The methods and events for a controller that takes card payments.
    /// </summary>
    public interface ICardPaymentController
    {
        event EventHandler<CardPaymentEventArgs> CardPaymentData;

        void ViewActivated();

        void BeginCardPayment();

        void NavigateWithPaymentCompleted();
    }
}
