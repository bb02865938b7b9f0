using System;
using System.Collections;
using System.Linq;


using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.ObjectServices;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ProductDefinitions;

using Velneto.RetailPlatform.BusinessObjects.Inserters;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using System.Drawing.Printing;


namespace Velneto.RetailPlatform.ShoppingCart
{
    public partial class ProductInfo : IProductInfo24
	{

		#region IProductInfo4 Members

		/// <summary>
		/// Return an IEditFormHelper object for the specified edit.
		/// </summary>
		/// <param name="editName">MUST BE A CASE SENSITIVE.PRODUCT EDIT NAME.</param>
		/// <param name="bRenderable">
		///     true - Render the the context/image/licence.
		///        
		///     false - Return the context only
		/// </param>
		/// <returns><seealso cref="IEditFormHelper"/></returns>
		public IEditFormHelper BeginEdit(string editName, bool bRenderable)
		{
			IEditFormHelper[] helpers = BeginEdits(editName, bRenderable, null);
			if (helpers == null || helpers.Length < 1)
				return null;
			return helpers[0];
		}
		
		/// <summary>
		/// Remove the edit matching the indicated name from the image edit chain.
		/// </summary>
		/// <param name="editName">
		///     The name assigned to this edit, as provided in the editName argument
		///     of BeginEdit
		/// </param>
		/// <remarks>
		///     The parameter must identify an edit which is in the current list of active edits
		///     and in the edit helper collection; otherwise an exception is raised.
		///     If the edit is not in the chain, nothing happens.
		///     If the chain has already been generated, it is regenerated without the removed edit.
		/// </remarks>
		public void RemoveEdit(string editName)
		{
			string curEdits;
			if (!InList(mCurrentEdits, editName))
			{
				curEdits = mCurrentEdits == null ? "" : mCurrentEdits;
				throw new Exception("ProductInfo.RemoveEdit passed edit name \"" + editName +
					"\", which is not in the current list of active edits, \"" + curEdits + "\"");
			}
			if (mHelpers == null)
				throw new Exception("ProuctInfo.RemoveEdit called, but there is no edit helper collection");

			IImageEditHelper edit = (IImageEditHelper)(mHelpers[editName]);
			if (edit == null)
			{
				throw new Exception("ProductInfo.RemoveEdit called for edit name \"" + editName +
					"\", but this edit does not exist in the edit helper collection");
			}
			if (!edit.InChain)
			{
				return;
			}
			edit.InChain = false;
			// If mTransformChain is not null, we have done an EndEdit, or a Clone, or an AttachHelper.
			// In those cases, make the chain match what a call to EndEdit would have produced.
			if (mTransformChain != null)
			{
				GenerateChainForEditing();
			}

		} //	RemoveEdit(string editName)

		/// <summary>
		/// Remove the current edit from the image edit chain. 
		/// </summary>
		/// <remarks>
		///     Note that this method invokes the single-parameter RemoveEdit,
		///     passing the name of the single currently active edit.
		///     An exception is raised if no edit is active, or if more than one edit is active.
		///     See RemoveEdit(string editName) for details of this method.
		/// </remarks>
		void IEditImage.RemoveEdit()
		{
			if (mCurrentEdits == null || mCurrentEdits.Length == 0)
				throw new Exception("ProductInfo.RemoveEdit() called when not in a BeginEdit/EndEdit cycle");
			if (mCurrentEdits.IndexOf(',') >= 0)
				throw new Exception("ProductInfo.RemoveEdit() called when in a BeginEdit/EndEdit cycle for multiple edits -- you must explicitly specify the edit to remove using RemoveEdit(string editName)");
			RemoveEdit(mCurrentEdits);
		}

