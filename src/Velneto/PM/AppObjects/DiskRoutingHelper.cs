using System;
using System.Collections;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Where the kiosk's disks (CD, DVD, USB) are made, destination by destination, as disk-routing setup keeps it
    /// under DiskRoutingValues\Destinations (value name: the destination; value: a FulfillmentLocation name), and the
    /// service level a disk made elsewhere gets (DiskRoutingValues\ServiceLevel Type).
    /// </summary>
    public class DiskRoutingHelper
    {
        /// <summary>Where a disk is made (the older names stand as aliases).</summary>
        public enum FulfillmentLocation
        {
            None,
            ThisKiosk,
            ThisKioskOnly,
            Apex,
            FollowPrints,
            PrintAndSend,
            SendAndPrint,

            Disable = None,
            Kiosk = ThisKiosk,
            FulfillLocal = ThisKiosk,
            FulfillCentral = Apex,
            RemoteFulfillment = Apex
        }

        private const string DestinationsKey = @"DiskRoutingValues\Destinations";
        private const string ServiceLevelKey = @"DiskRoutingValues\ServiceLevel";
        private readonly Hashtable _routes = new Hashtable();
        private string _serviceLevelType;

        /// <summary>The destinations that have a routing.</summary>
        public string[] DiskDestinations
        {
            get { return Cfg.GetValueNames(DestinationsKey) ?? new string[0]; }
        }

        /// <summary>Where the disks of this destination are made (a change counts once saved); ThisKiosk when it has no routing.</summary>
        public FulfillmentLocation this[string destination]
        {
            get
            {
                if (_routes.Contains(destination))
                    return (FulfillmentLocation)_routes[destination];
                FulfillmentLocation location;
                string value = Cfg.GetString(DestinationsKey, destination, null);
                if (!string.IsNullOrEmpty(value) && Enum.TryParse(value.Trim(), true, out location))
                    return location;
                return FulfillmentLocation.ThisKiosk;
            }
            set { _routes[destination] = value; }
        }

        /// <summary>The service level ("One Hour Service", "Same Day Service", "Next Day Service") of a disk made elsewhere.</summary>
        public string ServiceLevelType
        {
            get { return _serviceLevelType ?? Cfg.GetString(ServiceLevelKey, "Type", "One Hour Service"); }
            set { _serviceLevelType = value; }
        }

        /// <summary>True when a routing or the service level was set and not saved yet.</summary>
        public bool ChangesMade
        {
            get { return _routes.Count > 0 || _serviceLevelType != null; }
        }

        /// <summary>Writes the routings and the service level that were set.</summary>
        public void Save()
        {
            foreach (DictionaryEntry route in _routes)
                Cfg.SetString(DestinationsKey, (string)route.Key, route.Value.ToString());
            if (_serviceLevelType != null)
                Cfg.SetString(ServiceLevelKey, "Type", _serviceLevelType);
            _routes.Clear();
            _serviceLevelType = null;
        }
    }
}
