/*
 * Drives a brightness and contrast edit on the current image, with an edit session that must be
 * opened before the levels are used and closed afterwards. BeginEditing opens the session through
 * BeginEdit2, records the stored levels, and adds the edit to the chain only if it is missing. The
 * Brightness and Contrast setters write through to that session, and Reset writes the recorded
 * entry levels back. GetPreviewImage renders synchronously with creative-compose and text edits
 * excluded. EndEditing commits or discards the session; going back or starting over always
 * discards it.
 */
using System;
using System.Drawing;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Logging;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.Views.ImageEdit
{
	public class FormEditBritContController : EditFormBaseController, FormEditBritCont.IController
	{
        /// <summary>
        /// Null until BeginEditing runs and again after EndEditing, so every property here needs an
        /// open session.
        /// </summary>
        private Velneto.RetailPlatform.Imaging.Common.IEditFormHelper mHelper;
        private Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage mImage = null;

        private int mBrightLevel;
        private int mContLevel;
        /// <summary>
        /// Levels read when the session opened, kept so Reset can restore them.
        /// </summary>
        private int mEntryBrightLevel;
        private int mEntryContLevel;
   
        public FormEditBritContController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
            : base(navigator)
        {
        }

        /// <summary>
        /// Read from the helper on each call rather than cached, so the session must be open.
        /// </summary>
        public int MaxBrightness { get { return mHelper.ReadNamedIntParameter(ParameterNames.MaxBrightness); } }
        public int MinBrightness { get { return mHelper.ReadNamedIntParameter(ParameterNames.MinBrightness); } }
        public int Brightness 
        { 
            get { return mBrightLevel; } 
            set
            {
                // Written to the helper first so the stored parameter and the cached field stay
                // equal.
                mHelper.WriteNamedIntParameter(ParameterNames.Brightness, value);
                mBrightLevel = value;
            }
        }

        public int MaxContrast { get { return mHelper.ReadNamedIntParameter(ParameterNames.MaxContrast); } }
        public int MinContrast { get { return mHelper.ReadNamedIntParameter(ParameterNames.MinContrast); } }
        public int Contrast
        {
            get { return mContLevel; }
            set
            {
                mHelper.WriteNamedIntParameter(ParameterNames.Contrast, value);
                mContLevel = value;
            }
        }

        public virtual void EnteringForm()
        {
        }

        public virtual System.Drawing.Image GetPreviewImage(int maxDimension)
        {
            IRenderable renderable = GetCurrentImage() as IRenderable;

            if (renderable == null)
            {
                throw new Exception("Image data supplier does not implement IRenderable");
            }

            // The same edit exclusions are passed to BeginEdit2, so the preview and the session
            // leave out the same edits.
            RenderRequest request = new RenderRequest("FormEditBritContController", renderable, null, (uint)(maxDimension), ImageSize.Medium);

            System.Drawing.Image previewImage = null;

            // excluding certain edits from the render for this form (mostly for carousel)
            request.EditExclusions = EditNames.CreativeComposeName + "," + EditNames.TextName;

            // Request the rendering and wait
            if (RenderThread.Queue.AddAndWait(request, out previewImage) == false)
            {
                // A partial image from a failed render is disposed here, so the caller gets either
                // a complete image or an exception.
                if (previewImage != null)
                {
                    previewImage.Dispose();
                    previewImage = null;
                }
                throw new Exception("Error during synchronous render preview image.");
            }

            // The image is not disposed here, so the caller owns it.
            return previewImage;
        }

        public void BeginEditing()
        {
            mImage = GetCurrentImage();
            mHelper = mImage.BeginEdit2(EditNames.BrightnessContrastName, EditNames.CreativeComposeName + "," + EditNames.TextName);
            //Just adding cache point at the beginig of BC form as we need to show original image
            mImage.SetCachePoint();

            // The chained assignment sets the current and entry levels together. For example, if
            // 10 is stored and the user moves to 25, Reset writes 10 back through the setter.
            mEntryBrightLevel = mBrightLevel = mHelper.ReadNamedIntParameter(ParameterNames.Brightness);
            mEntryContLevel   = mContLevel   = mHelper.ReadNamedIntParameter(ParameterNames.Contrast);

            // The check keeps a form that is reopened on an image from adding a second
            // brightness/contrast edit.
            if (!mImage.EditIsInChain(EditNames.BrightnessContrastName))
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
            // Both references are cleared, so the properties and Reset need a new BeginEditing
            // before they are used again.
            mImage = null;
            mHelper = null;
        }

        public void Reset()
        {
            Brightness = mEntryBrightLevel;
            Contrast = mEntryContLevel;
        }


        /// <summary>
        /// The session is discarded before the base class navigates away, so changes are not kept
        /// on the previous screen.
        /// </summary>
        public override void HandlePrevious()
        {
            // Cancel editing 
            EndEditing(false);

            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            // Cancel editing 
            EndEditing(false);

            return base.HandleStartOver();
        }
    }
}
