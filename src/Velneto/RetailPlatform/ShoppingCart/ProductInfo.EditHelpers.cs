/*
 * Manages a product line's image-edit helpers and transform chains, and loads and saves its logo
 * list and other data against order business objects. Edit helpers live in mHelpers, a SortedList
 * keyed by edit name. GetEditHelperForBeginEdit creates or reuses a helper, and AddEdit marks it
 * as part of the chain. GenerateChainForEditing rebuilds mTransformChain and then hands mXformList
 * to every helper being edited. RestoreEditHelperOriginalState rolls each helper back to its
 * recorded OriginalState. Transform references are counted by hand with AddRef and Release, so
 * every walk over a chain keeps exactly one reference alive at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.RpCommonCode;
using TransformInterfaces = Velneto.RetailPlatform.Imaging.Transforms;
using ImageObjectInterfaces = Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.RetailPlatform.ShoppingCart
{
	/// <summary>
	/// A single product as represented by an ordered item from an order along
	/// with its inputs.  One of these is created for each "product line" item
	/// in an order.
	/// </summary>
	public partial class ProductInfo
	{
		/// <summary>
		/// Tries the wrapped object first as an IImxTransform and then as an IImxSource, reading
		/// the size of index 0 from whichever matches. If it is neither, a warning is logged and
		/// both outputs stay 0.0.
		/// </summary>
		private void GetImageWidthAndHeight(Velneto.RetailPlatform.Imaging.Transforms.ITransform xform, out double width, out double height)
		{
			width = 0.0;
			height = 0.0;

			var ctsXform = xform.Xform as IMXPRODUCTHOLEFILLERCTRLLib.IImxTransform;
			if (ctsXform == null)
			{
				var constXform = xform.Xform as IMXCONSTANTSOURCECTRLLib.IImxSource;
				if (constXform == null)
				{
					Log.LogWarn("ProductInfo.GetImageWidthAndHeight: the object wrapped by the specified ITransform does not implement IImxTransform nor IImxSource");
					return;
				}
				width = constXform.GetWidth(0);
				height = constXform.GetHeight(0);
			}
			else
			{
				width = ctsXform.GetWidth(0);
				height = ctsXform.GetHeight(0);
			}
		}

		/// <summary>
		/// Returns a chain for one input. An input that implements IRenderable builds its own sRGB
		/// 8-bit chain at sourceRes, skipping the edits in editExclusions. Otherwise, or when that
		/// chain is null, a 1x1 constant source in the background colour is checked out of the
		/// pool. Returns null if the fallback cannot be set up; a non-null result is a checked-out
		/// reference the caller owns.
		/// </summary>
		private TransformInterfaces.ITransform GetInputChain(int inputIndex, Velneto.RetailPlatform.Imaging.Common.ImageSize sourceRes, string editExclusions, bool useTransparentConstantOp = false)
		{
			TransformInterfaces.ITransform returnObj = null;

			Object inputObj = null;
			// A null input list or an out-of-range index is not an error; it leads straight to the
			// constant-source fallback.
			if (mInputs != null && inputIndex >= 0 && inputIndex < mInputs.Count)
			{
				var inputData = mInputs[inputIndex] as ProductInput;
				if (inputData != null)
					inputObj = inputData.InputObj;
			}

			if (inputObj != null)
			{
                Velneto.RetailPlatform.Input.IRenderable renderable = inputObj as Velneto.RetailPlatform.Input.IRenderable;
				if (renderable == null) {
					Log.LogErr("Entry in ProductInfo's input collection does not implement IRenderable");
                }
                else {
                    returnObj = renderable.GetChain(Velneto.RetailPlatform.Imaging.Common.ColorSpaceNames.Srgb8, sourceRes, editExclusions);
                    if (returnObj != null)
                        return returnObj;
                }

			}

            // Past this point there is no usable input chain.
            TransformInterfaces.ITransform constSource = null;

			// returnObj holds the pooled transform while it is being configured. On success it
			// moves to constSource and is cleared, so the finally block releases it only when
			// setup stopped partway, for example after the early return below.
			try {
                returnObj = TransformInterfaces.TransformPool.CheckOut("ConstantSource_sRGB-8");
                if (returnObj == null) {
					Log.LogErr("TransformPool.CheckOut(\"ConstantSource_sRGB-8\") returned null");
					return null;
				}

                var constImgObj = returnObj.Xform as IMXCONSTANTSOURCECTRLLib.IImxConstantSource;
		        if (constImgObj == null) {
					Log.LogErr("TransformPool.CheckOut(\"ConstantSource_sRGB-8\") returned an object that doesn't implement IImxConstantSource");
					// returnObj is still set here, so the finally block releases the checked-out
					// transform before null is returned.
					return null;
				}

                // The transparent variant adds a fourth channel and sets its code to 0.0. The
                // opaque variant keeps three channels.
                if (useTransparentConstantOp) {
                    constImgObj.Channels = 4;
                    constImgObj.ColorSpace = IMXCONSTANTSOURCECTRLLib.ImxColorSpace.IMX_ALPHA_RGB_COLOR_SPACE;
                    constImgObj.Code3 = 0.0;
                }         
                else
                {
                    constImgObj.Channels = 3;
                    constImgObj.ColorSpace = IMXCONSTANTSOURCECTRLLib.ImxColorSpace.IMX_CUSTOM_RGB_COLOR_SPACE;   
                }
                // Channel values use an 8-bit range of 0 to 255, filled from the shared
                // msBackgroundColor0..2 fields.
                constImgObj.MinRangeVal = 0.0;
                constImgObj.MaxRangeVal = 255.0;
                constImgObj.DataType = IMXCONSTANTSOURCECTRLLib.ImxDataType.IMX_FIXED_POINT_INTEGER;
                constImgObj.Code0 = msBackgroundColor0;
                constImgObj.Code1 = msBackgroundColor1;
                constImgObj.Code2 = msBackgroundColor2;
                constImgObj.UnitOfMeasure = IMXCONSTANTSOURCECTRLLib.ImxSpatialUnit.IMX_PIXELS;
                constImgObj.ImageWidth = 1;
                constImgObj.ImageHeight = 1;
				constSource = returnObj;
				returnObj = null;
			}
			catch (Exception ex) {
                // A null returnObj means CheckOut itself threw; otherwise the failure came during
                // configuration.
                if (returnObj == null)
                    Log.LogErr("Exception caught when checking \"ConstantSource_sRGB-8\" out of transform pool: {0}", ex.ToString());
                else
                    Log.LogErr("Exception caught when setting up constant source transform: {0}", ex.ToString());
            }
            finally {
                if (returnObj != null) {
                    returnObj.Release();
                    returnObj = null;
                }
            }

			return constSource;
		}

		/// <summary>
		/// Tests for an exact token in a comma-separated list, with no trimming. For "Crop,Redeye"
		/// and "Red", a match is found at index 5 after a comma, but it is followed by 'e', so it
		/// is rejected; the next search starts at 8, finds nothing, and the result is false. "Crop,
		/// Redeye" with "Redeye" is also false, because of the space.
		/// </summary>
		protected bool InList(string csv, string item)
		{
			if (csv == null || csv.Length == 0)
				return false;
			if (item == null || item.Length == 0)
				return false;

			// Each search resumes past the previous hit, so every occurrence is checked against
			// the comma boundaries.
			for (int cur = csv.IndexOf(item); cur >= 0; cur = csv.IndexOf(item, cur + item.Length)) {
				// See if the preceeding character is either the start of the string, or a comma
				if (cur == 0 || csv[cur-1] == ',') {
					// See if the following character is either the end of the string, or a comma
					if (csv.Length == cur + item.Length || csv[cur + item.Length] == ',')
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// For a specific edit (like redeye, crop, and rotate), initialize an edit helper
		/// and store it in the mHelpers collection (if it doesn't already exist).
		/// NOTE!  This function requires the calling code to serialize access to the 
		/// helperList object, to ensure that the helper collection stays in a
		/// consistent state.
		/// </summary>
		/// <param name="editName">The name of the edit, e.g. "Redeye","Crop", or "Rotate", to be used
		/// to look up the config information related to the edit.</param>
		/// <returns></returns>
		protected ImageObjectInterfaces.IImageEditHelper GetEditHelperForBeginEdit(string editName)
		{
			// An existing helper for the edit is reused as is. A new one is stored with
			// OriginalState NonExistent, so RestoreEditHelperOriginalState will remove it again.
			ImageObjectInterfaces.IImageEditHelper helper = null;

			if (mHelpers != null)
				helper = mHelpers[editName] as ImageObjectInterfaces.IImageEditHelper;
			if (helper != null)
				return helper;

			helper = CreateHelper(editName);
			if (mHelpers == null)
				mHelpers = new SortedList();
			mHelpers[editName] = helper;
			helper.OriginalState = ImageObjectInterfaces.EditHelperOriginalState.NonExistent;

			return helper;
		}

		/// <summary>
		/// Create a new edit helper object using data from config files.
		/// </summary>
		/// <param name="editName"></param>
		/// <returns></returns>
		protected ImageObjectInterfaces.IImageEditHelper CreateHelper(string editName)
		{
			// The helper class instantiable from the config file.
			string helperTypeName = Velneto.RetailPlatform.Config.Cfg.GetString(@"Edits\" + editName, "HelperDataType");
			// The helper class comes from the HelperDataType value under the config section
			// "Edits\<editName>". The created object must implement IImageEditHelper, or the cast
			// below throws. Init then ties it to this product.
			if (helperTypeName == null || helperTypeName.Length == 0)
				throw new Exception(@"In ProductInfo.CreateHelper, config value ""Edits\" + editName + @"\HelperDataType was null or empty");

			Type helperType = Type.GetType(helperTypeName);
			object helperObj = System.Activator.CreateInstance(helperType);
			if (helperObj == null)
				throw new Exception("System.Activator.CreateInstance returned null for data type \"" + helperTypeName + "\"");

			var helper = (ImageObjectInterfaces.IImageEditHelper)helperObj;
			helper.Init(editName, this);
			return helper;
		}

		/// <summary>
		/// Get the configured source resolution for the specified edit.
		/// </summary>
		/// <param name="editName"></param>
		/// <returns></returns>
		protected Velneto.RetailPlatform.Imaging.Common.ImageSize GetSourceRes(string editName)
		{
			// Full is used both as the config default and when the configured text fails to parse,
			// because the exception is swallowed. Parsing ignores case, so "high" yields High.
			Velneto.RetailPlatform.Imaging.Common.ImageSize resolution = Velneto.RetailPlatform.Imaging.Common.ImageSize.Full;
			string resStr = Velneto.RetailPlatform.Config.Cfg.GetString(@"Edits\" + editName, "SourceRes", resolution.ToString());
			try {
				resolution = (Velneto.RetailPlatform.Imaging.Common.ImageSize)Enum.Parse(typeof(Velneto.RetailPlatform.Imaging.Common.ImageSize), resStr, true);
			}
			catch {}
			return resolution;
		}

		/// <summary>
		/// Based on the supplied current resolution, figure out what the resolution of the 
		/// minimal source image that should get loaded for the specific edit is.  E.g, if
		/// the specified edit calls for ImageSize.High data,
		/// this function will return ImageSize.High.
		/// </summary>
		/// <param name="editName"></param>
		/// <param name="currSourceRes"></param>
		/// <returns></returns>
		protected Velneto.RetailPlatform.Imaging.Common.ImageSize GetBiggerSourceRes(string editName, Velneto.RetailPlatform.Imaging.Common.ImageSize currSourceRes)
		{
			// Unknown from either side wins outright. Otherwise High beats everything, then Full.
			// For example, a current Full with an edit wanting High gives High. If neither is High
			// or Full, the current value is kept even when the edit asks for a different size.
			if (currSourceRes == Velneto.RetailPlatform.Imaging.Common.ImageSize.Unknown)
				return currSourceRes;
			Velneto.RetailPlatform.Imaging.Common.ImageSize editSourceRes = GetSourceRes(editName);
			if (editSourceRes == Velneto.RetailPlatform.Imaging.Common.ImageSize.Unknown)
				return editSourceRes;
			if (currSourceRes == Velneto.RetailPlatform.Imaging.Common.ImageSize.High || editSourceRes == Velneto.RetailPlatform.Imaging.Common.ImageSize.High)
				return Velneto.RetailPlatform.Imaging.Common.ImageSize.High;
			if (currSourceRes == Velneto.RetailPlatform.Imaging.Common.ImageSize.Full || editSourceRes == Velneto.RetailPlatform.Imaging.Common.ImageSize.Full)
				return Velneto.RetailPlatform.Imaging.Common.ImageSize.Full;

			return currSourceRes;
		}

		/// <summary>
		/// Return the transform that is the first link in a transform chain.  (Don't confuse this with a
		/// function that returns the head of a "stack" of transforms of the same type, which is a different
		/// beast indeed.)
		/// </summary>
		/// <param name="tail"></param>
		/// <returns></returns>
		protected TransformInterfaces.ITransform GetHeadOfChain(TransformInterfaces.ITransform tail)
		{
			// Walks GetSource links from tail upstream until a transform has no source, and
			// returns that head. The extra AddRef on tail balances the Release inside the loop, so
			// the caller's own reference to tail is unaffected. For A whose source is B with no
			// source, A is released and B is returned; the caller must Release the result. Returns
			// null on null input or on an exception.
			if (tail == null)
				return null;

			TransformInterfaces.ITransform currentXform = null;
			TransformInterfaces.ITransform prevXform = null;
			try
			{
				prevXform = tail;
				prevXform.AddRef();    // Fixup reference counting for the while() statement
				while (true)
				{
					currentXform = prevXform.GetSource();
					if (currentXform == null)
						break;
					// Only one reference is held at a time: the downstream link is released as
					// soon as its source is in hand.
					prevXform.Release();
					prevXform = currentXform;
					currentXform = null;
				}
			}
			catch (Exception ex)
			{
				Log.LogErr("Exception caught in ProductInfo.GetHeadOfChain: " + ex.ToString());
				if (prevXform != null)
					prevXform.Release();
				return null;
			}
			finally
			{
				// currentXform is set only if an exception came between GetSource and the hand-off
				// to prevXform.
				if (currentXform != null)
					currentXform.Release();
			}

			return prevXform;
		}

		protected void AddEdit(string editName, bool generateChain)
		{
			// The edit must already be listed in mCurrentEdits and have a helper in mHelpers, or
			// this throws. Marking a helper already in the chain is a no-op and does not
			// regenerate the chain.
			if (!InList(mCurrentEdits, editName)) {
				string currentEdits = mCurrentEdits != null ? mCurrentEdits : "";
				throw new Exception("ProductInfo.AddEdit passed edit name \"" + editName + "\", which is not in the current list of active edits, \"" + currentEdits + "\"");
			}
			if (mHelpers == null)
				throw new Exception("ProuctInfo.AddEdit called, but there is no edit helper collection");

			var helper = (ImageObjectInterfaces.IImageEditHelper)mHelpers[editName];
			if (helper == null)
				throw new Exception("ProductInfo.AddEdit called for edit name \"" + editName + "\", but this edit does not exist in the edit helper collection");

			if (helper.InChain)
				return;
			helper.InChain = true;
			if (generateChain)
				GenerateChainForEditing();
		}

		/// <summary>
		/// Builds a new list of the helpers whose Editing flag is set, in the SortedList's key
		/// order. mHelpers must be non-null here.
		/// </summary>
		protected virtual ArrayList HelpersBeingEdited
		{
			get
			{
				ArrayList editing = new ArrayList();
				foreach (DictionaryEntry entry in mHelpers) {
					var helper = entry.Value as ImageObjectInterfaces.IImageEditHelper;
					if (helper != null && helper.Editing)
						editing.Add(helper);
				}
				return editing;
			}
		}

		/// <summary>
		/// (Re) Generate the chain for image editing.
		/// </summary>
		protected void GenerateChainForEditing()
		{
			ImageObjectInterfaces.IImageEditHelper helper;

			// The list is taken once, so both loops below act on the same helpers.
			ArrayList helpersBeingEdited = HelpersBeingEdited;

			foreach (object obj in helpersBeingEdited)
			{
				helper = obj as ImageObjectInterfaces.IImageEditHelper;
				// Need to make sure we don't hold refs to transforms from the last
				// round of editing
				helper.DiscardTransformReferences();
			}

            // Helpers drop their transform references before the old chain and transform list are
            // released, so no helper is left pointing into the discarded chain.
            if (mTransformChain != null)
            {
                mTransformChain.Release();
                mTransformChain = null;
            }
			if (mXformList != null) {
				mXformList.Dispose();
				mXformList = null;
			}

            // The new chain targets the Monitor colour space, using the current source resolution
            // and edit exclusions.
            mTransformChain = FrameworkGetChain(Velneto.RetailPlatform.Imaging.Common.ColorSpaceNames.Monitor, mSourceRes, mEditExclusions, true, true, false, null);

			// Helpers receive mXformList as it stands after FrameworkGetChain.
			foreach (var obj in helpersBeingEdited) {
				helper = obj as ImageObjectInterfaces.IImageEditHelper;
				helper.GetTransformsForEditing(mXformList);
			}

			// Rebuilding the chain loses the cache setting, so it is turned back on when a cache
			// point label is set.
			if (mCachePointLabel != null)
				EnableCachePoint(true);
		}

		/// <summary>
		/// With one current edit, its CachePoint config value is returned as is. With several, the
		/// CachePoint whose "Transforms\&lt;name&gt;" Precedence is lowest wins, and ties go to the
		/// earlier edit. For CachePoints X (precedence 20) and Y (precedence 10), Y is chosen. A
		/// cache point with no Precedence defaults to Int32.MaxValue, fails the strict less-than
		/// test, and is never picked.
		/// </summary>
		protected string LookupCachePoint()
		{
			if (mCurrentEdits == null || mCurrentEdits.Length == 0)
				return null;

			// Look up the current edits to see which of them has caching that is closest to the end of the
			// chain.

			string[] edits = mCurrentEdits.Split(comma);
			if (edits.Length == 0)
				return null;
			if (edits.Length == 1)
				return Velneto.RetailPlatform.Config.Cfg.GetString(@"Edits\" + edits[0].Trim(), "CachePoint", (string)null);

			string caching = null;
			int min = Int32.MaxValue;
			for (int i = 0; i < edits.Length; i++) {
				string s = Velneto.RetailPlatform.Config.Cfg.GetString(@"Edits\" + edits[i].Trim(), "CachePoint", (string)null);
				if (s != null && s.Length > 0) {
					int prec = Velneto.RetailPlatform.Config.Cfg.GetInt(@"Transforms\" + s, "Precedence", Int32.MaxValue);
					if (prec < min) {
						caching = s;
						min = prec;
					}
				}
			}

			return caching;
		}

		/// <summary>
		/// Walks upstream from the chain's tail to the transform whose Label equals
		/// mCachePointLabel, then sets caching on the transform feeding into it. Nothing happens if
		/// the label is absent or the labelled transform has no source.
		/// </summary>
		protected void EnableCachePoint(bool bEnableIt)
		{
			if (mCachePointLabel == null || mCachePointLabel.Length == 0)
				return;

			if (mTransformChain == null)
				return;

			TransformInterfaces.ITransform headXform = null;
			TransformInterfaces.ITransform prevXform = null;

			headXform = mTransformChain;
			headXform.AddRef();
			try {
				// Exactly one of headXform and prevXform holds a reference at any moment.
				// headXform is cleared before each GetSource so that, if the call throws, the
				// finally block does not release it twice.
				while (headXform != null && headXform.Label != mCachePointLabel) {
					prevXform = headXform;
					headXform = null;
					headXform = prevXform.GetSource();
					prevXform.Release();
					prevXform = null;
				}
				if (headXform == null)
					return;

				// cache goes in first xf after the one named mCachePointLabel
				prevXform = headXform;
				headXform = null;
				headXform = prevXform.GetSource();
				prevXform.Release();
				prevXform = null;
				if (headXform == null)
					return;
				headXform.SetCaching(0, bEnableIt);
			}
			catch (Exception ex) {
				Log.LogErr("Exception caught when trying to set cache point upstream of transform with label \"{0}\": {1}", mCachePointLabel, ex.ToString());
			}
			finally {
				if (headXform != null) {
					headXform.Release();
					headXform = null;
				}
				if (prevXform != null) {
					prevXform.Release();
					prevXform = null;
				}
			}
		}

		/// <summary>
		/// Puts each helper back to its recorded state: InChain and NotInChain set the InChain
		/// flag, and any other state, such as NonExistent for helpers created during editing,
		/// removes the helper.
		/// </summary>
		protected void RestoreEditHelperOriginalState()
		{
			if (mHelpers == null)
				return;

			ArrayList editsToRemove = null;
			foreach (DictionaryEntry entry in mHelpers) {
				var helper = entry.Value as ImageObjectInterfaces.IImageEditHelper;
				if (helper == null)	// We shouldn't really end up checking for null here...
					continue;
				if (helper.OriginalState == ImageObjectInterfaces.EditHelperOriginalState.InChain) {
					helper.InChain = true;
				}
				else if (helper.OriginalState == ImageObjectInterfaces.EditHelperOriginalState.NotInChain) {
					helper.InChain = false;
				}
				else {
					// Keys are collected first and removed after the loop, because a SortedList
					// cannot be changed while it is being enumerated.
					if (editsToRemove == null)
						editsToRemove = new ArrayList();
					editsToRemove.Add(entry.Key);
				}
			}

			if (editsToRemove == null)
				return;
			foreach (object key in editsToRemove)
				mHelpers.Remove(key);
		}

		/// <summary>
		/// Each helper that implements IConvertObject adds itself to the order under parentBO.
		/// ObjectUnsupported is treated like success. Other errors and any exceptions are logged,
		/// and the loop goes on to the remaining helpers.
		/// </summary>
		protected void ConvertEditHelpers(IBusinessObj order, IBusinessObj parentBO)
		{
			if (mHelpers == null)
				return;

			foreach (DictionaryEntry de in mHelpers) {
                ImageObjectInterfaces.IImageEditHelper iieh = de.Value as ImageObjectInterfaces.IImageEditHelper;
				IConvertObject ico = iieh as IConvertObject;
                if (ico != null) {
                    try {
                        ConversionErrorType err = ConversionErrorType.NoError;
                        ico.AddObjectToOrder(order, parentBO, null, out err);
                        if (err != ConversionErrorType.NoError && err != ConversionErrorType.ObjectUnsupported) {
                            Log.LogWarn("ProductInfo edit helper's AddObjectToOrder (for edit \"{0}\") failed with error type: {1}",
                                iieh.Name, err.ToString());
                        }
                    }
                    catch (Exception e) {
                        Log.LogWarn("Exception caught in ProductInfo.ConvertEditHelpers while calling AddObjectToOrder against edit helper for edit \"{0}\" : {1}",
                            iieh.Name, e.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Passes the cached-reference dump on to every helper that implements IConvertObject, with
        /// the same forwarding flag.
        /// </summary>
        protected void DumpHelperCachedBOReferences(bool bForwardCallToUpstreamObjects)
        {
            if (mHelpers == null)
                return;

            foreach (DictionaryEntry de in mHelpers) {
                IConvertObject ico = de.Value as IConvertObject;
                if (ico != null) {
                    ico.DumpCachedBOReferences(bForwardCallToUpstreamObjects);
                }
            }
        }

		/// <summary>
		/// Rebuilds mLogoPathnames from the product row's LogoCollection. The list is cleared
		/// first, so a reload replaces earlier names rather than appending. The collection is read
		/// only when CanHaveLogoCollection accepts the row's Name as factory ID. Dirty is set only
		/// when rows exist, and null values are skipped. Exceptions are logged, not rethrown.
		/// </summary>
		private void LoadLogoCollection(IRow product)
		{
			string factoryID = null;

			try {
				if (mLogoPathnames != null)
					mLogoPathnames.Clear();

				if (product == null) {
					Log.LogErr("Null product passed to ProductInfo.LoadLogoCollection");
					return;
				}

				factoryID = product.Name;
				if (factoryID == null) {
					Log.LogErr("ProductInfo.LoadLogoCollection failed to get factory ID");
					return;
				}

				if (CanHaveLogoCollection(factoryID)) {
					IValueCollectionBase vc = product.GetChild("LogoCollection") as IValueCollectionBase;
					if (vc.RowCount > 0) {
						if (mLogoPathnames == null)
							mLogoPathnames = new List<string>();
						Dirty = true;
						for (int i = 0; i < vc.RowCount; i++) {
							object obj = vc.GetValue(i);
							if (obj != null) {
								mLogoPathnames.Add(obj.ToString());
							}
						}
					}
				}
			}
			catch (Exception ex) {
				Log.LogErr("Exception in ProductInfo.LoadLogoCollection (factoryID = {0}): {1}", (factoryID != null ? factoryID : "unknown"), ex.ToString());
			}
		}

		/// <summary>
		/// Writes mLogoPathnames back into the product's LogoCollection: existing rows are deleted,
		/// non-empty names are added, and Update commits them. An empty list leaves the business
		/// object untouched. A product that cannot have a logo collection gets only a warning.
		/// </summary>
		private void SaveLogoCollection(IBusinessObj productBO)
		{
			string factoryID = null;

			try {
				if (mLogoPathnames == null || mLogoPathnames.Count == 0)
					return;	// nothing to do

				if (productBO == null) {
					Log.LogErr("Null product passed to ProductInfo.SaveLogoCollection");
					return;
				}

				IRow product = productBO as IRow;
				if (product == null) {
					Log.LogErr("Object passed to ProductInfo.SaveLogoCollection is not an IRow");
					return;
				}

				factoryID = product.Name;
				if (factoryID == null) {
					Log.LogErr("ProductInfo.SaveLogoCollection failed to get factory ID");
					return;
				}

				if (CanHaveLogoCollection(factoryID)) {
					IValueCollection vc = product.GetChild("LogoCollection") as IValueCollection;
					if (vc.RowCount > 0)
						vc.DeleteRows();
					foreach (string s in mLogoPathnames) {
						if (s != null && s.Length > 0) {
							vc.AddValue(s);
						}
					}
					vc.Update();
				}
				else {
					Log.LogWarn("ProductInfo has logo file names, but product BO does not have a LogoCollection (factoryID = {0})", factoryID);
				}
			}
			catch (Exception ex) {
				Log.LogErr("Exception in ProductInfo.SaveLogoCollection (factoryID = {0}): {1}", (factoryID != null ? factoryID : "unknown"), ex .ToString());
			}
		}

		/// <summary>
		/// The caller's variable is set to null even if Release throws, so calling this again on
		/// the same variable does nothing.
		/// </summary>
		private void ReleaseXform(ref TransformInterfaces.ITransform xform, string context)
		{
			if (xform != null) {
				try {
					xform.Release();
				}
				catch (Exception ex) {
					Log.LogErr("Exception when releasing {0}: {1}", context, ex.ToString());
				}
				xform = null;
			}
		}

		/// <summary>
		/// The caller's typed field is cleared before the release, through an ITransform copy of
		/// the reference.
		/// </summary>
		private void ReleaseXform(ref TransformInterfaces.ProductCtsTransform ctsXform, string context)
		{
			TransformInterfaces.ITransform xform = ctsXform;
			ctsXform = null;
			ReleaseXform(ref xform, context);
		}

		/// <summary>
		/// Each entry is a type name that is resolved, instantiated as an IProductInfoInserter and
		/// given this product. A name that does not resolve, an object of the wrong type or a false
		/// result from Insert is logged and skipped. order is used only for its Id in log messages.
		/// </summary>
		private void ProcessInserterPlugIns(IBusinessObj order, List<string> inserterList)
		{
			if (inserterList == null)
				return;

			foreach (string type in inserterList) {
				Type inserterType = Type.GetType(type);
				if (inserterType == null) {
					Log.LogErr("ProductInfo.AddObjectToOrder unable to GetType for pre-product inserter plug-in \"{0}\" for product tag \"{1}\" for order with id = {2}", type, mProductNameTag, order.Id);
					continue;
				}
				IProductInfoInserter inserter = System.Activator.CreateInstance(inserterType) as IProductInfoInserter;
				if (inserter == null) {
					Log.LogErr("ProductInfo.AddObjectToOrder unable to create pre-product inserter plug-in \"{0}\" for product tag \"{1}\" for order with id = {2}", type, mProductNameTag, order.Id);
					continue;
				}
				bool bInserted = inserter.Insert(this);
				if (!bInserted) {
					Log.LogErr("ProductInfo.AddObjectToOrder unable to insert with plug-in \"{0}\" for product tag \"{1}\" for order with id = {2}", type, mProductNameTag, order.Id);
					continue;
				}
			}
		}

		/// <summary>
		/// String.Format runs only when arguments are given, so a message containing braces but no
		/// arguments is used verbatim. The message is logged before the exception carrying the same
		/// text is thrown.
		/// </summary>
		private static void LogAndThrow(string format, params object[] args)
		{
			string s = (args == null || args.Length == 0 ? format : String.Format(format, args));
			Velneto.RetailPlatform.Logging.LoggingHelper log = new Velneto.RetailPlatform.Logging.LoggingHelper("ProductInfo");
			log.LogErr(s);
			throw new Exception(s);
		}

		/// <summary>
		/// True only when one size is strictly landscape and the other strictly portrait. 6x4
		/// against 4x6 gives true; 6x4 against 5x5 gives false, and a square first size always
		/// gives false.
		/// </summary>
		private bool IsDifferentOrientation(double w1, double h1, double w2, double h2)
		{
			if (w1 > h1)
				return (w2 < h2);
			else if (w1 < h1)
				return (w2 > h2);
			return false;
		}

		#region IConvert<>/IPrepareForConverting Implementation

        /// <summary>
        /// Loads the product from its business-object row in a fixed order: definition lookup,
        /// attributes, related info, inputs, then the remaining collections. If the tracker reports
        /// cancellation after the inputs, the later collections are skipped and mLastErr is
        /// ObjectUnsupported. The last order and BO are recorded either way, and the per-input
        /// error array is reset to NoError for every entry in mInputs.
        /// </summary>
        public void LoadFromBusinessObject(object orderObj, object busObj, object parentObj, ITrackLoadProgress tracker, LoadedData ld)
		{
			Dirty = true;

			int objID = (int)((IBusinessObj)busObj).Id;
			string objName = ((IBusinessObj)busObj).Name;
			IRow row = (IRow) busObj;

		    uint inumber = BOFactory.GetSlotNumberFromBO((IBusinessObj)busObj);

		    string productOrderedProductIdentifier = GetRowString(row, "orderedproductidentifier");

			string specFile = null;
			bool specFileExists = false;
			// A missing spec file name, or an exception while reading it, means the definition is
			// looked up without a spec file.
			try
			{
                specFile = GetRowString(row, "specfilename");
				if (specFile != null)
					specFileExists = true;
			}
			catch (Exception)
			{
				specFileExists = false;
			}

			if (specFileExists)
			    Velneto.RetailPlatform.ProductDefinitions.ProductDefinitions.GetDefinition(productOrderedProductIdentifier, inumber, specFile);
			else
			    Velneto.RetailPlatform.ProductDefinitions.ProductDefinitions.GetDefinition(productOrderedProductIdentifier, inumber);

			LoadAttributes(row, objID, objName);

			LoadRelatedProductInfo(row, objID, ld);

            LoadInputs(orderObj, row, tracker, ld);

		    ICheckLoadCancellation cancelTracker = tracker as ICheckLoadCancellation;
		    bool bcanceled = (cancelTracker != null && cancelTracker.LoadCancelled);
			if (!bcanceled) {

				LoadTextLines(row);
			    LoadBackprintLines(row);
				LoadModifierCollection(orderObj, row, tracker, ld);
				LoadPostProductEdits(orderObj, row, tracker, ld);
				LoadExtFileRefs(row);
				LoadChargeCollection(orderObj, row, tracker, ld);
				LoadFinishingInstructions(row);
				LoadCalendarMonthCollection(orderObj, row, tracker, ld);
                LoadQRCodeCollection(orderObj, row, tracker, ld);
                LoadEIAOrderLineProdAttributesCollection(orderObj, row, tracker, ld);
				LoadCreativeContentCollection(orderObj, row, tracker, ld);
				LoadLogoCollection(row);

				MetadataOnImageItems = ((IHaveMetadataOnImageChildren)row).LoadMetadataOnImageItems();

				// This must follow LoadAttributes, because it reads and removes the wrap values
				// from mAttributes.
				LoadWrapInformation(row);
			}


			mLastOrder = (IBusinessObj)orderObj;
            mLastBO = (IBusinessObj)busObj;
            mLastErr = bcanceled ? ConversionErrorType.ObjectUnsupported : ConversionErrorType.NoError;
			// mInputs must be non-null here; its count sizes the per-input error array.
			mLastInputErrs = new ConversionErrorType[mInputs.Count];
			for (int i = 0; i < mLastInputErrs.Length; i++) {
				mLastInputErrs[i] = ConversionErrorType.NoError;
			}
			if (tracker != null)
				tracker.ObjectLoaded();
		}

		/// <summary>
		/// For wrapped products, moves the wrap amount and style out of the generic attribute
		/// dictionary into their own fields, removing the entries. The style is parsed as an
		/// integer and cast to WrapStyles. A value that fails to parse throws out of this method.
		/// </summary>
		private void LoadWrapInformation(IRow row)
		{
			if (this.IsWrapped) {
				Dirty = true;

				bool hasWrapAmount = false;
				bool hasWrapStyle = false;

				if (mAttributes != null) {
					hasWrapAmount = mAttributes.ContainsKey(WrapAmountName);
					if (hasWrapAmount) {
						mWrapAmount = double.Parse((string) mAttributes[WrapAmountName]);
						mAttributes.Remove(WrapAmountName);
					}

					hasWrapStyle = mAttributes.ContainsKey(WrapStyleName);
					if (hasWrapStyle) {
						mWrapStyle = (WrapStyles)int.Parse((string) mAttributes[WrapStyleName]);
						mAttributes.Remove(WrapStyleName);
					}
				}
			}
		}

		/// <summary>
		/// Reads every finishing instruction row, either through FindRows or GetRows(false)
		/// depending on IsGetAllRowsCollection, and passes each localizedName and localizedValue
		/// pair to SetFinishingInstruction. Any failure is rethrown as a new exception whose
		/// message includes the original's text.
		/// </summary>
		private void LoadFinishingInstructions(IRow row)
		{
			try {
				Dirty = true;
				IRowCollectionWithMandatoryFields rowCollection = row.GetChild("FinishingInstructionsCollection") as IRowCollectionWithMandatoryFields;
				IRow[] rows = null;

				if (rowCollection.IsGetAllRowsCollection)
					rows = rowCollection.FindRows();
				else
					rows = rowCollection.GetRows(false);

				foreach (IRow iteratedRow in rows) {
					SetFinishingInstruction(GetRowString(iteratedRow, "localizedName"), GetRowString(iteratedRow, "localizedValue"));
				}
			}
			catch (Exception e) {
				throw new Exception("Encountered an exception while in ProductInfo.LoadFinishingInstructions: " + e.ToString());
			}
		}

		#endregion
	}
}
