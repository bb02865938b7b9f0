using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) EditOp.
    /// </summary>
    [Serializable]
    public class EditOp
    {
        public string EditName { get; set; }
        public string Name { get; set; }
        public EditOpType Type { get; set; }
        public string Value { get; set; }
    }
}
