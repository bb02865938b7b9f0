namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// Summary description for IUSBProductInstance.
    /// </summary>
    public interface IUSBProductInstance
    {
        /// <summary>
        /// return the number of USBs to be created for this product instance
        /// </summary>
        int NumberOfUSBsToBeCreated { get; }

        /// <summary>
        /// The total byte count to be written to the USB
        /// </summary>
        long USBTotalBytesAvailable { get; }

        /// <summary>
        /// running total byte count to be written to the current USB
        /// </summary>
        long RunningTotalBytesForFileOnUSB { get; }

        /// <summary>
        /// See if Item can be added to USB
        /// </summary>
        /// <param name="item">item to be added to USB</param>
        /// <returns>CanItemBeAddedToUSBResult flag representing if item should be added or why item should not be added to USB</returns>
        CanItemBeAddedToUSBResult CanItemBeAdded(IProductItem item);
    }
}
