using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.LabOrderIDGen
{
    /// <summary>Makes the id a lab (or other fulfiller) knows an order by, from the order's id.</summary>
    public interface ILabOrderIDGenerator
    {
        string GetLabOrderID(int orderId);
    }

    /// <summary>
    /// Gives the order id generator of a lab: the lab's settings (LabOrderIDGen\LAB, else LabOrderIDGen) say the
    /// prefix (Prefix, default none) and the number of digits the order's id is padded to (Digits, default 10).
    /// </summary>
    public class LabOrderIDFactory
    {
        public const string SettingsKey = "LabOrderIDGen";

        private static readonly LabOrderIDFactory sInstance = new LabOrderIDFactory();

        public static LabOrderIDFactory Instance
        {
            get { return sInstance; }
        }

        public ILabOrderIDGenerator GetLabOrderIDGen(string labType)
        {
            string key = !string.IsNullOrEmpty(labType) && Cfg.KeyExists(SettingsKey + "\\" + labType) ? SettingsKey + "\\" + labType : SettingsKey;
            return new PrefixedLabOrderIDGenerator(Cfg.GetString(key, "Prefix", string.Empty), Cfg.GetInt(key, "Digits", 10));
        }

        private class PrefixedLabOrderIDGenerator : ILabOrderIDGenerator
        {
            private readonly string mPrefix;
            private readonly int mDigits;

            public PrefixedLabOrderIDGenerator(string prefix, int digits)
            {
                mPrefix = prefix;
                mDigits = digits;
            }

            public string GetLabOrderID(int orderId)
            {
                return mPrefix + orderId.ToString().PadLeft(mDigits, '0');
            }
        }
    }
}
