using System;

namespace Velneto.PM.MIKEObjects
{
	/// <summary>
	/// Enum CanItemBeAddedResult
	/// </summary>
	public enum CanItemBeAddedResult
	{
		ItemCanBeAdded = 0,
		ItemTooLargeForCDCapacity = 1,
		AddingItemExceedsMaxItemsAllowed = 2,
		ItemCausesMaximumCDsToBeExceeded = 3,
		// the CD output screens' spellings (203)
		Success = ItemCanBeAdded,
		CapacityExceeded = ItemTooLargeForCDCapacity
	};
}
