/*
 * Kind of change reported by the OrderUpdated event; its one member has the implicit value 0.
 */
namespace CyteRa
{
    public enum CalbelorOrderUpdateEvent
    {
        EOUE_PRIORITY_CHANGED
    }
}
