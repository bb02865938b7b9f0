using System;
using System.Linq;
using Velneto.RetailPlatform.RpCommonCode;

namespace Velneto.RetailPlatform.ShoppingCart.Discount
{
    /// <summary>
    /// The dummy discount discount eventually derives from <see cref="HomeDiscount"/> 
    /// this discount doesn't do anything, but does serve as an example implemtation of how to 
    /// derive from that base calss as well as exercise the XML &amp; object models.
    /// <para>
    /// It is an invalid code simply because it is the use case of choice for lookup tags that
    /// are numeric, and numeric values are generally reserved for promotion codes, a separate
    /// category.
    /// <para>
    /// Valid codes siply are D12345, with all other character combinations being invalid.
    /// </para>
    /// 
    /// </para>
    /// </summary>
    public class DummyDiscount : Discount
    {
        public DummyDiscount(String name,
                             String configFilePath,
                             String barcodeType) : base(name, configFilePath, barcodeType)
        {
            mInfoKeys["LearnMore"] = "Learn more about this Dummy Discount";
        }

        protected DummyDiscount(DummyDiscount copy) : base(copy) { }

        public override bool AcceptsCode { get { return true; } }
        public override String Description { get { return "Dummy Discount"; } }
        public override String KeyCode { get { return ""; } }
        public override String Prefix { get { return "D"; } }
        public override bool Validate()
        {
            IsValid = !Code.IsNullOrEmpty() && Code == "D12345";
            mInfoKeys["ValidationErrorInfo"] = IsValid ? null : "Code MUST equal \"D12345\"!";
            return IsValid;
        }
    }
}
