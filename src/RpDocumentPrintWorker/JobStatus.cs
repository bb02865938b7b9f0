/*
 * Lifecycle of a print job; GetNextJob throws away dequeued jobs that are Cancelled.
 */
namespace RpDocumentPrintWorker
{
	public enum JobStatus
	{
		None,
		Queued,
		Started,
		Succeeded,
		Failed,
		Cancelled
	}
}
