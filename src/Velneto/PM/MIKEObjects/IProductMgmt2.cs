/*
 * Extends IProductMgmt with CreateProduct overloads. Some add a service level, optionally with an
 * IContentInfo or an IContent. Another adds a product ID config lookup suffix, the same extra
 * argument as the factory's second New overload.
 */
using Velneto.PM.Common.Session;

using Velneto.RetailPlatform.ContentServiceClient;

using Velneto.RetailPlatform.ContentAccessor;

namespace Velneto.PM.MIKEObjects {
	/// <summary>
	/// Summary description for IProductMgmt2.
	/// </summary>
	public interface IProductMgmt2 : IProductMgmt {
		IProductInstance		CreateProduct( string productID, string destination, string mediaType, string workflowName, int serviceLevel );
		IProductInstance		CreateProduct( string productID, string destination, string mediaType, string workflowName, int serviceLevel, IContentInfo contentInfoObj );
		IProductInstance		CreateProduct( string productID, string destination, string mediaType, string workflowName, int serviceLevel, IContent contentObj );
		IProductInstance		CreateProduct( string productID, string productIDConfigLookupSuffix, string destination, string mediaType, string workflowName );
	}
}
