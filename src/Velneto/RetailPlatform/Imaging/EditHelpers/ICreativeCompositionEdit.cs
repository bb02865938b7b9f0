using System.Drawing;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
	/// <summary>
	/// This is the interface required by a helper to service the "Creative" GraphicsEdit control.
	/// </summary>
	[System.CLSCompliant(false)]
	public interface ICreativeCompositionEdit
	{
		/// <summary>
		/// This property contains the border's catalog id.  It is set before calling ImageEdit.ApplyConfiguration.
		/// </summary>
		string ProductIdentifier
		{
			get;
			set;
		}
		
		/// <summary>
		/// This property contains the name of the baked specification file.
		/// </summary>
		string SpecFileName
		{
			get;
			set;
		}

		/// <summary>
		/// This property contains the image hole's horizontal dimension in inches.
		/// It is expected to change after the border is chosen either by the user (via a call to ApplyConfiguration)
		/// or startup code (again, via ApplyConfiguration).
		/// </summary>
		double ImageHoleWidth
		{
			get;
		}

		/// <summary>
		/// This property contains the image hole's vertical dimension in inches.
		/// It is expected to change after the border is chosen either by the user (via a call to ApplyConfiguration)
		/// or startup code (again, via ApplyConfiguration).
		///	</summary>
		double ImageHoleHeight
		{
			get;
		}

		/// <summary>
		/// Returns an image of the border alone (draws image hole as white, transform excluded from the preview chain).
		/// </summary>
		/// <param name="maxWidth">If the image requires more room than this, then shrink the image until it fits.</param>
		/// <param name="maxHeight">If the image requires more room than this, then shrink the image until it fits.</param>
		System.Drawing.Image GetPreviewBorder(int maxWidth, int maxHeight);

		/// <summary>
		/// Last getter for this property contains the normalized image hole location/number of the border.
		/// Set before chaining so that images are placed correctly.
		/// </summary>
		Roi ImageHoleRegion
		{
			get;
		}

		/// <summary>
		/// Possibly updated image orientation to be consistent with the image hole's orientation.
		/// This property contains the image hole's orientation.
		/// </summary>
		IMXREORIENTOPERATIONCTRLLib.ImxOrientation ImageReorient
		{
			get;
		}
	}
}
