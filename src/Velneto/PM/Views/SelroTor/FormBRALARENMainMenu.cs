namespace Velneto.PM.Views.SelroTor
{
	/// <summary>
	/// The BRALAREN main menu's contract with its controller (FormBRALARENMainMenuController). The screen itself is not
	/// in the first commit; the controller names it only for this contract.
	/// </summary>
	public static class FormBRALARENMainMenu
	{
		public interface IController
		{
			void EnteringForm(string menuName, bool moreShoppingMode);

			bool MenuButtonPressed(object tag);

			bool ShowKKCButton();

			bool ShowLanguageSelectionButton();

			void KKCButtonPressed();

			int TopMenuItemCount { get; }

			int BottomMenuItemCount { get; }

			string LabelDatabaseKey(int index);

			string ButtonDatabaseKey(int index);

			string ImageDatabaseKey(int index);

			object ButtonTag(int index);

			bool SetupPasswordRequired { get; }

			string SetupPassword { get; }

			void SetupClicked();

			bool SetupHidden();
		}
	}
}
