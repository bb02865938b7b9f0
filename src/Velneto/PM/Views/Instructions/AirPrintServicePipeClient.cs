/*
 * Reads newline-delimited text signals from a local named pipe and turns each into a call on one
 * of the public delegate fields. StartPoller blocks the calling thread: it connects, reads lines
 * until the server ends the stream, hands each line to ParseSignal, then closes the pipe and
 * raises the disconnect callback. ParseSignal runs one regex over the line and picks the delegate
 * by the captured operation name, converting missing numbers and strings to fallback values. Every
 * handler runs on the thread that called StartPoller, and a handler left null is simply skipped.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Text.RegularExpressions;

namespace Velneto.PM.Views.Instructions
{
    public class AirPrintServicePipeClient
    {
        public delegate void IPPServerSaidHelloDelegate(string originalMessage, int photoMode);
        /// <summary>
        /// Callbacks are plain delegate fields rather than events, so assigning with = replaces any
        /// handler already attached, while += combines them.
        /// </summary>
        public IPPServerSaidHelloDelegate ippServerSaidHello;

        public delegate void IppServerJobPingDelegate(string originalMessage, string filename, int bytesTransferred);
        /// <summary>
        /// The byte count is -1 when the signal carries none or it cannot be parsed.
        /// </summary>
        public IppServerJobPingDelegate ippServerJobPing;

        public delegate void IppServerFinishedJobDelegate(string originalMessage, string filename, int bytesTransferred, String pdfPassword, String pageRanges);
        /// <summary>
        /// The password and page ranges arrive as null, never as empty strings, when the signal
        /// lacks them or they are empty.
        /// </summary>
        public IppServerFinishedJobDelegate ippServerFinishedJob;

        public delegate void IppServerFailedJobDelegate(string originalMessage, string filename);
        public IppServerFailedJobDelegate ippServerFailedJob;

        public delegate void IppServerStartedJobDelegate(string originalMessage, string filename);
        public IppServerStartedJobDelegate ippServerStartedJob;

        public delegate void IppServerDissconnectedDelegate();
        /// <summary>
        /// Raised once, after the pipe stream has ended and been closed.
        /// </summary>
        public IppServerDissconnectedDelegate ippServerDisconnected;

        public delegate void IppServerStartedRenderingDelegate(string originalMessage, string filename);
        public IppServerStartedRenderingDelegate ippServerStartedRendering;

        public delegate void IppServerRenderedImageDelegate(string originalMessage, string filename);
        public IppServerRenderedImageDelegate ippServerRenderedImage;

        public delegate void IppServerFinishedRenderingDelegate(string originalMessage, string filename);
        public IppServerFinishedRenderingDelegate ippServerFinishedRendering;


        /// <summary>
        /// Regex.Match is not anchored, so it finds the first operation name anywhere in the line.
        /// The optional groups are nested, so each field is captured only if every field before it
        /// matched in that order; pageRanges, for example, needs bytesTransferred and password
        /// first. For finishedJob filename:"a.pdf" bytesTransferred:5, filename is a.pdf, the count
        /// is 5 and the password group stays empty.
        /// </summary>
        private void ParseSignal(string signal)
        {
            // signal = WelcomeMessage photoMode:1
            // signal = startedJob filename:"/scratch_AP/1355-1070_20150817_2036.pdf"
            // signal = ping filename:"/scratch_AP/1355-1070_20150817_2036.pdf" bytesTransferred:547292
            // signal = finishedJob filename:"/scratch_AP/1355-1070_20150817_2036.pdf" bytesTransferred:589268 password:"<password>" pageRanges:"[[0, 0], [2, 2]]"
            // signal = failedJob filename:"/scratch_AP/1355-1070_20150924_0945.pdf"

            // signal = startedRendering filename:"/scratch_AP/1355-1070_20151015_1330.pdf"
            // signal = renderedImage filename:"/scratch_AP/1355-1070_20151015_1330.pdf"
            // signal = finishedRendering filename:"/scratch_AP/1355-1070_20151015_1330.pdf"

            // Parse signal to emit a message
            Match match = Regex.Match(signal, @"(?<opname>WelcomeMessage|startedJob|ping|finishedJob|startedRendering|renderedImage|finishedRendering|failedJob)(\s*photoMode:(?<photoMode>\d*))?" +
                                               @"(\s*filename:""(?<filename>[^""]*)""(\s*bytesTransferred:(?<bytesTransferred>\d*)(\s*password:""(?<pdfPassword>[^""]*)""(\s*pageRanges:""(?<pageRanges>[^""]*)"")?)?)?)?");
            // When nothing matches, the opname group's Value is the empty string, so the line
            // falls through to the default branch.
            switch (match.Groups["opname"].Value)
            {
                case "WelcomeMessage":
                    int photoMode;
                    // For "WelcomeMessage photoMode:1" this yields 1; for a bare "WelcomeMessage"
                    // the group is empty, TryParse fails and the mode falls back to 0.
                    if (!Int32.TryParse(match.Groups["photoMode"].Value, out photoMode)) photoMode = 0; // document mode
                    if (ippServerSaidHello != null)
                    {
                        ippServerSaidHello(signal, photoMode);
                    }
                    break;
                case "startedJob":
                    if (ippServerStartedJob != null)
                    {
                        ippServerStartedJob(signal, match.Groups["filename"].Value);
                    }
                    break;
                case "ping":
                    int bytesTransferred1;
                    // The pattern \d* admits only digits, so there is no sign. A number above
                    // Int32.MaxValue makes TryParse fail, and that also gives -1.
                    if (!Int32.TryParse(match.Groups["bytesTransferred"].Value, out bytesTransferred1)) bytesTransferred1 = -1;
                    if (ippServerJobPing != null)
                    {
                        ippServerJobPing(signal, match.Groups["filename"].Value, bytesTransferred1);
                    }
                    break;
                case "finishedJob":
                    int bytesTransferred2;
                    if (!Int32.TryParse(match.Groups["bytesTransferred"].Value, out bytesTransferred2)) bytesTransferred2 = -1;
                    if (ippServerFinishedJob != null)
                    {
                        // An empty capture is mapped to null so handlers can test for absence with
                        // a null check.
                        ippServerFinishedJob(signal, match.Groups["filename"].Value, bytesTransferred2,
                            (match.Groups["pdfPassword"].Value.Length == 0) ? null : match.Groups["pdfPassword"].Value,
                            (match.Groups["pageRanges"].Value.Length == 0) ? null : match.Groups["pageRanges"].Value);
                    }
                    break;
                case "startedRendering":
                    if (ippServerStartedRendering != null)
                    {
                        ippServerStartedRendering(signal, match.Groups["filename"].Value);
                    }
                    break;
                case "renderedImage":
                    if (ippServerRenderedImage != null)
                    {
                        ippServerRenderedImage(signal, match.Groups["filename"].Value);
                    }
                    break;
                case "finishedRendering":
                    int bytesTransferred3;
                    if (!Int32.TryParse(match.Groups["bytesTransferred"].Value, out bytesTransferred3)) bytesTransferred3 = -1;
                    if (ippServerFinishedRendering != null)
                    {
                        ippServerFinishedRendering(signal, match.Groups["filename"].Value);
                    }
                    break;
                case "failedJob":
                    if (ippServerFailedJob != null)
                    {
                        ippServerFailedJob(signal, match.Groups["filename"].Value);
                    }
                    break;
                default:
                    Console.WriteLine("parseSignal: UNKNOWN SIGNAL:[" + signal + "]");
                    break;
            }
        }

        public void StartPoller()
        {
            // Server name "." is the local machine. PipeDirection.In makes this client read only,
            // and the impersonation level lets the pipe server impersonate this client.
            NamedPipeClientStream pipeStream = new NamedPipeClientStream(
                ".", "KPDFPrintServiceNamedPipeName",
                PipeDirection.In, PipeOptions.None,
                System.Security.Principal.TokenImpersonationLevel.Impersonation);

            // Connect to the pipe or wait until the pipe is available.
            pipeStream.Connect();

            // Decodes UTF-16 little-endian. Because detectEncodingFromByteOrderMarks is true, a
            // byte order mark at the start of the stream can switch the encoding. The buffer is
            // 1024 bytes.
            StreamReader sr = new StreamReader(pipeStream, Encoding.Unicode, true, 1024);

            // EndOfStream blocks until more data arrives or the writer closes the pipe, so the
            // loop ends only when the server disconnects.
            while (!sr.EndOfStream)
            {
                string signal = sr.ReadLine();
                // ReadLine returns null only at end of stream, so this guards the race where the
                // stream ends between the check and the read.
                if (signal != null)
                {
                    ParseSignal(signal);
                }
            }

            // The pipe is released before the disconnect callback runs.
            pipeStream.Close();
            if (ippServerDisconnected != null)
            {
                ippServerDisconnected();
            }
        }
    }
}
