namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	/// <summary>
	/// IDeviceRegistration - Defines the ability to register the all-inclusive device which hosts the specific EIA instance.
	/// </summary>
	public interface IDeviceRegistration
	{
		/// <summary>
		/// RegisterDevice - contacts the Velneto Device Services registration services to
		/// let a device send it's device characteristics (e.g. hardware device id, model 
		/// number, mac address, etc). If reRegister is set to True, the device 
		/// hardware id must be set.
		/// Note that the Device Hardware ID must be set before calling this method or it will fail.
		/// </summary>
		/// <param name="reRegister">
		/// A boolean value of True means to force the device to register again regardless
		/// of previous registration attempts or lack of attempts. A value of False means
		/// registration will only result if the device has never been registered.
		/// </param>
		void RegisterDevice(bool reRegister);

		/// <summary>
		/// GetDeviceLocation - returns an IDeviceLocation interface providing the ability to query for the vendor
		/// and outlet information.
		/// </summary>
		IDeviceLocation GetDeviceLocation();
	}
}
