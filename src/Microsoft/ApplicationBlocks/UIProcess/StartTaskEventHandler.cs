/*
 * Delegate for handlers of task-start events that carry StartTaskEventArgs.
 */
namespace Microsoft.ApplicationBlocks.UIProcess
{
    public delegate void StartTaskEventHandler(object sender, StartTaskEventArgs e);
}
