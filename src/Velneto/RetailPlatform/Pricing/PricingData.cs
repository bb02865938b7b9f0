using System;
using System.Collections;
using System.Collections.Specialized;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.RpCommonCode;
using Velneto.RetailPlatform.CriticalPathSolutions;
using System.Threading.Tasks;

namespace Velneto.RetailPlatform.Pricing
{
	/// <summary>
	/// Pricing data class.
	/// </summary>
	public sealed class PricingData : IPricingData
	{
		#region private static methods and attributes

		#region Base Singleton support methods

		private static PricingData theOneObject = new PricingData();

		#endregion // Base Singleton support methods

		#endregion // private static methods and attributes

		#region Attributes

		/// <summary>
		/// The logging object.
		/// </summary>
		private LoggingHelper m_Log;

		#region Properties

		/// <summary>
		/// Gets or sets the prices include tax flag.
		/// </summary>
		public bool PricesIncludeTax
		{
			get
			{
				return m_bPricesIncludeTax;
			}

			set
			{
				m_bPricesIncludeTax = value;
			}
		}

		/// <summary>
		/// Gets or sets the currency mode.
		/// </summary>
		public eCurrencyMode CurrencyMode
		{
			get
			{
				return m_CurrencyMode;
			}

			set
			{
				m_CurrencyMode = value;
			}
		}

		/// <summary>
		/// Gets or sets the number of Decimal Places.
		/// </summary>
		public int DecimalPlaces
		{
			get
			{
				return m_nDecimalPlaces;
			}

			set
			{
				m_nDecimalPlaces = value;
			}
		}

		/// <summary>
		/// Property denoting whether all items should be taxed.
		///		Set = true then there's no need to build up the taxable items array.
		/// </summary>
		public bool TaxEverything
		{
			get
			{
				return m_bTaxEverything;
			}

			set
			{
				m_bTaxEverything = value;
			}
		}
		#endregion // Properties

		#region Pricing BO methods and attributes

		private bool m_bPricesIncludeTax = false;
	
		private IBOFactory m_BOFactory = null;

		/// <summary>
		/// Collection of product infos
		/// </summary>
		private IRowCollection m_ProdInfoColl = null;

		private IRowCollection m_ChargeInfoColl = null;

		private IRowCollection m_ProdDestColl = null;

		private IRowCollection m_ChargeDestColl = null;

		/// <summary>
		/// Table of taxes
		/// </summary>
		private IRowCollection m_TaxColl = null;

		private IRowCollection m_TaxableColl = null;

		private IReadPriceableItemInfoColl m_PriceableItemInfoColl = null;

		private IRowCollection m_CategoryPriceableItemXRefColl = null;

		private IRowCollection m_CategoryColl = null;

		/// <summary>
		/// Array of tax items. Array consists of IRow objects
		/// </summary>
		private IRow[] m_TaxItems = null;

		/// <summary>
		/// Array of PricingCategory objects
		/// </summary>
		private PricingCategory[] m_PriceableItemsCategories = null;

		private ObjectMapper m_ModifersToTierMap = new ObjectMapper();

		private HybridDictionary m_VirtualCreativeToPriceGroupMap = new HybridDictionary(false);

		private HybridDictionary m_RepresentedToVirtualCreativeMap = new HybridDictionary(false);

		private eCurrencyMode m_CurrencyMode = eCurrencyMode.MOOLAH_CURRENCY_MODE;

		private int m_nDecimalPlaces = 2;

		private bool m_bTaxEverything = true;

		// Track whether Refresh is in progress.
		private bool m_RefreshInProgress;
		
		private object m_RefreshLock = new object();

		// I need a way to indicate to objects who are holding this object that I need to get
		// re-connected to db to refresh so those objects can very quickly check that and
		// set a flag for the next time they have occasion to use us.
		private bool m_RefreshIsNeeded;

		private bool m_RefreshOccurred;

		// Track wheter an IPT event happened.
		private int m_IPTReceivedCount;

		/// <summary>
		/// Interprocess trigger used to notify other processes when a refresh occurs
		/// </summary>
		private IInterProcessTrigger m_IPT;
		private IInterProcessTrigger IPT
		{
			get
			{
				// If we don't yet have IPT then create IPT object.
				if ( m_IPT == null )
				{
					m_IPT = new InterProcessTrigger( "PricingDataIPT" );

					// Tell IPT to ignore triggers that it sends (Stop() stops the IPT from listening and receiving
					// triggers from other processes, but the IPT on this process can still send triggers).
					m_IPT.IgnoreMyOwnTrigger = true;

					// And tell the IPT object to use our event handler when a trigger occurs.
					m_IPT.Start( new InterProcessTrigger.TriggerHandler( IPTHandler ) );
				}

				return m_IPT;
			}

			set
			{
				if ( m_IPT != null )
				{
					m_IPT.Stop();
				}
				m_IPT = value;
			}

		}

		#endregion // Pricing BO methods and attributes

		#endregion // Attributes
		#region Operations

		#region Base Constructors & Singleton methods

		/// <summary>
		/// Constructor.
		/// </summary>
		private PricingData()
		{
			try
			{
				//
				// Get logging object going.
				//
				m_Log = new LoggingHelper( "Pricing" );
				m_Log.Category =  EventCategory.PaymentProcessing;

				// Create our BOFactory object.
				m_BOFactory = new BOFactory();

				// Init our collections.
				InitCollectionsFmDB();

				// Just referencing it will start it listening to triggers.
				IInterProcessTrigger ipt = this.IPT;
			}
			catch ( Exception e )
			{
				// Log and rethrow.
				string sError = "PricingData class constructor failed to contruct due to an error being caught." +
					e.ToString();
				this.m_Log.LogErr( sError );
				throw new Exception( sError, e );
			}
		}
		public static PricingData GetSingleton()
		{
			return (theOneObject);
		}
	
		#endregion // Base Constructors & Singleton methods
		
		#region Base Refresh and trigger methods

		/// <summary>
		/// Outside objects should call this method when they get TriggerInfo.TYPE_DAILY_MKTG_TRIGGER_CURRENT
		/// and at regular periodic intervals.
		/// </summary>
		public void Refresh()
		{
			Refresh(true);
		}

		/// <summary>
		/// Outside objects should call this method 
		/// </summary>
		public void RefreshSmartly()
		{
			RefreshSmartly(true);
		}

		/// <summary>
		/// Outside objects should call this method when they get TriggerInfo.TYPE_DAILY_MKTG_TRIGGER_CURRENT
		/// and at regular periodic intervals.
		/// - Comparing to CommerceConnectProcess.cs for LocalPricing,
		/// method UpdatePricingData() is the new name for this method.
		/// </summary>
		/// <param name="refreshUPCs"></param>
		public void Refresh(bool refreshUPCs)
		{
			// Refresh ourselves.
			Refresh_Internal( refreshUPCs );

			// Fire off a IPT event to any other instances of this process.
			try
			{
				this.IPT.SendTrigger();
			}
			catch (Exception e)
			{
				string sError = "Refresh failed to send IPT trigger to other Pricing Data processes due to an error being caught...We'll just continue!  Error caught was:" + e.Message;
				m_Log.LogErr( sError );
			}
		}

		/// <summary>
		/// Refresh if refresh is needed.
		/// </summary>
		/// <param name="refreshUPCs"></param>
		public void RefreshSmartly(bool refreshUPCs)
		{
			if ( m_RefreshIsNeeded )
			{
				Refresh_Internal(refreshUPCs);
			}
		}

