/*
 * Pairs a string ID with an integer return count, defaulting to null and zero.
 */
namespace Velneto.PM.Views.Products
{
	class WaitForList
	{
		string _ID;
		int   _returnCount;
		public string ID
		{
			get { return _ID;}
			set { _ID = value;}
		}
		public int ReturnCount
		{
			get { return _returnCount;}
			set { _returnCount = value;}
		}

	}
}
