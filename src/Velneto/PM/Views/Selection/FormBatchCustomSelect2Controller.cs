using System;
using System.Collections;
using System.Resources;
using System.Drawing;
using AppObj=Velneto.PM.AppObjects;
using MIKE=Velneto.PM.MIKEObjects;
using Prev=Velneto.PM.Views.Preview;
using Velneto.PM.Views.Preview;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Config;
using PlatLogging = Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.FileCaptureDevice;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Input;
using Velneto.PM.Common.Session;
using Velneto.PM.EnablerManagement;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Imaging;

namespace Velneto.PM.Views.Selection
{
	/// <summary>
	/// Control logic for the multiple image selection page that combines preview and upsell.
	/// </summary>
	public class FormBatchCustomSelect2Controller : KioskFormController,
		 FormBatchCustomSelect2.IController
	{
		// used for renderRequests
		private const string ThumbsSuffix = "_thumbs";
		private const string PreviewSuffix = "_preview";

		protected PlatLogging.LoggingHelper _logger = new PlatLogging.LoggingHelper("FormBatchCustomSelect2Controller");

		private Prev.IBatchInformation _currentBatch;
		private BatchConfigurationHelper _batchConfiguration = new Velneto.PM.AppObjects.BatchConfigurationHelper();
		private int _initialImageIndex;
		private bool _showResolutionWarning = true;
		private bool _enlargementUpsellEnabled = true;

		private int _currentSelected;  // used for preview ready event
		private int _currentProduct; // used to keep track of which product quantity entry box was used to get the PrintsExtended warning
		private bool _activeUpsellDisplayed;
        private string _mediaType;
        private string _enlargementMediaType;
        
        public event FormBatchCustomSelect2.ThumbNailReadyHandler ThumbnailReady;
		public event FormBatchCustomSelect2.PreviewReadyHandler PreviewReady;
        public event FormBatchCustomSelect2.ShowPassiveUpsellHandler ShowPassiveUpsell;

        private PricingHelper _pricingHelper;

        protected PricingHelper MyPricingHelper
        {
            get
            {
                if (_pricingHelper == null)
                {
                    ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);

                    _pricingHelper = (PricingHelper)session.GetBusinessObject("pricing-helper");

                    return _pricingHelper;
                }
                else
                    return _pricingHelper;
            }
        }

		#region Constructor

		public FormBatchCustomSelect2Controller(
			Navigator navigator) : base(navigator)
		{
		}

		#endregion

		#region Public Methods

		public virtual void EnteringForm()
		{
		
			// get the current batch from State - if it's not there we're starting fresh
			if (!State.Contains("context-batch-info"))
			{
				// we start from the beginning
				_currentBatch = new BatchInformation(this.State);
				State["batch-information"] = _currentBatch;
			}
			else
				_currentBatch = State["context-batch-info"] as IBatchInformation;

			if (_currentBatch.SelectedIndex >= _currentBatch.NumberOfProducts)
			{
				_currentBatch.SelectedIndex = 0;
			}
			
			// remember the current selected image
			_initialImageIndex = _currentBatch.SelectedIndex;

			_showResolutionWarning = true;
			if (State.Contains("show-resolution-warning"))
			{
				string showResolutionWarning = State["show-resolution-warning"].ToString();
				if (showResolutionWarning.ToLower().Trim().Equals("false"))
				{
					_showResolutionWarning = false;
				}

			}

            ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
            System.Collections.Hashtable generalSessionState = session.GetBusinessObject("session-state") as System.Collections.Hashtable;
            // Check if the active upsell has already been shown in this session.  If it has then do not display it again.
            if(generalSessionState.Contains("active-upsell-displayed"))
			{
                _activeUpsellDisplayed = true;
			}
			else
			{
                _activeUpsellDisplayed = false;
			}

            _enlargementUpsellEnabled = UserModeSettings.IsEnabled("UM_INLINE_ENLARGMENTS_UPSELL_ENABLED");

            MyPricingHelper.Refresh();

            _mediaType = State["media-type"].ToString();
            _enlargementMediaType = _batchConfiguration.GetEnlargementsMediaType(_mediaType);

            if (EnlargementsUpsellEnabled == true && ActiveUpsellDisplayed == true)
            {
                if (_currentBatch.NumberOfProducts > 0 && _currentBatch.NumberOfProducts < 2 && (this.GetInterestShown() == true || this.GetThumbnailQuantity(this._initialImageIndex) > 1 ) )
                {
                    this.RaiseShowPassiveUpsell();
                }
            }

        }

