/*
 * An edit helper that holds a single string parameter, a profile path. When a transform list is
 * built for fulfillment, it reads that file's bytes and writes them as ICC profile metadata onto a
 * transform looked up by a fixed name. BeginEdit saves the current path so that EndEdit can
 * restore it on cancel. WriteNamedStringParameter throws unless AreModifying is true, while reads
 * work at any time. EditValuesChanged compares the current path with the saved one,
 * ConvertToROXObject exports the path as an edit op, and Clone copies the path along with the base
 * members. The file also defines an exception type that puts an unrecognized parameter name into
 * its message.
 */
using System;
using System.Text;
using System.IO;
using IMXRESSELECTOPERATIONCTRLLib;
using IMXIMAGECHAINHOLDERLib;
using IMXNOPOPERATIONCTRLLib;

using Velneto.RetailPlatform.Config;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;

using Velneto.RetailPlatform.ShoppingCart.Conversion;
using IImxTransform = IMXRESSELECTOPERATIONCTRLLib.IImxTransform;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
	[Serializable]
	[CLSCompliant(false)]
	public class ProfileMetadataHelper : BaseUserEditHelper, IImageEditHelper3, ISetParameter
	{
		// Parameter names
		public static readonly string parmProfilePath = ParameterNames.ProfilePath;

		// Our transform
		private static string mXformName = "PMD_Nop"; // IMX transform name
		// Revert values
		private string mRevertProfilePath;
		// Current values
		private string mProfilePath = "";

		public ProfileMetadataHelper() : base( EditNames.ProfileMetadataName )
		{
		}

		public ProfileMetadataHelper(string editName) : base(editName)
		{
		}

		/// <summary>
		/// Overridden to save state for cancel.
		/// Calls GetTransformsForEditing (which is a no op)
		/// Calls the base class BeginEdit to setup and save the xforms
		/// </summary>
		/// <param name="transformList"></param>
		public override void BeginEdit( object transformList )
		{
			// The snapshot is taken before the base BeginEdit runs, so EndEdit always has a value
			// to restore on cancel.
			mRevertProfilePath	= mProfilePath;

			GetTransformsForEditing( (ITransformList)transformList );
			base.BeginEdit( transformList );
		}

		/// <summary>
		/// EndEdit restores the profile path if the edit was cancelled, and discards transform references
		/// </summary>
		/// <param name="bCommit">true to commit the edit, false to cancel the edit</param>
		public override void EndEdit( bool bCommit )
		{
			base.EndEdit( bCommit );

			if( !bCommit )
			{
				// On cancel, the path goes back to the snapshot. On commit, whatever
				// WriteNamedStringParameter stored is kept.
				mProfilePath = mRevertProfilePath;
			}
			
			mRevertProfilePath = null;

			DiscardTransformReferences();
		}

		/// <summary>
		/// No-op
		/// </summary>
		public override void DiscardTransformReferences() 
		{
		}

		/// <summary>
		/// No-op
		/// </summary>
		/// <param name="transformList"></param>
		public override void GetTransformsForEditing( ITransformList transformList ) 
		{
		}

		/// <summary>
		/// EditValuesChanged property returns true if the value has changed, false otherwise
		/// </summary>
		public override bool EditValuesChanged
		{
			get 
			{
				// Outside an edit cycle there is no snapshot to compare with, so nothing counts as
				// changed.
				if( !AreModifying )
				{
					return false;
				}

				// This is a null-aware comparison. Two nulls are unchanged, null against any
				// string is changed, and two strings are compared by value; for example, ""
				// against null counts as changed.
				if( mProfilePath == null )
				{
					if( mRevertProfilePath == null )
					{
						return false;
					}
					else
					{
						return true;
					}
				}
				else
				{
					if( mRevertProfilePath == null )
					{
						return true;
					}
					else
					{
						return ( mProfilePath != mRevertProfilePath );
					}
				}
			}
		}

		public override string GetSummary(int indentCount)
		{
			string	indent		= "";
			if( indentCount > 0 )
			{
				// The composite format pads an empty string to the given width. With indentCount 4
				// the format is "{0,4}", which gives four spaces.
				indent	= string.Format( "{0," + indentCount.ToString() + "}", "" );
			}

			StringBuilder sb	= new StringBuilder();

			sb.Append(indent);
			sb.Append("ProfileMetadataHelper\n");

			// The base summary is nested four columns deeper than this helper's own header line.
			sb.Append(base.GetSummary(indentCount + 4));

			indent	= indent + "    ";

			sb.Append("\n");
			sb.Append(indent);
			sb.Append("ProfilePath = ");
			if( mProfilePath == null )
			{
				sb.Append("null");
			}
			else
			{
				sb.Append("\"");
				sb.Append(mProfilePath.ToString());
				sb.Append("\"");
			}


			if( AreModifying )	// optionally print out the revert value if we are in a edit cycle
			{
				sb.Append("\n");
				sb.Append(indent);
				sb.Append("RevertProfilePath = ");
				if( mRevertProfilePath == null )
				{
					sb.Append("null");
				}
				else
				{
					sb.Append("\"");
					sb.Append(mRevertProfilePath.ToString());
					sb.Append("\"");
				}
			}

			return sb.ToString();
		}


		public override void WriteNamedStringParameter(string parmName, string parmValue )
		{
			if( !AreModifying )
			{
				throw new Exception("ProfileMetadataHelper.WriteNamedStringParameter called while the edit helper is not in an active edit cycle. You must call BeginEdit against the parent ImageEdits or ProductEdits object before applying changes to an edit helper.");
			}

			if( parmName == null )
			{
				throw new ArgumentNullException("parmName", "Null parameter name passed to ProfileMetadataHelper.WriteNamedStringParameter");
			}

			if( parmName == parmProfilePath )
			{
				// The value is stored as given. Null is accepted and later reads back as null.
				mProfilePath = parmValue;
				return;
			}

			throw new ArgumentException("Unrecognized parameter name \"" + parmName + "\" passed to ProfileMetadataHelper.WriteNamedStringParameter", "parmName" );
		}

		public override string ReadNamedStringParameter(string parmName )
		{
			if( parmName == null )
			{
				throw new ArgumentNullException("parmName", "Null parameter name passed to ProfileMetadataHelper.ReadNamedStringParameter");
			}

			if( parmName == parmProfilePath )
			{
				return mProfilePath;
			}

			throw new ArgumentException("Unrecognized parameter name \"" + parmName + "\" passed to ProfileMetadataHelper.ReadNamedStringParameter", "parmName" );
		}

		public override EditParameterDescription[] Parameters
		{
			get
			{
				EditParameterDescription[] parmDef = new EditParameterDescription[ 1 ];
			
				// This helper exposes exactly one parameter, and it is of type string.
				parmDef[0]	= new EditParameterDescription( parmProfilePath, typeof(string), false );

				return parmDef;
			}
		}

		public override void IdentifyTransforms( ITransformList xformList, ImageSize sourceRes, string editExclusions )
		{
			// Nothing is done when this helper's Name appears in the comma-separated exclusion
			// list.
			if( CSV.Contains(editExclusions, Name) )
			{
				return;
			}

			// Only fulfillment transform lists get the profile metadata. Other lists are left
			// untouched.
			if (!xformList.IsForFulfillment)
			{
				return;
			}

			if (mProfilePath == null || mProfilePath == "")
			{
				return;
			}

			// Read the bytes from the file
			Byte[] profileBytes = GetProfile();

			ITransform xform = null;

			try
			{
				// The transform found by name must implement IEKCMetaDataWrite; otherwise the cast
				// throws before SetMetaData runs.
				xform		= xformList[mXformName];
				IEKCMetaDataWrite	metaDataWritable = (IEKCMetaDataWrite)xform.Xform;

				metaDataWritable.SetMetaData( "DigitalProcess.ICCProfile", profileBytes );
			}
			finally
			{
				// Runs whether SetMetaData succeeds or throws, so the transform reference obtained
				// from the list is always released.
				if (xform != null)
				{
					xform.Release();
					xform = null;
				}
			}
		}

		public override void InitTransforms( ITransformList xformList, ImageSize sourceRes, string editExclusions )
		{
		}

		public override object Clone()
		{
			ProfileMetadataHelper clone = new ProfileMetadataHelper();
			CloneBaseMembers(clone);

			clone.mProfilePath = this.mProfilePath;
			return clone;
		}

		#region Private member functions
		private Byte[] GetProfile()
		{
			// Figure out the full path name
			string	fullProfilePath = null;
			try
			{
				// Turns the stored path into a full path. Any failure is rethrown with the stored
				// path in the message.
				fullProfilePath	= PathAccessor.Qualify(mProfilePath);
			}
			catch(Exception err)
			{
				throw new Exception("Exception caught in ProfileMetadataHelper.GetProfile when qualifying profile path \"" + mProfilePath + "\": " + err.ToString() );
			}
			
			// Read the profile off of disk
			Byte [] bytes = null;
			FileStream profileStream		= null;
			BinaryReader profileReader		= null;

			try
			{
				// The file is opened read-only, and its whole length is read into a single buffer.
				profileStream	= new FileStream(fullProfilePath, FileMode.Open, FileAccess.Read);
				profileReader	= new BinaryReader( profileStream );

				// Read the bytes off into our buffer
				bytes = profileReader.ReadBytes((int)profileStream.Length);
			}
			catch(Exception err)
			{
				// The message carries both the qualified path and the stored path, so a failure
				// can be traced to either one.
				throw new Exception("Exception caught in ProfileMetadataHelper.GetProfile when reading profile data from file \"" + fullProfilePath + "\" (originally \"" + mProfilePath + "\"): " + err.ToString() );
			}
			finally
			{
				// The reader is closed before the stream it wraps. Each is closed only if its
				// constructor succeeded.
				if ( profileReader != null )
				{
					profileReader.Close();
				}

				if( profileStream != null )
				{
					profileStream.Close();
				}
			}

			return bytes;
		}
		#endregion
		public override	bool					LoggableModification
		{
			get
			{
				// Changes made by this helper are reported as not loggable.
				return false;
			}
		}
		public bool LoadFromChain( IImxImgChain2 imageChainHolder, IImageSource src, object order, object  busObj, object editOpsOnImageCollection )
		{
			// look for our transform on the image chain holder by name
			IImxTransform			orientAndCropkXformRetVal;
			// The lookup uses the same transform name as IdentifyTransforms. The method returns
			// false when the chain holds no transform by that name.
			orientAndCropkXformRetVal		= FindTransform( imageChainHolder, mXformName );

			//check for empty first and return if so
			if( orientAndCropkXformRetVal == null )
			{
				return	false;
			}
			throw new NotImplementedException("ProfileMetadataHelper.LoadFromChain is currently not implemented.");
		}

		public override object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation	check, out ConversionErrorType err )
		{
			err	= ConversionErrorType.NoError;

			ROX.EditCycle		rox	= new ROX.EditCycle();

			UpdateEditCycleWithUserAppliedSetting(rox);

			rox.Commit		= true;
			rox.Renderable	= false;

			rox.Name		= new string[1];
			rox.Name[ 0 ]	= Name;

			// opCount adds one for a non-null path and one when not InChain. For example, a path
			// of "a.icc" with InChain false gives two ops: the path op, then a REPLACE op. A null
			// path with InChain true leaves Op unassigned.
			int		opIndex = 0;
			int		opCount	= 0;
			
			// count all settings that will show up
			if (mProfilePath != null)
			{
				opCount++;
			}

			if (!InChain)
			{
				opCount++;
			}

			// add the ops that are needed
			if (opCount > 0) 
			{
				rox.Op = new ROX.EditOp[opCount];

				if (mProfilePath != null)
				{
					rox.Op[opIndex]			= new ROX.EditOp();
					rox.Op[opIndex].Name	= parmProfilePath;
					rox.Op[opIndex++].Value	= mProfilePath;
				}

				if (!InChain)
				{
					rox.Op[opIndex]			= new ROX.EditOp();
					// The REPLACE op only has its Type set. It carries no name or value.
					rox.Op[opIndex].Type	= ROX.EditOpType.REPLACE;
				}
			}
			return rox;
		}
		public override void	SetParameter( string paramName, string paramValue )
		{
			// Only the profile path name is accepted, and it goes through
			// WriteNamedStringParameter, so that method's AreModifying check applies here too. Any
			// other name throws a plain Exception.
			if( paramName == parmProfilePath ) 
			{
				WriteNamedStringParameter( paramName, paramValue );
			}
			else
			{
				throw new Exception("Unrecognized param name \"" + paramName + "\" passed to ProfileMetadataHelper.SetParameter");
			}
		}
	}

	/// <summary>
	/// The UnrecognizedEditParamException exception type is thrown when a passed-in parameter is unrecognized by a transform.
	/// </summary>
	public class UnrecognizedEditParamException : Exception
	{
		/// <summary>
		/// The message is built from mExceptionFormat with the parameter name placed inside quotes.
		/// </summary>
		public UnrecognizedEditParamException(string paramName) : base(string.Format(mExceptionFormat, paramName))
		{}
		
		public UnrecognizedEditParamException(string paramName, string message) : base(string.Format(mExceptionWithMessageFormat, paramName, message))
		{}

		public UnrecognizedEditParamException(string paramName, string message, Exception innerException) : base(string.Format(mExceptionWithMessageFormat, paramName, message), innerException)
		{}

		private static string mExceptionFormat				= @"Unrecognized param name ""{0}"" passed to an edit helper";
		/// <summary>
		/// Extends the base format with the extra message. For example, name "x" and message "m"
		/// give: Unrecognized param name "x" passed to an edit helper. m
		/// </summary>
		private static string mExceptionWithMessageFormat	= mExceptionFormat + @". {1}";
	}

}
