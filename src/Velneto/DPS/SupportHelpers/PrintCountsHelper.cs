using Velneto.RetailPlatform.Config;

namespace Velneto.DPS.SupportHelpers
{
    /// <summary>
    /// The print counts data of the station (the Tools tab's print counts screen): one entry a print size under
    /// PrintCounts\Sizes\&lt;n&gt;, in the order of n: its two dimensions (inches, Dimension1/Dimension2), the number of
    /// prints made in that size (Count) and the text key of the size (UIKey).
    /// </summary>
    public class PrintCountsHelper
    {
        private const string SizesKey = @"PrintCounts\Sizes";
        private readonly string[] _sizes;

        public PrintCountsHelper()
        {
            _sizes = Cfg.KeyExists(SizesKey) ? Cfg.GetSubKeyNames(SizesKey) : new string[0];
        }

        public int NumPrintSizes
        {
            get { return _sizes.Length; }
        }

        public void GetPrintSize(int nIndex, out double dDim1, out double dDim2)
        {
            dDim1 = Cfg.GetDouble(SizeKey(nIndex), "Dimension1", 0);
            dDim2 = Cfg.GetDouble(SizeKey(nIndex), "Dimension2", 0);
        }

        public int GetPrintCount(int nIndex)
        {
            return Cfg.GetInt(SizeKey(nIndex), "Count", 0);
        }

        public string GetUIKey(int nIndex)
        {
            return Cfg.GetString(SizeKey(nIndex), "UIKey", "");
        }

        private string SizeKey(int nIndex)
        {
            return SizesKey + @"\" + _sizes[nIndex];
        }
    }
}
