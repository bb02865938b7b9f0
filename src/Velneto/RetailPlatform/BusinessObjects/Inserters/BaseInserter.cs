/*
 * Assigns named fields on a newly added row and, if an assignment fails, deletes that row from its
 * collection before throwing, so a half-filled row is not left behind. SetAttribute sets one field
 * and rethrows as a new exception naming the field and caller. SetAttribute2 returns false without
 * assigning when the field does not exist. SetAttributes passes each dictionary entry to
 * SetAttribute. Errors from the cleanup delete are swallowed, so the original failure is the one
 * reported.
 */
using System;
using System.Collections;
using Velneto.RetailPlatform.BusinessObjects;


namespace Velneto.RetailPlatform.BusinessObjects.Inserters
{
	/// <summary>
	/// BaseInserter is the class from which the ProductInsterter, GenericInputInserter and ImageInserter
	/// classes are derived.  It is responsible for holding useful common code.
	/// </summary>
	public class BaseInserter
	{
		protected BaseInserter()
		{
		}
		protected void SetAttribute(IRowCollectionBase busObjCollection, IRow busObj, string valueName, object valueValue, string caller)
		{
			try { busObj[valueName] = valueValue; }
			catch(Exception ex)
			{
				try			  { busObjCollection.DeleteRow(busObj); }
				catch		  { }

				throw new Exception("Exception caught while setting attribute \"" + valueName +
									"\" on business object created in " + caller + ": " + ex.ToString());
			}

		} // end SetAttribute
		protected bool SetAttribute2(IRowCollectionBase busObjCollection, IRow busObj, string valueName, object valueValue, string caller)
		{
			try {
				int idx = busObj.GetFieldIndex(valueName);
				// A name with no field index leaves the row untouched and returns false, so the
				// caller can store the value elsewhere.
				if (idx == -1)
					return false;
				busObj[valueName] = valueValue;
			}
			catch(Exception ex)
			{
				try			  { busObjCollection.DeleteRow(busObj); }
				catch		  { }
				throw new Exception("Exception caught while setting attribute \"" + valueName +
									"\" on business object created in " + caller + ": " + ex.ToString());
			}
			return true;
		} // end SetAttribute2

		protected void SetAttributes(IRowCollectionBase busObjCollection, IRow busObj, IDictionary attributes, string caller)
		{
			bool rolledBack  = true;
			try
			{
				// Null means there is nothing to set, and the row is kept.
				if (attributes == null)
					return;
				string nameStr;
				foreach(DictionaryEntry entry in attributes)
				{
					nameStr = entry.Key as string;
					if (nameStr == null || nameStr.Length == 0)
						throw new Exception("while in " + caller + ", an entry in the attribute collection contained a key that was null, not a string, or empty");

					// The flag is cleared while SetAttribute runs because SetAttribute already
					// deletes the row on failure, so the catch skips a second delete. A bad key
					// throws while the flag is still set, so the catch deletes the row itself.
					rolledBack  = false;
					SetAttribute(busObjCollection, busObj, nameStr, entry.Value, caller);
					rolledBack  = true;
				}
			}
			catch
			{
				try
				{
					if (rolledBack)
						busObjCollection.DeleteRow(busObj);
				}
				catch
				{
				}
				throw;
			}

		} // end SetAttributes
	} // end class BaseInserter
} // end namespace Velneto.RetailPlatform.BusinessObjects.Inserters
