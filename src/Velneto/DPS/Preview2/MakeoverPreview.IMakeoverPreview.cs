namespace Velneto.DPS.Preview2
{
	public partial class MakeoverPreview
	{
		/// <summary>
		/// The makeover preview's controller (MakeoverPreviewController): the preview with spin controls of an order made
		/// over from a completed one.
		/// </summary>
		public interface IMakeoverPreview : IPreviewBase2withSpinControls
		{
		}
	}
}
