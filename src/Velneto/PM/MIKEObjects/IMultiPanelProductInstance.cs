using Velneto.RetailPlatform.MultiPanel;

namespace Velneto.PM.MIKEObjects
{
	/// <summary>
	/// interface IMultiPanelProductInstance
	/// </summary>
	public interface IMultiPanelProductInstance : IProductInstance
    {
		/// <summary>
		/// Returns the MultiPanel object.
		/// </summary>
		MultiPanel MultiPanel { get; }
    }
}
