using System;
using System.Collections;
using System.IO;
using System.Text;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects 
{
	////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// ProductTally sums the counts of specific <see cref="FulfilledLocationCollection"/>
	/// subcollections to determine the total number of prints in different 
	/// categories.  The product tallies are primarily used by the status bar.
	/// </summary>
	////////////////////////////////////////////////////////////////////////////
	public class ProductTally
	{
		#region Constants

		const int DEFAULT_SERVICE_LEVEL = 1;

        #endregion

		#region Enum for Product Type
        ////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Specifies possible product type bucket names
        /// </summary>
        /// <remarks>
        /// code makes special assumptions of the CD and DVD buckets!!!  Don't re-order them.
        /// </remarks>
        ////////////////////////////////////////////////////////////////////////
        public enum ProductType
        {
            None, LocalThermal, CD, DVD, Floppy, HardDisk, Lab,
            CustomerInfoRequired, CustomerInfoNotRequired,
            LocalThermalConsumer,
            LocalCD, LocalDVD, ShowProgressForm, ClaimTicket,
            Poster, Laser, BTC, Multihead, MyThermal,
            Thermal, Gifting,
            LocalLaser, LocalPoster, BackgroundCD, KioskClaimTicket,
            APEXClaimTicket, StatusDisplay, Offsite, Hub,
            LFDuplex,   // large-format duplex prints (no destination is counted into it yet)
            USBFlashDevice, // USB flash drive products (order management's components; no destination is counted into it yet)
            // ID photo, canvas, photo gift book and moment products the checkout (187) counts (no destination is counted into them yet)
            SetbackWhite, SetbackWhiteNoLogo, SetbackBlue, SetbackBlueNoLogo, Passport, PassportNoLogo, StripII,
            SwimBadge, Magnet, CanvasPrint, PhotoGiftBook, VelnetoMoment,
            // the spellings the order summary (201) and the customer info screen (191) count by
            RetailCD = CD, RetailDVD = DVD, PhotoGift = Gifting, LFPoster = Poster, InStorePickcup = Hub,
            BTCAllRetail = BTC, BTCRetailOffsite = Offsite, LFAll = Lab, CustomerInfo = CustomerInfoRequired,
            // order management's component spellings (199 FormOmCompletedComponentsController)
            Print = LocalThermal, Label = Lab,
            // the checkout's spellings (187 ControllerThanks, ControllerOutputProgress, PrintPasswordDialog)
            XPSPrintSheet = LocalThermal, PrintPhoto = LocalThermal, Prints = LocalThermal, LabProduct = Lab,
            RESERVED06 = ShowProgressForm, USBMontage = USBFlashDevice,
        };
        #endregion

        #region CountType Enum
        ////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Specifies the type of counting that can be returned
        /// </summary>
        ///ISS00045494 - CVE0152 - Touchup Bugs
        ////////////////////////////////////////////////////////////////////////
		public enum CountType { Total, Unfulfilled, Quantity = Total, TotalQuantityOrdered = Total,
			COUNT_SHEETS = Total, COUNT_SINGLES = Total, UnitCount = Total, Item = Total, NEEDED = Unfulfilled };
        #endregion

		static object LockMe = new object();
		private static int NProductTypes = Enum.GetValues(typeof(ProductType)).Length;
		private static int NCountTypes = Enum.GetValues(typeof(CountType)).Length;

		// BucketMap is setup so each FLTN dest has a nested array list
		// describing the indexes of buckets that the FLTN gets counted into
		Hashtable BucketMap;

		// _counts is a two dimentional array, with the first index being one of the 
		// bucket types defined in ProductTally.ProductType.  The second dim of size 
		// CountType.length determines total or unfulfilled counts.  
		// 
		// example: _counts[ProductType.LocalThermal, CountType.Total] holds the total copies,
		//          _counts[ProductType.LocalThermal, CountType.Unfulfilled] the copies still outstanding,
		//          counted into the buckets listed in the BucketMap entry.
		//
		// remember, if (count = _counts[ProductType.Floppy, 0]) == 5, then only five copies
		// could be need to be sent to the floppy drive.
		int[,] _counts = null;

		// caches the product type mapped to each destination.
		static Hashtable _destMap	= null;

		#region Member Vars

		//ISS00046921
		//Media Tracking Logic Form should show for Customer Media too
		string ClaimTicketSettingAtFetchTime = string.Empty;
		bool BarcodeScannerInUseAtFetchTime = false;

		#endregion

		#region Constructor
        public ProductTally()
        {
			try 
			{
                if (_bof == null)
                {
                    _bof = new BOFactory();
                }
				if( _destMap == null )
				{
					_destMap = new Hashtable();
					
				}
			}
			catch(Exception e)
			{
                Log.LogErr("Exception constructing ProductTally: {0}",e.Message);
				throw e;
			}
		}
		#endregion
        #region Public Properties
       
        ////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Provides access to BOFactory.
        /// </summary>
        ////////////////////////////////////////////////////////////////////////
        public static IBOFactory BOFactory
        {
            get
            {
                if (null == _bof)
                {
                    _bof = new BOFactory();
                }
                return _bof;
            }
        }
        #endregion

        #region Public Methods
        ////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Counts the products of an order into their buckets.
        /// </summary>
        /// <param name="orderId">id of the order to tally</param>
        ////////////////////////////////////////////////////////////////////////
        public void TallyOrder(int orderId)
        {			
            // Reset statistics before tallying again
			_counts = null;
			_counts = new int[NProductTypes, NCountTypes];

            IBusinessObj orderBO = null;
            IRowCollection fltnCollection = null;

            try {

                if( BucketMap == null )
                {
                    FetchDests( (int)BOFactory.GetSlotNumberFromBOId(orderId) );
                }
           
                // Fetch the order for our Destination Tag
                orderBO = BOFactory.GetBO("Order",orderId,true);
                fltnCollection = (IRowCollection) ((IRow)orderBO).GetChild("ProductCollection",true);
                
                // We have to go through rows instead of subcollections because we want to ignore RmImagesTemp FLTNs
                string destination;
                int copies;
                int fulfilled;
                int serviceLevel;
                bool yellable;
                object o;
                
                // Also figure out how many prints have gone to each destination
                foreach( IRow row in fltnCollection.GetRows(true,"factoryid <> 'bundlespec'"))
                {
                    try
                    {
                        destination = (string) row["originaldestination"];
                        copies = (int) row["numberofcopies"];
                        yellable = true;
                        o = row["numberfulfilled"];
                        fulfilled = ( o != null ) ? (int) o : 0;
                        serviceLevel = 0;
                        o = row["servicelevel"];
                        if( o != null )
                        {
                            serviceLevel = (int)o;
                        }
                        o = row["yellable"];
                        if( o != null )
                        {
                            yellable = (bool)o;
                        }
                        if( yellable )
                        {
                            Add (destination, serviceLevel, copies, fulfilled);
                        }
                    }
                    catch( Exception e )
                    {
                        Log.LogWarn("Exception on order {0}: {1}. This was most likely due to an incompletly filled product - ignoring row.",orderId,e.Message);
                    }
                }
            }
            catch( Exception e)
            {
                Log.LogErr("Exception on order {0}: {1}",orderId,e.Message);
                throw e;
            }
            finally
            {
                if( orderBO != null )
                {
                    orderBO.Dispose();
                }
            }
        }
        ////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Counts the products of a shopping cart into their buckets.
        /// </summary>
        /// <param name="cart">the shopping cart to tally</param>
        ////////////////////////////////////////////////////////////////////////
        public void TallyCart(IShoppingCart cart)
        {
            _counts = null;
            _counts = new int[NProductTypes, NCountTypes];

			if( BucketMap == null )
			{
				FetchDests();
			}            
			for (int i = 0; i < cart.NumberOfProducts; i++)
			{
				string dest = "";
				int copies = 1;
				object o = null;
				if (cart[i] != null)
				{
					o = ((IShoppingCartItem)cart[i]).GetAttribute("serviceLevel");
					dest = cart[i].ProductDestinationTag;
					copies = cart[i].NumberOfCopies;
				}
				else
				{
					IShoppingCart5 cart5 = (IShoppingCart5)cart;
					IShoppingCartItem item = ((IShoppingCart3)cart5).GetItemAt(i);
					o = item.GetAttribute("serviceLevel");
					dest = item.ProductDestinationTag;
					copies = item.NumberOfCopies;
				}
				o = o == null ? 1 : o;
				Add(dest, (int)o, copies, 0);
            }
        }
        ////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Adds ordered and fulfilled copies to every bucket of the destination.
        /// </summary>
        /// <param name="dest">destination tag</param>
        /// <param name="serviceLevel">service level of the product</param>
        /// <param name="ordered">number of copies ordered</param>
        /// <param name="fulfilled">number of copies fulfilled</param>
        ////////////////////////////////////////////////////////////////////////
		public void Add( string dest, int serviceLevel, int ordered, int fulfilled )
		{
            if (ordered > 0)
            {
                StringBuilder buf = new StringBuilder(String.Format("Add({0}, {1}, ordered={2}, fulfilled={3})\nBuckets=", dest, serviceLevel, ordered, fulfilled));
                
                string key;
                ArrayList bucket;
                key = dest + "," + serviceLevel;
                bucket = BucketMap[key] as ArrayList;
                if (bucket == null)
                {
                    key = dest + ",0";
                    bucket = BucketMap[key] as ArrayList;
                }
                if (bucket == null)
                {
                    Log.LogWarn("Add: no entry in BucketMap for {0},{1}", dest, serviceLevel);
                    return;
                }

                for (int i = 0; i < bucket.Count; i++)
                {
                    buf.AppendFormat(" {0}", bucket[i]);
                    _counts[(int)bucket[i], (int)CountType.Total] += ordered;
                    _counts[(int)bucket[i], (int)CountType.Unfulfilled] += (ordered - fulfilled);
                }
                Log.LogDebug(buf.ToString());
            }
        }
        ////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Clears all counts.
        /// </summary>
        ////////////////////////////////////////////////////////////////////////
		public void Reset()
		{
            _counts = null;
            _counts = new int[NProductTypes, NCountTypes];
		}
        ////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Returns the count of a bucket.
        /// </summary>
        /// <param name="ptype">the bucket</param>
        /// <param name="ctype">total or unfulfilled count</param>
        ////////////////////////////////////////////////////////////////////////
		public int GetCount( ProductType ptype, CountType ctype )
		{
			return _counts[(int)ptype,(int)ctype];
		}
        ////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Maps a destination to its product type by the destination's media type.
        /// </summary>
        /// <param name="dest">
        /// A <see cref="string"/>
        /// </param>
        ////////////////////////////////////////////////////////////////////////
		public static ProductType MapToProductType( string dest )
		{
			ProductType pt = ProductType.LocalThermal;
			if( _destMap == null )
				_destMap = new Hashtable();
			if( dest != null && dest.Length > 0 )
			{
				if( _destMap.ContainsKey( dest ) )
				{
					pt = (ProductType)_destMap[dest];
				}
				else
				{
					string s = DestinationMgr.Mgr.GetPropertyForDestination(dest,eDestinationProperty.MediaType.ToString()).ToLower();
					switch( s )
					{
					case "cd":					pt = ProductType.CD;					break;
					case "dvd":					pt = ProductType.DVD;					break;
					case "lab":					pt = ProductType.Lab;					break;
					case "thermal":				pt = ProductType.LocalThermal;			break;
					case "inkjet":				pt = ProductType.Poster;				break;
					case "removabledisk":		pt = ProductType.Floppy;				break;
					case "fixeddisk":			pt = ProductType.HardDisk;				break;
					case "hub":					pt = ProductType.Hub;					break;
					}
					_destMap[dest] = pt;
				}
			}
			return pt;
		}
		#endregion
		#region Private Properties
		private static LoggingHelper _logger;
		private static LoggingHelper Log
		{
			get
			{
				if (_logger == null) 
					_logger = new LoggingHelper("ProductTally");
				return _logger;
			}
		}

		private bool DispenserWithKPCDs 
		{
			get
			{
				bool cdAutoloader = EnablerManager.IsDeviceEnabled("CDAutoloader");
				bool dvdAutoloader = EnablerManager.IsDeviceEnabled("DVDAutoloader");
				bool kpcd = true;

				if (dvdAutoloader)
				{
					DVDDispenserHelper dispenser = new DVDDispenserHelper();
					kpcd = (dispenser.MediaType == "CD");
				}

				if (cdAutoloader || dvdAutoloader )
				{
					return kpcd;
				}

				return false;
			}
		}

		#endregion
		#region Private Methods
        private static IBOFactory _bof;
        private void FetchDests()
        {
            FetchDests((int)MultiheadHelper.SlotNumber);
        }

        /// <summary>
        /// Builds the map of destination and service level to the buckets a product is counted into.
        /// 
        /// The fulfilled locations are read from the data store of the slot that created the order,
        /// so that multi-file orders are tallied against the right destinations.
        /// </summary>
        /// <param name="orderCreatorSlot">slot number that created the order</param>
        private void FetchDests(int orderCreatorSlot) 
        {
            BucketMap = new Hashtable();

            IBOFactory bof = BOFactory;
            if (orderCreatorSlot != (int)MultiheadHelper.SlotNumber)
            {
                bof = new BOFactory(BOFactory.GetDataStoreName((uint)orderCreatorSlot));
            }
           
            IRowCollection productDestPropCol = (IRowCollection)BOFactory.GetBONoRows("ProductDestinationPropertyCollection");
            productDestPropCol.GetRows(true, "[propertyname]='MediaType'");
            
            IRowCollection destColl = (IRowCollection)bof.GetBO("FulfilledLocationCollection", true);
            destColl.GetRows(true);

            IRowCollection servLevelCol = (IRowCollection)BOFactory.GetBO("ServiceLevelCollection", true);

            if (destColl.RowCount == 0)
            {
                Log.LogErr("FulfilledLocation table empty! Typical cause: developer workstation where the DLX database has been re-installed but no enablers have been run.");
            }

            string destination;
            int serviceLevel = 0;
            int slotNum = 0;

            ClaimTicketSettingAtFetchTime = MultiHeadSettingHelper.Instance.PrintClaimTicket;
               
     //ISS00045494 - CVE0152 - Touchup Bugs
            BarcodeScannerInUseAtFetchTime = MultiHeadSettingHelper.Instance.BarCodeScannerInUse;

            SetupPictureCD spcd = new SetupPictureCD();

            for (int i = 0; i < destColl.RowCount; i++)
            {
                if (null != destColl[i]["destination"])
                {
                    destination = (string)destColl[i]["destination"];
                }
                else
                {
                    destination = "";
                }

                object o;
                if (null != destColl[i]["servicelevel"])
                {
                    o = destColl[i]["servicelevel"];
                    serviceLevel = 0;
                    if (o != null)
                    {
                        serviceLevel = (int)o;
                    }
                }

                if (null != destColl[i]["slotwherefulfilled"])
                {
                    slotNum = (int)destColl[i]["slotwherefulfilled"];
                }
                //which bucket will the row be added into?
                ArrayList buckets = new ArrayList();

                string key = String.Concat(destination, ",", serviceLevel.ToString());
                string escapedDestination = destination.Replace("'", "''");
                IRow[] rows = productDestPropCol.FindRows("[destination]='" + escapedDestination + "'");
                string media = null;

                // each destination tag can theoritcally be configured for any different product type for
                // any service level.  this implies that we'd need two keys to access the map
                // which denotes which Product Tally bucket the row will be placed into.

                // the first key was designed to always be used.  It's destination-serviceLevel.
                // If that doesn't return any bucket IDs then we'll check the destination-0 key
                // which should always exists and is the default service level.
                
                bool showStatusDisplay = false;
                bool displayForThisDest;

                if (rows.Length < 1)
                {
                    //this would the error case where the destination tag has been deleted 
                    Log.LogDebug("FetchDests: dest={0} has no MediaType row", destination);
                }
                else
                {
                    media = ((string)rows[0]["propertyvalue"]).ToLower();

                    Log.LogDebug("FetchDests: dest={0} slot={1} service level={2} media={3}", destination, slotNum, serviceLevel, media);

                    switch (media)
                    {
                        case "thermal":
                            if (slotNum != MultiheadHelper.DPSSlot)
                            {
                                buckets.Add(ProductTally.ProductType.LocalThermal);
                                if (IsCounted(destination,serviceLevel))
                                {
                                    buckets.Add(ProductTally.ProductType.LocalThermalConsumer);
                                }
                            }
                            buckets.Add(ProductTally.ProductType.Thermal);
                            break;
                        case "lab":
                            buckets.Add(ProductTally.ProductType.Lab);  

                            // TRS_08: IPR flag Check, if the destination is CIS or EIA or CLO then set the flag to true as otherwise IPR will not come in the picture
                            if (destination.Equals("CIS"))
                                buckets.Add(ProductTally.ProductType.Offsite);

                            if (destination.Equals("EIA"))
                                buckets.Add(ProductTally.ProductType.Offsite);

                            if (destination.Equals("CLO"))
                                buckets.Add(ProductTally.ProductType.Offsite);

                            break;
                        case "cd":
                            buckets.Add(ProductTally.ProductType.CD);

                            if ((slotNum == BOFactory.SlotNumber) && destination != "RetailerCDMedia")
                            {
                                buckets.Add(ProductTally.ProductType.LocalCD);
                                if (!spcd.FulfilledOnInternalWriter && !spcd.ShowProgressForm)
                                {
                                    //when we process a cd we are kicking off the media itself
                                    buckets.Add(ProductTally.ProductType.BackgroundCD);
                                }
                            }

                            break;
                        case "dvd":
                            buckets.Add(ProductTally.ProductType.DVD);

                            if (slotNum == BOFactory.SlotNumber)
                            {
                                buckets.Add(ProductTally.ProductType.LocalDVD);
                            }
                            break;
                        case "removabledisk":
                            buckets.Add(ProductTally.ProductType.Floppy);
                            break;
                        case "fixeddisk":
                            buckets.Add(ProductTally.ProductType.HardDisk);
                            break;
                        case "inkjet":
                            buckets.Add(ProductTally.ProductType.Poster);
                            if (slotNum != MultiheadHelper.DPSSlot)
                            {
                                buckets.Add(ProductTally.ProductType.LocalPoster);
                            }

                            if ((slotNum != MultiheadHelper.DPSSlot) && IsCounted(destination,serviceLevel))
                            {
                                buckets.Add(ProductTally.ProductType.LocalThermalConsumer);
                            }
                            break;
                        case "laser":
                            buckets.Add(ProductTally.ProductType.Laser);

                            if (slotNum != MultiheadHelper.DPSSlot)
                            {
                                buckets.Add(ProductTally.ProductType.LocalLaser);
                            }

                            if ((slotNum != MultiheadHelper.DPSSlot) && IsCounted(destination, serviceLevel))
                            {
                                buckets.Add(ProductTally.ProductType.LocalThermalConsumer);
                            }
                            break;
                        case "gifting":
                            buckets.Add(ProductTally.ProductType.Gifting);
                            buckets.Add(ProductTally.ProductType.Offsite);
                            break;
                        case "hub":
                            buckets.Add(ProductTally.ProductType.Hub);
                            break;
                        case "rimage":
                            break;
                        default:
                            Log.LogWarn("Unrecognized MediaType {0} for destination {1}", (string)rows[0]["propertyvalue"], destination);
                            break;
                    }

                    //ISS00046921
                    //For Media Tracking, will now show for Customer media too.

                    //ISS00046921
                    //Media Tracking Logic Form should show for Customer Media too
                    /* Conditions to show ClaimTicket and KioskClaimTicket
                         *  1. UniPrintSetting is printClaimTicket
                         *  2. The slot where the order is fulfilled is not the DPS slot
                         *  3. The service level is 1
                         *  4. The slot where the order is fulfilled is another slot, or the
                         *     destination holds orders while the barcode scanner is in use
                         */

                    if (ClaimTicketSettingAtFetchTime != "Do Not Print Claim Ticket"
                        && slotNum != MultiheadHelper.DPSSlot && serviceLevel == 1)
                    {                      
                            if (BarcodeScannerInUseAtFetchTime)
                            {
                                showStatusDisplay = Cfg.GetBool(Path.Combine("RpOrderHoldWorkerCfg\\HoldPrints\\PFW", destination), "HoldOrder", false);
                            }
                            displayForThisDest = (slotNum != BOFactory.SlotNumber) || showStatusDisplay;
                            
                            //ISS00046921
                            //For Media Tracking, Splitting into one for Media and a different one for Customers
                            if (displayForThisDest)
                            { 
                                buckets.Add(ProductTally.ProductType.ClaimTicket);
                                buckets.Add(ProductTally.ProductType.KioskClaimTicket);
                            }
                    }

                    if (PrintReleaseHelper.PrintAPEXBarcode() == true)
                    {
                        if (slotNum == MultiheadHelper.DPSSlot || serviceLevel > 1)
                        {
                            buckets.Add(ProductTally.ProductType.ClaimTicket);
                            buckets.Add(ProductTally.ProductType.APEXClaimTicket);
                        }
                    }

                    #region CustomerDataOptions
                    
                    IRow[] customerDataServLevels = servLevelCol.GetRows(true, "[Destination]='" + escapedDestination +"' and [ServiceLevel]='" + serviceLevel + "'");
                     
                    if (customerDataServLevels.Length == 1 &&
                       customerDataServLevels[0]["NeedsCustomerInfo"] != null &&
                       (bool)customerDataServLevels[0]["NeedsCustomerInfo"] == true)
                    {
                        buckets.Add(ProductTally.ProductType.CustomerInfoRequired);
                    }
                    else
                    {
                        buckets.Add(ProductTally.ProductType.CustomerInfoNotRequired);
                    }   

                    //ISS00041271 Check the database flag to know whether progress form needs to be shown or not.
                    //If need to be shown, add to the ShowProgressForm bucket
                    if (customerDataServLevels.Length == 1 
                        && customerDataServLevels[0]["ShowProgressForm"] != null 
                        && (bool)customerDataServLevels[0]["ShowProgressForm"] == true)
                    {
                        buckets.Add(ProductTally.ProductType.ShowProgressForm);
                    }
                    #endregion

                    if (MultiheadHelper.SlotNumber == slotNum && showStatusDisplay)
                    {
                        buckets.Add(ProductTally.ProductType.StatusDisplay);
                    }
                    if (serviceLevel > 1)
                    {
                        buckets.Add(ProductTally.ProductType.BTC);
                    }
                    BucketMap[key] = buckets;
                }
            }
            productDestPropCol.Dispose();
            destColl.Dispose();
            servLevelCol.Dispose();
        }


        public static bool IsCounted(string dest, int serviceLevel)
        {
            bool dontCount = false;
        
            try
            {                 
                object o = DestinationMgr.Mgr.GetServiceLevelField(serviceLevel, dest, "DontCountPrints");
                if (null != o && !Convert.IsDBNull(o))
                {
                    dontCount = (bool)o;
                }
            }
            catch (Exception e)
            {
                Log.LogWarn("Exception reading DontCountPrints for {0},{1} -- {2}",serviceLevel,dest,e.ToString() );
            }
            return !dontCount;
        }

      
        public bool InBucket(ProductType desiredType, string dest, int serviceLevel)
		{
			bool result = false;
			if( BucketMap != null )
			{
				string key;
				ArrayList bucket;
                                                
                key = dest + "," + serviceLevel;
                if (BucketMap.ContainsKey(key))
                {
                     bucket = BucketMap[key] as ArrayList;
					 result = (bucket != null) && (bucket.Contains(desiredType));
				}
			}
			return result;
		}

		#endregion
		
	}

	public class PrintScannerHelper
	{
		/// <summary>
		/// The path where scanner information is stored in the DLxConfig7.xml file.
		/// </summary>
		public const string PrintScannerSettingsPath = @"PrintScannerCaptureDevicePrivate\";
		public const string PrintScannerUnknownKey = "UNKNOWN_SCANNER";

		private const string PrintScannerIDKey = "PictureMakerID";		
		private const string EppImagingTag = "EPPImagingTag";
		private const string ICCProfile0Name = "InputICCProfile0";
		private const string ICCProfile1Name = "OutputICCProfile0";
		private const string ScannerPlatenWidth = "ScannerPlatenWidth";
		private const string ScannerPlatenHeight = "ScannerPlatenHeight";
		private const string ConfigFileName = "ScannerConfigFile";
		private const string TempFileNamePath = "TempFileNamePath";

        public enum ScannerErrorCode
        {
            ScannerErrorNone,
            ScannerErrorLocked,
            ScannerErrorService,
            ScannerErrorDevice,
            ScannerErrorInUse,
            ScannerLockLost, // the scanner's lock was lost while it scanned (the print scan screen then asks to start over)
            Failed_Lock = ScannerErrorLocked, // the calibration screen's spelling (185 FormCalibrationCalibratingController)
            // the scanner-not-available screen's spellings (011 ControllerScannerNotAvailable)
            NONE = ScannerErrorNone, LOCKED = ScannerErrorLocked, NOSERVICE = ScannerErrorService, NODEVICECLIENT = ScannerErrorDevice
        }

        private const string _SCAN_TO_FILE_DIRECTORY = "{customer-assets-root}";

		#region Constructor

		public PrintScannerHelper()
		{
		}

		#endregion
		#region Public Methods
		////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// This function will return the first print scanner it 
		/// finds in the <see cref="DeviceMgr"/>.
		/// </summary>
		/// <returns>device handle</returns>
		/// <remarks>
		/// This function returns null if no print scanner is found.
		/// </remarks>
		////////////////////////////////////////////////////////////////////////
		public Velneto.RetailPlatform.Device.IDevice GetFirstHealthyPrintScanner()
		{
			Velneto.RetailPlatform.Device.IDevice printScannerDevice = null;
			try
			{
				Velneto.RetailPlatform.Device.IDevice [] deviceArray = 
					Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevices(typeof(Velneto.RetailPlatform.PrintScanner.IScannerClient));
				if (deviceArray.Length > 0)
				{
					printScannerDevice = deviceArray[0];
				}
			}
			catch (Exception)
			{
				// no print scanner available
			}
			
			return printScannerDevice;
		}
		////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Returns the names of the print scanners in the configuration.
		/// </summary>
		////////////////////////////////////////////////////////////////////////
		public string[] GetPrintScanners()
		{
			string[] printScannerArray = 
				Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames(PrintScannerSettingsPath);
			return printScannerArray;
		}

        public string GetPrintScannerPictureMakerID(string PrintScannerTypeName)
		{
			string printScannerPictureMakerIDValue = 
				Velneto.RetailPlatform.Config.Cfg.GetString(PrintScannerTypeName, 
				PrintScannerIDKey); 

			return printScannerPictureMakerIDValue;
			
		}

		public bool readConfigData(string keypath,
			out string mEppImagingTag,
			out string mICCProfile0Name,
			out string mICCProfile1Name,
			out float mScannerPlatenWidth,
			out float mScannerPlatenHeight,
			out string mConfigFileName,
			out string mTempFileNamePath,
			out int[] mScannerDPIList)
		{
			mEppImagingTag 
				= Cfg.GetString(keypath, EppImagingTag);
			mICCProfile0Name 
				= PathAccessor.Qualify(Cfg.GetString(keypath, 
				ICCProfile0Name));
			mICCProfile1Name 
				= PathAccessor.Qualify(Cfg.GetString(keypath, 
				ICCProfile1Name));
			mScannerPlatenWidth 
				= Cfg.GetFloat(keypath, 
				ScannerPlatenWidth);
			mScannerPlatenHeight 
				= Cfg.GetFloat(keypath, 
				ScannerPlatenHeight);
			mConfigFileName 
				= PathAccessor.Qualify(Cfg.GetString(keypath, 
				ConfigFileName));
			mTempFileNamePath 
				= PathAccessor.Qualify(Cfg.GetString(keypath, 
				TempFileNamePath));
			keypath += @"\Resolutions";
			string[] dpiNames = Cfg.GetValueNames(keypath);
			if (dpiNames.Length > 0)
			{
				int dpiNameCount = dpiNames.Length;
				mScannerDPIList = new int[dpiNameCount];
				for( int i=0; i<dpiNameCount; i++)
				{
					mScannerDPIList[i]=Cfg.GetInt(keypath, dpiNames[i]);
				}
			}
			else
			{
				mScannerDPIList = null;
			}
			return true;
		}

		#endregion
		#region protected properties
		private LoggingHelper _logger;
		protected LoggingHelper Logger
		{
			get
			{
				if (_logger == null) _logger = new LoggingHelper("PrintScannerHelper");
				return _logger;
			}
		}
		#endregion
	} // end class PrintScannerHelper

} // End of namespace 
