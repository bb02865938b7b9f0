namespace Velneto.RetailPlatform.Imaging.Common
{
	/// <summary>
	/// Marks a Roi as the region of a face found by image analysis (see IImageAnalysis.FacesList).
	/// </summary>
	public interface IFaceRoi
	{
	}
}
