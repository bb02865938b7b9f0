using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) ProductInputFlags.
    /// </summary>
    [Serializable]
    public class ProductInputFlags : LabeledObject<ProductInputFlags>
    {
        public string[] Flag { get; set; }
    }
}
