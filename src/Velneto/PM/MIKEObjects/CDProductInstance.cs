using System;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// A picture CD: the pictures chosen for it go on as many CDs as they fill, MaxPictures to a CD
    /// (PictureCDSettings\Pictures), at most MaxCDs of them (PictureCDSettings\CDs); 0 means no limit.
    /// </summary>
    [Serializable()]
    public class CDProductInstance : ProductInstance, ICDProductInstance
    {
        private const string MaxPicturesKey = @"PictureCDSettings\Pictures";
        private const string MaxPicturesVal = "MaxPictures";
        private const string MaxCDsKey = @"PictureCDSettings\CDs";
        private const string MaxCDsVal = "MaxCDs";

        public CDProductInstance(string ProductID,
            string ProductDestination,
            string ProductMediaType,
            string WorkflowName,
            ISession Session,
            ProductInstanceIdentifier ProductInstanceID,
            string productInstanceConfigDataPath)
            : base(ProductID, ProductDestination, ProductMediaType, WorkflowName, Session, ProductInstanceID, productInstanceConfigDataPath)
        {
        }

        protected virtual int PicturesPerCD
        {
            get { return Cfg.GetInt(MaxPicturesKey, MaxPicturesVal, 0); }
        }

        protected virtual int MaximumCDs
        {
            get { return Cfg.GetInt(MaxCDsKey, MaxCDsVal, 0); }
        }

        /// <summary>
        /// The number of CDs the pictures of this product fill.
        /// </summary>
        public virtual int NumberOfCDsToBeCreated
        {
            get { return CDsFor(this.NumberOfItemsInProduct); }
        }

        /// <summary>
        /// Whether one more picture still fits on the CDs this product may make.
        /// </summary>
        public virtual CanItemBeAddedResult CanItemBeAdded(IProductItem item)
        {
            int maximumCDs = MaximumCDs;
            if (maximumCDs > 0 && CDsFor(this.NumberOfItemsInProduct + 1) > maximumCDs)
            {
                return CanItemBeAddedResult.ItemCausesMaximumCDsToBeExceeded;
            }
            return CanItemBeAddedResult.ItemCanBeAdded;
        }

        /// <summary>
        /// The bytes of the files of all the pictures on the product's CDs (203 DumpNRunSpanDialogController shows it in GB).
        /// </summary>
        public virtual long TotalBytesAllCDs
        {
            get
            {
                long total = 0;
                foreach (IProductItem item in GetProductItems())
                {
                    ISource5 source = item.InputSource == null ? null : item.InputSource.Source as ISource5;
                    if (source != null)
                    {
                        total += source.FileSizeBytes;
                    }
                }
                return total;
            }
        }

        private int CDsFor(int pictures)
        {
            if (pictures <= 0)
            {
                return 0;
            }
            int perCD = PicturesPerCD;
            return perCD > 0 ? (pictures + perCD - 1) / perCD : 1;
        }

        protected override LoggingHelper EventLogger
        {
            get
            {
                if (_eventLogger == null)
                {
                    _eventLogger = new LoggingHelper("CDProductInstance");
                }
                return _eventLogger;
            }
        }
    }
}
