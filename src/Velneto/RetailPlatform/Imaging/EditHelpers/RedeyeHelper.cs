using System;
using System.Collections;
using System.Text;
using System.Drawing;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Config;

using IMXIMAGECHAINHOLDERLib;
using IMXREDEYEREMOVALOPERATIONCTRLLib;
using IMXRESSELECTOPERATIONCTRLLib;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
	/// <summary>This class manages the workflow for manually removing red eye
	/// from one or more areas-of-interest within an image.</summary>
	/// 
	[Serializable]
	[System.CLSCompliant(false)]
	public class RedeyeHelper : BaseUserEditHelper,
		IImageEditHelper2, IDoNotAllowThumbnailRes, IImageEditHelper3, ISetParameter
	{
		#region Class-wide (shared) info
		
		public static readonly string parmRedEyeRegion = ParameterNames.RedEyeRegion;
		public static readonly string parmCorrectionVal = ParameterNames.CorrectionValue;
		public static readonly string parmMinCorrectionVal = ParameterNames.MinCorrectionValue;
		public static readonly string parmMaxCorrectionVal = ParameterNames.MaxCorrectionValue;

		public static readonly string parmAutoRedeye = "AREABeingApplied";
		public static readonly string parmAutoRedeyeExplicitlyAccepted = "AREA" + AutomaticRedeyeHelperBase.parmExplicitlyAccepted;
		public static readonly string parmAutoRedeyeExplicitlyRejected = "AREA" + AutomaticRedeyeHelperBase.parmExplicitlyRejected;
		public static readonly string parmAutoRedeyeNumDefects = "AREA" + AutomaticRedeyeHelperBase.parmNumDefectsFound;
		
		// legacy support....
		public static readonly string parmAREA = parmAutoRedeye;
		public static readonly string parmAREAExplicitlyAccepted = parmAutoRedeyeExplicitlyAccepted;
		public static readonly string parmAREAExplicitlyRejected = parmAutoRedeyeExplicitlyRejected;
		public static readonly string parmAREANumDefects = parmAutoRedeyeNumDefects;

		private static char[] comma = { ',' };
		private static EditConfigHelper mConfigData = null;
		private static string mRedeyeXformName = null;
		#endregion

		#region Private fields...
		private static string mXformName = "RE_ManualRedEyeCollection";
		private static string mResSelectName = "RE_ResSelect";
		
		public string AutoRedeyeEditName
		{
			get
			{
				if( mAutoRedeyeEditName == null )
				{
					mAutoRedeyeEditName = Config.Cfg.GetString( "AutoRedeyeSelector",
						"AutoRedeyeEditName", "OREO" );
				}
				
				return mAutoRedeyeEditName;
			}
		} // end of auto redeye edit name property

		private ArrayList mRedeyes;          // list of Redeye objects (CurrentState)
		[NonSerialized]
		private ArrayList mRevertRedeyes;    // list of Redeyes for Revert
		private bool mChanges;

		[NonSerialized]
		private TransformCollection mRedeyeCollectionXform = null;
		
		private string mAutoRedeyeEditName = null;
		[NonSerialized]
		private IEditFormHelper mAutoRedeyeHelper = null;
 		
		[NonSerialized]
		private IEditImage mEditContainer = null;  // provided by IImageEditHelper2 only
		
		private int mMaxCorrectionVal;
		private int mMinCorrectionVal;
	
		#endregion
	
	
		#region Constructors
		/// <summary>Initializes a new instance of this class
		/// using the default edit name ("ICE_REDEYE").</summary>
		/// <returns>New instance is created.</returns>
		public RedeyeHelper() : base( "ICE_REDEYE" )
		{
			mRedeyes = new ArrayList();
		} // end of default constructor

		/// <summary>Initializes a new instance of this class
		/// and associates it with a particular edit name.</summary>
		/// <param name="editName">Name to associate with this class instance.
		/// </param>
		/// <returns>New instance is created.</returns>
		public RedeyeHelper( string editName )  : base( editName )
		{
			mRedeyes = new ArrayList();
		} // end of single constructor
		#endregion
	
		#region IImageEditHelper Members

		public override void Init( string editName,
			IImageDataSupplier imageDataSupplier)
		{
			base.Init( editName, imageDataSupplier );

			EditConfigHelper.Button btn =
				ConfigData.FindByButtonName( parmCorrectionVal );

			if( btn == null )
			{
				throw new Exception( "Invalid configuration data: can't find Correction button data" );
			}

			mMaxCorrectionVal = btn.MaxValue;
			mMinCorrectionVal = btn.MinValue;
		} // end of method Init()

		public override void BeginEdit( object transformList )
		{
			// start a new revert region (the old one disappears at this point)
			mRevertRedeyes = new ArrayList( mRedeyes.Count );
			foreach( Redeye redeye in mRedeyes )
			{
				mRevertRedeyes.Add( new Redeye( redeye ) );
			}
			
			mChanges = false;

			Redeye tempRedeye = null;
			if( mRedeyes.Count == 0 )
			{
				// For now, we start each edit session with a "base ROI" that
				// covers the entire image, with correction value = zero.
				tempRedeye = new Redeye( 0.0, 0.0, 1.0, 1.0, 0 );
				mRedeyes.Add( tempRedeye );
			}
			else
			{
				// use (a copy of) the last ROI if it's not the base ROI,
				// otherwise just use it.
				tempRedeye = (Redeye)mRedeyes[mRedeyes.Count-1];
				if( tempRedeye.mCorrectionLevel != 0 )
				{
					// first copy the ROI as a new ROI...
					tempRedeye = new Redeye( tempRedeye );
					
					// ...then turn off correction for the new ROI
					tempRedeye.mCorrectionLevel = 0;
					
					// ...then put the new ROI in the list
					mRedeyes.Add( tempRedeye );
				}
			}

			GetTransformsForEditing( (ITransformList)transformList );
			base.BeginEdit( transformList );
		} // end of method BeginEdit(transformList)

		public override void EndEdit( bool bCommit )
		{
			base.EndEdit( bCommit );

			if( bCommit == false )
			{
				// User cancelled
				
				// revert back to the values at the start of this editing session
				mRedeyes = mRevertRedeyes;
				mRevertRedeyes = null;

				if( mChanges )
				{
					mChanges = false;
					if( mInChain )
					{
						if( mRedeyeCollectionXform != null )
						{
							SetupRedeyeCollection( mRedeyeCollectionXform, false );
						}
					}
				}
			}
			
			if( mRedeyes.Count == 1 )
			{
				Redeye redeye = (Redeye)mRedeyes[0];
				if( redeye.mXLoc == 0.0
					&& redeye.mYLoc == 0.0
					&& redeye.mWidth == 1.0
					&& redeye.mHeight == 1.0
					&& redeye.mCorrectionLevel == 0 )
				{
					mRedeyes.Clear();
				}
			}

			mAutoRedeyeHelper = null;
			mEditContainer = null;
			DiscardTransformReferences();
		} // end of method EndEdit()

		public override void DiscardTransformReferences()
		{
			if( mRedeyeCollectionXform != null )
			{
				ITransform ixRedeyeCollection = mRedeyeCollectionXform;
				mRedeyeCollectionXform = null;
				ixRedeyeCollection.Release();
			}
		} // end of method DiscardTransformReferences()

		public override void GetTransformsForEditing(ITransformList transformList)
		{
			DiscardTransformReferences(); // just to be safe
			if( transformList != null )
			{
				mRedeyeCollectionXform = (TransformCollection)transformList[mXformName];
			}
		} // end of method GetTransformsForEditing()

		public override bool EditValuesChanged
		{
			get
			{
				if( AreModifying == false )
				{
					return false;
				}
				
				return mChanges;
			}
		} // end of EditValuesChanged property

		public override string GetSummary( int indentCount )
		{
			string indent = "";
			if( indentCount > 0 )
			{
				indent = string.Format( "{0," + indentCount.ToString() + "}", "" );;
			}

			const int additionalIndent = 4;

			StringBuilder summary = new StringBuilder();
			summary.Append( indent );
			summary.Append( "RedeyeHelper\n" );
			summary.Append( base.GetSummary( indentCount + additionalIndent ) );
			
			indent += "    ";
			summary.Append( "\n" );

			summary.Append( indent );
			summary.Append( "MaxCorrectionVal = " );
			summary.Append( mMaxCorrectionVal.ToString() );
			summary.Append( "\n" );
			
			summary.Append( indent );
			summary.Append( "MinCorrectionVal = " );
			summary.Append( mMinCorrectionVal.ToString() );
			summary.Append( "\n" );
			
			summary.Append( indent );
			summary.Append( "Redeye List = " );
			if( mRedeyes == null )
			{
				summary.Append( "null" );
			}
			else
			{
				summary.Append( "\n" );
				summary.Append( indent );
				summary.Append( "{\n" );
				foreach( Redeye redeye in mRedeyes )
				{
					summary.Append( redeye.GetSummary( indentCount + (2 * additionalIndent) ) );
					summary.Append( "\n" );
				}
				summary.Append( indent );
				summary.Append( "}" );
			}

			if( AreModifying )
			{
				summary.Append( "\n" );
				summary.Append( indent );
				summary.Append( "Changes = " );
				summary.Append( mChanges.ToString() );
				
				summary.Append( "\n" );
				summary.Append( indent );
				summary.Append( "Revert List = " );
				if( mRevertRedeyes == null )
				{
					summary.Append( "null" );
				}
				else
				{
					summary.Append( "\n" );
					summary.Append( indent );
					summary.Append( "{\n" );
					foreach( Redeye redeye in mRevertRedeyes )
					{
						summary.Append( redeye.GetSummary( indentCount + (2 * additionalIndent) ) );
					}
					summary.Append( "\n" );
					summary.Append( indent );
					summary.Append( "}" );
				}
				
				summary.Append( "\n" );
				summary.Append( indent );
				summary.Append( "TransformCollection = " );
				if( mRedeyeCollectionXform != null )
				{
					summary.Append( "{...,Count=" );
					summary.Append( mRedeyeCollectionXform.Count.ToString() );
					summary.Append( "}" );
				}
				else
				{
					summary.Append( "null" );
				}
				
				summary.Append( "\n" );
				summary.Append( indent );
				summary.Append( "AutoRedeyeEditHelper = " );
				if( mAutoRedeyeHelper != null )
				{
					IImageEditHelper redeyeHelper = (IImageEditHelper)mAutoRedeyeHelper;
					if( redeyeHelper.InChain )
					{
						summary.Append( "{" + AutoRedeyeEditName );
						if( redeyeHelper is AutomaticRedeyeHelper )
						{
							summary.Append( ",CorrectionVal=" );
							summary.Append( mAutoRedeyeHelper.ReadNamedIntParameter(
								AutomaticRedeyeHelperAREABase.parmCorrectionVal ).ToString() );
						}
						summary.Append( "}" );
					}
					else
					{
						summary.Append( "{" + AutoRedeyeEditName + ",NotInChain}" );
					}
				}
				else
				{
					summary.Append( "null" );
				}
				
				summary.Append( "\n" );
				summary.Append( indent );
				summary.Append( "EditContainer = " );
				if( mEditContainer != null )
				{
					summary.Append( "{...}" );
				}
				else
				{
					summary.Append( "null" );
				}
			} // end of if currently in edit

			return summary.ToString();
		} // end of method GetSummary()

		#endregion IImageEditHelper Members


		#region IHaveEditParameters Members

		public override void WriteNamedBoolParameter( string parmName, bool parmValue )
		{
			if( AreModifying == false )
			{
				throw new InvalidOperationException(
					"Parameter values may not be changed except during an edit session (i.e., between calls to BeginEdit and EndEdit)."
					);
			}

			if( parmName == null || parmName.Length == 0 )
			{
                throw new System.ArgumentNullException(
                    parmName,
					"Null or empty string passed to RedeyeHelper.WriteNamedBoolParameter"
					);
			}
			
			if( parmName == parmAutoRedeye )
			{
				IImageEditHelper autoRedeyeEdit = (IImageEditHelper)mAutoRedeyeHelper;
				
				if( parmValue )
				{
					if( autoRedeyeEdit is AutomaticRedeyeHelper )
					{
						// adjust the AREA correction level to a "typical" value...
						int defAreaLevel = Config.Cfg.GetInt( "Redeye", "AREACorrectionVal", -1 );
						if( defAreaLevel < 0 )
						{
							defAreaLevel = mAutoRedeyeHelper.ReadNamedIntParameter(
								AutomaticRedeyeHelperAREABase.parmMaxCorrectionVal );
						}

						// now set the adjusted correction level back into the AREA structure
						mAutoRedeyeHelper.WriteNamedIntParameter(
							AutomaticRedeyeHelperAREABase.parmCorrectionVal,
							defAreaLevel );
					}

					if( autoRedeyeEdit.InChain == false )
					{
						mEditContainer.AddEdit( AutoRedeyeEditName );
						mChanges = true;
					}
					else if( autoRedeyeEdit.EditValuesChanged )
					{
						mChanges = true;
					}
				}
				else if( autoRedeyeEdit.InChain )
				{
					mEditContainer.RemoveEdit( AutoRedeyeEditName );
					mChanges = true;
				}

				return;
			} // end is setting AutoRedeye state
			
			if( parmName == parmAutoRedeyeExplicitlyAccepted )
			{
				mAutoRedeyeHelper.WriteNamedBoolParameter( AutomaticRedeyeHelperBase.parmExplicitlyAccepted, parmValue );
				IImageEditHelper imageEdit = (IImageEditHelper)mAutoRedeyeHelper;
				if( imageEdit.EditValuesChanged == true )
				{
					mChanges = true;
				}

				return;
			} // end is for IMX

			if( parmName == parmAutoRedeyeExplicitlyRejected )
			{
				mAutoRedeyeHelper.WriteNamedBoolParameter( AutomaticRedeyeHelperBase.parmExplicitlyRejected, parmValue );
				IImageEditHelper imageEdit = (IImageEditHelper)mAutoRedeyeHelper;
				if( imageEdit.EditValuesChanged == true )
				{
					mChanges = true;
				}

				return;
			} // end is for IMX
			
			throw new ArgumentException(
				"The parameter name \"" + parmName + "\" is not recognized by RedeyeHelper.WriteNamedBoolParameter",
				parmName
				);
		} // end of method WriteNamedBoolParameter()

		public override bool ReadNamedBoolParameter( string parmName )
		{
			if( parmName == null || parmName.Length == 0 )
			{
                throw new System.ArgumentNullException(
                    parmName,
					"Null or empty string passed to RedeyeHelper.ReadNamedBoolParameter"
					);
			}
			
			if( AreModifying == false )
			{
				throw new InvalidOperationException(
					"Parameter values associated with AREA can only be read during an edit session (i.e., between calls to BeginEdit and EndEdit)."
					);
			}
			
			if( parmName == parmAutoRedeye )
			{
				IImageEditHelper autoRedeyeHelper = (IImageEditHelper)mAutoRedeyeHelper;
				if( autoRedeyeHelper.InChain == false )
				{
					return false;
				}
				else if( autoRedeyeHelper is AutomaticRedeyeHelper )
				{
					// Special case: AREA "correction" values: 1-3
					int areaCorrectionVal = mAutoRedeyeHelper.ReadNamedIntParameter(
						AutomaticRedeyeHelperAREABase.parmCorrectionVal );
					if( areaCorrectionVal == 0 )
					{
						return false;
					}
				}

				return true;
			} // end is for auto redeye
			
			if( parmName == parmAutoRedeyeExplicitlyAccepted )
			{
				return mAutoRedeyeHelper.ReadNamedBoolParameter(
					AutomaticRedeyeHelperBase.parmExplicitlyAccepted );
			}

			if( parmName == parmAutoRedeyeExplicitlyRejected )
			{
				return mAutoRedeyeHelper.ReadNamedBoolParameter(
					AutomaticRedeyeHelperBase.parmExplicitlyRejected );
			}

			throw new ArgumentException(
				"The parameter name \"" + parmName + "\" is not recognized by RedeyeHelper.ReadNamedBoolParameter",
				parmName
				);
		} // end of method ReadNamedBoolParameter

		public override void WriteNamedIntParameter( string parmName, int parmValue )
		{
			if( AreModifying )
			{
				if( parmName == parmCorrectionVal )
				{
					if( parmValue != 0 )
					{
						if( parmValue < mMinCorrectionVal
							|| parmValue > mMaxCorrectionVal )
						{
							throw new ArgumentException(
								"RedeyeHelper.WriteNamedIntParameter(\"" + parmName + "\"," 
								+ parmValue.ToString()
								+ "): the parameter value must be zero or it must be in the range "
								+ mMinCorrectionVal.ToString() + " through "
								+ mMaxCorrectionVal.ToString(),
								"parmValue" );
						}
					
					}
					Redeye lastRedeye = (Redeye)mRedeyes[mRedeyes.Count-1];
					if( parmValue == 0 )
					{
						if( lastRedeye.mCorrectionLevel != 0 )
						{
							if( mRedeyeCollectionXform != null )
							{
								RemoveLastRedeyeOp( mRedeyeCollectionXform );
							}

							lastRedeye.mCorrectionLevel = 0;
							mChanges = true;
						} // end of if last is now non-zero
					}
					else // new correction value is non-zero
					{
						if( lastRedeye.mCorrectionLevel == 0 )
						{
							lastRedeye.mCorrectionLevel = parmValue;
							mChanges = true;
							if( mRedeyeCollectionXform != null )
							{
								string errMsg =
									AddRedeyeOpToCollection(
                                    lastRedeye, mRedeyeCollectionXform, false );
								lastRedeye.mOK = (errMsg == null);
								if( lastRedeye.mOK == false )
								{
									StringBuilder msg = new StringBuilder();
									msg.Append( "Error creating or initializing manual " );
									msg.Append(	"red-eye removal transform or adding " );
									msg.Append( "it to the collection. ROI = (" );
									msg.Append( lastRedeye.mXLoc );
									msg.Append( "," );
									msg.Append( lastRedeye.mYLoc );
									msg.Append( ") " );
									msg.Append( lastRedeye.mWidth );
									msg.Append( " x " );
									msg.Append( lastRedeye.mHeight );
									msg.Append( "  CorrectionLevel = " );
									msg.Append( lastRedeye.mCorrectionLevel );
									msg.Append( "  Error String = " );
									msg.Append( errMsg );
									throw new Exception( msg.ToString() );
								}
							} // end of if editing according to fulfillment collections
						}
						else if( lastRedeye.mCorrectionLevel != parmValue )
						{
							mChanges = true;
							lastRedeye.mCorrectionLevel = parmValue;
							lastRedeye.mOK = true;
							if( mRedeyeCollectionXform != null )
							{
								lastRedeye.mOK = UpdateCorrectionLevelOnLastRedeyeOp( parmValue );
							}
							
							if( lastRedeye.mOK == false )
							{
								StringBuilder msg = new StringBuilder();
								msg.Append( "Error updating correction level on " );
								msg.Append(	"red-eye removal transform. ROI = (" );
								msg.Append( lastRedeye.mXLoc );
								msg.Append( "," );
								msg.Append( lastRedeye.mYLoc );
								msg.Append( ") " );
								msg.Append( lastRedeye.mWidth );
								msg.Append( " x " );
								msg.Append( lastRedeye.mHeight );
								msg.Append( "  CorrectionLevel = " );
								msg.Append( lastRedeye.mCorrectionLevel );
								throw new Exception( msg.ToString() );
							}
						} // end of if last is already non-zero
					}
				}
				else
				{
					throw new ArgumentException(
						"RedeyeHelper.WriteNamedIntParameter: the parameter name \""
						+ parmName + "\" is invalid.",
						"parmName"
						);
				}
			} // end of if modifying
			else
			{
				throw new InvalidOperationException(
					"Parameter values may not be changed except during an edit session." );
			}
		} // end of method WriteNamedParameter

		public override int ReadNamedIntParameter( string parmName )
		{
			if( parmName == parmMinCorrectionVal )
			{
				return mMinCorrectionVal;
			}

			if( parmName == parmMaxCorrectionVal )
			{
				return mMaxCorrectionVal;
			}

			if( parmName == parmCorrectionVal )
			{
				if( mRedeyes.Count == 0 )
				{
					return 0;
				}
				Redeye redeye = (Redeye)mRedeyes[mRedeyes.Count - 1];
				return redeye.mCorrectionLevel;
			} // end is command to read correction level

			if( parmName == parmAutoRedeyeNumDefects )
			{
				if( mAutoRedeyeHelper == null )
				{
					return -1;
				}
				else
				{
					return mAutoRedeyeHelper.ReadNamedIntParameter( AutomaticRedeyeHelperBase.parmNumDefectsFound );
				}
			} // end is command to read number of redeye defects found

			throw new ArgumentException(
				"The parameter name is invalid.",
				parmName );
		} // end of method ReadNamedParameter

		/// <summary>Sets the region of interest (ROI) to which manual redeye correction
		/// should be applied.</summary>
		/// <param name="parmName">The name of the parameter to be set.</param>
		/// <param name="parmValue">An Roi structure containing the new ROI information.</param>
		/// <returns>Nothing returned.</returns>
		public override void WriteNamedRoiParameter( string parmName, Roi parmValue )
		{
			if( parmName == parmRedEyeRegion )
			{
				if( AreModifying )
				{
					// check to see if only the "base ROI" is active, i.e., there
					// has been no change to the value of mCorrectionLevel since
					// the editing session began...
					Redeye lastRedeye = null;
					if( mRedeyes.Count > 0 )
					{
						lastRedeye = (Redeye)mRedeyes[mRedeyes.Count-1];
						if( lastRedeye.mCorrectionLevel == 0 )
						{
							// reuse the current ROI since it's basically empty
							lastRedeye.mXLoc = (float)parmValue.XLoc;
							lastRedeye.mYLoc = (float)parmValue.YLoc;
							lastRedeye.mWidth = (float)parmValue.Width;
							lastRedeye.mHeight = (float)parmValue.Height;
							lastRedeye.mOK = true;
							return;
						}
					}
					// create a new region
					lastRedeye = new Redeye(
						parmValue.XLoc,
						parmValue.YLoc,
						parmValue.Width,
						parmValue.Height,
						0 );
					mRedeyes.Add( lastRedeye );
				}
				else
				{
					throw new InvalidOperationException(
						"Parameter values may not be changed when not in an edit session." );
				}
			}
			else
			{
				throw new ArgumentException(
					"The parameter name is invalid.",
					parmName );
			}
		} // end of method WriteNamedParameter

		/// <summary>Reads the current region of interest information from the
		/// edit handler.
		/// </summary>
		/// <param name="parmName">The name of the parameter to be read.</param>
		/// <returns>The ROI value is returned in an Roi structure.</returns>
		public override Roi ReadNamedRoiParameter( string parmName )
		{
			if( parmName == parmRedEyeRegion )
			{
				if( mRedeyes.Count == 0 )
				{
					return new Roi();
				}
				else
				{
					Redeye redeye = (Redeye)mRedeyes[mRedeyes.Count-1];
					return new Roi(
						redeye.mXLoc,
						redeye.mYLoc,
						redeye.mWidth,
						redeye.mHeight
						);
				}
			}
			else
			{
				throw new ArgumentException(
					"The parameter name is invalid.",
					parmName );
			}
		} // end of method ReadNamedRoiParameter

		public override EditParameterDescription[] Parameters
		{
			get
			{
				return new EditParameterDescription[] {
					new EditParameterDescription( parmAutoRedeye, typeof(System.Boolean), false ),
					new EditParameterDescription( parmAutoRedeyeExplicitlyAccepted, typeof( System.Boolean), false ),
					new EditParameterDescription( parmAutoRedeyeExplicitlyRejected, typeof( System.Boolean), false ),
					
					new EditParameterDescription( parmCorrectionVal, typeof(System.Int32), false ),
					new EditParameterDescription( parmMaxCorrectionVal, typeof(System.Int32), true ),
					new EditParameterDescription( parmMinCorrectionVal, typeof(System.Int32), true ),
					new EditParameterDescription( parmRedEyeRegion, typeof(Roi), false ),
					new EditParameterDescription( parmAutoRedeyeNumDefects, typeof(System.Int32), true )
				};
			}
		} // end of Parameters property

		#endregion IHaveEditParameters Members


		#region IImxTransformChainHelper Members

		public override void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, 
                                                string editExclusions)
		{
            if (CSV.Contains(editExclusions, Name))
            {
                return;
            } // end if the edit is excluded

            xformList.Add(mXformName);
		} // end of method IdentifyTransforms

		public override void InitTransforms(ITransformList xformList, ImageSize sourceRes, 
                                            string editExclusions)
		{
            if (CSV.Contains(editExclusions, Name))
            {
                return;
            } // end if the edit is excluded

			TransformCollection collection = null;
			try
			{
				collection = (TransformCollection)xformList[mXformName];
				SetupRedeyeCollection( collection, xformList.IsForFulfillment );
			}
			finally
			{
				if( collection != null )
				{
					collection.Release();
					collection = null;
				}
			}
		} // end of method InitTransforms

		#endregion


		#region implementation (private methods for transform details)

		/// <summary>Generic config data structure.</summary>
		private EditConfigHelper ConfigData
		{
			get
			{
				if( mConfigData == null )
				{
					EditConfigHelper configData = new EditConfigHelper("RedeyeConfig");					
					mConfigData = configData;
				}

				return mConfigData;
			} // end of getter for ConfigData property
		} // end of ConfigData property

		private string RedeyeXformName
		{
			get
			{
				if( mRedeyeXformName == null )
				{
					mRedeyeXformName = ConfigData.IMXName;
				}

				return mRedeyeXformName;
			} // end of getter for RedeyeXformName property
		} // end of RedeyeXformName property

		private void SetupRedeyeCollection( TransformCollection collection,
			bool bForFulfillment )
		{
			// first wipe out everything...	
			while( collection.Count > 0 )
			{
				collection.RemoveAt( collection.Count - 1 );
			}

			// then add the enabled red-eye removal operations...
			foreach( Redeye redeye in mRedeyes )
			{
				redeye.mOK = (AddRedeyeOpToCollection( redeye, collection, bForFulfillment ) == null);
			}

			// and don't even think of doing red-eye removal without
			// something to define the output res
			if( collection.Count == 0 && bForFulfillment == false )
			{
				InsertResSelectIntoCollection( collection, bForFulfillment );
			}
		} // end of method SetupRedeyeCollection()

		private void InsertResSelectIntoCollection( TransformCollection collection,
			bool bForFulfillment )
		{
			ITransform xform = null;
			try
			{
				bool bForceFullRes = true;
				if( bForFulfillment )
				{
					bForceFullRes = Cfg.GetBool( "Redeye",
						"ForceFullResDuringFulfillment", true );
				}
				
				if( bForceFullRes )
				{
					xform = TransformPool.CheckOut( mResSelectName );
					if( xform == null )
					{
						throw new Exception( "TransformPool.CheckOut(\"" + mResSelectName + "\") returned null" );
					}

					IImxResSelectOperation resSelect = xform.Xform as IImxResSelectOperation;
					resSelect.UseFixedResolution = false;
					resSelect.RelativeResolution = 0;  // 0=>full res
					collection.Add( xform );

					if( bForFulfillment == false )
					{
						// Reduce the resolution so that the preview image won't be so big...
						// Get full res...
						int fullHorzRes = resSelect.GetHorzResolution( 0, 0 );
						int fullVertRes = resSelect.GetVertResolution( 0, 0 );
						
						// one step down from full res (a convenience to speed up redeye calcs)
						resSelect.RelativeResolution = -1;
						int oneStepDownFromFullHorzRes = resSelect.GetHorzResolution( 0, 0 );
						int oneStepDownFromFullVertRes = resSelect.GetVertResolution( 0, 0 );

						int minRes = Config.Cfg.GetInt( "Redeye", "MinPreviewRes", 500 );

						while( oneStepDownFromFullHorzRes != fullHorzRes
							|| oneStepDownFromFullVertRes != fullVertRes )
						{
							if( oneStepDownFromFullHorzRes > minRes
								&& oneStepDownFromFullVertRes > minRes )
							{
								// OK, we're good to go
								break;
							}
							else
							{
								// resolution too low, try next higher resolution...
								resSelect.RelativeResolution = resSelect.RelativeResolution + 1;
								oneStepDownFromFullHorzRes = resSelect.GetHorzResolution( 0, 0 );
								oneStepDownFromFullVertRes = resSelect.GetVertResolution( 0, 0 );
							}
						} // end to find acceptable use-fixed setting
					} // end adjust resolution if for edit
				} // end if ensure there's something to define the output res
			}
			finally
			{
				if( xform != null )
				{
					xform.Release();
					xform = null;
				}
			}
		}

		/// <summary>Returns null if successful, otherwise an error message is returned.</summary>
		private string AddRedeyeOpToCollection( Redeye redeye,
			TransformCollection collection, bool bForFulfillment )
		{
			redeye.mOK = false;
			if( redeye.mCorrectionLevel == 0 )
			{
				redeye.mOK = true;
				return null;
			}
			
			ITransform xform = null;

			if( collection.Count == 0 )
			{
				InsertResSelectIntoCollection( collection, bForFulfillment );
			} // end if nothing defines the output res so we add it

			try
			{
				try
				{
					xform = TransformPool.CheckOut( RedeyeXformName );
				}
				catch( Exception e )
				{
					string rtnVal = "EXCEPTION when checking transform \""
						+ (RedeyeXformName != null ? RedeyeXformName : "null")
						+ "\" out of transform pool: " + e.ToString();
					return rtnVal;
				}
				
				IImxRedeyeRemovalOperation redeyeOp = null;
				try
				{
					redeyeOp = (IImxRedeyeRemovalOperation)xform.Xform;
				}
				catch( Exception e )
				{
					string rtnVal = "EXCEPTION when getting IImxRedeyeRemovalOperation"
						+ " from transform wrapper for transform \""
					 + RedeyeXformName + "\": " + e.ToString();
					return rtnVal;
				}
				
				float correctionLevel = 0.0f;
				try
				{
					correctionLevel = (float)ReadButtonValue( parmCorrectionVal,
						ConfigData, redeye.mCorrectionLevel );
				}
				catch( Exception e )
				{
					string rtnVal = "EXCEPTION when getting \"button value\""
						+ " for correction level " + redeye.mCorrectionLevel.ToString()
						+ ": " + e.ToString();
					return rtnVal;
				}

				try
				{
					redeyeOp.RedRatio = correctionLevel;
				}
				catch( Exception e )
				{
					string rtnVal = "EXCEPTION when setting IImxRedeyeRemovalOperation.RedRatio to "
						+ correctionLevel.ToString()
						+ ": " + e.ToString();
					return rtnVal;
				}

				try
				{
					redeyeOp.AddRegion( redeye.mXLoc, redeye.mYLoc,
						redeye.mWidth, redeye.mHeight );
				}
				catch( Exception e )
				{
					string rtnVal = "EXCEPTION when calling IImxRedeyeRemovalOperation.AddRegion("
						+ redeye.mXLoc.ToString()
						+ ", " + redeye.mYLoc.ToString()
						+ ", " + redeye.mWidth.ToString()
						+ ", " + redeye.mHeight.ToString()
						+ "): " + e.ToString();
					return rtnVal;
				}

				try
				{
					if( bForFulfillment )
					{
						// Put ROI information in the label for 3up fulfillment...
						StringBuilder label = new StringBuilder();
						label.Append( '%' );
						label.Append( redeyeOp.Label );
						label.Append( '%' );
						label.Append( redeye.mXLoc );
						label.Append( ',' );
						label.Append( redeye.mYLoc );
						label.Append( ',' );
						label.Append( redeye.mWidth );
						label.Append( ',' );
						label.Append( redeye.mHeight );
						redeyeOp.Label = label.ToString();
					} // end if setting marker label for 3-up fulfillment
				}
				catch( Exception e )
				{
					string rtnVal = "EXCEPTION when setting IImxRedeyeRemovalOperation.Label: "
						+ e.ToString();
					return rtnVal;
				}

				try
				{
					collection.Add( xform );
					redeye.mOK = true;
				}
				catch( Exception e )
				{
					string rtnVal = "EXCEPTION when adding IImxRedeyeRemovalOperation"
						+ " to transform collection: " + e.ToString();
					return rtnVal;
				}
			} // end of try-catch block (outer)
			catch( Exception e )
			{
				string rtnVal = "UNEXPECTED EXCEPTION in outer try/catch: " + e.ToString();
				return rtnVal;
			}
			finally
			{
				if( xform != null )
				{
					xform.Release();
					xform = null;
				}
			}

			return null;
		} // end of method AddRedeyeOpToCollection()

		/// <summary>Change correction level on the last red-eye removal operation
		/// in the operation collection (as distinguished from the ROI or
		/// coordinate operation).</summary>
		/// <param name="newCorrectionLevel">The new correction level.</param>
		/// <returns>True if sucessful, otherwise false.</returns>
		private bool UpdateCorrectionLevelOnLastRedeyeOp( int newCorrectionLevel )
		{
			if( mRedeyeCollectionXform.Count < 2 )
			{
				throw new Exception(
					"RedeyeHelper.UpdateCorrectionLevelOnLastRedeyeOp called"
					+ " when there are no red-eye ops in the collection" );
			}

			ITransform xform = null;
			try
			{
				xform = mRedeyeCollectionXform.GetXform( mRedeyeCollectionXform.Count - 1 );
				
				IImxRedeyeRemovalOperation redeyeOp = (IImxRedeyeRemovalOperation)xform.Xform;
				redeyeOp.RedRatio = (float)ReadButtonValue( parmCorrectionVal,
					ConfigData, newCorrectionLevel );
			}
			catch( Exception e )
			{
				e.ToString(); // for debug breakpoint convenience...
				return false;
			}
			finally
			{
				if( xform != null )
				{
					xform.Release();
					xform = null;
				}
			}

			return true;
		} // end of method UpdateCorrectionLevelOnLastRedeyeOp()

		/// <summary>Remove the last red-eye removal operation from
		/// a transform collection (as distinguished from the ROI or
		/// coordinate operation)</summary>
		/// <param name="collection">Which collection to change.</param>
		private void RemoveLastRedeyeOp( TransformCollection collection )
		{
			if( collection.Count < 2 )
			{
				throw new Exception(
					"RedeyeHelper.RemoveLastRedeyeOp called when there are no red-eye ops in the collection" );
			}
			collection.RemoveAt( collection.Count - 1 );
		} // end of method RemoveLastRedeyeOp()

		#endregion implementation (private methods for transform details)

		
		#region IImageEditHelper2 Members

		public void BeginEdit2( IEditImage editContainer, object transformList )
		{
			mEditContainer = editContainer;
			BeginEdit( transformList );

			mAutoRedeyeHelper =
				(IEditFormHelper)editContainer.GetEdit( AutoRedeyeEditName );
		} // end of BeginEdit2 method

		public void BeginEditComplete()
		{
			IImageEditHelper helper = (IImageEditHelper)mAutoRedeyeHelper;

			if( helper.OriginalState != EditHelperOriginalState.InChain )
			{
				mEditContainer.RemoveEdit( AutoRedeyeEditName );
			}
		} // end of BeginEditComplete() method

		public string ConcurrentEdits
		{
			get
			{
				return AutoRedeyeEditName;
			}
		} // end of ConcurrentEdits property

		#endregion

		#region IDoNotAllowThumbnailRes Members

		public bool DoNotAllowThumbnailRes
		{
			get
			{
				return true;
			}
		} // end of DoNotAllowThumbnailRes property

		#endregion


		#region LoggableModification

		public override bool LoggableModification
		{
			get
			{
				foreach( Redeye redeye in mRedeyes )
				{
					if( redeye != null && redeye.mCorrectionLevel != 0 )
					{
						return true;
					}
				}

				return false;
			} // end of LoggableModification getter method
		} // end of LoggableModification property

		#endregion LoggableModification

		#region LoadFromChain implementation

		// Returns false if red-eye info not found in transform collection
		// throws exception if unexpected error occurs.
		public bool LoadFromChain( IImxImgChain2 imageChainHolder, IImageSource src,
			object order, object busObj, object editOpsOnImageCollection )
		{
			IMXRESSELECTOPERATIONCTRLLib.IImxTransform xform = FindTransform( imageChainHolder,
				mXformName + "_EXIT");
			if( xform == null )
			{
				return false;
			}
			
			if( mRedeyes == null )
			{
				mRedeyes = new ArrayList();
			}
			else if( mRedeyes.Count > 0 )
			{
				mRedeyes.Clear();
			}
			
			string prefix = "%" + RedeyeXformName + "%";
			string label;
			xform = GetUpstreamTransform( xform, imageChainHolder, out label );
			while( label != null )
			{
				if( label.StartsWith( prefix ) == false )
				{
					break;
				}

				string[] coordinates =
					label.Substring( prefix.Length ).Split( comma );
				if( coordinates.Length != 4 )
				{
					throw new Exception(
						"Unexpected label format"
						+ " for manual red-eye removal"
						+ " transform (label = \""
						+ label + "\")" );
				}
				float x = float.Parse( coordinates[0] );
				float y = float.Parse( coordinates[1] );
				float width = float.Parse( coordinates[2] );
				float height = float.Parse( coordinates[3] );

				IImxRedeyeRemovalOperation redeyeOp = (IImxRedeyeRemovalOperation)xform;
				int correctionLevel =
					ReadParmValue( parmCorrectionVal, ConfigData,
					(float)redeyeOp.RedRatio );

				Redeye redeye = new Redeye( x, y, width, height, correctionLevel );
				
				if( mRedeyes.Count == 0 )
				{
					mRedeyes.Add( redeye );
				}
				else
				{
					// Maintain the order of red-eye operations by creation time,
					// i.e., just as they were in the transform collection.
					// Note that GetUpstreamTransform is being called to get
					// the label above while iterating back from the end of
					// the transform collection as distinguished from the
					// usual algorithm that iterates from the beginning to
					// end of the collection.
					mRedeyes.Insert( 0, redeye );
				}

				xform = GetUpstreamTransform( xform, imageChainHolder,
					out label );
			}
			
			if( mRedeyes.Count == 0 )
			{
				return false;
			}
			
			UpdateCachedBusObjReferencesDuringLoad( order,
                                                    busObj,
                                                    editOpsOnImageCollection );
			return true;
		} // end of LoadFromChain method

		#endregion LoadFromChain implementation

		#region ConvertToROX
		
		public override object ConvertToROXObject( ROX.Order order, object relatedObj,
			ROX.SessionData sessionData, ICheckConversionCancellation check,
			out ConversionErrorType err )
		{
			err = ConversionErrorType.NoError;
			
			// Create the EditCycle element and the essential proto
			// properties exiting here and now...
			ROX.EditCycle editCycle = new ROX.EditCycle();
			UpdateEditCycleWithUserAppliedSetting( editCycle );
			editCycle.Commit = true;
			editCycle.Renderable = true;
			editCycle.Name = new string[1];
			editCycle.Name[0] = Name;

			int nextOp = 0;

			int numOps = 0;
			if( mRedeyes != null )
			{
				numOps += (2 * mRedeyes.Count); // ROI and Level for each
			}
			if( InChain == false )
			{
				// Turn off the edit if not in chain...
				// This is needed, for example, to deal with the situation
				// in which one of the container's "named edits remain active
				// until turned off via null <op> element" has a value that
				// is active after the user has added RedeyeHelper to the image.
				numOps++;
			}
			
			if( numOps > 0 )
			{
				editCycle.Op = new ROX.EditOp[numOps];

				if( mRedeyes != null )
				{
					for( int i = 0; i < mRedeyes.Count; i++ )
					{
						Redeye currRedeye = (Redeye)mRedeyes[i];
						editCycle.Op[nextOp] = new ROX.EditOp();
						editCycle.Op[nextOp].Name = parmRedEyeRegion;
						editCycle.Op[nextOp++].Value =
							new Roi( currRedeye.mXLoc, currRedeye.mYLoc,
							currRedeye.mWidth, currRedeye.mHeight ).ToString();
						
						editCycle.Op[nextOp] = new ROX.EditOp();
						editCycle.Op[nextOp].Name = parmCorrectionVal;
						editCycle.Op[nextOp++].Value =
							currRedeye.mCorrectionLevel.ToString();
					}	
				} // end if there's RE-specific part of ROX to add

				if( InChain == false )
				{
					editCycle.Op[nextOp] = new ROX.EditOp();
					editCycle.Op[nextOp].Type = ROX.EditOpType.Remove;
				}
			} // end if we're adding some remove/awake stuff
			 
			return editCycle;
		} // end of ConvertToROX

		/// <summary>Associates parameter values with an already initialized edit object.
		/// This method supports low-level initialization of edit objects, typically in
		/// RAW Image Data.</summary>
		/// <param name="paramName">Name of the parameter to be set. This is the same
		/// string that would be the return value from the similar Parameters property.</param>
		/// <param name="paramValue">New string value for the parameter.</param>
		/// <returns>Nothing returned.</returns>
		public override void SetParameter( string paramName, string paramValue )
		{
			if( paramName == parmRedEyeRegion )
			{
				WriteNamedRoiParameter( paramName, Roi.Parse( paramValue ) );
			}
            else if( paramName == parmCorrectionVal )
			{
				WriteNamedIntParameter( paramName, int.Parse( paramValue ) );
			}
			else if( paramName == parmAutoRedeye )
			{
				WriteNamedBoolParameter( paramName, bool.Parse( paramValue ) );
			}
			else if( paramName == parmAutoRedeyeExplicitlyAccepted )
			{
				WriteNamedBoolParameter( paramName, bool.Parse( paramValue ) );
			}
			else if( paramName == parmAutoRedeyeExplicitlyRejected )
			{
				WriteNamedBoolParameter( paramName, bool.Parse( paramValue ) );
			}
			else
			{
				throw new Exception( "Unrecognized param name \""
					+ paramName + "\" passed to RedeyeHelper.SetParameter" );
			}
		} // end of SetParameter method (for ISetParameter interface)

		#endregion // End of ConvertToROX

		#region Clone

		/// <summary>
		/// Create a clone of the this object instance.
		/// </summary>
		/// <returns>
		/// A clone of the current edit helper.
		/// </returns>
		public override object Clone()
		{
			RedeyeHelper clone = new RedeyeHelper();
			
			CloneBaseMembers( clone );

			clone.mRedeyes = new ArrayList( this.mRedeyes.Count );
			foreach( Redeye redeye in mRedeyes )
			{
				clone.mRedeyes.Add( new Redeye( redeye ) );
			}

			clone.mMaxCorrectionVal = this.mMaxCorrectionVal;
			clone.mMinCorrectionVal = this.mMinCorrectionVal;
			
			return clone;
		} // end of Clone() method

		#endregion // End of "Clone"

		/// <summary>Internal class that manages the information that defines
		/// a region of interest for the manual redeye tool.</summary>
		[Serializable]
		private class Redeye
		{
			public float mXLoc; // x position of the upper-left corner
			public float mYLoc; // y position of the upper-left corner
			public float mWidth; // hor. dimension of the extent of the ROI
			public float mHeight; // vert. dimension of the extent of the ROI
			public int mCorrectionLevel;
			public bool mOK; // true if this region is processing w/o error

			// Create a new redeye region
			public Redeye( float x, float y, float w, float h, int level )
			{
				mXLoc = x;
				mYLoc = y;
				mWidth = w;
				mHeight = h;
				mCorrectionLevel = level;
				mOK = true;
			} // end of single constructor
			
			public Redeye( double x, double y, double w, double h, int level )
			{
				mXLoc = (float)x;
				mYLoc = (float)y;
				mWidth = (float)w;
				mHeight = (float)h;
				mCorrectionLevel = level;
				mOK = true;
			} // end of single constructor
			
			public Redeye( Redeye orig )
			{
				mXLoc = orig.mXLoc;
				mYLoc = orig.mYLoc;
				mWidth = orig.mWidth;
				mHeight = orig.mHeight;
				mCorrectionLevel = orig.mCorrectionLevel;
				mOK = true;
			} // end of copy constructor

			public string GetSummary( int indentCount )
			{
				string indent = "";
				if( indentCount > 0 )
				{
					indent = string.Format( "{0," + indentCount.ToString() + "}", "" );;
				}
				
				StringBuilder summary = new StringBuilder();

				summary.Append( indent );
				summary.Append( "Redeye\n" );
				summary.Append( indent );
				summary.Append( "{\n" );
				string fldIndent = indent + "    ";

				summary.Append( fldIndent );
				summary.Append( "XLoc = " );
				summary.Append( mXLoc.ToString() );
				summary.Append( "\n" );

				summary.Append( fldIndent );
				summary.Append( "YLoc = " );
				summary.Append( mYLoc.ToString() );
				summary.Append( "\n" );

				summary.Append( fldIndent );
				summary.Append( "Width = " );
				summary.Append( mWidth.ToString() );
				summary.Append( "\n" );

				summary.Append( fldIndent );
				summary.Append( "Height = " );
				summary.Append( mHeight.ToString() );
				summary.Append( "\n" );

				summary.Append( fldIndent );
				summary.Append( "CorrectionLevel = " );
				summary.Append( mCorrectionLevel.ToString() );
				summary.Append( "\n" );

				summary.Append( fldIndent );
				summary.Append( "OK = " );
				summary.Append( mOK.ToString() );
				summary.Append( "\n" );

				summary.Append( indent );
				summary.Append( "}" );
				
				return summary.ToString();
			} // end of method GetSummary()

		} // end of class Redeye nested in RedeyeHelper
	} // end of RedeyeHelper class
} // end of Velneto.RetailPlatform.Imaging.EditHelpers namespace
