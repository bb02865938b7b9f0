using System;
using System.Collections;
using System.Collections.Generic;

namespace ROX
{
    /// <summary>
    /// The objects of one kind in a session, each under a label of its own.
    /// </summary>
    [Serializable]
    public class LabeledObjectList<T> : List<T>, ILabeledObjectList where T : LabeledObject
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

        /// <summary>The object written under <paramref name="label"/>, or null.</summary>
        public T this[string label]
        {
            get { return Find(o => o.Label == label); }
        }

        /// <summary>The objects of the list.</summary>
        public T[] Elements
        {
            get { return ToArray(); }
        }

        void ILabeledObjectList.AddObject(object item)
        {
            Add((T)item);
        }
    }

    /// <summary>
    /// A list of labeled objects whose kind the caller does not know.
    /// </summary>
    internal interface ILabeledObjectList : IList
    {
        void AddObject(object item);
    }
}
