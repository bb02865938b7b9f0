/*
 * Holds traits keyed by name, with lookups that ignore case, and exposes them for adding,
 * fetching, removing, counting and enumeration. Adding a trait whose name already exists keeps the
 * earlier one unless replacement is requested.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.Input
{
    [Serializable()]
    public class TraitCollection : ITraitCollection, IEnumerable<ITrait>, IEnumerable
    {
        #region ITraitCollection Members
        /// <summary>
        /// The comparer ignores case under the invariant culture, so names such as "Color" and
        /// "COLOR" share one entry.
        /// </summary>
        private Dictionary<string, ITrait> mCollection = new Dictionary<string,ITrait>(StringComparer.InvariantCultureIgnoreCase);
        public void AddTrait(ITrait trait, bool bReplace)
        {
            string key = trait.Name;
            if (!mCollection.ContainsKey(key))
                mCollection.Add(key, trait);
            else
            {
                if (bReplace)
                    mCollection[key] = trait;
            }
        }

        public void ClearTraits()
        {
            mCollection.Clear();

        }

        /// <summary>
        /// Returns null when no trait has that name, since TryGetValue leaves the out value at its
        /// default.
        /// </summary>
        public ITrait GetTrait(string name)
        {
            ITrait retval;
            mCollection.TryGetValue(name, out retval);
            return retval;
        }

        public void RemoveTrait(string name)
        {
            mCollection.Remove(name);
         
        }

        public int TraitCount
        {
            get
            {
                return mCollection.Count;
            }
        }

        #endregion

        #region IEnumerable<ITrait> Members

        /// <summary>
        /// Yields the stored traits in the dictionary's value order, which is not sorted by name.
        /// </summary>
        public IEnumerator<ITrait> GetEnumerator()
        {
            return mCollection.Values.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return mCollection.Values.GetEnumerator();
        }
        #endregion
    }
}
