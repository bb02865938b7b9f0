/*
 * Backs the form edit screen. EnteringForm opens the current image's crop edit, reads its
 * print-full-image flag into FitMode, and closes the edit straight away. GetPreviewImage renders
 * the image synchronously through the shared render queue. The region of interest is set to
 * 0,0,1,1 and nothing in this class changes it.
 */
using System;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using RenderRequest = Velneto.RetailPlatform.Imaging.ImageObjects.RenderRequest;

namespace Velneto.PM.Views.ImageEdit
{
	public class FormEditScreenController : EditFormBaseController, FormEditScreen.IController
	{
		private bool _fitMode;
		private Roi _roi = new Roi(0, 0, 1, 1);

		public FormEditScreenController(Navigator navigator) : base(navigator)
		{}

	    protected override string ActionNavigateValue
		{
			get { return "previous"; }
		}

	    #region IEditImageController Members

        public virtual void EnteringForm()
		{
			IEditImage _image = this.GetCurrentImage();
			// The edit is opened only to read one parameter, and EndEdit(false) is paired with it
			// on the next lines.
			IEditFormHelper editFormHelper = _image.BeginEdit(EditNames.CropName, false);
			this._fitMode = editFormHelper.ReadNamedBoolParameter(ParameterNames.PrintFullImage);
			_image.EndEdit(false);
		}
		public virtual Image GetPreviewImage( int maxDimension )
		{
			Image previewImage = null;

			IRenderable renderable = this.GetCurrentImage() as IRenderable;
			if(renderable == null)
			{
				throw new Exception("Image data supplier does not implement IRenderable");
			}
            RenderRequest renderRequest = new RenderRequest( "FormEditScreenController", renderable, null, (uint)maxDimension, default(ImageSize) );
            // AddAndWait reports success, so _status is true only when the render failed.
            bool _status = !RenderThread.Queue.AddAndWait( renderRequest, out previewImage );
			if(_status)
			{
				// Clean up the "old" image, if there was one
				if(previewImage != null)
				{
					// Any image produced by a failed render is disposed before the exception, so
					// callers never get a half-made preview.
					previewImage.Dispose();
					previewImage = null;
				}
				throw new Exception("Error during synchronous render preview image.");
			}

		    return previewImage;
		}

		public string ProductID
		{
			get
			{
				return GetCurrentItem().ProductID;
			}
		}

		public bool FitMode
		{
			get { return this._fitMode; }
		}

		public Roi RegionOfInterest
		{
			get
			{
				// Hands out a copy, so callers cannot change the controller's stored region.
				Roi returnRoi = new Roi( this._roi );
				return returnRoi;
			}
		}

        public bool RefreshOnShow
        {
            get { return true; }
        }

		#endregion
	}
}
