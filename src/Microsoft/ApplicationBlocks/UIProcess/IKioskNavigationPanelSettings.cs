/*
 * Contract giving visibility flags and text and button keys for the Previous and Start Over
 * navigation controls.
 */
namespace Microsoft.ApplicationBlocks.UIProcess
{
	public interface IKioskNavigationPanelSettings
	{
		bool PreviousVisible { get; }
		bool StartOverVisible { get; }
		string PreviousTextKey { get; }
		string StartOverTextKey { get; }
		string PreviousBtnKey { get; }
		string StartOverBtnKey { get; }

	}
}
