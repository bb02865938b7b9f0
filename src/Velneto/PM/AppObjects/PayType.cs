/*
 * Represents one selectable payment type with a display name, a database key and an order number;
 * only its checked state can change after construction.
 */
namespace Velneto.PM.AppObjects
{
	public class PayType
	{
		private bool		_checked = false;
		private string		_DBKey = "" ;
		private string		_name = "" ;
		private int			_order ;	

		public PayType(bool Checked, string Name, string DBKey, int Order)
		{
			_checked = Checked ;
			_name = Name ;
			_DBKey = DBKey ;
			_order = Order;
		}

		public bool Checked
		{
			set { _checked = value ; }
			get { return _checked ; }
		}
		public string Name
		{
			get { return _name ; }	
		}
		public string DBKey
		{
			get { return _DBKey ; }
		}
		public int Order
		{
			get { return _order ; }
		}

	}
}
