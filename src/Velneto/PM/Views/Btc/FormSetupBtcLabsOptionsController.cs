/*
 * Keeps an editable copy of the BTC lab options for the lab options form. EnteringForm snapshots
 * each option and the hour and minute limits from the BtcSettings singleton and clears the dirty
 * flag. The getters and setters work only on these copies, and saveAllSettings writes them back to
 * BtcSettings. Print finish and white border are written only when their enabled flags, which are
 * read on entry and have no setters here, are true.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.PM.EnablerManagement;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;


namespace Velneto.PM.Views.Btc
{
    
    public class FormSetupBtcLabsOptionsController : SetupKioskFormController, Lab.FormSetupLabsOptions.IController 
    
    {
        private LoggingHelper _logger;

        private String labOptionTypeOfService;
        private bool labOptionPromoteVelneto;
        private String labOptionOrderRelease;
        private bool labOptionEnableOrderSummary;
        private bool labOptionDisplayFinishMessage;

        /// <summary>
        /// The two enabled flags are never changed by this class, so they keep the values read in
        /// EnteringForm and gate what saveAllSettings writes.
        /// </summary>
        private bool labOptionPrintFinishEnabled;
        private String labOptionPrintFinish;
        private bool labOptionWhiteBorderEnabled;
        private String labOptionWhiteBorder;

        private int labOptionReleaseHours;
        private int labOptionReleaseMinutes;
        /// <summary>
        /// These limits are only passed to the form through getters; nothing in this class checks
        /// the release hours or minutes against them.
        /// </summary>
        private int minNumberLabOptionReleaseHours;
        private int maxNumberLabOptionReleaseHours;
        private int minNumberLabOptionReleaseMinutes;
        private int maxNumberLabOptionReleaseMinutes;

        /// <summary>
        /// Cleared in EnteringForm and otherwise changed only through the ChangesMade setter.
        /// </summary>
        private bool _dirty;
        #region IController Members
        public FormSetupBtcLabsOptionsController(Navigator navigator) : base(navigator)
        {
            _logger= new LoggingHelper("FormSetupBtcLabsOptionsController");

        }

        /// <summary>
        /// Must run before the getters are used; until then the fields hold their defaults of null,
        /// false or 0.
        /// </summary>
        public virtual void EnteringForm()
        {
            labOptionTypeOfService = BtcSettings.Instance.LabOptionTypeOfService;
            labOptionPromoteVelneto = BtcSettings.Instance.LabOptionPromoteVelneto;
            labOptionOrderRelease = BtcSettings.Instance.LabOptionOrderRelease;
            labOptionEnableOrderSummary = BtcSettings.Instance.LabOptionEnableOrderSummary;
            labOptionDisplayFinishMessage = BtcSettings.Instance.LabOptionDisplayFinishMessage;

            labOptionPrintFinishEnabled = BtcSettings.Instance.LabOptionPrintFinishEnabled;
            labOptionPrintFinish = BtcSettings.Instance.LabOptionPrintFinish;
            labOptionWhiteBorderEnabled = BtcSettings.Instance.LabOptionWhiteBorderEnabled;
            labOptionWhiteBorder = BtcSettings.Instance.LabOptionWhiteBorder;

            labOptionReleaseHours = BtcSettings.Instance.LabOptionReleaseHours;
            labOptionReleaseMinutes = BtcSettings.Instance.LabOptionReleaseMinutes;

            minNumberLabOptionReleaseHours = BtcSettings.Instance.MinNumberLabOptionReleaseHours;
            maxNumberLabOptionReleaseHours = BtcSettings.Instance.MaxNumberLabOptionReleaseHours;
            minNumberLabOptionReleaseMinutes = BtcSettings.Instance.MinNumberLabOptionReleaseMinutes;
            maxNumberLabOptionReleaseMinutes = BtcSettings.Instance.MaxNumberLabOptionReleaseMinutes;

            // A fresh snapshot matches the stored settings, so the form starts with no pending
            // changes.
            _dirty = false;
        }

        public virtual String getLabOptionTypeOfService()
        {
            return labOptionTypeOfService;
        }
        public virtual bool getLabOptionPromoteVelneto()
        {
            return labOptionPromoteVelneto;
        }
        public virtual String getLabOptionOrderRelease()
        {
            return labOptionOrderRelease;
        }
        public virtual bool getLabOptionEnableOrderSummary()
        {
            return labOptionEnableOrderSummary;
        }
        public virtual bool getLabOptionDisplayFinishMessage()
        {
            return labOptionDisplayFinishMessage;
        }
        public virtual bool getLabOptionPrintFinishEnabled()
        {
            return labOptionPrintFinishEnabled;
        }
        public virtual String getLabOptionPrintFinish()
        {
            return labOptionPrintFinish;
        }
        public virtual bool getLabOptionWhiteBorderEnabled()
        {
            return labOptionWhiteBorderEnabled;
        }
        public virtual String getLabOptionWhiteBorder()
        {
            return labOptionWhiteBorder;
        }
        public virtual int getLabOptionReleaseHours()
        {
            return labOptionReleaseHours;
        }
        public virtual int getLabOptionReleaseMinutes()
        {
            return labOptionReleaseMinutes;
        }

        public virtual void setLabOptionTypeOfService(String newVal)
        {
            this.labOptionTypeOfService = newVal;
        }
        public virtual void setLabOptionPromoteVelneto(bool newVal)
        {
            this.labOptionPromoteVelneto = newVal;
        }
        public virtual void setLabOptionOrderRelease(String newVal)
        {
            this.labOptionOrderRelease = newVal;
        }
        public virtual void setLabOptionEnableOrderSummary(bool newVal)
        {
            this.labOptionEnableOrderSummary = newVal;
        }
        public virtual void setLabOptionDisplayFinishMessage(bool newVal)
        {
            this.labOptionDisplayFinishMessage = newVal;
        }
        public virtual void setLabOptionPrintFinish(String newVal)
        {
            this.labOptionPrintFinish = newVal;
        }
        public virtual void setLabOptionWhiteBorder(String newVal)
        {
            this.labOptionWhiteBorder = newVal;
        }
        /// <summary>
        /// No range check is made: a value of 30 is kept even when
        /// getMaxNumberLabOptionReleaseHours returns 23.
        /// </summary>
        public virtual void setLabOptionReleaseHours(int newVal)
        {
            this.labOptionReleaseHours = newVal;
        }
        public virtual void setLabOptionReleaseMinutes(int newVal)
        {
            this.labOptionReleaseMinutes = newVal;
        }

        public virtual int getMinNumberLabOptionReleaseHours()
        {
            return minNumberLabOptionReleaseHours;
        }
        public virtual int getMaxNumberLabOptionReleaseHours()
        {
            return maxNumberLabOptionReleaseHours;
        }
        public virtual int getMinNumberLabOptionReleaseMinutes()
        {
            return minNumberLabOptionReleaseMinutes;
        }
        public virtual int getMaxNumberLabOptionReleaseMinutes()
        {
            return maxNumberLabOptionReleaseMinutes;
        }

        /// <summary>
        /// Always returns true, and only assigns BtcSettings properties.
        /// </summary>
        public virtual bool saveAllSettings()
        {
            BtcSettings.Instance.LabOptionTypeOfService = labOptionTypeOfService;
            BtcSettings.Instance.LabOptionPromoteVelneto = labOptionPromoteVelneto;
            BtcSettings.Instance.LabOptionOrderRelease = labOptionOrderRelease;
            BtcSettings.Instance.LabOptionEnableOrderSummary = labOptionEnableOrderSummary;
            BtcSettings.Instance.LabOptionDisplayFinishMessage = labOptionDisplayFinishMessage;

            // With print finish disabled, the stored value stays as it was, even if
            // setLabOptionPrintFinish was called.
            if (labOptionPrintFinishEnabled)
            {
                BtcSettings.Instance.LabOptionPrintFinish = labOptionPrintFinish;
            }
            // The white border follows the same rule, gated by its own enabled flag.
            if (labOptionWhiteBorderEnabled)
            {
                BtcSettings.Instance.LabOptionWhiteBorder = labOptionWhiteBorder;
            }
            BtcSettings.Instance.LabOptionReleaseHours = labOptionReleaseHours;
            BtcSettings.Instance.LabOptionReleaseMinutes = labOptionReleaseMinutes;

            return true;
        }

        /// <summary>
        /// Reports only what was last set; it does not compare the current copies with BtcSettings.
        /// </summary>
        public virtual bool ChangesMade
        {
            set { _dirty = value; }
            get { return _dirty; }
        }

        #endregion
    }
}
