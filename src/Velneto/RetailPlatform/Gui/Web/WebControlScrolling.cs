namespace Velneto.RetailPlatform.Gui.Web
{
	public interface IWebControlScrolling
	{
		/// <summary>
		/// Height of the visible document;
		/// </summary>
		int ViewportHeight { get; }

		/// <summary>
		/// Height of the whole document.
		/// </summary>
		int DocumentHeight { get; }

		/// <summary>
		/// Position of the document.
		/// </summary>
		int DocumentTopLocation { get; set; }
	}
}
