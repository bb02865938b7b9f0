using Velneto.PM.Common.Session;

using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.PM.MIKEObjects {
	/// <summary>
	/// Summary description for IProductItemFactory.
	/// </summary>
	public interface IProductItemFactory {
		void Init( string data );	// Used to init the object if two-step construction is needed.
		IProductItem New( IInputSource inputSource, string productID, string productDest, string workflowName, ProductEdits productEdits, string[] editsToRemove, ISession session );
		IProductItem New( IInputSource inputSource, string productID, string productDest, string workflowName, ImageEdits imageEdits, string[] editsToRemove, ISession session );
	}
}
