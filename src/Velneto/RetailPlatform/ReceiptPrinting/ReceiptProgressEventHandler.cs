namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>
    /// These methods (and delegates) are for Velneto.RetailPlatform.ReceiptPrinting.IReceiptPrinter interface
    /// </summary>
    public delegate void ReceiptProgressEventHandler(object sender, ReceiptProgressEventArgs e);
    public delegate void ReceiptErrorEventHandler(object sender, ReceiptErrorEventArgs e);

    /// <summary>
    /// These methods (and delgates) are for the Velneto.RetailPlatform.ReceiptPrinting.Devices.IReceiptPrinterDevice interface.
    /// By tradition, there will be just one class that implements IReceiptPrinter, which is the main application interface.
    /// Every class that wants to implement a receiptprinter device will have to implement IReceiptPrinterDevice, an interface
    /// that is different from the application interface, but children from the same abstract class as KaleidoReceiptDevice, 
    /// for instance.  The only logical difference is that::
    /// 
    /// OnReceiptProgress is raised from Receipt, and has ProgressEventType argument properties like PageStart, ReceiptEnd, etc.
    /// OnReceiptDeviceProgress is not a good event name, but it is raised from every device that inherits from IReceiptPrinterDevice.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void ReceiptDeviceProgressEventHandler(object sender, ReceiptProgressEventArgs e);
    public delegate void ReceiptDeviceErrorEventHandler(object sender, ReceiptErrorEventArgs e);
}
