// Stand-in for the maker's EpxTaskSchedulerLib COM server (the Windows Task Scheduler helper): it keeps the tasks it is given (account, program, parameters) and runs nothing.
namespace EpxTaskSchedulerLib
{
    public interface ISchedulerHelper
    {
        string Account { get; set; }
        string Password { get; set; }
        string ExePath { get; set; }
        string ExeParameters { get; set; }
        void UpdateImmediateTask(string taskName);
    }

    // the tasks by name, each with the program and parameters it was given; none is ever started
    public class SchedulerHelperClass : ISchedulerHelper
    {
        private readonly System.Collections.Generic.Dictionary<string, string[]> tasks = new System.Collections.Generic.Dictionary<string, string[]>(System.StringComparer.OrdinalIgnoreCase);

        public string Account { get; set; }
        public string Password { get; set; }
        public string ExePath { get; set; }
        public string ExeParameters { get; set; }

        public void UpdateImmediateTask(string taskName)
        {
            tasks[taskName] = new[] { Account, ExePath, ExeParameters };
        }
    }
}
