namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// Graphic keys of the reflections under the navigation panel's
	/// Previous, Action and Start Over buttons (null for none).
	/// </summary>
	public interface INavigationPanelReflectionSettings
	{
		string PreviousReflectionKey { get; }
		string ActionReflectionKey { get; }
		string StartOverReflectionKey { get; }
	}
}
