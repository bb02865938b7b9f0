namespace Velneto.RetailPlatform.Imaging.Common
{
	/// <summary>
	/// Defines a class to interface with the input image on a source tool
	/// </summary>
	public interface IInputHelper
	{
		#region Properties

		/// <summary>
		/// Gets or sets the source type
		/// </summary>
		string SourceType { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Evaluates if the image has/had any transformations applied to it
		/// </summary>
		/// <returns>True if the image has had any transformations applied, false otherwise</returns>
		bool HasSourceTransforms();

		/// <summary>
		/// Evaluates it the image has had transformations applied that HTML can't preview
		/// </summary>
		/// <returns>True if the image has altering transforms, false otherwise</returns>
		bool HasManagedTransforms();

		/// <summary>
		/// Provides a list of the transformations that have been applied to the image
		/// </summary>
		/// <returns>An array of the transformations that have been applied to the image</returns>
		string[] GetSourceTransforms();

		#endregion
	}
}
