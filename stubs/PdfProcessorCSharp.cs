// Stand-in for PdfProcessorCSharp, the PDF library (query a PDF's pages, rasterize them) the AirPrint screens and the
// document helper PdfManager2 use: a query hands on to PDFsharp to read the page count and the pages' sizes (no security
// attributes); rasterizing answers an error (nothing here draws a PDF page).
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
        public string errorCodeDescription;
        public Dictionary<string, string> pdfInfos = new Dictionary<string, string>();
        public List<PageDimension> pageDimensions = new List<PageDimension>();
    }

    public class RasterizeOptions
    {
        public int firstPage;
        public int lastPage;
        public int resolution;
        public bool noAntiAliasing;
        public bool convertToGrayscale;
        public string outputPathAndPrefix;
        public string password;
    }

    public class RasterizePdfResult
    {
        public int errorCode;
        public string errorCodeDescription;
        public List<string> filesWritten;
    }

    /// <summary>The first value of the printing security attribute ("value,bits").</summary>
    public static class SecurityInfoValues
    {
        public const int NotAllowed = 0;
        public const int LowResolution = 1;
    }

    public class PdfProcessor
    {
        public const int NO_ERROR = 0;
        public const int ERROR_CANNOT_READ_PDF = -1;
        public const int ERROR_CANNOT_RASTERIZE = -2;
        public const string SECURITY_ATTRIBUTE_PRINTING = "Printing";

        public QueryPdfInfoResult QueryPdfInfo(QueryOptions options, string pdfPath, object reserved)
        {
            QueryPdfInfoResult result = new QueryPdfInfoResult();
            try
            {
                using (PdfDocument document = PdfReader.Open(pdfPath, options == null ? null : options.password, PdfDocumentOpenMode.Import))
                {
                    result.pdfInfos["PageCount"] = document.PageCount.ToString();
                    foreach (PdfPage page in document.Pages)
                        result.pageDimensions.Add(new PageDimension { width_1_72_Inch = page.Width.Point, height_1_72_Inch = page.Height.Point });
                }
            }
            catch (System.Exception e)
            {
                result.errorCode = ERROR_CANNOT_READ_PDF;
                result.errorCodeDescription = e.Message;
            }
            return result;
        }

        public RasterizePdfResult RasterizePdf(RasterizeOptions options, string pdfPath, object reserved)
        {
            return new RasterizePdfResult { errorCode = ERROR_CANNOT_RASTERIZE, errorCodeDescription = "No PDF rasterizer here" };
        }
    }
}
