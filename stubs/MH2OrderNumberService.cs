// Stand-in for the print tower's order number service client (Velneto.RetailPlatform.MH2OrderNumberService, the remote
// service of the multi-head print tower that hands out the DPS orders' numbers): there is no print tower here, so no
// order number comes back and the DPS treats the tower as absent (044 PrintTowerOrderNumberHelper.PrintTowerPresent).
namespace Velneto.RetailPlatform.MH2OrderNumberService
{
    public class RemoteMH2OrderNumberService
    {
        /// <summary>The next order number of the print tower; null: no print tower answers.</summary>
        public string GetNextOrderNumber()
        {
            return null;
        }
    }
}
