using System;
using System.Collections.Generic;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.ShoppingCart
{
  /// <summary>
  /// EIAOrderLineProdAttributeCollection
  /// </summary>
  [Serializable]
  public class EIAOrderLineProdAttributeCollection: ComplexProductAttributeCollection, IEIAOrderLineProdAttributeCollection
  {
    #region constructors

    public EIAOrderLineProdAttributeCollection(): base( NameOfComplexCollectionStr, EIAOrderLineProdAttribute.NameOfComplexStr )
    {
    }

    #endregion


    #region public properties

    public override List< string > PotentialAttrNameList
    {
      get { return EIAOrderLineProdAttribute.sPotentialAttrNameList; }
    }

    protected override Func<ComplexProductAttribute> CreateNewComplexProductAttributeFunc
    {
      get
      {
        return () => new EIAOrderLineProdAttribute();
      } // Create func for new items.
    }


    #endregion


    #region public static methods

    /// <summary>Load Function</summary>
    public static Object Load( Object orderObj, Object busObj, ITrackLoadProgress tracker, LoadedData ld )
    {
      return Load( orderObj, busObj, tracker, ld,
                   // Create Func
                   () => new EIAOrderLineProdAttributeCollection(),
                   NameOfComplexCollectionStr );
    }

    #endregion


    #region public methods

    public EIAOrderLineProdAttribute this[ int index ]
    {
      get
      {
        return ( EIAOrderLineProdAttribute )base[ index ];
      }
    }

    public EIAOrderLineProdAttribute this[ string str ]
    {
      get
      {
        foreach ( EIAOrderLineProdAttribute eiaAttr in mComplexProductAttributes )
        {
          if ( String.Compare( str, eiaAttr.Key, true )  == 0 )
            return eiaAttr;
        }
        return null;
      }
    }
    #endregion
    #region internal data

    // Name of this collection, defined by EIA-2025:  All instances of an
    // EIAOrderLineProdAttributeCollection must have the value of their 
    // .Name property set to this constant; thereby identifying this as a 
    // collection of complex product attributes that models a collection of
    // EIA-2025 ProductAttribute complex ordered pair subsets (a concept that the
    // base implementation, ComplexProductAttributeCollection, doesn't model).
    //
    internal static String NameOfComplexCollectionStr = "EIAOrderLineProdAttributeCollection";


    #endregion

  }


}
