namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("EC4EE919-889F-450f-A495-E7C31B29EDE2")]
    public enum OrderType
    {
        OrderTypeNone,
        OrderTypeNew,
        OrderTypeReorder,
        OrderTypeMakeover,
        OrderTypeAddon,
        // the DPS film drop order kinds (161 FormEnterOrderController, FormEnterOrder)
        GASOrderEntry,
        FilmProcOnly,
        FilmProcessPrint,
        DropOffOrder,
        ScanOnlyOrder_Electra,
        Archive,
        FilmDrop,                   // a film drop-off order the kiosk sends the lab manager (044 LabManagerHelper)
        // the DPS order settings' spellings of a minilab order (161 FormOrderSettingsController)
        MinilabNewOrder = OrderTypeNew, MinilabReorder = OrderTypeReorder,
        // the film drop editing tool's new order and reprint (161 FormEditFilmDropOrderController)
        kOrderType_Regular = OrderTypeNew, kOrderType_Reprint = OrderTypeReorder
    }
}
