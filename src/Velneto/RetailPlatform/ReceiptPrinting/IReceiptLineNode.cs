namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>
    /// A line of a receipt page: what a print processor measures and prints; the receipt builder keeps lines that
    /// may not be split across pages together.
    /// </summary>
    public interface IReceiptLineNode
    {
        /// <summary>The line's height, as the print processor measured it.</summary>
        float Height { get; set; }

        /// <summary>False when the next line must stay on the same page as this one.</summary>
        bool AllowPageBreak { get; set; }
    }
}
