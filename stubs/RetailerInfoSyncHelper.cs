// Stand-in for the sync of the retailer's information (store name, address, country, K-number; the RetailerSettings
// fields) to the retailer's online order server, which setup starts after the retailer info or the date/time settings
// were saved: no such server here; Sync2 logs the values it would send and sends nothing.
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.AppObjects
{
    public class RetailerInfoSyncHelper
    {
        private readonly LoggingHelper _logger = new LoggingHelper("RetailerInfoSyncHelper");

        public void Sync2()
        {
            foreach (RetailerSettings.RetailerSettingsDefinition field in RetailerSettings.Available)
                _logger.LogInfo("Sync2: {0} = {1} (no online order server here, not sent)", field.KeyName, field.KeyValue);
        }
    }
}
