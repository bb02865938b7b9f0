using Velneto.RetailPlatform.CommonDefs;
using System.Collections.Generic;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// This interface defines a serice level information that will be associated with a complete order for cribbed case
    /// </summary>
    public interface IServiceLevelInfo
    {
        /// <summary>
        /// Property defining the service level tag map for the service level
        /// </summary>
        KeyValuePair<int, string> ServiceLevelTagMap { get; }
    }
}
