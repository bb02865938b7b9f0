using System;
using System.Drawing;
using System.IO;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public class RenderRequest : IRenderable
    {
        public class PriorityVal
        {
            public const int Critical = 0;
            public const int High = 10;
            public const int Normal = 15;
            public const int Low = 20;
            public const int Whenever = 25;
        }

        /// <summary>The priorities under the name the photo book cover composition gives them.</summary>
        public class RenderPriority : PriorityVal { }

        /// <summary>
        /// RenderImageType is used to differentiate between the types of input images that are to be 
        /// supported by the Caching and Rendering framework. This is currently only used in the RenderRequest class 
        /// to specify the type of rendered request along with the Imagetype Renderable provided with the request.
        /// </summary>
        public enum RenderImageType
        {
            ImaView,  // For showig single image windows
            CompositeView, // For generating Composite Images
            CompositeViewBaseline  // For generating Composite Images wiht Baseline
        };

        /// <summary>The sizes the batch scanner screen's viewer renders its current image in, as ImageSize values.</summary>
        public enum SizeEnumeration
        {
            ImageViewerDisplay = ImageSize.ScreenRes,
            ImageViewerPrescan = ImageSize.ScreenRes
        }

        public delegate void RenderDoneHandler(RenderRequest req, RenderDoneEventArgs renderInfo);

        public event RenderDoneHandler OnRenderDone;

        public delegate void RenderProgressHandler(RenderRequest req, RenderProgressEventArgs progressInfo);

        public event RenderProgressHandler OnRenderProgress;

        public enum RenderState
        {
            Unsubmitted,
            Submitted,
            Active,
            RenderSuccessful,
            RenderFailed,
            Cancelled,

            // The callers' other names for the states above
            InitState = Unsubmitted, RenderinProgressState = Active, ErrorState = RenderFailed,
            Done = RenderSuccessful, done = RenderSuccessful, DONE = RenderSuccessful, Complete = RenderSuccessful, kComplete = RenderSuccessful,
            Completed = RenderSuccessful, completed = RenderSuccessful, COMPLETED = RenderSuccessful, Success = RenderSuccessful,
            Finished = RenderSuccessful, FINISHED = RenderSuccessful, RenderedState = RenderSuccessful, RenderOk = RenderSuccessful,
            RENDER_DONE = RenderSuccessful, OK = RenderSuccessful, DONEWITHRESULTS = RenderSuccessful
        }

        public string SubmitterId
        {
            get
            {
                return mSubmitterId;
            }
            set
            {
                if (mState != RenderState.Unsubmitted)
                    throw new InvalidOperationException("Can't set SubmitterId after RenderRequest has been submitted");
                mSubmitterId = value;
            }
        }

        public IRenderable Renderable
        {
            get
            {
                return mRenderable;
            }
            set
            {
                if (mState != RenderState.Unsubmitted)
                    throw new InvalidOperationException("Can't set Renderable after RenderRequest has been submitted");
                mRenderable = value;
            }
        }

        public uint MaxSize
        {
            get
            {
                return mMaxSize;
            }
            set
            {
                if (mState != RenderState.Unsubmitted)
                    throw new InvalidOperationException("Can't set MaxSize after RenderRequest has been submitted");
                mMaxSize = value;
            }
        }

        public ImageSize InputRes
        {
            get
            {
                return mInputRes;
            }
            set
            {
                if (mState != RenderState.Unsubmitted)
                    throw new InvalidOperationException("Can't set InputRes after RenderRequest has been submitted");
                mInputRes = value;
            }
        }

        public Roi ROI
        {
            get
            {
                return mRoi;
            }
            set
            {
                if (mState != RenderState.Unsubmitted)
                    throw new InvalidOperationException("Can't set ROI after RenderRequest has been submitted");
                mRoi = value;
            }
        }

        public uint Priority
        {
            get
            {
                return mPriority;
            }
            set
            {
                if (mState != RenderState.Unsubmitted)
                    throw new InvalidOperationException("Can't set Priority after RenderRequest has been submitted");
                mPriority = value;
            }
        }

        public string EditExclusions
        {
            get
            {
                return mEditExclusions;
            }
            set
            {
                if (mState != RenderState.Unsubmitted)
                    throw new InvalidOperationException("Can't set EditExclusion string after RenderRequest has been submitted");
                mEditExclusions = value;
            }
        }

        public RenderState State
        {
            get
            {
                return mState;
            }
        }
        internal RenderState state
        {
            set
            {
                mState = value;
            }
        }

        public RenderDoneHandler onRenderDone
        {
            get
            {
                return OnRenderDone;
            }
        }

        public RenderProgressHandler onRenderProgress
        {
            get
            {
                return OnRenderProgress;
            }
        }

        /// <summary>
        /// this attribute is used to differentiate between the different rendered requests that can be
        /// submitted to the caching paradigm:  
        /// 1 - a single ima rendering.  
        /// 2 - Composite Image rendering 
        /// 
        /// This cleanly separates the Image and layout rendering needed for the SSP and the FileAsm modules.
        /// </summary>
        public RenderImageType ImageType
        {
            get { return mImageType; }
            set { mImageType = value; }
        }

        public System.Action<object, ImageSize> PreGetChainAction
        {
            get { return mPreGetChainAction; }
            set { mPreGetChainAction = value; }
        }

        public RenderRequest(string submitterId, IRenderable renderable, RenderDoneHandler onRenderDone, uint nMaxSize, ImageSize inputres, Roi roi, uint nPriority, RenderProgressHandler onRenderProgress)
        {
            mSubmitterId = submitterId;
            mRenderable = renderable;
            if (onRenderDone != null)
            {
                OnRenderDone += onRenderDone;
            }
            mMaxSize = nMaxSize;
            InputRes = inputres;
            mRoi = roi;
            mPriority = nPriority;
            if (onRenderProgress != null)
            {
                OnRenderProgress += onRenderProgress;
            }
        }

        public RenderRequest(string submitterId, IRenderable renderable, RenderDoneHandler onRenderDone, uint nMaxSize, ImageSize inputres, Roi roi, uint nPriority)
        {
            mSubmitterId = submitterId;
            mRenderable = renderable;
            if (onRenderDone != null)
            {
                OnRenderDone += onRenderDone;
            }
            mMaxSize = nMaxSize;
            InputRes = inputres;
            mRoi = roi;
            mPriority = nPriority;
        }

        public RenderRequest(string submitterId, IRenderable renderable, RenderDoneHandler onRenderDone, uint nMaxSize, ImageSize inputres, Roi roi)
        {
            mSubmitterId = submitterId;
            mRenderable = renderable;
            if (onRenderDone != null)
            {
                OnRenderDone += onRenderDone;
            }
            mMaxSize = nMaxSize;
            InputRes = inputres;
            mRoi = roi;
        }

        public RenderRequest(string submitterId, IRenderable renderable, RenderDoneHandler onRenderDone, uint nMaxSize, ImageSize inputres)
        {
            mSubmitterId = submitterId;
            mRenderable = renderable;
            if (onRenderDone != null)
            {
                OnRenderDone += onRenderDone;
            }
            mMaxSize = nMaxSize;
            InputRes = inputres;
        }

        public RenderRequest(string submitterId, IRenderable renderable, RenderDoneHandler onRenderDone, uint nMaxSize)
        {
            mSubmitterId = submitterId;
            mRenderable = renderable;
            if (onRenderDone != null)
            {
                OnRenderDone += onRenderDone;
            }
            mMaxSize = nMaxSize;
        }

        public void Print(TextWriter tw)
        {
            tw.Write("Id={0}\tP={1},{2},[{3},{4},{5}]", SubmitterId, Priority, State, MaxSize, InputRes, ROI);
        }

        #region IRenderable Members

        /// <summary>
        /// Note that this exists solely to implement IRenderable, allowing RenderRequests to
        /// be wrapped within other IRenderables.  TransformPool uses it that way.  But also,
        /// overriding it means that derived requests get to support
        /// having virtual overriders.
        /// </summary>
        public virtual ITransform GetChain(string colorSpace, ImageSize res, string editExclusions)
        {
            if (Renderable == null)
                throw new NullReferenceException("RenderRequest.GetChain() called before its Renderable was set.");

            return (Renderable.GetChain(colorSpace, res, editExclusions));
        }

        /// <summary>
        /// Note that this exists solely to implement IRenderable, allowing RenderRequests to
        /// be wrapped within other IRenderables.  TransformPool uses it that way.  But also,
        /// overriding it means that derived requests get to support
        /// having virtual overriders.
        /// </summary>
        public virtual Image GetImage(uint maxSize)
        {
            if (Renderable == null)
                throw new NullReferenceException("RenderRequest.GetImage() called before its Renderable was set.");

            return (Renderable.GetImage(maxSize));
        }

        /// <summary>
        /// Note that this exists solely to implement IRenderable, allowing RenderRequests to
        /// be wrapped within other IRenderables.  TransformPool uses it that way.  But also,
        /// overriding it means that derived requests get to support
        /// having virtual overriders.
        /// </summary>
        public virtual bool SuppliesChain
        {
            get
            {
                if (Renderable == null)
                    throw new NullReferenceException("RenderRequest.SuppliesChain called before its Renderable was set.");

                return (Renderable.SuppliesChain);
            }
        }

        #endregion IRenderable Members

        private string mSubmitterId;
        private IRenderable mRenderable;
        private uint mMaxSize;
        private ImageSize mInputRes;
        private Roi mRoi = new Roi();
        private uint mPriority;
        private string mEditExclusions;
        private RenderState mState = RenderState.Unsubmitted;
        private RenderImageType mImageType = RenderImageType.ImaView;
        private System.Action<object , ImageSize> mPreGetChainAction = null;

    }

    public class VideoSourceRenderRequest : RenderRequest
    {
        public int FrameNumber { get; private set; }

        public VideoSourceRenderRequest(string submitterId, IVideoSource videoSource, RenderDoneHandler onRenderDone,
            uint nMaxSize, ImageSize inputres, int frameNumber) : base (submitterId, videoSource, onRenderDone,
            nMaxSize, inputres)
        {
            FrameNumber = frameNumber;
        }

        public override ITransform GetChain(string colorSpace, ImageSize res, string editExclusions)
        {
            IVideoSource videoSource = (IVideoSource)Renderable;
            return (videoSource.GetChainForFrame(colorSpace, res, editExclusions, FrameNumber));
        }
    }

}
