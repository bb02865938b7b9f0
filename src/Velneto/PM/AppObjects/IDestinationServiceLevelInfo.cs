using Velneto.RetailPlatform.CommonDefs;
using System.Collections.Generic;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// This interface defines a destination service level information type that will be associated with a complete order for cribbed case
    /// </summary>
    public interface IDestinationServiceLevelInfo
    {
        /// <summary>
        /// Property defining the available destinations
        /// </summary>
        string[] AvailableDestinations { get; }

        /// <summary>
        /// Property defining a dictionary of service levels avaialable for the destinations
        /// </summary>
        IDictionary<string, List<IServiceLevelInfo>> ServiceLevelsForDestinations { get; }
    }
}
