using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) list of attribute lists.
    /// </summary>
    [Serializable]
    public class AttributeListList : LabeledObject<AttributeListList>
    {
        public AttributeList[] AttributeList { get; set; }

        /// <summary>Puts <paramref name="list"/> into the first free place of <see cref="AttributeList"/>, growing it when full.</summary>
        public void Add(AttributeList list)
        {
            AttributeList[] lists = AttributeList ?? new AttributeList[0];
            int free = Array.IndexOf(lists, null);
            if (free < 0)
            {
                free = lists.Length;
                Array.Resize(ref lists, lists.Length + 1);
            }
            lists[free] = list;
            AttributeList = lists;
        }
    }
}
