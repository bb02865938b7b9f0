/*
 * Contract for an object that accepts a user mode name through a write-only property.
 */
namespace Microsoft.ApplicationBlocks.UIProcess
{
	public interface IUserModeNameAssignable
	{
		string UserModeName
		{
			set;
		}
	}
}
