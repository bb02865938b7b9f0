using System;
using System.Linq;
using System.Text;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.BusinessObjects;



namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// Edit helper for images that were processed by print scan input.
	/// It keeps the black and white scan conversion transform in the
	/// transform chain and detects it when an image chain is loaded.
	/// </summary>
	[Serializable]
	[System.CLSCompliant(false)]
	public class PrintScanInputHelper : IImageEditHelper, ICloneable, IInitTransforms, IImageEditHelper3, IInputHelper
	{
		private bool mInChain = false;
		private bool mEditing = false;
		private int mPrecedence = 0;
		private static readonly string mTransformName = "ScanBWConversion";
		private string mSourceType = null; 

		private string mEditName = "ICE_BW_SCAN_CONVERSION";

		private EditHelperOriginalState mOrigState = EditHelperOriginalState.NotInChain;

		/// <summary>
		/// Constructor
		/// </summary>
		public PrintScanInputHelper()
		{
			// nothing to do for now
		}



		/// <summary>
		/// Implementation method of IImageEditHelper.Init
		/// </summary>
		/// <param name="editName"></param>
		/// <param name="imageDataSupplier"></param>
		public void Init(string editName, IImageDataSupplier imageDataSupplier)
		{
			if (editName != null && editName.Length > 0 )
			{
				mEditName = editName;
			}

			if (mEditName != null && mEditName.Length > 0 )
			{
				// we still need the precedence
				string driver = Cfg.GetString("Edits\\" + mEditName, "PrecedenceDriver", null);
				if ( driver != null && driver.Length > 0 )
				{
					mPrecedence = Cfg.GetInt("Transforms\\" + driver, "Precedence", 0);
				}
			}
		}

		/// <summary>
		/// Implementation method of IImageEditHelper.Name
		/// </summary>
		public string Name
		{
			get
			{
				return mEditName;
			}
		}


		/// <summary>
		/// Implementation method of IImageEditHelper.OriginalState
		/// </summary>
		[System.CLSCompliant(false)]
		public EditHelperOriginalState OriginalState
		{
			get
			{
				return mOrigState;
			}
			set
			{
				mOrigState = value;
			}
		}


		/// <summary>
		/// Implementation method of IImageEditHelper.InChain
		/// </summary>
		public bool InChain
		{
			set
			{
				mInChain = value;
			}
			get
			{
				return mInChain;

			}
		}

		/// <summary>
		/// Implementation method of IImageEditHelper.BeginEdit
		/// </summary>
		/// <param name="transformList"></param>
		public void BeginEdit(object transformList)
		{
			if (mEditing)
			{
				throw new Exception("PrintScanInputHelper.BeginEdit called, but this object is already in a BeginEdit/EndEdit cycle.");
			}
			mEditing = true;
		}

		/// <summary>
		/// Implementation method of IImageEditHelper.EndEdit
		/// </summary>
		/// <param name="bCommit"></param>
		public void EndEdit(bool bCommit)
		{
			mEditing = false;
		}


		/// <summary>
		/// Implementation method of IImageEditHelper.DiscardTransformReferences
		/// </summary>
		public void DiscardTransformReferences()
		{
		}


		/// <summary>
		/// Implementation method of IImageEditHelper.GetTransformsForEditing
		/// </summary>
		/// <param name="transformList"></param>
		public void GetTransformsForEditing(ITransformList transformList)
		{
			// Not needed, currently, this has no user visible functions.
		}

		/// <summary>
		/// Implementation method of IImageEditHelper.EditValuesChanged
		/// </summary>
		public bool EditValuesChanged
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Implementation method of IImageEditHelper.GetSummary
		/// </summary>
		/// <param name="indentCount"></param>
		/// <returns></returns>
		public string GetSummary(int indentCount)
		{
			string indent = "";
			if (indentCount > 0)
			{
				indent = string.Format("{0," + indentCount.ToString() + "}", "");
			}


			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			sb.Append(indent);
			sb.Append("PrintScanInputHelper\n");
			indent += "    ";
			sb.Append(indent);
			sb.Append("Name = ");
			if (mEditName != null)
			{
				sb.Append("\"");
				sb.Append(mEditName);
				sb.Append("\"");
			}
			else
			{
				sb.Append("null");
			}
			sb.Append("\n");
			sb.Append(indent);
			sb.Append("InChain = ");
			sb.Append(mInChain.ToString());
			sb.Append("\n");
			sb.Append(indent);
			sb.Append("Precedence = ");
			sb.Append(mPrecedence.ToString());
			sb.Append("\n");
			sb.Append(indent);
			sb.Append("OrigState = ");
			sb.Append(mOrigState.ToString());
			sb.Append("\n");
			sb.Append(indent);
			sb.Append("TransformName = ");
			if (mTransformName != null)
			{
				sb.Append("\"");
				sb.Append(mTransformName);
				sb.Append("\"");
			}
			else
			{
				sb.Append("null");
			}

			return sb.ToString();
		}



		/// <summary>
		/// Implementation method of IImageEditHelper.Editing
		/// </summary>
		public bool Editing
		{
			get
			{
				return mEditing;
			}
		}

		/// <summary>
		/// Implementation method of IImageEditHelper.UserApplied
		/// </summary>
		public bool UserApplied
		{
			get
			{
				return false;
			}
			set
			{
				if (value == true)
				{
					throw new Exception("PrintScanInputHelper.UserApplied cannot be set to true");
				}
			}
		}

		/// <summary>
		/// Implementation method of IImageEditHelper.Precedence
		/// </summary>
		public virtual int Precedence 
		{
			get
			{
				return mPrecedence;
			}
		}

		/// <summary>
		/// Implementation method of IInitTransforms.IdentifyTransforms
		/// </summary>
		/// <param name="xformList"></param>
		/// <param name="sourceRes"></param>
		/// <param name="editExclusions"></param>
		public void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
		{
			if ( CSV.Contains(editExclusions, this.Name) )
			{
				// do not include this helper
				return;
			}

			xformList.Add(mTransformName);
		}


		/// <summary>
		/// Implementation method of IInitTransforms.InitTransforms
		/// </summary>
		/// <param name="xformList"></param>
		/// <param name="sourceRes"></param>
		/// <param name="editExclusions"></param>
		public void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
		{
			// No transforms are needed to start this helper
		}


		/// <summary>
		/// Implementation method of IInitTransforms.Clone
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			PrintScanInputHelper helper = new PrintScanInputHelper();
			helper.mEditName = this.mEditName;
			helper.mOrigState = this.mOrigState;
			helper.mInChain = this.mInChain;
			helper.mPrecedence = this.mPrecedence;
			helper.mSourceType = this.mSourceType; 
			return helper;
		}



		/// <summary>
		/// Implementation method of IImageEditHelper2.LoadFromChain
		/// </summary>
		/// <param name="imageChainHolder"></param>
		/// <param name="src"></param>
		/// <param name="order"></param>
		/// <param name="busObj"></param>
		/// <param name="editOpsOnImageCollection"></param>
		/// <returns></returns>
		public bool LoadFromChain(IMXIMAGECHAINHOLDERLib.IImxImgChain2 imageChainHolder, IImageSource src, object order, object busObj, object editOpsOnImageCollection)
		{
			//
			// Search the chain for the scan conversion transform
			//
			object element = null;

			try
			{
				element = imageChainHolder.FindElement(mTransformName);
			}
			catch (Exception)
			{
			}
			if (element == null)
			{
				//
				//  This image does not have the print scan conversion in it
				//

				return false;
			}

			return true;
		}



		/// <summary>
		/// Implementation method of IImageEditHelper.SourceType
		/// </summary>
		public string SourceType
		{
			get
			{
				return mSourceType;
			}
			set
			{
				mSourceType = value;
			}
		}

		/// <summary>
		/// Implementation method of IImageEditHelper.GetSourceTransforms
		/// </summary>
		/// <returns></returns>
		public string[] GetSourceTransforms()
		{
			return null;
		}


		/// <summary>
		/// Implementation method of IImageEditHelper.HasManagedTransforms
		/// </summary>
		/// <returns></returns>
		public bool HasManagedTransforms()
		{
			return true;
		}


		/// <summary>
		/// Implementation method of IImageEditHelper.HasSourceTransforms
		/// </summary>
		/// <returns></returns>
		public bool HasSourceTransforms()
		{
			return false;
		}

	}
}
