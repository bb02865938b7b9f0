namespace Velneto.RetailPlatform.MultiPanel
{
	/// <summary>
	/// One panel of a multi-panel product's layout: the size it prints at (PrintWidth x PrintHeight) and where it
	/// sits in the layout (PanelXOffset, PanelYOffset, PanelWidth x PanelHeight), in inches.
	/// </summary>
	public interface IPanel
	{
		double PrintWidth { get; }
		double PrintHeight { get; }
		double PanelXOffset { get; }
		double PanelYOffset { get; }
		double PanelWidth { get; }
		double PanelHeight { get; }
	}
}