		private void Refresh_Internal(bool refreshUPCs)
		{
			// One a time, please.
			if ( m_RefreshInProgress )
			{
				return;
			}

			// Make sure we have exculsive access.
			lock ( m_RefreshLock )
			{
				m_RefreshInProgress = true;
				m_RefreshOccurred = true;

				//
				// Delete our collections.
				//
				try
				{
					// Delete our BO's.
					((IBusinessObj)m_ProdInfoColl).Dispose();
					((IBusinessObj)m_ChargeInfoColl).Dispose();
					((IBusinessObj)m_ProdDestColl).Dispose();
					((IBusinessObj)m_ChargeDestColl).Dispose();
					((IBusinessObj)m_TaxColl).Dispose();
					((IBusinessObj)m_TaxableColl).Dispose();
					((IBusinessObj)m_CategoryPriceableItemXRefColl).Dispose();
					((IBusinessObj)m_CategoryColl).Dispose();

					// Get rid of categories array.
					m_PriceableItemsCategories = null;

					// Reset maps.
					m_ModifersToTierMap = new ObjectMapper();
					m_VirtualCreativeToPriceGroupMap = new HybridDictionary(false);
					m_RepresentedToVirtualCreativeMap = new HybridDictionary(false);

					//
					// And recreate our collections from the db and our MM.
					//

					// Init our collections.
					InitCollectionsFmDB();

					// Store our pricing data into RPCS so RPCS can process purchases.
					if ( refreshUPCs )
					{
						SendUPCs();
					}

					// We just did a refresh, so we don't need another one.
					m_RefreshIsNeeded = false;
				}
				catch ( Exception e )
				{
					// Log and rethrow.
					string sError = "PricingData class failed to Refresh due to an error being caught." +
						e.ToString();
					this.m_Log.LogErr( sError );
					throw new Exception( sError, e );
				}
				finally
				{
					m_RefreshInProgress = false;
				}
			}
		}

		private void SendUPCs()
		{
			try
			{
				if ( !Velneto.RetailPlatform.Config.Cfg.GetBool( "PrivPayProcessing\\GeneralSettings\\", "UseLocalPricing", true ) && 
					ProcessHelper.IAmRunningInTheAppsMainProcess )
				{
					if ( !RetailerPOSCommands.GetSingleton().LoadUPCs() )
					{
						this.m_Log.LogErr( "SendUPCs: " + RetailerPOSCommands.GetSingleton().GetLastErrorDetail() );
					}
				}
			}
			catch ( Exception e )
			{
				string sError = "PricingData:SendUPCs caught an exception" + e.ToString();
				this.m_Log.LogErr( sError );
				//UPCs may be returned from Cache during network disconnect, so there is no need to throw an exception
			}
		}

		#endregion // Base Refresh and trigger methods

		#region Pricing BO methods and attributes

		/// <summary>
		/// Doubles single quotes so a value can be placed inside a quoted filter literal.
		/// </summary>
		/// <param name="sValue"></param>
		/// <returns></returns>
		private static string QuoteFilterValue(string sValue)
		{
			return ( sValue == null ? null : sValue.Replace( "'", "''" ) );
		}

		/// <summary>
		/// Sets up our collections of pricing data from the DB.
		/// </summary>
		private void InitCollectionsFmDB()
		{
			try
			{
				// Product info object.
				m_ProdInfoColl = (IRowCollection)m_BOFactory.GetBO( "ProductInfoCollection", true );
				m_ProdInfoColl.GetRows( true );

				// Charge info object.
				m_ChargeInfoColl = (IRowCollection)m_BOFactory.GetBO( "ChargeInfoCollection", true );
				m_ChargeInfoColl.GetRows( true );

				// Product destination object.
				m_ProdDestColl = (IRowCollection)m_BOFactory.GetBO( "ProductDestinationCollection", true );

				// Charge destination object.
				m_ChargeDestColl = (IRowCollection)m_BOFactory.GetBO( "ChargeDestinationCollection", true );

				// Init our priceable item info collection based no app configuration
				InitPriceableItemInfoColl();

				// Tax object.
				m_TaxColl = (IRowCollection)m_BOFactory.GetBO( "TaxCollection", true );

				// Taxable object.
				m_TaxableColl = (IRowCollection)m_BOFactory.GetBO( "TaxableCollection", true );

				// CatItemXRef object.
				m_CategoryPriceableItemXRefColl = (IRowCollection)m_BOFactory.GetBO( "CategoryPriceableItemXRefCollection", true );
				m_CategoryPriceableItemXRefColl.GetRows( true );

				// CategoryColl object.
				m_CategoryColl = (IRowCollection)m_BOFactory.GetBO( "CategoryCollection", true );
				m_CategoryColl.GetRows( true );

				// Populate a list of our taxes.
				m_TaxItems = m_TaxColl.FindRows( "PriceableItemId is NOT null", "SortValue" );

				//
				// Build our modifiers to tier map.
				//
				IRowCollection catItemXRefBO = (IRowCollection)m_BOFactory.GetBO( "CategoryItemXRefCollection", true );
				foreach ( IRow pricingTierRow in catItemXRefBO.GetRows( false, "CategoryName = 'PricingTier'" ) )
				{
					// Get our tier name from the names of our modifiers.
					string tierName = (string)pricingTierRow["ItemName"];

					// Get our modifiers from their tier name.
					IRow[] modifiers = catItemXRefBO.GetRows( false, "CategoryName ='" + QuoteFilterValue( tierName ) +"'" );
					if ( modifiers.Length == 0 )
					{
						continue;
					}

					// Get our modifiers into an array of their names.
					string[] modifierNames = new string[ modifiers.Length ];
					int i;
					for ( i = 0; i < modifiers.Length; i++ )
					{
						modifierNames[ i ] = (string)modifiers[ i ][ "itemname" ];
					}

					// Now add our tier and its true mapped modifiers.
					m_ModifersToTierMap.AddObject( tierName, modifierNames );
				}

				//
				// Build our creative priceable item Id to priceable item maps.
				//
				string[] tables =
					{
						"ProductInfo", 
						"VirtualToRepresentedProductXRef", 
						"ProductDestination"
					};
				string[] tableFields =
					{
						"ProductInfo.ProductIdentifier", 
						"ProductInfo.IsVirtual",
						"ProductInfo.ProductFamily",
						"VirtualToRepresentedProductXRef.RepresentedProductIdentifier",
						"ProductDestination.CreativePriceGroup"
					};
				string[] resultFields =
					{
						"VirtualProductIdentifier",
						"IsVirtual",
						"ProductFamily",
						"RepresentedProductIdentifier",
						"CreativePriceGroup"
					};
				string[] whereClauseFields =
					{
						"ProductInfo.productIdentifier = VirtualToRepresentedProductXRef.VirtualProductIdentifier",
						"VirtualToRepresentedProductXRef.VirtualProductIdentifier = ProductDestination.ProductId",
					};
				int nProductFamilyToGetPriceGroupsFor = 28;
				string sWhereClause = string.Format( "IsVirtual = 1 and ProductFamily = {0}", nProductFamilyToGetPriceGroupsFor );
				string sOrderBy = "ProductInfo.productIdentifier";

				IRowCollectionBase rows = m_BOFactory.BOJoin( JoinType.INNER, tables, 
					"Join", tableFields, resultFields, whereClauseFields, sWhereClause, sOrderBy );
				for ( int i = 0; i < rows.RowCount; i++ )
				{
					string sRepresentedProductId = (string)rows[ i ][ "RepresentedProductIdentifier" ];
						string sVirtualProductId = (string)rows[ i ][ "VirtualProductIdentifier" ];
						if ( sRepresentedProductId != null &&
							 !m_RepresentedToVirtualCreativeMap.Contains( sRepresentedProductId ) )
						{
							m_RepresentedToVirtualCreativeMap.Add( sRepresentedProductId, sVirtualProductId );
						}
					// We don't have to look at the product family.  That join and test does the filtering for us.
					if ( !m_VirtualCreativeToPriceGroupMap.Contains( sVirtualProductId ) )
					{
						string sCreativePriceGroup = (string)rows[ i ][ "CreativePriceGroup" ];
						if ( sCreativePriceGroup != null )
						{
							m_VirtualCreativeToPriceGroupMap.Add( sVirtualProductId, sCreativePriceGroup );
						}
					}
				}
				((IBusinessObj)rows).Dispose();
			}
			catch ( Exception e )
			{
				// Log and rethrow.
				string sError = "PricingData class failed to init collections fm DB due to an error being caught." +
					e.ToString();
				this.m_Log.LogErr( sError );
				throw new Exception( sError, e );
			}
		}

