/*
 * Runs the screen where faces are picked by hand for face enhancement on the current product
 * image. BeginEditing opens a face-enhancement edit session, renders a preview into a cached image
 * and snapshots every face's region and retouch flag. Adding, testing and removing faces goes
 * through the edit helper: writing a face index to parmCurrFaceIndex selects which face the later
 * per-face reads and writes refer to. Every exit handler ends the session (committing or
 * discarding) and frees the cached image, so BeginEditing must run before any method that uses
 * mHelper or mImage.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;

using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Device;

using Velneto.PM.Views.Preview;
using Velneto.PM.Views.ImageEdit;

using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Gui.WinForm;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.ImageEdit
{
    public class FormManualFaceSelectController : EditFormBaseController, FormManualFaceSelect.IController
    {

        /// <summary>
        /// Edit helper and image; both are set by BeginEditing and cleared by EndEditing, so they
        /// are only usable in between.
        /// </summary>
        private Velneto.RetailPlatform.Imaging.Common.IEditFormHelper mHelper;
        private Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage mImage;
        private Velneto.RetailPlatform.Logging.LoggingHelper _EventLogger;

        /// <summary>
        /// Parallel lists rebuilt together by GetFaceROIs: expanded face regions and a boxed int 1
        /// or 0 per face for its retouch flag at snapshot time.
        /// </summary>
        private ArrayList _faceROIs = new ArrayList();
        /// <summary>
        /// Entries are boxed ints, not bools, because SetRetouchingFlag unboxes them with an int
        /// cast.
        /// </summary>
        private ArrayList _faceRetouched = new ArrayList();
        private Image _cachedImage = null;
        private bool mRenderError = false;
        /// <summary>
        /// Face count at the last GetFaceROIs; HandleRetouch uses it to pick the newest face.
        /// </summary>
        private int _numFacesFound = 0;
        /// <summary>
        /// True only between BeginEditing and EndEditing; DrawASM checks it before touching
        /// mHelper.
        /// </summary>
        private bool _inBeginEdit = false;

        #region Constructor

        public FormManualFaceSelectController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) :
               base(navigator)
        {
            _EventLogger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormManualFaceSelectController");
        }

        #endregion

        /// <summary>
        /// Set by CacheImage when rendering the preview fails or throws.
        /// </summary>
        public bool RenderError
        {
            get { return mRenderError; }
        }

        /// <summary>
        /// Commits the session, then publishes the newest face (the last snapshot entry) to
        /// navigation state before going to the retouch view.
        /// </summary>
        public void HandleRetouch()
        {
            EndEditing(true);

            DisposeCachedImage();

            // With no faces in the snapshot this is -1 and the ArrayList lookup below throws, so
            // at least one face must exist. The lists survive EndEditing because it does not clear
            // them.
            int int_index = _numFacesFound - 1;
            base.State["SelectedFaceIndex"] = int_index;
            Roi selectedFaceRoi = (Roi)_faceROIs[int_index];
            base.State["SelectedFaceRoi"] = (Roi)_faceROIs[int_index];
            _EventLogger.LogEvent(Velneto.RetailPlatform.Logging.EventSeverity.Informational, EventCategory.Undefined, "HandleRetouch " + int_index.ToString());
            _EventLogger.LogEvent(Velneto.RetailPlatform.Logging.EventSeverity.Informational, EventCategory.Undefined, "Face ROI " + selectedFaceRoi.XLoc.ToString() + " "
                                                                                                         + selectedFaceRoi.YLoc.ToString() + " "
                                                                                                         + selectedFaceRoi.Width.ToString() + " "
                                                                                                         + selectedFaceRoi.Height.ToString());
            this.Navigator.Navigate("retouch");
        }

        public override void HandlePrevious()
        {
            EndEditing(false);

            DisposeCachedImage();

            base.HandlePrevious();

        }

        public override bool HandleStartOver()
        {
            EndEditing(false);

            DisposeCachedImage();

            return base.HandleStartOver();
        }

        /// <summary>
        /// Commits the session after re-applying the snapshot's retouch flags.
        /// </summary>
        public override void HandleAction()
        {
            // Must run before EndEditing, which nulls mHelper. The state value is the number of
            // faces whose flag was turned on here.
            int count = SetRetouchingFlag();
            base.State["ManualFaceSelect"] = count;
            EndEditing(true);

            DisposeCachedImage();

            base.HandleAction();

        }
 
        /// <summary>
        /// Opens the face-enhancement edit on the current item's data supplier, which is expected
        /// to be an IEditImage, then fills the preview cache and the face lists.
        /// </summary>
        public void BeginEditing()
        {
            IProductItem pi = GetCurrentItem();
            mImage = (IEditImage)(pi.ItemDataSupplier.Supplier);
            mHelper = mImage.BeginEdit(EditNames.FaceEnhancementName, true);
            _inBeginEdit = true;

            // Rendering happens after BeginEdit, so the preview reflects the open edit; failure is
            // reported through RenderError, not by an exception.
            CacheImage();
            GetFaceROIs();
        }

        /// <summary>
        /// Closes the session opened by BeginEditing, keeping changes only when commit is true. It
        /// calls mImage directly, so it needs an open session.
        /// </summary>
        public void EndEditing(bool commit)
        {
            _inBeginEdit = false;

            if (commit)
            {
                mImage.EndEdit(true);
            }
            else
            {
                mImage.EndEdit(false);
            }

            mImage = null;
            mHelper = null;

        }

        /// <summary>
        /// Backs out through HandlePrevious, which discards the edit and frees the cached image.
        /// </summary>
        public virtual void HandleRenderError()
        {
            HandlePrevious();
        }

        /// <summary>
        /// Returns true when the eye pair falls inside the region of a face already flagged for
        /// texture enhancement. Unflagged faces are ignored, and on zero faces it returns false.
        /// </summary>
        public bool FaceAlreadyExists(double xLeftEye, double yLeftEye, double xRightEye, double yRightEye)
        {
            int numFacesFound = mHelper.ReadNamedIntParameter(FaceEnhancementHelper.parmNumFacesFound);

            for (int i = 0; i < numFacesFound; i++)
            {
                // Selects face i so the next two reads return that face's flag and region; the
                // selection is left on the last face visited.
                mHelper.WriteNamedIntParameter(FaceEnhancementHelper.parmCurrFaceIndex, i);
                bool face_status = mHelper.ReadNamedBoolParameter(FaceEnhancementHelper.parmApplyTextureEnhancement);
                if (face_status == true)
                {
                    Roi face_roi = mHelper.ReadNamedRoiParameter(FaceEnhancementHelper.parmFaceROI);
                    if (EyeInExistingFace(face_roi, xLeftEye, yLeftEye, xRightEye, yRightEye))
                    {
                        // Face already found - discard it.
                        return true;
                    }
                }

            }
            return false;

        }

        /// <summary>
        /// Asks the helper to detect a face from two normalized eye positions and keeps it only if
        /// the result is plausible. Any rejected new face is removed again, so on false the face
        /// count is back where it started.
        /// </summary>
        public bool AddFace(double xLeftEye, double yLeftEye, double xRightEye, double yRightEye)
        {
            int numFacesFound = mHelper.ReadNamedIntParameter(FaceEnhancementHelper.parmNumFacesFound);

            FaceEnhancementHelper.EyePair eyePair = new FaceEnhancementHelper.EyePair(
                new NormalizedXYCoord(xLeftEye, yLeftEye),
                new NormalizedXYCoord(xRightEye, yRightEye));

            IEditFormHelper2 helper2 = (IEditFormHelper2)mHelper;
            // Writing the eye pair is what triggers detection; a new face shows up as a higher
            // parmNumFacesFound.
            helper2.WriteNamedEditParameter(FaceEnhancementHelper.parmEyePair, eyePair);
            
            int new_numFacesFound = mHelper.ReadNamedIntParameter(FaceEnhancementHelper.parmNumFacesFound);
            
            // An unchanged count means the helper created no face for these eyes.
            if (numFacesFound == new_numFacesFound)
            {
                // Face already found - discard it.
                return false ;
                
            }
            // The new face is the last index; select it so the region and feature-point reads
            // below refer to it.
            mHelper.WriteNamedIntParameter(FaceEnhancementHelper.parmCurrFaceIndex, new_numFacesFound - 1);
            Roi face_roi = mHelper.ReadNamedRoiParameter(FaceEnhancementHelper.parmFaceROI);
            // Make sure our manually selected eyes were within the selected face ROI - if not - toss it.
            if (!EyeInExistingFace(face_roi, xLeftEye, yLeftEye, xRightEye, yRightEye))
            {
                mHelper.WriteNamedIntParameter(FaceEnhancementHelper.parmRemoveFaceAtIndex, new_numFacesFound - 1);
                return false;
            }
            // Check for tiny ROI - this should never happen
            if (face_roi.XLoc == 0 && face_roi.YLoc == 0 || (face_roi.Width < .05 || face_roi.Height < .05))
            {
                // Reached because && binds tighter than ||: the face is rejected if its region
                // sits at the origin (X and Y both 0) or if either side is under 0.05. For
                // example, width 0.04 with height 0.3 is rejected.
                mHelper.WriteNamedIntParameter(FaceEnhancementHelper.parmRemoveFaceAtIndex, new_numFacesFound - 1);
                return false;
            }
            
            FaceEnhancementHelper.FaceFeaturePoints asmPoints = (FaceEnhancementHelper.FaceFeaturePoints)helper2.ReadNamedEditParameter(FaceEnhancementHelper.parmFaceFeaturePoints);
            float[] feature_points = asmPoints.FeaturePoints;

            // The 82 feature points are stored as 164 floats; every value must lie between 0 and
            // 1, otherwise the face is removed.
            for (int i = 0; i < 82 * 2; i++)
            {
                if (feature_points[i] < 0 || feature_points[i] > 1.0)
                {
                    // Check for bad ASM feature points from tiny ROI or non-existent face ROI
                    mHelper.WriteNamedIntParameter(FaceEnhancementHelper.parmRemoveFaceAtIndex, new_numFacesFound - 1);
                    return false;
                }
            }
            // If we get to here then create a face ROI to get added to our list
            GetFaceROIs();
            
            // Success; the face lists have just been rebuilt so they include the new face.
            return true;
        }

        /// <summary>
        /// Two tests, either of which is enough. Test one needs the left eye right of and below the
        /// region's top-left corner, and the right eye left of and above its bottom-right corner.
        /// Test two needs the eyes to straddle the region horizontally, with the same vertical
        /// limits. Example: a region at (0.4, 0.3) of size 0.2×0.3 with eyes at (0.45, 0.4) and
        /// (0.55, 0.4) passes the first test.
        /// </summary>
        private bool EyeInExistingFace(Roi roi, double xLeftEye, double yLeftEye, double xRightEye, double yRightEye)
        {
            bool in_face = false;
            // table in vertical orientation?
            if (xLeftEye > roi.XLoc && yLeftEye > roi.YLoc &&
                xRightEye < (roi.XLoc + roi.Width) && yRightEye < (roi.YLoc + roi.Height))
            {
                in_face = true;
            }
            // table in horizontal orientation?
            if (xLeftEye < roi.XLoc && yLeftEye > roi.YLoc &&
                xRightEye > (roi.XLoc + roi.Width) && yRightEye < (roi.YLoc + roi.Height))
            {
                in_face = true;
            }
            return in_face;
        }
        /// <summary>
        /// Drops the newest face, but only if it is not flagged for texture enhancement; with zero
        /// faces it does nothing.
        /// </summary>
        public void RemoveFace()
        {
            int numFacesFound = mHelper.ReadNamedIntParameter(FaceEnhancementHelper.parmNumFacesFound);
            
            if (numFacesFound > 0)
            {
                mHelper.WriteNamedIntParameter(FaceEnhancementHelper.parmCurrFaceIndex, numFacesFound - 1);
                bool is_face_selected = mHelper.ReadNamedBoolParameter(FaceEnhancementHelper.parmApplyTextureEnhancement);
                if (!is_face_selected)
                {
                    mHelper.WriteNamedIntParameter(FaceEnhancementHelper.parmRemoveFaceAtIndex, numFacesFound - 1);
                }
            }
        }

        /// <summary>
        /// Treats the newest face as the reference and deletes earlier unflagged faces that either
        /// contain the given eyes or lie strictly inside the new face's region. Flagged faces are
        /// never removed.
        /// </summary>
        public void RemoveOverlappingFaces(double xLeftEye, double yLeftEye, double xRightEye, double yRightEye)
        {
            int numFacesFound = mHelper.ReadNamedIntParameter(FaceEnhancementHelper.parmNumFacesFound);

            // The reference region is read once up front, so it stays valid while earlier faces
            // are removed.
            mHelper.WriteNamedIntParameter(FaceEnhancementHelper.parmCurrFaceIndex, numFacesFound - 1);
            Roi face_roi = mHelper.ReadNamedRoiParameter(FaceEnhancementHelper.parmFaceROI);
            // check to see if my newly created face overlaps any unretouched faces - if so get rid of them 
            for (int i = numFacesFound - 2; i >= 0; i--)
            {
                // Going from high to low index means a removal never shifts an index that still
                // has to be visited.
                mHelper.WriteNamedIntParameter(FaceEnhancementHelper.parmCurrFaceIndex, i);
                bool is_face_selected = mHelper.ReadNamedBoolParameter(FaceEnhancementHelper.parmApplyTextureEnhancement);
                if (!is_face_selected)
                {
                    Roi old_face_roi = mHelper.ReadNamedRoiParameter(FaceEnhancementHelper.parmFaceROI);

                    // Same test as the first case in EyeInExistingFace.
                    if (xLeftEye > old_face_roi.XLoc && yLeftEye > old_face_roi.YLoc &&
                    xRightEye < (old_face_roi.XLoc + old_face_roi.Width) && yRightEye < (old_face_roi.YLoc + old_face_roi.Height))
                    {
                        // eyes are located within this unselected face ROI - so remove it
                        mHelper.WriteNamedIntParameter(FaceEnhancementHelper.parmRemoveFaceAtIndex, i);
                    }
                    else if (old_face_roi.XLoc > face_roi.XLoc && old_face_roi.YLoc > face_roi.YLoc &&
                            old_face_roi.XLoc + old_face_roi.Width < face_roi.XLoc + face_roi.Width &&
                            old_face_roi.YLoc + old_face_roi.Height < face_roi.YLoc + face_roi.Height)
                    {
                        // this is a new face ROI - with an old face ROI completely inside it so remove it
                        mHelper.WriteNamedIntParameter(FaceEnhancementHelper.parmRemoveFaceAtIndex, i);

                    }

                }
            }
        }
       
        /// <summary>
        /// Draws blue outlines of facial feature points for each face in the snapshot onto the
        /// viewer's image. Nothing is drawn outside an edit session or when the helper reports no
        /// faces.
        /// </summary>
        public void DrawASM(ImaViewer imaViewer1)
        {
            if (!_inBeginEdit)
            {
                return;
            }
            
            int numFacesFound = mHelper.ReadNamedIntParameter(FaceEnhancementHelper.parmNumFacesFound);
            if (numFacesFound == 0)
            {
                return;
            }
            
            // Drawing goes straight onto the viewer's Image object; the Graphics is disposed at
            // the end.
            Graphics g = Graphics.FromImage(imaViewer1.Image);
            IEditFormHelper2 helper2 = (IEditFormHelper2)mHelper;

            Pen pen = new Pen(Color.Blue, 2);

            // The loop count comes from the cached list, not the helper, so it assumes the
            // snapshot matches the helper's faces.
            for (int i = 0; i < _faceROIs.Count; i++)
            {
                mHelper.WriteNamedIntParameter(FaceEnhancementHelper.parmCurrFaceIndex, i);
                FaceEnhancementHelper.FaceFeaturePoints asmPoints = (FaceEnhancementHelper.FaceFeaturePoints)helper2.ReadNamedEditParameter(FaceEnhancementHelper.parmFaceFeaturePoints);
                float[] feature_points = asmPoints.FeaturePoints;
                // draw the mouth

                int x, y;
                // Point k is stored with y at index 2k and x at index 2k+1, in normalized form,
                // and is scaled by the viewer control's width and height. Indices 113 and 112 are
                // point 56, which opens this outline and closes it after points 57–81.
                int startx = (int)(feature_points[0 + 113] * imaViewer1.Width);
                int starty = (int)(feature_points[0 + 112] * imaViewer1.Height);

                int x2 = startx;
                int y2 = starty;
                for (int j = 57; j < 82; j++)
                {
                    // Each step joins the previous point to point j, forming an open chain that is
                    // closed after the loop.
                    x = (int)(feature_points[j * 2 + 1] * imaViewer1.Width);
                    y = (int)(feature_points[j * 2] * imaViewer1.Height);
                    g.DrawLine(pen, x2, y2, x, y);
                    x2 = x;
                    y2 = y;
                }
                // connect last 2 point to the starting point.
                g.DrawLine(pen, x2, y2, startx, starty);

                // draw the nose
                startx = (int)(feature_points[0 + 47] * imaViewer1.Width);
                // Indices 47 and 46 are point 23, the start of a loop through points 24–30.
                starty = (int)(feature_points[0 + 46] * imaViewer1.Height);
                x2 = startx;
                y2 = starty;
                for (int j = 24; j < 31; j++)
                {
                    x = (int)(feature_points[j * 2 + 1] * imaViewer1.Width);
                    y = (int)(feature_points[j * 2] * imaViewer1.Height);
                    g.DrawLine(pen, x2, y2, x, y);
                    x2 = x;
                    y2 = y;
                }
                // connect last 2 point to the starting point.
                g.DrawLine(pen, x2, y2, startx, starty);
                // draw left eyebrow
                startx = (int)(feature_points[0 + 7] * imaViewer1.Width);
                // Indices 7 and 6 are point 3, followed by points 4–10.
                starty = (int)(feature_points[0 + 6] * imaViewer1.Height);
                x2 = startx;
                y2 = starty;
                for (int j = 4; j < 11; j++)
                {
                    x = (int)(feature_points[j * 2 + 1] * imaViewer1.Width);
                    y = (int)(feature_points[j * 2] * imaViewer1.Height);
                    g.DrawLine(pen, x2, y2, x, y);
                    x2 = x;
                    y2 = y;
                }
                // connect last 2 point to the starting point.
                g.DrawLine(pen, x2, y2, startx, starty);

                // draw right eyebrow
                startx = (int)(feature_points[0 + 27] * imaViewer1.Width);
                // Indices 27 and 26 are point 13, followed by points 14–20.
                starty = (int)(feature_points[0 + 26] * imaViewer1.Height);
                x2 = startx;
                y2 = starty;
                for (int j = 14; j < 21; j++)
                {
                    x = (int)(feature_points[j * 2 + 1] * imaViewer1.Width);
                    y = (int)(feature_points[j * 2] * imaViewer1.Height);
                    g.DrawLine(pen, x2, y2, x, y);
                    x2 = x;
                    y2 = y;
                }
                // connect last 2 point to the starting point.
                g.DrawLine(pen, x2, y2, startx, starty);

                // draw tar line between eyes and eyebrows
                startx = (int)(feature_points[0 + 5] * imaViewer1.Width);
                // Indices 5 and 4 are point 2, followed by points 37–39 and then closed back to
                // point 2.
                starty = (int)(feature_points[0 + 4] * imaViewer1.Height);
                x2 = startx;
                y2 = starty;
                for (int j = 37; j < 40; j++)
                {
                    x = (int)(feature_points[j * 2 + 1] * imaViewer1.Width);
                    y = (int)(feature_points[j * 2] * imaViewer1.Height);
                    g.DrawLine(pen, x2, y2, x, y);
                    x2 = x;
                    y2 = y;
                }
                // connect last 2 point to the starting point.
                g.DrawLine(pen, x2, y2, startx, starty);
            }
            g.Dispose();
        }

        /// <summary>
        /// Turns texture enhancement back on for faces that are now unflagged but were flagged in
        /// the last GetFaceROIs snapshot, and returns how many it changed.
        /// </summary>
        public int SetRetouchingFlag()
        {
            int selected = 0;
            int doRetouch = 0;

           int numFacesFound = mHelper.ReadNamedIntParameter(FaceEnhancementHelper.parmNumFacesFound);
            // Search for all faces to be removed and select them 
           for (int i = 0; i < numFacesFound; i++)
           {
               mHelper.WriteNamedIntParameter(FaceEnhancementHelper.parmCurrFaceIndex, i);
               bool is_face_selected = mHelper.ReadNamedBoolParameter(FaceEnhancementHelper.parmApplyTextureEnhancement);

               // The bound check covers faces added after the snapshot, which have no entry and
               // are left alone.
               if (!is_face_selected && i < _faceRetouched.Count)
               {
                   doRetouch = (int)_faceRetouched[i];
                   if (doRetouch == 1)
                   {
                       mHelper.WriteNamedBoolParameter(FaceEnhancementHelper.parmApplyTextureEnhancement, true);
                       selected++;
                   }
               }
               
           }
            return selected;
        }


        /// <summary>
        /// Rebuilds the region and flag snapshot from the helper, widening each region for display
        /// and clamping it to the 0–1 image space.
        /// </summary>
        public void GetFaceROIs()
        {
            _faceROIs.Clear();
            _faceRetouched.Clear();

            int numFacesFound = mHelper.ReadNamedIntParameter(FaceEnhancementHelper.parmNumFacesFound);
            
            for (int i = 0; i < numFacesFound; i++)
            {
                mHelper.WriteNamedIntParameter(FaceEnhancementHelper.parmCurrFaceIndex, i);
                bool is_face_selected = mHelper.ReadNamedBoolParameter(FaceEnhancementHelper.parmApplyTextureEnhancement);
                Roi face_roi = mHelper.ReadNamedRoiParameter(FaceEnhancementHelper.parmFaceROI);
                
                // expand the face ROI a little bit as the backend does to see how much we should increase it
                double deltaX = face_roi.Width * .3 / 2;
                // The horizontal margin is 15% of the width and the vertical margin 17.5% of the
                // height, added on each side where there is room.
                double deltaY = face_roi.Height * .35 / 2;
                // adjust for the boarders
                if (face_roi.YLoc < 0) { face_roi.YLoc = 0; }
                // The region's origin is clamped to the image, so negative coordinates become 0
                // before growing.
                if (face_roi.XLoc < 0) { face_roi.XLoc = 0; }
                // The region grows left only when the full margin fits. Example: X=0.4, W=0.2
                // gives deltaX=0.03, so X becomes 0.37 and W 0.23; the right side then adds
                // another 0.03, giving 0.37–0.63. At X=0.01 the left side stays put.
                if (face_roi.XLoc > deltaX)
                {
                    face_roi.Width += deltaX;
                    face_roi.XLoc -= deltaX;
                }
                
                if (face_roi.YLoc > deltaY)
                {
                    face_roi.Height += deltaY;
                    face_roi.YLoc -= deltaY;
                }
                
                // If the right margin would pass 1, the width is stretched to end exactly at 1
                // instead.
                if (face_roi.XLoc + face_roi.Width + deltaX > 1)
                {
                    face_roi.Width += (1 - face_roi.XLoc - face_roi.Width);
                }
                else
                {
                    face_roi.Width += deltaX;
                }
                
                if (face_roi.YLoc + face_roi.Height + deltaY > 1)
                {
                    face_roi.Height += (1 - face_roi.YLoc - face_roi.Height);
                }
                else
                {
                    face_roi.Height += deltaY;
                }

                _faceROIs.Add(face_roi);

                // The flag is read again here, so this stores the same value as is_face_selected
                // above.
                bool doRetouch = mHelper.ReadNamedBoolParameter(FaceEnhancementHelper.parmApplyTextureEnhancement);
                if ( doRetouch)
                    _faceRetouched.Add(1);
                else
                    _faceRetouched.Add(0);
            }
            _numFacesFound = numFacesFound;
            
        }

        public Image GetCachedImage()
        {
            return _cachedImage;
        }
        #region Image Caching
        /// <summary>
        /// Renders the current image synchronously into _cachedImage and records success or failure
        /// in mRenderError. On failure the cache is always left null.
        /// </summary>
        private void CacheImage()
        {
            try
            {
                DisposeCachedImage();
                mRenderError = false;

                IRenderable rendSup = GetCurrentImage() as IRenderable;
                if (null == rendSup)
                {
                    throw (new Exception("Image data supplier does not implement IRenderable"));
                }
                // Passed as the minimum decode size with ImageSize.Edit. Creative compose, text
                // and crop edits are excluded so the preview keeps the full uncropped frame that
                // the face coordinates refer to.
                int decodeMin = 800;
                RenderRequest request = new RenderRequest("FormManualFaceSelectController",
                                                          rendSup,
                                                          null,
                                                          (uint)decodeMin,
                                                          ImageSize.Edit);
                // exclude the Creative Compose, Text and Crop edits from rendering
                request.EditExclusions = EditNames.CreativeComposeName + "," + EditNames.TextName + "," + EditNames.CropName;

                // AddAndWait blocks until the render thread finishes; a false result marks a
                // render error.
                mRenderError = !RenderThread.Queue.AddAndWait(request, out _cachedImage);
            }
            catch (Exception ex)
            {
                ex.ToString();
                mRenderError = true;
            }
            catch
            {
                mRenderError = true;
            }

            // Drops any image delivered alongside a failure, so callers never get a partial
            // preview.
            if (mRenderError && null != _cachedImage)
            {
                try
                {
                    _cachedImage.Dispose();
                }
                catch
                {
                }
                _cachedImage = null;
            }
        }

        private void UpdateCachedImage()
        {
        }

        /// <summary>
        /// Disposes the preview, ignoring exceptions from Dispose, and nulls the field so
        /// GetCachedImage returns null afterwards. Each exit handler calls it.
        /// </summary>
        private void DisposeCachedImage()
        {
            if (_cachedImage != null)
            {
                try
                {
                    _cachedImage.Dispose();
                }
                catch
                {
                }
                _cachedImage = null;
            }
        }
        #endregion

    }
}
