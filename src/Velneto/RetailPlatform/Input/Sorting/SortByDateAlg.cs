using System;

namespace Velneto.RetailPlatform.Input.Sorting
{
    /// <summary>
    /// Sorts sources by the date their picture was taken (SourceInfoEnum.CREATION_DATETIME), oldest first.
    /// </summary>
    public class SortByDateAlg : SortAlgBase
    {
        public SortByDateAlg(string sortConfigSubKey) : base(sortConfigSubKey)
        {
        }

        protected override IComparable GetSortKey(ISource source)
        {
            DateTime created = DateTime.MinValue;
            if (source != null)
                source.GetDateTimeInfo(SourceInfoEnum.CREATION_DATETIME, ref created);
            return created;
        }
    }
}
