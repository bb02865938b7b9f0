using System;

using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;

using Velneto.PM.Common.Session;

namespace Velneto.PM.MIKEObjects {
	/// <summary>
	/// Summary description for IProductItem.
	/// </summary>
	public interface IProductItem {
		ProductItemIdentifier	Identifier { get; }
		ISession				Session { get; }

		void					AddProductRef( ProductInstanceIdentifier instanceID );
		void					RemoveProductRef( ProductInstanceIdentifier instanceID );
		int						NumberOfProductRefs( string productID );
		IProductInstance[]		ProductRefs { get; }

		string					WorkflowName { get; }
		long					Timestamp { get; }
		long					LastAppliedEditTimestamp { get; }

		InputSourceIdentifier	InputSourceID { get; }
		IInputSource			InputSource { get; }
		string					ProductID { get; set; }
		string					ProductDestination { get; set; }
		bool					ProductResolutionOK { get; }
		bool					ItemIsValidForOutput { get; set; }
		IProductItem			CreateNewItem( string productID, string productDest, string workflowName, string[] clientSpecifiedEditsToRemove = null );
		IProductItem			CreateNewItemWithImageEdits( string productID, string productDest, string workflowName, string[] clientSpecifiedEditsToRemove );
		IImageDataSupplier		ItemDataSupplier { get; }
		IImageDataSupplier		GetItemDataSupplier( int imageHoleIndex);
		IRenderable				RenderProductItem();
		IRenderable				RenderProductImage();
		void					SetDefaultCrop( int imageHoleIndex, bool bAllowPrintFullImage );
		void					SetDefaultCrop(int imageHoleIndex);
		System.Collections.Hashtable	ClientData{ get; }
		void CreateProductEdits();
	}

	/// <summary>
	/// This interface is for 'Audio/Video/Slideshow/Composite' Input sources
	/// (UIUtils.CanInputSourceBeSlide == "YES"). These input sources are single
	/// input sources and their behaviors are different from non-"Audio/Video/Slideshow" inputsources but they are
	/// still one-to-one mapping between IProductItem and IInputSource.
	/// </summary>
	public interface IProductItem2 : IProductItem {
		bool HasItemDataSupplier { get; }
		IImageDataSupplier ItemDataSupplierNoForceDefaultCrop { get; }
	}

	/// <summary>
	/// This interface is for 'Image-able' Input sources.
	/// (UIUtils.CanInputSourceBeSlide == "NO").
	/// </summary>
	public interface IProductItem3 : IProductItem2, IProductItem {
		
		/// <summary>
		/// This returns the IProductCompundInput interface that could then
		/// be used to fetch compound inputs. This is the birdge between
		/// current Single-Image Inputs and Multi-Image Inputs.
		/// </summary>
		IProductCompoundInput AsIProductCompoundInput {
			get;
		}
	}
}
