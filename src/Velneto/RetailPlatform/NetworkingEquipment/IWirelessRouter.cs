namespace Velneto.RetailPlatform.NetworkingEquipment {
	public interface IWirelessRouter {
		void SetWifiRadio(bool on);
	}
}
