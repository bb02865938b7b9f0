/*
 * Holds one printer model's name and its property-name-to-value output overrides, as read from
 * configuration.
 */
using System.Collections.Generic;

namespace Velneto.PM.AppObjects
{
    public class PrinterModelOverridesData
    {
        public PrinterModelOverridesData()
        {
        }

        public string PrinterModel { get; set; }
        public Dictionary<string, string> PrintOutputOverrides { get; set; }
    }
}