		/// <summary>
		/// Sets up m_PriceableItemInfoColl according to what is configured.
		/// </summary>
		private void InitPriceableItemInfoColl()
		{
			string sPriceableItemInfoCollBOType = Velneto.RetailPlatform.Config.Cfg.GetString("PricingCalculator", "ObjectCacheDataType", "");
			if ( !string.IsNullOrEmpty( sPriceableItemInfoCollBOType ) )
			{
				m_PriceableItemInfoColl = new CachedPriceableItemInfoColl( m_BOFactory, sPriceableItemInfoCollBOType );
			}
			else
			{
				m_PriceableItemInfoColl = new DBPriceableItemInfoColl( m_BOFactory );
			}
		}

		/// <summary>
		/// Gets the number of priceable items for the specified type
		/// </summary>
		/// <param name="eType"></param>
		/// <returns></returns>
		public int GetNumberOfPriceableItems(ePriceableItemType eType)
		{
			lock ( m_RefreshLock )
			{
				int i = 0;
				switch (eType)
				{
					case ePriceableItemType.PRICEABLE_ITEM_PRODUCT:
						i = m_PriceableItemInfoColl.NumProds;
						break;
					case ePriceableItemType.PRICEABLE_ITEM_CHARGE:
						i = m_PriceableItemInfoColl.NumCharges;
						break;
					case ePriceableItemType.PRICEABLE_ITEM_FEE:
						i = m_PriceableItemInfoColl.NumFees;
						break;
					case ePriceableItemType.PRICEABLE_ITEM_TAX:
						i = m_TaxItems.Length;
						break;
					default:
						throw new System.ArgumentOutOfRangeException("eType", (object)eType, "");
				}

				return (i);
			}
		}

		/// <summary>
		/// Gets the number of pricing categories.
		/// </summary>
		public int NumberOfPricingCategories
		{
			get
			{
				lock ( m_RefreshLock )
				{
					// If our array of pricing categories hasn't been created then
					// do it now.
					if ( m_PriceableItemsCategories == null )
					{
						// Get our list of unique CategoryName fields in table CategoryPriceableItemXRef.
						object[] CategoryNames = m_CategoryPriceableItemXRefColl.GetUniqueFieldList( "categoryName" );
						if ( CategoryNames == null )
						{
							// Init an empty array and return it.
							m_PriceableItemsCategories = new PricingCategory[ 0 ];
							return ( 0 );
						}
	
						// For each CategoryName, find uiname and sortvalue from table Category.
						m_PriceableItemsCategories = new PricingCategory[ CategoryNames.Length ];
						int targetIndex = 0;
						for ( int i = 0; i < CategoryNames.Length; i++ )
						{
							// Find it.
							IRow[] categoryRows = m_CategoryColl.FindRows( "CategoryName = '" + QuoteFilterValue( (string)CategoryNames[ i ] ) + "'" );
							if ( categoryRows.Length == 0 )
							{
								// Re-read database first.
								categoryRows = m_CategoryColl.GetRows( true,  "CategoryName = '" + QuoteFilterValue( (string)CategoryNames[ i ] ) + "'" );
							}
							if ( categoryRows.Length != 1 )
							{
								// There is no category element. We can't use category in pricing data, so just skip it.
								string sError = categoryRows.Length + " records from Category matched the pricing category, " +
									"\"CategoryName\" (" + (string)CategoryNames[ i ] + " so it will be ignored.)";
								m_Log.LogErr( sError );
								continue;
							}

							// Get our sort value if it exists.
							IRow categoryRow = categoryRows[ 0 ];
							int nSortValue = 0;
							if ( categoryRow[ "SortValue" ] != null )
							{
								nSortValue = (int)categoryRow[ "sortValue" ];
							}
						
							// Save our data.
							m_PriceableItemsCategories[ targetIndex ] = new PricingCategory( (string)categoryRow[ "categoryname" ],
								(string)categoryRow[ "uiname" ], nSortValue );
							targetIndex++;
						}
	
						// Drop the slots of skipped categories.
						Array.Resize( ref m_PriceableItemsCategories, targetIndex );

						// Sort based on the priceable items.
						Array.Sort( m_PriceableItemsCategories );
					}

					return ( m_PriceableItemsCategories.Length );
				}
			}
		}

		/// <summary>
		/// Gets the upc for the specified priceable item id.
		/// </summary>
		/// <param name="sPriceableItemId"></param>
		/// <returns></returns>
		public string GetUPC(string sPriceableItemId)
		{
			lock ( m_RefreshLock )
			{
				try
				{
					return ( m_PriceableItemInfoColl.GetUPC( sPriceableItemId ) );
				}
				catch ( Exception e )
				{
					// Log and rethrow.
					string sError = string.Format( "PricingData class failed to get UPC data due to an error being caught for priceablitemid \"{0}\" : {1}",
						sPriceableItemId, e.ToString() );
					this.m_Log.LogErr( sError );
					throw new Exception( sError, e );
				}
			}
		}

		/// <summary>
		/// Gets the product name using the product Id.
		/// </summary>
		/// <param name="sProductId"></param>
		/// <returns></returns>
		public string GetProductName(string sProductId)
		{
			lock ( m_RefreshLock )
			{
				// Find it.
				IRow[] rows = m_ProdInfoColl.FindRows( "ProductIdentifier = '" + QuoteFilterValue( sProductId ) + "'" );
				if ( rows.Length == 0 )
				{
					// Re-read database first.
					rows = m_ProdInfoColl.GetRows( true,  "ProductIdentifier = '" + QuoteFilterValue( sProductId ) + "'" );
				}
				if ( rows.Length != 1)
				{
					throw new Exception( rows.Length + " product id(s) matched, \"sProductId\" (" + sProductId + ")" );
				}

				//
				// Get our data.
				//
				IRow row = rows[ 0 ];
				if (    row[ "UIName" ]  != null &&
					 ( (string)row[ "UIName" ] ).Length > 0 )
				{
					return ( (string)row[ "UIName" ] );
				}

				return ( null );
			}
		}

		/// <summary>
		/// Gets priceable item id, name and upc from a product object.
		/// </summary>
		/// <param name="nIndex"></param>
		/// <param name="sPriceableItemId"></param>
		/// <param name="sName"></param>
		/// <param name="sUPC"></param>
		public void GetProductPriceableItem(int nIndex, out string sPriceableItemId, out string sName,
			out string sUPC)
		{
			lock ( m_RefreshLock )
			{
				// Get the priceable item from our collection.
				IReadPriceableItemInfo read = m_PriceableItemInfoColl.GetProd( nIndex );

				//
				// Get our outside data.
				//
				sPriceableItemId = read.PriceableItemId;
				sName = read.UIName;
				sUPC = read.UPC;
			}
		}

		/// <summary>
		/// Gets the priceable item name using the priceable item Id.
		/// </summary>
		/// <param name="sPriceableItemId"></param>
		/// <returns></returns>
		public string GetPriceableItemName(string sPriceableItemId)
		{
			lock ( m_RefreshLock )
			{
				return ( m_PriceableItemInfoColl.GetPriceableItemName( sPriceableItemId ) );
			}
		}

