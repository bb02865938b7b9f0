
namespace Velneto.PM.AppObjects
{
    
    /// <summary>
	/// Determines how print limits are counted for this system.
	/// </summary>
    public class PrintLimitAndThreshold_SysConfig
    {
        /// <summary>
        /// Checks system and dig around for the type of system config for print limit verification.
        /// </summary>
        public static CountPrintLimitsVia DetermineSysConfig()
        {
            if (HaveAnApex())
                return CountPrintLimitsVia.ByCombinedServiceLevel;

            return CountPrintLimitsVia.ByDestination;

        }

        /// <summary>
        /// Apex system?
        /// </summary>
        /// <returns></returns>
        static bool HaveAnApex()
        {
            bool isApex = Velneto.PM.EnablerManagement.EnablerManager.IsDeviceEnabled("APEX");
            return isApex;
        }
    }
}
