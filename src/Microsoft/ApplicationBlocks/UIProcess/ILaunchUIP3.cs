/*
 * Extends the launcher contracts with an optional override key for label text.
 */
namespace Microsoft.ApplicationBlocks.UIProcess
{
	public interface ILaunchUIP3 : ILaunchUIP2, ILaunchUIP
	{
		string LabelTextKeyOverride
		{
			get;
		}
	}
}
