/*
 * Holds one line-level product attribute made of a required key and value plus an optional
 * extended value and description, all stored as strings. The key is the attribute's identity:
 * GetAttrValue returns it and AttrValueMatches compares against it, which is what the collection
 * class uses to find and de-duplicate entries. LoadAttribute fills the properties one named value
 * at a time. AttrDatumNames reports which data names currently have content, and AttrDatumValue
 * returns the value for each of those names. The shared name lists are built once in the static
 * constructor.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using BusinessObjects = Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ShoppingCart
{
  /// <summary>
  /// Represents an EIA Order Line Product Attribute.
  /// </summary>
  [Serializable] // C#-specific; not to be used in COM
  public class EIAOrderLineProdAttribute : ComplexProductAttribute, IEIAOrderLineProdAttribute
  {
    /// <summary>
    /// These four names are the only ones LoadAttribute accepts, and the last three are the ones
    /// AttrDatumValue answers for.
    /// </summary>
    public const string AttrName_Key = "EIAOrderLineProdAttributeKey";
    public const string AttrName_Value = "EIAOrderLineProdAttributeValue";
    public const string AttrName_ExtendedValue = "EIAOrderLineProdAttributeExtendedValue";
    public const string AttrName_Description = "EIAOrderLineProdAttributeDescription";
    internal static readonly string NameOfComplexStr = "EIAOrderLineProdAttribute";
    /// <summary>
    /// These four lists are shared by every instance, not copied for each call; AttrDatumNames
    /// hands out one of them depending on which optional fields are set.
    /// </summary>
    internal static List<string> AttrDatumNamesInclExtendedValue, AttrDatumNamesInclDescription, AttrDatumNamesInclExtendedValueAndDescription, MinimalAttrDatumNames;
    /// <summary>
    /// Only the key name is listed here, so ThisIsMyKindOfComplexRow in a collection accepts a row
    /// only when its attribute-name field equals the key name, ignoring case.
    /// </summary>
    internal static List<string> sPotentialAttrNameList = new List<string>() { EIAOrderLineProdAttribute.AttrName_Key };

    /// <summary>
    /// Creates a new <see cref="EIAOrderLineProdAttribute"/>.
    /// </summary>
    public EIAOrderLineProdAttribute() : base(NameOfComplexStr) { }

    /// <summary>
    /// Creates an <see cref="EIAOrderLineProdAttribute"/> and loads it from the given business object.
    /// </summary>
    /// <param name="orderObj">The order obj.</param>
    /// <param name="busObj">The bus obj.</param>
    /// <param name="parentObj">The parent obj.</param>
    /// <param name="tracker">The tracker.</param>
    /// <param name="ld">The ld.</param>
    /// <returns>The loaded object.</returns>
    public static object Load(object orderObj, object busObj, object parentObj, ITrackLoadProgress tracker, LoadedData ld)
    {
      // The factory lambda makes the shared base loader create an instance of this type.
      return ComplexProductAttribute.Load(orderObj, busObj, parentObj, tracker, ld, () => new EIAOrderLineProdAttribute(), NameOfComplexStr);
    }

    public override string AttrName { get { return EIAOrderLineProdAttribute.AttrName_Key; } }
    public override object GetAttrValue() { return mKey; }
    /// <summary>
    /// The attrName argument is ignored, so any name sets the key, stored through ToString. Unlike
    /// the Key setter, this path does not reject an empty string.
    /// </summary>
    public override void SetAttrValue(string attrName, object attrValue) 
    {
      // Always setting "Key" for any attrName
      if (attrValue == null) {
        throw new ArgumentException(NameOfComplex + ".SetAttrValue: attrValue cannot be null", "attrValue");
      }
      mKey = attrValue.ToString();
    }
    public override bool AttrValueMatches(object complexProductAttributeAttrValueToFind) 
    {
      // Probes that are not strings, such as an int, never match, even when their text would.
      if (mKey == null || complexProductAttributeAttrValueToFind == null || !(complexProductAttributeAttrValueToFind is string)) {
        return false;
      }
      // The comparison ignores case, so a key of "Color" matches "COLOR".
      // AddComplexProductAttribute therefore treats those two as duplicates and keeps only the
      // first.
      return String.Compare(mKey, complexProductAttributeAttrValueToFind.ToString(), true) == 0;
    }

    /// <summary>
    /// Only non-null optional fields are reported. For example, a null ExtendedValue with
    /// Description "Shade" yields [Value, Description], while both null yields just [Value]. Key
    /// never appears in any list.
    /// </summary>
    protected override List<string> AttrDatumNames { get { if (ExtendedValue != null) {
                                                             if (Description != null) {
                                                               return AttrDatumNamesInclExtendedValueAndDescription;
                                                             }
                                                             return AttrDatumNamesInclExtendedValue;
                                                           }
                                                           if (Description != null) {
                                                             return AttrDatumNamesInclDescription;
                                                           }
                                                           return MinimalAttrDatumNames;
                                                       } }
    protected override object AttrDatumValue(string attrDatumName)
    {
      // The case labels compare exactly, unlike the case-insensitive LoadAttribute. Any other
      // name, including the key name, is logged and yields null.
      switch (attrDatumName) {
        case AttrName_Value:
          return Value;
        case AttrName_ExtendedValue:
          return ExtendedValue;
        case AttrName_Description:
          return Description;
      }
		  Log.LogErr(NameOfComplex+".AttrDatumValue unknown attrDatumName {0}", attrDatumName);
      return null;
    }
    public override List<string> PotentialAttrNameList { get { return sPotentialAttrNameList; } }
    /// <summary>
    /// Each larger list is copied from a smaller one, so Value always comes first and Description
    /// always comes last.
    /// </summary>
    static EIAOrderLineProdAttribute() {
      MinimalAttrDatumNames = new List<string>() { AttrName_Value, };
      AttrDatumNamesInclExtendedValue = new List<string>(MinimalAttrDatumNames);
      AttrDatumNamesInclExtendedValue.Add(AttrName_ExtendedValue);
      AttrDatumNamesInclDescription = new List<string>(MinimalAttrDatumNames);
      AttrDatumNamesInclDescription.Add(AttrName_Description);
      AttrDatumNamesInclExtendedValueAndDescription = new List<string>(AttrDatumNamesInclExtendedValue);
      AttrDatumNamesInclExtendedValueAndDescription.Add(AttrName_Description);
    }
    protected override void LoadAttribute(string attributeName, object attributeValueObj)
    {
		  // An empty or null name is rejected before any comparison.
		  if (string.IsNullOrEmpty(attributeName)) {
			  throw new ArgumentException(NameOfComplex + ".LoadAttribute: attributeName cannot be null for attribute named "+attributeName, "attributeName");
		  }
      // A null value is allowed only for the two optional fields, where it clears them; null for
      // the key or value throws.
      if (attributeValueObj == null) {
        if (String.Compare(attributeName, AttrName_Key, true) == 0 || 
		        String.Compare(attributeName, AttrName_Value, true) == 0) {
			    throw new ArgumentException(NameOfComplex + ".LoadAttribute: attributeValueObj cannot be null for attribute named "+attributeName, "attributeValueObj");
        }
      }
      if (string.Compare(attributeName, AttrName_Key, true) == 0) {
        // Key and Value go through their setters, which also throw on an empty string.
        Key = attributeValueObj.ToString();
      } else if (string.Compare(attributeName, AttrName_Value, true) == 0) {
        Value = attributeValueObj.ToString();
      } else if (string.Compare(attributeName, AttrName_ExtendedValue, true) == 0) {
        ExtendedValue = attributeValueObj == null ? null : attributeValueObj.ToString();
      } else if (string.Compare(attributeName, AttrName_Description, true) == 0) {
        Description = attributeValueObj == null ? null : attributeValueObj.ToString();
      } else {
		    // An unrecognised name is logged rather than thrown, so loading goes on with the
		    // remaining attributes.
		    Log.LogErr(NameOfComplex + ".LoadAttribute unknown attributeName {0}", attributeName);
      }
    } // LoadAttribute

    //
    // Summary:
    //     Identifying key of the product attribute
    public string Key
    {
      get
      {
        return mKey;
      }
      set
      {
        // The key must be non-empty because AttrValueMatches and collection lookups depend on it.
        if (string.IsNullOrEmpty(value)) {
          throw new ArgumentException(NameOfComplex + ".Key must be a non empty string", "Key");
        }
        mKey = value;
      }
    }
    //
    // Summary:
    //     Identifying value for the product attribute
    public string Value
    {
      get
      {
        return mValue;
      }
      set
      {
        if (string.IsNullOrEmpty(value)) {
          throw new ArgumentException(NameOfComplex + ".Value must be a non empty string", "Value");
        }
        mValue = value;
      }
    }
    //
    // Summary:
    //     Extended value for the product attribute
    public string ExtendedValue
    {
      get
      {
        return mExtendedValue;
      }
      // There is no validation, and setting null removes this field from AttrDatumNames.
      set
      {
        mExtendedValue = value;
      }
    }
    //
    // Summary:
    //     Descriptive information about the product attribute.
    public string Description
    {
      get
      {
        return mDescription;
      }
      set
      {
        mDescription = value;
      }
    }
    private string mKey;
    private string mValue;
    private string mExtendedValue;
    private string mDescription;

  } // class EIAOrderLineProdAttribute
} // namespace Velneto.RetailPlatform.ShoppingCart