		/// <summary>
		/// Public method used to get all data about a product, its destination, tier and creative price group.
		/// </summary>
		/// <param name="sProductId"></param>
		/// <param name="sProductDest"></param>
		/// <param name="sTier"></param>
		/// <param name="sCreativePriceGroup"></param>
		/// <param name="sProductName"></param>
		/// <param name="sPriceableItemId"></param>
		/// <param name="nProductSortValue"></param>
		public void GetDataAndPriceableItemForProd(string sProductId, string sProductDest, string sTier,
			string sCreativePriceGroup, out string sProductName, out string sPriceableItemId, out int nProductSortValue)
		{
			lock ( m_RefreshLock )
			{
				try
				{
					// Get priceable item Id in ProductDestination.
					IRow[] rows = m_ProdDestColl.FindRows( "ProductId = '" + QuoteFilterValue( sProductId ) + "' AND Destination " + (sProductDest == null ? "is null" : " = '" + QuoteFilterValue( sProductDest ) + "'" ) + 
						" AND tier " + (sTier == null ? "is null" : " = '" + QuoteFilterValue( sTier ) + "'" ) +
						" AND creativepricegroup " + (sCreativePriceGroup == null ? "is null" : " = '" + QuoteFilterValue( sCreativePriceGroup ) + "'" ) );
					if ( rows.Length < 1)
					{
						string sError = rows.Length + " records from ProductDestination matched ProductId, Destination, Tier, " +
							"and CreativePriceGroup, " +
							"\"sProductId\" (" + sProductId + "), " +
							"\"sProductDest\" (" + sProductDest + "), " +
							"\"sTier\" (" + sTier + "), " +
							"\"sCreativePriceGroup\" (" + sCreativePriceGroup + ")";
							throw new Exception( sError );
					}
					IRow row = rows[ 0 ];
					sPriceableItemId = (string)row[ "PriceableItemId" ];

					if ( row[ "SortValue" ] != null )
					{
						nProductSortValue = (int)row[ "SortValue" ];
					}
					else
					{
						nProductSortValue = 0;
					}

					// Get product name in ProductInfo.
					sProductName = null;
					if (    row[ "uiname" ] != null &&
						 ( (string)row[ "UIName" ] ).Length > 0 )
					{
						sProductName = (string)row[ "uiname" ];
					}
					if (    sProductName == null ||
						    sProductName.Length == 0 )
					{
						// Get it from collections if possible.
						sProductName = GetProductName( sProductId );
					}
				}
				catch ( Exception e )
				{
					// Log and rethrow.
					string sError = 
						string.Format( "PricingData class failed to get data and priceable item id for product due to an error being caught for ProductId = \"{0}\", Destination = \"{1}\", Tier = \"{2}\", Creative ObjStrorePrice Group = \"{3}\" : {4}", 
						sProductId, sProductDest == null ? "null" : sProductDest, sTier == null ? "null" : sTier, 
						sCreativePriceGroup == null ? "null" : sCreativePriceGroup, e.ToString() );
					this.m_Log.LogErr( sError );
					throw new Exception( sError, e );
				}
			}
		}

		// Gets all data (except upc when there is no UPCOverride) for a price band for a given quantity
		public void GetDataForQty( string sPriceableItemId, int quantity, out decimal solePrice,
			out decimal bandPrice )
		{
			string upc = null;
			GetDataForQty( sPriceableItemId, quantity, out solePrice, out bandPrice, out upc );
		}

		// Gets all data for a price band for a given quantity
		public void GetDataForQty( string sPriceableItemId, int quantity, out decimal solePrice,
			out decimal bandPrice, out string UPC )
		{
			lock ( m_RefreshLock )
			{
				try
				{
					// Get our price band data.
					IReadBandPrice readBand = m_PriceableItemInfoColl.GetDataForQty( sPriceableItemId, quantity );
					if ( readBand == null )
					{
						throw new Exception( "No priceable item and min quantity matched, \"sPriceableItemId\" (" + sPriceableItemId +
							"), " + "\"quantity\" (" + quantity + ")" );
					}

					// Set volatile values.
					if ( m_CurrencyMode == eCurrencyMode.MOOLAH_CURRENCY_MODE )
					{
						solePrice = readBand.SolePriceInMoolah;
						bandPrice = readBand.BandPriceInMoolah;
					}
					else
					{
						solePrice = readBand.SolePriceInUnits;
						bandPrice = readBand.BandPriceInUnits;
					}
					solePrice = RestoreDecimalPoint( solePrice, m_nDecimalPlaces );
					bandPrice = RestoreDecimalPoint( bandPrice, m_nDecimalPlaces );
					UPC = String.IsNullOrEmpty( readBand.UPCOverride ) ? GetUPC( sPriceableItemId ) : readBand.UPCOverride;
				}
				catch ( Exception e )
				{
					// Log and rethrow.
					string sError = string.Format( "PricingData class failed to get data for qty due to an error being caught for priceablitemid \"{0}\" with a quantity of {1} : {2}",
						sPriceableItemId, quantity, e.ToString() );
					this.m_Log.LogErr( sError );
					throw new Exception( sError, e );
				}
			}
		}

		/// <summary>
		/// Gets all of the data for a tax using its index.
		/// </summary>
		/// <param name="nIndex"></param>
		/// <param name="sTaxItemId"></param>
		/// <param name="sName"></param>
		/// <param name="rate"></param>
		/// <param name="eRoundRule"></param>
		/// <param name="arrPriceableItemsIdsTaxed"></param>
		/// <param name="arrTaxIdsTaxed"></param>
		public void GetTaxData(int nIndex, out string sTaxItemId, out string sName,
			out decimal rate, out eRoundRuleType eRoundRule, out string[] arrPriceableItemsIdsTaxed,
			out string[] arrTaxIdsTaxed)
		{
			lock ( m_RefreshLock )
			{
				try
				{
					// Sanity check.
					if ( nIndex < 0 || nIndex >= m_TaxItems.Length )
					{
						throw new System.ArgumentOutOfRangeException("nIndex", (object)nIndex, "");
					}

					IRow[] rows;

					// Get our row.
					IRow row = (IRow)m_TaxItems[ nIndex ];
					sTaxItemId = (string)row[ "PriceableItemId" ];

					// Get our name.
					if (    row[ "UIName" ] != null &&
						 ( (string)row[ "UIName" ] ).Length > 0 )
					{
						sName = (string)row[ "UIName" ];
					}
					else
					{
						sName = null;
					}

					// Get our rate.
					if ( row[ "Rate" ] != null )
					{
						rate = (decimal)row[ "Rate" ];
					}
					else
					{
						rate = 0;
					}

					// Get our rounding rule.
					if ( row[ "RoundingRule" ] != null )
					{
						eRoundRule = (eRoundRuleType)row[ "RoundingRule" ];
					}
					else
					{
						eRoundRule = eRoundRuleType.ROUND_OFF_UP_ON_5;
					}

					// If everything is taxed then don't build up lists of taxed items.
					arrPriceableItemsIdsTaxed = null;
					arrTaxIdsTaxed = null;
					if ( m_bTaxEverything )
					{
						arrPriceableItemsIdsTaxed = new string[ 0 ];
					}
					else
					{
						// Get all prod and charge priceableitems taxed.
					
						// Find our rows.
						rows = m_TaxableColl.FindRows( "TaxItemIdToApply = '" + QuoteFilterValue( sTaxItemId ) + "' AND ItemIdType <> 'Tax'" );
						if ( rows.Length != 0 )
						{
							// Build our prod/charge id array.
							arrPriceableItemsIdsTaxed = new string[ rows.Length ];
							for ( int i = 0; i < rows.Length; i++ )
							{
								// Get our taxed id.
								IRow taxedRow = rows[ i ];
								arrPriceableItemsIdsTaxed[ i ] = (string)taxedRow[ "ItemIdToBeTaxed" ];	
							}
						}
						else
						{
							arrPriceableItemsIdsTaxed = new string[ 0 ];
						}
					}

					// Get all taxes taxed.
					// Collect rows
					rows = m_TaxableColl.FindRows( "TaxItemIdToApply = '" + QuoteFilterValue( sTaxItemId ) + "' AND ItemIdType = 'Tax'" );
					if ( rows.Length != 0 )
					{
						// Build our tax id array.
						arrTaxIdsTaxed = new string[ rows.Length ];
						for ( int i = 0; i < rows.Length; i++ )
						{
							// Get our taxed id.
							IRow taxedRow = rows[ i ];
							arrTaxIdsTaxed[ i ] = (string)taxedRow[ "ItemIdToBeTaxed" ];
						}
					}
					else
					{
						arrTaxIdsTaxed = new string[ 0 ];
					}			
				}
				catch ( Exception e )
				{
					// Log and rethrow.
					string sError = "PricingData class failed to get tax data due to an error being caught." +
						e.ToString();
					this.m_Log.LogErr( sError );
					throw new Exception( sError, e );
				}
			}
		}

