using System;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views;

namespace Velneto.PM.Views.Thermal
{
    /// <summary>
    /// Summary description for FormSetupCustomerInfo.
    /// </summary>
    public class FormSetupThermalCustomerInfo : SetupKioskFormBase
    {

        #region IController interface

        public interface IController
        {
            void EnteringForm();
            bool GetCustomerInfo(String settingName, String attributeName);
            void SetCustomerInfo(String settingName, String attributeName, Object attributeValue);
            bool SaveAllSettings();                     // NOTE: Returns a bool.
            bool ChangesMade { get; }
            bool GetPrivateCustomerInfo(String settingName, String attributeName);
        }

        /// <remarks>
        /// Legacy calls expect no config group, so do not break them ...
        /// </remarks>
        public interface IController2 : IController
        {
            void EnteringForm(string configGroup);
        }

        /// <remarks>
        /// Get From Kiosk Hub UE branch - when show notify properties needed (calendar screensaver project)
        /// </remarks>
        public interface IController3 : IController2
        {
            bool ShouldShowNotify { get; }
            bool ShouldShowEmailCaptureSettings { get; }
            bool IsEmailCaptureCheckedValue { get; set; }
            bool IsOptInCheckedValue { get; set; }
        }
		
        #endregion

        private IController MyController { get { return Controller as IController; } }

    }
}
