/*
 * Contract for a state store: Init with configuration parameters, then Save, Load and Remove State
 * keyed by task Guid.
 */
using System;
using System.Collections.Specialized;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	public interface IStatePersistence
	{ 
		void Init(NameValueCollection statePersistenceParameters);
		void Save(State state);
		State Load(Guid taskId);
		void Remove(Guid taskId);
	}
}
