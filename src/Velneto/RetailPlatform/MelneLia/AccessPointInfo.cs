/*
 * Serializable record of one scanned access point, carrying its MAC bytes, SSID, channel and
 * signal across the service boundary.
 */
using System.Runtime.Serialization;

namespace Velneto.RetailPlatform.MelneLia
{
    [DataContract]
    public class AccessPointInfo
    {
        [DataMember]
        public byte[] MacAddress;
        [DataMember]
        public string SSID;
        [DataMember]
        public int Channel;
        [DataMember]
        public int Signal;
    }
}
