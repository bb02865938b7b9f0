namespace Velneto.RetailPlatform.CommonDefs
{
	/// <summary>
	/// Why a payment failed.
	/// </summary>
	public enum PaymentFailureCode
	{
		NO_ERROR,
		GENERAL_ERROR,
		UNKNOWN_ERROR,
		REJECTED_TRANSACTION_ERROR,
		BATCH_CODE_ERROR,
		CHANGE_STANDBY_ERROR,
		UNRECOGNIZED_CARD_ERROR
	}
}