		public virtual void RotateImage(int index)
		{
			try
			{
				MIKE.MIKE.RotateItem(_currentBatch.GetProductItem(index, 0), 90, true);
			}
			catch (Exception e)
			{
				_logger.LogErr("Exception when applying rotation to current item, exception = " + e.ToString());
			}
		}

		public virtual void ZoomCropButtonPressed(int index)
		{
            CancelRenderRequests();
			SetImageToEdit(index);
			_currentBatch.SelectedIndex = index;
            // In "CreativeCompose" mode the ItemDataSupplier has a Chain of Edits, so get the Chain rather than the ItemDataSupplier.
            IEditImage imageToEdit = State["image-to-edit"] as IEditImage;
            // In "CreativeCompose" mode the "image-to-edit" session obj contains an IProdItemDataSupplier containing a chain of Edits, where the first
            //  Edit can be any sort of Edit but within the chain of Edit one always finds the CreativeComposeName Edit.
            // Use that knowledge to determine (and branch in the Navigate code) for normal zoomEdit vs. extended view to "borderzoomcrop".
            if (imageToEdit.EditIsInChain(EditNames.CreativeComposeName))
            {
                Navigate("borderzoomcrop-edit");
            }
            else
            {
                Navigate("zoom-crop");
            }
         }

		public virtual void EnhancementButtonPressed(int index)
		{
            CancelRenderRequests();
			SetImageToEdit(index);
			_currentBatch.SelectedIndex = index;
			Navigate("autoEnhance");
		}

        public virtual void MoreEditsButtonPressed(int index)
		{
            CancelRenderRequests();
            SetImageToEdit(index);
            _currentBatch.SelectedIndex = index;
            this.Navigate("moreEdits");
		}

		public virtual void Favorite1ButtonPressed(int index)
		{
            _currentBatch.SelectedIndex = index;
            CancelRenderRequests();
            AddEnlargement(this.FavoriteSize1);
			Navigate("favoriteEnlargement");
        }

		public virtual void Favorite2ButtonPressed(int index)
		{
            _currentBatch.SelectedIndex = index;
            CancelRenderRequests();
            AddEnlargement(this.FavoriteSize2);
			Navigate("favoriteEnlargement");
        }

		public virtual void MoreSizesButtonPressed(int index)
		{
            _currentBatch.SelectedIndex = index;
            CancelRenderRequests();
            // If the State contains the override, we use a different view, which has only one message displayed,
            //  in an effort to allow for all possible sizes to be rendered on a single view.
            if (State.Contains("FormBatchXX.OverrideEnlargements"))
            {
                Navigate("overrideEnlargement");
            }
            else
            {
			    Navigate("otherEnlargement");
            }
        }

		public virtual void AddEnlargement(String productID)
		{
			int index = _currentBatch.AddEnlargement(_currentBatch.SelectedIndex, productID);
			_currentBatch.SelectedIndex = index;
			State["image-to-edit"] = _currentBatch.GetProductItem(index, 0).ItemDataSupplier;
            State["item-to-edit"] = _currentBatch.GetProductItem(index, 0);
            State["CURRENTPRODUCTID"] = _currentBatch.GetProductProductID(index);
		}

		public virtual void RefreshCartTotals()
		{
            MyPricingHelper.Refresh();
		}

