/*
 * Coordinates interactive editing of a templated composition: one or more pages, each with image
 * holes that the user fills with clones of batch thumbnails and then zooms, pans and rotates. The
 * public IController members only update the UI-side state (active page, per-page active hole,
 * thumbnail quantities) and construct request objects; each request's constructor queues itself
 * with its handler. The handlers mutate the per-page CompositionPreview caches (border with alpha,
 * rendered user image, unhighlighted composite) and queue a PreviewRequest2. HandlePreviewRequest
 * then rebuilds whatever cache is missing one step at a time until the composite exists. The
 * PreviewSize setter must run before any handler touches preview data, since it creates
 * _previewData and starts the background thread.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Runtime.InteropServices;
using Velneto.PM.Common.Session;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Config;
using Velneto.PM.EnablerManagement;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.ImageEdit;
using Velneto.PM.Views.Preview;
using Velneto.PM.Common;


namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Subclasses supply the page count, border product, hole geometry and hole contents through
	/// the abstract members. This class turns those into preview caches and edit requests.
	/// </summary>
	public abstract class TemplateCompositionController : FormBorderCompositionController2, FormBorderCompositionEditPanel.IController
	{
	    #region Abstract methods

        /// <summary>
        /// Called by HandleRotate right after the item has been rotated by 90 degrees, so the crop
        /// can be reset for the new orientation before the preview is rebuilt.
        /// </summary>
        protected abstract void ApplyDefaultCrop( int pageIndex, int holeIndex, IProductItem pi );
        
        #endregion

		#region State

		/// <summary>
		/// Passes the navigator to the base controller; no state of this class is set up here.
		/// </summary>
		public TemplateCompositionController( Navigator navigator ) : base( navigator ) {}
		protected TemplateCompositionController() {}

		#endregion

		#region Constants

		/// <summary>
		/// HandleZoomIn multiplies the crop width and height by (1 - 0.05), e.g. 0.8 becomes 0.76.
		/// HandleZoomOut divides by the same (1 - _zoomInFactor), so 0.76 returns to 0.8, which is
		/// a growth of about 5.26%.
		/// </summary>
		protected const double _zoomInFactor = 0.05;  // size of region changes by 95%
		protected const double _zoomOutFactor = 0.05; // size of region changes by 105%
		/// <summary>
		/// Fraction of the image's pixel width and height that ComputeMinCropSize starts from; it
		/// is also the value returned for both dimensions when there is no item.
		/// </summary>
		private   const double _minCropSize = 0.5;

		/// <summary>
		/// Pan step in preview pixels; HandleMove turns it into normative units using the on-screen
		/// size of the whole user image.
		/// </summary>
		protected const int _numPixelsToPan = 8;

		/// <summary>
		/// Pen width of the red reticle drawn around the active hole; DrawReticle also grows the
		/// rectangle by this amount.
		/// </summary>
		private const int _reticleWidth = 4;

		#endregion

		#region Variables

		/// <summary>
		/// Set by the PreviewSize setter; sizes the composite bitmap in
		/// BuildPreviewWithoutHighlight and the whole-preview rectangle that GetHoleRectangle
		/// returns for creative sets.
		/// </summary>
		protected int _previewImageWidth;
		protected int _previewImageHeight;

		/// <summary>
		/// UI-side active page, changed only by SwitchToHole. The background side keeps its own
		/// copy in the static CompositionPreview.ActivePageIndex, which is updated when the queued
		/// ChangeActiveHoleRequest is handled.
		/// </summary>
		protected int _activePageIndex;
        /// <summary>
        /// Remembered active hole for each page, so moving between pages returns to the hole last
        /// used there. It is never allocated in this class, so it has to exist before
        /// ActiveImageHole or SwitchToHole are used; its length is also the page bound SwitchToHole
        /// checks.
        /// </summary>
        protected int[] _activeImageHoleIndexForPage;

        /// <summary>
        /// One preview cache per page, indexed by page. Created once by the PreviewSize setter and
        /// disposed and set to null by OnBgThreadCleanup only when leaving for good.
        /// </summary>
        protected CompositionPreview[] _previewData;

		/// <summary>
		/// When false at background-thread cleanup, the preview caches are kept so returning from
		/// the edit or auto-enhance screen can reuse them.
		/// </summary>
		protected bool _navigatingAwayForGood;

        /// <summary>
        /// Fallback background colour for the composite when the media lookup of
        /// "Background.Fill.Color" yields nothing else.
        /// </summary>
        protected Color _defaultFillColor = Color.FromArgb( 255, 231, 232, 234 );

		#endregion

		#region Abstract methods

		protected abstract int NumberOfPages { get; }

		/// <summary>
		/// The identifier "NoTemplate" is treated specially by CreateBorderWithAlpha, which then
		/// produces a transparent bitmap instead of rendering a product.
		/// </summary>
		protected abstract string GetBorderProductIdentifier( int pageIndex );

		/// <summary>
		/// Read once per page into TemplatedCompositionPreview; its Width and Height divide the
		/// border rectangle to get the full layered-composite size, so zero values would divide by
		/// zero.
		/// </summary>
		protected abstract Roi GetBorderROI( int pageIndex ); // in Border Normative Coordinates

		/// <summary>
		/// Target rectangle of the border in the preview image; BuildPreviewWithoutHighlight draws
		/// the border at its Left and Top.
		/// </summary>
		protected abstract Rectangle GetBorderRectangle( int pageIndex );  // border's upper left corner should be at 0,0

		/// <summary>
		/// Zero is allowed: ImageHoleSelected then does nothing, AllImageHolesFilled reports false,
		/// and SetNextEmptyHole stops on such a page.
		/// </summary>
		protected abstract int GetNumberOfImageHoles( int pageIndex );

        /// <summary>
        /// A null result means the hole is empty; most edit commands return early in that case.
        /// </summary>
        protected abstract IProductItem GetImageHoleInput( int pageIndex, int holeIndex );

		/// <summary>
		/// In preview pixel coordinates, the same space as the click location passed to
		/// ImageHoleSelected; CompositionPreview copies it into each hole's OnScreenRectangle.
		/// </summary>
		protected abstract Rectangle GetImageHoleRect( int pageIndex, int holeIndex );
		
		/// <summary>
		/// Updates the subclass's own record of the hole; the preview cache is updated separately
		/// through the InsertImageRequest that ImageSelected queues afterwards.
		/// </summary>
		protected abstract void InsertImageIntoActiveImageHole( IProductItem item );
		/// <summary>
		/// Counterpart of InsertImageIntoActiveImageHole; RemoveActiveImage queues a
		/// RemoveImageRequest afterwards to clear the preview cache.
		/// </summary>
		protected abstract void RemoveImageFromActiveImageHole();
		
		#endregion

		#region Initialization

		/// <summary>
		/// Sets the cleanup flag on every entry, so that a previous departure to the edit screen
		/// does not leave it in its earlier state.
		/// </summary>
		protected override void HandleEnteringForm()
		{
			if (_previewOnly)
			{
				// no expectation that we'd ever change growlers in preview mode, so 
				// decree that we are navigating away for good so the cleanup won't occur.
				_navigatingAwayForGood = true;
			}
			else
			{
				// Normal entry: keep caches on background-thread cleanup until an action,
				// previous, timeout or start-over sets the flag.
				_navigatingAwayForGood = false;
			}

            // Aligns the background-side page index with the UI page so the next preview request
            // renders the page the user sees.
            CompositionPreview.ActivePageIndex = _activePageIndex;
		}

		#endregion

        #region IController members

        /// <summary>
        /// Implementation of <c>FormBorderCompositionEditPanel1.IController.ImageHoleSelected</c>
        /// </summary>
        public override void ImageHoleSelected( double xloc, double yloc, double imageWidth, double imageHeight )
        {
            // The click location is truncated to whole pixels before comparing it with the integer
            // hole rectangles.
            int x = (int) xloc;
            int y = (int) yloc;

            // Holes are searched only on the active page.
            int numHoles = GetNumberOfImageHoles( ActivePageIndex );

            if (numHoles == 0)
            {
                return;
            }

            // Nearest-hole search: DistanceSq is 0 when the click lies inside or on a hole
            // rectangle, so the first containing hole wins. Example: click (50,50), hole 0 at
            // (100,100,80,80) gives 50²+50² = 5000; hole 1 containing the point gives 0, is chosen
            // and ends the loop.
            int minDistHoleIndex = 0;
            Rectangle r = GetImageHoleRect( ActivePageIndex, 0 );
            int minDistSq = DistanceSq( x, y, r );
            
            // A click inside hole 0 needs no further search.
            if (minDistSq > 0)
            {
                for (int i = 1; i < numHoles; i++)
                {
                    r = GetImageHoleRect( ActivePageIndex, i );

                    int distSq = DistanceSq( x, y, r );
                    if (distSq < minDistSq)
                    {
                        minDistHoleIndex = i;
                        minDistSq = distSq;
                        if (distSq == 0)
                        {
                            break;
                        }
                    }
                }
            }

            // Called even when the nearest hole is already active, which still queues a
            // ChangeActiveHoleRequest.
            SwitchToHole( ActivePageIndex, minDistHoleIndex );

        }

        /// <summary>
        /// Implementation of <c>FormBorderCompositionEditPanel1.IController.ActiveImageHole</c>
        /// </summary>
        public override int ActiveImageHole { get { return _activeImageHoleIndexForPage[ActivePageIndex]; } }

        /// <summary>
        /// Implementation of <c>FormBorderCompositionEditPanel1.IController.ActiveImageHoleEmpty</c>
        /// </summary>
        public override bool ActiveImageHoleEmpty
        {
            get
            {
                // Asks the subclass for the current item rather than the preview cache, so the
                // answer reflects the UI side immediately even if requests are still queued.
                return ( null == GetImageHoleInput( ActivePageIndex, ActiveImageHole ) );
            }
        }

		/// <summary>
		/// Implementation of <c>FormBorderCompositionEditPanel1.IController.ImageSelected</c>
		/// </summary>
		public override void ImageSelected( int imageIndex )
		{
			// In preview-only mode the composition cannot be changed.
			if (_previewOnly)
			{
				return;
			}

			// replace the image in the active image hole with the selected thumbnail 
			// by cloning the selected thumbnail and using that as the image input.

			IProductItem original = _currentItemBatch[imageIndex];

			// The hole receives a clone, not the batch item itself; CreateProductItem stores the
			// original's identifier in the clone so GetOriginalItem can find it later.
			IProductItem insertedItem = CreateProductItem(original);
			
			// Removing first decrements the old thumbnail's quantity and queues the
			// RemoveImageRequest before the InsertImageRequest, so the background side clears the
			// hole before filling it.
			RemoveActiveImage();

			// Each placement counts as one more use of the chosen thumbnail; RemoveActiveImage
			// undoes this with -1.
			AdjustThumbnailQuantity( original.Identifier, 1 );
            // The upsell helper is told about the change by batch index, matching the +1 above.
            Velneto.PM.Views.Preview.ActiveUpsellHelper.Instance.quantityChanged(imageIndex, 1);

			// Must run before the request below so the UI side already shows the hole as filled
			// while the preview is rebuilt.
			InsertImageIntoActiveImageHole( insertedItem );

			// The constructor queues itself; the handler copies both items into the preview hole
			// and drops its cached images.
			new InsertImageRequest( ActivePageIndex, ActiveImageHole, original, insertedItem, this );

		}

		/// <summary>
		/// Implementation of <c>FormBorderCompositionEditPanel1.IController.RemoveActiveImage</c>
		/// </summary>
		public override void RemoveActiveImage()
		{
			// Preview-only mode leaves holes and quantities untouched.
			if (_previewOnly)
			{
				return;
			}

			// An empty hole has nothing to remove, so no quantity changes and no request is
			// queued.
			IProductItem item = GetImageHoleInput( ActivePageIndex, ActiveImageHole );
			if (item == null)
			{
				return;
			}

			// Looks up the batch item this clone came from; items without the stored identifier
			// give null and no quantity is changed.
			IProductItem original = GetOriginalItem(item);
			if (original != null)
			{
				AdjustThumbnailQuantity( original.Identifier, -1 );
			}

			// Updates the subclass first, then the request below clears the preview hole and
			// deletes the clone through _mike.
			RemoveImageFromActiveImageHole();

			new RemoveImageRequest( ActivePageIndex, ActiveImageHole, this );
		}

		/// <summary>
		/// Implementation of <c>FormBorderCompositionEditPanel1.IController.PreviewSize</c>
		/// </summary>
		public override Size PreviewSize
		{
			set 
			{
				// Only the size is updated on later calls; the previews and their hole rectangles
				// are built once, on the first set.
				_previewImageWidth = value.Width;
				_previewImageHeight = value.Height;

                if (_previewData == null)
                {
                    // One preview per page; each captures the page's holes, items and rectangles
                    // from the abstract members at this moment.
                    _previewData = new CompositionPreview[NumberOfPages];
                    for (int pageIndex = 0; pageIndex < NumberOfPages; pageIndex++)
                    {
                        _previewData[pageIndex] = CreateCompositionPreview( pageIndex );
                    }
                }

				// The background thread is started only here, after the preview data exists,
				// because the request handlers index _previewData.
				StartBgThread(); // because we delayed starting the background thread in Initialize
			}
		}

        /// <summary>
        /// Creates the preview data for one page of the composition.
        /// </summary>
        protected virtual CompositionPreview CreateCompositionPreview( int pageIndex )
        {
            // HandlePreviewRequest casts the result to TemplatedCompositionPreview, so an override
            // returning another CompositionPreview makes that handler fail into its catch block.
            return new TemplatedCompositionPreview( pageIndex, this );
        }

        /// <summary>
        /// Implementation of <c>FormBorderCompositionEditPanel1.IController.HasCreativeSet</c>
        /// </summary>
        public override bool HasCreativeSet { get { return NumberOfPages > 1; } }
        
        /// <summary>
        /// Implementation of <c>FormBorderCompositionEditPanel1.IController.AllImageHolesFilled</c>
        /// </summary>
        public override bool AllImageHolesFilled
        {
            get
            {
                // Every hole on every page must hold an item; a page with no holes makes the whole
                // result false.
                for (int pageIndex = 0; pageIndex < NumberOfPages; pageIndex++)
                {
                    int numImageHoles = GetNumberOfImageHoles( pageIndex );
                    if (numImageHoles < 1)
                    {
                        return false;
                    }

                    for (int holeIndex = 0; holeIndex < numImageHoles; holeIndex++)
                    {
                        IProductItem pi = GetImageHoleInput( pageIndex, holeIndex );
                        if (pi == null)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Implementation of <c>FormBorderCompositionEditPanel1.IController.PreviousProduct</c>
        /// </summary>
        public override bool PreviousProduct()
        {
            // Passing -1 restores the hole last used on that page; SwitchToHole returns false when
            // the previous page would be below 0.
            return SwitchToHole( ActivePageIndex - 1, -1 );
        }
        
        /// <summary>
        /// Implementation of <c>FormBorderCompositionEditPanel1.IController.NextProduct</c>
        /// </summary>
        public override bool NextProduct()
        {
            // Returns false past the last page, judged by the length of
            // _activeImageHoleIndexForPage.
            return SwitchToHole( ActivePageIndex + 1, -1 );
        }

        /// <summary>
        /// Implementation of <c>FormBorderCompositionEditPanel1.IController.NumberOfProducts</c>
        /// </summary>
        public override int NumberOfProducts { get { return NumberOfPages; } }
        
        /// <summary>
        /// Implementation of <c>FormBorderCompositionEditPanel1.IController.ActiveProductIndex</c>
        /// </summary>
        public override int ActiveProductIndex { get { return ActivePageIndex; } }

        /// <summary>
        /// Implementation of <c>FormBorderCompositionEditPanel1.IController.SetNextEmptyHole</c>
        /// </summary>
        public override void SetNextEmptyHole()
        {
            // Scans from the active page to the end, always starting at hole 0, then wraps around
            // to the pages before it. A page without holes counts as empty and is selected with
            // hole 0. If every hole is filled nothing is switched.
            for (int pageIndex = ActivePageIndex; pageIndex < NumberOfPages; pageIndex++)
            {
                int numImageHoles = GetNumberOfImageHoles( pageIndex );
                if (numImageHoles < 1)
                {
                    SwitchToHole( pageIndex, 0 );
                    return;
                }
                for (int holeIndex = 0; holeIndex < numImageHoles; holeIndex++)
                {
                    IProductItem pi = GetImageHoleInput( pageIndex, holeIndex );
                    if (pi == null)
                    {
                        SwitchToHole( pageIndex, holeIndex );
                        return;
                    }
                }
            }

            // Wrap-around pass over the pages before the active one; the active page itself was
            // already fully scanned above.
            for (int pageIndex = 0; pageIndex < ActivePageIndex; pageIndex++)
            {
                int numImageHoles = GetNumberOfImageHoles( pageIndex );
                if (numImageHoles < 1)
                {
                    SwitchToHole( pageIndex, 0 );
                    return;
                }
                for (int holeIndex = 0; holeIndex < numImageHoles; holeIndex++)
                {
                    IProductItem pi = GetImageHoleInput( pageIndex, holeIndex );
                    if (pi == null)
                    {
                        SwitchToHole( pageIndex, holeIndex );
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The one place that changes the UI-side active page and hole; it also queues a
        /// ChangeActiveHoleRequest so the background side follows in queue order.
        /// </summary>
        protected virtual bool SwitchToHole( int pageIndex, int holeIndex )
        {
            if (pageIndex < 0)
            {
                return false;
            }
            // Only the page is range-checked; the hole index is stored as given.
            if (pageIndex >= _activeImageHoleIndexForPage.Length)
            {
                return false;
            }

            // A negative hole means keep the hole last remembered for that page, as used by
            // PreviousProduct and NextProduct.
            if (holeIndex < 0)
            {
                holeIndex = _activeImageHoleIndexForPage[pageIndex];
            }

            _activePageIndex = pageIndex;
            _activeImageHoleIndexForPage[pageIndex] = holeIndex;

            new ChangeActiveHoleRequest( pageIndex, holeIndex, this );

            return true;
        }
        
        /// <summary>
        /// Implementation of <c>FormBorderCompositionEditPanel1.IController.NumberOfImageHoles</c>
        /// </summary>
        public override int NumberOfImageHoles
        {
            get
            {
                // If product doesn't have any image holes, return 1 so that the edit buttons will be visible
                int numImageHoles = GetNumberOfImageHoles( ActivePageIndex );
                // At least 1 is reported, as the existing comment explains; the real count can be
                // 0.
                if (numImageHoles >= 1)
                {
                    return numImageHoles;
                }
                
                return 1;
            }
        }
        
        /// <summary>
        /// Implementation of <c>FormBorderCompositionEditPanel1.IController.GetHoleRectangle</c>
        /// </summary>
        public override Rectangle GetHoleRectangle(int holeIndex)
        {
            // if this is a creative set, then page corresponding to holeIndex isn't available.
            // but, the whole creative set is visible, so don't bother drawing the reticle.

            if (NumberOfPages == 1)
            {
                // For a single page the hole rectangle on page 0 is used for the reticle.
                return GetImageHoleRect( 0, holeIndex ); 
            }
            
            // With several pages the whole preview is returned, as noted above.
            return new Rectangle( 0, 0, _previewImageWidth, _previewImageHeight );
        }

        /// <summary>
        /// Event delegate called when this object determines that editing is finished.
        /// Set the focus to the control that should receive keystroke input
        /// </summary>
        public override void EditingDone()
        {
            // Switching first queues the ChangeActiveHoleRequest ahead of anything the preview
            // call queues, so a new preview reflects the next empty hole.
            SetNextEmptyHole();

            NeedPreviewImage2( false );
            
            base.EditingDone();
        }

        /// <summary>
        /// Returns false to use the FormBorderCompositionEditPanel1 control,
        /// to give the designers more flexibility in their layout (we don't want
        /// to add any more properties for this PM 8.8 release).
        /// </summary>
        public override bool UseFormBorderCompositionEditPanel2 { get { return false; } }

        /// <summary>
        /// Implementation of <c>FormBorderCompositionEditPanel1.IController.RemoveLeavesEmptyHole</c>
        /// </summary>
        /// <returns>true</returns>
        public override bool RemoveLeavesEmptyHole { get { return true; } }

        /// <summary>
        /// If there is an image in the active hole, then ImageSelected will overwrite
        /// that image with the new image; the prompt to "Yes, Overwrite." should appear.
        /// </summary>
        public override bool InsertingAnImageWouldReplaceAnExistingImage { get { return !ActiveImageHoleEmpty; } }

        /// <summary>
        /// The UI must call RemoveActiveImage before calling ImageSelected if RemoveActiveImage would
        /// remove an image. This means only if there is an image in the active hole.
        /// </summary>
        public override bool NeedToCallRemoveActiveImageBeforeCallingImageSelected { get { return !ActiveImageHoleEmpty; } }

        /// <summary>
        /// Implementation of <c>FormBorderCompositionEditPanel1.IController.RotateActiveImage</c>
        /// </summary>
		public override void RotateActiveImage()
		{
			// ActiveProductIndex is the active page, so the request targets the page and hole
			// active at the time of the click.
			if (_previewOnly)
			{
				return;
			}

			new RotateRequest( ActiveProductIndex, ActiveImageHole, this );
		}

		/// <summary>
		/// Rotates the hole's item, resets its crop, keeps the batch original's orientation in step
		/// with the clone and then requests a new preview.
		/// </summary>
		public virtual void HandleRotate( AsyncRequest asyncReq )
		{
            if (_previewOnly)
            {
                return;
            }
		    
    		// The cast holds because RotateRequest is the only request constructed with this
    		// handler.
    		RotateRequest rotReq = (RotateRequest) asyncReq;

            try
            {
                // Page and hole come from the request, not from the current active state, so a
                // later switch does not redirect this rotation.
                CompositionPreview pd = GetPreviewData( rotReq.CurrPage );

                ImageHole hole = pd.GetImageHole( rotReq.CurrHole );
                IProductItem pi = hole.InputItem;
                IProductItem original = hole.OriginalItem;
                // An empty hole has nothing to rotate; no preview is requested either.
                if (pi == null)
                {
                    return;
                }

                MIKE.RotateItem( pi, 90, true );

                ApplyDefaultCrop( rotReq.CurrPage, rotReq.CurrHole, pi );

                // Marks the hole so the next preview start event lists it among the dirty holes.
                hole.Dirty = true;
                
                // The two-argument RotateRequest constructor can set this to false to suppress the
                // zoom/pan button refresh.
                if (rotReq.RaiseZoomPanPropertiesReady)
                {
                    RaiseZoomPanPropertiesReady();
                }
                
                if (original != null)
                {
                    // First, also rotate the original by the same amount that pi was rotated.
                    // Next, make preparations to duplicate the new orientation of pi into original.

                    int newCounterclockwiseRotation = GetRotationCounterclockwise( pi );
                    int origCounterclockwiseRotation = GetRotationCounterclockwise( original );
    
                    // Amount the original must turn to match the clone, normalised into 0..359.
                    // Example: clone now reports 90 (Right), original 270 (Left): 90 - 270 = -180,
                    // plus 360 gives 180.
                    int diff = newCounterclockwiseRotation - origCounterclockwiseRotation;
                    if (diff < 0)
                    {
                        diff += 360;
                    }

                    // Rotates the original by that difference so its orientation matches the
                    // clone's.
                    MIKE.RotateItem( original, diff, true );

                    _currentItemBatch.FindItemIndex( original );
                }
                
                // Both the composite and the rendered user image depend on the rotation, so both
                // are dropped; the setters dispose the old images.
                TemplatedCompositionPreview tpd = pd as TemplatedCompositionPreview;
                pd.PreviewImageWithoutHighlight = null;
                if (tpd != null)
                {
                    tpd.UserImage = null;
                }

                // Queues the preview rebuild; HandlePreviewRequest renders the user image again
                // because UserImage is now null.
                new PreviewRequest2( this );
            }
            catch (Exception ex)
            {
                // Any failure is logged only; no preview request is queued and the buttons may not
                // be refreshed.
                Log.LogErr( "Exception in TemplateCompositionController.HandleRotate: {0}", ex.ToString() );
            }
		}
		
        /// <summary>
        /// Implementation of <c>FormBorderCompositionEditPanel2.IController.ShowEnhancementButton</c>
        /// </summary>
        public bool ShowEnhancementButton { get { return UserModeSettings.IsEnabled( "UM_AUTO_ENHANCE_ENABLED" ); } }

        /// <summary>
        /// Implementation of <c>FormBorderCompositionEditPanel2.IController.ShowMoreEditsButton</c>
        /// </summary>
        public bool ShowMoreEditsButton
        {
            get 
            { 
                // True as soon as one "image_edit" setting other than auto-enhance, zoom/crop and
                // add-border is enabled; those three have their own buttons.
                UserModeSettings.UserModeSetting[] settings = UserModeSettings.Setup.GetUserModeSettings( "image_edit" );
                foreach (UserModeSettings.UserModeSetting setting in settings )
                {
                    if (setting.Name != "UM_AUTO_ENHANCE_ENABLED" && 
                        setting.Name != "UM_EDIT_ZOOMCROP_ENABLED" &&
                        setting.Name != "UM_EDIT_ADD_BORDER_ENABLED" &&
                        UserModeSettings.IsEnabled( setting.Name ))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Implementation of <c>FormBorderCompositionEditPanel2.IController.EnhancementText</c>
        /// </summary>
        public string GetEnhancementText 
        {
            get
            {
                // Returns a text resource key rather than display text; the red-eye variant is
                // chosen when the named device enabler is on.
                if (EnablerManager.IsDeviceEnabled( "AnyRedEyeTextEnablers" ))
                {
                    return "Edit.RedEyeEnhance";
                }
                else
                {
                    return "Edit.Enhancement";
                }
            }
        }

		/// <summary>
		/// Implementation of <c>FormBorderCompositionEditPanel1.IController.ZoomIn</c>
		/// </summary>
		public override void ZoomIn()
		{
            // Queues the zoom for the page and hole active now; the work happens in HandleZoomIn.
            if (_previewOnly)
            {
                return;
            }

			new ZoomInRequest( ActiveProductIndex, ActiveImageHole, this );
		}

		/// <summary>
		/// Shrinks the crop by 5% around its centre, never below ComputeMinCropSize, writes it back
		/// as a crop edit and requests a new preview.
		/// </summary>
		public virtual void HandleZoomIn( AsyncRequest asyncReq )
		{
			if (_previewOnly)
			{
				return;
			}

			ZoomInRequest zoomRequest = (ZoomInRequest) asyncReq;

			try
			{
                CompositionPreview pd = GetPreviewData( zoomRequest.CurrPage );

                ImageHole hole = pd.GetImageHole( zoomRequest.CurrHole );
                IProductItem pi = hole.InputItem;

                if (pi == null)
                {
                    return;
                }

				// The Roi object is modified in place below and then written back through the crop
				// edit.
				Roi roi = pi.ItemDataSupplier.RegionOfInterest;

				// At the minimum there is nothing to change, but the UI is still told to refresh
				// its zoom and pan buttons.
				bool zoomedAllTheWayIn = IsZoomedAllTheWayIn( pi );
                if (zoomedAllTheWayIn)
				{
					RaiseZoomPanPropertiesReady();
					return;
				}

				bool zoomedAllTheWayOut = IsZoomedAllTheWayOut( roi );

				// zoom in should decrease roi.Width and roi.Height by 5%; unless
				// that move zooms past the min crop size. Compute the current fraction 
				// of the min crop that roi width and height represent, calculate 
				// the next zoom level for the larger dimension, then apply it to both.

				double newWidth = roi.Width * (1.0 - _zoomInFactor);
				// Example: width 0.8 and height 0.6 become 0.76 and 0.57.
				double newHeight = roi.Height * (1.0 - _zoomInFactor);

				double minCropWidth;
				double minCropHeight;

				ComputeMinCropSize( pi, out minCropWidth, out minCropHeight );

				// Too narrow: width is set to the minimum and height follows the current aspect
				// ratio. Example: min width 0.5, roi 0.52 x 0.39 gives 0.5 x 0.375.
				if (newWidth < minCropWidth)
				{
					newWidth = minCropWidth;
					newHeight = minCropWidth * (roi.Height / roi.Width);
				}
				
				// Applied after the width check, so when both are below their minimum the height
				// constraint decides the final size.
				if (newHeight < minCropHeight)
				{
					newWidth = minCropHeight * (roi.Width / roi.Height);
					newHeight = minCropHeight;
				}

				// keep roi centered as it gets smaller
                roi.XLoc = roi.XLoc + (roi.Width - newWidth)/2.0;
                // Shifts the origin by half the size change; with 0.8 shrinking to 0.76 XLoc moves
                // right by 0.02, so the centre stays put.
                roi.YLoc = roi.YLoc + (roi.Height - newHeight)/2.0;

                roi.Width = newWidth;
                roi.Height = newHeight;

				// Clamps the region so it stays inside the image (0..1 in both directions).
				MakeRegionLegal( roi ); // now, you can't pan outside the region of the thumbnail image.
					
				IEditImage editImage = pi.ItemDataSupplier as IEditImage;
				// The crop is stored as an edit on the item; EndEdit(true) commits the new
				// CropRegion parameter.
				IEditFormHelper editCropHelper = editImage.BeginEdit( EditNames.CropName, false );

				editCropHelper.WriteNamedRoiParameter( ParameterNames.CropRegion, roi );

				editImage.EndEdit( true );
				
                // Zoom changes the user image's render size (hole size divided by roi size), so
                // UserImage is dropped along with the composite below.
                hole.Dirty = true;
				RaiseZoomPanPropertiesReady();

                TemplatedCompositionPreview tpd = pd as TemplatedCompositionPreview;
                pd.PreviewImageWithoutHighlight = null;
                if (tpd != null)
                {
                    tpd.UserImage = null;
                }

                new PreviewRequest2( this );
			}
			catch (Exception ex)
			{
				Log.LogErr("Exception in TeplateCompositionController.HandleZoomIn: {0}", ex.ToString() );
			}
		}

		/// <summary>
		/// Implementation of <c>FormBorderCompositionEditPanel1.IController.ZoomOut</c>
		/// </summary>
		public override void ZoomOut()
		{
			if (_previewOnly)
			{
				return;
			}

			new ZoomOutRequest( ActiveProductIndex, ActiveImageHole, this );
		}

		/// <summary>
		/// Grows the crop by the inverse of the zoom-in step around its centre, lets
		/// MakeRegionLegal cap it at the image size, writes it back and requests a new preview.
		/// </summary>
		public virtual void HandleZoomOut( AsyncRequest asyncReq )
		{
			if (_previewOnly)
			{
				return;
			}


			ZoomOutRequest zoomRequest = (ZoomOutRequest) asyncReq;

			try
			{
                CompositionPreview pd = GetPreviewData( zoomRequest.CurrPage );
                ImageHole hole = pd.GetImageHole( zoomRequest.CurrHole );
                IProductItem pi = hole.InputItem;
                if (pi == null)
                {
                    return;
                }

				Roi roi = pi.ItemDataSupplier.RegionOfInterest;

				// Already showing the full width or height, so only the buttons are refreshed.
				bool zoomedAllTheWayOut = IsZoomedAllTheWayOut( roi );
                if (zoomedAllTheWayOut)
				{
					RaiseZoomPanPropertiesReady();
					return;
				}

				bool zoomedAllTheWayIn = IsZoomedAllTheWayIn( pi );

				// zoom out should increase roi.Width and roi.Height by 5%; that'll
				// make width and height > 1.0, which we won't allow, so just set it to 1.0.

				double newWidth = roi.Width / (1.0 - _zoomInFactor);
				// Example: 0.76 / 0.95 gives 0.8; 0.98 / 0.95 gives about 1.0316, which
				// MakeRegionLegal scales back so the larger side is 1.0.
				double newHeight = roi.Height / (1.0 - _zoomInFactor);

				// keep roi centered as it gets bigger
                roi.XLoc = roi.XLoc + (roi.Width - newWidth)/2.0;
                // Growing around the centre can push XLoc or YLoc below 0; MakeRegionLegal moves
                // the region back inside.
                roi.YLoc = roi.YLoc + (roi.Height - newHeight)/2.0;

                roi.Width = newWidth;
                roi.Height = newHeight;

				MakeRegionLegal( roi ); // now, you can't pan outside the region of the thumbnail image.
					
				IEditImage editImage = pi.ItemDataSupplier as IEditImage;
				IEditFormHelper editCropHelper = editImage.BeginEdit( EditNames.CropName, false );

				editCropHelper.WriteNamedRoiParameter( ParameterNames.CropRegion, roi );

				editImage.EndEdit( true );
				
                hole.Dirty = true;
				RaiseZoomPanPropertiesReady();

                TemplatedCompositionPreview tpd = pd as TemplatedCompositionPreview;
                pd.PreviewImageWithoutHighlight = null;
                if (tpd != null)
                {
                    tpd.UserImage = null;
                }

                new PreviewRequest2( this );
			}
			catch (Exception ex)
			{
				Log.LogErr("Exception in TeplateCompositionController.HandleZoomOut: {0}", ex.ToString() );
			}
		}

		/// <summary>
		/// Implementation of <c>FormBorderCompositionEditPanel1.IController.MoveLeft</c>
		/// </summary>
		public override void MoveLeft()
		{
			// The direction names the button pressed; HandleMove translates it into a crop shift.
			if (_previewOnly)
			{
				return;
			}

			new MoveRequest( ActiveProductIndex, ActiveImageHole, MoveDirection.LEFT, this );
		}

		/// <summary>
		/// Implementation of <c>FormBorderCompositionEditPanel1.IController.MoveRigth</c>
		/// </summary>
		public override void MoveRight()
		{
			if (_previewOnly)
			{
				return;
			}

			new MoveRequest( ActiveProductIndex, ActiveImageHole, MoveDirection.RIGHT, this );
		}

		/// <summary>
		/// Implementation of <c>FormBorderCompositionEditPanel1.IController.MoveUp</c>
		/// </summary>
		public override void MoveUp()
		{
			if (_previewOnly)
			{
				return;
			}

			new MoveRequest( ActiveProductIndex, ActiveImageHole, MoveDirection.UP, this );
		}

		/// <summary>
		/// Implementation of <c>FormBorderCompositionEditPanel1.IController.MoveDown</c>
		/// </summary>
		public override void MoveDown()
		{
			if (_previewOnly)
			{
				return;
			}
			
			new MoveRequest( ActiveProductIndex, ActiveImageHole, MoveDirection.DOWN, this );
		}

		/// <summary>
		/// Pans the crop by a fixed number of preview pixels, clamps it, writes it back and
		/// requests a new composite.
		/// </summary>
		public virtual void HandleMove( AsyncRequest asyncReq )
		{
			if (_previewOnly)
			{
				return;
			}

			// The cast holds because MoveRequest is the only request constructed with this
			// handler.
			MoveRequest moveReq = (MoveRequest) asyncReq;

			try
			{
                CompositionPreview pd = GetPreviewData( moveReq.CurrPage );
                ImageHole hole = pd.GetImageHole( moveReq.CurrHole );
                IProductItem pi = hole.InputItem;
                if (pi == null)
                {
                    return;
                }

				Roi roi = pi.ItemDataSupplier.RegionOfInterest;

				// Already against the edge in this direction: no change, just a button refresh.
				bool wasAbleToMove = CanMove( roi, moveReq.Direction );
                if (!wasAbleToMove)
				{
					RaiseZoomPanPropertiesReady();
					return;
				}

				MoveDirection oppDir = OppositeDirection( moveReq.Direction );
				// If the opposite direction was blocked before the move, the move may unblock it
				// and its button state must be refreshed.
				bool needUpdatePanZoomArrows = !CanMove( roi, oppDir );

				int imgOnScreenW;
				int imgOnScreenH;
				// Size of the whole, uncropped user image at the current zoom in preview pixels,
				// so a pan step matches what the user sees.
				GetUserImageOnScreenSize( pi, hole, out imgOnScreenW, out imgOnScreenH );

				// translate preview pixels into normative coordinates
				double xIncrement = (double) _numPixelsToPan / imgOnScreenW;
				// Example: hole 200 px wide with roi width 0.5 makes the full image 400 px, so 8
				// px becomes 8 / 400 = 0.02 in normative units.
				double yIncrement = (double) _numPixelsToPan / imgOnScreenH;

				switch (moveReq.Direction)
				{
					// Moving the picture left means moving the crop window right, so LEFT raises
					// XLoc; UP likewise raises YLoc.
					case MoveDirection.LEFT  : roi.XLoc += xIncrement; break;
					case MoveDirection.RIGHT : roi.XLoc -= xIncrement;  break;
					case MoveDirection.UP    : roi.YLoc += yIncrement;    break;
					case MoveDirection.DOWN  : roi.YLoc -= yIncrement;  break;
				}

				// Clamps a step that overshoots the edge, e.g. XLoc 0.49 with width 0.5 plus 0.02
				// is pulled back to 0.5.
				MakeRegionLegal( roi );

				IEditImage editImage = pi.ItemDataSupplier as IEditImage;
				IEditFormHelper editCropHelper = editImage.BeginEdit( EditNames.CropName, false );

				editCropHelper.WriteNamedRoiParameter( ParameterNames.CropRegion, roi );

				editImage.EndEdit( true );

                hole.Dirty = true;
				// Buttons are refreshed only when this direction has just become blocked or the
				// opposite one has just become possible.
				if (!CanMove( roi, moveReq.Direction ) || (needUpdatePanZoomArrows && CanMove( roi, oppDir )))
				{
					RaiseZoomPanPropertiesReady();
				}

                // Only the composite is dropped: panning keeps the crop size, and the user image
                // is rendered without the crop, so the cached UserImage still fits and only the
                // source rectangle changes.
                pd.PreviewImageWithoutHighlight = null;

                new PreviewRequest2( this );
			}
			catch (Exception ex)
			{
				Log.LogErr("Exception in TeplateCompositionController.HandleZoomMove: {0}", ex.ToString() );
			}
		}

        /// <summary>
		/// Implementation of <c>FormBorderCompositionEditPanel1.IController.CanZoomOut</c>
		/// </summary>
		public override bool CanZoomOut
		{
			get
			{
				if (_previewOnly)
				{
					return false;
				}

				try
				{
				    // Each Can* property returns false in preview mode, for an empty hole, or when
				    // the check throws.
				    Roi roi = GetActiveCropRegion();
				    if (roi == null)
				    {
				        return false;
				    }
					// Zooming out stays possible until either dimension reaches the full image
					// (1.0).
					return !IsZoomedAllTheWayOut( roi );
				}
				catch (Exception ex)
				{
					Log.LogErr("Exception caught in TemplateCompositionControler.CanZoomOut: {0}", ex.ToString() );
				}

				return false;
			}
		}
		
		/// <summary>
		/// Implementation of <c>FormBorderCompositionEditPanel1.IController.CanZoomIn</c>
		/// </summary>
		public override bool CanZoomIn
		{
			get
			{
				if (_previewOnly)
				{
					return false;
				}

				try
				{
				    // Uses the item rather than just the region because the minimum crop depends
				    // on the item's pixel size and orientation.
				    IProductItem pi = GetImageHoleInput( ActivePageIndex, ActiveImageHole );
				    if (pi == null)
				    {
				        return false;
				    }
					return !IsZoomedAllTheWayIn( pi );
				}
				catch (Exception ex)
				{
					Log.LogErr("Exception caught in TemplateCompositionControler.CanZoomIn: {0}", ex.ToString() );
				}

				return false;
			}
		}
		
		/// <summary>
		/// Implementation of <c>FormBorderCompositionEditPanel1.IController.CanMoveLeft</c>
		/// </summary>
		public override bool CanMoveLeft
		{
			get
			{
				if (_previewOnly)
				{
					return false;
				}

				try
				{
				    Roi roi = GetActiveCropRegion();
				    if (roi == null)
				    {
				        return false;
				    }
					// Left is possible while the crop's right edge (XLoc + Width) is still below
					// 1.0.
					return CanMove( roi, MoveDirection.LEFT );
				}
				catch (Exception ex)
				{
					Log.LogErr("Exception caught in TemplateCompositionControler.CanMoveLeft: {0}", ex.ToString() );
				}

				return false;
			}
		}
		
		/// <summary>
		/// Implementation of <c>FormBorderCompositionEditPanel1.IController.CanMoveRight</c>
		/// </summary>
		public override bool CanMoveRight
		{
			get
			{
				if (_previewOnly)
				{
					return false;
				}

				try
				{
				    Roi roi = GetActiveCropRegion();
				    if (roi == null)
				    {
				        return false;
				    }
					// Right is possible while the crop's left edge is above 0.
					return CanMove( roi, MoveDirection.RIGHT );
				}
				catch (Exception ex)
				{
					Log.LogErr("Exception caught in TemplateCompositionControler.CanMoveRight: {0}", ex.ToString() );
				}

				return false;
			}
		}
		
		/// <summary>
		/// Implementation of <c>FormBorderCompositionEditPanel1.IController.CanMoveUp</c>
		/// </summary>
		public override bool CanMoveUp
		{
			get
			{
				if (_previewOnly)
				{
					return false;
				}

				try
				{
				    Roi roi = GetActiveCropRegion();
				    if (roi == null)
				    {
				        return false;
				    }
					// Up is possible while the crop's bottom edge (YLoc + Height) is still below
					// 1.0.
					return CanMove( roi, MoveDirection.UP );
				}
				catch (Exception ex)
				{
					Log.LogErr("Exception caught in TemplateCompositionControler.CanMoveUp: {0}", ex.ToString() );
				}

				return false;
			}
		}
		
		/// <summary>
		/// Implementation of <c>FormBorderCompositionEditPanel1.IController.CanMoveDown</c>
		/// </summary>
		public override bool CanMoveDown
		{
			get
			{
				if (_previewOnly)
				{
					return false;
				}

				try
				{
				    Roi roi = GetActiveCropRegion();
				    if (roi == null)
				    {
				        return false;
				    }
					// Down is possible while the crop's top edge is above 0.
					return CanMove( roi, MoveDirection.DOWN );
				}
				catch (Exception ex)
				{
					Log.LogErr("Exception caught in TemplateCompositionControler.CanMoveDown: {0}", ex.ToString() );
				}

				return false;
			}
		}

        /// <summary>
        /// Implementation of <c>FormBorderCompositionEditPanel1.IController.UpdateZoomPanProperties</c>
        /// </summary>
		public void UpdateZoomPanProperties()
		{
		}

		/// <summary>
		/// Implementation of <c>FormBorderCompositionEditPanel1.IController.EditButtonClicked</c>
		/// </summary>
		public override void EditButtonClicked()
		{
			// Hands the active hole's item to the "editImage" screen after stopping background
			// work.
			if (_previewOnly)
			{
				return;
			}

            IProductItem pi = GetImageHoleInput( ActivePageIndex, ActiveImageHole );
	        if (pi == null)
            {
                return;
            }

            // Queued so the preview cache of this hole is invalidated for when the user comes back
            // with an edited image.
            new FlushCachedImageRequest( ActivePageIndex, ActiveImageHole, this );
            
			// The cleanup flag stays as set on entry, so after this shutdown OnBgThreadCleanup
			// keeps the preview caches for the return to this screen.
			ShutdownBgThread();

			// updated now to have a context so we get other batch properties for calendar product:

			var itemBatchInfo = new ItemBatchInformation(State, pi);
			itemBatchInfo.SelectedIndex = 0;
			itemBatchInfo.Quantity = 1;
			itemBatchInfo.SequenceId = " ";
			// These State entries carry the item to the next screen; HandleAction, HandlePrevious
			// and the cleanup remove the last two again.
			State["context-batch-info"] = itemBatchInfo;
			State["image-to-edit"] = pi.ItemDataSupplier as IEditImage;
			State["item-to-edit"] = pi;
			
			// Raised before Navigate so listeners see the departure before the screen changes.
			RaiseNavigatingToEditEvent();

			Navigate( "editImage" );		
		}

        /// <summary>
        /// Implementation of <c>FormBorderCompositionEditPanel1.IController.Enhancement</c>
        /// </summary>
		public override void AutoEnhanceButtonClicked()
		{
			// Same hand-over as EditButtonClicked but to "autoEnhance" and without the batch
			// context entry.
			if (_previewOnly)
			{
				return;
			}

            IProductItem pi = GetImageHoleInput( ActivePageIndex, ActiveImageHole );
	        if (pi == null)
            {
                return;
            }

            // Invalidates this hole's cached images so the enhanced result is rendered on return.
            new FlushCachedImageRequest( ActivePageIndex, ActiveImageHole, this );

            ShutdownBgThread();

			State["image-to-edit"] = pi.ItemDataSupplier as IEditImage;
			State["item-to-edit"] = pi;

			RaiseNavigatingToEditEvent();

			Navigate( "autoEnhance" );
		}

        #region ZoomPanPropertiesReady event handling members

        /// <summary>
        /// Raised by RaiseZoomPanPropertiesReady whenever the zoom/pan button states may have
        /// changed.
        /// </summary>
        public event FormBorderCompositionEditPanel.ZoomPanPropertiesReadyHandler ZoomPanPropertiesReady;
        
        #endregion

        #endregion

        /// <summary>
        /// Handle <c>PreviewRequest1</c> requests on the background thread.
        /// Better make sure to send the preview request to the background thread.
        /// </summary>
		protected override void HandlePreviewRequest1( AsyncRequest req )
		{
            // Both request kinds start a fresh build with no start event sent yet.
            HandlePreviewRequest( false );
		}

        /// <summary>
        /// Handle <c>PreviewRequest2</c> requests on the background thread.
        /// </summary>
		protected override void HandlePreviewRequest2( AsyncRequest req )
		{
            HandlePreviewRequest( false );
		}
		
		/// <summary>
		/// Handle <c>PreviewRequest</c>s on the background thread.
		/// </summary>
		protected virtual void HandlePreviewRequest( bool bSentPreviewStarted )
		{
			// Builds the preview in stages, each call creating at most one missing cache and then
			// recursing: a cached composite is cloned and sent; with a border and either a user
			// image, an empty hole or a bad input, the composite is built; otherwise the start
			// event is sent, then the border and finally the user image are created.
			// bSentPreviewStarted is passed on so the start event is sent once.
			bool bSentPreviewReady = false;

			TemplatedCompositionPreview pd = null;

			try
			{
                // Uses the background-side page index, which changes only when a
                // ChangeActiveHoleRequest is handled, so the preview follows queue order rather
                // than the UI state.
                pd = (TemplatedCompositionPreview) GetPreviewData( CompositionPreview.ActivePageIndex );

                if (pd.PreviewImageWithoutHighlight != null)
                {
                    Image image = HandleSimplePreviewRequest(pd, bSentPreviewStarted);

                    // During shutdown the finished image is disposed instead of being handed to
                    // listeners.
                    if (BgThreadHasBeenToldToShutdown)
                    {
                        image.Dispose();
                    }
                    else
                    {
                        bSentPreviewReady = RaisePreviewReadyEvent( image );
                    }
                    return;
                }

                bool hasAlpha = pd.BorderWithAlpha != null;
			    // An empty hole needs no user image, so the composite can be built as soon as the
			    // border exists.
			    bool userImageIsBlankItem = (pd.ActiveImageHole.InputItem == null);
			    bool userImage = (pd.UserImage != null);
			    // A hole whose user image failed to render is composed with a red X instead of
			    // being rendered again.
			    bool inputIsBad = pd.ActiveImageHole.InputIsBad;

                if (hasAlpha)
                {
                    // Build the not-selected version from the input images we have:
			        if (userImage || userImageIsBlankItem || inputIsBad)
			        {
                        Roi userImageROI = null;

                        // The region is read only when a user image exists;
                        // BuildPreviewWithoutHighlight reads it only in that case.
                        if (userImage)
                        {
                            userImageROI = pd.ActiveImageHole.InputItem.ItemDataSupplier.RegionOfInterest;
                        }

                        if (!bSentPreviewStarted)
                        {
                            bSentPreviewStarted = RaisePreviewStartEvent(null);
                        }

			            // The composite goes into the cache; the setter disposes any previous one.
			            pd.PreviewImageWithoutHighlight = BuildPreviewWithoutHighlight( pd.PageIndex, pd.BorderWithAlpha, pd.BorderROI, 
                                                                                        pd.BorderRect, pd.UserImage, userImageROI, pd.ActiveImageHole.OnScreenRectangle,
				                                                                         inputIsBad );

                        if (!BgThreadHasBeenToldToShutdown)
                        {
                            // A failed composite ends the build with a null ready event; otherwise
                            // the recursive call finds the cached composite and sends it.
                            if (pd.PreviewImageWithoutHighlight == null)
                            {
                                bSentPreviewReady = RaisePreviewReadyEvent(null);
                            }
                            else
                            {
                                HandlePreviewRequest(bSentPreviewStarted);
                            }
                        }

				        return;
			        }
			    }

                if (!bSentPreviewStarted)
                {
                    // With one page the start event lists the holes being redrawn. Example: of
                    // three holes, 0 and 2 dirty gives {0, 2}; none dirty gives just the active
                    // hole.
                    if (NumberOfPages == 1)
                    {
                        // Count how many holes need update. If equal ActiveHole, only send the ActiveHole. Otherwise say "all".
                        int numDirtyHoles = 0;
                        for (int i = 0; i < pd.NumberOfImageHoles; i++)
                        {
                            if (pd.GetImageHole(i).Dirty)
                            {
                                numDirtyHoles++;
                            }
                        }

                        if (numDirtyHoles > 0)
                        {
                            int[] dirtyHoles = new int[numDirtyHoles];
                            // Fills the array in hole order; i stops at numDirtyHoles and j at the
                            // hole count.
                            for (int i = 0, j = 0; i < numDirtyHoles && j < pd.NumberOfImageHoles; j++ )
                            {
                                if (pd.GetImageHole(j).Dirty)
                                {
                                    dirtyHoles[i++] = j;
                                }
                            }
                            bSentPreviewStarted = RaisePreviewStartEvent( dirtyHoles );
                        }
                        else
                        {
                            bSentPreviewStarted = RaisePreviewStartEvent( new int[] {pd.ActiveImageHoleIndex} );
                        }
                    }
                    else
                    {
                        // Several pages: a one-element array holding 0 is sent.
                        int[] none = new int[1];
                        bSentPreviewStarted = RaisePreviewStartEvent( none );
                    }
                }
                
                // Only one at a time please
                if (!hasAlpha)
                {
                    // The border is rendered for the active hole only (CreateBorderWithAlpha
                    // passes the active hole index).
                    pd.BorderWithAlpha = CreateBorderWithAlpha( pd );
                }

				if (BgThreadHasBeenToldToShutdown)
				{
					return;
				}

				// Without a border no composite can be made, so a null ready event ends the build.
				if (pd.BorderWithAlpha == null)
				{
                    bSentPreviewReady = RaisePreviewReadyEvent( null );
					return;
				}

			    if (!userImage && !userImageIsBlankItem)
			    {
				    // Only when the hole has an item and no rendered image yet; a null result
				    // marks the input bad so the next pass draws the red X instead of retrying
				    // forever.
				    pd.UserImage = CreateUserImage( pd );
			        if (pd.UserImage == null)
			        {
			            pd.ActiveImageHole.InputIsBad = true;
			        }
			    }

				if (!BgThreadHasBeenToldToShutdown)
				{
					// Recurse to reach the compose stage with the new caches.
					HandlePreviewRequest( bSentPreviewStarted );
				}
			}
			catch (Exception ex)
			{
				Log.LogErr( "Exception caught in TemplateCompositionController.HandlePreviewRequest: {0}", ex.ToString() );

				// Listeners always receive a start and a ready event, even after a failure, unless
				// this call already sent them.
				if (!bSentPreviewStarted)
				{
					RaisePreviewStartEvent( null );
				}

				if (!bSentPreviewReady)
				{
					RaisePreviewReadyEvent( null );
				}
			}
			finally
			{
			    if (pd != null)
			    {
                    // Runs on every level of the recursion; by the time it runs the dirty list has
                    // already been sent with the start event.
                    pd.ClearImageHoleDirtyFlags();
                }
			}
		}

        /// <summary>
        /// Build and send the preview in cases where the preview image without highlight has already been calculated
        /// (i.e. neither the template nor the user image has been selected nor zoomed/panned nor modified).
        /// </summary>
        protected virtual Image HandleSimplePreviewRequest(CompositionPreview previewData, bool bSentPreviewStarted)
        {
            // The cached composite is cloned so the caller can dispose or hand off the result
            // while the cache stays intact.
            Image image = null;

            try
            {
                if (!bSentPreviewStarted)
                {
                    // Sends the start event for the direct path through stage one; the flag change
                    // is not passed back to the caller.
                    bSentPreviewStarted = RaisePreviewStartEvent(null);
                }

                image = (Image)previewData.PreviewImageWithoutHighlight.Clone();

                // The red reticle marks the active hole only when there is more than one hole and
                // editing is allowed.
                if ( previewData.NumberOfImageHoles > 1 && !_previewOnly)
                {
                    DrawReticle( previewData.ActiveImageHole.OnScreenRectangle, image );
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Caught exception in TemplateCompositionController.HandleSimplePreviewRequest: {0}", ex.ToString());
                // On failure no half-drawn image is returned; the caller receives null.
                if (image != null)
                {
                    image.Dispose();
                    image = null;
                }
            }
            
            return image;
        }

		/// <summary>
		/// Builds a reticle around Rectangle rect on Image dest.
		/// </summary>
		protected virtual void DrawReticle( Rectangle rect, Image dest )
		{
			try
			{
				// The Graphics object is disposed after drawing; failures are only logged.
				using (Graphics g = Graphics.FromImage( dest ))
				{
					DrawReticle( rect, g );
				}
			}
			catch (Exception ex)
			{
				Log.LogErr("Exception caught in TemplateCompositionController.DrawReticle(Rectangle,Image): {0}", ex.ToString() );
			}
		}

		/// <summary>
		/// Builds a reticle around Rectangle rect on Graphics g.
		/// </summary>
		protected virtual void DrawReticle( Rectangle rect, Graphics g )
		{
			try
			{
				// SourceCopy makes the red pen replace the pixels under it instead of blending
				// with them.
				g.CompositingMode = CompositingMode.SourceCopy;
								
				// The outline is moved outward by half the pen width and enlarged. Example:
				// (10,10,100,50) with width 4 becomes (8,8,105,55).
				rect.X -= (_reticleWidth/2);
				rect.Y -= (_reticleWidth/2);
				rect.Width += _reticleWidth + 1;
				rect.Height += _reticleWidth + 1;

				using (Pen pen = new Pen( Color.Red, _reticleWidth ))
				{
					g.DrawRectangle( pen, rect );
				
					g.Flush( FlushIntention.Flush );
				}
			}
			catch (Exception ex)
			{
				Log.LogErr("Exception caught in TemplateCompositionController.DrawReticle(Rectangle,Graphics): {0}", ex.ToString() );
			}
		}

        /// <summary>
        /// Build the border with transparency. This may be a lengthy process.
        /// </summary>
		protected virtual Image CreateBorderWithAlpha( TemplatedCompositionPreview previewData )
		{
			// Renders the page's border product as a 32-bit premultiplied-alpha bitmap sized to
			// the full layered composite; returns null on failure and releases the COM object,
			// transform chain and inputs in every case.
			ProductInfo info = null;
			ITransform chain = null;
			EpxCtsBorderInfo.IEpxCtsBorderInfo2 borderWithAlpha = null;
			Bitmap img = null;

			try
			{
				// Full composite size in pixels: the border rectangle covers only BorderROI of it.
				// Example: rectangle width 400 with roi width 0.5 gives 800.
				int layeredCompositeW = (int)((previewData.BorderRect.Width / previewData.BorderROI.Width) + 0.5);
				int layeredCompositeH = (int)((previewData.BorderRect.Height / previewData.BorderROI.Height) + 0.5);

                string borderId = previewData.BorderProductIdentifier;
                // "NoTemplate" yields a fully transparent bitmap of that size, still passed to
                // DecorateBorder.
                if (borderId == "NoTemplate")
                {
                    Bitmap noTemplateImage = new Bitmap( layeredCompositeW, layeredCompositeH, PixelFormat.Format32bppArgb );
					DecorateBorder( noTemplateImage );
					return noTemplateImage;
                }

				info = new ProductInfo(borderId, "DummyDestination");

                // Feeds each hole's item into the product input with the same index; every input
                // index must have a matching hole, or GetImageHole throws and the method returns
                // null.
                for (int inputIndex = 0; inputIndex < info.MaxNumberOfInputs; inputIndex++)
                {
                    IProductItem pi = previewData.GetImageHole( inputIndex ).InputItem;
                    if (pi != null)
                    {
                        info[ inputIndex ] = (IConvertProductInput) pi.ItemDataSupplier;
                    }
                }

                // Builds an sRGB 8-bit preview transform chain for the product with its inputs.
                chain = info.GetChain2( ColorSpaceNames.Srgb8, ImageSize.Preview, null );

                borderWithAlpha = new EpxCtsBorderInfo.CEpxCtsBorderInfoClass();

                object buf = null;
                int borderW = 0;
                int borderH = 0;
                double imageLeft = 0;
                double imageTop = 0;
                double imageWidth = 0;
                double imageHeight = 0;
                EpxCtsBorderInfo.ImxOrientation imxOrientation = default(EpxCtsBorderInfo.ImxOrientation);

                // Renders for the active hole; the call reports the bitmap size it produced
                // through borderW and borderH, which size the bitmap below.
                borderWithAlpha.GetBorderInfo2( chain.Xform, previewData.ActiveImageHoleIndex, layeredCompositeW, layeredCompositeH,
						                        ref buf, ref borderW, ref borderH, 
						                        ref imageLeft, ref imageTop, 
						                        ref imageWidth, ref imageHeight, 
						                        ref imxOrientation );

                img = new Bitmap( borderW, borderH, PixelFormat.Format32bppPArgb );

                // The bits are locked so the COM object can copy its pixels straight into the
                // bitmap buffer using its stride.
                BitmapData bmpData = img.LockBits( new Rectangle(0, 0, borderW, borderH), ImageLockMode.ReadWrite, img.PixelFormat);
                try
                {
                    borderWithAlpha.CopyBits((int) bmpData.Scan0, bmpData.Stride);
                }
                finally
                {
                    // Unlocked in a finally block so the bitmap remains usable even if the copy
                    // throws.
                    img.UnlockBits(bmpData);
                }
                
				DecorateBorder( img );
								
				// Ownership moves to the caller; clearing img stops the finally block from
				// disposing the returned bitmap.
				Image ret = img;
				img = null;
                
				return ret;
			}
			catch (Exception ex)
			{
				Log.LogErr("Exception caught in TemplateCompositionController.CreateBorderWithAlpha: {0}", ex.ToString() );
			}
			finally
			{
				if (borderWithAlpha != null)
				{
					// Releases every reference count on the COM wrapper, not just one.
					while (Marshal.ReleaseComObject( borderWithAlpha ) > 0)
					{
					}
				}

				if (chain != null)
				{
					chain.Release();
				}

				if (info != null)
				{
					// Clears every input slot so the product info no longer references the hole
					// items.
					for (int inputIndex = 0; inputIndex < info.MaxNumberOfInputs; inputIndex++)
					{
						if (info[ inputIndex ] != null)
						{
							info[ inputIndex ] = null;
						}
					}
				}

				if (img != null)
				{
					img.Dispose();
				}
			}

			// Reached only after an exception.
			return null;
		}
		
		/// <summary>
		/// Hook for subclasses to draw on the border bitmap; it is called for both the rendered
		/// border and the "NoTemplate" blank.
		/// </summary>
		protected virtual void DecorateBorder( Image img )
		{
		}
		
        /// <summary>
        /// Build the user image without the border, for placing into the border's clear window.
        /// This may be a lengthy process.
        /// </summary>
		protected virtual Image CreateUserImage( TemplatedCompositionPreview previewData )
		{
			// Renders the active hole's item at the size the whole uncropped image would have on
			// screen, limited to 1600 px per side, with the crop edit excluded so
			// BuildPreviewWithoutHighlight can cut the region itself.
			Image returnValue = null;

			try
			{
				// use the normative user roi and the framehole border rect
				// to calculate the pixel size that the render needs to be.
                IProductItem pi = previewData.ActiveImageHole.InputItem;
				Roi roi = pi.ItemDataSupplier.RegionOfInterest;
				Rectangle userImageRect = previewData.ActiveImageHole.OnScreenRectangle;

				// Example: hole 300 x 200 with roi 0.5 x 0.5 gives a 600 x 400 render.
				int userImageW = (int)((userImageRect.Width / roi.Width) + 0.5);
				int userImageH = (int)((userImageRect.Height / roi.Height) + 0.5);
			
				// Example: 3200 x 1600 becomes 1600 x 800.
				if (userImageW > 1600)
				{
					// aspect ratio is preserved
					userImageH = (int)(1600.0 * userImageH / userImageW);
					userImageW = 1600;
				}

				if (userImageH > 1600)
				{
					// aspect ratio is preserved
					userImageW = (int)(1600.0 * userImageW / userImageH);
					userImageH = 1600;
				}

				// The renderer takes only the longest side and keeps the aspect ratio from the
				// image.
				int maxRenderLength = (userImageW > userImageH ? userImageW : userImageH);

                RenderRequest request = new RenderRequest( "TemplateCompositionController::CreateUserImage", pi.RenderProductItem(), null, (uint)maxRenderLength, ImageSize.Preview );  
				// Without the crop the same render can be reused while panning; only its source
				// rectangle changes.
				request.EditExclusions = EditNames.CropName;

				// Blocks this thread until the render thread has finished; returnValue stays null
				// if the render fails or throws.
				RenderThread.Queue.AddAndWait(request, out returnValue);
			}
			catch (Exception ex)
			{
				Log.LogErr("Exception caught in TemplateCompositionController.CreateUserImage: {0}", ex.ToString() );
			}

			return returnValue;
		}

        /// <summary>
        /// Build the preview without highlighting its active frame region
        /// </summary>
        protected virtual Image BuildPreviewWithoutHighlight( int pageIndex, Image borderWithAlpha, Roi borderROI, Rectangle borderRect, 
                                                                Image userImage, Roi userImageROI, Rectangle userImageRect,  bool inputImageIsBad)
        {
            // Composes the page: background fill, subclass preparation, the user image (or a white
            // or crossed-out hole), then the border drawn over it with alpha blending. Returns
            // null when there is no border or drawing fails.
            if (borderWithAlpha == null)
            {
                return null;
            }

            Bitmap composition = null;

            try
            {
                // Always the full preview size, whatever the page's border rectangle is.
                composition = new Bitmap( _previewImageWidth, _previewImageHeight );

                using (Graphics g = Graphics.FromImage(composition))
                {
                    Color fillColor = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetColor("Background.Fill.Color", _defaultFillColor);
                    using (Brush b = new SolidBrush(fillColor))
                    {
                        g.FillRectangle(b, 0, 0, composition.Width, composition.Height);
                    }
                }

                // Hook between the background fill and the hole and border drawing; the base does
                // nothing.
                PrepComposition( composition, pageIndex );

                using (Graphics g = Graphics.FromImage(composition))
                {
                    int x;
                    int y;
                    int w;
                    int h;

                    if (userImage != null)   // The image could be null if the input image is bad.
                    {
                        // Cuts the crop out of the uncropped render and scales it into the hole.
                        // Example: 600 x 400 render with roi (0.25,0.25,0.5,0.5) gives source
                        // (150,100,300,200).
                        x = (int)( userImageROI.XLoc * userImage.Width + 0.5 );
                        y = (int)( userImageROI.YLoc * userImage.Height + 0.5  );
                        w = (int)( userImageROI.Width * userImage.Width + 0.5 );
                        h = (int)( userImageROI.Height * userImage.Height + 0.5 );

                        // SourceCopy makes the photo replace the background fill instead of
                        // blending with it.
                        g.CompositingMode = CompositingMode.SourceCopy;
                        g.DrawImage(userImage, userImageRect, x, y, w, h, GraphicsUnit.Pixel);
                    }
                    else
                    {
                        // A bad input gets a white hole with a red cross from corner to corner; an
                        // empty hole is just white.
                        if (inputImageIsBad)
                        {
                            // Put a red X through the image, but leave the border without alpha blending

                            using (Brush b = new SolidBrush(Color.FromArgb(255, 255, 255)))
                            {
                                g.FillRectangle(b, userImageRect );
                            }

                            // draw the red X
                            using (Pen pen = new Pen( Color.Red, 1.0f ))
                            {
                                g.DrawLine(pen, userImageRect.Left, userImageRect.Top, userImageRect.Right, userImageRect.Bottom);
                                g.DrawLine(pen, userImageRect.Left, userImageRect.Bottom, userImageRect.Right, userImageRect.Top);
                            }
                        }
                        else
                        {
                            // Highlight the blank image slot
                            using (Brush b = new SolidBrush(Color.FromArgb(255, 255, 255)))
                            {
                                g.FillRectangle(b, userImageRect );
                            }
                        }
                    }

                    // data is in normative coordinates; will read from borderLayeredComposite, since it's in here

                    x = (int)( borderROI.XLoc * borderWithAlpha.Width + 0.5 );
                    y = (int)( borderROI.YLoc * borderWithAlpha.Height + 0.5  );
                    w = borderRect.Width;
                    h = borderRect.Height;
                    
                    // Rounding can push the window past the bitmap edge; the width and height are
                    // trimmed to fit.
                    if (x + w > borderWithAlpha.Width)
                    {
                        w = borderWithAlpha.Width - x;
                    }
                    if (y + h > borderWithAlpha.Height)
                    {
                        h = borderWithAlpha.Height - y;
                    }

                    Rectangle r = new Rectangle( x, y, w, h );
                    // SourceOver blends the border's alpha, so the photo shows through the
                    // transparent windows.
                    g.CompositingMode = CompositingMode.SourceOver;
                    g.DrawImage( borderWithAlpha, borderRect.Left, borderRect.Top, r, GraphicsUnit.Pixel );
                }
            }
            catch (Exception ex)
            {
				Log.LogErr("Exception caught in TemplatedCompositionController.BuildPreviewWithoutHighlight: {0}", ex.ToString() );
                // A partly drawn composite is disposed and null returned.
                if (composition != null)
                {
                    composition.Dispose();
                    composition = null;
                }
            }

            return composition;
        }

        /// <summary>
        /// Hook for subclasses to draw on the filled composite before the holes and border.
        /// </summary>
        protected virtual void PrepComposition( Bitmap composition, int pageIndex )
        {
        }
        
        #region AsyncRequests

        /// <summary>
        /// Handle InsertImageRequest
        /// </summary>
        protected virtual void HandleInsertImage( AsyncRequest asyncReq )
        {
            // Copies the inserted clone and its original into the preview hole and resets its
            // flags so the next preview renders it.
            try
            {
                if (_previewOnly)
                {
                    return;
                }

                InsertImageRequest insertReq = (InsertImageRequest) asyncReq;

                CompositionPreview pd = GetPreviewData( insertReq.CurrPage );

                ImageHole hole = pd.GetImageHole( insertReq.CurrHole );
                hole.InputItem = insertReq.InsertedProductItem;
                hole.OriginalItem = insertReq.OriginalProductItem;
                hole.Dirty = true;
                // A new item gets a fresh chance to render even if the previous one failed.
                hole.InputIsBad = false;
                
                // The setters dispose the old composite and user image so the next preview
                // rebuilds both.
                pd.PreviewImageWithoutHighlight = null;

                
                TemplatedCompositionPreview tpd = pd as TemplatedCompositionPreview;
                
                if (tpd != null)
                {
                    // not expecting case where it's good border and bad user.
                    tpd.UserImage = null;
                }
            
            }
            catch (Exception ex)
            {
				Log.LogErr("Exception caught in TemplateCompositionController.HandleInsertImage: {0}", ex.ToString() );
            }
        }

        /// <summary>
        /// Handle RemoveImageRequest
        /// </summary>
        protected virtual void HandleRemoveImage( AsyncRequest asyncReq )
        {
            // Empties the preview hole and deletes the clone that was in it.
            try
            {
                if (_previewOnly)
                {
                    return;
                }

                RemoveImageRequest removeReq = (RemoveImageRequest) asyncReq;

                CompositionPreview pd = GetPreviewData( removeReq.CurrPage );
    
                ImageHole hole = pd.GetImageHole( removeReq.CurrHole );

                // Captured before the hole is cleared so the item can still be deleted afterwards.
                IProductItem itemToDelete = hole.InputItem;
                
                hole.InputItem = null;
                hole.OriginalItem = null;
                hole.Dirty = true;
                hole.InputIsBad = false;

                if (itemToDelete != null)
                {
            		// Deletes the clone, not the batch original it was copied from.
            		_mike.DeleteItem(itemToDelete);
                }

                pd.PreviewImageWithoutHighlight = null;

                
                TemplatedCompositionPreview tpd = pd as TemplatedCompositionPreview;
                
                if (tpd != null)
                {
                    tpd.UserImage = null;
                }
            
            }
            catch (Exception ex)
            {
				Log.LogErr("Exception caught in TemplateCompositionController.HandleRemoveImage: {0}", ex.ToString() );
            }
        }
        
        /// <summary>
        /// Handle ChangeActiveHoleRequest
        /// </summary>
        protected virtual void HandleChangeActiveHole( AsyncRequest asyncReq )
        {
            // Applies the UI-side switch to the background side in queue order.
            try
            {
                ChangeActiveHoleRequest changeActiveHoleReq = (ChangeActiveHoleRequest) asyncReq;

                CompositionPreview.ActivePageIndex = changeActiveHoleReq.NewActivePage;
                CompositionPreview pd = GetPreviewData( changeActiveHoleReq.NewActivePage );
                // For a TemplatedCompositionPreview a change of hole also drops the border and
                // user image, since both are rendered for the active hole.
                pd.ActiveImageHoleIndex = changeActiveHoleReq.NewActiveHole;
            
            }
            catch (Exception ex)
            {
				Log.LogErr("Exception caught in TemplateCompositionController.HandleChangeActiveHole: {0}", ex.ToString() );
            }
        }

        /// <summary>
        /// Drops the composite and the hole's cached image after the item was edited elsewhere.
        /// </summary>
        protected virtual void HandleFlushCachedImage( AsyncRequest asyncReq )
        {
            try
            {
                FlushCachedImageRequest flushReq = (FlushCachedImageRequest) asyncReq;

                CompositionPreview pd = GetPreviewData( flushReq.CurrPage );

				pd.PreviewImageWithoutHighlight = null;
                pd.GetImageHole( flushReq.CurrHole ).Dirty = true;
                pd.GetImageHole( flushReq.CurrHole ).CachedImage = null;
                
                TemplatedCompositionPreview tpd = pd as TemplatedCompositionPreview;
                
                if (tpd != null)
                {
                    // The active hole's change lives in UserImage, so that is dropped and the bad
                    // flag reset to retry the render; other holes' images appear in the border
                    // rendered from all hole inputs, so the border is dropped instead.
                    if (flushReq.CurrHole == tpd.ActiveImageHoleIndex)
                    {
                        tpd.UserImage = null;
                        tpd.ActiveImageHole.InputIsBad = false;
                    }
                    else
                    {
                        tpd.BorderWithAlpha = null;
                    }
                }

            }
            catch (Exception ex)
            {
				Log.LogErr("Exception caught in TemplateCompositionController.HandleFlushCachedImage: {0}", ex.ToString() );
            }
        }

        /// <summary>
        /// Forces the border and composite to be rebuilt, e.g. after the border product changed.
        /// </summary>
        protected virtual void HandleFlushCachedBorder( AsyncRequest asyncReq )
        {
            try
            {
                FlushCachedBorderRequest flushReq = (FlushCachedBorderRequest) asyncReq;

                CompositionPreview pd = GetPreviewData( flushReq.CurrPage );

				pd.PreviewImageWithoutHighlight = null;
                
                TemplatedCompositionPreview tpd = pd as TemplatedCompositionPreview;
                
                if (tpd != null)
                {
                    tpd.BorderWithAlpha = null;
                }

            }
            catch (Exception ex)
            {
				Log.LogErr("Exception caught in TemplateCompositionController.HandleFlushCachedBorder: {0}", ex.ToString() );
            }
        }

        /// <summary>
        /// Only the composite is dropped; the border and user image caches are reused for the
        /// rebuild.
        /// </summary>
        protected virtual void HandleFlushPreviewWithoutHighlight( AsyncRequest asyncReq )
        {
            try
            {
                FlushPreviewWithoutHighlightRequest flushReq = (FlushPreviewWithoutHighlightRequest) asyncReq;

                CompositionPreview pd = GetPreviewData( flushReq.CurrPage );

				pd.PreviewImageWithoutHighlight = null;
            }
            catch (Exception ex)
            {
				Log.LogErr("Exception caught in TemplateCompositionController.HandleFlushPreviewWithoutHighlight: {0}", ex.ToString() );
            }
        }


        #endregion
        
        #region HandleAction, HandlePrevious, HandleCleanupForTimeoutOrStartOver

        /// <summary>
        /// User has pushed the button to continue forward from the image edit screen.
        /// </summary>
        public override void HandleAction()
        {
            // Preview-only mode never leaves through this path.
            if (_previewOnly)
            {
                return;
            }

			// Set before the shutdown so OnBgThreadCleanup disposes the preview caches.
			_navigatingAwayForGood = true;
            
			ShutdownBgThread();

			// Clears the hand-over entries set for the edit screens.
			State.Remove( "image-to-edit" );
			State.Remove( "item-to-edit" );

            base.HandleAction();
        }

        /// <summary>
        /// The controller determined that we should  return to the screen where the creative projects were created
        /// </summary>
        public override void HandlePrevious()
        {
            if (_previewOnly)
            {
                return;
            }

			// Same order as in HandleAction: flag first, then shutdown, then State cleanup.
			_navigatingAwayForGood = true;

            ShutdownBgThread();

			State.Remove( "image-to-edit" );
			State.Remove( "item-to-edit" );
			
            base.HandlePrevious();
        }

        /// <summary>
        /// Cleanup after the user pressed the next button, a timer timed out, or the user pressed the back/start over button.
        /// Subclasses should override if they need to clean anything up.
        /// </summary>
        protected override void HandleCleanupForTimeOutOrStartOver()
        {
			// Unlike HandleAction and HandlePrevious this runs even in preview-only mode.
			_navigatingAwayForGood = true;

            ShutdownBgThread();

			State.Remove( "image-to-edit" );
			State.Remove( "item-to-edit" );
			
            base.HandleCleanupForTimeOutOrStartOver();
        }

        #endregion

        #region Background thread stuff
		/// <summary>
		/// Disposes every page's caches only when leaving for good; after a trip to the edit screen
		/// they are kept for reuse.
		/// </summary>
		protected override void OnBgThreadCleanup()
		{
			// release cached preview data
            if (_navigatingAwayForGood && _previewData != null)
            {
                for (int i = 0; i < _previewData.Length; i++)
                {
                    if (_previewData[i] != null)
                    {
                        _previewData[i].Dispose();
                    }
                }
                // Set to null so the next PreviewSize set builds fresh previews.
                _previewData = null;
            }
		}
		#endregion

        #region Helper methods
        
        /// <summary>
        /// Determine the appropriate minimum crop region width and height in normative coordinates
        /// </summary>
        protected virtual void ComputeMinCropSize( int pageIndex, int holeIndex, out double minCropW, out double minCropH )
        {
            // Convenience overload that looks up the hole's item first; an empty hole gives the
            // 0.5 default.
            IProductItem pi = GetImageHoleInput( pageIndex, holeIndex );
            ComputeMinCropSize( pi, out minCropW, out minCropH );
        }

        /// <summary>
        /// Determine the appropriate minimum crop region width and height in normative coordinates
        /// </summary>
        protected virtual void ComputeMinCropSize( IProductItem pi, out double minCropW, out double minCropH )
        {
            // The default for no item: half the image in each direction.
            minCropW = _minCropSize;
            minCropH = _minCropSize;

            if (pi == null)
            {
                return;
            }

            IImageDataSupplier roisupplier = pi.ItemDataSupplier;

            IImageDataSupplier supplier = roisupplier.Supplier;

            // The pixel dimension of the image
            double pw = supplier.Width;
            double ph = supplier.Height;

            Orientation orientation = supplier.Orientation;

            // For a quarter-turned image the on-screen width is the stored height, so the pixel
            // dimensions are swapped.
            if (orientation == Orientation.Right || orientation == Orientation.Left)
            {
                // swap pw and ph
                double temp = pw;
                pw = ph;
                ph = temp;
            }

            // The aspect ratio of the pixels of the image
            Roi roi = roisupplier.RegionOfInterest;
            // Pixel aspect ratio of the current crop. Example: 4000 x 3000 image with roi 0.5 x
            // 0.5 gives 2000 / 1500 = 1.333.
            double aspectRatio = (pw * roi.Width) / (ph * roi.Height);

            // Determine the two possible min sizes, and choose the smaller of the two.
            // CAUTION: see below, minWidth could end up > 1.0 etc...

            double minWideWidth = pw * _minCropSize;
            // Wide candidate: start from half the width and derive height from the aspect ratio,
            // raising it to half the height if needed. In the example 2000 wide gives 1500 high,
            // so it stays 2000 x 1500.
            double minWideHeight = ph * _minCropSize;
            double minWideHeight2 = minWideWidth / aspectRatio;
            if (minWideHeight2 < minWideHeight)
            {
                minWideHeight2 = minWideHeight;
                minWideWidth = minWideHeight2 * aspectRatio;
            }


            double minTallHeight = ph * _minCropSize;
            double minTallWidth = pw * _minCropSize;
            double minTallWidth2 = minTallHeight;
            // Tall candidate: start from the height and derive the width; in the example 1500 /
            // 1.333 = 1125 is below 2000, so it becomes 2000 high by 2666.7 wide.
            double minTallHeight2 = minTallWidth2 / aspectRatio;
            
            if (minTallHeight2 < minTallWidth)
            {
                minTallHeight2 = minTallWidth;
                minTallWidth2 = minTallHeight2 * aspectRatio;
            }

            // so now have minWideWidth and minWideHeight2 for a wide crop, and minTallWidth2 and minTallHeight2 for a tall crop.

            if (minWideWidth < minTallWidth2)
            {
                // The narrower candidate wins and is converted back to normative units; in the
                // example 2000 < 2666.7 gives 0.5 x 0.5.
                minCropW = minWideWidth / pw;
                minCropH = minWideHeight2 / ph;
            }
            else
            {
                minCropW = minTallWidth2 / pw;
                minCropH = minTallHeight2 / ph;
            }
        }

        protected void RaiseZoomPanPropertiesReady()
        {
            // No listeners means nothing happens.
            if (ZoomPanPropertiesReady != null)
            {
                ZoomPanPropertiesReady();
            }
        }

        protected IProductItem GetOriginalItem( IProductItem pi )
        {
            // Preview-only mode never links back to batch originals.
            if (_previewOnly)
            {
                return null;
            }

            if (pi == null)
            {
                return null;
            }

            // The identifier was stored by CreateProductItem; items without it give null.
            ProductItemIdentifier piId = (ProductItemIdentifier) pi.ClientData["OriginalProductItemIdentifier"];

            if (piId != null)
            {
                // Turns the stored identifier back into the item it identifies.
                return _mike.ConvertProductItemID(piId);
            }

            return null;
        }

		protected IProductItem CreateProductItem( IProductItem original )
		{
		    // Creates a new item with the same product and destination, a workflow name ending in
		    // "_clone" and an empty string array.
		    IProductItem pi = original.CreateNewItem(original.ProductID, original.ProductDestination, original.WorkflowName + "_clone",
		                                             new string[0]);
		    // Links the clone to its source for GetOriginalItem and HandleRotate.
		    pi.ClientData.Add( "OriginalProductItemIdentifier", original.Identifier );
			return pi;
		}

        /// <summary>
        /// Always true for this controller.
        /// </summary>
        public override bool PageHasImage { get { return true; } }

        protected int ActivePageIndex {
            get { return _activePageIndex; }
        }

        protected virtual CompositionPreview GetPreviewData( int pageIndex )
        {
            // No bounds or null check: this must only run after the PreviewSize setter created
            // _previewData and before cleanup cleared it.
            CompositionPreview pd = _previewData[pageIndex];
            return pd;
        }

        protected virtual Roi GetActiveCropRegion()
        {
            // Reads the crop of the active hole's item, or null when the hole is empty.
            IProductItem pi = GetImageHoleInput( ActivePageIndex, ActiveImageHole );
            if (pi == null)
            {
                return null;
            }
            return pi.ItemDataSupplier.RegionOfInterest;
        }

		private int GetRotationCounterclockwise( IProductItem pi )
		{
			// A missing item or supplier counts as no rotation.
			if (pi == null)
			{
				return 0;
			}

			IImageDataSupplier supplier = pi.ItemDataSupplier;
			if (supplier == null)
			{
				return 0;
			}

			// Maps the supplier orientation to degrees; any other value also gives 0.
			switch (supplier.Orientation)
			{
				case Orientation.Identity      :	return 0;
				case Orientation.Right         :	return 90;
				case Orientation.Rotate180     :	return 180;
				case Orientation.Left          :	return 270;
			}
			
			return 0; // for compiler warnings
		}

        /// <summary>
        /// True when either dimension is at or below its minimum; pi must not be null, since its
        /// region is read directly.
        /// </summary>
        protected bool IsZoomedAllTheWayIn( IProductItem pi )
        {
            double minCropW;
            double minCropH;
            ComputeMinCropSize( pi, out minCropW, out minCropH );

            Roi roi = pi.ItemDataSupplier.RegionOfInterest;

            return (roi.Width <= minCropW) || (roi.Height <= minCropH);
        }

        protected bool IsZoomedAllTheWayOut( Roi roi )
        {
            // True when either dimension already covers the whole image.
            return (roi.Width >= 1.0) || (roi.Height >= 1.0);
        }

        /// <summary>
        /// Used by HandleMove to see whether a pan unblocked the opposite button; unknown values
        /// throw.
        /// </summary>
        protected MoveDirection OppositeDirection( MoveDirection dir )
        {
			switch (dir)
			{
				case MoveDirection.LEFT  : return MoveDirection.RIGHT; 
				case MoveDirection.RIGHT : return MoveDirection.LEFT;  
				case MoveDirection.UP    : return MoveDirection.DOWN;    
				case MoveDirection.DOWN  : return MoveDirection.UP;  
                default: break;
			}
			throw new Exception("Unrecognized MoveDirection (" + dir + ") in TemplateCompositionController.OppositeDirection" );
        }

        /// <summary>
        /// Example: XLoc 0.3 and Width 0.7 cannot move LEFT because 0.3 &lt; 0.3 is false, but can
        /// move RIGHT because 0.3 &gt; 0.
        /// </summary>
        protected bool CanMove( Roi roi, MoveDirection dir )
        {
			switch (dir)
			{
				case MoveDirection.LEFT  : return  roi.XLoc < 1.0 - roi.Width;
                case MoveDirection.RIGHT : return  roi.XLoc > 0.0;
				case MoveDirection.UP    : return  roi.YLoc < 1.0 - roi.Height;
				case MoveDirection.DOWN  : return  roi.YLoc > 0.0;
                default: break;
			}
			throw new Exception("Unrecognized MoveDirection (" + dir + ") in TemplateCompositionController.CanMove" );
        }

		/// <summary>
		/// Scales an oversized region down around its centre so its larger side is 1.0, then clamps
		/// its origin so it lies inside 0..1. The ratio of width to height in normative units is
		/// kept.
		/// </summary>
		protected void MakeRegionLegal( Roi roi )
		{
			// can't have roi.Width or .Height > 1.0

			// set roi.Width and roi.Height approriately, then readjust the roi.X and roi.Y

            // first, constrain the width and height
            double width = 1.0;
            // Example: roi (-0.03,-0.02,1.05,0.84) has width > height, so the target is 1.0 x 0.8.
            double height = 1.0;

            if (roi.Width > roi.Height)
            {
                height = roi.Height / roi.Width;
            }
            else if (roi.Width < roi.Height)
            {
                width = roi.Width / roi.Height;
            }

            // A region already within 1.0 in both directions is unchanged here, since the target
            // is never smaller than it. In the example XLoc becomes -0.005 and YLoc 0.
            if ((roi.Width > width) || (roi.Height > height))
            {
                roi.XLoc = roi.XLoc + (roi.Width-width)/2;
                roi.YLoc = roi.YLoc + (roi.Height-height)/2;
                roi.Width = width;
                roi.Height = height;
            }

            // Second, constain the top, left for the center region

            double newLeft = 1.0 - roi.Width;
            // Largest legal XLoc and YLoc for the current size; in the example XLoc -0.005 is
            // clamped up to 0.
            double newBottom = 1.0 - roi.Height;

            if (roi.XLoc < 0)
            {
                roi.XLoc = 0;
            }
            else if (roi.XLoc > newLeft)
            {
                roi.XLoc = newLeft;
            }

            if (roi.YLoc < 0)
            {
                roi.YLoc = 0;
            }
            else if (roi.YLoc > newBottom)
            {
                roi.YLoc = newBottom;
            }
		}

        /// <summary>
        /// Outputs the on-screen pixel size of the full uncropped image: the hole size divided by
        /// the crop fraction, rounded up. Both outputs are 0 for a missing item or hole.
        /// </summary>
        private void GetUserImageOnScreenSize( IProductItem pi, ImageHole hole, out int w, out int h )
        {
			w = 0;
			h = 0;

            // calculate the image rect based on the whole border rect
            // then see how preview rect compares to this size, scale user image size accordingly

            if (pi == null)
            {
                return;
            }

            if (hole == null)
            {
                return;
            }

            Roi roi = pi.ItemDataSupplier.RegionOfInterest;
            Rectangle r = hole.OnScreenRectangle;

            w = r.Width;
            if (roi.Width < 1.0)
            {
                // Example: 200 px hole with roi width 0.5 gives 400; at full width the hole size
                // is used as is.
                w = (int)Math.Ceiling( w / roi.Width );
            }

            h = r.Height;
            if (roi.Height < 1.0)
            {
                h = (int)Math.Ceiling( h / roi.Height );
            }
        }

        /// <summary>
        /// Squared distance from a point to a rectangle; 0 inside or on its edges. Example: x = 5
        /// with Left 10 and y inside gives 25.
        /// </summary>
        private int DistanceSq( int x, int y, Rectangle hole )
        {
            int dx = 0;
            int dy = 0;
            if (x < hole.Left)
            {
                dx = hole.Left - x;
            }
            else if (x > hole.Right)
            {
                dx = x - hole.Right;
            }

            if (y < hole.Top)
            {
                dy = hole.Top - y;
            }
            else if (y > hole.Bottom)
            {
                dy = y - hole.Bottom;
            }

            int distSq = (dx*dx) + (dy*dy);

            return distSq;
        }

		#endregion

		#region Nested Classes

        /// <summary>
        /// Background-side state of one hole, owned by a CompositionPreview.
        /// </summary>
        public class ImageHole
        {
            /// <summary>
            /// Set when the user image could not be rendered; the composite then shows a red cross.
            /// </summary>
            public bool InputIsBad = false;
            public IProductItem InputItem = null;
            public IProductItem OriginalItem = null;
            /// <summary>
            /// Marks holes changed since the last preview; listed in the start event and cleared
            /// after each build.
            /// </summary>
            public bool Dirty = false;

            private Image _cachedImage = null;
            /// <summary>
            /// Assigning disposes the previous image, so setting null is how the cache is released.
            /// </summary>
            public Image CachedImage
            {
                get { return _cachedImage; }
                set
                {
                    if (_cachedImage != null)
                    {
                        _cachedImage.Dispose();
                    }
                    _cachedImage = value;
                }
            }


            /// <summary>
            /// Copied from GetImageHoleRect when the preview is created; later size changes do not
            /// update it.
            /// </summary>
            public Rectangle OnScreenRectangle = new Rectangle(0,0,0,0);
        }

        /// <summary>
        /// Stores data relevant to the preview of a composition.
        /// For compositions with multiple product image holes,
        /// called once per page.
        /// </summary>
        public class CompositionPreview : IDisposable
        {
            /// <summary>
            /// Static, so it is shared by every preview of every controller in the process.
            /// </summary>
            private static int _indexOfActivePage = 0;
            
            public static int ActivePageIndex { get { return _indexOfActivePage; } set { _indexOfActivePage = value; } }

            public int PageIndex { get { return _pageIndex; } }
            private int _pageIndex = 0;
            
            protected TemplateCompositionController _controller;
            
            protected ArrayList _imageHoles = new ArrayList();
            
            /// <summary>
            /// Assigning disposes the previous image, so an image must not be used after it has
            /// been replaced.
            /// </summary>
            public Image PreviewImageWithoutHighlight
            { get { return _previewImageWithoutHighlight; }
              set 
              {
                  if (_previewImageWithoutHighlight != null)
                  {
                      _previewImageWithoutHighlight.Dispose();
                  }
                  _previewImageWithoutHighlight = value; 
              }
            }
            
            private Image _previewImageWithoutHighlight = null;

            public int NumberOfImageHoles { get { return _imageHoles.Count; }}

            /// <summary>
            /// Snapshots each hole's item, original and rectangle from the controller at creation.
            /// </summary>
            public CompositionPreview( int pageIndex, TemplateCompositionController controller )
            {
                _pageIndex = pageIndex;
                _controller = controller;

                int numberOfImageHoles = controller.GetNumberOfImageHoles( pageIndex );
                
                for (int holeIndex = 0; holeIndex < numberOfImageHoles; holeIndex++)
                {
                    ImageHole hole = new ImageHole();
                    hole.InputItem = controller.GetImageHoleInput( pageIndex, holeIndex );
                    if (hole.InputItem != null)
                    {
                        hole.OriginalItem = controller.GetOriginalItem( hole.InputItem );
                    }
                    
                    hole.OnScreenRectangle = controller.GetImageHoleRect( pageIndex, holeIndex );

                    _imageHoles.Add( hole );
                }
            }

            /// <summary>
            /// Disposes the composite and every hole's cached image; items are not touched.
            /// </summary>
            public virtual void Dispose()
            {
				PreviewImageWithoutHighlight = null;
				
                for (int i = 0; i < _imageHoles.Count; i++)
                {
                    ImageHole hole = _imageHoles[i] as ImageHole;
                    if (hole != null)
                    {
                        hole.CachedImage = null;
                    }
                }
            }

            public virtual int ActiveImageHoleIndex { get { return _activeImageHoleIndex; } set { _activeImageHoleIndex = value; } }
            private int _activeImageHoleIndex = 0;

            /// <summary>
            /// Throws on a page with no holes, since the list is indexed directly.
            /// </summary>
            public ImageHole ActiveImageHole { get { return (ImageHole)_imageHoles[_activeImageHoleIndex]; } }
            public ImageHole GetImageHole( int holeIndex ) { return (ImageHole)_imageHoles[holeIndex]; }

            /// <summary>
            /// Called after each preview build so only later changes count as dirty.
            /// </summary>
            public void ClearImageHoleDirtyFlags()
            {
                for (int i = 0; i < _imageHoles.Count; i++)
                {
                    ((ImageHole) _imageHoles[i]).Dirty = false;
                }
            }

            /// <summary>
            /// The new empty hole becomes active and the composite is dropped.
            /// </summary>
            public void AddImageHole()
            {
                _imageHoles.Add( new ImageHole() );
                _activeImageHoleIndex = _imageHoles.Count - 1;

                PreviewImageWithoutHighlight = null;
            }

            /// <summary>
            /// Example: three holes with hole 2 active; removing hole 2 leaves two, so hole 1
            /// becomes active. Removing the last hole leaves index 0.
            /// </summary>
            public void RemoveImageHoleAt( int index )
            {
                ImageHole hole = GetImageHole( index );
                hole.CachedImage = null;

                _imageHoles.RemoveAt( index );

                if (_activeImageHoleIndex >= _imageHoles.Count)
                {
                    _activeImageHoleIndex = _imageHoles.Count - 1;
                    if (_activeImageHoleIndex < 0)
                    {
                        _activeImageHoleIndex = 0;
                    }
                }

                PreviewImageWithoutHighlight = null;
            }
        }

        /// <summary>
        /// Stores data relevant to the preview of a templated composition.
        /// Has a string with the border product identifier, a Roi (region of interest)
        /// in normative coordinates for the border, and a designated
		/// "user" image hole.
        /// </summary>
        public class TemplatedCompositionPreview : CompositionPreview
        {
            /// <summary>
            /// Page-specific border data captured once from the controller.
            /// </summary>
            protected Rectangle _borderRectangle = new Rectangle(0,0,0,0);
            
            /// <summary>
            /// Assigning disposes the previous border; null forces HandlePreviewRequest to render
            /// it again.
            /// </summary>
            public Image BorderWithAlpha 
            { get { return _borderWithAlpha; }
              set
              {
                  if (_borderWithAlpha != null)
                  {
                      _borderWithAlpha.Dispose();
                  }
                  _borderWithAlpha = value;
              }
            }
            /// <summary>
            /// Assigning disposes the previous render; null forces it to be rendered again.
            /// </summary>
            public Image UserImage 
            { get { return _userImage; }
              set
              {
                  if (_userImage != null)
                  {
                      _userImage.Dispose();
                  }
                  _userImage = value;
              }
            }
            
            private string _borderProductIdentifier;
            public string BorderProductIdentifier { get { return _borderProductIdentifier;} }
            private Roi _borderROI;
            public Roi BorderROI { get { return _borderROI;} }
            
            private Image _borderWithAlpha = null;
            private Image _userImage = null;

            /// <summary>
            /// Reads the border identifier, region and rectangle for this page after the base has
            /// built the holes.
            /// </summary>
            public TemplatedCompositionPreview( int pageIndex, TemplateCompositionController controller ) 
                : base( pageIndex, controller )
            {
                _borderProductIdentifier = controller.GetBorderProductIdentifier( pageIndex );
                _borderROI = controller.GetBorderROI( pageIndex );
                _borderRectangle = controller.GetBorderRectangle( pageIndex );
            }
            
            /// <summary>
            /// Border and user image are released first, then the base releases the composite and
            /// hole caches.
            /// </summary>
            public override void Dispose()
            {
				BorderWithAlpha = null;
				UserImage = null;
				
                base.Dispose();
            }
            
            public override int ActiveImageHoleIndex 
            { 
                get { return base.ActiveImageHoleIndex; } 
                set 
                { 
                    // Only a real change drops the border and user image, because both are
                    // rendered for the active hole.
                    if (value != base.ActiveImageHoleIndex)
                    {
                        base.ActiveImageHoleIndex = value; 
                        BorderWithAlpha = null;
                        UserImage = null;
                    }
                }
            }
            
            public virtual Rectangle BorderRect { get { return _borderRectangle; } }
        }

		/// <summary>
		/// Names the picture's direction on screen; HandleMove moves the crop window the opposite
		/// way.
		/// </summary>
		public enum MoveDirection
		{
			LEFT, 
			RIGHT,
			UP,
			DOWN,
		}

        #region AsyncRequests

        /// <summary>
        /// Carries the page and hole captured when the command was issued, so the handler acts on
        /// them even if the active hole changes meanwhile.
        /// </summary>
        public abstract class EditRequest : AsyncRequest
        {
            public int CurrPage;
            public int CurrHole;
            
            public EditRequest( int currPage, int currHole, TemplateCompositionController controller, AsyncRequestHandler handler )
            {
                CurrPage = currPage;
                CurrHole = currHole;

                _handler = handler;
            }
        }

        public class ZoomInRequest : EditRequest
        {
            /// <summary>
            /// Constructing the request queues it; the instance need not be kept.
            /// </summary>
            public ZoomInRequest( int currPage, int currHole, TemplateCompositionController controller )
                : base( currPage, currHole, controller, new AsyncRequestHandler( controller.HandleZoomIn )  )
            {
                controller.QueueRequest( this );
            }
        }

        public class ZoomOutRequest : EditRequest
        {
            /// <summary>
            /// Queues itself on construction like every request below.
            /// </summary>
            public ZoomOutRequest( int currPage, int currHole, TemplateCompositionController controller )
                : base( currPage, currHole, controller, new AsyncRequestHandler( controller.HandleZoomOut ) )
            {
                controller.QueueRequest( this );
            }
        }

        public class MoveRequest : EditRequest
        {
		    public MoveDirection Direction;
        
            public MoveRequest( int currPage, int currHole, MoveDirection direction, TemplateCompositionController controller )
                : base( currPage, currHole, controller, new AsyncRequestHandler( controller.HandleMove ) )
            {
				// Set before queueing so the handler sees the direction.
				Direction = direction;

                controller.QueueRequest( this );
            }
        }

        public class RotateRequest : EditRequest
        {
            /// <summary>
            /// Defaults to true; the second constructor lets a caller rotate without a zoom/pan
            /// button refresh.
            /// </summary>
            public bool RaiseZoomPanPropertiesReady = true;
            
            public RotateRequest( int currPage, int currHole, TemplateCompositionController controller )
                : base( currPage, currHole, controller, new AsyncRequestHandler( controller.HandleRotate ) )
            {
                controller.QueueRequest( this );
            }
            public RotateRequest( int currPage, int currHole, bool raiseZoomPanPropertiesReady, TemplateCompositionController controller )
                : base( currPage, currHole, controller, new AsyncRequestHandler( controller.HandleRotate ) )
            {
                this.RaiseZoomPanPropertiesReady = raiseZoomPanPropertiesReady;
                controller.QueueRequest( this );
            }
        }
            
        /// <summary>
        /// Carries both the clone placed in the hole and the batch item it was copied from.
        /// </summary>
        public class InsertImageRequest : EditRequest
        {
            public IProductItem OriginalProductItem;
            
            public IProductItem InsertedProductItem;
            
            /// <summary>
            /// The items are assigned before the request is queued, so the handler never sees them
            /// unset.
            /// </summary>
            public InsertImageRequest( int currPage, int currHole, IProductItem original, IProductItem inserted, TemplateCompositionController controller )
                : base( currPage, currHole, controller, new AsyncRequestHandler( controller.HandleInsertImage ) )
            {
                OriginalProductItem = original;
                InsertedProductItem = inserted;

                controller.QueueRequest( this );
            }
        }
     
        public class RemoveImageRequest : EditRequest
        {
            public RemoveImageRequest( int currPage, int currHole, TemplateCompositionController controller )
                : base( currPage, currHole, controller, new AsyncRequestHandler( controller.HandleRemoveImage ) )
            {
                controller.QueueRequest( this );
            }
        }

        /// <summary>
        /// Derives directly from AsyncRequest and sets its own handler, since it carries a new page
        /// and hole rather than the current ones.
        /// </summary>
        public class ChangeActiveHoleRequest : AsyncRequest
        {
            public int NewActivePage;
            public int NewActiveHole;
            
            public ChangeActiveHoleRequest( int newActivePage, int newActiveHole, TemplateCompositionController controller )
            {
                NewActivePage = newActivePage;
                NewActiveHole = newActiveHole;
                
                _handler = new AsyncRequestHandler( controller.HandleChangeActiveHole );

                controller.QueueRequest( this );
            }
        }
     
        public class FlushCachedImageRequest : EditRequest
        {
            public FlushCachedImageRequest( int currPage, int currHole, TemplateCompositionController controller )
                : base( currPage, currHole, controller, new AsyncRequestHandler( controller.HandleFlushCachedImage ) )
            {
                controller.QueueRequest( this );
            }
        }
        
        public class FlushPreviewWithoutHighlightRequest : EditRequest
        {
            /// <summary>
            /// Hole 0 is passed only to satisfy the base constructor; the handler does not read
            /// CurrHole.
            /// </summary>
            public FlushPreviewWithoutHighlightRequest( int currPage, TemplateCompositionController controller )
                : base( currPage, 0, controller, new AsyncRequestHandler( controller.HandleFlushPreviewWithoutHighlight ) )
            {
                controller.QueueRequest( this );
            }
        }
    
        public class FlushCachedBorderRequest : EditRequest
        {
            /// <summary>
            /// Hole 0 is likewise unused by HandleFlushCachedBorder.
            /// </summary>
            public FlushCachedBorderRequest( int currPage, TemplateCompositionController controller )
                : base( currPage, 0, controller, new AsyncRequestHandler( controller.HandleFlushCachedBorder ) )
            {
                controller.QueueRequest( this );
            }
        }
        #endregion

        #endregion
	}
}
