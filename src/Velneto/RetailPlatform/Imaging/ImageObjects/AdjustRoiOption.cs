namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public enum AdjustRoiOption
    {
        /// <summary>
		/// Ensures the entire subject is in the user's image.  Essentially this adjusts
		/// the roi automatically if the roi falls outside of the image's width or height
		/// </summary>
        ScaleToFit,

        /// <summary>
		/// Ensures the entire image is filled by the subject.  This scales down the roi
		/// if the roi is greater that the image width or the image height.  Essentially
		/// when this function completes, the roi height is equal to the image height or
		/// the roi width is equal to the image width.
		/// </summary>
        ScaleToFill,

        /// <summary>
		/// For translating the origin only, such as when swapping height for width
		/// </summary>
        TranslateOrigin,

        /// <summary>
		/// No roi adjustment should happen
		/// </summary>
        None,

        // the greeting card's spellings (242 GreetingCard: its first face's roi is adjusted to fit, the others' are not)
        AdjustRoiWithCallbacks = ScaleToFit,
        NoRoiAdjust = None
    }
}
