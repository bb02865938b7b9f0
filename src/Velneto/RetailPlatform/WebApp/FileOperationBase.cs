/*
 * Abstract base for upload file operations: subclasses decide per file name whether an operation
 * applies and run it asynchronously. They share severity-tagged logging through an optional Logger
 * delegate and a recursive text dump of image metadata.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;

namespace Velneto.RetailPlatform.WebApp
{
    /// <summary>Base for manipulating files being web uploaded.</summary>
    public abstract class FileOperationBase : IFileOperation
    {
        /// <summary>
        /// Public setter, protected getter; while unset, every log call is silently dropped.
        /// </summary>
        public Action<int, string> Logger { protected get; set; }

        /// <summary>Determines if an operation is permitted with a given file.</summary>
        public abstract bool OperationPermitted(string fileName);

        /// <summary>Take provided action on this item's upload file.</summary>
        public abstract Task<bool> DoOperationAsync(string url, IUploadFileItem item);

        private void LogMessage(int severity, string message, params object[] args)
        {
            if (Logger == null)
                return;
            try
            {
                // Formatting happens only when args are supplied, so brace characters in a plain
                // message pass through untouched; a format or logger exception is reported at
                // severity 1.
                Logger.Invoke(severity, (args == null || args.Length < 1 ? message : string.Format(message, args)));
            }
            catch (Exception ex)
            {
                Logger.Invoke(1, "Exception occurred while logging a message. " + ex.ToString());
            }
        }
        /// <summary>
        /// Severity codes here are 3 for trivial, 1 for warnings and 0 for errors.
        /// </summary>
        protected void LogTrivial(string message, params object[] args)
        {
            LogMessage(3, message, args);
        }
        protected void LogWarning(string message, params object[] args)
        {
            LogMessage(1, message, args);
        }
        protected void LogError(string message, params object[] args)
        {
            LogMessage(0, message, args);
        }
        protected void GetBitmapImageMetaData(BitmapMetadata md, string query, StringBuilder debugOutput)
        {
            var currentQuery = string.Empty;
            object o = null;
            foreach (string metaName in md)
            {
                // With query "/app1" and name "/ifd", this gives "/app1/ifd"; at top level an
                // empty query gives "/ifd".
                currentQuery = string.Format("{0}/{1}", !string.IsNullOrEmpty(query) ? query : string.Empty, metaName.TrimStart('/'));
                o = md.GetQuery(metaName);
                // Nested blocks recurse with the extended path, so each output line carries a full
                // query path.
                if (o is BitmapMetadata)
                    GetBitmapImageMetaData(o as BitmapMetadata, currentQuery, debugOutput);
                else
                    debugOutput.AppendLine(string.Format("'{0}' = '{1}'", currentQuery, o));
            }
        }
    }
}
