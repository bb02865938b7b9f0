using System.Collections.Specialized;

namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// A grouping or sorting algorithm of a file capture device, configured under GroupSortAlgPrivate (implemented by GroupSortAlgBase).
    /// </summary>
    public interface IGroupSortAlg
    {
        /// <summary>The algorithm's name: its configuration key.</summary>
        string Name { get; }

        /// <summary>Where the algorithm stands among the others (configured SortValue).</summary>
        int AlgSortValue { get; }

        /// <summary>The setup values of the algorithm (by default its configured Setup key).</summary>
        HybridDictionary SetupProperties { set; }
    }
}
