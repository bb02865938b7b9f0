/*
 * Drives an image-adjustment form. BeginEditing opens an edit session on the current image, reads
 * the stored correction value and adds the edit to the chain if it is not already there. After
 * that, Correction writes each new value straight into the session helper. GetPreviewImage renders
 * a proxy-size preview synchronously, leaving out the creative-compose and text edits. EndEditing
 * commits or discards the session and drops the image and helper, so MaxCorrection, MinCorrection,
 * Correction and Reset only work between BeginEditing and EndEditing.
 */
using System;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.Views.ImageEdit
{
	public class FormEditVibrancyController : EditFormBaseController, FormEditVibrancy.IController
	{
        #region Private Data
        /// <summary>
        /// Session helper returned by BeginEdit2; it is null outside an edit session, so every
        /// property that reads or writes through it needs BeginEditing first.
        /// </summary>
        IEditFormHelper mHelper;
		IEditImage mImage;

		int mCorrectionLevel;
        /// <summary>
        /// Value read when the session opened, kept so Reset can return to it.
        /// </summary>
        int mEntryCorrectionLevel;
        #endregion


        public FormEditVibrancyController(Navigator navigator) : base(navigator)
        {
        }

        public int MaxCorrection
        {
            get { return mHelper.ReadNamedIntParameter(ParameterNames.MaxCorrectionValue); }
        }

        public int MinCorrection
        {
            get { return mHelper.ReadNamedIntParameter(ParameterNames.MinCorrectionValue); }
        }

        public int Correction
        {
            set
            {
                mHelper.WriteNamedIntParameter(ParameterNames.CorrectionValue, value);
                mCorrectionLevel = value;
            }
            get { return mCorrectionLevel; }
        }

        #region Interface Methods
        public virtual void EnteringForm() 
		{
		}

		public virtual System.Drawing.Image GetPreviewImage(int maxDimension)
		{
			IRenderable renderSource = GetCurrentImage() as IRenderable;
			
			if (renderSource == null)
			{
				throw new Exception("Image data supplier does not implement IRenderable");
			}
			
			// maxDimension is cast to uint, so a negative value would wrap to a very large size
			// under the default unchecked cast.
			RenderRequest request = new RenderRequest("FormEditVibrancyController", renderSource, null, (uint)maxDimension, ImageSize.Proxy);
            System.Drawing.Image image = null;
			
			request.EditExclusions = EditNames.CreativeComposeName + "," + EditNames.TextName;
			// AddAndWait returning false is treated as a failed render, so retVal is true on
			// failure.
			bool retVal = !RenderThread.Queue.AddAndWait(request, out image);
			
			if (retVal)
			{
				if (image != null)
				{
					// Any image handed back alongside a failure is disposed before throwing, so
					// the caller never receives it.
					image.Dispose();
					image = null;
				}
				throw new Exception("Error during synchronous render preview image.");
			}

			return image;
		}


		public void BeginEditing()
		{
            mImage = GetCurrentImage();
            mHelper = mImage.BeginEdit2(EditNames.ColorRestoreName, EditNames.CreativeComposeName + "," + EditNames.TextName);

            mImage.SetCachePoint();

            // Both fields start from the stored value, so Correction reads correctly and Reset has
            // a target before any change is made.
            mEntryCorrectionLevel = mCorrectionLevel = mHelper.ReadNamedIntParameter(ParameterNames.CorrectionValue);

            // The edit is added only when it is absent, so re-entering the form does not stack a
            // second copy in the chain.
            if (!mImage.EditIsInChain(EditNames.ColorRestoreName))
            {
                mImage.AddEdit();
            }
		}


		public void EndEditing(bool commit)
		{
			if (commit)
			{
                mImage.EndEdit(true);
            }
            else
            {
                mImage.EndEdit(false);
            }
            // EndEditing must follow a BeginEditing, because it dereferences mImage, which is
            // cleared here.
            mImage = null;
            mHelper = null;
		}


		public void Reset()
		{
			// Going through the setter rewrites the helper's stored value as well as the field.
			Correction = mEntryCorrectionLevel; 
		}
		#endregion
		
		
		public override void HandlePrevious()
		{
			// Going back discards the session's changes before the base navigation runs;
			// start-over does the same below.
			EndEditing(false);
			base.HandlePrevious();
		}


		public override bool HandleStartOver()
		{
			EndEditing(false);
			return base.HandleStartOver();
		}
	}
}
