// Stand-in for the printer calibration engine (Velneto.PM.CalibrationInterface, Velneto.PM.CalibrationValue): the
// library that builds a printer's colour look-up table (LUT) from a printed calibration target, either from the
// patch number an operator picks on the target (visual) or from a scan of the target (closed loop). No printer
// and no calibration engine here: each object keeps the LUT state of its page sides in memory (factory, current,
// saved); a visual calibration takes a valid patch number as the side's LUT, a closed-loop calibration has no
// scan measurement to work from and fails with a CalibrateException, as the engine does for an unreadable target.
using System;
using System.Collections.Generic;
using Velneto.PM.AppObjects;

namespace Velneto.PM.CalibrationInterface
{
    public delegate void CalibrationCompletionHandler();

    /// <summary>Calibration of a single-sided printer.</summary>
    public interface ICalibrationInterface
    {
        event CalibrationCompletionHandler OnCalibrationCompletion;
        void prepareCalibration();
        bool checkPatchNumber(int patchNumber);
        void calibrateVisual(int patchNumber);
        void calibrateCloseLoop();
        void saveCalibrationLUT();
        void restoreCurrentLUTVisual();
        void restoreCurrentLUTCloseLoop();
        void resetToFactoryDefault();
    }

    /// <summary>Calibration of a duplex printer: each call names the page side.</summary>
    public interface IDuplexCalibrationInterface
    {
        event CalibrationCompletionHandler OnCalibrationCompletion;
        void prepareCalibration();
        bool checkPatchNumber(int patchNumber);
        void calibrateVisual(int patchNumber, DuplexCalibrationInterfaceObject.PageSide side);
        void calibrateCloseLoop(DuplexCalibrationInterfaceObject.PageSide side);
        void saveCalibrationLUT(DuplexCalibrationInterfaceObject.PageSide side);
        void restoreCurrentLUTVisual(DuplexCalibrationInterfaceObject.PageSide side);
        void restoreCurrentLUTCloseLoop(DuplexCalibrationInterfaceObject.PageSide side);
        void resetToFactoryDefault(DuplexCalibrationInterfaceObject.PageSide side);
    }

    /// <summary>A calibration that failed: the engine's error code and the target position it failed at.</summary>
    public class CalibrateException : Exception
    {
        private readonly int _errCode;
        private readonly int _errXCoord;
        private readonly int _errYCoord;

        public CalibrateException(string message, int errCode, int errXCoord, int errYCoord)
            : base(message)
        {
            _errCode = errCode;
            _errXCoord = errXCoord;
            _errYCoord = errYCoord;
        }

        public int getErrCode() { return _errCode; }
        public int getErrXCoord() { return _errXCoord; }
        public int getErrYCoord() { return _errYCoord; }
    }

    /// <summary>The LUT state of the page sides of one printer.</summary>
    public class DuplexCalibrationInterfaceObject : IDuplexCalibrationInterface
    {
        public enum PageSide
        {
            PAGE_SIDE_NONE = 0,
            PAGE_SIDE_A = 1,
            PAGE_SIDE_B = 2,
            // the spellings of the calibration screens
            SideSingle = PAGE_SIDE_NONE,
            SIDE_A = PAGE_SIDE_A, SideA = PAGE_SIDE_A, pgSideA = PAGE_SIDE_A, Side1 = PAGE_SIDE_A, FirstPage = PAGE_SIDE_A,
            FRONT_PAGE_SIDE = PAGE_SIDE_A, TOP = PAGE_SIDE_A,
            SIDE_B = PAGE_SIDE_B, SideB = PAGE_SIDE_B, pgSideB = PAGE_SIDE_B, Side2 = PAGE_SIDE_B, SecondPage = PAGE_SIDE_B,
            BACK_PAGE_SIDE = PAGE_SIDE_B, BOTTOM = PAGE_SIDE_B
        }

        /// <summary>Patch numbers printed on the visual calibration target.</summary>
        public const int FirstPatch = 1;
        public const int LastPatch = 25;
        private const int FactoryLut = 0;
        /// <summary>Error code of a closed-loop calibration whose target scan could not be measured.</summary>
        public const int ErrTargetNotMeasured = 1;
        /// <summary>Error code of a patch number that is not on the target.</summary>
        public const int ErrInvalidPatch = 2;

        private readonly Dictionary<PageSide, int> _current = new Dictionary<PageSide, int>();
        private readonly Dictionary<PageSide, int> _saved = new Dictionary<PageSide, int>();
        private bool _prepared;

