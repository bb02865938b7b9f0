/*
 * Wraps a device-service DeviceInfo record as an IDeviceLocation that can be reached by remoting.
 * It copies the outlet and vendor fields as they are and rebuilds the nested address in the
 * agent's Address type. The country code is read from the address locale. Callers outside the app
 * domain get a proxy whose lease never ends.
 */
using System;

using Velneto.RetailPlatform.ExternalInterfaceAgent;
using Velneto.RetailPlatform.SOLRINEX.DeviceService;

namespace Velneto.RetailPlatform.SOLRINEX
{
    /// <summary>
    /// Deriving from MarshalByRefObject means callers in other app domains hold a proxy to this
    /// object, not a copy of it.
    /// </summary>
    class SOLRINEXDeviceLocation : MarshalByRefObject, IDeviceLocation
    {
        internal String m_outletDescription;
        internal String m_outletId;
        internal String m_vendorDescription;
        internal String m_vendorId;
        internal ExternalInterfaceAgent.Address m_deviceAddress;


        /// <summary>
        /// Leaves every field null, and DeviceAddress has no setter, so the address stays null
        /// unless internal code assigns m_deviceAddress.
        /// </summary>
        internal SOLRINEXDeviceLocation()
        {       
        }

        /// <summary>
        /// Expects deviceInfo, its Address and Address.Locale to be non-null, because each is
        /// dereferenced without a check.
        /// </summary>
        internal SOLRINEXDeviceLocation(Velneto.RetailPlatform.SOLRINEX.DeviceService.DeviceInfo deviceInfo)
        {
            m_outletDescription = deviceInfo.OutletDescription;
            m_outletId = deviceInfo.OutletID;
            m_vendorDescription = deviceInfo.VendorDescription;
            m_vendorId = deviceInfo.VendorID;

            m_deviceAddress = new Velneto.RetailPlatform.ExternalInterfaceAgent.Address();
            m_deviceAddress.AddressLine1 = deviceInfo.Address.Address1;
            m_deviceAddress.AddressLine2 = deviceInfo.Address.Address2;
            m_deviceAddress.AddressLine3 = deviceInfo.Address.Address3;
            m_deviceAddress.City = deviceInfo.Address.City;
            m_deviceAddress.StateProvince = deviceInfo.Address.State;
            m_deviceAddress.PostalCode = deviceInfo.Address.ZipCode;
            m_deviceAddress.Area = deviceInfo.Address.Area;
            // The cast throws InvalidCastException when Locale.Item holds any type other than
            // LocaleLocale3, so construction fails for such records.
            LocaleLocale3 t_locale = (LocaleLocale3)deviceInfo.Address.Locale.Item;
            m_deviceAddress.CountryCode = t_locale.Country.ToString(); 
        }

        /// <summary>
        /// Returns the stored Address object itself rather than a copy.
        /// </summary>
        public IAddress DeviceAddress
        {
            get
            {
                return m_deviceAddress;
            }

        }

        public String OutletDescription
        {
            get
            {
                return m_outletDescription;
            }
            set
            {
                m_outletDescription = value;
            }
        }

        public String OutletId
        {
            get
            {
                return m_outletId;
            }
            set
            {
                m_outletId = value;
            }
        }

        public String VendorDescription
        {
            get
            {
                return m_vendorDescription;
            }
            set
            {
                m_vendorDescription = value;
            }
        }

        public String VendorId
        {
            get
            {
                return m_vendorId;
            }
            set
            {
                m_vendorId = value;
            }
        }

        public override object InitializeLifetimeService()
        {
            // The following statement guarantees the life of this MBR instance to be 
            // infinity. So it must be explicitly destroyed.
            return null;
        }
    }
}
