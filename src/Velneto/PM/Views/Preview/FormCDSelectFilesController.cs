namespace Velneto.PM.Views.Preview
{
	using System;
	using System.Collections;
	using Microsoft.ApplicationBlocks.UIProcess;
	using Velneto.PM.Common.Session;
	using Velneto.PM.MIKEObjects;
	using Velneto.PM.AppObjects;
	using Velneto.RetailPlatform.Input;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.OrderConverterInterfaces;

	#region class FormCDSelectTN6Controller
	/// <summary>
	/// Summary description for FormCDSelectTN6Controller.
	/// </summary>
    [System.CLSCompliant(false)]
	public class FormCDSelectTN6Controller : FormBatchSelectTN6Controller
	{
		private const string FLATBED_SCANNER_COLLECTION_STRING = "PrintScannerInputs";
		private const string BATCH_SCANNER_COLLECTION_STRING = "source-collection-docscanner0";

		private IProductInstance _CDProductInstance;
		private string _defaultProductID;

		private RetailerCDHelper _retailercdhelper;
		private SetupPictureCD _picturecdhelper;

		private bool _selectionFailure;

		#region constructor
		public FormCDSelectTN6Controller( Navigator navigator ) : base( navigator )
		{
			_retailercdhelper = new RetailerCDHelper();
			_picturecdhelper = new SetupPictureCD();
		}
		#endregion constructor

		#region Entering Form
		public override void EnteringForm()
		{
			if ( this.State.Contains( "input-device-filter-archiveCD" ) )
			{
				// filter to use our new JPEG archive CD that we came from
				this.State[ "input-device-filter" ] = this.State[ "input-device-filter-archiveCD" ];
			}

			_defaultProductID = this.State["default-product"].ToString();

			// in this mode our session object with our pictCD does NOT exist yet, it will get created in the code below
			// we need to know if the Session PictCD object was NOT created yet to later on know if we have to call SelectAll
			bool bFirstVisit = false;
			if ( !this.State.Contains( "FirstVisitTN6CD" ) )
			{
				bFirstVisit = true;
				// and create the session object for pictcd
				this.State.Add( "FirstVisitTN6CD", "" );
			}

			ISession iSession = SessionManager.Instance.GetTaskSession( this.State.TaskId);
			MIKE mike = iSession.GetBusinessObject("mike") as MIKE;

            if (!bFirstVisit)
            {

                IProductInstance[] prods = mike.GetProducts("", (string)this.State["application-name"]);
                int i;
                for (i = 0; i < prods.Length; i++)
                {
                    if (prods[i].AllowProductInShoppingCart && prods[i] is ICDProductInstance && prods[i].ClientData.Contains("RenderAllImages"))
                    {
                        prods[i].Quantity = 0;
                        mike.RemoveProduct(prods[i]);
                        break;
                    }
                }

                // get the default cd product id
                // if multiple cd's exist that can be the default with the given media type
                // we will just get the first that is the correct default id
                IProductInstance defaultCD = null;
                for (i = 0; i < prods.Length; i++)
                {
                    if (prods[i].AllowProductInShoppingCart && prods[i] is ICDProductInstance && prods[i].ProductID.Equals(_defaultProductID))
                    {
                        defaultCD = prods[i];
                        break;
                    }
                }

                if (defaultCD != null)
                {
                    _CDProductInstance = defaultCD;

                    if (_CDProductInstance.Quantity == 0)
                    {
                        _CDProductInstance.Quantity = 1;
                    }
                }
                else
                {
                    _CDProductInstance = CreateCDProduct();
                }
            }

			if( this.State.Contains( "context-batch-info" ) )
			{
				// coming back with the batch information of an edited item
				BatchInformation favoritesBatchInfo = (BatchInformation)this.State[ "context-batch-info" ];
				int enlargementIndex = (int)this.State[ "context-batch-index" ];

				base.State[ "CURRENTPRODUCTID" ] = base.State[ "default-product" ];

				if( this.State.Contains( "DontAllowProductInShoppingCart" ) )
				{
					this.State.Remove( "DontAllowProductInShoppingCart" );
				}

                System.Collections.Generic.List<IProductInstance> addedItems = new System.Collections.Generic.List<IProductInstance>();
				int currentBatchItemIndex = 0;
				for( int i = 0; i < favoritesBatchInfo.NumberOfProducts; i++ )
				{
					IProductInstance prod = favoritesBatchInfo[i];
					int batchCurrentIndex = _currentBatch.GetProductInstanceIndex( prod, currentBatchItemIndex ); // check if product instance already exists in the batch
					
					if( batchCurrentIndex == -1 )
					{
						addedItems.Add( prod );
					}
					else
					{
						currentBatchItemIndex = Math.Max( batchCurrentIndex - 10, 0 );
						FlushCacheImage( batchCurrentIndex );
					}
				}

				_currentBatch.InsertNewProducts( addedItems, enlargementIndex );

				// only update cache images for new image...
                System.Collections.ArrayList addedIndices = new System.Collections.ArrayList(addedItems.Count);
				for( int i = 0; i < addedItems.Count; i++ )
				{
					addedIndices.Add( _currentBatch.GetProductInstanceIndex( addedItems[i] ) );
				}
				// need to sort here, if not the cache images may be off given the wrong order.
				addedIndices.Sort();
				for( int i = 0; i < addedIndices.Count; i++ )
				{
					InsertCacheImage( (int)addedIndices[i] );
				}

				IProductInstance curProd = favoritesBatchInfo[favoritesBatchInfo.SelectedIndex];
				enlargementIndex = _currentBatch.GetProductInstanceIndex( curProd );

				this.State[ "context-image-index" ] = enlargementIndex;
				this.State.Remove( "context-batch-index" );
				this.State.Remove( "context-batch-info" );

				base.EnteringForm();
			}
			else
			{
				base.EnteringForm();
			}

			// Now if the 'firstVisitTN6CD' indicated this was the first time into Form_Preview (what we are doing here)
			// we need to select everything so our PicturecCD object is created with everything selected
			if( bFirstVisit )
			{	// if we come from FormContinue, we need to set the orders to 0
				
				for( int i = 0; i < _currentBatch.Count; i++ )
				{
					_currentBatch[i].AllowProductInShoppingCart = false;
				}
				
				_CDProductInstance = this.CreateCDProduct();
				
				try
				{
					this.SelectAllFromBatch();
				}
				catch (Exception)
				{
					
				}
			}
			else
			{
				// use the NumberOfCDsToBeCreated property
				int totalCDsToBeCreated = ((ICDProductInstance)_CDProductInstance).NumberOfCDsToBeCreated;
				int cdsThatAreSelected = 0;

				// check CDs that are selected...
				
				for( int i = 0; i < _currentBatch.Count; i++ )
				{
					if ( _currentBatch[i].AllowProductInShoppingCart == true)
					{
						cdsThatAreSelected++;
					}
					// we don't need to check any further
					if(cdsThatAreSelected > totalCDsToBeCreated)
					{
						break;
					}
				}
				// if they are not valid for this session, force them all off.
				if(cdsThatAreSelected > totalCDsToBeCreated)
				{
					for( int i = 0; i < _currentBatch.Count; i++ )
					{
						_currentBatch[i].AllowProductInShoppingCart = false;
					}
				}
			}
		}
		#endregion Entering Form

		#region Handle Action
		public override void HandleAction( int index )
		{
			this.State[ "default-product" ] = _defaultProductID;
			base.HandleAction (index);
			DeleteThumbnailCaches();
		}
		#endregion Handle Action

		#region Handle Previous
		public override void HandlePrevious()
		{
			this.State[ "default-product" ] = _defaultProductID;
			// Need to set the qty for all and then remove it to ensure the order converter removes the folders and such
			for(int index = 0; index < _currentBatch.Count; index++ )
			{
				_currentBatch.SetProductQuantity( index, 0 );
			}

			ISession iSession = SessionManager.Instance.GetTaskSession( this.State.TaskId );
			if (iSession != null)
			{
				MIKE mike = iSession.GetBusinessObject("mike") as MIKE;
				mike.RemoveProduct(_CDProductInstance);
			}

			_CDProductInstance = null;
			// and let the normal controller do the last bit
			base.HandlePrevious();

		}
		#endregion Handle Previous

		#region IMAGE QUANTTIY CALCULATION INFORMATION
		//
		//	IMAGE QUANTITY CALCULATION INFORMATION
		//
		public override int PrintsOrdered
		{
			get
			{
				int numberOfEnlargements = 0;

				if ( _CDProductInstance != null )
				{
					numberOfEnlargements = _CDProductInstance.Quantity;

					if (numberOfEnlargements > 0)
					{
						numberOfEnlargements = ((ICDProductInstance)_CDProductInstance).NumberOfCDsToBeCreated;
					}
				}
				return numberOfEnlargements;
			}
		}
		#endregion IMAGE QUANTTIY CALCULATION INFORMATION

		#region Edit Thumbnail Clicked
		public override void EditThumbnailClicked( int index )
		{
			// create a batch information class with the current index...
			// but indicate that we need to render all images

			try
			{
				string productID = _currentBatch[index].ProductID;

				BatchInformation batchInfo;
				if ( productID.Equals( "PictureCDArchive" ) || productID.Equals( "RetailerCDArchive" ) )
				{
					batchInfo = ReplaceUneditableProduct(index);
				}
				else
				{
					batchInfo = new BatchInformation( this.State, _currentBatch[index], true );
					batchInfo.SelectedIndex = batchInfo.GetProductInstanceIndex(_currentBatch[index]);
					batchInfo.AlwaysRenderOnItem = true;
					batchInfo.SelectAll();
				}

				this.State["context-batch-info"] = batchInfo;
				this.State["context-batch-index"] = index;
				this.State["CURRENTPRODUCTID"] = _currentBatch.GetProductProductID(index);
		
				StopCaching();
				this.Navigate( "custom" );
			}
			catch( Exception ex )
			{
				log.LogErr( "Exception when trying to edit current item, exception = " + ex.ToString() );
			}
		}
		#endregion Edit Thumbnail Clicked

		#region create video thumbnail
		public override void ExtractVideoThumbnailClicked(int index)
		{
            if (!IsVideoFrameExtractionSupported(index))
            {
                String format = this.VideoFormat(index);
                String vCodec = this.VideoCodec(index);
                String message = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst(
                    "FormVideoExtraction.UnSupportedVideoFormat", new String[] { format, vCodec });
                log.LogWarn("Video format is unsupported: format - " + format + ", codec - " + vCodec + " .");
                Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox warning1 = new KioskMessageBox();

                warning1.TextColor = System.Drawing.Color.White;
                warning1.LabelDatabaseKeys = "Common.OK";
                warning1.ButtonDatabaseKeys = "Dialog.Button.OK";
                warning1.MessageDatabaseKey = message;
                warning1.BackgroundDatabaseKey = "Dialog.Background.Alert";
                warning1.ShowDialog();

                return;
            }

            if (!this.State.Contains("DontAllowProductInShoppingCart"))
            {
                this.State.Add("DontAllowProductInShoppingCart", "true");
            }
            else
            {
                this.State["DontAllowProductInShoppingCart"] = "true";
            }


            BatchInformation batchInfo = new BatchInformation(this.State, _currentBatch[index], true);
            batchInfo.SelectedIndex = batchInfo.GetProductInstanceIndex(_currentBatch[index]);
            batchInfo.AlwaysRenderOnItem = true;

            this.State["context-batch-info"] = batchInfo;
            this.State["context-batch-index"] = index;

            StopCaching();
            this.Navigate( "extractVideo" );
		}
		#endregion create video thumbnail

		#region Rotate Thumbnail Clicked
        public override void RotateThumbnailClicked(int index)
        {
            // create a batch information class with the current index...
            // but indicate that we need to render all images

            try
            {
                string productID = _currentBatch[index].ProductID;

                if (productID.Equals("PictureCDArchive") || productID.Equals("RetailerCDArchive"))
                {
                    BatchInformation batchInfo = ReplaceUneditableProduct(index);
                    MIKE.RotateItem(batchInfo.GetProductItem(0, 0), 90, true);
                    FlushCacheImage(index);
                }
                else
                {
                    BatchInformation batchInfo = new BatchInformation(this.State, _currentBatch[index], true);
                    batchInfo.SelectedIndex = batchInfo.GetProductInstanceIndex(_currentBatch[index]);
                    batchInfo.AlwaysRenderOnItem = true;
                    batchInfo.SelectAll();
                    MIKE.RotateItem(batchInfo.GetProductItem(0, 0), 90, true);
                    FlushCacheImage(index);
                }
            }
            catch (Exception ex)
            {
                log.LogErr("Exception when applying rotation to current item, exception = " + ex.ToString());
            }
        }
        #endregion Rotate Thumbnail Clicked

		#region View Change methods
		public override void ChangeView1( int index )
		{
			// To make sure we will pass on the correct DisplayIndex we will persist the Display Product ID here
			this.State[ "default-product" ] = _defaultProductID;
			base.ChangeView1( index );
		}

		public override void ChangeView20( int index )
		{
			// To make sure we will pass on the correct DisplayIndex we will persist the Display Product ID here
			this.State[ "default-product" ] = _defaultProductID;
			base.ChangeView20( index );
		}

		public override void ChangeView6( int index )
		{
			// To make sure we will pass on the correct DisplayIndex we will persist the Display Product ID here
			this.State[ "default-product" ] = _defaultProductID;
			base.ChangeView6( index );
		}
		#endregion View Change methods

		#region OverSize Warning Information...
		public override bool ShowWarningForThumbnail(int index)
		{
			return false;
		}
		#endregion OverSize Warning Information...

		#region QuickEnlargement screen methods (from the FavoritesForm)
		public override bool ShowQuickEnlargementButton()
		{
			return false;
		}

		public override int FavoriteEnlargementCount
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// Not selectable but we can edit....
		/// </summary>
		public override bool EnlargementsEnabled
		{
			get
			{
				return false;
			}
		}
		#endregion QuickEnlargement screen methods

		#region MaximumPrintCount
		public override int MaximumPrintCount
		{
			get
			{
				int item;
				if (this.RetailerCDAppUsed)
				{
					//if retailerCD scenario then get the number of allowable given the reailer cd def
					item = _retailercdhelper.MaxCDs;
				}
				else
				{
					item = _picturecdhelper.MaxCDs;
				}
				this.State[ "maximum-print-count" ] = item;
				return item;
			}
		}
		#endregion

		#region QUANTITY AND SELECTION METHODS
		public override void SetThumbnailQuantity( int index, int quantity )
		{
			IProductItem[] items = _currentBatch[ index ].GetProductItems();

            if (items.Length > 0)
            {
                if (items[0].InputSource.Source is Velneto.RetailPlatform.Imaging.ImageObjects.ImageSource)
                {
                    ActiveUpsellHelper.Instance.quantityChanged(index, quantity);
                }
            }

			if( quantity >= 1 )
			{
				CanItemBeAddedResult canItemBeAdded = ((ICDProductInstance)_CDProductInstance).CanItemBeAdded( items[ 0 ] );

				if( canItemBeAdded == CanItemBeAddedResult.ItemCanBeAdded )
				{
					_CDProductInstance.AddProductItem( items[ 0 ] );
					_currentBatch.SetProductQuantity( index, quantity );

					if( this.TotalImages == 1 )
					{
						_CDProductInstance.Quantity = 1;
					}
					int percent = (int)( ( (double)index / (double)_currentBatch.Count ) * 100 );
					FireSelectAllProgress( percent );
				}
				else
				{
					string reason = "";

					if( canItemBeAdded == CanItemBeAddedResult.ItemTooLargeForCDCapacity )
					{
						IProductItem prodItem = _currentBatch.GetProductItem(index, 0);
						string filename = prodItem.InputSource.Source.OriginalFileName;
						reason = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst( "FormCDSelectFiles.FileTooBig", new string[]{filename} );
					}
					else if( canItemBeAdded == CanItemBeAddedResult.ItemCausesMaximumCDsToBeExceeded )
					{
						int maxCDs;

						if (this.RetailerCDAppUsed)
						{
							maxCDs = _retailercdhelper.MaxCDs;
						}
						else
						{
							maxCDs = _picturecdhelper.MaxCDs;
						}

						reason = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst( "FormCDSelectFiles.MaxCDsExceeded", new string[]{maxCDs.ToString()} );
						this.State["FormAddPicturesFromAnotherMedia.Bypass"] = "true";
						_selectionFailure = true;
					}

					FireSelectionResult( reason );
				}
			}
			else
			{
				try
				{
					_CDProductInstance.RemoveProductItem( items[ 0 ] );

					ISession iSession = SessionManager.Instance.GetTaskSession( this.State.TaskId ); //gets the current task
					Hashtable sessionObject = (Hashtable)iSession.GetBusinessObject( "session-state" ); //gets the current session object
					string currentInputSourceCollection = (string)sessionObject["current-input-source-collection"]; //gets the current input source

					if ( this.State.Contains("FormAddPicturesFromAnotherMedia.Bypass") && !currentInputSourceCollection.Equals(BATCH_SCANNER_COLLECTION_STRING))
					{
						this.State.Remove("FormAddPicturesFromAnotherMedia.Bypass");
					}
				}
				catch( Exception ex )
				{
					log.LogWarn( " _CDProductInstance.RemoveProductItem: " + ex.ToString() );
				}

				_currentBatch.SetProductQuantity( index, quantity );
				
				int percent = (int)( ( (double)index / (double)_currentBatch.Count ) * 100 );
				FireSelectAllProgress( percent );

				if( this.TotalImages == 0 )
				{
					_CDProductInstance.Quantity = 0;
				}
			}
		}

		public override void SelectAll()
		{
			_selectionFailure = false;
			for( int i = 0; i < _currentBatch.Count; i++ )
			{
				if( _currentBatch[i].Quantity == 0 )
				{
					SetThumbnailQuantity( i, 1 );

					// if something failed, we're done!
					if( _selectionFailure )
					{
						break;
					}
				}
			}

			FireSelectAllProgress( 100 );
		}

        /// <summary>
        /// Indicates whether select all operation requires to fire the progress information.
        /// It helps distinguish sync and async nature according to item counts. 
        /// </summary>
        public override bool NeedsSelectAllProgress
        {
            get { return true; }
        }

		/// <summary>
		/// For Scanner mode...everythings pre-selected, it could be any of 10 images that fail
		/// </summary>
		public void SelectAllFromBatch()
		{
			for( int i = 0; i < _currentBatch.Count; i++ )
			{
				if( _currentBatch[i].Quantity > 0 )
				{
					SetThumbnailQuantity( i, 1 );
					// if something failed, we're done!
					if( _selectionFailure )
					{
						break;
					}
				}
			}
		}

		public override void DeselectAll()
		{
			for( int i = 0; i < _currentBatch.Count; i++ )
			{
				SetThumbnailQuantity( i, 0 );
			}
			
			FireSelectAllProgress( 100 );
		}
		#endregion QUANTTIY AND SELECTION METHODS

		#region TotalImages Info
		public override int TotalImages
		{
			get
			{
				return _CDProductInstance.NumberOfItemsInProduct;
			}
		}
		#endregion TotalImages Info

		#region RetailerCD information
		/// <summary>
		/// Indicates whether we're using standard CD archive or retailer CD archive. 
		/// </summary>
		public override bool RetailerCDAppUsed
		{
			get
			{
				return _retailercdhelper.RetailerCDRequested( this.State.TaskId );
			}

		}
		#endregion RetailerCD information

		#region GetThumbnailID
		public override string GetThumbnailID(int index)
		{
			return ( index + 1 ).ToString();
		}
		#endregion GetThumbnailID

		#region EditableSource
        public override bool EditableSource(int index)
        {
            bool result = true;
            if (index < _currentBatch.Count)
            {
                IProductItem prodItem = _currentBatch.GetProductItem(index, 0);
                if (prodItem != null && prodItem.ItemIsValidForOutput
                    && prodItem.InputSource.Source is AudioSource)
                {
                    result = false;
                }
            }
            return result;
        }
		#endregion EditableSource

        #region IsVideoSource
        public override bool IsVideoSource(int index)
        {
            bool result = false;
            if (index < _currentBatch.Count)
            {
                IProductItem prodItem = _currentBatch.GetProductItem(index, 0);
                if (prodItem != null && prodItem.ItemIsValidForOutput)
                {
                    result = (prodItem.InputSource.Source is VideoSource);
                }
            }
            return result;
        }
        #endregion IsVideoSource

        #region CreateBatchInformation
        public override bool IsVideoSelectable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// This is to create batch information object
        /// </summary>
        /// <returns>a reference to the created batch info</returns>
        protected override BatchInformation CreateBatchInformation()
        {
            BatchInformation batch;
            // check the media source....
            ISession iSession = SessionManager.Instance.GetTaskSession( this.State.TaskId );
            Hashtable sessionObject = (Hashtable)iSession.GetBusinessObject( "session-state" );
            string currentInputSourceCollection = (string)sessionObject["current-input-source-collection"];
            
            if( currentInputSourceCollection.Equals( FLATBED_SCANNER_COLLECTION_STRING )
                || currentInputSourceCollection.Equals( BATCH_SCANNER_COLLECTION_STRING ) )
            {
                this.State[ "default-product" ] = base.State[ "CDDisplayProductID" ].ToString();
                batch = new BatchInformation( this.State, this.State[ "default-product" ].ToString(), true );
                this.State[ "default-product" ] = _defaultProductID;
            }
            else
            {
                batch = new BatchInformation( this.State, this.State[ "default-product" ].ToString(), true );
            }

            batch.AlwaysRenderOnItem = true;
            return batch;
        }

        protected override BatchInformation CreateBatchInformation( IProductInstance prod )
        {
            return new BatchInformation( this.State, prod ){ AlwaysRenderOnItem = true };
        }
        #endregion CreateBatchInformation

        #region MarkVideoSourceProductsUnSelectable
	    /// <summary>
        /// As a video source product is in a batch containning no other products,
        /// can not mark it unselectable.
        /// </summary>
        protected override void MarkVideoSourceProductsUnSelectable()
        {
        }
        #endregion MarkVideoSourceProductsUnSelectable

        #region Overrides
	    public override int NumberOfSelectableThumbnails
	    {
		    get
		    {
			    return _currentBatch.NumberOfSources;
		    }
	    }

        public override int NumberOfThumbnails
        {
            get
            {
                return _currentBatch.NumberOfSources;
            }
        }
        #endregion Overrides

        #region Internal functions
        /// <summary>
		/// Create a CDProduct.
		/// </summary>
		/// <returns>A cd product instance.</returns>
		IProductInstance CreateCDProduct()
		{
			string dest = null;
			string[] availableDest = null;
			string mediaType = this.State[ "media-type" ].ToString();
			bool behindTheCounter = false;
			try
			{
				string destination = (string)this.State["Destination"];
				if (destination.Equals("BehindTheCounterThermal"))
					behindTheCounter = true;
			}
			catch{ }
			Velneto.RetailPlatform.ProductSupport.ProductSupportMgr.Mgr.GetProductDestinationsAvailable( _defaultProductID, mediaType, behindTheCounter, out availableDest );
			//Always want to select lab, not DLS for CD,DVD
			if( availableDest != null && availableDest.Length > 0 )
			{
				foreach( string availDest in availableDest )
				{
					if (availDest.ToUpper() != "DLSCD")
					{
						dest = availDest;
						break;
					}
				}
			}

			ISession session = SessionManager.Instance.GetTaskSession( this.State.TaskId );
			MIKE mike = session.GetBusinessObject( "mike" ) as MIKE;
			IProductInstance cd = mike.CreateProduct( _defaultProductID, dest, mediaType, (string)this.State[ "application-name" ] );
			cd.Quantity = 0;
			mike.AddProduct( cd );

			return cd;
		}

        /// <summary>
        /// Update batch as well as CD product object, and replaced the uneditable product.
        /// </summary>
        /// <param name="index">The index of the item to be replaced.</param>
        /// <returns>Batch information object for specified index.</returns>
        private BatchInformation ReplaceUneditableProduct(int index)
        {
            // first remove the product item from current CD product_instance
            IProductItem[] prodItem = _currentBatch[index].GetProductItems();
            _CDProductInstance.RemoveProductItem(prodItem[0]);

            // then remove the archive cd produt instance from mike that is in batch
            base.State["default-product"] = base.State["CDDisplayProductID"].ToString();
            BatchInformation batchInfo = new BatchInformation(this.State,
                this.State["default-product"].ToString(), prodItem[0]);
            base.State["default-product"] = _defaultProductID;

            ISession iSession = SessionManager.Instance.GetTaskSession(this.State.TaskId);
            MIKE mike = iSession.GetBusinessObject("mike") as MIKE;
            mike.RemoveProduct(_currentBatch[index]);

            // now update the batch product instance with the new edit cd product_instance
            IProductInstance insProduct = batchInfo[0];
            _currentBatch.UpdateProduct(index, insProduct);

            // add product to the PicturecCD object
            prodItem = _currentBatch[index].GetProductItems();
            _CDProductInstance.AddProductItem(prodItem[0]);

            batchInfo.SelectedIndex = batchInfo.GetProductInstanceIndex(_currentBatch[index]);
            batchInfo.AlwaysRenderOnItem = true;
            batchInfo.SelectAll();
            return batchInfo;
        }
        #endregion Internal functions
    }
	#endregion FormCDSelectTN6Controller
}
