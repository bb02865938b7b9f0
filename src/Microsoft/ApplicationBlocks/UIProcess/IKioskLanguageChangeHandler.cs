/*
 * Contract for a component notified when the kiosk language changes.
 */
namespace Microsoft.ApplicationBlocks.UIProcess
{
	public interface IKioskLanguageChangeHandler
	{
		void LanguageChanged();
	}
}
