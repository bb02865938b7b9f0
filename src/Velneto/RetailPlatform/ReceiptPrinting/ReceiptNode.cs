using System.Collections;

namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>Where a receipt block's lines go on the page (the LineType setting of its line definitions).</summary>
    public enum LineType
    {
        Header,
        PageHeader,
        Body,
        PageFooter,
        Footer
    }

    /// <summary>A composed receipt: its copies (ReceiptCopyNode, enumerated in order) and how many pages each has.</summary>
    public class ReceiptNode : IEnumerable
    {
        private ArrayList _copies = new ArrayList();

        public int Pages { get; set; }

        public ReceiptCopyNode AddReceiptCopy(int copyNumber)
        {
            ReceiptCopyNode copy = new ReceiptCopyNode(copyNumber);
            _copies.Add(copy);
            return copy;
        }

        public int Copies
        {
            get { return _copies.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return _copies.GetEnumerator();
        }
    }

    /// <summary>One copy of a receipt: its pages (ReceiptPageNode, enumerated in order).</summary>
    public class ReceiptCopyNode : IEnumerable
    {
        private int _copyNumber;
        private ArrayList _pages = new ArrayList();

        public ReceiptCopyNode(int copyNumber)
        {
            _copyNumber = copyNumber;
        }

        public int GetCopyNumber()
        {
            return _copyNumber;
        }

        public ReceiptPageNode AddPageNode(int pageNumber)
        {
            ReceiptPageNode page = new ReceiptPageNode(pageNumber);
            _pages.Add(page);
            return page;
        }

        public void DeletePages()
        {
            _pages.Clear();
        }

        public int Pages
        {
            get { return _pages.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return _pages.GetEnumerator();
        }
    }

    /// <summary>One page of a receipt copy: its lines (IReceiptLineNode) from top to bottom, which a print processor turns into printer data.</summary>
    public class ReceiptPageNode
    {
        public ArrayList _lineNodes = new ArrayList();
        private int _pageNumber;

        public ReceiptPageNode(int pageNumber)
        {
            _pageNumber = pageNumber;
        }

        public int PageNumber
        {
            get { return _pageNumber; }
        }

        public void AddLineNode(IReceiptLineNode lineNode)
        {
            _lineNodes.Add(lineNode);
        }

        public void AddLineNodes(IReceiptLineNode[] lineNodes)
        {
            if (lineNodes != null)
                _lineNodes.AddRange(lineNodes);
        }
    }
}
