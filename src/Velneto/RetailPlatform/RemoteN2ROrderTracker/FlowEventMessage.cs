using System.Messaging;

namespace Velneto.RetailPlatform.RemoteN2ROrderTracker
{
    /// <summary>
    /// A flow event of an order (FlowEventInfo) as the message that the tracker keeps in its message queue until the
    /// Net2Retail machine's order tracker has taken it.
    /// </summary>
    public class FlowEventMessage : Message
    {
        public FlowEventMessage(FlowEventInfo eventInfo)
            : base(eventInfo)
        {
            Recoverable = true;
        }
    }
}
