using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) EditSet.
    /// </summary>
    [Serializable]
    public class EditSet : LabeledObject<EditSet>
    {
        public bool Combine { get; set; }
        public EditCycle[] EditCycle { get; set; }
    }
}
