// Stand-in for 015's COM class CyteRa.CalbelorFlowControllerClass, the flow controller's coclass that programs create
// themselves (`new CalbelorFlowControllerClass()`, `new CalbelorFlowController()`: OMS, the Net2Retail order trackers, the
// printer setup's test and calibration prints, the simple print service, the misc setup worker); Mono cannot create the
// COM server (ole32.dll). It is the machine's flow controller stand-in (CalbelorFlowControllerStandIn) under that name.
namespace CyteRa
{
    public class CalbelorFlowControllerClass : CalbelorFlowControllerStandIn, CalbelorFlowController
    {
    }
}
