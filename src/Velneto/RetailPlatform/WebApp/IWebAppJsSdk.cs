namespace Velneto.RetailPlatform.WebApp
{
    using System.Collections.Generic;

    /// <summary>
    /// Interface to get data about web application.
    /// </summary>
    public interface IWebAppJsSdk
    {
        /// <summary>
        /// Gets the configuration data.
        /// </summary>
        /// <returns>The <see cref="Dictionary{TKey, TValue}"/>.</returns>
        Dictionary<string, object> GetConfigData();
    }
}
