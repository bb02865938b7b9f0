// Stand-in for the film processor's densitometer library (Velneto.RetailPlatform.Fx35FilmDensoscan: reads a control
// strip through the FX35 film scanner and writes its analysis to a file): no film scanner is attached here, so Init
// reports INIT_FAILED and no analysis is ever made.
using System;

namespace Velneto.RetailPlatform.Fx35FilmDensoscan
{
    public enum DensoscanState
    {
        IDLE,
        INITIALIZING,
        SCANNING,
        ANALYZING,
        DONE
    }

    public enum DensoscanStatus
    {
        OK,
        ERROR
    }

    public enum DensoscanStateDetail
    {
        NONE,
        INIT_FAILED,
        SCAN_FAILED,
        ANALYSIS_FAILED,
        ANALYSIS_SUCCESS
    }

    /// <summary>What the densitometer tells its listeners: its state, status and the detail of the state.</summary>
    public delegate void DensoScan_D(DensoscanState state, DensoscanStatus status, DensoscanStateDetail detail);

    public interface IFx35FilmDensoscan
    {
        event DensoScan_D DensoScan_E;
        void Init();
        string GetAnalysisFileName();
    }

    /// <summary>The densities of a control strip's patch in cyan, magenta and yellow.</summary>
    public class DensoScanColor
    {
        public int C;
        public int M;
        public int Y;
    }

    /// <summary>The analysis file of a control strip (XML serialized).</summary>
    public class DensoScanData
    {
        public DensoScanColor DMin = new DensoScanColor();
        public DensoScanColor LD = new DensoScanColor();
        public DensoScanColor HD = new DensoScanColor();
        public DensoScanColor DMax = new DensoScanColor();
        public int XbYb;
        public DateTime AnalysisDate;
        public string BatchNumber = "";
        public int ProcessStatus;
    }

    public class Fx35FilmDensoscan : IFx35FilmDensoscan
    {
        private static Fx35FilmDensoscan _instance;

        public static IFx35FilmDensoscan GetInstance()
        {
            if (_instance == null)
                _instance = new Fx35FilmDensoscan();
            return _instance;
        }

        public event DensoScan_D DensoScan_E;

        public void Init()
        {
            DensoScan_D handler = DensoScan_E;
            if (handler != null)
                handler(DensoscanState.IDLE, DensoscanStatus.ERROR, DensoscanStateDetail.INIT_FAILED);
        }

        public string GetAnalysisFileName()
        {
            return "";
        }
    }
}
