using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The layout options of the thumbnail (batch select) screens that setup turns on and off, for lab
    /// and for thermal prints: the double prints, quick enlargements and change print size buttons.
    /// They are kept under AppObjectsSettings\ChangeLayout\Lab and ...\Thermal (...\BTC\Lab and
    /// ...\BTC\Thermal for the buy-the-cart screens); each is on until setup turns it off.
    /// </summary>
    public class ChangeLayoutHelper
    {
        private const string BasePath = @"AppObjectsSettings\ChangeLayout";
        private const string DoublePrintsValue = "DoublePrints";
        private const string QuickEnlargementsValue = "QuickEnlargements";
        private const string ChangePrintSizeValue = "ChangePrintSize";

        private bool _isBTC;

        /// <summary>
        /// Whether the options are those of the buy-the-cart (BTC) screens.
        /// </summary>
        public bool IsBTC
        {
            get { return _isBTC; }
            set { _isBTC = value; }
        }

        public bool LabDoublePrints
        {
            get { return Get("Lab", DoublePrintsValue); }
            set { Set("Lab", DoublePrintsValue, value); }
        }

        public bool LabQuickEnlargements
        {
            get { return Get("Lab", QuickEnlargementsValue); }
            set { Set("Lab", QuickEnlargementsValue, value); }
        }

        public bool LabChangePrintSize
        {
            get { return Get("Lab", ChangePrintSizeValue); }
            set { Set("Lab", ChangePrintSizeValue, value); }
        }

        public bool ThermalDoublePrints
        {
            get { return Get("Thermal", DoublePrintsValue); }
            set { Set("Thermal", DoublePrintsValue, value); }
        }

        public bool ThermalQuickEnlargements
        {
            get { return Get("Thermal", QuickEnlargementsValue); }
            set { Set("Thermal", QuickEnlargementsValue, value); }
        }

        public bool ThermalChangePrintSize
        {
            get { return Get("Thermal", ChangePrintSizeValue); }
            set { Set("Thermal", ChangePrintSizeValue, value); }
        }

        private string KeyOf(string printer)
        {
            return _isBTC ? BasePath + @"\BTC\" + printer : BasePath + @"\" + printer;
        }

        private bool Get(string printer, string value)
        {
            return Cfg.GetBool(KeyOf(printer), value, true);
        }

        private void Set(string printer, string value, bool on)
        {
            Cfg.SetBool(KeyOf(printer), value, on);
        }
    }
}
