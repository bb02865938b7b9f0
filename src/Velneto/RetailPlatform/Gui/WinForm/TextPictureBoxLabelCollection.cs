using System;
using System.Collections;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// A TextPictureBoxLabelCollection class to describe a collection to TextPictureBoxLabels. The object
	/// extends CollectionBase, and provides notifications to a TextPictureBox when the collection is altered.
	/// </summary>
	public class TextPictureBoxLabelCollection : CollectionBase 
	{
		private TextPictureBox owner;
		
		
		internal TextPictureBoxLabelCollection( TextPictureBox owner, TextPictureBoxLabel[] initialValue )
		{
			this.owner = owner;
			AddRange( initialValue );
		}
		
		/// <summary>
		/// low-level method to notify the owning control that a collection is changing.
		/// </summary>
		private void NotifyOwner()
		{
			if( owner != null )
			{
				// redraw the owner 
				owner.Invalidate();
			}
		}

		public TextPictureBoxLabel this[ int index ]
		{
			get {	return (TextPictureBoxLabel) List[index]; }
			set	{	List[index] = value; NotifyOwner(); }
		}

		public TextPictureBoxLabel this[ string name ]
		{
			get
			{ 
				// loop through the stamps
				foreach( TextPictureBoxLabel label in List )
				{ 
					// check for a name match
					if ( label.Name.Equals( name ) )
					{
						return label;
					}
				}

				// return null if its not there
				return null;
			}
		}

		/// <summary>
		/// Add an Item to the Collection.
		/// </summary>
		public int Add( TextPictureBoxLabel value )
		{
			int count = List.Add( value );

			value.Owner = owner;

			NotifyOwner();

			return count;
		}
		
		public void AddRange( TextPictureBoxLabel[] value )
		{
			if ( value == null || value.Length == 0 )
			{
				return;
			}

			try
			{
				foreach( TextPictureBoxLabel label in value )
				{
					label.Owner = owner;
					Add( label );
				}
			}
			finally
			{
				NotifyOwner();
			}
		}
		
		public bool Contains( TextPictureBoxLabel value )
		{
			return List.Contains( value );
		}

		public void CopyTo( TextPictureBoxLabel[] array, int index )
		{
			List.CopyTo( array, index );
		}

		public int IndexOf( TextPictureBoxLabel value ) 
		{
			return List.IndexOf( value );
		}

		public void Insert( int index, TextPictureBoxLabel value ) 
		{	
			value.Owner = owner;
			List.Insert( index, value );
 
			NotifyOwner();
		}

		public void Remove( TextPictureBoxLabel value ) 
		{
			List.Remove( value );
			NotifyOwner();
		}
	}
}
