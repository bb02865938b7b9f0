namespace Velneto.PM.Views.MainScreen
{
	/// <summary>
	///  Handler to catch events coming from the DeviceInit class
	/// </summary>
	public delegate void DeviceInitEventHandler(object sender, DeviceInitEventArgs e);
}
