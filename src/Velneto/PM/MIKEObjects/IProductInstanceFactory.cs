using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.ContentServiceClient;

namespace Velneto.PM.MIKEObjects {
	/// <summary>
	/// Summary description for IProductInstanceFactory.
	/// </summary>
	public interface IProductInstanceFactory {
		void Init( string data );	// Used to init the object if two-step construction is needed.
		IProductInstance New( string productID, string productDest, string mediaType, string workflowName, ISession Session, IContentInfo contentInfo );
		IProductInstance New( string productID, string productIDConfigLookupSuffix, string productDest, string mediaType, string workflowName, ISession Session, IContentInfo contentInfo );
	}
}
