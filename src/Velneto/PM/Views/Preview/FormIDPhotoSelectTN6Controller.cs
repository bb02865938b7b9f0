/*
 * Drives an ID photo thumbnail selection screen on top of a batch thumbnail selection base. On
 * entry it seeds the current product from the default product when none is set. It then reads the
 * passport guide setting from BTC, lab or thermal settings, chosen by the destination and output
 * immediacy in State. It also enables the middle button when more than one product matches the
 * State filters, then hands over to the base. The overridden actions fill the last product with
 * copies of the last added thumbnail, clear everything and navigate to "changeLayout", or put the
 * edit target and crop size in State.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Logging;
using System.Drawing;
using IMXPRODUCTCTSCTRLLib;

namespace Velneto.PM.Views.Preview
{
    [System.CLSCompliant(false)]
    public class FormIDPhotoSelectTN6Controller : FormBatchSelectThumbMultiController
    {
        /// <summary>
        /// Set only by GetPassportGuideInfo during EnteringForm, so it reads false before the first
        /// entry.
        /// </summary>
        private bool passportGuideEnabled;
        /// <summary>
        /// True only when GetProducts returned more than one product on the last entry.
        /// </summary>
        private bool allowMiddleButton;

        public FormIDPhotoSelectTN6Controller(Navigator navigator) : base(navigator)
        {
        }

        /// <summary>
        /// The "BehindTheCounterThermal" destination is tested before the lab check, so it always
        /// takes the BTC setting even when the immediacy is "hours".
        /// </summary>
        private void GetPassportGuideInfo()
        {
            string destination = (string)State["Destination"];
            if (destination == null)
            {
                // Treating a missing destination as empty lets Equals run without a null reference
                // and falls through to the lab or thermal branch.
                destination = "";
            }
            if (destination.Equals("BehindTheCounterThermal"))
            {
                passportGuideEnabled = BtcSettings.Instance.ThermalPrintProductsPhotoIDPassportGuideEnabled;
                return;
            }
            if(IsLab())
            {
                passportGuideEnabled = LabSettings.Instance.PrintProductsPhotoIDPassportGuideEnabled;
                return;
            }
            passportGuideEnabled = ThermalSettings.Instance.PrintProductsPhotoIDPassportGuideEnabled;
        }

        /// <summary>
        /// Matches "hours" in any letter case, so "Hours" counts as lab. A missing key, or any
        /// exception while reading the value, yields false.
        /// </summary>
        private bool IsLab()
        {
            try
            {
                if (State.Contains("output-immediacy") &&
                    State["output-immediacy"].ToString().ToLower() == "hours")
                {
                    return true;
                }
                 return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    
        private void SetAllowMiddleButton()
        {
            ProductSelectionList products = null;
            string[] selectedProducts = null;
            string categories = (string)State[StateKeys.Categories];
            // Expects a comma-separated category list in State under the categories key.
            string[] defaultCategories = categories.Split(new char[] { ',' });
            string mediaType = (string)State["media-type"];
            Hashtable attributes = new Hashtable(1);

            if (mediaType != null)
            {
                // The media type filter is added only when State holds one.
                attributes.Add(eDestinationProperty.MediaType, mediaType);
            }
            string destination = (string)State["Destination"];
            if (destination == null)
            {
                destination = "";
            }
            if (destination.Equals("BehindTheCounterThermal"))
            {
                attributes.Add(eDestinationProperty.BehindTheCounter, "true");
            }

            try
            {
                string productList = (string)State[StateKeys.Products];
                // A missing product list throws here, and the catch turns that into a null
                // selection for GetProducts.
                selectedProducts = productList.Split(new char[] { ',' });
            }
            catch
            {
                selectedProducts = null;
            }

            switch (destination)
            {
                // Behind-the-counter lookups are limited to the thermal destinations enabled for
                // the DPS slot. The default branch passes no destination list.
                case "BehindTheCounterThermal":
                    string[] dpsRestrictedEnabledDests = null;
                    Velneto.RetailPlatform.DestinationSupport.DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(eMediaType.thermal, Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.DPSSlot, out dpsRestrictedEnabledDests);
                    products = ProductSupportMgr.Mgr.GetProducts(defaultCategories, null, null, null, 0, dpsRestrictedEnabledDests, attributes, selectedProducts, true);
                    break;
                default:
                    products = ProductSupportMgr.Mgr.GetProducts(defaultCategories, null, null, null, 0, null, attributes, selectedProducts, true);
                    break;
            }

            // For example, two matches give true, while one match, none or a null list give false.
            if (products != null && products.Count > 1)
            {
                allowMiddleButton = true;
            }
            else
            {
                allowMiddleButton = false;
            }
        }

        public override bool PassportGuideEnabled
        {
            get
            {
                return passportGuideEnabled;
            }
        }

        public override bool AllowMiddleButton
        {
            get
            {
                return allowMiddleButton;
            }
        }

        public override void EnteringForm()
        {
            // Seeds only when absent, so a product already chosen survives re-entering the form.
            if (!State.Contains("CURRENTPRODUCTID"))
                State["CURRENTPRODUCTID"] = State["default-product"];

            // Both fields are refreshed before base.EnteringForm, so any property reads during the
            // base entry see the current values.
            GetPassportGuideInfo();
            SetAllowMiddleButton();
            base.EnteringForm();
        }

        /// <summary>
        /// Fills the last product with copies of the last added thumbnail up to MaxItems and
        /// returns the index of the product filled. With MaxItems 4 and one item present, three
        /// copies are added. A full 4/4 product instead gets a new default product appended, which
        /// takes one copy plus three more.
        /// </summary>
        public override int AddAll()
        {
            int currentPrint = GetLastProductIndex();
            IProductInstance printBatch = _currentBatch[currentPrint];

            if (printBatch.NumberOfItemsInProduct >= printBatch.MaxItems)
            {
                currentPrint = _currentBatch.AddNewDefaultProduct(1);
                printBatch = _currentBatch[currentPrint];
                printBatch.KeepImageRightSideUp = false;
                printBatch.AddProductItem(_currentItemBatch[_lastThumbnailAdded]);
                // The new product's image is inserted into the sheet cache before filling. The
                // flush below then refreshes it.
                SheetCache.InsertImage(currentPrint);
            }
            while (printBatch.NumberOfItemsInProduct < printBatch.MaxItems)
            {
                printBatch.AddProductItem(_currentItemBatch[_lastThumbnailAdded]);
            }
            SheetCache.FlushImage(currentPrint);

            return currentPrint;
        }

        public override void RemoveAll()
        {
            // After the base removal and cache cleanup, both batches are nulled, so the form
            // leaves and navigates to "changeLayout" with no selection kept.
            base.RemoveAll();
            StopCaching();
            DeleteThumbnailCaches();
            State.Remove("context-image-index");
            _currentBatch = null;
            _currentItemBatch = null;
            RaiseLeavingForm();
            Navigate("changeLayout");
        }

        public override void EditThumbnailClicked(int index)
        {
            // The image, the item, the last product instance and its crop size are put in State
            // before the base edit handling runs.
            State["image-to-edit"] = _currentItemBatch[index].ItemDataSupplier;
            State["item-to-edit"] = _currentItemBatch[index];
            int lastPrintIndex = GetLastProductIndex();
            this.State["current-product-instance"] = _currentBatch[lastPrintIndex];
            State["crop-size"] = GetProductRect(lastPrintIndex).Size;
            base.EditThumbnailClicked(index);
        }

        /// <summary>
        /// Gets the last product's slot rectangle from its CTS layout file. A failure to load the
        /// definition or layout logs a warning and returns an empty rectangle.
        /// </summary>
        private Rectangle GetProductRect(int lastPrintIndex)
        {
            IProductInstance instance = _currentBatch[lastPrintIndex];
            ProductInfo.ProductDefinition product = null;
            IImxProductCts idDoc = null;
            try
            {
                product = ProductInfo.GetDefinition(instance.ProductID);
                idDoc = new ImxProductCtsClass();
                idDoc.Filename = product.CtsFileName;
            }
            catch (Exception x)
            {
                _log.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow,
                                               "Exception occurred in FormIDPhotoSelectThumbController.GetProductRec() : {0}.", x.Message);
                return new Rectangle(0, 0, 0, 0);
            }


            // Uses the slot of the most recently added item.
            int imageIndex = instance.NumberOfItemsInProduct - 1;

            Double imageWidth = idDoc.GetWidth(0);
            Double imageHeight = idDoc.GetHeight(0);

            Double xloc = idDoc.get_XLocation(imageIndex);
            Double yloc = idDoc.get_YLocation(imageIndex);
            Double compWidth = idDoc.get_CompositionWidth(imageIndex);
            Double compHeight = idDoc.get_CompositionHeight(imageIndex);

            // Slot fractions are scaled by the size at index 0 and by 100. For example, an xloc of
            // 0.1 with a width of 2.0 gives X = 20.
            return new Rectangle(0, 0, 0, 0)
            {
                X = (int)(xloc * imageWidth * 100),
                Y = (int)(yloc * imageHeight * 100),
                Width = (int)(compWidth * imageWidth * 100),
                Height = (int)(compHeight * imageHeight * 100)
            };
        }
    }
}
