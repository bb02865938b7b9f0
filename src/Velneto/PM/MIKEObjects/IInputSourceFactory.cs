using Velneto.RetailPlatform.Input;
using Velneto.PM.Common.Session;

namespace Velneto.PM.MIKEObjects
{
	/// <summary>
	/// interface IInputSourceFactory defines the object creation mechanism for a MIKE InputSource object
	/// </summary>
	public interface IInputSourceFactory
    {
		void Init(string data);
		IInputSource New(ISource Source, string WorkflowName, string CollectionName, bool AllowReuse, ISession Session);
    }
}
