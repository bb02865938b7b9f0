// Stand-in for the maker's thermal backprinter density library (Velneto.RetailPlatform.ThermalBackprintDensityAdjust: the
// 7xxx thermal printers' backprinter strobe, read and set through the printer driver by its serial number). No thermal
// printer is attached here: no printer opens, so the backprinter screen reports that it cannot reach the printer.
namespace Velneto.RetailPlatform.ThermalBackprintDensityAdjust
{
    public class Thermal7xxxBackprintDensityAdjust
    {
        // opens the printer of that serial number; none here
        public bool OpenPrinter(string serialNumber) { return false; }

        public void ClosePrinter() { }

        public int GetStrobeTime() { return 0; }

        public int GetStrobeOffset() { return 0; }

        // 0: set; else the driver's error code (no printer: not connected)
        public ushort SetStrobeOffset(int offset) { return 1; }

        public bool IsBackprinterOkay { get { return false; } }
    }
}
