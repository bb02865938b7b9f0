using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.ManageOrders;

namespace Velneto.PRINENOR.GUIComponents
{
    /// <summary>
    /// The base of the PRINENOR station's screen controllers: the order station's tab controller (switching between
    /// the station's tasks, the language button), which the PRINENOR screens share with the DPS screens.
    /// </summary>
    public class PRINENORFormBaseController : FormDPSBaseController
    {
        public PRINENORFormBaseController(Navigator navigator) : base(navigator)
        {
        }
    }
}
