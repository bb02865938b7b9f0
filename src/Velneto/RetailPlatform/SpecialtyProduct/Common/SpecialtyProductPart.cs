/*
 * Keeps one part of a specialty product (a page or face made of holes that hold inputs) in step
 * with an IProductInfo20 that does the rendering, editing and order conversion. Changes to holes,
 * inputs, text, layout or styling set SetupProductInfoAndCreateCTSFileRequired. The next call that
 * needs the ProductInfo (a preview, chain, edit, order or customer project) then runs
 * SetupProductInfoAndCreateCTSFileIfRequired. That call reloads the hole inputs into the
 * ProductInfo, has the derived class write a CTS file, and points the ProductInfo at that file as
 * its spec file. Derived classes supply hole creation, input placement and CTS writing through the
 * abstract Specialized members, and can override the virtual hooks. Persistence events are
 * forwarded to the ProductInfo, the owning product and the holes, and cleanup deletes the part's
 * own CTS file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Common.CTS;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ObjectServices;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Styles;
using Image = System.Drawing.Image;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    /// <summary>
    /// Base class of the parts (pages, card faces) of a specialty product. A part owns its holes (the regions
    /// that take the inputs), and a ProductInfo that fulfils it: before the part is rendered or converted, the
    /// inputs of the holes are put into the ProductInfo and the part's CTS file (written by the derived class)
    /// becomes the ProductInfo's spec file. Rendering and edits are those of the ProductInfo.
    /// </summary>
    [Serializable]
    public abstract class SpecialtyProductPart : ISpecialtyProductPartInternal
    {
        /// <summary>
        /// Not serialized, so it is null after deserialization; the Log property creates it again
        /// on first use.
        /// </summary>
        [NonSerialized]
        private LoggingHelper mLog;
        /// <summary>
        /// Static, so one reader/writer is shared by every part; the CtsFileReadWrite property
        /// creates or replaces it.
        /// </summary>
        [NonSerialized]
        private static ICTSFileReadWrite mCtsFileReadWrite;

        /// <summary>
        /// The ProductInfo and the owning product are held through ObjRef, so OnSaving, OnSaved and
        /// OnLoaded can forward persistence events to them.
        /// </summary>
        private ObjRef<IProductInfo20> mProductInfo;
        private ObjRef<ISpecialtyProduct> mMySpecialtyProduct;
        /// <summary>
        /// Order matters: set-up copies inputs into the ProductInfo in this order, and
        /// SpecializedSetZOrder rearranges it.
        /// </summary>
        private List<IProductInputHole> mHoles;
        private bool mDirty;
        private double mWidth;
        private double mHeight;
        private string mFolder;
        /// <summary>
        /// The part's own CTS file name, made once by CTSFileName and deleted by CleanupTempFiles.
        /// </summary>
        private string mCTSFileName;
        /// <summary>
        /// Set once by AddObjectToCustomerProject. DoNotDeleteList returns it, so cleanup keeps
        /// this file.
        /// </summary>
        private string mCustomerAssetFileName;
        /// <summary>
        /// Starts true, so the first preview, edit or conversion on a new part always runs a full
        /// set-up.
        /// </summary>
        private bool mSetupProductInfoAndCreateCTSFileRequired = true;
        private IUserSuppliedTextHelper mUserSuppliedTextHelper;
        /// <summary>
        /// Merged into ProductInfo.MetadataOnImageItems at every set-up; entries replace those with
        /// the same key.
        /// </summary>
        private List<KeyValuePair<string, object>> mMetadataOnImageItems;
        /// <summary>
        /// Result of the last AddObjectToOrder; DumpCachedBOReferences puts it back to
        /// UnknownError.
        /// </summary>
        private ConversionErrorType mLastErr = ConversionErrorType.UnknownError;
        /// <summary>
        /// The EnableDropShadows and EnableBorders setters also push these values to every existing
        /// hole.
        /// </summary>
        protected bool mbEnableDropShadows = true;
        protected bool mbEnableBorders = true;
        protected ILayoutStyle mLayoutStyle;

        /// <summary>
        /// Passes a null identifier, so Initialize later takes the ProductInfo's ProductTag.
        /// </summary>
        protected SpecialtyProductPart(IUserSuppliedTextHelper userSuppliedTextHelper)
            : this(null, userSuppliedTextHelper)
        {
        }

        /// <summary>
        /// Assigns the helper field directly, so unlike the UserSuppliedTextHelper setter it does
        /// not call Initialize on the helper. Defaults are full background opacity, rendering with
        /// inputs, and set-up for the order.
        /// </summary>
        protected SpecialtyProductPart(string productIdentifier, IUserSuppliedTextHelper userSuppliedTextHelper)
        {
            ProductIdentifier = productIdentifier;
            mUserSuppliedTextHelper = userSuppliedTextHelper;
            BackgroundOpacityValue = 1.0;
            RenderWithInputs = true;
            TypeForSetupCTSFile = TypeOfCTSFileSetup.ForOrder;
        }

        /// <summary>
        /// Gives the part its ProductInfo, index and folder (for the CTS files) and, if asked, creates its holes.
        /// </summary>
        protected void Initialize(IProductInfo20 productInfo, int index, string folder, bool createHoles)
        {
            mProductInfo = productInfo == null ? null : new ObjRef<IProductInfo20>(productInfo);
            if (productInfo != null)
            {
                // An identifier given to the constructor wins over the ProductInfo's tag.
                if (string.IsNullOrEmpty(ProductIdentifier))
                {
                    ProductIdentifier = productInfo.ProductTag;
                }
                // Without a Definition the size keeps its earlier value (0 on a new part).
                // RenderProductInfo then falls back to the longest requested side.
                if (productInfo.Definition != null)
                {
                    mWidth = productInfo.Definition.PageWidth;
                    mHeight = productInfo.Definition.PageHeight;
                }
            }
            Index = index;
            // A null or empty folder keeps the current one, whose default lies under the temp
            // path.
            if (!string.IsNullOrEmpty(folder))
            {
                Folder = folder;
            }
            if (createHoles)
            {
                CreateHoles();
            }
            // Forces a set-up on next use even when no holes were created here.
            SetupProductInfoAndCreateCTSFileRequired = true;
            Dirty = true;
        }

        #region Template members of the derived parts
        /// <summary>
        /// Used as the log prefix, the config key, the storage name and the prefix of the CTS file
        /// names.
        /// </summary>
        protected abstract string ClassName { get; }

        /// <summary>
        /// Folder the part writes its CTS files to.
        /// </summary>
        protected virtual string Folder
        {
            get
            {
                // Falls back to a SpecialtyProducts folder under the system temp path. The folder
                // itself is created only when a set-up or WriteCTSFile needs it.
                if (string.IsNullOrEmpty(mFolder))
                {
                    mFolder = Path.Combine(Path.GetTempPath(), "SpecialtyProducts");
                }
                return mFolder;
            }
            set { mFolder = value; }
        }

        public virtual string SpecialtyProductCfgKey
        {
            get { return ClassName; }
        }

        /// <summary>
        /// Must fill Holes; called by CreateHoles and by the default SpecializedRecalculateLayout.
        /// </summary>
        protected abstract void SpecializedCreateHoles();
        /// <summary>
        /// Gets inputs already filtered by AddInputs: nulls are removed, and when indices are given
        /// there is one accepted index per input at the same position. A null index array leaves
        /// the choice of holes to the derived class.
        /// </summary>
        protected abstract bool SpecializedAddInputs(int[] regionIndices, params IProductCompoundInput[] inputs);
        /// <summary>
        /// Only called for an input that RemoveInput found in one of the holes.
        /// </summary>
        protected abstract void SpecializedRemoveInput(IProductCompoundInput input);
        /// <summary>
        /// Must write the file named by CTSFileName. It runs after the inputs are copied and
        /// SpecializedSetupProductInfo has run, and before the ProductInfo is pointed at the file.
        /// </summary>
        protected abstract void SpecializedCreateCTSFile();

        /// <summary>
        /// Hook that runs after the hole inputs are in the ProductInfo and before the CTS file is
        /// written.
        /// </summary>
        protected virtual void SpecializedSetupProductInfo()
        {
        }

        /// <summary>
        /// Gets the holes whose text boxes are to be reset; ResetTextBoxes passes a list with a
        /// single hole.
        /// </summary>
        protected virtual void SpecializedResetTextBoxes(List<IProductInputHole> holes)
        {
        }

        protected virtual void SpecializedSetDefaultTextBoxPropertiesOnTextBox(ITextBox tBox)
        {
        }

        /// <summary>
        /// GetDefaultTextBox applies SpecializedSetDefaultTextBoxPropertiesOnTextBox to the box
        /// returned here.
        /// </summary>
        protected virtual ITextBox SpecializedCreateDefaultTextBox()
        {
            return new TextBoxRP();
        }

        /// <summary>
        /// Null means the part has no default image for an auto-selected background.
        /// </summary>
        protected virtual IProductInputImage SpecializedImageToUseForProductDefaultAutoSelectedBackgroundUserImage()
        {
            return null;
        }

        /// <summary>
        /// Makes a segment for the part through the context and appends it to the parent segment
        /// when one is given. Each hole input that implements IConvertToCustomerProject then adds
        /// itself under the part's segment; other inputs are left out.
        /// </summary>
        protected virtual StoryDocComLib.ISdkObject SpecializedAddObjectToCustomerProject(StoryDocComLib.IStorySegment segment, ICustomerProjectContext context)
        {
            StoryDocComLib.ISdkObject partSegment = context.MakeSegment(this, false);
            if (segment != null)
            {
                segment.AppendChild((StoryDocComLib.IStorySegment)partSegment);
            }
            foreach (IProductInputHole hole in Holes)
            {
                IConvertToCustomerProject input = hole.Input as IConvertToCustomerProject;
                if (input != null)
                {
                    input.AddObjectToCustomerProject((StoryDocComLib.IStorySegment)partSegment, context);
                }
            }
            return partSegment;
        }

        /// <summary>
        /// Edits that apply to the whole part (after the product's own) are set on the ProductInfo here.
        /// </summary>
        protected virtual void SetUpProductInfoPostProductEdits(bool forPreview)
        {
        }

        /// <summary>
        /// Hook run after the ForOrder set-up and just before ProductInfo.AddObjectToOrder.
        /// </summary>
        protected virtual void SpecializedPreProductInfoAddObjectToOrder()
        {
        }

        /// <summary>
        /// Runs only when ProductInfo.AddObjectToOrder reported NoError.
        /// </summary>
        protected virtual void SpecializedPostProductInfoAddObjectToOrder()
        {
        }

        /// <summary>
        /// The default rebuilds the holes and ignores bStickToCurrentLayout.
        /// </summary>
        protected virtual void SpecializedRecalculateLayout(bool bStickToCurrentLayout)
        {
            CreateHoles();
        }

        /// <summary>
        /// By default no input can be rotated. CanRotateInput also requires that the input sits on
        /// this part.
        /// </summary>
        protected virtual bool SpecializedCanRotateInput(IProductCompoundInput input)
        {
            return false;
        }

        /// <summary>
        /// Reached only through RotateInput after CanRotateInput succeeded, so HoleIndex finds a
        /// valid hole. The angle is stored on the hole and marked as set by the client.
        /// </summary>
        protected virtual bool SpecializedRotateInput(IProductCompoundInput input, double angle)
        {
            IProductInputHole hole = Holes[HoleIndex(input)];
            hole.RotationAngle = angle;
            hole.ClientSetTheRotationAngle = true;
            return true;
        }

        /// <summary>
        /// Puts the holes in the given order (the first is drawn first); false if the indices don't name each hole once.
        /// </summary>
        protected virtual bool SpecializedSetZOrder(int[] indices)
        {
            // Example with three holes: {2,0,1} gives [hole 2, hole 0, hole 1]. {0,0,1} fails on
            // the duplicate, {0,1,3} on the range and {0,1} on the length.
            if (indices == null || indices.Length != Holes.Count || indices.Distinct().Count() != indices.Length
                || indices.Any(i => i < 0 || i >= Holes.Count))
            {
                return false;
            }
            List<IProductInputHole> ordered = indices.Select(i => Holes[i]).ToList();
            // Goes through the setter, so the part becomes Dirty; SetZOrder then also forces a
            // set-up.
            Holes = ordered;
            return true;
        }

        protected virtual bool SpecializedSetLayoutStyle(ILayoutStyle layoutStyle)
        {
            // Returns false for an equal style, so the LayoutStyle setter does not force a set-up.
            if (object.Equals(mLayoutStyle, layoutStyle))
            {
                return false;
            }
            mLayoutStyle = layoutStyle;
            return true;
        }

        /// <summary>
        /// Deletes the CTS file the part wrote (files on the DoNotDeleteList stay).
        /// </summary>
        protected virtual void CleanupTempFiles()
        {
            // Only the part's own file is considered, and names on DoNotDeleteList are skipped.
            // Only IOException is caught, logged and then ignored.
            if (!string.IsNullOrEmpty(mCTSFileName) && !DoNotDeleteList.Contains(mCTSFileName) && File.Exists(mCTSFileName))
            {
                try
                {
                    File.Delete(mCTSFileName);
                }
                catch (IOException e)
                {
                    Log.LogErr(ClassName + ".CleanupTempFiles: could not delete {0}: {1}", mCTSFileName, e.Message);
                }
            }
        }
        #endregion

        #region Helpers for the derived parts
        protected LoggingHelper Log
        {
            get
            {
                if (mLog == null)
                {
                    mLog = new LoggingHelper(ClassName);
                }
                return mLog;
            }
        }

        /// <summary>
        /// Reads and writes the CTS files of all parts.
        /// </summary>
        public static ICTSFileReadWrite CtsFileReadWrite
        {
            // Created on first use as a CTSFileProxy unless one was set; assigning it replaces the
            // reader/writer for all parts at once.
            get
            {
                if (mCtsFileReadWrite == null)
                {
                    mCtsFileReadWrite = new CTSFileProxy();
                }
                return mCtsFileReadWrite;
            }
            set { mCtsFileReadWrite = value; }
        }

        protected CTSFile ReadCTSFile(string fileName)
        {
            return CtsFileReadWrite.ReadFile(fileName);
        }

        protected void WriteCTSFile(CTSFile ctsFile, string fileName)
        {
            // Creates the file's folder first. A bare file name has no folder part and is passed
            // on as given.
            string folder = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            CtsFileReadWrite.WriteFile(ctsFile, fileName);
        }

        /// <summary>
        /// The CTS file the part is written to: the customer asset file while the part is set up for the customer
        /// project, else a file of its own in Folder.
        /// </summary>
        protected string CTSFileName
        {
            get
            {
                // Because the result depends on TypeForSetupCTSFile, set-up records the type
                // before the derived class writes the file.
                if (TypeForSetupCTSFile == TypeOfCTSFileSetup.ForCustomerAssetCreation)
                {
                    return CustomerAssetFileName;
                }
                if (string.IsNullOrEmpty(mCTSFileName))
                {
                    // Made once from ClassName and a new GUID in 32-digit form, e.g. ClassName_<32
                    // hex digits>.cts in Folder. Later set-ups reuse it, so each rewrite
                    // overwrites the same file.
                    mCTSFileName = Path.Combine(Folder, ClassName + "_" + Guid.NewGuid().ToString("N") + ".cts");
                }
                return mCTSFileName;
            }
        }

        /// <summary>
        /// The CTS file kept with the customer project; null until the part was added to one.
        /// </summary>
        protected string CustomerAssetFileName
        {
            get { return mCustomerAssetFileName; }
        }

        /// <summary>
        /// Recorded by each set-up. Together with RenderWithInputs and the required flag, it
        /// decides whether the next set-up can be skipped.
        /// </summary>
        protected TypeOfCTSFileSetup TypeForSetupCTSFile { get; private set; }

        /// <summary>
        /// The next set-up of the part's ProductInfo and CTS file is the one for fulfillment (the order), whatever
        /// was set up for the preview before.
        /// </summary>
        public void ForceTypeForSetupCTSFileToFulfillment()
        {
            // Because the required flag is set as well, the next set-up runs even if it asks for
            // the order again. It also makes CTSFileName name the part's own file rather than the
            // customer asset.
            TypeForSetupCTSFile = TypeOfCTSFileSetup.ForOrder;
            SetupProductInfoAndCreateCTSFileRequired = true;
        }

        /// <summary>
        /// False while a CTS file is written for a preview without the inputs.
        /// </summary>
        protected bool RenderWithInputs { get; private set; }

        public IUserSuppliedTextHelper UserSuppliedTextHelper
        {
            get { return mUserSuppliedTextHelper; }
            set
            {
                // The helper's Initialize runs on every assignment of a non-null helper.
                mUserSuppliedTextHelper = value;
                if (mUserSuppliedTextHelper != null)
                {
                    mUserSuppliedTextHelper.Initialize();
                }
            }
        }

        /// <summary>
        /// Set whenever the part changed in a way that its ProductInfo and CTS file must be set up again.
        /// </summary>
        protected bool SetupProductInfoAndCreateCTSFileRequired
        {
            get { return mSetupProductInfoAndCreateCTSFileRequired; }
            set
            {
                // Setting true also marks the part Dirty; setting false leaves Dirty alone. Set-up
                // clears the backing field directly.
                mSetupProductInfoAndCreateCTSFileRequired = value;
                if (value)
                {
                    Dirty = true;
                }
            }
        }

        /// <summary>
        /// The index in the ProductInfo of the first hole's input (1 when a background user image comes first).
        /// </summary>
        protected int StartingIndexForProductInfoInputsFromHoles { get; set; }

        /// <summary>
        /// Set by SetZOrder when a reordering is accepted; nothing in this class clears it.
        /// </summary>
        public bool ZOrderWasDone { get; set; }

        protected IProductInputHoleInternal InternalHole(int index)
        {
            // This is a direct cast, so a hole that does not implement IProductInputHoleInternal
            // throws InvalidCastException.
            return (IProductInputHoleInternal)Holes[index];
        }

        /// <summary>
        /// Creates (or recreates) the holes of the part.
        /// </summary>
        public void CreateHoles()
        {
            SpecializedCreateHoles();
            SetupProductInfoAndCreateCTSFileRequired = true;
        }

        protected void ResetTextBoxes(IProductInputHole hole)
        {
            SpecializedResetTextBoxes(new List<IProductInputHole> { hole });
        }

        public bool InputsAreOnPart(IProductCompoundInput[] inputs)
        {
            if (inputs == null)
            {
                return false;
            }
            // Matches by reference. An empty array gives true, and any null entry gives false.
            return inputs.All(input => input != null && Holes.Any(h => object.ReferenceEquals(h.Input, input)));
        }

        /// <summary>
        /// Index of the first image hole without an input, -1 if there is none.
        /// </summary>
        protected int IndexOfEmptyHole
        {
            // Text holes never count. AddInputs uses this to tell whether the part is full, and
            // CanAcceptInput uses it when no index is given.
            get { return Holes.FindIndex(h => h.Input == null && h.IsForAnImage); }
        }

        /// <summary>
        /// Puts the inputs of the holes into the ProductInfo and writes the CTS file, if the part changed since.
        /// </summary>
        protected void SetupProductInfoAndCreateCTSFileIfRequired(TypeOfCTSFileSetup setupType, bool renderWithInputs = true)
        {
            // Skips only when nothing changed and both the kind of set-up and the
            // with/without-inputs choice match the last set-up. For example, a preview after an
            // order set-up runs again even if no input changed.
            if (!SetupProductInfoAndCreateCTSFileRequired && setupType == TypeForSetupCTSFile && renderWithInputs == RenderWithInputs)
            {
                return;
            }
            // Recorded before the null check, so CTSFileName below already names the file for this
            // kind of set-up.
            TypeForSetupCTSFile = setupType;
            RenderWithInputs = renderWithInputs;

            IProductInfo20 productInfo = ProductInfo;
            // Without a ProductInfo nothing is written and the required flag is left as it was.
            if (productInfo == null)
            {
                Log.LogErr(ClassName + ".SetupProductInfoAndCreateCTSFileIfRequired: the part has no ProductInfo");
                return;
            }
            // Removes from the top down so each removal does not shift the indices still to be
            // removed. It covers both capacity and current count: with a maximum of 4 and a
            // current count of 2 it removes 3, 2, 1 and 0.
            for (int i = Math.Max(productInfo.MaxNumberOfInputs, productInfo.CurrentNumberOfInputs) - 1; i >= 0; --i)
            {
                productInfo.RemoveInputAt(i);
            }
            // For GetPreviewImageWithoutInputs the ProductInfo stays empty and only the CTS file
            // describes the part.
            if (renderWithInputs)
            {
                // Inputs are packed, so empty holes and inputs that are not IConvertProductInput
                // leave no gap. With a start of 1 and holes [A, empty, B], A goes to 1 and B to 2.
                int index = StartingIndexForProductInfoInputsFromHoles;
                foreach (IProductInputHole hole in Holes)
                {
                    IConvertProductInput input = hole.Input as IConvertProductInput;
                    if (input != null)
                    {
                        productInfo[index++] = input;
                    }
                }
            }
            SpecializedSetupProductInfo();

            // The folder may never have been created, or may have been removed since the last
            // set-up.
            if (!Directory.Exists(Folder))
            {
                Directory.CreateDirectory(Folder);
            }
            SpecializedCreateCTSFile();
            // Done after the file is written, so the ProductInfo is pointed at a complete spec
            // file.
            productInfo.SetSpecFileName(CTSFileName, true);
            if (mMetadataOnImageItems != null)
            {
                // The part's entries replace ProductInfo entries with the same key; entries under
                // other keys stay.
                productInfo.MetadataOnImageItems.RemoveAll(kvp => mMetadataOnImageItems.Any(m => m.Key == kvp.Key));
                productInfo.MetadataOnImageItems.AddRange(mMetadataOnImageItems);
            }
            // Only ForPreview counts as a preview here; order and customer-asset set-ups pass
            // false.
            SetUpProductInfoPostProductEdits(setupType == TypeOfCTSFileSetup.ForPreview);
            // The last step, so an exception anywhere above leaves the set-up pending for the next
            // call.
            mSetupProductInfoAndCreateCTSFileRequired = false;
        }
        #endregion

        #region ISpecialtyProductPart
        public string ProductIdentifier { get; protected set; }

        public virtual double Width
        {
            get { return mWidth; }
            protected set { mWidth = value; }
        }

        public virtual double Height
        {
            get { return mHeight; }
            protected set { mHeight = value; }
        }

        public int Index { get; set; }

        public List<IProductInputHole> Holes
        {
            // Created empty on first read, so callers never get null. The setter marks the part
            // Dirty but does not force a set-up.
            get
            {
                if (mHoles == null)
                {
                    mHoles = new List<IProductInputHole>();
                }
                return mHoles;
            }
            protected set
            {
                mHoles = value;
                Dirty = true;
            }
        }

        public DestinationDeviceMargin PrinterMargin { get; set; }

        public virtual Image GetPreviewImage(uint maxWidth, uint maxHeight, string postProductEditExclusions = null)
        {
            return GetPreviewImage(maxWidth, maxHeight, false, postProductEditExclusions);
        }

        public virtual Image GetPreviewImage(uint maxWidth, uint maxHeight, bool prepSources, string postProductEditExclusions = null)
        {
            // Sets up for a preview with inputs before rendering.
            SetupProductInfoAndCreateCTSFileIfRequired(TypeOfCTSFileSetup.ForPreview);
            return RenderProductInfo(maxWidth, maxHeight, postProductEditExclusions);
        }

        public virtual Image GetPreviewImageWithoutInputs(uint maxWidth, uint maxHeight, string postProductEditExclusions = null)
        {
            // Changes RenderWithInputs to false, so the next GetPreviewImage runs a full set-up
            // again.
            SetupProductInfoAndCreateCTSFileIfRequired(TypeOfCTSFileSetup.ForPreview, false);
            return RenderProductInfo(maxWidth, maxHeight, postProductEditExclusions);
        }

        public virtual Image GetFlattenedPreviewImage(uint maxWidth, uint maxHeight, bool prepSources, string postProductEditExclusions = null)
        {
            Image preview = GetPreviewImage(maxWidth, maxHeight, prepSources, postProductEditExclusions);
            if (preview == null)
            {
                return null;
            }
            // The preview is drawn onto a white 24-bit bitmap, so transparent areas come out
            // white. The preview is then disposed, and the caller owns the returned bitmap.
            Bitmap flattened = new Bitmap(preview.Width, preview.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            using (Graphics gfx = Graphics.FromImage(flattened))
            {
                gfx.Clear(Color.White);
                gfx.DrawImage(preview, 0, 0, preview.Width, preview.Height);
            }
            preview.Dispose();
            return flattened;
        }

        public Image GetPreviewImageWithHole(uint maxWidth, uint maxHeight, int inputHoleIndex)
        {
            return GetPreviewImageWithHole(maxWidth, maxHeight, inputHoleIndex, false);
        }

        public Image GetPreviewImageWithHole(uint maxWidth, uint maxHeight, int inputHoleIndex, bool prepSources)
        {
            SetupProductInfoAndCreateCTSFileIfRequired(TypeOfCTSFileSetup.ForPreview);
            // The hole index is passed straight to the ProductInfo. The size is the larger of the
            // two bounds and is not fitted to the page's aspect ratio.
            return ProductInfo.GetPreviewImageWithHole(inputHoleIndex, (int)Math.Max(maxWidth, maxHeight));
        }

        /// <summary>
        /// Renders the ProductInfo at the size that fits in maxWidth x maxHeight.
        /// </summary>
        private Image RenderProductInfo(uint maxWidth, uint maxHeight, string postProductEditExclusions)
        {
            // the rendering's longest side, so that the part's page fits in maxWidth x maxHeight
            uint maxSize = Math.Max(maxWidth, maxHeight);
            // Fits the page in the box. Example: a box of 800 x 600 and a page of 8.5 x 11 give
            // scale = min(94.1, 54.5) = 54.5, so the longest side is round(11 * 54.5) = 600.
            if (Width > 0 && Height > 0)
            {
                double scale = Math.Min(maxWidth / Width, maxHeight / Height);
                maxSize = (uint)Math.Round(Math.Max(Width, Height) * scale);
            }
            // a ProductInfo renders through its chain only (its GetImage throws): the render thread renders the chain
            Image image;
            // The request is queued on the shared render thread, and AddAndWait blocks until the
            // image is back.
            RenderRequest request = new RenderRequest("SpecialtyProductPart+preview", (IRenderable)ProductInfo, null, maxSize);
            if (!String.IsNullOrEmpty(postProductEditExclusions))
            {
                request.EditExclusions = postProductEditExclusions;
            }
            RenderThread.Queue.AddAndWait(request, out image);
            if (image == null)
            {
                // An empty render throws here instead of returning null to the caller.
                throw new Exception(String.Format("Render of the part's product failed (max size = {0})", maxSize));
            }
            return image;
        }

        public List<string> UserSuppliedTextLabels
        {
            // Without a helper there are no labels: a new empty list is returned.
            get { return UserSuppliedTextHelper == null ? new List<string>() : UserSuppliedTextHelper.UserSuppliedTextLabels; }
        }

        public void GetUserSuppliedTextLabelsAndNormalizedRois(out List<string> userSuppliedTextLabels, out List<Roi> rois)
        {
            if (UserSuppliedTextHelper == null)
            {
                userSuppliedTextLabels = new List<string>();
                rois = new List<Roi>();
                return;
            }
            UserSuppliedTextHelper.GetUserSuppliedTextLabelsAndNormalizedRois(out userSuppliedTextLabels, out rois);
        }

        public bool SetUserSuppliedTextValue(string textLabel, string textValue)
        {
            // Only a value the helper accepted forces a new set-up.
            if (UserSuppliedTextHelper == null || !UserSuppliedTextHelper.SetUserSuppliedTextValue(textLabel, textValue))
            {
                return false;
            }
            SetupProductInfoAndCreateCTSFileRequired = true;
            return true;
        }

        public string GetUserSuppliedTextValue(string textLabel)
        {
            // Never returns null: a missing helper or a missing value both give an empty string.
            return UserSuppliedTextHelper == null ? string.Empty : (UserSuppliedTextHelper.GetUserSuppliedTextValue(textLabel) ?? string.Empty);
        }

        public ITextBox GetUserSuppliedTextBox(string textLabel)
        {
            return UserSuppliedTextHelper == null ? null : UserSuppliedTextHelper.GetUserSuppliedTextBox(textLabel);
        }

        public Roi GetUserSuppliedTextNonNormalizedRoi(string textLabel)
        {
            return UserSuppliedTextHelper == null ? null : UserSuppliedTextHelper.GetUserSuppliedTextNonNormalizedRoi(textLabel);
        }

        /// <summary>
        /// By default a part cannot resize inputs; the four resize members report false.
        /// </summary>
        public virtual bool CanMakeInputBigger(IProductCompoundInput input)
        {
            return false;
        }

        public virtual bool CanMakeInputSmaller(IProductCompoundInput input)
        {
            return false;
        }

        public virtual bool MakeInputBigger(IProductCompoundInput input)
        {
            return false;
        }

        public virtual bool MakeInputSmaller(IProductCompoundInput input)
        {
            return false;
        }

        public virtual bool CanRotateInput(IProductCompoundInput input)
        {
            // The input must sit on this part before the derived class is asked.
            return InputsAreOnPart(new IProductCompoundInput[] { input }) && SpecializedCanRotateInput(input);
        }

        public bool RotateInput(IProductCompoundInput input, double angle)
        {
            if (!CanRotateInput(input) || !SpecializedRotateInput(input, angle))
            {
                return false;
            }
            SetupProductInfoAndCreateCTSFileRequired = true;
            return true;
        }

        public void SetZOrder(int[] indices)
        {
            // A rejected order leaves the holes, ZOrderWasDone and the required flag unchanged.
            if (SpecializedSetZOrder(indices))
            {
                ZOrderWasDone = true;
                SetupProductInfoAndCreateCTSFileRequired = true;
            }
        }

        public virtual PartType PartType { get; set; }

        public PartLayoutType PartLayoutType { get; set; }

        public virtual bool AcceptsBackgroundUserImage
        {
            get { return false; }
        }

        /// <summary>
        /// By default there is no background image, and the setter ignores the value.
        /// </summary>
        public virtual IProductInputImage BackgroundUserImage
        {
            get { return null; }
            set { }
        }

        public virtual string BackgroundUserImageStorageKey
        {
            get { return null; }
        }

        public bool AutoSelectBackgroundUserImage { get; set; }

        public ColorEffectType BackgroundUserImageColorEffect { get; set; }

        public BackgroundUserImageSelectorType BackgroundUserImageSelector { get; set; }

        private double BackgroundOpacityValue { get; set; }

        public virtual double BackgroundOpacity
        {
            get { return BackgroundOpacityValue; }
            set
            {
                // Only an actual change forces a set-up; the comparison is exact equality on
                // doubles.
                if (BackgroundOpacityValue != value)
                {
                    BackgroundOpacityValue = value;
                    SetupProductInfoAndCreateCTSFileRequired = true;
                }
            }
        }

        public IProductInputImage ImageToUseForProductDefaultAutoSelectedBackgroundUserImage
        {
            get { return SpecializedImageToUseForProductDefaultAutoSelectedBackgroundUserImage(); }
        }

        public ISpecialtyProduct MySpecialtyProduct
        {
            get { return mMySpecialtyProduct == null ? null : mMySpecialtyProduct.p; }
            set
            {
                mMySpecialtyProduct = value == null ? null : new ObjRef<ISpecialtyProduct>(value);
                Dirty = true;
            }
        }

        public virtual string[] DoNotDeleteList
        {
            // A new array on every read. It holds the customer asset name once
            // AddObjectToCustomerProject has made one.
            get { return mCustomerAssetFileName == null ? new string[0] : new string[] { mCustomerAssetFileName }; }
        }

        public void AddMetadataOnImageItems(params KeyValuePair<string, object>[] kvps)
        {
            if (kvps == null)
            {
                return;
            }
            if (mMetadataOnImageItems == null)
            {
                mMetadataOnImageItems = new List<KeyValuePair<string, object>>();
            }
            foreach (KeyValuePair<string, object> kvp in kvps)
            {
                // Null or empty-string values are skipped. An entry ("Caption", "") is not added
                // and does not remove an existing "Caption".
                if (kvp.Value == null || string.Empty.Equals(kvp.Value))
                {
                    continue;
                }
                // Replaces an earlier entry with the same key, so each key appears once.
                mMetadataOnImageItems.RemoveAll(m => m.Key == kvp.Key);
                mMetadataOnImageItems.Add(kvp);
            }
            // Forces a set-up even when every pair was skipped.
            SetupProductInfoAndCreateCTSFileRequired = true;
        }

        public void SetAttribute(string attrName, object attrValue)
        {
            // Goes to the ProductInfo at once. The part is marked Dirty, but no set-up is forced.
            ProductInfo.SetAttribute(attrName, attrValue);
            Dirty = true;
        }

        public bool GetOutputSize(out double width, out double height)
        {
            width = height = 0;
            // Bounding box of the filled holes. Holes at (1,1,2,2) and (4,0,1,3) give left 1, top
            // 0, right 5 and bottom 3, so the size is 4 x 3. With no filled hole it returns false
            // and 0 x 0.
            double left = double.MaxValue, top = double.MaxValue, right = double.MinValue, bottom = double.MinValue;
            bool found = false;
            foreach (IProductInputHole hole in Holes)
            {
                if (hole.Input == null)
                {
                    continue;
                }
                Roi roi = hole.InputNonNormalizedRoi;
                left = Math.Min(left, roi.XLoc);
                top = Math.Min(top, roi.YLoc);
                right = Math.Max(right, roi.XLoc + roi.Width);
                bottom = Math.Max(bottom, roi.YLoc + roi.Height);
                found = true;
            }
            if (found)
            {
                width = right - left;
                height = bottom - top;
            }
            return found;
        }

        public void RecalculateLayout(bool bStickToCurrentLayout = false)
        {
            // Whatever the derived layout does, a new set-up is forced afterwards.
            SpecializedRecalculateLayout(bStickToCurrentLayout);
            SetupProductInfoAndCreateCTSFileRequired = true;
        }

        public bool EnableDropShadows
        {
            get { return mbEnableDropShadows; }
            set
            {
                mbEnableDropShadows = value;
                // Only holes that exist now are updated.
                foreach (IProductInputHole hole in Holes)
                {
                    hole.EnableDropShadows = value;
                }
                SetupProductInfoAndCreateCTSFileRequired = true;
            }
        }

        public bool EnableBorders
        {
            get { return mbEnableBorders; }
            set
            {
                mbEnableBorders = value;
                foreach (IProductInputHole hole in Holes)
                {
                    hole.EnableBorders = value;
                }
                SetupProductInfoAndCreateCTSFileRequired = true;
            }
        }

        public double BottomOutsideTextDockingEdgeGapInInchesByDefault
        {
            // Read under SpecialtyProductCfgKey (ClassName by default); the value is 0.0 when it
            // is not configured.
            get { return Velneto.RetailPlatform.Config.Cfg.GetDouble(SpecialtyProductCfgKey, "BottomOutsideTextDockingEdgeGapInInches", 0.0); }
        }

        public virtual int MaxNumInputs
        {
            // Counts image holes only, the same count as NumImageHoles.
            get { return Holes.Count(h => h.IsForAnImage); }
        }

        public virtual bool CanAcceptInput(int? regionIndex = null)
        {
            if (regionIndex.HasValue)
            {
                // With an index, any empty hole in range accepts an input, whether text or image.
                // Without an index, only an empty image hole counts.
                return regionIndex.Value >= 0 && regionIndex.Value < Holes.Count && Holes[regionIndex.Value].Input == null;
            }
            return IndexOfEmptyHole != -1;
        }

        public RectangleF[] NormalizedHoleRois
        {
            get
            {
                // Returns the normalized rectangles in hole order as floats.
                return Holes.Select(h => h.InputNormalizedRoi)
                            .Select(r => new RectangleF((float)r.XLoc, (float)r.YLoc, (float)r.Width, (float)r.Height))
                            .ToArray();
            }
        }

        public IEditableLayer2 GetEditableInput(int inputHoleIndex)
        {
            // Passes the background user image, which is null unless a derived class supplies one.
            return Holes[inputHoleIndex].GetEditableInput(BackgroundUserImage);
        }

        public int NumImageHoles
        {
            get { return Holes.Count(h => h.IsForAnImage); }
        }

        public int NumTextHoles
        {
            get { return Holes.Count(h => h.IsForATextBlock); }
        }

        public int NumWritableDesignTextHoles
        {
            get { return Holes.Count(h => h.IsWritableDesignTextBlock); }
        }

        /// <summary>
        /// A text box with the part's default text properties.
        /// </summary>
        public virtual ITextBox GetDefaultTextBox()
        {
            // The derived class makes the box, then applies the part's defaults to it.
            ITextBox tBox = SpecializedCreateDefaultTextBox();
            SpecializedSetDefaultTextBoxPropertiesOnTextBox(tBox);
            return tBox;
        }

        public ILayoutStyle LayoutStyle
        {
            get { return mLayoutStyle; }
            set
            {
                // Forces a set-up only when the derived class reports that the style changed.
                if (SpecializedSetLayoutStyle(value))
                {
                    SetupProductInfoAndCreateCTSFileRequired = true;
                }
            }
        }
        #endregion

        #region ISpecialtyProductPartInternal
        /// <summary>
        /// The ProductInfo that fulfils the part; null until the part was initialized with one.
        /// </summary>
        public IProductInfo20 ProductInfo
        {
            get { return mProductInfo == null ? null : mProductInfo.p; }
            protected set
            {
                mProductInfo = value == null ? null : new ObjRef<IProductInfo20>(value);
                // Replacing the ProductInfo forces a set-up, so the new one gets the inputs and
                // the CTS file.
                SetupProductInfoAndCreateCTSFileRequired = true;
            }
        }

        public bool AddInput(IProductCompoundInput input)
        {
            // A null index array lets the derived class choose the hole.
            return input != null && AddInputs((int[])null, input);
        }

        public bool AddInput(IProductCompoundInput input, int regionIndex)
        {
            return input != null && AddInputs(new int[] { regionIndex }, input);
        }

        public bool AddInput(IProductCompoundInput input, int regionIndex, out IProductCompoundInput replacedInput)
        {
            replacedInput = null;
            // The index is checked here because the hole is read before any input is added.
            if (input == null || regionIndex < 0 || regionIndex >= Holes.Count)
            {
                return false;
            }
            replacedInput = Holes[regionIndex].Input;
            if (replacedInput != null)
            {
                // The old input is removed first, so CanAcceptInput sees the hole as empty; it is
                // handed back through replacedInput.
                RemoveInput(replacedInput);
            }
            return AddInput(input, regionIndex);
        }

        public bool AddInputs(params IProductCompoundInput[] inputs)
        {
            if (inputs == null || inputs.Length == 0)
            {
                return false;
            }
            // True only if the add succeeded and no image hole is left empty. Two inputs into
            // three image holes give false even though both were placed.
            return AddInputs((int[])null, inputs) && IndexOfEmptyHole == -1;
        }

        public bool AddInputs(int[] regionIndices, params IProductCompoundInput[] inputs)
        {
            if (inputs == null)
            {
                return false;
            }
            List<IProductCompoundInput> toAdd = new List<IProductCompoundInput>();
            // Stays null when no indices are given, which tells the derived class to pick holes
            // itself.
            List<int> indices = regionIndices == null ? null : new List<int>();
            for (int i = 0; i < inputs.Length; ++i)
            {
                if (inputs[i] == null)
                {
                    continue;
                }
                if (indices != null)
                {
                    // Pairs inputs and indices by position. With indices {0, 5}, inputs {a, b},
                    // three holes and hole 0 empty, only a is passed on, at hole 0.
                    if (i >= regionIndices.Length || !CanAcceptInput(regionIndices[i]))
                    {
                        continue;
                    }
                    indices.Add(regionIndices[i]);
                }
                toAdd.Add(inputs[i]);
            }
            // If every input was filtered out, it returns false without changing anything.
            if (toAdd.Count == 0)
            {
                return false;
            }
            bool added = SpecializedAddInputs(indices == null ? null : indices.ToArray(), toAdd.ToArray());
            // Forces a set-up whether or not the derived class placed the inputs.
            SetupProductInfoAndCreateCTSFileRequired = true;
            return added;
        }

        public void RemoveInput(IProductCompoundInput input)
        {
            // Inputs that are not on this part are ignored without a message.
            if (input == null || HoleIndex(input) < 0)
            {
                return;
            }
            SpecializedRemoveInput(input);
            SetupProductInfoAndCreateCTSFileRequired = true;
        }

        public void RemoveAllInputs()
        {
            // A snapshot list, because each removal changes the holes being read.
            foreach (IProductCompoundInput input in Holes.Where(h => h.Input != null).Select(h => h.Input).ToList())
            {
                RemoveInput(input);
            }
        }

        /// <summary>
        /// The part goes away: its order objects and temporary files with it.
        /// </summary>
        public virtual void Delete()
        {
            // Takes the part out of the order first, then deletes its own CTS file.
            RemoveObjectFromOrder();
            CleanupTempFiles();
        }

        public virtual bool IsFulfilled
        {
            // A part counts as fulfilled when any hole has an input, or when it accepts a
            // background image and has one.
            get { return Holes.Any(h => h.Input != null) || (AcceptsBackgroundUserImage && BackgroundUserImage != null); }
        }

        public void AppendInputStorageKeys(List<string> storageKeys)
        {
            foreach (IProductInputHole hole in Holes)
            {
                // Appends to the caller's list without clearing it; holes without an input or a
                // key are skipped.
                if (hole.Input != null && !string.IsNullOrEmpty(hole.InputStorageKey))
                {
                    storageKeys.Add(hole.InputStorageKey);
                }
            }
        }

        public void AppendAllInputs(List<IProductCompoundInput> inputs)
        {
            inputs.AddRange(Holes.Where(h => h.Input != null).Select(h => h.Input));
        }

        public int HoleIndex(IProductCompoundInput input)
        {
            if (input == null)
            {
                Log.LogErr(ClassName + ".HoleIndex: null input");
                return -1;
            }
            // Matches by reference; -1 when no hole holds the input.
            return Holes.FindIndex(h => object.ReferenceEquals(h.Input, input));
        }
        #endregion

        #region IRenderable, IEditImage: those of the ProductInfo that fulfils the part
        public bool SuppliesChain
        {
            get { return true; }
        }

        public Image GetImage(uint maxSize)
        {
            // Sets up for a preview and renders into a square of maxSize on each side.
            SetupProductInfoAndCreateCTSFileIfRequired(TypeOfCTSFileSetup.ForPreview);
            return RenderProductInfo(maxSize, maxSize, null);
        }

        public ITransform GetChain(string colorSpace, ImageSize res, string editExclusions)
        {
            SetupProductInfoAndCreateCTSFileIfRequired(TypeOfCTSFileSetup.ForPreview);
            // Sets up first, so the chain reflects the current inputs and CTS file.
            return ProductInfo.GetChain(colorSpace, res, editExclusions);
        }

        private IEditImage EditableProductInfo
        {
            get { return (IEditImage)ProductInfo; }
        }

        public bool DiagnosticsOn
        {
            // This goes through EditableProductInfo, a direct cast of the ProductInfo to
            // IEditImage.
            get { return EditableProductInfo.DiagnosticsOn; }
            set { EditableProductInfo.DiagnosticsOn = value; }
        }

        public bool EditIsInChain(string editName)
        {
            return EditableProductInfo.EditIsInChain(editName);
        }

        public object GetEdit(string editName)
        {
            return EditableProductInfo.GetEdit(editName);
        }

        public string[] GetEditNames()
        {
            return EditableProductInfo.GetEditNames();
        }

        public IEditFormHelper BeginEdit(string editName, bool bRenderable)
        {
            // Sets up first, so the edit starts on a ProductInfo that holds the current inputs.
            SetupProductInfoAndCreateCTSFileIfRequired(TypeOfCTSFileSetup.ForPreview);
            return EditableProductInfo.BeginEdit(editName, bRenderable);
        }

        public IEditFormHelper BeginEdit2(string editName, string editExclusions)
        {
            SetupProductInfoAndCreateCTSFileIfRequired(TypeOfCTSFileSetup.ForPreview);
            return EditableProductInfo.BeginEdit2(editName, editExclusions);
        }

        public IEditFormHelper[] BeginEdits(string editNames, bool bRenderable, string editExclusions)
        {
            SetupProductInfoAndCreateCTSFileIfRequired(TypeOfCTSFileSetup.ForPreview);
            return EditableProductInfo.BeginEdits(editNames, bRenderable, editExclusions);
        }

        public void EndEdit(bool commit)
        {
            EditableProductInfo.EndEdit(commit);
            // A committed edit only marks the part Dirty. The edit already lives in the
            // ProductInfo, so no set-up is forced.
            if (commit)
            {
                Dirty = true;
            }
        }

        public void RemoveEdit()
        {
            EditableProductInfo.RemoveEdit();
            Dirty = true;
        }

        public void RemoveEdit(string editName)
        {
            EditableProductInfo.RemoveEdit(editName);
            Dirty = true;
        }

        public void AddEdit()
        {
            EditableProductInfo.AddEdit();
            Dirty = true;
        }

        public void AddEdit(string editName)
        {
            EditableProductInfo.AddEdit(editName);
            Dirty = true;
        }

        public void SetCachePoint()
        {
            // Cache calls go straight to the ProductInfo without a set-up.
            EditableProductInfo.SetCachePoint();
        }

        public void CreateCache(int nMaxSize, ImageSize res)
        {
            EditableProductInfo.CreateCache(nMaxSize, res);
        }

        public void FlushCache()
        {
            EditableProductInfo.FlushCache();
        }

        public string CurrentEdit
        {
            get { return EditableProductInfo.CurrentEdit; }
        }
        #endregion

        #region IPersistentObject, IPersistentObject2
        public bool Dirty
        {
            // Persistence state only: set by changes and cleared by OnSaved and OnLoaded. It does
            // not decide whether a set-up runs.
            get { return mDirty; }
            set { mDirty = value; }
        }

        public virtual string StorageName
        {
            get { return ClassName; }
        }

        public virtual void OnSaving(IObjectStore store, IObjectRecord record)
        {
            // Forwards saving to the ProductInfo, the owning product and each hole that implements
            // IProductInputHoleInternal. OnSaved and OnLoaded follow the same order.
            if (mProductInfo != null)
            {
                mProductInfo.OnSaving(store);
            }
            if (mMySpecialtyProduct != null)
            {
                mMySpecialtyProduct.OnSaving(store);
            }
            foreach (IProductInputHole hole in Holes)
            {
                IProductInputHoleInternal internalHole = hole as IProductInputHoleInternal;
                if (internalHole != null)
                {
                    internalHole.OnSaving(store);
                }
            }
        }

        public virtual void OnSaved(IObjectStore store, IObjectRecord record)
        {
            if (mProductInfo != null)
            {
                mProductInfo.OnSaved();
            }
            if (mMySpecialtyProduct != null)
            {
                mMySpecialtyProduct.OnSaved();
            }
            foreach (IProductInputHole hole in Holes)
            {
                IProductInputHoleInternal internalHole = hole as IProductInputHoleInternal;
                if (internalHole != null)
                {
                    internalHole.OnSaved();
                }
            }
            // Cleared only after everything the part refers to was told about the save.
            Dirty = false;
        }

        public virtual void OnLoaded(IObjectStore store, IObjectRecord record)
        {
            if (mProductInfo != null)
            {
                mProductInfo.OnLoaded(store);
            }
            if (mMySpecialtyProduct != null)
            {
                mMySpecialtyProduct.OnLoaded(store);
            }
            foreach (IProductInputHole hole in Holes)
            {
                IProductInputHoleInternal internalHole = hole as IProductInputHoleInternal;
                if (internalHole != null)
                {
                    internalHole.OnLoaded(store);
                }
            }
            // A freshly loaded part counts as unchanged.
            Dirty = false;
        }

        public bool DepedenciesCanChange
        {
            get { return true; }
        }

        /// <summary>
        /// The part is discarded from its product: the files it wrote go with it.
        /// </summary>
        public virtual void OnDiscarded(IObjectStore store)
        {
            // Removes the part's own CTS file; the customer asset file stays.
            CleanupTempFiles();
        }

        /// <summary>
        /// The stored objects the part refers to: its ProductInfo and the inputs of its holes.
        /// </summary>
        public virtual List<string> Dependencies
        {
            get
            {
                List<string> deps = new List<string>();
                // The ProductInfo is listed only once it has an object id; the hole input keys
                // follow.
                if (mProductInfo != null && mProductInfo.ObjId != null)
                {
                    deps.Add(mProductInfo.ObjId);
                }
                AppendInputStorageKeys(deps);
                return deps;
            }
        }
        #endregion

        #region IConvertObject, IConvertProduct, IPrepareForConversion, IConvertToCustomerProject
        public IBusinessObj PrepareForConversion(IBusinessObj order, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            // Checked before the set-up, so a cancelled conversion writes no CTS file.
            if (check != null && check.ConversionCancelled)
            {
                err = ConversionErrorType.Cancelled;
                return null;
            }
            SetupProductInfoAndCreateCTSFileIfRequired(TypeOfCTSFileSetup.ForOrder);
            return ProductInfo.PrepareForConversion(order, check, out err);
        }

        /// <summary>
        /// The part goes into the order as its ProductInfo, set up with the part's inputs and CTS file.
        /// </summary>
        public IBusinessObj AddObjectToOrder(IBusinessObj order, IBusinessObj relatedObject, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            IBusinessObj result = null;
            try
            {
                // Order of steps: set-up for the order, the pre hook, the ProductInfo's own
                // conversion, then the post hook on success.
                SetupProductInfoAndCreateCTSFileIfRequired(TypeOfCTSFileSetup.ForOrder);
                SpecializedPreProductInfoAddObjectToOrder();
                result = ProductInfo.AddObjectToOrder(order, relatedObject, check, out err);
                if (err == ConversionErrorType.NoError)
                {
                    SpecializedPostProductInfoAddObjectToOrder();
                }
            }
            catch (Exception e)
            {
                // Any exception is logged and turned into an Unknown error with a null result.
                Log.LogErr(ClassName + ".AddObjectToOrder: Exception caught exc = {0}", e);
                err = ConversionErrorType.Unknown;
                result = null;
            }
            // Recorded on success and on failure, and read through LastConversionError.
            mLastErr = err;
            return result;
        }

        public void RemoveObjectFromOrder()
        {
            if (ProductInfo != null)
            {
                ProductInfo.RemoveObjectFromOrder();
            }
            // Also resets LastConversionError and the ProductInfo's cached references.
            DumpCachedBOReferences(false);
        }

        public void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects)
        {
            mLastErr = ConversionErrorType.UnknownError;
            if (mProductInfo != null)
            {
                ProductInfo.DumpCachedBOReferences(bForwardCallToUpstreamObjects);
            }
        }

        public ConversionErrorType LastConversionError
        {
            get { return mLastErr; }
        }

        public ConversionErrorType GetLastConversionErrorForInput(int index)
        {
            // Adds the offset of the first hole input. With a start of 1, index 0 asks the
            // ProductInfo about its input 1.
            return ProductInfo.GetLastConversionErrorForInput(index + StartingIndexForProductInfoInputsFromHoles);
        }

        /// <summary>
        /// The part joins the customer project; its CTS file is written as a customer asset that is kept.
        /// </summary>
        public StoryDocComLib.ISdkObject AddObjectToCustomerProject(StoryDocComLib.IStorySegment segment, ICustomerProjectContext context)
        {
            if (mCustomerAssetFileName == null)
            {
                // Made once from ClassName, a new GUID and the suffix _CustomerAsset.cts. Later
                // calls reuse the same file.
                mCustomerAssetFileName = Path.Combine(Folder, ClassName + "_" + Guid.NewGuid().ToString("N") + "_CustomerAsset.cts");
            }
            // With this type, CTSFileName returns the customer asset name, so the derived class
            // writes the kept asset file instead of the temporary file.
            SetupProductInfoAndCreateCTSFileIfRequired(TypeOfCTSFileSetup.ForCustomerAssetCreation);
            return SpecializedAddObjectToCustomerProject(segment, context);
        }
        #endregion
    }
}
