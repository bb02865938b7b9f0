/*
 * Contract for turning an order rendition into an Order and output filenames, with a replaceable
 * lookup delegate.
 */
using System;
using EPXNETWORKOUTPUTRENDITIONLib;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ExternalInterfaceAgent;

namespace Velneto.RetailPlatform.RenditionEditors
{
    public interface IEIAOrderCreator
    {
        bool CreateEIAOrder(IEpxNetworkOutputOrderRendition rendition, IRpBOOrderHelper orderHelper, out string[] arrFilenames, out Order order);
        /// <summary>
        /// Settable so callers can supply the lookup, which takes a row collection, a row, two
        /// strings and a flag and returns a string.
        /// </summary>
        Func<IRowCollection, IRow, string, string, bool, string> OutgoingProductMapLookup { get; set; }
        Array SuccessfulProductIds { get; }
    }
}
