/*
 * Applies manual red-eye correction through an AREAV2 edit step that the user strengthens or
 * weakens one level at a time. BeginEditing adds the step to the current image, sets a cache point
 * and reads its levels. Each change to CorrectionValue converts the integer step to a double
 * level, places the correction centre on first use, writes the level and refreshes the cached
 * image. Pending corrections are accepted when the crop rectangle changes or when editing ends
 * with commit.
 */
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;


namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Controller for the manual red-eye correction edit.
	/// </summary>
	public class FormEditRedEyeController : FormEditPetEyeController
	{
      bool AREAPointSet;
      bool AREAAcceptNeeded;
      double AREACorrectionLevel = -1;
      double AREAMaxCorrectionLevel = -1;
      double AREAMinCorrectionLevel = -1;

      public FormEditRedEyeController( Navigator navigator )
         : base( navigator )
      {
      }

      public override bool ShowAutoRedeyeMessage
      {
         // Determine if we've done an Auto Red-eye fix.
         get
         {
            // True when the image's edit chain contains the auto red-eye edit named by
            // ImagingPrefsHelper.
            if( ( this.mImage != null ) && 
                ( this.mImage.EditIsInChain( Velneto.PM.AppObjects.ImagingPrefsHelper.AutoRedeyeEditName )))
            {
               return true;
            }
            else
            {
               return false;
            }
         }
      }


		public override void BeginEditing()
		{
			  mImage = GetCurrentImage();

			  //  put in another edit point so to be able to undo changes from AREAV2
			  mHelper = (this.mImage.BeginEdit2("AREAV2", Velneto.RetailPlatform.Imaging.Common.EditNames.CreativeComposeName + 
                                               "," + Velneto.RetailPlatform.Imaging.Common.EditNames.TextName)) as Velneto.RetailPlatform.Imaging.EditHelpers.BaseUserEditHelper;
			  mImage.AddEdit("AREAV2");
			  this.mImage.SetCachePoint();

			  _correctionRoiStack = new Stack<Roi>();
			  AREACorrectionLevel = (double)mHelper.ReadNamedDoubleParameter("ManualRedEyeCorrectionLevel");
			  AREAMaxCorrectionLevel = (double)mHelper.ReadNamedDoubleParameter("MaxDefectCorrectionLevel");
			  AREAMinCorrectionLevel = (double)mHelper.ReadNamedDoubleParameter("MinDefectCorrectionLevel");
			  // The integer scale used by the view runs from 0 to 10 and starts at 0.
			  mCorrection = 0;
			  mMaxCorrection = 10;
			  mMinCorrection = 0;
			  AREAPointSet = false;


			  this.CacheImage();
		}
		public override int CorrectionValue
		{
			get
			{
				return mCorrection;
			}
			set
			{
				// Configuration maps the integer step to the level written to the edit.
				double parsedState = ConvertIntCorrectionToDouble( value );

				// The centre is placed once per crop: the midpoint of the region from SetNewROI is
				// written as ManualRedEyeCenter, and CropRectChanged clears the flag.
				if( AREAPointSet == false )
				{
				  // setting a position for AREAV2 to calc RoI
				  Roi curRoi = this.SetNewROI();
				  NormalizedXYCoord coord = new NormalizedXYCoord( curRoi.XLoc + curRoi.Width / 2, curRoi.YLoc + curRoi.Height / 2 );
				  mHelper.WriteNamedEditParameter( "ManualRedEyeCenter", coord );
				  AREAPointSet = true;
				}
				// Marks a correction that still needs to be accepted.
				AREAAcceptNeeded = true;

				this.mHelper.WriteNamedDoubleParameter( "ManualRedEyeCorrectionLevel", parsedState );
				this.mCorrection = value;
				this.AREACorrectionLevel = parsedState;

				this.UpdateCachedImage();
			}
		}

		public override void MakeACorrection()
		{
			// increase by one to get proper level feedback
			this.CorrectionValue = this.mCorrection + 1;
		}
		public override Roi UndoLastCorrection()
		{
			// decrease by one to get proper level feedback
			this.CorrectionValue = this.mCorrection - 1;
			// Undo is carried out as a step down in level, so no region is returned.
			return null;
		}
		public override bool UndoAvailable
		{
			get 
			{ 
				// Undo is offered only above level 0.
				bool available = ( mCorrection > 0 ); 
				return available;
			}
		}

		public override void CropRectChanged()
		{
         // A new crop resets the level and forces a new centre on the next change; any pending
         // correction is accepted first.
         mCorrection = 0;
         AREAPointSet = false;

			//calls AREA Accept whenever the crop has been changed.
			if( true == AREAAcceptNeeded )
			{
				mHelper.WriteNamedBoolParameter( "AcceptManualRedEyeCorrection", true );
			}
			AREAAcceptNeeded = false;
		}

		public override void EndEditing( bool commit )
		{
			// A pending correction is accepted only on commit, and the flag is cleared either way
			// before the base class ends the edit.
			if( true == AREAAcceptNeeded )
			{
				if( true == commit )
				{
					mHelper.WriteNamedBoolParameter( "AcceptManualRedEyeCorrection", true );
				}
			}
			AREAAcceptNeeded = false;

			base.EndEditing( commit );
		}

		private double ConvertIntCorrectionToDouble( int correction )
		{
			// Looks up a double under the configuration key, passing the step's text as the second
			// argument.
			double retDouble = Cfg.GetDouble( "PetEyeCorrectionThreshold\\RedEyeCorrectionThreshold", correction.ToString() );
			return retDouble;
		}
	}
}
