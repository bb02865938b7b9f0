using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.Views.OrderSummary
{
    // The events of the XL order summary's controller (FormOrderSummaryXL.IController) that its form and page handle.

    /// <summary>A line's quantity changed (a product was taken out): the totals are new.</summary>
    public delegate void QuantityChangedHandler();

    /// <summary>The controller asks its form to show a message.</summary>
    public delegate void ShowMessageBoxHandler(MessageBoxModel model);

    /// <summary>The upsells of the order are loaded (PopulateUpsells).</summary>
    public delegate void UpsellsChangedHandler();

    /// <summary>An upsell was chosen to be shown.</summary>
    public delegate void DisplaySelectedUpsellHandler(UpsellProductViewModel upsell);

    /// <summary>The customer asked to learn more about the order's discounts.</summary>
    public delegate void LearnMoreHandler();

    /// <summary>The chosen upsell is added to the order.</summary>
    public delegate void AddSelectedUpsellHandler(UpsellProductViewModel upsell);

    public delegate void ShowPleaseWaitDialogHandler();

    public delegate void HidePleaseWaitDialogHandler();
}