        public event CalibrationCompletionHandler OnCalibrationCompletion;

        public void prepareCalibration()
        {
            foreach (PageSide side in new PageSide[] { PageSide.PAGE_SIDE_NONE, PageSide.PAGE_SIDE_A, PageSide.PAGE_SIDE_B })
            {
                if (!_saved.ContainsKey(side))
                    _saved[side] = FactoryLut;
                _current[side] = _saved[side];
            }
            _prepared = true;
        }

        public bool checkPatchNumber(int patchNumber)
        {
            return patchNumber >= FirstPatch && patchNumber <= LastPatch;
        }

        public void calibrateVisual(int patchNumber, PageSide side)
        {
            Prepared();
            if (!checkPatchNumber(patchNumber))
                throw new CalibrateException("Patch " + patchNumber + " is not on the calibration target.", ErrInvalidPatch, 0, 0);
            _current[side] = patchNumber;
            _saved[side] = patchNumber;
            Completed();
        }

        public void calibrateCloseLoop(PageSide side)
        {
            Prepared();
            throw new CalibrateException("No calibration engine: the scanned target of side " + side + " cannot be measured.", ErrTargetNotMeasured, 0, 0);
        }

        public void saveCalibrationLUT(PageSide side)
        {
            Prepared();
            _saved[side] = _current[side];
        }

        public void restoreCurrentLUTVisual(PageSide side)
        {
            Prepared();
            _current[side] = _saved[side];
        }

        public void restoreCurrentLUTCloseLoop(PageSide side)
        {
            restoreCurrentLUTVisual(side);
        }

        public void resetToFactoryDefault(PageSide side)
        {
            Prepared();
            _current[side] = FactoryLut;
            _saved[side] = FactoryLut;
            Completed();
        }

        private void Prepared()
        {
            if (!_prepared)
                throw new InvalidOperationException("prepareCalibration was not called.");
        }

        private void Completed()
        {
            CalibrationCompletionHandler handler = OnCalibrationCompletion;
            if (handler != null)
                handler();
        }
    }

    /// <summary>Calibration of a single-sided printer: the duplex engine on its one side.</summary>
    public class CalibrationInterfaceObject : ICalibrationInterface
    {
        private readonly DuplexCalibrationInterfaceObject _engine = new DuplexCalibrationInterfaceObject();
        private const DuplexCalibrationInterfaceObject.PageSide Side = DuplexCalibrationInterfaceObject.PageSide.PAGE_SIDE_NONE;

        public event CalibrationCompletionHandler OnCalibrationCompletion
        {
            add { _engine.OnCalibrationCompletion += value; }
            remove { _engine.OnCalibrationCompletion -= value; }
        }

        public void prepareCalibration() { _engine.prepareCalibration(); }
        public bool checkPatchNumber(int patchNumber) { return _engine.checkPatchNumber(patchNumber); }
        public void calibrateVisual(int patchNumber) { _engine.calibrateVisual(patchNumber, Side); }
        public void calibrateCloseLoop() { _engine.calibrateCloseLoop(Side); }
        public void saveCalibrationLUT() { _engine.saveCalibrationLUT(Side); }
        public void restoreCurrentLUTVisual() { _engine.restoreCurrentLUTVisual(Side); }
        public void restoreCurrentLUTCloseLoop() { _engine.restoreCurrentLUTCloseLoop(Side); }
        public void resetToFactoryDefault() { _engine.resetToFactoryDefault(Side); }
    }
}

namespace Velneto.PM.CalibrationValue
{
    /// <summary>
    /// Where the closed-loop calibration target lies on a print of the printer's format: scanned from the print's
    /// top left corner, scanWidth by scanHeight inches at scanDPI.
    /// </summary>
    public class CalibrationParams
    {
        public double scanDPI = 300;
        public double scanWidth;
        public double scanHeight;

        public CalibrationParams(PrinterTypeValue printerType)
        {
            switch (printerType)
            {
                case PrinterTypeValue.SmallFormat:
                case PrinterTypeValue.SmallRollFedFormat:
                    scanWidth = 6; scanHeight = 4;
                    break;
                case PrinterTypeValue.Format4000:
                    scanWidth = 8; scanHeight = 6;
                    break;
                default:
                    scanWidth = 10; scanHeight = 8;
                    break;
            }
        }
    }
}
