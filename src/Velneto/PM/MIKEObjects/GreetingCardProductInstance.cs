namespace Velneto.PM.MIKEObjects
{
	using System;
	using System.Collections;
	using System.Linq;
	using Velneto.RetailPlatform.Config;
	using Velneto.RetailPlatform.Logging;
	using Velneto.RetailPlatform.ContentService.ServiceRef;
	using Velneto.RetailPlatform.ContentAccessor;
	using Velneto.RetailPlatform.ContentServiceClient;
	using Velneto.RetailPlatform.GreetingCard;
	using Velneto.RetailPlatform.ShoppingCart;
	using Velneto.RetailPlatform.Device;
	using Velneto.RetailPlatform.Input;
	using Velneto.RetailPlatform.ShoppingCart.Conversion;
	using Velneto.RetailPlatform.Imaging.ImageObjects;
	using Velneto.RetailPlatform.RalteVan;
	using Velneto.RetailPlatform.SpecialtyProduct.Common;
	using Velneto.PM.ShoppingCart;
	using Velneto.PM.Common.Session;

	[Serializable]
	public class GreetingCardProductInstance : ProductInstance, IGreetingCardProductInstance
	{
		private GreetingCard _gc = null;
		protected int? _multiPageGroupNumber = null;

		public GreetingCardProductInstance( string productID, string destination, string mediaType, string workflowName, ISession Session, ProductInstanceIdentifier productInstanceID, string productInstanceConfigDataPath, IContentInfo cardContentInfo )
			: base( productID, destination, mediaType, workflowName, Session, productInstanceID, productInstanceConfigDataPath )
		{
			var cardInfo = cardContentInfo as ICardContent;

			// Built our specialty product object appropriately
			string cardClassType = Cfg.GetString( productInstanceConfigDataPath, "Specialty Product Info Type" );
			if (!string.IsNullOrEmpty(cardClassType))
			{
				// Try to create the type of object listed in the configuration data.  Note
				// that if the type object listed does not exist or contain all the required
				// members this will fail, and the default greeting card type will be allocted
				try
				{
					string language = ContentAccessorHelpers.Convert(((IContentInfo)cardInfo).Language).ToString();
					object[] constructorParams = new object[] { cardInfo, productID, language, destination };
					System.Type objType = System.Type.GetType( cardClassType );
					_gc = (GreetingCard)System.Activator.CreateInstance( objType, constructorParams );
				}
				catch( Exception ex )
				{
					EventLogger.LogErr( "GreetingCardProductInstance:ctor - exception creating GreetingCard object using type data (" + cardClassType + "), exception = " + ex.ToString() );
					_gc = new GreetingCard( cardInfo, productID, ((IContentInfo)cardInfo).Language, destination );
				}
			}
			else
				_gc = new GreetingCard( cardInfo, productID, ((IContentInfo)cardInfo).Language, destination );

			if( _gc != null && _gc.ResourceType == null )
				_gc.ResourceType = "GreetingCards";

			// If was multipage, we need to record the multipage group number
			if( _gc.NumberOfParts > 1 )
			{
				IShoppingCart2 iasc = (IShoppingCart2)_session.GetBusinessObject( "shopping-cart" );
				_multiPageGroupNumber = iasc.NextMultiPageGroupNumber;
				_gc.MultiPageGroupNumber = _multiPageGroupNumber.Value;
			}

			// Record the creator ID on the greeting card object we just created
			_gc.SetAttribute( "creatorid", workflowName );
		}

		public GreetingCard GreetingCard { get { return( _gc ); } }

		#region IGreetingCardProductInstance Members
		public string CreativeContentCategory
		{
			get
			{
				if ( _gc != null )
					return _gc.CreativeContentCategory;
				else
					return "";
			}
			set
			{
				_gc.CreativeContentCategory = value;
			}
		}
		public bool CreateGreetingCardFromElviro( IRalteVan doc, string file )
		{
			throw new NotImplementedException( "CreateGreetingCardFromElviro = no implementation exists!" );
		}
		#endregion

		public override void Dispose()
		{
			if( _disposed ) return;
			base.Dispose();
			try
			{
				if (_gc != null && _gc is IDisposable)
				{
					_gc.Dispose();
				}
			}
			catch( Exception ex )
			{
				EventLogger.LogErr( "GreetingCardProductInstance:Dispose - Execption releasing the GreetingCard object, exception = " + ex );
			}
			_disposed = true;
		}

		#region override member functions
		protected override void ConnectItemsToProduct( IProductItem[] items )
		{
			// Nothing to do here for GreetingCard
		}

		protected override void ConnectItemToProduct( IProductInfo product, IProductItem item, int inputIndex )
		{
			// Nothing to do here for GreetingCard
		}

		protected override IProductInfo CreateProductInfo( string productID, string productDestination, int productQuantity, IModifierCollection modifiers )
		{
			throw new NotImplementedException( "GreetingCardProductInstance does not work with ProductInfo objects" );
		}

		/// <summary>
		/// This method gives the object that implements the ICheckpointObjectSupport interface a chance to
		/// check it's validity and restore any data members that were not persisted.  An example of this being
		/// needed would be the non-persisted data members of a node that was cached - the data members were not
		/// persisted because they could be retrieved from the node's cache GUID.
		/// </summary>
		/// <param name="session">ISession object that provides access to the session</param>
		public override void CheckpointRestoreSanityCheck( ISession session )
		{
			base.CheckpointRestoreSanityCheck( session );
		}

		/// <summary>
		/// This method, used internally by the framework, allows a product object to be created with a product
		/// ID and a destination.  The source input ID is used to set the input parameters for the product items
		/// that are allocated when creatng the new instance.  This method is used when cloning a specific
		/// product instance.  The implementer should access the config data for the product created to
		/// determine the product item and configure the product as required.
		/// </summary>
		/// <param name="productID">the product id</param>
		/// <param name="destination">the specific destination</param>
		/// <param name="mediaType">media type id; can be null and will be set later</param>
		/// <param name="workflowName">workflow name; can be null and will be set later</param>
		/// <returns>IProductInstance object - this object should only contain one IProductItem</returns>
		public override IProductInstance CreateNewInstance( string productID, string destination, string mediaType, string workflowName )
		{
			throw new NotImplementedException( "GreetingCardProductInstance not enough data provided in this CreateNewInstance call that allows a greeting card object to be created" );
		}

		/// <summary>
		/// This method, used internally by the framework, allows a product object to be created with a product
		/// ID and a destination.  The source input ID is used to set the input parameters for the product items
		/// that are allocated when creatng the new instance.  This method is used when cloning a specific
		/// product instance.  The implementer should access the config data for the product created to
		/// determine the product item and configure the product as required.
		/// </summary>
		/// <param name="productID">the product id</param>
		/// <param name="destination">the specific destination</param>
		/// <param name="mediaType">media type id; can be null and will be set later</param>
		/// <param name="workflowName">workflow name; can be null and will be set later</param>
		/// <returns>IProductInstance object - this object should only contain one IProductItem</returns>
		public override IProductInstance CreateNewInstance( string productID, string destination, string mediaType, string workflowName, int serviceLevel )
		{
			throw new NotImplementedException( "GreetingCardProductInstance not enough data provided in this CreateNewInstance call that allows a greeting card object to be created" );
		}

		protected override IProductInfo CreateProductInfo( string productID, string productDestination, int productQuantity, IModifierCollection modifiers, string baseProductID )
		{
			throw new NotImplementedException( "GreetingCardProductInstance does not work with ProductInfo objects" );
		}

		protected override LoggingHelper EventLogger
		{
			get
			{
				if( _eventLogger == null )
					_eventLogger = new LoggingHelper( "GreetingCardProductInstance" );

				return( _eventLogger );
			}
		}

		protected override void AddAdditionalFilesForProduct( ArrayList inputFilesForProduct)
		{
			AddFilesForSpecialtyProduct( inputFilesForProduct, _gc );
			base.AddAdditionalFilesForProduct(inputFilesForProduct);
		}

		public override object GetAttribute( string attrName )
		{
			return( _gc.GetAttribute( attrName ) );
		}

		public override void SetAttribute( string attrName, object attrValue )
		{
			_gc.SetAttribute( attrName, attrValue );
		}
		public override string[] BackPrintLines
		{
			get
			{
				return( new string[0] );
			}

			set
			{
			}
		}

		public override int MaxItems
		{
			get
			{
				int numItems = 0;
				for( int i = 0; i < _gc.NumberOfParts; i++ )
					numItems += _gc.GetFace( i ).MaxNumPredefinedHoles( LayoutInputType.Unspecific ) + ((IHaveSafeRegions)_gc.GetFace( i )).MaxNumSafeRegionInputs;
				return( numItems );
			}
		}

		protected override void MoveProductIntoCart()
		{
			if( !AllowProductInShoppingCart )
				return;
			
			// Release the cart back to Digital Blue and add a Greeting Card
			// The object is added to the end of the cart unless we are part of a product service level group
			try
			{
				IShoppingCart3 iasc3 = (IShoppingCart3)_session.GetBusinessObject( "shopping-cart" );
				int cartIdx = -1;
				if( _orderSequenceMgr != null )
					cartIdx = _orderSequenceMgr.CartIndexForInstance( this );

				if( cartIdx < 0 )
					iasc3.AddItem( (IShoppingCartItem)_gc );
				else
					iasc3.InsertItemBefore( cartIdx, (IShoppingCartItem)_gc );
			}
			catch( Exception ex )
			{
				EventLogger.LogErr( "GreetingCardProductInstance:AddProductToCart - exception accessing the shopping cart session object to add the greeting card item, exception = " + ex.ToString() );
			}

			// We will be starting the copying of the input source data here for the GreetingCard
			for( int i = 0; i < _productItemIDs.Count; i++ )
			{
				if( _productItemIDs[ i ] != null )
					InitiateCopyOfInputSourceFile( (ProductItemIdentifier)_productItemIDs[ i ] );
			}
		}

		protected override IProductInfo ProductInfo { get { return( null ); } }

		public override IModifierCollection Modifiers
		{ 
			get 
			{ 
				return( _gc.Modifiers ); 
			}
		}

		public override int Quantity 
		{ 
			get 
			{
				return( base.Quantity ); 
			}

			set 
			{
				base.Quantity = value;
			} 
		}

		protected override void RemoveInputsFromProductInfo()
		{
			// Nothing to do for a product info object here since no support needs to be provided for inputs
		}

		public override IProductItem[] RemoveInputsInErrorFromProduct()
		{
			return( base.RemoveInputsInErrorFromProduct() );
		}

		public override IRenderable RenderProduct()
		{
			// Just return the first face in the card as a renderable object
			if( _gc.NumberOfParts > 0 )
				return( _gc.GetFace( 0 ) );
			else
				return( null );
		}
		
		protected override void SetNumberOfCopiesOnProduct()
		{
			_gc.NumberOfCopies = Quantity;
		}

		protected override void TakeProductOutOfCart()
		{
			try
			{
				IShoppingCart3 iasc3 = (IShoppingCart3)_session.GetBusinessObject( "shopping-cart" );
				int idx = iasc3.FindItem( (IShoppingCartItem)_gc );
				if( idx >= 0 )
					iasc3.RemoveItem( (IShoppingCartItem)_gc );
				else if( AllowProductInShoppingCart )
					EventLogger.LogErr( "GreetingCardProductInstance:RemoveProductFromCart - product not found in the shopping cart session object" );
			}
			catch( Exception ex )
			{
				EventLogger.LogErr( "GreetingCardProductInstance:RemoveProductFromCart - exception accessing the shopping cart session object to remove a product, exception = " + ex.ToString() );
			}
		}

		protected override void PerformResolutionAudit()
		{
			ResolutionWarningAuditStatus = ResolutionWarningAuditStatus.Passed;	// Currently this audit is not perfromed for greeting cards
		}

		/// <summary>
		/// Property accessors for some members of the specialty product underlying this instance.
		/// The member name must be identical to the member name in the underlying specialty product
		/// object, otherwise this will not work.  The functions need not be overridden since the
		/// base cass uses refletion to make these calls.
		/// </summary>
		public override string ProductDestination
		{
			get
			{
				string destTag = null;
				if (_gc != null)
					destTag = _gc.ProductDestinationTag;
				return( destTag ); 
			}
			set
			{
				if (_gc != null)
					_gc.ProductDestinationTag = value;
			}
		}
		#endregion

		#region support for IConvertObject on specialty products
		public override ConversionErrorType LastErrorForProduct
		{
			get
			{
				ConversionErrorType cet = ConversionErrorType.Success;

				IConvertObject ico = _gc as IConvertObject;
				if (ico != null)
					cet = ico.LastConversionError;
				else
				{
					EventLogger.LogErr("ProductInstance:LastErrorForProduct - the GreetingCard object does not support the IConvertObject interface");
					cet = ConversionErrorType.Success;
				}

				return( cet );
			}
		}

		public override bool ErrorExistsForProduct
		{
			get
			{
				return( ProductErrorAudit() );
			}
		}

		protected bool ProductErrorAudit()
		{
			bool hasError = false;
			IConvertObject ico = _gc as IConvertObject;
			if (ico != null)
			{
				ConversionErrorType cet = ico.LastConversionError;
				switch ( cet )
				{
					case ConversionErrorType.BadObjectPassed:
					case ConversionErrorType.Unrecoverable:
					case ConversionErrorType.ValidationFailed:
						hasError = true;
						break;
					default:
						hasError = false;
						break;
				}
			}
			else
			{
				EventLogger.LogErr("ProductInstance:ProductErrorAudit - IProductInfo object provided does not support the IConvertObject interface");
				hasError = true;
			}

			return hasError;
		}

		public override void RemoveProductFromOrder()
		{
			this.Quantity = 0;
			IConvertObject ico = _gc as IConvertObject;
			if (ico != null)
				ico.RemoveObjectFromOrder();
			else
				EventLogger.LogErr("ProductInstance:RemoveProductFromOrder - the GreetingCard object does not support the IConvertObject interface");
		}
		#endregion

		protected override IProductItem[] BuildProductItemsList()
		{
			IProductItem[] prodItems = new IProductItem[_productItemIDs.Count];
			for( int i = 0; i < _productItemIDs.Count; i++ )
			{
				if( _productItemIDs[ i ] != null )
				{
					prodItems[ i ] = GetProductItemFromID( (ProductItemIdentifier)_productItemIDs[ i ] );

					if( prodItems[ i ] != null )
					{
						prodItems[ i ].ProductID = _gc.ProductTag;
						prodItems[ i ].ProductDestination = _gc.ProductDestinationTag;
					}
					else
						EventLogger.LogErr( "BuildProductItemsList - product item ID could not be converted to an object" );
				}
				else
					prodItems[ i ] = null;	// Not needed if element not initialized in prodItems array, but let's be careful
			}

			return( prodItems );
		}

		protected virtual void AddFilesForSpecialtyProduct( ArrayList inputFilesForProduct, ISpecialtyProduct specialtyProduct )
		{
			string[] filesNeeded = specialtyProduct.DoNotDeleteList;
			foreach (string file in filesNeeded)
			{
				if (!inputFilesForProduct.Contains(file))
					inputFilesForProduct.Add(file);
			}
		}

		private Language ConvertToLanguageEnum(string language)
		{
			return (Language)Enum.Parse(typeof(Language), language, true);
		}

		public void ClearAllImageHoles()
		{
			for (int i = 0; i < _gc.NumberOfParts; i++)
			{
				IGreetingCardFace face = _gc.GetFace(i);
				foreach (IProductInputHole hole in face.Holes.ToArray())
				{
					if (hole.IsForAnImage && hole.Input != null)
						_gc.RemoveFromPart(hole.Input, true, i);
				}
			}
			foreach (IProductItem item in GetProductItems())
			{
				if (item != null)
					RemoveProductItem(item);
			}
		}

		public void PopulateAllImageHoles(IInputSource source)
		{
			MIKE mike = _session.GetBusinessObject("mike") as MIKE;
			if (source == null || mike == null)
				return;
			for (int i = 0; i < _gc.NumberOfParts; i++)
			{
				IGreetingCardFace face = _gc.GetFace(i);
				for (int j = 0; j < face.Holes.Count; j++)
				{
					if (!face.Holes[j].IsForAnImage || face.Holes[j].Input != null)
						continue;
					IProductItem item = mike.CreateItem(null, source, ProductID, ProductDestination, WorkflowName);
					IProductItem3 item3 = item as IProductItem3;
					if (item3 == null)
						continue;
					face.AddInput(item3.AsIProductCompoundInput, j);
					AddProductItem(item);
				}
			}
		}

		internal ISpecialtyProduct SpecialtyProduct
		{
			get
			{
				return _gc;
			}
		}

	}
}
