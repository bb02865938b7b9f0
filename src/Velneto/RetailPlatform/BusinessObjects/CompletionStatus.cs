using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("22D81F2D-7A05-4f5a-A5E4-6058E6D3C0EF")]
	public enum CompletionStatus
	{
		NOT_COMPLETED,
		COMPLETED,
		CANCELED,
		ABORTED,
		IN_PROGRESS,
		// the order management's spellings of a product's final states (106 OmProductInfo)
		Canceled = CANCELED,
		Fulfilled = COMPLETED,
		Unfulfilled = ABORTED,
		Failed = ABORTED,	// 199 FormOmOrderDetailsBaseController: a product that failed
		Complete = COMPLETED,	// 187 ControllerOutputProgress: a discarded removable-media product is done
		Dispatched = COMPLETED,	// 301 ProductLengthMultipleOfFourFixer: a page added to a bundle already printing, counted as fulfilled
		NotStarted = NOT_COMPLETED,	// 303 SummaryPrintWorker: the summary print product it adds
		// 301 ZaldanoProductDecompressor: a product being decompressed (a restart cleans it up first), then done
		FailureRetryable = IN_PROGRESS, Success = COMPLETED, CompletedSuccessfully = COMPLETED
	}
}
