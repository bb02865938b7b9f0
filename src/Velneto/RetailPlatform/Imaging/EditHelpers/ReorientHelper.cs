using System;
using System.Text;
using System.Globalization;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Config;
using EditHelpers = Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.ProductDefinitions;
using IMXREORIENTOPERATIONCTRLLib;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
	/// <summary>
	/// Reorient EditHelper
	/// In this case, the Orientation setting is set by the stored button val
	/// and then mapped to the settor of the Orientation property.
	/// The flip direction is combined with the orientation to drive the reorient operation.
	/// </summary>
	[Serializable]
	[System.CLSCompliant(false)]
	public class ReorientHelper : BaseUserEditHelper, IImageEditHelper3, ISetParameter, IImageFlipEditHelper
	{
		#region Public Static readonly parameter names.

		/// <summary>
		/// MaxRotation Parameter Name, name for MaxVal in config file.
		/// </summary>
		public static readonly string parmMaxRotation = ParameterNames.MaxRotation;
		/// <summary>
		/// MinRotation Parameter Name, name for MinVal in config file.
		/// </summary>
		public static readonly string parmMinRotation = ParameterNames.MinRotation;
		/// <summary>
		/// Orientation Parameter Name, name for Orientation in config file.
		/// </summary>
		public static readonly string parmOrientation = ParameterNames.Orientation;
		/// <summary>
		/// Rotation Parameter Name, name for Button Name in config file.
		/// </summary>
		public static readonly string parmRotation = ParameterNames.Rotation;
		/// <summary>
		/// FlipDirection Parameter Name, Definition for flip direction.
		/// </summary>
		public static readonly string parmFlipDirection = ParameterNames.FlipDirection;
		/// <summary>
		/// ReorientVal Parameter Name, Definition for reorient value , which is different from orientation.
		/// </summary>
		public static readonly string parmReorientVal = ParameterNames.ReorientVal;

		#endregion


		#region Constructors and Destructors
		/// <summary>
		/// Simple Constructor of ReorientHelper
		/// </summary>
		public ReorientHelper()
			: base("ICE_REORIENT")
		{
			ConstructMe();
		}
		/// <summary>
		/// Constructor of ReorientHelper takes the name of the edit as argument.
		/// </summary>
		/// <param name="editName">name of the edit</param>
		public ReorientHelper(string editName)
			: base(editName)
		{
			ConstructMe();
		}
		#endregion

		#region Helper functions to initialize properties

		private void ConstructMe()
		{

			EditConfigHelper.Button but = ConfigData.FindByButtonName(parmReorientVal);
			if (but == null)
			{
				throw new Exception("Invalid configuration data: can't find Reorient button data");
			}

			mReorientVal = TranslateToOrientationValue(but.StartingValue);

			mMaxButtonVal = but.MaxValue;
			mMinButtonVal = but.MinValue;
		}
		#endregion

		#region IImageEditHelper3 Members

		/// <summary>
		/// Intilizes the properties (parameters) (initial values from config file)
		/// This function called when create a new helper using class factory. See ManageEditHelpers class,
		/// function ClassFactoryType1; and GenericObjectFactory function ClassFactoryType1
		/// </summary>
		/// <param name="editName">edit name as in config file</param>
		/// <param name="imageDataSupplier">interface as used in the orginal ice chain</param>
		public override void Init(string editName, IImageDataSupplier imageDataSupplier)
		{
			base.Init(editName, imageDataSupplier);
			mXformName = Cfg.GetString(@"EditConfig\" + editName, "XformName", mXformName);

		}
		/// <summary>
		/// BeginEdit method which accepts a Final Renderable Xform List (see MIWS API doc 2.9.8.2)
		/// </summary>
		/// <param name="transformList">Transform List as in MIWS api doc's 2.9.8.2</param>
		public override void BeginEdit(object transformList)
		{
			//this is done so that we can revert to the original settings (what they were on init).

			mRevertVal = mReorientVal;
			mRevertFlip = mFlipDirection;


			//create a reference to the main operation
			GetTransformsForEditing((ITransformList)transformList);

			//at this point the transforms must be done setting up
			base.BeginEdit(transformList);
		}
		/// <summary>
		/// End the EditOperation. Commits, or discards the changes made in the given edit.
		/// </summary>
		/// <param name="bCommit">to commit if true,to not commit if false</param>
		/// <remarks>
		/// <para>This method will stop the edit by either committing or discarding any changes that have occurred
		/// during the edit session.  Further, if DiscardTransfromReferences has not been called, this
		/// method calls it, so the client is guaranteed to be left in a state that the object
		/// is ready to be edited again after this method returns.
		/// </para>
		/// <para>When this method returns successfully, BeginEdit() may only be called again after this.
		/// </para>
		/// <para>Commit - Changes made in the edit which have resulted in modifications to the edited ojbect 
		/// will be preserved if <b>true</b> is passed, otherwise, these changes will be undone.
		///</para>
		///
		/// </remarks>
		/// <seealso cref="IImageEditHelper2.BeginEdit"/>
		public override void EndEdit(bool bCommit)
		{
			//EndEdit must always call the base class so we won't jump out early.
			base.EndEdit(bCommit);

			if (!bCommit)
			{
				//If these don't match then we fooled with it, so undo it).
				if ((mReorientVal != mRevertVal) || (mFlipDirection != mRevertFlip))
				{
					mReorientVal = mRevertVal;
					mFlipDirection = mRevertFlip;
					try
					{
						if(mReorientOp != null)
						{
							mReorientOp.Orientation = GetImxOrientation(mFlipDirection, mReorientVal);
						}
					}
					catch(Exception ex)
					{
						ex.ToString();
					}
				}
			}

			DiscardTransformReferences();

		}


		/// <summary>
		/// Discards any references to transforms currently held
		/// </summary>
		public override void DiscardTransformReferences()
		{
			//this doesn't have an XformWrapper reference.
			if (mReorientOp != null)
				mReorientOp = null;
			if (mReorientXform != null)
			{
				ITransform t = mReorientXform;
				mReorientXform = null;
				t.Release();
			}
		}

		/// <summary>
		/// Get the pointer to the Reorient Operation
		/// </summary>
		/// <param name="transformList">list of transforms</param>
		public override void GetTransformsForEditing(ITransformList transformList)
		{
			if (transformList != null)
			{
				DiscardTransformReferences();

				mReorientXform = transformList[mXformName];
				if (mReorientXform != null)
				{
					mReorientOp = (IImxReorientOperation)mReorientXform.Xform;
				}
			}

		}

		/// <summary>
		/// Property to describe if edit was modified. Returns true or false.
		/// </summary>
		public override bool EditValuesChanged
		{
			get
			{
				//If this isn't in Modify state, then return false
				if (!AreModifying)
					return false;

				return ((mReorientVal != mRevertVal) || (mFlipDirection != mRevertFlip));
			}
		}

		/// <summary>
		/// Returns the Summary for the object's state.
		/// </summary>
		/// <overloads>Override </overloads>
		/// <returns>Returns a formatted summary in the form of a string</returns>
		public override string GetSummary(int indentCount)
		{
			string indent = "";
			if (indentCount > 0)
				indent = string.Format("{0," + indentCount.ToString() + "}", "");

			StringBuilder sum = new StringBuilder();

			sum.Append(indent);
			sum.Append("ReorientHelper\n");
			sum.Append(base.GetSummary(indentCount + 4));

			indent += "    ";

			sum.Append("\n");
			sum.Append(indent);
			sum.Append("FlipDirection = ");
			sum.Append(mFlipDirection.ToString());
			sum.Append("\n");
			sum.Append(indent);
			sum.Append("ReorientVal = ");
			sum.Append(mReorientVal.ToString());
			sum.Append("\n");
			sum.Append(indent);
			sum.Append("MaxButtonVal = ");
			sum.Append(mMaxButtonVal.ToString());
			sum.Append("\n");
			sum.Append(indent);
			sum.Append("MinButtonVal = ");
			sum.Append(mMinButtonVal.ToString());

			if (AreModifying)
			{
				sum.Append("\n");
				sum.Append(indent);
				sum.Append("FlipDirectionRevertVal = ");
				sum.Append(mRevertFlip.ToString());
				sum.Append("\n");
				sum.Append(indent);
				sum.Append("ReorientRevertVal = ");
				sum.Append(mRevertVal.ToString());
				sum.Append("\n");
				sum.Append(indent);
				sum.Append("ReorientXform = ");
				if (mReorientXform != null)
				{
					sum.Append("{...}");
				}
				else
				{
					sum.Append("null");
				}
				sum.Append("\n");
				sum.Append(indent);
				sum.Append("ReorientOperation = ");
				if (mReorientOp != null)
				{
					sum.Append("\n");
					sum.Append(indent);
					sum.Append("{");
					string indent2 = indent + "    ";
					sum.Append("\n");
					sum.Append(indent2);
					sum.Append("Orientation = ");
					sum.Append(mReorientOp.Orientation.ToString());
					sum.Append("\n");
					sum.Append(indent);
					sum.Append("}");
					
				}
				else
				{
					sum.Append("null");
				}
			}

			return sum.ToString();
		}

		#endregion

		#region Parameter interface

		/// <summary>
		/// Write an integer parameter into the edit helper
		/// </summary>
		/// <param name="parmName">The name of the parameter to write</param>
		/// <param name="parmValue">The integer value of the parameter to write</param>
		/// <exception cref="ArgumentException">The parameter name is invalid</exception>
		public override void WriteNamedIntParameter(string parmName, int parmValue)
		{
			if (AreModifying)
			{
				if (parmName == parmRotation)
				{
					mReorientVal = TranslateToOrientationValue(parmValue);
					if(mReorientOp != null)
					{
						mReorientOp.Orientation = GetImxOrientation(mFlipDirection, mReorientVal);
					}
				}
				else if (parmName == parmFlipDirection)
				{
					if (!(((int)parmValue == (int)FlipDirection.Horizontal) ||
						  ((int)parmValue == (int)FlipDirection.Vertical) ||
						  ((int)parmValue == (int)FlipDirection.None)))
						throw new ArgumentException(String.Format("{0} must be one of {1}, {2}, or {3}",
							parmName,
							(int)FlipDirection.None,
							(int)FlipDirection.Vertical,
							(int)FlipDirection.Horizontal), "parmValue");

					mFlipDirection = (FlipDirection)parmValue;
					if(mReorientOp != null)
					{
						mReorientOp.Orientation = GetImxOrientation(mFlipDirection, mReorientVal);
					}
				}
				else
				{
					throw new ArgumentException("The parameter name is invalid.", parmName);
				}
			}
			else
			{
				throw new InvalidOperationException("Parameter values may not be changed unless BeginModify() has been called.");
			}
		}

		/// <summary>
		/// Read an integer parameter value from the edit helper
		/// </summary>
		/// <param name="parmName">The name of the parameter from which to read</param>
		/// <returns>The value of the named parameter</returns>
		/// <exception cref="ArgumentException">The parameter name is invalid</exception>
		public override int ReadNamedIntParameter(string parmName)
		{
			if (parmName == parmMaxRotation)
			{
				return mMaxButtonVal;
			}
			else if (parmName == parmMinRotation)
			{
				return mMinButtonVal;
			}
			else if (parmName == parmRotation)
			{
				return TranslateToButtonValue(mReorientVal);
			}
			else if (parmName == parmFlipDirection)
			{
				return (int)mFlipDirection;
			}

			throw new ArgumentException("The parameter name is invalid.", parmName);

		}

		/// <summary>
		/// Write an Orientation value parameter
		/// </summary>
		/// <param name="parmName">The name of the parameter to write</param>
		/// <param name="parmValue">The Orientation value of the parameter to write</param>
		/// <exception cref="ArgumentException">The parameter name is invalid</exception>
		public override void WriteNamedOrientationParameter(string parmName, Orientation parmValue)
		{
			if (parmName == parmOrientation)
			{
				mReorientVal = parmValue;
				if(mReorientOp != null)
				{
					mReorientOp.Orientation = GetImxOrientation(mFlipDirection, mReorientVal);
				}
			}
			else
			{
				throw new ArgumentException("The parameter name is invalid.", parmName);
			}
		}

		/// <summary>
		/// Read an Orientation value parameter
		/// </summary>
		/// <param name="parmName">The name of the parameter from which to read</param>
		/// <returns>The Orientation value of the named parameter</returns>
		/// <exception cref="ArgumentException">The parameter name is invalid</exception>
		public override Orientation ReadNamedOrientationParameter(string parmName)
		{
			if (parmName == parmOrientation)
			{
				return mReorientVal;
			}

			throw new ArgumentException("The parameter name is invalid.", parmName);
		}

		/// <summary>
		/// Read-only array of read/writeable parameter names.
		/// </summary>
		/// <remarks>
		/// <para>
		/// This property will not change over the lifetime of the instance.
		/// </para>
		///</remarks>
		public override EditParameterDescription[] Parameters
		{
			get
			{
				return new EditParameterDescription[] {
   						new EditParameterDescription( parmMaxRotation, typeof( int ), true ) ,
   						new EditParameterDescription( parmMinRotation, typeof( int ), true ),
   						new EditParameterDescription( parmOrientation, typeof( Orientation ), false ),
   						new EditParameterDescription( parmRotation, typeof( int ), false ),
                        new EditParameterDescription( parmFlipDirection, typeof( int ), false ) };
			}
		}

		#endregion

		#region Methods previously in root class

		/// <summary>
		/// Identifies and ITransform object needed for this EditHelper
		/// </summary>
		/// <param name="xformList">List of Transform objects to locate the Transform within.</param>
		/// <param name="sourceRes">Source Resolution</param>
		/// <param name="editExclusions">Exclusion List</param>
		public override void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
		{
			if (CSV.Contains(editExclusions, this.Name))
				return;

			ITransform tempT = null;

			try
			{
				tempT = xformList[mXformName];

				IImxReorientOperation xform = (IImxReorientOperation)tempT.Xform;
				xform.Orientation = GetImxOrientation(mFlipDirection, mReorientVal);
			}
			finally
			{
				if (tempT != null)
				{
					tempT.Release();
					tempT = null;
				}
			}
		}

		/// <summary>
		/// Orientation transformations (rotation and/or mirror) should be placed at the head of the
		/// transformation list. This override doesn't actually do anything, but we provide the
		/// override to suppress any unwanted behavior of the base class. Specifically, the base class 
		/// will try to advance XformIndex to MinXformIndex, which is 0 for shared edits. A side
		/// effect of doing that is to insert NoOp transforms into the Xform chain, which is not the
		/// behavior we want here.
		/// </summary>
		/// <param name="xformList">Xform list object to be initialized by this Edit Operation.</param>
		/// <param name="sourceRes">Source resolution of the Xform chain.</param>
		/// <param name="editExclusions">List of Edit Operations that will not appear in the chain.</param>
		public override void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
		{
		}

		/// <summary>
		/// Create a clone of this object
		/// </summary>
		/// <returns>A clone of this object</returns>
		public override object Clone()
		{
			//This method must call the base class first, so the base class gets cloned properly.
			ReorientHelper clone = new ReorientHelper();
			CloneBaseMembers(clone);
			clone.mReorientVal = mReorientVal;
			clone.mMaxButtonVal = mMaxButtonVal;
			clone.mMinButtonVal = mMinButtonVal;
			clone.mFlipDirection = this.mFlipDirection;
			clone.mXformName = mXformName;

			return (clone);
		}
		#endregion

		#region Code to update the edit all the time.
		/// <summary>
		/// This function translates a button value to a orientation enumeration
		/// </summary>
		/// <param name="buttonVal">The button value to translate</param>
		/// <returns>the translated orientation value</returns>
		private Orientation TranslateToOrientationValue(int buttonVal)
		{
			Orientation value = 0;

			EditConfigHelper.Button rotateButton = ConfigData.FindByButtonName(parmReorientVal);
			if (rotateButton == null)
			{
				throw new Exception("Invalid configuration data: can't find Reorient Button data.");
			}
			EditConfigHelper.Step[] steps = rotateButton.Steps;
			foreach (EditConfigHelper.Step stepArray in steps)
			{
				if (stepArray.ButtonVal == buttonVal)
				{
					switch (stepArray.ParmVal)
					{
						//normal
						case 0:
							value = Orientation.Landscape;
							break;
						case 1:
							value = Orientation.Portrait;
							break;
						case 3:
							value = Orientation.PortraitReverse;
							break;
						case 2:
							value = Orientation.LandscapeReverse;
							break;
					}
					break;
				}
			}
			return value;
		}

		/// <summary>
		/// Translates an orientation value an integer value used by the button.
		/// </summary>
		/// <param name="orientation">The orientation value to translate</param>
		/// <returns>the translated button value</returns>
		private int TranslateToButtonValue(Orientation orientation)
		{
			int value = 0;

			int parmValue = Convert.ToInt16(orientation, NumberFormatInfo.InvariantInfo);

			EditConfigHelper.Button rotateButton = ConfigData.FindByButtonName(parmReorientVal);
			if (rotateButton == null)
			{
				throw new Exception("Invalid configuration data: can't find Reorient Button data.");
			}
			EditConfigHelper.Step[] steps = rotateButton.Steps;
			foreach (EditConfigHelper.Step stepArray in steps)
			{
				if (stepArray.ParmVal == parmValue)
				{
					value = stepArray.ButtonVal;
					break;
				}
			}

			return value;
		}
		#endregion

		#region Logging
		public override bool LoggableModification
		{
			get
			{
				// In general this value will be whatever the user has selected
				// from the wheel
				if (mReorientVal == Orientation.Landscape)
					return false;
				else
					return true;
			}
		}
		#endregion Logging

		#region ImageProc

		/// <summary>
		/// This is used when ImageProc is true to loafd a given edit opertion from a transformchain saved to disk in a previous session.
		/// We don't always get the same values out that we put in, but we do support the same mappings.
		/// </summary>
		public bool LoadFromChain(IMXIMAGECHAINHOLDERLib.IImxImgChain2 imageChainHolder, IImageSource src, 
                                  object order, object busObj, 
                                  object editOpsOnImageCollection)
		{
			IMXRESSELECTOPERATIONCTRLLib.IImxTransform t = FindTransform(imageChainHolder, mXformName);
			if (null == t)
				return false;

			IImxReorientOperation xform = (IImxReorientOperation)t;

			GetFlipDirectionAndRotation(xform.Orientation, out mFlipDirection, out mReorientVal);

			if (mReorientVal == Orientation.Landscape &&
				mFlipDirection == FlipDirection.None)
			{
				return false;
			}

			UpdateCachedBusObjReferencesDuringLoad(order, busObj, editOpsOnImageCollection);

			return true;
		} // End LoadFromChain

		/// <summary>
		/// This edit doesn't actually write anything into the order, instead it creates an EditCycle
		/// holding the flip direction (when set) and the orientation of this edit.
		/// </summary>
		public override Object ConvertToROXObject
							(ROX.Order order,
							Object relatedObj,
							ROX.SessionData sessionData,
							ICheckConversionCancellation check,
							out ConversionErrorType err)
		{
			int i = 0;
			err = ConversionErrorType.ConversionSucceeded;


			ROX.EditCycle ec = new ROX.EditCycle();
			UpdateEditCycleWithUserAppliedSetting(ec);

			ec.Commit = true;
			ec.Renderable = false;
			ec.Name = new string[1];
			ec.Name[0] = this.Name;

			int parmCount = 0;
			if (mFlipDirection != FlipDirection.None)
			{
				parmCount++;
			}
			Boolean bOrientation = true;
			if (bOrientation)
				parmCount++;
			if (!InChain)
				parmCount++;

			ec.Op = new ROX.EditOp[parmCount];

			if (mFlipDirection != FlipDirection.None)
			{
				ec.Op[i] = new ROX.EditOp();
				ec.Op[i].Name = parmFlipDirection;
				ec.Op[i++].Value = mFlipDirection.ToString();
			}
			if (bOrientation)
			{
				ec.Op[i] = new ROX.EditOp();
				ec.Op[i].Name = parmOrientation;
				ec.Op[i++].Value = mReorientVal.ToString();
			}
			if (!InChain)
			{
				ec.Op[i] = new ROX.EditOp();
				ec.Op[i].Type = ROX.EditOpType.NoOp;
			}

			return ec;

		} // End ConvertToROXObject

		#endregion ImageProc

		#region Set Parameter method
		public override void SetParameter(string paramName, string paramValue)
		{
			if (paramName == parmOrientation)
			{
				WriteNamedOrientationParameter(paramName,
					(Orientation)Enum.Parse(typeof(Orientation), paramValue));
			}
			else if (paramName == parmRotation)
			{
				WriteNamedIntParameter(paramName, int.Parse(paramValue));
			}
			else if (paramName == parmFlipDirection)
			{
				WriteNamedIntParameter(paramName, (int)Enum.Parse(typeof(FlipDirection), paramValue));
			}
			else
			{
				throw new Exception("Unrecognized param name \"" + paramName +
					"\" passed to ReorientHelper.SetParameter");
			}
		}

		#endregion Set Parameter method

		#region Config file reader
		private static EditConfigHelper mConfigData = null;
		/// <summary>
		/// Get config data from config file.
		/// </summary>
		private EditConfigHelper ConfigData
		{
			get
			{
				if (mConfigData == null)
				{
					EditConfigHelper result = new EditConfigHelper("ReorientConfig");
					mConfigData = result;
				}

				return mConfigData;
			}
		}
		#endregion

		private IMXREORIENTOPERATIONCTRLLib.ImxOrientation GetImxOrientation(FlipDirection flip, Orientation rotate)
		{
			switch (flip)
			{
				case FlipDirection.None:
					switch (rotate)
					{
						case Orientation.Landscape :
							return ImxOrientation.imxOrientNormal;
						case Orientation.Portrait :
							return ImxOrientation.imxOrientRot90;
						case Orientation.PortraitReverse :
							return ImxOrientation.imxOrientRot270;
						case Orientation.LandscapeReverse :
							return ImxOrientation.imxOrientRot180;
					}
					break;
				case FlipDirection.Vertical:
					switch (rotate)
					{
						case Orientation.Landscape :
							return ImxOrientation.imxOrientMirrorHorizontal;
						case Orientation.Portrait :
							return ImxOrientation.imxOrientTranspose;
						case Orientation.PortraitReverse :
							return ImxOrientation.imxOrientMirrorVertical;
						case Orientation.LandscapeReverse :
							return ImxOrientation.imxOrientTransverse;
					}
					break;
				case FlipDirection.Horizontal:
					switch (rotate)
					{
						case Orientation.Landscape:
							return ImxOrientation.imxOrientMirrorVertical;
						case Orientation.Portrait :
							return ImxOrientation.imxOrientTransverse;
						case Orientation.PortraitReverse :
							return ImxOrientation.imxOrientMirrorHorizontal;
						case Orientation.LandscapeReverse :
							return ImxOrientation.imxOrientTranspose;
					}
					break;
			}

			throw new Exception(String.Format("No value to return from ReorientHelper.GetImxOrientation({0},{1})", flip, rotate));
		}

		private void GetFlipDirectionAndRotation(IMXREORIENTOPERATIONCTRLLib.ImxOrientation orientation, out FlipDirection flip, out Orientation rotate)
		{
			flip = FlipDirection.None;
			rotate = Orientation.Landscape;
			switch (orientation)
			{
				case ImxOrientation.imxOrientRot90 :
					flip = FlipDirection.None;
					rotate = Orientation.Portrait;
					break;
				case ImxOrientation.imxOrientRot270 :
					flip = FlipDirection.None;
					rotate = Orientation.PortraitReverse;
					break;
				case ImxOrientation.imxOrientRot180 :
					flip = FlipDirection.None;
					rotate = Orientation.LandscapeReverse;
					break;
				case ImxOrientation.imxOrientMirrorVertical :
					flip = FlipDirection.Horizontal;
					rotate = Orientation.Landscape;
					break;
				case ImxOrientation.imxOrientMirrorHorizontal :
					flip = FlipDirection.Vertical;
					rotate = Orientation.Landscape;
					break;
				case ImxOrientation.imxOrientTranspose :
					flip = FlipDirection.Horizontal;
					rotate = Orientation.LandscapeReverse;
					break;
				case ImxOrientation.imxOrientTransverse :
					flip = FlipDirection.Vertical;
					rotate = Orientation.LandscapeReverse;
					break;
				case ImxOrientation.imxOrientNormal :
				default:
					return;
			}
		}

		public void FlipVertical()
		{
			FlipDirection flip = FlipDirection.None;
			Orientation rotate = 0;
			switch (GetImxOrientation(mFlipDirection, mReorientVal))
			{
				case ImxOrientation.imxOrientNormal :
					GetFlipDirectionAndRotation(ImxOrientation.imxOrientMirrorHorizontal, out flip, out rotate);
					break;
				case ImxOrientation.imxOrientRot90 :
					GetFlipDirectionAndRotation(ImxOrientation.imxOrientTransverse, out flip, out rotate);
					break;
				case ImxOrientation.imxOrientRot270 :
					GetFlipDirectionAndRotation(ImxOrientation.imxOrientMirrorVertical, out flip, out rotate);
					break;
				case ImxOrientation.imxOrientRot180 :
					GetFlipDirectionAndRotation(ImxOrientation.imxOrientTranspose, out flip, out rotate);
					break;
				case ImxOrientation.imxOrientMirrorVertical :
					GetFlipDirectionAndRotation(ImxOrientation.imxOrientRot270, out flip, out rotate);
					break;
				case ImxOrientation.imxOrientMirrorHorizontal :
					GetFlipDirectionAndRotation(ImxOrientation.imxOrientNormal, out flip, out rotate);
					break;
				case ImxOrientation.imxOrientTransverse :
					GetFlipDirectionAndRotation(ImxOrientation.imxOrientRot90, out flip, out rotate);
					break;
				case ImxOrientation.imxOrientTranspose :
					GetFlipDirectionAndRotation(ImxOrientation.imxOrientRot180, out flip, out rotate);
					break;
			}
			if (rotate != mReorientVal)
				WriteNamedOrientationParameter(parmOrientation, rotate);
			if (flip != mFlipDirection)
				WriteNamedIntParameter(parmFlipDirection, (int)flip);
		}

		public void FlipHorizontal()
		{
			FlipDirection flip = FlipDirection.None;
			Orientation rotate = 0;
			switch (GetImxOrientation(mFlipDirection, mReorientVal))
			{
				case ImxOrientation.imxOrientNormal :
					GetFlipDirectionAndRotation(ImxOrientation.imxOrientMirrorVertical, out flip, out rotate);
					break;
				case ImxOrientation.imxOrientRot90 :
					GetFlipDirectionAndRotation(ImxOrientation.imxOrientTranspose, out flip, out rotate);
					break;
				case ImxOrientation.imxOrientRot270 :
					GetFlipDirectionAndRotation(ImxOrientation.imxOrientMirrorHorizontal, out flip, out rotate);
					break;
				case ImxOrientation.imxOrientRot180 :
					GetFlipDirectionAndRotation(ImxOrientation.imxOrientTransverse, out flip, out rotate);
					break;
				case ImxOrientation.imxOrientMirrorVertical :
					GetFlipDirectionAndRotation(ImxOrientation.imxOrientNormal, out flip, out rotate);
					break;
				case ImxOrientation.imxOrientMirrorHorizontal :
					GetFlipDirectionAndRotation(ImxOrientation.imxOrientRot270, out flip, out rotate);
					break;
				case ImxOrientation.imxOrientTransverse :
					GetFlipDirectionAndRotation(ImxOrientation.imxOrientRot180, out flip, out rotate);
					break;
				case ImxOrientation.imxOrientTranspose :
					GetFlipDirectionAndRotation(ImxOrientation.imxOrientRot90, out flip, out rotate);
					break;
			}
			if (rotate != mReorientVal)
				WriteNamedOrientationParameter(parmOrientation, rotate);
			if (flip != mFlipDirection)
				WriteNamedIntParameter(parmFlipDirection, (int)flip);
		}


		#region Private instance data

		/// <summary>
		/// Ice chain node that controls reorientation (rotation/flip)
		/// </summary>
		[NonSerialized]
		private ITransform mReorientXform;
		/// <summary>
		/// Ice Reorient control (vftrotate)
		/// </summary>
		[NonSerialized]
		private IImxReorientOperation mReorientOp;
		/// <summary>
		/// Uses the orientation data type to record the orientation value.
		/// </summary>
		private Orientation mReorientVal;
		private FlipDirection mFlipDirection;

		/// <summary>
		/// Since we are failing iff we set bad values, we can't revert to them when we want
		/// to undo, so we keep a secret copy of the old value and reset the value to this
		/// when the edit is ended.  Also remember that sometimes users intentionally set
		/// values to their starting (opening) values, and the expectation is that these
		/// edits will be preserved.
		/// </summary>
		[NonSerialized]
		private Orientation mRevertVal;

		/// <summary>
		/// Revert to this flip direction if we abort.
		/// </summary>
		[NonSerialized]
		private FlipDirection mRevertFlip;

		private int mMaxButtonVal;
		private int mMinButtonVal;
		private string mXformName = "R_Reorient";
		#endregion
	}
}
