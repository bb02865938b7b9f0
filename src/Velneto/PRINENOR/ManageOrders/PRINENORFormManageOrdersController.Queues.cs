/*
 * Completes the PRINENOR manage-orders controller by handing nearly every button, status, alarm,
 * sound and search member on to _DPSController, the order station's controller, so the PRINENOR
 * screen behaves as that controller decides. None of these members keeps state of its own, and
 * each property is read from _DPSController on every access. Three members do not delegate:
 * EnableMakeoverBtn returns false, and CancelOrderFromCompleted and StartOrderFromCompleted have
 * empty bodies.
 */
using System;
using ALARMOBJECTSLib;
using Velneto.DPS.AppObjects;
using Velneto.DPS.ManageOrders;

namespace Velneto.PRINENOR.ManageOrders
{
    /// <summary>
    /// The rest of the manage-orders controller interface (FormManageOrdersBase.IController) for the PRINENOR queues:
    /// like the members beside it, each goes to the order station's manage-orders controller; the PRINENOR queues
    /// offer no makeover (as ShowMakeoverBtn says).
    /// </summary>
    public partial class PRINENORFormManageOrdersController
    {
        public void TopQueueBtnClicked(int nOrder) { _DPSController.TopQueueBtnClicked(nOrder); }
        public void PrintLabelBtnClicked(int nOrder) { _DPSController.PrintLabelBtnClicked(nOrder); }
        public void PrintInvoiceBtnClicked(int nOrder) { _DPSController.PrintInvoiceBtnClicked(nOrder); }
        public void PickupBtnClicked(int nOrder) { _DPSController.PickupBtnClicked(nOrder); }
        public bool EnableMakeoverBtn(int nOrder) { return false; }
        public bool EnablePrintLabelBtn(int nOrder) { return _DPSController.EnablePrintLabelBtn(nOrder); }
        public bool EnablePrintInvoiceBtn(int nOrder) { return _DPSController.EnablePrintInvoiceBtn(nOrder); }
        public bool ShowPrintLabelBtn() { return _DPSController.ShowPrintLabelBtn(); }
        public string PrintLabelBtnLabel() { return _DPSController.PrintLabelBtnLabel(); }
        public bool ShowPrintInvoiceBtn() { return _DPSController.ShowPrintInvoiceBtn(); }
        public bool ShowGiftingBtn() { return _DPSController.ShowGiftingBtn(); }
        /// <summary>
        /// orderId and eventComponent reach _DPSController unchanged, and the GenericStatusInfo it
        /// returns is passed back as it is.
        /// </summary>
        public GenericStatusInfo GetGenericStatus(int orderId, EPXORDERSTATUSLib.EpxGenericEventComponent eventComponent) { return _DPSController.GetGenericStatus(orderId, eventComponent); }
        /// <summary>
        /// This value is not cached, so a change on _DPSController shows here on the next read.
        /// </summary>
        public int StartedDVDOrderID { get { return _DPSController.StartedDVDOrderID; } }
        public void TransitionOrder(int nOrder, ColumnInfo columnInfo) { _DPSController.TransitionOrder(nOrder, columnInfo); }
        public void EditOrder(int nOrder) { _DPSController.EditOrder(nOrder); }
        public void ClearAlarm(IEpxAlarm alarm) { _DPSController.ClearAlarm(alarm); }
        /// <summary>
        /// lmStep and lmState are passed straight through as out arguments. The caller gets exactly
        /// what _DPSController assigns, together with its bool answer.
        /// </summary>
        public bool FindTransition(DPSOrderInfo order, ColumnInfo column, out LABMANAGERSERVICELib.RpLmFulfillmentStep lmStep, out LABMANAGERSERVICELib.RpLmFulfillmentState lmState)
        { return _DPSController.FindTransition(order, column, out lmStep, out lmState); }
        public void UpdateEstimatedCompletionTimes() { _DPSController.UpdateEstimatedCompletionTimes(); }
        public DateTime GetNextAvailablePickupTime() { return _DPSController.GetNextAvailablePickupTime(); }
        public bool PromptForMediaSize(ColumnInfo columnInfo) { return _DPSController.PromptForMediaSize(columnInfo); }
        public void SetPosterMediaSize(PrinterConfigurationHelper.PosterRollWidth ePaperSize, ColumnInfo columnInfo) { _DPSController.SetPosterMediaSize(ePaperSize, columnInfo); }
        public bool QuietAlarmVisible { get { return _DPSController.QuietAlarmVisible; } }
        public bool QuietAlarmEnabled { get { return _DPSController.QuietAlarmEnabled; } }
        public void QuietAlarm() { _DPSController.QuietAlarm(); }
        /// <summary>
        /// strAlarm names the sound for _DPSController and is passed on as given. StartSound below
        /// works the same way.
        /// </summary>
        public void StopSound(string strAlarm) { _DPSController.StopSound(strAlarm); }
        public void StartSound(string strAlarm) { _DPSController.StartSound(strAlarm); }
        public void CancelOrderFromCompleted() { }
        public void StartOrderFromCompleted(int nOrder) { }
        public void RefreshCollection() { _DPSController.RefreshCollection(); }
        public int CapturingOrderID { get { return _DPSController.CapturingOrderID; } }
        public bool ShowPrintReceiptBtn() { return _DPSController.ShowPrintReceiptBtn(); }
        public bool EnablePrintReceiptBtn(int nOrder) { return _DPSController.EnablePrintReceiptBtn(nOrder); }
        public void PrintReceiptBtnClicked(int nOrderID) { _DPSController.PrintReceiptBtnClicked(nOrderID); }
        /// <summary>
        /// The getter and the setter both go to _DPSController. Toggling simple mode here therefore
        /// changes that controller's own flag and not a copy held by this class.
        /// </summary>
        public bool SimpleMode { get { return _DPSController.SimpleMode; } set { _DPSController.SimpleMode = value; } }
        /// <summary>
        /// The setter writes into _DPSController, so the string set here is the one its FindOrders
        /// and UseSearchString work with.
        /// </summary>
        public string SearchString { get { return _DPSController.SearchString; } set { _DPSController.SearchString = value; } }
        public bool UseSearchString { get { return _DPSController.UseSearchString; } }
        public void FindOrders(string strSearch, bool bReadQueue) { _DPSController.FindOrders(strSearch, bReadQueue); }
        public void ClearSearch() { _DPSController.ClearSearch(); }
        public ActiveOrderHelper GetActiveOrderHelper() { return _DPSController.GetActiveOrderHelper(); }
        public bool NeedConfirmButtonNotRelease(ColumnInfo columnInfo) { return _DPSController.NeedConfirmButtonNotRelease(columnInfo); }
        /// <summary>
        /// strType is passed by ref, so a value _DPSController writes to it reaches the caller's
        /// variable alongside the returned product string.
        /// </summary>
        public string GetQueuedPosterProductForColumn(DPSOrderInfo order, ColumnInfo columnInfo, ref string strType) { return _DPSController.GetQueuedPosterProductForColumn(order, columnInfo, ref strType); }
        public bool CheckIfColumnActive(ColumnInfo columnInfo) { return _DPSController.CheckIfColumnActive(columnInfo); }
        public int AlarmMediaID(IEpxAlarm alarm) { return _DPSController.AlarmMediaID(alarm); }
        public string GetAlarmPaperString(IEpxAlarm alarm) { return _DPSController.GetAlarmPaperString(alarm); }
        public string GetCutSheetCanvasAnimationVideo(IEpxAlarm alarm) { return _DPSController.GetCutSheetCanvasAnimationVideo(alarm); }
        public bool ShowBiometricIDBtn { get { return _DPSController.ShowBiometricIDBtn; } }
    }
}
