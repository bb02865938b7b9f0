namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// IProductInputManualHole Interface
	/// </summary>
	public interface IProductInputManualHole
	{
		/// <summary>
		/// Use this if the hole was created by hand as in a loader.
		/// </summary>
		IHoleDescriptor HoleDescriptor {get;}
	}
}
