using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) ModifierSet.
    /// </summary>
    [Serializable]
    public class ModifierSet : LabeledObject<ModifierSet>
    {
        public string[] Modifier { get; set; }
    }
}
