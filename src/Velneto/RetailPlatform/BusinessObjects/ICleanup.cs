namespace Velneto.RetailPlatform.BusinessObjects
{
	/// <summary>
	/// An object that implements this interface will be traversed by the Cleanup method
	/// </summary>
	public interface ICleanup
	{
		bool HonorIsRemovedFlag { get; set; }
		void Cleanup();
	}
}
