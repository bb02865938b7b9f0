/*
 * Holds an OpenStack server URL, the host name taken from it by
 * WebServiceRequest_GetAssetWithURL.GetHostnameFromURL, and an access token that is blank until
 * set.
 */
using System.Runtime.Serialization.Json;
using System.Xml.Schema;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Net2RetailServices.RepositoryService_v1_0;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    public class OpenStackServerInfo
    {
        public OpenStackServerInfo(string url)
        {
            URL = url;
            HostName = WebServiceRequest_GetAssetWithURL.GetHostnameFromURL(url);
            AccessToken = "";
        }
 
        public string URL { get; set; }
        public string HostName { get; set; }
        public string AccessToken { get; set; }
    }
}
