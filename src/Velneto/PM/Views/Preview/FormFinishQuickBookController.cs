/*
 * Backs the quick-book finish form, where the user sets the number of copies of a multi-page
 * product and sees its price. The constructor reads MIKE from the task session. EnteringForm must
 * run before the members that touch _mpProdInstance: it picks the product instance, snapshots its
 * quantity and page count, loads cached thumbnails and works out duplex support once.
 * ProductQuantity writes straight into the product instance, and ChangesMade compares that against
 * the snapshot. HandlePrevious removes an added filler page and clears the instance, so
 * EnteringForm is needed again after going back.
 */
using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// Summary description for FormFinishQuickBookController.
	/// </summary>
	public class FormFinishQuickBookController : KioskFormController, FormFinishQuickBook.IController
	{
		#region Private members

		private LoggingHelper _logger = new LoggingHelper("FormFinishQuickBookController");

		/// <summary>
		/// The product being finished; it is null until EnteringForm runs and is set back to null
		/// by HandlePrevious.
		/// </summary>
		protected IMultiPageProductInstance _mpProdInstance;

		protected bool _showResolutionWarning = false;
		/// <summary>
		/// Written by PageChanged, but nothing in this class reads it.
		/// </summary>
		private int _currentPage = 0;
		/// <summary>
		/// The quantity as it stood when the form was entered; ChangesMade compares the live
		/// quantity against it.
		/// </summary>
		private int _copyCount = 0;
		protected string _defaultProductID;

		protected ArrayList _cachedImages = null;

		//License information
		protected MIKE _mike = null;
		/// <summary>
		/// Fetched lazily from the session by the PricingHelper property.
		/// </summary>
		private PricingHelper _pricingHelper = null;

		private int _numPages = 0;
		private bool _isDuplex = false;
		#endregion Private members

		#region Construction and destruction

		public FormFinishQuickBookController( Navigator navigator )
			: base( navigator )
		{
			Velneto.PM.Common.Session.ISession session = SessionManager.Instance.GetTaskSession( State.TaskId );
			_mike = session.GetBusinessObject( "mike" ) as MIKE;
		}

		public void EnteringForm()
		{
			_defaultProductID = State["CURRENTPRODUCTID"].ToString();
			// if the app has been here from the shopping cart flow, use the
			// existing IProductInstance
			IProductInstance[] prodList = _mike.GetProducts( _defaultProductID, State["application-name"].ToString() );
			// With no matching products, _mpProdInstance, _copyCount and _numPages keep their
			// previous values.
			if( prodList.Length > 0 )
			{
				if( prodList.Length == 1 )
				{
					_mpProdInstance = prodList[0] as IMultiPageProductInstance;
				}
				else
				{
					IProductInstance prodInst;
					// When several instances share the product ID, the one whose identifier equals
					// the "ruckzuck-product-ID" in State is chosen; if none matches,
					// _mpProdInstance stays unchanged.
					ProductInstanceIdentifier pi = State["ruckzuck-product-ID"] as ProductInstanceIdentifier;
					for( int i = 0; i < prodList.Length; i++ )
					{
						prodInst = prodList[i];
						if ( prodInst.Identifier.Equals( pi ) )
						{
							_mpProdInstance = prodInst as IMultiPageProductInstance;
							break;
						}
					}
				}

				// The entry quantity is snapshotted here, so quantity edits made later show up in
				// ChangesMade.
				_copyCount = _mpProdInstance.Quantity;
				_numPages = _mpProdInstance.NumberofPagesInProduct;
			}

			_cachedImages = State["cached-thumbnails"] as ArrayList;

			// Duplex support is computed once per entry and cached for BookIsDuplex, because
			// IsDuplex queries product and destination managers on each read.
			_isDuplex = IsDuplex;
		}
		#endregion Construction and destruction

		#region IController Implementation

		/// <summary>
		/// used to populate relevant views
		/// </summary>
		public int NumberOfThumbnails
		{
			get
			{
				return _mpProdInstance.NumberofPagesInProduct;
			}
		}
		/// <summary>
		/// notification of view page being changed.
		/// </summary>
		/// <param name="newPageNumber"></param>
		public void PageChanged( int newPageNumber )
		{
			// The page number is only stored; nothing else in this class reacts to it.
			_currentPage = newPageNumber;
		}

		/// <summary>
		/// used to populate view
		/// </summary>
		public ArrayList CachedImageList
		{
			get { return _cachedImages; }
		}

		/// <summary>
		/// used to display warning
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public bool ShowWarningForThumbnail( int index )
		{
			return false;
		}

		/// <summary>
		/// Used to populate images from session
		/// </summary>
		public string DefaultProductID
		{
			get
			{
				return _defaultProductID;
			}
		}

		/// <summary>
		/// Total Number of Images selected
		/// </summary>
		public int PrintsOrdered
		{
			get
			{
				// Both this and TotalSelectedImages report the page count taken in EnteringForm,
				// not the copy count.
				return _numPages;
			}
		}

		/// <summary>
		/// used to update quantity in view
		/// </summary>
		public int TotalSelectedImages
		{
			get
			{
				return _numPages;
			}
		}



		/// <summary>
		/// Used to limit quantity selection to product limit
		/// </summary>
		public int MaximumPrintCount
		{
			get
			{
				if( State.Contains( "maximum-print-count" ) )
				{
					return ( int )State["maximum-print-count"];
				}
				// -1 signals that no maximum has been set in State.
				return -1;
			}
		}

		public int ProductQuantity
		{
			get
			{
				return _mpProdInstance.Quantity;
			}

			set
			{
				_mpProdInstance.Quantity = value;
			}
		}

		public int MaxBooksPerOrder
		{
			get
			{
				return PhotoBookHelper.Instance.Current_MaxBooksPerOrder;
			}
		}

		public bool ChangesMade
		{
			get
			{
				// Example: entered with 2 copies and changed to 3, this gives true; changed back
				// to 2, it gives false.
				return ( _copyCount == _mpProdInstance.Quantity ) ? false : true;
			}
		}

		public bool IsPricingEnabled
		{
			get
			{
				return PricingHelper.PricingEnabled;
			}
		}

		public virtual string OrderTotal
		{
			get
			{
				// Pricing is refreshed on each read, so the total is recomputed each time the view
				// asks for it.
				PricingHelper.Refresh();
				decimal orderTotal = PricingHelper.Total;

				return PricingHelper.FormatAmount( orderTotal );
			}
		}

		public bool BookIsDuplex
		{
			get
			{
				return _isDuplex;
			}
		}

		private bool IsDuplex
		{
			get
			{
				string mediaType = ( string ) State["media-type"];
				string[] destinationChoice;
				bool btctFlow= false;
				string outputdest = ( string ) State["Destination"];
				// Only the exact, case-sensitive "BehindTheCounterThermal" destination sets the
				// behind-the-counter flag passed to product support.
				if( outputdest != null && outputdest.Equals("BehindTheCounterThermal") )
				{
					btctFlow= true;
				}

				ProductSupportMgr.Mgr.GetProductDestinationsAvailable( _defaultProductID, mediaType, btctFlow, out destinationChoice );
				if( ( destinationChoice != null ) && ( destinationChoice.Length > 0 ) )
				{
					// The first destination available for the product replaces the one from State;
					// if none is returned, the State destination is checked instead.
					outputdest = destinationChoice[0];
				}

				//See if the dest. is duplex capable.
				string duplex = DestinationMgr.Mgr.GetPropertyForDestination( outputdest, "Duplex" );
				// A missing property or any value other than "true" (case-insensitive, so "TRUE"
				// counts) means the destination is not duplex.
				if( duplex == null )
				{
					return false;
				}
				else if( !duplex.ToLower().Equals( "true" ) )
				{
					return false;
				}
				return true;
			}
		}
		#endregion IController Implementation

		#region Override methods

		public override void HandleAction()
		{
			this.Navigate( ActionNavigateValue );
		}

		public override void HandlePrevious()
		{
			//if there was a filler page AND they are going back, then remove the filler page
			if( State.Contains( "rukzuk-fillerpage" ) )
			{
				// The flag is removed first, so the filler page is undone only once per flag.
				State.Remove( "rukzuk-fillerpage" );
				// The filler page is the last one; for example, with 12 pages this is index 11.
				// Only the first item on that page is removed before Trim.
				int index = _mpProdInstance.NumberofPagesInProduct - 1;
				IProductItem[] pageItems = _mpProdInstance.GetProductItemsForPage( index );
				_mpProdInstance.RemoveProductItemFromPage( index , pageItems[0] );
				_mpProdInstance.Trim();
				_mpProdInstance.UpdateForCart();

				// Assumes the cached thumbnail list is indexed by page, so the filler's thumbnail
				// sits at the same index.
				_cachedImages.RemoveAt( index );
			}
			// Cleared so that no instance from this visit is used until EnteringForm sets one
			// again.
			_mpProdInstance = null;
			base.HandlePrevious();
		}

		#endregion Override methods

		#region Protected methods
		protected PricingHelper PricingHelper
		{
			get
			{
				if( _pricingHelper == null )
				{
					Velneto.PM.Common.Session.ISession session = SessionManager.Instance.GetTaskSession( State.TaskId );
					// With no session, the helper stays null and the lookup is tried again on the
					// next read.
					if( session != null )
					{
						_pricingHelper = ( PricingHelper )session.GetBusinessObject( "pricing-helper" );
					}
				}
				return _pricingHelper;
			}
		}
		#endregion Protected methods
	}
}
