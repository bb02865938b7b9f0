/*
 * One tax entry, given as an amount, a description and a percentage.
 */
namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	public interface IOrderTax
	{
		decimal Amount
		{
			get;
			set;
		}

		string Description
		{
			get;
			set;
		}

		decimal Percentage
		{
			get;
			set;
		}
	}
}
