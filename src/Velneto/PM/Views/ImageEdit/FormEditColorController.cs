/*
 * Runs a colour-shift edit form: BeginEditing takes the current image, opens a colour-shift edit
 * through a helper, reads the starting red, green and blue levels and adds the edit to the chain
 * if it is not already there. Each channel setter writes through the helper and keeps a local
 * copy, and Reset writes the entry levels back. Previews are rendered synchronously on the render
 * queue. EndEditing commits or discards and drops the image and helper, so the channel properties
 * need BeginEditing to have run first.
 */
using System;
using System.Drawing;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Input;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.PM.Views.ImageEdit
{

	public class FormEditColorController : EditFormBaseController, FormEditColor.IController
	{
		private IEditFormHelper mHelper;
		private IEditImage mImage;

		int mRedLevel;
		int mGreenLevel;
		int mBlueLevel;

		/// <summary>
		/// Captured once in BeginEditing; Reset writes them back through the setters so the helper
		/// receives them too.
		/// </summary>
		int mEntryRedLevel;
		int mEntryGreenLevel;
		int mEntryBlueLevel;

		public FormEditColorController( Navigator navigator ) : base( navigator ) {}

		#region FormEditColor.IController Members

		/// <summary>
		/// Bounds are read from the helper on every access, so they throw a NullReferenceException
		/// outside a BeginEditing/EndEditing session.
		/// </summary>
		public int MaxRed
		{
			get{ return mHelper.ReadNamedIntParameter( ParameterNames.MaxRed ); }
		}

		public int MinRed
		{
			get{ return mHelper.ReadNamedIntParameter( ParameterNames.MinRed ); }
		}

		public int Red
		{
			get { return mRedLevel; }
			set
			{
				// The helper is written first, so if the write throws, the local level keeps its
				// old value.
				mHelper.WriteNamedIntParameter( ParameterNames.Red, value );
				mRedLevel = value;
			}
		}

		public int MaxGreen
		{
			get	{ return mHelper.ReadNamedIntParameter( ParameterNames.MaxGreen ); }
		}

		public int MinGreen
		{
			get{ return mHelper.ReadNamedIntParameter( ParameterNames.MinGreen ); }
		}

		public int Green
		{
			get { return mGreenLevel; }
			set
			{
				mHelper.WriteNamedIntParameter( ParameterNames.Green, value );
				mGreenLevel = value;
			}
		}

		public int MaxBlue
		{
			get	{ return mHelper.ReadNamedIntParameter( ParameterNames.MaxBlue ); }
		}

		public int MinBlue
		{
			get{ return mHelper.ReadNamedIntParameter( ParameterNames.MinBlue ); }
		}

		public int Blue
		{
			get { return mBlueLevel; }
			set
			{
				mHelper.WriteNamedIntParameter( ParameterNames.Blue, value );
				mBlueLevel = value;
			}
		}

		public virtual void EnteringForm(){} // Doesn't attempt to cache current state

		public virtual System.Drawing.Image GetPreviewImage( int maxDimension )
		{
			IRenderable renderable = GetCurrentImage() as IRenderable;
			if( renderable == null )
				throw new Exception( "Image data supplier does not implement IRenderable" );
			
			RenderRequest renderRequest = new RenderRequest( "FormEditColorController", renderable, null, (uint) maxDimension, ImageSize.preview );

			System.Drawing.Image resultImg = null;
			// Uses the same creative-compose and text exclusions that BeginEditing passes to
			// BeginEdit2.
			renderRequest.EditExclusions = EditNames.CreativeComposeName + "," + EditNames.TextName;

			// Blocks until the render thread finishes; an image may come back even on failure,
			// hence the disposal below.
			bool result = RenderThread.Queue.AddAndWait(renderRequest, out resultImg);

			// Dispose the result if there was an error and we didn't get an image.
			if( ! result )
			{
				if( resultImg != null )
				{
					resultImg.Dispose();
					resultImg = null;
				}

				throw new Exception( "Error during synchronous render preview image." );
			}

			return resultImg;
		}

		public void BeginEditing()
		{
			mImage = GetCurrentImage();

			mHelper = mImage.BeginEdit2( EditNames.ColorShiftName, 
				EditNames.CreativeComposeName + "," + EditNames.TextName );

			mImage.SetCachePoint();

			mEntryRedLevel = mRedLevel = mHelper.ReadNamedIntParameter( ParameterNames.Red );
			mEntryGreenLevel = mGreenLevel = mHelper.ReadNamedIntParameter( ParameterNames.Green );
			mEntryBlueLevel = mBlueLevel = mHelper.ReadNamedIntParameter( ParameterNames.Blue );

			// Guards against adding a second colour-shift edit when one is already in the chain.
			if( ! mImage.EditIsInChain( EditNames.ColorShiftName ) )
				mImage.AddEdit();
		}

		public void EndEditing( bool commit )
		{
			if( commit )
				mImage.EndEdit( true );
			else 
				mImage.EndEdit( false );

			// After this, another EndEditing call without BeginEditing throws on the null image.
			mImage = null;
			mHelper = null;
		}

		public void Reset()
		{
			Red = mEntryRedLevel;
			Green = mEntryGreenLevel;
			Blue = mEntryBlueLevel;
		}

		#endregion

		#region Overrides

		public override void HandlePrevious()
		{
			// Uncommitted colour changes are discarded before navigating away.
			EndEditing( false );

			base.HandlePrevious();
		}

		public override bool HandleStartOver()
		{
			EndEditing( false );

			return base.HandleStartOver();
		}

		#endregion
	}
}
