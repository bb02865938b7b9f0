using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// Interface that can be used by classes that would like to do something to restored state.
	/// </summary>
	public interface INeedToBeUpdatedForRestoredSession
	{
		void UpdateForRestoredSession( State state );
	}
}
