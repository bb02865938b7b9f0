/*
 * Holds one order attribute as a name and value pair plus an optional Hashtable of extra string
 * attributes. Both constructors with arguments validate through Init, and the property setters
 * enforce the same non-empty rule. Equals compares name and value case-insensitively, and
 * GetSummary writes a readable text dump through the overridable DumpMembers. The logger is
 * excluded from serialization and rebuilt on demand.
 */
using System;
using System.Collections;
using System.Text;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.ShoppingCart
{
  [Serializable]
  public class OrderAttribute : IEquatable<OrderAttribute>, ISummarize
  {
    /// <summary>
    /// Passes null extras, so the extras table stays null until OrderAttributes is first read.
    /// </summary>
    public OrderAttribute( string attrName, string attrValue )
    {
      Init( attrName, attrValue, null );
    }

    public OrderAttribute( string attrName, string attrValue, Hashtable moreAttributes )
    {
      Init( attrName, attrValue, moreAttributes );
    }

    /// <summary>
    /// Skips Init, so name and value remain null until assigned through the properties.
    /// </summary>
    public OrderAttribute() {}

    public virtual string AttributeName
    {
      get { return mAttributeName;  }
      set { 
        // Empty strings are rejected as well as null, both with ArgumentNullException.
        if ( ( value == null ) || ( value.Length == 0 ) )
          throw new ArgumentNullException( "mAttributeName", "IOrderAttribute.AttributeName may not be set to null or empty string" );

        mAttributeName = value;
      }
    }

    public virtual string AttributeValue
    {
      get { return mAttributeValue; }
      set { 
        if ( ( value == null ) || ( value.Length == 0 ) )
          throw new ArgumentNullException( "mAttributeValue", "IOrderAttribute.AttributeValue may not be set to null or empty string" );

        mAttributeValue = value;
      }
    }
    
    public virtual Hashtable OrderAttributes
    {
      get 
      { 
        // Lazy creation means the getter never returns null, though the field itself may still be
        // null.
        if ( mAttributes == null )
          mAttributes = new Hashtable();

        return mAttributes; 
      }
      // Null is accepted here; the next get then replaces it with a new empty table.
      set { mAttributes = value; }
    }

    /// <summary>
    /// Extras are ignored; for example "Size"/"A4" equals "SIZE"/"a4".
    /// </summary>
    public bool Equals( OrderAttribute other )
    {
      // Consider two order attributes "equal" to one another if their
      // name attributes match (followed by their value attributes).
      //
      if (   ( String.Compare( mAttributeName, other.AttributeName, true ) == 0 )
          && ( String.Compare( AttributeValue, other.AttributeValue, true ) == 0 ) )
        return true;

      return false;
    }
    
    /// <summary>
    /// Both checks run before any field is assigned, and the caller's Hashtable reference is stored
    /// as given.
    /// </summary>
    protected void Init( string attributeName, string attributeValue, Hashtable moreAttributes )
    {
        if ( ( attributeName == null ) || ( attributeName.Length == 0 ) )
          throw new ArgumentNullException( "attributeName", "When constructing a OrderAttribute object, attributeName may not be null or empty" );
        
        if ( ( attributeValue == null ) || ( attributeValue.Length == 0 ) )
          throw new ArgumentNullException( "attributeValue", "When constructing a OrderAttribute object, attributeValue may not be null or empty" );

        mAttributeName = attributeName;
        mAttributeValue = attributeValue;
        mAttributes = moreAttributes;
    }
    
    /// <summary>
    /// Returns a Log object using this OrderAttribute derived class for 
    /// identification in any generated log messages.
    /// </summary>
    protected LoggingHelper Log
    {
      get
      {
        // Created on first use because the field is not serialized and is null after
        // deserialization.
        if ( mEventLogger == null )
          mEventLogger = new LoggingHelper( "OrderAttribute" );

        return mEventLogger;
      }
    }

    //
    // ISummarize implementation
    //
    public virtual string GetSummary( int indentCount )
    {
      string tmpIndent = "";

      if ( indentCount > 0 )
      {
        // For indentCount 4 the format is "{0,4}", which pads an empty string to four spaces; zero
        // or less gives no indent.
        String formatCommand = "{0," + indentCount.ToString() + "}";

        tmpIndent = String.Format( formatCommand, "" );
      }

      StringBuilder retval = new StringBuilder();

      retval.Append( tmpIndent );

      retval.Append( "OrderAttribute\n" );

      // Members use the same indent as the header line.
      DumpMembers( retval, tmpIndent );

      return retval.ToString();
    }

    protected virtual void DumpMembers( StringBuilder sb, string indent )
    {
      AppendString( sb, indent, "AttributeName", mAttributeName );
      AppendString( sb, indent, "AttributeValue", mAttributeValue );

      // Dump any user-defined attributes
      //
      if ( mAttributes == null )
        return;

      // Keys and values must be strings; any other type throws InvalidCastException from these
      // casts.
      foreach ( String key in mAttributes.Keys )
      {
        // Parentheses set extras apart from built-in fields, as in (Color) = "red".
        AppendString( sb, indent, "(" + key + ")", ( string ) mAttributes[ key ] );
      }
    }

    protected void AppendString( StringBuilder sb, string indent, string name, string val )
    {
      sb.Append( indent );
      sb.Append( name );

      // A null value is written unquoted as null, so it differs from the quoted string "null".
      if ( val != null )
      {
        sb.Append( " = \"" );
        sb.Append( val );
        sb.Append( "\"\n" );
      }
      else
      {
        sb.Append( " = null\n" );
      }
    }

    protected void AppendSimple( StringBuilder sb, string indent, string name, object val )
    {
      sb.Append( indent );
      sb.Append( name );
      sb.Append( " = " );
      // val must not be null, since ToString is called on it.
      sb.Append( val.ToString() );
      sb.Append( "\n" );
    }
    
    [NonSerialized]
    private LoggingHelper mEventLogger = null;

    /// <summary>
    /// Protected so derived classes can read and write them directly, bypassing the setters'
    /// checks.
    /// </summary>
    protected string mAttributeName;
    protected string mAttributeValue;
    protected Hashtable mAttributes;
  }
}
