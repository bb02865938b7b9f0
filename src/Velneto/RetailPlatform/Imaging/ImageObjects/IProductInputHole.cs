using System;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// Describes a hole in a product layout that holds an input
    /// </summary>
   	public interface IProductInputHole
	{
        /// <summary>
        /// the input (text and image) that is in the hole and flows out it
        /// </summary>
		IProductCompoundInput Input { get; }

		/// <summary/>
		bool IsForAnImage { get; }

        /// <summary>
        /// True if any part of the hole accepts text, including CalendarGrids
        /// </summary>
        bool IsForATextBlock { get; }

		/// <summary/>
		bool IsForACalendarGrid { get; }

        /// <summary/>
        bool IsWritableDesignTextBlock { get; }

        /// <summary>
        /// get the region without the border or inserts defined for the region 
        /// </summary>
        Roi InputNormalizedRoi { get; }
        Roi InputNonNormalizedRoi { get; }

		/// <summary>
        /// returns the inner region of the region where the image goes
		/// </summary>
		Roi ImageNormalizedRoi { get; }
		/// <summary/>
		Roi ImageNonNormalizedRoi { get; }
		/// <summary>
        /// returns the inner region of the region where the image goes with the border and shadow
		/// </summary>
		Roi ImageWithBorderNormalizedRoi { get; }
		/// <summary/>
		Roi ImageWithBorderNonNormalizedRoi { get; }

		/// <summary>
        /// returns the region where the image goes. accounts for shadow and border
		/// </summary>
		Roi ImageWithShadowNormalizedRoi { get; }
		/// <summary/>
		Roi ImageWithShadowNonNormalizedRoi { get; }

        /// <summary>
        /// inner region where text may draw for each textbox.  normally contains just one textbox.
        /// regions account for inserts.
        /// </summary>
        ITextBoxRois TextBlockNormalizedRois { get; }
        /// <summary/>
        ITextBoxRois TextBlockNonNormalizedRois { get; }

        /// <summary>
        /// inner region where captions may draw for each textbox.
        /// regions account for borders and inserts
        /// </summary>
        ITextBoxRois[] CaptionsNormalizedRois { get; }
        /// <summary/>
        ITextBoxRois[] CaptionsNonNormalizedRois { get; }

        /// <summary>
        /// inner region where text regardless of caption may draw for each textbox. 
        /// regions account for borders and inserts.
        /// </summary>
        ITextBoxRois[] TextNormalizedRoiCollection { get; }
        /// <summary/>
        ITextBoxRois[] TextNonNormalizedRoiCollection { get; }

        /// <summary/>
		string InputStorageKey	{ get; }

		/// <summary/>
		bool IsFixedAspectRatio { get; }

        /// <summary>
        /// whether captions are appropriate for this hole
        /// </summary>
        bool Captionable { get; }

        /// <summary>
        /// if the hole is inside an item with a rotation, use this value to compensate. 
        /// Note that the items rotation also rotate the holes, so that you likely 
        /// will not need to change the holes rotation.
        /// </summary>
        double RotationAngle { get; set; }
        /// <summary/>
        bool ClientSetTheRotationAngle { get; set; }

        /// <summary>
        /// Enable or disable drop shadows completely. Only active if border is allowed
        /// </summary>
        bool EnableDropShadows { get; set; }
        /// <summary>
        /// Enable or disable Borders completely. 
        /// </summary>
        bool EnableBorders { get; set; }

		/// <summary>
		/// Check if the text is completely off the page due to the various offsets
		/// </summary>
		bool TextIsCompletelyOffThePage(int tboxIndex = 0);

        /// <summary>
        /// Gets an editable input for this input hole. It is initialized 
        ///  with insert/border info and placed in background at input's location and rotation.
        /// </summary>
        /// <remarks>Does not account for shadows.</remarks>
        /// <param name="background">Background containing this input hole and in which the EditableInput and its
        ///     operations.  Most client code will have a background to pass.</param>
        /// <returns>IEditable interface to the layered input</returns>
        IEditableLayer2 GetEditableInput(Object background);
    }
}
