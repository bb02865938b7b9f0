// Stand-in for PdfProcessorCSharp, the PDF library (query a PDF's pages, rasterize them) the AirPrint screens use:
// a query hands on to PDFsharp to read the pages' sizes; no rasterizing here.
using System.Collections.Generic;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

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
        public List<PageDimension> pageDimensions = new List<PageDimension>();
    }

    public class PdfProcessor
    {
        public const int NO_ERROR = 0;
        public const int ERROR_CANNOT_READ_PDF = -1;

        public QueryPdfInfoResult QueryPdfInfo(QueryOptions options, string pdfPath, object reserved)
        {
            QueryPdfInfoResult result = new QueryPdfInfoResult();
            try
            {
                using (PdfDocument document = PdfReader.Open(pdfPath, options == null ? null : options.password, PdfDocumentOpenMode.Import))
                {
                    foreach (PdfPage page in document.Pages)
                        result.pageDimensions.Add(new PageDimension { width_1_72_Inch = page.Width.Point, height_1_72_Inch = page.Height.Point });
                }
            }
            catch (System.Exception)
            {
                result.errorCode = ERROR_CANNOT_READ_PDF;
            }
            return result;
        }
    }
}
