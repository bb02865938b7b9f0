using System;
using System.Runtime.InteropServices;
using System.Text;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Imaging.EditHelpers 
{
    [Serializable]
    [CLSCompliant(false)]
    public class AutomaticRedeyeHelper : AutomaticRedeyeHelperAREABase 
    {
        public AutomaticRedeyeHelper()
            : this(EditNames.AREAName)
        {
        }

        public AutomaticRedeyeHelper(string editName)
            : base(editName, "AutoRedEye")
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                FreeImx();
            }
        }

        protected override string CollectionName
        {
            get
            {
                return "AREA_Collection";
            }
        }

        public override void BeginEdit(Object transformList)
        {
            base.BeginEdit(transformList);
        }

        protected override void HandleEditingDuringRendering()
        {
            // If we already created the transform collection in SetupTransformCollection,
            // this is a good time to grab an IMX reference for the AREA op,
            // so we can correctly count the number of eyes
            if (RedeyeTransformCollection != null && RedeyeTransformCollection.Count == 2)
            {
                ITransform transform = null;
                try
                {
                    transform = RedeyeTransformCollection[1];
                    lock (mLock)
                    {
                        mImxAREA = transform.Xform;
                        mImxAREAInUse = true;
                    }
                }
                finally
                {
                    if (transform != null)
                    {
                        transform.Release();
                        transform = null;
                    }
                }
            }

        }

        public override void EndEdit(bool bCommit)
        {
            base.EndEdit(bCommit);
        }

        public override string GetSummary(int indentCount)
        {
            string indent = "";

            if (indentCount > 0)
            {
                indent = string.Format("{0," + indentCount.ToString() + "}", "");
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(indent);
            sb.Append("AutomaticRedeyeHelper\n");
            sb.Append(base.GetSummary(indentCount + 4));

            indent += "    ";  // comparable to adding 4 above
            lock (mLock)
            {
                sb.Append("\n");
                sb.Append(indent);
                sb.Append("IMX AREA Transform = ");
                if (mImxAREA == null)
                {
                    sb.Append("null");
                }
                else
                {
                    //NOTE: IMXCore2Lib doesn't have .Label, so I'm using
                    // JalviRia, which I know derives from IMXCore2Lib
                    sb.Append("{");
                    sb.Append(((JalviRia.IImxAdvRedEyeRemovalOperation) mImxAREA).Label); 
                    sb.Append("}");
                }
                sb.Append("\n");
                sb.Append(indent);
                sb.Append("IMX AREA Transform In-Use = ");
                sb.Append(mImxAREAInUse.ToString());
            }

            return sb.ToString();
        }


        static protected object mLock = new Object();

        [NonSerialized]
        private object mImxAREA;
        [NonSerialized]
        private bool mImxAREAInUse;

        #region IClonable

        public override object Clone()
        {
            AutomaticRedeyeHelper newObject = new AutomaticRedeyeHelper();

            CloneBaseMembers(newObject);

            return (Object)newObject;
        }

        protected override void CloneBaseMembers(BaseUserEditHelper clone)
        {
            base.CloneBaseMembers(clone);

            ((AutomaticRedeyeHelper)clone).mImxAREA = null;
            ((AutomaticRedeyeHelper)clone).mImxAREAInUse = false;
        }
        #endregion

        #region IImageEditHelper2

        public override bool LoggableModification
        {
            get
            {
                return (mExplicitlyAccepted && (mCorrectionVal > 0));
            }
        }

        #endregion

        private void OnDiscardImxReference(object sender, Object imx)
        {
            AREATransform transform = (AREATransform) sender;
            transform.OnDiscardImxReference -= new AREATransformEventHandler(OnDiscardImxReference);

            bool bDoRelease = false;

            if (imx == null)
            {
                return;
            }

            lock (mLock)
            {
                if (mImxAREA == null)
                {
                    // Free the reference given, no need to keep it
                    do
                    {
                    } while (Marshal.ReleaseComObject(imx) > 0);
                    return;
                }

                // The imx reference given is transient.  Compare against
                // our non-transient reference.

                // GetIUnknownForObject gets an IntPtr to the unmanaged
                // imx interface stored in the normal reference.
                // GetIUnknownForObject also increments the reference count
                // of the normal reference.
                IntPtr imxNormalIntPtr = IntPtr.Zero;

                // GetIUnknownForObject also gets an IntPtr to the unmanaged
                // imx interface stored in the given reference.
                // GetIUnknownForObject also increments the reference count
                // of the given reference.
                IntPtr imxGivenIntPtr = IntPtr.Zero;

                try
                {
                    imxNormalIntPtr = Marshal.GetIUnknownForObject(mImxAREA);
                    imxGivenIntPtr = Marshal.GetIUnknownForObject(imx);

                    if (imxNormalIntPtr == imxGivenIntPtr)
                    {
                        // We can now use the imx reference in the normal location
                        mImxAREAInUse = false;
                    }
                    else
                    {
                        // Must decrement the reference count of the given
                        // imx ref below, as we won't need to keep it.
                        bDoRelease = true;
                    }
                }
                finally
                {
                    // Get rid of the references given
                    if (imxNormalIntPtr != IntPtr.Zero)
                    {
                        Marshal.Release(imxNormalIntPtr);
                    }
                    if (imxGivenIntPtr != IntPtr.Zero)
                    {
                        Marshal.Release(imxGivenIntPtr);
                    }
                }
            }// lock
            if (bDoRelease)
            {
                do
                {
                }
                while (Marshal.ReleaseComObject(imx) > 0);
            }
        }

        // If bForFulfillment is true, we allow binning res select.  Otherwise, for previews,
        // we require it to only do true scaling, NOT binning.
        #region ImageEditHelper3
        protected override void SetupTransformCollection(TransformCollection collection, bool bForFulfillment)
        {
            ITransform transform = null;

            while (collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1);
            }

            if (!ApplyingRedeyeRemoval || mTransformLabel == null || mTransformLabel.Length == 0)
            {
                //Don't attempt any redeye if we don't have to
                FreeImx();
                return;
            }

            bool bNeedToDoRedeye = true;

            if (bForFulfillment)
            {
                bNeedToDoRedeye = ForceFullResDuringFulfillment;
            }

            if (bNeedToDoRedeye)
            {
                try
                {
                    // Res Select, for size/resolution reduction
                    transform = TransformPool.CheckOut(TransformResSelectLabel);
                    if (transform == null)
                    {
                        throw new Exception("TransformPool.CheckOut(\"" + TransformResSelectLabel + "\") returned null");
                    }
                    collection.Add(transform);
                }
                finally
                {
                    if (transform != null)
                    {
                        transform.Release();
                        transform = null;
                    }
                }

                SetupResSelect(collection, bForFulfillment);
            }

            // We lock the critical section that deals with management of
            // mImxAREA, and don't release it until the redeye transform
            // is successfully added to the end of the transform chain.
            //
            // In HandleEditingDuringRendering above, this transform is added
            // to the chain before the critical section lock is released,
            // so everything is ok.
            //
            // Here, if we don't invalidate mImxAREA
            // because it has the wrong transform label, no other thread
            // could be using that transform at the moment, because it 
            // gets locked here.

            // Must free mImxAREA if transform label doesn't match
            lock (mLock)
            {
                if (mImxAREA != null)
                {
                    //NOTE: IMXCore2Lib doesn't have .Label, so I'm using
                    // JalviRia, which I know derives from IMXCore2Lib
                    string mImxAREATransformLabel = ((JalviRia.IImxAdvRedEyeRemovalOperation) mImxAREA).Label;
                    if (mImxAREATransformLabel != mTransformLabel)
                    {
                        FreeImx();
                    }
                }
            }

            bool bAddedNewAREATransform = false;

            // If mImxAREA is null, or is in use by another thread,
            // we need to create a new transform object but we do
            // not need to add it to mTransformLabel yet, because
            // HandleEditingDuringRendering will do it later, immediately
            // after getting the necessary IXXX interface from the
            // IAREATransform object below.
            object ptrToNewAREATransform = null;

            bool bTheTransformNeedsToBeReleased = false;
            lock (mLock)
            {
                if (mImxAREA == null || mImxAREAInUse)
                {
                    // We create a new Xform object now, 
                    // and reevaluate its number of eyes detected
                    ptrToNewAREATransform = ((ITransformFactoryUnmanaged)AREATransformFactory).CreateNewUnmanagedXform(mTransformLabel);
                    bAddedNewAREATransform = true;

                    if (mImxAREA == null)
                    {
                        // Save this new xform for later detection calls that may be needed
                        mImxAREA = ptrToNewAREATransform;
                        mImxAREAInUse = true;
                        // We remember it instead of releasing it (details below)
                        bTheTransformNeedsToBeReleased = true;
                    }
                }
                else
                {
                    ptrToNewAREATransform = mImxAREA;
                    mImxAREAInUse = true;
                    // We remember it instead of releasing it (details below)
                    bTheTransformNeedsToBeReleased = true;
                }
            }
            // Unlock for now, so HandleEditingDuringRendering can work
            // when it is called (a few lines below)

            try
            {
                transform = TransformPool.CheckOut(mTransformLabel);
                if (transform == null)
                {
                    throw new Exception("TransformPool.CheckOut(\"" + mTransformLabel + "\") returned null");
                }

                // Tell IAREATransform about our newly created (or soon-to-be) Xform
                ((IAREATransform)transform).SetXform(ptrToNewAREATransform);
                ((IAREATransform)transform).OnDiscardImxReference += new AREATransformEventHandler(OnDiscardImxReference);
                bTheTransformNeedsToBeReleased = false;
                collection.Add(transform);

                if (bAddedNewAREATransform)
                {
                    try
                    {
                        JalviRia.IImxAdvRedEyeRemovalOperation2 imxAREA2 = 
                            (JalviRia.IImxAdvRedEyeRemovalOperation2) ptrToNewAREATransform;

                        imxAREA2.DetectDefects();

                        // May want plain function DetectDefects to have RetainVectors==false, so that
                        // one must set `true` when actually wanting to preserve vector data.  This
                        // way, one doesn't accidentally run the risk of loading bolm files due 
                        // to a call to the non-xform.DetectDefects().
                        imxAREA2.RetainVectors = true;
                    }
                    catch (Exception exp)
                    {
                        LoggingHelper log = new LoggingHelper("AutomaticRedeyeHelper");
                        log.LogErr("Error in AREA detecting defects: {0}", exp.ToString());
                        throw exp;
                    }
                }
            }
            catch
            {
                if (bTheTransformNeedsToBeReleased)
                {
                    lock (mLock)
                    {
                        mImxAREAInUse = false;
                        if (bAddedNewAREATransform)
                        {
                            FreeImx();
                        }
                    }
                }
                throw;
            }
            finally
            {
                if (transform != null)
                {
                    transform.Release();
                    transform = null;
                }
            }
        }

        internal IAREATransformFactory AREATransformFactory
        {
            get
            {
                if (mAREATransformFactory == null)
                {
                    mAREATransformFactory = new AREATransformFactory();
                }
                return mAREATransformFactory;
            }
            set
            {
                mAREATransformFactory = value;
            }
        }
        [NonSerialized]
        private IAREATransformFactory mAREATransformFactory;

        private void FreeImx()
        {
            object imx;
            bool bUsing;

            lock (mLock)
            {
                imx = mImxAREA;
                bUsing = mImxAREAInUse;
                mImxAREA = null;
                mImxAREAInUse = false;

                if ((imx != null) && (!bUsing))
                {
                    do
                    {
                    }
                    while (Marshal.ReleaseComObject(imx) > 0);
                }
            }
        }
        #endregion
    }
}
