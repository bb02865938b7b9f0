using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) UserSuppliedText.
    /// </summary>
    [Serializable]
    public class UserSuppliedText : LabeledObject<UserSuppliedText>
    {
        public string TextLabel { get; set; }
        public string TextValue { get; set; }
    }
}
