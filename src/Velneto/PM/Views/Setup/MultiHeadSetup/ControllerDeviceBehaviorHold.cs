namespace Velneto.PM.Views.Setup.MultiHeadSetup {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Cfg = Velneto.RetailPlatform.Config.Cfg;
    using ConfigUtil = Velneto.RetailPlatform.Config.ConfigUtil;
    using CommonGateHelperClass = Velneto.PM.SaveLoadSettings.CommonGateHelperClass;
    using SharedDeviceTable = Velneto.PM.AppObjects.SharedDeviceTable;
    using DeviceHelper = Velneto.PM.AppObjects.DeviceHelper;
    using ControllerOptions = Velneto.PM.CommonForms.ControllerOptions;
    using Option = Velneto.PM.CommonForms.Option;

    public class ControllerDeviceBehaviorHold : ControllerOptions {
        protected const string ConfigSet = "DestinationControl";
        protected const string ConfigValue = "DeviceList";

        // Indeterminate is false and checked is true.
        private HoldOption[] devices;
        private HoldOption[] originals;

        // Where we find all the possible destinations.
        protected string destinationsSection = "Holding";
        // How we form the couple enabler tags.
        protected string EnablerPrefix = "Hold";

        // Config section for the hold prints worker
        protected string holdPrintsConfigSet = "RpOrderHoldWorkerCfg\\HoldPrints";

        // Config section for the hold CD or DVD worker.
        protected string holdCDorDVDConfigSet = "RpOrderHoldWorkerCfg\\HoldCDorDVD";

        public ControllerDeviceBehaviorHold(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) :
            base(navigator) {
            ControllerName = "ControllerDeviceBehaviorHold";
        }

        public override Velneto.PM.CommonForms.FormOptions.IOption[] Load() {
            // First grab all of the listed devices.
            string path = ConfigUtil.MakePath(ConfigSet, ConfigSection);
            string deviceList = Cfg.GetString(path, ConfigValue);

            string[] firstDestinations = deviceList.Split(',');

            List<HoldOption> d = new List<HoldOption>();

            // This is what determines what the conditions are to show the option.
            string showConditionsPath = ConfigUtil.MakePath(ConfigSet, destinationsSection, "Conditions");

            for (int i = 0; i < firstDestinations.Length; ++i) {
                string current = firstDestinations[i];

                if (ShouldAppear(current)) {
                    if (DeviceHelper.EvaluateConditions(showConditionsPath, current)) {
                        HoldOption option = new HoldOption();
                        option.Destination = current;

                        // To select this option
                        option.DatabaseKey = "FormSetupRouting.Device." + current;

                        // See if it is already enabled.
                        option.Enabled = this.IsEnabled(current);

                        d.Add(option);
                    } else {
                        HoldOption ho = new HoldOption();
                        ho.Destination = current;
                        ho.Enabled = false;
                        this.Enable(ho);
                    }
                }
            }

            // Now that we have the list of devices that should hold prints and which of those are selected.
            this.devices = d.ToArray();

            // Store our snapshot, which we'll compare against later.
            this.originals = new HoldOption[devices.Length];
            for (int y = 0; y < this.devices.Length; ++y) {
                this.originals[y] = (HoldOption) this.devices[y].Clone();
            }

            // The dialog will take that and render it as a set of options.
            return this.devices;
        }

        protected virtual bool ShouldAppear(string dest) {
            return new SharedDeviceTable()[dest].IsLocal;
        }

        protected virtual bool IsEnabled(string dest) {
            return CommonGateHelperClass.ShouldHoldOrder(dest);
        }

        /// <summary>
        /// Update the database with device behavior information.
        /// </summary>
        /// <param name="options"> The options as edited in the dialog </param>
        public override void Save(Velneto.PM.CommonForms.FormOptions.IOption[] options) {
            HoldOption[] items = (HoldOption[]) options;

            for (int i = 0; i < items.Length; ++i) {
                if (items[i].Enabled != this.originals[i].Enabled) {
                    this.Enable(items[i]);
                }
            }
        }

        protected virtual void Enable(HoldOption option) {
            // Ok, this has been changed. So we need to write out the commands, and handle the files.
            string fulfiller = CommonGateHelperClass.GetFulfillerWorker(option.Destination);
            if (string.IsNullOrEmpty(fulfiller)) {
                this.Logger.LogErr("Couldn't find a destination fulfiller for " + option.Destination);
                return;
            }

            // Figure out which workers configset it is for. 
            string destConfig = string.Format("RpOrderHoldWorkerCfg\\{0}\\{1}\\{2}", CommonGateHelperClass.IsCDorDVD(option.Destination) ? "HoldCDorDVD" : "HoldPrints", fulfiller, option.Destination);

            // Set the new value
            bool result = Cfg.SetBool(destConfig, "HoldOrder", option.Enabled);

            if (!result) {
                this.Logger.LogErr("Error setting the HoldOrder value for destination {0}", option.Destination);
                return;
            }

            // And call the appropriate Enabler/Disabler
            string mods = string.Format("{0}{1}{2}", option.Enabled ? "" : "Dont", this.EnablerPrefix, option.Destination);
            CommonGateHelperClass.HandleAdditionalRequirements(mods);
        }

        public override bool ChangesMade {
            get {
                bool changesMade = false;
                if(this.devices != null && this.originals != null)
                    for (int i = 0; !changesMade && i < this.devices.Length; ++i) {
                        if (this.devices[i].Enabled != this.originals[i].Enabled) {
                            changesMade = true;
                        }
                    }

                return changesMade;
            }
        }

        /// <summary>
        /// To be used by overriding classes to set the name of the configset section.
        /// </summary>
        protected virtual string ConfigSection {
            get {
                return this.destinationsSection;
            }
        }
    }

    /// <summary>
    /// HoldOption simply uses the DatabaseKey for its values to use for its look. The difference is
    /// what the value is for Destination.
    /// </summary>
    public class HoldOption : Option, ICloneable {
        /// <summary>
        /// The Destination that this Hold option deals with. Not the SaveLoadSettings key.
        /// </summary>
        public string Destination {
            get {
                return this.dest;
            }

            set {
                this.dest = value;
            }
        }

        public object Clone() {
            return this.MemberwiseClone();
        }

        private string dest;
    }
}
