namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary/>
	public interface ISetParameter
	{
		/// <summary/>
		void SetParameter(string paramName, string paramValue);
	}
}
