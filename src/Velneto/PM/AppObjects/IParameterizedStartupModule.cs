using System.Collections;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// Interface for startup modules that require parameters.
	/// </summary>
	public interface IParameterizedStartupModule : IStartupModule
	{
		Hashtable StartupParameters { set; }
	}
}
