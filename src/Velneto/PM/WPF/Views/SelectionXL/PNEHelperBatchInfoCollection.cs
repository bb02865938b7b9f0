using System;
using System.Collections;
using System.Runtime.Serialization;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;

namespace Velneto.PM.WPF.Views.SelectionXL
{
	/// <summary>
	/// A simple encapuslation of the Hashtable object that allows the session to
	/// re associate the business state back with the PNEHelperBatchInfos in the
	/// list.
	///</summary>
	[Serializable()]
	public class PNEHelperBatchInfoCollection : Hashtable, INeedToBeUpdatedForRestoredSession, INeedToPrepForPersistingASession
	{
		[NonSerialized] State _state;

		/// <summary>
		///  Constructor for the encapsulation.
		/// </summary>
		/// <param name="state"> the business state </param>
		public PNEHelperBatchInfoCollection(State state)
		{
			_state = state;
		}

		/// <summary>
		///  implementation of serialization API
		/// </summary>
		protected PNEHelperBatchInfoCollection(SerializationInfo information, StreamingContext context):base(information,context)
		{}


		/// <summary>
		/// Method gets called when this session becomes the active one again.
		/// </summary>
		/// <param name="state">The state.</param>
		public void UpdateForRestoredSession(State state)
		{
			_state = state;

			GetEnumerator();
			foreach (DictionaryEntry de in this)
			{
				if (de.Value is INeedToBeUpdatedForRestoredSession)
				{
					((INeedToBeUpdatedForRestoredSession)de.Value).UpdateForRestoredSession(_state);
				}
			}
		}

		/// <summary>
		/// Method that gets called when the session is about to become persisted to
		/// disk as the result of the customer stepping away.
		/// </summary>
		public void SetupForPersistingTheSession()
		{
			GetEnumerator();
			foreach (DictionaryEntry de in this)
			{
				if (de.Value is INeedToPrepForPersistingASession)
				{
					((INeedToPrepForPersistingASession)de.Value).SetupForPersistingTheSession();
				}
			}
		}
	}
}
