using System;
using System.Collections;
using System.Collections.Specialized;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.DestinationSupport
{
	/// <summary>
	/// IDestinationMgr.  Destination Management interface definition.
	/// </summary>
	public interface IDestinationMgr :IServiceLevel2
	{
        #region Destination Attribute Query Methods

        void	ClearDestinationCache();
		bool	GetEnabledDestinationsForMediaType(string eType, out string[] dest);
		bool	GetEnabledDestinationsForMediaType(eMediaType eType, out string[] dest);

		bool	GetEnabledDestinationsForMediaType(string eTypes, out StringCollection dest);
		bool	GetEnabledDestinationsForMediaType(eMediaType eType, out StringCollection dest);

        bool    GetEnabledDestinationsForMediaType(string eType, int slotNumber, out string[] destinations);
        bool    GetEnabledDestinationsForMediaType(eMediaType eType, int slotNumber, out string[] destinations);

		string	GetPropertyForDestination(string destination, string property, int remoteSlot);
		string	GetPropertyForDestination(string destination, string property);
        string  GetPropertyForDestination(string destination, string property, string computerName);
		bool	SetPropertyForDestination(string destination, string property, string val);

		
		bool	DestinationEnabled(out StringCollection enabledDestinations);
		bool	DestinationEnabled(Hashtable listOfProps, out StringCollection enabledDestinations);


		bool	DestinationMaxCapabilites(string destination, out double maxWidth, out double maxHeight, bool behindTheCounter);
		bool	DestinationMaxCapabilites(string destination, out double maxWidth, out double maxHeight, bool behindTheCounter, bool bUseCachedValues);
        bool    DestinationMaxCapabilites(string destination, out double maxWidth, out double maxHeight);

        //AdaptiveFiles: There are a series of methods that have essentially the same logic, but are used in specific cases, which must be preserved.
        #region DestinationAvailable
        /// <summary>
        /// This is the most inclusive Destination available call is the logically full available dest call.
        /// The desired counter is behind the counter.
        /// You must do cache management calls
        /// </summary>
        /// <param name="listOfProps"></param>
        /// <param name="destinations"></param>
        /// <param name="matchingDestinations"></param>
        /// <param name="destManager"></param>
        bool DestinationAvailable(Hashtable listOfProps, string[] destinations, out string[] matchingDestinations, out double[] maxWidthDest, out double[] maxHeightDest, IBOFactory aFactory);

        /// <summary>
        /// This method ignores the passed Factory and it makes a check for GH and LM availability, and it does NOT make a Factory refresh call..
        /// It also calls database management methods.
        /// The desired counter is behind the counter.
        /// </summary>
        /// <param name="listOfProps"></param>
        /// <param name="destinations"></param>
        /// <param name="matchingDestinations"></param>
        /// <param name="maxWidthDest"></param>
        /// <param name="maxHeightDest"></param>
        /// <returns></returns>
        bool DestinationAvailable(Hashtable listOfProps, string[] destinations, out string[] matchingDestinations, out double[] maxWidthDest, out double[] maxHeightDest);

        /// <summary>
        /// This method lets you override the behind the counter value.  That's all.
        /// It does NOT make any state change calls.
        /// </summary>
        /// <param name="listOfProps"></param>
        /// <param name="destinations"></param>
        /// <returns></returns>
        bool DestinationAvailable(Hashtable listOfProps);

        /// <summary>
        /// This call checks Factory etc.
        /// It does NOT allow you to override the counter value.
        /// It does NOT make any state change calls.
        /// </summary>
        /// <param name="listOfProps"></param>
        /// <param name="destinations"></param>
        /// <returns></returns>
        bool DestinationAvailable(Hashtable listOfProps, string[] destinations);

        /// <summary>
        /// This method lets you override the behind the counter value.
        /// It does NOT make any state change calls.
        /// </summary>
        /// <param name="listOfProps"></param>
        /// <param name="destinations"></param>
        /// <param name="matchingDestinations"></param>
        bool DestinationAvailable(Hashtable listOfProps, string[] destinations, out string[] matchingDestinations);
        #endregion


        bool    ThermalDestinationAvailable();
		bool	PhotoBookProductAvailable();//True if the behind the counter property is set to true, false otherwise
		bool	ThermalA4DestinationAvailable();
		bool	ThermalA4DestinationAvailable(bool behindTheCounter);
		bool	ThermalA6DestinationAvailable(); 
		bool	ThermalA6DestinationAvailable(bool behindTheCounter); 
		bool	ThermalA6Destination6x8SizeAvailable();
		bool	ThermalA6Destination6x8SizeAvailable(string prodID);
		bool	Thermal5x7on6x8Printer(); 
		bool	Thermal6x8on6x8Printer();
		bool	LabDestinationAvailable();
		bool	MultiHeadDestinationAvailable();
		bool	GetBehindTheCounterForDestination(string dest);
		bool	SetBehindTheCounterForDestination(string dest, bool behind);
		bool	EnableDestination(string destination);
		bool	DisableDestination(string destination);
        bool    OnlyDisableDestination(string destination);
        bool    OnlyEnableDestination(string destination);
		bool	GetEnabledThermalDestinations(out string[] dest);
        bool    GetEnabledThermalDestinationsByServiceLevel(out string[] dest, int serviceLevel);
        bool    GetEnabledThermalDestinationsByServiceLevelAndFeature(out string[] dest, int serviceLevel, string feature);
        bool    GetEnabledThermalLocalDestinations(out string[] dest);
        bool    GetEnabledLabDestinations(out string[] dest);
		bool	GetEnabledPhotoGiftDestinations(out string[] dest);
        bool    GetHostFulfilledDestinations(out StringCollection destinations);
        bool    GetHostMHDestinations(out StringCollection enabledMHDest, out StringCollection disabledMHDest);
        bool    UpdateMultiHeadableDestinationsFromHost(out StringCollection hostEnabledDestinations);
        
#endregion

#region Destination Type Checking methods
        bool IsEnabledLabManagerDestination(string dest); 

        bool    IsEnabledCDDestination(string dest);
        bool    IsEnabledDVDDestination(string dest);
        bool    IsEnabledLabDestination(string dest);
        bool    IsEnabledThermalDestination(string dest);

        bool    IsLabDestination(string dest);
        bool    IsDVDDestination(string dest);
        bool    IsCDDestination(string dest);
        bool    IsInkJetDestination(string dest);
        bool    IsLaserDestination(string dest);
        bool    IsThermalDestination(string dest);        
		bool	IsPhotoGiftDestination(string dest);
#endregion

#region DB Interface Methods
        Hashtable GetPropertiesForMediaType(string eTypes);
        Hashtable GetPropertiesForMediaType(eMediaType eType);

        void MirrorHost(string destination, int remoteSlot, int serviceLevel);
        bool ClearHostSlotDestinationMapEntry(int slot, string destination);
        bool SetHostSlotDestinationMapEntry(int slot, string destination);
        bool GetDestinationEnabledForSlot(int slotNumber, string destination);

        bool SetLocalSlotDestinationMapEntry(int slot, string destination);
        bool ClearLocalSlotDestinationMapEntry(int slot, string destination);
        bool SetSlotWhereFulfilled(string destination, int slot);
        int GetSlotWhereFulfilled(string destination);

        /// <summary>
        /// Note that the return value is the SLOT, not the whether or not it is a host fulfilled destination
        /// </summary>
        /// <param name="destination"></param>
        /// <returns></returns>
        int GetFulfilledLocation(string destination, int serviceLevel);

        bool SetFulfilledLocation(string destination, int serviceLevel, int slot);
        bool DeleteFulfilledLocationRowsForDestination(string destination);
        bool DeleteFulfilledLocationRowsForSlot(int slot);
        bool DeleteFulfilledLocationRows(string destination, int servicelevel, int slot);

        bool KeepCache
        {
            set;
        }

        int[] GetServiceLevelsForSlot(uint slot, string destination);
#endregion
    }
}
