/*
 * Gathers a media type, a MatchAllFields flag that starts as true, and an ordered list of
 * name/value Pair entries that callers add through AddField and read back through Count and the
 * indexer.
 */
using System.Collections;
using Velneto.RetailPlatform.DestinationSupport;

namespace Velneto.RetailPlatform.ProductSupport
{
    /// <summary>
    /// Summary description for ProductSortCriteria.
    /// </summary>
    public class ProductSortCriteria
    {
        private eMediaType _mediaType;
        /// <summary>
        /// Holds Pair objects in the order they were added; names are not checked for duplicates,
        /// so the same name can appear more than once.
        /// </summary>
        private ArrayList _prodDestFields = new ArrayList();
		private bool _matchAllFields = true;
        public ProductSortCriteria(eMediaType mediaType)
        {
            _mediaType = mediaType;
        }

        public eMediaType MediaType 
        { 
            get { return _mediaType; } 
            set { _mediaType = value; } 
        }

		public bool MatchAllFields
		{
			get { return _matchAllFields; }
			set { _matchAllFields = value; }
		}

		public void AddField(string fieldName, object fieldValue)
        {
			_prodDestFields.Add( new Pair(fieldName, fieldValue));
        }

		public int Count
		{
			get 
			{
				return _prodDestFields.Count;
			}
		}

		public Pair this[int index]
		{
			get
			{
				// An index outside 0 to Count - 1 makes the ArrayList throw
				// ArgumentOutOfRangeException.
				return (Pair)_prodDestFields[index];
			}
		}
    }

	public class Pair
	{
		public string Name;
		public object Value;

		public Pair( string name, object value )
		{
			Name = name;
			Value = value;
		}
	}
}
