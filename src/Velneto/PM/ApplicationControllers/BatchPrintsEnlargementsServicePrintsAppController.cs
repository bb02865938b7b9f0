/*
 * Resolves the service print named by the "State\service-print" setting against servicePrintCol,
 * then uses it to decide whether the batch prints screen has products to offer, to fill task
 * state, and to set the image enhance mode. CheckContent builds a cache key from the default
 * product, media type, destination type and service print name. On a cache miss it asks the
 * product manager for matching products and caches the boolean result. GetDefaultProduct,
 * GetMediaType and GetDestinationType each re-read and parse the setting and also store the match
 * in _currentServicePrint; GetCurrentServicePrint only returns it.
 */
using System;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ProductSupport;   //for availability checks
using Velneto.RetailPlatform.Logging;                 //for logging message
using Velneto.RetailPlatform.BusinessObjects;  //for transaction vars

using Velneto.PM.ServicePrints;
using Velneto.RetailPlatform.MultiheadHelper;

using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Imaging.ImageObjects;    //for OnRampEnhanceMode

using Velneto.PM.KioskMenuManagement;
using Velneto.RetailPlatform.DestinationSupport;

namespace Velneto.PM.ApplicationControllers
{
  [CLSCompliant(false)]
  public class BatchPrintsEnlargementsServicePrintsAppController : ApplicationControllerBase
  {
    public BatchPrintsEnlargementsServicePrintsAppController()
    {
    }

    protected override bool CheckContent()
    {
      //
      //get the required state values
      //
      string defaultProdId = GetDefaultProduct();
      string mediaType = GetMediaType();

      // The key covers every input that can change the answer. For example, product P1 on a
      // thermal behind-the-counter service print gives "SPBatchdefault:P1:thermal:btcThermal:"
      // followed by the service print name. A null product id concatenates as an empty segment.
      string availDataCacheKey = "SPBatchdefault:" + defaultProdId + ":" + mediaType;

      string destinationType = GetDestinationType();
      if (destinationType == null)
      {
        destinationType = "";
      }
      if (destinationType.Length > 0)
      {
        availDataCacheKey += ":" + destinationType;
      }

      string sp = "";
      if (_settings["State\\service-print"] != null)
      {
        sp = _settings["State\\service-print"].
            ToString();
      }
      // Without a service print name, the three earlier lookups also return their empty defaults,
      // so all such cases share one cache entry.
      if (sp.Length > 0)
      {
        availDataCacheKey += ":" + sp;
      }


      //
      //check cache
      //
      if (AvailabilityInformationCache.Contains(availDataCacheKey))
      {
        // A hit skips the product query entirely, so the cached value stands for this key for as
        // long as the cache holds it.
        return AvailabilityInformationCache.GetBool(availDataCacheKey);
      }


      //
      //apply settings as a filter criteria to APFM
      //
      string[] filterList = new string[1] { defaultProdId };

      // The capacity is only a starting size; the thermal branch below adds a second attribute,
      // and the Hashtable grows to hold it.
      System.Collections.Hashtable filterAttributes = new System.Collections.Hashtable(1);  // media type is the only attribute we are interested in.

      if (mediaType.Length > 0)
      {
        filterAttributes.Add(Velneto.RetailPlatform.DestinationSupport.eDestinationProperty.MediaType, mediaType);
      }
      // Only ThermalBTC service prints map to "btcThermal", so kiosk and lab destinations never
      // get the behind-the-counter filter.
      if (destinationType.Equals("btcThermal"))
      {
        filterAttributes.Add(Velneto.RetailPlatform.DestinationSupport.eDestinationProperty.BehindTheCounter, "true");
      }

      bool isAvailable = true;

      Velneto.RetailPlatform.ProductSupport.ProductSelectionList productList = null;

      //When doing this for thermal, we need to go the list of enabled devices and create this list
      //of services for each device that can handle the media, rather than  applying a media
      //requirement at the device level (which will exclude all devices with card readers)
      if (destinationType.Equals("btcThermal"))
      {
        string[] destinationList = null;
        if (mediaType == null)
        {
          DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(eMediaType.MEDIA_TYPE_ANY, MultiheadHelper.DPSSlot, out destinationList);
        }
        else
        {
          // GetMediaType yields a single value such as "thermal", but a comma list is accepted;
          // enabled destinations in the DPS slot are gathered per type, and devices matching
          // several types are not de-duplicated.
          string[] types = mediaType.Split(new char[] { ',' });
          System.Collections.ArrayList mediaDevices = new System.Collections.ArrayList();
          foreach (string tmpType in types)
          {
            string[] tmpDevices = null;
            DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(tmpType, MultiheadHelper.DPSSlot, out tmpDevices);
            if (tmpDevices != null && tmpDevices.Length > 0)
            {
              mediaDevices.AddRange(tmpDevices);
            }
          }
          // If no type has enabled devices, this is an empty array, not null, and is still passed
          // to GetProducts.
          destinationList = (string[])mediaDevices.ToArray(typeof(string));

        }

        productList = Velneto.RetailPlatform.ProductSupport.ProductSupportMgr.Mgr.GetProducts(null, null, null, null, 0, destinationList, filterAttributes, filterList, true);
      }
      else
      {
        // Non-thermal cases pass null for the destination list, so only the product id and
        // attribute filters apply.
        productList = Velneto.RetailPlatform.ProductSupport.ProductSupportMgr.Mgr.GetProducts(null, null, null, null, 0, null, filterAttributes, filterList, true);
      }

      // Both a null list and an empty list count as unavailable; any returned product makes the
      // screen available.
      if (productList == null || productList.Count == 0)
      {
        isAvailable = false;
      }

      //
      //store result in cache
      //
      AvailabilityInformationCache.SetBool(availDataCacheKey, isAvailable);

      return isAvailable;
    }

