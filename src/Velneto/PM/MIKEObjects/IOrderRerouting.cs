namespace Velneto.PM.MIKEObjects
{
    public interface IOrderRerouting
    {
        /// <summary>
        /// Parsers prints with non-digital destination and rerouts them to a DigitalPrinterDestination if they have a DigitalIntent selected.
        /// </summary>
        /// <returns> The number of prints rerouts</returns>
        int ReroutePrints(bool changePrice);

        /// <summary>
        /// Will parse the order and look for any reroutable prints (with a DigitalIntent print digital)
        /// </summary>
        /// <returns> True if the order has print that are still reroutable</returns>
        bool OrderHasReroutablePrints { get; }

        /// <summary>
        /// Wether the order has more digital prints than the threshold defined in DigitalPrintOptionEnabler
        /// </summary>
        bool OrderHasDestinationHittingPrintThreshold { get; }

        /// <summary>
        /// Checks the order if any of the items have a hidden, system associated scan product
        /// </summary>
        bool OrderHasBTCProducts { get; }
    }
}
