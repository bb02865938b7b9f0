/*
 * Declares the callback signature for device initialization events with IDSM_DeviceInitEventArgs.
 */
namespace Velneto.PM.AppObjects
{
    public delegate void DeviceInitEventHandler(object sender, IDSM_DeviceInitEventArgs e);
}
