/*
 * Declares what a time-zone setup form needs from its controller: the zone list, the current zone
 * and its daylight-saving state, and recording the chosen zone and DST checkbox.
 */
using System.Windows.Forms;

using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Setup
{
    public class FormSetupTimeZone : SetupKioskFormBase
    {
        public interface IController
        {
            void EnteringForm();
            string[] GetTimeZoneList();
            string GetCurrentTimeZone();
            bool CurrentTimeZoneUsesDST();
            bool TimeZoneAllowsDST(string tz);
            void UpdateTZSelected(string tz, bool DSTChecked);
            void UpdateDSTEnabled(bool DSTChecked);
            bool ChangesMade { get; }
            int NumberOfTimeZones();
        }

        /// <summary>
        /// Null when the assigned controller does not implement IController, because the cast uses
        /// as.
        /// </summary>
        private FormSetupTimeZone.IController MyController
        {
            get
            {
                return Controller as FormSetupTimeZone.IController;
            }
        }
    }
}