    protected override void SetStateValues(State state)
    {
      //set only requested fields
      string paramString = _settings["StateParameters"];
      if (state != null && paramString != null)
      {
        // Entries are split on commas without trimming each name, so "a, b" looks up "State\ b"
        // for the second entry. Each value is copied from its "State\<name>" setting.
        string[] stateVariableList = (paramString.Trim()).Split(new char[] { ',' });
        foreach (string variable in stateVariableList)
        {
          state[variable] = _settings["State\\" + variable];
        }
      }

      // Each of these lookups also refreshes _currentServicePrint as a side effect.
      string defProduct = GetDefaultProduct();
      if (defProduct != null)
      {
        state["default-product"] = defProduct;
      }

      string mediaType = GetMediaType();
      if (mediaType != null)
      {
        // GetMediaType and GetDestinationType return "" rather than null, so these keys are
        // written even when empty.
        state["media-type"] = mediaType;
      }

      string destinationType = GetDestinationType();
      if (destinationType != null)
      {
        state["btc-destination"] = destinationType;
      }

      // Both limits come from the base controller and are copied on every call.
      state["maximum-print-count"] = MaxPrintCount;
      state["maximum-wide-print-count"] = MaxWidePrintCount;
      state["service-print-in-current-app"] = "true";

      //Set flag to refresh the products, because all service prints uses GetSettings(), and the
      //menu state information that controls the list of products does not change.
      if (!state.Contains("RefreshProducts"))
      {
        // An existing value is left untouched, so a caller that set RefreshProducts to "false"
        // keeps that choice.
        state["RefreshProducts"] = "true";
      }

      _log.LogDebug("SetStateValues -> am I working with a service print that is premium?");
      ServicePrint currentSP = GetCurrentServicePrint();
      // The premium marker goes into the task's shared session-state table rather than into state,
      // so it lives with the session.
      ISession session = SessionManager.Instance.GetTaskSession(state.TaskId);
      System.Collections.Hashtable sessionState = session.GetBusinessObject("session-state") as System.Collections.Hashtable;
      // For a premium print, the processing label and the print-finish bypass are set and the
      // method returns early. Otherwise the label is cleared to null so an earlier premium
      // selection does not carry over.
      if (currentSP != null && currentSP.IsPremiumPrint)
      {
        _log.LogDebug("SetStateValues -> setting premium values.");
        sessionState["service-level-premium-print"] = "Processing-KPT Premium";
        state["bypass-print-finish"] = "true";
        return;
      }
      sessionState["service-level-premium-print"] = null;
    }

    /// <summary>
    /// Changes the CurrentEnhanceMode based on which service print is selected.
    /// </summary>
    /// <param name="taskId"></param>
    public override void TaskInitialize(Guid taskId)
    {
      // The base initialization runs first, before the service print is read from settings.
      base.TaskInitialize(taskId);
      ServicePrint currentSP = GetCurrentServicePrint();
      //The following settings are suposed set the Image Source Current Enhance Mode Which Can be used 
      //to turn on and off enhancements.

      if (currentSP != null)
      {
        // Enhanced leaves OnRampEnhanceMode untouched. None gives "None", SBA gives "SBA", and any
        // other value gives "KPT". The comparison uses enum names via ToString.
        if (!currentSP.MyServicePrintKPT.ToString().Equals(ServicePrintKPT.Enhanced.ToString()))
        {
          if (currentSP.MyServicePrintKPT.ToString().Equals(ServicePrintKPT.None.ToString()))
          {
            ImageSource.OnRampEnhanceMode = "None";
          }
          else if (currentSP.MyServicePrintKPT.ToString().Equals(ServicePrintKPT.SBA.ToString()))
          {
            ImageSource.OnRampEnhanceMode = "SBA";
          }
          else
          {
            ImageSource.OnRampEnhanceMode = "KPT";
          }
        }
      }
    }


