using System;
using System.IO;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.RpCommonCode
{
    /// <summary>File chores shared by the platform's parts.</summary>
    public class FileHelper
    {
        /// <summary>Deletes the file if it exists; a failure is logged (when a log is given), not thrown.</summary>
        public static bool DeleteFile(string path, ILoggingHelper log)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.SetAttributes(path, FileAttributes.Normal);
                    File.Delete(path);
                }
                return true;
            }
            catch (Exception e)
            {
                if (log != null)
                    log.LogWarn("Could not delete file \"{0}\": {1}", path, e.Message);
                return false;
            }
        }

        public static bool DeleteFile(string path)
        {
            return DeleteFile(path, null);
        }
    }
}
