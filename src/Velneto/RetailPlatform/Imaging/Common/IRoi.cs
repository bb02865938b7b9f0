using System.Drawing;

namespace Velneto.RetailPlatform.Imaging.Common
{
	/// <summary>
	/// IRoi defines a simple Region-of-Interest object.
	/// </summary>
	public interface IRoi
	{
		/// <summary>
		/// Gets and sets the height of the rectangular region of interest in inches.
		/// </summary>
		double Height { get; set; }

		/// <summary>
		/// Gets and sets the width of the rectangular region of interest in inches.
		/// </summary>
		double Width { get; set; }

		/// <summary>
		/// Gets and sets the X coordinate of the upper left hand corner of the rectangular region of interest in inches.
		/// </summary>
		double XLoc { get; set; }

		/// <summary>
		/// Gets and sets the Y coordinate of the upper left hand corner of the rectangular region of interest in inches.
		/// </summary>
		double YLoc { get; set; }

		/// <summary>
		/// Rotate the region increment counterclockwise.
		/// </summary>
		/// <remarks>
		/// The Roi may be rotated counterclockwise by 1, 2, or 3 times the right angle rotation increment.
		/// </remarks>
		/// <param name="degreesCounterclockwise"></param>
		void Rotate(int degreesCounterclockwise);

		/// <summary>
		/// Provide a string of the type we would expect in parameter encodings.
		/// </summary>
		/// <remarks>
		/// This is a more internally focused representation of the Roi, which we're
		/// currently using to transfer to a CTS file RPDE canvasto indicate image
		/// regions of interest.
		/// </remarks>
		/// <returns>Example: (double:1.0,double:2.0)@(double:3.0,double:4.0)</returns>
		string ToString();

		/// <summary>
		/// Provide a string of the type that is more compatible with Windows dialog boxes.
		/// </summary>
		/// <returns>Example: 1.0, 2.0, 3.0, 4.0</returns>
		string ToCSVString();

		/// <summary>
		/// Provide the Roi as a RectangleF object.
		/// </summary>
		/// <returns>The RectangleF object that corresponds to this Roi</returns>
		RectangleF ToRectangleF();

		/// <summary>
		/// Convert the region of interset to a normalized, percentage based ROI object.
        /// </summary>
        /// <param name="containerWidth">The container width needs to be UnOriented</param>
        /// <param name="containerHeight">The container height needs to be Unoriented</param>
		/// <returns>A normalized Roi reference, or null if Normalized can't be represented as an Roi</returns>
        Roi ToNormalizedRoi(double containerWidth, double containerHeight);

	}
}
