namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary/>
	public enum TextBoxClipMeasurementBasis
	{
		/// <summary>
		/// product selectable algorithm
		/// </summary>
		GDIPlus,
		/// <summary>
		/// product selectable algorithm
		/// </summary>
		ImaText,
		/// <summary>
		/// unchangeable product algorithm, this other than or when a product does not
		/// support the one of the previous two algorithms.
		/// </summary>
		ImaTextOverride
	}
}
