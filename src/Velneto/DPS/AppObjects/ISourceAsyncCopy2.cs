/*
 * Declares an asynchronous copy of an order's sources at a chosen thread priority, with results
 * reported through OnFileCopied and OnFileCopyFailed.
 */
using Velneto.RetailPlatform.Input;
using System.Threading;

namespace Velneto.DPS.AppObjects
{
	public interface ISourceAsyncCopy2
	{
		event OnFileCopiedEventHandler OnFileCopied;

		event OnFileCopyFailedHandler OnFileCopyFailed;

		void Start(int orderId, ISource[] sourcesToCopy, ThreadPriority priority);

		void Stop();

		void RemoveSources(ISource[] sourcesToRemove);
	}
}
