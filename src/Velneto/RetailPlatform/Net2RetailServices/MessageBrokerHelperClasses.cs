using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    #region Test Support Types
    /// <summary>
    /// Used to carry store info back from MessageBroker to the Net2
    /// Test form...
    /// </summary>
    [DataContract(Namespace = "http://Velneto.RetailPlatform.Net2RetailServices")]
    public class StoreInfo
    {
        [DataMember]
        public string RetailerId { set; get; }
        [DataMember]
        public string RetailerStoreId { set; get; }
        [DataMember]
        public string Address1 { set; get; }
        [DataMember]
        public string Address2 { set; get; }
        [DataMember]
        public string Address3 { set; get; }
        [DataMember]
        public string Area { set; get; }
        [DataMember]
        public string City { set; get; }
        [DataMember]
        public string Company { set; get; }
        [DataMember]
        public string Email { set; get; }
        [DataMember]
        public string FirstName { set; get; }
        [DataMember]
        public string Initial { set; get; }
        [DataMember]
        public string LastName { set; get; }
        [DataMember]
        public string CountryCode { set; get; }
        [DataMember]
        public string Phone { set; get; }
        [DataMember]
        public string Salutation { set; get; }
        [DataMember]
        public string State { set; get; }
        [DataMember]
        public string Title { set; get; }
        [DataMember]
        public string ZipCode { set; get; }
    }

    /// <summary>
    /// Used to carry item details
    /// </summary>
    [DataContract(Namespace = "http://Velneto.RetailPlatform.Net2RetailServices")]
    public class TestOrderItem
    {
        [DataMember]
        public string ProductCode { set; get; }
        [DataMember]
        public string Quantity { set; get; }
        public override string ToString()
        {
            return this.ProductCode + "(" + this.Quantity.ToString() + ")";
        }
    }
    #endregion

    #region MessageBroker/iRPod communications classes

    /// <summary>
    /// Configuration types used for passing configuration info
    /// to and from the MessageBroker...
    /// </summary>
    [DataContract(Namespace = "http://Velneto.RetailPlatform.Net2RetailServices")]
    public class Credentials
    {
        [DataMember]
        public string Username { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public string SecurityKey { get; set; }
    }

    /// <summary>
    /// Configuration types used for passing configuration info
    /// to and from the MessageBroker...
    /// </summary>
    [DataContract(Namespace = "http://Velneto.RetailPlatform.Net2RetailServices")]
    public class Endpoint
    {
        [DataMember]
        public string ServiceEndpointUrl { get; set; }
        [DataMember]
        public string ServiceNamespace { get; set; }
    }
    
    /// <summary>
    /// Configuration types used for passing configuration info
    /// to and from the MessageBroker...
    /// </summary>
    [DataContract(Namespace = "http://Velneto.RetailPlatform.Net2RetailServices")]
    public class KeyValuePair
    {
        [DataMember]
        public string Key { get; set; }
        [DataMember]
        public string Value { get; set; }
    }

    /// <summary>
    /// Configuration types used for passing configuration info
    /// to and from the MessageBroker...
    /// </summary>
    [DataContract(Namespace = "http://Velneto.RetailPlatform.Net2RetailServices")]
    public class NetConfiguration
    {
        [DataMember]
        public Credentials Credentials { get; set; }
        [DataMember]
        public Endpoint[] Endpoints { get; set; }
        [DataMember]
        public string[] Modules { get; set; }
        [DataMember]
        public string NetId { get; set; }
        [DataMember]
        public string Type { get; set; }
    }

    /// <summary>
    /// Types used for timing handling.
    /// </summary>
    public class CommandTimes
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
    }
    #endregion
}
