namespace Velneto.RetailPlatform.Device
{
    /// <summary>
    /// A capture device whose pictures come from a CRIB order (an order sent to the kiosk to be printed), not from the
    /// customer's own media: the thanks screen picks its closing audio by it.
    /// </summary>
    public interface ICribDevice
    {
    }
}
