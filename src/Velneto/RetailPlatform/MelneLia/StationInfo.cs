/*
 * Serializable record of one station seen by the manager, returned in StationList; Name defaults
 * to empty rather than null.
 */
using System;
using System.Net;
using System.Runtime.Serialization;

namespace Velneto.RetailPlatform.MelneLia
{
    [DataContract]
    public class StationInfo
    {
        [DataMember]
        public byte[] MacAddress;
        [DataMember]
        public string Name = "";
        [DataMember]
        public IPAddress IpAddress;
        [DataMember]
        public DateTime LastTime;
    }
}
