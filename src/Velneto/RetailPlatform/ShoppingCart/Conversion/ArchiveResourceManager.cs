using System;
using System.IO;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// Keeps the files of the customer's archive: its FileCopyStrategy copies the files of an archived input into the
    /// archive's assets folder (path "archive-assets" of the system base).
    /// </summary>
    public class ArchiveResourceManager
    {
        private static readonly ArchiveResourceManager mInstance = new ArchiveResourceManager();

        private ArchiveResourceManager()
        {
            FileCopyStrategy = new ArchiveFileCopyStrategy();
        }

        /// <summary>The one archive resource manager.</summary>
        public static ArchiveResourceManager Instance
        {
            get { return mInstance; }
        }

        /// <summary>How files are copied into the archive.</summary>
        public ArchiveFileCopyStrategy FileCopyStrategy { get; set; }
    }

    /// <summary>
    /// Copies an archived input's files into the archive's assets folder, under a new name made of the prefix the
    /// client gives and a fresh id, so copies of files with the same name do not meet.
    /// </summary>
    public class ArchiveFileCopyStrategy
    {
        /// <summary>The path key of the archive's assets folder.</summary>
        public const string ASSETS_PATH_KEY = "archive-assets";

        /// <summary>Copies <paramref name="originalFileName"/>; returns the copy's full name.</summary>
        public virtual string DoCopyOf(string originalFileName, string copiedFileNamePrefix)
        {
            string folder = PathAccessor.GetPath(ASSETS_PATH_KEY);
            Directory.CreateDirectory(folder);
            string copy = Path.Combine(folder, (copiedFileNamePrefix ?? string.Empty) + Guid.NewGuid().ToString("N") + Path.GetExtension(originalFileName));
            File.Copy(originalFileName, copy);
            return copy;
        }

        /// <summary>Copies <paramref name="originalFileName"/> and, when there is one, its associated file; returns the copy's full name.</summary>
        public virtual string DoCopyOf(string originalFileName, string copiedFileNamePrefix, string associatedFileName, out string copiedAssociatedFileName)
        {
            string copy = DoCopyOf(originalFileName, copiedFileNamePrefix);
            copiedAssociatedFileName = string.IsNullOrEmpty(associatedFileName) ? null : DoCopyOf(associatedFileName, copiedFileNamePrefix);
            return copy;
        }
    }
}
