namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary/>
	public interface ISupplyMaskEditor
	{
		/// <summary/>
		IDoMaskEdits GetMaskEditor();
	}
}
