/*
 * Contract for an object that accepts a launch name through a write-only property.
 */
namespace Microsoft.ApplicationBlocks.UIProcess
{
	public interface ILaunchNameAssignable
	{
		string LaunchName
		{
			set;
		}
	}
}
