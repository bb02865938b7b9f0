namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// A task's form container: it sets up its navigation panel and header
	/// for its active view.
	/// </summary>
	public interface IKpkFormContainer
	{
		void ConfigureContainerGuiElements();
	}
}
