/*
 * Contract with one method that processes a single string value.
 */
using Velneto.RetailPlatform.ContentAccessor;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// Interface specification.
	/// </summary>
	public interface IPostProcessRetailInfo
	{
	    void process(string value);
	}
}
