/*
 * One diagnostic step read from config, ordered only by seqNumber so that ArrayList.Sort arranges
 * steps by sequence.
 */
using System;

namespace CreateDiagnosticLog
{
	public class DiagnosticContentItem : IComparable
	{
		public int seqNumber;
		public string itemType;
		public string itemValue;
		public string outFolder;
		public int seconds;
		public string postAction;

		public int CompareTo(object obj)
		{
			// A non-item argument throws InvalidCastException here; a null argument sorts this
			// item after it.
			DiagnosticContentItem itemObject = (DiagnosticContentItem)obj;
			if (itemObject != null)
			{
				if (this.seqNumber<itemObject.seqNumber)
				{
					return -1;
				}
				else if (this.seqNumber==itemObject.seqNumber)
				{
					return 0;
				}
				else
				{
					return 1;
				}
			}
			else
			{
				return 1;
			}
		}
	}
}
