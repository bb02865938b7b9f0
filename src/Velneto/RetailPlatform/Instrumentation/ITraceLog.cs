using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.Instrumentation
{
    [Guid("FB592546-5429-434f-A1A3-0BEAA4709A5E"), ComVisible(true)]
    public enum MsgPrio
    {
        HIGH = 0,
        CONCERN = 2,
        WARNING = 3,
        REMARK = 6,
        NORMAL = 9,
        LOW = 12,
        MARKER = 15,
        TRIVIAL = 18,
        VERBOSE = 21,
        // the trace levels the print scanner client names (by its log level 1-4)
        s = HIGH,
        l = WARNING,
        h = MARKER,
        x = VERBOSE,
        // the spellings the DPS label printer uses
        Alarm = HIGH,
        Alert = CONCERN,
        Warning = WARNING,
        Detail = LOW,
        Chatty = VERBOSE,
        alert = CONCERN, error = CONCERN, info = NORMAL, Message = NORMAL, None = NORMAL, ALWAYS = HIGH,
        Debug = TRIVIAL, Debug2 = TRIVIAL, DEBUG_DISPLAY = TRIVIAL,
        Debug3 = VERBOSE, DEBUG_TRACE = VERBOSE, DEBUG_TRACE_HIGH_LEVEL = VERBOSE, verbose = VERBOSE, Verbose = VERBOSE,
        all = VERBOSE,
        // the web app logger's (274) and the LifePics agent logger's (257) spellings
        TRACE = VERBOSE, DEBUG = TRIVIAL, ERR = CONCERN, CRITERR = HIGH, Error = CONCERN, Info = NORMAL,
        // the SOLRINEX agent's (097): its order XML and manifests are logged at the most verbose level
        xml = VERBOSE, eDebug3 = VERBOSE,
        // the web app's page load log (019 WebAppHostNormalizer): errors, messages of the outside web app, traces
        Extern = REMARK, Trace = VERBOSE,
        // the price downloader's (294) trace level
        DEFAULT = NORMAL
    }

    [ComVisible(true)]
    [Guid("97B629B4-B8E8-4613-8EBE-45ABED1A0F4E")]
    public interface ITraceLog
    {
        void SetTraceName(string traceName);
        void SetDir(string dir);
        void Init();
        void Activate();
        void DeActivate();
        void Stop();
        void WriteTrace(string traceEntry, MsgPrio priority);
        int MaxFilesCount { get; set; }
        int MaxLinesPerFile { get; set; }
        MsgPrio LoggingLevel { get; set; }
        bool IsBackground { get; set; }
        void Dispose();
    }

}
