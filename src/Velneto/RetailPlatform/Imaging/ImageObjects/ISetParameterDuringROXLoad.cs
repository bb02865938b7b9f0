namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary/>
    public interface ISetParameterDuringROXLoad
	{
        /// <summary/>
        void SetParameterDuringROXLoad(string paramName, string paramValue);
	}
}
