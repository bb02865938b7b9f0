namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>Makes the lines of one receipt block for a page of a copy, from the named line definitions.</summary>
    public interface IReceiptBlockBuilder
    {
        IReceiptLineNode[] ProcessBlock(string[] lineNames, int currentPage, int totalNumberOfPagesInReceipt, int copyNumber);
    }

    /// <summary>A receipt block as the receipt layout names it: its builder, and where and which its line definitions are.</summary>
    public class BlockBuilderInfo
    {
        public IReceiptBlockBuilder _blockBuilder;
        public string _lineDefsLocation;
        public string[] _lineNames;

        public BlockBuilderInfo(IReceiptBlockBuilder blockBuilder, string lineDefsLocation, string[] lineNames)
        {
            _blockBuilder = blockBuilder;
            _lineDefsLocation = lineDefsLocation;
            _lineNames = lineNames;
        }
    }
}
