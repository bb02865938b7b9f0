/*
 * Reason code sent with the OrderPaused and OrderCancelled events; its members are 0 and 1.
 */
namespace CyteRa
{
    public enum CalbelorFlowEventQualifier
    {
        EFEQ_ON_DEMAND = 0,
        EFEQ_ON_ERROR = 1
    }
}
