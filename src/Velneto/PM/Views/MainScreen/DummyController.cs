/*
 * Satisfies the four-up menu controller interface with fixed answers and no state, so the menu
 * form can be driven for navigation testing without real menu data.
 */
namespace Velneto.PM.Views.MainScreen
{
    using Microsoft.ApplicationBlocks.UIProcess;

	/// <summary>
	/// DummyController is used for Navigator testing
	/// </summary>
	public class DummyController : KioskFormController, FormKioskFourUpMenu.IController
	{
        #region Constructors

		public DummyController(Navigator navigator)
			: base(navigator)
		{
		}

        #endregion // Constructors

        #region Methodes

		public void EnteringForm(string menuName, bool moreShoppingMode) 
		{
		}

		/// <summary>
		/// Every button press and navigation click reports success without doing anything.
		/// MenuItemCount stays 0, and every key is an empty string.
		/// </summary>
		public bool MenuButtonPressed(int index) 
		{
			return true;
		}

		public string LabelDatabaseKey(int index) 
		{
			return "";
		}

		public string ButtonDatabaseKey(int index) 
		{
			return "";
		}

		public string ImageDatabaseKey(int index) 
		{
			return "";
		}

		public int MenuItemCount 
		{
			get { return 0; }
		}

		public bool StartOverClicked() 
		{
			return true;
		}

		public bool PreviousClicked() 
		{
			return true;
		}

		public string MenuInstructionsKey 
		{
			get { return ""; }
		}

		public string CurrentOrderMessage 
		{
			get { return ""; }
		}

		public bool IsMoreShopping() 
		{
			return false;
		}
  
        #endregion // Methodes
	}
}
