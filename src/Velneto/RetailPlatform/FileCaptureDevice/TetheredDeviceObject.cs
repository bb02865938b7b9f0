namespace Velneto.RetailPlatform.FileCaptureDevice
{
    /// <summary>An object on a tethered device (a phone or camera): a storage, folder or file, known by its id and name.</summary>
    public class TetheredDeviceObject
    {
        public TetheredDeviceObject(string uid, string name)
        {
            this.Uid = uid;
            this.Name = name;
        }

        public string Uid { get; set; }
        public string Name { get; set; }
    }
}
