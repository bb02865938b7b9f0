/*
 * Plain data holder that IBOFactory.MergeBOData takes as an array: a new collection name, the old
 * collection names and a threshold time.
 */
using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[ComVisible(true)]
	[Guid("f22d522a-9bc1-42f3-b7a7-6bf6c391cd4b")]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	
	public class MergeBODataSpec
	{
		#region Public properties

		public String NewCollectionName
		{
			get
			{
				return mNewCollectionName;
			}
			set
			{
				mNewCollectionName = value;
			}
		}

		/// <summary>
		/// The setter stores the array reference as given, and the getter returns that same array.
		/// </summary>
		public String[] OldCollectionNames
		{
			get
			{
				return mOldCollectionNames;
			}
			set
			{
				mOldCollectionNames = value;
			}
		}

		public DateTime ThresholdTime
		{
			get
			{
				return mThresholdTime;
			}
			set
			{
				mThresholdTime = value;
			}
		}
		#endregion

		#region Private members
		String		mNewCollectionName;
		String[]	mOldCollectionNames;
		/// <summary>
		/// Until set, mThresholdTime is DateTime.MinValue and both name fields are null.
		/// </summary>
		DateTime	mThresholdTime; 
		#endregion
	}
}