    protected string GetDefaultProduct()
    {
      string prodId = null;

      string currentKey = "";
      if (_settings["State\\service-print"] != null)
      {
        currentKey = _settings["State\\service-print"].ToString();
      }
      // An absent or empty setting returns a null product id, which CheckContent then places in
      // its filter list as is.
      if (currentKey.Length == 0)
      {
        return prodId;
      }
      // Enum.Parse throws ArgumentException if the setting is not a ServicePrintID name; the same
      // parse is repeated in the three helpers below.
      ServicePrintID key = (ServicePrintID)System.Enum.Parse(typeof(ServicePrintID), currentKey);

      // An unknown id leaves _currentServicePrint as it was and returns null.
      if (servicePrintCol.Contains(key))
      {
        this._currentServicePrint = (ServicePrint)servicePrintCol[key];

        Velneto.PM.ServicePrints.IServicePrintSetup currentServicePrint = this._currentServicePrint;

        prodId =
            currentServicePrint.ProductId;
      }

      return prodId;
    }

    protected string GetMediaType()
    {
      string mediaType = "";

      string currentKey = "";
      if (_settings["State\\service-print"] != null)
      {
        currentKey = _settings["State\\service-print"].ToString();
      }
      if (currentKey.Length == 0)
      {
        return mediaType;
      }
      ServicePrintID key = (ServicePrintID)System.Enum.Parse(typeof(ServicePrintID), currentKey);

      if (servicePrintCol.Contains(key))
      {
        this._currentServicePrint = (ServicePrint)servicePrintCol[key];

        Velneto.PM.ServicePrints.IServicePrintSetup currentServicePrint = this._currentServicePrint;

        // KioskBTC and ThermalBTC both map to "thermal", and LabBTC maps to "lab". Any other
        // destination, or an id missing from servicePrintCol, yields "".
        if (currentServicePrint.MyServicePrintDestination
                    == ServicePrintDestination.KioskBTC)
        {
          mediaType = "thermal";
        }
        else if (currentServicePrint.MyServicePrintDestination
            == ServicePrintDestination.ThermalBTC)
        {
          mediaType = "thermal";
        }
        else if (currentServicePrint.MyServicePrintDestination
            == ServicePrintDestination.LabBTC)
        {
          mediaType = "lab";
        }
      }

      return mediaType;
    }

    protected string GetDestinationType()
    {
      string destinationType = "";

      string currentKey = "";
      if (_settings["State\\service-print"] != null)
      {
        currentKey = _settings["State\\service-print"].ToString();
      }
      if (currentKey.Length == 0)
      {
        return destinationType;
      }
      ServicePrintID key = (ServicePrintID)System.Enum.Parse(typeof(ServicePrintID), currentKey);

      if (servicePrintCol.Contains(key))
      {
        this._currentServicePrint = (ServicePrint)servicePrintCol[key];

        Velneto.PM.ServicePrints.IServicePrintSetup currentServicePrint = this._currentServicePrint;

        // These strings must match the "btcThermal" checks in CheckContent; any other destination
        // gives "".
        if (currentServicePrint.MyServicePrintDestination
                    == ServicePrintDestination.KioskBTC)
        {
          destinationType = "kiosk";
        }
        else if (currentServicePrint.MyServicePrintDestination
            == ServicePrintDestination.ThermalBTC)
        {
          destinationType = "btcThermal";
        }
        else if (currentServicePrint.MyServicePrintDestination
            == ServicePrintDestination.LabBTC)
        {
          destinationType = "btcLab";
        }
      }

      return destinationType;
    }

    public ServicePrint GetCurrentServicePrint()
    {

      // Unlike the three helpers above, this lookup does not assign _currentServicePrint. It
      // returns null when the setting is absent or the id is not in servicePrintCol.
      ServicePrint currentServicePrint = null;
      string currentKey = _settings["State\\service-print"];
      if (currentKey != null)
      {
        ServicePrintID key = (ServicePrintID)System.Enum.Parse(typeof(ServicePrintID), currentKey.ToString());
        if (servicePrintCol.Contains(key))
        {
          currentServicePrint = (ServicePrint)servicePrintCol[key];
        }
      }
      return currentServicePrint;
    }
  }
}
