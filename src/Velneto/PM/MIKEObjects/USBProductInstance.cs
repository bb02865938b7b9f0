using System;
using System.Collections.Generic;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.ShoppingCart;
using System.Collections;
using Velneto.PM.ShoppingCart;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.MIKEObjects
{
    #region enum CanItemBeAddedToUSBResult

    public enum CanItemBeAddedToUSBResult
    {
        ItemCanBeAddedToUSB,
        ItemTooLargeForUSBCapacity,
        ItemCausesMaximumUSBsToBeExceeded,
        ItemCausesOneUSBToBeExceeded,
        BadInputFile,                           // the input's file can't be read (203 USB screens)
        CanItemBeAdded = ItemCanBeAddedToUSB,   // the USB output screens' spelling
        OK = ItemCanBeAddedToUSB,               // 203 FormMakeArchiveUSBTypeController
        // the USB thumbnail screen's spellings (011 FormUSBSelectTN6Controller)
        Success = ItemCanBeAddedToUSB,
        NullFile = ItemTooLargeForUSBCapacity,
        ExceededOne = ItemCausesOneUSBToBeExceeded,
        ExceededMaxUSBs = ItemCausesMaximumUSBsToBeExceeded
    };
    #endregion

    [Serializable()]
    public class USBProductInstance : ProductInstance, IUSBProductInstance, IComparer
    {
        # region Private constants - configuration dependent for algorithm


        private const string USE_SETUP_DATA_VALUE_NAME = "Use Setup Data";
        private const string BYTES_AVAILABLE_PER_USB_VALUE_NAME = "Bytes Available Per USB";
        private const string USB_SECTOR_SIZE_VALUE_NAME = "USB Sector Size";
        #endregion

        #region Protected variables

        protected Int64 _totalBytesForFilesOnUSB;
        protected Int64 _USBTotalBytesAvailable;
        protected Int64 _USBSectorSize;
        #endregion

        #region Constructor

        public USBProductInstance(string ProductID,
            string ProductDestination,
            string ProductMediaType,
            string WorkflowName,
            ISession Session,
            ProductInstanceIdentifier ProductInstanceID,
            string productInstanceConfigDataPath)
            : base(ProductID, ProductDestination, ProductMediaType, WorkflowName, Session, ProductInstanceID, productInstanceConfigDataPath)
        {
            _USBTotalBytesAvailable = Cfg.GetLong(productInstanceConfigDataPath, BYTES_AVAILABLE_PER_USB_VALUE_NAME);
            _USBSectorSize = Cfg.GetLong(productInstanceConfigDataPath, USB_SECTOR_SIZE_VALUE_NAME);
        }
        #endregion

        #region IUSBProductInstance Members

        public virtual int NumberOfUSBsToBeCreated
        {
            get
            {
                if (this.NumberOfItemsInProduct <= 0)
                {
                    return 0;
                }
                return 1; // 1 USB for all my stuff
            }
        }

        public virtual Int64 USBTotalBytesAvailable
        {
            get { return this._USBTotalBytesAvailable; }
        }

        public virtual Int64 RunningTotalBytesForFileOnUSB
        {
            get { return this._totalBytesForFilesOnUSB; }
        }

        public virtual CanItemBeAddedToUSBResult CanItemBeAdded(IProductItem item)
        {
            CanItemBeAddedToUSBResult returnResult = CanItemBeAddedToUSBResult.ItemCanBeAddedToUSB;

            // first, is this item too large for the USB?
            if (FileSizeInBytes(item) > _USBTotalBytesAvailable)
            {
                returnResult = CanItemBeAddedToUSBResult.ItemTooLargeForUSBCapacity; // no USB can accept this file
            }
            else
            {
                AdjustTotalBytesForFiles(item, true /* item is being added*/); // update running byte count to find out where we stand

                if (_totalBytesForFilesOnUSB > this._USBTotalBytesAvailable)
                {
                    returnResult = CanItemBeAddedToUSBResult.ItemCausesMaximumUSBsToBeExceeded; // add to another USB not possible
                }
                AdjustTotalBytesForFiles(item, false /* item is being removed*/); // restore the running byte count
            }
            return returnResult;
        }

        public override IRenderable RenderProduct()
        {
            return this; // for now, we will support no preview, old SDE through-the-drivers code
        }
        #endregion

        #region Alg-specific Members

        /// <summary>
        /// Returns the event logger for the USB product instance class
        /// </summary>
        protected override LoggingHelper EventLogger
        {
            get
            {
                if (_eventLogger == null)
                {
                    _eventLogger = new LoggingHelper("USBProductInstance");
                }

                return _eventLogger;
            }
        }

        protected override void PerformResolutionAudit()
        {
            ResolutionWarningAuditStatus = ResolutionWarningAuditStatus.Passed;
            this.ObjectChanged = true;
        }

        protected override void RemoveInputsFromProductInfo()
        {
            // do nothing for this alg
        }

        protected override void UpdateCartSortData()
        {
            // do nothing
        }


        public override void PrepareForOrderCreation()
        {
            // Note: we need to have a USB DeviceRef in the WorkflowInputConnection object before calling setup USB product inputs
            // MyDeviceDetectedEventHandler in the usb workflow will set us up

            // the workflow will call the product instance to obtain the DeviceRef to be used with the WorkflowInputConnection
            SetupUSBProductInputs(); // connect items to their product instance

            // ourData device ref is obtained in MyDeviceDetectedEventHandler

            AssignHubIDsToUSBProducts(); // hubs require a correct USB hub id, or else we're directed to the previous instance to print (use-up the stuff we're supposed to print, in other words)
                                         // let's put the hub ids in the product catalog object and assume that when this product is supplied as a purchased item in an OrderData object, that the USB hub id stuff rules hold
        }

        public override void AddProductItem(IProductItem item)
        {
            base.AddProductItem(item);
            AdjustTotalBytesForFiles(item, true /*item is being added*/);
        }
        public override void RemoveProductItem(IProductItem item)
        {
            base.RemoveProductItem(item);
            AdjustTotalBytesForFiles(item, false /*item is being removed*/);
        }

        protected override void RemoveProductInput(IConvertProductInput input)
        {
            // nothing to do for this alg
        }

        protected override void MoveProductIntoCart()
        {
            // same as the base class method EXCEPT The corresponding product input should exist..
            if (this.InputToUSBProductExists())
            {
                // call base class MoveProductIntoCart method
                base.MoveProductIntoCart();

                // call setup helper
                MIKE mike = this.Session.GetBusinessObject("mike") as MIKE;
                IProductSetupHelper2 setupHelper = mike.ProductSetupHelper as IProductSetupHelper2;
                if (setupHelper != null)
                {
                    setupHelper.RerouteAndRepriceDisc(this);
                }
            }
        }
        public override void InsertProductItem(IProductItem item, int inputIndex)
        {
            bool doesProductInputExistBeforeInsertProductItem = this.InputToUSBProductExists();

            base.InsertProductItem(item, inputIndex);

            bool doesProductInputExistAfterInsertProductItem = this.InputToUSBProductExists();

            if (doesProductInputExistAfterInsertProductItem != doesProductInputExistBeforeInsertProductItem)
            {
                if (this.Quantity > 0 && this.AllowProductInShoppingCart)
                {
                    if (doesProductInputExistBeforeInsertProductItem && doesProductInputExistAfterInsertProductItem == false)
                    {
                        this.TakeProductOutOfCart();
                    }
                    else if (doesProductInputExistBeforeInsertProductItem == false && doesProductInputExistAfterInsertProductItem)
                    {
                        this.MoveProductIntoCart();
                    }
                }
            }
        }
        #endregion

        #region protected members

        /// <summary>
        /// Sets up hub ids appropriately.  Initially - only for one USB
        /// </summary>
        protected virtual void AssignHubIDsToUSBProducts()
        {
            try
            {
                string hubID = "USB"; // always uses "USB" for first part

                hubID += this.Identifier.InstanceID.ToString(); // hubs must be unique within the workflow so we'll use this product instance's unique product instance id
                hubID += "-1"; // rest of ID...       "-<output number of>-<total outputs string>

                hubID += "-1";

                // do the same for the order object product order
                this.ProductInfo.SetAttribute("cdhubid", hubID);  // associates a unique hub id with this product instance (or at least makes it unique within the workflow)

            }
            catch (Exception e)
            {
                throw new Exception("AssignHubIDsToUSBProducts - exception setting up hub IDs for the USB product", e);
            }
        }

        /// <summary>
        /// Removes all inputs from this USB product
        /// Then uses the list of product items associated with the instance and reconnnects 
        /// the inputs appropriately
        /// </summary>
        protected virtual void SetupUSBProductInputs()
        {
            ///
            /// First, remove all inputs
            ///
            IProductInfo productInfo = this.ProductInfo;

            try
            {
                for (int i = productInfo.CurrentNumberOfInputs - 1; i >= 0; --i)
                {
                    productInfo.RemoveInput(productInfo[i]);
                }
            }
            catch (Exception e)
            {
                throw new Exception("SetupUSBProductInputs - exception removing product inputs to USB product", e);
            }

            ///
            /// Next, sort the list of product items included in this product based upon input source ID for now.
            /// Where do the bytes come from that need to be reconciled with USB capacity??
            /// 
            try
            {
                this._productItemIDs.Sort(this);
            }
            catch (Exception e)
            {
                throw new Exception("SetupUSBProductInputs - exception sorting product items for a USB product instance", e);
            }
            ///
            ///  ok now connect the inputs to this product..
            /// 
            for (int i = 0; i < this._productItemIDs.Count; ++i)
            {
                if (this._productItemIDs[i] != null)
                {
                    IProductItem pi = this.GetProductItemFromID((ProductItemIdentifier)this._productItemIDs[i]);
                    this.ConnectItemToProduct(productInfo, pi, i);
                }
            }
        }

        /// <summary>
        /// Adjusts our running tally of current bytes used
        /// </summary>
        /// <param name="item">the item being added or removed</param>
        /// <param name="itemIsBeingAdded">sign of the adjustment</param>
        protected void AdjustTotalBytesForFiles(IProductItem item, bool itemIsBeingAdded)
        {
            if (itemIsBeingAdded)
            {
                this._totalBytesForFilesOnUSB += TotalBytesForFileOnUSB(item);
            }
            else
            {
                this._totalBytesForFilesOnUSB -= TotalBytesForFileOnUSB(item);
            }
        }

        protected virtual Int64 TotalBytesForFileOnUSB(IProductItem item)
        {
            Int64 returnBytes = 0; // start...
            try
            {
                Int64 fileSize = FileSizeInBytes(item);

                Int64 numSectorsRequired = fileSize / _USBSectorSize;

                numSectorsRequired++; // because of remainder from integer division arithmetic.

                returnBytes = numSectorsRequired * _USBSectorSize;
            }
            catch (Exception e)
            {
                throw new Exception("USBProductInstance:TotalBytesForFileOnUSB - Exception getting file size on USB in bytes: " + e.ToString(), e);
            }
            return returnBytes;
        }

        protected Int64 FileSizeInBytes(IProductItem item)
        {
            Int64 returnBytes = 0;
            // check if item is connected and if we will perform the edits and output size computation
            if (item.ItemDataSupplier == null) // not ready to supply
            {
                ISource5 pointer = item.InputSource.Source as ISource5;

                if (pointer != null)
                {
                    returnBytes = pointer.FileSizeBytes;
                }
                else
                {
                    {
                        EventLogger.LogErr("FileSizeInBytes: input source is not an ISource5?!?");
                    }
                }
            }
            else // ready to supply
            {
                returnBytes = 3145728;
            }

            return returnBytes;
        }
        private bool InputToUSBProductExists()
        {
            return this.NumberOfItemsInProduct > 0 ? true : false; // exists if we have at least one product item
        }
        #endregion

        #region IComparer Members
        /// <summary>
        /// Allows us to sort the item collection based upon input source id
        /// </summary>
        /// <param name="x">ProductItemIdentifier</param>
        /// <param name="y">ProductItemIdentifier</param>
        /// <returns></returns>
        public int Compare(object x, object y)
        {
            ProductItemIdentifier piIDx = x as ProductItemIdentifier;
            ProductItemIdentifier piIDy = y as ProductItemIdentifier;

            if (null == piIDx || null == piIDy)
            {
                return 0; // these are not product productItemIdentifiers, as far as we're concerned they are the same.
            }

            int returnVal = 0;

            IProductItem pix = this.GetProductItemFromID(piIDx);
             IProductItem piy = this.GetProductItemFromID(piIDy);

            if (pix != null && piy != null)
            {
                returnVal = pix.InputSourceID.CompareTo(piy.InputSourceID);
            }
            return returnVal;
        }
        #endregion
        #region Shopping Cart\Checkpoint Support

        /// <summary>
        /// Method to allow an object to prepare itself for checkpropint processing
        /// </summary>
        public override void PrepareForCheckpoint()
        {
            base.PrepareForCheckpoint();
        }

        /// <summary>
        /// Method to allow an object to do a sanity check on the item after it has been restored from a checkpoint
        /// </summary>
        public override void CheckpointRestoreSanityCheck(ISession session)
        {
            base.CheckpointRestoreSanityCheck(session);
        }
        #endregion
    }

}
