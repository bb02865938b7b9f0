using Velneto.RetailPlatform.ExternalInterfaceAgent;

namespace Velneto.RetailPlatform.LifePics
{
	/// <summary>
	/// The LifePics agent's connection test: a session begun and ended with the configured location.
	/// </summary>
	public class LifePicsWebDiagnostics : LifePicsCommunicationMgr, IOrderExportDiagnostics
	{
		public void TestConnection()
		{
			BeginTheSession();
			EndSession();
		}
	}
}
