/*
 * Satisfies the conversion cancellation interface with a checker that ignores every pre-check
 * notification and always reports that no cancellation has happened.
 */
namespace RpOrderMassagerWorker
{
	internal class ConversionCancelChecker : Velneto.RetailPlatform.ShoppingCart.Conversion.ICheckConversionCancellation
	{
		#region Interface Members
		
		public void AboutToCheckForCancel(string boType, string identifyingInfo)
		{
		}

		public bool ConversionCancelled
		{
			get { return false; }
		}

		#endregion
	}
}
