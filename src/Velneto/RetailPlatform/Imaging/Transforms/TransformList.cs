using System;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
    /// <summary>
    /// The transforms of one render chain, in chain order: Add checks a transform out of the transform pool by its
    /// label, Insert takes one the caller made, the indexer finds one by its label (checking it out when absent); MakeChain links each transform to the one before it and hands out
    /// the last. The list holds a reference on each transform and lets go of them when it is disposed; the chain
    /// keeps what it needs through the transforms' own references on their sources.
    /// </summary>
    public class TransformList : ITransformList3, IDisposable
    {
        private readonly List<ITransform> mTransforms = new List<ITransform>();
        private bool mDisposed;

        /// <summary>Checks the transform labeled <paramref name="xformLabel"/> out of the pool and appends it.</summary>
        public void Add(string xformLabel)
        {
            ITransform xform = TransformPool.CheckOut(xformLabel);
            if (xform == null)
                throw new Exception("TransformList.Add: the transform pool gave no transform for the label \"" + xformLabel + "\"");
            mTransforms.Add(xform);
        }

        /// <summary>Appends <paramref name="xform"/>; the list takes over the caller's reference on it.</summary>
        public void Insert(ITransform xform)
        {
            if (xform == null)
                throw new ArgumentNullException("xform");
            mTransforms.Add(xform);
        }

        public int Count
        {
            get { return mTransforms.Count; }
        }

        /// <summary>
        /// The first transform labeled <paramref name="label"/>; when the list has none, one is checked out of the pool
        /// and appended (null when the pool has none). The caller gets a reference of its own and releases it.
        /// </summary>
        public ITransform this[string label]
        {
            get
            {
                int index = IndexOf(label);
                ITransform xform = index < 0 ? TransformPool.CheckOut(label) : mTransforms[index];
                if (xform == null)
                    return null;
                if (index < 0)
                    mTransforms.Add(xform);
                xform.AddRef();
                return xform;
            }
        }

        public ITransform At(int index)
        {
            return mTransforms[index];
        }

        public bool Contains(string label)
        {
            return IndexOf(label) >= 0;
        }

        /// <summary>Takes the first transform labeled <paramref name="label"/> out of the list and lets go of it.</summary>
        public void Remove(string label)
        {
            int index = IndexOf(label);
            if (index < 0)
                return;
            ITransform xform = mTransforms[index];
            mTransforms.RemoveAt(index);
            xform.Release();
        }

        /// <summary>
        /// Links the transforms: each one's source becomes the transform before it (the first keeps its own source).
        /// Returns the last transform with a reference added for the caller, or null for an empty list. The color
        /// spaces of the chain's ends are those of its transforms (no conversion is put in between).
        /// </summary>
        public ITransform MakeChain(string outColorSpace, string inColorSpace)
        {
            if (mTransforms.Count == 0)
                return null;
            for (int i = 1; i < mTransforms.Count; i++)
                mTransforms[i].SetSource(mTransforms[i - 1]);
            ITransform last = mTransforms[mTransforms.Count - 1];
            last.AddRef();
            return last;
        }

        public bool IsForFulfillment { get; set; }

        private int IndexOf(string label)
        {
            for (int i = 0; i < mTransforms.Count; i++)
            {
                if (string.Equals(mTransforms[i].Label, label, StringComparison.Ordinal))
                    return i;
            }
            return -1;
        }

        /// <summary>Lets go of every transform of the list.</summary>
        public void Dispose()
        {
            if (mDisposed)
                return;
            mDisposed = true;
            foreach (ITransform xform in mTransforms)
                xform.Release();
            mTransforms.Clear();
        }
    }
}
