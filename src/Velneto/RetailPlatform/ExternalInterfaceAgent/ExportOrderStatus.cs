using System;

namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	[Flags]
	public enum ExportOrderStatus
	{
		EXPORT_PENDING = 0x1,
		EXPORTING = 0x2,
		EXPORTED = 0x4,
		VALIDATED = 0x8,
		FULFILLED = 0x10,
		ERROR = 0x20,
		CANCELLED = 0x40,
		// the SOLRINEX agent's (097) spellings
		TEXPORTORDER_ERROR_HOST_FATAL = ERROR,
		TEXPORTORDER_CONFIRM_OUTPUT_CREATED = EXPORTED,
		// the LifePics agent's (257) spellings: being sent (with its progress), sent, accepted by the service
		START_BEING_PROCESSED = EXPORTING, ORDER_SUBMITTED = EXPORTING, EXPORTED_TO_SPOKE = EXPORTED, COMPLETED = VALIDATED,
	}
}
