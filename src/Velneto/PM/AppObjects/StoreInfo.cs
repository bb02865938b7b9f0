/*
 * Wraps a device location and exposes its store name, number and address parts as read-only
 * properties, plus two settable location strings. It can also join the non-empty parts into one
 * multi-line block.
 */
using Microsoft.Win32;

namespace Velneto.PM.AppObjects
{
	public class StoreInfo
	{
		/// <summary>
		/// Each store property reads through this object on every call; nothing is cached.
		/// </summary>
		private Velneto.RetailPlatform.ExternalInterfaceAgent.IDeviceLocation _storeInfo;
		private string _orderLocation;
		private string _storageLocation;

		/// <summary>  
		/// Constructor
		/// </summary>
		public StoreInfo(Velneto.RetailPlatform.ExternalInterfaceAgent.IDeviceLocation storeInfo)
		{
			_storeInfo = storeInfo;
		}

		public string StoreName
		{
			get
			{
				return _storeInfo.VendorDescription;
			}
		}

		public string StoreNumber
		{
			get
			{
				return _storeInfo.OutletDescription;
			}
		}

		public string StoreAddr1
		{
			get
			{
				return _storeInfo.DeviceAddress.AddressLine1;
			}
		}

		public string StoreAddr2
		{
			get
			{
				return _storeInfo.DeviceAddress.AddressLine2;
			}
		}

		public string StoreAddr3
		{
			get
			{
				return _storeInfo.DeviceAddress.AddressLine3;
			}
		}
		public string StoreCity
		{
			get
			{
				return _storeInfo.DeviceAddress.City;
			}
		}
		public string StoreState
		{
			get
			{
				return _storeInfo.DeviceAddress.StateProvince;
			}
		}
		public string StoreZip
		{
			get
			{
				return _storeInfo.DeviceAddress.PostalCode;
			}
		}

		public string OrderLocation 
		{
			get
			{
				return _orderLocation;
			}
			set
			{
				_orderLocation = value;
			}
		}

		public string StorageLocation
		{
			get
			{
				return _storageLocation;
			}
			set
			{
				_storageLocation = value;
			}
		}

		/// <summary>
		/// Joins the non-empty values in the order name, number, three address lines, city, state,
		/// zip. A newline follows each value except one equal to the zip. For example, name "A",
		/// number "12" and zip "99" give "A\n12\n99".
		/// </summary>
		public string FormatedInformation
		{
			get
			{
				string [] lines = { StoreName, StoreNumber,
									  StoreAddr1, StoreAddr2, StoreAddr3,
									  StoreCity, StoreState, StoreZip};

				string formattedLines = "";
				foreach (string line in lines)
				{
					if (line != null && line.Length > 0)
					{
						formattedLines += line;
						if (line != lines[lines.Length-1])
							formattedLines += "\n";
					}
				}
				return formattedLines;
			}

		}
	}
}
