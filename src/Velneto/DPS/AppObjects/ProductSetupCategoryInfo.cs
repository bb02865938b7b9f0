/*
 * Describes one product-setup category: its sort position, display tag, setup-form flag, device
 * enabler lists, valid destinations and media surfaces. The constructor parses the lists from
 * comma-separated strings. Demo mode, maximum copies and media tag are not cached: each access
 * reads or writes configuration keyed by the category name. The enabler checks ask EnablerManager
 * about each listed device at the moment of the call. Instances sort by sort order through
 * IComparable.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.PM.EnablerManagement;

namespace Velneto.DPS.AppObjects
{
	public class ProductSetupCategoryInfo : IComparable
	{
		/// <summary>
		/// Sentinel that MaxCopies returns when the configuration read throws.
		/// </summary>
		public const int MAX_COPIES_NOT_SET = -1;

		private string _category;
		private int _sortOrder;
		private string _textTag;
		private bool _availableOnSetupForm;
		/// <summary>
		/// Enabler lists are null when their source string was null or empty. The
		/// Any...EnablersEnabled checks treat that as having no list.
		/// </summary>
		private List<string> _enablerList;
		private List<string> _altSurfaceEnablerList;
		private List<string> _frontPrintEnablerList;
		private List<string> _validDestinations;
		private List<string> _surfacesList;


		public ProductSetupCategoryInfo(string category, int sortOrder, string textTag, 
			bool availableOnSetupForm, string enablerListStr, 
			string altSurfaceEnablerList, string frontPrintEnablerList,
			string validDestinations, string surfaces)
		{
			try
			{
				_category = category;
				_sortOrder = sortOrder;
				_textTag = textTag;
				_availableOnSetupForm = availableOnSetupForm;
				_enablerList = loadCatOrEnablerList(enablerListStr);
				_altSurfaceEnablerList = loadCatOrEnablerList(altSurfaceEnablerList);
				_frontPrintEnablerList = loadCatOrEnablerList(frontPrintEnablerList);
				try
				{
					// A null surfaces string makes Split throw, and the catch turns that into an
					// empty list. An empty string instead yields a list holding one empty element.
					_surfacesList = new List<string>(surfaces.Split(new char[] { ',' }));
				}
				catch (Exception ex)
				{
					Exception e = ex;
					_surfacesList = new List<string>();
				}

				try
				{
					// Same parsing as surfaces: "A,B" gives ["A","B"], and with no trimming "A, B"
					// gives ["A"," B"].
					_validDestinations = new List<string>(validDestinations.Split(new char[] { ',' }));
				}
				catch (Exception ex)
				{
					Exception e = ex;
					_validDestinations = new List<string>();
				}
			}
			catch (Exception ex)
			{
				Exception e = ex;
			}
		}

		public string Category
		{
			get { return _category; }
		}

		public string TextTag
		{
			get { return _textTag; }
		}

		public bool DemoMode
		{
			get
			{
				bool demoMode = false;

				try
				{
					// Demo mode is read from the ProductSetupPrivate tree, while MaxCopies and
					// MediaTag use ProductSetupSettings. Any read failure counts as not demo mode.
					demoMode = Cfg.GetBool("ProductSetupPrivate\\CategoryMap\\" + _category, "demoMode");
				}
				catch (Exception)
				{
					demoMode = false;
				}

				return demoMode;
			}
		}

		public int MaxCopies
		{
			get
			{
				try
				{
					// Any exception from the read yields MAX_COPIES_NOT_SET (-1).
					return Cfg.GetInt("ProductSetupSettings\\CategoryMap\\" + _category, "maxCopies");
				}
				catch (Exception)
				{
					return MAX_COPIES_NOT_SET;
				}
			}
			set
			{
				// Written straight to configuration; no local copy is kept, so the next get
				// re-reads it.
				Cfg.SetInt("ProductSetupSettings\\CategoryMap\\" + _category, "maxCopies", value);
			}
		}

		public string MediaTag
		{
			get
			{
				try
				{
					return Cfg.GetString("ProductSetupSettings\\CategoryMap\\" + _category, "mediaTag");
				}
				catch (Exception)
				{
					// null when the read throws.
					return null;
				}
			}
			set
			{
				Cfg.SetString("ProductSetupSettings\\CategoryMap\\" + _category, "mediaTag", value);
			}
		}

		public bool AvailableOnSetupForm
		{
			get { return _availableOnSetupForm; }
		}

		public bool AnyEnablersEnabled
		{
			get
			{
				
				// With no enabler list the category counts as available (true). The alt-surface
				// and front-print checks return false in the same case.
				if(_enablerList != null && _enablerList.Count > 0)
				{
					bool anyEnabled = false;
					foreach(string enabler in _enablerList)
					{
						// The first enabled device ends the scan.
						if(EnablerManager.IsDeviceEnabled(enabler))
						{
							anyEnabled = true;
							break;
						}
					}
					return anyEnabled;
				}
				return true;
			}
		}

		public bool AnyAltSurfaceEnablersEnabled
		{
			get
			{
				// Unlike AnyEnablersEnabled, a missing list means false here.
				if (_altSurfaceEnablerList != null && _altSurfaceEnablerList.Count > 0)
				{
					bool anyEnabled = false;
					foreach (string enabler in _altSurfaceEnablerList)
					{
						if (EnablerManager.IsDeviceEnabled(enabler))
						{
							anyEnabled = true;
							break;
						}
					}
					return anyEnabled;
				}
				return false;
			}
		}
		public bool AnyFrontPrintEnablersEnabled
		{
			get
			{
				if (_frontPrintEnablerList != null && _frontPrintEnablerList.Count > 0)
				{
					bool anyEnabled = false;
					foreach (string enabler in _frontPrintEnablerList)
					{
						if (EnablerManager.IsDeviceEnabled(enabler))
						{
							anyEnabled = true;
							break;
						}
					}
					return anyEnabled;
				}
				return false;
			}
		}

		public bool IsThisDestinationValid(string dest)
		{
			bool isValid = false;
			// Uses exact, case-sensitive string equality against the parsed list.
			foreach(string cur in _validDestinations)
			{
				if(cur == dest)
				{
					isValid = true;
					break;
				}
			}
			return isValid;
		}

		public List<string> MediaSurfaces
		{
			get { return _surfacesList; }
		}

		public List<string> Destinations
		{
			get { return _validDestinations; }
		}

		/// <summary>
		/// Each comma-separated element is first tried as an enabler category name. If
		/// EnablerManager returns names for it, those names replace the element; otherwise the
		/// element is kept as a device name. For example, "X,Y", where category X holds a and b,
		/// gives [a,b,Y]. Null or empty input returns null.
		/// </summary>
		private List<string> loadCatOrEnablerList(string enablerList)
		{
			List<string> result = null;

			try
			{
				if(enablerList != null && enablerList.Length > 0)
				{
					result = new List<string>();
					//it will be a comma delimited list

					List<string> elements = new List<string>(enablerList.Split(new char[]{','}));
					foreach(string e in elements)
					{
						string[] cats = null;
						try
						{
							// A failed lookup is ignored, so the element falls through to being
							// kept as given.
							cats = EnablerManager.GetEnablerNamesInCategory(e);
						}
						catch(Exception) {}

						if(cats != null && cats.Length > 0)
						{
							foreach(string cat in cats)
							{
								result.Add(cat);
							}
						}
						else
						{
							result.Add(e);
						}
					}
				}
			}
			catch(Exception ex)
			{
				// Any other failure returns whatever result holds at that point, which may be
				// partly filled.
				Exception e = ex;
			}

			return result;
		}

		#region IComparable Members

		/// <summary>
		/// Implemented explicitly, so it is reachable only through IComparable, for example by a
		/// list sort. Any other object, including null, compares as -1.
		/// </summary>
		int IComparable.CompareTo(object obj)
		{
			try
			{
				ProductSetupCategoryInfo csti = obj as ProductSetupCategoryInfo;
				if (csti == null)
				{
					return -1;
				}

				return this._sortOrder.CompareTo(csti._sortOrder);
			}
			catch (Exception) { }
			return 0;
		}

		#endregion
	}
}
