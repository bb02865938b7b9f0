/*
 * Implements the collage hole selection form's controller interface with fixed results: no menu
 * items, empty keys and instructions, and true from every button handler; the navigator is only
 * passed to the base class.
 */
using Microsoft.ApplicationBlocks.UIProcess;


namespace Velneto.PM.Views.Products
{
	/// <summary>
	/// Summary description for DummyController.
	/// </summary>
	public class DummyController : KioskFormController, FormCollageHoleSelection.IController
	{
		public DummyController(Navigator navigator) : base(navigator)
		{
		}

		#region IController Members

		public void EnteringForm() {}

		public bool MenuButtonPressed(string tag)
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

		/// <summary>
		/// Reports zero items, and the index-based key methods ignore their index and return empty
		/// strings for any value.
		/// </summary>
		public int MenuItemCount {get{return 0;}}

		public bool StartOverClicked()
		{
			return true;
		}

		public bool PreviousClicked()
		{
			return true;
		}

		public string MenuInstructionsKey {get{return "";}}
		#endregion

	}
}
