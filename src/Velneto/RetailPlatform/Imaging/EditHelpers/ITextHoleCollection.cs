namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
	/// <summary>
	/// Interface used by the implementers of the repeat-text graphic edit helper to 
	/// communicate between the helper and the graphic edits.
	/// </summary>
	public interface ITextHoleCollection
	{
		#region 1.1 C_TextHoleHelpers

		/// <summary>
		/// The number of text holes in the current border or collectively identified text transforms.
		/// </summary>
		int TextHoleCount
		{
			get;
		}

		/// <summary>
		/// Sets the specified description as the new description for the correspondingly indexed 
		/// helper managed text hole.
		/// </summary>
		/// <param name="index">The index position of the text hole.</param>
		/// <param name="text">The value used to set the text hole.</param>
		void SetTextHoleValue(int index, string text);

		/// <summary>
		/// Obtains the specified description from the correspondingly indexed 
		/// helper managed text hole.
		/// </summary>
		/// <param name="index">The index position of the text hole.</param>
		/// <returns>The current text hole description.</returns>
		string GetTextHoleValue(int index);

		/// <summary>
		/// A string collection representing the instance names of all 
		/// known text holes in the border.
		/// </summary>
		string[] TextHoleNames
		{
			get;
		}

		/// <summary>
		/// A string collection representing the user prompts 
		/// for each known text hole in the border.
		/// </summary>
		string[] TextHolePrompts
		{
			get;
		}

		/// <summary>
		/// A string collection representing the UI instance names 
		/// for each known text hole in the border.
		/// </summary>
		string[] TextHoleUINames
		{
			get;
		}

		#endregion
	}
}
