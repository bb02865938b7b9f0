namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// A text box laid on a layered composite (implemented by LayeredTextBox).
	/// </summary>
	public interface ILayeredTextBox : ILayeredObject
	{
	}
}
