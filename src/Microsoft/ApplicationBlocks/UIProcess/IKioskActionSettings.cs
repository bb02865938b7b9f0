/*
 * Contract exposing an action's visibility and the keys for its text and graphic.
 */
namespace Microsoft.ApplicationBlocks.UIProcess
{
	public interface IKioskActionSettings
	{
		bool ActionVisible { get; }
		string ActionTextKey { get; }
		string ActionGraphicKey { get; }
	}
}
