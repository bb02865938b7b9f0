/*
 * Wraps an image's own edit object (mImageEdits) and adds a second, product-level set of edit
 * helpers on top of it. Most size, orientation, metadata and trait queries are forwarded to the
 * wrapped object. Edits that configuration marks IsImageEdit are routed to the wrapped object as
 * slave edits, which exist only for one BeginEdit/EndEdit cycle. Transform chains are built by
 * first letting the wrapped object identify and initialise its transforms and then running this
 * object's helpers. The same state is also turned into order rows, ROX session definitions,
 * archive columns, object-store records, GDI bitmaps and customer-project items. Default edits are
 * created lazily on first access to Helpers, and OnSaving must be followed by OnSaved.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.IO;
using System.Threading;

using ImxTrampData = IMXREORIENTOPERATIONCTRLLib.IImxTrampData;
using ImxDispatch = IMXRESSELECTOPERATIONCTRLLib;
using ImaBaseImageLib;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.BusinessObjects.Inserters;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ObjectServices;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.RpCommonCode;
using SCE = Velneto.RetailPlatform.ShoppingCart.Conversion;
using StoryDocComLib;
using IMXVIDEOFRAMESOURCECTRLLib;
using IMXPNGIMAGESOURCECTRLLib;
using IMXCOMFILESINKCTRLLib;
using IMXCKEYANALYSISOPERATIONCTRLLib;
using ImxGeneralAC = IMXCOMIMAGESOURCECTRLLib;
using IMXCROPOPERATIONCTRLLib;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// Marked serializable so the Boost archive path can write the whole object through
	/// RpCommonCode.Serializer. The fields flagged NonSerialized below are per-session or
	/// per-edit-cycle state that the code rebuilds on demand.
	/// </summary>
	[Serializable]
	public class ProductEdits : BaseImageEditor, IInitTransforms, IInitTransforms2, IConvertProductInput, IHaveMetadataOnImageItems, ILoadFromBusinessObject, IEditImage3, SCE.IConvertToROXProductInput, SCE.ILoadFromROXObject<ROX.ProductEdits>, SCE.IConvertToROXObject, SCE.IConvertLayeredObject, IArchivable, IRenderable, ISaveToArchiveItem, ISummarize, ISaveToArchiveItemWithoutPersisting, ISaveToArchiveItemBoost, ISupplyMaskEditor, IProductInputImage, IEditImage, SCE.IConvertToROXProductInputImage, IPersistentObject, IPersistentObject3, IProductCompoundInput, IProductCompoundInputLayoutInfo, SCE.IConvertToROXProductCompoundInput, ISupplyGDIImage, SCE.IConvertToCustomerProject, IPrepareForPreview, SCE.IConvertArtifactInput, IPrepareForConversion
	{
		/// <summary>
		/// The wrapped image edits that almost every query forwards to. It is null after the
		/// default constructor and between OnSaving and OnSaved. Methods that cast or dereference
		/// it without a check expect it to be set.
		/// </summary>
		private IImageEdits mImageEdits = null;
		/// <summary>
		/// Combined with TextBoxes.Dirty by the Dirty property. Committing an edit cycle sets it to
		/// true, and OnSaved clears it.
		/// </summary>
		[NonSerialized]
		private bool mDirty = true;
		/// <summary>
		/// Maps an edit name to the helper that mImageEdits.BeginSlaveEdit returned for an
		/// IsImageEdit edit. It is filled in GetEditHelperForBeginEdit and reset to null at the end
		/// of every EndEdit_Impl.
		/// </summary>
		[NonSerialized]
		private Hashtable mSlaveEditHelpers = null;
		/// <summary>
		/// Created lazily by the Log property.
		/// </summary>
		[NonSerialized]
		private LoggingHelper m_EventLogger = null;
		[NonSerialized]
		SCE.ConversionErrorType mSimulatedConversionError;
		/// <summary>
		/// Label of the ROX.ProductEdits definition this object already added to the current
		/// session. While it is set, ConvertToROXObject returns only a reference. DumpROXLabels
		/// clears it.
		/// </summary>
		[NonSerialized]
		private string mROXLabel;
		/// <summary>
		/// Holds the wrapped image edits while OnSaving has set mImageEdits to null, so that
		/// OnSaved can put it back.
		/// </summary>
		[NonSerialized]
		IImageEdits mPersistedImageEdits;
		/// <summary>
		/// Object-store record id of the wrapped image edits. OnSaving sets it, and OnLoaded and
		/// Dependencies read it.
		/// </summary>
		string mImageEditsStorageId;
		/// <summary>
		/// Shared by every instance in the process. UniqueID increments it atomically, so the first
		/// id issued in a process uses 1.
		/// </summary>
		private static int mNextUniqueIntForID = 0;
		/// <summary>
		/// Shared, read-only-in-use metadata dictionary holding PrintFullImage = true.
		/// AddProductInputToOrder passes it to the inserter only when PrintFullImage is on.
		/// </summary>
		protected static Hashtable sPrintFullImageAttr = new Hashtable();
		/// <summary>
		/// Filled on first read of UniqueID, and kept afterwards.
		/// </summary>
		protected string mMyUniqueID;
		/// <summary>
		/// Stays null until TextBoxes is first read. Dirty, DumpROXLabels, ConvertToROXObject and
		/// cloning test this field directly so that they do not create the collection.
		/// </summary>
		private ITextBoxCollection mTextBoxes;
		public IImageAnalysis mImageAnalysis;
		private int? mEmphasis;
		private double? mPriority;

		#region color matrices

		// matrix = [ R, G, B, A, 1 ]
		//          [ r, g, b, a, 1 ]
		//          [ r, g, b, a, 1 ]
		//          [ r, g, b, a, 1 ]
		//          [ 0, 0, 0, 0, 1 ]

		// red translates to gray scale with the factor 0.299,
		// green translates to gray scale with the factor 0.587, and
		// blue translates to gray scale with the factor 0.114.
		private static ColorMatrix BWColorMatrix = new ColorMatrix(new float[][] { new float[] { 0.299f, 0.299f, 0.299f, 0, 0 },
																				   new float[] { 0.587f, 0.587f, 0.587f, 0, 0 },
																				   new float[] { 0.114f, 0.114f, 0.114f, 0, 0 },
																				   new float[] { 0, 0, 0, 1, 0 },
																				   new float[] { 0, 0, 0, 0, 0 } });

		// In the matrix below, all the L values are different for each color.
		// Here is a mathematical expression one can use to obtain L values:
		//	   for a number v from 0 to 255
		//		   R = (92 + (v/255 * 163)) / 255 =
		//		   G = (58 + (v/255 * 143)) / 255 =
		//		   B = (40 + (v/255 *  87)) / 255 =
		//
		// Here are some sample RGB values that will convert to this 'sepia' channel matrix:
		//
		// R    G    B
		//  0    0    0
		// 25   22   23
		// 51   44   45
		// 61   52   54
		// 69   59   61
		// 87   73   74 (21055mt airplane sepia vs. no-filter = 2.89% (images 43 and 47))
		// 92   78   78
		// 102  88   87
		// 110  95   93
		// 126  109  106
		// 133  114  111 (21053mt dog sepia vs. no-filter = 66.25% (images 19 and 23))
		// 139  122  117
		// 149  131  124
		// 156  137  129
		// 162  142  134
		// 180  157  149
		// 185  161  154
		// 195  171  163
		// 203  178  171
		// 219  191  184
		// 225  196  190
		// 235  205  200
		// 243  212  206
		// 255  224  219

		private static ColorMatrix SepiaColorMatrix = new ColorMatrix(new float[][] { new float[] { 0.2949f, 0.328f, 0.3473f, 0, 0 },
																					  new float[] { 0.294f, 0.329f, 0.3473f, 0, 0 },
																					  new float[] { 0.294f, 0.328f, 0.3484f, 0, 0 },
																					  new float[] { 0, 0, 0, 1, 0 },
																					  new float[] { 0.107f, -0.009f, -0.119f, 0, 1 } });
		#endregion

		// ------------------------------------------------------------------------
		// Static constructor for ProductEdits.
		// ------------------------------------------------------------------------

		static ProductEdits()
		{
			// The only entry in the shared attribute dictionary.
			sPrintFullImageAttr["PrintFullImage"] = true;
		}

		// ------------------------------------------------------------------------
		// Constructor for ProductEdits.
		// ------------------------------------------------------------------------

		public ProductEdits(IImageEdits sourceImage)
		{
			// MetadataOnImageItems starts as an empty list. Dirty = false touches text boxes only
			// if they exist, and they do not exist yet.
			mImageEdits = sourceImage;
			MetadataOnImageItems = new List<KeyValuePair<string, object>>();
			Dirty = false;
		}

		// ------------------------------------------------------------------------
		// Constructor for ProductEdits.
		// ------------------------------------------------------------------------

		public ProductEdits(ImageEdits sourceImage)
			: this((IImageEdits)sourceImage)
		{
			Dirty = false; // Needs to happen after the base constructor is called, in case Dirty gets set to true inside the base constructor
		}

		// ------------------------------------------------------------------------
		// Default constructor for ProductEdits.
		// ------------------------------------------------------------------------

		public ProductEdits()
			: this((ImageEdits)null)
		{
			Dirty = false; // Needs to happen after the base constructor is called, in case Dirty gets set to true inside the base constructor
		}

		// ------------------------------------------------------------------------
		// Load - static function, used to load from a business object
		// ------------------------------------------------------------------------

		public static object Load(object orderObj, object busObj, ITrackLoadProgress tracker, LoadedData ld)
		{
			// The business object's name is also the key that selects which concrete loader type
			// is created, so a null or empty name cannot be resolved.
			string busObjName = ((IBusinessObj)busObj).Name;
			if (busObjName == null || busObjName.Length == 0)
			{
				throw new Exception("Name function called against business object passed to ProductEdits.Load returned null or empty string");
			}

			// Looks up the value named after the business object under
			// ShoppingCartConversion\LoadTypes. If it is absent or empty, a plain ProductEdits is
			// created. Otherwise the value is treated as a type name.
			string loadType = Cfg.GetString(@"ShoppingCartConversion\LoadTypes", busObjName, (string)null);
			ILoadFromBusinessObject loadObj = null;
			if (loadType == null || loadType.Length == 0)
			{
				loadObj = new ProductEdits();
			}
			else
			{
				// Type.GetType with one string argument returns null for an unknown name instead
				// of throwing, which is why it is checked here.
				Type loadObjType = Type.GetType(loadType);
				if (loadObjType == null)
				{
					throw new Exception("While in ProductEdits.Load, System.Type.GetType(\"" + loadType + "\") returned " +
											"null (bus. obj. factory ID = \"" + busObjName + "\")");
				}

				// The configured type needs a public parameterless constructor. The cast at the
				// end also requires it to implement ILoadFromBusinessObject, otherwise an
				// InvalidCastException is thrown.
				object createdObj = Activator.CreateInstance(loadObjType);
				if (createdObj == null)
				{
					throw new Exception("While in ProductEdits.Load, System.Activator.CreateInstance failed for \"" + loadType +
											"\" (bus. obj. factory ID = \"" + busObjName + "\")");
				}
				loadObj = (ILoadFromBusinessObject)createdObj;
			}

			// Top-level load, so no parent object is passed.
			loadObj.LoadFromBusinessObject(orderObj, busObj, null, tracker, ld);
			return loadObj;
		}

		#region Convenience functions

		// ------------------------------------------------------------------------
		// Source2
		// ------------------------------------------------------------------------

		public IImageEdits Source2
		{
			get
			{
				// The wrapped image edits under their interface type; this may be null.
				return mImageEdits;
			}
		}

		// ------------------------------------------------------------------------
		// Source
		// ------------------------------------------------------------------------

		public ImageEdits Source
		{
			get
			{
				// Null when the wrapped object is not the concrete ImageEdits class, even though
				// Source2 is set.
				return Source2 as ImageEdits;
			}
		}

		// ------------------------------------------------------------------------
		// PrintFullImage
		// ------------------------------------------------------------------------

		public bool PrintFullImage
		{
			get
			{
				// Always reads the standard crop edit, not CropEditName. If that helper does not
				// exist, full-image printing counts as off. Reading Helpers may first set up the
				// default edits.
				IEditFormHelper helper = (IEditFormHelper)Helpers[EditNames.CropName];
				if (helper == null)
				{
					return false;
				}
				return helper.ReadNamedBoolParameter(ParameterNames.PrintFullImage);
			}
			set
			{
				// Two paths. A crop helper that is already being edited is written directly.
				// Otherwise a one-edit BeginEdit/EndEdit(true) cycle is run. bTempEdit is true
				// only while that temporary cycle is open, so the catch block can close it without
				// committing.
				bool bTempEdit = false;
				try
				{
					// Keep this flag to restore it later
					bool preUserApplied=false;
					// Get the ImageCrop helper
					IImageEditHelper imageCropHelper = (IImageEditHelper)Helpers[EditNames.CropName];
					// If imageCropHelper != null, record the UserApplied flag
					if (imageCropHelper != null)
						preUserApplied = imageCropHelper.UserApplied;
					// this is operating this way so that we know if it's safe to just go ahead and set the flag or not.
					IEditFormHelper helper = null;
					// Inside an active cycle, the value takes effect when the caller commits that
					// cycle.
					if (imageCropHelper != null && imageCropHelper.Editing)
					{
						helper = imageCropHelper as IEditFormHelper;
						helper.WriteNamedBoolParameter(ParameterNames.PrintFullImage, value);
					}
					// do a start/stop just so the value is set into the chain.
					else
					{
						// This opens a cycle on the crop edit only, even if the crop helper did
						// not exist before.
						helper = BeginEdit(EditNames.CropName, false);
						bTempEdit = true;
						helper.WriteNamedBoolParameter(ParameterNames.PrintFullImage, value);
						EndEdit(true);
						bTempEdit = false;
						// NOTE: Given that the code to accomplish this ends up being writing into the CropName edit (which may be empty)
						//  we need to restore the UserApplied flag on the helper afterward. Hopefully it's not possible for the user to
						//  Reset the CropName helper between the time it's applied and this...
						imageCropHelper = helper as IImageEditHelper;
						imageCropHelper.UserApplied = preUserApplied;
					}
				}
				catch (Exception e)
				{
					// The exception is logged and then rethrown, so callers still see the failure.
					Log.LogErr("Exception caught in ProductEdits.set_PrintFullImage when trying to perform crop edit: {0}", e.ToString());
					if (bTempEdit)
					{
						// ensure we're not still in an active edit if we have an exception
						EndEdit(false);
					}
					throw;
				}
			}
		}

		#endregion

		// ------------------------------------------------------------------------
		// Helpers [protected property accessor]
		// ------------------------------------------------------------------------
		
		protected override SortedList Helpers
		{
			get
			{
				// SetupDefaultEdits may return without setting mDefaultEditsSet when there is no
				// usable image source. In that case it runs again on a later access.
				if (!mDefaultEditsSet)
				{
					SetupDefaultEdits();
				}
				return base.Helpers;
			}
		}

		// ------------------------------------------------------------------------
		// HelpersBeingEdited [protected property accessor]
		// ------------------------------------------------------------------------

		protected override ArrayList HelpersBeingEdited
		{
			get 
			{
				// Adds the slave helpers opened on the wrapped image edits, so base-class code
				// also handles them as part of the current edit.
				ArrayList helpers = base.HelpersBeingEdited;
				if (mSlaveEditHelpers != null)
				{
					foreach (DictionaryEntry deSlaveHelpers in mSlaveEditHelpers)
					{
						if (deSlaveHelpers.Value != null)
						{
							helpers.Add(deSlaveHelpers.Value);
						}
					}
				}
				return helpers;
			}
		}
		
		// ------------------------------------------------------------------------
		// Log [protected property accessor]
		// ------------------------------------------------------------------------
		
		protected override LoggingHelper Log
		{
			get
			{
				// The logger is created on first use.
				if (m_EventLogger == null)
				{
					m_EventLogger = new LoggingHelper("ProductEdits");
				}
				return m_EventLogger;
			}
		}
		
		// ------------------------------------------------------------------------
		// IsImageEdits [protected property accessor]
		//   Overridden from BaseImageEditor.
		// ------------------------------------------------------------------------

		protected override bool IsImageEdits
		{
			get
			{
				// Together with IsProductEdits, this tells the base editor which kind of editor it
				// is working for.
				return false;
			}
		}

		// ------------------------------------------------------------------------
		// IsProductEdits [protected property accessor]
		//   Overridden from BaseImageEditor.
		// ------------------------------------------------------------------------

		protected override bool IsProductEdits
		{
			get
			{
				return true;
			}
		}

		// ------------------------------------------------------------------------
		// Clone
		// ------------------------------------------------------------------------
		
		public virtual ProductEdits Clone(bool bCloneImageEditsToo)
		{
			// Without bCloneImageEditsToo, the clone wraps the same image edits object as this
			// one, so edits made through either wrapper reach one shared source.
			IImageEdits clonedImg = Source2;
			if (bCloneImageEditsToo)
			{
				clonedImg = clonedImg.Clone2();
			}
			ProductEdits newGuy = new ProductEdits(clonedImg);
			CloneProductEditsMembers(newGuy);
			return newGuy;
		}
		
		// ------------------------------------------------------------------------
		// CloneProductEditsMembers
		// ------------------------------------------------------------------------

		protected void CloneProductEditsMembers(ProductEdits newGuy)
		{
			// Text boxes are copied one by one through ITextBox.Clone into the new object's lazily
			// created collection. If this object never created a collection, the clone does not
			// get one either.
			CloneBaseMembers(newGuy);
			newGuy.mDefaultEditsSet = mDefaultEditsSet;
			if (mTextBoxes != null)
			{
				var newTextBoxes = newGuy.TextBoxes;
				foreach (var tb in mTextBoxes)
				{
					newTextBoxes.Add((ITextBox)tb.Clone());
				}
			}
		}

		// ------------------------------------------------------------------------
		// GetSummary - summarize the EditParameters or IImageEdit source
		// ------------------------------------------------------------------------

		public override string GetSummary(int indentCount)
		{
			// Produces an indented, multi-line dump. The nested base summary is indented 4 columns
			// further and the wrapped image edits and slave helpers 8 columns further.
			string indent = "";
			
			if (indentCount > 0)
			{
				// Builds a composite format such as "{0,6}" that pads an empty string to the
				// requested width. For example, indentCount 6 gives six spaces.
				indent = String.Format("{0," + indentCount.ToString() + "}", "");
			}
			StringBuilder summary = new StringBuilder();

			summary.Append(indent);
			summary.Append("ProductEdits\n");
			summary.Append(base.GetSummary(indentCount + 4));
			// From here on, the local fields of this object print four spaces deeper than the
			// ProductEdits header.
			indent += "    ";
			summary.Append("\n");
			summary.Append(indent);
			summary.Append("DefaultEditsSet = ");
			summary.Append(mDefaultEditsSet.ToString());
			summary.Append("\n");
			summary.Append(indent);
			summary.Append("ImageEdits = ");
			if (mImageEdits != null)
			{
				summary.Append("\n");
				summary.Append(indent);
				summary.Append("{");
				summary.Append("\n");
				summary.Append(mImageEdits.GetSummary(indentCount+8));
				summary.Append("\n");
				summary.Append(indent);
				summary.Append("}");
			}
			else
			{
				summary.Append("null");
			}
			summary.Append("\n");
			summary.Append(indent);
			summary.Append("SlaveEditHelpers = ");
			if (mSlaveEditHelpers != null)
			{
				summary.Append("\n");
				summary.Append(indent);
				summary.Append("{");
				foreach (DictionaryEntry dictEntry in mSlaveEditHelpers)
				{
					summary.Append("\n");
					// Entries whose helper is null are still listed, named by their key when one
					// exists, so gaps in the slave map show up in the dump.
					if (dictEntry.Value != null)
					{
						summary.Append(((IImageEditHelper)dictEntry.Value).GetSummary(indentCount+8));
					}
					else if (dictEntry.Key != null)
					{
						summary.Append(indent);
						summary.Append("        *** NULL HELPER FOR KEY \"");
						summary.Append(dictEntry.Key);
						summary.Append("\" ***");
					}
					else
					{
						summary.Append(indent);
						summary.Append("        *** NULL HELPER ***");
					}
				}
				summary.Append("\n");
				summary.Append(indent);
				summary.Append("}");
			}
			else
			{
				summary.Append("null");
			}

			return summary.ToString();
		}

		// ------------------------------------------------------------------------
		// GetEditHelperForBeginEdit [protected override]
		//   - modified from base class version:
		//     + if the Helpers collection (containing edit helpers for all the ProductEdit specific edits)
		//       contains the specified edit name, then just execute base class behavior
		//     + else if the name corresponds to an ImageEdits specific edit (config setting TargetClass denotes that the 
		//       edit is an ImageEdits edit) then execute logic to use the ImageEdits object to get the edit helper,
		//       and mark that this is a case where we are doing edits on the ImageEdits object directly as part of edit
		//       helpers for this ProductEdits object being edited.
		//     + else execute base class behavior
		// ------------------------------------------------------------------------
		
		protected override IImageEditHelper GetEditHelperForBeginEdit(string editName)
		{
			// Looks up the helper in this order: this object's own helpers, then slave helpers
			// already opened in this cycle, then edits that configuration marks IsImageEdit
			// (obtained from the wrapped image edits), and finally the base class.
			IImageEditHelper helper = null;
			
			if (Helpers.ContainsKey(editName))
			{
				helper = (IImageEditHelper)Helpers[editName];
				return helper;
			}
			// A second BeginEdit of the same slave edit within one cycle gets the cached helper
			// back instead of opening another slave edit.
			if (mSlaveEditHelpers != null && mSlaveEditHelpers.Contains(editName))
			{
				helper = (IImageEditHelper)mSlaveEditHelpers[editName];
				return helper;
			}
			// Reads IsImageEdit from the Edits\<editName> configuration key, defaulting to false.
			if (Cfg.GetBool(@"Edits\" + editName, "IsImageEdit", false))
			{
				// that is, it is a config settings induced by the config setting being IsImageEdit = 1 (true)
				//   <editName>=ImageSize,<Friendly name>,<desc>,<Runtime DLL>,ImageEdits,1,
				// which is the config setting generated by CXR to say that this is an edit associated with the
				// underlying data manager and should have its edit helper created by the underlying data manager
				// (which is true if the underlying data manager is an ImageEdits).
				
				if (helper == null)
				{
					// Requires mImageEdits to be set. This object is passed along so the slave
					// helper knows which product edits opened it.
					helper = mImageEdits.BeginSlaveEdit(editName, this);
					if (helper == null)
					{
						throw new Exception("ImageEdits.BegingSlaveEdit(\"" + editName + "\",this) returned null in ProductEdits.GetEditHelperForBeginEdit");
					}
					else
					{
						if (mSlaveEditHelpers == null)
						{
							mSlaveEditHelpers = new Hashtable();
						}
						// Cached so that RemoveEdit, AddEdit, HelpersBeingEdited and EndEdit_Impl
						// can find the slave helper until the cycle ends.
						mSlaveEditHelpers[editName] = helper;
					}
					return helper;
				}
			}
			helper = base.GetEditHelperForBeginEdit(editName);
			return helper;
		}
		
		// ------------------------------------------------------------------------
		// ITransform Members
		// ------------------------------------------------------------------------

		public virtual ITransform GetChainForFulfillment(string colorSpace)
		{
      // A full-resolution, full chain built for fulfillment and not kept as the saved transform
      // list.
      return FrameworkGetChain(colorSpace, ImageSize.Original, null, true, false, true, null);
		}

    // ------------------------------------------------------------------------
    // OnRemovedHelperFromChain [protected override]
    // ------------------------------------------------------------------------

    protected override void OnRemovedHelperFromChain(IImageEditHelper helper)
    {
      // Taking any helper out of the chain marks this object as needing to be saved.
      Dirty = true;
      base.OnRemovedHelperFromChain(helper);
    }

		// ================================================================================
		// = Explicit interface implementations for IEditImage, but for members that we don't
		// = inherit from our base class = generated by Reflector when we said "Override members" =
		// ================================================================================

		// ------------------------------------------------------------------------
		// EditIsInChain
		// ------------------------------------------------------------------------
		
		public override bool EditIsInChain(string editName)
		{
			// An edit this object owns is answered by its helper's InChain flag. A name this
			// object does not own is checked on the wrapped image edits only when configuration
			// marks it IsImageEdit, and is false otherwise.
			bool bInChain = false;
			
			if (!Helpers.ContainsKey(editName))
			{
				if (Cfg.GetBool(@"Edits\" + editName, "IsImageEdit", false))
				{
					bInChain = ((IEditImage)mImageEdits).EditIsInChain(editName);
				}
			}
			else
			{
				IImageEditHelper helper = (IImageEditHelper)Helpers[editName];
				bInChain = helper.InChain;
			}
			
			return bInChain;
		}
		
		// ------------------------------------------------------------------------
		// GetEdit
		// ------------------------------------------------------------------------
		
		public override object GetEdit(string editName)
		{
			// Looks in this object's helpers first and then, for IsImageEdit names, in the wrapped
			// image edits. Returns null when neither has the edit.
			if (!mDefaultEditsSet)
			{
				SetupDefaultEdits();
			}

			object pEdit = base.GetEdit(editName);
			if (pEdit != null)
			{
				return pEdit;
			}
			if (Cfg.GetBool(@"Edits\" + editName, "IsImageEdit", false))
			{
				pEdit = ((IEditImage)mImageEdits).GetEdit(editName);
			}
			
			return pEdit;
		}

		// ------------------------------------------------------------------------
		// GetEditNames
		// ------------------------------------------------------------------------

		public override string[] GetEditNames()
		{
			// Returns this object's names followed by those of the wrapped image edits, without
			// removing duplicates. For example, ["Crop"] and ["Reorient","Size"] give
			// ["Crop","Reorient","Size"]. If one side is empty, the other array is returned as is.
			string[] ourEditNames = base.GetEditNames();
			string[] imageEditsEditNames = ((IEditImage)mImageEdits).GetEditNames();

			if (ourEditNames.Length == 0)
			{
				return imageEditsEditNames;
			}
			if (imageEditsEditNames.Length == 0)
			{
				return ourEditNames;
			}
			
			string[] names = new string[ourEditNames.Length + imageEditsEditNames.Length];
			int j = 0;
			for (int i = 0; i < ourEditNames.Length; i++)
			{
				names[j++] = ourEditNames[i];
			}
			for (int i = 0; i < imageEditsEditNames.Length; i++)
			{
				names[j++] = imageEditsEditNames[i];
			}
			
			return names;
		}

		// ------------------------------------------------------------------------
		// BeginEditImpl
		// ------------------------------------------------------------------------

		public override IEditFormHelper[] BeginEditImpl(string editNames, bool bRenderable, string editExclusions)
		{
      // Default edits must exist before the base class resolves the requested edit names.
      if (!mDefaultEditsSet)
      {
        SetupDefaultEdits();
      }
			return base.BeginEditImpl(editNames, bRenderable, editExclusions);
		}

		// ------------------------------------------------------------------------
		// EndEdit
		// ------------------------------------------------------------------------
		
		public override void EndEdit(bool commit)
		{
			// Routed through a virtual method so that overriding classes change the same code path
			// that SetupDefaultEdits also calls directly.
			EndEdit_Impl(commit);
		}

		// ------------------------------------------------------------------------
		// EndEdit_Impl
		// ------------------------------------------------------------------------
		
		public virtual void EndEdit_Impl(bool commit)
		{
			// The order matters. First this object's helpers are ended, then the slave helpers,
			// then the slave session on the wrapped image edits. After that the slave map is
			// dropped, the cached chain and transform list are released, the original helper state
			// is restored if the cycle was cancelled, and finally the base class ends the cycle.
			foreach (DictionaryEntry dictHelpers in Helpers)
			{
				IImageEditHelper helper = dictHelpers.Value as IImageEditHelper;
				if (helper != null && helper.Editing)
				{
					if (commit)
					{
						// Only a commit that actually ends a helper marks the object dirty.
						// Cancelling leaves the flag unchanged.
						mDirty = true;
					}
					helper.EndEdit(commit);
				}
			}
			
			if (mSlaveEditHelpers != null)
			{
				foreach (DictionaryEntry dictSlaveHelpers in mSlaveEditHelpers)
				{
					IImageEditHelper helper = dictSlaveHelpers.Value as IImageEditHelper;
					if (helper != null && helper.Editing)
					{
						helper.EndEdit(commit);
					}
				}
			}
			
			// The wrapped image edits are told once to end their slave session, and only if this
			// cycle opened at least one slave edit.
			if (mSlaveEditHelpers != null && mSlaveEditHelpers.Count > 0)
			{
				mImageEdits.EndSlaveEdit(commit);
			}
			mSlaveEditHelpers = null;
			
			if (mTransformChain != null)
			{
				// Releases this object's reference to the chain that was built during editing, so
				// the next FrameworkGetChain builds a chain that reflects the committed or
				// restored edits.
				mTransformChain.Release();
				mTransformChain = null;
			}
			if (mTransformList != null)
			{
				mTransformList.Dispose();
				mTransformList = null;
			}

			if (!commit)
			{
				// On cancel, each helper goes back to the state it had when the cycle began.
				RestoreEditHelperOriginalState();
			}
			
			if (DiagnosticsOn)
			{
				DumpDiagnostics("EndEdit-" + mCurrentEdits, null);
			}
			// The next cycle starts again at the original resolution.
			mSourceRes = ImageSize.Original;

			base.EndEdit(commit);
		}

		// ------------------------------------------------------------------------
		// RemoveEdit
		// - modified implementation: if the specified edit is an ImageEdits special edit 
		//   according to [HKLM]\Edits\<editName> IsImageEdit = 1, then ask ImageEdits 
		//   to remove the edit instead of executing the base class implementation.
		// ------------------------------------------------------------------------
		
		public override void RemoveEdit(string editName)
		{
			// Preconditions: a non-empty name, an open edit cycle, and a helper for that name that
			// is currently being edited. This object's own helpers take precedence over slave
			// helpers of the same name.
			if (editName == null || editName.Length == 0)
			{
				throw new Exception("Null or empty string passed to ProductEdits.RemoveEdit");
			}
			if (mCurrentEdits == null || mCurrentEdits.Length == 0)
			{
				throw new Exception("ProductEdits.RemoveEdit(\"" + editName + "\") called, but the ProductEdits object is not in a BeginEdit/EndEdit edit cycle");
			}

			bool bIsSlaveEdit = false;

			IImageEditHelper helper = (IImageEditHelper)Helpers[editName];
			if (helper == null)
			{
				if (mSlaveEditHelpers != null)
				{
					bIsSlaveEdit = true;
					helper = (IImageEditHelper)mSlaveEditHelpers[editName];
				}
			}
			if (helper == null || !helper.Editing)
			{
				throw new Exception("ProductEdits.RemoveEdit(\"" + editName + "\") called, but this edit is not active in the current BeginEdit/EndEdit edit cycle");
			}

			// Removing an edit that is already out of the chain returns quietly instead of
			// reporting an error.
			if (!helper.InChain)
			{
				return; // to act like there is not (conceptually) another level of clients being edited (ImageEdits, RawSource, etc.)
			}

			// A slave edit is removed by the wrapped image edits. An edit this object owns is
			// flagged out of the chain, which marks the object dirty, and its revert rules are
			// applied.
			if (bIsSlaveEdit)
			{
				((IEditImage)mImageEdits).RemoveEdit(editName);
			}
			else
			{
				helper.InChain = false;
				OnRemovedHelperFromChain(helper);
				ExecuteRevertEditRules(helper.Name);
			}
			
			// The chain is rebuilt only when the cycle renders while editing.
			if (mRenderDuringEdit)
			{
				RegenerateTransformChain(mSourceRes);
			}
		}

		// ------------------------------------------------------------------------
		// AddEdit
		// - modified implementation: if the specified edit is an ImageEdits special edit 
		//   according to [HKLM]\Edits\<editName> IsImageEdit = 1, then ask ImageEdits 
		//   to add the edit instead of executing the base class implementation.
		// ------------------------------------------------------------------------
		
		public override void AddEdit(string editName)
		{
			// Mirrors RemoveEdit. The difference is that the edit must be named in the current
			// cycle's edit list rather than having a helper that is already editing.
			if (editName == null || editName.Length == 0)
			{
				throw new Exception("Null or empty string passed to ProductEdits.RemoveEdit");
			}
			if (mCurrentEdits == null || mCurrentEdits.Length == 0)
			{
				throw new Exception("ProductEdits.RemoveEdit(\"" + editName + "\") called, but the ProductEdits object is not in a BeginEdit/EndEdit edit cycle");
			}

			bool bIsSlaveEdit = false;

			IImageEditHelper helper = (IImageEditHelper)Helpers[editName];
			if (helper == null)
			{
				if (mSlaveEditHelpers != null)
				{
					bIsSlaveEdit = true;
					helper = (IImageEditHelper)mSlaveEditHelpers[editName];
				}
			}
			if (helper == null || !InList(mCurrentEdits, editName))
			{
				throw new Exception("ProductEdits.AddEdit(\"" + editName + "\") called, but this edit is not active in the current BeginEdit/EndEdit edit cycle");
			}

			// Adding an edit that is already in the chain is a no-op.
			if (helper.InChain)
			{
				return;
			}
			
			if (bIsSlaveEdit)
			{
				((IEditImage)mImageEdits).AddEdit(editName);
			}
			else
			{
				helper.InChain = true;
				// Runs the base hook for an added helper and then applies the replace rules for
				// that edit name.
				OnAddedHelperToChain(helper);
				ExecuteReplaceEditRules(helper.Name);
			}
			
			if (mRenderDuringEdit)
			{
				RegenerateTransformChain(mSourceRes);
			}
		}

		// ------------------------------------------------------------------------
		// DeleteEdit
		// ------------------------------------------------------------------------

		public override void DeleteEdit(string editName)
		{
			// Edits that configuration marks IsImageEdit are deleted from the wrapped image edits;
			// all others are deleted by the base class.
			if (!Cfg.GetBool(@"Edits\" + editName, "IsImageEdit", false))
			{
				base.DeleteEdit(editName);
			}
			else
			{
				((IEditImage2)mImageEdits).DeleteEdit(editName);
			}
		}

		// ------------------------------------------------------------------------
		// Height
		// ------------------------------------------------------------------------
		
		public override double Height
		{
			get
			{
				// With tilt correction in the chain, the height is read from the transform chain
				// up to the crop edit and the reorient edit. Otherwise it comes from the wrapped
				// image edits, or is 0.0 when there is none.
				if (EditIsInChain(EditNames.TiltCorrectName))
				{
					// A comma-separated list of edit names that limits which part of the chain is
					// read.
					string allEdits = CropEditName + "," + EditNames.ReorientName;
					return ReadDoubleValueFromChain(allEdits, delegate(IMXDIWUSERIMAGEAGGLib.IImxTransform xform) { return xform.GetVertResolution(0,0); });
				}
				else
				{
					if (mImageEdits != null)
					{
						return mImageEdits.Height;
					}
					return 0.0;
				}
			}
		}

		// ------------------------------------------------------------------------
		// Width
		// ------------------------------------------------------------------------
		
		public override double Width
		{
			get
			{
				// Same rule as Height, but reads the horizontal value from the chain.
				if (EditIsInChain(EditNames.TiltCorrectName))
				{
					string allEdits = CropEditName + "," + EditNames.ReorientName;
					return ReadDoubleValueFromChain(allEdits, delegate(IMXDIWUSERIMAGEAGGLib.IImxTransform xform) { return xform.GetHorzResolution(0,0); });
				}
				else
				{
					if (mImageEdits != null)
					{
						return mImageEdits.Width;
					}
					return 0.0;
				}
			}
		}

		// ------------------------------------------------------------------------
		// GetAvailableResolutions
		// ------------------------------------------------------------------------

		public override ImageSize[] GetAvailableResolutions()
		{
			// Null when there is no wrapped image edits.
			if (mImageEdits != null)
			{
				return mImageEdits.GetAvailableResolutions();
			}
			return null;
		}
		
		// ------------------------------------------------------------------------
		// RegionOfInterest
		// ------------------------------------------------------------------------
		
		public override Roi RegionOfInterest
		{
			get
			{
				// Reads the crop region from whichever crop edit CropEditName selects. A default
				// Roi is returned when that helper does not exist.
				string editKey = CropEditName;
				IEditFormHelper helper = (IEditFormHelper)Helpers[editKey];
				if (helper == null)
				{
					return new Roi();
				}
				return helper.ReadNamedRoiParameter(ParameterNames.CropRegion);
			}
			set
			{
				// Follows the same two-path pattern as the PrintFullImage setter. When the
				// selected edit is the standard crop edit, writing a region also sets
				// PrintFullImage to false.
				bool bTempEdit = false;
				try
				{
					string editKey = CropEditName;
					IImageEditHelper imageCropHelper = (IImageEditHelper)Helpers[editKey];
					IEditFormHelper helper = null;
					if (imageCropHelper != null && imageCropHelper.Editing)
					{
						helper = imageCropHelper as IEditFormHelper;
						helper.WriteNamedRoiParameter(ParameterNames.CropRegion, value);
						if (editKey == EditNames.CropName)
						{
							helper.WriteNamedBoolParameter(ParameterNames.PrintFullImage, false);
						}
					}
					// do a start/stop just so the value is set into the chain.
					else
					{
						helper = BeginEdit(editKey, false);
						bTempEdit = true;
						imageCropHelper = helper as IImageEditHelper;
						helper.WriteNamedRoiParameter(ParameterNames.CropRegion, value);
						if (editKey == EditNames.CropName)
						{
							helper.WriteNamedBoolParameter(ParameterNames.PrintFullImage, false);
						}
						EndEdit(true);
						bTempEdit = false;
						// A region written through the temporary cycle is marked as not
						// user-applied. The active-cycle path leaves UserApplied unchanged.
						imageCropHelper.UserApplied = false;
					}
				}
				catch (Exception e)
				{
					Log.LogErr("Exception caught in ProductEdits.set_RegionOfInterest when trying to perform crop edit: {0}", e.ToString());
					if (bTempEdit)
					{
						// ensure we're not still in an active edit if we have an exception
						EndEdit(false);
					}
					throw;
				}
			}
		}

		// ------------------------------------------------------------------------
		// Orientation
		// ------------------------------------------------------------------------

		public override Orientation Orientation
		{
			get
			{
				if (mImageEdits != null)
				{
					// Forwarded from the wrapped image edits. Nop is returned when there is none.
					return mImageEdits.Orientation;
				}
				return Imaging.Common.Orientation.Nop;
			}
		}
		
		// ------------------------------------------------------------------------
		// Supplier
		// ------------------------------------------------------------------------
		
		public override IImageDataSupplier Supplier
		{
			get
			{
				// The wrapped image edits themselves act as the data supplier.
				return mImageEdits;
			}
		}
		
		// ------------------------------------------------------------------------
		// GetMetaData
		// ------------------------------------------------------------------------

		public override string GetMetaData(string keyName)
		{
			if (mImageEdits != null)
			{
				return mImageEdits.GetMetaData(keyName);
			}
			return null;
		}

		// ------------------------------------------------------------------------
		// InputTypeIdentifier
		// ------------------------------------------------------------------------
		public override string InputTypeIdentifier
		{
			get
			{
				if (mImageEdits != null)
				{
					// The cast requires the wrapped image edits to implement IImageDataSupplier.
					return ((IImageDataSupplier)mImageEdits).InputTypeIdentifier;
				}
				else
				{
					return "Unknown";
				}
			}
		}

		// ------------------------------------------------------------------------
		// CaptureDeviceType
		// ------------------------------------------------------------------------
		public override DeviceSourceType CaptureDeviceType
		{
			get
			{
				if (mImageEdits != null)
				{
					return mImageEdits.CaptureDeviceType;
				}
				else
				{
					return DeviceSourceType.Unknown;
				}
			}
		}

		// ------------------------------------------------------------------------
		// ProductInputHeight [protected virtual property accessor]
		//   Overridden from BaseImageEditor.
		// ------------------------------------------------------------------------
		
		public override double ProductInputHeight
		{
			get
			{
				// There are three cases. With tilt correction in the chain, the value is read from
				// the chain up to the crop edit. With the standard crop edit, the base class
				// computes it. With any other crop edit, it is read from the chain, with a second
				// reader that takes the value from an image source.
				string editKey = CropEditName;
				if (EditIsInChain(EditNames.TiltCorrectName))
				{
					return ReadDoubleValueFromChain(editKey, delegate(IMXDIWUSERIMAGEAGGLib.IImxTransform xform) { return xform.GetVertResolution(0,0); });
				}
				else
				{
					if (editKey == EditNames.CropName)
					{
						return base.ProductInputHeight;
					}
					else
					{
						return ReadDoubleValueFromChain(editKey, delegate(IMXDIWUSERIMAGEAGGLib.IImxTransform xform) { return xform.GetVertResolution(0,0); }, delegate(IMXCOMIMAGESOURCECTRLLib.IImxSource source) { return source.GetVertResolution(0,0); });
					}
				}
			}
		}

		// ------------------------------------------------------------------------
		// ProductInputWidth [protected virtual property accessor]
		//   Overridden from BaseImageEditor.
		// ------------------------------------------------------------------------

		public override double ProductInputWidth
		{
			get
			{
				// Horizontal counterpart of ProductInputHeight, using the same three cases.
				string editKey = CropEditName;
				if (EditIsInChain(EditNames.TiltCorrectName))
				{
					return ReadDoubleValueFromChain(editKey, delegate(IMXDIWUSERIMAGEAGGLib.IImxTransform xform) { return xform.GetHorzResolution(0,0); });
				}
				else
				{
					if (editKey == EditNames.CropName)
					{
						return base.ProductInputWidth;
					}
					else
					{
						return ReadDoubleValueFromChain(editKey, delegate(IMXDIWUSERIMAGEAGGLib.IImxTransform xform) { return xform.GetHorzResolution(0,0); }, delegate(IMXCOMIMAGESOURCECTRLLib.IImxSource source) { return source.GetHorzResolution(0,0); });
					}
				}
			}
		}

    // ------------------------------------------------------------------------
    // FrameworkGetChain [override]
    // ------------------------------------------------------------------------

    public override ITransform FrameworkGetChain(string colorSpace, ImageSize res, string editExclusions, bool bFullChain, bool bSaveTransformList, bool bForFulfillment, object clientData)
    {
      // Fast path. An existing cached chain gets AddRef and is returned whatever colour space,
      // resolution or exclusions are passed. Every caller owns one reference and must Release it.
      lock (TransformChainLock)
      {
        if (mTransformChain != null)
        {
          mTransformChain.AddRef();
          return mTransformChain;
        }
      }

      // When the transform host thread takes over chain building, the whole request is handed to
      // it along with this object.
      if (TransformHostThread.DoesGetChain)
      {
        return TransformHostThread.FrameworkGetChain(this, colorSpace, res, editExclusions, bFullChain, bSaveTransformList, bForFulfillment, clientData);
      }

      lock (TransformChainLock)
      {
        if (mTransformChain != null) // hate to have two lock checks, but it's now possible to have the cache cleared out from underneath us, 
        {                            //  because the lock might be released in the DoIdentifyTransforms/DoInitTransforms routines below, 
                                     //  and another thread might clear the cache.
          mTransformChain.AddRef();
          return mTransformChain;
        }

        TransformList xformList = null;
        ITransform transformChain = null;
        try
        {
          // Builds a fresh chain. Transforms are first identified into the list, then linked by
          // MakeChain, then initialised. A chain built here is not stored in mTransformChain.
          xformList = new TransformList();
          xformList.IsForFulfillment = bForFulfillment;
          DoIdentifyTransforms(xformList, res, editExclusions, bFullChain, clientData);
          if (xformList.Count == 0)
          {
            // An edit list that identifies nothing still gets one placeholder entry, so MakeChain
            // always has a transform to link.
            xformList.Add("ProductEditsNOP");
          }
          transformChain = xformList.MakeChain(colorSpace, ColorSpaceNames.Srgb8);
          DoInitTransforms(xformList, res, editExclusions, bFullChain, clientData);

          // When the list is kept, ownership moves to mTransformList, any previous list is
          // disposed, and the local is set to null so the finally block does not dispose the list
          // just kept.
          if (bSaveTransformList)
          {
            if (mTransformList != null)
            {
              mTransformList.Dispose();
            }
            mTransformList = xformList;
            xformList = null;
          }
        }
        finally
        {
          if (xformList != null)
          {
            xformList.Dispose();
            xformList = null;
          }
        }
        return transformChain;
      }
    }

		// ------------------------------------------------------------------------
		// IInitTransforms2 Members
		// ------------------------------------------------------------------------

		// ------------------------------------------------------------------------
		// IdentifyTransforms
		// ------------------------------------------------------------------------
		
		public void IdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
		{
			// The public IInitTransforms entry points always include the wrapped image edits'
			// transforms. The variants ending in 2 also pass clientData, which ShouldProcessEdit
			// uses to filter helpers.
			DoIdentifyTransforms(xformList, sourceRes, editExclusions, true, null);
		}
		 
		// ------------------------------------------------------------------------
		// InitTransforms
		// ------------------------------------------------------------------------

		public void InitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions)
		{
			DoInitTransforms(xformList, sourceRes, editExclusions, true, null);
		}
  
    // ------------------------------------------------------------------------
    // IdentifyTransforms2
    // ------------------------------------------------------------------------

    public void IdentifyTransforms2(ITransformList xformList, ImageSize sourceRes,
                                    string editExclusions, object clientData)
    {
      DoIdentifyTransforms(xformList, sourceRes, editExclusions, true, clientData);
    }

    // ------------------------------------------------------------------------
    // InitTransforms2
    // ------------------------------------------------------------------------

    public void InitTransforms2(ITransformList xformList, ImageSize sourceRes,
                                string editExclusions, object clientData)
    {
      DoInitTransforms(xformList, sourceRes, editExclusions, true, clientData);
    }

		// ================================================================================
		// = IConvertProductInput, IConvertInputImage =
		// ================================================================================
		
		// ------------------------------------------------------------------------
		// AddProductInputToOrder
		// ------------------------------------------------------------------------
		
		public IBusinessObj AddProductInputToOrder(IBusinessObj order, IBusinessObj product, SCE.ICheckConversionCancellation check, out SCE.ConversionErrorType err)
		{
			// Flow: a cancellation check, adding the image rendition to the order, fetching a
			// fulfillment chain, attaching the helper list to the chain's tramp data, and
			// inserting the image node. The finally block then detaches the tramp data and
			// releases the chain, and only a successful insert goes on to convert the helpers.
			if (check.ConversionCancelled)
			{
				err = SCE.ConversionErrorType.ConversionCanceled;
				return null;
			}
			
			IBusinessObj productInputObj = null;
			ITransform imageChainTransform = null;
			ImxTrampData imageChainTrampData = null;
			
			try
			{
				IBusinessObj inputObj = AddObjectToOrder(order, product, check, out err);
				if (err != SCE.ConversionErrorType.NoError)
				{
					return null;
				}
				
				// From here on, every early null return reports EditChainFailure, including a
				// failure to create the inserter or to insert the node.
				err = SCE.ConversionErrorType.EditChainFailure;
				try
				{
          // Original size, not the full chain, not kept as the transform list, built for
          // fulfillment.
          imageChainTransform = FrameworkGetChain(ColorSpaceNames.Srgb8, ImageSize.Original, null, false, false, true, null);
					if (imageChainTransform == null)
					{
						Log.LogErr("While in ProductEdits.AddProductInputToOrder, could not get edit chain");
						return null;
					}
				}
				catch (Exception e)
				{
					Log.LogErr("Exception caught in ProductEdits.AddProductInputToOrder, while getting edit chain: {0}", e.ToString());
					return null;
				}
				
        // Uses mHelpers directly, so this step does not trigger default-edit setup.
        AddEditHelperListToTrampData(mHelpers, imageChainTransform, out imageChainTrampData);
				
				IInsertProductInput inserter = null;
				try
				{
					inserter = new ProductInserter();
					if (inserter == null)
					{
						Log.LogErr("Could not create ProductInserter in ProductEdits.AddProductInputToOrder");
						return null;
					}
				}
				catch (Exception e)
				{
					Log.LogErr("Exception caught in ProductEdits.AddProductInputToOrder, while creating ProductInserter: {0}", e.ToString());
					return null;
				}
				
				try
				{
					IDictionary metaData = null;
					// Full-image printing adds the shared PrintFullImage attribute dictionary to
					// the inserted node; otherwise no attribute dictionary is passed.
					if (PrintFullImage)
					{
						metaData = sPrintFullImageAttr;
					}
          // The chain's Xform, the creative identifier (null unless a creative compose edit with a
          // product identifier is in the chain) and the per-image metadata list go to the inserter
          // together.
          productInputObj = (IBusinessObj)inserter.AddImageNodeToProduct(
            (object)order, (object)product, (object)inputObj, (object)imageChainTransform.Xform, CreativeIdentifier, metaData, MetadataOnImageItems);
					if (productInputObj == null)
					{
						Log.LogErr("ProductInserter.AddImageNodeToProduct returned null, in ProductEdits.AddProductInputToOrder");
						return null;
					}
				}
				catch (Exception e)
				{
					Log.LogErr("Exception caught in ProductEdits.AddProductInputToOrder, while calling ProductInserter.AddImageNodeToProduct: {0}", e.ToString());
					return null;
				}
			}
			finally
			{
				// Runs on every exit, including the early null returns. The tramp data is removed
				// before the chain it was attached to is released.
				if (imageChainTrampData != null)
				{
					RemoveEditHelperListFromTrampData(imageChainTrampData);
				}
				if (imageChainTransform != null)
				{
					imageChainTransform.Release();
					imageChainTransform = null;
				}
			}
			
			// Helpers are converted into the order only after a successful insert, with the new
			// product input row as their parent.
			ConvertEditHelpers(order, productInputObj);
			err = SCE.ConversionErrorType.NoError;
			return productInputObj;
		}

    public void DumpCachedInputBOReferences(bool bForwardCallToUpstreamObjects)
    {
      // The cast requires the wrapped image edits to implement IConvertObject.
      if (mImageEdits != null)
      {
        ((IConvertObject)mImageEdits).DumpCachedBOReferences(bForwardCallToUpstreamObjects);
      }
      // The helpers' cached business-object references are cleared as well, after the wrapped
      // image edits'.
      DumpHelperCachedBOReferences(bForwardCallToUpstreamObjects);
    }

    /// <summary>
    /// Adds the image rendition and converts the helpers under the given layered object. The
    /// rendition row, not the layered object, is returned.
    /// </summary>
    public IBusinessObj AddLayeredObjectToOrder(IBusinessObj order, IBusinessObj product, IBusinessObj layeredObj,
                                                                  ICheckConversionCancellation check, out ConversionErrorType err)
    {
			if (check.ConversionCancelled)
			{
				err = ConversionErrorType.ConversionCanceled;
				return null;
			}
			
			err = ConversionErrorType.EditChainFailure;
			
      IBusinessObj inputObj = AddObjectToOrder(order, product, check, out err);
			if (err != ConversionErrorType.NoError)
			{
				return null;
			}
			
      ConvertEditHelpers(order, layeredObj);
			err = ConversionErrorType.NoError;

			return inputObj;
		}

    #region IConvertLayeredObject Members

    // ------------------------------------------------------------------------
    // DumpCachedBOReferences
    // ------------------------------------------------------------------------

    public void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects)
		{
      DumpCachedInputBOReferences(bForwardCallToUpstreamObjects);
		}
		
		#endregion
		
		// ================================================================================
		// = IConvertArtifactInput =
		// ================================================================================
		
		#region IConvertArtifactInput Members
		
		// ------------------------------------------------------------------------
		// AddArtifactInputToOrder
		// ------------------------------------------------------------------------
		
    public IBusinessObj AddArtifactInputToOrder(IBusinessObj order, IBusinessObj artifact,
                                                   ICheckConversionCancellation check, out ConversionErrorType err)
    {
			// Like AddProductInputToOrder, but the chain is stored in a new OrderArtifactInput row
			// under the artifact's ArtifactInputCollection, and the helpers are not converted.
			if (check.ConversionCancelled)
			{
				err = ConversionErrorType.ConversionCanceled;
				return null;
			}
			
			IRow artifactInputBO = null;
			ITransform imageChainTransform = null;
			ImxTrampData imageChainTrampData = null;
			
			try
			{
        // Artifact inputs are added without a product.
        IBusinessObj inputObj = AddObjectToOrder(order, null, check, out err);
				if (err != ConversionErrorType.NoError)
				{
					return null;
				}
				
				err = ConversionErrorType.EditChainFailure;
				try
				{
          imageChainTransform = FrameworkGetChain(ColorSpaceNames.Srgb8, ImageSize.Original, null, false, false, true, null);
					if (imageChainTransform == null)
					{
						Log.LogErr("While in ProductEdits.AddArtifactInputToOrder, could not get edit chain");
						return null;
					}
				}
				catch (Exception e)
				{
					Log.LogErr("Exception caught in ProductEdits.AddArtifactInputToOrder, while getting edit chain: {0}", e.ToString());
					return null;
				}
				
        AddEditHelperListToTrampData(mHelpers, imageChainTransform, out imageChainTrampData);
				
				IRowCollection collection = null;
				try
				{
					collection = (IRowCollection)((IRow)artifact).GetChild("ArtifactInputCollection");
				}
				catch (Exception e)
				{
					Log.LogErr("Exception caught in ProductEdits.AddArtifactInputToOrder, when getting ArtifactInputCollection: {0}", e.ToString());
					return null;
				}
				
				try
				{
					artifactInputBO = collection.AddRow("OrderArtifactInput");
				}
				catch (Exception e)
				{
					Log.LogErr("Exception caught in ProductEdits.AddArtifactInputToOrder, when adding new OrderArtifactInput to ArtifactInputCollection: {0}", e.ToString());
					return null;
				}

				try
				{
					// The chain's Xform is written while the chain is still held; the finally
					// block releases it afterwards.
					artifactInputBO["inputboid"]             = inputObj.Id;
					artifactInputBO["inputboname"]           = inputObj.Name;
					artifactInputBO["CreativeIdentifier"]    = CreativeIdentifier;
					artifactInputBO["imageChain"]            = imageChainTransform.Xform;
				}
				catch (Exception e)
				{
					Log.LogErr("Exception caught in ProductEdits.AddArtifactInputToOrder, when setting attributes on new OrderArtifactInput: {0}", e.ToString());
					return null;
				}
			}
			finally
			{
				if (imageChainTrampData != null)
				{
					RemoveEditHelperListFromTrampData(imageChainTrampData);
				}
				if (imageChainTransform != null)
				{
					imageChainTransform.Release();
					imageChainTransform = null;
				}
			}
			
			err = ConversionErrorType.NoError;
			
			return artifactInputBO;
		}

		#endregion
		
		// ================================================================================
		// = IProductInputImage, IProductCompoundInput, IProductCompoundInputLayoutInfo, 
		// =   ITextEdits2, ITextEditHelpers2, ITextBoxCollection =
		// ================================================================================
		
		#region IPrepareForConversion Members

		public BusinessObjects.IBusinessObj PrepareForConversion(BusinessObjects.IBusinessObj order, ICheckConversionCancellation check, out ConversionErrorType err)
		{
			// Always returns null; the outcome is reported only through err. A source without
			// IPrepareForConversion counts as success.
			if (check.ConversionCancelled)
			{
				err = ConversionErrorType.ConversionCanceled;
				return null;
			}

			err = ConversionErrorType.EditChainFailure;

			if (Source2 == null)
			{
				Log.LogErr("While in ProductEdits.PrepareForConversion, reference to ImageEdits object is null for order with id = {0}", order.Id);
				return null;
			}

			IPrepareForConversion prepCon = Source2 as IPrepareForConversion;
			if (prepCon != null)
			{
				try
				{
					// The source's error code is passed through. A failure is logged, except when
					// the conversion was cancelled.
					prepCon.PrepareForConversion(order, check, out err);
					if (err != ConversionErrorType.NoError && err != ConversionErrorType.ConversionCanceled)
					{
						Log.LogErr("While in ProductEdits.PrepareForConversion, my source failed to PrepareForConversion for order with id = {0}", order.Id);
					}
				}
				catch (Exception ex)
				{
					// After an exception, err keeps the value set before the call, which is
					// EditChainFailure.
					Log.LogErr("Exception caught in ProductEdits.PrepareForConversion, when calling PrepareForConversion against IImageEdits for order with id = {0}: {1}", order.Id, ex.ToString());
				}
			}
			else
			{
				err = ConversionErrorType.NoError;
			}
			return null;
		}

		#endregion

		// ================================================================================
		// = Private methods, generally shared by multiple interface implementations =
		// ================================================================================
		
		// ------------------------------------------------------------------------
		// AddObjectToOrder
		// ------------------------------------------------------------------------
		
		private IBusinessObj AddObjectToOrder(IBusinessObj order, IBusinessObj product, ICheckConversionCancellation check, out ConversionErrorType err)
    {
			// Any failure on this object's side reports AddInputToOrderFailure. When the wrapped
			// image edits return null, their own error code is passed on instead.
			err = ConversionErrorType.AddInputToOrderFailure;
			IBusinessObj inputObj = null;
			if (check.ConversionCancelled)
			{
				err = ConversionErrorType.ConversionCanceled;
				return null;
			}
			
			if (Source2 == null)
			{
				Log.LogErr("While in ProductEdits.AddObjectToOrder, reference to ImageEdits object is null");
				return null;
			}
			IConvertObject iconv = Source2 as IConvertObject;
			if (iconv == null)
			{
				Log.LogErr("While in ProductEdits.AddObjectToOrder, ImageEdits object does not implement IConvertObject");
				return null;
			}
			
			try
			{
				// The product argument is not passed on; the rendition is added to the order with
				// a null product.
				inputObj = iconv.AddObjectToOrder(order, null, check, out err);
				if (inputObj == null)
				{
					if (err != ConversionErrorType.ConversionCanceled)
					{
						Log.LogErr("While in ProductEdits.AddProductInputToOrder, could not get image rendition business object from ImageEdits");
					}
					return inputObj;
				}
			}
			catch (Exception e)
			{
				Log.LogErr("Exception caught in ProductEdits.AddProductInputToOrder, when calling AddObjectToOrder against ImageEdits: {0}", e.ToString());
				return null;
			}
			
			err = ConversionErrorType.NoError;
			return inputObj;
		}
		
		// ------------------------------------------------------------------------
		// SetupDefaultEdits
		// ------------------------------------------------------------------------
		
		private void SetupDefaultEdits()
		{
			// Returns without setting mDefaultEditsSet when there is no wrapped image edits, no
			// source, or the source reports that it is not healthy. The next Helpers access then
			// tries again.
			if (mImageEdits == null)
			{
				return;
			}
			if (mImageEdits.Source == null)
			{
				return;
			}
			
			IImageSourceHealthCheck healthCheck = mImageEdits.Source as IImageSourceHealthCheck;
			if (healthCheck != null && !healthCheck.IsOK)
			{
				return;
			}
			
			// Set before the loop because BeginEdit and EndEdit_Impl read Helpers, which would
			// otherwise call back into this method.
			mDefaultEditsSet = true;
			
			// Each subkey under Edits is one edit. Only those with IsDefaultEdit set and
			// IsImageEdit not set are created here. For example, a key with IsDefaultEdit=1 and
			// IsImageEdit=1 is skipped.
			string[] editKeys = Cfg.GetSubKeyNames("Edits");
			foreach (string editKey in editKeys)
			{
				bool bIsDefaultEdit = Cfg.GetBool(@"Edits\" + editKey, "IsDefaultEdit", false);
				if (bIsDefaultEdit)
				{
					bool bIsImageEdit = Cfg.GetBool(@"Edits\" + editKey, "IsImageEdit", false);
					if (!bIsImageEdit)
					{
						IImageEditHelper helper = (IImageEditHelper)BeginEdit(editKey, false);
						// Default edits are put in the chain but are not counted as applied by the
						// user.
						helper.UserApplied = false;
						AddEdit();
						// A committed cycle that ends this helper sets mDirty, so creating default
						// edits leaves the object dirty.
						EndEdit_Impl(true);
					}
				}
			}
		}
		
		// ------------------------------------------------------------------------
		// DoIdentifyTransforms
		// ------------------------------------------------------------------------
		
		private void DoIdentifyTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions,
      bool forwardToImageEdits, object clientData)
		{
			// A thumbnail-size request is raised to medium when thumbnails are not allowed;
			// DoInitTransforms applies the same rule, so both phases use the same size.
			if (sourceRes == ImageSize.Thumbnail && DoNotAllowThumbnailRes)
			{
				sourceRes = ImageSize.Medium;
			}
			if (mImageEdits == null)
			{
				throw new Exception("ProductEdits.DoIdentifyTransforms called, but ImageEdits object originally passed to ProductEdits constructor was null");
			}
			
			// The wrapped image edits identify their transforms first, so this object's transforms
			// come after them in the list.
			if (forwardToImageEdits)
			{
        ((IInitTransforms2)mImageEdits).IdentifyTransforms2(xformList, sourceRes, editExclusions, clientData);
			}
			// Helpers is a SortedList, so helpers are visited in key order, that is, by edit name.
			foreach (IImageEditHelper helper in Helpers.Values)
			{
				if (ShouldProcessEdit(clientData, helper))
				{
					helper.IdentifyTransforms(xformList, sourceRes, editExclusions);
				}
			}
		}
		
		// ------------------------------------------------------------------------
		// DoInitTransforms
		// ------------------------------------------------------------------------
		
		private void DoInitTransforms(ITransformList xformList, ImageSize sourceRes, string editExclusions,
      bool forwardToImageEdits, object clientData)
		{
			if (sourceRes == ImageSize.Thumbnail && DoNotAllowThumbnailRes)
			{
				sourceRes = ImageSize.Medium;
			}
			if (mImageEdits == null)
			{
				throw new Exception("ProductEdits.DoInitTransforms called, but ImageEdits object originally passed to ProductEdits constructor was null");
			}
			
			if (forwardToImageEdits)
			{
				((IInitTransforms2)mImageEdits).InitTransforms2(xformList, sourceRes, editExclusions, clientData);
			}
			// Initialisation uses a different order from identification: the filtered helpers are
			// sorted with this object as the comparer before InitTransforms is called on each one.
			ArrayList sortedHelpers = new ArrayList(Helpers.Count);
			foreach (var helper in Helpers.Values)
			{
				if (ShouldProcessEdit(clientData, helper as IImageEditHelper))
				{
					sortedHelpers.Add(helper);
				}
			}
			sortedHelpers.Sort(this);
			foreach (IImageEditHelper helper in sortedHelpers)
			{
				helper.InitTransforms(xformList, sourceRes, editExclusions);
			}
		}
		
		// ------------------------------------------------------------------------
		// CreativeIdentifier
		// ------------------------------------------------------------------------
		
		string CreativeIdentifier
		{
			// Returns the ProductIdentifier parameter of the creative compose edit, but only when
			// that edit exists, is in the chain and the value is not empty. An empty string is
			// turned into null. Exceptions are logged and also give null.
			get 
			{
				try 
				{
					object creativeCompose = GetEdit(EditNames.CreativeComposeName);
					if (creativeCompose == null)
					{
						return null;
					}

					IImageEditHelper creativeComposeHelper = creativeCompose as IImageEditHelper;
					if (creativeComposeHelper == null || !creativeComposeHelper.InChain)
					{
						return null;
					}

					IEditFormHelper editFormHelper = creativeComposeHelper as IEditFormHelper;
					if (editFormHelper == null)
					{
						return null;
					}
					string productID = editFormHelper.ReadNamedStringParameter("ProductIdentifier");
					if (productID != null && productID.Length == 0)
					{
						return null;
					}

					return productID;
				}
				catch (Exception e)
				{
					Log.LogErr("Exception caught in ProductEdits.CreativeIdentifier: {0}", e.ToString());
				}
				return null;
			}
		}
		
		// ------------------------------------------------------------------------
		// CropEditName
		// ------------------------------------------------------------------------

		public string CropEditName
		{
			// Decision table: if AlwaysUseDefaultCropEdit is configured true, the default name is
			// used. Otherwise, only the standard crop in the chain gives the standard crop name,
			// only the product-input crop gives its name, and both or neither give the default
			// name.
			get
			{
				// If I've forced off the ability to detect cropping then use default.
				bool bAlwaysUseDefaultCropEdit = false;
				if (Cfg.ValueExists("ProductEdits", "AlwaysUseDefaultCropEdit"))
				{
					bAlwaysUseDefaultCropEdit = Cfg.GetBool("ProductEdits", "AlwaysUseDefaultCropEdit", bAlwaysUseDefaultCropEdit);
				}
				if (bAlwaysUseDefaultCropEdit)
				{
					return DefaultCropEditName;
				}

				bool bHaveCropName = EditIsInChain(EditNames.CropName);
				bool bHaveInputCropName = EditIsInChain(EditNames.ProductInputCropName);
				if (bHaveCropName)
				{
					// If we have both use the default, if we have one or the other, use the one we have, otherwise, use the default.
					if (!bHaveInputCropName)
					{
						return EditNames.CropName;
					}
					return DefaultCropEditName;
				}
				else
				{
					if (!bHaveInputCropName)
					{
						return DefaultCropEditName;
					}
					return EditNames.ProductInputCropName;
				}
			}
		}
		
		// ------------------------------------------------------------------------
		// DefaultCropEditName
		// ------------------------------------------------------------------------

		private string DefaultCropEditName
		{
			// The ProductEdits\DefaultCropEdit configuration value when present, otherwise the
			// standard crop edit name.
			get
			{
				string crop = EditNames.CropName;
				if (Cfg.ValueExists("ProductEdits", "DefaultCropEdit"))
				{
					crop = Cfg.GetString("ProductEdits", "DefaultCropEdit", crop);
				}

				return crop;
			}
		}
		
		// ================ end IProductInputImage members ================
		
		// ================================================================================
		// = ILoadFromBusinessObject members =
		// ================================================================================
		
		// ------------------------------------------------------------------------
		// LoadFromBusinessObject
		// ------------------------------------------------------------------------
		
		public void LoadFromBusinessObject(object orderObj, object busObj, object parentObj, ITrackLoadProgress tracker, LoadedData ld)
		{
			// The inputid and inputboname columns identify the image edits this row refers to; the
			// image edits must already have been loaded into LoadedData.
			int pio_id        = (int)((IBusinessObj)busObj).Id;
			string objName    = ((IBusinessObj)busObj).Name;
			
			int inputId      = (int)((IRow)busObj)["inputid"];
			string inputName = (string)((IRow)busObj)["inputboname"];
			if (inputName == null || inputName.Length == 0)
			{
				throw new Exception("While in ProductEdits.LoadFromBusinessObject, ((IRow)busObj)[\"inputboname\"] returned null or empty string (bus. " +
										"obj. id = " + pio_id.ToString() + ", factory id = \"" + objName + "\"");
			}
			// The cast requires the loaded object to be the concrete ImageEdits class.
			mImageEdits = (ImageEdits)ld.imageEditsObjs[BOKey.Key(inputId, inputName)];
			if (mImageEdits == null)
			{
				throw new Exception("While in ProductEdits.LoadFromBusinessObject, could not find ImageEdits in LoadedData " +
										"with id = " + inputId.ToString() + " and factory id = \"" + inputName + "\"");
			}
			// Helpers are rebuilt from the stored imagechain2 column. If the loader returns null,
			// the existing helper list is kept.
			object thChain = ((IRow)busObj)["imagechain2"];
			if (thChain != null)
			{
				SortedList newHelpers = EditHelperLoader.LoadEditHelpers(thChain, ld.imageChainHolder, false, mImageEdits.Source, orderObj, busObj, this);
				if (newHelpers != null)
				{
					mHelpers = newHelpers;
				}
			}
			
			// Default edits missing from the loaded list are created directly, outside the chain
			// and not user-applied, without an edit cycle, so loading does not run EndEdit_Impl or
			// mark the object dirty.
			mDefaultEditsSet = true;
			string[] editKeys = Cfg.GetSubKeyNames("Edits");
			foreach (string editKey in editKeys)
			{
				if (!mHelpers.ContainsKey(editKey))
				{
					bool bIsDefaultEdit = Cfg.GetBool(@"Edits\" + editKey, "IsDefaultEdit", false);
					if (bIsDefaultEdit)
					{
						bool bIsImageEdit = Cfg.GetBool(@"Edits\" + editKey, "IsImageEdit", false);
						if (!bIsImageEdit)
						{
							IImageEditHelper defHelper = (IImageEditHelper)CreateHelper(editKey, this);
							defHelper.UserApplied = false;
							defHelper.InChain = false;
							// mDefaultEditsSet is already true, so this Helpers access does not
							// start SetupDefaultEdits.
							Helpers.Add(editKey, defHelper);
						}
					}
				}
			}
			
			// Replaces the per-image metadata list with the one stored under the business object.
			MetadataOnImageItems = ((IHaveMetadataOnImageChildren)busObj).LoadMetadataOnImageItems();

			if (tracker != null)
			{
				tracker.ObjectLoaded();
			}
		}

		// ================================================================================
		// = Methods for loading edit helper list from a pio in a RetailArchive, to allow
		// = specific cases of RetailArchive to choose certain edit helpers individually =
		// ================================================================================
		
		// ------------------------------------------------------------------------
		// DetachHelper
		// ------------------------------------------------------------------------
		
		public IImageEditHelper DetachHelper(string editName)
		{
			// Removes and returns one of this object's own helpers. Returns null for an empty
			// name, no helper list or an unknown name. It refuses to run during an edit cycle and
			// uses mHelpers directly, so default edits are not set up.
			if (editName == null || editName.Length == 0)
			{
				return null;
			}
			if (mCurrentEdits != null && mCurrentEdits.Length > 0)
			{
				throw new Exception("ProductEdits.DetachHelper cannot be called while the ProductEdits object is in an active edit cycle");
			}
			if (mHelpers == null)
			{
				return null;
			}
			object obj = mHelpers[editName];
			if (obj == null)
			{
				return null;
			}
			IImageEditHelper helper = obj as IImageEditHelper;
			if (helper == null)
			{
				throw new Exception("While in ProductEdits.DetachHelper(\"" + editName + "\") the specified edit helper does not " +
										"implement IImageEditHelper (this should never, ever, happen)");
			}
			mHelpers.Remove(editName);
			return helper;
		}
		
		// ------------------------------------------------------------------------
		// AttachHelper
		// ------------------------------------------------------------------------
		
		public void AttachHelper(IImageEditHelper helper)
		{
			// Adds a helper under its own name, replacing any helper already stored under that
			// name, and creates the list if needed. Like DetachHelper, it is not allowed during an
			// edit cycle.
			if (helper == null)
			{
				throw new ArgumentNullException("helper", "The edit helper passed to ProductEdits.AttachHelper must not be null");
			}
			if (mCurrentEdits != null && mCurrentEdits.Length > 0)
			{
				throw new Exception("ProductEdits.AttachHelper cannot be called while the ProductEdits object is in an active edit cycle");
			}
			string name = helper.Name;
			if (name == null || name.Length == 0)
			{
				throw new Exception("Helper object passed to ProductEdits.AttachHelper has no name");
			}
			if (mHelpers == null)
			{
				mHelpers = new SortedList();
			}
			mHelpers[name] = helper;
		}

		#region IConvertToROXProductInput Members

		// ------------------------------------------------------------------------
		// ConvertToROXProductInput
		// ------------------------------------------------------------------------

		public ROX.ProductInput ConvertToROXProductInput(ROX.Order order, ROX.Product product, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
		{
			// Wraps the reference returned by ConvertToROXObject in a new ROX.ProductInput. It
			// returns null on cancellation or error, and maps unexpected exceptions to
			// OtherFailure.
			err = ConversionErrorType.NoError;
			try
			{
				if (check.ConversionCancelled)
				{
					err = ConversionErrorType.ConversionCanceled;
					return null;
				}

				ROX.ProductInput retVal = new ROX.ProductInput();

				retVal.ProductEdits = (ROX.ProductEdits)ConvertToROXObject(order, product, sessionData, check, out err);
				if (err == ConversionErrorType.ConversionCanceled)
				{
					Log.LogWarn("ProductEdits.ConvertToROXProductInput is returning null, because the operation " +
								 "was canceled during our call to ProductEdits.ConvertToROXObject");
					return null;
				}
				else if (err != ConversionErrorType.NoError)
				{
					Log.LogWarn("ProductEdits.ConvertToROXProductInput is returning null, because our call to " +
								 "ProductEdits.ConvertToROXObject returned error code {0}", err);
					return null;
				}

				return retVal;
			}
			catch (Exception e)
			{
				Log.LogErr("Unexpected exception in ProductEdits.ConvertToROXProductInput: {0}", e.ToString());
				err = ConversionErrorType.OtherFailure;
				return null;
			}
		}

		#endregion

		#region IConvertToROXObject Members

		// ------------------------------------------------------------------------
		// DumpROXLabels
		// ------------------------------------------------------------------------

		public void DumpROXLabels()
		{
			// Clears this object's label and passes the call on to the wrapped image edits, every
			// helper and the text boxes. A later conversion into another session then writes full
			// definitions again instead of references to old labels.
			mROXLabel = null;
			IConvertToROXObject iImg = mImageEdits as IConvertToROXObject;
			if (iImg != null)
			{
				iImg.DumpROXLabels();
			}
			if (mHelpers != null)
			{
				foreach (DictionaryEntry de in mHelpers)
				{
					IConvertToROXObject iHelper = de.Value as IConvertToROXObject;
					if (iHelper != null)
					{
						iHelper.DumpROXLabels();
					}
				}
			}
			if (mTextBoxes != null)
			{
				((IConvertToROXObject)mTextBoxes).DumpROXLabels();
			}
		}

		// ------------------------------------------------------------------------
		// ConvertToROXProductInputImage
		// parentObj - Order for driving export of this, null for driving import
		// ------------------------------------------------------------------------

		public ROX.ProductInputImage ConvertToROXProductInputImage(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
		{
			// Same as ConvertToROXProductInput but produces a ROX.ProductInputImage, and a missing
			// cancellation checker is treated as OtherFailure.
			err = ConversionErrorType.NoError;
			try
			{
				if (check == null)
				{
					Log.LogErr("ProductEdits.ConvertToROXProductInputImage received null ICheckConversionCancellation checker");
					err = ConversionErrorType.OtherFailure;
					return null;
				}

				if (check.ConversionCancelled)
				{
					err = ConversionErrorType.ConversionCanceled;
					return null;
				}

				ROX.ProductInputImage retVal = new ROX.ProductInputImage();

				retVal.ProductEdits = (ROX.ProductEdits)ConvertToROXObject(order, relatedObj, sessionData, check, out err);
				if (err == ConversionErrorType.ConversionCanceled)
				{
					Log.LogWarn("ProductEdits.ConvertToROXProductInputImage is returning null, because the operation " +
								 "was canceled during our call to ProductEdits.ConvertToROXObject");
					return null;
				}
				else if (err != ConversionErrorType.NoError)
				{
					Log.LogWarn("ProductEdits.ConvertToROXProductInputImage is returning null, because our call to " +
								 "ProductEdits.ConvertToROXObject returned error code {0}", err);
					return null;
				}

				return retVal;
			}
			catch (Exception e)
			{
				Log.LogErr("Unexpected exception in ProductEdits.ConvertToROXProductInputImage: {0}", e.ToString());
				err = ConversionErrorType.OtherFailure;
				return null;
			}
		}

		#endregion

		#region ILoadFromROXObject<ROX.ProductEdits> Members

		// ------------------------------------------------------------------------
		// LoadFromROXObject
		// ------------------------------------------------------------------------

		public void LoadFromROXObject(ROX.ProductEdits peg, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
		{
			// Resets state before loading: the helper list and text boxes are emptied, and the
			// wrapped image edits, the slave map and the label are dropped. mDefaultEditsSet goes
			// back to false so defaults are checked again on the next Helpers access.
			if (peg.ImageEdits == null)
			{
				throw new Exception("ProductEdits.LoadFromROXObject called with a ROX.ProductEdits that has no ROX.ImageEdits object attached");
			}

			if (mHelpers != null)
			{
				mHelpers.Clear();
			}
			if (mTextBoxes != null)
			{
				mTextBoxes.Clear();
			}
			mImageEdits = null;
			mDefaultEditsSet = false;
			mSlaveEditHelpers = null;
			mROXLabel = null;

			ROX.ImageEdits ieg = peg.ImageEdits.Resolve(sessionData);
			if (ieg == null)
			{
				throw new Exception("While in ProductEdits.LoadFromROXObject, the Resolve call agains the ROX.ImageEdits object returned null");
			}
			// An image edits definition that another reference in the session already resolved is
			// reused, so products sharing one image keep sharing one object. Otherwise a new
			// ImageEdits is loaded.
			if (ieg.RetailObject != null)
			{
				mImageEdits = (ImageEdits)ieg.RetailObject;
			}
			else
			{
				ILoadFromROXObject<ROX.ImageEdits> img = new ImageEdits();
				img.LoadFromROXObject(ieg, order, sessionData, tracker);
				mImageEdits = (ImageEdits)img;
			}

			if (peg.Edits != null)
			{
				LoadROXEditSet(this, peg.Edits, sessionData);
			}

			// A text box collection is created only when the definition holds at least one text
			// box.
			if (peg.TextBoxCollection != null && peg.TextBoxCollection.TextBoxes != null && peg.TextBoxCollection.TextBoxes.Length > 0)
			{
				TextBoxCollection tbColl = new TextBoxCollection();
				tbColl.LoadFromROXObject(peg.TextBoxCollection, order, sessionData, tracker);
				mTextBoxes = tbColl;
			}

			// Records this object on the definition so later references to the same label resolve
			// to it.
			peg.RetailObject = this;
		}

		#endregion

		#region IConvertToROXObject Members

		// ------------------------------------------------------------------------
		// ConvertToROXObject
		// ------------------------------------------------------------------------

		public object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
		{
			// Works in two passes. The first call converts the image edits, helpers and non-empty
			// text boxes into a full definition, registers it under a new label in the session
			// data and the session, and then calls itself. The second call sees the label and
			// returns only { Reference = label }, so callers always get a reference.
			try
			{
				err = ConversionErrorType.NoError;
				if (check.ConversionCancelled)
				{
					err = ConversionErrorType.ConversionCanceled;
					return null;
				}

				if (mROXLabel != null)
				{
					return new ROX.ProductEdits { Reference = mROXLabel };
				}

				ROX.ImageEdits ImageEdits = null;
				{
					IConvertToROXObject ie;

					// With no wrapped image edits, the definition is written with a null
					// ImageEdits.
					if (mImageEdits != null)
					{
						ie = mImageEdits as IConvertToROXObject;
						if (ie == null)
						{
							Log.LogErr("While in ProductEdits.ConvertToROXObject, the ImageEdits object does not implement IConvertToROXObject");
							err = ConversionErrorType.OtherFailure;
							return null;
						}

						ImageEdits = (ROX.ImageEdits)ie.ConvertToROXObject(order, null, sessionData, check, out err);
						if (err == ConversionErrorType.ConversionCanceled)
						{
							return null;
						}
						if (err != ConversionErrorType.NoError)
						{
							return null;
						}
					}

					ROX.EditSet Edits = (ROX.EditSet)ConvertEditHelpersToROXObject(order, sessionData, check, out err);
					if (err != ConversionErrorType.NoError)
					{
						Log.LogErr("During ProductEdits.DoConvertToROXObject, the Edit Helpers failed to convert to a ROX object.");
						return null;
					}
					ROX.TextBoxCollection TextBoxCollection = null;
					{
						IConvertToROXObject tbIE;
						if (mTextBoxes != null && mTextBoxes.Count > 0)
						{
							tbIE = mTextBoxes as IConvertToROXObject;
							if (tbIE == null)
							{
								Log.LogErr("While in ProductEdits.ConvertToROXObject, the TextBoxes object does not implement IConvertToROXObject");
								err = ConversionErrorType.OtherFailure;
								return null;
							}

							TextBoxCollection = (ROX.TextBoxCollection)tbIE.ConvertToROXObject(order, null, sessionData, check, out err);
							if (err == ConversionErrorType.ConversionCanceled)
							{
								return null;
							}
							if (err != ConversionErrorType.NoError)
							{
								return null;
							}
						}


						ROX.ProductEdits pe = new ROX.ProductEdits();
						pe.ImageEdits = ImageEdits;
						pe.Edits = Edits;
						if (TextBoxCollection != null)
						{
							pe.TextBoxCollection = TextBoxCollection;
						}

						// The label comes from the session's ProductEdits list, so it is unique
						// within that session.
						pe.Label = sessionData.ProductEdits.GenerateLabel();
						mROXLabel = pe.Label;
						sessionData.ProductEdits.Add(pe);
						// Add to the main session as well as the sessiondata which wasn't itself loaded with a session
						sessionData.Session.Add(pe);

						return ConvertToROXObject(order, relatedObj, sessionData, check, out err);
					}
				}
			}
			catch (Exception e)
			{
				Log.LogErr("Unexpected exception in ProductEdits.ConvertToROXObject: {0}", e.ToString());
				err = ConversionErrorType.OtherFailure;
				return null;
			}
		}

		#endregion

		#region ISaveToArchiveItem Members

		// ------------------------------------------------------------------------
		// ValidForSaveToArchiveItem
		// ------------------------------------------------------------------------

		public bool ValidForSaveToArchiveItem
		{
			get
			{
				// True only when the wrapped image edits can save to an archive item and report
				// that they are able to.
				return Source2 is ISaveToArchiveItem && ((ISaveToArchiveItem)Source2).ValidForSaveToArchiveItem;
			}
		}

		// ------------------------------------------------------------------------
		// SaveToArchiveItemWithoutPersisting
		// ------------------------------------------------------------------------

		public void SaveToArchiveItemWithoutPersisting(IRow archiveItemBO, IArchiveItemClientData clientData)
		{
			// Writes only the wrapped image edits' part of the row; the callers below then add
			// this object's own part.
			if (!ValidForSaveToArchiveItem)
			{
				throw new InvalidForSaveToArchiveItemException(ToString() + " is not valid for performing a SaveToArchiveItem.");
			}
			
			((ISaveToArchiveItem)Source2).SaveToArchiveItem(archiveItemBO, clientData);
		}

		// ------------------------------------------------------------------------
		// SaveToArchiveItem
		// ------------------------------------------------------------------------
		
		public void SaveToArchiveItem(IRow archiveItemBO)
		{
			SaveToArchiveItem(archiveItemBO, null);
		}
		
		// ------------------------------------------------------------------------
		// SaveToArchiveItem
		// ------------------------------------------------------------------------
		
		public void SaveToArchiveItem(IRow archiveItemBO, IArchiveItemClientData clientData)
		{
			// After the source's part, converts this object into ROX.SessionData.Empty, stores the
			// serialized session in the RoxDef column, and then clears the labels that this
			// conversion set.
			SaveToArchiveItemWithoutPersisting(archiveItemBO, clientData);

			SCE.ConversionErrorType err;
			ROX.SessionData archiveSessionData = ROX.SessionData.Empty;
			ConvertToROXObject(null, null, archiveSessionData, new NullCheckConversionCancellation(), out err);
			if (err != SCE.ConversionErrorType.NoError)
			{
				throw new ConversionToROXException(ToString() + "::SaveToArchiveItem, ConvertToROXObject returned the error = " + err);
			}
			archiveItemBO["RoxDef"] = ROX.SessionSaver.Serialize(archiveSessionData.Session);
			DumpROXLabels();
		}

		#endregion

		#region ISaveToArchiveItemBoost Members

		// ------------------------------------------------------------------------
		// SaveToArchiveItemBoost
		// ------------------------------------------------------------------------

		public void SaveToArchiveItemBoost(IRow archiveItemBO)
		{
			SaveToArchiveItemBoost(archiveItemBO, null);
		}
		
		// ------------------------------------------------------------------------
		// SaveToArchiveItemBoost
		// ------------------------------------------------------------------------
		
		public void SaveToArchiveItemBoost(IRow archiveItemBO, IArchiveItemClientData clientData)
		{
			// Stores this whole object serialized in the Persist column. Nothing is written there
			// when the serializer returns null or no bytes. The RoxDef column is not written by
			// this path.
			SaveToArchiveItemWithoutPersisting(archiveItemBO, clientData);
				
			byte[] persistedForm = (new RpCommonCode.Serializer(Log).Serialize(this));
			if (persistedForm != null && persistedForm.Length > 0)
			{
				archiveItemBO["Persist"] = persistedForm;
			}
		}

		#endregion

		#region ILoadFromArchiveItem Members

		// ------------------------------------------------------------------------
		// LoadFromArchiveItem
		// ------------------------------------------------------------------------
		
		public void LoadFromArchiveItem(IRow archiveItemBO)
		{
			LoadFromArchiveItem(archiveItemBO, false);
		}

		//------------------------------------------------------------------------
		// LoadFromArchiveItemWithoutDepersisting
		//------------------------------------------------------------------------

		public void LoadFromArchiveItemWithoutDepersisting(IRow archiveItemBO)
		{
			((ISaveToArchiveItem)Source2).LoadFromArchiveItem(archiveItemBO);
		}

		// ------------------------------------------------------------------------
		// LoadFromArchiveItemBoost
		// ------------------------------------------------------------------------

		public void LoadFromArchiveItemBoost(IRow archiveItemBO)
		{
			LoadFromArchiveItem(archiveItemBO, true);
		}

		// ------------------------------------------------------------------------
		// LoadFromArchiveItem
		// ------------------------------------------------------------------------

		private void LoadFromArchiveItem(IRow archiveItemBO, bool boost)
		{
			// The plain load prefers RoxDef and the boost load prefers Persist. Each falls back to
			// the other column, and if neither is present ROXDataMissingException is thrown.
			object o = null;
			
			if (boost)
			{
				o = archiveItemBO["Persist"];
			}
			else
			{
				o = archiveItemBO["RoxDef"];
			}
			
			if (o == null)
			{
				if (boost)
				{
					o = archiveItemBO["RoxDef"];
				}
				else
				{
					o = archiveItemBO["Persist"];
				}
			}
			
			if (o == null)
			{
				throw new ROXDataMissingException("ArchiveItem", (int)((IBusinessObj)archiveItemBO).Id);
			}
			
			// Bytes are read as a serialized ProductEdits. If deserialization fails or yields
			// another type, the RoxDef column is read instead and handled by the string branch
			// below.
			if (o is Byte[])
			{
				Byte[] bufTP = (Byte[])o;
				ProductEdits peg = null;
				try
				{
					peg = new RpCommonCode.Serializer(Log).Deserialize(bufTP) as ProductEdits;
				}
				catch (System.Exception) { }
				if (peg != null)
				{
					// The deserialized copy only supplies state; its image edits, text boxes and
					// base members are moved into this instance.
					mImageEdits = peg.mImageEdits;
					mTextBoxes = peg.mTextBoxes;
					LoadFromArchiveItemBaseMembers(peg);
				}
				else
				{
					o = archiveItemBO["RoxDef"];
				}
			}
			
			// The XML session is parsed and every ProductEdits definition is resolved against it.
			// This object is then loaded from the first one, so at least one definition is
			// expected. For example, with definitions [P0, P1] only P0 is loaded.
			if (o is String)
			{
				string sRox = (string)o;
				
				ROX.Session archiveSession = ROX.SessionLoader.LoadXmlString(sRox);
				ROX.SessionData archiveSessionData = new ROX.SessionData();
				archiveSession.UpdateSessionData(archiveSessionData);
				ROX.ProductEdits[] pegArray = archiveSession.ProductEditsDefinitions;
				ROX.ProductEdits[] savedPos = new ROX.ProductEdits[pegArray.Length];
				for (int i=0; i < pegArray.Length; i++)
				{
					savedPos[i] = pegArray[i].Resolve(archiveSessionData);
				}
				LoadFromROXObject(savedPos[0], null, archiveSessionData, null);
			}

			// Runs last because by now the wrapped image edits have been set by either branch;
			// they read their own part from the same row.
			LoadFromArchiveItemWithoutDepersisting(archiveItemBO);
		}

		#endregion

		#region ITraitCollection Members

		public override ITrait GetTrait(string name)
		{
			// This object's own traits come first; the wrapped image edits are asked only when no
			// local trait matches.
			ITrait trait = null;
			if (mTraitColl != null)
			{
				trait = mTraitColl.GetTrait(name);
			}
			if (trait == null && Source2 != null)
			{
				ITraitCollection traitColl = Source2;
				if (traitColl != null)
				{
					trait = Source2.GetTrait(name);
				}
			}
			return trait;
		}

		#endregion

		#region IHaveMetadataOnImageItems Members

		/// <summary>
		/// Set only inside this class: an empty list in the constructor, or the stored list when
		/// loading from a business object.
		/// </summary>
		public List<KeyValuePair<string, object>> MetadataOnImageItems { get; private set; }

		#endregion

		#region ISupplyMaskEditor Members

		public IDoMaskEdits GetMaskEditor()
		{
			// The mask editor of the wrapped image edits, or null when they do not provide one.
			ISupplyMaskEditor maskSupplier = mImageEdits as ISupplyMaskEditor;
			if (maskSupplier != null)
			{
				return maskSupplier.GetMaskEditor();
			}
			return null;
		}

		#endregion

		#region IProductInputImage Members

		public object GetAttribute(string keyname)
		{
			// A value is returned only when the configuration key \ProductInputImage\<keyname>
			// exists and its Access value is "direct". Names are compared without regard to case,
			// so "roiwidth" returns RegionOfInterest.Width.
			string fullKey = "\\ProductInputImage\\" + keyname;
			if (!Cfg.KeyExists(fullKey))
			{
				return null;
			}

			try
			{
				if (String.Compare(Cfg.GetString(fullKey, "Access"), "direct", true) == 0)
				{
					if (String.Compare("Width", keyname, true) == 0)
					{
						return ProductInputWidth;
					}
					if (String.Compare("Height", keyname, true) == 0)
					{
						return ProductInputHeight;
					}
					if (String.Compare("ROIWidth", keyname, true) == 0)
					{
						return RegionOfInterest.Width;
					}
					if (String.Compare("ROIHeight", keyname, true) == 0)
					{
						return RegionOfInterest.Height;
					}
					if (String.Compare("MaxHorizontalResolution", keyname, true) == 0)
					{
						// The maximum resolutions need the concrete ImageEdits with a source that
						// can report them; otherwise control falls through and null is returned.
						if (Source != null && Source.Source is IImageResolutionSupplier)
						{
							return ((IImageResolutionSupplier)Source.Source).MaxHorizontalResolution;
						}
					}
					if (String.Compare("MaxVerticalResolution", keyname, true) == 0)
					{
						if (Source != null && Source.Source is IImageResolutionSupplier)
						{
							return ((IImageResolutionSupplier)Source.Source).MaxVerticalResolution;
						}
					}
					if (String.Compare("OriginalFileName", keyname, true) == 0)
					{
						if ((Source != null) && (Source.Source != null))
						{
							return Source.Source.OriginalFileName;
						}
					}
					if (String.Compare("OriginalFileCreationDateTime", keyname, true) == 0)
					{
						if ((Source != null) && (Source.Source != null))
						{
							// Starts at the current time and is passed by reference for
							// GetDateTimeInfo to fill in.
							DateTime val = DateTime.Now;
							Source.Source.GetDateTimeInfo(SourceInfoEnum.CREATE_TIME, ref val);
					    return val;
						}
					}
				}
				else if (String.Compare(Cfg.GetString(fullKey, "Access"), "edit", true) == 0)
				{
				}
			}
			catch (System.Exception)
			{
			}
			return null;
		}

		public string UniqueID
		{
			get
			{
				if (mMyUniqueID == null)
				{
					// Format: "ProductEdits_", then the counter as seven zero-padded digits, "_",
					// and a 32-digit hex GUID. For example, counter 42 gives
					// "ProductEdits_0000042_" followed by the GUID. The GUID keeps ids distinct
					// even though the counter restarts at 1 in each process.
					mMyUniqueID = new StringBuilder(64).Append("ProductEdits_")
																			.Append(Interlocked.Increment(ref mNextUniqueIntForID).ToString("D7"))
																			.Append("_")
																			.Append(Guid.NewGuid().ToString("N"))
																			.ToString();
					// this causes the state of our BO to be saved, at the Order level, for this new unique id to be saved permanently
					// even though at time of use, it may have been accessed as a "joe ProductEdits", so to speak, or 
					// never actually accessed at all!  Yeah.
					Dirty = true;
				}
				return mMyUniqueID;
			}
		}

		#endregion

		#region IPersistentObject Members

		public bool Dirty
		{
			get
			{
				// The text boxes count only once their collection exists. Reading Dirty never
				// creates the collection.
				return mTextBoxes != null ? (mDirty || TextBoxes.Dirty) : mDirty;
			}
			set
			{
				// The same value is pushed down to the text boxes so that a save or a reset covers
				// both.
				mDirty = value;
				if (mTextBoxes != null)
				{
					TextBoxes.Dirty = value;
				}
			}
		}

		public string StorageName
		{
			get { return "ProductEdits"; }
		}

		public void OnSaving(IObjectStore store, IObjectRecord record)
		{
			// Saves the wrapped image edits as their own record, under their own storage name or
			// "ImageEdits". Between this call and OnSaved, mImageEdits is null and only
			// mImageEditsStorageId refers to the image edits.
			string storageName = mImageEdits is IPersistentObject ? ((IPersistentObject)mImageEdits).StorageName : "ImageEdits";
			string rcdId = store.Save(storageName, mImageEdits, true).Id;
			mImageEditsStorageId = rcdId;
			mPersistedImageEdits = mImageEdits;
			mImageEdits = null;
		}

		public void OnSaved(IObjectStore store, IObjectRecord record)
		{
			// Restores the image edits that OnSaving detached and marks everything as saved. It
			// must follow OnSaving, or the image edits stay null.
			mImageEdits = mPersistedImageEdits;
			mPersistedImageEdits = null;
			Dirty = false;
		}

		public void OnLoaded(IObjectStore store, IObjectRecord record)
		{
			// Fetches the image edits again by the stored id. It throws when the record is missing
			// or is not an IImageEdits.
			mImageEdits = store.Get(mImageEditsStorageId) as IImageEdits;
			if (mImageEdits == null)
			{
				throw new Exception(string.Format("ProductEdits.OnLoaded: no ImageEdits with id = {0} was found.", mImageEditsStorageId));
			}
		}

		public long DBRecordId { get; set; }

		public DateTime LastModified { get; set; }
		#endregion

		#region IPersistentObject2 Members

		public bool DepedenciesCanChange
		{
			get
			{
				return false;
			}
		}

		public List<string> Dependencies
		{
			// Always exactly one entry, the image edits record id, which is null until OnSaving or
			// a load has set it.
			get { return new List<string>() { mImageEditsStorageId }; }
		}

		#endregion

		#region IProductInputImage Members

		public IProductInputImage ProductInputImage { get { return this; } }

		public ITextBoxCollection TextBoxes
		{
			// Created on first read. From then on, Dirty and ROX conversion also take the text
			// boxes into account.
			get
			{
				if (mTextBoxes == null)
				{
					mTextBoxes = new TextBoxCollection();
				}
				return mTextBoxes;
			}
		}

		#endregion

		#region IProductCompoundInput Members

		public IEnumerable<ITextBoxLayoutInfo> TextBoxLayoutInfos
		{
			// Reading this creates the text box collection if it does not exist yet.
			get { return TextBoxes.TextBoxLayoutInfos; }
		}

		public IImageAnalysis ImageAnalysis
		{
			get { return mImageAnalysis; }
			// Every assignment marks the object dirty, even if the value does not change; Emphasis
			// and Priority behave the same way.
			set
			{
				mImageAnalysis = value;
				Dirty = true;
			}
		}

		public LayoutInputType InputType
		{
			// This input is always an image, never text.
			get { return LayoutInputType.ImageInput; }
		}

		public int? Emphasis
		{
			get
			{
				return mEmphasis;
			}
			set
			{
				mEmphasis = value;
				Dirty = true;
			}
		}

		public double? Priority
		{
			get
			{
				return mPriority;
			}
			set
			{
				mPriority = value;
				Dirty = true;
			}
		}
		#endregion

		#region IConvertToROXProductCompoundInput Members

		/// <summary>
		/// Same conversion as ConvertToROXProductInputImage, but the reference is nested inside a
		/// new ROX.ProductInputImage within a ROX.ProductCompoundInput.
		/// </summary>
		public ROX.ProductCompoundInput ConvertToROXProductCompoundInput(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
		{
			err = ConversionErrorType.NoError;

			try
			{
				if (check == null)
				{
					Log.LogErr("ProductEdits.ConvertToROXProductCompoundInput received null ICheckConversionCancellation checker");
					err = ConversionErrorType.OtherFailure;
					return null;
				}

				if (check.ConversionCancelled)
				{
					err = ConversionErrorType.ConversionCanceled;
					return null;
				}

				ROX.ProductCompoundInput retVal = new ROX.ProductCompoundInput();
				retVal.ProductInputImage = new ROX.ProductInputImage();

				retVal.ProductInputImage.ProductEdits = (ROX.ProductEdits)ConvertToROXObject(order, relatedObj, sessionData, check, out err);
				if (err == ConversionErrorType.ConversionCanceled)
				{
					Log.LogWarn("ProductEdits.ConvertToROXProductCompoundInput is returning null, because the operation " +
								 "was canceled during our call to ProductEdits.ConvertToROXObject");
					return null;
				}
				else if (err != ConversionErrorType.NoError)
				{
					Log.LogWarn("ProductEdits.ConvertToROXProductCompoundInput is returning null, because our call to " +
								 "ProductEdits.ConvertToROXObject returned error code {0}", err);
					return null;
				}

				return retVal;
			}
			catch (Exception e)
			{
				Log.LogErr("Unexpected exception in ProductEdits.ConvertToROXProductCompoundInput: {0}", e.ToString());
				err = ConversionErrorType.OtherFailure;
				return null;
			}
		}

		#endregion

		#region ISupplyGDIImage Members

		public List<IDisposable> DisposableSources
		{
			get
			{
				// Lists the concrete source when it can be disposed; otherwise the list is empty.
				if ((Source != null) && (Source.Source is IDisposable))
				{
					return new List<IDisposable> { (IDisposable)Source.Source };
				}
				return new List<IDisposable>();
			}
		}

		public Image GetGDIImage()
		{
			// Depends on GetAttribute, so the OriginalFileName key must be configured with direct
			// access; otherwise no bitmap is produced.
			string fileToOpen = (string)GetAttribute("OriginalFileName");
			if (String.IsNullOrEmpty(fileToOpen))
			{
				return null;
			}
			Image imMap = null;
			Bitmap workArea = null;

			try
			{
				string qualifiedName = PathAccessor.Qualify(fileToOpen);
				// A name that qualifies to an existing local file is opened from disk.
				// Image.FromFile keeps that file open until the image is disposed.
				if (File.Exists(qualifiedName))
				{
					imMap = Image.FromFile(qualifiedName);
				}
				else
				{
					// Maybe we have something like http://<ipaddr>:<port>/originalImage.jpg
					System.Net.WebRequest req = System.Net.WebRequest.Create(fileToOpen);
					using (System.Net.WebResponse resp = req.GetResponse())
					using (Stream tempStream = resp.GetResponseStream())
					{
						if (tempStream != null)
						{
							// The image needs its stream to stay open, so read it into memory first
							MemoryStream memStream = new MemoryStream();
							byte[] buffer = new byte[4096];
							int bytesRead;
							while ((bytesRead = tempStream.Read(buffer, 0, buffer.Length)) > 0)
							{
								memStream.Write(buffer, 0, bytesRead);
							}
							memStream.Position = 0;
							imMap = Image.FromStream(memStream);
						}
					}
				}

				if (imMap != null)
				{
					// Rotates to the stored orientation before cropping: Inverse is turned 180
					// degrees, Left 270 and Right 90, and other values leave the image as it is.
					// Crop fractions therefore apply to the rotated size.
					switch (Orientation)
					{
						case Orientation.Inverse:
							imMap.RotateFlip(RotateFlipType.Rotate180FlipNone);
							break;
						case Orientation.Left:
							imMap.RotateFlip(RotateFlipType.Rotate270FlipNone);
							break;
						case Orientation.Right:
							imMap.RotateFlip(RotateFlipType.Rotate90FlipNone);
							break;
						default:
							break;
					}

					int x = 0;
					int y = 0;
					int width = imMap.Width;
					int height = imMap.Height;
					bool bNeedCrop = false;

					object edit;
					if (EditIsInChain(EditNames.CropName))
					{
						edit = GetEdit(EditNames.CropName);
						if (edit != null)
						{
							IEditFormHelper cropHelper = (IEditFormHelper)edit;
							if (cropHelper == null)
							{
								throw new System.Exception("Edit helper for EditNames.CropName failed to cast to an IEditFormHelper");
							}

							// This is where the crop region data is stored in the edit helper
							Roi cropBox = cropHelper.ReadNamedRoiParameter(ParameterNames.CropRegion);

							// The crop Roi is stored as fractions of the image size; (0,0,1,1)
							// means no crop. For example, on a 1000x800 image, X 0.1, Y 0.25,
							// width 0.5 and height 0.5 give x=100, y=200, width=500 and height=400
							// pixels.
							bNeedCrop = !((cropBox.XLoc == 0.0) && (cropBox.YLoc == 0.0) && (cropBox.Width == 1.0) && (cropBox.Height == 1.0));

							if (cropBox.XLoc != 0.0)
							{
								x = (int)(cropBox.XLoc * imMap.Width);
							}

							if (cropBox.YLoc != 0.0)
							{
								y = (int)(cropBox.YLoc * imMap.Height);
							}

							if (cropBox.Width != 1)
							{
								width = (int)(cropBox.Width * imMap.Width);
							}

							if (cropBox.Height != 1)
							{
								height = (int)(cropBox.Height * imMap.Height);
							}
						}
						else
						{
							throw new System.Exception("GetEdit for edit helper for EditNames.CropName failed even though EditIsInChain returned true.");
						}
					}

					// Check to see if we're doing a BW or Sepia edit.
					ImageAttributes imageAttributes = null;
					edit = null;
					if (EditIsInChain(EditNames.BWSepiaName))
					{
						edit = GetEdit(EditNames.BWSepiaName);
						if (edit != null)
						{
							IEditFormHelper bwSepiaHelper = (IEditFormHelper)edit;
							if (bwSepiaHelper == null)
							{
								throw new System.Exception("Edit helper for EditNames.BWSepiaName failed to cast to an IEditFormHelper");
							}

							// IsSepia selects the sepia matrix; otherwise the grayscale matrix
							// built from the 0.299/0.587/0.114 weights is used.
							bool isSepia = bwSepiaHelper.ReadNamedBoolParameter(ParameterNames.IsSepia);

							imageAttributes = new ImageAttributes();
							imageAttributes.SetColorMatrix(isSepia ? SepiaColorMatrix : BWColorMatrix);
							
							// otherwise leave it as null, since otherwise the base DrawImage signature that we'll use 
							// will alter the colors of the input during the DrawImage process (i.e., even the no-op 
							// of DrawImage with identity matrix will do gamma correction)
						}
						else
						{
							throw new System.Exception("GetEdit for edit helper for EditNames.BWSepiaName failed even though EditIsInChain returned true.");
						}
					}

					// A new bitmap is drawn only when a crop or a colour matrix applies. Otherwise
					// the loaded image is returned unchanged.
					if (bNeedCrop || (imageAttributes != null))
					{
						// we can't go around using thumbnails and still think we're gonna print right....
						PixelFormat pixfmt = imMap.PixelFormat;
						string sPixfmt = pixfmt.ToString();
						// Graphics.FromImage cannot draw onto an indexed pixel format, so such
						// images are drawn into 24-bit RGB instead.
						if (sPixfmt.Contains("Indexed"))
						{
							pixfmt = PixelFormat.Format24bppRgb;
						}

						workArea = new Bitmap(width, height, pixfmt);
						using (Graphics g = Graphics.FromImage(workArea))
						{
							// Copies the source rectangle at 1:1 scale into the new bitmap,
							// applying the colour matrix when one was set.
							g.DrawImage(imMap, 
											new Rectangle(0, 0, width, height), 
											x, y, width, height,
											GraphicsUnit.Pixel, 
											imageAttributes);
							// The finally block then disposes the loaded image, so the caller owns
							// only the new bitmap.
							return workArea;
						}
					}

					return imMap;
				}
				else
				{
					return null;
				}
			}
			catch (Exception e)
			{
				if (imMap != null)
				{
					imMap.Dispose();
				}
				if (workArea != null)
				{
					workArea.Dispose();
				}
				// Failures are logged and end in the null returned at the end.
				Log.LogErr("Exception caught in ProductEdits.GetGDIImage: {0}", e.ToString());
			}
			finally
			{
				if (workArea != null && imMap != null)
				{
					imMap.Dispose();
				}
			}

			return null;
		}

		#endregion

		#region IConvertToCustomerProject Members

		public StoryDocComLib.ISdkObject AddObjectToCustomerProject(StoryDocComLib.IStorySegment segment, SCE.ICustomerProjectContext context)
		{
			// The wrapped image edits create the project asset; this method then adds a caption
			// and decides where the asset goes.
			IConvertToCustomerProject projImageEdits = mImageEdits as IConvertToCustomerProject;
			if (projImageEdits == null)
			{
				Log.LogErrAndThrow(new System.Exception("While in ProductEdits.AddToCustomerProject, mImageEdits does not implement IConvertToCustomerProject"));
			}

			StoryDocComLib.ISdkObject ourAssetObj;

			try
			{
				ourAssetObj = projImageEdits.AddObjectToCustomerProject(segment, context);
				if (ourAssetObj == null)
				{
					throw new System.Exception(String.Format("ImageEdit's AddObjectToCustomerProject returned null"));
				}

				ITextBox tb = null;
				string searchText = null;

				// Only the first caption text box with text is used. Its text becomes the asset
				// caption, and the context returns a search text for the text reference.
				if (mTextBoxes != null) 
				{
					foreach (var tbx in mTextBoxes)
					{
						TextBoxType? type = tbx.TypeOfTextBox;
						if (type == TextBoxType.Caption && !String.IsNullOrEmpty(tbx.Text))
						{
							searchText = context.SetAssetCaption((StoryDocComLib.IStoryAsset)ourAssetObj, tbx.Text);
							tb = tbx;
							break;
						}
					}
				}

				// In separate-work-asset mode the asset is only registered for this object and
				// returned, and nothing is added to the segment.
				if (context.CustomerProjectConversionInstruction == CustomerProjectConversionInstructionEnum.CreateSeparateWorkAssets)
				{
					context.AddSdkObjectForObj(this, ourAssetObj);
					return ourAssetObj;
				}

				if (segment == null)
				{
					throw new System.Exception(String.Format("ProductEdits is supposed to add a segment asset ref to a segment, but a null segment was given."));
				}

				StoryDocComLib.IStorySegment newSegment = null;
				// A visible caption wraps the asset in a new sub-segment that holds the text
				// reference and, further down, the asset reference. That sub-segment is what gets
				// returned.
				if (tb != null)
				{
					if (tb.Visible.Value)
					{
						// Just need to do text, make up the segment
						newSegment = context.MakeSegment(this, true);
						segment.AppendChild((StoryDocComLib.ISegmentItem)newSegment);
						StoryDocComLib.ISegmentAssetTextMetadataRef tr = context.MakeAssetTextMetaDataRef(tb, (StoryDocComLib.IStoryAsset)ourAssetObj, searchText, null);
						newSegment.AppendChild((StoryDocComLib.ISegmentItem)tr);
						segment = newSegment;
					}
				}
				// The asset reference is tied to this object only when no sub-segment was created.
				StoryDocComLib.ISegmentAssetRef segRef = context.MakeAssetRef(newSegment == null ? (object)this : null, (StoryDocComLib.IStoryAsset)ourAssetObj);
				segment.AppendChild((StoryDocComLib.ISegmentItem)segRef);
				return newSegment != null ? (StoryDocComLib.ISdkObject)newSegment : (StoryDocComLib.ISdkObject)segRef;
			}
			catch (System.Exception e)
			{
				// Every failure, including the null checks above, goes through LogErrAndThrow.
				Log.LogErrAndThrow(e, "Exception caught in ProductEdits.AddToCustomerProject.");
			}
			return null;
		}

		#endregion

    #region IPrepareForPreview Members

    public virtual String PrepareForPreview()
		{
			// Forwarded only when the concrete ImageEdits supports preview preparation; otherwise
			// null is returned.
			IPrepareForPreview src = this.Source as IPrepareForPreview;
			if (src != null)
			{
				return src.PrepareForPreview();
			}
			return null;
		}

		public virtual void CleanupFromPreview()
		{
			// Counterpart of PrepareForPreview, forwarded to the same source.
			IPrepareForPreview src = this.Source as IPrepareForPreview;
			if (src != null)
			{
				src.CleanupFromPreview();
			}
		}

		#endregion

	}
}
