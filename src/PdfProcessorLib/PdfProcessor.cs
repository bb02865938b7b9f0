/*
 * Runs an external PDF tool as a hidden child process, either to read document information and
 * page sizes or to render a page range to image files, and turns the XML it prints into result
 * objects. QueryPdfInfo and RasterizePdf each build a quoted argument string, log it with any
 * password masked, and start the tool through ProcessAsyncHelper.RunAsync with a 60 second limit.
 * When the caller passes no handler, this instance receives the finished process in
 * OnProcessFinished, parses stdout into a per-instance field, and the public method waits for the
 * task and then returns that field. When the caller passes a handler, that handler gets the raw
 * process result instead, and the method returns at once with an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Velneto.RetailPlatform.Logging;
using System.Xml;
using System.Globalization;

namespace PdfProcessorLib
{
    /// <summary>
    /// Page size as reported by the tool, in units of 1/72 inch; a width of 612 and a height of 792
    /// describe an 8.5 by 11 inch page.
    /// </summary>
    public class PageDimension
    {
        public double width_1_72_Inch;
        public double height_1_72_Inch;
    }

    public class QueryOptions
    {
        /// <summary>
        /// Sent to the tool as -pw only when it is neither null nor empty.
        /// </summary>
        public string password;
    }

    public class RasterizeOptions
    {
        /// <summary>
        /// firstPage, lastPage and resolution are always sent as -f, -l and -r, even when left at
        /// 0.
        /// </summary>
        public int firstPage;
        public int lastPage;
        public int resolution;
        public bool noAntiAliasing;
        public bool convertToGrayscale;
        /// <summary>
        /// Sent as -o only when it is neither null nor empty.
        /// </summary>
        public string outputPathAndPrefix;
        public string password;
    }

    public class QueryPdfInfoResult
    {
        /// <summary>
        /// Stays 0 (NO_ERROR) unless the tool reports a failure or an exception is caught; -1 marks
        /// failures that have no usable code from the tool.
        /// </summary>
        public int errorCode;
        public string errorCodeDescription;

        /// <summary>
        /// Filled from PdfInfo Name/Value pairs; a repeated Name makes Add throw inside the parser,
        /// which then reports the exception as error -1.
        /// </summary>
        public Dictionary<string, string> pdfInfos = new Dictionary<string, string>();
        public List<PageDimension> pageDimensions = new List<PageDimension>();
    }

    public class RasterizePdfResult
    {
        public int errorCode;
        public string errorCodeDescription;
        /// <summary>
        /// Null unless the tool reported success and printed a FilesWritten element.
        /// </summary>
        public List<string> filesWritten;
    }

    public class PdfProcessor : ProcessAsyncHelper.IAsyncProcessEventHandler
    {
        /// <summary>
        /// Equals the default value of errorCode, so a result counts as successful without any
        /// explicit assignment.
        /// </summary>
        public static readonly int NO_ERROR = 0;

        /// <summary>
        /// Converted to 60000 ms in _LaunchProcess; on expiry RunAsync kills the tool and still
        /// hands whatever stdout it buffered to the handler.
        /// </summary>
        const int PDF_PROCESSOR_TIMEOUT_S = 60;
        const string QUICK_PDF_WRAPPER_EXE_PATH = "PdfProcessor.exe";

        /// <summary>
        /// Written by OnProcessFinished and read by the public methods right after Wait; there is
        /// one slot per action on each instance, holding the most recent parse for that action.
        /// </summary>
        private QueryPdfInfoResult queryPdfInfoResult_;
        private RasterizePdfResult rasterizePdfResult_;

        private Velneto.RetailPlatform.Logging.LoggingHelper logger_ = 
            new LoggingHelper("PdfProcessor");

        /// <summary>
        /// Passed as privateData so that OnProcessFinished knows which parser to apply to stdout.
        /// </summary>
        enum Action
        {
            QueryPdfInfo,
            RasterizePdf
        }

        /// <summary>
        /// A method that performs the actual work with the provided PDF path.
        /// </summary>
        /// <param name="pdfPath">The verified PDF path to process.</param>
        /// <returns></returns>
        public QueryPdfInfoResult QueryPdfInfo(QueryOptions queryOptions, string pdfPath, ProcessAsyncHelper.IAsyncProcessEventHandler eventHandler)
        {
            // Returned as is, with errorCode 0 and empty collections, when a handler is supplied,
            // because the parse then never reaches this instance.
            QueryPdfInfoResult queryPdfInfoResult = new QueryPdfInfoResult();

            var task = _LaunchProcess(QUICK_PDF_WRAPPER_EXE_PATH,
                _BuildQueryPdfCommandLineOptions(queryOptions, pdfPath),
                PDF_PROCESSOR_TIMEOUT_S, eventHandler, Action.QueryPdfInfo);

            if (eventHandler == null)
            {
                try
                {
                    // Blocks on the task; an exception inside RunAsync, such as the tool failing
                    // to start, surfaces here as an AggregateException and is reported as -1.
                    task.Wait();

                    // RunAsync calls this instance's OnProcessFinished before its task completes,
                    // so the parsed output is already in the field at this point.
                    queryPdfInfoResult = queryPdfInfoResult_;
                }
                catch (Exception e)
                {
                    queryPdfInfoResult.errorCode = -1;
                    queryPdfInfoResult.errorCodeDescription = e.ToString();
                }
            }

            return queryPdfInfoResult;
        }

        public RasterizePdfResult RasterizePdf(RasterizeOptions rasterizeOptions, string pdfPath, ProcessAsyncHelper.IAsyncProcessEventHandler eventHandler)
        {
            RasterizePdfResult rasterizePdfResult = new RasterizePdfResult();

            // Same flow as QueryPdfInfo, with Action.RasterizePdf routing stdout to
            // _ParseRasterizeResult.
            var task = _LaunchProcess(QUICK_PDF_WRAPPER_EXE_PATH,
                _BuildRasterizePdfCommandLineOptions(rasterizeOptions, pdfPath),
                PDF_PROCESSOR_TIMEOUT_S, eventHandler, Action.RasterizePdf);

            if (eventHandler == null)
            {
                try
                {
                    task.Wait();

                    rasterizePdfResult = rasterizePdfResult_;
                }
                catch (Exception e)
                {
                    rasterizePdfResult.errorCode = -1;
                    rasterizePdfResult.errorCodeDescription = e.ToString();
                }
            }

            return rasterizePdfResult;
        }

        private System.Threading.Tasks.Task<ProcessAsyncHelper.Result> _LaunchProcess(string applicationPath, string args, 
            int timeoutInS, ProcessAsyncHelper.IAsyncProcessEventHandler eventHandler, object privateData)
        {
            System.Diagnostics.ProcessStartInfo processInfo = new System.Diagnostics.ProcessStartInfo();
            processInfo.FileName = applicationPath;
            processInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(applicationPath);
            processInfo.Arguments = args;
            // Both streams are redirected so that RunAsync can buffer them; the parsers read only
            // stdout.
            processInfo.RedirectStandardError = true;
            processInfo.RedirectStandardOutput = true;
            processInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            processInfo.CreateNoWindow = true;
            processInfo.UseShellExecute = false;
            // Decodes the tool's XML output as UTF-8 so that non-ASCII metadata and file names
            // survive.
            processInfo.StandardOutputEncoding = System.Text.Encoding.UTF8;   // Get UTF-8's

            // Replaces the quoted value after -pw with *** before logging. The pattern steps over
            // backslash pairs, so an escaped quote produced by _QuoteArgument does not end the
            // match early: -pw "a\"b" becomes -pw "***".
            string loggedArgs = System.Text.RegularExpressions.Regex.Replace(args ?? "", "-pw \"(?:\\\\.|[^\"\\\\])*\"", "-pw \"***\"");
            logger_.LogInfo("Launching '\"" + applicationPath + "\" " + loggedArgs + "' in application dir");

            // A null handler falls back to this instance, which is how the blocking path in the
            // public methods gets parsed results.
            return ProcessAsyncHelper.RunAsync(processInfo, 
                timeoutInS * 1000, // millsec
                eventHandler ?? this,
                privateData);
        }

        public void OnProcessFinished(ProcessAsyncHelper.Result result)
        {
            // privateData is an Action when the process was launched from _LaunchProcess; the type
            // check keeps any other data away from the cast.
            if (result.privateData.GetType() == typeof(Action))
            {
                switch ((Action)result.privateData)
                {
                    case Action.QueryPdfInfo:
                        queryPdfInfoResult_ = _ParsePdfQueryResult(result.StdOut);
                        break;
                    case Action.RasterizePdf:
                        rasterizePdfResult_ = _ParseRasterizeResult(result.StdOut);
                        break;
                }
            }
        }

        private QueryPdfInfoResult _ParsePdfQueryResult(string xmlOutput)
        {
            QueryPdfInfoResult queryPdfInfoResult = new QueryPdfInfoResult();

            try
            {
                var xmlDoc = new XmlDocument();
                // Throws on empty or truncated stdout, for example after a timeout kill; the catch
                // below turns that into error -1 with the exception text.
                xmlDoc.LoadXml(xmlOutput);

                // Without a root Result element nothing is filled in and errorCode stays 0.
                var resultNode = xmlDoc.SelectSingleNode("/Result");
                if (resultNode != null)
                {
                    // A missing Successful attribute makes GetNamedItem return null, so the Value
                    // access throws, and the catch below handles it.
                    if (resultNode.Attributes.GetNamedItem("Successful").Value == "true")
                    {
                        var pdfInfosNode = resultNode.SelectSingleNode("PdfInfos");
                        if (pdfInfosNode != null)
                        {
                            XmlNodeList pdfInfoNodes = pdfInfosNode.SelectNodes("PdfInfo");

                            foreach (XmlNode pdfInfoNode in pdfInfoNodes)
                            {
                                var nameAttribute = pdfInfoNode.Attributes.GetNamedItem("Name");
                                var valueAttribute = pdfInfoNode.Attributes.GetNamedItem("Value");
                                if (nameAttribute != null && valueAttribute != null)
                                {
                                    queryPdfInfoResult.pdfInfos.Add(nameAttribute.Value, valueAttribute.Value);
                                }
                            }
                        }

                        var pageSizesNode = resultNode.SelectSingleNode("PageSizes");
                        if (pageSizesNode != null)
                        {
                            XmlNodeList pageSizeNodes = pageSizesNode.SelectNodes("PageSize");

                            foreach (XmlNode pageInfoNode in pageSizeNodes)
                            {
                                PageDimension pageDimension = new PageDimension();

                                var widthAttribute = pageInfoNode.Attributes.GetNamedItem("Width_1_72_Inch");
                                var heightAttribute = pageInfoNode.Attributes.GetNamedItem("Height_1_72_Inch");
                                // Both sizes are parsed with the invariant culture, so a value
                                // like 595.5 reads the same under any locale. A page whose size is
                                // missing or unparsable is skipped, so the list can have fewer
                                // entries than there are PageSize elements.
                                if (widthAttribute != null && heightAttribute != null &&
                                    double.TryParse(widthAttribute.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out pageDimension.width_1_72_Inch) &&
                                    double.TryParse(heightAttribute.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out pageDimension.height_1_72_Inch))
                                {
                                    queryPdfInfoResult.pageDimensions.Add(pageDimension);
                                }
                            }
                        }
                    }
                    else
                    {
                        var errorNode = resultNode.SelectSingleNode("Error");
                        var errorCode = errorNode.Attributes.GetNamedItem("Code");

                        if (errorCode != null)
                        {
                            // TryParse writes straight into errorCode; on failure it leaves 0
                            // there, and the else branch replaces that with -1.
                            if (int.TryParse(errorCode.Value, out queryPdfInfoResult.errorCode))
                            {
                                var errorDescription = errorNode.Attributes.GetNamedItem("Description");

                                if(errorDescription != null)
                                    queryPdfInfoResult.errorCodeDescription = errorDescription.Value;
                            }
                            else
                            {
                                queryPdfInfoResult.errorCode = -1;
                                queryPdfInfoResult.errorCodeDescription = "No error code present";
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                queryPdfInfoResult.errorCode = -1;
                queryPdfInfoResult.errorCodeDescription = e.ToString();
            }

            return queryPdfInfoResult;
        }

        private RasterizePdfResult _ParseRasterizeResult(string xmlOutput)
        {
            RasterizePdfResult rasterizePdfResult = new RasterizePdfResult();

            try
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xmlOutput);

                var resultNode = xmlDoc.SelectSingleNode("/Result");
                if (resultNode != null)
                {
                    // As in the query parser, a missing Successful attribute throws here and is
                    // caught below.
                    if (resultNode.Attributes.GetNamedItem("Successful").Value == "true")
                    {
                        var filesWrittenNode = resultNode.SelectSingleNode("FilesWritten");
                        if (filesWrittenNode != null)
                        {
                            rasterizePdfResult.filesWritten = new List<string>();
                            XmlNodeList fileNodes = filesWrittenNode.SelectNodes("File");

                            foreach (XmlNode fileNode in fileNodes)
                            {
                                var nameAttribute = fileNode.Attributes.GetNamedItem("Name");
                                if (nameAttribute != null)
                                {
                                    rasterizePdfResult.filesWritten.Add(nameAttribute.Value);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Failure defaults are set first and replaced only when an Error element
                        // has an integer Code; a missing Error element or Code leaves -1 with the
                        // default text.
                        rasterizePdfResult.errorCode = -1;
                        rasterizePdfResult.errorCodeDescription = "No error code present";
                        var errorNode = resultNode.SelectSingleNode("Error");
                        var errorCode = errorNode != null ? errorNode.Attributes.GetNamedItem("Code") : null;
                        int code;
                        if (errorCode != null && int.TryParse(errorCode.Value, out code))
                        {
                            rasterizePdfResult.errorCode = code;
                            var errorDescription = errorNode.Attributes.GetNamedItem("Description");
                            // The description becomes null when the Error element has no
                            // Description attribute.
                            rasterizePdfResult.errorCodeDescription = errorDescription != null ? errorDescription.Value : null;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                rasterizePdfResult.errorCode = -1;
                rasterizePdfResult.errorCodeDescription = e.ToString();
            }

            return rasterizePdfResult;
        }

        /// <summary>
        /// Wraps one value in quotes so that it is read back as a single unchanged argument under
        /// the usual Windows command-line rules: backslashes stay literal unless they precede a
        /// quote, in which case they are doubled and the quote is escaped. For example, C:\dir\
        /// becomes "C:\dir\\", a"b becomes "a\"b", and null or empty gives "".
        /// </summary>
        private static string _QuoteArgument(string value)
        {
            StringBuilder sb = new StringBuilder("\"");
            // Counts backslashes not yet written, because how many to emit depends on the
            // character that follows them.
            int backslashes = 0;

            foreach (char ch in value ?? "")
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }

                // Before a quote, n pending backslashes become 2n+1: the first 2n yield n literal
                // backslashes and the last one escapes the quote.
                if (ch == '"')
                    sb.Append('\\', backslashes * 2 + 1);
                else
                    sb.Append('\\', backslashes);

                sb.Append(ch);
                backslashes = 0;
            }

            // Trailing backslashes are doubled so that they do not escape the closing quote.
            sb.Append('\\', backslashes * 2);
            sb.Append('"');

            return sb.ToString();
        }

        private string _BuildQueryPdfCommandLineOptions(QueryOptions queryOptions, string pdfPath)
        {
            StringBuilder sb = new StringBuilder(); // For performance reasons, we recommend that you use the 
                                                    // StringBuilder class for concatenating strings in loops 
                                                    // of more than five iterations.

            // Mode
            sb.Append(" -mode i");

            // Password
            if (!string.IsNullOrEmpty(queryOptions.password))
            {
                // The log masking in _LaunchProcess matches this quoted form.
                sb.Append(" -pw " + _QuoteArgument(queryOptions.password));
            }

            // XML output
            sb.Append(" -xml");

            // Pdf Path
            sb.Append(" " + _QuoteArgument(pdfPath));

            // For example, password secret and path C:\a.pdf give " -mode i -pw "secret" -xml
            // "C:\a.pdf"", including the leading space.
            return sb.ToString();
        }

        private string _BuildRasterizePdfCommandLineOptions(RasterizeOptions rasterizeOptions, string pdfPath)
        {
            StringBuilder sb = new StringBuilder(); // For performance reasons, we recommend that you use the 
                                                    // StringBuilder class for concatenating strings in loops 
                                                    // of more than five iterations.

            // Mode
            sb.Append(" -mode r");

            // First page
            sb.Append(" -f " + rasterizeOptions.firstPage.ToString());

            // Last page
            sb.Append(" -l " + rasterizeOptions.lastPage.ToString());

            // Resolution (dpi's)
            sb.Append(" -r " + rasterizeOptions.resolution.ToString());

            // Convert to grayscale?
            if (rasterizeOptions.convertToGrayscale)
            {
                sb.Append(" -gray");
            }

            // Anti-aliasing? (No antialising is faster) 
            if (rasterizeOptions.noAntiAliasing)
            {
                sb.Append(" -noaa");
            }

            // Password
            if (!string.IsNullOrEmpty(rasterizeOptions.password))
            {
                sb.Append(" -pw " + _QuoteArgument(rasterizeOptions.password));
            }

            // XML output
            sb.Append(" -xml");

            // Outputpath and file prefix
            if (!string.IsNullOrEmpty(rasterizeOptions.outputPathAndPrefix))
            {
                // Quoted so that a prefix containing spaces stays a single argument.
                sb.Append(" -o " + _QuoteArgument(rasterizeOptions.outputPathAndPrefix));
            }

            // Pdf Path (Must go last)
            sb.Append(" " + _QuoteArgument(pdfPath));

            // For example, pages 1 to 3 at 150 with grayscale and no password or prefix give "
            // -mode r -f 1 -l 3 -r 150 -gray -xml "doc.pdf"".
            return sb.ToString();
        }
    }
}
