using System;

namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// An input source: one picture or document a capture device found (implemented by Source).
    /// </summary>
    public interface ISource
    {
        /// <summary>A name unique among the sources of this run (type of source and instance number).</summary>
        string Identifier { get; }

        /// <summary>The medium the source was read from.</summary>
        IInputMedia MediaObj { get; set; }

        /// <summary>The file (or address) the source was found at.</summary>
        string OriginalFileName { get; }

        /// <summary>The safe copy of the original file; valid once WriteDataToFile completed.</summary>
        string CopiedFileName { get; }

        /// <summary>Copies the original file into the order's folder, on a thread when <paramref name="writeAsync"/>.</summary>
        void WriteDataToFile(int nOrderID, bool writeAsync);

        /// <summary>Raised while an asynchronous WriteDataToFile runs (start, progress, error, completion).</summary>
        event WriteFileEventHandler WriteFileEvent;

        /// <summary>Deletes the copy WriteDataToFile made.</summary>
        void DeleteCopiedFile();

        /// <summary>A string fact about the source (see SourceInfoEnum).</summary>
        void GetStringInfo(SourceInfoEnum eSourceInfoRequested, ref string theValue);

        /// <summary>A date fact about the source (see SourceInfoEnum).</summary>
        void GetDateTimeInfo(SourceInfoEnum eSourceInfoRequested, ref DateTime theValue);

        /// <summary>
        /// The tramp attribute <paramref name="name"/>: a value the screens hang on a source while the customer
        /// works with it (e.g. "selected"), which goes nowhere else; null when it was never set.
        /// </summary>
        object GetTrampAttribute(string name);

        /// <summary>Sets the tramp attribute <paramref name="name"/>.</summary>
        void SetTrampAttribute(string name, object val);
    }
}
