/*
 * Shows the products selected in MIKE as thumbnails, reusing the batch-selection thumbnail
 * controller with one thumbnail per product. EnteringForm loads the products, stores a new
 * BatchInformation in State and records each quantity, so RestoreSessionCheckpoint can reset the
 * quantities later. For CD and DVD products, the shown count is the quantity multiplied by the
 * discs per order. MaximumPrintCount depends on the index last passed to GetThumbnailQuantity or
 * SetThumbnailQuantity. IsGreetingCard classifies a product ID by its category names.
 */
using System;
using System.Collections.Generic;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.EditHelpers;

using BOLibColls = Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.PM.Views.Preview
{
    [CLSCompliant(false)]
    public class FormReviewOrderItemsController : FormBatchSelectTN6Controller
    {
        private State _state;
        protected IProductInstance[] _products;
        protected int[] _productQuantity;
        /// <summary>
        /// Last thumbnail index passed to GetThumbnailQuantity or SetThumbnailQuantity; -1 means
        /// none yet.
        /// </summary>
        private int _indexofInterest = -1;

        public FormReviewOrderItemsController(Navigator navigator)
            : base(navigator)
        {
            f = new LoggingHelper(@"FormReviewOrderItemsController");

            _state = State;

            //Cleanup some state variables that may not be cleaned up in other states
            State.Remove(@"context-image-index");

        }

        public override void HandleAction()
        {
            // These State entries are cleared before the base action runs, so later forms do not
            // see this form's batch or image context.
            base.State.Remove(@"batch-information");
            base.State.Remove(@"context-image-index");

            base.HandleAction();
        }

        public override void CheckForRecordingLicensedContent()
        {
            //Do nothing
        }

        public override void HandleTimeout()
        {
            base.HandleTimeout();
        }

        protected override void RestoreSessionCheckpoint()
        {
            // Restores the quantities captured by EnteringForm, matched by index; this relies on
            // _products not having been replaced since then.
            for (int i = 0; i < _products.Length; i++)
            {
                _products[i].Quantity = _productQuantity[i];
            }
        }

        public virtual IProductInstance getProduct(int index)
        {
            return _products[index];
        }

        public virtual State getState()
        {
            return _state;
        }

        public virtual BatchInformation getCurrentBatch()
        {
            return _currentBatch;
        }

        public virtual bool ShowYellowCard
        {
            get
            {
                return TransactionSettings.KKCPayModeActivated;
            }
        }

        public override void EnteringForm()
        {
            ISession session = SessionManager.Instance.GetTaskSession(_state.TaskId);
            MIKE mike = session.GetBusinessObject(@"mike") as MIKE;

            _products = mike.GetSelectedProducts();

            _currentBatch = new BatchInformation(State, _products);

            State[@"batch-information"] = _currentBatch;
            State.Remove(@"context-image-index");

            // Reset so that MaximumPrintCount uses the base limit until a thumbnail's quantity is
            // read or set.
            _indexofInterest = -1;

            _productQuantity = new int[_products.Length];
            for (int i = 0; i < _products.Length; ++i)
            {
                _productQuantity[i] = _products[i].Quantity;
            }
        }

        public override int NumberOfThumbnails
        {
            get
            {
                return _products.Length;
            }
        }

        public override string GetThumbnailID(int index)
        {
            return _products[index].SequenceNumber;
        }

        public override string GetThumbnailFilename(int index)
        {
            return null;
        }

        public override int GetThumbnailQuantity(int index)
        {
            _indexofInterest = index;

            // For CD and DVD products, the count is the quantity multiplied by the discs per
            // order; for example, 2 orders of 3 CDs shows 6.
            int mVelnetoPicturefileCount = _products[index].Quantity;
            if (_products[index] is ICDProductInstance)
            {
                mVelnetoPicturefileCount = mVelnetoPicturefileCount * ((ICDProductInstance)_products[index]).NumberOfCDsToBeCreated;
            }
            else if (_products[index] is IDVDProductInstance)
            {
                mVelnetoPicturefileCount = mVelnetoPicturefileCount * ((IDVDProductInstance)_products[index]).NumberOfDVDsToBeCreated;
            }

            return mVelnetoPicturefileCount;
        }

        public override void SetThumbnailQuantity(int index, int quantity)
        {
            _indexofInterest = index;
            int copies = 1;
            if (_products[index] is ICDProductInstance)
            {
                copies = ((ICDProductInstance)_products[index]).NumberOfCDsToBeCreated;
            }
            else if (_products[index] is IDVDProductInstance)
            {
                copies = ((IDVDProductInstance)_products[index]).NumberOfDVDsToBeCreated;
            }
            if (copies > 1)
            {
                // Integer division turns a disc count back into an order quantity and drops any
                // remainder; with 3 CDs per order, 7 becomes 2 and 6 becomes 2.
                quantity = quantity / copies;
            }
            _products[index].Quantity = quantity;
        }

        public override bool ShowWarningForThumbnail(int index)
        {
            // Returns false when warnings are off or the index is past the last product.
            if (!_showResolutionWarning) return false;
            if (index >= _products.Length) return false;

            return !(_products[index].ProductResolutionOK);
        }

        public override string GetThumbnailInfo(int index)
        {
            // Prefers the base product ID and falls back to the product ID when the base is null.
            string productID = _products[index].BaseProductID;
            if (productID == null)
            {
                productID = _products[index].ProductID;
            }

            return productID;
        }

        /// <summary>
        /// Overriding ThumbnailViewer-based methods
        /// </summary>

        public override bool ShowQuickEnlargementButton()
        {
            return false;
        }

        public override bool ShowEditsButton
        {
            get
            {
                return false;
            }
        }

        public override bool IsVideoSource(int index)
        {
            return false;
        }

        public override bool EnlargementsEnabled
        {
            get
            {
                return false;
            }
        }

        public override int MaximumPrintCount
        {
            get
            {
                int MaxPrintCount = 0;

                // For CDs, the limit is the retailer CD maximum when a retailer CD was requested
                // for this task, and the picture CD maximum otherwise.
                if (_indexofInterest != -1 && _products[_indexofInterest] is ICDProductInstance)
                {
                    int MaxNumberOfCDsToCreate;
                    RetailerCDHelper retailerCDSettings = new RetailerCDHelper();
                    SetupPictureCD pictureCDSettings = new SetupPictureCD();

                    bool requestedRetailerCD = retailerCDSettings.RetailerCDRequested(State.TaskId);
                    if (requestedRetailerCD)
                    {
                        MaxNumberOfCDsToCreate = retailerCDSettings.MaxCDs;
                    }
                    else
                    {
                        MaxNumberOfCDsToCreate = pictureCDSettings.MaxCDs;
                    }
                    MaxPrintCount = MaxNumberOfCDsToCreate;
                }
                else if (_indexofInterest != -1 && _products[_indexofInterest] is IDVDProductInstance)
                {
                    if (_products[_indexofInterest] is ArchiveDVDProductInstance)
                    {
                        SetupArchiveDVD archiveDVDInfo = new SetupArchiveDVD(_products[_indexofInterest].ProductID);
                        // For archive DVDs, the limit is the copy limit times the number of DVDs
                        // allowed to span; for example, 5 copies and 2 spans gives 10. A DVD that
                        // is neither archive nor movie keeps 0.
                        MaxPrintCount = (archiveDVDInfo.MaxDVDCopies * archiveDVDInfo.MaxDVDsToSpan);
                    }
                    else if (_products[_indexofInterest] is MovieDVDProductInstance)
                    {
                        SetupPictureDVD pictureDVDInfo = new SetupPictureDVD();
                        MaxPrintCount = pictureDVDInfo.MaxDVDCopies;
                    }
                }
                else
                {
                    // With no index of interest, or for other product types, the base controller's
                    // limit applies.
                    MaxPrintCount = base.MaximumPrintCount;
                }
                return MaxPrintCount;
            }
        }

        public override string Instructions
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Navigation card controller access
        /// </summary>

        public virtual void IsGreetingCard(string productID, out bool isGreetingCard, out bool is4x8Thermal, out bool isFlat)
        {
            // All flags start false and only ever become true; a null product ID leaves them
            // false.
            is4x8Thermal = false;
            isGreetingCard = false;
            isFlat = false;

            string productIdentifier = productID;
            if (productIdentifier != null)
            {
                BOLibColls.IBOFactory factory = new BOLibColls.BOFactory();

                BOLibColls.IRowCollection categoryXRefRows = (BOLibColls.IRowCollection)factory.GetBO(@"CategoryToProductXRefCollection",
                                                                                                       true);
                // Single quotes in the ID are doubled so the ID stays one quoted literal inside
                // the row filter.
                BOLibColls.IRow[] rows = categoryXRefRows.GetRows(true, "ProductIdentifier = '" + productIdentifier.Replace("'", "''") + "'");
                if (rows != null)
                {
                    string category;
                    foreach (BOLibColls.IRow row in rows)
                    {
                        category = row["CategoryName"].ToString();
                        // Any category name containing "Greeting" marks a greeting card. Two exact
                        // category names also set the thermal and flat flags, and flags from
                        // different rows add up.
                        if (category.Contains("Greeting"))
                        {
                            isGreetingCard = true;
                            
                            if (category == @"ProdCat_Greetings4x8Thermal")
                            {
                                is4x8Thermal = true;
                            }
                            else if (category == @"ProdCat_MyGreetingsFlat_SpecialtyProducts")
                            {
                                isFlat = true;
                            }
                        }
                    }
                }
            }
        }
    }
}
