/*
 * Runs the tower-locate setup screen over the shared CabinetSettings instance. EnteringForm takes
 * the device grid and, after an audit, the unlocated devices; the form then places devices,
 * re-audits or forgets locations through this controller. Test prints go through the base print
 * controller, with a one-shot finish handler that reports success through OnPrintComplete.
 * Continuing saves connections and devices, while going back or starting over resets the settings.
 */
namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
    using Velneto.PM.AppObjects;
    using Velneto.PM.Views.Printer;
    using Velneto.RetailPlatform.Logging;
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    public class ControllerTowerLocate : FormSetupTestPrintController, FormSetupTowerLocate.IController
    {
        private LoggingHelper _logger;
        private CabinetSettings cabsets;
        private string[][] cabdevs;
        /// <summary>
        /// Unlocated devices grouped by a string key; only EnteringForm and ReAudit refresh this,
        /// so it stays stale after LocateDevice until ReAudit is called.
        /// </summary>
        private Dictionary<string, List<CabinetSettings.DeviceInfo>> unlocated;

        public ControllerTowerLocate(Navigator navigator) : base(navigator)
        {
            this._logger = new LoggingHelper("ControllerTowerLocate");
        }

        /// <summary>
        /// Must run before any other member, because cabsets stays null until it does.
        /// UnlocatedDevices is read only after Audit, the same order ReAudit uses.
        /// </summary>
        public override void EnteringForm()
        {
            base.EnteringForm();
            this.cabsets = CabinetSettings.Instance;
            this.cabdevs = this.cabsets.Devices;
            this.cabsets.Audit();
            this.unlocated = this.cabsets.UnlocatedDevices;
        }

        public string[][] CabinetConfig
        {
            get
            {
                return this.cabdevs;
            }
        }

        public Dictionary<string, List<CabinetSettings.DeviceInfo>> Unlocated
        {
            get
            {
                return this.unlocated;
            }
        }

        public string GetSerialNumber(Point location)
        {
            return this.cabsets.SerialNumbers[location.X][location.Y];
        }

        public void ReAudit()
        {
            this.cabsets.Audit();
            this.unlocated = this.cabsets.UnlocatedDevices;
        }

        public void ForgetLocations()
        {
            this.cabsets.ForgetLocations();
        }

        public void LocateDevice(string name, Point location)
        {
            this.cabsets.LocateDevice(name, location);
        }

        /// <summary>
        /// Returns "empty" when no info is found or the lookup throws; the exception is logged and
        /// not rethrown.
        /// </summary>
        public string DeviceType(string physicalPrinter)
        {
            string str = "empty";
            try
            {
                CabinetSettings.DeviceInfo info = this.cabsets.GetDeviceInfoForPhysicalPrinter(physicalPrinter);
                if (info != null)
                {
                    str = info.DeviceType;
                }
            }
            catch (Exception exception)
            {
                this._logger.LogErr("DeviceType({0}): {1}", new object[] { physicalPrinter, exception.ToString() });
            }
            return str;
        }

        public bool ShowSerialNumbers
        {
            get
            {
                return this.cabsets.ShowSerialNumbers;
            }
        }

        /// <summary>
        /// The handler is attached before MakePrint, so a finish raised during that call still
        /// reaches it. When MakePrint fails, listeners get false at once and the handler is
        /// detached; without that, the next SendPrint would add a second copy and the result would
        /// be reported twice.
        /// </summary>
        public void SendPrint(string physicalPrinter)
        {
            PrinterSetupSettings.Instance.SetParameters(physicalPrinter);
            base.OnOrderFinish += new FormSetupTestPrint.OrderFinishHandler(this.ControllerTowerLocate_OnOrderFinish);
            if (!base.MakePrint())
            {
                if (this.OnPrintComplete != null)
                {
                    this.OnPrintComplete(false);
                }
                base.OnOrderFinish -= new FormSetupTestPrint.OrderFinishHandler(this.ControllerTowerLocate_OnOrderFinish);
            }
        }

        /// <summary>
        /// Only detaches the finish handler, so OnPrintComplete no longer fires for a pending
        /// print.
        /// </summary>
        public void CancelAllPrints()
        {
            base.OnOrderFinish -= new FormSetupTestPrint.OrderFinishHandler(this.ControllerTowerLocate_OnOrderFinish);
        }

        public event FormSetupTowerLocate.PrintCompleteHandler OnPrintComplete;

        /// <summary>
        /// Saves before the base navigation runs, so the cabinet settings are stored before the
        /// form moves on with "continue".
        /// </summary>
        public override void HandleAction()
        {
            this.Save();
            base.HandleAction();
        }

        /// <summary>
        /// Resets the shared settings before going back; this path never calls Save.
        /// </summary>
        public override void HandlePrevious()
        {
            this.cabsets.Reset();
            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            this.cabsets.Reset();
            return base.HandleStartOver();
        }

        protected override string ActionNavigateValue
        {
            get
            {
                return "continue";
            }
        }

        /// <summary>
        /// Audits again only when MakeConnections returns true; the devices are saved in either
        /// case.
        /// </summary>
        private void Save()
        {
            if (this.cabsets.MakeConnections())
            {
                this.cabsets.Audit();
            }
            this.cabsets.SaveDevices();
        }

        /// <summary>
        /// Maps the base result code to a bool that is true only for resultCompleted. The handler
        /// then detaches itself, so each subscription fires once.
        /// </summary>
        private void ControllerTowerLocate_OnOrderFinish(int printResult)
        {
            if (this.OnPrintComplete != null)
            {
                this.OnPrintComplete(printResult == FormSetupTestPrint.resultCompleted);
            }
            base.OnOrderFinish -= new FormSetupTestPrint.OrderFinishHandler(this.ControllerTowerLocate_OnOrderFinish);
        }
    }
}
