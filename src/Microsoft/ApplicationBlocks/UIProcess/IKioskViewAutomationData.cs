/*
 * Contract for caching and clearing view automation data as parallel key and value arrays, plus a
 * busy flag.
 */
namespace Microsoft.ApplicationBlocks.UIProcess
{
	public interface IKioskViewAutomationData
	{
		void CacheViewAutomationData(string identifier, object[] keys, object[] values);
		void ClearViewAutomationData();
		bool ViewBusy
		{
			get;
			set;
		}
	}
}
