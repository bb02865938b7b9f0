namespace Velneto.RetailPlatform.Imaging.Common
{
	/// <summary>
	/// Provides an interface by which the edit forms may discover the location of
	/// the outer dimentsions of a border in a possibly orientated image.
	/// The actual mechanism by which this is accomplished is left to the implementor.
	/// </summary>
	public interface IEditFormHelper3
	{
        double MinXWithMargin(double leftMargin, double rightMargin);
        double MaxXWithMargin(double leftMargin, double rightMargin);
        double MinYWithMargin(double topMargin, double bottomMargin);
        double MaxYWithMargin(double topMargin, double bottomMargin);
	}
}
