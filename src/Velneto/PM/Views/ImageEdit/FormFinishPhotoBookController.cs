/*
 * Drives the photo book finishing form. On entry it finds the photo book product instance in the
 * task session's MIKE object by current product ID and application name, then derives page width,
 * height and binding percentage from the product definition and the usage string. Forward, back
 * and start-over each first delete the application's thumbnail, preview and passive preview render
 * queues. Forward then clears all stored images, while back clears only passive preview images.
 * Prices come from a session pricing helper fetched on first use, and finished preview and
 * thumbnail renders are raised as events.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;

using mike = Velneto.PM.MIKEObjects;
using appobjs = Velneto.PM.AppObjects;
using session = Velneto.PM.Common.Session;
using preview = Velneto.PM.Views.Preview;
using mikeorder = Velneto.RetailPlatform.ShoppingCart;
using pb = Velneto.RetailPlatform.PhotoBook;
using renderthread = Velneto.RetailPlatform.Imaging.ImageObjects.RenderThread;
using prodinfo = Velneto.RetailPlatform.ShoppingCart.ProductInfo;
#endregion

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Controller for the photo book finishing form.
    /// </summary>
    public class FormFinishPhotoBookController : FormPhotoBookCompositionController, FormFinishPhotoBook.IController
    {
        private const double BORDER_WIDTH_FACTOR = 0.0045;
        private const double SHADOW_WIDTH_FACTOR = 0.0135;
        private const double BORDER_WIDTH_MAX = 0.05;
        private const double SHADOW_WIDTH_MAX = 0.15;

        /// <summary>
        /// Cache filled on the first read of the PricingHelper property.
        /// </summary>
        private appobjs.PricingHelper _pricingHelper;

        #region Events
        public event FormFinishPhotoBook.PreviewPageReadyHandler PreviewPageReady;
        public event FormFinishPhotoBook.PreviewPageReadyHandler ThumbnailPageReady;
        #endregion


        #region Constructor
        public FormFinishPhotoBookController( Navigator navigator )
            : base( navigator )
        {
            _logger.Source = "FormFinishPhotoBookController";
        }
        #endregion

        #region Overriden Members
        public override void EnteringForm()
        {
            session.ISession taskSession = session.SessionManager.Instance.GetTaskSession( this.State.TaskId );
            _mike = taskSession.GetBusinessObject( "mike" ) as mike.MIKE;

            //Get the Product Instance from MIKE
            string taskProductID = this.State[ "CURRENTPRODUCTID" ].ToString( );
            // Lookup uses both the product ID and the application name, and only the first match
            // is kept.
            mike.IProductInstance[] taskProduct = _mike.GetProducts( taskProductID,
                this.State[ "application-name" ].ToString( ) );
            if ( taskProduct.Length > 0 )
            {
                _pbProdInstance = taskProduct[ 0 ] as mike.IPhotoBookProductInstance;
            }

            // Covers both no match and a first match that is not a photo book instance; the ID and
            // application name are logged before the throw so the failure can be traced.
            if ( taskProduct.Length == 0 || _pbProdInstance == null )
            {
                _logger.LogErr( "EnteringForm called, product instance not found in MIKE:  defaultProductID = " +
                    taskProductID +
                    "\r\nState[application-name] = " +
                    this.State[ "application-name" ].ToString( ) );

                throw new Exception( "Product instance not found in MIKE!" );
            }

            // Must be non-null before ClearFinishStoredImages runs, since that method enumerates
            // its keys.
            _renderedImages = this.State[ "photobook-rendered-images" ] as Dictionary<string, Image>;

            // Get page width and height
            prodinfo.ProductDefinition prodDef = prodinfo.GetDefinition( _pbProdInstance.ProductID );
            double longerDimension, shorterDimension;

            string usage = "";
            if ( this.State.Contains( "ProductUsage" ) )
            {
                usage = ( string ) this.State[ "ProductUsage" ];
            }

            // Example: with page dimensions 8 and 10, a "landscape" usage yields width 10 and
            // height 8; any other or missing usage yields width 8 and height 10.
            if ( usage.Contains( "landscape" ) == true )
            {
                longerDimension = Math.Max( prodDef.PageWidth, prodDef.PageHeight );
                shorterDimension = Math.Min( prodDef.PageWidth, prodDef.PageHeight );
            }
            else
            {
                longerDimension = Math.Min( prodDef.PageWidth, prodDef.PageHeight );
                shorterDimension = Math.Max( prodDef.PageWidth, prodDef.PageHeight );
            }

            // Assign height and width to the View
            _pageHeight = shorterDimension;
            _pageWidth = longerDimension;

            double bindingMargin = appobjs.PhotoBookHelper.Instance.Current_BindingMargin;
            // Needs _pageWidth set first. Example: a margin of 0.5 on a width of 10 gives 0.05; a
            // zero width gives infinity or NaN rather than an exception, since these are doubles.
            _bindingPercentage = bindingMargin / _pageWidth;
            _isDuplex = DetermineIfDuplex( );
        }

        public override void HandleAction()
        {
            // Each queue name is the application name plus a suffix, so only this application's
            // three queues are deleted.
            renderthread.Queue.Delete( this.State[ "application-name" ].ToString( ) + THUMBS_SUFFIX );
            renderthread.Queue.Delete( this.State[ "application-name" ].ToString( ) + PREVIEW_SUFFIX );
            renderthread.Queue.Delete( this.State[ "application-name" ].ToString( ) + PREVIEW_PASSIVE_SUFFIX );

            ClearStoredImages( );
            Navigate( ActionNavigateValue );
        }

        public override void HandlePrevious()
        {
            renderthread.Queue.Delete( this.State[ "application-name" ].ToString( ) + THUMBS_SUFFIX );
            renderthread.Queue.Delete( this.State[ "application-name" ].ToString( ) + PREVIEW_SUFFIX );
            renderthread.Queue.Delete( this.State[ "application-name" ].ToString( ) + PREVIEW_PASSIVE_SUFFIX );

            // Going back keeps every stored image except passive previews, whose keys carry
            // PREVIEW_PASSIVE_SUFFIX.
            ClearFinishStoredImages( );

            base.HandlePrevious( );
        }

        public override bool HandleStartOver()
        {
            renderthread.Queue.Delete( this.State[ "application-name" ].ToString( ) + THUMBS_SUFFIX );
            renderthread.Queue.Delete( this.State[ "application-name" ].ToString( ) + PREVIEW_SUFFIX );
            renderthread.Queue.Delete( this.State[ "application-name" ].ToString( ) + PREVIEW_PASSIVE_SUFFIX );

            // Returns whatever the base decides, after the queues are already gone.
            return base.HandleStartOver( );
        }
        #endregion

        #region IController Properties.
        /// <summary>
        /// Get number of copies of photo book to be ordered.
        /// </summary>
        public virtual int PrintsOrdered
        {
            get
            {
                // PricingHelper can be null when no task session exists, and this getter then
                // throws NullReferenceException.
                return PricingHelper.PrintsOrdered( false );
            }
        }

        /// <summary>
        /// Get the composition's maximum print count.
        /// </summary>
        public int MaximumPrintCount
        {
            get
            {
                // The unboxing cast throws if the entry is missing or is not a boxed int.
                return ( int ) this.State[ "maximum-print-count" ];
            }
        }

        /// <summary>
        /// The max books per order for this product.
        /// </summary>
        public int MaxBooksPerOrder
        {
            get
            {
                return appobjs.PhotoBookHelper.Instance.Current_MaxBooksPerOrder;
            }
        }

        /// <summary>
        /// Sets/gets the Product Quantity
        /// </summary>
        public int ProductQuantity
        {
            // Reads and writes go straight to the product instance, so a change is visible to
            // anything else holding it.
            get { return _pbProdInstance.Quantity; }
            set { _pbProdInstance.Quantity = value; }
        }

        /// <summary>
        /// Tells the caller the order total (formatted).
        /// </summary>
        public virtual string OrderTotal
        {
            get
            {
                // Refresh runs before Total is read so the amount reflects the current order; it
                // is formatted for display only.
                PricingHelper.Refresh( );
                decimal total = this.PricingHelper.Total;
                return appobjs.PricingHelper.FormatAmount( total );
            }
        }

        /// <summary>
        /// True only when "ProductUsage" exists and its text contains "portrait", matched
        /// case-sensitively. A usage with neither word is false here, while EnteringForm treats it
        /// as non-landscape.
        /// </summary>
        public bool isPortrait
        {
            get
            {
                string usage = "";
                if ( this.State.Contains( "ProductUsage" ) )
                {
                    usage = ( this.State[ "ProductUsage" ] ).ToString( );
                }
                else
                {
                    return false;
                }
                if ( usage.Contains( "portrait" ) == true )
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
        }

        /// <summary>
        /// Indicates whether pricing should be displayed at all.
        /// </summary>
        public bool IsPricingEnabled
        {
            get
            {
                return appobjs.PricingHelper.PricingEnabled;
            }
        }

        /// <summary>
        /// Returns the PricingHelper for this session.  Can be null.
        /// </summary>
        protected appobjs.PricingHelper PricingHelper
        {
            get
            {
                // Lookup is retried on each read until a session yields a helper; the direct cast
                // throws InvalidCastException if the stored object is of another type.
                if ( _pricingHelper == null )
                {
                    session.ISession taskSession = session.SessionManager.Instance.GetTaskSession( this.State.TaskId );
                    if ( taskSession != null )
                    {
                        _pricingHelper = ( appobjs.PricingHelper ) taskSession.GetBusinessObject( "pricing-helper" );
                    }
                }
                return _pricingHelper;
            }
        }
        #endregion
        #region Protected Overriden Methods and Properties

        protected override void FirePreviewPageReady( int pageIndex, Image img )
        {
            // The null check skips raising the event when no handler is subscribed.
            if ( PreviewPageReady != null )
            {
                PreviewPageReady( pageIndex, img );

            }
        }

        protected override void FireThumbnailPageReady( int pageIndex, Image img )
        {
            if ( ThumbnailPageReady != null )
            {
                ThumbnailPageReady( pageIndex, img );
            }
        }

        /// <summary>
        /// The page index is recorded before the request, so it changes even if the request fails.
        /// Exceptions are logged and swallowed, and then no PreviewPageReady event follows.
        /// </summary>
        public override void GetPreviewPage( int pageIndex )
        {
            try
            {
                _currentPreviewPage = pageIndex;
                pb.IPhotoBookPage currPage = _pbProdInstance.GetPhotoBookPage( pageIndex );

                RequestPage( pageIndex, currPage, PREVIEW_PASSIVE_SUFFIX );
            }
            catch ( Exception ex )
            {
                _logger.LogErr( "Problem getting preview page " + ex.ToString( ) );
            }
        }

        #endregion
        /// <summary>
        /// Example: width 8.5, height 11 and page 3 give
        /// "\PhotoBook__8.5x11_&lt;timestamp&gt;_3.xml". Width and height use the current culture,
        /// so a comma-decimal culture writes "8,5". Two calls with the same size and page in the
        /// same second give the same name.
        /// </summary>
        protected virtual string GenerateCTSName( double width, double height, int pageIndex )
        {
            string nameSuffix;
            DateTime now = System.DateTime.Now;
            nameSuffix = now.ToString( "MM_dd_yyyy_HH_mm_ss" );

            return "\\PhotoBook__" + width.ToString( ) + "x" + height.ToString( ) + "_" + nameSuffix + "_" + pageIndex + ".xml";
        }

        protected virtual void ClearFinishStoredImages( )
        {
            // Keys are gathered first and removed afterwards, so the dictionary is not changed
            // while its keys are being enumerated.
            List<string> keysToDelete = new List<string>( );

            foreach ( string key in _renderedImages.Keys )
            {
                // Contains matches the suffix anywhere in the key, not only at its end.
                if ( key.Contains( PREVIEW_PASSIVE_SUFFIX ) )
                {
                    keysToDelete.Add( key.ToString( ) );
                }
            }

            for ( int i = 0; i < keysToDelete.Count; i++ )
            {
                RemoveRenderedImage( keysToDelete[ i ] );
            }

            keysToDelete.Clear( );
            keysToDelete = null;
        }
    }
}
