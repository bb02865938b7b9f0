using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.RalteVan;


namespace Velneto.PM.MIKEObjects
{
	/// <summary>
	/// interface IGreetingCardProductInstance
	/// </summary>
	public interface IGreetingCardProductInstance : IProductInstance
    {
		/// <summary>
		/// Returns the greeting card object
		/// </summary>
		GreetingCard GreetingCard { get; }
		/// <summary>
		/// holds the name of the creative content category that is currently in use
		/// by the card.
		/// </summary>
		string CreativeContentCategory { get; set; }
		/// <summary>
		/// Sets up a GreetingCard object from an IRalteVan and order
		/// for a store or atm order.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="file"></param>
		/// <returns></returns>
		bool CreateGreetingCardFromElviro(IRalteVan doc, string file);
		/// <summary>
		/// Takes every picture out of the card's image holes (and its items out of the product).
		/// </summary>
		void ClearAllImageHoles();
		/// <summary>
		/// Puts the source (a placeholder picture) into every empty image hole of the card.
		/// </summary>
		void PopulateAllImageHoles(IInputSource source);
    }
}
