/*
 * Lists product kinds for COM callers; each member's value is its declaration position, counted
 * from 0.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("CAC77BAD-5EF7-44ac-9845-8DBBBC488691")]
    public enum ProductType
    {
        /// <summary>
        /// Undefined is 0, the enum's default value.
        /// </summary>
        Undefined,
        Merchandise,
        Package,
        Print,
        Pulp,
        // the ISI product types (049 OrderLine)
        Image,
        Media,
        Service
    }
}
