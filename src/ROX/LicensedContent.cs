using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) LicensedContent.
    /// </summary>
    [Serializable]
    public class LicensedContent : LabeledObject<LicensedContent>
    {
        public string Type { get; set; }
        public string VendorId { get; set; }
    }
}
