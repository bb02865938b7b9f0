/*
 * Holds the kiosk's app-level objects that sit on the session's shared business objects
 * ("image-collection", "product-collection-collection", "product-edits-collection",
 * "shopping-cart"). ImageCollection is a typed list of ImageEdits. ProductCollection keeps one
 * ProductInstance per image, in image order, and inserts copies next to their image.
 * PrintProductInstance passes each quantity change to its owner's running total and moves a
 * ProductInfo into or out of the shopping cart. The other classes check whether an enabler's
 * poster printer is reachable over Ethernet, expose picture-CD settings, and attach the session
 * cart to the pricing helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Media;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.PM.KioskPing;
using EPXCONFIGLib;
using Velneto.RetailPlatform.ConfigConnectPrinterDevice;

using Device = Velneto.RetailPlatform.Device;
using BusinessObjects = Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// Typed wrapper over CollectionBase.List. Each add, insert or set goes through OnValidate
	/// first, so only ImageEdits values or null are ever stored.
	/// </summary>
	public class ImageCollection : CollectionBase
	{
		#region Public Properties, Methods & Indexers
		/// <summary>
		/// The cast cannot fail for stored items because OnValidate admits only ImageEdits or null.
		/// An index outside the list throws from the underlying List.
		/// </summary>
		public ImageEdits this[int index]
		{
			get
			{
				return ((ImageEdits)List[index]);
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Returns the position at which the item was appended.
		/// </summary>
		public int Add(ImageEdits value)
		{
			return List.Add(value);
		}

		public int IndexOf(ImageEdits value)
		{
			return List.IndexOf(value);
		}

		public void Insert(int index, ImageEdits value)
		{
			List.Insert(index, value);
		}

		public void Remove(ImageEdits value)
		{
			List.Remove(value);
		}

		public bool Contains(ImageEdits value)
		{
			return List.Contains(value);
		}
		#endregion


		#region Protected Overrides
		/// <summary>
		/// These hooks are empty, so inserts, removals and replacements have no side effects beyond
		/// validation.
		/// </summary>
		protected override void OnInsert(int index, Object value)
		{
		}

		protected override void OnRemove(int index, Object value)
		{
		}

		protected override void OnSet(int index, Object oldValue, Object newValue)
		{

		}

		/// <summary>
		/// Null passes. The exact-type comparison also rejects any subclass of ImageEdits, not only
		/// unrelated types.
		/// </summary>
		protected override void OnValidate(Object value)
		{
			if (value != null)
				if (value.GetType() != typeof(Velneto.RetailPlatform.Imaging.ImageObjects.ImageEdits))
					throw new ArgumentException("value must be of type Velneto.PM.Imaging.ImagingObjects.ImageEdits.", "value");
		}
		#endregion
	}


	#region ValidatePosterLPAny
	// Class that is loaded via reflection and determines if a particular 
	// KioskEnabler exists on the system.
	class ValidatePosterLPAny : INetWorkHCCommunication, INetWorkHCCommunication2
	{
		/// <summary>
		/// Single-element array, because DeviceAvailable takes an array. ping and TestConnection
		/// overwrite element 0 with DeviceName on every call, so the initial value is never what
		/// gets tested.
		/// </summary>
		string[] _printer = new string[] { "EPSON7880PRINTER" };
		DeviceHelper _helper = null;
		IConnectConfigHelper _cfgHelper = null;
		private string _deviceName;

		/// <summary>
		/// Created on first read of Logger and then shared by every instance of this class.
		/// </summary>
		private static Velneto.RetailPlatform.Logging.LoggingHelper _logger = null;

		// global singleton logger
		internal static Velneto.RetailPlatform.Logging.LoggingHelper Logger
		{
			get
			{
				if (_logger == null)
				{
					_logger = new Velneto.RetailPlatform.Logging.LoggingHelper("ValidatePosterLPAny");
				}
				return _logger;
			}
		}

		#region Constructor

		public ValidatePosterLPAny()
		{
			_helper = new DeviceHelper();
			_cfgHelper = ConnectConfigHelper.Helper;
		}

		#endregion

		#region Member Functions(INetWorkHCCommunication)

		public string EnablerName { get; set; }

		/// <summary>
		/// The device name is looked up from EnablerName under "Devices" and cached once it is
		/// non-empty. If EnablerName is unset, null is returned and nothing is cached. An empty
		/// lookup logs a warning and returns null, and the lookup is retried on the next read.
		/// </summary>
		private string DeviceName
		{
			get
			{
				if (string.IsNullOrEmpty(_deviceName))
				{
					if (string.IsNullOrEmpty(EnablerName)) return null;


					_deviceName = EnablerManager.GetXByEnabler(EnablerName, "Devices");

					if (string.IsNullOrEmpty(_deviceName))
					{
						GlobalEventLogger.GlobalLogger.LogEvent(this.GetType().Name, EventSeverity.Warning, 0, string.Format("DeviceName - enabler {0} has a null or empty device name. All tests will fail.", EnablerName));
						return null;
					}
				}

				return _deviceName;
			}
		}

		/// <summary>
		/// The argument is ignored. The result is true only if the device name resolves, the
		/// current connection is "ETHERNET", a last known IP exists, and the ping reports ESuccess.
		/// Any other connection type yields false without pinging.
		/// </summary>
		public bool ping(string value)
		{
			var IPconnective = false;

			_printer[0] = DeviceName;

			if (_printer[0] == null)
				return false;

			// if current connection is Ethernet, we ping the printer's ip.
			if ("ETHERNET" == _cfgHelper.GetCurrentConnection(_printer[0]))
			{
				string printerIP = _cfgHelper.GetLastKnownIP(_printer[0]);
				if (printerIP != null)
				{
					KioskPing.KioskPing kp = new KioskPing.KioskPing();
					KioskPing.PingResponse pr = kp.PingHost(printerIP);
					IPconnective = (pr.PingResult == KioskPing.PingResponseType.ESuccess);
				}

			}
			return IPconnective;
		}

		/// <summary>
		/// The argument is ignored. The result is true when DeviceAvailable returns at least one
		/// entry for the device name, and false when the name does not resolve.
		/// </summary>
		public bool TestConnection(string value)
		{
			bool IPconnective = false;

			_printer[0] = DeviceName;

			if (_printer[0] != null)
			{
				var available = _helper.DeviceAvailable(_printer);
				IPconnective = (available.Length > 0);
			}

			return IPconnective;
		}

		/// <summary>
		/// Asks the DeviceManager singleton whether it currently has this enabler's device.
		/// </summary>
		private Boolean DeviceEnabled()
		{
			Velneto.RetailPlatform.DeviceManager.DeviceManager mdc = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance;
			return mdc.HaveDevice(DeviceName);
		}


		/// <summary>
		/// Shows the entry only if three things hold: the last configured "EpsonPoster" device is
		/// this enabler's device, that device is on an Ethernet connection, and the device manager
		/// has it. If both names are null, the equality passes but the DeviceName null check then
		/// makes the result false.
		/// </summary>
		public bool ShouldShowOnNHC()
		{
			Boolean ShowOnNHC = false;

			//	Added for BYOD, Enabler Lists would compare aganist actual device being used at the KIOSK
			// Defects: ECR 1335,ECR 2416
			if (_cfgHelper.GetLastConfiguredDevice("EpsonPoster") == DeviceName && DeviceName != null)
			{
				// if current connection is Ethernet, we ping the printer's ip.
				if ("ETHERNET" == _cfgHelper.GetCurrentConnection(DeviceName) &&
					DeviceEnabled())
				{
					ShowOnNHC = true;
				}
			}

			return ShowOnNHC;
		}

		#endregion

	}
	#endregion



	#region SetupPictureCD
	/// <summary>
	/// Each settings property reads and writes one key/value pair through Cfg. Missing values read
	/// as "" or 0. The Least/Most properties store the allowed bounds under a private section, but
	/// nothing here checks MaxPictures or MaxCDs against them.
	/// </summary>
	public class SetupPictureCD : ICDSetupHelper
	{
		private const string MakeIndexPrintKey = @"PictureCDSettings\IndexPrint\";
		private const string MakeIndexPrintVal = "MakeIndexPrint";

		private const string MaxPicturesKey = @"PictureCDSettings\Pictures";
		private const string MaxPicturesVal = "MaxPictures";
		private const string MaxCDsKey = @"PictureCDSettings\CDs";
		private const string MaxCDsVal = "MaxCDs";

		private const string Range_MaxPicturesKey = @"PictureCDSettingsPrivate\Pictures";
		private const string MostMaxPicturesVal = "MostPictures";
		private const string LeastMaxPicturesVal = "LeastPictures";
		private const string Range_MaxCDsKey = @"PictureCDSettingsPrivate\CDs";
		private const string MostMaxCDsVal = "MostCDs";
		private const string LeastMaxCDsVal = "LeastCDs";

		private const string KPCDDestination = "LocalCD";
		private const string ShowProgressFormFieldName = "showprogressform";

		/// <summary>
		/// Used both as the service level passed to DestinationMgr and as the index into the
		/// routing table array in FulfilledHere.
		/// </summary>
		private const int StandardServiceLevel = 1;

		public SetupPictureCD()
		{
		}

		public string MakeIndexPrint
		{
			get { return Cfg.GetString(MakeIndexPrintKey, MakeIndexPrintVal, ""); }
			set { Cfg.SetString(MakeIndexPrintKey, MakeIndexPrintVal, value); }
		}

		public int MaxPictures
		{
			get { return Cfg.GetInt(MaxPicturesKey, MaxPicturesVal, 0); }
			set { Cfg.SetInt(MaxPicturesKey, MaxPicturesVal, value); }
		}

		public int MaxCDs
		{
			get { return Cfg.GetInt(MaxCDsKey, MaxCDsVal, 0); }
			set { Cfg.SetInt(MaxCDsKey, MaxCDsVal, value); }
		}

		public int Most_MaxPictures
		{
			get { return Cfg.GetInt(Range_MaxPicturesKey, MostMaxPicturesVal, 0); }
			set { Cfg.SetInt(Range_MaxPicturesKey, MostMaxPicturesVal, value); }
		}

		public int Least_MaxPictures
		{
			get { return Cfg.GetInt(Range_MaxPicturesKey, LeastMaxPicturesVal, 0); }
			set { Cfg.SetInt(Range_MaxPicturesKey, LeastMaxPicturesVal, value); }
		}

		public int Most_MaxCDs
		{
			get { return Cfg.GetInt(Range_MaxCDsKey, MostMaxCDsVal, 0); }
			set { Cfg.SetInt(Range_MaxCDsKey, MostMaxCDsVal, value); }
		}

		public int Least_MaxCDs
		{
			get { return Cfg.GetInt(Range_MaxCDsKey, LeastMaxCDsVal, 0); }
			set { Cfg.SetInt(Range_MaxCDsKey, LeastMaxCDsVal, value); }
		}

		/// <summary>
		/// Reads the "showprogressform" field of service level 1 for the LocalCD destination. If
		/// the field is absent it defaults to true; if it holds a non-bool value the cast throws.
		/// The setter sends a one-field update for that same service level.
		/// </summary>
		public bool ShowProgressForm
		{
			get
			{
				bool show = true;	// default is to show the form if not spec'ed
				object @field = DestinationMgr.Mgr.GetServiceLevelField(StandardServiceLevel, KPCDDestination, ShowProgressFormFieldName);
				if (@field != null)
					show = (bool)@field;
				return show;
			}
			set
			{
				Hashtable fieldsToUpdate = new Hashtable();
				fieldsToUpdate[ShowProgressFormFieldName] = value;
				DestinationMgr.Mgr.UpdateServiceLevel(new int[] { StandardServiceLevel }, KPCDDestination, fieldsToUpdate);
			}
		}

		/// <summary>
		/// Takes routing table entry 1, reads the slot assigned to LocalCD, and compares it with
		/// this unit's slot number. Unboxing a missing LocalCD entry throws instead of returning
		/// false.
		/// </summary>
		public bool FulfilledHere
		{
			get
			{
				bool here = false;
				MultiHeadSettingHelper hh = MultiHeadSettingHelper.Instance;
				Hashtable[] destinationInfo = hh.GetCurrentRoutingTable();
				Hashtable standardInfo = destinationInfo[StandardServiceLevel];
				int thisSlot = (int)standardInfo[KPCDDestination];
				if (hh.getSlotNumberValue() == thisSlot)
					here = true;
				return here;
			}
		}

		/// <summary>
		/// Starts as true and becomes false when a CD autoloader is enabled. With a DVD autoloader,
		/// the result is true only when the loaded media type is not "CD". With neither autoloader,
		/// it stays true.
		/// </summary>
		public bool FulfilledOnInternalWriter
		{
			get
			{
				bool here = true;
				if (EnablerManager.IsDeviceEnabled("CDAutoloader"))
					here = false;
				else if (EnablerManager.IsDeviceEnabled("DVDAutoloader"))
				{
					// we never know what kind of media is in an autoloader, but if it's anything other CD then it won't work
					DVDDispenserHelper helper = new DVDDispenserHelper();
					here = (helper.MediaType != "CD");
				}
				return here;
			}
		}
	}
	#endregion

	/// <summary>
	/// Instances are kept in image order, and copies of an image always sit directly after that
	/// image's last instance. Find, Copy and InsertAt all depend on that grouping. Subclasses
	/// supply instance creation, copy rules and quantity limits.
	/// </summary>
	public abstract class ProductCollection
	{
		#region Constructors
		/// <summary>
		/// Creates one instance per image with sequence number 1 and leaves 25 spare slots.
		/// NewInstance is called from this base constructor, before the derived constructor body
		/// runs. A null image collection throws before the try. Any exception inside the try is
		/// discarded, with mCount already equal to the image count.
		/// </summary>
		protected ProductCollection(ISession session, string productID, TypeOfProduct productType)
		{
			ImageCollection images = (ImageCollection)session.GetBusinessObject("image-collection");

			// remember parameters that need to be remembered
			mSession = session;
			mProductID = productID;
			mProductType = productType;
			mCount = images.Count;

			// allocate room in the instances array for our kids and for some kids we don't know about yet
			mInstances = new ProductInstance[mCount + 25];

			// load our kids
			try
			{
				ProductCollectionCollection productCollCollection = (ProductCollectionCollection)session.GetBusinessObject("product-collection-collection");

				for (int i = 0; i < mCount; ++i)
				{
					mInstances[i] = NewInstance(mSession, i, 1);

					// tell this particular business object not to display images marked as full-frame-slash
					if (productCollCollection.ImageMarkedBad(i))
						mInstances[i].ImageIsBad = true;
				}
			}
			catch (Exception)
			{
			}
		}
		#endregion

		#region Postical functions
		public TypeOfProduct ProductType
		{
			get { return mProductType; }
		}

		public string ProductID
		{
			get { return mProductID; }
		}

		public int Count
		{
			get { return mCount; }
		}

		/// <summary>
		/// An out-of-range index is logged and returns null instead of throwing, so callers such as
		/// Copy must check for null.
		/// </summary>
		public ProductInstance this[int index]
		{
			get
			{
				if (index >= 0 && index < mCount)
					return mInstances[index];

				MyLog.LogEvent(EventSeverity.Error, "ProductCollection indexer passed index {0} when the collection has only {1} elements", index, this.Count);
				return null;
			}
		}
		#endregion

		#region Public Data

		public abstract bool CanCopy
		{
			get;
		}

		public abstract int MaxIndividualQuantity
		{
			get;
		}

		public abstract int TotalQuantity
		{
			get;
		}
		#endregion

		#region Public functions
		/// <summary>
		/// Example: the instances are images [0,1,1,2]. Copy(1) finds image 1 at positions 1..2,
		/// inserts a new image-1 instance with sequence 3 at position 3, and returns 3. Setting
		/// Quantity to 1 after insertion runs the subclass's OnChangeQuantity. The method returns
		/// -1 when copying is disallowed, the index is invalid, or the image is bad.
		/// </summary>
		public virtual int Copy(int origIndex)
		{
			if (CanCopy)
			{
				ProductInstance orig = this[origIndex];
				if (orig != null)
				{
					if (orig.ImageIsBad)
					{
						MyLog.LogEvent(EventSeverity.Error, "ProductCollection.Copy called for ProductInstance whose image is marked as bad");
						return -1;
					}

					int minIndex = -1, maxIndex = -1;
					Find(orig.ImageIndex, out minIndex, out maxIndex);

					ProductInstance maxCopy = this[maxIndex];
					ProductInstance copy = NewInstance(mSession, maxCopy.ImageIndex, maxCopy.SeqNumber + 1);
					InsertAt(copy, maxIndex + 1);
					copy.Quantity = 1;

					return maxIndex + 1;
				}
			}
			else
			{
				MyLog.LogEvent(EventSeverity.Error, "ProductCollection.Copy called against ProductCollection that does not allow copying (productID = {0})", ProductID);
			}

			return -1;
		}

		/// <summary>
		/// Clamps to the range 0..MaxIndividualQuantity; for example, 50 with a limit of 20 becomes
		/// 20. Instances with bad images reject nonzero values in the Quantity setter, so they stay
		/// at 0.
		/// </summary>
		public virtual void SetAllQuantities(int quantity)
		{
			if (quantity < 0)
				quantity = 0;
			if (quantity > MaxIndividualQuantity)
				quantity = MaxIndividualQuantity;

			for (int i = 0; i < mCount; ++i)
				mInstances[i].Quantity = quantity;
		}

		/// <summary>
		/// Image k's first instance can never sit before position k, because images 0..k-1 occupy
		/// at least k slots. That is why the search starts at imageIndex. Example with [0,1,1,2]:
		/// Find(2) scans from 2 and stops at 3. The second loop ends at mCount=4, and the decrement
		/// gives min=max=3. Both outputs are -1 when the image is not found.
		/// </summary>
		public void Find(int imageIndex, out int minIndex, out int maxIndex)
		{
			minIndex = maxIndex = -1;

			if (imageIndex < 0 || imageIndex >= mCount)
				return;

			for (minIndex = imageIndex; minIndex < mCount; ++minIndex)
				if (mInstances[minIndex].ImageIndex == imageIndex)
					break;
			if (minIndex == mCount)
			{
				minIndex = -1;
				return;
			}

			for (maxIndex = minIndex + 1; maxIndex < mCount; ++maxIndex)
				if (mInstances[maxIndex].ImageIndex != imageIndex)
					break;
			--maxIndex;
		}

		public abstract void PrepForOrderSubmission();
		#endregion

		#region Protected functions
		protected abstract ProductInstance NewInstance(ISession session, int imageIndex, int sequenceNumber);

		/// <summary>
		/// index must be between 0 and mCount. When the array is full, the new array has mCount+26
		/// slots: one for the new item and 25 spare. Items are copied around the gap, so with
		/// mCount 4 and index 2 the result is [a,b,new,c,d]. Otherwise items shift right from the
		/// end down to index.
		/// </summary>
		protected void InsertAt(ProductInstance newInstance, int index)
		{
			int i;
			if (mInstances.Length <= mCount)
			{
				ProductInstance[] newList = new ProductInstance[mCount + 26];
				for (i = 0; i < index; ++i)
					newList[i] = mInstances[i];
				newList[i] = newInstance;
				++i;
				for (; i <= mCount; ++i)
					newList[i] = mInstances[i - 1];

				mInstances = newList;
			}
			else
			{
				for (i = mCount; i > index; --i)
					mInstances[i] = mInstances[i - 1];

				mInstances[index] = newInstance;
			}

			++mCount;
		}

		/// <summary>
		/// Lets a subclass's PrepForOrderSubmission prepare every instance in collection order.
		/// </summary>
		protected void PrepInstancesForOrderSubmissionCalls()
		{
			for (int i = 0; i < mCount; ++i)
				mInstances[i].PrepForOrderSubmission();
		}
		#endregion

		#region Private data
		private Velneto.PM.Common.Session.ISession mSession;
		private string mProductID;
		private TypeOfProduct mProductType;
		private int mCount;
		private ProductInstance[] mInstances;
		#endregion

		#region Private functions

		/// <summary>
		/// Uses the shared log on the session's product-collection-collection when there is one.
		/// Otherwise a new LoggingHelper is created on each read.
		/// </summary>
		protected Velneto.RetailPlatform.Logging.LoggingHelper MyLog
		{
			get
			{
				object pc = mSession.GetBusinessObject("product-collection-collection");

				if (pc != null && ((ProductCollectionCollection)pc).ProdCollectionsLog != null)
					return ((ProductCollectionCollection)pc).ProdCollectionsLog;
				else
					return new LoggingHelper("LCKProdCollections");
			}
		}
		#endregion
	}


	#region ProductInstance
	/// <summary>
	/// Quantity changes are reported through OnChangeQuantity before the field is updated, so
	/// during the callback Quantity still returns the old value. The product-edits index stays -1
	/// until edits are first needed.
	/// </summary>
	public abstract class ProductInstance
	{
		public abstract void PrepForOrderSubmission();

		/// <summary>
		/// A null session is only logged. MyLog copes with null, but members that read the session
		/// will not.
		/// </summary>
		protected ProductInstance(Velneto.PM.Common.Session.ISession session, int imageIndex, int sequenceNumber)
		{
			if (session == null)
				MyLog.LogEvent(EventSeverity.Error, "NULL ISession passed to ProductInstance constructor");

			mSession = session;
			mQuantity = 0;
			mImageIndex = imageIndex;
			mSequenceNumber = sequenceNumber;
			mProductEditsIndex = -1;
			mImageIsBad = false;
			mProductDestinationTag = "";
		}

		#region Positional properties
		/// <summary>
		/// Returns "" in three cases: the source collection is missing, there is no source at this
		/// image index, or its file name is null. The first two are logged.
		/// </summary>
		public virtual string Filename
		{
			get
			{
				// get images from session and check for valid state
				ImgSrcCollection sources = (ImgSrcCollection)mSession.GetBusinessObject("image-source-collection");
				if (sources == null)
				{
					MyLog.LogEvent(EventSeverity.Error, "Error getting \"image-source-collection\" from session");
					return "";
				}

				// get the image source
				IImageSource src = sources[mImageIndex];
				if (src == null)
				{
					MyLog.LogEvent(EventSeverity.Error, "Error getting image source {0} from sourceCollection with {1} elements", mImageIndex, sources.Count);
					return "";
				}

				string str = src.OriginalFileName;
				if (str == null)
					str = "";

				return str;
			}
		}
		#endregion

		#region indexer properties
		public virtual int Quantity
		{
			get { return mQuantity; }
			// A bad image accepts only 0. Setting the current value again does nothing, so
			// OnChangeQuantity fires only on real changes.
			set
			{
				if (mImageIsBad && value != 0)
				{
					MyLog.LogEvent(EventSeverity.Error, "Attempt to set ProductInstance.Quantity to {0} when image is marked bad", value);
					return;
				}

				if (mQuantity != value)
				{
					OnChangeQuantity(mQuantity, value);
					mQuantity = value;
				}
			}
		}
		public virtual int ImageIndex { get { return mImageIndex; } }
		public virtual int SeqNumber { get { return mSequenceNumber; } }
		public virtual bool HasProductEdits { get { return mProductEditsIndex >= 0; } }
		/// <summary>
		/// On first access, GetProductEditsObject creates the edits entry and sets
		/// mProductEditsIndex as a side effect. The subclass's default crop is then applied as the
		/// region of interest. Later accesses return the cached index without re-cropping.
		/// </summary>
		public virtual int ProductEditsIndex
		{
			get
			{
				if (mProductEditsIndex < 0)
				{
					double x, y, w, h;
					DefaultCrop(out x, out y, out w, out h);
					ProductEdits edits = GetProductEditsObject();
					edits.BeginEdit(EditNames.CropName, false);
					edits.RegionOfInterest = new Roi(x, y, w, h);
					edits.EndEdit(true);
				}

				return mProductEditsIndex;
			}
		}
		#endregion

		public Velneto.PM.Common.Session.ISession Session
		{
			get { return mSession; }
		}

		/// <summary>
		/// The flag is set before Quantity is zeroed, so the setter accepts the 0 and
		/// OnChangeQuantity still runs, for example removing a print from the cart. Clearing the
		/// flag leaves the quantity at 0.
		/// </summary>
		public virtual bool ImageIsBad
		{
			get { return mImageIsBad; }
			set
			{
				if (mImageIsBad == value)
					return;
				mImageIsBad = value;
				if (mImageIsBad)
					Quantity = 0;
			}
		}

		public virtual string ProductDestinationTag
		{
			get { return mProductDestinationTag; }
			set { mProductDestinationTag = value; }
		}

		#region Protected Methods
		protected abstract void OnChangeQuantity(int oldQty, int newQty);
		protected abstract void DefaultCrop(out double x, out double y, out double w, out double h);
		#endregion

		#region Protected helper functions
		/// <summary>
		/// Adds a new ProductEdits built from this image's ImageEdits to the session collection and
		/// remembers its position as Count-1. Later calls return that position without adding
		/// anything. If either session collection is missing, -1 is returned and the error is
		/// logged.
		/// </summary>
		protected int GetProductEditsIndex()
		{
			if (mProductEditsIndex < 0)
			{
				// get image and product edits collections from session

				ImageCollection images = (ImageCollection)mSession.GetBusinessObject("image-collection");
				if (images == null)
				{
					MyLog.LogEvent(EventSeverity.Error, "Error getting \"image-collection\" from session");
					return mProductEditsIndex;
				}

				ProductEditsCollection editsSet = (ProductEditsCollection)mSession.GetBusinessObject("product-edits-collection");
				if (editsSet == null)
				{
					MyLog.LogEvent(EventSeverity.Error, "Error getting \"product-edits-collection\" from session");
					return mProductEditsIndex;
				}

				// build and add a new ProductEdits object to the collection
				ProductEdits edits = new Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits(images[mImageIndex]);
				editsSet.Add(edits);

				// remember this groups index into the collection of all productEdits
				mProductEditsIndex = editsSet.Count - 1;
			}
			return mProductEditsIndex;
		}

		/// <summary>
		/// Returns null if the collection is missing. Otherwise it indexes the collection with
		/// GetProductEditsIndex, creating the entry on first use.
		/// </summary>
		protected Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits GetProductEditsObject()
		{
			// get product edits collection from session (use this to build first arg to the ProductEdit ctor)
			ProductEditsCollection editsSet = (ProductEditsCollection)mSession.GetBusinessObject("product-edits-collection");
			if (editsSet == null)
			{
				MyLog.LogEvent(EventSeverity.Error, "Error getting \"product-edits-collection\" from session");
				return null;
			}

			return editsSet[GetProductEditsIndex()];
		}
		#endregion

		#region Private data
		private ISession mSession;

		private int mQuantity;
		private int mImageIndex;
		private int mSequenceNumber;
		private int mProductEditsIndex;
		private bool mImageIsBad;
		private string mProductDestinationTag;
		#endregion

		#region Private functions

		protected LoggingHelper MyLog
		{
			get
			{
				object pc = mSession != null ? mSession.GetBusinessObject("product-collection-collection") : null;

				if (pc != null && ((ProductCollectionCollection)pc).ProdCollectionsLog != null)
					return ((ProductCollectionCollection)pc).ProdCollectionsLog;
				else
					return new LoggingHelper("LCKProdCollections");
			}
		}
		#endregion
	}
	#endregion


	#region PrintProductInstance
	/// <summary>
	/// Owns one ProductInfo, which enters the shopping cart when the quantity leaves 0 and leaves
	/// it when the quantity returns to 0. Every quantity change also updates the owning
	/// PrintProductCollection's total by the difference.
	/// </summary>
	public class PrintProductInstance : ProductInstance
	{
		public PrintProductInstance(string productID, ISession session, int imageIndex, int sequenceNumber, PrintProductCollection owner)
			: base(session, imageIndex, sequenceNumber)
		{
			mProductID = productID;
			mProdInfo = null;
			mOwner = owner;
		}

		#region Overrides

		/// <summary>
		/// Reading ProductEditsIndex forces the edits and default crop to exist before the image is
		/// attached. mProdInfo exists here because any nonzero quantity has already passed through
		/// OnChangeQuantity.
		/// </summary>
		public override void PrepForOrderSubmission()
		{
			// if we have a 0 quantity, we are not to be added to the collection...
			if (Quantity == 0)
				return;

			// initialize our productEdits, if necessary
			int productEditsIndex = this.ProductEditsIndex;

			// add our edited image to the product info
			mProdInfo.AddImage((IImageDataSupplier)GetProductEditsObject());
		}

		/// <summary>
		/// Example: 0→3 adds 3 to the owner's total, creates or reuses the ProductInfo with 3
		/// copies, and adds it to the cart. 3→0 sets the copies to 0 and removes the product from
		/// the cart. 3→5 only updates the copy count.
		/// </summary>
		protected override void OnChangeQuantity(int oldQty, int newQty)
		{
			mOwner.UpdateTotalQty(newQty - oldQty);

			if (oldQty == 0 && newQty > 0)
			{
				if (mProdInfo == null)
				{
					mProdInfo = new Velneto.RetailPlatform.ShoppingCart.ProductInfo();
					mProdInfo.ProductTag = mProductID;
					// The destination tag is copied only when the ProductInfo is created. Later
					// changes reach it through the ProductDestinationTag override.
					mProdInfo.ProductDestinationTag = base.ProductDestinationTag;

					mProdInfo.NumberOfCopies = newQty;
				}
				else
					mProdInfo.NumberOfCopies = newQty;

				object raw = Session.GetBusinessObject("shopping-cart");
				Velneto.RetailPlatform.ShoppingCart.ShoppingCart ov = (Velneto.RetailPlatform.ShoppingCart.ShoppingCart)raw;

				ov.AddProduct(mProdInfo);
			}
			else if (oldQty > 0 && newQty == 0)
			{
				mProdInfo.NumberOfCopies = 0;

				object raw = Session.GetBusinessObject("shopping-cart");
				Velneto.RetailPlatform.ShoppingCart.ShoppingCart ov = (Velneto.RetailPlatform.ShoppingCart.ShoppingCart)raw;

				ov.RemoveProduct(mProdInfo);
			}
			else if (mProdInfo != null)
			{
				mProdInfo.NumberOfCopies = newQty;
			}
		}

		/// <summary>
		/// Rotation is converted to degrees as 90×(rotation−minRotation); for example, 3 and 1 give
		/// 180. If reading the rotation fails, 0 is used. If the calculator cannot be created or
		/// fails, the crop falls back to the full frame (0,0,1,1).
		/// </summary>
		protected override void DefaultCrop(out double x, out double y, out double w, out double h)
		{
			int rot = 0;
			try
			{
				ImageCollection ic = (ImageCollection)Session.GetBusinessObject("image-collection");
				ImageEdits imgEdits = ic[ImageIndex];
				IEditFormHelper h2 = imgEdits.BeginEdit(EditNames.ReorientName, false);
				int rotation = h2.ReadNamedIntParameter(ParameterNames.Rotation);
				int minRotation = h2.ReadNamedIntParameter(ParameterNames.MinRotation);
				imgEdits.EndEdit(true);
				rot = 90 * (rotation - minRotation);
			}
			catch (Exception ex)
			{
				MyLog.LogErr("Exception thrown and caught while checking whether crop region needs to be adjusted to compensate for image rotation.\n\n{0}", ex.ToString());
			}
			try
			{
				// Created once and then shared by all instances through the static field.
				if (sCropCalculator == null)
					sCropCalculator = new EPXCROPCALCULATORLib.EpxCropCalculatorClass();
			}
			catch (Exception ex)
			{
				MyLog.LogErr("Could not create EpxCropCalculator.\n\n{0}", ex.ToString());
				x = 0;
				y = 0;
				w = 1.0;
				h = 1.0;
				return;
			}
			try
			{
				sCropCalculator.CalculateDefaultCrop2(Filename, rot, mProductID, out x, out y, out w, out h);
			}
			catch (Exception ex)
			{
				MyLog.LogErr("CropCalculator failed for file=\"{0}\" and product=\"{1}\" message={2}", Filename, mProductID, ex.ToString());

				// if for some reason the crop calculator croaks, default to no crop - full frame
				x = 0;
				y = 0;
				w = 1.0;
				h = 1.0;
			}
		}

		/// <summary>
		/// Once a ProductInfo exists, its tag is the one reported. The setter writes both copies so
		/// they stay equal.
		/// </summary>
		public override string ProductDestinationTag
		{
			get
			{
				if (mProdInfo != null)
					return mProdInfo.ProductDestinationTag;
				return base.ProductDestinationTag;
			}
			set
			{
				base.ProductDestinationTag = value;
				if (mProdInfo != null)
					mProdInfo.ProductDestinationTag = value;
			}
		}
		#endregion

		#region Private data
		private string mProductID;
		private Velneto.RetailPlatform.ShoppingCart.ProductInfo mProdInfo;
		PrintProductCollection mOwner;
		private static EPXCROPCALCULATORLib.IEpxCropCalculator2 sCropCalculator;
		#endregion
	}
	#endregion PrintProductInstance



	#region forward declare pricing helper

	/// <summary>
	/// Init hands the session's shopping cart to the session's pricing helper. Any failure, such as
	/// a missing or wrongly typed object, is logged to the payment-processing category and not
	/// rethrown.
	/// </summary>
	public class PricingHelperInitializer : INeedInit
	{
		private Velneto.RetailPlatform.Logging.LoggingHelper m_Log;

		public PricingHelperInitializer()
		{
			m_Log = new Velneto.RetailPlatform.Logging.LoggingHelper("Pricing");
			m_Log.Category = Velneto.RetailPlatform.Logging.EventCategory.PaymentProcessing;
		}

		public void Init(Velneto.PM.Common.Session.ISession ssn)
		{
			try
			{
				object cart = ssn.GetBusinessObject("shopping-cart");
				PricingHelper ph = (PricingHelper)ssn.GetBusinessObject("pricing-helper");
				ph.ShoppingCart = (Velneto.RetailPlatform.ShoppingCart.ShoppingCart)cart;
			}
			catch (Exception ex)
			{
				m_Log.LogErr("Init exception while setting shopping cart on pricing helper: " + ex.ToString());
			}
		}

	}
	#endregion forward declare pricing helper

} // namespace Velneto.PM.AppObjects
