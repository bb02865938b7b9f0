namespace Velneto.PM.Views.OrderSummary
{
    /// <summary>
    /// An upsell the XL order summary offers: a promotion of the order (its name, button graphic and the application
    /// that adds it to the order).
    /// </summary>
    public class UpsellProductViewModel
    {
        public UpsellProductViewModel(string name, string graphicKey, string application)
        {
            Name = name;
            GraphicKey = graphicKey;
            Application = application;
        }

        public string Name { get; private set; }

        public string GraphicKey { get; private set; }

        public string Application { get; private set; }
    }
}