		public virtual void NeedPreviewImage(int index, int maxDimension)
		{
            try
            {
                //cancel any preview request that is already in the queue
                RenderThread.Queue.Delete(_currentBatch.ApplicationName + PreviewSuffix);

                MyRenderRequest req = new MyRenderRequest(
                    _currentBatch.ApplicationName + PreviewSuffix,
                    _currentBatch.GetIRenderable(index),
                    PreviewRenderDone,
                    (uint)maxDimension);
                req.InputRes = ImageSize.PIXELDIMENSIONS_MEDIUM;
                req.Index = index;
                _currentBatch.SelectedIndex = index;
                RenderThread.Queue.Add(req);
            }
            catch (Exception ex)
            {
                // This may be because the thumbnail list is not up to date.  Just log the error and raise the preview ready event.
                _logger.LogErr(
                    "NeedPreviewImage: Error rendering preview image for product index {0}.  The current batch has {1} products.  Exception thrown was: {2}",
                    index, _currentBatch.NumberOfProducts, ex.ToString());

                if (index >= 0 && index < _currentBatch.NumberOfProducts)
                {
                    this.RaisePreviewReady(index, null);
                }
            }

		}

		public virtual void NeedThumbnailImage(int index, int maxDimension)
		{
            try
            {
                MyRenderRequest req = new MyRenderRequest(
                    _currentBatch.ApplicationName + ThumbsSuffix,
                    _currentBatch.GetIRenderable(index),
                    ThumbnailRenderDone,
                    (uint)maxDimension);
                req.InputRes = ImageSize.PIXELDIMENSIONS_LOW;
                req.Index = index;
                RenderThread.Queue.Add(req);
            }
            catch 
            {
                // Just raise the thumbnail event so that the list will continue to be populated.
                this.RaiseThumbnailReady(index, null);
            }
		}

		public int NumRelatedProducts
		{
			get { return _currentBatch.NumberOfProducts; }
		}

		public int InitialImageIndex
		{
			get { return _initialImageIndex; }
		}

		public virtual string GetThumbnailID(int index)
		{
            return _currentBatch.GetProductSequenceID(index);
		}

        public virtual string GetThumbnailFilename(int index)
        {
            return _currentBatch.GetProductFilename(index);
        }

		public virtual int GetThumbnailQuantity(int index)
		{
			return _currentBatch.GetProductQuantity(index);
		}

		public virtual void SetThumbnailQuantity(int index, int quantity)
		{
		    _currentBatch.SetProductQuantity(index, quantity);

            if (EnlargementsUpsellEnabled == true && ActiveUpsellDisplayed == true && _currentBatch.NumberOfProducts < 2 && quantity > 1)
            {
                this.RaiseShowPassiveUpsell();
            }
		}

		public virtual bool ShowWarningForThumbnail(int index)
		{
			if (!_showResolutionWarning)
			{
				return false;
			}

			return _currentBatch.GetProductResolutionWarning(index);
		}

		public virtual string GetThumbnailInfo(int index)
		{
			return _currentBatch.GetProductProductID(index);
		}

		public virtual int PrintsOrdered
		{
			get
			{
                int printsOrdered = 0;
                for (int itemIdx = 0; itemIdx < this.MyPricingHelper.Count; itemIdx++)
                {
                    PricingLineItem priceCartItem = this.MyPricingHelper[itemIdx];
                    if (priceCartItem.type == PricingLineItem.LineType.None)
                    {
                        int productFamily = ProductInfo.GetDefinition(priceCartItem.identifier).ProductFamily;

                        if (this.IsWide() == true)
                        {
                            if (priceCartItem.identifier.ToLower().IndexOf("poster") >= 0 && productFamily == 1 || productFamily == 28)
                                printsOrdered += priceCartItem.quantity;
                        }
                        else
                        {
                            // Only count as a print product those prints that are NOT wides.
                            if (priceCartItem.identifier.ToLower().IndexOf("poster") < 0 && productFamily == 1 || productFamily == 28)
                                printsOrdered += priceCartItem.quantity;
                        }
                    }
                }
                return printsOrdered;
			}
		}

		public virtual int TotalImages
		{
			get
			{
				return _currentBatch.NumberOfSources;
			}
		}

