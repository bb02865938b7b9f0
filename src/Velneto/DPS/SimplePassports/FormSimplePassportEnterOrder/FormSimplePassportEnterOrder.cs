using System.Collections.Generic;

namespace Velneto.DPS.SimplePassports.FormSimplePassportEnterOrder
{
    /// <summary>
    /// What the simple passports' enter-order view (FormSimplePassportEnterOrderXL) asks of its controller
    /// (FormSimplePassportEnterOrderController): the order number and customer, the passport product of a country or the
    /// biometric ID photo's country, document, age and service level, and the buttons that end the screen.
    /// </summary>
    public interface IController
    {
        void EnteringForm();
        void ContinueBtnClicked();
        void CancelBtnClicked();

        string OrderNumber { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string PhoneNumber { get; set; }
        string Email { get; set; }
        bool UseBOOrderID { get; set; }
        bool EnableContinueBtn { get; }
        bool ValidateOrderNumber(string strOrderNumber, ref string strMsg);

        List<string> PassportCountries { get; }
        string GetPassportCountryTextKey(string country);
        List<string> GetPassportCountryProducts(string country);
        bool GetIsPassportChecked(string country, string product);
        void SetIsPassportChecked(string country, string product);

        bool BiometricIDEnabled { get; }
        string BiometricCountry { get; set; }
        Dictionary<string, string> BiometricCountries { get; }
        string GetBiometricCountryCode(string strCountryName);
        string BiometricIDType { get; set; }
        List<string> BiometricIDTypes { get; }
        string BiometricAge { get; set; }
        List<string> BiometricAges { get; }
        List<string> BiometricAvailableServiceLevels { get; }
        int BiometricSelectedServiceLevelIndex { get; set; }
        int BiometricDefaultServiceLevel { get; }
    }
}
