using System;
using System.Drawing;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;

using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.ImageEdit
{
    public class FormRetouchFaceController : EditFormBaseController, FormRetouchFace.IController
    {
        IEditFormHelper mHelper;
        IEditImage mImage;
        int mSmoothingLevel;
        int mEntrySmoothingLevel;
        LoggingHelper _EventLogger = null;
        System.Collections.ArrayList _faceRetouchedFlag = new System.Collections.ArrayList();

        public FormRetouchFaceController(Navigator navigator)
            : base(navigator) 
        {
            _EventLogger = new LoggingHelper("FormRetouchFaceController");
        }

        #region IController Members
        
        public int MaxSmoothing
        {
            get { return 3; }
        }

        public int MinSmoothing
        {
            get { return 0; }
        }

        public int Smoothing
        {
            set
            {
                if (value == 0)
                {
                    mHelper.WriteNamedBoolParameter(FaceEnhancementHelper.parmApplyTextureEnhancement, false);
                    mHelper.WriteNamedIntParameter(FaceEnhancementHelper.parmTextureCoarse, 0);
                    mHelper.WriteNamedIntParameter(FaceEnhancementHelper.parmTextureFine, 0);
                    mHelper.WriteNamedBoolParameter(FaceEnhancementHelper.parmApplyEyeAndTeethWhitening, false);
                }
                else
                {
                    int val = (value - 1) * 2;
                    mHelper.WriteNamedBoolParameter(FaceEnhancementHelper.parmApplyTextureEnhancement, true);
                    mHelper.WriteNamedIntParameter(FaceEnhancementHelper.parmTextureCoarse, val);
                    mHelper.WriteNamedIntParameter(FaceEnhancementHelper.parmTextureFine, val);
                }

                mSmoothingLevel = value;
            }
            get
            {
                return mSmoothingLevel;
            }
        }

        public virtual void EnteringForm()
        { 
        }
       
        public virtual Image GetPreviewImage(int maxDimension)
        {
            // Get current image, makes sure we were given something that supports
            // render service, and then dig down to the actual rendering source.
            IRenderable renderableImage = GetCurrentImage() as IRenderable;
            if (renderableImage == null)
            {
                throw new Exception("Image data supplier does not implement IRenderable");
            }

            renderableImage = ((ProductEdits)renderableImage).Source;

            // Pass in the selected ROI. We will expect to get back one image,
            // the one matching the ROI.
            Roi selectedFaceRoi = (Roi)State["SelectedFaceRoi"];

            // make a render request describing the image we want to show the user
            RenderRequest request = new RenderRequest("FormRetouchFaceController", renderableImage, null, (uint)maxDimension, ImageSize.Preview, selectedFaceRoi);
            Image previewImage = null;
            bool addSuccess = false;

            // Ask for edits to all background tasks to be bypassed. The background
            // edits we care about most are the Creative Tool selections, followed
            // by the defaults (crop/enhance/heal). These edits don't get run here,
            // but do get run by the face retouching (since it is a "special case" that
            // operates on the result of any separately rendered edits). That being said
            // we don't want this render to hang behind lower priority render tasks
            // (such as the background defaults).
            request.EditExclusions = EditNames.CreativeComposeName + "," + EditNames.TextName;

            // render and wait
            addSuccess = RenderThread.Queue.AddAndWait(request, out previewImage);
            if (!addSuccess)
            {
                if (previewImage != null)
                {
                    previewImage.Dispose();
                    previewImage = null;
                }

                throw new Exception("Error during synchronous render preview image.");
            }

            // done
            return previewImage;
        }

        public void InitializeRetouching()
        {
            int curFace = (int)State["SelectedFaceIndex"];
            mHelper.WriteNamedIntParameter(FaceEnhancementHelper.parmCurrFaceIndex, curFace);

            // Turn off skin enhancement, then retrieve the texture level.
            mHelper.WriteNamedBoolParameter(FaceEnhancementHelper.parmApplySkinEnhancement, false);
            mSmoothingLevel = mHelper.ReadNamedIntParameter(FaceEnhancementHelper.parmTextureCoarse);
            mHelper.WriteNamedBoolParameter(FaceEnhancementHelper.parmApplyTextureEnhancement, true);
            mSmoothingLevel = (mSmoothingLevel / 2) + 1;
            mEntrySmoothingLevel = mSmoothingLevel;

        }

        public void BeginEditing()
        {
            mImage = GetCurrentImage();
            mImage = ((ProductEdits)mImage).Source;
            mHelper = mImage.BeginEdit2(Velneto.RetailPlatform.Imaging.Common.EditNames.FaceEnhancementName,
                EditNames.CreativeComposeName + "," + EditNames.TextName);
            mImage.SetCachePoint();
            // initialize, setup and track temp edits for face retouching
            // Face retouching that is in the graph, from previous visits, must be turned off
            // in this visit.  The backup of the flags must occur before the turn off occurs.
            _faceRetouchedFlag.Clear();
            int numFacesFound = mHelper.ReadNamedIntParameter(FaceEnhancementHelper.parmNumFacesFound);
            for (int i = 0; i < numFacesFound; i++)
            {
                // backup the temp edits
                mHelper.WriteNamedIntParameter(FaceEnhancementHelper.parmCurrFaceIndex, i);
                bool isSkinEnhancedForThisFace = mHelper.ReadNamedBoolParameter(FaceEnhancementHelper.parmApplyTextureEnhancement);
                _faceRetouchedFlag.Add(isSkinEnhancedForThisFace);
                // turn off the temp edits for saving to be initialized later
                mHelper.WriteNamedBoolParameter(FaceEnhancementHelper.parmApplyEyeAndTeethWhitening, false);
                mHelper.WriteNamedBoolParameter(FaceEnhancementHelper.parmApplySkinEnhancement, false);
                mHelper.WriteNamedBoolParameter(FaceEnhancementHelper.parmApplyTextureEnhancement, false);
            }
        }

        public void EndEditing(bool commit)
        {
            int numFacesFound = mHelper.ReadNamedIntParameter(FaceEnhancementHelper.parmNumFacesFound);
            int curFace = (int)State["SelectedFaceIndex"];
            // Restore the temp edits turned off for the other faces
            for (int i = 0; i < numFacesFound; i++)
            {
                if (i != curFace)
                {
                    mHelper.WriteNamedIntParameter(FaceEnhancementHelper.parmCurrFaceIndex, i);
                    mHelper.WriteNamedBoolParameter(FaceEnhancementHelper.parmApplyTextureEnhancement, (bool)_faceRetouchedFlag[i]);
                    mHelper.WriteNamedBoolParameter(FaceEnhancementHelper.parmApplyEyeAndTeethWhitening, false);
                }
            }
            if (commit)
            {
                State["FromRetouching"] = 1;
                mImage.EndEdit(true);
            }
            else
            {
                mImage.EndEdit(false);
            }
            mImage = null;
            mHelper = null;
        }

        public void Reset()
        {
            Smoothing = mEntrySmoothingLevel;
        }

        public void ManualFaceSelectButtonClicked()
        {
            EndEditing(false);
            Navigate("manualFaceSelect");
        }
        #endregion

        #region FormEditControllerBase methods

        public override void HandlePrevious()
        {
            EndEditing(false);
            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            EndEditing(false);
            return base.HandleStartOver();
        }
        #endregion
    }
}