		/// <summary>
		/// Return an IEditFormHelper object for the specified edit along with customer
		/// defined values for edit exclusions. Subsequently, SetValue calls when an excluded  
		/// edit name is passed will be ignored.
		/// </summary>
		/// <param name="editName">MUST BE A CASE SENSITIVE Product EDIT NAME.</param>
		/// <param name="editExclusions">
		///     A comma delimited list of case sensitive edits that will not be allowed to be 
		///     set during this edit session.
		/// </param>
		/// <returns><seealso cref="IEditFormHelper"/></returns>
		public IEditFormHelper BeginEdit2(string editName, string editExclusions)
		{
			IEditFormHelper[] helpers = BeginEdits(editName, true, editExclusions);
			if (helpers == null || helpers.Length < 1)
			{
				return null;
			}

			return helpers[0];

		} //end IEditFormHelper BeginEdit2(string editName, string editExclusions)

		/// <summary>
		/// Indicates whether a given edit is in the chain.
		/// </summary>
		/// <param name="editName">The name of the edit in question</param>
		/// <returns>
		///     True if the named edit exists and is in the chain.
		///     False otherwise
		/// </returns>
		public bool EditIsInChain(string editName)
		{
			if (mHelpers == null)
			{
				return false;
			}

			IImageEditHelper edit = (IImageEditHelper)(mHelpers[editName]);
			if (edit == null)
			{
				return false;
			}

			return edit.InChain;

		} //end bool EditIsInChain(string editName)

		/// <summary>
		/// Attempt to set a cache point in the last position allowed between
		/// persistent edits and in-session image modifications.
		/// </summary>
		/// <remarks>
		/// Nothing happens if the transform chain has not been generated.
		/// If no suitable location for the cache point is found, the cache point is <em>not</em> set.
		/// </remarks>
		public void SetCachePoint()
		{
			if (mTransformChain != null)
			{
				mCachePointLabel = LookupCachePoint();
				if (mCachePointLabel != null)
				{
					EnableCachePoint(true);
				}
			}

		} //end void SetCachePoint()

		/// <summary>
		/// Return the names of all image edits currently attached to this product via Begin/End.
		/// </summary>
		/// <returns>
		/// String array containing the edit names.
		/// </returns>
		public string[] GetEditNames()
		{
			string[] ret;
			if (mHelpers == null || mHelpers.Count == 0)
			{
				ret = new string[0];
				return ret;
			}

			ArrayList al = new ArrayList(mHelpers.Count);
			IImageEditHelper edit;

			foreach (DictionaryEntry entry in mHelpers)
			{
				edit = entry.Value as IImageEditHelper;
				if (edit != null)
				{
					if (edit.InChain)
					{
						al.Add(entry.Key);
					}
				}
			}
			return (string[])(al.ToArray(typeof(string)));
		}

		/// <summary>
		/// CurrentEdit contains the name of the currently active edit, if any.
		/// </summary>
		/// <remarks>
		/// CurrentEdit is usable during a session of BeginEdit().  It is null when
		/// no edit is active.
		/// </remarks>
		public string CurrentEdit
		{
			get
			{
				return mCurrentEdits;
			}
		}
		
		///	<summary>
		///		DiagnosticsOn property - Turns diagnostics mode on/off, which for a ProductInfo instance enables
		///		progressive rendering of image objects during ConvertToROXObject conversion of inserters.
		/// </summary>
		public bool DiagnosticsOn
		{
			get
			{
				return mDiagnosticsEnabled;
			}
			set
			{
				mDiagnosticsEnabled = value;
			}
		}

		/// <summary>
		/// Attach an already-constructed image edit object to this product instance.
		/// </summary>
		/// <remarks>
		/// Will raise an exception if the product is currently already in the middle of a
		/// buffer edit sequence (e.g., between BeginEdits/EndEdits), or if the helper object
		/// is null, or if no name has been assigned to the helper object.  A helper object
		/// already attached under the same name is replaced.
		/// </remarks>
		/// <param name="helper">
		/// <see cref="IImageEditHelper"/> object to attach to this product instance.
		/// </param>
		public void AttachHelper(IImageEditHelper helper)
		{
			if (helper == null)
			{
				throw new ArgumentNullException("helper", "The edit helper passed to ProductInfo.AttachHelper must not be null");
			}
			if (mCurrentEdits != null && mCurrentEdits.Length > 0)
			{
				throw new Exception("ProductInfo.AttachHelper() called when in a BeginEdit/EndEdit cycle");
			}
			Dirty = true;

			string editName = helper.Name;
			if (editName == null || editName.Length == 0)
			{
				throw new Exception("Helper object passed to ProductInfo.AttachHelper has no name");
			}

			if (mHelpers == null)
			{
				mHelpers = new SortedList();
			}
			mHelpers[editName] = helper;

		//	AttachHelper()
		}

