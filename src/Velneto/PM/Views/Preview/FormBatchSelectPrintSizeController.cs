/*
 * Records the print size (product) the user picks for a batch order and continues.
 * ThinkAndNavigate looks up the products already in the MIKE business object for the current
 * application name. If any of them differs from the chosen product, it discards the batch
 * information and all thumbnail caches in State before storing the new product ID.
 * AvailableOptions simply delegates to PreviewCommonControllerHelper built over the same State.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// This form controller is used to manage the batch select print size form.  On this form, no products have been
	///  chosen by the user yet (until they make their selection), so we can simply set default-product to the product
	///  they have chosen.  
	/// </summary>
	public class FormBatchSelectPrintSizeController : KioskFormController, FormBatchSelectPrintSize.IController
	{
		private LoggingHelper _logger = new LoggingHelper( "FormBatchSelectPrintSizeController" );

		public FormBatchSelectPrintSizeController( Navigator navigator )
			: base( navigator )
		{
		}

		#region IController Members

		public System.Collections.ArrayList AvailableOptions()
		{
			PreviewCommonControllerHelper previewCommonControllerHelper = new PreviewCommonControllerHelper( State );
			return previewCommonControllerHelper.AvailableOptions();
		}

		public void ThinkAndNavigate( string productid )
		{
			bool productChanged = false;

			Velneto.PM.Common.Session.ISession session = SessionManager.Instance.GetTaskSession( State.TaskId );
			MIKE mike = session.GetBusinessObject( "mike" ) as MIKE;

			string serviceType1 = "";
			// State must hold "application-name", because ToString on a missing entry throws
			// before any product lookup.
			string applicationName = State["application-name"].ToString();

			// The flag is compared case-insensitively, so "True" and "TRUE" both trigger the
			// longer name.
			if( State.Contains( "RefreshProducts" ) && State["RefreshProducts"].ToString().ToLower().Equals( "true" ) )
			{
				if( State.Contains( "service-type" ) && ( State["service-type"] != null ) )
				{
					serviceType1 = "-SL" + State["service-type"].ToString();
				}
				// Example: name "Kiosk", default-product "P4", service-type "2" gives
				// "KioskP4-SL2"; without a service type it gives "KioskP4".
				applicationName = applicationName + State["default-product"] + serviceType1;
			}

			// A single product whose ID differs is enough to mark a change; an empty product list
			// leaves productChanged false and keeps all images.
			foreach( IProductInstance prod in mike.GetProducts( "", applicationName ) )
			{
				if( prod.ProductID != productid )
				{
					productChanged = true;
					break;
				}
			}

			//if product has changed, throw away all images and start fresh
			if( productChanged )
			{
				if( State.Contains( "batch-information" ) )
				{
					BatchInformation batchInformation = State["batch-information"] as BatchInformation;
					// Products are deleted from the batch before its State entry is removed, so
					// nothing still refers to them.
					batchInformation.DeleteAllProducts();
					State.Remove( "batch-information" );
				}
				DeleteThumbnailCaches();
			}

			if( State.Contains( "default-product" ) )
			{
				// The product is only stored when the key already exists; CURRENTPRODUCTID is kept
				// equal to default-product.
				State["default-product"] = productid;
				State["CURRENTPRODUCTID"] = State["default-product"];
			}
			Navigate( "continue" );
		}

		protected void DeleteThumbnailCaches()
		{
			if( State.Contains( "thumbnail-cache-table" ) )
			{
				System.Collections.Hashtable thumbnailCacheTable = State["thumbnail-cache-table"] as System.Collections.Hashtable;

				while( thumbnailCacheTable.Keys.Count > 0 )
				{
					// A fresh enumerator is taken on each pass because removing a key invalidates
					// any enumerator over the Hashtable.
					System.Collections.IEnumerator enumerator = thumbnailCacheTable.Keys.GetEnumerator();
					// get first key
					enumerator.MoveNext();
					object key = enumerator.Current;
					ThumbnailCache cache = ( ThumbnailCache )thumbnailCacheTable[key];
					// The entry leaves the table before being flushed and disposed, so a failing
					// flush never leaves a disposed cache behind in the table.
					thumbnailCacheTable.Remove( key );
					cache.FlushCache();
					cache.Dispose();
				}
				State.Remove( "thumbnail-cache-table" );
			}
		}
		#endregion //IController.Members
	}
}
