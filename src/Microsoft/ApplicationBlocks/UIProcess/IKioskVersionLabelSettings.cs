/*
 * Contract giving a single flag for whether the version label shows.
 */
namespace Microsoft.ApplicationBlocks.UIProcess
{
	public interface IKioskVersionLabelSettings
	{
		bool VersionLabelVisible { get; }
	}
}
