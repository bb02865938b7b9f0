using System;
using System.Linq;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    /// <summary>
    /// Returned information from a call to IDeviceRegistry.Register/Confirm.
    /// 
    /// Will generally only be "complete" if Result == ResultCode.SUCCESS.
    /// </summary>
    [Serializable]
    public class DeviceRegistry_RegisterResponse
    {
		public ResultCode Result { get; protected internal set; }

		public string RetailerId { get; protected internal set; }

		public string StoreId { get; protected internal set; }

		public string Address1 { get; protected internal set; }

		public string Address2 { get; protected internal set; }

		public string Address3 { get; protected internal set; }

		public string PostalCode { get; protected internal set; }

		public string City { get; protected internal set; }

		public string StateProvince { get; protected internal set; }

		public string Country { get; protected internal set; }

		public string ConfirmationToken { get; protected internal set; }

		public DeviceRegistry_RegisterResponse()
		{
			Result = ResultCode.INTERNAL_ERROR;
		}

		public DeviceRegistry_RegisterResponse(ResultCode result)
		{
			Result = result;
		}
    }

    /// <summary>
    /// Lets us remember the subset of standard metadata coming from a device
    /// type manifest that we will need to upload in the initial product catalog
    /// push, without whole-object coupling to an external type.
    /// </summary>
    public class CapabilityProduct
    {
		public string DeviceCode { get; set; }

		public string ExternalCode { get; set; }
    }

    /// <summary>
    /// A product of the device's catalog as IMonitoringService.NotifyCapabilities uploads it: the catalog's product
    /// code, the device's product identifier and whether the product is active.
    /// </summary>
    public class ProductDetail
    {
		public ProductDetail(string catalogProductCode, string productIdentifier, ProductStatus productDetailStatus)
		{
			CatalogProductCode = catalogProductCode;
			ProductIdentifier = productIdentifier;
			ProductDetailStatus = productDetailStatus;
		}

		public string CatalogProductCode { get; set; }

		public string ProductIdentifier { get; set; }

		public ProductStatus ProductDetailStatus { get; set; }
    }

    /// <summary>
    /// Our proxy for the key value strings in StatusDetail.
    /// </summary>
    public class StatusDetail
    {
		public string Key { get; set; }

		public string Val { get; set; }

		public string Description { get; set; }
    }

    [Serializable]
    public class Asset
    {
		public string AssetId { get; set; } // string

		public string Checksum { get; set; } // string

		public string ChecksumType { get; set; } // string

		public AssetType Type { get; set; }

		public string AssetTypeString { get; set; }

		public string Url { get; set; } // string
    }
}
