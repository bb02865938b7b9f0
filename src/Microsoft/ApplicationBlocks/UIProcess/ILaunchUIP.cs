/*
 * Contracts for launchers that report whether they can launch and then launch; ILaunchUIP2 also
 * accepts ViewSettings.
 */
namespace Microsoft.ApplicationBlocks.UIProcess
{
	public interface ILaunchUIP
	{
		void LaunchUIP();
		bool CanLaunchUIP();
	}

	public interface ILaunchUIP2 : ILaunchUIP
	{
		ViewSettings ViewSettings
		{
			set;
		}
	}
}
