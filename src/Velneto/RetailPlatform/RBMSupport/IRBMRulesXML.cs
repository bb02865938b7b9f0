namespace Velneto.RetailPlatform.RBMSupport
{
	/// <summary>
	/// The configured content schedule rules object (RBM\configuredContentScheduleXML "Type"),
	/// created by RBMHelper.GetConfiguredContentInterface.
	/// </summary>
	public interface IRBMRulesXML
	{
	}
}
