using System;
using System.Collections;
using System.IO;
using System.Text;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.ObjectServices;
using System.Drawing;
using IMXDIWUSERIMAGEAGGLib;
using IMXCOMIMAGESOURCECTRLLib;
using IMXREORIENTOPERATIONCTRLLib;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    [Serializable]
    public abstract class BaseImageEditor : IBaseImageEditor, IEditImage2, IEditImage, IImageDataSupplier, IRenderable2, IRenderable, IRenderableNeedsABoost, IGetChains, IComparer, ISummarize, ITraitCollection, IEditImageInternal
    {
        #region Abstract Properties/Methods

        protected abstract LoggingHelper Log { get; } // this one have to be an abstract property, not an abstract class variable
        protected abstract bool IsImageEdits { get; }
        protected abstract bool IsProductEdits { get; }

        #endregion Abstract Properties/Methods

        #region Abstract Methods implemented in derived classes

        /// <summary>
        /// Remove the specified edit from the current edit cycle.
        /// </summary>
        /// <param name="editName"></param>
        public abstract void RemoveEdit(string editName);

        /// <summary>
        /// Add the specified edit to the current edit cycle.
        /// NOTE: the edit does not have to be part of the collection already (it may NOT be part of the collection already, or it may have been excised from the current edit cycle using RemoveEdit()).
        /// </summary>
        /// <param name="editName"></param>
        public abstract void AddEdit(string editName);

        #endregion

        #region Abstract properties

        /// <summary>
        /// In the presence of edits, this value might change (even though the image's original ImageSize may well be well defined).
        /// </summary>
        public abstract double Width { get; }

        /// <summary>
        /// In the presence of edits, this value might change (even though the image's original ImageSize may well be well defined).
        /// </summary>
        public abstract double Height { get; }

        public abstract Orientation Orientation { get; }

        public abstract Roi RegionOfInterest { get; set; }

        public abstract DeviceSourceType CaptureDeviceType { get; }

        public abstract string GetMetaData(string keyName);
        public abstract ImageSize[] GetAvailableResolutions();

        public abstract string InputTypeIdentifier { get; }

        public abstract IImageDataSupplier Supplier { get; }

        public abstract Transforms.ITransform FrameworkGetChain(string colorSpace, ImageSize res, string editExclusions,
            bool bFullChain, bool bKeepTransformList, bool bForFulfillment, object clientData);

        #endregion abstract properties

        #region Vars

        public bool IsInROXLoad
        {
            get { return mIsInROXLoad; }
            set { mIsInROXLoad = value; }
        }

        [NonSerialized]
        private bool mIsInROXLoad;

        public const string EDIT_HELPER_LIST_TRAMP_DATUM = "EditHelperList";

        [NonSerialized]
        protected int mMinEditingPrecedence = Int32.MaxValue;

        [NonSerialized]
        protected string mCurrentEdits;

        protected SortedList mHelpers = new SortedList();

        protected bool mDefaultEditsSet;

        protected object TransformChainLock = new Object();

        [NonSerialized]
        protected bool mRenderDuringEdit;

        [NonSerialized]
        protected ImageSize mSourceRes;

        [NonSerialized]
        protected ITransform mTransformChain;

        [NonSerialized]
        protected TransformList mTransformList;

        [NonSerialized]
        protected string mEditExclusions;

        [NonSerialized]
        protected string mCachePointLabel;

        protected static char[] comma = new char[] { ',' };

        protected TraitCollection mTraitColl = null;

        public string CurrentEdit
        {
            get
            {
                return mCurrentEdits;
            }
        }

        /// <summary>
        /// Collection of edit helpers:  particular edits (for example, filters, colorspace adjustment, etc.) are implemented
        /// as subclasses of BaseImageEditor, and these classes instantiate edit helper objects.  The edit helpers are
        /// objects that are stored by the edit-containing object (the subclass instance of BaseImageEditor).  Edit
        /// helper objects implement a particular editing services, such as ColorSpaceAdjust.
        /// </summary>
        protected virtual SortedList Helpers
        {
            get
            {
                return mHelpers;
            }
        }

        /// <summary>
        /// Return an enumerable collection of the current edit helpers.
        /// </summary>
        /// <remarks>
        /// </remarks>
        public virtual IEnumerable CurrentHelperCollection
        {
            get
            {
                return mHelpers.Values;
            }
        }

        /// <summary>
        /// Whether diagnostics are dumped during edit cycles (read once from configuration unless set explicitly).
        /// </summary>
        public virtual bool DiagnosticsOn
        {
            get
            {
                if (mNeedToGetDiagnosticsSetting)
                {
                    mDiagnosticsOn = Cfg.GetBool(@"ImagingDebug\DiagnosticSettings", "DiagnosticsOn");
                    mNeedToGetDiagnosticsSetting = false;
                }
                return mDiagnosticsOn;
            }
            set
            {
                mDiagnosticsOn = value;
            }
        }

        #endregion Vars

        #region BaseImageEditor (subclass of BaseImageEditor) Methods

        /// <summary>
        /// Determine whether or not a desired edit has already been added to the collection of edits maintained
        /// by the container.
        /// </summary>
        /// <param name="editName"></param>
        /// <returns></returns>
        public virtual bool EditIsInChain(string editName)
        {
            bool bEditingInHelperIsTrue = false;

            if (!Helpers.ContainsKey(editName))
            {
                // don't set mInChain as we don't have an edit helper for this edit
                bEditingInHelperIsTrue = false;
            }
            else
            {
                IImageEditHelper helper = (IImageEditHelper)Helpers[editName];
                bEditingInHelperIsTrue = helper.InChain;
            }

            return bEditingInHelperIsTrue;
        }

        /// <summary>
        /// Obtain an edit helper by name.
        /// </summary>
        /// <param name="editName"></param>
        /// <returns></returns>
        public virtual object GetEdit(string editName)
        {
            if (!Helpers.ContainsKey(editName))
            {
                return null;
            }

            return Helpers[editName];
        }

        public virtual string[] GetEditNames()
        {
            if (mHelpers.Count == 0)
            {
                return new string[] { }; // this construct instantiates a 0-element string array
            }

            ArrayList thelist = new ArrayList(mHelpers.Count);
            foreach (DictionaryEntry entry in mHelpers)
            {
                IImageEditHelper helper = entry.Value as IImageEditHelper;
                if (helper != null && helper.InChain)
                {
                    thelist.Add(entry.Key);
                }
            }

            return (string[])thelist.ToArray(typeof(string));
        }

        /// <summary>
        /// Begin an edit cycle.
        /// </summary>
        /// <param name="editName"></param>
        /// <param name="bRenderable"></param>
        /// <returns></returns>
        /// <remarks>
        /// </remarks>
        public virtual IEditFormHelper BeginEdit(string editName, bool bRenderable)
        {
            IEditFormHelper[] arr = BeginEditImpl(editName, bRenderable, null);

            if (DiagnosticsOn)
            {
                DumpDiagnostics("BeginEdit-" + editName, null);
            }
            return arr[0];
        }

        /// <summary>
        /// Begin an edit cycle.
        /// </summary>
        /// <param name="editNames">
        /// <para>Any number of edit names are valid here, but the ROX specification only allows you to pass a max
        /// of two concurrent edit names on a device.  By contract, an edit helper can specify "concurrent edits
        /// in BeginEdit2" by herself, and the desired editNames list can be augmented without the BaseEditImpl(...)
        /// caller being aware of that.</para>
        /// <para>If this BaseImageEditor object is contained within a BaseProductEditCycleHelper (the only element that can contain a BaseImageEditor according to the
        /// object model), then the caller will think that it is beginning an edit cycle for more than one edit, but really only one edit will
        /// be signularly directly effected.  BaseImageEditsAdapter.BeginEdits(...) is designed in this way (a Begin/End/Begin/End sequence where each
        /// Begin specifies one edit:  BaseImageEditsAdapter will Save/Restore the BaseProductEditCycleHelper's operational stack during BeginEdits/EndEdits
        /// so that a Begin/End/Begin/End sequence, where each Begin specifies one edit, has the net effect of BeingEditing/EndEditing the multi-edit
        /// specified in BaseImageEditsAdapter.BeginEdits</para>
        /// </param>
        /// <param name="bRenderable"></param>
        /// <param name="editExclusions"></param>
        /// <returns></returns>
        /// <remarks>
        /// </remarks>
        public virtual IEditFormHelper[] BeginEditImpl(string editNames, bool bRenderable, string editExclusions)
        {
            if ((mCurrentEdits != null) && (mCurrentEdits.Length > 0))
            {
                throw new Exception("BaseImageEditor.BeginEditImpl: cannot nest edit cycles -- you must call EndEdit before calling BeginEdit, BeginEdit2, or BeginEdits");
            }

            this.mCurrentEdits = editNames;
            this.mRenderDuringEdit = bRenderable;
            mEditExclusions = editExclusions;
            mMinEditingPrecedence = Int32.MaxValue;
            SaveEditHelperOriginalState();

            string[] list = editNames.Split(comma);

            ArrayList lst = new ArrayList(list.Length + 10);  // allow room to expand
            for (int i = 0; i < list.Length; i++)
            {
                lst.Add(list[i]);
            }

            ArrayList helpers = new ArrayList(list.Length + 10);  // allow room to expand

            for (int indexInLst = 0; indexInLst < lst.Count; indexInLst++)
            {
                IImageEditHelper helper = GetEditHelperForBeginEdit((string)lst[indexInLst]);
                helpers.Add(helper as IEditFormHelper);

                // Note:  not every BeginEdit will call GetChain
                if (bRenderable)
                {
                    if (indexInLst == 0)
                    {
                        mSourceRes = GetSourceRes((string)lst[indexInLst]);
                    }
                    else
                    {
                        mSourceRes = GetBiggerSourceRes((string)lst[indexInLst], mSourceRes);
                    }
                }

                if (!helper.InChain)
                {
                    // temporarily set mRenderDuringEdit because we don't yet want to call GetChain when AddEdit does its thing:
                    bool bSaveRenderDuringEdit = mRenderDuringEdit;
                    mRenderDuringEdit = false;
                    AddEdit((string)lst[indexInLst]);
                    mRenderDuringEdit = bSaveRenderDuringEdit;
                }

                IImageEditHelper2 helper2 = helper as IImageEditHelper2;
                if (helper2 != null)
                {
                    string conccurentEdits = helper2.ConcurrentEdits;
                    if (conccurentEdits != null && conccurentEdits.Length > 0)
                    {
                        string[] concEdits = conccurentEdits.Split(comma);
                        for (int j = 0; j < concEdits.Length; j++)
                        {
                            if (concEdits[j] != null && concEdits[j].Length > 0 &&
                                !lst.Contains(concEdits[j]))
                            {
                                lst.Add(concEdits[j]);
                            }
                            mCurrentEdits = mCurrentEdits + "," + concEdits[j];
                        }

                    }
                }

                int prec = this.MinPrecedence((string)lst[indexInLst]);
                if (prec < mMinEditingPrecedence)
                {
                    mMinEditingPrecedence = prec;
                }
            }

            if (mRenderDuringEdit)
            {
                mTransformChain = FrameworkGetChain(ColorSpaceNames.Monitor, mSourceRes, mEditExclusions, true, true, false, null);
            }

            for (int indexInLst = 0; indexInLst < lst.Count; indexInLst++)
            {
                IImageEditHelper helper = GetEditHelperForBeginEdit((string)lst[indexInLst]);

                IImageEditHelper2 helper2 = helper as IImageEditHelper2;
                if (helper2 != null)
                {
                    helper2.BeginEdit2(this, mTransformList);
                }
                else
                {
                    helper.BeginEdit(mTransformList);
                }
            }

            for (int indexInLst = 0; indexInLst < lst.Count; indexInLst++)
            {
                IImageEditHelper helper = GetEditHelperForBeginEdit((string)lst[indexInLst]);

                IImageEditHelper2 helper2 = helper as IImageEditHelper2;
                if (helper2 != null)
                {
                    helper2.BeginEditComplete();
                }
            }

            return (IEditFormHelper[])helpers.ToArray(typeof(IEditFormHelper));
        }

        /// <summary>
        /// Begin edit cycle and exclude specified edits.
        /// </summary>
        /// <param name="editName">Primary edit to begin.</param>
        /// <param name="editExclusions">Comma-delimited list of edits to exclude from chain (use null or "" for none)</param>
        /// <returns></returns>
        public virtual IEditFormHelper BeginEdit2(string editName, string editExclusions)
        {
            IEditFormHelper[] arr = BeginEditImpl(editName, true, editExclusions);

            if (DiagnosticsOn)
            {
                DumpDiagnostics("BeginEdit-" + editName, editExclusions);
            }

            return arr[0];
        }

        /// <summary>
        /// Begin edit cycle for multiple concurrent edits, and exclude specified edits.
        /// </summary>
        /// <param name="editNames">Comma-delimited list of edits begin. Multiple concurrent edits will be applied, in order.</param>
        /// <param name="bRenderable"></param>
        /// <param name="editExclusions">Comma-delimited list of edits to exclude from chain (use null or "" for none)</param>
        /// <returns></returns>
        public virtual IEditFormHelper[] BeginEdits(string editNames, bool bRenderable, string editExclusions)
        {
            IEditFormHelper[] arr = BeginEditImpl(editNames, bRenderable, editExclusions);

            if (DiagnosticsOn)
            {
                DumpDiagnostics("BeginEdit-" + editNames, editExclusions);
            }

            return arr;
        }

        /// <summary>
        /// End an edit cycle.
        /// </summary>
        /// <param name="commit"></param>
        public virtual void EndEdit(bool commit)
        {
            // If commit==true, nothing special to do.  The client will obtain a chain and pull from it.
            // If commit==false, the client will obtain a chain and pull from it, but then they would
            //  correspondingly call RestoreEditHelperOriginalState and invalidate the TransformChain.
            //  As such:  nothing special needed here.

            this.mCurrentEdits = null;
            mCachePointLabel = null;
            mSourceRes = ImageSize.Undefined;
            mRenderDuringEdit = false;
            mMinEditingPrecedence = Int32.MaxValue;
        }

        /// <summary>
        /// Remove the specified edit from the current edit cycle.
        /// </summary>
        /// <remarks>
        /// This is simple a convenience overload of the 'one-parameter' version of RemoveEdit(string).
        /// This 'zero-parameter' version allows the client to call this convenience method rather than to make the call with
        /// an argument specifying the edit name (the argument which must be specified with the outher 'one-parameter' version
        /// of RemoveEdit()).  This variant of RemoveEdit() would only throw an exception if the image editor was not in
        /// an edit cycle, or was in an edit cycle for multiple concurrent edits via BeginEdits().
        /// </remarks>
        public void RemoveEdit()
        {
            if ((mCurrentEdits == null) || (mCurrentEdits.Length == 0))
            {
                throw new Exception("BaseImageEditor.RemoveEdit() called when not in a BeginEdit/EndEdit cycle");
            }

            if (mCurrentEdits.IndexOf(',') >= 0)
            {
                throw new Exception("BaseImageEditor.RemoveEdit() called when in a BeginEdit/EndEdit cycle for multiple edits -- you must explicitly specify the edit to remove using RemoveEdit(string editName)");
            }

            RemoveEdit(mCurrentEdits);
        }

        /// <summary>
        /// Add the specified edit to the current edit cycle.
        /// </summary>
        /// <remarks>
        /// This is simple a convenience overload of the 'one-parameter' version of AddEdit(string).
        /// This 'zero-parameter' version allows the client to call this convenience method rather than to make the call with
        /// an argument specifying the edit name (the argument which must be specified with the outher 'one-parameter' version
        /// of AddEdit()).  This variant of AddEdit() would only throw an exception if the image editor was not in
        /// an edit cycle, or was in an edit cycle for multiple concurrent edits via BeginEdits().
        /// </remarks> 
        public void AddEdit()
        {
            if ((mCurrentEdits == null) || (mCurrentEdits.Length == 0))
            {
                throw new Exception("BaseImageEditor.AddEdit() called when not in a BeginEdit/EndEdit cycle");
            }

            if (mCurrentEdits.IndexOf(',') >= 0)
            {
                throw new Exception("BaseImageEditor.AddEdit() called when in a BeginEdit/EndEdit cycle for multiple edits -- you must explicitly specify the edit to add using AddEdit(string editName)");
            }

            AddEdit(mCurrentEdits);
        }

        public virtual void SetCachePoint()
        {
            if (!mRenderDuringEdit)
            {
                return;
            }
            mCachePointLabel = LookupCachePoint();
            if (mCachePointLabel == null)
            {
                return; // the cache point is not specified as part of the current edits
            }

            EnableCachePoint(false);
        }

        public virtual void CreateCache(int nMaxSize, ImageSize res)
        {
            throw new NotImplementedException("CreateCache() has not been implemented yet.");
        }

        public virtual void FlushCache()
        {
            if (mCachePointLabel == null)
            {
                return;
            }

            EnableCachePoint(true);
        }

        /// <summary>
        /// Deletes all edits from the container (without releasing the container).
        /// </summary>
        /// <remarks>
        /// You must ensure that you are not in an "edit cycle" (i.e., between a call to BeginEdit and a call to EndEdit)
        /// and that CreateChain has not been called (or that it has been called but ReleaseTransformList() has already
        /// released the underlying transform chain) when you call this method.
        /// </remarks>
        public void DeleteAllEdits()
        {
            string[] edits = GetEditNames();
            foreach (string editName in edits)
            {
                DeleteEdit(editName);
            }
            mDefaultEditsSet = false;
        }

        /// <summary>
        /// Deletes a particular edit from the container (without releasing the container).
        /// </summary>
        /// <param name="editName"></param>
        /// <remarks>
        /// You must ensure that you are not in an "edit cycle" (i.e., between a call to BeginEdit and a call to EndEdit)
        /// and that CreateChain has not been called (or that it has been called but ReleaseTransformList() has already
        /// released the underlying transform chain) when you call this method.
        /// </remarks>
        public virtual void DeleteEdit(string editName)
        {
            if ((mCurrentEdits != null))
            {
                throw new Exception("IEditImage2.DeleteEdit cannot be called against an image editor that is in an active edit cycle (i.e., between calls to BeginEdit and EndEdit)");
            }
            if (mHelpers.ContainsKey(editName))
            {
                object helper = mHelpers[editName];
                mHelpers.Remove(editName);
                OnRemovedHelperFromChain(helper as IImageEditHelper);
                IDisposable disposableHelper = helper as IDisposable;
                if (disposableHelper != null)
                {
                    disposableHelper.Dispose();
                }
            }
        }

        public virtual void DumpGraph(string filename, ImageSize resolution)
        {
            DumpGraph(null, filename, resolution, null);
        }

        public virtual double ProductInputHeight
        {
            get
            {
                if (Orientation == Orientation.Rotated90CW || Orientation == Orientation.Rotated90CCW)
                {
                    return Width;
                }
                return Height;
            }
        }

        public virtual double ProductInputWidth
        {
            get
            {
                if (Orientation == Orientation.Rotated90CW || Orientation == Orientation.Rotated90CCW)
                {
                    return Height;
                }
                return Width;
            }
        }

        #endregion BaseImageEditor Methods

        #region IRenderable Methods

        public virtual bool SuppliesChain
        {
            get
            {
                return true;
            }
        }

        public virtual Image GetImage(uint maxSize)
        {
            throw new NotImplementedException("BaseImageEditor (base class to ImageEdits and ProductEdits) implements IRenderable.GetChain instead of IRenderable.GetImage");
        }

        public virtual ITransform GetChain(string colorSpace, ImageSize res, string editExclusions)
        {
            return FrameworkGetChain(colorSpace, res, editExclusions, true, false, false, null);
        }

        public virtual ITransform GetChain2(string colorSpace, ImageSize res, string editExclusions, object clientData)
        {
            return FrameworkGetChain(colorSpace, res, editExclusions, true, false, false, clientData);
        }

        #endregion IRenderable Methods

        #region protected Methods

        private static bool mDiagnosticsOn = false;
        private static bool mNeedToGetDiagnosticsSetting = true;

        /// <summary>
        /// Returns the edit helpers that are being edited
        /// </summary>
        protected virtual ArrayList HelpersBeingEdited
        {
            get
            {
                ArrayList arrayList = new ArrayList();
                foreach (DictionaryEntry entry in mHelpers)
                {
                    IImageEditHelper helper = entry.Value as IImageEditHelper;
                    if (helper != null && helper.Editing)
                    {
                        arrayList.Add(helper);
                    }
                }
                return arrayList;
            }
        }

        /// <summary>
        /// Create the specified edit helper.
        /// </summary>
        /// <param name="editName"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        protected object CreateHelper(string editName, IImageDataSupplier source)
        {
            try
            {
                string editRoot = @"Edits\" + editName;
                string editHelper = Cfg.GetString(editRoot, "HelperDataType");
                if (editHelper == null || editHelper.Length == 0)
                {
                    Log.LogErr("BaseImageEditor.CreateHelper could not get \"HelperDataType\" for edit named \"" + editName + "\"");
                    return null;
                }

                if (Cfg.GetBool(editRoot, "IsImageEdit", false))
                {
                    if (!IsImageEdits)
                    {
                        Log.LogErr("BaseImageEditor.CreateHelper(\"" + editName + "\",...) called against product-level edits container, but \"" + editName + "\" is configured as an image-level edit");
                        return null;
                    }
                }
                else
                {
                    if (!IsProductEdits)
                    {
                        Log.LogErr("BaseImageEditor.CreateHelper(\"" + editName + "\",...) called against image-level edits container, but \"" + editName + "\" is configured as a product-level edit");
                        return null;
                    }
                }

                Type type = Type.GetType(editHelper);
                object helperObj = Activator.CreateInstance(type, true);

                if (helperObj != null)
                {
                    IImageEditHelper helper = (IImageEditHelper)helperObj;
                    helper.Init(editName, this);
                }
                return helperObj;
            }
            catch (Exception except)
            {
                Log.LogErr("BaseImageEditor.CreateHelper(\"" + editName + "\",...) caught an exception: {0}", except.ToString());
                return null;
            }
        }

        protected void RegenerateTransformChain(ImageSize sourceRes)
        {
            ArrayList helpersBeingEdited = HelpersBeingEdited;
            if (mTransformChain != null)
            {
                mTransformChain.Release();
                mTransformChain = null;
                foreach (IImageEditHelper helper in helpersBeingEdited)
                {
                    helper.DiscardTransformReferences();
                }
            }
            if (mTransformList != null)
            {
                mTransformList.Dispose();
                mTransformList = null;
            }

            mTransformChain = FrameworkGetChain(ColorSpaceNames.Monitor, sourceRes, mEditExclusions, true, true, false, null);
            foreach (IImageEditHelper helper in helpersBeingEdited)
            {
                helper.GetTransformsForEditing(mTransformList);
            }

            if (mCachePointLabel != null)
            {
                EnableCachePoint(false);
            }
        }

        /// <summary>
        /// Obtain (from edit helper that implements)
        /// </summary>
        /// <param name="editName"></param>
        /// <returns></returns>
        protected ImageSize GetSourceRes(string editName)
        {
            ImageSize imageSize = ImageSize.Undefined;
            string res = Cfg.GetString("Edits\\" + editName, "SourceRes", imageSize.ToString());
            try
            {
                imageSize = (ImageSize)Enum.Parse(typeof(ImageSize), res, true);
            }
            catch (Exception e)
            {
                e.ToString(); // do nothing, we want Undefined
            }

            return imageSize;
        }

        /// <summary>
        /// Obtain the bigger of the source res for the specified edit helper and currSourceRes
        /// </summary>
        /// <param name="editName"></param>
        /// <returns></returns>
        protected ImageSize GetBiggerSourceRes(string editName, ImageSize currSourceRes)
        {
            if (currSourceRes == ImageSize.FullRes)
            {
                return currSourceRes;
            }

            ImageSize sourceRes = GetSourceRes(editName);

            if (sourceRes == ImageSize.FullRes)
            {
                return sourceRes;
            }

            if (currSourceRes == ImageSize.Undefined ||
                sourceRes == ImageSize.Undefined)
            {
                return ImageSize.Undefined;
            }

            if (currSourceRes == ImageSize.Preview ||
                sourceRes == ImageSize.Preview)
            {
                return ImageSize.Preview;
            }

            return currSourceRes;
        }

        /// <summary>
        /// Gets an edit helper for a call to BeginEdit(, MultiEditHelper.)
        /// </summary>
        /// <param name="editName"></param>
        /// <returns></returns>
        /// <remarks>
        /// </remarks>
        protected virtual IImageEditHelper GetEditHelperForBeginEdit(string editName)
        {
            IImageEditHelper helper = null;
            if (!Helpers.ContainsKey(editName))
            {
                object obj = CreateHelper(editName, this);
                if (obj == null)
                {
                    throw new Exception("Unable to find a helper for the edit: " + editName);
                }

                if (obj is IImageEditHelper)
                {
                    helper = (IImageEditHelper)obj;
                }
                else
                {
                    throw new Exception("Invalid helper class: Does not support IImageEditHelper interface.");
                }

                Helpers.Add(editName, obj);
                if (helper.InChain)
                {
                    OnAddedHelperToChain(helper);
                }

                helper.OriginalState = EditHelperOriginalState.NonExistent;
            }
            else
            {
                helper = (IImageEditHelper)Helpers[editName];
            }
            return helper;
        }

        protected void SaveEditHelperOriginalState()
        {
            SortedList helpers = Helpers;
            foreach (IImageEditHelper editHelper in helpers.Values)
            {
                if (editHelper.InChain)
                {
                    editHelper.OriginalState = EditHelperOriginalState.InChain;
                }
                else
                {
                    editHelper.OriginalState = EditHelperOriginalState.NotInChain;
                }
            }
        }

        protected virtual void RestoreEditHelperOriginalState()
        {
            SortedList helpers = Helpers;
            ArrayList removalList = null;
            foreach (IImageEditHelper editHelper in helpers.Values)
            {
                if (editHelper.OriginalState == EditHelperOriginalState.InChain)
                {
                    if (!editHelper.InChain)
                    {
                        editHelper.InChain = true;
                        OnAddedHelperToChain(editHelper);
                    }
                }
                else if (editHelper.OriginalState == EditHelperOriginalState.NotInChain)
                {
                    if (editHelper.InChain)
                    {
                        editHelper.InChain = false;
                        OnRemovedHelperFromChain(editHelper);
                    }
                }
                else
                {
                    // this helper was created since the last BeginEdit:
                    // remove the helper from helpers, but in a safe manner (remove now would upset containing foreach)
                    if (removalList == null)
                    {
                        removalList = new ArrayList();
                    }
                    removalList.Add(editHelper);
                }
            }
            if (removalList != null)
            {
                foreach (IImageEditHelper editHelper in removalList)
                {
                    bool bInChain = editHelper.InChain;
                    helpers.Remove(editHelper.Name);
                    if (bInChain)
                    {
                        OnRemovedHelperFromChain(editHelper);
                    }
                }
                removalList.Clear(); // force early garbage collection
            }
        }

        protected virtual void OnAddedHelperToChain(IImageEditHelper helper)
        {
            // do nothing
        }

        protected virtual void OnRemovedHelperFromChain(IImageEditHelper helper)
        {
            // do nothing
        }

        protected void ExecuteReplaceEditRules(string editName)
        {
            // during ROX loads we don't want to execute any "replacement rule", because the implications of turning off
            //  one edit to make room for another is communicated in the ROX, so we don't have to supply the replacement
            //  rule again.
            if ((this != null) && ((IEditImageInternal)this).IsInROXLoad)
            {
                return;
            }

            string whatToReplace = Cfg.GetString(@"Edits\" + editName, "Replaces", null);

            if (whatToReplace != null)
            {
                string[] replacedEdits = whatToReplace.Split(comma);
                foreach (string repEdit in replacedEdits)
                {
                    string thisEdit = repEdit.Trim();
                    if (EditIsInChain(thisEdit))
                    {
                        IImageEditHelper helper = (IImageEditHelper)Helpers[thisEdit];
                        helper.InChain = false;
                        OnRemovedHelperFromChain(helper);
                    }
                }
            }
        }

        protected void ExecuteRevertEditRules(string editName)
        {
            // during ROX loads we don't want to execute any "revert rule", because the implications of turning on
            //  one edit to make row for a replacement are communicated in the ROX, so we don't have to supply the revert 
            //  rule again.
            if ((this != null) && ((IEditImageInternal)this).IsInROXLoad)
            {
                return;
            }

            string whatToRevert = Cfg.GetString(@"Edits\" + editName, "RevertsTo", null);

            if (whatToRevert != null)
            {
                string[] revertsToEdit = whatToRevert.Split(comma);
                foreach (string revertsTo in revertsToEdit)
                {
                    string toEdit = revertsTo.Trim();
                    IImageEditHelper helper = (IImageEditHelper)Helpers[toEdit];
                    if (helper != null)
                    {
                        helper.InChain = true;
                        OnAddedHelperToChain(helper);
                    }
                }
            }
        }

        /// <summary>
        /// Determines if an edit has been inserted as the cache point.
        /// </summary>
        /// <returns></returns>
        protected string LookupCachePoint()
        {
            if (mCurrentEdits == null || mCurrentEdits.Length == 0)
            {
                return null;
            }

            string[] edits = mCurrentEdits.Split(comma);
            if (edits.Length == 0)
            {
                return null;
            }

            string strCachePoint = null;

            if (edits.Length == 1)
            {
                strCachePoint = Cfg.GetString(@"Edits\" + edits[0].Trim(), "CachePoint", "");
                if (strCachePoint != null && strCachePoint.Length == 0)
                {
                    strCachePoint = null;
                }
                return strCachePoint;
            }
            else // more than one edit specified by caller.
            {
                string chosenCachePoint = null;
                int chosenPrecedence = Int32.MaxValue;
                for (int i = 0; i < edits.Length; i++)
                {
                    String name = @"Edits\" + edits[i].Trim();
                    strCachePoint = Cfg.GetString(name, "CachePoint", "");
                    if (strCachePoint != null && strCachePoint.Length != 0)
                    {
                        String test = @"Transforms\" + strCachePoint;
                        int tempPrecedence = Cfg.GetInt(test, "Precedence", Int32.MaxValue);
                        if (tempPrecedence < chosenPrecedence)
                        {
                            chosenCachePoint = strCachePoint;
                            chosenPrecedence = tempPrecedence;
                        }
                    }
                }
                return chosenCachePoint;
            }
        }

        protected void EnableCachePoint(bool bFlush)
        {
            if (mCachePointLabel == null)
            {
                return;
            }

            if (mTransformChain == null)
            {
                mTransformChain = FrameworkGetChain(ColorSpaceNames.Monitor, this.mSourceRes, mEditExclusions, true, true, false, null);
            }

            ITransform xform1 = mTransformChain;
            xform1.AddRef();
            ITransform xform2 = null;
            try
            {
                while (xform1 != null && xform1.Label != mCachePointLabel)
                {
                    xform2 = xform1;
                    xform1 = xform1.GetSource();
                    xform2.Release();
                    xform2 = null;
                }

                if (xform1 != null)
                {
                    xform2 = xform1.GetSource();
                }

                if (xform2 != null)
                {
                    try
                    {
                        if (bFlush)
                        {
                            xform2.SetCaching(0, false);
                        }
                        xform2.SetCaching(0, true);
                    }
                    catch (Exception ex)
                    {
                        Log.LogWarn("Exception caught when setting caching on transform: {0}", ex.ToString());
                    }
                    xform2.Release();
                    xform2 = null;
                }
            }
            finally
            {
                if (xform1 != null)
                {
                    xform1.Release();
                }
                if (xform2 != null)
                {
                    xform2.Release();
                }
            }
        }

        protected void CloneBaseMembers(BaseImageEditor newGuy)
        {
            foreach (DictionaryEntry d in mHelpers)
            {
                if (d.Value == null)
                {
                    throw new Exception("Unexpected null entry in BaseImageEditor's helper collection");
                }
                ICloneable cloneIt = d.Value as ICloneable;
                if (cloneIt == null)
                {
                    throw new Exception("Element in BaseImageEditor's helpers collection does not implement ICloneable");
                }
                object clonedHelper = cloneIt.Clone();
                IImageEditHelper5 helperNeedingPbase = clonedHelper as IImageEditHelper5;
                if (helperNeedingPbase != null)
                {
                    helperNeedingPbase.ImageDataSupplier = newGuy;
                }
                newGuy.mHelpers.Add(d.Key, clonedHelper);
            }
        }

        protected bool InList(string csv, string item)
        {
            if (csv == null || csv.Length == 0)
            {
                return false;
            }

            if (item == null || item.Length == 0)
            {
                return false;
            }

            for (int i = csv.IndexOf(item); i >= 0; i = csv.IndexOf(item, i + item.Length))
            {
                if (i == 0 || csv[i - 1] == ',')
                {
                    if (csv.Length == (i + item.Length) || csv[i + item.Length] == ',')
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        protected virtual bool HasUserAppliedEdits
        {
            get
            {
                foreach (DictionaryEntry dictEntry in mHelpers)
                {
                    IImageEditHelper helper = dictEntry.Value as IImageEditHelper;
                    if (helper != null && helper.InChain && helper.UserApplied)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Retrieves whether or not this edit is low resolution or not
        /// </summary>
        protected virtual bool DoNotAllowThumbnailRes
        {
            get
            {
                foreach (DictionaryEntry dictEntry in mHelpers)
                {
                    IImageEditHelper helper = dictEntry.Value as IImageEditHelper;
                    if (helper != null && helper.InChain)
                    {
                        IDoNotAllowThumbnailRes doNotAllowThumbnailRes = helper as IDoNotAllowThumbnailRes;
                        if (doNotAllowThumbnailRes != null &&
                            doNotAllowThumbnailRes.DoNotAllowThumbnailRes)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Lazy initialize helper that gets the performance-related precedence values for helpers that provide precedence info
        /// at configuration time.
        /// </summary>
        /// <param name="editHelperName"></param>
        /// <returns></returns>
        protected int MinPrecedence(String editHelperName)
        {
            if (mMinTransformPrecedence == null)
            {
                lock (mLock)
                {
                    if (mMinTransformPrecedence == null)
                    {
                        GetConfiguredPrecedenceValues();
                    }
                }
            }

            object obj = mMinTransformPrecedence[editHelperName];
            if (obj != null)
            {
                return (int)obj;
            }

            obj = mHelpers[editHelperName];

            if (obj == null)
            {
                return int.MaxValue;
            }

            IImageEditHelper4 helper = obj as IImageEditHelper4;
            if (helper == null)
            {
                return int.MaxValue;
            }

            return helper.MinTransformPrecedence;
        }

        /// <summary>
        /// Lazy initialize helper that gets the performance-related precedence values for helpers that provide precedence info
        /// at configuration time.
        /// </summary>
        /// <param name="editHelperName"></param>
        /// <returns></returns>
        protected int MaxPrecedence(String editHelperName)
        {
            if (mMaxTransformPrecedence == null)
            {
                lock (mLock)
                {
                    if (mMaxTransformPrecedence == null)
                    {
                        GetConfiguredPrecedenceValues();
                    }
                }
            }

            object obj = mMaxTransformPrecedence[editHelperName];
            if (obj != null)
            {
                return (int)obj;
            }

            obj = mHelpers[editHelperName];

            if (obj == null)
            {
                return int.MaxValue;
            }

            IImageEditHelper4 helper = obj as IImageEditHelper4;
            if (helper == null)
            {
                return int.MaxValue;
            }

            return helper.MaxTransformPrecedence;
        }

        private static Hashtable mMinTransformPrecedence = null;
        private static Hashtable mMaxTransformPrecedence = null;
        private static object mLock = new object();

        private void GetConfiguredPrecedenceValues()
        {
            mMinTransformPrecedence = new Hashtable();
            mMaxTransformPrecedence = new Hashtable();
            string[] items = Cfg.GetSubKeyNames("Edits");
            for (int i = 0; i < items.Length; i++)
            {
                string editRoot = @"Edits\" + items[i];

                if (!Cfg.GetBool(editRoot, "ProvidesTransformPrecedenceAtRuntime", false))
                {
                    string prec = Cfg.GetString(editRoot, "PrecedenceDriver", null);
                    int fixedPrec = int.MaxValue;
                    if (prec != null && prec.Length > 0)
                    {
                        fixedPrec = Cfg.GetInt(@"Transforms\" + prec, "Precedence", int.MaxValue);
                    }
                    mMinTransformPrecedence[items[i]] = fixedPrec;
                    mMaxTransformPrecedence[items[i]] = fixedPrec;
                }
            }
        }

        /// <summary>
        /// Returns a value indicating whether the edit helper should process the specified chain source.
        /// Most edit helpers will ignore the source type and contribute edits to all rendering (or they will
        /// have been removed from the chain and so will not be processing any rendering), but some will only
        /// contribute edits for a specific rendering (e.g., colorspace edits should only contribute to the
        /// primary rendering (2) because the background is separately adjusted for color contrast on most
        /// products where such a feature is applicable).
        /// </summary>
        /// <param name="sourceType">Source type for the chain being constructed (for calls to IGetChain2.GetChain2)</param>
        /// <param name="editHelper"></param>
        /// <returns></returns>
        protected static bool ShouldProcessEdit(object sourceType, IImageEditHelper editHelper)
        {
            // safety code:  should never be null because responsibility is delegated through containment
            // to external editing harness:  left in for safety in case of some kind of error
            if (editHelper == null)
            {
                return false;
            }

            if (!editHelper.InChain)
            {
                return false;
            }

            if (sourceType == null)
            {
                return true;
            }

            if ((ChainSourceType)sourceType != ChainSourceType.Product)
            {
                return true;
            }

            IImageEditHelper6 helper = editHelper as IImageEditHelper6;

            if (helper == null)
            {
                return false;
            }

            return helper.IsMaskEdit;
        }

        /// <summary>
        /// Read a double value from an action you execute with a "middle of the chain" IImageTransform (or a source)
        /// that's jit-editable.  The action can be executed against the transform, if the transform is in the "midlle of the
        /// edited chain", or it can be executed against the source, if the source is the last transform in the chain (as is the
        /// case if the chain is 100% idle).  An example of this scenario is comparsion of two editable chains, not knowing
        /// whether the chain is 100% idle, or not.
        /// </summary>
        /// <param name="editExclusions"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        protected double ReadDoubleValueFromChain(string editExclusions, Func<IMXDIWUSERIMAGEAGGLib.IImxTransform, double> action)
        {
            return ReadDoubleValueFromChain(editExclusions, action, null);
        }

        protected double ReadDoubleValueFromChain(string editExclusions, Func<IMXDIWUSERIMAGEAGGLib.IImxTransform, double> transformAction, Func<IMXCOMIMAGESOURCECTRLLib.IImxSource, double> sourceAction)
        {
            ITransform chain = null;
            Double returnValue = 0;
            try
            {
                chain = GetChain(ColorSpaceNames.Srgb8, ImageSize.Preview, editExclusions);

                if (chain.Xform is IMXDIWUSERIMAGEAGGLib.IImxTransform)
                {
                    returnValue = transformAction((IMXDIWUSERIMAGEAGGLib.IImxTransform)chain.Xform);
                }
                else
                {
                    returnValue = sourceAction((IMXCOMIMAGESOURCECTRLLib.IImxSource)chain.Xform);
                }
            }
            finally
            {
                if (chain != null)
                {
                    chain.Release();
                    chain = null;
                }
            }

            return returnValue;
        }


        public static void AddEditHelperListToTrampData(
            SortedList helpers,
            ITransform xform,
            out IMXREORIENTOPERATIONCTRLLib.IImxTrampData trampDataHolder)
        {
            trampDataHolder = null;

            try
            {
                if (helpers == null)
                {
                    return;
                }

                if (xform == null)
                {
                    return;
                }

                trampDataHolder = xform.Xform as IMXREORIENTOPERATIONCTRLLib.IImxTrampData;

                if (trampDataHolder == null)
                {
                    return;
                }

                if (helpers.Count == 0)
                {
                    trampDataHolder.SetTrampData(EDIT_HELPER_LIST_TRAMP_DATUM, "");
                    return;
                }

                StringBuilder stringBuilder = new StringBuilder();

                foreach (DictionaryEntry dictEntry in helpers)
                {
                    IImageEditHelper helper = dictEntry.Value as IImageEditHelper;
                    if (helper != null && helper.InChain)
                    {
                        if (stringBuilder.Length > 0)
                        {
                            stringBuilder.Append(",");
                        }
                        stringBuilder.Append(helper.Name);
                    }
                }

                trampDataHolder.SetTrampData(EDIT_HELPER_LIST_TRAMP_DATUM, stringBuilder.ToString());
            }
            catch
            {
                // swallow all exceptions here:  we don't want to propagate an exception in diagnostic code
            }
        }

        public static void RemoveEditHelperListFromTrampData(IMXREORIENTOPERATIONCTRLLib.IImxTrampData trampDataHolder)
        {
            try
            {
                trampDataHolder.ClearTrampDataKey(EDIT_HELPER_LIST_TRAMP_DATUM);
            }
            catch
            {
                // swallow all exceptions here:  we don't want to propagate an exception in diagnostic code
            }
        }

        /// <summary>
        /// Dump diagnostics
        /// </summary>
        /// <param name="baseFilename">Filename to use.  We'll append a timestamp when dumping diagnostics.</param>
        /// <param name="stuffToAppendToDumpedGraph"></param>
        public void DumpDiagnostics(string baseFilename, string stuffToAppendToDumpedGraph)
        {
            DumpDiagnostics(null, baseFilename, stuffToAppendToDumpedGraph);
        }

        internal void DumpDiagnostics(ITransform chain, string baseFilename, string stuffToAppendToDumpedGraph)
        {
            string directory = Cfg.GetString(@"ImagingDebug\DiagnosticSettings", "DumpDirectory");
            directory = PathAccessor.Qualify(directory);
            string timestamp = GetTimestamp();
            string fullFilenameBase = directory + @"\" + baseFilename + "_" + timestamp;
            bool bDumpChain = Cfg.GetBool(@"ImagingDebug\DiagnosticSettings", "DumpChain");
            bool bDumpImage = Cfg.GetBool(@"ImagingDebug\DiagnosticSettings", "DumpImage");

            ITransform chainToUse = null;
            try
            {
                if (bDumpChain || bDumpImage)
                {
                    // first dump chain if required:
                    if (chain != null)
                    {
                        chainToUse = chain;
                        chainToUse.AddRef();
                    }
                    else if (mTransformChain != null)
                    {
                        chainToUse = mTransformChain;
                        chainToUse.AddRef();
                    }
                    else
                    {
                        // pull the results through the chain:
                        chainToUse = GetChain(ColorSpaceNames.Monitor, this.mSourceRes, null);
                    }
                }

                if (bDumpChain)
                {
                    if (chainToUse != null)
                    {
                        DumpGraph(chainToUse, fullFilenameBase + ".txt", ImageSize.FullRes, stuffToAppendToDumpedGraph);
                    }
                }

                if (bDumpImage)
                {
                    if (chainToUse != null)
                    {
                        string fullFilename = fullFilenameBase +
                            Cfg.GetString(@"ImagingDebug\DiagnosticSettings", "ImageFileExtension");

                        DumpImage(chainToUse, fullFilename);
                    }
                }
            }
            finally
            {
                if (chainToUse != null)
                {
                    chainToUse.Release();
                }
                chainToUse = null;
            }

            if (Cfg.GetBool(@"ImagingDebug\DiagnosticSettings", "DumpEditRecords"))
            {
                ImageEdits imageEdits = this as ImageEdits;
                if (imageEdits != null)
                {
                    DumpEditHelpers(fullFilenameBase + "_ImageEditRecords.txt");
                }
                ProductEdits productEdits = this as ProductEdits;
                if (productEdits != null)
                {
                    DumpEditHelpers(fullFilenameBase + "_ProductEditRecords.txt");
                    ImageEdits source2ImageEdits = productEdits.Source2 as ImageEdits;
                    if (source2ImageEdits != null)
                    {
                        source2ImageEdits.DumpEditHelpers(fullFilenameBase + "_ImageEditRecords.txt");
                    }
                }
            }
        }

        public virtual void DumpGraph(string filename, ImageSize resolution, string stuffToAppendToDumpedGraph)
        {
            DumpGraph(null, filename, resolution, stuffToAppendToDumpedGraph);
        }

        internal virtual void DumpGraph(ITransform chain, string filename, ImageSize resolution, string stuffToAppendToDumpedGraph)
        {
            ITransform chainToUse = null;
            try
            {
                if (chain != null)
                {
                    chainToUse = chain;
                    chainToUse.AddRef();
                }
                else if (this.mTransformChain != null)
                {
                    chainToUse = this.mTransformChain;
                    chainToUse.AddRef();
                }
                else
                {
                    // pull the results through the chain:
                    chainToUse = GetChain(ColorSpaceNames.Monitor, resolution, null);
                }

                if (chainToUse != null)
                {
                    chainToUse.DumpGraph(filename, stuffToAppendToDumpedGraph);
                }
            }
            finally
            {
                if (chainToUse != null)
                {
                    chainToUse.Release();
                }
            }
        }

        internal void DumpEditHelpers(string filename)
        {
            StreamWriter sw = new StreamWriter(filename, false);

            SortedList helpers = Helpers;
            foreach (IImageEditHelper helper in helpers.Values)
            {
                sw.WriteLine(helper.Name);
                sw.WriteLine("\tIn chain:" + helper.InChain);

                sw.Write(sw.NewLine);
                sw.Flush();  // Keep the flush in there:  even if it kills some performance, we may need to keep
                             // the file updating even upon an app kill.

            }
            sw.Close();
        }

        public void DumpImage(string filename)
        {
            DumpImage(null, filename);
        }

        internal void DumpImage(ITransform chain, string filename)
        {
            ITransform chainToUse = null;
            try
            {
                if (chain != null)
                {
                    chainToUse = chain;
                    chainToUse.AddRef();
                }
                else if (this.mTransformChain != null)
                {
                    chainToUse = this.mTransformChain;
                    chainToUse.AddRef();
                }
                else
                {
                    chainToUse = GetChain(ColorSpaceNames.Monitor, this.mSourceRes, null);
                }

                IMXCOMFILESINKCTRLLib.ImxComFileSink fileSink = new IMXCOMFILESINKCTRLLib.ImxComFileSinkClass();
                ((IMXCOMFILESINKCTRLLib.IImxComFileSink5)fileSink).ImageSource = chainToUse.ControlName;
                ((IMXCOMFILESINKCTRLLib.IImxComFileSink5)fileSink).Filename = filename;
                ((IMXCOMFILESINKCTRLLib.IImxComFileSinkDisp)fileSink).Render();
            }
            finally
            {
                if (chainToUse != null)
                {
                    chainToUse.Release();
                    chainToUse = null;
                }
            }
        }

        internal static string GetTimestamp()
        {
            DateTime now = DateTime.Now;
            string timestamp = now.TimeOfDay.ToString();
            timestamp = timestamp.Replace(":", ".");

            return timestamp;
        }

        #endregion protected Methods

        #region ISummarize Methods
        public virtual string GetSummary(int indentCount)
        {
            string preIndent = "";
            if (indentCount > 0)
            {
                preIndent = string.Format("{0," + indentCount.ToString() + "}", "");
            }

            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            strBuilder.Append(preIndent);
            strBuilder.Append("BaseImageEditor\n");

            strBuilder.Append(preIndent);
            strBuilder.Append("CurrentEdits = ");
            if (mCurrentEdits != null)
            {
                strBuilder.Append("\"");
                strBuilder.Append(mCurrentEdits);
                strBuilder.Append("\"");
            }
            else
            {
                strBuilder.Append("null");
            }
            strBuilder.Append("\n");

            strBuilder.Append(preIndent);
            strBuilder.Append("RenderDuringEdit = ");
            strBuilder.Append(mRenderDuringEdit.ToString());
            strBuilder.Append("\n");

            strBuilder.Append(preIndent);
            strBuilder.Append("SourceRes = ");
            strBuilder.Append(mSourceRes.ToString());
            strBuilder.Append("\n");

            strBuilder.Append(preIndent);
            strBuilder.Append("TransformChain = ");
            if (mTransformChain != null)
            {
                strBuilder.Append("{...}");
            }
            else
            {
                strBuilder.Append("null");
            }
            strBuilder.Append("\n");

            strBuilder.Append(preIndent);
            strBuilder.Append("TransformList = ");
            if (mTransformList != null)
            {
                strBuilder.Append("{...}");
            }
            else
            {
                strBuilder.Append("null");
            }
            strBuilder.Append("\n");

            strBuilder.Append(preIndent);
            strBuilder.Append("TransformChainLock = ");
            if (TransformChainLock != null)
            {
                strBuilder.Append("{...}");
            }
            else
            {
                strBuilder.Append("null");
            }
            strBuilder.Append("\n");

            strBuilder.Append(preIndent);
            strBuilder.Append("EditExclusions = ");
            if (mEditExclusions != null)
            {
                strBuilder.Append("\"");
                strBuilder.Append(mEditExclusions);
                strBuilder.Append("\"");
            }
            else
            {
                strBuilder.Append("null");
            }
            strBuilder.Append("\n");

            strBuilder.Append(preIndent);
            strBuilder.Append("CachePointLabel = ");
            if (mCachePointLabel != null)
            {
                strBuilder.Append("\"");
                strBuilder.Append(mCachePointLabel);
                strBuilder.Append("\"");
            }
            else
            {
                strBuilder.Append("null");
            }
            strBuilder.Append("\n");

            strBuilder.Append(preIndent);
            strBuilder.Append("Edit Helpers = ");

            if (mHelpers != null)
            {
                strBuilder.Append("\n");
                strBuilder.Append(preIndent);
                strBuilder.Append("{");
                strBuilder.Append("\n");
                foreach (DictionaryEntry d in mHelpers)
                {
                    strBuilder.Append(preIndent);
                    strBuilder.Append("    HelperName = ");
                    strBuilder.Append(d.Key.ToString());
                    strBuilder.Append("\n");
                    IImageEditHelper helper = d.Value as IImageEditHelper;
                    if (helper != null)
                    {
                        strBuilder.Append(helper.GetSummary(indentCount + 4));
                    }
                    else if (d.Value == null)
                    {
                        strBuilder.Append(preIndent);
                        strBuilder.Append("    ");
                        strBuilder.Append("null");
                    }
                    else
                    {
                        strBuilder.Append(preIndent);
                        strBuilder.Append("    ");
                        strBuilder.Append("helper does not implement IImageEditHelper");
                    }
                    strBuilder.Append("\n");
                    strBuilder.Append("\n");
                }
                strBuilder.Append(preIndent);
                strBuilder.Append("}");
            }
            else
            {
                strBuilder.Append("null");
            }

            return strBuilder.ToString();
        }
        #endregion ISummarize methods


        #region Conversion methods

        protected void ConvertEditHelpers(IBusinessObj order, IBusinessObj parentBO)
        {
            foreach (DictionaryEntry d in mHelpers)
            {
                IImageEditHelper helper = d.Value as IImageEditHelper;
                IConvertObject convertHelper = helper as IConvertObject;
                if (convertHelper != null)
                {
                    try
                    {
                        ConversionErrorType err = ConversionErrorType.NoError;
                        convertHelper.AddObjectToOrder(order, parentBO, null, out err);
                        if (err != ConversionErrorType.NoError && err != ConversionErrorType.CancelConversion)
                        {
                            Log.LogWarn("Edit helper's AddObjectToOrder (for edit \"{0}\") failed with error type: {1}",
                                helper.Name, err.ToString());
                        }
                    }
                    catch (Exception ecpt)
                    {
                        Log.LogWarn("Exception caught while calling AddObjectToOrder against edit helper for edit \"{0}\" : {1}",
                            helper.Name, ecpt.ToString());
                    }
                }
            }
        }

        protected void DumpHelperCachedBOReferences(bool bForwardCallToUpstreamObjects)
        {
            foreach (DictionaryEntry d in mHelpers)
            {
                IConvertObject convertHelper = d.Value as IConvertObject;
                if (convertHelper != null)
                {
                    convertHelper.DumpCachedBOReferences(bForwardCallToUpstreamObjects);
                }
            }
        }
        #endregion // Conversion methods

        #region ConvertToROXObject Methods

        public object ConvertEditHelpersToROXObject(ROX.Order order, ROX.SessionData sessionData, ICheckConversionCancellation check,
            out ConversionErrorType err)
        {
            err = ConversionErrorType.NoError;
            ROX.EditCycle[] resultCycles = null;

            if (Helpers != null && Helpers.Count > 0)
            {
                resultCycles = new ROX.EditCycle[Helpers.Count];
                int cycle = 0;

                foreach (DictionaryEntry d in Helpers)
                {
                    if (d.Value != null)
                    {
                        IConvertToROXObject convertHelper = d.Value as IConvertToROXObject;
                        if (convertHelper == null)
                        {
                            Log.LogErr("During BaseImageEditor.ConvertToROXObject, the edit helper \"{0}\" does not implement IConvertToROXObject", d.Key.ToString());
                            err = ConversionErrorType.DataObjTreeStructureError;
                            return null;
                        }

                        resultCycles[cycle++] = (ROX.EditCycle)convertHelper.ConvertToROXObject(order, null, sessionData, check, out err);

                        if (err == ConversionErrorType.CancelConversion)
                        {
                            return null;
                        }
                        else if (err != ConversionErrorType.NoError)
                        {
                            Log.LogErr("During BaseImageEditor.ConvertToROXObject, the edit helper \"{0}\" failed to convert to a ROX object", d.Key.ToString());
                            return null;
                        }

                        if (resultCycles[cycle - 1] == null)
                        {
                            err = ConversionErrorType.DataObjTreeStructureError;
                            Log.LogErr("During BaseImageEditor.ConvertToROXObject, the edit helper \"{0}\" returned null from ConvertToROXObject", d.Key.ToString());
                            return null;
                        }
                    }
                }

                if (cycle == 0)
                {
                    resultCycles = null;
                }
                else if (cycle < resultCycles.Length)
                {
                    Array.Resize<ROX.EditCycle>(ref resultCycles, cycle);
                }
            }

            ROX.EditSet resultSet = null;
            if (resultCycles != null)
            {
                resultSet = new ROX.EditSet();
                resultSet.EditCycle = resultCycles;
            }

            return resultSet;
        }

        #endregion ConvertToROXObject Methods

        #region IComparer Interface

        public int Compare(object x, object y)
        {
            int xPrecedence = 0;
            int yPrecedence = 0;
            IImageEditHelper xObj = x as IImageEditHelper;
            IImageEditHelper yObj = y as IImageEditHelper;

            if (xObj != null) xPrecedence = ((IImageEditHelper)x).Precedence;
            if (yObj != null) yPrecedence = ((IImageEditHelper)y).Precedence;

            if (xPrecedence < yPrecedence)
                return -1;
            if (xPrecedence > yPrecedence)
                return 1;

            return 0;
        }

        #endregion IComparer Interface

        #region IEditImage2 Implementation

        public static void LoadROXEditSet(IEditImage editor, ROX.EditSet editSet, ROX.SessionData sessionData)
        {
            if (editor == null)
            {
                throw new Exception("null image editor passed to BaseImageEditor.LoadROXEditSet");
            }

            if (editSet == null)
            {
                return; // nothing to do...
            }

            ROX.EditSet resolvedEditSet = editSet.Resolve(sessionData);

            if (resolvedEditSet == null)
            {
                return; // nothing to do...
            }

            if (resolvedEditSet.EditCycle == null)
            {
                return;
            }

            bool bInCombinedCycle = false;
            string editName = null;
            IEditFormHelper helper = null;
            IEditFormHelper[] helperArr = null;
            try
            {
                if (editor is IEditImageInternal)
                {
                    ((IEditImageInternal)editor).IsInROXLoad = true;
                }

                for (int i = 0; i < resolvedEditSet.EditCycle.Length; i++)
                {
                    ROX.EditCycle cycle = resolvedEditSet.EditCycle[i];

                    if (!bInCombinedCycle)
                    {
                        // then initiate BeginEdit(PImXTransform, Renderable)
                        if (cycle.Name == null)
                        {
                            throw new Exception("EditCycle with no edit names in BaseImageEditor.LoadROXEditSet");
                        }

                        editName = null;
                        if (cycle.Name.Length == 1)
                        {
                            editName = cycle.Name[0];

                            if (editName == null)
                            {
                                throw new Exception("EditCycle with null edit name in BaseImageEditor.LoadROXEditSet");
                            }

                            if (editName.Length == 0)
                            {
                                throw new Exception("EditCycle with empty string for edit name in BaseImageEditor.LoadROXEditSet");
                            }
                        }
                        else
                        {
                            StringBuilder editNameBldr = new StringBuilder();
                            foreach (string editNameAgain in cycle.Name)
                            {
                                if (editNameAgain == null)
                                {
                                    throw new Exception("EditCycle with null edit name in BaseImageEditor.LoadROXEditSet");
                                }

                                if (editNameAgain.Length == 0)
                                {
                                    throw new Exception("EditCycle with empty string for edit name in BaseImageEditor.LoadROXEditSet");
                                }

                                if (editNameBldr.Length > 0)
                                {
                                    editNameBldr.Append(',');
                                }
                                editNameBldr.Append(editNameAgain);
                            }
                            editName = editNameBldr.ToString();
                        }
                    }

                    if (editor is IEditImageInternal)
                    {
                        ((IEditImageInternal)editor).IsInROXLoad = true;
                    }

                    if (cycle.Name.Length == 1)  // this is a single-edit edit cycle
                    {
                        if (!bInCombinedCycle)
                        {
                            if (!cycle.Renderable)
                            {
                                helper = editor.BeginEdit(editName, cycle.Renderable);
                            }
                            else
                            {
                                if (cycle.EditExclusions != null)
                                {
                                    helper = editor.BeginEdit2(editName, cycle.EditExclusions);
                                }
                                else
                                {
                                    helper = editor.BeginEdit(editName, cycle.Renderable);
                                }
                            }
                        }

                        ISetParameterDuringROXLoad settable = helper as ISetParameterDuringROXLoad;

                        if (cycle.Op != null)
                        {
                            foreach (ROX.EditOp op in cycle.Op)
                            {
                                if (op != null)
                                {
                                    switch (op.Type)
                                    {
                                        case ROX.EditOpType.Param:
                                            if (settable == null)
                                            {
                                                if (helper == null)
                                                {
                                                    throw new Exception("While in BaseImageEditor.LoadROXEditSet, the edit helper for edit \"" + editName + "\" does not implement IEditFormHelper (was not returned by BeginEdit)");
                                                }
                                                else
                                                {
                                                    throw new Exception("While in BaseImageEditor.LoadROXEditSet, the edit helper for edit \"" + editName + "\" does not implement IParamSetter");
                                                }
                                            }
                                            settable.SetParameterDuringROXLoad(op.Name, op.Value);
                                            break;
                                        case ROX.EditOpType.Add:
                                            editor.AddEdit(editName);
                                            break;
                                        case ROX.EditOpType.Remove:
                                            editor.RemoveEdit(editName);
                                            break;
                                    }
                                }
                            }
                        }

                        bInCombinedCycle = ContinueROXEditCycle(resolvedEditSet, i);

                        if (!bInCombinedCycle)
                        {
                            editor.EndEdit(cycle.Commit);

                            if (cycle.UserAppliedSpecified)
                            {
                                IImageEditHelper imageHelper = helper as IImageEditHelper;
                                if (imageHelper == null)
                                {
                                    imageHelper = editor.GetEdit(cycle.Name[0]) as IImageEditHelper;
                                }
                                if (imageHelper == null)
                                {
                                    throw new Exception("While in BaseImageEditor.LoadROXEditSet, the edit helper for edit \"" + editName + "\" does not implement IImageEditHelper");
                                }
                                imageHelper.UserApplied = cycle.UserApplied;
                            }
                        }
                        continue;   // done with single edit cycle processing
                    }

                    // otherwise, this is a multiple-edit edit cycle:
                    if (!bInCombinedCycle)
                    {
                        helperArr = editor.BeginEdits(editName, cycle.Renderable, cycle.EditExclusions);
                    }

                    if (cycle.Op != null)
                    {
                        foreach (ROX.EditOp op in cycle.Op)
                        {
                            if (op != null)
                            {
                                if (op.EditName == null)
                                {
                                    throw new Exception("While in BaseImageEditor.LoadROXEditSet, an edit cycle involving multiple helpers contains an EditOp with a null EditName");
                                }

                                switch (op.Type)
                                {
                                    case ROX.EditOpType.Param:
                                        if (helperArr == null)
                                        {
                                            throw new Exception("While in BaseImageEditor.LoadROXEditSet, BeginEdits for edits \"" + editName + "\" returned null");
                                        }

                                        bool bLocated = false;
                                        int iLocated;
                                        // the parameter applies to the helper whose name matches the EditOp's EditName:
                                        // the ROX edit names of the cycle apply to all of the returned helpers
                                        for (iLocated = 0; iLocated < helperArr.Length && !bLocated; iLocated++)
                                        {
                                            if (helperArr[iLocated] == null)
                                            {
                                                continue;
                                            }

                                            if (op.EditName != ((IImageEditHelper)helperArr[iLocated]).Name)
                                            {
                                                continue;
                                            }

                                            ISetParameterDuringROXLoad settable = helperArr[iLocated] as ISetParameterDuringROXLoad;

                                            if (settable == null)
                                            {
                                                throw new Exception("While in BaseImageEditor.LoadROXEditSet, the edit helper for edit \"" + op.EditName + "\" does not implement either IParamSetter");
                                            }

                                            settable.SetParameterDuringROXLoad(op.Name, op.Value);
                                            bLocated = true;
                                        }

                                        if (!bLocated)
                                        {
                                            throw new Exception("While in BaseImageEditor.LoadROXEditSet, no edit helper was returned for edit \"" + op.EditName + "\" when BeginEdits was called with the edit list \"" + editName + "\"");
                                        }

                                        break;
                                    case ROX.EditOpType.Add:
                                        editor.AddEdit(op.EditName);
                                        break;
                                    case ROX.EditOpType.Remove:
                                        editor.RemoveEdit(op.EditName);
                                        break;
                                }
                            }
                        }
                    }

                    bInCombinedCycle = ContinueROXEditCycle(resolvedEditSet, i);

                    if (!bInCombinedCycle)
                    {
                        editor.EndEdit(cycle.Commit);

                        if (cycle.UserAppliedSpecified)
                        {
                            foreach (string editNameAgain in cycle.Name)
                            {
                                IImageEditHelper editHelper = editor.GetEdit(editNameAgain) as IImageEditHelper;
                                if (editHelper == null)
                                {
                                    throw new Exception("While in BaseImageEditor.LoadROXEditSet, the edit helper for edit \"" + editNameAgain + "\" does not implement IImageEditHelper");
                                }
                                editHelper.UserApplied = cycle.UserApplied;
                            }
                        }
                    }
                }
            }
            finally
            {
                if (editor is IEditImageInternal)
                {
                    ((IEditImageInternal)editor).IsInROXLoad = false;
                }
            }
        }

        private static bool ContinueROXEditCycle(ROX.EditSet set, int currCycleIndex)
        {
            if (!set.Combine)
            {
                return false;
            }

            if (currCycleIndex >= set.EditCycle.Length - 1)
            {
                return false;
            }

            ROX.EditCycle currCycle = set.EditCycle[currCycleIndex];
            ROX.EditCycle nextCycle = set.EditCycle[currCycleIndex + 1];

            if (currCycle.Commit != nextCycle.Commit)
            {
                return false;
            }

            if (currCycle.Renderable != nextCycle.Renderable)
            {
                return false;
            }

            bool bCurr = currCycle.UserAppliedSpecified ? currCycle.UserApplied : true;
            bool bNext = nextCycle.UserAppliedSpecified ? nextCycle.UserApplied : true;

            if (bCurr != bNext)
            {
                return false;
            }

            if (nextCycle.Name == null)
            {
                return false;
            }

            if (currCycle.Name.Length != nextCycle.Name.Length)
            {
                return false;
            }

            for (int i = 0; i < currCycle.Name.Length; i++)
            {
                if (nextCycle.Name[i] == null || currCycle.Name[i] != nextCycle.Name[i])
                {
                    return false;
                }
            }

            return true;
        }

        #endregion IEditImage2 Implementation

        #region ITraitCollection Implementation

        public virtual void AddTrait(ITrait trait, bool bReplace)
        {
            if (mTraitColl == null)
            {
                mTraitColl = new TraitCollection();
            }
            mTraitColl.AddTrait(trait, bReplace);
        }

        public virtual void ClearTraits()
        {
            if (mTraitColl != null)
            {
                mTraitColl.ClearTraits();
            }
        }

        public virtual ITrait GetTrait(string name)
        {
            ITrait trait = null;
            if (mTraitColl != null)
            {
                trait = mTraitColl.GetTrait(name);
            }
            return trait;
        }

        public virtual void RemoveTrait(string name)
        {
            if (mTraitColl != null)
            {
                mTraitColl.RemoveTrait(name);
            }
        }

        public virtual int TraitCount
        {
            get
            {
                if (mTraitColl == null)
                {
                    return 0;
                }
                return mTraitColl.TraitCount;
            }
        }

        #endregion

        #region ISerialization Helpers
        protected void LoadFromArchiveItemBaseMembers(BaseImageEditor temporaryDepersistedGuy)
        {
            mHelpers = temporaryDepersistedGuy.Helpers;
            mDefaultEditsSet = temporaryDepersistedGuy.mDefaultEditsSet;
            mTraitColl = temporaryDepersistedGuy.mTraitColl;
        }
        #endregion

        #region other interfaces

        public void ApplyDefaultCrop(double holeW, double holeH, bool canRotateCropBox)
        {
            // get width and height, in orientation that we will apply the crop before edits
            double inputWidth = this.ProductInputWidth;
            double inputHeight = this.ProductInputHeight;

            // Crop doesn't care about rotation.
            // It is easier to calculate it for the non-rotated case, then adjust for rotated.

            double cropW;
            double cropH;
            double tlX;
            double tlY;

            DefaultRoiCalculator.CalculateDefaultRoi(inputWidth,
                                                     inputHeight,
                                                     holeW / holeH,
                                                     out cropW,
                                                     out cropH,
                                                     out tlX,
                                                     out tlY,
                                                     canRotateCropBox,
                                                     Cfg.GetDouble("DefaultCrop", "VerticalCropPosition", 0.2),
                                                     Cfg.GetDouble("DefaultCrop", "HorizontalCropPosition", 0.5));

            // apply the crop
            this.RegionOfInterest = Roi.CreateNormalizedRoi(cropW, cropH, tlX, tlY, inputWidth, inputHeight);
        }

        #endregion other interfaces

        #region IRenderableNeedsABoost

        public bool Fetch(ImageSize res)
        {
            return ((Supplier == null) ||
                !(Supplier is IRenderableNeedsABoost) || ((IRenderableNeedsABoost)Supplier).Fetch(res));
        }

        public bool NeedsABoost
        {
            get
            {
                return ((Supplier != null) &&
                    (Supplier is IRenderableNeedsABoost) && (((IRenderableNeedsABoost)Supplier).NeedsABoost));
            }
        }
        #endregion
    }
}
