namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Interface defining overrides for the change user input button.
	/// </summary>
	public interface IChangeInputButtonOverrides
	{
		string ChangeInputButtonTextKey { get; }
		string ChangeInputButtonGraphicKey { get; }
	}
}
