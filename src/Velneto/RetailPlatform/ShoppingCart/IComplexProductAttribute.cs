using System.Collections.Generic;


namespace Velneto.RetailPlatform.ShoppingCart
{
  interface IComplexProductAttribute
  {

    /// <summary>
    /// Returns the name of the attribute that will be converted by this object.
    /// This name is used to select the appropriate ComplexProductAttribute
    /// object from an ComplexProductAttributeCollection.
    /// </summary>
    string AttrName { get; }

    /// <summary>
    /// Returns the value of the attribute that will be converted by this object.
    /// </summary>
    object GetAttrValue();

    /// <summary>
    /// Set the name and value of the attribute that will be converted by this
    /// object.
    /// </summary>
    /// <param name="attrName">Name of the attribute.</param>
    /// <param name="attrValue">Value of the attribute.</param>
    void SetAttrValue( string attrName,
                       object attrValue );

    /// <summary>
    /// Compares the value for this complex product attribute with a
    /// comparison value of another type.
    /// </summary>
    /// <param name="complexProductAttributeAttrValueToFind">The value being sought; i.e.
    /// the comparison value against which a match is being sought.</param>
    bool AttrValueMatches( object complexProductAttributeAttrValueToFind );

    
    /// <summary>
    /// Compares the name of the complex product attribute with an attribute name 
    /// being sought; i.e. the search key used to locate a single complex product attribute
    /// from within a complex product attribute collection -- as if this
    /// were a single row in a SQL query performed against a database, based on
    /// a key value of one or more columns contained within each known row
    /// of the database.
    /// </summary>
    /// <param name="valueOfAttrName">The value of the attribute that is being used as
    /// the search key:  This may be compared with the name attribute of this object.</param>
    /// <returns>True if the name attribute of this object matches the search key specified
    /// by <i>valueOfAttrName</i></returns>
    bool ThisIsMyKindOfComplexRow( string valueOfAttrName );

    /// <summary>Return a list of potential, well defined attributes this
    /// ComplexProductAttribute could have.  This is used for database
    /// retrieval, and is used by the ComplexProductAttributecollection
    /// objects.</summary>
    List< string > PotentialAttrNameList { get; }
  }
}
