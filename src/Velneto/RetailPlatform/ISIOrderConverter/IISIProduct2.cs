/*
 * Extends IISIProduct with a step that receives the available reference order lines keyed by
 * string, plus a count of missing ones.
 */
using System.Collections.Generic;

using Velneto.RetailPlatform.OrderConverterInterfaces;

namespace Velneto.RetailPlatform.ISIOrderConverter {
    public interface IISIProduct2 : IISIProduct {

        bool AvailableReferenceOrderLines(Dictionary<string, OrderLine> availableReferenceOrderLines, ISIErrorHelper errorHelper);
        int MissingReferenceOrderLines { get; }

    }

}
