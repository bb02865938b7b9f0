using System;

namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// A group of pictures on the classic select-by-group screen (FormSelectInputsByGroupChoices2): its
	/// thumbnails, name, counts and select / open toggles, as the XL screens' PictureGroup2XL.
	/// </summary>
	public class PictureGroup2 : PictureGroup2XL
	{
		/// <summary>
		/// When set, the open-group toggle is a "view group" button: a touch raises ViewGroupButtonClicked
		/// instead of opening the group in the list (the screen sets it when thumbnails are not selectable).
		/// </summary>
		public bool SwitchOpenGroupToggleToButton { get; set; }

		public event EventHandler ViewGroupButtonClicked;

		protected override bool HandleOpenGroupLabelAsButton()
		{
			if (!SwitchOpenGroupToggleToButton)
			{
				return false;
			}
			if (ViewGroupButtonClicked != null)
			{
				ViewGroupButtonClicked(this, EventArgs.Empty);
			}
			return true;
		}
	}
}