		/// <summary>
		/// Detach a named edit from this product instance.
		/// </summary>
		/// <remarks>
		/// Returns null if the named edit does not exist or there are no attached edits for the product.
		/// Throws an exception if the attached object does not implement <see cref="IImageEditHelper"/>.
		/// </remarks>
		/// <param name="editName">
		/// Name of edit to detach. 
		/// </param>
		/// <returns>
		/// <see cref="IImageEditHelper"/> object (if found), or null.
		/// </returns>
		public IImageEditHelper DetachHelper(string editName)
		{
			if (editName == null || editName.Length == 0)
			{
				return null;
			}
			if (mHelpers == null)
			{
				return null;
			}

			object x = mHelpers[editName];
			if (x == null)
			{
				return null;
			}

			IImageEditHelper ret = x as IImageEditHelper;

			if (ret == null)
			{
				throw new Exception("While in ProductInfo.DetachHelper(\""+editName+"\") the specified edit helper does not implement IImageEditHelper (this should never, ever, happen)");
			}

			Dirty = true;
			mHelpers.Remove(editName);

			return ret;
		}
		#endregion

		public ROX.OrderedItem ConvertToROXOrderedItem(ROX.Order order, object relatedObj,
			ROX.SessionData sessionData, ICheckConversionCancellation check,
			out ConversionErrorType err)
		{
			err = ConversionErrorType.Ok;

			try
			{
				if (check == null)
				{
					Log.LogErr("ProductInfo.ConvertToROXOrderedItem received null ICheckConversionCancellation checker");
					err = ConversionErrorType.UserError;
					return null;
				}
				if (check.ConversionCancelled)
				{
					err = ConversionErrorType.Cancelled;
					return null;
				}
				ROX.OrderedItem oi = new ROX.OrderedItem();
				oi.Product = (ROX.Product)ConvertToROXObject(order, relatedObj,
					sessionData, check, out err);
				if (err == ConversionErrorType.Cancelled)
				{
					Log.LogWarn("ProductInfo.ConvertToROXOrderedItem is returning null, because " +
						"the operation was canceled during our call to ConvertToROXObject");
					return null;
				}
				if (err != ConversionErrorType.Ok)
				{
					Log.LogWarn("ProductInfo.ConvertToROXOrderedItem is returning null, because " +
						"our call to ConvertToROXObject returned error code {0}", err);
					return null;
				}
				return oi;
			}
			catch (Exception ex)
			{
				Log.LogErr("Unexpected exception in ProductInfo.ConvertToROXOrderedItem: {0}",
					ex.ToString());
				err = ConversionErrorType.SystemError;
			}
			return null;
		}

