/*
 * Makes this menu item always enabled and answers the GUI text and graphic key lookups from
 * settings paths built from service-level keys, passing every other name to the base indexer.
 * GetAvailability keeps the settings source that the indexer reads later, so it has to run before
 * either GUI lookup.
 */
using System;
using Velneto.PM.Common.Session;
using Velneto.PM.KioskMenuManagement;

namespace Velneto.PM.ApplicationControllers
{
	/// <summary>
	/// Summary description for BTCDuplexItemController.
	/// </summary>
	[CLSCompliant(false)]
	public class BTCDuplexItemController : ApplicationControllerBase
	{
		public BTCDuplexItemController()
		{
		}
        /// <summary>
        /// Summary description for "GetAvailability".
        /// </summary>
        public override Availability GetAvailability(Velneto.PM.KioskMenuManagement.ISettingsSource settings)
        {
            // The two GUI cases of the indexer read this stored source.
            _settings = settings;
            return Availability.Enabled;
        }

        public override string this[string valName]
        {
            get
            {

                switch (valName)
                {
                        
                    case "GUI\\TextKey":
                        return this._settings["GUI\\TextKeys\\" + BTCDuplexServiceLevelTextKey];
                        
                    case "GUI\\GraphicKey":
                        return this._settings["GUI\\GraphicKeys\\" + BTCDuplexServiceLevelGraphicKey];
                        
                    default:
                        return base[valName];
                }
            }
        }
	}
}
