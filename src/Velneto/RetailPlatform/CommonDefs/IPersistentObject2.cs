using System.Collections.Generic;

namespace Velneto.RetailPlatform.CommonDefs
{
	/// <summary>
	/// A persistent object that depends on other stored objects (by record id).
	/// </summary>
	public interface IPersistentObject2
	{
		bool DepedenciesCanChange { get; }
		List<string> Dependencies { get; }
		/// <summary>The object is discarded (it will not be saved again); store may be null.</summary>
		void OnDiscarded(IObjectStore store);
	}
}
