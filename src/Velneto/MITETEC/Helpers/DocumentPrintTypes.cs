using Velneto.PM.MIKEObjects;

namespace Velneto.MITETEC.Helpers
{
    /// <summary>
    /// Page size of a printed document; its name is the config group under DocumentPrintSettingsPrivate that holds
    /// the product IDs of the print modes (DocumentProductHelper.GetDocumentProductID).
    /// </summary>
    public enum DocumentPageSize
    {
        Letter,
        A4
    }

    /// <summary>
    /// Print mode of a document; its name is the config value of the product ID for a page size.
    /// </summary>
    public enum DocumentPrintMode
    {
        SimplexBW
    }

    /// <summary>
    /// A PDF document the customer chose to print, kept in the session state's "selected-document-product-info-list".
    /// </summary>
    public interface IDocumentPrintProductInfo
    {
        string FullName { get; set; }
        string PdfPassword { get; set; }
        int NumberOfPages { get; set; }
        int Quantity { get; set; }
        string PageRange { get; set; }
        DocumentPrintMode PrintMode { get; set; }
        IProductInstance ProductInstance { get; set; }
        IInputSource Source { get; set; }
    }

    public class DocumentPrintProductInfo : IDocumentPrintProductInfo
    {
        public string FullName { get; set; }
        public string PdfPassword { get; set; }
        public int NumberOfPages { get; set; }
        public int Quantity { get; set; }
        public string PageRange { get; set; }
        public DocumentPrintMode PrintMode { get; set; }
        public IProductInstance ProductInstance { get; set; }
        public IInputSource Source { get; set; }
    }
}
