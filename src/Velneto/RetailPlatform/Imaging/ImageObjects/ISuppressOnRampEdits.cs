namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary/>
	public interface ISuppressOnRampEdits
	{
		/// <summary/>
		bool SuppressOnRamp { get; set; }
	}
}
