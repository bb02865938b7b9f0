/*
 * Drives the preview step for a finished photo gift, reusing the greeting review flow but hiding
 * the print and order totals and lifting the print limit. Paging, image count, icon key and
 * preview image generation are all handed to a render helper. The helper is loaded by reflection
 * from another assembly and created lazily by whichever member first needs it. Set PreviewSize and
 * MaxDimension before that first use, because the requested preview size is worked out only once,
 * when the helper is created.
 */
using System;
using System.Drawing;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;

using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.NGLU;

namespace Velneto.PM.Views.Preview
{
    public class FormFinishedPhotoGiftingController : FormGreetingReviewController, FormFinishedPhotoGifting.IController
    {
        /// <summary>
        /// The helper must implement this as well as ICreateDuplexGreetingPreview, or the casts in
        /// the members below throw InvalidCastException.
        /// </summary>
        public interface IPhotoGiftingRenderController
        {
            void PreviousProduct();
            void NextProduct();
            int NumberOfImages { get; }
            int CurrentPageIndex { get; }
            string IconKey { get; }
        }

        private int _activePageIndex;
        /// <summary>
        /// This is the size bound used when the helper is created by any member other than
        /// AccessCurrentImage, and it stays 0 if never set.
        /// </summary>
        private int _maxDimension;
        /// <summary>
        /// While either side is zero, SetupRenderHelper falls back to a square request.
        /// </summary>
        private System.Drawing.Size _previewSize = new Size();     //there was no preview dimensions to speak off so we had to build one

        public FormFinishedPhotoGiftingController(Navigator navigator) : base(navigator) { }

        // read/Write
        public int MaxDimension
        {
            get { return _maxDimension; }
            set
            {
                // Changing this after the helper exists has no effect, since the bound is applied
                // only in SetupRenderHelper.
                _maxDimension = value;
            }
        }

        // read only
        public override bool ShowPrintsOrdered
        {
            get { return false; }
        }

        // read only
        public override bool ShowOrderTotal
        {
            get { return false; }
        }

        // read only
        public override int MaximumPrintCount
        {
            // Int32.MaxValue leaves the count effectively unlimited.
            get { return Int32.MaxValue; }
        }

        #region FormFinishedPhotoGifting.IController Members

        // read/Write
        public System.Drawing.Size PreviewSize
        {
            get
            {
                return _previewSize;
            }
            set
            {
                _previewSize = value;
            }
        }

        public int ActivePageIndex
        {
            get
            {
                // If no helper exists yet, it is created here, so reading this property fixes the
                // preview size.
                if (duplexRenderHelper == null)
                {
                    SetupRenderHelper(_maxDimension);
                }
                return ((IPhotoGiftingRenderController)duplexRenderHelper).CurrentPageIndex;
            }
        }

        public void PreviousProduct()
        {
            if (duplexRenderHelper == null)
            {
                SetupRenderHelper(_maxDimension);
            }
            ((IPhotoGiftingRenderController)duplexRenderHelper).PreviousProduct();
        }
        public void NextProduct()
        {
            if (duplexRenderHelper == null)
            {
                SetupRenderHelper(_maxDimension);
            }
            ((IPhotoGiftingRenderController)duplexRenderHelper).NextProduct();
        }

        public int NumberOfImages
        {
            get
            {
                if (duplexRenderHelper == null)
                {
                    SetupRenderHelper(_maxDimension);
                }
                return ((IPhotoGiftingRenderController)duplexRenderHelper).NumberOfImages;
            }
        }

        /// <summary>
        /// The total is the unit price from price band 0 times the product quantity. For example, a
        /// quantity of 3 at 4.50 gives 13.50 before formatting.
        /// </summary>
        public string ProductPrice
        {
            get
            {
                int unused1 = 0;
                int unused2 = 0;
                decimal unitPrice = 0;
                decimal unused3 = 0;

                PriceableItem itemToPrice = PricingHelper.GetPriceableItem(CurrentProduct.ProductID , CurrentProduct.ProductDestination);
                itemToPrice.GetPriceBandInfo(0, ref unused1, ref unused2, ref unitPrice, ref unused3);
                decimal calcPrice = (decimal)CurrentProduct.Quantity * unitPrice;
                return PricingHelper.FormatAmount(calcPrice);
            }
        }

        public bool ShowPrice
        {
            get
            {
                int unused1 = 0;
                int unused2 = 0;
                decimal itemPrice = 0;
                decimal unused3 = 0;
                // If there are no prices defined for this product, do not show price
                PriceableItem itemToPrice = PricingHelper.GetPriceableItem(CurrentProduct.ProductID, CurrentProduct.ProductDestination);
                itemToPrice.GetPriceBandInfo(0, ref unused1, ref unused2, ref itemPrice, ref unused3);
                // Price is hidden only when band 0's unit price is exactly zero.
                return (0 != itemPrice);

            }
        }

        public string ProductDatabaseKey
        {
            get
            {
                // This key comes from the shared navigator state, not from CurrentProduct.
                return State["CURRENTPRODUCTID"].ToString();
            }
        }
        public string ImageIcon
        {
            get
            {
                if (duplexRenderHelper == null)
                {
                    SetupRenderHelper(_maxDimension);
                }
                return ((IPhotoGiftingRenderController)duplexRenderHelper).IconKey;
            }
        }

        [CLSCompliant(false)]
        public override void AccessCurrentImage(int maxDimension)
        {
            // The maxDimension argument counts only when this call creates the helper, and later
            // calls ignore it.
            if (duplexRenderHelper == null)
            {
                SetupRenderHelper(maxDimension);
            }
            // The finished image arrives through the OnPreviewImageReady handler attached in
            // SetupRenderHelper.
            duplexRenderHelper.GeneratePreviewImage();
        }

        private void SetupRenderHelper(int maxDimension)
        {
            string helperClassString = "Velneto.PM.Views.ImageEdit.FormPhotoGiftCompositionController, Velneto.PM.Views.ImageEdit, Version=1.0.0.0,Culture=neutral,PublicKeyToken=null";
            Type classinstance;
            object objinstance;

            // Type.GetType returns null when the assembly or type cannot be resolved, and
            // CreateInstance then throws ArgumentNullException.
            classinstance = Type.GetType(helperClassString);
            objinstance = Activator.CreateInstance(classinstance);
            duplexRenderHelper = (ICreateDuplexGreetingPreview)objinstance;

            // attach events
            duplexRenderHelper.OnPreviewImageReady += new EventHandler(duplexRenderHelper_OnPreviewImageReady);

            // perform basic minimum initialization
            duplexRenderHelper.Init(Navigator);

            int requestedWidth, requestedHeight;
            Size size = _previewSize;
            // An unset size asks for a square. For example, with maxDimension 300 the request is
            // 300x300.
            if (size.Width == 0 || size.Height == 0)
            {
                requestedWidth = maxDimension;
                requestedHeight = maxDimension;
            }
            else if (size.Width > size.Height)
            {
                // For a landscape preview the width is clamped and the height scaled with integer
                // division. For example, 600x400 with max 300 gives 300x200.
                requestedWidth = maxDimension;
                requestedHeight = requestedWidth * size.Height / size.Width;
            }
            else
            {
                // Portrait and square previews clamp the height instead. For example, 400x600 with
                // max 300 gives 200x300.
                requestedHeight = maxDimension;
                requestedWidth = requestedHeight * size.Width / size.Height;
            }
            duplexRenderHelper.SetPreviewSize(requestedWidth, requestedHeight);
        }
        #endregion
    }
}
