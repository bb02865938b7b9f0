/*
 * Groups the coarseness setting strings as constants; the private constructor blocks instances.
 */
namespace Velneto.PM.AppObjects
{
	public sealed class CoarsenessValue
	{
		public const string CoarsenessNormal = "NORMAL";
		public const string CoarsenessFine = "FINE";
		public const string CoarsenessCoarse = "COARSE";

		private CoarsenessValue()
		{
		}
	}
}
