// ++++++++++++
// NOTICE: These identifiers need to stay in sync with the RBC server.
// ++++++++++++

namespace Velneto.PM.AppObjects
{
  public enum RBC_LookupType
  {
    RBC_LookupType_ByVendor = 0,
    RBC_LookupType_ByDesignor = 1
  }
}
