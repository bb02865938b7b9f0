using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart.Conversion;


namespace Velneto.RetailPlatform.ShoppingCart
{

	[Serializable]
	public abstract class ComplexProductAttribute : IComplexProductAttribute, IConvertObject, ILoadFromBusinessObject,
		IConvertToROXObject, ILoadFromROXObject<ROX.AttributeList>, ISummarize
	{

		[NonSerialized]
		protected IBusinessObj               mLastOrder = null;
		[NonSerialized]
		protected IBusinessObj               mLastEntireProductAttributeCollection = null;
		[NonSerialized]
		protected IBusinessObj               mLastComplexProductAttributeRow = null;
		[NonSerialized]
		protected ConversionErrorType        mLastErr = ConversionErrorType.ConversionErrUnknown;
		[NonSerialized]
		protected string                     mROXLabel = null;

		internal static string AttrNameDBFieldName   = "attributeName";
		internal static string AttrValueDBFieldName  = "attributeValue";

		public abstract string AttrName  { get; }

		public abstract object GetAttrValue();  // match underlying datum (maybe) one-prop object
		public abstract void SetAttrValue(string attrName, object attrValue); // handle underlying datum (maybe) one-prop object

		public abstract bool AttrValueMatches(object complexProductAttributeAttrValueToFind);
		public abstract List<string> PotentialAttrNameList { get; }
		protected abstract List<string> AttrDatumNames { get; } // may be a one-element list with datum name = AttrName
		protected abstract object AttrDatumValue(string attrDatumName);
		protected abstract void LoadAttribute(string attributeName, object attributeValueObj);

		// stuff to support factory during deserialization, and error recovery in AddObjectToOrder
		protected IBOFactory                   mfactory = null;
		protected IBOFactory Factory
		{
			get
			{
				if (mfactory == null)
				{
					mfactory = new BOFactory();
				}
				return mfactory;
			}
		}
		protected string NameOfComplex { get; set; }

		/// <summary>You'd think we should create a logger on the first call to Log.  Hmm.</summary>
		[NonSerialized]
		protected LoggingHelper mEventLogger;
		protected LoggingHelper Log
		{
			get
			{
				if (mEventLogger == null)
				{
					mEventLogger = new LoggingHelper(NameOfComplex);
				}
				return mEventLogger;
			}
		}

		/// <summary>This should be overridden by derived classes if they want to impose restrictions on what is a valid.</summary>
		protected virtual List<string> AttrDatumNamesForDatabase
		{
			get { return AttrDatumNames; }
		}

		/// <summary>This should be overridden by derived classes if they want to impose restrictions/requirements for ROX.</summary>
		protected virtual List<string> AttrDatumNamesForROX
		{
			get { return AttrDatumNames; }
		}

		/// <summary>This should be overridden by derived classes if they want to impose restrictions/requirements for summary</summary>
		protected virtual List<string> AttrDatumNamesForSummarization
		{
			get { return AttrDatumNames; }
		}

		public ComplexProductAttribute() : this("")
		{ }

		public ComplexProductAttribute(string nameOfComplex)
		{
			NameOfComplex = nameOfComplex;
		}


		public static object Load(object orderObj, object busObj, object parentObj, 
						   ITrackLoadProgress tracker, LoadedData ld, 
						   Func<ComplexProductAttribute> instantiateAction,
						   string properName)
		{
			// we don't cache BO references anywhere
			string busObjFactoryID = ((IBusinessObj)busObj).Name;
			if (busObjFactoryID == null || busObjFactoryID.Length == 0)
			{
				throw new Exception("Name function called against business object passed to ComplexProductAttribute.Load for " +
					properName + "returned null or empty string");
			}
			
			// is this the right class for this busObjFactoryID? (config set converts busObjFactoryID to C# type string)
			string cSharpClassName =
				Config.Cfg.GetString(@"ShoppingCartConversion\LoadTypes", busObjFactoryID, null);
		
			// yes, except for those default ones for which we don't override factory (also in config set)
			ILoadFromBusinessObject newComplexProductAttribute = null;
			if (cSharpClassName == null || cSharpClassName.Length == 0)
			{
				newComplexProductAttribute = instantiateAction.Invoke();
			}
			else // no, override factory in here and create the new object - create it and recursively load it
			{
				Type classToLoad = Type.GetType(cSharpClassName);
				if (classToLoad == null)
				{
					throw new Exception("While in ComplexProductAttribute.Load for " + properName + 
						", System.Type.GetType(\"" + cSharpClassName + "\") returned null (bus. obj. factory ID = \"" + 
						busObjFactoryID + "\")");
				}
				object newObj = Activator.CreateInstance(classToLoad);
				if (newObj == null)
				{
					throw new Exception("While in ComplexProductAttribute.Load for " + properName +
						", System.Activator.CreateInstance failed for \"" + cSharpClassName +
						"\" (bus. obj. factory ID = \"" + busObjFactoryID + "\")");
				}
				newComplexProductAttribute = (ILoadFromBusinessObject)newObj;
			}

			// handle the tracker and ld here so derived classes don't have to (they don't override this function anyway)
			// we don't cache BO references anywhere, by the way
			newComplexProductAttribute.LoadFromBusinessObject(orderObj, busObj, parentObj, tracker, ld);
			return newComplexProductAttribute;
		}


		#region conversion to BOs

		public IBusinessObj           AddObjectToOrder( IBusinessObj order, IBusinessObj relatedObject, 
													   ICheckConversionCancellation check,
													   out ConversionErrorType err)
		{
			// multiple conversions in one context
			if (check.ConversionCancelled)
			{
				if (mLastErr == ConversionErrorType.ConversionErrUnknown) mLastErr = ConversionErrorType.ConversionErrHere;
				err = ConversionErrorType.ConversionErrHere;
				return null;
			}

			if (ReferenceEquals(order, mLastOrder) && ReferenceEquals(relatedObject, mLastEntireProductAttributeCollection))
			{
				err = mLastErr;
				return mLastComplexProductAttributeRow;
			}

			// error recovery and caching
			mLastOrder = order;
			mLastEntireProductAttributeCollection = relatedObject;
			mLastComplexProductAttributeRow = null;
			mLastErr = ConversionErrorType.ConversionErrLower;
			err = mLastErr;

			// verify input params - ProductAttributeCollection
			if (relatedObject == null)
			{
				Log.LogErr("Second argument to ComplexProductAttribute.AddObjectToOrder for " + NameOfComplex + 
					"must not be null (should be ProductAttributeCollection)");
				return null;
			}
			IRowCollection complexProductAttributeCollection = relatedObject as IRowCollection;
			if (complexProductAttributeCollection == null)
			{
				Log.LogErr("Second argument to ComplexProductAttribute.AddObjectToOrder for " + NameOfComplex + 
					"does not implement IRowCollection (should be ProductAttributeCollection)");
				return null;
			}
			// error recovery better do AddRow in a try block
			IRow complexProductAttributeRow = null;
			try
			{
				complexProductAttributeRow = complexProductAttributeCollection.AddRow("ProductAttribute");
			}
			catch (Exception ex)
			{
				Log.LogErr("AddRow(\"ProductAttribute\") failed against ProductAttributeCollection collection passed " +
					"to ComplexProductAttribute.AddObjectToOrder for " + NameOfComplex + ": {0}", ex.ToString());
				return null;
			}
			// set up attribute for complex project attribute
			// access values and names in try to manage error recover ok
			string currentProp = null;
			object currentValue = null;
			try 
			{
				currentProp = AttrNameDBFieldName;
				currentValue = AttrName; // should not be null
				complexProductAttributeRow[currentProp] = currentValue; 
				currentProp = AttrValueDBFieldName;
				currentValue = GetAttrValue(); // should not be null
				complexProductAttributeRow[currentProp] = currentValue; 
			}
			catch (Exception ex)
			{
				Log.LogErr("Exception caught when setting \"{0}\" property of {1} for BO to \"{2}\": {3}",
					currentProp, NameOfComplex, currentValue.ToString(), ex.ToString());
				DeleteComplexProductAttributeBO(complexProductAttributeRow, complexProductAttributeCollection);
				return null;
			}
			// verify we can access product attribute collection in complex product attribute
			IRowCollection perComplexProductAttributeCollection = 
				complexProductAttributeRow.GetChild("ProductAttributeCollection") as IRowCollection;
			if (perComplexProductAttributeCollection == null)
			{
				Log.LogErr("ComplexProductAttribute.AddObjectToOrder for " + NameOfComplex + 
					"could not get ProductAttributeCollection for " + NameOfComplex + "datum");
				return null;
			}
			// set attributes in complex product attribute
			// don't allow invalid values to be set ...
			// use datum name as attribute name and attribute value as the value of the datum
			IRow perComplexProductAttributeRow = null;
			try 
			{
				// for each datum name, try to make value of datum
				foreach (string datumName in AttrDatumNamesForDatabase)
				{
					perComplexProductAttributeRow = perComplexProductAttributeCollection.AddRow();
					currentProp = AttrNameDBFieldName;
					currentValue = datumName; // should not be null or an empty string
					perComplexProductAttributeRow[currentProp] = currentValue;
					currentProp = AttrValueDBFieldName;
					currentValue = AttrDatumValue(datumName) == null ? null : AttrDatumValue(datumName).ToString(); // may be null
					perComplexProductAttributeRow[AttrValueDBFieldName] = currentValue;
					OnProdAttrRowAddedForAttrDatum(datumName, perComplexProductAttributeRow);
				}
			}
			catch (Exception ex)
			{
				Log.LogErr("Exception caught when setting \"{0}\" property of " + NameOfComplex +
					" BO to \"{1}\": {2}", currentProp, currentValue.ToString(), ex.ToString());
				DeleteComplexProductAttributeBO(complexProductAttributeRow, complexProductAttributeCollection);
				return null;
			}
			complexProductAttributeRow.Update();
			mLastComplexProductAttributeRow = complexProductAttributeRow;
			mLastErr = ConversionErrorType.ConversionErrNone;
			err = mLastErr;
			return mLastComplexProductAttributeRow;
		}


		public void                   RemoveObjectFromOrder()
		{
			throw new NotImplementedException("ComplexProductAttribute.RemoveObjectFromOrder for " + NameOfComplex + " is not implemented");
		}


		public void                   DumpCachedBOReferences(bool bForwardCallToUpstreamObjects)
		{
			mLastOrder = null;
			mLastEntireProductAttributeCollection = null;
			mLastComplexProductAttributeRow = null;
			mLastErr = ConversionErrorType.ConversionErrUnknown;
		}


		public ConversionErrorType    LastConversionError
		{
			get { return mLastErr; }
		}
		#endregion conversion to BOs


		#region conversion from BOs

		public void                   LoadFromBusinessObject(
										object orderObj, object busObj, object parentObj, ITrackLoadProgress tracker, LoadedData ld)
		{
			IRow complexProductAttributeRow = (IRow) busObj;
			bool bLoadValuesOk = LoadBOAttributes(complexProductAttributeRow);
			if (!bLoadValuesOk) return;
			
			// do we even need to cache these
			mLastOrder = (IBusinessObj) orderObj;
			mLastEntireProductAttributeCollection = (IBusinessObj) parentObj;
			mLastComplexProductAttributeRow = (IBusinessObj) busObj;
			mLastErr = ConversionErrorType.ConversionErrNone;

			if (tracker != null) tracker.ObjectLoaded();
		}

		#endregion conversion from BOs


		#region conversion to ROX objects

		public object                 ConvertToROXObject( ROX.Order order, object relatedObj, 
														  ROX.SessionData sessionData, 
														  ICheckConversionCancellation check,
														  out ConversionErrorType err)
		{
			err = ConversionErrorType.ConversionErrNone;
			ROX.AttributeList ROXComplexProductAttribute = null;
			try
			{
				// probably don't need this here :)
				if (check.ConversionCancelled) 
				{
					err = ConversionErrorType.ConversionErrHere;
					return null;
				}
				// ROX.AttributeList, that's us (an extended list of Complex Product Attribute's)
				ROXComplexProductAttribute = new ROX.AttributeList ();

				// only reference the label if it has already been made
				if (mROXLabel != null) 
				{
					ROXComplexProductAttribute.Reference = mROXLabel;
					return ROXComplexProductAttribute;
				}

				if (GetAttrValue() == null) 
				{
					throw new Exception("GetAttrValue() cannot be null");
				}

				// we have some content, yes
				// count the number of non-null attribute values - careful, don't let name count as element?
				List<string> complexProductAttributeAttrNames = AttrDatumNamesForROX;
				int nonNullAttrValues = complexProductAttributeAttrNames.Count(x => (AttrDatumValue(x) != null)); // linq really is nice
				ROX.Attribute[] attrList = new ROX.Attribute[nonNullAttrValues + 1];
				attrList[0] = ROX.Attribute.MakeAttribute(AttrName, GetAttrValue());

				int eltIndex = 1;
				foreach (string attrName in AttrDatumNamesForROX) 
				{
					// element set just sets things that are not null (should not be allowed to be null).  Everything else
					// is a string
					if (AttrDatumValue(attrName) != null) 
					{ 
						attrList[eltIndex++] = ROX.Attribute.MakeAttribute(attrName, AttrDatumValue(attrName) == null ? 
							null : AttrDatumValue(attrName).ToString());
					}
				}

				ROXComplexProductAttribute.Attribute = attrList;
				ROXComplexProductAttribute.Label = sessionData.AttributeLists.GenerateLabel ();
				mROXLabel = ROXComplexProductAttribute.Label;
			}

			// Catch any general exception that may have occurred during the conversion
			catch (Exception e)
			{
				Log.LogErr("Exception caught in ComplexProductAttribute.ConvertToROXObject for {0}: {1}", 
					NameOfComplex, e.ToString());
				err = ConversionErrorType.ConversionErrLower;
			}

			// Return the converted AttributeList to caller
			return ROXComplexProductAttribute;
		}


		public void                   DumpROXLabels()
		{
			// no retail object cached inside so no cached Labels to dump
			// this is why I must pass the retail attributelist object back out to caller as convert result - 
			// my caller may decide to cache this
			mROXLabel = null;
		}

		#endregion conversion to ROX objects


		#region conversion from ROX objects

		public void                   LoadFromROXObject(
										ROX.AttributeList ROXComplexProductAttribute, 
										ROX.Order order, 
										ROX.SessionData sessionData, 
										ITrackLoadProgress tracker)
		{
			mLastOrder = null;
			mLastEntireProductAttributeCollection = null;
			mLastComplexProductAttributeRow = null;
			mLastErr = ConversionErrorType.ConversionErrUnknown;
			mROXLabel = null;

			if (ROXComplexProductAttribute.Attribute == null) 
			{
				throw new NullReferenceException("ComplexProductAttribute.LoadFromROXObject was given a ROX AttributeList that had a null Attribute collection");
			}

			for (int i = 0; i < ROXComplexProductAttribute.Attribute.Length; i++) 
			{
				ROX.Attribute elt = ROXComplexProductAttribute.Attribute[i];
				string name = elt.Name;
				object val = elt.GetValue ();
				if (name != null && val != null) 
				{
					LoadAttribute(name, val);
				}
			}
			// might not set?
			if (GetAttrValue() == null) 
			{
				throw new Exception("ComplexProductAttribute::LoadFromROXObject - GetAttrValue cannot return null");
			}

			// do we even need to cache these
			ROXComplexProductAttribute.RetailObject = this;
		}

		#endregion conversion from ROX objects


		public virtual string GetSummary(int indentCount)
		{
			String indent = "";
			if (indentCount > 0) indent = string.Format("{0," + indentCount.ToString() + "}", "");
			StringBuilder sb = new StringBuilder();
			sb.Append(indent);
			sb.Append(NameOfComplex + "\n");
			DumpMembers(sb, indent);
			return sb.ToString();
		}


		protected virtual void DumpMembers(StringBuilder sb, String indent)
		{
			object valObj = GetAttrValue();
			if (valObj == null) { AppendString(sb, indent, AttrName, null); }
			else if (valObj is string) { AppendString(sb, indent, AttrName, (string) valObj); }
			else { AppendSimple(sb, indent, AttrName, valObj); }

			object attrValObj;
			foreach (string attrName in AttrDatumNamesForSummarization)
			{
				attrValObj = AttrDatumValue(attrName);
				if (attrValObj == null) { AppendString(sb, indent, attrName, null); }
				else if (attrValObj is string) { AppendString(sb, indent, attrName, (string) attrValObj); }
				else { AppendSimple(sb, indent, attrName, attrValObj); }
			}
		}


		protected void AppendSimple(StringBuilder sb, String indent, String name, Object val)
		{
			sb.Append(indent);
			sb.Append(name);
			sb.Append(" = ");
			sb.Append(val.ToString());
			sb.Append("\n");
		}


		protected void AppendString(StringBuilder sb, String indent, String name, String val)
		{
			sb.Append(indent);
			sb.Append(name);
			if (val != null)
			{
				sb.Append(" = \"");
				sb.Append(val);
				sb.Append("\"\n");
			}
			else
			{
				sb.Append(" = null\n");
			}
		}


		/// <summary>
		/// Will try to delete whole thing that's been created.
		/// </summary>
		/// <param name="complexProductAttributeRow">row to delete</param>
		/// <param name="entireProductAttributeCollection"> product attribute collection that row above should be part of</param>
		protected void DeleteComplexProductAttributeBO(IRow complexProductAttributeRow, IRowCollection entireProductAttributeCollection)
		{
			try
			{
				// external file is no longer associated
				IExternalFileRefCollection externalFileRefCollection =
					(IExternalFileRefCollection) Factory.GetBO("ExternalFileRefRootCollection");
				string filter = String.Format("OwnerBOName = 'ProductAttribute' AND OwnerId = '{0}'", 
					(Int32) complexProductAttributeRow.Id);
				IRow[] externalFileRefRows = externalFileRefCollection.GetRows(true, filter);
				if (externalFileRefRows != null && externalFileRefRows.Length > 0)
				{
					foreach (IRow row in externalFileRefRows)
					{
						externalFileRefCollection.DeleteRow(row);
					}
				}
				// if one datum is bad, all datum are bad
				IRowCollection perComplexProductAttributeCollection = 
					complexProductAttributeRow.GetChild("ProductAttributeCollection") as IRowCollection;
				if (perComplexProductAttributeCollection == null)
				{
					Log.LogErr("ComplexProductAttribute.AddObjectToOrder for " + NameOfComplex + 
						"could not get ProductAttributeCollection for " + NameOfComplex + "datum");
					return;
				}
				for (int count=0; count < perComplexProductAttributeCollection.RowCount; count++)
				{
					IRow row = perComplexProductAttributeCollection[count];
					filter = String.Format("OwnerBOName = 'ProductAttribute' AND OwnerId = '{0}'", (Int32) row.Id);
					externalFileRefRows = externalFileRefCollection.GetRows(true, filter);
					if (externalFileRefRows != null && externalFileRefRows.Length > 0)
					{
						foreach (IRow filerefRow in externalFileRefRows)
						{
							externalFileRefCollection.DeleteRow(filerefRow);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Log.LogErr("Exception caught when deleting ExternalFileRef row owned by  ComplexProductAttribute or one of it's child attributes in the product's ProductAttributeCollection during error recovery: {0}", ex.ToString());
			}
			// try to do delete comely
			try
			{
				entireProductAttributeCollection.DeleteRow(complexProductAttributeRow);
			}
			catch (Exception ex)
			{
				Log.LogErr("Exception caught when deleting row for a ComplexProductAttribute from a product's ProductAttributeCollection during error recovery: {0}", ex.ToString());
			}
		}


		protected virtual bool LoadBOAttributes(IRow row)
		{
			// verify we got attribute ok
			Object attrNameObj = row[AttrNameDBFieldName];
			if (attrNameObj == null || !(attrNameObj is string))
			{
				Log.LogErr("ComplexProductAttribute.LoadFromBusinessObject for " + NameOfComplex + 
					" could not get ProductAttribute attributeName");
				return false;
			}
			// verify we got attribute value ok
			Object attrValObj = row[AttrValueDBFieldName];
			if (attrValObj == null)
			{
				Log.LogErr("ComplexProductAttribute.LoadFromBusinessObject for " + NameOfComplex + 
					" could not get ProductAttribute attributeValue with attributeName {0}", attrNameObj.ToString());
				return false;
			}
			// never know when your wrong 
			if (! ThisIsMyKindOfComplexRow(attrNameObj.ToString())) return false;

			// set inner name and value
			SetAttrValue(attrNameObj.ToString(), attrValObj);

			// verify we can access datum collection for product attribute
			IRowCollection perComplexProductAttributeCollection = 
				row.GetChild("ProductAttributeCollection") as IRowCollection;
			if (perComplexProductAttributeCollection == null)
			{
				Log.LogErr("ComplexProductAttribute.LoadFromBusinessObject for " + NameOfComplex + 
					" could not get ProductAttributeCollection for datum");
				return false;
			}
			// verify their is actually something for the datum for the complex attr bo in the data layer
			IRow[] perComplexProductAttributeRows = perComplexProductAttributeCollection.GetRows(true);
			if (perComplexProductAttributeRows == null || perComplexProductAttributeRows.Length == 0)
			{
				Log.LogErr("ComplexProductAttribute.LoadFromBusinessObject for " + NameOfComplex + 
					" could not get ProductAttribute rows for datum");
				return false;
			}

			foreach (IRow perComplexProductAttributeRow in perComplexProductAttributeRows)
			{
				attrNameObj = perComplexProductAttributeRow[AttrNameDBFieldName];
				if (attrNameObj == null || !(attrNameObj is string))
				{
					Log.LogErr("ComplexProductAttribute.LoadFromBusinessObject " + 
						" for " + NameOfComplex + " could not get ProductAttribute attributeName for a datum");
					continue;
				}
				// verify we got attribute value
				attrValObj = perComplexProductAttributeRow[AttrValueDBFieldName];
				// can be null but we don't want to go through procedure if its null
				if (attrValObj == null)
				{
					Log.LogErr("ComplexProductAttribute.LoadFromBusinessObject " + 
						" for " + NameOfComplex + " could not get ProductAttribute attributeValue for datum with attributeName {0}", attrNameObj.ToString());
					continue;
				}
				try 
				{
					String currentDatumName = attrNameObj.ToString();
					LoadAttribute(currentDatumName, attrValObj);
				}
				catch (Exception ex)
				{
					Log.LogErr("Exception caught when getting \"{0}\" property of " + NameOfComplex + 
						" BO to \"{1}\": {2}", attrNameObj.ToString(), attrValObj.ToString(), ex.ToString());
				}
			}
			return true;
		}


		protected virtual void OnProdAttrRowAddedForAttrDatum(string attrDatumName, IRow productAttrRowForDatum)
		{
		}

		public bool ThisIsMyKindOfComplexRow(string valueOfAttrName)
		{
			if (string.IsNullOrEmpty(valueOfAttrName)) return false;
			foreach (string potentialAttrName in PotentialAttrNameList)
			{
				if (string.Compare(potentialAttrName, valueOfAttrName, true) == 0) return true;
			}
			return false;
		}
	}
}
