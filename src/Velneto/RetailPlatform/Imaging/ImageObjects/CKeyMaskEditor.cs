/*
 * Runs chroma-key mask editing over a COM imaging chain that exists only between BeginMaskEdit and
 * EndMaskEdit. In that chain, a pass-through node feeds the renderable's high-res sRGB output into
 * both a chroma edit and a chroma cut node. A tag image source feeds the chroma edit, and the
 * chroma edit in turn serves as the chroma cut's tag source. Edits take one of two forms: region
 * edits on a cached in-memory mask built from the chroma edit's tag image, or tint-removal click
 * points sent to the chroma edit. Two flags record which kind is pending, and each kind refuses to
 * start while the other is pending. CommitMaskEdits pushes pending edits into the chroma edit,
 * DiscardMaskEdits drops them, and SaveMaskToFile renders through a PNG sink. EndMaskEdit or
 * Dispose unwires and releases every COM node.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.Runtime.InteropServices;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.RpCommonCode;
using Velneto.RetailPlatform.Config;

using IMXDIWGRAPHICCOMPOSEAGGLib;
using IMXDIWTEXTRENDERCOMPOSEAGGLib;
using IMXDIWCREATIVETEXTCOMPOSEAGGLib;
using EPXCROPCALCULATORLib;
using IMXREORIENTOPERATIONCTRLLib;
using IMXIMAGECHAINHOLDERLib;
using IMXDIWMASKCOMPOSEAGGLib;
using IMXDIWBGSCENECOMPOSEAGGLib;
using IMXDIWFGSCENECOMPOSEAGGLib;
using IMXDIWUSERIMAGEAGGLib;
using IMXCOMIMAGESOURCECTRLLib;
using IMXRESSELECTOPERATIONCTRLLib;
using IMXRESAMPLEOPERATIONCTRLLib;
using IMXCOMFILESINKCTRLLib;
using IMXPNGIMAGESOURCECTRLLib;
using IMXPNGIMAGESINKCTRLLib;
using IMXVIDEOFRAMESOURCECTRLLib;
using IMXRAWIMAGESOURCECTRLLib;
using IMXCKEYANALYSISOPERATIONCTRLLib;
using IMXCKEYCHROMAEDITOPERATIONCTRLLib;
using IMXCKEYCHROMACUTOPERATIONCTRLLib;
using IMXCKEYTAGIMAGESOURCECTRLLib;
using IMXMEMORYSOURCECTRLLib;
using IMXMEMORYSINKCTRLLib;
using IMXDISPLAYABLEIMAGECTRLLib;
using IMXNOPOPERATIONCTRLLib;
using ImxCKeyCalibrationInfoCtrlLib;
using FileReaderLib;
using StoryDocComLib;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    // This class implements interface IEditableMask2
    
    public class CKeyMaskEditor : IDoMaskEdits, IEditableMask2, IEditableMask, System.IDisposable, IEditCKeyTintRemoval
    {
        #region Constructor
        /// <summary>
        /// No COM objects are created here; mImageSrc is looked up once and may be re-sought later
        /// by SaveMaskToFile.
        /// </summary>
        public CKeyMaskEditor(IRenderable renderable, CKeyTrait trait)
        {
            mRenderable = renderable;
            mTrait = trait;
            mbInMaskEdit    = false;

            // Find a FileImageSource anywhere in the renderables stream.
            // this could return null.  it'll be checked before use.
            mImageSrc = FindFileImageSource();

            //Initialize showing when user is making edits to the mask
            mbMaskEditsCommitPending = false;

            //Initialize showing when user is making edits to TintRemoval
            mbTintRemovalEditsCommitPending = false;
        }
        #endregion Constructor

        #region Properties

        public IRenderable Renderable
        {
            get { return mRenderable; }
        }
        /// <summary>
        /// Created lazily on first access and reused afterwards.
        /// </summary>
        public LoggingHelper Log
        {
            get
            {
                if (mLog == null)
                {
                    mLog = new LoggingHelper("CKeyMaskEditor");
                }
                return mLog;
            }
        }

        // OriginalUserImage - Calculated as a render request to upstream FileImageSource
        public System.Drawing.Image OriginalUserImage
        {
            // Works whether or not a mask edit is in progress, and blocks the caller until the
            // render thread returns the image.
            get
            {
                if (mImageSrc == null)
                {
                    throw new InvalidOperationException("CKeyMaskEditor.OriginalUserImage => there is no upstream FileImageSource.");
                }

                // Requests the image at its larger maximum dimension, e.g. a 4000 by 3000 source
                // gives maxDimension 4000.
                uint maxDimension = (uint)Math.Max(mImageSrc.MaxHorizontalResolution, mImageSrc.MaxVerticalResolution);


                RenderRequest renderRequest = new RenderRequest("CKeyMaskEditor", mImageSrc, null, maxDimension);
                Image image = null;
                RenderThread.Queue.AddAndWait(renderRequest, out image);

                return image;
            }
        }

        // This gets at the image that the chroma cut produces from the input
        // before the mask.
        public System.Drawing.Image MaskedUserImage
        {
            // Outside an edit session this returns null instead of throwing, because the chroma
            // cut node only exists during a session.
            get
            {
                if ( !InMaskEdit )
                {
                    Log.LogDebug("CKeyMaskEditor.MaskedUserImage called when not InMaskEdit.");
                    return null;
                }
                // if we are in edit but the edits are uncommited then
                // return the uncommitted user image.
                Image image = null;
                // The chroma cut's tag comes from the chroma edit node, so the rendered image
                // reflects whatever tag data the chroma edit currently holds, not the cached
                // mMask.
                IMXDIWUSERIMAGEAGGLib.IImxTransform imagingChainTaGoModA = mImxChromaCut as IMXDIWUSERIMAGEAGGLib.IImxTransform;
                image = RenderUtilities.GetARGBImage(imagingChainTaGoModA, true);
                return image;
            }
        }

        #endregion Properties

        #region Public Methods
        /// <summary>
        /// Must be called before any editing member. The nodes are wired by control name, with
        /// input going Nop to ChromaEdit and ChromaCut, and tags going TagSource to ChromaEdit to
        /// ChromaCut.
        /// </summary>
        public void BeginMaskEdit()
        {
            // Set first so that the EndMaskEdit calls on the failure paths below actually run
            // their cleanup; EndMaskEdit returns at once while this flag is false.
            mbInMaskEdit = true;

            #region Create the IMX Objects for the chain

            // Create the IMX objects that will make up the image chain.
            mImxNop = new ImxNopOperationClass();
            mImxNop.Label = "CKeyMaskEditor.Nop";
            mImxChromaEdit = new ImxCKeyChromaEditOperationClass();
            mImxChromaEdit.Label = "CKeyMaskEditor.ChromaEdit";
            mImxChromaCut = new ImxCKeyChromaCutOperationClass();
            mImxChromaCut.Label = "CKeyMaskEditor.ChromaCut";
            mImxTagSource = new ImxCKeyTagImageSourceClass();
            mImxTagSource.Label = "CKeyMaskEditor.TagImage";


            #endregion //Create the IMX Objects for the chain
            #region Assign the CKey prameter file and calibration info

            // Now put the Param file name into the chroma objects.
            ((IMXCKEYCHROMACUTOPERATIONCTRLLib.IImxCKeySetup)mImxChromaCut).CKeyParameterFileName = mTrait.CKeyParameterFile;
            ((IMXCKEYCHROMACUTOPERATIONCTRLLib.IImxCKeySetup)mImxChromaEdit).CKeyParameterFileName = mTrait.CKeyParameterFile;

            // Now put in the calibration info
            object calObj = mTrait.GetCKeyCalibrationObj();
            // Both chroma nodes receive the same calibration object before this side's wrapper
            // reference is dropped.
            if (calObj != null)
            {
                ((IMXCKEYCHROMACUTOPERATIONCTRLLib.IImxCKeySetup)mImxChromaCut).CKeyCalibrationInfo = calObj;
                ((IMXCKEYCHROMACUTOPERATIONCTRLLib.IImxCKeySetup)mImxChromaEdit).CKeyCalibrationInfo = calObj;
                // Release loops ReleaseComObject down to zero, so calObj must not be used after
                // this line.
                Release(calObj);
                calObj = null;
            }
            #endregion //Assign the CKey prameter file and calibration info

            #region EstablishInput
            // Now hook this into the chain
            mInputImageXform = mRenderable.GetChain(ColorSpaceNames.Srgb8, Common.ImageSize.HighRes, null);
            // A missing chain or a chain without a transform makes the whole session unusable, so
            // it is torn down before throwing.
            if (mInputImageXform != null && mInputImageXform.Xform != null)
            {
                // mImxNop is used as a pass through to provide input to chroma edit and chroma cut,
                // so the way mImxNop's control name is obtained depends upon the source type being
                // provided by mRenderable.
                IMXDIWUSERIMAGEAGGLib.IImxTransform whatIsInput = mInputImageXform.Xform as IMXDIWUSERIMAGEAGGLib.IImxTransform;
                // If Xform is neither of the two recognised interfaces, mImxNop gets no
                // ImageSource here.
                if (whatIsInput != null)
                {
                    // The input source is another CT, so get mInputImageXform's control name to use as input for mImxNop
                    mImxNop.ImageSource = whatIsInput.ControlName();
                }
                else if (mInputImageXform.Xform is IMXCKEYTAGIMAGESOURCECTRLLib.IImxSource)
                {
                    mImxNop.ImageSource = ((IMXCKEYTAGIMAGESOURCECTRLLib.IImxSource)mInputImageXform.Xform).ControlName();
                }

                // Edit and cut both read the same pass-through output, so they see identical input
                // pixels.
                mImxChromaEdit.ImageSource = mImxNop.ControlName();
                mImxChromaCut.ImageSource = mImxNop.ControlName();
            }
            else
            {
                // EndMaskEdit releases the nodes created above and clears mbInMaskEdit, leaving
                // the object ready for another BeginMaskEdit.
                EndMaskEdit();

                throw new InvalidTransformException("CKeyMaskEditor.BeginMaskEdit() => unable to get chain from the provided Renderable.");
            }
            #endregion //EstablishInput

            #region Get the TagImage info and dimensions
            // Now attach the CK Tag Image Source.
            if (mImageSrc != null)
            {
                // The copied associated file name takes precedence; the original associated file
                // name is used only when the copy's name is null or empty.
                if (!mImageSrc.CopiedAssociatedFileName.IsNullOrEmpty())
                {
                    mImxTagSource.Filename = mImageSrc.CopiedAssociatedFileName;
                }
                else
                {
                    mImxTagSource.Filename = mImageSrc.AssociatedFileName;
                }
            }   // end if mImageSrc != null
            else
            {
                // No tag file can be named without a FileImageSource, so the session is torn down
                // before throwing.
                EndMaskEdit();
                throw new InvalidOperationException("CKeyMaskEditor.BeginMaskEdit() -> there is no upstream FileImageSource.");
            }


            // The chroma cut takes its tag from the chroma edit rather than from the file, so tag
            // changes made in the chroma edit carry through to the cut output.
            mImxChromaEdit.TagSource = mImxTagSource.ControlName();
            mImxChromaCut.TagSource = mImxChromaEdit.ControlName();

            // Overrides the pass-through's reported size with the tag image's width, height and
            // unit at index 0, so downstream nodes see the tag image's dimensions.
            mImxNop.ImageWidth = mImxTagSource.GetWidth(0);
            mImxNop.ImageHeight = mImxTagSource.GetHeight(0);
            mImxNop.UnitOfMeasure = mImxTagSource.GetUnit(0);
            mImxNop.OverrideImageSize = true;

            #endregion //Get the TagImage info and dimensions

            // At this point the chain should be good to go.  Check it.
            if (!mImxChromaCut.StatusOK())
            {
                // The chroma cut is the last node in the chain, so its status is used as the check
                // on the whole assembled chain.
                EndMaskEdit();
                throw new System.Runtime.InteropServices.InvalidComObjectException("CKeyMaskEditor.BeginMaskEdit() -> the IMX chain has a bad status.");
            }

            // Turn on in-memory editing
            mImxChromaEdit.DoEditsInMemory = true;

            // A new session starts with neither mask edits nor tint-removal edits pending.
            ClearMaskEditsCommitPending();

        } //BeginMaskEdit

        /// <summary>
        /// Does nothing outside a session. Uncommitted edits are not committed here; the cached
        /// mask is dropped and both pending flags are cleared.
        /// </summary>
        public void EndMaskEdit()
        {
            if ( !mbInMaskEdit )
            {
                return;
            }
            if (mInputImageXform != null)
            {
                // Releases the chain obtained from GetChain in BeginMaskEdit.
                mInputImageXform.Release();
                mInputImageXform = null;
            }

            // Turn off in-memory editing
            mImxChromaEdit.DoEditsInMemory = false;

            // Drops any uncommitted in-memory mask edits.
            DisposeMask();

            // Clear rendering-pending flags
            ClearMaskEditsCommitPending();

            //Dereference the node control names
            mImxNop.ImageSource = null;

            // Control-name links are cleared before the nodes are released, so no node still names
            // a released one.
            mImxChromaEdit.ImageSource = null;
            mImxChromaEdit.TagImage = null;

            mImxChromaCut.ImageSource = null;
            mImxChromaCut.TagSource = null;

            #region Release any COM objects we're using
            // The PNG sink only exists if a SaveMaskToFile call created it during this session.
            if (mImxPngSink != null)
            {
                mImxPngSink.ImageSource = null;
                mImxPngSink.TagSource = null;
                Release(mImxPngSink);
                mImxPngSink = null;
            }

            Release(mImxChromaEdit);
            mImxChromaEdit = null;

            Release(mImxChromaCut);
            mImxChromaCut = null;

            Release(mImxTagSource);
            mImxTagSource = null;

            Release(mImxNop);
            mImxNop = null;
            #endregion //Release any COM objects we're using

            // Cleared last, after every node has been released and set to null.
            mbInMaskEdit = false;
        }

        public bool InMaskEdit
        {
            get { return mbInMaskEdit; }
        }

        /// <summary>
        /// Returns the cached mask when there is one. Otherwise it builds a CKeyTagImage from the
        /// chroma edit's current tag image. If no picture or image comes back, it returns null, and
        /// the next call tries again.
        /// </summary>
        public IEditableMask EditableMask
        {
            get
            {
                if (!InMaskEdit)
                {
                    Log.LogDebug("CKeyMaskEditor.EditableMask called when not InMaskEdit.");
                    return null;
                }

                // After a DisposeMask the cache is empty, so the next access rebuilds it from the
                // chroma edit's tag image, which then includes any committed edits.
                if ( mMask != null )
                {
                    return mMask;
                }

                if (mImxChromaEdit != null)
                {
                    stdole.IPictureDisp picture = null;
                    picture = mImxChromaEdit.TagImage;

                    Image image = null;
                    if (picture != null)
                    {
                        image = RenderUtilities.PictureDispToImage(picture);
                    }

                    if (image != null)
                    {
                        mMask = new CKeyTagImage(image);
                    }
                    else
                    {
                        mMask = null;
                    }
                }

                return mMask;
            }
        }
        /// <summary>
        /// Does nothing outside a session. Click points are cleared only while tint-removal edits
        /// are pending.
        /// </summary>
        public void DiscardMaskEdits()
        {
            if (!InMaskEdit)
            {
                return;
            }
            if (mbTintRemovalEditsCommitPending && mImxChromaEdit != null)
            {
                mImxChromaEdit.ClearClickPoints();
            }
            // With the cache dropped, the next EditableMask access rebuilds from the chroma edit's
            // unchanged tag image, which undoes any uncommitted region edits.
            DisposeMask();
            ClearMaskEditsCommitPending();
        }

        /// <summary>
        /// The two precondition checks keep the pending flags from being set together through this
        /// class's editing methods, so testing them with if/else covers both kinds. With no pending
        /// edit, this only clears the flags.
        /// </summary>
        public void CommitMaskEdits()
        {
            if (!InMaskEdit)
            {
                return;
            }
            if (mbMaskEditsCommitPending)
            {
                if (mImxChromaEdit != null)
                {
                    // While mbMaskEditsCommitPending is set, EditableMask returns the cached,
                    // edited mask, because every DisposeMask here is paired with clearing the
                    // flags.
                    stdole.IPictureDisp pictureDisp = RenderUtilities.ImageToPictureDisp(EditableMask.Mask);
                    mImxChromaEdit.TagImage = pictureDisp;
                }
                DisposeMask();
            }
            else if(mbTintRemovalEditsCommitPending)
            {
                // Tint-removal edits live as click points in the chroma edit, so the chroma edit
                // regenerates its own tag image instead of receiving one from the cache.
                mImxChromaEdit.UpdateTagImage(true);
                DisposeMask();
            }
            ClearMaskEditsCommitPending();
        }

        #region IEditableMask Members


        /// <summary>
        /// Always PNG, shared by every instance.
        /// </summary>
        public MaskFileType DefaultMaskFileType
        {
            get
            {
                return mDefaultMaskFileType;
            }
        }

        public MaskFileType[] SupportedMaskFileTypes
        {
            get
            {
                return mSupportedMaskFileTypes;
            }
        }

        /// <summary>
        /// Overwrites the mask at the image's own associated file name, preferring the copied name,
        /// through overwriteMaskFile's checks. It throws when there is no FileImageSource or when
        /// both names are null or empty.
        /// </summary>
        public void SaveMaskToFile()
        {
            if (!InMaskEdit)
            {
                return;
            }

            // Next see if we can get the original image filename.
            string origImageFilename = null;
            string copiedAssociatedFileName = null;
            // A FileImageSource missing at construction is searched for again here.
            if (mImageSrc == null)
            {
                // Try to find the image again.  Maybe it changed.
                mImageSrc = this.FindFileImageSource();
            }
            if (mImageSrc != null)
            {
                origImageFilename = mImageSrc.AssociatedFileName;
                copiedAssociatedFileName = mImageSrc.CopiedAssociatedFileName;
            }
            else
            {
                throw new InvalidOperationException("CKeyMaskEditor.SaveMaskToFile() => there is no upstream FileImageSource.");
            }

            // Try to get the original filename path to make the mask filename.
            // Use the copied image filename, if it exists
            if (!String.IsNullOrEmpty(copiedAssociatedFileName))
            {
                // Returns right after the copied name is used, so the original name is only a
                // fallback.
                this.overwriteMaskFile(copiedAssociatedFileName);
                return;
            }
            if (!String.IsNullOrEmpty(origImageFilename))
            {
                this.overwriteMaskFile(origImageFilename);
                return;
            }

            throw new InvalidOperationException("CMaskEditor.SaveMaskToFile() => the FileImageSource.AssociatedFilename should not be null or empty.");
        }

        public void SaveMaskToFile(string maskFilename)
        {
            this.SaveMaskToFile(maskFilename, mDefaultMaskFileType);
        }
        /// <summary>
        /// Only PNG is accepted. Any other type throws, even though the message names only the
        /// required type.
        /// </summary>
        public void SaveMaskToFile(string maskFilename, MaskFileType maskFileType)
        {
            if (!InMaskEdit)
            {
                return;
            }
            if (maskFileType != mDefaultMaskFileType)
            {
                throw new ArgumentException("CKeyMaskEditor.SaveMaskToFile() => maskFileType must be MaskFileType.PNG");
            }

            // Now attach the PNG Image Sink.
            if (mImxPngSink == null)
            {
                // The sink is created once per session and reused by later saves. EndMaskEdit
                // releases it.
                mImxPngSink = new ImxPngImageSinkClass();
                mImxPngSink.Label = "CKeyMaskEditor.PngSink";
                if (mImxPngSink is IImxPngImageSink2)
                {
                    // Reads its settings from mConfigKey plus PngSettings, i.e.
                    // MaskGeneratorConfig\MaskGeneratorIDs\CKeyMaskGenerator\PngSettings. The
                    // defaults are 0.0 and 0.5 when values are absent.
                    double reducedResImage = Cfg.GetDouble(mConfigKey + @"\PngSettings", "ReducedResImage", 0.0);
                    double antiAliasLevel = Cfg.GetDouble(mConfigKey + @"\PngSettings", "AntiAliasLevel", 0.5);

                    //Assign PNG Image Sink properties
                    ((IImxPngImageSink2)mImxPngSink).ReducedResImage = reducedResImage;
                    ((IImxPngImageSink2)mImxPngSink).AntiAliasLevel = antiAliasLevel;
                }
            }
            // The sink's image comes from the chroma cut and its tag from the chroma edit, so it
            // renders the chain's current state, not the cached mMask.
            mImxPngSink.ImageSource = mImxChromaCut.ControlName();
            mImxPngSink.TagSource = mImxChromaEdit.ControlName();

            mImxPngSink.Filename = maskFilename;

            try
            {
                mImxPngSink.Render();
            }
            catch (Exception e)
            {
                // Every render failure is rethrown as UnauthorizedAccessException. The original
                // exception appears only as text in the message, not as an inner exception.
                throw new System.UnauthorizedAccessException("CKeyMaskEditor.SaveMaskToFile()=>error occurred while overwriting mask file, " + maskFilename + "=> " + e.ToString());
            }

            // After a save, as after a commit, the cache is dropped and both flags are cleared, so
            // the next EditableMask access reads the chroma edit's tag again.
            DisposeMask();

            // Clear rendering-pending flags
            ClearMaskEditsCommitPending();
        }
        #endregion

        #region IEditableMask2 Members


        /// <summary>
        /// True when either kind of edit is waiting to be committed, saved or discarded.
        /// </summary>
        public bool MaskEditsCommitPending
        {
            get
            {
                return mbMaskEditsCommitPending || 
                       mbTintRemovalEditsCommitPending;
            }
        }

        /// <summary>
        /// Reading this can build the cached mask through EditableMask.
        /// </summary>
        public Image Mask
        {
            get 
            {
                if (EditableMask == null)
                {
                    return null;
                }
                return EditableMask.Mask;
            }
        }

        /// <summary>
        /// Each region edit checks the preconditions, applies the change only to the cached mask,
        /// and marks mask edits pending. The chroma edit is untouched until a commit.
        /// </summary>
        public void EraseSubject(Rectangle rect)
        {
            if (!MaskEditPreConditionsOK())
            {
                return;
            }
            EditableMask.EraseSubject(rect);
            mbMaskEditsCommitPending = true;
        }

        public void RestoreSubject(Rectangle rect)
        {
            if (!MaskEditPreConditionsOK())
            {
                return;
            }
            EditableMask.RestoreSubject(rect);
            mbMaskEditsCommitPending = true;
        }

        /// <summary>
        /// Same as the rectangle version, but the area is given as a ByteRegion.
        /// </summary>
        public void EraseSubject(ByteRegion region)
        {
            if (!MaskEditPreConditionsOK())
            {
                return;
            }
            EditableMask.EraseSubject(region);
            mbMaskEditsCommitPending = true;
        }

        public void RestoreSubject(ByteRegion region)
        {
            if (!MaskEditPreConditionsOK())
            {
                return;
            }
            EditableMask.RestoreSubject(region);
            mbMaskEditsCommitPending = true;
        }
        #endregion

        #region IEditableMask2 Members


        /// <summary>
        /// Goes through the same preconditions as the region edits and marks mask edits pending. It
        /// needs the cached mask to also implement IEditableMask2; otherwise it throws
        /// NotSupportedException.
        /// </summary>
        public void RestoreTint(Rectangle rect)
        {
            if (!MaskEditPreConditionsOK())
            {
                return;
            }
            if (EditableMask is IEditableMask2)
            {
                ((IEditableMask2)EditableMask).RestoreTint(rect);
                mbMaskEditsCommitPending = true;
            }
            else
            {
                throw new NotSupportedException("CKeyMaskEditor.RestoreTint not supported when EditableMask != CKeyTagImage");
            }
        }

        /// <summary>
        /// Same as the rectangle version, but the area is given as a ByteRegion.
        /// </summary>
        public void RestoreTint(ByteRegion region)
        {
            if (!MaskEditPreConditionsOK())
            {
                return;
            }
            if (EditableMask is IEditableMask2)
            {
                ((IEditableMask2)EditableMask).RestoreTint(region);
                mbMaskEditsCommitPending = true;
            }
            else
            {
                throw new NotSupportedException("CKeyMaskEditor.RestoreTint not supported when EditableMask != CKeyTagImage");
            }
        }

        /// <summary>
        /// Follows the same rule as RestoreTint: the preconditions apply, the edit is marked as a
        /// mask edit, and it throws when the cached mask lacks IEditableMask2.
        /// </summary>
        public void RestoreOpaqueness(Rectangle rect)
        {
            if (!MaskEditPreConditionsOK())
            {
                return;
            }
            if (EditableMask is IEditableMask2)
            {
                ((IEditableMask2)EditableMask).RestoreOpaqueness(rect);
                mbMaskEditsCommitPending = true;
            }
            else
            {
                throw new NotSupportedException("CKeyMaskEditor.RestoreOpaqueness not supported when EditableMask != CKeyTagImage");
            }
        }

        /// <summary>
        /// Same as the rectangle version, but the area is given as a ByteRegion.
        /// </summary>
        public void RestoreOpaqueness(ByteRegion region)
        {
            if (!MaskEditPreConditionsOK())
            {
                return;
            }
            if (EditableMask is IEditableMask2)
            {
                ((IEditableMask2)EditableMask).RestoreOpaqueness(region);
                mbMaskEditsCommitPending = true;
            }
            else
            {
                throw new NotSupportedException("CKeyMaskEditor.RestoreOpaqueness not supported when EditableMask != CKeyTagImage");
            }
        }
        #endregion

        /// <summary>
        /// Returns false quietly, logging only, when there is no session or no mask. It throws when
        /// tint-removal edits are pending, so the two kinds of edit never mix before a commit, save
        /// or discard.
        /// </summary>
        private bool MaskEditPreConditionsOK()
        {
            if (!InMaskEdit)
            {
                Log.LogDebug("CKeyMaskEditor editing method called when not InMaskEdit.");
                return false;
            }
            if (EditableMask == null)
            {
                Log.LogDebug("CKeyMaskEditor editing method called when EditableMask is null.");
                return false;
            }
            if(mbTintRemovalEditsCommitPending)
            {
                throw new InvalidOperationException("TintRemoval Edits must be discarded, committed, or saved before performing TintRemovalEdits");
            }
            return true;
        }

        #region IEditCKeyTintRemoval Members

        /// <summary>
        /// Converts pixel coordinates to fractions of the mask size before passing them to the
        /// chroma edit. For example, on an 800 by 600 mask the point (400, 150) becomes (0.5,
        /// 0.25). The bound check lets x equal width or y equal height, which give 1.0.
        /// </summary>
        public void AddClickPoint(UInt32 x, UInt32 y)
        {
            if (!TintRemovalEditPreConditionsOK())
            {
                return;
            }
            if (EditableMask is CKeyTagImage)
            {
                int width = EditableMask.Mask.Width;
                int height = EditableMask.Mask.Height;
                if (x > width || 
                    y > height)
                {
                    throw new ArgumentOutOfRangeException(
                        "The coordinate, (" + 
                        x.ToString() + "," + y.ToString() + 
                        "), is outside the image area of " + 
                        width + " by " + height);
                }

                Double xNormalized = (double)x/(double)width;
                Double yNormalized = (double)y/(double)height;
                mImxChromaEdit.AddClickPoint(xNormalized,yNormalized);
                mbTintRemovalEditsCommitPending = true;
            }
            else
            {
                throw new NotSupportedException("CKeyMaskEditor.AddClickPoint not supported when EditableMask != CKeyTagImage");
            }
        }

        /// <summary>
        /// Removes the newest click point if there is one. The pending flag is cleared only when
        /// exactly one point existed, leaving none; with three points, two remain and the flag
        /// stays set. With zero points nothing changes.
        /// </summary>
        public void UndoLastClickPoint()
        {
            if (!TintRemovalEditPreConditionsOK())
            {
                return;
            }
            if (EditableMask is CKeyTagImage)
            {
                UInt32 countBeforeRemove = mImxChromaEdit.NumberOfClickPoints;
                if (countBeforeRemove > 0)
                {
                    mImxChromaEdit.RemoveLastClickPoint();
                }

                if (countBeforeRemove == 1)
                {
                    mbTintRemovalEditsCommitPending = false;
                }
            }
            else
            {
                throw new NotSupportedException("CKeyMaskEditor.AddClickPoint not supported when EditableMask != CKeyTagImage");
            }
        }

        /// <summary>
        /// Mirrors MaskEditPreConditionsOK: it returns false quietly without a session or mask, and
        /// throws while region mask edits are pending.
        /// </summary>
        private bool TintRemovalEditPreConditionsOK()
        {
            if (!InMaskEdit)
            {
                Log.LogDebug("CKeyMaskEditor editing method called when not InMaskEdit.");
                return false;
            }
            if (EditableMask == null)
            {
                Log.LogDebug("CKeyMaskEditor editing method called when EditableMask is null.");
                return false;
            }
            if (mbMaskEditsCommitPending)
            {
                throw new InvalidOperationException("Mask Edits must be discarded, committed, or saved before performing TintRemovalEdits");
            }
            return true;
        }
        #endregion

        #region Dispose stuff
        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the
        // runtime from inside the finalizer and you should not reference
        // other objects. Only unmanaged resources can be disposed.
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!mDisposed)
            {
                // Set disposed to prevent a second attempt at calling
                // the complex objects when the finalizer gets called alone.
                mDisposed = true;

                // When disposing is false nothing is released here; only mDisposed is set.
                if (disposing)
                {
                    // Call EndMaskEdit to take care of disposing the
                    // complex COM objects.
                    if (InMaskEdit)
                    {
                        EndMaskEdit();
                    }
                }
            }
        }
        #endregion Dispose stuff

        #endregion //Public Methods

        #region Private Methods
        /// <summary>
        /// Walks at most three known wrappers: a FileImageSource itself, an ImageEdits over one, or
        /// a ProductEdits over an ImageEdits over one. Any other shape returns null, e.g. a
        /// ProductEdits whose Source is directly a FileImageSource.
        /// </summary>
        private FileImageSource FindFileImageSource()
        {
            // Reads the stored renderable only; no chain is requested while searching.
            object renderable = mRenderable; // don't start new transform
            FileImageSource ret = null;

            if (renderable != null)
            {
                if (renderable is FileImageSource)
                {
                    ret = (FileImageSource)renderable;
                }
                else if (renderable is ImageEdits)
                {
                    renderable = ((ImageEdits)renderable).Source;
                    if (renderable is FileImageSource)
                    {
                        ret = (FileImageSource)renderable;
                    }
                }
                else if (renderable is ProductEdits) // could have tilt edits
                {
                    renderable = ((ProductEdits)renderable).Source;
                    if (renderable is ImageEdits)
                    {
                        renderable = ((ImageEdits)renderable).Source;
                        if (renderable is FileImageSource)
                        {
                            ret = (FileImageSource)renderable;
                        }
                    }
                }
            }
            return ret;
        }

        //Clears Flags showing when user is making edits to the masks
        //Called when mask edits are committed, saved, or discarded
        private void ClearMaskEditsCommitPending()
        {
            // Always paired with DisposeMask at commit, save, discard and end, which keeps the
            // pending flags consistent with whether the cache holds edits.
            mbMaskEditsCommitPending = false; //Show that UI mask editing is done.
            mbTintRemovalEditsCommitPending = false; //Show that UI tinting editing is done.

        }


        /// <summary>
        /// Besides freeing the image, emptying the cache makes EditableMask rebuild from the chroma
        /// edit's tag image on its next access.
        /// </summary>
        private void DisposeMask()
        {
            if (mMask != null)
            {
                mMask.Dispose();
                mMask = null;
            }
        }

        private void overwriteMaskFile(string filename)
        {
            // Check to see if the filename is valid the same type as the
            // original mask filename.
            System.IO.FileInfo fi = new System.IO.FileInfo(filename);
            // The extension is compared in lower case, so "x.PNG" passes, "x" with no extension
            // passes, and "photo.jpg" throws.
            string filenameExtension = fi.Extension.ToLower();
            if (filenameExtension != ".png"
                && filenameExtension != "")
            {
                throw new System.ArgumentException("CMaskEditor.SaveMaskToFile() => unsupported mask file extension " + filenameExtension);
            }

            // See if the file is readonly.  If so, throw an exception.
            bool fileIsReadOnly = (System.IO.File.GetAttributes(filename) & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly;
            if (fileIsReadOnly)
            {
                throw new System.UnauthorizedAccessException("CMaskEditor.SaveMaskToFile() => " + filename + " is ReadOnly and cannot be overwritten.");
            }

            // Let the next layer take care of saving the edits to a mask file.
            this.SaveMaskToFile(filename, MaskFileType.PNG);
        }

        /// <summary>
        /// ReleaseComObject is called at least once and repeated until the wrapper's count reaches
        /// zero. Any exception is swallowed, so releasing never throws.
        /// </summary>
        private static void Release(object comObj)
        {
            if (comObj != null)
            {
                try
                {
                    do { }
                    while (Marshal.ReleaseComObject(comObj) > 0);
                }
                catch { }
            }
        }
        #endregion //Private Methods

        #region Private Data
        private static string mGeneratorID = "CKeyMaskGenerator";
        /// <summary>
        /// Evaluates to MaskGeneratorConfig\MaskGeneratorIDs\CKeyMaskGenerator, the base key for
        /// the PNG sink settings.
        /// </summary>
        private static string mConfigKey = @"MaskGeneratorConfig\MaskGeneratorIDs\" + mGeneratorID;

        private static MaskFileType mDefaultMaskFileType = MaskFileType.PNG;
        private static MaskFileType[] mSupportedMaskFileTypes = new MaskFileType[] { MaskFileType.PNG };

        IRenderable mRenderable;
        CKeyTrait mTrait;
        /// <summary>
        /// The COM chain nodes, non-null only between a successful BeginMaskEdit and the
        /// EndMaskEdit that releases them.
        /// </summary>
        ImxNopOperationClass mImxNop;
        ImxCKeyChromaCutOperationClass mImxChromaCut;
        ImxCKeyChromaEditOperationClass mImxChromaEdit;
        ImxCKeyTagImageSourceClass mImxTagSource;
        ImxPngImageSinkClass mImxPngSink;
        LoggingHelper mLog;
        bool mbInMaskEdit;
        
        /// <summary>
        /// The input chain from GetChain, held for the session and released in EndMaskEdit.
        /// </summary>
        ITransform mInputImageXform;
        FileImageSource mImageSrc;
        /// <summary>
        /// Cached editable mask built from the chroma edit's tag image. Region edits change only
        /// this cache until they are committed.
        /// </summary>
        IEditableMask mMask;
        bool mbMaskEditsCommitPending;
        bool mbTintRemovalEditsCommitPending;

        private bool mDisposed = false;  // Has Dispose already been called?
        #endregion //Private Data
    } //CKeyMaskEditor
}
