// Stand-in for the maker's EPXWORKMSGLib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace EPXWORKMSGLib
{
    public class EpxWorkMsg
    {
        public int AsyncOpCookie { get; set; }
        public void NotifyTaskInfo() { }
        public int OrderId { get; set; }
        public string TargetQueue { get; set; }
        public string TaskInfo { get; set; }
        public string TaskName { get; set; }
    }
    public class EpxWorkMsgClass : global::EPXWORKMSGLib.EpxWorkMsg
    {
        public int AsyncOpCookie { get; set; }
        public void NotifyTaskInfo() { }
        public int OrderId { get; set; }
        public string TargetQueue { get; set; }
        public string TaskInfo { get; set; }
        public string TaskName { get; set; }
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
