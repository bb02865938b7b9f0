/*
 * Declares a help contract: building screens from a type and code, checking availability per
 * device, and fetching media IDs.
 */
namespace Velneto.RetailPlatform.Media
{
	/// <summary>
	/// Summary description for IHelpSupport.
	/// </summary>
	public interface IHelpSupport
	{
		int		makeScreens(string	helpType, int helpCode);
		bool	isHelpAvailable(string	device, int	helpCode);
		string  getAudioID();
		string	getAnimationID();
		string	getPictureID();
		string	getTextID();
		void	setScreen(int	screen);
	}
}
