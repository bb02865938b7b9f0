/*
 * Feature module whose construction creates its own logger and logs the module id that comes from
 * the inherited feature helper.
 */
using Velneto.RetailPlatform.ModuleMgmt;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.ModuleSupport.FeatureModule
{
    public class ClerkNotificationModule : FeatureModule
    {

        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

      
        public ClerkNotificationModule(string loggingCatg, ModuleData modData) : base(loggingCatg, modData)
        {
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("ClerkNotificationModule ");
            // The base constructor has already run with modData before this body, so the inherited
            // FeatureHelper can be used here.
            _logger.LogInfo("ClerkNotificationModule init for " + this.FeatureHelper.ModuleId());
        }
        
    }
}
