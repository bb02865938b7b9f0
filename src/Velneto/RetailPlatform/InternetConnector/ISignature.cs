using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.InternetConnector
{
	/// <summary>
	/// Defines a method which any class implement in order to return a signature.
	/// </summary>
	public interface ISignature
	{
        /// <summary>
        /// This property represents ActionCfgData object.
        /// </summary>
        ActionCfgData CfgData { set; }

		/// <summary>
		/// This property represents a secret key.
		/// </summary>
		string SecretKey { set; }

        /// <summary>
        /// This property represents the IState object.
        /// </summary>
        IState State { set; }

		/// <summary>
		/// This method will provide a way to create signature based on the given RequestParameters Object.
		/// </summary>
        /// <param name="parameters">RequestParameters object.</param>
        /// <returns>A string representing signature.</returns>
        string CreateSignature(RequestParameters parameters);
	}  
}
