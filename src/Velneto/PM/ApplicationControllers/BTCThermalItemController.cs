using System;

using Velneto.PM.KioskMenuManagement;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.ApplicationControllers
{
[System.CLSCompliant(false)]
    public class BTCThermalItemController : ApplicationControllerBase
    {
        public BTCThermalItemController()
            : base()
        {
        }

        /// <summary>
        /// Determine the availability of the item.
        /// </summary>
        /// <param name="settings">settings associated with the item</param>
        /// <returns>an enumeration that indicates the item's availability</returns>
        public override Availability GetAvailability(ISettingsSource settings)
        {
            _settings = settings;
            return Availability.Available;
        }

        /// <summary>
        /// Provide access to configuration information.  If <paramref name="valName"/> is not 
        /// the name of a configuration value that this controller handles directly, then the base
        /// class is consulted.
        /// </summary>
        /// <param name="valName">the name of the configuration value being requested</param>
        /// <returns>the requested value</returns>
        public override string this[string valName]
        {
            get
            {
                switch (valName)
                {
                    case @"GUI\TextKey":
                        return _settings[@"GUI\TextKeys\" + BTCThermalServiceLevelTextKey];
                    case @"GUI\GraphicKey":
                        return _settings[@"GUI\GraphicKeys\" + BTCThermalServiceLevelGraphicKey];
                    default:
                        return base[valName];
                }
            }   // get
        }   // this

    }   // BTCThermalItemController
}
