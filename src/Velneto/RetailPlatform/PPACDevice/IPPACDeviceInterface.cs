namespace Velneto.RetailPlatform.PPACDevice
{
    /// <summary>
    /// A PPAC device of the device manager (PPAC1...): the printer it serves and whether a sorter is fitted (the
    /// health checks count such printers as large-volume printers).
    /// </summary>
    public interface IPPACDeviceInterface
    {
        bool IsSorterPresent { get; }

        string PhysicalPrinterName { get; }
    }
}
