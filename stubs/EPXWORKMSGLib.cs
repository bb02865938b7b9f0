// Stand-in for the maker's EPXWORKMSGLib COM server: the types the code names; they keep what they are given. A work
// message (NotifyTaskInfo) goes to the machine's flow controller stand-in (CyteRa.CalbelorFlowControllerStandIn.WorkMessage).
namespace EPXWORKMSGLib
{
    public class EpxWorkMsg
    {
        public int AsyncOpCookie { get; set; }
        public void NotifyTaskInfo() { CyteRa.CalbelorFlowControllerStandIn.WorkMessage(OrderId, TargetQueue, TaskInfo); }
        public int OrderId { get; set; }
        public string TargetQueue { get; set; }
        public string TaskInfo { get; set; }
        public string TaskName { get; set; }
    }
    public class EpxWorkMsgClass : global::EPXWORKMSGLib.EpxWorkMsg
    {
    }
    public interface IEpxWorkMsg
    {
        int AsyncOpCookie { get; set; }
        int OrderId { get; set; }
        int OrderPriority { get; set; }
        string ResponseQueue { get; set; }
        string ServiceProvider { get; set; }
        string TaskName { get; set; }
    }
}
