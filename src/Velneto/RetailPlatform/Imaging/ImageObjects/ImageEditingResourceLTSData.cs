namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>Where the picture of an image editing resource kept in long-term storage comes from.</summary>
	public enum SourceTypeFromLTSData
	{
		SourceType_File,
		SourceType_Web
	}

	/// <summary>
	/// An image editing resource (a picture and its edits) as long-term storage keeps it; ProductEditsFactory makes the
	/// picture's source, its ImageEdits and its ProductEdits from it.
	/// </summary>
	public class ImageEditingResourceLTSData
	{
		/// <summary>The picture's file name or URI.</summary>
		public string Filename { get; set; }

		public SourceTypeFromLTSData SourceType { get; set; }
	}

	/// <summary>An object that takes its state from long-term storage data of type <typeparamref name="T"/>.</summary>
	public interface ILoadFromLTSData<T>
	{
		void LoadFromLTSData(T ltsData);
	}
}
