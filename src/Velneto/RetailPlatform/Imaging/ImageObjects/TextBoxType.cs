namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// Currently supported TextBoxTypes
    /// </summary>
    public enum TextBoxType
	{
		/// <summary>
		/// caption text for an image input
		/// </summary>
		Caption = 0,
		/// <summary>
		/// text associated to a calendar grid cell
		/// </summary>
		CalendarGrid = 1,
		/// <summary>
		/// developemnt comment to be automatically killed during global edits.
		/// </summary>
		Comment = 2,
		/// <summary>
		/// general paragraph containing multiple lines of text.
		/// </summary>
		TextBlock = 3,
		/// <summary>
		/// radio text associated to an image or other entity
		/// </summary>
		Tag = 4,
		/// <summary>
		/// text supplied by user, example, mug copy.
		/// </summary>
		UserSupplied = 5,
		/// <summary>
		/// the default text box of a product part that has no text hole of its own (242 GreetingCardFace)
		/// </summary>
		Default = 6
	}

 }
