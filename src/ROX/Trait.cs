using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) Trait.
    /// </summary>
    [Serializable]
    public class Trait : LabeledObject<Trait>
    {
        public Datum[] Datum { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
    }
}
