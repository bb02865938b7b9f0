/*
 * Gives a worker thread its job queue and an identifier.
 */
namespace RpDocumentPrintWorker
{
	public interface IJobThread
	{
		IJobQueue JobQueue { get; }
		int ThreadId { get; }
	}
}
