/*
 * Event arguments that pair a search status with its search data; both stay settable after
 * construction, so handlers can replace either.
 */
using System;

namespace Velneto.RetailPlatform.NetworkingEquipment
{
    /// <summary>
    /// 类名：SearchStatusArgs
    /// 功能：搜索结果信息
    /// </summary>
    public class SearchStatusArgs : EventArgs
    {
        /// <summary>
        /// Stores both arguments exactly as passed, with no null check.
        /// </summary>
        public SearchStatusArgs(SearchStatus status, SearchData data)
        {
            Status = status;
            Data = data;
        }

        public SearchStatus Status { get; set; }

        public SearchData Data { get; set; }
    }
}
