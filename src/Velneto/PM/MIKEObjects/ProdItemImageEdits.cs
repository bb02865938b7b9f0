namespace Velneto.PM.MIKEObjects
{
	using System;
	using System.Collections;
	using Velneto.RetailPlatform.Imaging.ImageObjects;
	using Velneto.PM.Common.Session;

	[Serializable]
	public class ProdItemImageEdits : ImageEdits, IReportEdit, IDisposable
	{
		private ArrayList	_editRecorders = new ArrayList();

		private bool		_disposed = false;
		[NonSerialized] private ISession _session = null;

		public ProdItemImageEdits( ImageSource source, ISession session )
			: base( source )
		{
			_session = session;
		}

		public void Dispose()
		{
			if( _disposed ) return;

			IDictionaryEnumerator enumHelpers = mHelpers.GetEnumerator();
			while(enumHelpers.MoveNext())
			{
				if( enumHelpers.Value is IDisposable )
					((IDisposable)enumHelpers.Value).Dispose();
			}

			_disposed = true;
		}

		// all the edit helpers (plugins) are initialized in an OM to make the object plugins more usable
		// this function allows individual ones to be removed after they have been added
		public void RemoveEditHelpers( string[] editsToRemove )
		{
			for( int i = 0; i < editsToRemove.Length; i++ )
			{
				if( mDefaultEditsSet && Helpers.ContainsKey( editsToRemove[ i ] ) )
				{
					if( Helpers[ editsToRemove[ i ] ] is IDisposable )
						((IDisposable)Helpers[ editsToRemove[ i ] ]).Dispose();

					Helpers.Remove( editsToRemove[ i ] );
				}
			}
		}

		public ISession Session
		{
			get { return( _session ); }
			set { _session = value ; }
		}

		/// <summary>
		/// This method commits or rejects the edit that is currently before the end of the edit stack,
		/// and sends a message to all Product Items that this image source is associated with about the
		/// edit, indicating that it was either applied or rejected.  There must have been a prior call
		/// to StartEdit, and certain settings must be made in order for the functions to execute without
		/// throwing an exception.
		/// </summary>
		/// <param name="commit">boolean to indicate if an edit should be committed</param>
		public override void EndEdit( bool commit )
		{
			// Before calling the default implementation, first let all the product items know
			// about the edit having been applied if the edit was successful
			if( commit && CurrentEdit != null )
			{
				for( int i = 0; i < _editRecorders.Count; i++ )
				{
					try
					{
						IConvertIDToObject iic = (IConvertIDToObject)_session.GetBusinessObject( "mike" );
						IProductItem prodItem = iic.ConvertProductItemID( (ProductItemIdentifier)_editRecorders[ i ] );
						IRecordEdit recordEdit = prodItem as IRecordEdit;
						if( recordEdit != null )
							recordEdit.RecordEdit( this, CurrentEdit );
					}
					catch( Exception ex )
					{
						throw new Exception( "ProdItemImageEdits:EndEdit - exception using the IConvertIDToObject interface to get an IProductItem object in order to notify that object about an edit being applied", ex );
					}
				}
			}

			// Perform the default functionality
			base.EndEdit( commit );
		}

		/// <summary>
		/// This method makes a copy of this ImageEdits object and initializes it.
		/// </summary>
		/// <returns>copy of this object</returns>
		public override ImageEdits Clone()
		{
			// Create an object to hold the JPEGEdits existing data
			ProdItemImageEdits prodItemImageEdits = new ProdItemImageEdits( (ImageSource)Source, _session );

			// Clone the data members in the base class
			CloneImageEditsMembers( prodItemImageEdits );

			return( prodItemImageEdits );
		}

		#region IReportEdit Members

		/// <summary>
		/// This function adds an edit recorder object to this object.  An "edit recorder" must
		/// be an object that implements the IProductItem interface (it is a product item), and
		/// the product item will be updated when an edit is committed.
		/// </summary>
		/// <param name="editRecorder"></param>
		public void AddEditRecorder(IRecordEdit editRecorder)
		{
			// Check to see if the object is an IProductItem object
			IProductItem pi = editRecorder as IProductItem;
			if( pi == null )
				throw new Exception( "ProdItemImageEdits:AddEditRecorder - the object being added as an IRecordEdit object is not an object that implements the IProductItem interface" );

			if( _editRecorders.Contains( pi.Identifier ) )
				return;

			_editRecorders.Add( pi.Identifier );
		}

		/// <summary>
		/// This function removes an edit recorder object from this object.  An "edit recorder" must
		/// be an object that implements the IProductItem interface (it is a product item), and
		/// the product item will be updated when an edit is committed.  An edit recorder should
		/// be removed when it is deallocated.
		/// </summary>
		/// <param name="editRecorder"></param>
		public void RemoveEditRecorder(IRecordEdit editRecorder)
		{
			// Check to see if the object is an IProductItem object
			IProductItem pi = editRecorder as IProductItem;
			if( pi == null )
				throw new Exception( "ProdItemImageEdits:RemoveEditRecorder - the object being removed as an IRecordEdit object is not an object that implements the IProductItem interface" );

			if( _editRecorders.Contains( pi.Identifier ) )
				_editRecorders.Remove( pi.Identifier );
		}

		#endregion
	}
}
