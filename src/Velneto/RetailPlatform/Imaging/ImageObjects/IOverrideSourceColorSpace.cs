namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary/>
	public interface IOverrideSourceColorSpace
	{
		/// <summary/>
		void SetSourceColorSpace(string colorSpace);
	}
}
