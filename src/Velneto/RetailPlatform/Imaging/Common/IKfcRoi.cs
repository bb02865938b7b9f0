namespace Velneto.RetailPlatform.Imaging.Common
{
	/// <summary>
	/// Extends the Roi interface to include information about the type of
	/// KFCROI.  This identifier lets editors map a particular Roi it may
	/// own/contain to a previously defined image class of interest.
	/// </summary>
	public interface IKfcRoi
	{
		KfcType WhichKfc { get; set; }
	}
}