		/// <summary>
		/// Gets the data for a tax based on its priceable item id
		/// </summary>
		/// <param name="sTaxItemId"></param>
		/// <param name="sName"></param>
		/// <param name="rate"></param>
		public void GetTaxData(string sTaxItemId, out string sName, out decimal rate)
		{
			// Sanity check.
			if ( sTaxItemId == null || sTaxItemId.Length == 0 )
			{
				throw new System.ArgumentNullException("sTaxItemId");
			}

			// One a time, please.
			lock ( m_RefreshLock )
			{
				try
				{
					// Init our defaults.
					sName = null;
					rate = 0;

					// Find the tax using the priceableitemId.
					foreach ( IRow taxRow in m_TaxItems )
					{
						if ( (string)taxRow[ "PriceableItemId" ] == sTaxItemId )
						{
							// Get our data.
							if ( taxRow[ "UIName" ] != null &&
								 ( (string)taxRow[ "UIName" ] ).Length > 0 )
							{
								sName = (string)taxRow[ "UIName" ];
							}
							if ( taxRow[ "Rate" ] == null )
							{
								break;
							}
							rate = (decimal)taxRow[ "Rate" ];
							break;
						}
					}
				}
				catch ( Exception e )
				{
					// Log and rethrow.
					string sError = "PricingData class failed to get tax data for " + 
						sTaxItemId + " due to an error being caught." +
						e.ToString();
					this.m_Log.LogErr( sError );
					throw new Exception( sError, e );
				}
			}
		}

		/// <summary>
		/// Gets the data about a fee.
		/// </summary>
		/// <param name="nIndex"></param>
		/// <param name="sPriceableItemId"></param>
		/// <param name="sName"></param>
		/// <param name="sUPC"></param>
		/// <param name="amount"></param>
		public void GetFeeData(int nIndex, out string sPriceableItemId, out string sName, out string sUPC,
			out decimal amount)
		{
			lock ( m_RefreshLock )
			{
				// Get the priceable item from our collection.
				IReadPriceableItemInfo read = m_PriceableItemInfoColl.GetFee( nIndex );

				//
				// Get our outside data.
				//
				sPriceableItemId = read.PriceableItemId;
				sName = read.UIName;
				sUPC = read.UPC;
				amount = 0;
				if ( sPriceableItemId != null )
				{
					int tempMinQty;
					decimal tempBandPrice;
					string tempUPC;
					GetBandData( sPriceableItemId, 0, out tempMinQty, out amount, out tempBandPrice, out tempUPC );
					if ( !string.IsNullOrEmpty( tempUPC ) )
					{
						sUPC = tempUPC;
					}
				}
			}
		}

		/// <summary>
		/// Gets the data about a fee or charge.
		/// </summary>
		/// <param name="sPriceableItemId"></param>
		/// <param name="sName"></param>
		/// <param name="sUPC"></param>
		public void GetPriceableItemIdData(string sPriceableItemId, out string sName, out string sUPC)
		{
			lock ( m_RefreshLock )
			{
				try
				{
					if ( sPriceableItemId == null )
					{
						sName = null;
						sUPC = null;
						return;
					}

					// Get the name out.
					sName = m_PriceableItemInfoColl.GetPriceableItemName( sPriceableItemId );
					sUPC = m_PriceableItemInfoColl.GetUPC( sPriceableItemId );
				}
				catch ( Exception e )
				{
					// Log and rethrow.
					string sError = string.Format( "PricingData class failed to get data for priceableitemid due to an error being caught for priceableItemId = \"{0}\" : {1}",
						sPriceableItemId, e.ToString() );
					this.m_Log.LogErr( sError );
					throw new Exception( sError, e );
				}
			}
		}

		/// <summary>
		/// Gets all data for a charge plus its priceable item id given the charge Id, destination and tier.
		/// </summary>
		/// <param name="sChargeId"></param>
		/// <param name="sDest"></param>
		/// <param name="sTier"></param>
		/// <param name="sChargeName"></param>
		/// <param name="sPriceableItemId"></param>
		public void GetDataAndPriceableItemForCharge(string sChargeId, string sDest,
			string sTier, out string sChargeName, out string sPriceableItemId, out int nSortValue)
		{
			lock ( m_RefreshLock )
			{
				try
				{
					// Get the priceable item using Charge Id, Destination and Tier.
					IRow[] rows = m_ChargeDestColl.FindRows( "chargeidentifier = '" + QuoteFilterValue( sChargeId ) + "' AND Destination " + (sDest == null ? "is null" : " = '" + QuoteFilterValue( sDest ) + "'" ) + 
						" AND tier " + (sTier == null ? "is null" : " = '" + QuoteFilterValue( sTier ) + "'" ) );
					if ( rows.Length != 1 )
					{
						string sError = rows.Length + " records from ChargeDestination matched ChargeId, Destination, and Tier, " +
							"\"sChargeId\" (" + sChargeId + "), " +
							"\"sDest\" (" + sDest + "), " +
							"\"sTier\" (" + sTier + ")";
						throw new Exception( sError );
					}
					IRow row = rows[ 0 ];

					// Get the priceable item id.
					sPriceableItemId = (string)row[ "PriceableItemId" ];

					// Get the charge sort value.
					if ( row[ "SortValue" ] != null )
					{
						nSortValue = (int)row[ "SortValue" ];
					}
					else
					{
						nSortValue = 0;
					}

					// Get the charge name.
					sPriceableItemId = (string)row[ "PriceableItemId" ];
					string sUPC;
					GetPriceableItemIdData(sPriceableItemId, out sChargeName, out sUPC );
				}
				catch ( Exception e )
				{
					// Log and rethrow.
					string sError = string.Format( "PricingData class failed to get data and priceable item for charge due to an error being caught for ChargeId = \"{0}\", Destination = \"{1}\", Tier = \"{2}\" : {3}", 
						sChargeId, sDest == null ? "null" : sDest, sTier == null ? "null" : sTier, 
						e.ToString() );
					m_Log.LogErr( sError );
					throw new Exception( sError, e );
				}
			}
		}

		/// <summary>
		/// Gets priceable item id, name and upc from a product object.
		/// </summary>
		/// <param name="nIndex"></param>
		/// <param name="sPriceableItemId"></param>
		/// <param name="sName"></param>
		/// <param name="sUPC"></param>
		public void GetChargePriceableItem(int nIndex, out string sPriceableItemId, out string sName,
			out string sUPC)
		{
			lock ( m_RefreshLock )
			{
				try
				{
					// Get the priceable item from our collection.
					IReadPriceableItemInfo read = m_PriceableItemInfoColl.GetCharge( nIndex );

					//
					// Get our outside data.
					//
					sPriceableItemId = read.PriceableItemId;
					sName = read.UIName;
					sUPC = read.UPC;
				}
				catch ( Exception e )
				{
					// Log and rethrow.
					string sError = "PricingData class failed to get charge data due to an error being caught." +
						e.ToString();
					this.m_Log.LogErr( sError );
					throw new Exception( sError, e );
				}
			}
		}

