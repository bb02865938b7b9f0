namespace Velneto.RetailPlatform.InternetConnector
{
	/// <summary>
	/// Defines methods that can be implemented by the classes like PhotoAppCareState, in order to handle state information like cookeis, token etc.
	/// </summary>
    public interface IState
	{
		/// <summary>
		/// This method returns state value based on the given key.
		/// </summary>
		/// <param name="key">A string that represents key.</param>
		/// <returns>A string, representing state for the given key.</returns>
		string GetStateValue(string key);

		/// <summary>
		/// This method returns state value based on the given key and desitination string.
		/// </summary>
		/// <param name="key">A string that represents key.</param>
		/// <param name="destinationString">A string that represents destination state.</param>
		/// <returns>A string, representing state for the given key and destination.</returns>
        string GetStateValue(string key, string destinationString);
    }
}
