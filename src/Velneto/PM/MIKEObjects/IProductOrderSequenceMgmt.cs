using Velneto.PM.Common.Session;

namespace Velneto.PM.MIKEObjects {
	/// <summary>
	/// Summary description for IProductOrderSequenceMgmt.
	/// </summary>
	public interface IProductOrderSequenceMgmt {
		bool	KeepCartInSequence { get; set; }
		int		CartIndexForInstance( IProductInstance instanceAddingProduct );
	}

}
