namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	/// <summary>
	/// IOrderExportDiagnostics - defines interfaces used by this certfication and compliance tool.
	/// </summary>
	public interface IOrderExportDiagnostics
	{
		void TestConnection();
	}
}
