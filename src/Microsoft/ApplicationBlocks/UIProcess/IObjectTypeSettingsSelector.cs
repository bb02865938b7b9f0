/*
 * Contract choosing ObjectTypeSettings for a view name and its Navigator.
 */
namespace Microsoft.ApplicationBlocks.UIProcess
{
	public interface  IObjectTypeSettingsSelector
	{
		ObjectTypeSettings SelectObjectTypeSettings(string view, Navigator navigator);
	}
}
