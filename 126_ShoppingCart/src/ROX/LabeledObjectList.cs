using System;
using System.Collections.Generic;

namespace ROX
{
    /// <summary>
    /// The objects of one kind in a session, each under a label of its own.
    /// </summary>
    [Serializable]
    public class LabeledObjectList<T> : List<T> where T : LabeledObject
    {
        private int mLastLabelNumber;

        /// <summary>
        /// A label no object of this list has yet: the kind's name and a number, e.g. "TextBoxMargin3".
        /// </summary>
        public string GenerateLabel()
        {
            string label;
            do
            {
                mLastLabelNumber++;
                label = typeof(T).Name + mLastLabelNumber.ToString();
            }
            while (Exists(o => o.Label == label));
            return label;
        }
    }
}
