/*
 * Declares the contract for a product in a cart or order: its product items, reached by index or
 * as an array, its quantity and destination, its resolution-audit state, rendering, order
 * preparation, per-input conversion errors, creative content and loose attributes, plus the enum
 * that tracks whether a resolution warning has been audited.
 */
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

using Velneto.PM.Common.Session;

namespace Velneto.PM.MIKEObjects {
	public enum ResolutionWarningAuditStatus {
		/// <summary>
		/// With no explicit values, NeedsAudit is 0, Failed 1 and Passed 2, so a default or
		/// never-set status reads as NeedsAudit.
		/// </summary>
		NeedsAudit, Failed, Passed,
		/// <summary>
		/// These aliases share NeedsAudit's value, so no comparison can tell them apart, and a
		/// switch cannot list both as separate cases.
		/// </summary>
		NotYetAudited = NeedsAudit,
		AuditNotShown = NeedsAudit   // 068 FormPhotoGiftCompositionController: audit again before the warning is shown
	}

	public interface IProductInstance {

		// Properties
		string					ProductID { get; }
		string					ProductDestination { get; set; }
		string					ProductMediaType { get; set; }
		int						Quantity { get; set; }
		int						NumberOfItemsInProduct { get; }
		int						MaxItems { get; }
		ResolutionWarningAuditStatus ResolutionWarningAuditStatus { get; set; }
		bool					ProductResolutionOK { get; }
		bool					ValidOutputProduct { get; set; }
		bool					AllowProductInShoppingCart { get; set; }
		string					SequenceNumber { get; set; }

		// Methods
		void					AddProductItem( IProductItem item );
		void					RemoveProductItem( IProductItem item );
		IProductItem[]			GetProductItems();
		IProductItem[]			GetProductItems(bool preserveNullEntries);
		/// <summary>
		/// Reads or replaces the item at a position, next to the array returned by GetProductItems.
		/// </summary>
		IProductItem			this[int index] { get; set; }

		string					WorkflowName { get; }
		long					Timestamp { get; }
		ProductInstanceIdentifier	Identifier { get; }
		ISession				Session { get; }
		IProductInstance		CreateNewInstance( string productID, string destination, string mediaType, string workflowName, int serviceLevel );
		IProductInstance		CreateNewInstance( string productID, string destination, string mediaType, string workflowName );
		IRenderable				RenderProduct();
		bool					KeepImageRightSideUp { get; set; }
		IImageEditHelper		TextEditHelper { get; set; }

		void					PrepareForOrderCreation();
		int						IndexOfProductInCart { get; }
		IProductOrderSequenceMgmt ProductOrderSequenceManager { get; set; }
		string[]				InputFilesUsedInProduct();
		bool					ErrorExistsForProduct { get; }
		ConversionErrorType		LastErrorForProduct { get; }
		ConversionErrorType		GetLastConversionErrorForInput( int index );
		void					RemoveProductFromOrder();
		IProductItem[]			RemoveInputsInErrorFromProduct();
		decimal					PriceOverride { get; set; }
		string					CreativeIdentifier { get; set; }
		IModifierCollection		Modifiers { get; }

		/// <summary>
		/// Values are stored as object, so whatever GetAttribute returns must be cast back to the
		/// type that was set.
		/// </summary>
		void					SetAttribute( string attrName, object attrValue);
		object					GetAttribute( string attrName);

		string[]				BackPrintLines { get; set; }
		/// <summary>
		/// This Hashtable is non-generic, so both keys and values come back as object.
		/// </summary>
		System.Collections.Hashtable	ClientData{ get; }
		string					BaseProductID { get; set; }

		void					SetSpecFileName(string filename, bool refcountit);

		bool					AddCreativeContent(CreativeContent newCreativeContent);
		bool					RemoveCreativeContent(CreativeContent newCreativeContent);
		CreativeContent[]		GetCreativeContentItems();

		void					InsertProductItem( IProductItem item, int inputIndex );


	}
}
