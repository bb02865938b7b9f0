/*
 * Sets up the finishing step for a photo book whose product instance, rendered images and page
 * list all arrive through the navigation State rather than being looked up by product ID. On entry
 * it sizes the page from the product definition and the usage string and fixes the binding
 * percentage at zero. On action it drops the thumbnail and preview render queues, clears stored
 * images and navigates on.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using mike = Velneto.PM.MIKEObjects;
using session = Velneto.PM.Common.Session;
using renderthread = Velneto.RetailPlatform.Imaging.ImageObjects.RenderThread;
using prodinfo = Velneto.RetailPlatform.ShoppingCart.ProductInfo;
using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.ShoppingCart;
#endregion

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Controller for the finishing form of a photo book created at home.
    /// </summary>
    public class FormFinishCreateAtHomePhotoBookController : FormFinishPhotoBookController, FormFinishPhotoBook.IController, FormFinishPhotoBook.IController2
    {
        #region Constructor
        public FormFinishCreateAtHomePhotoBookController( Navigator navigator )
            : base( navigator )
        {
            _logger.Source = "FormFinishCreateAtHomePhotoBookController";
        }
        #endregion

        #region Overriden Members
        public override void EnteringForm()
        {
            // The `as` cast leaves the selector null when the "nglu-object" entry is missing or is
            // of another type.
            _theNGLUControl = this.State[ "nglu-object" ] as Velneto.RetailPlatform.NGLU.INGLULayoutSelector;

            session.ISession taskSession = session.SessionManager.Instance.GetTaskSession( this.State.TaskId );
            _mike = taskSession.GetBusinessObject( "mike" ) as mike.MIKE;

            // A missing or mistyped "CAH-product-instance" entry leaves this null, and the
            // ProductID read just below then throws NullReferenceException.
            _pbProdInstance = this.State[ "CAH-product-instance" ] as mike.IPhotoBookProductInstance;
            _renderedImages = this.State[ "photobook-rendered-images" ] as Dictionary<string, Image>;
            _pages = this.State["photobook-page-list"] as List<PageInfo>;


            // The preview always restarts at page index 0 on entry.
            _currentPreviewPage = 0;

            // Get page width and height
            prodinfo.ProductDefinition prodDef = prodinfo.GetDefinition( _pbProdInstance.ProductID );
            double longerDimension, shorterDimension;
            // An absent "ProductUsage" leaves this empty, so it falls to the else branch; a
            // non-string value makes the cast below throw InvalidCastException.
            string usage = "";
            if ( this.State.Contains( "ProductUsage" ) )
            {
                usage = ( string ) this.State[ "ProductUsage" ];
            }

            // Example: for a definition of 8 by 10, landscape gives width 10 and height 8, and any
            // other usage gives width 8 and height 10.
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

            // The base controller derives this from the binding margin; here no binding share of
            // the page width is applied.
            _bindingPercentage = 0;


            _isDuplex = DetermineIfDuplex( );
        }
        /// <summary>
        /// Always true, whatever the state.
        /// </summary>
        public bool resetPageIndex
        {
            get
            {
                return true;
            }
        }

        public override void HandleAction()
        {
            // Queue names are the application name plus a suffix, so these deletes target only
            // this application's thumbnail and preview queues.
            renderthread.Queue.Delete( this.State[ "application-name" ].ToString( ) + THUMBS_SUFFIX );
            renderthread.Queue.Delete( this.State[ "application-name" ].ToString( ) + PREVIEW_SUFFIX );
            ClearStoredImages( );
            Navigate( ActionNavigateValue );
        }
        #endregion

        #region IController2 Properties
        /// <summary>
        /// Always false, so page numbers are never requested for this product.
        /// </summary>
        public bool PrintPageNumbers
        {
            get { return false; }
        }

        #endregion

    }
}
