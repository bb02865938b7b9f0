using System;
using System.IO;

namespace Velneto.RetailPlatform.Input.Sorting
{
    /// <summary>
    /// Sorts sources by their original file's folder, then by file name (case does not matter), so that the files
    /// of one folder stand together.
    /// </summary>
    public class SortByNameAlg : SortAlgBase
    {
        public SortByNameAlg(string sortConfigSubKey) : base(sortConfigSubKey)
        {
        }

        protected override IComparable GetSortKey(ISource source)
        {
            string name = source == null ? null : source.OriginalFileName;
            if (string.IsNullOrEmpty(name))
                return string.Empty;
            return (Path.GetDirectoryName(name) + "\u0001" + Path.GetFileName(name)).ToUpperInvariant();
        }
    }
}
