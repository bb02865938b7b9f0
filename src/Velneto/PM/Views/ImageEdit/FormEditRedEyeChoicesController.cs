/*
 * Drives the automatic red-eye review form for the current image. ShouldShowForm skips the form
 * and navigates on when the red-eye edit is already in the edit chain or was explicitly rejected
 * before. BeginEditing must run after that, because it opens the edit session kept in _editImage
 * and _helper. The accept and reject handlers write a flag through _helper, commit and navigate.
 * NeedPreviewImage queues a render whose callback reads the defect count and raises PreviewReady.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;

using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.ImageEdit
{
	public class FormEditRedEyeChoicesController : EditFormBaseController, FormEditRedEyeChoices.IController
	{
		#region IController Members

		/// <summary>
		/// Lock-free accessors: each pass combines with the last seen list and retries if another
		/// thread replaced _previewReady in between.
		/// </summary>
		public event FormEditRedEyeChoices.PreviewReadyHandler PreviewReady
		{
			add
			{
				FormEditRedEyeChoices.PreviewReadyHandler handler = _previewReady;
				FormEditRedEyeChoices.PreviewReadyHandler assumed = null;
				do
				{
					assumed = handler;
					FormEditRedEyeChoices.PreviewReadyHandler newHandler = (FormEditRedEyeChoices.PreviewReadyHandler)Delegate.Combine( assumed, value );
					// CompareExchange returns the value it found, and it stores newHandler only
					// when that value equals assumed, so the loop ends once the swap succeeded.
					handler = System.Threading.Interlocked.CompareExchange<FormEditRedEyeChoices.PreviewReadyHandler>( ref _previewReady, newHandler, assumed );
				} 
				while ( handler != assumed );
			}
			remove
			{
				FormEditRedEyeChoices.PreviewReadyHandler handler = _previewReady;
				FormEditRedEyeChoices.PreviewReadyHandler assumed = null;
				do
				{
					assumed = handler;
					FormEditRedEyeChoices.PreviewReadyHandler newHandler = (FormEditRedEyeChoices.PreviewReadyHandler)Delegate.Remove( assumed, value );
					handler = System.Threading.Interlocked.CompareExchange<FormEditRedEyeChoices.PreviewReadyHandler>( ref _previewReady, newHandler, assumed );
				} 
				while ( handler != assumed );
			}
		}

		public FormEditRedEyeChoicesController( Navigator navigator ) : base( navigator ) 
		{
			_logger = new LoggingHelper( "FormEditRedEyeChoicesController" );
		}

		public int NumberOfDefects
		{
			get { return _numDefects; }
		}

		public virtual void EnteringForm() { }

		public virtual ViewChange ShouldShowForm()
		{			
			_editImage = GetCurrentImage();

			// Returning ChangeFromSelf after navigating tells the caller that this form will not
			// be shown.
			if ( _editImage.EditIsInChain( ImagingPrefsHelper.AutoRedeyeEditName ) )
			{
				_editImage = null;
				Navigate( ActionNavigateValue );
				return ViewChange.ChangeFromSelf;
			}

			// Read the edit to see if this image has been rejected already
			IEditFormHelper helper = _editImage.BeginEdit( ImagingPrefsHelper.AutoRedeyeEditName, false );
			// The flag is only read here, so the session is closed without committing.
			bool previouslyRejected = helper.ReadNamedBoolParameter( AutomaticRedeyeHelperBase.parmExplicitlyRejected );
			_editImage.EndEdit( false );

			if ( previouslyRejected ) 
			{
				_editImage = null;
				Navigate( ActionNavigateValue );
				return ViewChange.ChangeFromSelf;
			}
			
			return ViewChange.Update;
		}

		public void BeginEditing()
		{
			// Compose and text edits are excluded, matching the preview render in
			// NeedPreviewImage.
			_helper = _editImage.BeginEdit2( ImagingPrefsHelper.AutoRedeyeEditName, 
											   EditNames.CreativeComposeName + "," + EditNames.TextName );

			// _helper is kept for the button handlers, which write parameters, and for
			// PreviewRenderDone, which reads the defect count.
			_editImage.AddEdit();
		}

		public void EndEditing( bool commit )
		{
			if ( commit ) 
			{
				_editImage.EndEdit( true );
			} 

			else 
			{
				_editImage.EndEdit( false );
			}

			// Both fields are cleared so that PreviewRenderDone, which checks its helper for null,
			// skips the defect count after editing ends.
			_editImage = null;
			_helper = null;
		}

		public void AcceptAndDoneButtonPressed()
		{
			// The flag must be written before EndEditing, since EndEditing nulls _helper.
			_helper.WriteNamedBoolParameter( AutomaticRedeyeHelperBase.parmExplicitlyAccepted, true );
			EndEditing( true );

			Navigate( "acceptAndFinish" );
		}

		public void AcceptAndDoMoreButtonPressed()
		{
			_helper.WriteNamedBoolParameter( AutomaticRedeyeHelperBase.parmExplicitlyAccepted, true );
			EndEditing( true );

			Navigate( ActionNavigateValue );
		}

		public void RejectAndDoMoreButtonPressed()
		{
			_editImage.RemoveEdit( ImagingPrefsHelper.AutoRedeyeEditName );
			// This rejected flag is what ShouldShowForm reads to skip the form on a later visit.
			_helper.WriteNamedBoolParameter( AutomaticRedeyeHelperBase.parmExplicitlyRejected, true );
			EndEditing( true );

			Navigate( ActionNavigateValue );
		}

		public virtual void NeedPreviewImage( int maxDimension )
		{
			IEditImage currentImage = GetCurrentImage();

			IRenderable renderer = currentImage as IRenderable;

			// This check sits outside the try, so the exception reaches the caller rather than
			// producing a null preview.
			if ( renderer == null )
				throw new Exception( "Image data supplier does not implement IRenderable" );

			try 
			{
				RenderRequest req = new RenderRequest( "FormEditRedEyeChoicesController", 
					renderer, 
					new RenderRequest.RenderDoneHandler( PreviewRenderDone ),
					(uint)maxDimension );

				req.InputRes = ImageSize.screenSize;
				req.EditExclusions = EditNames.CreativeComposeName + "," + EditNames.TextName;

				RenderThread.Queue.Add( req );
			}
			catch
			{
				RaisePreviewReady( null );
			}
		}

		public override void HandlePrevious()
		{
			EndEditing( false );
			base.HandlePrevious();
		}

		public override bool HandleStartOver()
		{
			EndEditing( false );
			return base.HandleStartOver();
		}
		#endregion

		[ CLSCompliant( false ) ] 
		protected virtual void PreviewRenderDone( RenderRequest req, RenderDoneEventArgs renderInfo )
		{
			if ( req != null )
				req.OnRenderDone -= new RenderRequest.RenderDoneHandler( PreviewRenderDone );

			Image img = renderInfo.RenderedImage;
			// A local copy keeps the null check and the read on one value even if EndEditing
			// clears the field meanwhile.
			IEditFormHelper helper = _helper;

			if ( renderInfo.Status == RenderRequest.RenderState.done ) 
			{
				if ( helper != null )
					_numDefects = helper.ReadNamedIntParameter( AutomaticRedeyeHelperBase.parmNumDefectsFound );
			} 
			else
			{
				// A render that did not finish yields no image: any partial result is disposed and
				// null is raised.
				if ( img != null )
				{
					img.Dispose();
					img = null;
				}
			}

			RaisePreviewReady(img);
		}

		private void RaisePreviewReady( Image img )
		{
			if ( _previewReady != null )
				_previewReady(img);
		}

		#region member data

		private FormEditRedEyeChoices.PreviewReadyHandler _previewReady;

		private IEditFormHelper _helper;
		private IEditImage _editImage;
		private LoggingHelper _logger;

		/// <summary>
		/// This is set only by a successful render while a helper exists; otherwise it keeps its
		/// earlier value, starting at 0.
		/// </summary>
		private int _numDefects;
		#endregion
	}
}