		/// <summary>
		/// Gets category data return by index.
		/// </summary>
		/// <param name="nIndex"></param>
		/// <param name="sName"></param>
		/// <param name="nPriceableItems"></param>
		public void GetCategoryData(int nIndex, out string sName, out int nPriceableItems)
		{
			lock ( m_RefreshLock )
			{
				try
				{
					// Sanity check.
					if ( nIndex < 0 || nIndex >= m_PriceableItemsCategories.Length )
					{
						throw new System.ArgumentOutOfRangeException("nIndex", (object)nIndex, "");
					}

					sName = m_PriceableItemsCategories[ nIndex ].name;

					IRow[] rows = m_CategoryPriceableItemXRefColl.FindRows( "CategoryName = '" + QuoteFilterValue( m_PriceableItemsCategories[ nIndex ].id ) + "'" );
					if ( rows.Length == 0 )
					{
						// Re-read db first.
						rows = m_CategoryPriceableItemXRefColl.GetRows( true,  "CategoryName = '" + QuoteFilterValue( m_PriceableItemsCategories[ nIndex ].id ) + "'" );
					}

					nPriceableItems = rows.Length;
				}
				catch ( Exception e )
				{
					// Log and rethrow.
					string sError = "PricingData class failed to get category data due to an error being caught." +
						e.ToString();
					this.m_Log.LogErr( sError );
					throw new Exception( sError, e );
				}
			}
		}

		/// <summary>
		/// Gets the data of a priceable item within a category, both by index.
		/// </summary>
		/// <param name="nCatgIndex"></param>
		/// <param name="nPriceableItemIndex"></param>
		/// <param name="sPriceableItemId"></param>
		/// <param name="sName"></param>
		/// <param name="nBands"></param>
		public void GetPriceableItemDataForCategory( int nCatgIndex, int nPriceableItemIndex, out string sPriceableItemId, out string sName, out int nBands )
		{
			lock ( m_RefreshLock )
			{
				// Validate.
				if ( nCatgIndex < 0 || nCatgIndex >= m_PriceableItemsCategories.Length )
				{
					throw new System.ArgumentOutOfRangeException("nCatgIndex", (object)nCatgIndex, "");
				}
				string sCategoryName = m_PriceableItemsCategories[ nCatgIndex ].id;

				// Get priceable item at index.
				IRow[] rows = m_CategoryPriceableItemXRefColl.FindRows( "CategoryName = '" + QuoteFilterValue( sCategoryName ) + "'",
					"PriceableItemId" );
				if ( rows.Length == 0 )
				{
					// Re-read db first.
					rows = m_CategoryPriceableItemXRefColl.GetRows( true,  "CategoryName = '" + QuoteFilterValue( sCategoryName ) + "'",
						"PriceableItemId" );
				}
				if ( nPriceableItemIndex < 0 || nPriceableItemIndex >= rows.Length )
				{
					throw new System.ArgumentOutOfRangeException("nPriceableItemIndex", (object)nPriceableItemIndex, "");
				}
				sPriceableItemId = (string)rows[ nPriceableItemIndex ][ "PriceableItemId" ];

				// Get data from related priceable item.
				sName = this.GetPriceableItemName( sPriceableItemId );
				nBands = GetNumberOfBandsForItem( sPriceableItemId );
			}
		}

		/// <summary>
		/// Gets the number of band prices for the specified priceableitemId
		/// </summary>
		/// <param name="sPriceableItemId"></param>
		/// <returns></returns>
		public int GetNumberOfBandsForItem(string sPriceableItemId)
		{
			lock ( m_RefreshLock )
			{
				try
				{
					return ( m_PriceableItemInfoColl.GetNumberOfBandsForItem( sPriceableItemId ) );
				}
				catch ( Exception e )
				{
					// Log and rethrow.
					string sError = string.Format( "PricingData class failed to get the number of bands due to an error being caught for priceablitemid \"{0}\" : {1}",
						sPriceableItemId, e.ToString() );
					this.m_Log.LogErr( sError );
					throw new Exception( sError, e );
				}
			}
		}

		// Gets the data about a price band
		public void GetBandData(string sPriceableItemId, int nIndex, out int nMinQty,
			out decimal bandPrice, out decimal solePrice)
		{
			string upc = null;
			GetBandData( sPriceableItemId, nIndex, out nMinQty, out bandPrice, out solePrice, out upc );
		}

		// Gets the data about a price band
		public void GetBandData(string sPriceableItemId, int nIndex, out int nMinQty,
			out decimal bandPrice, out decimal solePrice, out string sUPCOverride)
		{
			lock ( m_RefreshLock )
			{
				try
				{
					// Sanity checks.
					if ( String.IsNullOrEmpty( sPriceableItemId ) )
					{
						throw new System.ArgumentNullException("sPriceableItemId was null or empty" );
					}
					if ( nIndex < 0 )
					{
						throw new System.ArgumentOutOfRangeException("nIndex", (object)nIndex, string.Format( "PriceableItemId is \"{0}\" and index is less than zero", sPriceableItemId ) );
					}

					// Get our price band data.
					IReadBandPrice readBand = m_PriceableItemInfoColl.GetBandData( sPriceableItemId, nIndex );
					if ( readBand == null )
					{
						throw new System.ArgumentOutOfRangeException("nIndex", (object)nIndex, string.Format( "PriceableItemId is \"{0}\" and index is beyond the number of bands for it", sPriceableItemId ) );
					}

					// Get our data.
					if ( m_CurrencyMode == eCurrencyMode.MOOLAH_CURRENCY_MODE )
					{
						solePrice = readBand.SolePriceInMoolah;
						bandPrice = readBand.BandPriceInMoolah;
					}
					else
					{
						solePrice = readBand.SolePriceInUnits;
						bandPrice = readBand.BandPriceInUnits;
					}
					solePrice = RestoreDecimalPoint( solePrice, m_nDecimalPlaces );
					bandPrice = RestoreDecimalPoint( bandPrice, m_nDecimalPlaces );
					sUPCOverride = readBand.UPCOverride;
					nMinQty = readBand.MinQty;
				}
				catch ( Exception e )
				{
					// Log and rethrow.
					string sError = string.Format( "PricingData class failed to get band data to an error being caught for priceablitemid \"{0}\" with an index of {1} : {2}",
						sPriceableItemId, nIndex, e.ToString() );
					this.m_Log.LogErr( sError );
					throw new Exception( sError, e );
				}
			}
		}

		/// <summary>
		/// Sets the data for a tax based on its index.
		/// </summary>
		/// <param name="nIndex"></param>
		/// <param name="sName"></param>
		/// <param name="rate"></param>
		/// <param name="eRoundRule"></param>
		/// <param name="bitMask"></param>
		public void SetTaxData(int nIndex, string sName, decimal rate,
			eRoundRuleType eRoundRule, int bitMask)
		{
			lock ( m_RefreshLock )
			{
				// Sanity check.
				if ( nIndex < 0 || nIndex >= m_TaxItems.Length )
				{
					throw new System.ArgumentOutOfRangeException("nIndex", (object)nIndex, "");
				}

				IRow row = null;
				try
				{
					// Get our row.
					row = (IRow)m_TaxItems[ nIndex ];

					// Set data.
					row.BeginEdit();
					if ( (bitMask == 0) || (bitMask & 1) > 0 )
					{
						row[ "UIName" ] = sName;
					}
					if ( (bitMask == 0) || (bitMask & 2) > 0 )
					{
						row[ "Rate" ] = rate;
					}
					if ( (bitMask == 0) || (bitMask & 4) > 0 )
					{
						row[ "RoundingRule" ] = eRoundRule;
					}
					((IBusinessObj)row).Update();
				}
				catch ( Exception e )
				{
					if ( row != null )
					{
						row.CancelEdit();
					}
					// Log and rethrow.
					string sError = string.Format( "PricingData class failed to set tax data for tax \"{0}\" : {1}",
						sName, e.ToString() );
					this.m_Log.LogErr( sError );
					throw new Exception( sError, e );
				}
			}
		}

