/*
 * Holds an alarm's string ID together with a numeric unique ID, compared by value.
 */
using System;

namespace Velneto.DPS.AppObjects
{
	internal class AlarmTrackingEntry : IEquatable<AlarmTrackingEntry>
	{
		public AlarmTrackingEntry()
		{
		}

		public int UniqueID {get; set;}

		public string AlarmID {get; set;}

		public bool Equals(AlarmTrackingEntry other)
		{
			bool isEqual = false;

			// Equal only when other is non-null and both AlarmID and UniqueID match.
			if( other != null && this.AlarmID.Equals(other.AlarmID) && this.UniqueID == other.UniqueID )
			{
				isEqual = true;
			}
			
			return isEqual;
		}
	}
}
