using System;
using System.IO;
using System.Reflection;
using System.Threading;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
    /// <summary>
    /// Wraps one imaging-engine (IMX) transform node: it keeps the node, its upstream transform, its precedence and
    /// color spaces, and a reference count. A transform whose count drops to zero goes back to its pool (through the
    /// transform host thread) and lies there with a count of -1 until the pool hands it out again.
    /// </summary>
    public class Transform : ITransform, ITransformInternal, IDisposable
    {
        /// <summary>The wrapped IMX node.</summary>
        protected object mXform;

        private ITransform mSource;
        protected int mReferenceCount;
        private readonly int mPrecedence;
        private readonly string[] mInColorSpaces;
        private readonly string mOutColorSpace;
        /// <summary>True once Dispose has run.</summary>
        protected bool mDisposed;

        /// <summary>
        /// Wraps <paramref name="xform"/>; <paramref name="precedence"/>: higher is used in preference to lower;
        /// <paramref name="inColorSpaces"/>/<paramref name="outColorSpace"/>: names from Common.ColorSpaceNames.
        /// </summary>
        public Transform(object xform, int precedence, string[] inColorSpaces, string outColorSpace)
            : this(precedence, inColorSpaces, outColorSpace)
        {
            mXform = xform;
        }

        /// <summary>For transforms that make their node(s) themselves.</summary>
        protected Transform(int precedence, string[] inColorSpaces, string outColorSpace)
        {
            mPrecedence = precedence;
            mInColorSpaces = inColorSpaces;
            mOutColorSpace = outColorSpace;
        }

        /// <summary>The wrapped IMX node.</summary>
        public virtual object Xform
        {
            get { return mXform; }
        }

        /// <summary>The label set on the IMX node.</summary>
        public virtual string Label
        {
            get { return GetNodeProperty(mXform, "Label") as string; }
        }

        /// <summary>The upstream transform, with a reference added for the caller.</summary>
        public virtual ITransform GetSource()
        {
            ITransform source = mSource;
            if (source != null) source.AddRef();
            return source;
        }

        /// <summary>Sets the upstream transform; this transform holds a reference on it and lets go of the previous one.</summary>
        public virtual void SetSource(ITransform upstreamXform)
        {
            if (upstreamXform != null) upstreamXform.AddRef();
            ITransform old = mSource;
            mSource = upstreamXform;
            if (old != null) old.Release();
            // the engine joins its nodes by name: the node's ImageSource is the control name of its upstream node
            PropertyInfo imageSource = mXform == null ? null : mXform.GetType().GetProperty("ImageSource", typeof(string));
            if (imageSource != null && imageSource.CanWrite)
                imageSource.SetValue(mXform, upstreamXform == null ? null : upstreamXform.ControlName, null);
        }

        /// <summary>The upstream transform, without adding a reference.</summary>
        public virtual ITransform Source_NoAddRef
        {
            get { return mSource; }
        }

        /// <summary>Adds a reference; returns the new count.</summary>
        public virtual int AddRef()
        {
            return Interlocked.Increment(ref mReferenceCount);
        }

        /// <summary>
        /// Drops a reference; at zero the transform goes back to its pool, or, when it is not <see cref="Pooled"/>,
        /// is disposed. Returns the new count.
        /// </summary>
        public virtual int Release()
        {
            int count = Interlocked.Decrement(ref mReferenceCount);
            if (count == 0)
            {
                if (Pooled)
                    ((ITransformInternal)this).ReturnToPool();
                else
                    Dispose();
            }
            return count;
        }

        /// <summary>Whether the transform goes back to a pool when its last reference is dropped (the default) or is disposed.</summary>
        public bool Pooled { get; set; } = true;

        /// <summary>The reference count; -1 while the transform lies unused in its pool.</summary>
        public int ReferenceCount
        {
            get { return mReferenceCount; }
        }

        /// <summary>Higher precedence is used in preference to lower.</summary>
        public int Precedence
        {
            get { return mPrecedence; }
        }

        /// <summary>The color spaces this transform accepts.</summary>
        public string[] InputColorSpaces
        {
            get { return mInColorSpaces; }
        }

        /// <summary>The color space this transform puts out.</summary>
        public string OutputColorSpace
        {
            get { return mOutColorSpace; }
        }

        /// <summary>Dumps the graph ending at this transform to <paramref name="filename"/>, followed by <paramref name="stuffToAppendToDumpedFile"/>.</summary>
        public virtual void DumpGraph(string filename, string stuffToAppendToDumpedFile)
        {
            DoDumpGraph(mXform, filename, stuffToAppendToDumpedFile);
        }

        /// <summary>The IMX node dumps its graph to the file; the text given is appended after it.</summary>
        protected static void DoDumpGraph(object xform, string filename, string stuffToAppendToDumpedFile)
        {
            if (xform != null)
            {
                MethodInfo dump = xform.GetType().GetMethod("DumpGraph", new Type[] { typeof(string) });
                if (dump != null) dump.Invoke(xform, new object[] { filename });
            }
            if (!string.IsNullOrEmpty(stuffToAppendToDumpedFile))
            {
                File.AppendAllText(filename, stuffToAppendToDumpedFile);
            }
        }

        /// <summary>The control name of the IMX node; an unmanaged transform has none.</summary>
        public virtual string ControlName
        {
            get
            {
                if (mXform == null) return null;
                MethodInfo name = mXform.GetType().GetMethod("ControlName", Type.EmptyTypes);
                return name == null ? null : name.Invoke(mXform, null) as string;
            }
        }

        /// <summary>Tells the IMX node whether to cache output <paramref name="outCPIndex"/>.</summary>
        public virtual void SetCaching(int outCPIndex, bool bDoCaching)
        {
            if (mXform == null) return;
            MethodInfo setCaching = mXform.GetType().GetMethod("SetCaching", new Type[] { typeof(int), typeof(bool) });
            if (setCaching != null) setCaching.Invoke(mXform, new object[] { outCPIndex, bDoCaching });
        }

        /// <summary>
        /// Back in the pool: the transform lets go of its upstream transform and lies idle with a count of -1.
        /// </summary>
        int ITransformInternal.ReturnToPool()
        {
            OnReturnToPool();
            SetSource(null);
            Interlocked.Exchange(ref mReferenceCount, -1);
            return mReferenceCount;
        }

        /// <summary>Called when the transform goes back to its pool, before it lets go of its source.</summary>
        protected virtual void OnReturnToPool()
        {
        }

        /// <summary>Lets go of the upstream transform and the IMX node.</summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>Lets go of the upstream transform and (when <paramref name="disposing"/>) the IMX node.</summary>
        protected virtual void Dispose(bool disposing)
        {
            if (mDisposed) return;
            mDisposed = true;
            if (disposing)
            {
                SetSource(null);
                mXform = null;
            }
        }

        private static object GetNodeProperty(object node, string name)
        {
            if (node == null) return null;
            PropertyInfo prop = node.GetType().GetProperty(name);
            return prop == null ? null : prop.GetValue(node, null);
        }
    }
}