		/// <summary>
		/// Sets the data for a tax based on its priceable item id.
		/// </summary>
		/// <param name="sTaxItemId"></param>
		/// <param name="sName"></param>
		/// <param name="rate"></param>
		/// <param name="eRoundRule"></param>
		/// <param name="bitMask"></param>
		public void SetTaxData(string sTaxItemId, string sName, decimal rate,
			eRoundRuleType eRoundRule, int bitMask)
		{
			lock ( m_RefreshLock )
			{
				try
				{
					// Find the tax using the priceableitem id.
					IRow row = null;
					for ( int i = 0; i < m_TaxItems.Length; i++ )
					{
						// Get our row.
						row = (IRow)m_TaxItems[ i ];

						if ( (string)row[ "PriceableItemId" ] == sTaxItemId )
						{
							// Call our other set data method.
							SetTaxData( i, sName, rate, eRoundRule, bitMask );
							return;
						}
					}
					throw new Exception( "No tax priceable item matched, \"sPriceableItemId\" (" + sTaxItemId + ")" );
				}
				catch ( Exception e )
				{
					// Log and rethrow.
					string sError = string.Format( "PricingData class failed to set tax data for priceableitem id \"{0}\", tax name \"{1}\" : {2}",
						sTaxItemId, sName, e.ToString() );
					this.m_Log.LogErr( sError );
					throw new Exception( sError, e );
				}
			}
		}

		/// <summary>
		/// Sets the data for a fee based on its index.
		/// </summary>
		/// <param name="nIndex"></param>
		/// <param name="sName"></param>
		/// <param name="amount"></param>
		/// <param name="bitMask"></param>
		public void SetFeeData(int nIndex, string sName, decimal amount,
			int bitMask)
		{
			lock ( m_RefreshLock )
			{
				try
				{
					// Grab our fee priceableitem.
					IReadWritePriceableItemInfo info = m_PriceableItemInfoColl.GetFee( nIndex ) as IReadWritePriceableItemInfo;
					if ( info == null )
					{
						throw new System.Exception( "The object returned from m_PriceableItemInfoColl.GetFee does not implement IReadWritePriceableItemInfo" );
					}

					// Set the name.
					if ( (bitMask == 0) || (bitMask & 1) > 0 )
					{
						info.UIName = sName;
					}

					// Set the amount.
					if ( ( bitMask == 0 ) ||
						 ( ( bitMask & 8 ) > 0 ) )
					{
						if ( this.m_CurrencyMode == eCurrencyMode.MOOLAH_CURRENCY_MODE )
						{
							bitMask = 64;
							SetBandData( info.PriceableItemId, 0, 0, 0, 0, amount, 0, null, bitMask );
						}
						else
						{
							bitMask = 32;
							SetBandData( info.PriceableItemId, 0, 0, amount, 0, 0, 0, null, bitMask );
						}
					}
				}
				catch ( Exception e )
				{
					// Log and rethrow.
					string sError = string.Format( "PricingData class failed to set fee data for fee \"{0}\" : {1}",
						sName, e.ToString() );
					this.m_Log.LogErr( sError );
					throw new Exception( sError, e );
				}
			}
		}

		/// <summary>
		/// Sets the data for a fee based on its priceableitem id.
		/// </summary>
		/// <param name="sPriceableItemId"></param>
		/// <param name="sName"></param>
		/// <param name="amount"></param>
		/// <param name="bitMask"></param>
		public void SetFeeData(string sPriceableItemId, string sName, decimal amount,
			int bitMask)
		{
			lock ( m_RefreshLock )
			{
				try
				{
					// Call our other set data method.
					SetFeeData( m_PriceableItemInfoColl.GetFeeIndex( sPriceableItemId ), sName, amount, bitMask );
					return;
				}
				catch ( Exception e )
				{
					// Log and rethrow.
					string sError = string.Format( "PricingData class failed to set fee data for priceableitem id \"{0}\", fee name \"{1}\" : {2}",
						sPriceableItemId, sName, e.ToString() );
					this.m_Log.LogErr( sError );
					throw new Exception( sError, e );
				}
			}
		}

		/// <summary>
		/// Sets the data for a attached chargeableitem based on its index.
		/// </summary>
		/// <param name="nIndex"></param>
		/// <param name="sName"></param>
		/// <param name="bitMask"></param>
		public void SetChargePriceableItemData(int nIndex, string sName, int bitMask)
		{
			lock ( m_RefreshLock )
			{
				try
				{
					// Grab our fee priceableitem.
					IReadWritePriceableItemInfo info = m_PriceableItemInfoColl.GetCharge( nIndex ) as IReadWritePriceableItemInfo;
					if ( info == null )
					{
						throw new System.Exception( "The object returned from m_PriceableItemInfoColl.GetCharge does not implement IReadWritePriceableItemInfo" );
					}

					// Set the name.
					if ( (bitMask == 0) || (bitMask & 1) > 0 )
					{
						info.UIName = sName;
					}
				}
				catch ( Exception e )
				{
					// Log and rethrow.
					string sError = string.Format( "PricingData class failed to set charge name to \"{0}\" : {1}",
						sName, e.ToString() );
					this.m_Log.LogErr( sError );
					throw new Exception( sError, e );
				}
			}
		}

		/// <summary>
		/// Sets the data for a attached chargeableitem based on its priceableitem id
		/// </summary>
		/// <param name="sPriceableItemId"></param>
		/// <param name="sName"></param>
		/// <param name="bitMask"></param>
		public void SetChargeData(string sPriceableItemId, string sName, int bitMask)
		{
			lock ( m_RefreshLock )
			{
				try
				{
					// Call our other set data method.
					SetChargePriceableItemData( m_PriceableItemInfoColl.GetChargeIndex( sPriceableItemId ), sName, bitMask );
				}
				catch ( Exception e )
				{
					// Log and rethrow.
					string sError = string.Format( "Fee Data was not updated. SetChargeData for priceableitemid \"{0}\" caught an exception : {1}",
						sPriceableItemId, e.ToString() );
					this.m_Log.LogErr( sError );
					throw new Exception( sError, e );
				}
			}
		}

		/// <summary>
		/// Sets the data for a product's priceable item based on its index.
		/// </summary>
		/// <param name="nIndex"></param>
		/// <param name="sName"></param>
		/// <param name="bitMask"></param>
		public void SetProductPriceableItemData(int nIndex, string sName, int bitMask)
		{
			lock ( m_RefreshLock )
			{
				try
				{
					// Grab our fee priceableitem.
					IReadWritePriceableItemInfo info = m_PriceableItemInfoColl.GetProd( nIndex ) as IReadWritePriceableItemInfo;
					if ( info == null )
					{
						throw new System.Exception( "The object returned from m_PriceableItemInfoColl.GetProd does not implement IReadWritePriceableItemInfo" );
					}

					// Set the name.
					if ( (bitMask == 0) || (bitMask & 1) > 0 )
					{
						info.UIName = sName;
					}
				}
				catch ( Exception e )
				{
					// Log and rethrow.
					string sError = string.Format( "PricingData class failed to set product name to \"{0}\" : {1}",
						sName, e.ToString() );
					this.m_Log.LogErr( sError );
					throw new Exception( sError, e );
				}
			}
		}

