/*
 * Represents a foreground creative layer drawn over other layers, described by a creative file, a
 * mask file and an identifier. Setting CreativeFile to a different name, compared
 * case-insensitively, resets the read-only attributes and calls InitAttributes again. While a
 * chain is built, IdentifyTransforms names the transform to add. InitTransforms then passes the
 * file paths to each foreground-definition transform and syncs Width and Height with the creative.
 * The class converts to and from ROX order objects, copying the three creative fields together
 * with the base layered-object data.
 */
using System;
using System.Text;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;
using System.Drawing.Imaging;
using Velneto.RetailPlatform.PerformanceLogging;
using rox = ROX;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Input;
using IMXDIWFGSCENECOMPOSEAGGLib;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// Foreground scenes are layers rendered in front of another layered object
	/// (like another layered scene)  When one is rendered, it is in the form of 
	/// RGBA image which is a result of overlaying the foreground stuff act by 
	/// its alpha channeel onto the background creative.
	/// </summary>
	[Serializable()]
	public class LayeredForegroundScene : LayeredObject, ILayeredCreative,
		ILoadFromROXObject<rox.LayeredForegroundScene>, IConvertLayeredObject
	{

		#region ILayeredCreative Members

		/// <summary>
		/// Starts empty, so assigning null or any non-empty name counts as a change.
		/// </summary>
		private string mCreativeFile = "";

		public string CreativeIdentifier
		{
			get;
			set;
		}

		public string CreativeFile
		{
			get { return mCreativeFile; }
			set
			{
				// Case-insensitive, so changing "Scene.PNG" to "scene.png" does not re-initialize
				// the attributes.
				if (string.Compare(mCreativeFile, value, true) != 0)
				{
					mCreativeFile = value;

					// The flag is cleared before InitAttributes so the attributes are read again
					// for the new file.
					mReadOnlyAttributesInitialized = false;
					InitAttributes();
				}
			}
		}

		private string mCreativeMaskFile = "";

		public string CreativeMaskFile
		{
			get { return mCreativeMaskFile; }
			set { mCreativeMaskFile = value; }
		}
		#endregion


		/// <summary>
		/// Width and Height are assigned after the three-argument constructor has set the creative
		/// fields.
		/// </summary>
		public LayeredForegroundScene(
			string creativeFile,
			string creativeMaskFile,
			string creativeIdentifier,
			double width,
			double height)
			: this(creativeFile, creativeMaskFile, creativeIdentifier)
		{
			Width = width;
			Height = height;
		}

		public LayeredForegroundScene(
			string creativeFile,
			string creativeMaskFile,
			string creativeIdentifier)
			: this()
		{
			// CreativeFile is assigned first, so InitAttributes runs before CreativeMaskFile and
			// CreativeIdentifier are set.
			CreativeFile = creativeFile;
			CreativeMaskFile = creativeMaskFile;
			CreativeIdentifier = creativeIdentifier;
		}

		public LayeredForegroundScene()
		{
			// Foreground scenes are created not selectable.
			Selectability = Selectability.NotSelectable;
		}


		public override ILayeredObject Clone()
		{
			return WeakClone();
		}

		public override ILayeredObject WeakClone()
		{
			// Base members are copied first, then the creative fields through the interface. Width
			// and Height are copied last, so the source layer's size wins over any size set while
			// assigning CreativeFile.
			LayeredForegroundScene lfs = new LayeredForegroundScene();

			WeakCloneMembers(lfs);

			((ILayeredCreative)lfs).CreativeFile = CreativeFile;
			((ILayeredCreative)lfs).CreativeMaskFile = CreativeMaskFile;
			((ILayeredCreative)lfs).CreativeIdentifier = CreativeIdentifier;

			lfs.Width = Width;
			lfs.Height = Height;

			return lfs;
		}

		public override double SourceWidth
		{
			get { return Width; }
		}

		public override double SourceHeight
		{
			get { return Height; }
		}

		public override double Width
		{
			get { return mWidth; }
			set { mWidth = value; }
		}

		public override double Height
		{
			get { return mHeight; }
			set { mHeight = value; }
		}

		/// <summary>
		/// The foreground fills the composition, so its composed size is fixed at 1.0 by 1.0.
		/// </summary>
		public override double ComposedHeight
		{
			get { return 1.0; } set { throw new NotImplementedException(); }
		}

		public override double ComposedWidth
		{
			get { return 1.0; } set { throw new NotImplementedException(); }
		}

		public override void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
		{
			// The name of the transform to be added when GetChain
			// is called.  This string must also be the first
			// string in the edit exclusion string description.
			XformNames = new string[] { "LayeredForegroundScene" };

			// XformNames is set before the base call so the base call can read the transform name.
			base.IdentifyTransforms(xformList, sourceRes, editExclusions);
		}

		public override void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
		{
			// Every transform in the list is released in finally, including those that are not
			// foreground definitions.
			for (int i = xformList.Count, j = 0; j < i; j++)
			{
				ITransform xform = xformList.At(j);
				try
				{
					IImxCreativeForegroundDefinition foreground =
						xform.Xform as IImxCreativeForegroundDefinition;

					if (null != foreground)
					{
						foreground.ForegroundPath = CreativeFile;
						foreground.ForegroundMaskPath = CreativeMaskFile;

						((IImxFgSceneComposeAgg)foreground).StatusOK();

						// With no valid creative, the layer's size is passed to the transform with
						// fractions truncated, so 640.7 becomes 640. Otherwise the creative's own
						// size overwrites the layer's Width and Height.
						if (foreground.SourceType ==
							ImxCreativeSourceType.IMX_CREATIVE_SOURCE_TYPE_INVALID)
						{
							// No real creative specified.  So,
							// I'll use the width and height values
							// in the MD, so there is something valid
							// to work with
							foreground.CreativeHeight = (int)Height;
							foreground.CreativeWidth = (int)Width;
						}
						else
						{
							// Get the correct width and height from
							// the creative file
							Height = foreground.CreativeHeight;
							Width = foreground.CreativeWidth;
						}
					}
				}
				finally
				{
					xform.Release();
					xform = null;
				}
			}
			// Runs after the foreground transforms have received their paths and sizes.
			base.InitTransforms(xformList, sourceRes, editExclusions);
		}

		#region ILoadFromROXObject Members

		public override string GetSummary(int indentCount)
		{
			StringBuilder strBld = new StringBuilder();

			strBld.Append(base.GetSummary(indentCount));

			string indentString = "";
			if (indentCount > 0)
			{
				// The format "{0,N}" pads an empty string to N spaces. For example, an indentCount
				// of 4 gives 4 spaces, and the line below adds 4 more for 8 in all.
				indentString = string.Format("{0," + indentCount.ToString() + "}", "");
			}

			indentString += "    ";

			strBld.Append(indentString);
			strBld.Append("CreativeIdentifier = " + CreativeIdentifier + "\n");
			strBld.Append(indentString);
			strBld.Append("CreativeFile = " + CreativeFile + "\n");
			strBld.Append(indentString);
			strBld.Append("CreativeMaskFile = " + CreativeMaskFile + "\n");

			return strBld.ToString();
		}

		public override object ConvertToROXObject(rox.Order order, object relatedObj,
			rox.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
		{
			// Just means the return value was null
			err = ConversionErrorType.ConversionFailed; // assume failure, 
			try
			{
				if (check.ConversionCancelled)
				{
					err = ConversionErrorType.ConversionCancelled;
					return null;
				}

				// Any null creative field stops the conversion as InvalidOrder; empty strings
				// pass.
				if ((CreativeFile == null)
					|| (CreativeMaskFile == null)
					|| (CreativeIdentifier == null)
					)
				{
					err = ConversionErrorType.InvalidOrder;
					return null;
				}

				rox.LayeredForegroundScene lfs = new rox.LayeredForegroundScene();
				// On success, err holds whatever the base conversion reported.
				lfs.LayeredObject = (rox.LayeredObject)
					base.ConvertToROXObject(order, relatedObj, sessionData, check, out err);

				lfs.CreativeIdentifier = CreativeIdentifier;
				lfs.CreativeFile = CreativeFile;
				lfs.CreativeMaskFile = CreativeMaskFile;

				return lfs;
			}
			catch (Exception eX)
			{
				Log.LogErr("Unexpected exception in LayeredBackgroundScene.ConvertToROXObject: {0}",
					eX.ToString());

				// Any exception is logged, and null is returned with UnHandledSystemException.
				err = ConversionErrorType.UnHandledSystemException;
			}
			return null;
		}

		public override void DumpROXLabels()
		{
		}

		public void LoadFromROXObject(rox.LayeredForegroundScene roxLayeredObject,
			rox.Order order, rox.SessionData sessionData, ITrackLoadProgress tracker)
		{
			// Base data is loaded first. Width and Height are taken from the ROX data last, so
			// they override any size set while assigning CreativeFile.
			base.LoadFromROXObject(roxLayeredObject.LayeredObject, order, sessionData, tracker);

			CreativeIdentifier = roxLayeredObject.CreativeIdentifier;
			CreativeFile = roxLayeredObject.CreativeFile;
			CreativeMaskFile = roxLayeredObject.CreativeMaskFile;

			Height = roxLayeredObject.LayeredObject.Height;
			Width = roxLayeredObject.LayeredObject.Width;
		}

		public Velneto.RetailPlatform.BusinessObjects.IBusinessObj
			AddLayeredObjectToOrder(Velneto.RetailPlatform.BusinessObjects.IBusinessObj order,
			Velneto.RetailPlatform.BusinessObjects.IBusinessObj product,
			Velneto.RetailPlatform.BusinessObjects.IBusinessObj layeredObj,
			ICheckConversionCancellation check,	out ConversionErrorType err)
		{
			// Always reports ConversionFailed and returns null.
			err = ConversionErrorType.ConversionFailed;
			return null;
		}

		public void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects)
		{
		}

		#endregion

		protected override void InitConditionalAttributes(ITransform xform)
		{
			// A chain is built, and later released, only when the caller passes none; a caller's
			// transform is left for the caller to release.
			bool bRelease = false;
			try
			{
				if (null == xform)
				{
					bRelease = true;
					xform = GetChain(ColorSpaceNames.Srgb8, ImageSize, null);
					((IImxFgSceneComposeAgg)(xform.Xform)).StatusOK();
				}
			}
			finally
			{
				if (bRelease && null != xform)
				{
					xform.Release();
					xform = null;
				}
			}
		}
	}
}
