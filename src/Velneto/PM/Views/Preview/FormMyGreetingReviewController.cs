/*
 * Drives the greeting-card review screen. It resolves the product instance under review from task
 * State or from MIKE, classifies it as flat duplex or 4x8 thermal, and uses that kind to pick
 * minimum, maximum and step rules for the quantity, which lives on the product instance itself. It
 * also queues asynchronous renders of up to four card faces, and each finished bitmap goes out
 * through CardFaceReady and is kept for later disposal. EnteringForm must run before the quantity
 * members are used, because it sets the product-kind flags and clears the cached limits.
 * LeavingForm cancels pending renders, disposes the bitmaps and drops the cached product.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.Common.Session;
using Velneto.PM.EnablerManagement;
using Velneto.PM.MIKEObjects;
using Velneto.PM.ShoppingCart;

using Velneto.RetailPlatform;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;


using RenderThread = Velneto.RetailPlatform.Imaging.ImageObjects.RenderThread; // Avoid the RenderThread name conflict.

namespace Velneto.PM.Views.Preview
{
	// An instance of this class is tied to a FormMyGreetingReview instance, the general form on
	// top of which a card-specific review form is drawn (i.e. there are now two 'forms' displayed,
	// (FormMyGreetingReview) and a card review form (FormCardFrontReview etc.). FormMyGreetingReview
	// will call methods on the IController passed in to its constructor in response to user actions,
	// and will also raise events to the Controller to provide things like the quantity available
	// to show, how to display a bitmap etc.
	// In your card-specific review screens, when a new bitmap is ready, indexed properly
	// 0=front 1=inside-left 2=inside-right 3=back
	// as appropriate re: portrait vs. landscape, pass that along with the bitmap to the appropriate handler for
	// CardFaceReady.
	internal class FormMyGreetingReviewController : KioskFormController, FormMyGreetingReview.IController
	{
		public FormMyGreetingReviewController( Microsoft.ApplicationBlocks.UIProcess.Navigator navigator )
			: base( navigator )
		{
		}

		/// <summary>
		/// The steps run in order: the cached product is cleared so it reloads, the kind flags are
		/// set, the limit caches are cleared so they recompute from the new flags, and only then is
		/// the quantity initialized and rendering started.
		/// </summary>
		public virtual void EnteringForm()
		{
			DisposeBitmapsInUse();
			this.ProductInstance = null; // Force refresh..
            // Only HasBorder reads this identifier; without the key it keeps its previous value.
            if (State.Contains("CURRENTPRODUCTID"))
            {
                _productIdentifier = State["CURRENTPRODUCTID"].ToString();
            }
            // Is4x8Thermal is tested first, so the page count is consulted only for other
            // products.
            _is4x8Thermal = false;
            if (Is4x8Thermal())
            {
                _is4x8Thermal = true;
            }
            else if (ProductInstance.NumberofPagesInProduct == 2)
			{
				_isFlatDuplex = true;
			}
			else
			{
				_isFlatDuplex = false;
			}
            // The setting is copied for every product kind, but the limits use it only together
            // with _isFlatDuplex.
            if (GreetingCardsSettings.ForceEvenQuantitiesEnabled)
            {
                _forceEvenQuantityForFlatDuplex = true;
            }
            else
            {
                _forceEvenQuantityForFlatDuplex = false;
            }
			
			// Force refresh of cached quantity-related values:
			_copiesIncrement		= null;
			_minimumQuantity		= null;
			_maximunQuantity		= null;
			// InitializeQuantity reads MinimumQuantity, so it must follow the cache reset;
			// rendering only queues requests, and faces arrive later through CardFaceImageReady.
			InitializeQuantity();
			BeginRenderCardFaces();

			RaiseRefreshFields();
		}

		public virtual void LeavingForm()
		{
			// Pending renders are cancelled before the bitmaps are disposed, and the product is
			// dropped so the next EnteringForm reloads it.
			CancelOutstandingRenderRequests();
			DisposeBitmapsInUse();
			this.ProductInstance = null; // Release..
		}

		/// <summary>
		/// True only if a whole step fits: with 98 ordered, a step of 2 and a maximum of 99 this is
		/// false, although IncrementQuantity would still clamp up to 99.
		/// </summary>
		public virtual bool CanIncrementQuantity
		{
			get
			{
				return (CardsOrdered + this.CopiesIncrement <= this.MaximumQuantity);
			}
		}

		public virtual bool CanDecrementQuantity
		{
			get
			{
				return (CardsOrdered > this.MinimumQuantity);
			}
		}

		/// <summary>
		/// Adds one step and clamps: 97 plus a step of 5 with a maximum of 99 gives 99.
		/// </summary>
		public virtual void IncrementQuantity()
		{
			if (CardsOrdered < this.MaximumQuantity)
			{
				int val = CardsOrdered + this.CopiesIncrement;
				if (val > this.MaximumQuantity)
				{
					val = this.MaximumQuantity;
				}
				CardsOrdered = val;
			}
		}

		/// <summary>
		/// Subtracts one step and clamps at the minimum: 3 minus a step of 2 with a minimum of 2
		/// gives 2.
		/// </summary>
		public virtual void DecrementQuantity()
		{
			if (CardsOrdered > this.MinimumQuantity)
			{
				int val = CardsOrdered - this.CopiesIncrement;
				if (val < this.MinimumQuantity)
				{
					val = this.MinimumQuantity;
				}
				CardsOrdered = val;
			}
		}

		/// <summary>
		/// Clamps the requested count into the current limits. A value above the maximum first
		/// raises MaximumQuantityExceeded with the requested and limit values, while a value below
		/// the minimum is raised without notice.
		/// </summary>
		public virtual void SetCardsOrdered( int number )
		{
			// -1/negative value to reset quantity.
			// Some applications call this when "OK" is touched, which would result
			// in the ultimate Quantity retrived from State in the next app.
			if ( number < 0 )
			{
				// Removing the marker below lets the next InitializeQuantity apply the initial
				// quantity again, since 0 is at or below any minimum.
				CardsOrdered = 0; // Kind of arbitrary..reset to assumption/default.
				_isFlatDuplex = false; // This is base value from base class ctor.
				_is4x8Thermal = false; // From base class ctor.
				_copiesIncrement = null;
				_minimumQuantity = null;
                _maximunQuantity = null;
                State.Remove(DontSetQuantityMarker);
				return;
			}
			if ( number < this.MinimumQuantity )
			{
				number = this.MinimumQuantity;
			}
			if ( number > this.MaximumQuantity )
			{
				RaiseMaximumQuantityExceeded( number, this.MaximumQuantity );
				number = this.MaximumQuantity;
			}
			CardsOrdered = number;
		}

		/// <summary>
		/// The count is stored only on ProductInstance.Quantity; every set raises RefreshFields.
		/// </summary>
		public virtual int CardsOrdered
		{
			get { return ProductInstance.Quantity; }
			private set
			{
				ProductInstance.Quantity = value;
				RaiseRefreshFields();
			}
		}

		/// <summary>
		/// The pricing helper is refreshed on each read, so the value tracks the current quantity.
		/// </summary>
		public virtual int PrintsOrdered
		{
			get
			{
				PricingHelper.Refresh();
				return PricingHelper.PrintsOrdered( false );
			}
		}

		/// <summary>
		/// One- or two-page products count as 2 pages; anything larger counts as 4.
		/// </summary>
		public int CardPages
		{
			get
			{
                int pages = ProductInstance.NumberofPagesInProduct;
                if (pages <= 2)
                {
                    return 2;
                }
                return 4;
			}
		}

		public virtual string OrderTotal
		{
			get
			{
				PricingHelper.Refresh();
				decimal total = PricingHelper.Total;
				string formattedTotal = PricingHelper.FormatAmount( total );
				return formattedTotal;
			}
		}

		public virtual bool ShowOrderTotal
		{
			get { return PricingHelper.PricingEnabled; }
		}

		public virtual bool ShowPrintsOrdered
		{
			get { return true; }
		}

		/// <summary>
		/// Reads the product directly instead of the cached flags. A 4x8 thermal product uses the
		/// duplex thermal setting, a two-page product is hidden while even quantities are forced,
		/// and any other product uses the general setting.
		/// </summary>
		public virtual bool ShowCustomQuantityButton
		{
			get
			{
				bool showButton = false;
				// Clearing the cache makes every read of this property reload the product from
				// State or MIKE.
				ProductInstance = null; // Force refresh..
				if ( Is4x8Thermal())
				{
					showButton = GreetingCardsSettings.CustomQuantitiesEnabledDuplexThermal;
				}
				else if ( this.ProductInstance.NumberofPagesInProduct == 2	// Flat duplex
					&& GreetingCardsSettings.ForceEvenQuantitiesEnabled )
				{
					showButton = false;
				}
				else
				{
					showButton = GreetingCardsSettings.CustomQuantitiesEnabled;
				}
				return showButton;
			}
		}

        /// <summary>
        /// Returns false when the identifier taken from State in EnteringForm appears in either of
        /// the two specialty categories, and true when it appears in neither or is null.
        /// </summary>
        public bool HasBorder()
        {
            bool hasBorder = true;
            string prod = _productIdentifier;
            if (null != prod)
            {
                IBOFactory bofac = new BOFactory();
                IRowCollection rc = (IRowCollection)bofac.GetBO("CategoryToProductXRefCollection", true);
                IRow[] rows = rc.GetRows(true, "CategoryName = 'ProdCat_GreetingDuplexThermal_SpecialtyProducts'");
                foreach (IRow row in rows)
                {
                    string proditem = row["ProductIdentifier"].ToString();
                    if (proditem.Equals(prod))
                    {
                        hasBorder = false;
                        break;
                    }
                }
                rows = rc.GetRows(true, "CategoryName = 'ProdCat_GreetingCard_SpecialtyProducts'");
                foreach (IRow row in rows)
                {
                    string proditem = row["ProductIdentifier"].ToString();
                    if (proditem.Equals(prod))
                    {
                        hasBorder = false;
                        break;
                    }
                }
            }
            return hasBorder;
        }


		public event Action<int, Bitmap> CardFaceReady;
		public event EventHandler RefreshFields;

		public event Action<int, int> MaximumQuantityExceeded;

		/// <summary>
		/// Subscriber exceptions are logged and not rethrown, so a failing handler does not break
		/// the render callback or quantity update that raised the event; the two raisers below
		/// follow the same pattern.
		/// </summary>
		protected void RaiseCardFaceReady( int index, Bitmap bmp )
		{
			if ( CardFaceReady != null )
			{
				try
				{
					CardFaceReady( index, bmp );
				}
				catch ( Exception e )
				{
					LoggingHelper.LogErr( "Exception throw raising CardFaceReady(" + index + "," + bmp + "); " + e.ToString() );
				}
			}
		}

		protected void RaiseRefreshFields()
		{
			if ( RefreshFields != null )
			{
				try
				{
					RefreshFields( this, null );
				}
				catch ( Exception e )
				{
					LoggingHelper.LogErr( "Exception throw raising RefreshFields()" + e.ToString() );
				}
			}
		}

		protected void RaiseMaximumQuantityExceeded( int selected, int limit )
		{
			if ( MaximumQuantityExceeded != null )
			{
				try
				{
					MaximumQuantityExceeded( selected, limit );
				}
				catch ( Exception e )
				{
					LoggingHelper.LogErr( "Exception throw raising MaximumQuantityExceeded(selected=" + selected + ",limit=" + limit + "); " + e.ToString() );
				}
			}
		}


		//---------------------------------------------------------------------
		// protected/private

		protected LoggingHelper LoggingHelper
		{
			// Created on first use with the render name as its logging name.
			get
			{
				if ( this._loggingHelper == null )
				{
					this._loggingHelper = new LoggingHelper( FormMyGreetingReviewController.RenderQuestionName );
				}
				return this._loggingHelper;
			}
		}

		/// <summary>
		/// Cached until EnteringForm or a reset clears it. Forced-even flat duplex uses 100, and
		/// 4x8 thermal uses the State value (default 99) raised by one step when it is not
		/// divisible by the step; 99 with a step of 4 leaves remainder 3 and becomes 103. Other
		/// products use the State value as given.
		/// </summary>
		protected virtual int MaximumQuantity
		{
			get
			{
				if ( !this._maximunQuantity.HasValue )
				{
					if ( _isFlatDuplex && _forceEvenQuantityForFlatDuplex )
					{
						this._maximunQuantity = 100;
					}
					else if ( _is4x8Thermal )
					{
						this._maximunQuantity = GetStateInt( "maximum-print-count", 99 );
						int increment = GreetingCardsSettings.IncrementFactorDuplexThermal;
						if ( increment > 1 )
						{
							long remainder;
							Math.DivRem( (long) this._maximunQuantity.Value, (long) increment, out remainder );
							if ( remainder > 0 )
							{
								this._maximunQuantity += increment;
							}
						}
					}
					else
					{
						this._maximunQuantity = GetStateInt( "maximum-print-count", 99 );
					}
				}
				return this._maximunQuantity.Value;
			}
		}

		/// <summary>
		/// Forced-even flat duplex uses 2, 4x8 thermal uses its initial-quantity setting when above
		/// 1 and 1 otherwise, and other products read minimum-print-count with a default of 1.
		/// </summary>
		protected virtual int MinimumQuantity
		{
			get
			{
				if ( !this._minimumQuantity.HasValue )
				{
					if ( _isFlatDuplex && _forceEvenQuantityForFlatDuplex )
					{
						this._minimumQuantity = 2;
					}
					else if ( _is4x8Thermal )
					{
						this._minimumQuantity = 1;
						int iqDT = GreetingCardsSettings.InitialQuantityDuplexThermal;
						if ( iqDT > 1 )
						{
							this._minimumQuantity = iqDT;
						}
					}
					else
					{
						this._minimumQuantity = GetStateInt( "minimum-print-count", 1 );
					}
				}
				return this._minimumQuantity.Value;
			}
		}

		protected PricingHelper PricingHelper
		{
			get
			{
				// Fetched once from the task session and kept for the controller's lifetime; the
				// MIKE property below works the same way.
				if ( this._pricingHelper == null )
				{
					ISession session = SessionManager.Instance.GetTaskSession( this.State.TaskId );
					this._pricingHelper = (PricingHelper) session.GetBusinessObject( "pricing-helper" );
				}
				return this._pricingHelper;
			}
		}

		protected MIKE Mike
		{
			get
			{
				if ( this._mike == null )
				{
					ISession session = SessionManager.Instance.GetTaskSession( this.State.TaskId );
					this._mike = (MIKE) session.GetBusinessObject( "mike" );
				}
				return this._mike;
			}
		}

		/// <summary>
		/// Step sizes are 2 for forced-even flat duplex, the duplex thermal factor for 4x8 thermal,
		/// and the general factor otherwise; the setting is used as given.
		/// </summary>
		protected virtual int CopiesIncrement
		{
			get
			{
				if ( !this._copiesIncrement.HasValue )
				{
					if ( _isFlatDuplex && _forceEvenQuantityForFlatDuplex )
					{
						this._copiesIncrement = 2;
					}
					else if ( _is4x8Thermal )
					{
						this._copiesIncrement = GreetingCardsSettings.IncrementFactorDuplexThermal;
					}
					else
					{
						this._copiesIncrement = GreetingCardsSettings.IncrementFactor;
					}
				}
				return this._copiesIncrement.Value;
			}
		}

		/// <summary>
		/// Returns null when the key is absent or when the cast or constructor throws; the error is
		/// logged, and ProductInstance then falls back to a MIKE lookup.
		/// </summary>
		private ProductInstanceIdentifier GetInstanceIdentifier()
		{
			ProductInstanceIdentifier instanceIdentifier = null;
			try
			{
				if ( this.State.Contains( "MyGreetings-prod-identifier" ) )
				{
					int instid = (Int32) this.State[ "MyGreetings-prod-identifier" ];
					instanceIdentifier = new ProductInstanceIdentifier( instid ); // Will throw if new val can't be parsed..
				}
			}
			catch ( Exception e )
			{
				LoggingHelper.LogErr( "Error getting product InstanceID out of State: " + e.ToString() );
				instanceIdentifier = null;
			}
			return instanceIdentifier;
		}

		/// <summary>
		/// The product is resolved once and cached. An instance identifier in State is tried first,
		/// then the products MIKE lists for the current product ID and application name. If MIKE
		/// returns none, or the chosen instance is not multi-page, the getter throws.
		/// </summary>
		protected MultiPageProductInstance ProductInstance
		{
			get
			{
				if ( this._productInstance != null )
				{
					return this._productInstance;
				}

				// First, check for an already-in-app, in-progress prod instance to effect editing in context..
				ProductInstanceIdentifier	instanceIdentifier = GetInstanceIdentifier(); // One will only be specified if previously began. Null otherwise.
				if ( instanceIdentifier != null )
				{
					IProductInstance productInstance = this.Mike.ConvertProductInstanceID( instanceIdentifier );
					if ( productInstance != null )
					{
						this._productInstance = productInstance as MultiPageProductInstance;
						if ( this._productInstance == null )
						{
							LoggingHelper.LogErr( "Product instance identified in State is not MultiPageProductInstance" );
						}
					}
				}

				// If above block failed to get an instance ID from the State, first check for in-progress MyGreetings
				if ( this._productInstance == null )
				{
					string activeProductID		= GetStateString( "CURRENTPRODUCTID", "MissingProductID" );
					string activeApplicationName	= GetStateString( "application-name", "MissingApplicationName" );
					IProductInstance[] productInstances = this.Mike.GetProducts( activeProductID, activeApplicationName );
					if ( productInstances == null || productInstances.Length == 0 )
					{
						LoggingHelper.LogErr( "GetProduct called, but product instance not found in MIKE: productID="
							+ activeProductID + "; State[application-name]=" + activeApplicationName );
						throw new Exception( "Product instance not found in MIKE!" );
					}
					// When MIKE returns several instances, the last one in the array is used.
					this._productInstance = productInstances[productInstances.Length - 1] as MultiPageProductInstance;
					if ( this._productInstance == null )
					{
						throw new Exception( "Product instance is not MultiPageProductInstance" );
					}
				}

				return this._productInstance;
			}
			set
			{
				this._productInstance = value;
			}
		}

		protected string GetStateString( string key, string defaultValue )
		{
			string val = defaultValue;
			if ( State.Contains( key ) )
			{
				val = State[key].ToString();
			}
			return val;
		}

		/// <summary>
		/// A stored value that does not parse, such as "abc", is logged and the default is
		/// returned.
		/// </summary>
		protected int GetStateInt( string key, int defaultValue )
		{
			int val = defaultValue;
			if ( State.Contains( key ) )
			{
				string strint = State[key].ToString();
				try
				{
					val = int.Parse( strint );
				}
				catch
				{
					LoggingHelper.LogErr( "Could not convert State value to int: State[" + key + "]=" + strint );
					// Do nothing; use default
				}
			}
			return val;
		}

		protected virtual void InitializeQuantity()
		{
			// Certain values set below in Controller should not override
			// what was set by the Form that previously did something like
			// EndForm(AutosetNumberReviews,...) . This is set if the controller
			// is revisited from a form that said to set it, once. It is
			// reset back to original default assumption/mind-set
			// upon SetCardsOrdered(-1) .
			if ( State.Contains( DontSetQuantityMarker ) )
			{
				return;
			}
			// The quantity changes only when it is at or below the minimum, and the initial
			// setting is raised to the minimum when lower: a setting of 1 with a minimum of 2
			// orders 2.
			if ( CardsOrdered <= this.MinimumQuantity )
			{
				int initialQuantityFromSettings = 0;
				if ( _isFlatDuplex && _forceEvenQuantityForFlatDuplex )
				{
					initialQuantityFromSettings = 2;
				}
				else if ( _is4x8Thermal )
				{
					initialQuantityFromSettings = GreetingCardsSettings.InitialQuantityDuplexThermal;
				}
				else
				{
					initialQuantityFromSettings = GreetingCardsSettings.InitialQuantity;
				}
				if ( initialQuantityFromSettings < this.MinimumQuantity )
				{
					initialQuantityFromSettings = this.MinimumQuantity;
				}
				CardsOrdered = initialQuantityFromSettings;
			}
			// The marker is set even when the quantity was left unchanged, so later entries skip
			// initialization until SetCardsOrdered(-1) removes it.
			State[ DontSetQuantityMarker ] = "true";
		}

        /// <summary>
        /// Compares only the first row of the duplex thermal specialty category with the product ID
        /// and returns false on a match; IsDuplexThermal below applies the same test with the
        /// result inverted.
        /// </summary>
        public bool ShouldComputeBorder()
        {
            bool retValue = true;
            string prod = ProductInstance.ProductID;
            if (null != prod)
            {

                IBOFactory bofac = new BOFactory();
                IRowCollection rc = (IRowCollection)bofac.GetBO("CategoryToProductXRefCollection", true);
                IRow[] rows = rc.GetRows(true, "CategoryName = 'ProdCat_GreetingDuplexThermal_SpecialtyProducts'");
                if (rows.Length > 0)
                {
                    string proditem = rows[0]["ProductIdentifier"].ToString();
                    if (proditem.Equals(prod))
                    {
                        retValue = false;
                    }
                }
            }
            return retValue;
        }

        private bool IsDuplexThermal()
        {
            bool retValue = false;
            string prod = ProductInstance.ProductID;
            if (null != prod)
            {

                IBOFactory bofac = new BOFactory();
                IRowCollection rc = (IRowCollection)bofac.GetBO("CategoryToProductXRefCollection", true);
                IRow[] rows = rc.GetRows(true, "CategoryName = 'ProdCat_GreetingDuplexThermal_SpecialtyProducts'");
                if (rows.Length > 0)
                {
                    string proditem = rows[0]["ProductIdentifier"].ToString();
                    if (proditem.Equals(prod))
                    {
                        retValue = true;
                    }
                }
            }
            return retValue;
        }

        public double GetProductWidth()
        {
            double retValue = 0;
            string prod = ProductInstance.ProductID;
            if (null != prod)
            {
                IBOFactory bofac = new BOFactory();
                IRowCollection rc = (IRowCollection)bofac.GetBO("ProductInfoCollection", true);
                // Single quotes are doubled so the ID stays one literal in the filter expression;
                // with no matching row the width stays 0, and GetProductHeight below does the same
                // with PageHeight.
                IRow[] rows = rc.GetRows(true, "ProductIdentifier = '" + prod.Replace("'", "''") + "'");
                if (rows.Length > 0)
                {
                    string proditem = rows[0]["PageWidth"].ToString();
                    retValue = Convert.ToDouble(proditem);
                }
            }
            return retValue;
        }

        public double GetProductHeight()
        {
            double retValue = 0;
            string prod = ProductInstance.ProductID;
            if (null != prod)
            {
                IBOFactory bofac = new BOFactory();
                IRowCollection rc = (IRowCollection)bofac.GetBO("ProductInfoCollection", true);
                IRow[] rows = rc.GetRows(true, "ProductIdentifier = '" + prod.Replace("'", "''") + "'");
                if (rows.Length > 0)
                {
                    string proditem = rows[0]["PageHeight"].ToString();
                    retValue = Convert.ToDouble(proditem);
                }
            }
            return retValue;
        }


		/// <summary>
		/// Renders at most four faces, one for each page the product has. For products with more
		/// than two pages, each form slot is mapped through _form2ProductIndexMap, so slots 0 to 3
		/// show product pages 0, 3, 2 and 1. With one or two pages, each slot shows the page with
		/// the same index.
		/// </summary>
		private void BeginRenderCardFaces()
		{
			// Kick off async render to get card review thumbnails..
			int numPages = Math.Min( FormMyGreetingReviewController.ExpectedPages, ProductInstance.NumberofPagesInProduct );
			for ( int formPageIndex = 0; formPageIndex < numPages; formPageIndex++ )
			{
				int prodPageIndex = formPageIndex;
				if ( numPages > 2 )
				{
					prodPageIndex = _form2ProductIndexMap[formPageIndex];
				}
				SubmitCardFaceRenderRequest( prodPageIndex, formPageIndex );
			}
		}

		private void SubmitCardFaceRenderRequest( int prodPageIndex, int formPageIndex )
		{
			// The page is chosen by moving the shared instance's current index, so GetPage must
			// follow immediately; a page that is not IRenderable gets no request.
			this.ProductInstance.CurrentPageIndex = prodPageIndex;
			IRenderable renderable = this.ProductInstance.GetPage() as IRenderable;
			if ( renderable != null )
			{
				MyRenderRequest request = new MyRenderRequest( FormMyGreetingReviewController.RenderQuestionName,
					renderable, new RenderRequest.RenderDoneHandler( CardFaceImageReady ),
					(uint) FormMyGreetingReviewController.MaxRenderSize );
				request.Index = formPageIndex;
				request.InputRes = Velneto.RetailPlatform.Imaging.Common.ImageSize.medium_max_size;

				// The request carries the form slot in Index so the callback knows which face it
				// rendered.
				RenderThread.Queue.Add( request );

				// The completion callback also changes this list, so every access takes the lock.
				lock ( _outstandingRequests )
				{
					_outstandingRequests.Add( request );
				}
			}
		}

		/// <summary>
		/// Runs when a render completes. It unsubscribes, drops the request from the outstanding
		/// list, rejects null or unusable bitmaps with only a log entry, and otherwise raises
		/// CardFaceReady before keeping the bitmap for disposal.
		/// </summary>
		private void CardFaceImageReady( RenderRequest req, RenderDoneEventArgs renderInfo )
		{
			MyRenderRequest request = req as MyRenderRequest;
			if ( req != null )
			{
				req.OnRenderDone -= new RenderRequest.RenderDoneHandler( CardFaceImageReady );
				lock ( _outstandingRequests )
				{
					_outstandingRequests.Remove( req );
				}

				int index = request.Index;
				Bitmap productPageBitmap = renderInfo.RenderedImage as Bitmap;
				if ( productPageBitmap == null )
				{
					LoggingHelper.LogErr( "Null image returned for page " + index + " ([0]=front [1]=inside-left/top [2]=inside-right/bottom [3]=back); render status=" + renderInfo.Status );
					return;
				}
				if ( ! CheckBitmap( productPageBitmap ) )
				{
					LoggingHelper.LogErr( "Invalid image returned for page " + index + " ([0]=front [1]=inside-left/top [2]=inside-right/bottom [3]=back); render status=" + renderInfo.Status );
					productPageBitmap = null;
					return;
				}

				// Pass along to the screen, still in MyGreetings context:
				RaiseCardFaceReady( index, productPageBitmap );
				// Bitmaps handed to subscribers are disposed by the next EnteringForm or
				// LeavingForm, so subscribers cannot rely on them after that.
				_bitmapsInUse.Add( productPageBitmap );
			}
		}

		/// <summary>
		/// Reading Width throws for a disposed or invalid GDI+ bitmap, so any exception marks it
		/// unusable.
		/// </summary>
		private bool CheckBitmap( Bitmap bitmap )
		{
			bool isGood = true;
			try
			{
				// Force a check of the bitmap; it gets disposed elsewhere..
				int width = bitmap.Width;
			}
			catch
			{
				isGood = false;
			}
			return isGood;
		}

		private void CancelOutstandingRenderRequests()
		{
			try
			{
				RenderThread.Queue.Delete( _outstandingRequests.ToArray() );
			}
			finally
			{
				// The list is cleared in finally, so it empties even if deleting from the render
				// queue throws.
				lock ( _outstandingRequests )
				{
					_outstandingRequests.Clear();
				}
			}
		}

		/// <summary>
		/// Nulls the caller's variable through ref, and disposal errors are swallowed.
		/// </summary>
		private static void DisposeBitmap( ref Bitmap bitmap )
		{
			if ( bitmap != null )
			{
				try
				{
					bitmap.Dispose();
				}
				catch
				{
					// Do nothing - gc will take care of it..
				}
				bitmap = null;
			}
		}

		private void DisposeBitmapsInUse()
		{
			foreach ( Bitmap bitmap in this._bitmapsInUse )
			{
				// A foreach iteration variable cannot be passed by ref, so it is copied first.
				Bitmap b = bitmap;
				DisposeBitmap( ref b );
			}
			this._bitmapsInUse.Clear();
		}
        private bool Is4x8Thermal()
        {
            bool isTN4x8Thermal = false;
            string currentProduct = null;
            currentProduct = ProductInstance.ProductID;
            if (null != currentProduct)
            {
                IBOFactory bofac = new BOFactory();
                IRowCollection rc = (IRowCollection)bofac.GetBO("CategoryToProductXRefCollection", true);
                // The product counts as 4x8 thermal when any row of this category lists its ID;
                // the row collection is disposed only when the ID is non-null.
                IRow[] rows = rc.GetRows(true, "CategoryName = 'ProdCat_Greetings4x8Thermal'");
                if (rows.Length > 0)
                {
                    foreach (IRow row in rows)
                    {
                        string proddesc = row["ProductIdentifier"].ToString();
                        if (proddesc.Equals(currentProduct))
                        {
                            isTN4x8Thermal = true;
                            break;
                        }
                    }
                }
                rc.Dispose();
            }
            return isTN4x8Thermal;
        }

		//---------------------------------------------------------------------
		// Member-vars

		private int[]							_form2ProductIndexMap = new int[] { 0, 3, 2, 1 }; // Flip, rather than scoot..

		/// <summary>
		/// Caps the renders at four faces: front, inside left, inside right and back.
		/// </summary>
		private const int						ExpectedPages		= 4;
		private const int						MaxRenderSize		= 700;
		/// <summary>
		/// Used as the logging name and as the name on each render request.
		/// </summary>
		private const string					RenderQuestionName	= "FormMyGreetingReviewController";

        // Marker used to determine if default ctor state is being used or state was forced in by client..
        private const string                    DontSetQuantityMarker = "MyGreetingReview.DonSetQuantity";

		private LoggingHelper					_loggingHelper;
		private PricingHelper					_pricingHelper;
		private MIKE							_mike;
		private MultiPageProductInstance		_productInstance;
		private bool							_forceEvenQuantityForFlatDuplex;
		private bool							_isFlatDuplex;
		private bool							_is4x8Thermal;
        private string                          _productIdentifier = "";

		/// <summary>
		/// Null means the value is not yet computed; the getters fill these in from the current
		/// product-kind flags.
		/// </summary>
		private int?							_copiesIncrement	= null;
		private int?							_minimumQuantity	= null;
		private int?							_maximunQuantity	= null;

		/// <summary>
		/// Holds the queued renders so LeavingForm can cancel them; access is locked because render
		/// completions remove entries.
		/// </summary>
		private List<RenderRequest>				_outstandingRequests	= new List<RenderRequest>();
		private List<Bitmap>					_bitmapsInUse			= new List<Bitmap>();
	}
}
