using System;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// Summary description for LargeImageSetBatchInformation.
	/// </summary>
	/// 
	[Serializable]
	public class LargeImageSetBatchInformation : INeedToBeUpdatedForRestoredSession
	{
		#region Private members

		// TabNamePageKey, GroupKey(0 for Single Product), IBatchInformation
		private Dictionary<int, Dictionary<int, IBatchInformation>> _LISN_batchInformation = null;

		#endregion

		#region Construction and destruction

		public LargeImageSetBatchInformation() : base()
		{
		}
		#endregion

		#region Public methods

		public bool AddInformationForGroup( int TabKey, int GroupKey, IBatchInformation info )
		{
			try
			{
				//add a place in the hash by using TabName as key, and Creating empty hast as the value
				if( !LISN_Dictionary.ContainsKey( TabKey ) )
				{
					LISN_Dictionary.Add( TabKey, new Dictionary<int, IBatchInformation>() );
				}
			
				//if it already contains the information about the key, replace it with the new information
				if( LISN_Dictionary[ TabKey ].ContainsKey( GroupKey ) )
				{
					LISN_Dictionary[ TabKey ].Remove( GroupKey );
					LISN_Dictionary[ TabKey ].Add( GroupKey, info );
				}
				else
				{//if it does not, just add it in
					LISN_Dictionary[ TabKey ].Add( GroupKey, info );
				}
			}
			catch( Exception )
			{
				return false;
			}
			return true;
		}

		public IBatchInformation GetInformationForGroup( int TabKey, int GroupKey )
		{
			IBatchInformation batchInfo = null;
			try
			{
				if( LISN_Dictionary.ContainsKey( TabKey ) )
				{
					if( LISN_Dictionary[TabKey].ContainsKey( GroupKey ) )
					{
						batchInfo = LISN_Dictionary[TabKey][GroupKey];
					}
					else
						return batchInfo;
				}
				else
					return batchInfo;
				
			}catch( Exception )
			{
				return batchInfo;
			}
			return batchInfo;
		}

		public bool ContainsTab( int tabKey )
		{
			return LISN_Dictionary.ContainsKey( tabKey );
		}

		public IEnumerable<int> TabKeys()
		{
			return LISN_Dictionary.Keys;
		}

		public IEnumerable<int> GroupKeys( int tabKey )
		{
			if( LISN_Dictionary.ContainsKey( tabKey ) )
				return LISN_Dictionary[tabKey].Keys;
			
			return null;
		}

		public bool ContainsGroup( int tabKey, int groupKey )
		{
			bool tabKeyExists = false;

			//check TabKey exists first, and if so then check Group
			if( LISN_Dictionary.ContainsKey( tabKey ) )
			{
				tabKeyExists = LISN_Dictionary[ tabKey ].ContainsKey( groupKey );
			}

			return tabKeyExists;
		}

		public void ClearALL()
		{
			// I've found that the IBatchInformation objects within are not the 
			//	same objects, e.g. MemoryBatchInformation.
			foreach( KeyValuePair<int, Dictionary<int, IBatchInformation>> kvp in LISN_Dictionary )
			{
				//clear the dictionaries within for each page (Product w/ >1 reqd image in MemoryBatchInformation,
				//	as well as own instance of product = >1 batch (set of images)
				kvp.Value.Clear();
			}

			//clear the 'root' dictionary
			LISN_Dictionary.Clear();
		}

		public void ClearTabInformation( int tabKey )
		{
			try
			{
				//if the hash does not contain this batch, just exit
				if( !LISN_Dictionary.ContainsKey( tabKey ) )
					return;
			
				LISN_Dictionary[ tabKey ].Clear();
			}
			catch( Exception ){}
		}

		public void ClearGroupInformation( int tabKey, int groupKey ) 
		{
			if( ContainsTab ( tabKey ) && ContainsGroup( tabKey, groupKey ) )
				LISN_Dictionary[ tabKey ].Remove( groupKey );
		}
		#endregion //Public methods

		#region Properties
		private Dictionary<int, Dictionary<int, IBatchInformation>> LISN_Dictionary
		{
			get
			{
				if( _LISN_batchInformation == null )
				{
					_LISN_batchInformation = new Dictionary<int, Dictionary<int, IBatchInformation>>();
				}
				return _LISN_batchInformation;
			}
		}	
		#endregion //Properties

		#region INeedToBeUpdatedForRestoredSession Members

		public void UpdateForRestoredSession( State state )
		{
			try
			{
				// for each page, invoke the batch information's method
				foreach( Dictionary<int, IBatchInformation> pageDict in this.LISN_Dictionary.Values )
				{
					foreach( IBatchInformation info in pageDict.Values )
					{
						info.UpdateForRestoredSession(state);
					}
				}
			}
			catch(Exception ){}
		}

		#endregion
	}
}
