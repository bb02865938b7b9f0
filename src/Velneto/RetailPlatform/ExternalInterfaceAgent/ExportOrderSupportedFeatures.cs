/*
 * Lists order-export features as single-bit flags, so several combine into one value with bitwise
 * OR and each is tested with AND.
 */
using System;

namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	[Flags]
	public enum ExportOrderSupportedFeatures
	{
		CLIENT_CANCEL = 0x1,
		REMOTE_CANCEL = 0x2,
		CANCEL_STATUS_EVENT = 0x4,
		VALIDATED_STATUS_EVENT = 0x8,
		FULFILLMENT_ESTIMATE = 0x10,
		FULFILLED_STATUS_EVENT = 0x20,
		EXPORT_PROGRESS = 0x40,
		ONLY_SUBMIT_VALIDATED_ORDERS = 0x80,
		/// <summary>
		/// Each member above has its own power of two, nine bits in all up to 0x100.
		/// </summary>
		TRACKS_EXPORTED_STATUS = 0x100,
		// the LifePics agent's (257) spellings
		HasExportOrderWithProgress = EXPORT_PROGRESS, HasExportOrderWithProgressAsync = EXPORT_PROGRESS,
	}
}
