namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>
    /// What every receipt line has: its measured height and whether a page may break after it (by default it may).
    /// </summary>
    public abstract class LineNodeBase : IReceiptLineNode
    {
        private bool mAllowPageBreak = true;

        public float Height { get; set; }

        public bool AllowPageBreak
        {
            get { return mAllowPageBreak; }
            set { mAllowPageBreak = value; }
        }
    }
}
