using System;
using System.Collections;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// Collection of multiple transforms, chained in series, which acts like one transform.
	///
	/// The transforms are connected one after another between an entrance and an exit transform, so that the collection
	/// can be used anywhere a single transform is expected.  This class publishes interfaces like "Add" that allow
	/// multiple imaging operations to be added to one thing that appears to be one transform.
	/// </summary>
    public class TransformCollection : Transform
    {
		/// <summary>
		/// Class similar to Transform, but that never reference counts the contained transform object.
		/// The purpose of this class is to avoid additional complexity caused by reference counting creating and breaking circularities in the transform collection.
		/// </summary>
        protected class NonReferenceCountedTransform : Transform
        {
            public NonReferenceCountedTransform(object xform, int precedence, string[] inColorSpaces, string outColorSpace) : base(xform, precedence, inColorSpaces, outColorSpace)
            {
            }
            public override int AddRef()
            {
                return 1;
            }
            public override int Release()
            {
                return 1;
            }
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="label">
		/// Unique label, i.e. unique within the tree of transform objects.  Used for identification by a parent class.
		/// </param>
 		/// <param name="precedence">
		/// Transform precedence value.  Higher precedence is used in preference to lower precedence.
		/// </param>
       /// <param name="inColorSpaces">
		/// This tells what color space or color spaces this transform can accept at its inputs.
		/// Normally this is some number of entries in "Velneto.RetailPlatform.Imaging.Common.ColorSpaceNames".
		/// </param>
        public TransformCollection(string label, int precedence, string[] inColorSpaces)
			: base(precedence, inColorSpaces, Common.ColorSpaceNames.SameAsInput)
        {
            mLabel = label;
            mXforms = new ArrayList();

            IMXNOPOPERATIONCTRLLib.IImxTransform nopXform = null;
			nopXform = (IMXNOPOPERATIONCTRLLib.IImxTransform)TransformHostThread.New("ImxNopOperation.ImxNopOperation");
			nopXform.Label = mLabel + "_ENTRANCE";
			mHead = new NonReferenceCountedTransform(nopXform, precedence, inColorSpaces, Common.ColorSpaceNames.SameAsInput);

			nopXform = (IMXNOPOPERATIONCTRLLib.IImxTransform)TransformHostThread.New("ImxNopOperation.ImxNopOperation");
			nopXform.Label = mLabel + "_EXIT";
			mTail = new NonReferenceCountedTransform(nopXform, precedence, inColorSpaces, Common.ColorSpaceNames.SameAsInput);
			mTail.SetSource(mHead);
		}
        protected override void Dispose(bool disposing)
        {
			if (disposing)
			{
				if (mXforms != null && mXforms.Count > 0)
				{
					for (int nIndex = 0; nIndex < mXforms.Count; nIndex++)
					{
						ITransform pXform = (ITransform)mXforms[nIndex];

						if (null != pXform)
						{
							pXform.Release();
						}
					}
					mXforms.Clear();
				}

				if (mHead != null)
				{
					mHead.Dispose();
					mHead = null;
				}
				if (mTail != null)
				{
					mTail.Dispose();
					mTail = null;
				}
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Get count of number of transforms in the collection.  Intended for diagnostic purposes.
		/// </summary>
		/// <returns>
		/// Number of transforms in the collection.
		/// </returns>
		public int Count { get { return mXforms.Count; } }
		/// <summary>
		/// Get the ith transform in the collection.  Intended for diagnostic purposes.  Adds a reference to the returned transform.
		/// </summary>
		/// <param name="index">
		/// Zero based index of the transform in the order in which the transforms will be invoked.
		/// </param>
		/// <returns>
		/// The transform at the given index.
		/// </returns>
		public ITransform GetXform(int index)
		{
			ITransform xform = GetTransform_NoAddRef(index);

			if (xform != null)
				xform.AddRef();
			return xform;
		}
    	/// <summary>
		/// Get the ith transform in the collection, without adding a reference to it.  Intended for diagnostic purposes.
		/// Throws an exception if the index is invalid.
		/// </summary>
		/// <param name="index">
		/// Zero based index of the transform in the order in which the transforms will be invoked.
		/// </param>
		/// <returns>
		/// The transform at the given index.
		/// </returns>
		public ITransform GetTransform_NoAddRef(int index)
		{
			if (index < 0 || mXforms.Count <= index)
			{
				string s = string.Format("Invalid index {0} passed to TransformCollection (label = \"{1}\") with {2} items",
					index, Label, mXforms.Count);
				throw new Exception(s);
			}

			ITransform xform = (ITransform)(mXforms[index]);
			return xform;
		}
		/// <summary>
		/// Get the ith transform in the collection.  Intended for diagnostic purposes.  Adds a reference to the returned transform.
		/// Will throw an exception if index is invalid.
		/// </summary>
		/// <param name="index">
		/// Zero based index of the transform in the order in which the transforms will be invoked.
		/// </param>
		/// <returns>
		/// Return value.
		/// </returns>
		public ITransform this[int index] { get { return GetXform(index); } }
		/// <summary>
		/// Adds a transform at the end of the collection and adds a reference to it.
		/// </summary>
		/// <param name="xform">
		/// Transform object to add.  Must not have been previously added to this collection.
		/// </param>
		public void Add(ITransform xform)
		{
			if (mXforms.Count == 0)
			{
				xform.SetSource(mHead);
				mTail.SetSource(xform);
			}
			else
			{
				xform.SetSource((ITransform)mXforms[mXforms.Count - 1]);
				mTail.SetSource(xform);
			}
			mXforms.Add(xform);
			xform.AddRef();
		}
		/// <summary>
		/// Inserts a transform at an arbitrary position in the collection and adds a reference to it.
		/// If the index is at or past the end of the collection, the transform is added at the end.
		/// </summary>
		/// <param name="nBeforeThisIndex">
		/// Specifies index of an existing transform in the collection to insert this transform before.
		/// </param>
		/// <param name="xform">
		/// Transform object to add.  Must not have been previously added to this collection.
		/// </param>
        public void Insert(int nBeforeThisIndex, ITransform xform)
        {
            if (mXforms.Count == 0 || nBeforeThisIndex >= mXforms.Count)
            {
                Add(xform);
                return;
            }

            if (nBeforeThisIndex <= 0)
            {
                xform.SetSource(mHead);
                ((ITransform)mXforms[0]).SetSource(xform);
            }
            else
            {
                xform.SetSource((ITransform)mXforms[nBeforeThisIndex - 1]);
                ((ITransform)mXforms[nBeforeThisIndex]).SetSource(xform);
            }

            mXforms.Insert(nBeforeThisIndex, xform);
            xform.AddRef();
        }
		/// <summary>
		/// Removes a transform from a specified index and releases it.
		/// </summary>
		/// <param name="nIndex">
		/// Zero based index of the transform in the order in which the transforms will be invoked.
		/// </param>
		/// <remarks>
		/// Throws an exception if the index is invalid.
		/// </remarks>
		public void RemoveAt(int nIndex)
		{
			if (nIndex < 0 || nIndex >= mXforms.Count)
			{
				string s = string.Format("TransformCollection.RemoveAt({0}) called against TransformCollection with {1} elements", nIndex, mXforms.Count);
				throw new Exception(s);
			}

			ITransform pTransform = (ITransform)mXforms[nIndex];
			if (mXforms.Count == 1)
			{
				mTail.SetSource(mHead);
			}
			else if (nIndex == (mXforms.Count-1))
			{
				mTail.SetSource( (ITransform)(mXforms[mXforms.Count-2]));
			}
			else if (nIndex == 0)
			{
				((ITransform)(mXforms[1])).SetSource(mHead);
			}
			else
			{
				((ITransform)(mXforms[nIndex+1])).SetSource((ITransform)(mXforms[nIndex-1]));
			}

			pTransform.SetSource(null);

			mXforms.RemoveAt(nIndex);

			pTransform.Release();
		}
		/// <summary>
		/// Removes a transform.
		/// </summary>
		/// <param name="xform">
		/// Transform to remove.  Must previously have been added to this collection.
		/// </param>
		/// <remarks>
		/// Throws an exception if the transform is not in the collection.
		/// </remarks>
		public void Remove(ITransform xform)
		{
			for (int nIndex = 0; nIndex < mXforms.Count; nIndex++)
			{
				if (object.ReferenceEquals(mXforms[nIndex], xform))
				{
					RemoveAt(nIndex);
					return;
				}
			}
			throw new Exception("TransformCollection.Remove passed an ITransform that is not in the collection");
		}
		/// <summary>
		/// Returns the index of the transform
		/// </summary>
		/// <param name="xform">
		/// Transform to look for within the collection.
		/// </param>
		/// <returns>
		/// Returns the index of the transform within the collection.
		/// Return value is == -1 if the transform was not found
		/// </returns>
		public int IndexOf(ITransform xform)
		{
			int nCount = mXforms.Count;

			for (int nIndex = 0; nIndex < nCount; ++nIndex)
			{
				if (object.ReferenceEquals(mXforms[nIndex], xform))
				{
					return nIndex;
				}
			}
			return -1;
		}
		/// <summary>
		/// Returns the index of the transform
		/// </summary>
		/// <param name="xformLabel">
		/// Label of the transform to search for within the collection.
		/// </param>
		/// <returns>
		/// Returns the index of the transform within the collection.
		/// Return value is == -1 if the transform was not found
		/// </returns>
		public int IndexOf(String xformLabel)
		{
			if (xformLabel == null) return -1;
			
			int nCount = mXforms.Count;

			for (int nIndex = 0; nIndex < nCount; ++nIndex)
			{
				if (xformLabel == LabelOf(nIndex))
				{
					return nIndex;
				}
			}
			return -1;
		}

		/// <summary>
		/// Returns the label of a transform of specified index within the series
		/// </summary>
		/// <param name="index">
		/// Index to look up.
		/// </param>
		/// <returns>
		/// Returns the label of a transform at specified index within the series.
		/// Throws exception if the index is invalid.
		/// </returns>
		public string LabelOf(int index)
		{
			if (index < 0)
				throw new Exception("Negative index value passed to TransformCollection.LabelOf");
			
			if (index >= mXforms.Count)
				throw new Exception("Index "+index.ToString()+
									" passed to TransformCollection.LabelOf is out of range for collection with "
									+mXforms.Count.ToString()
									+" elements");

			ITransform transform = (ITransform)mXforms[index];
			if (transform == null) return "";

			return transform.Label;
		}
		/// <summary>
		/// Return the underlying transform object at the end of the series.
		/// </summary>
		public override object Xform
		{
			get
			{
				return mTail.Xform;
			}
		}
		/// <summary>
		/// Return Label passed to constructor
		/// </summary>
		public override string Label
		{
			get
			{
				return mLabel;
			}
		}
		/// <summary>
		/// Return upstream transform pointer
		/// </summary>
		public override ITransform GetSource()
		{
			return mHead.GetSource();
		}
		/// <summary>
		/// Set upstream transform pointer
		/// </summary>
		public override void SetSource (ITransform upstreamXform)
		{
			mHead.SetSource(upstreamXform);
		}
		/// <summary>
		/// Return upstream transform pointer
		/// </summary>
		public override ITransform Source_NoAddRef
		{
			get
			{
				return mHead.Source_NoAddRef;
			}
		}

		/// <summary>
		/// Empties the collection when it is returned to the pool, if EmptyBeforeCheckIn is set.
		/// </summary>
		protected override void OnReturnToPool()
		{
			if (EmptyBeforeCheckIn)
			{
				// Remove and release every contained transform
				while (mXforms.Count > 0)
				{
					this.RemoveAt(mXforms.Count-1);
				}
			}
		}
		/// <summary>
		///   Dump the transform graph ending at the last transform of the collection to a file.
		/// </summary>
		public override void DumpGraph(string filename, string stuffToAppendToDumpedFile)
		{
			DoDumpGraph(mTail.Xform, filename, stuffToAppendToDumpedFile);
		}
		/// <summary>
		/// Instance ControlName
		/// </summary>
		public override string ControlName
		{
			get
			{
				// The last thing that performs processing
				return mTail.ControlName;
			}
		}
		/// <summary>
		/// Cache behavior - tell which outputs are cached.
		/// </summary>
		/// <param name="outCPIndex">Index of output to cache</param>
		/// <param name="bDoCaching">Whether to cache this output</param>
		public override void SetCaching(int outCPIndex, bool bDoCaching)
		{
			// The caching takes place only immediately following the last transform in the series.
			mTail.SetCaching(outCPIndex, bDoCaching);
		}
		/// <summary>
		/// Whether the collection is emptied when it is returned to the pool
		/// </summary>
		protected virtual bool EmptyBeforeCheckIn
		{
			get { return true; /* default behavior removes and releases the contained transforms on return to pool */ }
		}
		/// <summary>
		///   Checks to see that the transform can be added to the collection by verifying that each of its
		///   input color spaces is recognized as an input color space of the collection, and the output color space matches the
		///   output color space of the collection.
		/// </summary>
		protected virtual void CheckColorSpacesOK(ITransform xform)
		{
			if (xform.OutputColorSpace != OutputColorSpace)
			{
				String s = String.Format("Output color space ({0}) of transform with label \"{1}\" added to transform collection with label \"{2}\" does not match output color space ({3}) of the collection.",
					xform.OutputColorSpace, xform.Label, Label, OutputColorSpace);
				throw new Exception(s);
			}

			if (xform.InputColorSpaces.Length != InputColorSpaces.Length)
			{
				String s = String.Format("Number of input color spaces ({0}) of transform with label \"{1}\" added to transform collection with label \"{2}\" does not match number of input color spaces ({3}) of the collection.",
					xform.InputColorSpaces.Length, xform.Label, Label, InputColorSpaces.Length);
				throw new Exception(s);
			}

			// Check each input colorspace in turn
			for (int nSrcIndex = 0; nSrcIndex < xform.InputColorSpaces.Length; nSrcIndex++)
			{
				int nDestIndex;
				for (nDestIndex = 0; nDestIndex < InputColorSpaces.Length; nDestIndex++)
				{
					if (xform.InputColorSpaces[nSrcIndex] == InputColorSpaces[nDestIndex])
						break;
				}
				if (nDestIndex == InputColorSpaces.Length)
				{
					String s = String.Format("Input color space ({0}) of transform with label \"{1}\" added to transform collection with label \"{2}\" does not match any of the input color spaces of the collection.",
						xform.InputColorSpaces[nSrcIndex], xform.Label, Label);
					throw new Exception(s);
				}
			}
		}

		protected string mLabel;
        protected ArrayList mXforms;
		// begin and end of the series are not reference counted
		protected NonReferenceCountedTransform mHead;
		protected NonReferenceCountedTransform mTail;
    }
}
