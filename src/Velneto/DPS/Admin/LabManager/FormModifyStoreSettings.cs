/*
 * Lets the user edit five times of day for one store day and choose which weekdays the edit also
 * applies to, handing loading and saving to a controller. On activation, the controller's times
 * are copied into the spin controls and the day toggles are set. Any spin change, or a click on a
 * day other than the one being edited, enables Save. Save writes the spin values back to the
 * controller, then passes it the checked days. The base Controller must implement the nested
 * interface, because MyController casts to it.
 */
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Gui.WinForm;
using System;
using System.Collections.Generic;

namespace Velneto.DPS.Admin.LabManager
{
    public partial class FormModifyStoreSettings : FormSetupBase, IKioskViewTransition
    {
        /// <summary>
        /// Day toggles in Monday to Sunday order. Each button's Tag holds a DayOfWeek name that is
        /// parsed with Enum.Parse, so a Tag that names no DayOfWeek would throw.
        /// </summary>
        private List<ImageToggleButton> _arrBtnDays;

        public FormModifyStoreSettings(ViewSettings vs)
          :
              base(vs)
        {
            InitializeComponent();
            // Built after InitializeComponent, because the buttons are null until it runs.
            this._arrBtnDays = 
                new List<ImageToggleButton> { this.btnMonday, this.btnTuesday, this.btnWednesday, this.btnThursday, this.btnFriday, this.btnSaturday, this.btnSunday };
        }


        #region IKioskViewTransition Members

        public void KioskViewActivated()
        {
            // Called before the reads below, so they see the controller's values after it has run.
            MyController.EnteringForm();
            spnCtrlStartup.Date = MyController.StartUpTime;
            spnCtrlEarlyPickup.Date = MyController.EarliestPickup;
            spnCtrlLastPickup.Date = MyController.LatestPickup;
            spnCtrlMultiNextCutoff.Date = MyController.MultiNextCutoffTime;
            spnCtrlSameDayPickup.Date = MyController.SameDayPickupTime;

            DayOfWeek selecteDay = MyController.DayToModify;
            SelectAndEnableDayOfWeekCheckbox(selecteDay);
            // Setting Date above may fire ValueChanged and enable Save. This turns Save off again
            // so that it waits for a real user edit.
            btnSave.Enabled = false;
        }

        private void SelectAndEnableDayOfWeekCheckbox(DayOfWeek dayToModify)
        {
            foreach (ImageToggleButton btnDay in _arrBtnDays)
            {
                // Only the day being edited starts checked. For example, Wednesday checks
                // btnWednesday alone. Each button's Enabled state comes from GetIsStoreOpen for
                // that button's day.
                btnDay.Checked = btnDay.Tag.ToString() == dayToModify.ToString();
                //If the store is closed then do not allow any stores to modify the time hence the button is disabled
                btnDay.Enabled = MyController.GetIsStoreOpen((DayOfWeek)Enum.Parse(typeof(DayOfWeek), btnDay.Tag.ToString()));
            }
        }
        #endregion

        #region Private Method

        public IFormModifyStoreSettingsController MyController
        {
            // Throws InvalidCastException if the controller lacks this interface.
            get { return (IFormModifyStoreSettingsController)Controller; }
        }
        #endregion

        #region Overrides


        protected override void btnSave_Click(object sender, EventArgs e)
        {
            // All five times are pushed to the controller before Save, so Save uses the edited
            // values.
            MyController.StartUpTime = spnCtrlStartup.Date;
            MyController.EarliestPickup = spnCtrlEarlyPickup.Date;
            MyController.LatestPickup = spnCtrlLastPickup.Date;
            MyController.MultiNextCutoffTime = spnCtrlMultiNextCutoff.Date;
            MyController.SameDayPickupTime = spnCtrlSameDayPickup.Date;

            MyController.Save(DaysToSave());
        }
        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            MyController.Cancel();
        }


        #endregion

        #region Events
        private void spinCtrl_ValueChanged(object sender, EventArgs e)
        {
            hasChanged();
        }

        private void applyToButtons_Click(object sender, EventArgs e)
        {
            ImageToggleButton tempBtnDay = ((ImageToggleButton)sender); 
            // The edited day cannot be unchecked. Clicking it re-checks it and does not count as a
            // change, while toggling any other day does.
            if (tempBtnDay.Tag.ToString() == MyController.DayToModify.ToString())
            {
                tempBtnDay.Checked = true;
            }
            else
            {
                hasChanged();
            }

        }
        #endregion

        #region Display Switch
        private void DisplayDay(DayOfWeek dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case DayOfWeek.Sunday:
                    break;
                case DayOfWeek.Monday:
                    break;
                case DayOfWeek.Tuesday:
                    break;
                case DayOfWeek.Wednesday:
                    break;
                case DayOfWeek.Thursday:
                    break;
                case DayOfWeek.Friday:
                    break;
                case DayOfWeek.Saturday:               
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Returns the checked days in list order. For example, Friday and Monday checked gives
        /// [Monday, Friday].
        /// </summary>
        private DayOfWeek[] DaysToSave()
        {
            List<DayOfWeek> _arrDaysTooSave = new List<DayOfWeek>();
            for (int i = 0; i < _arrBtnDays.Count; i++)
            {
                if (_arrBtnDays[i].Checked)
                {
                    _arrDaysTooSave.Add((DayOfWeek)Enum.Parse(typeof(DayOfWeek), _arrBtnDays[i].Tag.ToString()));
                }
            }
            return _arrDaysTooSave.ToArray();
        }

        private void hasChanged()
        {
            // A single chained assignment sets both the controller flag and Save to true.
            MyController.HasChanged = btnSave.Enabled = true;
        }

        /// <summary>
        /// The contract the form's controller must meet. Its time properties are read on activation
        /// and written before Save.
        /// </summary>
        public interface IFormModifyStoreSettingsController
        {
            void Save(params DayOfWeek[] arrDays);
            void Cancel();
            void EnteringForm();
            bool HasChanged { get; set; }
            bool GetIsStoreOpen(DayOfWeek day);
            DateTime StartUpTime { get; set; }
            DateTime EarliestPickup { get; set; }
            DateTime LatestPickup { get; set; }
            DateTime SameDayPickupTime { get; set; }
            DateTime MultiNextCutoffTime { get; set; }
            DayOfWeek DayToModify { get; }
        }
    }
}