		public object ConvertToROXObject(ROX.Order order, object relatedObj,
			ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
		{
			ROX.Product p = null;
			err = ConversionErrorType.Ok;
			try
			{
				if (check.ConversionCancelled)
				{
					err = ConversionErrorType.Cancelled;
					return null;
				}
				p = new ROX.Product();

				// If mROXLabel is non-null, this is not the first time ConvertToROXObject has
				// been called on this ProductInfo instance. In that case, construct a Reference
				// object containing mROXLabel and return that
				if(mROXLabel != null)
				{
					p.Reference = mROXLabel;
					return p;
				}

				object serviceLevel = GetAttribute("serviceLevel");
				p.ProductIdentifier = ProductTag;
				p.FulfilledProductIdentifier = FulfilledProductTag;
				p.Destination = ProductDestinationTag;
				p.Quantity = NumberOfCopies;
				p.PriceOverride = PriceOverride;
				p.PriceOverrideSpecified = p.PriceOverride >= 0M;
				p.MultiPageGroupNumber = MultiPageGroupNumber;
				p.MultiPageGroupNumberSpecified = p.MultiPageGroupNumber >= 0;
				p.BundleGroupID = BundleGroupId;
				p.BundleGroupIDSpecified = p.BundleGroupID >= 0;
				p.Type = (int)this.ProductType;
				p.TypeSpecified = (p.Type != 0);//only specify type if it has been specified, some things have to work for type unspecified
				p.Name = Name;
				p.UPC = UPC;
				p.UnitPrice = UnitPrice;
				p.UnitPriceSpecified = p.UnitPrice >= 0M;
				p.TotalPrice = TotalPrice;
				p.TotalPriceSpecified = p.TotalPrice >= 0M;
				p.OrderLineID = OrderLineID;
				p.ExternalProductName = ExternalProductName;
				p.OmitFromInvoice = OmitFromInvoice;

				//Convert the charges
				if (this.mCharges != null && this.mCharges.Count > 0)
				{
					p.Charge = new ROX.Charge[this.mCharges.Count];
					for (int chargesIndex = 0; chargesIndex < this.mCharges.Count; chargesIndex++)
					{
						IConvertToROXObject charge = this.mCharges[chargesIndex];
						if (charge == null)
						{
							Log.LogWarn("ProductInfo.ConvertToROXObject is returning a partially " +
								"defined ROX.Product, because the charge did not support the " +
								"IConvertToROXObject interface");
							err = ConversionErrorType.SystemError;
							return p;
						}
						err = ConversionErrorType.Ok;
						p.Charge[chargesIndex] = (ROX.Charge)(charge.ConvertToROXObject(
							order, null, sessionData, check, out err));
						if (err == ConversionErrorType.Cancelled)
						{
							Log.LogWarn("ProductInfo.ConvertToROXObject is returning a partially " +
								"defined ROX.Product, because the operation was canceled");
							return p;
						}
						if (err != ConversionErrorType.Ok)
						{
							Log.LogErr("ProductInfo.ConvertToROXObject failed, because the " +
								"conversion of a Charge failed");
							err = ConversionErrorType.SystemError;
							return p;
						}
					}
				}
				// Convert CalendarMonths if present
				ROX.AttributeListList attribListList;
				if (this.mCalendarMonths != null && this.mCalendarMonths.Count > 0)
				{
					attribListList = (ROX.AttributeListList)mCalendarMonths.ConvertToROXObject(order,
						relatedObj, sessionData, check, out err);
					if (attribListList != null)
					{
						p.CalendarMonths = attribListList;
					}
					if (err == ConversionErrorType.Cancelled)
					{
						Log.LogWarn("ProductInfo.ConvertToROXObject is returning a partially " +
							"defined ROX.Product, because the operation was canceled");
						return p;
					}
					if (err != ConversionErrorType.Ok)
					{
						Log.LogErr("ProductInfo.ConvertToROXObject failed, because the " +
							"conversion of a CalendarMonth failed");
						err = ConversionErrorType.SystemError;
						return p;
					}
				}

				// Convert QRCodes if present
				if (this.mQRCodes != null && this.mQRCodes.Count > 0)
				{
					attribListList = (ROX.AttributeListList)this.mQRCodes.ConvertToROXObject(order,
						relatedObj, sessionData, check, out err);
					if (attribListList != null)
					{
						p.QRCodes = attribListList;
					}
					if (err == ConversionErrorType.Cancelled)
					{
						Log.LogWarn("ProductInfo.ConvertToROXObject is returning a partially " +
							"defined ROX.Product, because the operation was canceled");
						return p;
					}
					if (err != ConversionErrorType.Ok)
					{
						Log.LogErr("ProductInfo.ConvertToROXObject failed, because the " +
							"conversion of a QRCode failed");
						err = ConversionErrorType.SystemError;
						return p;
					}
				}

				// Convert EIAOrderLineProdAttributes if present
				if (this.mEIAOrderLineProdAttributes != null && this.mEIAOrderLineProdAttributes.Count > 0)
				{
					attribListList = (ROX.AttributeListList)this.mEIAOrderLineProdAttributes.ConvertToROXObject(order,
						relatedObj, sessionData, check, out err);
					if (attribListList != null)
					{
						p.EIAOrderLineProdAttributes = attribListList;
					}
					if (err == ConversionErrorType.Cancelled)
					{
						Log.LogWarn("ProductInfo.ConvertToROXObject is returning a partially " +
							"defined ROX.Product, because the operation was canceled");
						return p;
					}
					if (err != ConversionErrorType.Ok)
					{
						Log.LogErr("ProductInfo.ConvertToROXObject failed, because the " +
							"conversion of an EIAOrderLineProdAttribute failed");
						err = ConversionErrorType.SystemError;
						return p;
					}
				}

				// Convert CreativeContent if present
				if (this.mCreativeContent != null && this.mCreativeContent.Count > 0)
				{
					attribListList = (ROX.AttributeListList)this.mCreativeContent.ConvertToROXObject(order,
						relatedObj, sessionData, check, out err);
					if (attribListList != null)
					{
						p.CreativeContent = attribListList;
					}
					if (err == ConversionErrorType.Cancelled)
					{
						Log.LogWarn("ProductInfo.ConvertToROXObject is returning a partially " +
							"defined ROX.Product, because the operation was canceled");
						return p;
					}
					if (err != ConversionErrorType.Ok)
					{
						Log.LogErr("ProductInfo.ConvertToROXObject failed, because the " +
							"conversion of a creative content item failed");
						err = ConversionErrorType.SystemError;
						return p;
					}
				}

				if (serviceLevel != null)
				{
					p.ServiceLevel = new ROX.ServiceLevel();
					p.ServiceLevel.Value = serviceLevel.ToString();
				}

				// prevent common error where someone sets the fulfilled productIdentifier to the same value 
				// as the productIdentifier which makes no sense, but requires XDBLib validation to catch and 
				// raise an exception which is caught by the applied rule catch and loses the URI.
				// In this case we just don't set the Fulfilled productIdentifier because it is unnecessary.
				if (p.FulfilledProductIdentifier != null && p.ProductIdentifier != null)
				{
					if (String.Compare(p.FulfilledProductIdentifier, p.ProductIdentifier, true) == 0)
					{
						p.FulfilledProductIdentifier = null;
					}
				}
				if (mAttributes != null && mAttributes.Count > 0)
				{
					ROX.Attribute[] rox = new ROX.Attribute[mAttributes.Count];
					int j = 0;
					foreach (DictionaryEntry entry in mAttributes)
					{
						string key = entry.Key.ToString();

						// Certain attributes are to be omitted from conversion
						if (key != null // shut up warning
							&& String.Compare(key, "FulfilledProductIdentifier", true) != 0
							&& String.Compare(key, "SpecFileName", true) != 0
							&& String.Compare(key, "MultiPageGroupNumber", true) != 0
							&& String.Compare(key, "ServiceLevel", true) != 0)
						{
							object value = GetAttribute(key);
							if (value != null)
							{
								ROX.Attribute newAttr = null;
								try
								{
									newAttr = ROX.Attribute.MakeAttribute(key, value);
								}
								catch (Exception ex)
								{
									Log.LogErr("Unexpected exception in ProductInfo." +
										"ConvertToROXObject while converting attributes: {0}",
										ex.ToString());
									err = ConversionErrorType.SystemError;
									return p;
								}
								rox[j++] = newAttr;
							}
						}
					}
					if (j > 0)
					{
						if (j < rox.Length)
						{
							Array.Resize(ref rox, j);
						}
						p.Attributes = new ROX.AttributeList();
						p.Attributes.Attribute = rox;
					}
				}
				if (mFinishingInstructions != null && mFinishingInstructions.Count > 0)
				{
					ROX.Attribute[] finInstr = new ROX.Attribute[mFinishingInstructions.Count];
					int j = 0;
					foreach (DictionaryEntry entry in mFinishingInstructions)
					{
						finInstr[j++] = ROX.Attribute.MakeAttribute(entry.Key.ToString(),
							entry.Value.ToString());
					}
					p.FinishingInstructions = new ROX.AttributeList();
					p.FinishingInstructions.Attribute = finInstr;
				}
				string spec = (string)GetAttribute("SpecFileName");
				bool isManaged = false;
				if (mExtFileRefs != null && mExtFileRefs.Count > 0)
				{
					string[] extFileArray = new string[mExtFileRefs.Count];
					int j = 0;
					for (int i = 0; i < mExtFileRefs.Count; i++)
					{
						string s = mExtFileRefs[i] as string;
						if (s != null)
						{
							if (spec != null && String.Compare(spec, s, true) == 0)
							{
								isManaged = true;
							}
							else
							{
								extFileArray[j++] = s;
							}
						}
					}
					if (j > 0)
					{
						if (j < extFileArray.Length)
						{
							Array.Resize(ref extFileArray, j);
						}
						p.ManagedFile = extFileArray;
					}
				}
				if (spec != null && spec.Length > 0)
				{
					p.SpecFileName = new ROX.SpecFileName();
					p.SpecFileName.Value = spec;
					p.SpecFileName.Managed = isManaged;
				}
				if (mModifiers != null)
				{
					p.ModifierSet = mModifiers.ConvertToROXObject(order, p, sessionData,
						check, out err) as ROX.ModifierSet;
					if (err == ConversionErrorType.Cancelled)
					{
						Log.LogWarn("ProductInfo.ConvertToROXObject is returning a partially " +
							"defined ROX.Product, because the operation was canceled");
						return p;
					}
					if (err != ConversionErrorType.Ok)
					{
						Log.LogErr("ProductInfo.ConvertToROXObject failed, because the " +
							"conversion of its ModifierCollection failed");
						err = ConversionErrorType.SystemError;
						return p;
					}
				}
				if (mTextHoleValues != null && mTextHoleValues.Count > 0)
				{
					ROX.TextHoleValue[] thv = new ROX.TextHoleValue[mTextHoleValues.Count];
					int j = 0;
					foreach (DictionaryEntry entry in mTextHoleValues)
					{
						string name = entry.Key as string;
						if (name != null && name.Length != 0)
						{
							string val = entry.Value as string;
							if (val != null && val.Length != 0)
							{
								thv[j] = new ROX.TextHoleValue();
								thv[j].Name = name;
								thv[j].Value = val;
								j++;
							}
						}
					}
					if (j > 0)
					{
						if (j < thv.Length)
						{
							Array.Resize(ref thv, j);
						}
						p.TextHoleValue = thv;
					}
				}
				if (mBundleIBelongTo != null && mBundleIBelongTo.p != null)
				{
					IConvertToROXObject xrox = mBundleIBelongTo.p as IConvertToROXObject;
					if (xrox == null)
					{
						Log.LogErr("While in ProductInfo.ConvertToROXObject, the bundle "+
							"I belong to does not implement "+
							"IConvertToROXObject");
						err = ConversionErrorType.SystemError;
						return p;					
					}
					ROX.Product prodBundle =
						(ROX.Product)xrox.ConvertToROXObject
						(order, null, sessionData, check, out err);
					if (err == ConversionErrorType.Cancelled)
					{
						Log.LogWarn("ProductInfo.ConvertToROXObject is returning a partially " +
							"defined ROX.Product, because the operation was canceled");
						return p;
					}
					if (prodBundle == null)
					{
						Log.LogErr("ProductInfo.ConvertToROXObject failed, because the " +
							"conversion of its bundle product returned a null object");
						err = ConversionErrorType.SystemError;
						return p;
					}
					if (err != ConversionErrorType.Ok)
					{
						Log.LogErr("ProductInfo.ConvertToROXObject failed, because the " +
							"conversion of its bundle product failed");
						err = ConversionErrorType.SystemError;
						return p;
					}	
					if (prodBundle.Reference == null)
					{
						sessionData.Session.Add(prodBundle);
						p.BundleReference = prodBundle.Label;
					}
					else
					{
						p.BundleReference = prodBundle.Reference;
					}
				}
				ROX.EditSet postroxedits = ConvertPostProductEditsToROX(order, p, sessionData,
					check, out err);
				if (err != ConversionErrorType.Ok)
				{
					return p;
				}
				if (postroxedits != null)
				{
					p.PostProductEdits = postroxedits;
				}
				if (mInputs != null && mInputs.Count > 0)
				{
					ROX.ProductInput[] pi = new ROX.ProductInput[mInputs.Count];
					int j = 0;
					Velneto.RetailPlatform.BusinessObjects.ProductInputFlags[] block =
						(Velneto.RetailPlatform.BusinessObjects.ProductInputFlags[])
						Enum.GetValues(typeof(Velneto.RetailPlatform.BusinessObjects.ProductInputFlags));
					for (int i = 0; i < mInputs.Count; i++)
					{
						if (mInputs[i] != null)
						{
							ProductInfo.ProductInput a = (ProductInfo.ProductInput)mInputs[i];
							IConvertToROXProductInput conv = a.InputObj as IConvertToROXProductInput;
							if (conv == null)
							{
								Log.LogErr("During ProductInfo.ConvertToROXObject, " +
									"product input does not implement IConvertToROXProductInput");
								err = ConversionErrorType.SystemError;
								return p;
							}
							pi[j] = conv.ConvertToROXProductInput(order,
								p, sessionData, check, out err);
							if (err == ConversionErrorType.Cancelled)
							{
								Log.LogWarn("ProductInfo.ConvertToROXObject is returning a partially " +
									"defined ROX.Product, because the operation was canceled");
								return p;
							}
							if (err != ConversionErrorType.Ok)
							{
								Log.LogWarn("ProductInfo.ConvertToROXObject is skipping one of the " +
									"product's inputs, because the input returned an error in " +
									"response to IConvertToROXProductInput.ConvertToROXProductInput");
								err = ConversionErrorType.Ok;
								continue;
							}
							if (pi[j] == null)
							{
								Log.LogErr("ProductInfo.ConvertToROXObject failed, because the " +
									"conversion of one of its product inputs returned null");
								err = ConversionErrorType.SystemError;
								return p;
							}
							if (err != ConversionErrorType.Ok)
							{
								Log.LogErr("ProductInfo.ConvertToROXObject failed, because the " +
									"conversion of one of its product inputs failed");
								err = ConversionErrorType.SystemError;
								return p;
							}
							if (a.Flags != 0)
							{
								string[] flags = new string[block.Length];
								Velneto.RetailPlatform.BusinessObjects.ProductInputFlags fMask =
									(Velneto.RetailPlatform.BusinessObjects.ProductInputFlags)(a.Flags);
								int k = 0;
								for (int m = 0; m < block.Length; m++)
								{
									if ((fMask & block[m]) != 0)
									{
										flags[k++] = block[m].ToString();
									}
								}
								if (k > 0)
								{
									if (k != flags.Length)
									{
										Array.Resize(ref flags, k);
									}
									pi[j].Flags = new ROX.ProductInputFlags();
									pi[j].Flags.Flag = flags;
								}
							}
							j++;
						}
					}
					if (j > 0)
					{
						if (j < mInputs.Count)
						{
							Array.Resize(ref pi, j);
						}
						p.Input = pi;
					}
				}
                //Make label for ROX.Product that will be referenced by ROX.SessionData.Imaging.ImageInfo elements
				p.Label = sessionData.Products.GenerateLabel();

				// Save the product label in an internal member variable. If ConvertToROXObject is called
				// again on this instance of ProductInfo, we'll use this value to generate a Reference object
				mROXLabel = p.Label;
			}
			catch (Exception ex)
			{
				Log.LogErr("Exception caught in ProductInfo.ConvertToROXObject: {0}",
					ex.ToString());
				err = ConversionErrorType.SystemError;
			}
			return p;
		}
		
	}
}
