// Stand-in for PdfProcessorCSharp, the PDF library (query a PDF's pages, rasterize them) the AirPrint screens use:
// no PDF engine here, so a query answers an error code and no page dimensions.
namespace PdfProcessorCSharp
{
    public class QueryOptions
    {
        public string password;
    }

    public class PageDimension
    {
        public double width_1_72_Inch;
        public double height_1_72_Inch;
    }

    public class QueryPdfInfoResult
    {
        public int errorCode;
        public PageDimension[] pageDimensions = new PageDimension[0];
    }

    public class PdfProcessor
    {
        public const int NO_ERROR = 0;
        public const int ERROR_NO_PDF_ENGINE = -1;

        public QueryPdfInfoResult QueryPdfInfo(QueryOptions options, string pdfPath, object reserved)
        {
            return new QueryPdfInfoResult { errorCode = ERROR_NO_PDF_ENGINE };
        }
    }
}
