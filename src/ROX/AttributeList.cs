using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) AttributeList.
    /// </summary>
    [Serializable]
    public class AttributeList : LabeledObject<AttributeList>
    {
        public Attribute[] Attribute { get; set; }
    }
}
