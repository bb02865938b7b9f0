/*
 * Keeps a crop region, in 0..1 coordinates, and a fit-to-image flag for a zoom/crop form, and
 * moves them between the form and the crop edit of the current image. When the product-input crop
 * edit is in the image's edit chain it is used in place of the regular crop edit.
 * LoadEditParameters records the starting region and fit mode and reads the step sizes;
 * HandleAction later commits the working values, and RevertCrop commits the starting ones, so
 * loading must happen first. The subclass deletes the selected batch product before going back.
 */
using System;
using System.Collections;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Preview;
using System.Windows.Forms;

namespace Velneto.PM.Views.ImageEdit
{
	public class FormEditZoomCropController : EditFormBaseController,
		FormEditZoomCrop.IController
	{
		/// <summary>
		/// Working region, starting as the whole image; LoadEditParameters replaces it.
		/// </summary>
		private	Roi					_roi					= new Roi(0, 0, 1, 1);
		/// <summary>
		/// Stays null until LoadEditParameters runs; RevertCrop writes it back as the crop region.
		/// </summary>
		private Roi					_startingRoi;
		/// <summary>
		/// The step and limit values below stay at these defaults until LoadEditParameters reads
		/// them from the regular crop edit.
		/// </summary>
		private double				_zoomInPercent			= 0.05;
		private double				_zoomOutPercent			= 0.05;
		private double				_minCropSize			= .3;
		private double				_cropMovePercent		= .1;
		private double				_maxZoomCropRatio		= 0.5;
		private double				_minZoomCropRatio		= 0.5;
		/// <summary>
		/// Degrees added by RotateCurrentImage, always 0, 90, 180 or 270; HandleAction applies it
		/// only when it is non-zero.
		/// </summary>
		private int					_rotationCounterclockwise = 0;
		/// <summary>
		/// Cleared by LoadEditParameters and set whenever a caller assigns RegionOfInterest.
		/// </summary>
		private bool				_roiSetByClient			= false;
		private bool				_startingFitMode;
		private bool				_fitMode;
		public  bool				_ShowWhiteBorder;
		public  bool				_ShowWrapBorder;

		public FormEditZoomCropController( Navigator navigator ) : base( navigator )
		{
		}

		public double ZoomInPercent
		{
			get { return _zoomInPercent; }
		}

		public double ZoomOutPercent
		{
			get { return _zoomOutPercent; }
		}

		public double MinCropSize
		{
			get { return _minCropSize; }
		}

		public double CropMovePercent
		{
			get { return _cropMovePercent; }
		}

		public double MaxZoomCropRatio
		{
			get { return _maxZoomCropRatio; }
		}

		public double MinZoomCropRatio
		{
			get { return _minZoomCropRatio; }
		}
		
		public bool ShowWhiteBorder
		{
			get { return _ShowWhiteBorder; }
			set { _ShowWhiteBorder = value; }
		}

		public bool ShowWrapBorder
		{
			get { return _ShowWrapBorder; }
			set { _ShowWrapBorder = value; }
		}

        /// <summary>
        /// The getter returns a copy, so callers cannot change _roi in place.
        /// </summary>
        public Roi RegionOfInterest
		{
            get { return new Roi(_roi); }
			// Each value is clamped to 0..1 on its own, so XLoc 1.2 becomes 1, while XLoc 0.8 with
			// Width 0.5 is kept as given.
			set
			{
                _roi = new Roi(value);

				if( _roi.XLoc < 0 )				{ _roi.XLoc = 0; }
				else if( _roi.XLoc > 1 )		{ _roi.XLoc = 1; }
				if( _roi.YLoc < 0 )				{ _roi.YLoc = 0; }
				else if( _roi.YLoc > 1 )		{ _roi.YLoc = 1; }
				if( _roi.Width < 0 )			{ _roi.Width = 0; }
				else if( _roi.Width > 1 )		{ _roi.Width = 1; }
				if( _roi.Height < 0 )			{ _roi.Height = 0; }
				else if( _roi.Height > 1 )		{ _roi.Height = 1; }
		
				_roiSetByClient = true;
			}
		}

		public bool FitMode
		{
			get { return _fitMode; }
			// The field is set even when the method returns early, so HandleAction still sees the
			// new mode.
			set
			{
				_fitMode = value;

				// Save the new fit mode to the IN
				//
				IEditImage	editImage = GetCurrentImage();
				IEditFormHelper	nameHelper = null;

				// With the product-input crop present, PrintFullImage is not written here;
				// HandleAction writes only the region to that edit.
				if (editImage.EditIsInChain (EditNames.ProductInputCropName))
				{
					// We don't have to worry about TemplateCropName if our ProductInputCrop is in the chain
					return;
				}
				
				nameHelper = editImage.BeginEdit(EditNames.CropName, false);
				nameHelper.WriteNamedBoolParameter (ParameterNames.PrintFullImage, _fitMode);
				editImage.EndEdit(true);    //Commit at the end of loading edit parameters             
			}
		}
		

		public string ProductID
		{
			get 
			{
				return GetCurrentItem().ProductID;
			}
		}
		public virtual void EnteringForm()
		{
		}

		/// <summary>
		/// Commits a whole-image region to the active crop edit before rendering, so the preview
		/// shows the uncropped picture. It then renders synchronously, no larger than maxDimension,
		/// and throws if the render fails.
		/// </summary>
		public virtual Image GetPreviewImage( int maxDimension )
		{
			bool	renderFailed;

			// reset crop ROI
            IEditImage editImage = GetCurrentImage();
            IEditFormHelper helper = null;

            if (editImage.EditIsInChain(EditNames.ProductInputCropName))
            {
                helper = editImage.BeginEdit(EditNames.ProductInputCropName, false);
            }
            else
            {
                helper = editImage.BeginEdit(EditNames.CropName, false);
            }

            helper.WriteNamedRoiParameter(ParameterNames.CropRegion, new Roi(0, 0, 1, 1));
            editImage.EndEdit(true);

            IRenderable renderable = GetCurrentImage() as IRenderable;
            if (renderable == null)
            {
                throw new Exception("Image data supplier does not implement IRenderable");
            }

	        RenderRequest	renderRequest = new RenderRequest( "FormEditZoomCropController",
                                                                renderable,
                                                                null,
	                                                            (uint)maxDimension,
	                                                            ImageSize.Original);
	        Image	image = null;

	        // Compose and text edits are left out of the preview render by naming them in a
	        // comma-joined list.
	        renderRequest.EditExclusions = EditNames.CreativeComposeName + "," + EditNames.TextName;
	        if( !RenderThread.Queue.AddAndWait( renderRequest, out image ) )
	        {
		        renderFailed = true;
		        // A partial image from a failed render is disposed before the exception is thrown.
		        if( image != null )
		        {
			        image.Dispose();
			        image = null;
		        }
		        throw new Exception( "Error during synchronous render preview image." );
	        }
	        return image;
		}

        /// <summary>
        /// Returns false on success and true when any exception occurs.
        /// </summary>
        public virtual bool LoadEditParameters()
        {
			try
			{
				IEditImage		editImage	= GetCurrentImage();
				IEditFormHelper	nameHelper	= null;
			
				// If the product input crop is in the chain, we want the form to read from that and 
				//  ignore the regular crop node

				if( editImage == null )
				{
					// Navigation back starts here, but execution continues; the null editImage
					// then throws at the next call, and the catch returns true.
					HandleRenderError();
				}
				string cropNodeName = EditNames.CropName;

				// On this branch _startingFitMode is not read and keeps its earlier value, false
				// on a new controller.
				if (editImage.EditIsInChain (EditNames.ProductInputCropName))
				{
					cropNodeName = EditNames.ProductInputCropName;
					nameHelper = editImage.BeginEdit (cropNodeName, false);
				}
				else
				{
					nameHelper = editImage.BeginEdit(EditNames.CropName, false);
					_startingFitMode = nameHelper.ReadNamedBoolParameter (ParameterNames.PrintFullImage);
				}

				_fitMode = _startingFitMode;

				// The stored region is kept as the revert point even when fit mode replaces the
				// working region below.
				_startingRoi = nameHelper.ReadNamedRoiParameter (ParameterNames.CropRegion);

				// In fit mode the crop edit is removed and committed, and the product item applies
				// its default crop. The edit is then reopened and its region becomes the working
				// _roi.
				if (_startingFitMode)
				{
					// If we've got the 'fit' mode turned on go ahead and set the inital crop
					// region to the space between the crop lines and let the preview display change the mode
					editImage.RemoveEdit (cropNodeName);
					editImage.EndEdit(true);
					nameHelper = null;
					IProductItem	productItem	= GetCurrentItem();
				
					productItem.SetDefaultCrop (0, false);
				
					nameHelper = editImage.BeginEdit (cropNodeName, false);
					_roi   = nameHelper.ReadNamedRoiParameter (ParameterNames.CropRegion);
				}
				else
				{
					_roi = new Roi (_startingRoi);
				}
			
				_roiSetByClient = false;

				// Closed without commit; reading alone changes nothing.
				editImage.EndEdit(false);    //No Commit here

				// read zoom amount from crop edit
				nameHelper = editImage.BeginEdit(EditNames.CropName, false);
				_zoomInPercent =    nameHelper.ReadNamedDoubleParameter (ParameterNames.ZoomInAmount);
				_zoomOutPercent =    nameHelper.ReadNamedDoubleParameter (ParameterNames.ZoomOutAmount );
				_minCropSize =	nameHelper.ReadNamedDoubleParameter (ParameterNames.MinZoomAmount );
				_cropMovePercent = nameHelper.ReadNamedDoubleParameter (ParameterNames.CropMoveAmount );
				_maxZoomCropRatio = nameHelper.ReadNamedDoubleParameter (ParameterNames.MaxZoomCropRatio);
				_minZoomCropRatio = nameHelper.ReadNamedDoubleParameter (ParameterNames.MinZoomCropRatio);
				editImage.EndEdit(false);    //No Commit here
			
				// not rotating crop at first
				_rotationCounterclockwise = 0;

				// all went well
				return false;
			}
			catch( Exception )
			{
				return true;
			}
		}

		/// <summary>
		/// Each call adds 90 modulo 360, so four calls bring the total back to 0. The return value
		/// is the same fixed flip type for every step, for the caller to apply to its display.
		/// </summary>
		public virtual RotateFlipType RotateCurrentImage()
		{
			_rotationCounterclockwise = (_rotationCounterclockwise + 90) % 360;
			return RotateFlipType.Rotate270FlipNone; // clockwise 90
		}

		/// <summary>
		/// Any accumulated rotation is applied before the crop is saved. In fit mode the regular
		/// crop edit gets the whole-image region with PrintFullImage set; otherwise it gets the
		/// working region.
		/// </summary>
		public override void HandleAction()
		{
			// if image is rotating
			if( _rotationCounterclockwise != 0 )
			{
				// perform the rotation
				ApplyRotateToCurrentImage( _rotationCounterclockwise );
			}

            //save crop ROI
            IEditImage editImage = GetCurrentImage();
            IEditFormHelper helper = null;

            if (editImage.EditIsInChain(EditNames.ProductInputCropName))
            {
                helper = editImage.BeginEdit(EditNames.ProductInputCropName, false);
                helper.WriteNamedRoiParameter(ParameterNames.CropRegion, _roi);
            }
            else
            {
                helper = editImage.BeginEdit(EditNames.CropName, false);
                if (_fitMode)
                {
                    helper.WriteNamedRoiParameter(ParameterNames.CropRegion, new Roi(0, 0, 1, 1));
                }
                else
                {
                    helper.WriteNamedRoiParameter(ParameterNames.CropRegion, _roi);
                }
                helper.WriteNamedBoolParameter(ParameterNames.PrintFullImage, _fitMode);
            }
            editImage.EndEdit(true);    //Commit at the end of loading edit parameters

            // Base handling runs only after the crop edit has been committed.
            base.HandleAction();
		}

		/// <summary>
		/// The saved crop and fit mode are restored before base navigation.
		/// </summary>
		public override void HandlePrevious()
		{
			RevertCrop();
			base.HandlePrevious();
		}

		/// <summary>
		/// The saved crop and fit mode are restored before the base start-over result is returned.
		/// </summary>
		public override bool  HandleStartOver()
		{
			RevertCrop();
			return  base.HandleStartOver();	
		}

		/// <summary>
		/// A render error is handled by reverting the crop and going back, the same as
		/// HandlePrevious.
		/// </summary>
		public virtual void HandleRenderError()
		{
			HandlePrevious();
		}
		
		/// <summary>
		/// Commits _startingRoi, plus _startingFitMode for the regular crop edit, undoing changes
		/// made since LoadEditParameters.
		/// </summary>
		private void RevertCrop()
		{
			// Revert back to the initial starting point
            IEditImage editImage = GetCurrentImage();
            IEditFormHelper helper = null;

            if (editImage.EditIsInChain(EditNames.ProductInputCropName))
            {
                helper = editImage.BeginEdit(EditNames.ProductInputCropName, false);
            }
            else
            {
                helper = editImage.BeginEdit(EditNames.CropName, false);
                helper.WriteNamedBoolParameter(ParameterNames.PrintFullImage, _startingFitMode);
            }
            helper.WriteNamedRoiParameter(ParameterNames.CropRegion, _startingRoi);
            editImage.EndEdit(true); 
		}

		/// <summary>
		/// Takes the image index from the form state and the product edits collection from the task
		/// session, then casts the editor's supplier at that index to ImageEdits.
		/// </summary>
		private ImageEdits	GetCurrentImageEdits()
		{
			int					index		= (int)State["CURRENTIMAGEINDEX"];
			ISession			session		= SessionManager.Instance.GetTaskSession( State.TaskId );
            ProductEditsCollection productEditsCollection = (ProductEditsCollection)session.GetBusinessObject("product-edits-collection");
			ImageEdits			imageEdits	= (ImageEdits)((BaseImageEditor)productEditsCollection[index]).Supplier;

			return imageEdits;
		}
        
		/// <summary>
		/// Lets subclasses tell whether the region came from a caller after loading.
		/// </summary>
		protected bool RoiSetByClient
		{
			get { return _roiSetByClient; }
		}
    }

	/// <summary>
	/// Controller variant for batch product editing.
	/// </summary>
	public class FormEditZoomCropControllerBAE : FormEditZoomCropController
	{
		public FormEditZoomCropControllerBAE( Navigator navigator) : base(navigator)
		{
		}

		/// <summary>
		/// Does not call the base method, so the crop is not reverted; the selected product is
		/// deleted instead. Selection then moves back one place unless it is already at index 0,
		/// e.g. 3 becomes 2.
		/// </summary>
		public override void HandlePrevious()
		{
			// Need to delete the current product being edited first
			BatchInformation batchInfo = State["context-batch-info"] as BatchInformation;
			batchInfo.DeleteProduct(batchInfo.SelectedIndex, true);
			if( batchInfo.SelectedIndex > 0 )
			{
				batchInfo.SelectedIndex--;
			}
			
			this.Navigate("previous");
		}		
	}
	
}
