/*
 * Holds the border catalogue and the remote-manager setup settings. BorderCollection is a typed
 * list of BorderBase entries that can be sorted by translated name and summed by quantity. Each
 * BorderBase carries its own BorderItemCollection of BorderItem records, which are plain value
 * holders. RemoteMgrSetupSettings reads length limits once at construction. It re-reads its four
 * string values from Cfg on every getter call until a setter marks edits pending, and
 * SaveAllSettings writes the cached values back, clears that flag and then asks the settings
 * manifest manager to save the configured groups.
 */
using System;
using System.Collections;			// Abstract Type Support


using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.RBMSupport;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// BorderCollection
	/// </summary>
	public class BorderCollection : System.Collections.CollectionBase 
	{
		/// <summary>
		/// Name of CD associating with this BorderCollection
		/// </summary>
		public string BorderCollectionName; 

		/// <summary>
		/// Constructor
		/// </summary>
		public BorderCollection()
		{
			BorderCollectionName = "";
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="borderCDName"></param>
		public BorderCollection(string borderCDName)
		{
			// The name is stored as given, so a null argument leaves BorderCollectionName null
			// rather than empty, unlike the parameterless constructor.
			BorderCollectionName = borderCDName;
		}

		/// <summary>
		/// Sort the collection
		/// </summary>
		public void Sort()
		{
			// Sorting compares TranslatedName, which the Name setter fills, so entries whose Name
			// was never set have a null TranslatedName. A null on the left side of a comparison
			// throws inside the comparer.
			System.Collections.IComparer myComparer = new AscendingNameSorter();
			// ArrayList.Sort is not stable, so two borders with the same translated name may swap
			// places. The sort works on InnerList directly, which bypasses the OnSet hook.
			InnerList.Sort(myComparer);
		}

		/// <summary>
		/// Print Out
		/// </summary>
		public void PrintMe()
		{
			// Walks the items in their current list order and prints the untranslated Name of
			// each, then a blank separator line.
			IEnumerator myEnumerator = this.GetEnumerator();
			while (myEnumerator.MoveNext())
				{
					BorderBase aBorderBase = (BorderBase) myEnumerator.Current;
					Console.WriteLine("BorderBase : " + aBorderBase.Name);
				}
			Console.WriteLine(" ");
		}

		/// <summary>
		/// Indexer
		/// </summary>
		public BorderBase this[int index] 
		{
			get 
			{
				// An index outside 0 to Count - 1 throws ArgumentOutOfRangeException from
				// CollectionBase.
				return((BorderBase) List[index]);
			}
			set 
			{
				List[index] = value;
			}
		}

		#region Collection methods

		/// <summary>
		/// Add a BorderBase
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public int Add(BorderBase value)
		{
			// Returns the position of the new entry, which equals Count before the call. Because
			// OnValidate is overridden with an empty body, CollectionBase's default null check
			// does not run, so null and duplicate borders are both accepted here.
			return(List.Add(value));
		}

		/// <summary>
		/// IndexOf a BorderBase
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public int IndexOf(BorderBase value) 
		{
			// BorderBase does not override Equals, so lookup is by reference; a different object
			// with the same Name gives -1.
			return(List.IndexOf(value));
		}

		/// <summary>
		/// Insert a BorderBase
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		public void Insert(int index, BorderBase value) 
		{
			// Index may equal Count to append at the end; anything larger or negative throws
			// ArgumentOutOfRangeException.
			List.Insert(index, value);
		}

		/// <summary>
		/// Remove a BorderBase
		/// </summary>
		/// <param name="value"></param>
		public void Remove(BorderBase value) 
		{
			// Removes only the first reference-equal occurrence; CollectionBase throws
			// ArgumentException when the border is not in the list.
			List.Remove(value);
		}

		/// <summary>
		/// Contains a BorderBase
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool Contains(BorderBase value) 
		{
			return(List.Contains(value));
		}

		/// <summary>
		/// Calculate total quantity
		/// </summary>
		/// <returns></returns>
		public int TotalQuantity()
		{
			// Sums the current Quantity, not OriginalQuantity. An empty collection gives 0, and
			// borders with quantities 2 and 3 give 5.
			int myQ = 0;
			foreach (BorderBase border in this)
			{
				// A null entry, which Add allows, throws here when its Quantity is read.
				myQ += border.Quantity;
			}
			return myQ;
		}

		#endregion

		#region Event based methods

		/// <summary>
		/// Called when a new BorderBase is inserted/added into the 
		/// collection. 
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected override void OnInsert(int index, Object value) 
		{
			// No Operation
		}
		/// <summary>
		/// Called when a BorderBase is removed from the collection. 
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected override void OnRemove(int index, Object value) 
		{
			// No Operation
		}
		/// <summary>
		/// Called when a BorderBase is updated in the 
		/// collection. 
		/// </summary>
		/// <param name="index"></param>
		/// <param name="oldValue"></param>
		/// <param name="newValue"></param>
		protected override void OnSet(int index, Object oldValue, Object newValue) 
		{
			// No Operation
		}
		/// <summary>
		/// Called when a BorderBase is validated
		/// </summary>
		/// <param name="value"></param>
		protected override void OnValidate(Object value) 
		{
			// No Operation
		}
		#endregion
		/// <summary>
		/// Nested sorter
		/// </summary>
		private class AscendingNameSorter : System.Collections.IComparer 
		{
			/// <summary>
			/// Both arguments must be BorderBase instances; any other type makes the cast throw
			/// InvalidCastException.
			/// </summary>
			public int Compare(object x, object y) 
			{
				BorderBase leftObj = (BorderBase) x;
				IComparable left = leftObj.TranslatedName;
				BorderBase rightObj = (BorderBase) y;
				IComparable right = rightObj.TranslatedName;

				// String.CompareTo uses culture-sensitive ordering, so the result follows the
				// current culture's rules for the translated text.
				return left.CompareTo(right);
			}
		}
	}
	/// <summary>
	/// BorderBase
	/// </summary>
	public class BorderBase
	{
		#region Fields
		protected string mID;				//Each CMC identifier border
		/// <summary>
		/// Set to 0 by GenericBorder and 1 by LabBorder; no public member exposes it.
		/// </summary>
		protected int mType;
		protected string mThumbnailPath;
		protected string mName;
		protected string mTranslatedName;
		protected BorderItemCollection mBorders;
		protected string mDescription;		//for Creator Mini CMC(CnCText.xml)
		protected string mCategory;			//for Creator Mini CMC(CnCText.xml)
		private string mOwnerApp;			//for Creator Mini CMC(CnCBorder.xml)
		/// <summary>
		/// Working count that callers adjust, while mOriginalQuantity keeps the count it started
		/// from.
		/// </summary>
		private int mQuantity;
		private int mOriginalQuantity;		//for storing orignial copy count
		private int mSortOrder;
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public BorderBase()
		{
			// Creating the item list here lets AddItem work on a new instance; the SubBorders
			// setter can later replace it, including with null.
			mBorders = new BorderItemCollection();	//Initialize collections
		}

		public string ID 
		{
			get { return mID; }
			set { mID = value; }
		}
		
		public string Name 
		{
			get { return mName; }
			set 
			{ 
				// The raw key is kept alongside its translation, so PrintMe shows the key while
				// sorting uses the translated text.
				mName = value;
				if( value != null )
				{
					// The translation is taken once at assignment; a later language change is not
					// reflected until Name is set again.
					TranslatedName = MediaSupport.Instance.GetTextString( value );
				}
				else
				{
					// A null name clears any earlier translation without calling MediaSupport.
					this.TranslatedName = value;
				}
			
			}
		}
		
		public string TranslatedName 
		{
			get { return mTranslatedName; }
			set 
			{
				// Setting this directly overrides the value the Name setter produced, and the
				// collection sorter then uses it.
				mTranslatedName = value;
			}
		}
		
		public string Description 
		{
			get { return mDescription; }
			set 
			{ 
				mDescription = value; 
			}
		}
		
		public string Category 
		{
			get { return mCategory; }
			set { mCategory = value; }
		}
		
		public string OwnerApp 
		{
			get { return mOwnerApp; }
			set { mOwnerApp = value; }
		}
		
		public string ThumbnailPath 
		{
			get { return mThumbnailPath; }
			set { mThumbnailPath = value;}
		}

		/// <summary>
		/// Access OriginalQuantity
		/// </summary>
		public int OriginalQuantity 
		{
			get 
			{ 
				return mOriginalQuantity;
			}
			set 
			{ 
				// Assigning the original count also resets the working count. For example, setting
				// OriginalQuantity to 4 makes Quantity 4, so OriginalQuantity must be set before
				// any Quantity adjustment or the adjustment is lost.
				mOriginalQuantity = value;
				mQuantity = value;
			}
		}

		/// <summary>
		/// Access Quantity
		/// </summary>
		public int Quantity 
		{
			get { return mQuantity; }
			// Changes here never touch OriginalQuantity, so the two values diverge after edits.
			set { mQuantity = value; }
		}

		/// <summary>
		/// Access SortOrder
		/// </summary>
		public int SortOrder 
		{
			get { return mSortOrder; }
			set { mSortOrder = value; }
		}

		/// <summary>
		/// access all collections
		/// </summary>
		public BorderItemCollection SubBorders 
		{
			get { return mBorders;}
			// Replacing the list swaps the reference; a null here makes the next AddItem throw
			// NullReferenceException.
			set {mBorders = value;}
		}
		
		#region -- public methods --

		public void AddItem(BorderItem item)
		{
			// Delegates to the current SubBorders list, which rejects a null item.
			mBorders.Add(item);
		}
		#endregion
	}

	/// <summary>
	/// GenericBorder
	/// </summary>
	public class GenericBorder : BorderBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public GenericBorder() : base()
		{
			// Marks the border as type 0; the base constructor has already created the empty item
			// list.
			mType = 0;
		}
	}

	/// <summary>
	/// LabBorder
	/// </summary>
	public class LabBorder : BorderBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public LabBorder() : base()		
		{
			// Marks the border as type 1, the only difference from GenericBorder.
			mType = 1;
		}
	}


	/// <summary>
	/// Typed list of BorderItem records. Unlike BorderCollection, it keeps CollectionBase's default
	/// OnValidate, so adding, inserting or setting a null item throws ArgumentNullException.
	/// </summary>
	public class BorderItemCollection : System.Collections.CollectionBase 
	{

		#region -- Collection Methods --
		public BorderItemCollection()
		{
		}

		public BorderItem this[int index] 
		{
			get 
			{
				return((BorderItem) List[index]);
			}
			set 
			{
				List[index] = value;
			}
		}

		public int Add(BorderItem value)
		{
			// Returns the index of the appended item, which is Count before the call; duplicates
			// are allowed.
			return(List.Add(value));
		}

		public int IndexOf(BorderItem value) 
		{
			// Matches by reference, since BorderItem does not override Equals; -1 when absent.
			return(List.IndexOf(value));
		}

		public void Insert(int index, BorderItem value) 
		{
			List.Insert(index, value);
		}

		public void Remove(BorderItem value) 
		{
			// Throws ArgumentException when the item is not present.
			List.Remove(value);
		}

		public bool Contains(BorderItem value) 
		{
			return(List.Contains(value));
		}

		#endregion
	}
    /// <summary>
    /// Value holder for one border item. Most attributes are kept as strings, including ones that
    /// look numeric or boolean such as SortOrder, HoleCount, Enabled and the aspect ratios, so any
    /// parsing is left to the code that reads them.
    /// </summary>
    public class BorderItem
    {
        private string m_CreativeID;
        private string m_SortOrder;
        private string m_Language;
        private string m_OwnerApp;
        private string m_InstgalbeViapp;
        private string m_MinimumAspectRatio;
        private string m_MaximumAspectRatio;
        private string m_Enabled;
        private string m_CreativeType;
        private string m_CreativeName;
        private string m_CategoryName;
        private string m_LinktoCreativeFolder;
        private string m_SpecFileName;
        private string m_ProductFamily;
        private string m_Flags;
        private string m_Message;

        /// <summary>
        /// The four size values start at 0.0, so an item with none of them set reports zero
        /// dimensions rather than null.
        /// </summary>
        private double m_MainHoleWidth = 0.0;
        private double m_MainHoleHeight = 0.0;
        private double m_PageWidth = 0.0;
        private double m_PageHeight = 0.0;
        private string m_GroupID;
        private string m_HoleCount;
		/// <summary>
		/// Stored as an int, not a bool; any non-boolean meaning of its values is decided by the
		/// code that sets it.
		/// </summary>
		private int    m_isVirtual ;
		private string m_priceableItemID;
		private string m_destination;
		private string m_royalityId;

        /// <summary>
        /// Both tables are created empty for every item and exposed as public fields; nothing in
        /// this class fills or reads them.
        /// </summary>
        public Hashtable LangMessage = new Hashtable();
        public Hashtable LangMessageMM = new Hashtable();
		
		public int isVirtual
		{
			set
			{
				m_isVirtual = value;
			
			}

			get
			{
				return m_isVirtual;
			}
		}


        public string CreativeID
        {
            set
            {
                m_CreativeID = value;
            }
            get
            {
                return m_CreativeID;
            }
        }

        public string SortOrder
        {
            set
            {
                m_SortOrder = value;
            }
            get
            {
                return m_SortOrder;
            }
        }

        public string Language
        {
            set
            {
                m_Language = value;
            }
            get
            {
                return m_Language;
            }
        }

        public string OwnerApp
        {
            set
            {
                m_OwnerApp = value;
            }
            get
            {
                return m_OwnerApp;
            }
        }

        public string InstgalbeViapp
        {
            set
            {
                m_InstgalbeViapp = value;
            }
            get
            {
                return m_InstgalbeViapp;
            }
        }

        public string MinimumAspectRatio
        {
            set
            {
                m_MinimumAspectRatio = value;
            }
            get
            {
                return m_MinimumAspectRatio;
            }
        }

        public string MaximumAspectRatio
        {
            set
            {
                m_MaximumAspectRatio = value;
            }
            get
            {
                return m_MaximumAspectRatio;
            }
        }

        public string Enabled
        {
            set
            {
                m_Enabled = value;
            }
            get
            {
                return m_Enabled;
            }
        }

        public string CreativeType
        {
            set
            {
                m_CreativeType = value;
            }
            get
            {
                return m_CreativeType;
            }
        }

        public string CreativeName
        {
            set
            {
                m_CreativeName = value;
            }
            get
            {
                return m_CreativeName;
            }
        }

        public string CategoryName
        {
            set
            {
                m_CategoryName = value;
            }
            get
            {
                return m_CategoryName;
            }
        }

        public string LinktoCreativeFolder
        {
            set
            {
                m_LinktoCreativeFolder = value;
            }
            get
            {
                return m_LinktoCreativeFolder;
            }
        }

        public string SpecFileName
        {
            set
            {
                m_SpecFileName = value;
            }
            get
            {
                return m_SpecFileName;
            }
        }

        public string ProductFamily
        {
            set
            {
                m_ProductFamily = value;
            }
            get
            {
                return m_ProductFamily;
            }
        }

        public string Flags
        {
            set
            {
                m_Flags = value;
            }
            get
            {
                return m_Flags;
            }
        }

        public string Message
        {
            set
            {
                m_Message = value;
            }
            get
            {
                return m_Message;
            }
        }

        public double MainHoleWidth
        {
            set
            {
                m_MainHoleWidth = value;
            }
            get
            {
                return m_MainHoleWidth;
            }
        }

        public double MainHoleHeight
        {
            set
            {
                m_MainHoleHeight = value;
            }
            get
            {
                return m_MainHoleHeight;
            }
        }

        public double PageWidth
        {
            set
            {
                m_PageWidth = value;
            }
            get
            {
                return m_PageWidth;
            }
        }

        public double PageHeight
        {
            set
            {
                m_PageHeight = value;
            }
            get
            {
                return m_PageHeight;
            }
        }

        public string GroupID
        {
            set
            {
                m_GroupID = value;
            }
            get
            {
                return m_GroupID;
            }
        }

        public string HoleCount
        {
            set
            {
                m_HoleCount = value;
            }
            get
            {
                return m_HoleCount;
            }
        }

		public string PriceableItemID
		{
			set
			{
				m_priceableItemID = value;
			}
			get
			{
				return m_priceableItemID;
			}
		}

		public string Destination
		{
			set
			{
				m_destination = value;
			}
			get
			{
				return m_destination;
			}
		}

		public string RoyaltyId
		{
			set
			{
				m_royalityId = value;
			}
			get
			{
				return m_royalityId;
			}
		}
    }
	/// <summary>
	/// Summary description for RemoteMgrSetupSettings.
	/// </summary>
	public class RemoteMgrSetupSettings
	{
		/// <summary>
		/// Path under which the four editable string settings are read and written.
		/// </summary>
		const string rmSettingsValuesKey = @"RemoteMgrSettingsValues\RemoteMgrSettingsValues\";
		/// <summary>
		/// Path holding the read-only length limits and the list of setting groups to save.
		/// </summary>
		const string rmSettingsPrivateKey = @"RemoteMgrSettingsPrivate\RemoteMgrSettingsPrivate\";

		const string serverNameValueString = "RM Server Name";
		const string portNumValueString = "RM Port Num";
		const string bannerNameValueString = "RM Banner Name";
		const string storeIDValueString = "RM Store ID";

		// max lgth upon entering setting into the registry -- to be read from settings.xml manifest
		const string hostNameMaxLgth = "Host Name Max";
		const string hostPortMaxLgth = "Host Port Max";
		const string locationInfoMaxLgth = "Location Info Max";
		const string bannerNameMaxLgth = "Banner Name Max";
		const string storeIDMaxLgth = "Store ID Max";

		private string rmServerName;
		private string rmPortNum;
		private string rmBannerName;
		private string rmStoreID;

		// max lgth upon entering setting into the registry -- to be read from settings.xml manifest
		private int rmHostNameMaxLgth;
		private int rmHostPortMaxLgth;
		private int rmLocationInfoMaxLgth;
		private int rmBannerNameMaxLgth;
		private int rmStoreIDMaxLgth;

		/// <summary>
		/// Group list passed to the manifest manager on save; it defaults to "RBM" when the key is
		/// absent, and an empty value skips the manifest save.
		/// </summary>
		private string settingsGroupsToSave;
		/// <summary>
		/// Set by any setter and cleared only by SaveAllSettings; while true, the getters return
		/// cached values instead of re-reading Cfg.
		/// </summary>
		private bool settingsPending;

        public RemoteMgrSetupSettings() 
		{
			// read from registry and set accordingly
			rmHostNameMaxLgth = Cfg.GetInt( rmSettingsPrivateKey, hostNameMaxLgth, 0);
			// Each limit falls back to 0 when its key is missing, and none is re-read after
			// construction.
			rmHostPortMaxLgth = Cfg.GetInt( rmSettingsPrivateKey, hostPortMaxLgth, 0);
			rmLocationInfoMaxLgth = Cfg.GetInt( rmSettingsPrivateKey, locationInfoMaxLgth, 0);
			rmBannerNameMaxLgth = Cfg.GetInt( rmSettingsPrivateKey, bannerNameMaxLgth, 0);
			rmStoreIDMaxLgth = Cfg.GetInt( rmSettingsPrivateKey, storeIDMaxLgth, 0);
			// Initial string values default to empty when absent; the getters refresh them later.
			rmServerName = Cfg.GetString( rmSettingsValuesKey, serverNameValueString, "" );
			rmPortNum = Cfg.GetString( rmSettingsValuesKey, portNumValueString, "" );
			rmBannerName = Cfg.GetString( rmSettingsValuesKey, bannerNameValueString, "" );
			rmStoreID = Cfg.GetString( rmSettingsValuesKey, storeIDValueString, "");
			settingsGroupsToSave = Cfg.GetString( rmSettingsPrivateKey, "SettingGroupsToSave", "RBM" );
		}
		public string getServerName()
		{
			// read from registry and set accordingly, unless edits are pending
			if( !settingsPending )
				rmServerName = Cfg.GetString( rmSettingsValuesKey, serverNameValueString, "" );
			return (rmServerName);
		}
		public void setServerName(string sName)
		{
			rmServerName = sName;
			// Marks the whole object dirty, not just this value, until SaveAllSettings runs.
			settingsPending = true;
		}
		public string getPortNum()
		{
			// read from registry and set accordingly, unless edits are pending
			if( !settingsPending )
				rmPortNum = Cfg.GetString( rmSettingsValuesKey, portNumValueString, "" );
			return (rmPortNum);
		}
		public void setPortNum(string pNum)
		{
			rmPortNum = pNum;
			settingsPending = true;
		}
		public string getBannerName()
		{
			// read from registry and set accordingly, unless edits are pending
			if( !settingsPending )
				rmBannerName = Cfg.GetString( rmSettingsValuesKey, bannerNameValueString, "" );
			return (rmBannerName);
		}
		public void setBannerName(string bName)
		{
			rmBannerName = bName;
			settingsPending = true;
		}
		public string getStoreID()
		{
			// read from registry and set accordingly, unless edits are pending
			if( !settingsPending )
				rmStoreID = Cfg.GetString( rmSettingsValuesKey, storeIDValueString, "" );
			return (rmStoreID);
		}
		public void setStoreID(string storeID)
		{
			rmStoreID = storeID;
			settingsPending = true;
		}

		// hostname max length
		public int getHostNameMaxLgth()
		{
			// Returns the value read at construction, or 0 when the key was missing.
			return (rmHostNameMaxLgth);
		}
		public int getHostPortMaxLgth()
		{
			return (rmHostPortMaxLgth);
		}
		public int getLocationInfoMaxLgth()
		{
			return (rmLocationInfoMaxLgth);
		}
		public int getBannerNameMaxLgth()
		{
			return (rmBannerNameMaxLgth);
		}
		public int getStoreIDMaxLgth()
		{
			return (rmStoreIDMaxLgth);
		}

		/// <summary>
		/// Writes all four cached values even if only one was edited, and returns true whenever no
		/// exception is thrown; exceptions from Cfg or the manifest manager propagate to the
		/// caller.
		/// </summary>
		public bool SaveAllSettings()
		{
			// write string setting values to registry
			Cfg.SetString( rmSettingsValuesKey, serverNameValueString, rmServerName);
			Cfg.SetString( rmSettingsValuesKey, portNumValueString, rmPortNum);
			Cfg.SetString( rmSettingsValuesKey, bannerNameValueString, rmBannerName);
			Cfg.SetString( rmSettingsValuesKey, storeIDValueString, rmStoreID);
			// Clearing the flag makes the getters read from Cfg again, which now holds the values
			// just written.
			settingsPending = false;

			// Write to file
			if( settingsGroupsToSave.Length > 0 )
			{
				SettingsManifestManager.SettingsManifestMgr ssc = new SettingsManifestManager.SettingsManifestMgr();
                // Passes the current license state from RBMHelper along with the group list, so
                // the manifest manager decides what to save for each group.
                ssc.SaveSettingsGroups(settingsGroupsToSave, RBMHelper.IsLicensed());
			}

			return true;
		}
	}

}
