/*
 * Keeps one product's setup state in two layers: current values and a parallel set of pending
 * values that a setup screen edits. Current enabled, display-enabled and enabled-surface values
 * live in configuration under the product identifier. Quantities and other fields live only in
 * memory. The constructor seeds the pending values from the current ones. Callers then edit
 * pending values and either commit them, which writes them to config and the current fields, or
 * reject them, which copies current values back. Surfaces come from the MediaSurfaces lists of the
 * product's categories, and each distinct surface gets its own ProductSurfaceInfo in both
 * dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;

namespace Velneto.DPS.AppObjects
{
	public class ProductSetupInfo : IComparable
	{
		private string _identifier;
		private string _modifier;
		private int _sortOrder;
		private bool _available;
		private List<string> _categories = new List<string>();
		private int _quantity;
		private bool _whiteBorderable;
		private int _maxCopies;

		private bool _bMayBeDisabled = true;

		/// <summary>
		/// Current surface state keyed by surface name. Keys are fixed when InitSurfaceInfos builds
		/// the dictionary in the constructor.
		/// </summary>
		private Dictionary<string, ProductSurfaceInfo> _surfaceInfos = new Dictionary<string, ProductSurfaceInfo>();

		//pending values
		private bool _pendingEnabled;
		private int _pendingQuantity;
		private bool _pendingDisplayEnabled;
		/// <summary>
		/// Holds separate instances under the same keys, so editing a pending surface leaves the
		/// current one untouched.
		/// </summary>
		private Dictionary<string, ProductSurfaceInfo> _pendingSurfaceInfos = new Dictionary<string, ProductSurfaceInfo>();
		/// <summary>
		/// Set by any pending quantity edit. Commit and Reject copy quantities only while it is
		/// true.
		/// </summary>
		private bool _isPendingQuantityDirty;

		public ProductSetupInfo(string id, string modifier, List<string> categories, int sortOrder)
		{
			try
			{
				_categories = categories;
				_identifier = id;
				_modifier = modifier;
				_sortOrder = sortOrder;
				// Must follow the assignments above, because InitSurfaceInfos reads _categories
				// and _identifier.
				_surfaceInfos = InitSurfaceInfos();

				//setup pending values
				_pendingEnabled = IsEnabled;
				// _quantity has not been assigned yet, so the pending quantity starts at 0.
				_pendingQuantity = Quantity;
				_pendingDisplayEnabled = IsDisplayEnabled;
				_pendingSurfaceInfos = InitSurfaceInfos();
				_isPendingQuantityDirty = false;

				//set properties
				if (Cfg.ValueExists("ProductSetupPrivate\\ProductMap\\" + _identifier, "mayBeDisabled"))
				{
					// When the config value is absent, the default of true is kept.
					_bMayBeDisabled = Cfg.GetBool("ProductSetupPrivate\\ProductMap\\" + _identifier, "mayBeDisabled");
				}
			}
			catch(Exception ex)
			{
				// A failure part way through leaves the later pending values and _bMayBeDisabled
				// at their field defaults.
				Exception e = ex;
			}

		}

		/// <summary>
		/// When categories share a surface, the first occurrence wins. For example, "Matte,Gloss"
		/// and "Gloss,Canvas" give Matte, Gloss, Canvas. Any exception, including a null
		/// _categories, empties the whole dictionary rather than returning a partial one.
		/// </summary>
		private Dictionary<string, ProductSurfaceInfo> InitSurfaceInfos()
		{
			Dictionary<string, ProductSurfaceInfo> result = new Dictionary<string, ProductSurfaceInfo>();
			try
			{
				foreach (string cat in _categories)
				{
					if (Cfg.ValueExists("ProductSetupPrivate\\CategoryMap\\" + cat, "MediaSurfaces"))
					{
						string surfaces = Cfg.GetString("ProductSetupPrivate\\CategoryMap\\" + cat, "MediaSurfaces");
						string[] splitSurfaces = surfaces.Split(new char[] { ',' });
						foreach (string s in splitSurfaces)
						{
							ProductSurfaceInfo surfaceInfo = new ProductSurfaceInfo(_identifier, s);
							if (!result.ContainsKey(s))
							{
								result.Add(s, surfaceInfo);
							}
						}
					}
				}
			}
			catch (Exception)
			{
				result.Clear();
			}

			return result;
		}

		public string Identifier
		{
			get { return _identifier; }
		}

		public string Modifier
		{
			get { return _modifier; }
		}

		public List<string> Categories
		{
			get { return _categories; }
		}

		public bool IsEnabled
		{
			get
			{
				// Read from configuration on every access; no value is cached.
				bool bEnabled = Cfg.GetBool("ProductSetupSettings\\ProductMap\\" + _identifier, "enabled");

				return bEnabled;
			}
			set
			{
				//set value into config
				Cfg.SetBool("ProductSetupSettings\\ProductMap\\" + _identifier, "enabled", value);
			}
		}

		public bool IsDisplayEnabled
		{
			get
			{
				bool displayEnabled = Cfg.GetBool("ProductSetupSettings\\ProductMap\\" + _identifier, "displayEnabled");

				return displayEnabled;
			}
			set
			{
				//set value into config
				Cfg.SetBool("ProductSetupSettings\\ProductMap\\" + _identifier, "displayEnabled", value);
			}
		}

		/// <summary>
		/// Re-reads the saved surface list from configuration and, as a side effect, refreshes the
		/// cached current flag. A surface that is not a dictionary key throws KeyNotFoundException
		/// after the config read.
		/// </summary>
		public bool GetSurfaceEnabled(string strSurface)
		{
			bool bEnabled = false;

			//first get the saved surfaces
			string surfaces = Cfg.GetString("ProductSetupSettings\\ProductMap\\" + _identifier, "MediaSurfaces");
			string[] splitSurfaces = surfaces.Split(new char[] { ',' });
			foreach (string s in splitSurfaces)
			{
				if (s.Equals(strSurface))
				{
					bEnabled = true;
					break;
				}
			}

			_surfaceInfos[strSurface].Enabled = bEnabled;
			return bEnabled;
		}

		/// <summary>
		/// Unknown surfaces are ignored. Otherwise the whole stored list is rebuilt from every
		/// enabled flag in dictionary order; for example, Matte and Canvas enabled gives
		/// "Matte,Canvas".
		/// </summary>
		public void SetSurfaceEnabled(string strSurface, bool bEnabled)
		{
			if (_surfaceInfos.ContainsKey(strSurface))
			{
				_surfaceInfos[strSurface].Enabled = bEnabled;

				string surfaces = "";
				foreach (string surface in _surfaceInfos.Keys)
				{
					if (_surfaceInfos[surface].Enabled)
					{
						if (surfaces.Length > 0)
						{
							surfaces += ",";
						}
						surfaces += surface;
					}
				}

				// The stored list is overwritten, so a configured name that is not a dictionary
				// key is dropped.
				Cfg.SetString("ProductSetupSettings\\ProductMap\\" + _identifier, "MediaSurfaces", surfaces);
			}
		}

		public List<string> EnabledSurfaces
		{
			get
			{
				List<string> result = new List<string>();
				foreach (string surface in _surfaceInfos.Keys)
				{
					if (_surfaceInfos[surface].Enabled)
					{
						result.Add(surface);
					}
				}

				return result;
			}
		}

		public int SurfaceCount
		{
			get
			{
				return _surfaceInfos.Count;
			}
		}

		/// <summary>
		/// Surface quantities exist only in memory. An unknown surface throws KeyNotFoundException.
		/// </summary>
		public int GetSurfaceQuantity(string strSurface)
		{
			return _surfaceInfos[strSurface].Quantity;
		}

		public void SetSurfaceQuantity(string strSurface, int nQuantity)
		{
			_surfaceInfos[strSurface].Quantity = nQuantity;
		}

		public int DisplayOrder
		{
			get
			{
				// -1 when no DisplayOrder is configured.
				int order = -1;

				if (Velneto.RetailPlatform.Config.Cfg.ValueExists("ProductSetupSettings\\ProductMap\\" + _identifier, "DisplayOrder"))
				{
					order = Velneto.RetailPlatform.Config.Cfg.GetInt("ProductSetupSettings\\ProductMap\\" + _identifier, "DisplayOrder");
				}
				return order;
			}
		}

		public bool MayBeDisabled
		{
			get { return _bMayBeDisabled; }
		}

		public bool IsPendingEnabled
		{
			get { return _pendingEnabled; }
			set { _pendingEnabled = value; }
		}

		public bool IsPendingDisplayEnabled
		{
			get { return _pendingDisplayEnabled; }
			set { _pendingDisplayEnabled = value; }
		}

		public int PendingQuantity
		{
			get { return _pendingQuantity; }
			set
			{
				// Any assignment marks the quantity dirty, even one with the same value.
				_isPendingQuantityDirty = true;
				_pendingQuantity = value;
			}
		}

		public List<string> PendingEnabledSurfaces
		{
			get
			{
				List<string> result = new List<string>();
				foreach (string surface in _pendingSurfaceInfos.Keys)
				{
					if (_pendingSurfaceInfos[surface].Enabled)
					{
						result.Add(surface);
					}
				}

				return result;
			}
			// Surfaces absent from value are turned off. Names in value that are not keys are
			// ignored.
			set
			{
				//turn on the listed surfaces, otherwise turn it off
				foreach(string surface in _pendingSurfaceInfos.Keys)
				{
					_pendingSurfaceInfos[surface].Enabled = value.Contains(surface);
				}
			}
		}

		public bool GetPendingSurfaceEnabled(string strSurface)
		{
			return _pendingSurfaceInfos[strSurface].Enabled;
		}

		public void SetPendingSurfaceEnabled(string strSurface, bool bEnabled)
		{	
			_pendingSurfaceInfos[strSurface].Enabled = bEnabled;
		}

		public int GetPendingSurfaceQuantity(string strSurface)
		{
			return _pendingSurfaceInfos[strSurface].Quantity;
		}

		public void SetPendingSurfaceQuantity(string strSurface, int nQuantity)
		{
			// Marks the quantity dirty, just like PendingQuantity.
			_isPendingQuantityDirty = true;
			_pendingSurfaceInfos[strSurface].Quantity = nQuantity;
		}

		public bool IsPendingQuantityChange()
		{
			return _isPendingQuantityDirty;
		}

		public void CommitPendingChange()
		{
			CommitPendingChange(true, true);
		}

		public void CommitPendingChange(bool bEnabledChange, bool bQuantityChange)
		{
			if (bEnabledChange)
			{
				// IsEnabled is written first, then overridden when the product has surfaces: it
				// becomes true exactly when at least one pending surface is enabled.
				IsEnabled = _pendingEnabled;
				IsDisplayEnabled = _pendingDisplayEnabled;

				if (_surfaceInfos.Count > 0)
				{
					IsEnabled = (PendingEnabledSurfaces.Count > 0);
				}
				
				// A product that is now disabled has its quantity cleared in both layers and its
				// dirty flag reset. As a result, the quantity step below does not reapply the old
				// pending quantity.
				if(!IsEnabled && _pendingQuantity != 0)
				{
					_quantity = 0;
					_pendingQuantity = 0;
					_isPendingQuantityDirty = false;
				}
				
				//handle surfaces
				foreach (string surface in _surfaceInfos.Keys)
				{
					if (_pendingSurfaceInfos.ContainsKey(surface))
					{
						// SetSurfaceEnabled writes configuration, so the stored list is rewritten
						// once per surface.
						SetSurfaceEnabled(surface, GetPendingSurfaceEnabled(surface));						
						// A disabled surface with a quantity is cleared the same way. Resetting
						// the dirty flag here also suppresses the product-level quantity copy
						// below, even for other surfaces' pending quantities.
						if(!GetPendingSurfaceEnabled(surface) && GetPendingSurfaceQuantity(surface) != 0)
						{
							SetSurfaceQuantity(surface, 0);
							SetPendingSurfaceQuantity(surface, 0);
							_isPendingQuantityDirty = false;
						}
					}
				}
			}
			if (bQuantityChange)
			{
				if (_isPendingQuantityDirty)
				{
					// The Quantity setter also resynchronises _pendingQuantity.
					Quantity = _pendingQuantity;
					foreach (string surface in _surfaceInfos.Keys)
					{
						if (_pendingSurfaceInfos.ContainsKey(surface))
						{
							SetSurfaceQuantity(surface, GetPendingSurfaceQuantity(surface));
						}
					}
					_isPendingQuantityDirty = false;
				}
			}
		}

		public void RejectPendingChange()
		{
			RejectPendingChange(true, true);
		}

		public void RejectPendingChange(bool bEnabledChange, bool bQuantityChange)
		{
			if (bEnabledChange)
			{
				_pendingEnabled = IsEnabled;
				_pendingDisplayEnabled = IsDisplayEnabled;

				//handle surfaces
				foreach (string surface in _pendingSurfaceInfos.Keys)
				{
					if (_surfaceInfos.ContainsKey(surface))
					{
						// GetSurfaceEnabled re-reads configuration, so pending flags are restored
						// from the stored list rather than only from cached flags.
						SetPendingSurfaceEnabled(surface, GetSurfaceEnabled(surface));
					}
				}
			}
			if (bQuantityChange)
			{
				if (_isPendingQuantityDirty)
				{
					_pendingQuantity = Quantity;
					foreach (string surface in _pendingSurfaceInfos.Keys)
					{
						if (_surfaceInfos.ContainsKey(surface))
						{
							// SetPendingSurfaceQuantity sets the dirty flag again; the assignment
							// after the loop clears it.
							SetPendingSurfaceQuantity(surface, GetSurfaceQuantity(surface));
						}
					}
					_isPendingQuantityDirty = false;
				}
			}
		}

		public int SortOrder
		{
			get { return _sortOrder; }
		}

		public bool Available
		{
			get { return _available; }
			set { _available = value; }
		}

		public int Quantity
		{
			get { return _quantity; }
			// Keeps the pending quantity in step with every change to the current one.
			set { _quantity = value;  _pendingQuantity = _quantity;}
		}

		public bool CanHaveWhiteBorders
		{
			get { return _whiteBorderable; }
			set { _whiteBorderable = value; }
		}

		public int MaxCopies
		{
			get { return _maxCopies; }
			set { _maxCopies = value; }
		}

		#region IComparable Members

		/// <summary>
		/// Any object that is not a ProductSetupInfo, including null, compares as -1.
		/// </summary>
		public int CompareTo(object obj)
		{
			try
			{
				ProductSetupInfo psi = obj as ProductSetupInfo;
				if (psi == null)
				{
					return -1;
				}

				return this.SortOrder.CompareTo(psi.SortOrder);
			}
			catch (Exception) { }
			return 0;
		}

		#endregion
	}

	/// <summary>
	/// Holds a per-surface enabled flag and quantity. The enabled flag is seeded from configuration
	/// at construction; the quantity starts at 0.
	/// </summary>
	internal class ProductSurfaceInfo
	{
		private bool _enabled = false;
		private int _quantity = 0;
		private string _productID = "";
		private string _surface = "";

		public ProductSurfaceInfo(string productID, string surface)
		{
			_productID = productID;
			_surface = surface;

			//first get the enabled variable
			string surfaces = Cfg.GetString("ProductSetupSettings\\ProductMap\\" + _productID, "MediaSurfaces");
			string[] splitSurfaces = surfaces.Split(new char[] { ',' });
			foreach (string s in splitSurfaces)
			{
				if (s.Equals(surface))
				{
					_enabled = true;
					break;
				}
			}
		}

		#region Properties

		public bool Enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		public int Quantity
		{
			get { return _quantity; }
			set { _quantity = value; }
		}
		#endregion
	}
}
