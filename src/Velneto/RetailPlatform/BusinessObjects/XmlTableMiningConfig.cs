using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.BusinessObjects
{
	// Data type for BO name source attribute's value.  Table
	// BOs can get their name from a fixed name or from the
	// value of one of the fields.
	public enum BONameSourceType { FIXED_NAME, NAME_IN_FIELD }

	// Container for BO name source attribute's value.
	public struct BONameSource
	{
		public BONameSourceType m_sourceType;
		public string m_source;
	}
}
