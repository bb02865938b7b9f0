namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// A group of pictures on the classic select-by-group screen (FormSelectInputsByGroupChoices2): its
	/// thumbnails, name, counts and select / open toggles, as the XL screens' PictureGroup2XL.
	/// </summary>
	public class PictureGroup2 : PictureGroup2XL
	{
	}
}