        public virtual bool ShowOrderTotal
        {
            get
            {
                return AppObj.PricingHelper.PricingEnabled;
            }
        }

        public virtual string OrderTotal
		{
			get
			{
                return PricingHelper.FormatAmount(MyPricingHelper.Total);
			}
		}

		public virtual bool IsWide()
		{
            string productId = null;
            if (this.State.Contains("CURRENTPRODUCTID") == true)
            {
                productId = this.State["CURRENTPRODUCTID"].ToString().ToLower();
            }
            if (productId != null && productId.IndexOf("poster") >= 0)
            {
                    return true;
            }
			return false;
		}

		/// <summary>
		/// For wide prints, return the maximum wide print count minus the
		/// prints ordered for the other products; otherwise return the maximum
		/// print count.  If there is no maximum print count in state, return -1
		/// </summary>
		public virtual int MaximumPrintCount
		{
			get
			{
                if (this.IsWide() == true)
                {
                    if (State.Contains("maximum-wide-print-count") == true)
                    {
                        int maximumPrintCount = (int)State["maximum-wide-print-count"];
                        // The prints ordered is the value of the prints ordered above minus the quantity of the current product.  The amount will be added
                        //  back once the value is changed.
                        return maximumPrintCount - (this.PrintsOrdered - this.GetThumbnailQuantity(this._currentProduct));
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
			        if (State.Contains("maximum-print-count"))
			        {
				        return (int)State["maximum-print-count"];
			        }
			        else
			        {
				        return -1;
			        }
                }
			}
		}

		/// <summary>
		/// Is the prints exceeded warning displayed in this session
		/// </summary>
		public virtual bool PrintsExceededWarningDisplayed
		{
			get { return State.Contains("prints-exceeded-warning-displayed"); }
			set
			{
				if (value)
				{
					State["prints-exceeded-warning-displayed"] = true;
				}
				else
				{
					State.Remove("prints-exceeded-warning-displayed");
				}
			}
		}

		/// <summary>
		/// Display the Edits button if any image edit other than
		/// auto enhance is supported
		/// </summary>
		public virtual bool ShowEditsButton
		{
			get
			{
				if (State.Contains("FormBatchCustomSelect.ZoomCropOnly") == false)
				{
					UserModeSettings.UserModeSetting[] userModeEdits = UserModeSettings.Setup.GetUserModeSettings("image_edit");
					foreach (UserModeSettings.UserModeSetting setting in userModeEdits)
					{
						if (setting.Name != "UM_AUTO_ENHANCE_ENABLED" && UserModeSettings.IsEnabled(setting.Name))
						{
							return true;
						}
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Is Zoom Crop supported by this kiosk.
		/// </summary>
		public virtual bool ShowZoomCropButton
		{
			get
			{
				return UserModeSettings.IsEnabled("UM_EDIT_ZOOMCROP_ENABLED");
			}
		}

		/// <summary>
		/// Is Auto Enhance Supported.
		/// </summary>
		public virtual bool ShowEnhancementButton
		{
			get
			{
				if (State.Contains("FormBatchCustomSelect.ZoomCropOnly"))
				{
					return false;
				}
				return UserModeSettings.IsEnabled("UM_AUTO_ENHANCE_ENABLED");
			}
		}

        public String GetEnhancementText
        {
            get
            {
                // if red eye edit does exist, use the red eye editing button text
                if (EnablerManager.IsDeviceEnabled("AnyRedEyeTextEnablers"))
                {
                    return "Edit.RedEyeEnhance";
                }
                else
                {
                    return "Edit.Enhancement";
                }
            }
        }

		public virtual bool ShowQuantityControl
		{
			get
			{
				if (State.Contains("show-batch-qty-control"))
				{
					string showQty = State["show-batch-qty-control"].ToString();
					if (showQty != null && showQty.ToLower().Equals("false"))
					{
						return false;
					}
					else
					{
						return true;
					}
				}
				else
				{
					return true;
				}
			}
		}

		public virtual bool NotifyMaxPrints
		{
			get
			{
				if (State.Contains("notify-max-prints"))
				{
					string notifyMax = State["notify-max-prints"].ToString();
					if (notifyMax != null && notifyMax.ToLower().Equals("false"))
						return false;
					else
						return true;
				}
				else
					return true;
			}
		}

        public virtual bool EnlargementsEnabled
        {
            get
            {
                /* Even if enlargements are enabled, some media and immediacy settings clash. */
                if (_currentBatch.EnlargementsSupported == false)
                {
                    return false;
                }
                String immediacy = null;
                if (State.Contains("output-immediacy"))
                {
                    immediacy = State["output-immediacy"] as String;
                }
                String btcDestination = null;
                if (State.Contains("btc-destination"))
                {
                    btcDestination = State["btc-destination"] as String;
                }
                return _batchConfiguration.GetEnlargementsAreEnabled(_enlargementMediaType, immediacy, btcDestination);
            }
        }

        public virtual bool EnlargementsUpsellEnabled
        {
            get { return _enlargementUpsellEnabled; }
        }

        public virtual bool ActiveUpsellDisplayed
        {
            get { return _activeUpsellDisplayed; }
        }

        public virtual string FavoriteSize1
        {
            get
            {
                if (State.Contains("FormBatchXX.OverrideEnlargements"))
                {
                    return null;
                }
                String immediacy = null;
                if (State.Contains("output-immediacy"))
                {
                    immediacy = State["output-immediacy"] as String;
                }
                String btcDestination = null;
                if (State.Contains("btc-destination"))
                {
                    btcDestination = State["btc-destination"] as String;
                }

                return _batchConfiguration.GetFavoriteSize1(_enlargementMediaType, immediacy, btcDestination);
            }
        }

        public virtual string FavoriteSize2
        {
            get
            {
                if (State.Contains("FormBatchXX.OverrideEnlargements"))
                {
                    return null;
                }
                String immediacy = null;
                if (State.Contains("output-immediacy"))
                {
                    immediacy = State["output-immediacy"] as String;
                }
                String btcDestination = null;
                if (State.Contains("btc-destination"))
                {
                    btcDestination = State["btc-destination"] as String;
                }

                return _batchConfiguration.GetFavoriteSize2(_enlargementMediaType, immediacy, btcDestination);
            }
        }

        /// <summary>
        /// An enabler or other configuration may cause us to show a different
        /// batch custom message text.  State contains the new message ID if
        /// so.  Return null if we don't want to show a different id.
        /// </summary>
        public virtual string MessageTextIDOverride
        {
            get
            {
                if (State.Contains("override-batch-custom-message-id"))
                {
                    return State["override-batch-custom-message-id"].ToString();
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// An enabler or other configuration may cause us to play a different
        /// batch custom audio.  State contains the new audio ID if
        /// so.  Return null if we don't want to show a different id.
        /// </summary>
        public virtual string AudioIDOverride
        {
            get
            {
                if (State.Contains("override-batch-custom-audio-id"))
                {
                    return State["override-batch-custom-audio-id"].ToString();
                }
                else
                    return null;
            }
        }

		protected override string ActionNavigateValue
		{
			get { return "continue"; }
		}

		public override void HandleAction()
		{
            CancelRenderRequests();
            //Check to see if Enlargements are enabled and if the user has not already seen the Enlargement
            //  Upsell Screen. If there is only one image and the quantity of prints is greater then 1 or the 
            //  user has previously seen the Active Enlargement Upsell (interest shown), then display it again.

            if (this.EnlargementsEnabled == true && EnlargementsUpsellEnabled == true)
            {
                if (_currentBatch.NumberOfProducts > 0 && _currentBatch.NumberOfProducts < 2 && (_currentBatch.GetProductQuantity(0) > 1 || GetInterestShown() == true) )
                {
                    State["image-to-upsell"] = _currentBatch.GetProductItem(0, 0).ItemDataSupplier;
                    this.Navigate("upsell");
                    return;
                }
            }

            base.HandleAction();
		}

		public override void HandlePrevious()
		{
            CancelRenderRequests();
			base.HandlePrevious();
		}

		public override bool HandleStartOver()
		{
            CancelRenderRequests();
            
            return base.HandleStartOver();
		}

		#endregion

		#region Private Methods
		private void RaisePreviewReady(int index, Image img)
		{
			if (PreviewReady != null)
				PreviewReady(index, img);

			if (img != null)
				img.Dispose();
		}

		protected void PreviewRenderDone(RenderRequest req,
			RenderDoneEventArgs renderInfo)
		{
			MyRenderRequest theRequest = req as MyRenderRequest;
			if (theRequest == null)
				return;

			req.OnRenderDone -= PreviewRenderDone;
			Image img;
			if (renderInfo.Status == RenderRequest.RenderState.FINISHED)
			{
				img = renderInfo.RenderedImage;
			}
			else
			{
				_currentBatch.MarkProductUnselectable(theRequest.Index);
				img = null;
			}
			RaisePreviewReady(theRequest.Index, img);
		}

		private void RaiseThumbnailReady(int index, Image img)
		{
			if (ThumbnailReady != null)
				ThumbnailReady(index, img);

			if (img != null)
				img.Dispose();
		}

		protected void ThumbnailRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
		{
			MyRenderRequest theRequest = req as MyRenderRequest;
			if (theRequest == null)
				return;

			theRequest.OnRenderDone -= ThumbnailRenderDone;
			Image img;
			if (renderInfo.Status == RenderRequest.RenderState.FINISHED)
			{
				img = renderInfo.RenderedImage;
			}
			else
			{
				_currentBatch.MarkProductUnselectable(theRequest.Index);
				img = null;
			}
			RaiseThumbnailReady(theRequest.Index, img);
		}

        protected virtual void SetImageToEdit(int index)
        {
            State["image-to-edit"] = _currentBatch.GetProductItem(index, 0).ItemDataSupplier;
            State["item-to-edit"] = _currentBatch.GetProductItem(index, 0);
            MIKE.IProductItem item = _currentBatch.GetProductItem(index, 0);
            MIKE.IInputSource source = item.InputSource;

            if(source.ClientData.ContainsKey("interest-shown"))
            {
                source.ClientData["interest-shown"] = true;
            }
            else
            {
                source.ClientData.Add("interest-shown", true);
            }
        }

        public void SetCurrentProductID(int index)
        {
            State["CURRENTPRODUCTID"] = _currentBatch.GetProductProductID(index);
            _currentSelected = index;
        }

        public void SetCurrentProduct(int index)
        {
            _currentProduct = index;
        }

        protected virtual void CancelRenderRequests()
		{
            RenderThread.Queue.Delete(_currentBatch.ApplicationName + PreviewSuffix);
            RenderThread.Queue.Delete(_currentBatch.ApplicationName + ThumbsSuffix);
        }


        private void RaiseShowPassiveUpsell()
        {
            if (this.ShowPassiveUpsell != null)
            {
                this.ShowPassiveUpsell();
            }
        }

        /// <summary>
        /// Get an indication from the IInputSource whether the user has clicked on any button that will indicate
        /// that the user is interested in Enlargements.  This currently consinsts of Zoom Crop, Edits and Enhancement.
        /// </summary>
        /// <returns></returns>
        private bool GetInterestShown()
        {
            MIKE.IProductItem item = _currentBatch.GetProductItem(0, 0);
            MIKE.IInputSource source = item.InputSource;

            return (source.ClientData.ContainsKey("interest-shown") && (bool)source.ClientData["interest-shown"] == true);
        }


		#endregion
	}

    /// <summary>
    /// Render request that remembers the index of the product it renders.
    /// </summary>
    internal class MyRenderRequest : RenderRequest
    {
        private int _index;

        public MyRenderRequest(string appName, IRenderable renderable,
            RenderRequest.RenderDoneHandler doneHandler, uint maxSize)
            :
            base(appName, renderable, doneHandler, maxSize)
        {
        }

        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }
    }
}
