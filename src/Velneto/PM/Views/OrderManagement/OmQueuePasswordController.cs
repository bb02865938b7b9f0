/*
 * Guards the print-queue manager screen with a password. When the setting is off, it navigates
 * "continue" and hides the view. Otherwise it shows the view and advances only on a matching
 * entry, and Cancel starts over.
 */
using Velneto.PM.Views.Keyboards;
using Velneto.PM.AppObjects;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.OrderManagement
{
	/// <summary>
	/// Summary description for OmQueuePasswordController.
	/// </summary>
	public class OmQueuePasswordController : KioskFormController, NumericKeyboard.IController
	{
		public OmQueuePasswordController( Navigator navigator ) : base( navigator ) {}

		public void Cancel()
		{
			this.HandleStartOver();
		}

		public ViewChange ShouldShowView()
		{
			if( PasswordSettings.PrintQueueMgrPasswordEnabled )
				return ViewChange.Show;
			else
			{
				// The navigation is requested here, before the view is hidden, so the skip needs
				// no user action.
				this.Navigate( "continue" );
				return ViewChange.Hide;
			}
		}

		public bool IsPasswordCorrect( string entered )
		{
			// This is an exact, case-sensitive comparison, and a wrong entry leaves the view open.
			if (PasswordSettings.PrintPassword == entered)
			{
                this.Navigate( "continue" );

				return true;
			}
			return false;
		}

	}
}
