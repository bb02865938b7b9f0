namespace Velneto.DPS.AppObjects
{
    /// <summary>
    /// an enumeration of the types of scanners
    /// </summary>
    public enum PrintScannerType
    {
        /// <summary>
        /// a Velneto Service Instrument Flatbed Scanner
        /// </summary>
        Flatbed,

        /// <summary>
        /// a Velneto Service Instrument Rapid Print Scanner
        /// </summary>
        RapidPrintScanner,

        // the order entry screens' spellings: the flatbed scanner, the batch (rapid print) scanner
        FlatbedScanner = Flatbed, Batch = RapidPrintScanner, Prescanner = RapidPrintScanner
    }
}
