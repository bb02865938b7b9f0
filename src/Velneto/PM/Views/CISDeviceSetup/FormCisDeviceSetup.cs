namespace Velneto.PM.Views.CISDeviceSetup
{
    /// <summary>
    /// The CIS device setup screen's contract with its controller (the kiosk ID and password, the auto configuration
    /// and connection test, the CIS values it imports); the screen is FormCisDeviceSetup of Velneto.DPS.Admin.CISDeviceSetup.
    /// </summary>
    public static class FormCisDeviceSetup
    {
        public interface IController
        {
            void EnteringForm();
            string GetRetailerInfo();
            string GetCisNo();
            string GetCountryCode();
            string GetFulfillmentServerData();
            string GetVandorID();
            string GetKioskID();
            string GetKioskIDPwd();
            void SetKioskID(string kioskID);
            void SetKioskIDPwd(string kioskIDPwd);
            void AutoConfig();
            bool GetAutoConfigStatus();
            void TestConnection();
            void SaveAllData();
        }
    }
}
