using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Text;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.PermanentServices;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.DestinationSupport
{
	/// <summary>
	/// This class will be responsable for returning an array 
	/// of destinations based on the capabilities setup in the ProductDestinationProperty
	/// table.
	/// </summary>
	public class DestinationMgr:IDestinationMgr, IServiceLevel2, IServiceLevel
	{
		/// <summary>The service levels of the ServiceLevel table (its ServiceLevel column): 1 is the basic one.</summary>
		public enum EServiceLevel
		{
			Basic = 1
		}

		#region statement variables

		private const string CSDestinationMgr = "DestinationMgr";

        private const string MirrorKey = @"\Private\PropertiesToMirror";
        private const string TypeValue = "Type";
        private const string PropertyNameValue = "PropertyName";
        private const string ServiceLevelColumnValue =
            "ServiceLevelColumn";
        private const string ServiceLevelFields = "FieldsToMirror";
        private const string PDP_TO_SL_TYPE =
            "ProductDestinationProperty-to-ServiceLevel";
        private const string SL_TO_SL = "ServiceLevel-to-ServiceLevel";
        private const string CarbonCopy = "Cc";
        
        private const string DopplegangersKey = @"\Private\Dopplegangers";
        
        private LoggingHelper _log;

		private static DestinationMgr _mgr;

		private double _ThermalMaxWidth = 999999;
		private double _ThermalMaxHeight = 999999;

		private Hashtable _thermalHT;
		private Hashtable _thermalA6HT;
		private Hashtable _thermalA4HT;
		private Hashtable _thermalLocalHT;
		private Hashtable _labHT;		
		private Hashtable _labManagerHT;
		private Hashtable _multiheadHT;
		private Hashtable _cdHT;
		private Hashtable _dvdHT;
		private Hashtable _photoGiftHT;
		private Hashtable _laserHT;
		private Hashtable _inkjetHT;
		
		private StringCollection _thermalDestinations;
		private StringCollection _labDestinations;
		private StringCollection _cdDestinations;
		private StringCollection _dvdDestinations;
		private StringCollection _photoGiftDestinations;
		private StringCollection _laserDestinations;
		private StringCollection _inkjetDestinations;

		private bool _DemoMode;
		private bool _keepCache;
		private IRowCollection _cachedServiceLevelCollection;
		private IRowCollection _cachedProdDestPropCollection;
		private PermanentServices.IPermanentServices mPermanentServices;

		Dictionary<string,PageSize> _destDictionary = new Dictionary<string,PageSize>();
		Dictionary<string,bool> _sizeDictionary = new Dictionary<string,bool>();
		object _dictionaryLock = new object();

		#endregion  // statement variables

		#region constructor & destructor

        private DestinationMgr()
        {
            _log = new LoggingHelper(DestinationMgr.CSDestinationMgr);

			_thermalHT = new Hashtable();
			_thermalHT[Enum.Format(typeof(eDestinationProperty),
				eDestinationProperty.MediaType, "G")] =
				Enum.Format(typeof(eMediaType),
				eMediaType.thermal, "G");

			_thermalA6HT = new Hashtable();
			_thermalA6HT[Enum.Format(typeof(eDestinationProperty),
				eDestinationProperty.ThermalPrinterType, "G")] =
				Enum.Format(typeof(eThermalPrinterType),
				eThermalPrinterType.A6, "G");

			_thermalA4HT = new Hashtable();
			_thermalA4HT[Enum.Format(typeof(eDestinationProperty),
				eDestinationProperty.ThermalPrinterType, "G")] =
				Enum.Format(typeof(eThermalPrinterType),
				eThermalPrinterType.A4, "G");

			_thermalLocalHT = new Hashtable();
			_thermalLocalHT[Enum.Format(typeof(eDestinationProperty),
				eDestinationProperty.MediaType, "G")] =
				Enum.Format(typeof(eMediaType),
				eMediaType.thermal, "G");

			_labHT = new Hashtable();
			_labHT[Enum.Format(typeof(eDestinationProperty),
				eDestinationProperty.MediaType, "G")] =
				Enum.Format(typeof(eMediaType),
				eMediaType.lab, "G");

			_labManagerHT = new Hashtable();
			_labManagerHT[Enum.Format(typeof(eDestinationProperty),
				eDestinationProperty.IsLabManagerDestination, "G")] =
				"true";

			_multiheadHT = new Hashtable();
			_multiheadHT[Enum.Format(typeof(eDestinationProperty),
				eDestinationProperty.MultiHeadable, "G")] = 
				"true";

			_cdHT = new Hashtable();
			_cdHT[Enum.Format(typeof(eDestinationProperty),
				eDestinationProperty.MediaType, "G")] =
				Enum.Format(typeof(eMediaType),
				eMediaType.CD, "G");

			_dvdHT = new Hashtable();
			_dvdHT[Enum.Format(typeof(eDestinationProperty),
				eDestinationProperty.MediaType, "G")] =
				Enum.Format(typeof(eMediaType),
				eMediaType.DVD, "G");

			_photoGiftHT = new Hashtable();
			_photoGiftHT[Enum.Format(typeof(eDestinationProperty),
				eDestinationProperty.isPhotoGiftDest, "G")] = 
				"true";

			_laserHT = new Hashtable();
			_laserHT[Enum.Format(typeof(eDestinationProperty),
				eDestinationProperty.MediaType, "G")] =
				Enum.Format(typeof(eMediaType),
				eMediaType.laser, "G");

			_inkjetHT = new Hashtable();
			_inkjetHT[Enum.Format(typeof(eDestinationProperty),
				eDestinationProperty.MediaType, "G")] =
				Enum.Format(typeof(eMediaType),
				eMediaType.inkjet, "G");

			

        }		
		internal PermanentServices.IPermanentServices PermanentServices
		{
			get 
			{ 
				if (mPermanentServices == null)
				{
					mPermanentServices = new PermanentServices.PermanentServicesProxy();
				}				
				return mPermanentServices;
			}
			set { mPermanentServices = value; }
		}

		/// <summary>
		/// This class is a singleton class.
		/// </summary>
		public static DestinationMgr Mgr
		{
			get
			{
				if(_mgr == null)
				{
					_mgr = new DestinationMgr();

					_mgr.init();
				}
				return _mgr;
			}
		}
		#endregion  // constructor & destructor

		#region public methods
		/// <summary>
		/// This method updates the Destination Manager state to reflect the
		/// information found on the host.
		/// 
		/// *Note*
		/// Only satellite slots can update their destinations from the host slot. 
		/// If the current slot is not a satellite, this method will do nothing.
		/// </summary>
		/// <param name="hostEnabledDestinations">A string collection to return enabled destinations on the host.</param>
		/// <returns></returns>
		public bool UpdateMultiHeadableDestinationsFromHost(out StringCollection hostEnabledDestinations)
		{
			StringCollection hostDisabledDestinations = null;
			hostEnabledDestinations = null;
			
			if (!MultiheadHelper.MultiheadHelper.IsSatellite)
			{
				_log.LogErr("Trying to update multi-head destination information from host when am not in satellite mode.");
				return false;
			}

			if (!GetHostMHDestinations(out hostEnabledDestinations, out hostDisabledDestinations))
			{
				_log.LogErr("GetHostMHDestinations: Could not get enabled and disabled multiheaded destinations from host.");
				return false;
			}

			string[] localEnabledThermalDestinations;

			//Before enabling all the multi-head destinations, disable all thermal printers since we could still be enabled 
			// if the host was changed. This will keep residual thermal destinations from hanging out.
			if(GetEnabledThermalDestinations(out localEnabledThermalDestinations) && !DisableDestinations(localEnabledThermalDestinations) )
			{
				_log.LogErr("Error disabling local thermal destinations for Multihead support.");
			}

			if (null != hostEnabledDestinations)
			{
				if ( !EnabledDestinations(hostEnabledDestinations))
				{
					_log.LogErr("Error enabling local multi-head destinations that are enabled on the host.");
					return false;
				}
			}

			return true;
		}
        
		public bool GetHostFulfilledDestinations(out StringCollection destinations)
		{
			bool bSuccess = false;
			destinations = new StringCollection();
			IRowCollection hostDestCol = null;
			try
			{

				IBOFactory hostFactory = new BOFactory();
				
				hostDestCol = (IRowCollection)hostFactory.GetBO("ProductDestinationPropertyCollection", true);
				IRow[] enabledRows;
				string[] input_destinations = null;
				if(matchingEnabledDestinations(null, input_destinations, hostDestCol, out enabledRows))
				{
					string name;
					foreach(IRow aRow in enabledRows)
					{
						name = (string)aRow["Destination"];
						if(GetDestinationEnabledForSlot((int)MultiheadHelper.MultiheadHelper.HostSlot,name))
						{
							destinations.Add(name);
						}
					}
				}
				bSuccess = true;
			}
			catch(Exception e)
			{
				_log.LogErr("GetHostFulfilledDestinations exception {0}", e.Message);
			}
			finally
			{
				if (hostDestCol != null && !hostDestCol.Disposed)
				{
					hostDestCol.Dispose();
				}
			}
			
			return bSuccess;
		}
        /// <summary>
        /// Bring destinations on the satellite in line with those on the host
        /// </summary>
        /// <param name="Destinations"></param>
        /// <returns></returns>
		private bool EnabledDestinations(StringCollection Destinations)
		{
			bool allEnabled = true;

			try
			{
				StringEnumerator destsEnumerator = Destinations.GetEnumerator();
                while (destsEnumerator.MoveNext())
				{
					if (!EnableDestination(destsEnumerator.Current))
					{
                        _log.LogErr("Error enabling destination: {0}", destsEnumerator.Current);
						allEnabled = false;
					}
					else
					{
                        _log.LogInfo("Enabled destination {0}", destsEnumerator.Current);
                    }
				}
			}
			catch (Exception e)
			{
				_log.LogErr("Exception: {0}", e.ToString());
				return false;
			}

			return allEnabled;
		}
        
		private bool DisableDestinations(string[] destinations)
		{
			bool allDisabled = true;

			try
			{
                foreach (string dest in destinations)
                {
					if ( !DisableDestination(dest) )
					{
                        _log.LogErr("Error disabling destination: {0}", dest);
						allDisabled = false;
					}
					else
					{
                        _log.LogInfo("Disabling multi-head destination locally {0}", dest);
                    }
                }
			}
			catch (Exception e)
			{
                _log.LogErr("DisableDestinations Exception caught : {0}", e.ToString());
				return false;
			}

			return allDisabled;
		}

		/// <summary>
		/// This method used to determine enabled/disabled MultiHead Destinations
		/// on the host. This should only work in satellite mode.
		/// </summary>
		/// <param name="enabledMHDest">A collection of enabled MultiHead Destinations on the Host</param>
		/// <param name="disabledMHDest">A collection of disabled MultiHead Destinations on the Host</param>
		/// <returns></returns>
		public bool GetHostMHDestinations(out StringCollection enabledMHDest, out StringCollection disabledMHDest)
		{
			enabledMHDest = null;
			disabledMHDest = null;
			
			if (!MultiheadHelper.MultiheadHelper.IsSatellite)
			{
				_log.LogErr("Trying to get multi-head destinations from host when am not in satellite mode.");
				return false;
			}

			IRowCollection multiheadableDestCol = null;
            try
            {
				string hostDbName = MultiheadHelper.MultiheadHelper.GetDatabaseName(MultiheadHelper.MultiheadHelper.HostSlot);
				// SV 6.0 
				// CREATE BO ON HOST
				IBOFactory hostFactory = new BOFactory(hostDbName);

                Hashtable listOfProps = new Hashtable(1);
                listOfProps.Add(Enum.Format(typeof(eDestinationProperty), eDestinationProperty.MultiHeadable, "G"), "true");
                string[] dest = null;
				// SV 6.0 
				// USE HOST BO
				multiheadableDestCol = (IRowCollection)hostFactory.GetBO("ProductDestinationPropertyCollection", true);
				IRow[] enabledRows;
				if (matchingEnabledDestinations(listOfProps, dest, multiheadableDestCol, out enabledRows))
				{					
					enabledMHDest = new StringCollection();
					foreach(IRow aRow in enabledRows)
					{
						string name = (string)aRow["Destination"];
						enabledMHDest.Add(name);
					}
				}

				// SV 6.0 
				// USE HOST BO
				IRow[] matchingDisabledDestinations;
				if (matchingDestinations(listOfProps, dest, multiheadableDestCol, out matchingDisabledDestinations, false))
                {
                    disabledMHDest = new StringCollection();
					foreach(IRow aRow in matchingDisabledDestinations)
					{
						string name = (string)aRow["Destination"];
						disabledMHDest.Add(name);
					}
                }

				return true;
            }
            catch (Exception e)
            {
                _log.LogErr("Error getting multi-head host destinations. "+e.ToString());
				return false;
            }
			finally
			{
				if (multiheadableDestCol != null && !multiheadableDestCol.Disposed)
				{
					multiheadableDestCol.Dispose();
				}
			}
		}

		/// <summary>
		///  returns true if this is a lab destination AND its enabled
		/// </summary>
		/// <param name="dest"></param>
		/// <returns></returns>
		public bool IsEnabledLabDestination(string dest)
		{
			StringCollection matchingDestinations;

			string[] destinations = (dest == null)?null:new string[]{dest};

			return DestinationEnabled(_labHT, destinations, out matchingDestinations);
		}

		/// <summary>
		///  returns true if this is a lab manager destination AND its enabled
		/// </summary>
		/// <param name="dest"></param>
		/// <returns></returns>
		public bool IsEnabledLabManagerDestination(string dest)
		{
			StringCollection matchingDestinations;

			string[] destinations = (dest == null)?null:new string[]{dest};

			return DestinationEnabled(_labManagerHT, destinations, out matchingDestinations);
		}

		/// <summary>
		/// do all labs
		/// </summary>
		/// <param name="dest"></param>
		/// <returns></returns>
		public bool GetEnabledLabDestinations(out string[] dest)
		{
			dest = null;
			StringCollection matchingDestinations;
			if(DestinationEnabled(_labHT, null, out matchingDestinations))
			{
				dest = new string[matchingDestinations.Count];
				matchingDestinations.CopyTo(dest, 0);
				return true;
			}
			
			return false;
		}

		public bool GetEnabledPhotoGiftDestinations(out string[] dest)
		{
			dest = null;
			StringCollection matchingDestinations;
			if(DestinationEnabled(_photoGiftHT, null, out matchingDestinations))
			{
				dest = new string[matchingDestinations.Count];
				matchingDestinations.CopyTo(dest, 0);
				return true;
			}
			
			return false;
		}

		/// <summary>
		///  returns true if this is a thermal destination AND its enabled
		/// </summary>
		/// <param name="dest"></param>
		/// <returns></returns>
		public bool IsEnabledThermalDestination(string dest)
		{
			StringCollection matchingDestinations;

			string[] destinations = (dest == null)?null:new string[]{dest};

			return DestinationEnabled(_thermalHT, destinations, out matchingDestinations);
		}

		public bool IsEnabledCDDestination(string dest)
		{
			StringCollection matchingDestinations;

			string[] destinations = (dest == null)?null:new string[]{dest};

			return DestinationEnabled(_cdHT, destinations, out matchingDestinations);
		}
		public bool IsEnabledDVDDestination(string dest)
		{
			StringCollection matchingDestinations;

			string[] destinations = (dest == null)?null:new string[]{dest};

			return DestinationEnabled(_dvdHT, destinations, out matchingDestinations);
		}
		/// <summary>
		/// this method will return all thermal destinations
		/// </summary>
		/// <param name="dest"></param>
		/// <returns></returns>
		public bool GetEnabledThermalDestinations(out string[] dest)
		{
			dest = null;
			StringCollection matchingDestinations;
			bool bSuccess = DestinationEnabled(_thermalHT, null, out matchingDestinations);
			if(bSuccess)
			{
				dest = new string[matchingDestinations.Count];
				matchingDestinations.CopyTo(dest, 0);
			}
			return bSuccess;
		}

		/// <summary>
		/// this method will return only thermal destinations attached to this kiosk 
		/// or this kiosk's satellites
		/// </summary>
		/// <param name="dest"></param>
		/// <returns></returns>
		public bool GetEnabledThermalLocalDestinations(out string[] dest)
		{
			dest = null;
			StringCollection matchingDestinations;
			bool bSuccess = DestinationEnabled(_thermalLocalHT, null, out matchingDestinations);
			if(bSuccess)
			{
				StringCollection goodDests = new StringCollection();
				foreach(string destToLookup in matchingDestinations)
				{
					if(GetDestinationEnabledForSlot((int)MultiheadHelper.MultiheadHelper.SlotNumber, destToLookup))
					{
						goodDests.Add(destToLookup);
					}
				}

				dest = new string[goodDests.Count];
				goodDests.CopyTo(dest, 0);
			}
			return bSuccess;
		}

		public bool GetEnabledThermalDestinationsByServiceLevel(out string[] dest, int serviceLevel)
		{
			StringCollection matchingDestinations;
			ArrayList goodDestinations = new ArrayList();
			dest = null;
			
			bool bSuccess = DestinationEnabled(_thermalHT, null, out matchingDestinations);
			if(bSuccess)
			{
				foreach(string destination in matchingDestinations)
				{
					if(GetFulfilledLocation(destination, serviceLevel) != -1)
						goodDestinations.Add(destination);
				}

				if(goodDestinations.Count > 0)
				{
					dest = (string[])goodDestinations.ToArray(typeof(string));
				}
				else
				{
					bSuccess = false;
				}
			}
			return bSuccess;
		}
		public bool GetEnabledThermalDestinationsByServiceLevelAndFeature(out string[] dest, int serviceLevel, string feature)
		{
			return GetEnabledDestinationsByServiceLevelAndFeature(_thermalHT, out dest, serviceLevel, feature);
		}

		public bool GetEnabledInkjetDestinationsByServiceLevelAndFeature(out string[] dest, int serviceLevel, string feature)
		{
			return GetEnabledDestinationsByServiceLevelAndFeature(_inkjetHT, out dest, serviceLevel, feature);
		}

		/// <summary>The enabled destinations of a kind whose service level offers the feature (a ServiceLevel column).</summary>
		private bool GetEnabledDestinationsByServiceLevelAndFeature(Hashtable kind, out string[] dest, int serviceLevel, string feature)
		{
			dest = null;
			StringCollection matchingDestinations;
			bool bSuccess = DestinationEnabled(kind, null, out matchingDestinations);
			
			if(bSuccess)
			{
				IBOFactory factory = new BOFactory();
				IRowCollection sl_RowCol = (IRowCollection)factory.GetBO("ServiceLevelCollection", false);
				if(sl_RowCol != null)
				{
					// Making the filter string for the rows to filter on. Disabled destination
					// rows are filtered out.
					StringBuilder filter = new StringBuilder();
					
					foreach(string destination in matchingDestinations)
					{
						filter.AppendFormat("'{0}',", EscapeFilterValue(destination));
					}
					filter.Length = filter.Length - 1;	// removing extraneous comma
					string filter_dest = filter.ToString();

					StringBuilder rowFilter = new StringBuilder();
					rowFilter.AppendFormat("[destination] in ({0}) and [servicelevel]={1} and [isenabled]=1 and [{2}]=1", filter_dest, serviceLevel, feature);
					
					IRow[] matchingRows = sl_RowCol.GetRows(true, rowFilter.ToString());
					bSuccess = (matchingRows.Length > 0);
					if(bSuccess)
					{
						dest = new string[matchingRows.Length];
						for (int i = 0; i < matchingRows.Length; i++)
						{
							dest[i] = (string)matchingRows[i]["destination"];
						}
					}
					if (sl_RowCol != null && !sl_RowCol.Disposed)
					{
						sl_RowCol.Dispose();
					}
				}
			}
			return bSuccess;
		}

		public bool GetEnabledDestinationsForMediaType(eMediaType eType, out string[] dest)
		{
			dest = null;
			
			StringCollection matchingDestinations;
			Hashtable listOfProps = new Hashtable(1);
			listOfProps.Add(
				Enum.Format(typeof(eDestinationProperty), eDestinationProperty.MediaType, "G"),
				eType);
			if (eType == eMediaType.MEDIA_TYPE_ANY)
				listOfProps = null;	// every enabled destination, whatever its media type
			
			bool bSuccess = DestinationEnabled(listOfProps, null, out matchingDestinations);
			if(bSuccess)
			{				
				dest = new string[matchingDestinations.Count];
				matchingDestinations.CopyTo(dest, 0);
			}			
			return bSuccess;
		}
		public bool GetEnabledDestinationsForMediaType(string eType, out string[] dest)
		{
			dest = null;
			
			StringCollection matchingDestinations;
			Hashtable listOfProps = new Hashtable(1);
			listOfProps.Add(
				Enum.Format(typeof(eDestinationProperty), eDestinationProperty.MediaType, "G"),
				eType);
			
			bool bSuccess = DestinationEnabled(listOfProps, null, out matchingDestinations);
			if(bSuccess)
			{				
				dest = new string[matchingDestinations.Count];
				matchingDestinations.CopyTo(dest, 0);
			}			
			return bSuccess;
		}
		public bool GetEnabledDestinationsForMediaType(eMediaType eType, out StringCollection dest)
		{
			dest = null;
			
			Hashtable listOfProps = new Hashtable(1);
			listOfProps.Add(
				Enum.Format(typeof(eDestinationProperty), eDestinationProperty.MediaType, "G"),
				eType);
			
			bool bSuccess = DestinationEnabled(listOfProps, null, out dest);
						
			return bSuccess;
		}
		public bool GetEnabledDestinationsForMediaType(string eTypes, out StringCollection dest)
		{
			dest = null;
			
			Hashtable listOfProps = new Hashtable(1);
			listOfProps.Add(
				Enum.Format(typeof(eDestinationProperty), eDestinationProperty.MediaType, "G"),
				eTypes);
			
			bool bSuccess = DestinationEnabled(listOfProps, null, out dest);
						
			return bSuccess;
		}


		public bool GetEnabledDestinationsForMediaType(eMediaType eType, int slotNumber, out string[] destinations)
		{
			bool mediaTypeEnabled = false;
			string[] mediaTypeDestinations;

			mediaTypeEnabled = GetEnabledDestinationsForMediaType(eType, out mediaTypeDestinations);

			destinations = null;

			if(mediaTypeEnabled)
			{
				return GetFulfilledLocationForDestinations(mediaTypeDestinations, slotNumber, out destinations);
			}

			return mediaTypeEnabled;

		}

		/// <summary>The slot as the multi-head helper keeps it (MultiheadHelper.DPSSlot is a uint).</summary>
		public bool GetEnabledDestinationsForMediaType(eMediaType eType, uint slotNumber, out string[] destinations)
		{
			return GetEnabledDestinationsForMediaType(eType, (int)slotNumber, out destinations);
		}

		public bool GetEnabledDestinationsForMediaType(string eType, uint slotNumber, out string[] destinations)
		{
			return GetEnabledDestinationsForMediaType(eType, (int)slotNumber, out destinations);
		}

		public bool GetEnabledDestinationsForMediaType(string eType, int slotNumber, out string[] destinations)
		{
			bool mediaTypeEnabled = false;
			string[] mediaTypeDestinations;

			mediaTypeEnabled = GetEnabledDestinationsForMediaType(eType, out mediaTypeDestinations);

			destinations = null;

			if(mediaTypeEnabled)
			{
				return GetFulfilledLocationForDestinations(mediaTypeDestinations, slotNumber, out destinations);
			}

			return mediaTypeEnabled;

		}

		private bool GetFulfilledLocationForDestinations(string[] mediaTypeDestinations, int slotNumber, out string[] destinations)
		{
			IRowCollection thisRowCollection = null;

			if(0 < mediaTypeDestinations.Length)
			{
				StringBuilder filter = new StringBuilder(string.Format("slotWhereFulfilled='{0}' AND (", slotNumber));
				int originalLength = filter.Length;

				foreach(string destination in mediaTypeDestinations)
				{
					if(originalLength != filter.Length)
					{
						filter.Append(" OR ");
					}
					filter.Append(string.Format("(destination='{0}')", EscapeFilterValue(destination)));
				}

				filter.Append(")");
				
				thisRowCollection = LocalFactory.GetBO("FulfilledLocationCollection", false) as IRowCollection;

				if(null != thisRowCollection)
				{
					thisRowCollection.GetRows(true, filter.ToString());
				}
			}

			bool destAvailable = ((thisRowCollection != null) && (thisRowCollection.RowCount > 0));
			ArrayList destArray = new ArrayList();

			if(destAvailable)
			{
				for(int i = 0; i < thisRowCollection.RowCount; ++i)
				{
					IRow thisRow = thisRowCollection[i];

					if(!destArray.Contains(thisRow["destination"]))
					{
						destArray.Add((string)thisRow["destination"]);
					}
				} // end for loop
			}

			destinations = (string[])destArray.ToArray(typeof(string));

			if ((thisRowCollection != null) && (!thisRowCollection.Disposed))
			{
				thisRowCollection.Dispose();
			}

			return destAvailable;
		}

		public bool GetDestinationEnabledForSlot(int slotNumber, string destination)
		{
			bool bFound = false;
			IRowCollection thisRowCollection = null;

			StringBuilder filter = new StringBuilder(string.Format("slotWhereFulfilled='{0}' AND (", slotNumber));
            filter.Append(string.Format("(destination='{0}')", EscapeFilterValue(destination)));
            filter.Append(")");
 
			thisRowCollection = LocalFactory.GetBO("FulfilledLocationCollection", false) as IRowCollection;

            if (null != thisRowCollection)
            {
                thisRowCollection.GetRows(true, filter.ToString());
            }


            if ((thisRowCollection != null) && (thisRowCollection.RowCount > 0))
            {
				bFound = true;

            }

            if ((thisRowCollection != null) && (!thisRowCollection.Disposed))
            {
                thisRowCollection.Dispose();
            }

			return bFound;
		}
		/// <summary>
		/// This method returns the default destination mgr sent to the app destination constructor
		/// </summary>
		/// <param name="eType"></param>
		/// <returns></returns>
		public Hashtable GetPropertiesForMediaType(eMediaType eType)
		{
			if (!Enum.IsDefined(typeof(eMediaType), eType))
			{
				throw new System.ArgumentOutOfRangeException();
			}

			Hashtable listOfProps = new Hashtable(1);
			listOfProps.Add(
				Enum.Format(typeof(eDestinationProperty), eDestinationProperty.MediaType, "G"),
				Enum.Format(typeof(eMediaType), eType, "G"));

			return listOfProps;
		}
		/// <summary>
		/// This method returns the default destination mgr for comma seperated media types
		/// </summary>
		/// <param name="eType"></param>
		/// <returns></returns>
		public Hashtable GetPropertiesForMediaType(string eTypes)
		{
			Hashtable listOfProps = new Hashtable(1);
			listOfProps.Add(
				Enum.Format(typeof(eDestinationProperty), eDestinationProperty.MediaType, "G"),
				eTypes);

			return listOfProps;
		}

		public bool GetBehindTheCounterForDestination(string dest)
		{
			bool behind = false;
			try
			{
				// We need to check for a matching entry, since skinny app will allow ENTER account before completing banking
				behind = (bool)GetServiceLevelField(
					1,									// service level
					dest,								// destination
					"DontCountPrints");					// Field to use for behind
			}
			catch(Exception e)
			{
				_log.LogErr("GetBehindTheCounterForDestination exception for {0} -- {1}", dest, e.ToString());
			}
			return behind;
		}
		public bool SetBehindTheCounterForDestination(string dest, bool behind)
		{
			Hashtable ht = new Hashtable();
			ht["DontCountPrints"] = behind;
			UpdateServiceLevel(new int[] {1}, dest, ht);
			return true;
		}

        /// <summary>
        /// Get the service level field's value. Returns null if the field value cannot be
        /// retrieved.
        /// </summary>
        /// <param name="serviceLevel">The service level.</param>
        /// <param name="destination">The destination.</param>
        /// <param name="fieldName">The field name.</param>
        /// <returns>
        /// The field value.
        /// </returns>
        public object GetServiceLevelField(int serviceLevel, string destination, string fieldName)
        {
            int[] serviceLevelIds = { serviceLevel };

            IRow[] rows = GetServiceLevels(serviceLevelIds, destination);

            object fieldValue = null;

            if (null != rows)
            {
                if (rows.Length < 1)
                {
                    _log.LogErr("DestinationMgr.GetServiceLevelField -> No rows were returned. No field value for '{0}' can be returned.", fieldName);
                }
                else if (1 < rows.Length)
                {
                    _log.LogWarn("DestinationMgr.GetServiceLevelField -> More than one row returned. Field value for '{0}' will be returned for the first row.", fieldName);
                }

                if (0 < rows.Length)
                {
                    try
                    {
                        fieldValue = rows[0][fieldName];
                    }
                    catch (System.Exception ex)
                    {
                        _log.LogErr("Exception getting field name '{0}'.\n{1}", fieldName, ex.ToString());
                        fieldValue = null;
                    }
                }
            }
            return fieldValue;
        }

        /// <summary>
        /// Set service level field values. If more than one field is specified and one of the fields
        /// cannot be written to, a warning is logged. We will not fail the entire method.
        /// </summary>
        /// <param name="serviceLevel">The service level.</param>
        /// <param name="destination">The destination.</param>
        /// <param name="fieldsToUpdate">The fields to update.</param>
        public void UpdateServiceLevel(uint slot, string destination, Hashtable fieldsToUpdate)
        {
            IRow[] rowsToUpdate = GetServiceLevels(slot, destination);

            SetServiceLevelTableFields(rowsToUpdate, fieldsToUpdate);
        }

        /// <summary>
        /// Set service level field values. If more than one field is specified and one of the fields
        /// cannot be written to, a warning is logged. We will not fail the entire method.
        /// </summary>
        /// <param name="serviceLevel">The service level.</param>
        /// <param name="destination">The destination.</param>
        /// <param name="fieldsToUpdate">The fields to update.</param>
        public void UpdateServiceLevel(int[] serviceLevelIds, string destination, Hashtable fieldsToUpdate)
        {            
            IRow[] rowsToUpdate = GetServiceLevels(serviceLevelIds, destination);

            SetServiceLevelTableFields(rowsToUpdate, fieldsToUpdate);
        }

        /// <summary>
        /// Return true if there is at least one ServiceLevel row associated with the specified
        /// destination.
        /// </summary>
        /// <param name="destination">The destination.</param>
        /// <returns>
        /// True if there is at least one ServiceLevel row associated with the specified
        /// destination.
        /// </returns>
        public bool AnyServiceLevelExists(uint slot, string destination)
        {
            int[] serviceLevelsToReturn = GetServiceLevelsForSlot(slot, destination);

            return (serviceLevelsToReturn != null && 0 < serviceLevelsToReturn.Length);
        }
        
        /// <summary>
        /// Retrieves an array of existing service levels associated with the specified destination.
        /// </summary>
        /// <param name="destination">The destination name.</param>
        /// <returns>
        /// an array of service levels associated with the destination.
        /// </returns>
        public int[] GetServiceLevelsForDestination(string destination)
        {
            ArrayList serviceLevels = new ArrayList();

            // Get the service level from the fulfilled location table.
            IBOFactory boFactory = new BOFactory();
            IRowCollection slRowCol = boFactory.GetBO("FulfilledLocationCollection", false) as IRowCollection;
            if (null != slRowCol)
            {
                foreach (IRow aRow in slRowCol.GetRows(true, string.Format("destination='{0}'", EscapeFilterValue(destination))))
                {                    
                    object svRow = aRow["serviceLevel"];
                    if (null != svRow)
                    {
                        int iRowID = (int)svRow; // unboxing
                        if (!serviceLevels.Contains(iRowID))
                        {
                            serviceLevels.Add(iRowID);
                        }
                    }
                }
            }

            int[] serviceLevelsToReturn = new int[0];
            if (null != serviceLevels && 0 < serviceLevels.Count)
            {
                serviceLevelsToReturn = (int[])(serviceLevels.ToArray(typeof(int)));
            }

            if (null != slRowCol && !slRowCol.Disposed)
            {
                slRowCol.Dispose();
            }

            return serviceLevelsToReturn;
        }

        /// <summary>
        /// Set service level field values. If more than one field is specified and one of the fields
        /// cannot be written to, a warning is logged. We will not fail the entire method.
        /// </summary>
        /// <param name="mediaType">the media type</param>
        /// <param name="fieldsToUpdate">The fields to update.</param>
        public void UpdateServiceLevel(uint slot, eMediaType mediaType, Hashtable fieldsToUpdate)
        {
            string[] dests;
            if (GetEnabledDestinationsForMediaType(mediaType, out dests))
            {
                foreach (string destination in dests)
                {
                    UpdateServiceLevel(slot, destination, fieldsToUpdate);
                }
            }
        }

        /// <summary>
        /// Set service level field values. If more than one field is specified and one of the fields
        /// cannot be written to, a warning is logged. We will not fail the entire method.
        /// </summary>
        /// <param name="mediaType">the media type</param>
        /// <param name="fieldsToUpdate">The fields to update.</param>
        public void UpdateServiceLevel(int[] serviceLevelIds, eMediaType mediaType, Hashtable fieldsToUpdate)
        {
            string[] dests;
            if (GetEnabledDestinationsForMediaType(mediaType, out dests))
            {
                foreach (string destination in dests)
                {
                    UpdateServiceLevel(serviceLevelIds, destination, fieldsToUpdate);
                }
            }
        }

		/// <summary>
		/// Checks for the presence of a thermal printer
		/// </summary>
		/// <returns></returns>

		public bool ThermalDestinationAvailable()
		{
			return DestinationAvailable(_thermalHT);
		}

		public bool ThermalA6DestinationAvailable()
		{
			return DestinationAvailable(_thermalA6HT);
		}

		public bool ThermalA6DestinationAvailable(bool behindTheCounter)
		{
			Hashtable props = (Hashtable)_thermalA6HT.Clone();
			if(behindTheCounter)
			{
				props.Add(eDestinationProperty.BehindTheCounter, "true");
			}

			return DestinationAvailable(props);
		}

		public bool Thermal5x7on6x8Printer()
		{
			return ThermalA6Destination6x8SizeAvailable("5x7");
		}

		public bool Thermal6x8on6x8Printer()
		{
			return ThermalA6Destination6x8SizeAvailable("6x8");
		}

		public bool ThermalA6Destination6x8SizeAvailable()
		{
			return ThermalA6Destination6x8SizeAvailable(null);
		}

		public bool ThermalA6Destination6x8SizeAvailable(string prodID)
		{
			double[] maxWidth;
			double[] maxHeight;
			string[] destinations;
			string cacheKey = (prodID == null) ? string.Empty : prodID;

			// Lookup id in dictionary.
			lock (_dictionaryLock)
			{
				if (_sizeDictionary.ContainsKey(cacheKey))
				{
					return _sizeDictionary[cacheKey];
				}
			}

			bool available = DestinationAvailable(_thermalA6HT, null, out destinations, out maxWidth, out maxHeight);
			// if I dont have any thermal, then return false
			if(!available)
			{
				lock (_dictionaryLock)
				{
					_sizeDictionary[cacheKey] = false;
				}

				return false;
			}

			IBOFactory factory = new BOFactory();
			IRowCollection pdc = (IRowCollection)factory.GetBO("ProductDestinationCollection");
			for(int i = 0; i < destinations.Length; ++i)
			{
				string dest = destinations[i];
				if(maxWidth[i] >= 6 && maxHeight[i] >= 8)
				{
					// if we don't care about the size, return true
					if(prodID == null)
					{
						lock (_dictionaryLock)
						{
							_sizeDictionary[cacheKey] = true;
						}

						if ((pdc != null) && (!pdc.Disposed))
						{
							pdc.Dispose();
						}

						return true;
					}

					IRow[] rows = pdc.FindRows("Destination='" + EscapeFilterValue(dest) + "' AND isenabled=1 AND ProductId='" + EscapeFilterValue(prodID) + "'");
					if(rows != null && rows.Length > 0)
					{
						lock (_dictionaryLock)
						{
							_sizeDictionary[cacheKey] = true;
						}

						if ((pdc != null) && (!pdc.Disposed))
						{
							pdc.Dispose();
						}

						return true;
					}
				}
			}

			// Nothing good.  All false.
			lock (_dictionaryLock)
			{
				_sizeDictionary[cacheKey] = false;
			}

			if ((pdc != null) && (!pdc.Disposed))
			{
				pdc.Dispose();
			}

			return false;
		}

		public bool PhotoBookProductAvailable()
		{
			string enablerSection = "EnablerList";

			if (Config.Cfg.ValueExists(enablerSection, "PhotoBook") && Config.Cfg.GetBool(enablerSection, "PhotoBook", false))
			{
				return true;
			}

			return false;
		}

		public bool ThermalA4DestinationAvailable()
		{
			return DestinationAvailable(_thermalA4HT);
		}

		public bool ThermalA4DestinationAvailable(bool behindTheCounter)
		{
			Hashtable props = new Hashtable();
			props = (Hashtable)_thermalA4HT.Clone();
			if(behindTheCounter)
			{
				props.Add(eDestinationProperty.BehindTheCounter, "true");
			}

			return DestinationAvailable(props);
		}
		/// <summary>
		/// Checks for the presence of the lab printer
		/// </summary>
		/// <returns></returns>
		public bool LabDestinationAvailable()
		{
			return IsEnabledLabDestination(null);
		}

		public bool MultiHeadDestinationAvailable()
		{
			return DestinationAvailable(_multiheadHT);
		}
		/// <summary>
		/// returns true if 1 or more destinations are available for the passed in properties
		/// </summary>
		/// <param name="listOfProps"></param>
		/// <returns></returns>
		public bool DestinationAvailable(Hashtable listOfProps)
		{
			string[] matchingDestinations;

			return DestinationAvailable(listOfProps, null, out matchingDestinations);
		}
		/// <summary>
		/// returns true if 1 or more destinations are available for the passed in properties for a subSet of destinations
		/// </summary>
		/// <param name="listOfProps"></param>
		/// <param name="destinations"></param>
		/// <returns></returns>
		public bool DestinationAvailable(Hashtable listOfProps, string[] destinations)
		{
			string[] matchingDestinations;

			return DestinationAvailable(listOfProps, destinations, out matchingDestinations);
		}

		/// <summary>
		/// returns true if 1 or more destinations are available for the passed in properties for a subSet of destinations, and return the matchingDestinations
		/// </summary>
		/// <param name="listOfProps"></param>
		/// <param name="destinations"></param>
		/// <param name="matchingDestinations"></param>
		/// <returns></returns>
		public bool DestinationAvailable(Hashtable listOfProps, string[] destinations, out string[] matchingDestinations)
		{
			double[] maxWidthDest;
			double[] maxHeightDest;
			bool bReturn = DestinationAvailable(listOfProps, destinations, out matchingDestinations, out maxWidthDest, out maxHeightDest);
			return bReturn;
		}

		[Obsolete("Use SetFulfilledLocation instead")]
		public bool SetHostSlotDestinationMapEntry(int slot, string destination) 
		{
			return false;
		}

		[Obsolete("Use SetFulfilledLocation instead")]
		public bool ClearHostSlotDestinationMapEntry(int slot, string destination) 
		{			
			return false;
		}

		[Obsolete("Use SetFulfilledLocation instead")]
		public bool SetLocalSlotDestinationMapEntry(int slot, string destination) 
		{			
			return false;
		}

		[Obsolete("Use SetFulfilledLocation instead")]
		public bool ClearLocalSlotDestinationMapEntry(int slot, string destination) 
		{
			return false;
		}

		[Obsolete("Call SetFulfilledLocation directly")]
		public bool SetSlotWhereFulfilled(string destination, int slot)
		{
			return SetFulfilledLocation(destination, 0, slot);
		}

		public int GetSlotWhereFulfilled(string destination)
		{
			return GetFulfilledLocation(destination, 0);
		}

		public bool SetFulfilledLocation(string destination, int serviceLevel, int slot)
		{
			IBOFactory factory = new BOFactory();
			IRowCollection row = (IRowCollection)factory.GetBO("FulfilledLocationCollection", true);
			row.GetRows(true, "Destination='" + EscapeFilterValue(destination) + "'");

			string serviceLevelString = " is NULL";

			if(serviceLevel > 0)
			{
				serviceLevelString = "=" + serviceLevel;
			}

			IRow[] matchingRows = row.FindRows("serviceLevel" + serviceLevelString);

			IRow setRow = null;

			if(matchingRows.Length < 1)
			{
				// no matches found, add one.
				setRow = row.AddRow();
				setRow["Destination"] = destination;
				if(serviceLevel > 0)
					setRow["serviceLevel"] = serviceLevel;
			}
			else
			{
				setRow = matchingRows[0];
			}

			setRow["slotWhereFulfilled"] = slot;
			setRow.Update();

			if ((row != null) && (!row.Disposed))
			{
				row.Dispose();
			}

			return true;
		}

		public int GetFulfilledLocation(string destination, int serviceLevel)
		{
			IBOFactory factory = new BOFactory();
			IRowCollection row = (IRowCollection)factory.GetBO("FulfilledLocationCollection", true);
			row.GetRows(true, "Destination='" + EscapeFilterValue(destination) + "'");

			string serviceLevelString = " is NULL";

			if(serviceLevel > 0)
			{
				serviceLevelString = "=" + serviceLevel;
			}

			IRow[] matchingRows = row.FindRows("serviceLevel" + serviceLevelString);
			int retValue = -1;
			if(matchingRows.Length >= 1)
			{
				retValue = (int)matchingRows[0]["slotWhereFulfilled"];
			}

			if ((row != null) && (!row.Disposed))
			{
				row.Dispose();
			}

			return retValue;
		}
		#endregion  // public methods

		#region private methods
		/// <summary>
		/// initializes all the member variables
		/// </summary>
		private void init()
		{
			GetDestinationsOfType(_labHT, out _labDestinations);
			GetDestinationsOfType(_thermalHT, out _thermalDestinations);
			GetDestinationsOfType(_cdHT, out _cdDestinations);
			GetDestinationsOfType(_dvdHT, out _dvdDestinations);
			GetDestinationsOfType(_photoGiftHT, out _photoGiftDestinations);
			GetDestinationsOfType(_laserHT, out _laserDestinations);
			GetDestinationsOfType(_inkjetHT, out _inkjetDestinations);

			//Collect demo mode setting
			string demoModeString = System.Configuration.ConfigurationSettings.AppSettings["DemoMode"];
			if (demoModeString!=null && !demoModeString.Equals("") && Boolean.Parse(demoModeString))
			{
				_DemoMode = true;
			}
		}

		/// <summary>
		/// Doubles single quotes so a value can be placed inside a quoted filter literal.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static string EscapeFilterValue(object value)
		{
			if (value == null)
			{
				return null;
			}
			return value.ToString().Replace("'", "''");
		}

		/// <summary>
		/// assigns the ids matching to the proper media type/object
		/// </summary>
		/// <param name="listOfProps"></param>
		/// <returns></returns>
		private bool GetDestinationsOfType(Hashtable listOfProps, out StringCollection destinations)
		{
			bool bAvailable = false;
			destinations = null;

			StringBuilder filter = new StringBuilder();

			IBOFactory factory = new BOFactory();
			IRowCollection row;
			if (listOfProps == null)
			{
				row = (IRowCollection)factory.GetBO("ProductDestinationPropertyCollection", true);
			}
			else
			{
				row = (IRowCollection)factory.GetBONoRows("ProductDestinationPropertyCollection");
				IDictionaryEnumerator myEnumerator = listOfProps.GetEnumerator();
				string query;

				while (myEnumerator.MoveNext())
				{
					query = "(PropertyName='" + EscapeFilterValue(myEnumerator.Key) + "' AND PropertyValue='" + EscapeFilterValue(myEnumerator.Value) + "')";
					string[] values = myEnumerator.Value.ToString().Split(',');
					if (values.Length > 1)
					{
						string OR_query = "(";

						for (int i = 0; i < values.Length; i++)
						{
							if (i > 0)
							{
								OR_query += " OR ";
							}
							OR_query += "(PropertyName='" + EscapeFilterValue(myEnumerator.Key) + "' AND PropertyValue='" + EscapeFilterValue(values[i]) + "')";
						}
						OR_query += ")";
						query = OR_query;
					}

					row.GetRows(true, query);

					if(row.RowCount <= 0)
					{
						// AND function, so if we get a FALSE return on ANY of the PropertyName='x' AND PropertyValue='y' then we know that it doesn't exist, so we can just break
						bAvailable = false;
						break;
					}
					else
					{
						// we need to filter other rows out of this collection that may not meet the requirements of the(Hashtable)listOfProps
						// but are still there
						string Destination = row.BuildFilterFromCollection("Destination", "Destination");
						if(Destination.Length > 0)
						{
							if(filter.Length > 0)
							{
								filter.Append(" AND (" + Destination + ")");
							}
							else
							{
								filter.Append(" (" + Destination + ")");
							}
						}
					}
				}

				if (row.RowCount > 0)
					row.GetRows(true, filter.ToString());
			}

			// need an empty string collection
			destinations = new StringCollection();

			// use distinct because we could find the same destination in the PropertyCollection more than once
			// do not use rows[i]["Destination"].ToString() because a stringcollection cannot contain dups.
			// if a dup is added to a string collection, then the string collection becomes invalid
			IRow[] rows = row.FindRows();
			foreach (IRow aRow in rows)
			{
				string tmpStr = (string)aRow["Destination"];
				if(!destinations.Contains(tmpStr))
				{
					destinations.Add(tmpStr);
				}
				bAvailable = true;
			}

			if ((row != null) && (!row.Disposed))
			{
				row.Dispose();
			}

			return bAvailable;
		}

		/// <summary>
		/// Use this method to check if any destinations are enabled.
		/// </summary>
		/// <param name="enabledDestinations"></param>
		/// <returns></returns>
		public bool DestinationEnabled(out StringCollection enabledDestinations)
		{
			return DestinationEnabled(null, null, out enabledDestinations);
		}
		
		public bool DestinationEnabled(Hashtable listOfProps, out StringCollection enabledDestinations)
		{
			return DestinationEnabled(listOfProps, null, out enabledDestinations);
		}
		/// <summary>
		/// Returns a collection of enabled destinations
		/// </summary>
		/// <param name="enabledDestinations"></param>
		/// <returns></returns>
		private bool DestinationEnabled(Hashtable listOfProps, string[] destinations,
			out StringCollection enabledDestinations)
		{
			enabledDestinations = null;
			IRowCollection destRow = null;
			try
			{
                if (!KeepCache)
                {
                    IBOFactory factory = new BOFactory();
                    destRow = (IRowCollection)factory.GetBO("ProductDestinationPropertyCollection", true);
                }
                else
                {
					destRow = _cachedProdDestPropCollection;
                }
				IRow[] enabledRows;

				if(matchingEnabledDestinations(listOfProps, destinations, destRow, out enabledRows))
				{
					enabledDestinations = new StringCollection();

				
					foreach(IRow aRow in enabledRows)
					{
						string tmpStr = (string)aRow["Destination"];

						enabledDestinations.Add(tmpStr);
					}

					return(enabledDestinations.Count > 0);
				}

				return false;
			}
			catch (Exception e)
			{
				_log.LogErr("Error on DestinationEnabled: " + e.ToString());
				return false;
			}
			finally
			{
                if (!KeepCache && destRow != null && !destRow.Disposed)
                {
                    destRow.Dispose();
                }
			}
		}

		/// <summary>
		/// Returns a collection of disabled destinations
		/// </summary>
		/// <param name="enabledDestinations"></param>
		/// <returns></returns>
		private bool DestinationDisabled(Hashtable listOfProps, string[] destinations,
			out StringCollection disabledDestinations)
		{
			disabledDestinations = null;
			IRowCollection destRow = null;
			try
			{
				IBOFactory factory = new BOFactory();
				destRow = (IRowCollection)factory.GetBO("ProductDestinationPropertyCollection", true);
				IRow[] matchingDisabledDestinations;

				if(matchingDestinations(listOfProps, destinations, destRow, out matchingDisabledDestinations, false))
				{
					disabledDestinations = new StringCollection();

				
					foreach(IRow aRow in matchingDisabledDestinations)
					{
						string tmpStr = (string)aRow["Destination"];

						disabledDestinations.Add(tmpStr);
					}

					return (disabledDestinations.Count > 0);
				}
				
				return false;
			}
			catch (Exception e)
			{
				_log.LogErr("Error on DestinationDisabled: " + e.ToString());
				return false;
			}
			finally
			{
				if (destRow != null && !destRow.Disposed)
				{
					destRow.Dispose();
				}
			}
		}

		private bool matchingEnabledDestinations(Hashtable listOfProps, string[] destinations,
			IRowCollection prodDestPropCol, out IRow[] matches)
		{
			return matchingDestinations(listOfProps, destinations, prodDestPropCol, out matches, true);
		}

		/// <summary>
		/// Returns IRow[] of the entire matrix of destinations that meet the required criteria
		/// </summary>
		/// <param name="listOfProps"></param>
		/// <param name="destinations"></param>
		/// <param name="prodDestPropCol"></param>
		/// <param name="matches"></param>
		/// <param name="FindEnabled"></param>
		/// <returns></returns>
		private bool matchingDestinations(Hashtable listOfProps, string[] destinations,
			IRowCollection prodDestPropCol, out IRow[] matches, bool FindEnabled)
		{
			matches = new IRow[0];
			try
			{
				StringBuilder bldr = new StringBuilder();
				if (destinations != null)
				{
					bldr.Append(MakeQueryFrag("Destination",destinations));
				}
				
				bldr.AppendFormat("{0}PropertyName='enabled' AND PropertyValue='{1}'",((bldr.Length > 0)?"AND ":""), FindEnabled);

				IRow[] specifiedDestinations = prodDestPropCol.FindRows(bldr.ToString());

				if(specifiedDestinations.Length == 0)
				{
					return false;	
				}

				if(listOfProps != null)
				{
					// We need to filter out any destinations that don't match listprop
					string[] matchedNames = new string[specifiedDestinations.Length];

					for(int i = 0; i < specifiedDestinations.Length; ++i)
					{
						matchedNames[i] = (string)specifiedDestinations[i]["Destination"];
					}
					bldr.Clear();
					
					bldr.Append(MakeQueryFrag("Destination", matchedNames));
					
					IDictionaryEnumerator myEnumerator = listOfProps.GetEnumerator();

					while (myEnumerator.MoveNext())
					{
						// add in the query for the PropertyName=x
						bldr.Append(" AND " + MakeQueryFrag(PropertyNameValue,new string[] { myEnumerator.Key.ToString() }));
						
						// add in the query for the PropertyValue=y from 'singlefilm,doublefilm'
						bldr.Append(" AND " + MakeQueryFrag("PropertyValue",myEnumerator.Value.ToString().Split(',')));
					}

					matches = prodDestPropCol.FindRows(bldr.ToString());
				}
				else
				{
					matches = specifiedDestinations;
				}

				return true;
			}
			catch (Exception e)
			{
				_log.LogErr("Error finding matching destinations: " + e.ToString());
				return false;
			}
		}

		private string MakeQueryFrag(string fieldName, string[] values)
		{
			StringBuilder thisBldr = new StringBuilder();
			if(fieldName != null && 0 < fieldName.Length
				&& values != null && 0 < values.Length)
			{
				if(1 == values.Length)
				{
					thisBldr.AppendFormat("[{0}]='{1}'", fieldName, EscapeFilterValue(values[0]));
				}
				else
				{
					thisBldr.AppendFormat("[{0}] in (", fieldName);
					for(int i = 0; i < values.Length - 1; ++i)
					{
						thisBldr.AppendFormat("'{0}',", EscapeFilterValue(values[i]));
					}
					thisBldr.AppendFormat("'{0}')", EscapeFilterValue(values[values.Length - 1]));
				}
			}

			return thisBldr.ToString();
		}

        /// <summary>
        /// Get the ServiceLevel table rows for the specified destination.
        /// </summary>
        /// <param name="serviceLevel">The service level.</param>
        /// <param name="destination">The destination name.</param>
        /// <returns>All ServiceLevel table rows for the specified destination.</returns>
        public int[] GetServiceLevelsForSlot(uint slot, string destination)
        {
            ArrayList serviceLevels = new ArrayList();

            // Get the service level from the fulfilled location table.
            IBOFactory boFactory = new BOFactory();
            IRowCollection slRowCol = boFactory.GetBO("FulfilledLocationCollection", false) as IRowCollection;            
            if (null != slRowCol)
            {
                foreach (IRow aRow in slRowCol.GetRows(true, string.Format("destination='{0}' AND slotWhereFulfilled='{1}'", EscapeFilterValue(destination), slot)))
                {
                    object svRow = aRow["serviceLevel"];
                    if (null != svRow)
                    {
                        int iRowID = (int)svRow; // unboxing
                        if (!serviceLevels.Contains(iRowID))
                        {
                            serviceLevels.Add(iRowID);
                        }
                    }
                }
            }

            int[] serviceLevelsToReturn = new int[0];
            if (null != serviceLevels && 0 < serviceLevels.Count)
            {
                serviceLevelsToReturn = (int[])(serviceLevels.ToArray(typeof(int)));
            }

            if (null != slRowCol && !slRowCol.Disposed)
            {
                slRowCol.Dispose();
            }

            return serviceLevelsToReturn;
        }

        private IRow[] GetServiceLevels(uint slot, string destination)
        {
            int[] serviceLevelsToReturn = GetServiceLevelsForSlot(slot, destination);

            return GetServiceLevels(serviceLevelsToReturn, destination);
        }

        /// <summary>
        /// Get the ServiceLevel table rows for the specified destination.
        /// </summary>
        /// <param name="serviceLevelIds">an int array of service levelIds.</param>
        /// <param name="destination">The destination name.</param>
        /// <returns>All ServiceLevel table rows for the specified destination.</returns>
        private IRow[] GetServiceLevels(int[] serviceLevelIds, string destination)
        {
            IRow[]  rowsToReturn = new IRow[0];

            if (null != serviceLevelIds && 0 < serviceLevelIds.Length)
            {
                StringBuilder expression = new StringBuilder();
                expression.AppendFormat("destination='{0}' AND (", EscapeFilterValue(destination));
                for (int svRowIndex = 0; svRowIndex < serviceLevelIds.Length; ++svRowIndex)
                {
                    // If the service level is not assigned, Qt uses -1 as that value.
                    if (-1 == serviceLevelIds[svRowIndex])
                    {
						expression.AppendFormat("ServiceLevel IS NULL");
                    }
                    else
                    {
						expression.AppendFormat("ServiceLevel='{0}'", serviceLevelIds[svRowIndex].ToString());
                    }
					
                    if (svRowIndex < serviceLevelIds.Length - 1)
                    {
                        expression.Append(" OR ");
                    }
                    else
                    {
					    expression.Append(")");
                    }
                }

                IBOFactory boFactory = new BOFactory();
                IRowCollection slRowCol = boFactory.GetBO("ServiceLevelCollection", false) as IRowCollection;
                if (null != slRowCol)
                {
                    rowsToReturn = slRowCol.GetRows(true, expression.ToString());
                }
            }

            return rowsToReturn;
        }

        /// <summary>
        /// Set field values in the specified rows.
        /// </summary>
        /// <param name="rowsToUpdate">an array of rows to set field values.</param>
        /// <param name="fieldsToUpdate">the field values to set.</param>
        private void SetServiceLevelTableFields(IRow[] rowsToUpdate, Hashtable fieldsToUpdate)
        {
            if (null != rowsToUpdate && 0 < rowsToUpdate.Length)
            {
                for (int i = 0; i < rowsToUpdate.Length; ++i)
                {
                    IRow rowToUpdate = rowsToUpdate[i];

                    bool bWriteAllFields = true;

                    // Set the field values.
                    foreach (DictionaryEntry entry in fieldsToUpdate)
                    {
                        try
                        {
                            string fieldName = (string)entry.Key;
                            rowToUpdate[fieldName] = entry.Value;
                        }
                        catch (System.Exception ex)
                        {
                            bWriteAllFields = false;
                            _log.LogErr("Failed to update the ServiceLevel table. Field name: '{0}'. Field value: '{1}'.\n{2}", (string)entry.Key, entry.Value.ToString(), ex.ToString());
                        }
                    }

                    if (bWriteAllFields)
                    {
                        rowToUpdate.Update(false);
                    }
                }
            }
        }

		private IBOFactory HostFactory
		{
			get
			{
				string hostDbName = MultiheadHelper.MultiheadHelper.GetDatabaseName(MultiheadHelper.MultiheadHelper.HostSlot);
				IBOFactory boFactory = new BOFactory(hostDbName);
				return boFactory;
			}
		}
		private IBOFactory LocalFactory
		{
			get
			{
				IBOFactory boFactory = new BOFactory();
				return boFactory;
			}
		}
		/// <summary>
		/// Returns true if there is at least one destination the meets the criteria.
		/// The arrays of matches are the destination name, max width, and maxWidth.
		/// </summary>
		/// <param name="listOfProps">properties to match</param>
		/// <param name="destinations">optional list of destinations to consider in filter.
		/// if null, we'll use all destinations</param>
		/// <param name="matchingDestinations">results of filtered query</param>
		/// <param name="maxWidthDest">max width associated with each destination</param>
		/// <param name="maxHeightDest">max height associated with each destination.</param>
		/// <returns></returns>
		public bool DestinationAvailable(Hashtable listOfProps, string[] destinations,
			out string[] matchingDestinations, out double[] maxWidthDest, out double[] maxHeightDest)
		{
			return DestinationAvailable(listOfProps, destinations, out matchingDestinations, out maxWidthDest, out maxHeightDest, null);
		}

		public bool DestinationAvailable(Hashtable listOfProps, string[] destinations,
			out string[] matchingDestinations, out double[] maxWidthDest, out double[] maxHeightDest,
			IBOFactory aFactory)
		{
			IBOFactory factory;
			bool ignoreBTC = false;		// special case flag
			// SV 6.3
			if(aFactory != null)
            {
				factory = aFactory;
            }
			else
            {
				factory = new BOFactory();				
            }
			matchingDestinations = null;
			maxWidthDest = null;
			maxHeightDest = null;

			if(listOfProps != null && listOfProps.Contains(eDestinationProperty.BehindTheCounter))
			{
				ignoreBTC = true;
				// This is a special case of destination available, pruning out destinations for accounts because of BTC incompat

				string[] destInDB = null;
				IRowCollection slRows = null;

				try
				{
                    if (!KeepCache || this._cachedServiceLevelCollection == null)
                    {
                        slRows = (IRowCollection)factory.GetBO("ServiceLevelCollection", true);
                        slRows.GetRows(true);
                    }
                    
                    if (KeepCache)
					{
						if (_cachedServiceLevelCollection == null)
						{
							_cachedServiceLevelCollection = slRows;
						}
						else
						{
							slRows = _cachedServiceLevelCollection;
						}
					}

					ArrayList dests = new ArrayList();
					ArrayList matchMaxW = new ArrayList();
					ArrayList matchMaxH = new ArrayList();

					// If destinations are null, we must search all destinations because this is a generic call
					if(null == destinations || destinations.Length == 0)
					{
						IRowCollection pdpTable = null;
						if (!KeepCache)
						{
							pdpTable  = (IRowCollection)factory.GetBO("ProductDestinationPropertyCollection", true);
						}
						else
						{
							pdpTable = _cachedProdDestPropCollection;
						}

						Hashtable thisListOfProps = (Hashtable)listOfProps.Clone();
						thisListOfProps.Remove(eDestinationProperty.BehindTheCounter);
						IRow[] enabledRows;

                        matchingEnabledDestinations(thisListOfProps, destinations, pdpTable, out enabledRows);

						int i = 0;
						destInDB = new string[enabledRows.Length];

						foreach(IRow aRow in enabledRows)
						{
							string name = (string)aRow["Destination"];			
							destInDB[i] = name;
							++i;
						}
						
						if (!KeepCache && pdpTable != null && !pdpTable.Disposed)
						{
							pdpTable.Dispose();
						}
					}
					else
					{
						destInDB = destinations;					
					}

					for(int i = 0; i < destInDB.Length; ++i)
					{
						IRow[] rows = null;
						rows = slRows.FindRows("ServiceLevel='2' AND Destination='" + EscapeFilterValue(destInDB[i]) + "'");

						if(null == rows || rows.Length > 0)
						{
							foreach(IRow aRow in rows)
							{
								double width = (double)aRow["MaxPrintWidth"];
								double height = (double)aRow["MaxPrintHeight"];
								dests.Add(destInDB[i]);
								matchMaxW.Add(width);
								matchMaxH.Add(height);
							}
						}
					}

					// condense the arrays to the proper match sizes
					matchingDestinations = new string[dests.Count];
					dests.CopyTo(matchingDestinations);
					maxWidthDest = new double[matchMaxW.Count];
					matchMaxW.CopyTo(maxWidthDest);
					maxHeightDest = new double[matchMaxH.Count];
					matchMaxH.CopyTo(maxHeightDest);

					int matchCount = dests.Count;

					return (matchCount > 0);
				}
				catch(Exception e)
				{
					_log.LogDebug("Exception in DestinationAvailable. " + e.ToString());
					return false;
				}
				finally
				{
					if (!KeepCache && slRows != null && !slRows.Disposed)
					{
						slRows.Dispose();
					}
				}
			}
			else
			{
				IRowCollection destRow = null;
				try
				{
                    if (!KeepCache)
                    {
                        destRow = (IRowCollection)factory.GetBO("ProductDestinationPropertyCollection", true);
                    }
                    else
                    {
						destRow = _cachedProdDestPropCollection;
                    }
					IRow[] enabledRows;

                    matchingEnabledDestinations(listOfProps, destinations, destRow, out enabledRows);

					ArrayList doubleSharpDests = new ArrayList();
					ArrayList doubleMaxW = new ArrayList();
					ArrayList doubleMaxH = new ArrayList();

					foreach(IRow aRow in enabledRows)
					{
						string name = (string)aRow["Destination"];
						// first try to get the max capabilities from the application
						// so we can support printers
						if(IsThermalDestination(name) || IsLaserDestination(name) || IsInkJetDestination(name))
						{
							if(!_DemoMode)
							{
								double width;
								double height;
								if(!DestinationMaxCapabilites(name, out width, out height, ignoreBTC))
								{
									continue;
								}

								doubleSharpDests.Add(name);
								doubleMaxW.Add(width);
								doubleMaxH.Add(height);
							}
							else
							{
								doubleSharpDests.Add(name);
								doubleMaxW.Add(_ThermalMaxWidth);
								doubleMaxH.Add(_ThermalMaxHeight);
							}
						}
						else // otherwise use the default max capabilities
						{
							doubleSharpDests.Add(name);
							doubleMaxW.Add(_ThermalMaxWidth);
							doubleMaxH.Add(_ThermalMaxHeight);
						}
					}

					// condense the arrays to the proper match sizes
					matchingDestinations = new string[doubleSharpDests.Count];
					doubleSharpDests.CopyTo(matchingDestinations);
					maxWidthDest = new double[doubleMaxW.Count];
					doubleMaxW.CopyTo(maxWidthDest);
					maxHeightDest = new double[doubleMaxH.Count];
					doubleMaxH.CopyTo(maxHeightDest);

					int matchCount = doubleSharpDests.Count;

					return (matchCount > 0);
				}
				catch(Exception e)
				{
					_log.LogErr("Exception in DestinationAvailable. " + e.ToString());
					return false;
				}
				finally
				{
                    if (!KeepCache && destRow != null && !destRow.Disposed)
                    {
                        destRow.Dispose();
                    }
				}
			}
		}

		private bool IsMyPrinter(string dest)
		{
			// SV 6.2 BEGIN
			// This method overlaps with SetFulfilledLocation, and the function we use 
			// to determine if we are the fulfillers
			return AnyServiceLevelExists(MultiheadHelper.MultiheadHelper.SlotNumber, dest);
			// SV 6.2 END
		}

		
		public bool IsLabDestination(string dest)
		{
			return (_labDestinations.Contains(dest));
		}

		/// <summary>
		/// Helper function-should only be used if you know the capability of the destination OR you want to use the PrintTray 
		/// destination-used by thermalprinter
		/// </summary>
		/// <param name="dest"></param>
		/// <returns></returns>
		public bool IsThermalDestination(string dest)
		{
			return (_thermalDestinations.Contains(dest));
		}

		public bool IsLaserDestination(string dest)
		{
			return (_laserDestinations.Contains(dest));
		}

		public bool IsInkJetDestination(string dest)
		{
			return (_inkjetDestinations.Contains(dest));
		}

		/// <summary>A destination that prints transfers (mugs and other gifts; media type "transfer").</summary>
		public bool IsTransferDestination(string dest)
		{
			return string.Equals(GetPropertyForDestination(dest, eDestinationProperty.MediaType.ToString()), "transfer", StringComparison.OrdinalIgnoreCase);
		}

		public bool IsCDDestination(string dest)
		{
			return (_cdDestinations.Contains(dest));
		}

		public bool IsDVDDestination(string dest)
		{
			return (_dvdDestinations.Contains(dest));
		}

		public bool IsPhotoGiftDestination(string dest)
		{
			return (_photoGiftDestinations.Contains(dest));
		}

		public void ClearDestinationCache()
		{
			// Clear the relevant caches.
			lock (_dictionaryLock)
			{
				_destDictionary.Clear();
				_sizeDictionary.Clear();
			}
		}

		public bool DestinationMaxCapabilites(string destination, out double maxWidth, out double maxHeight)
		{
			ClearDestinationCache();

			return DestinationMaxCapabilites(destination, out maxWidth, out maxHeight, false, false);
		}

		public bool DestinationMaxCapabilites(string destination, out double maxWidth, out double maxHeight, bool behindTheCounter)
		{
			return DestinationMaxCapabilites(destination, out maxWidth, out maxHeight, behindTheCounter, true);
		}

		public bool DestinationMaxCapabilites(string destination, out double maxWidth, out double maxHeight, bool behindTheCounter, bool bUseCachedValues)
		{
			maxWidth = 0;
			maxHeight = 0;

			if(!IsThermalDestination(destination) && !IsLaserDestination(destination) && !IsInkJetDestination(destination))
			{
				return false;
			}

			double width;
			double height;
			float printerWidth = 0;
			float printerHeight = 0;

			PageSize pageSize;

			if (bUseCachedValues)
			{
				// Lookup size in dictionary.
				lock (_dictionaryLock)
				{
					if (_destDictionary.ContainsKey(destination))
					{
						pageSize = _destDictionary[destination];

						maxWidth = pageSize.width;
						maxHeight = pageSize.height;

						return ((maxWidth > 0) && (maxHeight > 0));
					}
				}
			}

			try
			{
				//
				// We are going to either take the single dest into account
				// or all the head behind the counter into account.
				//
				// We are not using generic multi-head object
				if ( IsMyPrinter(destination) )
				{
					EPXHOPMANAGERLib.IEpxHopErrorHandler hopMgr = null;
					try
					{
						hopMgr = (EPXHOPMANAGERLib.IEpxHopErrorHandler)PermanentServices.GetService("EpxHOPMgr");
					}
					finally
					{
						if(hopMgr == null)
						{
                            _log.LogWarn("Could not get EpxHOPMgr from PremanentServices, trying new EpxHopErrorHandlerClass ...");

							// XP SP3  TO CREATE A COM OBJECT, WE NEED TO GET EpxHOPMgr from PermanentServices
							hopMgr = new EPXHOPMANAGERLib.EpxHopErrorHandlerClass();
							if ( hopMgr == null )
							{
								_log.LogErr("Error could not instantiate EpxHopErrorHandlerClass");
							}
							else
							{
								// This should be done when PS is up. 
								// The first time the hopMgr is demanded by this method.
								hopMgr.InitHOP();
							}
						}
					}
					if ( hopMgr == null )
					{
						return false;
					}


					/// Will this method always return the same values for all the physical printer?
					/// if so, we don't have to loop through all the destinations
					///
					hopMgr.GetLogicalPrinterMaxSize(destination, ref printerHeight, ref printerWidth);
					maxWidth = printerWidth;
					maxHeight = printerHeight;

					List<string> destinations = new List<string>();
					destinations.Add(destination);
					destinations.AddRange(Config.Cfg.GetString
						(DestinationMgr.CSDestinationMgr + DestinationMgr.DopplegangersKey, destination, "").Split(','));

					foreach (string dest in destinations)
					{
						// SV 6.2 BEGIN
						// Trigger Host objects to sent PDP to SL propageting
						// This is required when the application (such as photo printer) write
						// multiple clone values to PDP during startup, 
						// and we need HOP to report and SL to reflect the outcome
						SetPropertyForDestination(dest, 
							eDestinationProperty.MaxWidth.ToString(), maxWidth.ToString());
						SetPropertyForDestination(dest, 
							eDestinationProperty.MaxHeight.ToString(), maxHeight.ToString());
						// SV 6.2 END

						Hashtable fieldsToUpdate = new Hashtable();
						fieldsToUpdate.Add("MaxPrintWidth", maxWidth);
						fieldsToUpdate.Add("MaxPrintHeight", maxHeight);
						UpdateServiceLevel(MultiheadHelper.MultiheadHelper.SlotNumber, dest, fieldsToUpdate);
					}
				}
				// SV 6.0 
				// not multihead, nor a doppledestination so we just look at service level table only
				else if (!Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.IsDPS && 
					!Config.Cfg.ValueExists(DestinationMgr.CSDestinationMgr + DestinationMgr.DopplegangersKey, destination))
				{
					//
					// We are going to either take the single dest into account
					// or return max value of all the head behind the counter into account.
					//
					if(behindTheCounter)
					{
						// If it is behind the counter, we assume it is MH printer
						maxWidth = maxHeight = 0;					

						//
						// This will return the HOST destinations on DPS
						// and LOCAL destinations on everything others.
						//
						int []serviceLevels = GetServiceLevelsForDestination(destination);

						for (int i = 0; i < serviceLevels.Length; i++)
						{
							width = (double)GetServiceLevelField(serviceLevels[i], destination, "MaxPrintWidth");
							if(width > maxWidth)
								maxWidth = width;
							height = (double)GetServiceLevelField(serviceLevels[i], destination, "MaxPrintHeight");
							if(height > maxHeight)
								maxHeight = height;
						}
					}
					else
					{					
						// return the value of the single service level
						maxWidth = (double) GetServiceLevelField(1, 
							destination, "MaxPrintWidth");
						maxHeight = (double) GetServiceLevelField(1, 
							destination, "MaxPrintHeight");
					}
				}

				_log.LogInfo("Max size for destination {0}: W={1} H={2}", destination, maxWidth, maxHeight);

				// Set the destination size in the dictionary.
				pageSize = new PageSize(maxWidth, maxHeight);
				lock (_dictionaryLock)
				{
					_destDictionary[destination] = pageSize;
				}

				if(maxWidth <= 0 || maxHeight <= 0)
				{
					_log.LogWarn("Max capabilities for {0} could not be determined. Destination not available.",destination);
					return false;
				}
				else
				{
					return true;
				}
			}
			catch(Exception e)
			{
				_log.LogErr("Exception getting max capabilities for {0}, exception = {1}",
					destination, e.ToString());

				return false;
			}
		}

        public bool KeepCache
        {
            get
            {
                return _keepCache;
            }
            set
            {
                if (!_keepCache)
                {
                    if (value)
                    {
                        IBOFactory factory = new BOFactory();

                        // Being toggled on so create collection.
                        _cachedServiceLevelCollection = factory.GetBO("ServiceLevelCollection", false) as IRowCollection;
                        _cachedServiceLevelCollection.GetRows(true);

						// Also create the cached prod dest prop table.
						_cachedProdDestPropCollection = factory.GetBO("ProductDestinationPropertyCollection", false) as IRowCollection;
						_cachedProdDestPropCollection.GetRows(true);

                        // Toggle the state
                        _keepCache = true;
                        
                        return;
                    }
                }

                if (_keepCache && !value)
                {
                    // Being toggled off so cleanup collection.
                    if (null != _cachedServiceLevelCollection)
                    {
                        _cachedServiceLevelCollection.Dispose();
                        _cachedServiceLevelCollection = null;
                    }
                    if (null != _cachedProdDestPropCollection)
                    {
						_cachedProdDestPropCollection.Dispose();
						_cachedProdDestPropCollection = null;
                    }

                    // Toggle the state.
                    _keepCache = false;

                    return;
                }

                _log.LogWarn("KeepCache: unexpected, setting to {0} when already {1}", value, _keepCache);
            }
        }

        public bool EnableDestination(string destination)
        {
            _log.LogInfo("Enabling destination {0}", destination);
            return EnableDisableDestination(destination, true, true);
        }
        public bool DisableDestination(string destination)
        {
            _log.LogInfo("Disabling destination {0}", destination);
            return EnableDisableDestination(destination, false, true);
        }

        public bool OnlyEnableDestination(string destination)
        {
            _log.LogInfo("Enabling destination {0}", destination);
            return EnableDisableDestination(destination, true, false);
        }
        public bool OnlyDisableDestination(string destination)
        {
            _log.LogInfo("Disabling destination {0}", destination);
            return EnableDisableDestination(destination, false, false);
        }
        
		public bool DeleteFulfilledLocationRowsForDestination(string destination)
		{
			return DeleteFulfilledLocationRows(destination, -1, -1);
		}
		public bool DeleteFulfilledLocationRowsForSlot(int slot)
		{
			return DeleteFulfilledLocationRows(null, -1, slot);
		}

		public bool DeleteFulfilledLocationRows(string destination, int servicelevel, int slot)
		{
			bool bSuccess = false;

			try
			{
				// SV 6.0 change it back to local to reduce the conflicting host access
				IBOFactory factory = new BOFactory();
			
				IRowCollection rc = (IRowCollection)factory.GetBO("FulfilledLocationCollection", true);
				StringBuilder bldr = new StringBuilder();
				if(null != destination)
				{
					bldr.AppendFormat("[destination]='{0}' ",EscapeFilterValue(destination));
				}
				
				if(-1 != servicelevel)
				{
					bldr.AppendFormat("{0}[servicelevel]={1}",((bldr.Length > 0)?" and ":""), servicelevel);
				}
				if(-1 != slot)
				{
					bldr.AppendFormat("{0}[slotwherefulfilled]={1}",((bldr.Length > 0)?" and ":""), slot);
				}
				
				rc.GetRows(true, bldr.ToString());
				rc.DeleteRows();
				rc.Update();
				rc.Dispose();
				bSuccess = true;
			}
			catch(Exception ex)
			{
				_log.LogErr("DeleteFulfilledLocationRows exception: {0}",ex.ToString());
			}
			return bSuccess;
		}
		/// <summary>
		/// Uses UpdatePriceCategory IF true AND (the destination has a PriceCategory property AND a value for that PriceCategory property)
		/// </summary>
		/// <param name="destination"></param>
		/// <param name="enable"></param>
		/// <param name="UpdatePriceCategory"></param>
		/// <returns></returns>
		private bool EnableDisableDestination(string destination, bool enable, bool UpdatePriceCategory)
        {
            bool bReturnCode = true;
            string enableStr = "false";

            if (enable)
            {
                enableStr = "true";
            }

            if(SetPropertyForDestination(destination, "enabled", enableStr))
            {
                // first we must find the PriceCategory Property on that destination
                // then use that PriceCategory value to update the isEnabled field of that category
                if(UpdatePriceCategory)
                {
                    string pcName = GetPropertyForDestination(destination, eDestinationProperty.DestinationPriceCategory.ToString());
                    if(pcName != null && pcName.Length > 0)
                    {
                        IBOFactory factory = new BOFactory();
                        IRowCollection rowCol = (IRowCollection)factory.GetBO("CategoryCollection", true);
                        IRow[] pcRow = rowCol.GetRows(true, "CategoryName='" + EscapeFilterValue(pcName) + "'");
                        if(pcRow.Length != 1)
                        {
                            bReturnCode = false;
                        }
                        else
                        {
                            if(enable)
                            {
                                pcRow[0]["isEnabled"] = 1;
                            }
                            else
                            {
                                pcRow[0]["isEnabled"] = 0;
                            }

                            pcRow[0].Update();
                        }
                        if ((rowCol != null) && (!rowCol.Disposed))
                        {
                            rowCol.Dispose();
                        }
                    }
                    else
                    {
                        bReturnCode = false;
                    }
                }
            }
            else
            {
                bReturnCode = false;
            }

            return bReturnCode;
        }	

		public bool SetPropertyForDestination(string destination, string property, string val)
		{
			IBOFactory factory = new BOFactory();
			IRowCollection proDestCol = (IRowCollection)factory.GetBONoRows("ProductDestinationPropertyCollection");
			IRow[] rows = proDestCol.GetRows(true,
				"Destination='" + EscapeFilterValue(destination) + 
				"' AND PropertyName='" + EscapeFilterValue(property) + "'");
			IRow targetRow = null;
			if(rows.Length < 1)
			{
				targetRow = proDestCol.AddRow();
				targetRow["Destination"] = destination;
				targetRow[PropertyNameValue] = property;
			}
			else
			{
				targetRow = rows[0];
			}
			targetRow["PropertyValue"] = val;
			targetRow.Update();

			if ((proDestCol != null) && (!proDestCol.Disposed))
			{
				proDestCol.Dispose();
			}

			return true;
		}

        /// <summary>
        /// Returns the value of the specified named property for the specified destination.
        /// </summary>
        /// <param name="destination">The name of the destination.</param>
        /// <param name="property">The name of the property.</param>
        /// <returns></returns>
        public string GetPropertyForDestination(string destination, string property)
        {
			IRowCollection proDestCol = null;

            if (!KeepCache)
            {
                IBOFactory factory = new BOFactory();
                proDestCol = (IRowCollection)factory.GetBONoRows("ProductDestinationPropertyCollection");
                proDestCol.GetRows(true,
                    "Destination='" + EscapeFilterValue(destination) +
                    "' AND PropertyName='" + EscapeFilterValue(property) + "'");
            }
            else
            {
                proDestCol = _cachedProdDestPropCollection;
            }
			IRow[] rows = proDestCol.FindRows(
					"Destination='" + EscapeFilterValue(destination) +
					"' AND PropertyName='" + EscapeFilterValue(property) + "'");

			string result = null;

			if (1 != rows.Length)
				result = null;
			else result = (string)rows[0]["PropertyValue"];

            if (!KeepCache && proDestCol != null && !proDestCol.Disposed)
            {
                proDestCol.Dispose();
            }

			return result;
        }

        /// <summary>
        /// This gets the property of the remote host from the remote DB.
        /// It would be better to open connections only when needed in the method.
        /// Alternatively, the DestMgr instance could be created on remote database,
        /// and method calls forwarded in PermanentServices.
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="property"></param>
        /// <param name="slot"></param>
        /// <returns></returns>
        public string GetPropertyForDestination(string destination, string property, int remoteSlot)
        {
            string dbName = MultiheadHelper.MultiheadHelper.GetDatabaseName((uint)remoteSlot);
            return GetPropertyForDestination(destination, property, dbName);
        }

		/// <summary>
		/// This gets the property of the remote host from the remote DB.
		/// Wasteful, but PermanentServices are not up at this point for SL to get host destination.
		/// this is how PropertyManager gets LL_Printer. 
		/// </summary>
		/// <param name="destination"></param>
		/// <param name="property"></param>
		/// <param name="number"></param>
		/// <returns></returns>
		public string GetPropertyForDestination(string destination, string property, string computerName)
		{
			IBOFactory factory = new BOFactory(computerName);
			IRowCollection proDestCol = (IRowCollection)factory.GetBO("ProductDestinationPropertyCollection",true);
			proDestCol.FilterCollection("Destination='" + EscapeFilterValue(destination) + "'",true);
			IRow[] rows = proDestCol.FindRows("PropertyName='" + EscapeFilterValue(property) + "'");

			string result=null;

			if (1 != rows.Length)
				result = null;
			else result = (string)rows[0]["PropertyValue"];

			if ((proDestCol != null) && (!proDestCol.Disposed))
			{
				proDestCol.Dispose();
			}

			return result;
		}

		public void MirrorHost(string destination, int remoteSlot, int serviceLevel)
		{
			try
			{
				//What are the names of the config keys?
                string[] allKeys;
                allKeys = Config.Cfg.GetSubKeyNames(DestinationMgr.CSDestinationMgr + DestinationMgr.MirrorKey);

                // whadya need to talk to the host?
				string dbName = MultiheadHelper.MultiheadHelper.GetDatabaseName((uint)remoteSlot);

				// turn those names into HOST object collections
				IBOFactory factory = new BOFactory(dbName);
				IRowCollection pdp = (IRowCollection)factory.GetBO("ProductDestinationPropertyCollection", true);
				pdp.FilterCollection("Destination='" + EscapeFilterValue(destination) + "'",true);
				IRowCollection sl = (IRowCollection)factory.GetBO("ServiceLevelCollection", true);

				// for each key in BOTH the config key list AND the collection of ServiceLevelCollections
				// update the ServiceLevelCollection with ConfigReg values
				for(int i = 0; i < allKeys.Length; ++i)
				{
					string keypath = DestinationMgr.CSDestinationMgr + DestinationMgr.MirrorKey + @"\" + allKeys[i];
					string type = Config.Cfg.GetString(keypath, DestinationMgr.TypeValue);
                    switch (type)
                    {
                        case DestinationMgr.PDP_TO_SL_TYPE:

                            string propertyName = Config.Cfg.GetString(keypath, DestinationMgr.PropertyNameValue);
                            string SLcolumnName = Config.Cfg.GetString(keypath, DestinationMgr.ServiceLevelColumnValue);

                            IRow[] propertyRow = pdp.FindRows("PropertyName='" + EscapeFilterValue(propertyName) + "'");

                            if (1 == propertyRow.Length)
                            {
                                // update the sl table on satellite 
                                // with property related value from host
                                // at the parent destination key path.

                                object o = propertyRow[0]["PropertyValue"];
								_log.LogDebug("property is of type {0}", o.GetType().Name);

                                string propertyValue = (string)propertyRow[0]["PropertyValue"];

                                _log.LogInfo("MirrorHost: slot {0} dest {1} prop {2} value {3}", remoteSlot, destination, propertyName, propertyValue);

                                Hashtable ht = new Hashtable();
                                ht[SLcolumnName] = propertyValue;

                                UpdateServiceLevel((uint)remoteSlot, destination, ht);

                                // Add cc dest to the fulfilled destination
                                if (Config.Cfg.ValueExists(keypath, DestinationMgr.CarbonCopy))
                                {
                                    string CcDestValue = Config.Cfg.GetString(keypath, DestinationMgr.CarbonCopy);

                                    string[] CcDestValues = CcDestValue.Split(',');
                                    string HostDest = CcDestValues[0];
                                    if (string.Equals(
                                        HostDest,
                                        destination,
                                        System.StringComparison.InvariantCultureIgnoreCase
                                        ))
                                    {
                                        // start after first one
                                        for (int c = 1; c < CcDestValues.Length; ++c)
                                        {
                                            _log.LogInfo("MirrorHost: cc {0}={3} from {1} to {2}", propertyName, HostDest,
                                                CcDestValues[c], propertyValue);
                                            UpdateServiceLevel((uint)remoteSlot, CcDestValues[c], ht);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (1 < propertyRow.Length)
                                {
                                    _log.LogWarn("MirrorHost: >1 PDP row matches dest={0} propname={1}", destination, propertyName);
                                }
                            }

							break;

                        case DestinationMgr.SL_TO_SL:
							try
							{
								// get the set of rows the match against criteria
								string filter = String.Format("(ServiceLevel = '{0}') AND (Destination = '{1}')", serviceLevel, EscapeFilterValue(destination));
								IRow[] serviceLevelRecords =  sl.GetRows(true, filter.ToString());

								if (null != serviceLevelRecords && 0 < serviceLevelRecords.Length )
								{
									// Find a list of service level fields that need to be mirrored
									string fieldsToMirror = Config.Cfg.GetString(keypath, DestinationMgr.ServiceLevelFields);
									string[] fields = fieldsToMirror.Split(',');

									foreach(IRow row in serviceLevelRecords)
									{
										// get the value of the fields specified
										Hashtable record = new Hashtable();
										foreach(string fieldName in fields) 
										{
											record[fieldName] = row[fieldName];
										}

										// Set the field values.
										_log.LogInfo("MirrorHost (SL 2 SL): service level '{0}', dest '{1}', fields '{2}'", serviceLevel, destination, fieldsToMirror);
										UpdateServiceLevel(new int[1] {serviceLevel}, destination, record);
									}
								}
							}
							catch(Exception ex)
							{
								_log.LogErr("MirrorHost -> Exception./nDestination: '{0}'\nRemote slot: '{1}'\nService level: '{2}'\n{3}", destination, remoteSlot.ToString(), serviceLevel.ToString(), ex.ToString());
							}

							break;

						default:
                        
                            _log.LogErr("MirrorHost: missing/unknown Type value at {0}", keypath);
                            break;
                    }
				}

				if ((pdp != null) && (!pdp.Disposed))
				{
					pdp.Dispose();
				}
			}
			catch(Exception ex)
			{
                _log.LogErr("MirrorHost: exception {0}", ex.Message);
            }

		} // MirrorHost
                
		public static void PrintValues(System.Collections.IEnumerable myCol)
		{

			IEnumerator myEnumerator = myCol.GetEnumerator();
			while (myEnumerator.MoveNext())
			{
				Console.WriteLine("   {0}", myEnumerator.Current);
			}
			Console.WriteLine();
		}
		#endregion  // private methods
        
        protected class PageSize {
            public double width;
            public double height;
            public PageSize(double maxWidth, double maxHeight)
            {
                width = maxWidth;
                height = maxHeight;
            }
        }
    }
}
