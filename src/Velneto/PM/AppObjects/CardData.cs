namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// One card of the My Greetings card selection (FormKiosk3UpMyGreetingSelectionController, MyGreetingsHelper.CardList):
    /// its product (ProductName), the graphic, label, animation and marketing text keys of its button, whether it is a
    /// double (folded) card, and whether the product is offered (Enabled, set by the selection screen).
    /// </summary>
    public class CardData
    {
        public string ProductName { get; set; }

        public string Graphic { get; set; }

        public string Text { get; set; }

        public string Animation { get; set; }

        public string MarketingText { get; set; }

        public string MarketingTextDetail { get; set; }

        public bool IsDouble { get; set; }

        public bool Enabled { get; set; }
    }
}
