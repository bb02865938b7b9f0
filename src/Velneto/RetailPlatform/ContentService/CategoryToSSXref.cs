/*
 * Serializable WCF data contract that links a category to a starter, with a sort order and two
 * nullable enabled flags.
 */
using System.Runtime.Serialization;

namespace Velneto.RetailPlatform.ContentService
{
  [DataContract]
  public class CategoryToSSXref
  {
    [DataMember]
    public int CategoryId { get; set; }

    [DataMember]
    public int StarterId { get; set; }

    [DataMember]
    public int SortOrder { get; set; }

    /// <summary>
    /// Nullable, so a missing value stays distinguishable from false.
    /// </summary>
    [DataMember]
    public bool? IsEnabled { get; set; }

    [DataMember]
    public bool? IsEnabledAfterRolloff { get; set; }
  }
}
