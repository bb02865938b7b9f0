using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;

using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.PM.Common.Session;


using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// Summary description for FormPhotoBookSelectController.
	/// </summary>
	[System.CLSCompliant(false)]
	public class FormPhotoBookSelectController : FormBatchSelectTN6Controller,
		FormBatchSelectTN6.IController2,	
		FormBatchSelectTN6.IController5,
		FormBatchSelectTN6.IController4,
		FormBatchSelectTN6.IController3,
		FormBatchSelectTN6.IController11
	{
		protected string							_defaultProductID;
		protected ItemBatchInformation              _currentItemBatch;
		protected IProductInstance                  _PhotoBookProductInstance;
		protected MIKE                              _mike;
		protected int                               _currentNumberOfPagesInBook;
        protected int                               _currentNumberOfPagesInDuplexBook; 
        protected int                               _currentNumberOfPagesInDuplexPremBook;
        protected int                               _currentNumberOfPagesInDuplexOffsiteBook;
		protected bool                              _allowAdditionalPages = true;
		protected Velneto.RetailPlatform.Logging.LoggingHelper _logger;
		protected bool                              _isDuplex;
		protected bool                              _isPremium;
		protected bool                              _isOffsite;
		protected bool                              _addFromDifferentMedia = true;

		/// <summary/>
		public FormPhotoBookSelectController(Navigator navigator) : base(navigator)
		{
			_logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormPhotoBookSelectController");
		}
		
		/// <summary>
		/// Is this a duplex product?  This method is called inside the
		/// EnteringForm method (1 of only 2 places) and so it is isolated
		/// in a protected method here because derived classes might need
		/// to use another mechanism to determine this info such as a flag
		/// in State.
		/// </summary>
		/// <returns></returns>
		protected bool IsProductDuplex()
		{
			return this.IsProductPropertyForDest("Duplex");
		}

		/// <summary>
		/// Is this a premium product?  This method is called inside the
		/// EnteringForm method (1 of only 2 places) and so it is isolated
		/// in a protected method here because derived classes might need
		/// to use another mechanism to determine this info such as a flag
		/// in State.
		/// </summary>
		/// <returns></returns>
		protected bool IsProductPremium()
		{
			return this.IsProductPropertyForDest("Premium");
		}

		/// <summary>
		/// Is this a offsite photobook product?  This method is called inside the
		/// EnteringForm method (1 of only 2 places) and so it is isolated
		/// in a protected method here because derived classes might need
		/// to use another mechanism to determine this info such as a flag
		/// in State.
		/// </summary>
		/// <returns></returns>
		protected bool IsProductOffsite()
		{
			return this.IsProductPropertyForDest("Offsite");
		}

		/// <summary>
		/// Used internally from IsProductDuplex and IsProductPremium to query the
		/// destination properties.
		/// </summary>
		/// <param name="propName"></param>
		/// <returns></returns>
		protected bool IsProductPropertyForDest( string propName )
		{
			string destName = null;

			string[] destinations = null;
			string mediaType = State["media-type"].ToString();
			string destCategory = (string)State["Destination"];
			if ( destCategory == null )
				destCategory = "";

			bool isBTC = false;
			if ( destCategory.Equals( "BehindTheCounterThermal" ) )
				isBTC = true;

			ProductSupportMgr.Mgr.GetProductDestinationsAvailable(_defaultProductID, mediaType, isBTC, out destinations );
			if (destinations != null && destinations.Length != 0)
			{
				// Just use the first
				destName = destinations[0];
			}
			string isDuplexStr = DestinationMgr.Mgr.GetPropertyForDestination( destName, propName );
			if ( null == isDuplexStr )
				return false;

			if (!isDuplexStr.ToLower().Equals("true")) 
				return false;

			return true;
		}

        /// <summary/>
        public override void EnteringForm()
		{
			Velneto.PM.MIKEObjects.MIKE mike = null;

			ISession theSession = SessionManager.Instance.GetTaskSession(base.State.TaskId);

			mike = theSession.GetBusinessObject("mike") as Velneto.PM.MIKEObjects.MIKE;
			_mike = mike;
			base.State["default-product"] = GetDisplayID;
			_defaultProductID = State["CURRENTPRODUCTID"].ToString();

			// New Duplex changes -- isDuplex on multiPage PhotoBook
			try
			{
				if ( State["media-type"].ToString() == "Hub" )
				{
                    _isDuplex = _isPremium = _isOffsite = false;
                    switch ( PhotoBookHelper.Instance.GetPhotobookFeatureType( this._defaultProductID ) )
                    {
                        case PhotoBookHelper.PhotobookFeatureType.Duplex:
                            this._isDuplex = true;
                            break;
                        case PhotoBookHelper.PhotobookFeatureType.DuplexPremium:
                        case PhotoBookHelper.PhotobookFeatureType.Premium:
                        case PhotoBookHelper.PhotobookFeatureType.PremiumOffsite:
                            this._isDuplex = this._isPremium = true;
                            break;
                        case PhotoBookHelper.PhotobookFeatureType.OffsiteOnly:
                            this._isOffsite = true;
                            break;
                        case PhotoBookHelper.PhotobookFeatureType.Simplex:
                        default:
                            break;
                    }
				}
				else
				{
					_isDuplex = IsProductDuplex();
					_isPremium = IsProductPremium();
					_isOffsite = IsProductOffsite();
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr("EnteringForm GetPhotobookFeatureType error: {0}", ex.Message );
			}

			IProductInstance[] products = mike.GetProducts(this._defaultProductID, State["application-name"].ToString());
			_logger.LogInfo("EneringForm: _defaultProductID=" + _defaultProductID);
			ProductInstanceIdentifier theID = null;
			if (products.Length > 0)
			{
				theID = State["PhotoBook-product-ID"] as ProductInstanceIdentifier;
				if (theID != null)
				{
					_logger.LogInfo("EnteringForm: theID=" + theID.InstanceID);
					if ( products.Length == 1 )
					{
						_PhotoBookProductInstance = products[0];
						_logger.LogInfo("EnteringForm, one product found");
						if ( _PhotoBookProductInstance == null )
							_logger.LogWarn("_PhotoBookProductInstance was null");
						else
							_logger.LogInfo("_PhotoBookProductInstance.Identifier=" + _PhotoBookProductInstance.Identifier.InstanceID +
								"\r\n_PhotoBookProductInstance.Type=" + _PhotoBookProductInstance.GetType().ToString() +
								"\r\n_PhotoBookProductInstance.ProductID=" + _PhotoBookProductInstance.ProductID +
								"\r\n_PhotoBookProductInstance.NumberOfItemsInProduct=" + _PhotoBookProductInstance.NumberOfItemsInProduct +
								"\r\n_PhotoBookProductInstance.WorkflowName=" + _PhotoBookProductInstance.WorkflowName );
					}
					else
					{
						_logger.LogWarn("Entering Form, " + products.Length + " products found" );
						for( int ii=0; ii < products.Length; ii++ )
						{
							IProductInstance aPI = products[ii];
							if ( aPI == null )
								_logger.LogWarn("aPI was null");
							else
								_logger.LogInfo("aPI.Identifier=" + aPI.Identifier.InstanceID +
									"\r\naPI.Type=" + aPI.GetType().ToString() +
									"\r\naPI.ProductID=" + aPI.ProductID +
									"\r\naPI.NumberOfItemsInProduct=" + aPI.NumberOfItemsInProduct +
									"\r\naPI.WorkflowName=" + aPI.WorkflowName );

							if ( aPI != null && aPI.Identifier.Equals( theID ) )
								_PhotoBookProductInstance = aPI;
						}
					}
				}
				else
				{
					_logger.LogWarn("EnteringForm: Product(s) where found but had no instanceID to match!");
					// Create a new PB Product since we can't find the one we created last time
					_PhotoBookProductInstance = CreatePhotoBookProduct();
					if ( _PhotoBookProductInstance == null )
						_logger.LogWarn("_PhotoBookProductInstance was null");
					else
						_logger.LogInfo("_PhotoBookProductInstance.Identifier=" + _PhotoBookProductInstance.Identifier.InstanceID +
							"\r\n_PhotoBookProductInstance.Type=" + _PhotoBookProductInstance.GetType().ToString() +
							"\r\n_PhotoBookProductInstance.ProductID=" + _PhotoBookProductInstance.ProductID +
							"\r\n_PhotoBookProductInstance.NumberOfItemsInProduct=" + _PhotoBookProductInstance.NumberOfItemsInProduct +
							"\r\n_PhotoBookProductInstance.WorkflowName=" + _PhotoBookProductInstance.WorkflowName );
				}
			}
			else // normal first time creation
			{
				_logger.LogInfo("EnteringForm: Normal first time creation");
				_PhotoBookProductInstance = CreatePhotoBookProduct();
				if ( _PhotoBookProductInstance == null )
					_logger.LogWarn("_PhotoBookProductInstance was null");
				else
					_logger.LogInfo("_PhotoBookProductInstance.Identifier=" + _PhotoBookProductInstance.Identifier.InstanceID +
						"\r\n_PhotoBookProductInstance.Type=" + _PhotoBookProductInstance.GetType().ToString() +
						"\r\n_PhotoBookProductInstance.ProductID=" + _PhotoBookProductInstance.ProductID +
						"\r\n_PhotoBookProductInstance.NumberOfItemsInProduct=" + _PhotoBookProductInstance.NumberOfItemsInProduct +
						"\r\n_PhotoBookProductInstance.WorkflowName=" + _PhotoBookProductInstance.WorkflowName );
			}
				
			if (!State.Contains("itembatch-information"))
			{
				_currentItemBatch = new ItemBatchInformation(State);
				if (_currentItemBatch.NumberOfProducts < 1)
				{
					// Even when no image sources were returned we would still get here.
					// Back up to avoid the screen crash that results from no images.
					_logger.LogWarn("ItemBatchInformation contains no valid images - backing up");
					_currentItemBatch = null;
					State.Remove("context-image-index");

					KioskMessageBox messageBox = new KioskMessageBox();
					messageBox.TextColor = System.Drawing.Color.White;
					messageBox.LabelDatabaseKeys = "Common.OK";
					messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
					messageBox.MessageDatabaseKey = "FormCheckForImages.Failure.NoImagesFound";
					messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
					messageBox.ShowDialog();

					HandlePrevious();
					return;
				}

				State["itembatch-information"] = _currentItemBatch;
				State.Remove("context-image-index");

			}
			else
			{
				_currentItemBatch = State["itembatch-information"] as ItemBatchInformation;

				// We came here from a modify image screen, we need to stick
				// our new SourceProduct into the list at the location of the context vs. current
				if (State["context-batch-info"] != null)
				{
					ItemBatchInformation tmpItemBatch = State["context-batch-info"] as ItemBatchInformation;
					if ( tmpItemBatch != null )
					{
						IProductItem productItem = tmpItemBatch.GetProductItem(0,0);
						int index = _currentItemBatch.FindItemIndex( productItem );
						if ( -1 != index )
							this.ThumbnailCache.FlushImage( index );
					}
					State.Remove("context-batch-info");
				}

				// Came to PB Select after removing items from the modify page
				if ( State["context-itembatch-info"] != null )
				{
					int location = (int)(State["context-image-index"]);

					ItemBatchInformation tmpItemBatch = State["context-itembatch-info"] as ItemBatchInformation;

					List<IProductItem>  sourceItemList = new List<IProductItem>();

					// Remove the items 1 at a time which ensures the images after the items will
					// not be removed from the batch.  This might be an issue should we find images
					// removed from a previous image in the list (since this batch was originally
					// built from an MIKE batch).
					for ( int ii=0; ii < tmpItemBatch.NumberOfProducts; ii++ )
					{
						IProductItem productItem = tmpItemBatch[ii];
						int index = _currentItemBatch.FindItemIndex( productItem );
						if ( -1 == index )
							sourceItemList.Add( productItem );
						else
						{
							this.ThumbnailCache.FlushImage( index );
						}
					}
					// Insert the item at the location they were removed from
					_currentItemBatch.InsertNewProductItems( sourceItemList, location );

					// This is complex.  The thumbnail cache might not have actually "seen" the 
					// items in its current state.  Since the location they were added could have
					// images immediatly preceeding the items added.  Thus force these items added
					// to now be added into the cacheImages with Null (so we get the thumbnail display.
					ArrayList addedLocations = new ArrayList( sourceItemList.Count);
					for ( int ii=0; ii < sourceItemList.Count; ii++ )
						addedLocations.Add( _currentItemBatch.FindItemIndex(sourceItemList[ii]) );

					addedLocations.Sort();

					for ( int ii=0; ii < addedLocations.Count; ii++ )
						InsertCacheImage( (int)addedLocations[ii] );

					IProductItem currentItem = tmpItemBatch[tmpItemBatch.SelectedIndex];
					location = _currentItemBatch.FindItemIndex( currentItem );
					
					// Only bump if additional items where added to the batch.
					if ( addedLocations.Count > 0 )
						location++;

					State["context-image-index"] = location;

					// Clean up state
					State.Remove("context-itembatch-info");
				}
			}

			// Init new pagination
			if ( _PhotoBookProductInstance != null && _PhotoBookProductInstance.NumberOfItemsInProduct > 0 )
				RemoveItemsOnPrevious();
				
			MarkVideoSourceProductsUnSelectable();

			_showResolutionWarning = false;

			_currentNumberOfPagesInBook = PhotoBookHelper.Instance.Current_PagesPerSingleBook;
            _currentNumberOfPagesInDuplexBook = PhotoBookHelper.Instance.Current_PagesPerDuplexBook;
			_currentNumberOfPagesInDuplexPremBook = PhotoBookHelper.Instance.Current_PagesPerPremiumBook;
			_currentNumberOfPagesInDuplexOffsiteBook = PhotoBookHelper.Instance.Current_PagesPerDuplexOffsiteBook;
			AllowAdditionalPages = true;
			AddFromDifferentMedia = false;
		}

		/// <summary>
		/// So derived classes can easily access this type of information.
		/// </summary>
		public virtual string GetDisplayID
		{
			get
			{
				return State["TNDisplayProductID"].ToString();
			}
		}

		/// <summary>
		/// Called from EnteringForm after we check to see if we have a PB-product returned from MIKE.
		/// This is a bit of a misnomer in that we're not actually removing the _items_ in this case (done
		/// to ensure pagination is recycled).  For the record, we really want to delete the product.  However
		/// that doesn't work since subsequent visits to this doesn't know the product Id (GetProducts(string, string)
		/// doesn't find this id and will therefore create a new photobook product)
		/// </summary>
		protected virtual void RemoveItemsOnPrevious()
		{
			IProductItem[] productItems;
			for ( int i=0; _currentItemBatch != null && i < _currentItemBatch.Count; i++ )
			{
				if ( GetThumbnailQuantity(i) > 0 )
				{
					productItems = this._PhotoBookProductInstance.GetProductItems();
					foreach ( IProductItem pi in productItems )
					{
						if ( pi == _currentItemBatch[i] )
						{
							_PhotoBookProductInstance.RemoveProductItem( pi );
							break;
						}
					}
				}
			}
		}

		/// <summary/>
		public virtual IProductInstance CreatePhotoBookProduct()
		{
			string destinationName = null;
			string[] destinations = null;
			string mediaType = State["media-type"].ToString();

			string destCategory = (string)State["Destination"];
			if ( destCategory == null )
				destCategory = "";

			bool isBTC = false;
			if ( destCategory.Equals( "BehindTheCounterThermal" ) )
				isBTC = true;

			ProductSupportMgr.Mgr.GetProductDestinationsAvailable(_defaultProductID, mediaType, isBTC, out destinations);
			if (destinations != null && destinations.Length != 0)
			{
				// Just use the first
				destinationName = destinations[0];
			}

            if (base.State.Contains("my-pictures-theme-choice"))
            {
                // TBP-3223 - Turn background use of user image on "by default" -- no way to choose NOT to use it.
				PhotoBookHelper.Instance.UseUserImageAsBackground = true;
				MyPicturesThemeChoice theMyPicturesThemeChoice = (MyPicturesThemeChoice)(base.State["my-pictures-theme-choice"]);
				switch ( theMyPicturesThemeChoice )
				{
					case MyPicturesThemeChoice.BlackAndWhite:
						PhotoBookHelper.Instance.BackgroundColorEffect = ColorEffectType.Bandw;
						break;

					case MyPicturesThemeChoice.Sepia:
						PhotoBookHelper.Instance.BackgroundColorEffect = ColorEffectType.Sepia;
						break;

					case MyPicturesThemeChoice.SoftColor:
						PhotoBookHelper.Instance.BackgroundColorEffect = ColorEffectType.Color;
						break;

					case MyPicturesThemeChoice.NotSelected:
						PhotoBookHelper.Instance.UseUserImageAsBackground = false;
						PhotoBookHelper.Instance.BackgroundColorEffect = ColorEffectType.None;
						break;
				}
            }
            else
            {
				PhotoBookHelper.Instance.UseUserImageAsBackground = false;
            }

			IProductInstance productInstance = this._mike.CreateProduct(_defaultProductID, destinationName, mediaType, State["application-name"].ToString());
			if ( productInstance is IPhotoBookProductInstance )
			{
				IPhotoBookProductInstance pb = productInstance as Velneto.PM.MIKEObjects.PhotoBookProductInstance;;
				pb.CreatePhotobook();

				if ( !PhotoBookHelper.Instance.PrintPageNumbers )
				{
					pb.PrintPageNumber = PhotoBookHelper.Instance.PrintPageNumbers;
				}

				if ( base.State.Contains("CCOV-BOOK-COVER-ID") )
				{
					string coverId = (string)base.State["CCOV-BOOK-COVER-ID"];
					pb.SetBookCover(coverId);
				}

                // K2 rework -- set service level appropriately
				if ( base.State.Contains("CurrentProductServiceLevel") )
                    ((IMultiPageProductInstance2)pb).SetGlobalAttribute("serviceLevel", (int)base.State["CurrentProductServiceLevel"]);
            }

			productInstance.Quantity = 1;

			// Mobile needs to support printing direct to KPC Media..  We use MediaSurface to accomplish
			// this, so MIKE needs some assistance in determining what to set here based upon the product and
			// application name;  Note that the media-surface key is used in D2K processing so support non-UI
			// only cases such as order submission in offline mode (no message bus pub/sub here).  K2 may not require
			// this knowledge - batch/media management will handle these cases.
			if ( mediaType.Equals( "lab" ) )
			{
				int val = Velneto.RetailPlatform.Config.Cfg.GetInt( "ProductSetup\\PrintFinish-to-MediaSurface", PhotoBookHelper.Instance.GetPrintFinish( _defaultProductID ) );
				productInstance.SetAttribute( "mediasurface", val );
			}


			_mike.AddProduct( productInstance );

			ProductInstanceIdentifier pid = productInstance.Identifier;
			State["PhotoBook-product-ID"] = pid;
			return productInstance;
		}

		/// <summary/>
		public override void SelectAll()
		{
			for (int i = 0; i < _currentItemBatch.Count; i++)
			{
				IProductItem item = _currentItemBatch[i];
				if (item != null && item.InputSource.Source is ImageSource)
				{
					IImageSourceHealthCheck imageHealthCheck = item.InputSource.Source as IImageSourceHealthCheck;
					if (imageHealthCheck != null)
					{
						// This uses a health check result to de-select items if they are currently
						// unhealthy.
						if (!imageHealthCheck.IsOK)
						{
							_currentItemBatch.MarkItemUnselectable(i);
						}
					}
				}
				if (_currentItemBatch.IsItemSelectable(i))
				{
					_currentItemBatch.SetProductQuantity(i, 1);
					ActiveUpsellHelper.Instance.quantityChanged(i, 1);
					if (!State.Contains("PhotoBook-firstindex"))
						State["PhotoBook-firstindex"] = i;
				}
			}
		}

		/// <summary/>
		public override void DeselectAll()
		{
			State.Remove("PhotoBook-firstindex");
			for (int i = 0; i < _currentItemBatch.Count; i++)
			{
				_currentItemBatch.SetProductQuantity(i, 0);
			}
		}

		/// <summary/>
		public override void SetThumbnailQuantity(int index, int quantity)
		{
			if (! State.Contains("PhotoBook-firstindex") )
			{
				if (quantity != 0)
					State["PhotoBook-firstindex"] = index;
			}
			else if (quantity == 0 && index == (int)State["PhotoBook-firstindex"])
				State.Remove("PhotoBook-firstindex");

			_currentItemBatch.SetProductQuantity(index, quantity);
			ActiveUpsellHelper.Instance.quantityChanged(index, quantity);
		}

		/// <summary/>
		override public int PrintsOrdered
		{
			get
			{
				return TotalImages;
			}
		}

		/// <summary/>
		override public int WidePrintsOrdered
		{
			get
			{
				return 0;
			}
		}

		/// <summary/>
		override public int TotalImages
		{
			get
			{
				int total = 0;
				for (int i = 0; _currentItemBatch != null && i < _currentItemBatch.Count; i++)
				{
					if ( GetThumbnailQuantity(i) > 0 )
						total++;
				}
				// We have to take these added just to the IPhotoBookProductInstance.
				int added = _PhotoBookProductInstance.NumberOfItemsInProduct;

				return total + added;
			}
		}

		/// <summary/>
		override public bool ShowMaxSelectable
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Added in 2.1 to deal with issues from 1.712v2 in findFirstDestCompatibleIP
		/// </summary>
		public bool AddFromDifferentMedia
		{
			get
			{
				return _addFromDifferentMedia;
			}
			set
			{
				_addFromDifferentMedia = value;
			}
		}


		#region FormBatchSelectTN6.IController implementation
	
		/// <summary/>
		public override bool MinimumProductQuantitiesOrdered( out string failedDestination )
		{
			failedDestination = null;

			return TotalImages > 0;
		}

		/// <summary/>
		public bool ShowBelowStandardNumPages
		{
			get
			{
				if ( this._isDuplex )
				{
					if ( this._isPremium )
						return TotalImages < ( PhotoBookHelper.Instance.Current_PagesPerPremiumBook - 1 );

					if ( this._isOffsite )
						return TotalImages < ( PhotoBookHelper.Instance.Current_PagesPerDuplexOffsiteBook - 1 );

					return TotalImages < ( PhotoBookHelper.Instance.Current_PagesPerDuplexBook - 1 );
				}

				return TotalImages < ( PhotoBookHelper.Instance.Current_PagesPerSingleBook - 1 );
			}
		}

		/// <summary/>
		public string BelowStandardPagesMessageKey { get { return "FormPhotoBookBatchSelect.BelowStandardPagesMessage"; } }

		#endregion FormBatchSelectTN6.IController implementation
		#region IFormController	

		/// <summary/>
		public override void HandleAction(int index)
		{
			State["context-image-index"] = index;
			HandleAction();
		}

        /// <summary/>
        public override void HandleAction()
        {
			State["itembatch-information"] = _currentItemBatch;
			PopulatePhotoBookProductInstance();
			if ( this.AddFromDifferentMedia )
			{
				// remove prior entry allowing bypass of UseSameMedia and send back to MoreImages
				if ( State.Contains("itembatch-information") )
					State.Remove( "itembatch-information" );

				if ( State.Contains("batch-information") )
					State.Remove( "batch-information" );

				if ( State.Contains("thumbnail-cache-table") )
					State.Remove( "thumbnail-cache-table" );

				if ( State.Contains("grouping-thumbnail-cache-table") )
					State.Remove( "grouping-thumbnail-cache-table" );

				if ( State.Contains("FormSelectInputByGroupChoices2") )
					State.Remove( "FormSelectInputByGroupChoices2" );

				if ( State.Contains("grouping-active-tab-index") )
					State.Remove( "grouping-active-tab-index" );

				if ( State.Contains("grouping-active-group-index") )
					State.Remove( "grouping-active-group-index" );

				if ( !State.Contains("FormUseSameMedia.Bypass") ) 
					State.Add( "FormUseSameMedia.Bypass", "true" ); 

				// NAVIGATE BACK TURBTO MORE IMAGES BUT BYPASS UseSameMedia
				Navigate( "moreimages" );
			}
			else
			{
				// Only continue with additional fancy pages if not going backwards
				PopulateAdditionalOptimalPages();

				base.HandleAction();
			}
		}

		/// <summary/>
		public virtual void PopulateAdditionalOptimalPages()
		{
			try
			{
				if ( PhotoBookHelper.Instance.EnableOptimalImagesPerPageCheck && State["optimal-extra-pages-needed"] != null )
				{
					int nExtraPages = (int)State["optimal-extra-pages-needed"];

					// Only if we need to add more
					if ( nExtraPages > 0 )
					{
						IPhotoBookProductInstance v1 = (IPhotoBookProductInstance)this._PhotoBookProductInstance;
						int CurrentNumberOfPages = v1.NumberOfStandardPages;
						int nDefaultNumPages = this.DefaultNumPages - ( ( this.HasTitlePage ) ? 1 : 0 );
						int nNumPagesWanted = nDefaultNumPages + nExtraPages;
						// We don't need to add more
						if ( CurrentNumberOfPages == nNumPagesWanted )
						{
							State.Remove("optimal-extra-pages-needed");
							return;
						}

						// Add the correct number of pages
						if ( CurrentNumberOfPages <= nNumPagesWanted )
						{
							int nPagesToAdd = nNumPagesWanted - CurrentNumberOfPages;

							for ( int ii=0; ii < nPagesToAdd ; ii++ ) 
								((IMultiPageProductInstance)v1).AddPage();
						}			
					}
					else
						State.Remove("optimal-extra-pages-needed");
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr("Exception in PopulateAdditionalOptimalPages() = " + ex.ToString());
			}
		}

		/// <summary/>
		public virtual void PopulatePhotoBookProductInstance()
		{
			IMultiPageProductInstance proxy = this._PhotoBookProductInstance as IMultiPageProductInstance;
			if (proxy == null )
			{
				this._logger.LogErr("FormPhotoBookSelectController::PopulatePhotoBookProductInstance - Could not cast " +
					"_PhotoBookProductInstance to IMultiPageProductInstance");
				return;
			}
			
            try 
            {
                int pbBase = -1;

                if (State.Contains("PhotoBook-firstindex")) 
                {
                    pbBase = (int)State["PhotoBook-firstindex"];
                    try 
                    {
                        AddProductItem(_currentItemBatch[pbBase]);
                    } 
                    catch (Exception) 
                    {
                    }
                    State.Remove("PhotoBook-firstindex");
                }

                for (int i = 0; i < _currentItemBatch.Count; i++) 
                {
                    if (GetThumbnailQuantity(i) > 0 && i != pbBase) 
                    {
                        try 
                        {
                            AddProductItem(_currentItemBatch[i]);
                        } 
                        catch (Exception) 
                        {
                        }
                    }
                }
            } 
            catch (Exception ex) 
            {
                _logger.LogErr("Exception in PopulatePhotoBookProductInstance() = " + ex.ToString());
            }
		}

		private void AddProductItem( IProductItem item )
		{			
			if ( item.InputSource.Source is ImageSource )
			{
				// cast to multipage b/c it matters which paganation scheme is in place
				IMultiPageProductInstance proxy = this._PhotoBookProductInstance as IMultiPageProductInstance;
				if (proxy == null )
				{
					this._logger.LogErr("FormPhotoBookSelectController::AddProductItem - Could not cast " +
						"_PhotoBookProductInstance to IMultiPageProductInstance");
					return;
				}
		
				if ( proxy.IsPageFull )
				{
					//go to the next page
					if ( proxy.CurrentPageIndex >= ( proxy.NumberofPagesInProduct - 1 ) )
						proxy.AddPage();

					proxy.CurrentPageIndex += 1;
				}


				_PhotoBookProductInstance.AddProductItem( item );
			}
			else
				this._logger.LogWarn( "AddProductItem():  Non-image source passed in." );
	
		}

		
		/// <summary/>
		public override void HandlePrevious()
		{
			State.Remove( "itembatch-information" );
			_currentItemBatch = null;

			State.Remove("PhotoBook-firstindex");
			State.Remove( "PhotoBook-product-ID" );
			try
			{
				IProductItem[] productItems = this._PhotoBookProductInstance.GetProductItems();
				foreach ( IProductItem pi in productItems ) this._PhotoBookProductInstance.RemoveProductItem( pi );

				_mike.RemoveProduct( _PhotoBookProductInstance );
				_mike.DeleteProduct( _PhotoBookProductInstance );
			}
			catch (Exception ex)
			{
				_logger.LogWarn(" removing current PhotoBook product from Mike: " + ex.ToString() );
			}
			_PhotoBookProductInstance = null;
			
			base.HandlePrevious();
		}

		/// <summary/>
		protected override void RestoreSessionCheckpoint()
		{
			// no-op
		}

		#endregion IFormController

		/// <summary/>
		public override string OrderTotal
		{
		    get	
		    { 
			    decimal amount = new decimal( 0 );
			
			    if ( _currentItemBatch != null )
			    {
				    amount = _currentItemBatch.PricingHelper.Total;
			    }
			    return PricingHelper.FormatAmount( amount ); 
		    }
		}

		/// <summary/>
		public override int NumberOfSelectableThumbnails 
		{
			get
			{
				if (_currentItemBatch != null)
				{
					return _currentItemBatch.NumberOfSelectableProducts;
				}
				return 0;
			}
		}

		/// <summary/>
		public int NumberOfSelectedThumbnails
		{
			get
			{
				int ctr = 0;
				for (int i = 0; _currentItemBatch != null && i < _currentItemBatch.Count; i++)
				{
					if ( this._currentItemBatch.IsItemSelectable(i) && this._currentItemBatch.GetProductQuantity(i) == 1 )					
						ctr++;
				}
				return ctr;
			}
		}

		// Mark Video SourceProducts as UnSelectable. 
		// This method will be used in the face of product restrictions.
		protected override void MarkVideoSourceProductsUnSelectable()
		{
			for (int i = 0; _currentItemBatch != null && i < _currentItemBatch.Count; i++)
			{		
				IProductItem item = _currentItemBatch.GetProductItem(i, 0);
				if (item != null && item.ItemIsValidForOutput)
				{
					// In the face of product restrictions, video source products are inherently
					// unselectable.
					if (item.InputSource.Source is VideoSource)
					{
						_currentItemBatch.MarkItemUnselectable(i);
					}
				}
			}
		}

		///<summary> check if supplied index represents a video source</summary>
		public override bool IsVideoSource(int index)
		{
			bool isVideoSource = false;
			if (index < _currentItemBatch.Count)
			{
				IProductItem item = _currentItemBatch.GetProductItem(index,0);
				if (item != null)
				{
					isVideoSource = (item.InputSource.Source is VideoSource);
				}
			}
			return isVideoSource;
		}

		///<summary> check if frame extraction is supported for the specified video source</summary>
		public override bool IsVideoFrameExtractionSupported(int index)
		{
			bool videoFrameExtractionSupported = false;
			if (index < _currentItemBatch.Count)
			{
				IProductItem item = _currentItemBatch.GetProductItem(index,0);
				if (item != null )
				{
					IVideoSource videoSource = item.InputSource.Source as IVideoSource;
					if (videoSource != null && videoSource.FrameExtractionSupported)
					{
						videoFrameExtractionSupported = true;
					}
				}
			}
			return videoFrameExtractionSupported;
		}

		/// <summary>
		/// Returns the duration of the video source as hh:mm:ss
		/// </summary>
		public override string VideoTime(int index)
		{
			string strHMSTime = "";
			try
			{
				if (index < _currentItemBatch.Count)
				{
					IProductItem item = _currentItemBatch.GetProductItem(index,0);
					if (item != null && item.InputSource.Source is Velneto.RetailPlatform.Imaging.ImageObjects.IVideoSource)
					{
						Velneto.RetailPlatform.Imaging.ImageObjects.IVideoSource videoSource = item.InputSource.Source as Velneto.RetailPlatform.Imaging.ImageObjects.IVideoSource;
						if ( videoSource != null )
						{
							// must verify that video source supports frame extraction; run on a platform supporting gstreamer
							// video pipeline for offline feature
							if ( videoSource.FrameExtractionSupported )
							{
								TimeSpan videoTime = videoSource.Duration;
								string strTemp = string.Format("{0:00}:{1:00}:{2:00}",
									videoTime.Hours, videoTime.Minutes, videoTime.Seconds);
								strHMSTime = strTemp;
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				_logger.LogErr("VideoTime - exception : {0}\n{1}", ex.Message, ex.StackTrace);
			}
			return strHMSTime;
		}

		/// <summary>
		/// Returns the video source format
		/// </summary>
		protected virtual string VideoFormat(int index)
		{
			string strVideoFormat = "";
			if (index < _currentItemBatch.Count)
			{
				IProductItem item = _currentItemBatch.GetProductItem(index,0);
				if (item != null && item.InputSource.Source is VideoSource)
				{
					Velneto.RetailPlatform.Imaging.ImageObjects.IVideoSource videoSource = item.InputSource.Source as Velneto.RetailPlatform.Imaging.ImageObjects.IVideoSource;
					if ( videoSource != null )
					{
						strVideoFormat = videoSource.Format;
					}
				}
			}
			return strVideoFormat;
		}

		/// <summary>
		/// Returns the video source Codec
		/// </summary>
		protected virtual string VideoCodec(int index)
		{
			string strVideoCodec = "";
			if (index < _currentItemBatch.Count)
			{
				IProductItem item = _currentItemBatch.GetProductItem(index,0);
				if (item != null && item.InputSource.Source is VideoSource)
				{
					Velneto.RetailPlatform.Imaging.ImageObjects.IVideoSource videoSource = item.InputSource.Source as Velneto.RetailPlatform.Imaging.ImageObjects.IVideoSource;
					if ( videoSource != null )
					{
						strVideoCodec = videoSource.Codec;
					}
				}
			}
			return strVideoCodec;
		}

		/// <summary>
		/// Invoked from the derived Controller
		/// </summary>
		/// <param name="index"></param>
		public override void ExtractVideoThumbnailClicked(int index)
		{
			if ( !IsVideoFrameExtractionSupported(index) )
			{
				string format = VideoFormat(index);
				string codec = VideoCodec(index);
				string unsupportedVideoFormatMsg = MediaSupport.Instance.GetTextStringSubst("FormVideoExtraction.UnSupportedVideoFormat", new string[]{format,codec});
				_logger.LogWarn("Video format is unsupported: format - " + format + ", codec - " + codec + " .");

				KioskMessageBox messageBox = new KioskMessageBox();
				messageBox.TextColor = System.Drawing.Color.White;
				messageBox.LabelDatabaseKeys = "Common.OK";
				messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
				messageBox.MessageDatabaseKey = unsupportedVideoFormatMsg;
				messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
				messageBox.ShowDialog();
				return;
			}

			State["itembatch-information"] = _currentItemBatch;

			ItemBatchInformation tempContext = new ItemBatchInformation(State, _currentItemBatch[index]);
			tempContext.SelectedIndex = 0;
			State["context-itembatch-info"] = tempContext;
			State["context-image-index"] = index;

			StopCaching();
			Navigate("extractVideo");
		}

		/// <summary/>
		public override int NumberOfThumbnails
		{
			get
			{
				if (_currentItemBatch == null)
				{
					return 0;
				}
				return _currentItemBatch.Count;
			}
		}

		/// <summary/>
		public override int MaximumPrintCount
		{
		    get
		    {
				return ImagesAllowedIncludingAdditionalPages;
		    }
		}

		/// <summary/>
		public override string GetPrintsExceededMessage(int maximum)
		{
			int over = TotalImages - maximum;
			string[] args = {maximum.ToString() , over.ToString()};

			return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("FormPhotoBookBatchSelect.TooManyImages", args);
		}


		/// <summary/>
		public virtual bool ExceededNumPages { get { return TotalImages > ImagesAllowedIncludingAdditionalPages; } }

		/// <summary/>
		public virtual int ImagesInStandardPhotoBook { get { return ((IMultiPageProductInstance)this._PhotoBookProductInstance).MaxItemsPerPage * ( PhotoBookHelper.Instance.Current_PagesPerBook-1 ) + 1; } }

		/// <summary>
		/// Changed to amend the problem of numbers shunted one page over
		/// </summary>
		protected virtual int ImagesAllowedIncludingAdditionalPages 
		{ 
			get 
			{ 
				// Note: Changed 4/27 for FB defect #11007.. PB always contains a "title page" so subtract that
				// is present..
                try
                {
                    if (this._isDuplex)
                    {
                        if (this._isPremium)
                            return ((IMultiPageProductInstance)this._PhotoBookProductInstance).MaxItemsPerPage * (this._currentNumberOfPagesInDuplexPremBook - ((this.HasTitlePage) ? 1 : 0));
                        else if (this._isOffsite)
							return ((IMultiPageProductInstance)this._PhotoBookProductInstance).MaxItemsPerPage * (this._currentNumberOfPagesInDuplexOffsiteBook - 1);
                        else
                            return ((IMultiPageProductInstance)this._PhotoBookProductInstance).MaxItemsPerPage * (this._currentNumberOfPagesInDuplexBook - 1);
                    }
                    else
                        return ((IMultiPageProductInstance)this._PhotoBookProductInstance).MaxItemsPerPage * (this._currentNumberOfPagesInBook - 1);
                }
                catch (Exception ex)
                {
                    this._logger.LogErr("Exception caught: " + ex.Message);
                    this._logger.LogErr("isDuplex=" + this._isDuplex);
                    this._logger.LogErr("isPremium=" + this._isPremium);
					this._logger.LogErr("isOffsite=" + this._isOffsite);
                    if (this._PhotoBookProductInstance == null)
                        this._logger.LogErr("_PhotoBookProductInstance was null"); 
                    else
                        this._logger.LogErr("_PhotoBookProductInstance.Identifier=" + this._PhotoBookProductInstance.Identifier.InstanceID 
                            + "\r\n_PhotoBookProductInstance.Type=" + this._PhotoBookProductInstance.GetType().ToString()
                            + "\r\n_PhotoBookProductInstance.ProductID=" + this._PhotoBookProductInstance.ProductID
                            + "\r\n_PhotoBookProductInstance.NumberOfItemsInProduct=" + this._PhotoBookProductInstance.NumberOfItemsInProduct
                            + "\r\n_PhotoBookProductInstance.WorkflowName=" + this._PhotoBookProductInstance.WorkflowName);
                    
					this._logger.LogErr("Stack:\r\n" + ex.StackTrace);

					throw new Exception("Unrecoverable Exception");// only way to trigger CrashStateHandler
                }
			} 
		}

		/// <summary/>
		public virtual string PagesExceededMessage
		{
			get
			{ 
				int exceededPages = TotalImages - MaximumPrintCount;
				string[] args = { exceededPages.ToString() };
				return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("FormPhotoBookBatchSelect.StandardpagesExceeded", args);
			}
		}

		/// <summary>
		/// set to true and the page count will be expanded to accomodate additional pages
		/// if by chance you decide on standard set to false
		/// </summary>
		public virtual bool AllowAdditionalPages 
		{
			get { return _allowAdditionalPages; }
			set 
			{ 
				if ( value ) 
				{
					if (this._isDuplex)
					{
						// Only add additional pages when the images exceed the pages available, so
						// the total number available is not overwritten after more were added.
						if ( TotalImages > ImagesAllowedIncludingAdditionalPages )
						{
							double nPagesNeeded = (double)(TotalImages - ImagesAllowedIncludingAdditionalPages) / (double)((IMultiPageProductInstance)this._PhotoBookProductInstance).MaxItemsPerPage;
							nPagesNeeded = System.Math.Ceiling( nPagesNeeded );

							if ( this._isPremium )
								this._currentNumberOfPagesInDuplexPremBook += (int)nPagesNeeded;

							else if ( this._isOffsite )
								this._currentNumberOfPagesInDuplexOffsiteBook += (int)nPagesNeeded;

							else
								this._currentNumberOfPagesInDuplexBook += (int)nPagesNeeded;
						}
					}
					else
					{
						if ( TotalImages > ImagesAllowedIncludingAdditionalPages )
						{
							double nPagesNeeded = (double)(TotalImages - ImagesAllowedIncludingAdditionalPages) / (double)((IMultiPageProductInstance)this._PhotoBookProductInstance).MaxItemsPerPage;
							nPagesNeeded = System.Math.Ceiling( nPagesNeeded );

							this._currentNumberOfPagesInBook += (int)nPagesNeeded;
						}
					}

					if (this._isDuplex)
					{
						if (this._isPremium)
						{
							if (this._currentNumberOfPagesInDuplexPremBook >= PhotoBookHelper.Instance.Current_MaxPagesPerPremiumBook)
							{
								this._currentNumberOfPagesInDuplexPremBook = PhotoBookHelper.Instance.Current_MaxPagesPerPremiumBook;
								this._allowAdditionalPages = false;
							}
						}
						else if (this._isOffsite)
						{
							if (this._currentNumberOfPagesInDuplexOffsiteBook >= PhotoBookHelper.Instance.Current_MaxPagesPerDuplexOffsiteBook)
							{
								this._currentNumberOfPagesInDuplexOffsiteBook = PhotoBookHelper.Instance.Current_MaxPagesPerDuplexOffsiteBook;
								this._allowAdditionalPages = false;
							}
						}
						else if (this._currentNumberOfPagesInDuplexBook >= PhotoBookHelper.Instance.Current_MaxPagesPerDuplexBook)
						{
							this._currentNumberOfPagesInDuplexBook = PhotoBookHelper.Instance.Current_MaxPagesPerDuplexBook;
							this._allowAdditionalPages = false;
						}
					}
					else
					{
						// retail limit -- keep at 72 or so until test rate and harddrive are active
						if (this._currentNumberOfPagesInBook >= PhotoBookHelper.Instance.Current_MaxPagesPerSingleBook)
						{
							this._currentNumberOfPagesInBook = PhotoBookHelper.Instance.Current_MaxPagesPerSingleBook;
							this._allowAdditionalPages = false;
						}
					}

					int theShift = 0;
					if ( this._isDuplex )
					{
						if (this._isPremium)
                            theShift = (this._currentNumberOfPagesInDuplexPremBook - (((IPhotoBookProductInstance)this._PhotoBookProductInstance).NumberOfStandardPages + ((HasTitlePage) ? 1 : 0)));
						else if (this._isOffsite)
							theShift = (this._currentNumberOfPagesInDuplexOffsiteBook - ((IMultiPageProductInstance)this._PhotoBookProductInstance).NumberofPagesInProduct);
						else
							theShift = (this._currentNumberOfPagesInDuplexBook - ((IMultiPageProductInstance)this._PhotoBookProductInstance).NumberofPagesInProduct);
					}
					else
						theShift = (this._currentNumberOfPagesInBook - ((IMultiPageProductInstance)this._PhotoBookProductInstance).NumberofPagesInProduct );

					for ( int ii = 0; ii < theShift; ii++ )
					{
						IMultiPageProductInstance proxy = this._PhotoBookProductInstance as IMultiPageProductInstance;
						proxy.AddPage();
					}

					// Sets max items at 1 more than ImagesAllowedIncludingAdditionalPages
                    ((IMultiPageProductInstance)this._PhotoBookProductInstance).SetMaxItems( ImagesAllowedIncludingAdditionalPages + 1);
				}
			}
		}

		/// <summary/>
		public override void EditThumbnailClicked(int index)
		{
			ItemBatchInformation tempContext = new ItemBatchInformation(State, _currentItemBatch[index]);
			tempContext.SelectedIndex = 0;

			int quantity = GetThumbnailQuantity(index);
			tempContext.Quantity = quantity;

			// this was the only way to get the desired effect of not decrementing the oitjuantity of the Tn
			// although the quantity is set to quantity
			tempContext.SetProductQuantity(0, quantity );

			tempContext.SequenceId = GetThumbnailID(index);
			// store
			State["context-batch-info"] = tempContext;
			State["context-image-index"] = index;
			
			StopCaching();
			Navigate("custom");
		}

		/// <summary>
		/// Important -- need to stop caching w/c the Tn is in somewhere.
		/// </summary>
		protected override void StopCaching()
		{
			if ( this.ThumbnailCache != null )
			{
				ThumbnailCache.StopCaching();
				ThumbnailCache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
			}
		}

		/// <summary/>
		public override void RotateThumbnailClicked(int index)
		{
			try
			{
				Velneto.PM.MIKEObjects.MIKE.RotateItem(this._currentItemBatch[index], 90, true);
				this.FlushCacheImage( index );
			}
			catch (Exception ex)
			{
				this._logger.LogErr("Exception when applying rotation to current item, exception = " + ex.ToString() );
			}
		}

		///<Summary>
		///</Summary>
		public override void RefreshCartTotals()
		{
			if ( _currentItemBatch != null )
				_currentItemBatch.PricingHelper.Refresh();
		}

		/// <summary/>
		public override string GetThumbnailFilename(int index)
		{
			return _currentItemBatch.GetItemFilename(index);
		}

		/// <summary/>
		public override int GetThumbnailQuantity(int index)
		{
			if (_currentItemBatch != null)
			{
				return _currentItemBatch.GetProductQuantity(index);
			}
			return 0;
		}

		/// <summary/>
		public override string GetThumbnailInfo(int index)
		{
			return " ";
		}

		/// <summary/>		
		public override string GetThumbnailID(int index)
		{
			return (index + 1).ToString();
		}

		/// <summary>
		/// Uses the base behaviour because FB just disables the stepper
		/// </summary>
		/// <param name="index"></param>
		public override void ChangeView1(int index)
		{
			base.ChangeView1 (index);
		}

		/// <summary>
		/// Uses the base behaviour because FB just disables the stepper
		/// </summary>
		/// <param name="index"></param>
		public override void ChangeView20(int index)
		{
			base.ChangeView20 (index);
		}

		/// <summary/>
		public override bool ShowWarningForThumbnail(int index)
		{
			return false;
		}

		/// <summary/>
		public override bool ShowQuickEnlargementButton()
		{
			return false;
		}

		/// <summary/>
		public override int FavoriteEnlargementCount
		{
			get
			{
				return 0;
			}
		}

		/// <summary/>
		public override bool EnlargementsEnabled
		{
			get
			{
				return false;
			}
		}

		/// <summary/>
		protected override ThumbnailCache ThumbnailCache
		{
			get
			{
				try
				{
					Hashtable theThumbnailCacheTable = ThumbnailCacheTable;
					string ts = ThumbnailSize.ToString();
					if (theThumbnailCacheTable.Contains(ts))
					{
						return (ThumbnailCache)theThumbnailCacheTable[ts];
					}
					
					ThumbnailCache thumbnailCache = new ThumbnailCache(_currentItemBatch, (uint)ThumbnailSize,
						_thumbsPerPage, CacheFuturePagesCount, CachePastPagesCount, 0, -1);

					// New code here to deal with PB Images on the 10" display..  Always set the sourcres to high-res.  Set to preview only in
					// the case where we're on 5:7 or 7:10 screens.  New code was putting cache resolution to Preview since we're 352 or so on first
					// and second navigation..  Could also have changed filter end to preview in the preview business object who lives one level 
					// below the photobook selection presenters.
					if ( this.ThumbnailSize > 250 ) 
						thumbnailCache.SourceRes = ImageSize.preview;
					
					theThumbnailCacheTable[ts] = thumbnailCache;
					return thumbnailCache;
				}
				catch (Exception ex)
				{
					_logger.LogErr("Exception trying to construct thumbnail cache; " + ex.ToString());
				}
				return null;
			}
		}

		/// <summary/>
		protected override void ThumbnailCache_OnImageReady( int pageIndex, int imageIndexWithinPage, int imageIndexOverall, System.Drawing.Image img )
		{	
			if (img != null)
			{
				try
				{
					// test the image
					System.Drawing.Size t = img.Size;
				}
				catch
				{
					return;
				}
			}

			if (img == null)
			{
				this._currentItemBatch.MarkItemUnselectable(imageIndexOverall);
			}

			if (pageIndex != this._currentPage)
			{
				return;
			}
					
			RaiseThumbnailReady( imageIndexOverall, img );
		}	

		#region FormBatchSelectTN6.IController11 Members

		/// <summary/>
		public virtual bool Interface11Supported
		{
			get 
			{
				return true;
			}
		}

		/// <summary/>
		public virtual bool DelayAddPagesDialog
		{
			get 
			{
				return PhotoBookHelper.Instance.DelayAddPagesDialog;
			}
		}

		/// <summary/>
		public virtual int NumPagesPastStandard
		{
			get
			{
				int numPagesPastStandard = 0;
				int imgCt						= this.TotalImages;
				int imgsPerPage					= ((IMultiPageProductInstance)this._PhotoBookProductInstance).MaxItemsPerPage;

				int defaultNumPages = this.DefaultNumPages - ( this.HasTitlePage ? 1 : 0);

				int stdPageCap					= defaultNumPages * imgsPerPage;
				if (imgCt > stdPageCap)
				{
					int nImages = (imgCt - stdPageCap);
					double double_numPagesPastStandard	= (double)((double)nImages / (double)imgsPerPage);
					numPagesPastStandard			= (int)System.Math.Ceiling( double_numPagesPastStandard );
				}
				return numPagesPastStandard;
			}
		}

		/// <summary/>
		public virtual int NumImagesPastStandard
		{
			get
			{
				int numImagesPastStandard = 0;
				int imgCt						= this.TotalImages;

				int defaultNumPages = this.DefaultNumPages - ( this.HasTitlePage ? 1 : 0);

				int imgsPerPage					= ((IMultiPageProductInstance)this._PhotoBookProductInstance).MaxItemsPerPage;
				int stdPageCap					= defaultNumPages * imgsPerPage;
				if (imgCt > stdPageCap)
				{
					numImagesPastStandard		= (imgCt - stdPageCap);
				}
				return numImagesPastStandard;
			}
		}

		/// <summary/>
		public virtual bool OptimalImagesPerPageEnabled
		{
			get 
			{
				return PhotoBookHelper.Instance.EnableOptimalImagesPerPageCheck;
			}
		}

		/// <summary/>
		public virtual int NumPagesPastStandardOptimal
		{
			get
			{
				int numPagesPastStandard = 0;
				int imgCt						= this.TotalImages;
				int iip = ((IPhotoBookProductInstance)this._PhotoBookProductInstance).IdealNumInputsPerPage;

				int defaultNumPages = this.DefaultNumPages - ( this.HasTitlePage ? 1 : 0);

				int idealPageCap				= defaultNumPages * iip;
				if (imgCt > idealPageCap)
				{
					int nImages = (imgCt - idealPageCap); 

					double double_numPagesPastStandard = (double)((double)nImages / (double)iip);	
					numPagesPastStandard = (int)System.Math.Ceiling( double_numPagesPastStandard );
				}

				// do this so we don't convey a recommendation beyond something the app could actually fulfill
				int maxNumPages = this.MaxNumPages;
				if ( numPagesPastStandard + DefaultNumPages > maxNumPages ) 
					numPagesPastStandard = maxNumPages - DefaultNumPages;
				return numPagesPastStandard;
			}
		}

		/// <summary>
		/// For OIP dialog display, a setter is appropriate here
		/// </summary>
		public virtual int OptimalAdditionalPagesNeeded
		{
			set
			{
				State["optimal-extra-pages-needed"] = value;
			}
		}

		/// <summary> messages for use with OIP popup - all words except placeholders</summary>
		public virtual string DialogTextOptimalOnly
		{
			get 
			{
				// Optimal order:
				// There are 2 fields for numbers to be inserted.

				// The suggested number of PB pages required to meet the ideal program image shift checi
				int numPagesPastStd		= this.NumPagesPastStandardOptimal;

				// The default number of pages
				int nDefaultNumPages	= this.DefaultNumPages;

				string[]	args2	= { numPagesPastStd.ToString()
										  ,nDefaultNumPages.ToString()
									};
				return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.OIP.DialogTextOptimalOnly", args2);

			}

		}

		/// <summary> messages for use with OIP popup - all words except placeholders</summary>
		public virtual string DialogTextAddPagesOnly
		{
			get 
			{ 
				// Add Pages Only (customZ cap scenerio):
				// There are 3 fields for numbers to be inserted.

				// The default number of pages
				int nDefaultNumPages	= this.DefaultNumPages;

				// The suggested number of PB pages required to meet the ideal program image shift checi
				int numPagesPastStd		= this.NumPagesPastStandard;

				// # images past standard to add to the std set of pages
				int imgCt				= this.NumImagesPastStandard;

				string[]	args2 = { nDefaultNumPages.ToString()
										  ,numPagesPastStd.ToString()
										  ,imgCt.ToString()
									};
				return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.OIP.DialogTextAddPagesOnly", args2);
			
			}
		}
	
		/// <summary> messages for use with OIP popup - all words except placeholders</summary>
		public virtual string DialogTextBothChoices
		{
			get 
			{ 
				// Both choices avaialble:
				// There are 4 fields for numbers to be inserted.

				// The default number of pages
				int nDefaultNumPages	= this.DefaultNumPages;

				// The suggested number of PB pages required to meet the ideal program image shift checi
				int numPagesPastStd		= this.NumPagesPastStandard;

				// The suggested number of PB pages required to meet the ideal program image shift checi
				int numPagesPastStdOptimal = this.NumPagesPastStandardOptimal;

				// # images past standard to add to the std set of pages
				int imgCt		= this.NumImagesPastStandard;

				string[]	args3 = { nDefaultNumPages.ToString()
										  ,numPagesPastStdOptimal.ToString()
										  ,numPagesPastStd.ToString()
										  ,imgCt.ToString()
									};

				return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.OIP.DialogTextBothChoices", args3);
			
			}
		}

		/// <summary>
		/// yes = true; no = false;
		/// </summary>
		public bool HasTitlePage
		{
			get
			{
				bool b = false;
				try
				{
					b = ((IPhotoBookProductInstance)this._PhotoBookProductInstance).HasTitlePage;
				}
				catch (Exception)
				{
				}
				return b;
			}
			
		}

		/// <summary/>
		public virtual int DefaultNumPages
		{
			get 
			{
				int defaultNumPages = PhotoBookHelper.Instance.Current_PagesPerSingleBook;
				if (this._isDuplex)
				{
					if (this._isPremium)
						defaultNumPages = PhotoBookHelper.Instance.Current_PagesPerPremiumBook;
					else if (this._isOffsite)
						defaultNumPages = PhotoBookHelper.Instance.Current_PagesPerDuplexOffsiteBook;
					else
						defaultNumPages = PhotoBookHelper.Instance.Current_PagesPerDuplexBook;
				}

				return defaultNumPages;
			}
		}

		/// <summary/>
		public virtual int MaxNumPages
		{
			get 
			{
				int maxNumPages = PhotoBookHelper.Instance.Current_MaxPagesPerSingleBook;
				if (this._isDuplex)
				{
					if (this._isPremium)
						maxNumPages = PhotoBookHelper.Instance.Current_MaxPagesPerPremiumBook; 
					else if (this._isOffsite)
						maxNumPages = PhotoBookHelper.Instance.Current_MaxPagesPerDuplexOffsiteBook; 
					else
						maxNumPages = PhotoBookHelper.Instance.Current_MaxPagesPerDuplexBook; 
				}

				return maxNumPages;
			}
		}
		#endregion FormBatchSelectTN6.IController11 Members
	}
}