		/// <summary>
		/// Sets the data for a product based on its priceableitem id.
		/// </summary>
		/// <param name="sPriceableItemId"></param>
		/// <param name="sName"></param>
		/// <param name="bitMask"></param>
		public void SetProductData(string sPriceableItemId, string sName, int bitMask)
		{
			lock ( m_RefreshLock )
			{
				try
				{
					// Call our other set data method.
					SetProductPriceableItemData( m_PriceableItemInfoColl.GetProdIndex( sPriceableItemId ), sName, bitMask );
				}
				catch ( Exception e )
				{
					// Log and rethrow.
					string sError = string.Format( "PricingData class failed to set product data for priceableitem id \"{0}\", product name \"{1}\" : {2}",
						sPriceableItemId, sName, e.ToString() );
					this.m_Log.LogErr( sError );
					throw new Exception( sError, e );
				}
			}
		}

		/// <summary>
		/// Sets the band data for a band using a priceableitemid and the band index.
		/// </summary>
		/// <param name="sPriceableItemId"></param>
		/// <param name="nBandIndex"></param>
		/// <param name="mMin"></param>
		/// <param name="bandPriceInUnits"></param>
		/// <param name="solePriceInUnits"></param>
		/// <param name="bandPriceInMoolah"></param>
		/// <param name="solePriceInMoolah"></param>
		/// <param name="sUPCOverride"></param>
		/// <param name="bitMask"></param>
		public void SetBandData(string sPriceableItemId, int nBandIndex, int mMin,
			decimal bandPriceInUnits, decimal solePriceInUnits, decimal bandPriceInMoolah,
			decimal solePriceInMoolah, string sUPCOverride, int bitMask)
		{
			lock ( m_RefreshLock )
			{
				try
				{
					if ( !(m_PriceableItemInfoColl is IReadWritePriceableItemInfoColl) )
					{
						throw new System.Exception( string.Format( " m_PriceableItemInfoColl collection only allows reading data, not writing data", sPriceableItemId ) );
					}

				    ((IReadWritePriceableItemInfoColl)m_PriceableItemInfoColl).SetBandData(
				        sPriceableItemId, nBandIndex, mMin, m_nDecimalPlaces, bandPriceInUnits,
				        solePriceInUnits, bandPriceInMoolah, solePriceInMoolah, sUPCOverride, bitMask);
				}
				catch ( Exception e )
				{
					// Log and rethrow.
					string sError = string.Format( "PricingData class failed to set band data for priceableitem id \"{0}\" : {1}",
						sPriceableItemId, e.ToString() );
					this.m_Log.LogErr( sError );
					throw new Exception( sError, e );
				}
			}
		}

		public void AddBandData(string sPriceableItemId, int mMin, decimal bandPriceInUnits,
			decimal solePriceInUnits, decimal bandPriceInMoolah, decimal solePriceInMoolah, int bitMask)
		{
			AddBandData( sPriceableItemId, mMin, bandPriceInUnits, solePriceInUnits, bandPriceInMoolah,
				solePriceInMoolah, (string)null, bitMask );
		}

		public void AddBandData(string sPriceableItemId, int nMin, decimal bandPriceInUnits,
			decimal solePriceInUnits, decimal bandPriceInMoolah, decimal solePriceInMoolah, string sUPCOverride,
			int bitMask)
		{
			lock ( m_RefreshLock )
			{
				try
				{
					if ( !(m_PriceableItemInfoColl is IReadWritePriceableItemInfoColl) )
					{
						throw new System.Exception( string.Format( "Cannot add band data for priceableitemid \"{0}\" because it's collection only allows reading data, not writing data", sPriceableItemId ) );
					}

				    ((IReadWritePriceableItemInfoColl)m_PriceableItemInfoColl).AddBandData(
				        sPriceableItemId, nMin, m_nDecimalPlaces, bandPriceInUnits, solePriceInUnits,
				        bandPriceInMoolah, solePriceInMoolah, sUPCOverride, bitMask);
				}
				catch ( Exception e )
				{
					// Log and rethrow.
					string sError = string.Format( "PricingData class failed to add band data for priceableitem id \"{0}\" : {1}",
						sPriceableItemId, e.ToString() );
					this.m_Log.LogErr( sError );
					throw new Exception( sError, e );
				}
			}
		}

		public void DeleteBandData(string sPriceableItemId)
		{
			lock ( m_RefreshLock )
			{
				try
				{
					if ( !(m_PriceableItemInfoColl is IReadWritePriceableItemInfoColl) )
					{
						throw new System.Exception( string.Format( "Cannot delete band data for priceableitemid \"{0}\" because it's collection only allows reading data, not writing data", sPriceableItemId ) );
					}

					((IReadWritePriceableItemInfoColl)m_PriceableItemInfoColl).DeleteBandData( sPriceableItemId );
				}
				catch ( Exception e )
				{
					// Log and rethrow.
					string sError = string.Format( "PricingData class failed to delete band data for priceableitem id \"{0}\" : {1}",
						sPriceableItemId, e.ToString() );
					this.m_Log.LogErr( sError );
					throw new Exception( sError, e );
				}
			}
		}

		/// <summary>
		/// This static method is used to make DB decimal rep for a decimal.
		/// </summary>
		/// <param name="d"></param>
		/// <param name="nDecimalPlaces"></param>
		/// <returns></returns>
		public static decimal RemoveDecimalPoint(decimal d, int nDecimalPlaces)
		{
			decimal decRetVal = d;
			for ( int i = 0; i < nDecimalPlaces; i++ )
			{
				decRetVal = decimal.Multiply( decRetVal, 10 );
			}

			return ( decRetVal );
		}

		/// <summary>
		/// This static method is used to restore a decimal read from the db to a
		/// what our callers expect.
		/// </summary>
		/// <param name="d"></param>
		/// <param name="nDecimalPlaces"></param>
		/// <returns></returns>
		public static decimal RestoreDecimalPoint(decimal d, int nDecimalPlaces)
		{
			decimal decRetVal = d;
			for ( int i = 0; i < nDecimalPlaces; i++ )
			{
				decRetVal = decimal.Divide( decRetVal, 10 );
			}

			return ( decRetVal );
		}

		/// <summary>
		/// Gets our pricing tier on the basis of the passed item modifier array.
		///		Returns null if no tier is a subset of the passed modifiers.
		/// </summary>
		/// <param name="modifiers"></param>
		/// <returns></returns>
		public string GetTier(ArrayList modifiers)
		{
			// Lock exclusive access.
			lock ( m_RefreshLock )
			{
				// Convert our array list to an array.
				object[] objArr = modifiers.ToArray();

				// Now find a tier that contains our array.
				return ( (string)m_ModifersToTierMap.FindObject( objArr ) );
			}
		}

		/// <summary>
		/// This method returns the creative pricegroup and Virtual priceable item id for 
		/// the creative Product Id passed.
		/// </summary>
		/// <param name="creativeProductIdentifier"></param>
		/// <param name="creativePriceGroup"></param>
		/// <param name="virtualCreative"></param>
		public void GetCreativePriceGroup(string creativeProductIdentifier, out string creativePriceGroup,
			out string virtualCreative)
		{
			// Lock exclusive access.
			lock ( m_RefreshLock )
			{
				// Get our virtual creative from our map.
				virtualCreative = (string)m_RepresentedToVirtualCreativeMap[ creativeProductIdentifier ];
				if ( virtualCreative == null )
				{
					// Didn't find one.
					creativePriceGroup = null;
					return;
				}

				// Find our pricegroup.
				creativePriceGroup = (string)m_VirtualCreativeToPriceGroupMap[ virtualCreative ];
			}
		}

		/// <summary>
		/// Track a raising of our IPT event.
		/// </summary>
		private void IPTHandler()
		{
			// Record that we have received an event.
			m_IPTReceivedCount++;

			Task task = Task.Factory.StartNew(() => Refresh_Internal(true));
		}

        #endregion // Pricing BO methods and attributes



        #endregion // Operations
    }
}
