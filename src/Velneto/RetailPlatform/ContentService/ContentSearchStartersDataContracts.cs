/*
 * WCF data contract that links a submitter, identified by a string, to a category with a sort
 * order and an enabled flag.
 */
using System.Runtime.Serialization;

namespace Velneto.RetailPlatform.ContentService
{
  [DataContract]
  public class SubmitterToCategoryXRef
  {
    [DataMember]
    public string SubmitterId { get; set; }

    [DataMember]
    public int CategoryId { get; set; }

    [DataMember]
    public int SortOrder { get; set; }

    /// <summary>
    /// Unlike the flags on CategoryToSSXref, this one is not nullable, so it is always true or
    /// false.
    /// </summary>
    [DataMember]
    public bool IsEnabled { get; set; }
  }
}
