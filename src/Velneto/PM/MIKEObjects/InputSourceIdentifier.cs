/*
 * Wraps an integer source ID as a serializable value whose equality, hash code and ordering depend
 * only on that ID.
 */
using System;

namespace Velneto.PM.MIKEObjects
{
	[Serializable]
	public class InputSourceIdentifier : IComparable
	{
		private int _inputSourceID;

		public InputSourceIdentifier(int SourceID)
		{
			//init
			this._inputSourceID=SourceID;
		}

		public override bool Equals(object obj)
		{
			bool result=false;

			//test type
			InputSourceIdentifier sid=obj as InputSourceIdentifier;
			if(sid!=null)
			{
				//test state
				result = sid.SourceID==this.SourceID;
			}

			return result;
		}

		public override int GetHashCode()
		{
			return this._inputSourceID.GetHashCode();
		}

		public int SourceID
		{
			get{return this._inputSourceID;}
		}

		//
		// IComparable
		//
		public int CompareTo(object obj)
		{
			// Null or an object of another runtime type is reported as equal (0) rather than
			// rejected.
			if(obj==null || this.GetType()!= obj.GetType())
				return 0;

			int retVal=0;
			//compare relevant derived-type property values
			InputSourceIdentifier sid = obj as InputSourceIdentifier;
			if(sid!=null)
			{
				// Sign of the difference orders by ID; e.g. 5 against 3 gives 2.
				retVal=this.SourceID-sid.SourceID;
			}
			else
			{
				retVal=0;
			}

			return retVal;
		}
	}
}
