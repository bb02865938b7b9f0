// Stand-in for the maker's lab-manager COM service: lab client and order-entry types that send nothing.
namespace LABMANAGERSERVICELib
{
    public interface ILmClient
    {
        bool PromiseTimeEnabled { get; set; }
    }
    public interface ILmDiagnostics
    {
        bool Ping();
    }
    public interface ILmOrderEntry
    {
        bool CancelOrder(string orderNumber);
        bool ConfirmOrder(string outstr, global::LABMANAGERSERVICELib.RpLmSegmentation p1);
        global::LABMANAGERSERVICELib.RpLmResult OrderRequestWithCart(long pickupID, object sc, ref string p2, ref int orderPriority, ref global::Velneto.RetailPlatform.LabMgr.PickupTimeData[] pickupTimeData);
        void SetNumberOfSegments(string outstr, int p1);
    }
    public enum RpLmFulfillmentState { kRpLmFulfillmentStateNone }
    public enum RpLmFulfillmentStep { kRpLmFulfillmentStepNone }
    public enum RpLmResult { ltSuccess, LM_OK, ksSuccess, kRpLmResult_OK, Success, rpLmResultOk }
    public enum RpLmSegmentation { Segmentation_Instore, ONLINE_DPS6000, ksCached, kRpLmSegmentation_ConfirmedByPccBackup, Dpsdesktop, rpLmSegmentationDefault }
}
