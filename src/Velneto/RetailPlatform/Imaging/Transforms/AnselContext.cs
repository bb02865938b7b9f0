/*
 * Describes one named, typed context value, loads it from Cfg under a key path, and applies it to
 * or removes it from an external Ansel operation object. A value is either fixed or dynamic.
 * Dynamic values have a lowercased x.y name split into key and value parts, and may hold null
 * until ChangeContextValue supplies a value. ToString writes a four-field colon-separated form
 * that ParseType and ParseValue read back, so the three must change together. Callers apply a
 * value with SetContextValue, which skips null values, and use RemoveContextValue for those
 * instead.
 */
using System;
using System.Text;
using IMXANSELOPERATIONCTRLLib;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;


namespace Velneto.RetailPlatform.Imaging.Transforms
{
    /// <summary>
    /// Serializable lets the runtime serializer persist every field, including the boxed object
    /// held in mValue.
    /// </summary>
    [Serializable]
    public class AnselContextValue
    {
        /// <summary>
        /// ToString writes these member names as text, and ParseType and ParseValue match them as
        /// text. Renaming or adding a member therefore needs matching changes in both parsers and
        /// in SetContextValue's switch.
        /// </summary>
        public enum AnselContextValueType
        {
            INT,
            SHORT,
            STRING,
            BOOL,
            DOUBLE,
            FLOAT,
            ARR_SHORT
        }


        /// <summary>
        /// For dynamic values this is lowercased by both constructors that set it; the copy
        /// constructor keeps whatever the source had.
        /// </summary>
        public readonly string mName;
        public readonly AnselContextValueType mType;
        /// <summary>
        /// Runtime type that goes with mType, e.g. typeof(short[]) for ARR_SHORT; Equals compares
        /// it alongside mType.
        /// </summary>
        public readonly Type mTypeOf;
        /// <summary>
        /// Holds a boxed int, short, float, double or bool, a string, or a short[].
        /// ChangeContextValue accepts null only for dynamic values, but the config constructor can
        /// leave a non-dynamic short[] null when nothing is configured.
        /// </summary>
        private object mValue;  // null for some types of dynamics
        public readonly bool mbIsDynamic;
        /// <summary>
        /// Part of a dynamic name before its last period; stays null for non-dynamic values.
        /// </summary>
        public readonly string mDynamicKeyName;
        /// <summary>
        /// Part of a dynamic name after its last period; stays null for non-dynamic values.
        /// </summary>
        public readonly string mDynamicValueName;



        // contextValueString constructor.  The string passed in will be the
        // RPS config string key path that points to the key who's child values
        // are described above.  Accesses Cfg and throws if a problem with config occurs.

        public AnselContextValue(string configKey)
        {
            // The empty default makes a missing key and an empty value fail the same check below.
            string acvName = Cfg.GetString(configKey, "ContextValueName", "");

            if ( acvName == null || acvName.Length == 0 )
            {
                throw new Exception(
                    @"While in AnselContextValue constructor, config value """ +
                    configKey + @"\ContextValueName"" is null, empty, or non-existent" );
            }

            // Read before the value so each type branch can decide whether a missing ContextValue
            // gets a default or stays null.
            mbIsDynamic = Cfg.GetBool( configKey, "IsDynamic", false );

            if ( mbIsDynamic )
            {
                // parse the name into key and value sections, expected separated by a single period
                // force lower case so all comparisons and AddToStringDict keys are guaranteed case insensitive

                mName = acvName.ToLower();

                // LastIndexOf means only the final period splits the name: "red.eye.level" gives
                // key "red.eye" and value "level".
                int sepInd = mName.LastIndexOf( @"." );

                // Rejects a name with no period (index -1), a leading period (index 0) and a
                // trailing period, so both parts end up non-empty.
                if ( sepInd <= 0 || sepInd == (mName.Length - 1) )
                {
                    throw new Exception(
                        @"While in AnselContextValue constructor, config value for """ +
                        configKey + @"\ContextValueName"", which is """ + acvName +
                        @""" does not follow the x.y pattern for dynamic context values" );

                }

                mDynamicKeyName = mName.Substring( 0, sepInd );
                mDynamicValueName = mName.Substring( sepInd + 1 );
            }
            else
            {
                // Non-dynamic names keep their configured case, so later lookups and comparisons
                // on them are case sensitive.
                mName = acvName;
            }

            

            // Matched below as exact, case-sensitive text; a type written as "Int" falls through
            // to the final throw.
            string acvType = Cfg.GetString( configKey, "ContextValueType", "" );

            if ( acvType == null || acvType.Length == 0 )
            {
                throw new Exception(
                    @"While in AnselContextValue constructor, config value """ +
                    configKey + @"\ContextValueType"" is null, empty, or non-existent" );
            }


            // these are so (exception AND CODE) branches before assignment to readonly fields don't scream
            short dummyShort = 0;
            // These serve both as Cfg fallbacks and as the value stored for a non-dynamic entry
            // that has no ContextValue.
            int dummyInt = 0;
            float dummyFloat = 0;
            double dummyDouble = 0;
            bool dummyBool = false;
            string dummyStr = "";



            // Each branch follows one pattern. It sets mType and mTypeOf, then reads ContextValue
            // if present. If the value is absent, a non-dynamic entry gets the zero default while
            // a dynamic one leaves mValue null for ChangeContextValue to fill. Cfg failures are
            // rethrown with the key path in the message.
            if ( acvType == "int" )
            {
                mType = AnselContextValueType.INT;
                mTypeOf = typeof(int);
                try
                {
                    if ( Cfg.ValueExists( configKey, "ContextValue" ) )
                    {
                        // Stored as a boxed int; SetContextValue unboxes with (int), so the boxed
                        // type must stay exactly int.
                        mValue = Cfg.GetInt( configKey, "ContextValue", dummyInt );
                    }
                    else if ( !mbIsDynamic )
                    {
                        mValue = dummyInt;
                    }
                }
                catch ( Exception e )
                {
                    throw new Exception(
                        @"While in AnselContextValue constructor, Cfg.GetInt(""" + configKey +
                        @""",""ContextValue"") threw an exception: " + e.ToString() );
                }
            }
            else if ( acvType == "short" )
            {
                mType = AnselContextValueType.SHORT;
                mTypeOf = typeof(short);
                try
                {
                    if ( Cfg.ValueExists( configKey, "ContextValue" ) )
                    {
                        // Read through GetInt and cast to short, so the box holds a short that
                        // SetContextValue's (short) unbox accepts.
                        mValue = (short)Cfg.GetInt( configKey, "ContextValue", dummyShort );
                    }
                    else if ( !mbIsDynamic )
                    {
                        mValue = dummyShort;
                    }
                }
                catch ( Exception e )
                {
                    throw new Exception(
                        @"While in AnselContextValue constructor, Cfg.GetInt(""" + configKey +
                        @""",""ContextValue"") threw an exception: " + e.ToString() );
                }
            }
            else if ( acvType == "float" )
            {
                mType = AnselContextValueType.FLOAT;
                mTypeOf = typeof(float);
                try
                {
                    if ( Cfg.ValueExists( configKey, "ContextValue" ) )
                    {
                        // Boxed as float; SetContextValue passes it on as an object, so its exact
                        // type reaches the operation unchanged.
                        mValue = Cfg.GetFloat( configKey, "ContextValue", dummyFloat );
                    }
                    else if ( !mbIsDynamic )
                    {
                        mValue = dummyFloat;
                    }
                }
                catch ( Exception e )
                {
                    throw new Exception(
                        @"While in AnselContextValue constructor, Cfg.GetFloat(""" + configKey +
                        @""",""ContextValue"") threw an exception: " + e.ToString() );
                }
            }
            else if ( acvType == "double" )
            {
                mType = AnselContextValueType.DOUBLE;
                mTypeOf = typeof(double);
                try
                {
                    if ( Cfg.ValueExists( configKey, "ContextValue" ) )
                    {
                        mValue = Cfg.GetDouble( configKey, "ContextValue", dummyDouble );
                    }
                    else if ( !mbIsDynamic )
                    {
                        mValue = dummyDouble;
                    }
                }
                catch ( Exception e )
                {
                    throw new Exception(
                        @"While in AnselContextValue constructor, Cfg.GetDouble(""" + configKey +
                        @""",""ContextValue"") threw an exception: " + e.ToString() );
                }
            }
            else if ( acvType == "string" )
            {
                mType = AnselContextValueType.STRING;
                mTypeOf = typeof(string);
                try
                {
                    if ( Cfg.ValueExists( configKey, "ContextValue" ) )
                    {
                        // A present but empty string is stored as is, which differs from a dynamic
                        // entry with no key, which stays null.
                        mValue = Cfg.GetString( configKey, "ContextValue", dummyStr );
                    }
                    else if ( !mbIsDynamic )
                    {
                        mValue = dummyStr;
                    }
                }
                catch ( Exception e )
                {
                    throw new Exception(
                        @"While in AnselContextValue constructor, Cfg.GetString(""" + configKey +
                        @""",""ContextValue"") threw an exception: " + e.ToString() );
                }
            }
            else if ( acvType == "bool" )
            {
                mType = AnselContextValueType.BOOL;
                mTypeOf = typeof(bool);
                try
                {
                    // A value that is present but not a valid bool is treated like a missing one.
                    // Non-dynamic entries become false, dynamic ones stay null, and nothing
                    // throws.
                    if ( Cfg.ValueExists( configKey, "ContextValue" ) && Cfg.IsValidBool( configKey, "ContextValue" ) )
                    {
                        mValue = Cfg.GetBool( configKey, "ContextValue", dummyBool );
                    }
                    else if ( !mbIsDynamic )
                    {
                        mValue = dummyBool;
                    }
                }
                catch ( Exception e )
                {
                    throw new Exception(
                        @"While in AnselContextValue constructor, Cfg.GetBool(""" + configKey +
                        @""",""ContextValue"") threw an exception: " + e.ToString() );
                }
            }
            else if ( acvType == "short[]" )
            {
                mType = AnselContextValueType.ARR_SHORT;
                mTypeOf = typeof(short[]);

                try
                {
                    if ( Cfg.ValueExists( configKey, "ContextValue" ) )
                    {
                        // Read with no fallback argument; the null and length test below covers a
                        // missing or empty result.
                        string compoundStr = Cfg.GetString( configKey, "ContextValue" );

                        // Leaves mValue null when the string is empty, even for non-dynamic
                        // entries, because this branch has no default assignment.
                        if ( compoundStr != null && compoundStr.Length > 0 )
                        {
                            // expect a comma separated list of numbers.  empty fields could be present.
                            // external code should have requested that components be actual lengths of
                            // intended short arr, so no worries about over/under lengths

                            string[] pieces = compoundStr.Split( new char[1] { ',' } );
                            // One slot per comma-separated field: "3,,7" splits into three pieces
                            // and yields {3, 0, 7}.
                            mValue = new short[pieces.Length];

                            for ( int ipc = 0 ; ipc < pieces.Length ; ipc++ )
                            {
                                // Empty fields become 0. A non-numeric or out-of-range field makes
                                // short.Parse throw, and the catch below rewraps that exception.
                                if ( pieces[ipc] != null && pieces[ipc].Length > 0 )
                                {
                                    ((short[])mValue)[ipc] = short.Parse( pieces[ipc] );
                                }
                                else
                                {
                                    ((short[])mValue)[ipc] = (short)0;
                                }
                            }
                        }
                    }
                }
                catch ( Exception e )
                {
                    throw new Exception(
                        @"While in AnselContextValue constructor, Cfg.String(""" + configKey +
                        @""",""ContextValue"") or String.Split() threw an exception: " + e.ToString() );
                }
            }
            else
            {
                // Reached for any type text not matched above, including a correct name in
                // different case.
                throw new Exception(
                    @"While in AnselContextValue constructor, config value """ + configKey +
                    @"\ContextValueType"" is not one of: ""int"", ""short"", ""string"", ""bool"",""float"",""double"",""short[]""" );
            }
        }



        // contextValue constructor.  args match the object's init state.

        public AnselContextValue(string name, object value, bool bIsDynamic, AnselContextValueType type, Type langType,
                                string dynamicKeyName, string dynamicValueName)
        {
            // Fields are taken as given, with no check that value matches type or langType.
            mName = name;
            mValue = value;
            mbIsDynamic = bIsDynamic;
            mType = type;
            mTypeOf = langType;

            if ( mbIsDynamic )
            {
                // Only the name is lowercased. The key and value names are stored as passed and
                // are not re-derived from the name.
                mName = name.ToLower();
                mDynamicKeyName = dynamicKeyName;
                mDynamicValueName = dynamicValueName;
            }
        }



        // copy-constructor

        public AnselContextValue( AnselContextValue rhs )
        {
            mName = rhs.mName;
            mType = rhs.mType;
            mTypeOf = rhs.mTypeOf;
            mbIsDynamic = rhs.mbIsDynamic;
            mDynamicKeyName = rhs.mDynamicKeyName;
            mDynamicValueName = rhs.mDynamicValueName;

            // A null source value leaves mValue null, which is how a dynamic value that has no
            // value yet is copied.
            if ( rhs.mValue == null )
            {
                return;
            }

            switch ( rhs.mType )
            {
                case AnselContextValueType.ARR_SHORT:

                    // The array is copied element by element, so changing the copy's elements
                    // leaves the source unchanged.
                    mValue = new short[((short[])rhs.mValue).Length];
                    ((short[])rhs.mValue).CopyTo( (short[])mValue, 0 );
                    break;

                default:

                    // Boxed numbers and bools, and strings, cannot be changed in place, so sharing
                    // the reference gives the same result as copying.
                    mValue = rhs.mValue; // works everywhere else since not a reference type
                    break;
            }
        }



        // ToString -- useful for logging purposes

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            // The format is flag:name:TYPE:value, e.g. "not dynamic:gamma:DOUBLE:1.5". ParseType
            // and ParseValue rely on this field order and on the enum name text in the third
            // field.
            sb.AppendFormat( "{0}:{1}:{2}:",(mbIsDynamic ? "dynamic" : "not dynamic"),
                    mName, mType.ToString() );

            if ( mValue == null )
            {
                // Null is written as the literal text Null, which ParseValue maps back to null.
                sb.Append( "Null" );
            }
            else if ( mType == AnselContextValueType.ARR_SHORT )
            {
                // {3, 0, 7} is appended as "3,0,7,", and the removal below drops the final comma
                // to give "3,0,7".
                foreach ( short val in (short[])mValue )
                {
                    sb.AppendFormat( "{0},", val.ToString() );
                }
                if ( sb.Length > 0 )
                {
                    // remove trailing ","
                    sb.Remove( sb.Length - 1, 1 );
                }
            }
            else
            {
                // Uses the boxed value's own ToString, e.g. a bool becomes "True", which
                // bool.Parse in ParseValue accepts.
                sb.Append( mValue.ToString() );
            }

            return sb.ToString();
        }



        // ParseType -- uses exactly same pattern as above ToString()

        public static AnselContextValueType ParseType( string valueFmToString )
        {
            // A limit of four pieces keeps any colons inside the value in the last piece:
            // "x:n:STRING:a:b" gives value "a:b".
            string[] pieces = valueFmToString.Split( new char[1]{ ':' }, 4 );

            if ( pieces == null || pieces.Length != 4 )
            {
                throw new ArgumentException( @"AnselContextValue.ParseType was passed an invalid string to parse (""" +
                    valueFmToString + @"""). Did someone change AnselContextValue.ToString() and not update this method?" );
            }


            // Only the third field, the enum name, decides the type; the flag and name fields are
            // ignored here.
            if ( pieces[2] == "ARR_SHORT" )
            {
                return AnselContextValueType.ARR_SHORT;
            }
            else if ( pieces[2] == "BOOL" )
            {
                return AnselContextValueType.BOOL;
            }
            else if ( pieces[2] == "DOUBLE" )
            {
                return AnselContextValueType.DOUBLE;
            }
            else if ( pieces[2] == "FLOAT" )
            {
                return AnselContextValueType.FLOAT;
            }
            else if ( pieces[2] == "INT" )
            {
                return AnselContextValueType.INT;
            }
            else if ( pieces[2] == "SHORT" )
            {
                return AnselContextValueType.SHORT;
            }
            else if ( pieces[2] == "STRING" )
            {
                return AnselContextValueType.STRING;
            }
            else
            {
                throw new ArgumentException( @"AnselContextValue.ParseType was passed an string that had an unrecognized type (""" +
                    valueFmToString + @"""). Did someone change AnselContextValueType enum and not update this method?" );            
            }
        }



        // ParseValue -- uses exactly same pattern as above ToString()

        public static object ParseValue( string valueFmToString )
        {
            string[] pieces = valueFmToString.Split( new char[1]{ ':' }, 4 );

            if ( pieces == null || pieces.Length != 4 )
            {
                throw new ArgumentException( @"AnselContextValue.ParseValue was passed an invalid string to parse from (""" +
                    valueFmToString + @"""). Did someone change AnselContextValue.ToString() and not update this method?" );
            }

            // Checked before the type dispatch so a null value of any type round-trips as null.
            if ( pieces[3] == "Null" )
            {
                return null;
            }

            if ( pieces[2] == "ARR_SHORT" )
            {
                // Uses the same rule as the config constructor: an empty field becomes 0, so
                // "3,,7" yields {3, 0, 7}.
                string[] cmpContents = pieces[3].Split( new char[1]{ ',' } );

                short[] retShrtArr = new short[cmpContents.Length];

                for ( int ishrt = 0 ; ishrt < cmpContents.Length ; ishrt++ )
                {
                    if ( cmpContents[ishrt] != null && cmpContents[ishrt].Length > 0 )
                    {
                        retShrtArr[ishrt] = short.Parse( cmpContents[ishrt] );
                    }
                    else
                    {
                        retShrtArr[ishrt] = (short)0;
                    }
                }

                return retShrtArr;
            }
            else if ( pieces[2] == "BOOL" )
            {
                // Each branch below reverses the ToString output for its type; malformed text
                // makes the Parse call throw its own exception.
                return bool.Parse( pieces[3] );
            }
            else if ( pieces[2] == "DOUBLE" )
            {
                return double.Parse( pieces[3] );
            }
            else if ( pieces[2] == "FLOAT" )
            {
                return float.Parse( pieces[3] );
            }
            else if ( pieces[2] == "INT" )
            {
                return int.Parse( pieces[3] );
            }
            else if ( pieces[2] == "SHORT" )
            {
                return short.Parse( pieces[3] );
            }
            else if ( pieces[2] == "STRING" )
            {
                // The string is returned as written, including any colons kept by the four-piece
                // split.
                return pieces[3];
            }
            else
            {
                throw new ArgumentException( @"AnselContextValue.ParseValue was passed an string that had an unrecognized type (""" +
                    valueFmToString + @"""). Did someone change AnselContextValueType enum and not update this method?" );  
            }                               
        }



        /// <summary>
        /// Two null values are equal whatever their names or types, and a null value never equals a
        /// non-null one. Otherwise the name, dynamic flag, mType and mTypeOf must all match before
        /// the contents are compared. Dynamic key and value names are not compared.
        /// </summary>
        public override bool Equals( object obj )
        {
            AnselContextValue rhs = obj as AnselContextValue;
            
            if ( (object)rhs == null ) // cast to object for a reference comparison, not the overloaded "==" operator
            {
                return false;
            }


            // at this point both this and rhs are non null, although members could be null

            // dynamics compare ok if mValue are both null

            if ( rhs.mValue == null )
            {
                // the above if handles the case of "neither are null"
                if ( this.mValue != null )
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                // rhs not null (nor are members) but this might be null
                if ( this.mValue == null )
                {
                    return false;
                }
            }

            // we can assume both not null now

            if ( this.mName != rhs.mName || this.mbIsDynamic != rhs.mbIsDynamic || this.mType != rhs.mType
                    || this.mTypeOf != rhs.mTypeOf )
            {
                return false;
            }


            // Arrays are compared by length and then element by element, because Equals on an
            // array compares references.
            switch ( rhs.mType )
            {
                case AnselContextValueType.ARR_SHORT:

                    if ( ((short[])this.mValue).Length != ((short[])rhs.mValue).Length )
                    {
                        return false;
                    }
                    else
                    {
                        for ( int iv = 0 ; iv < ((short[])this.mValue).Length ; iv++ )
                        {
                            if ( ((short[])this.mValue)[iv] != ((short[])rhs.mValue)[iv] )
                            {
                                return false;
                            }
                        }

                        return true;
                    }

                default:

                    // Boxed values compare by content here: two separately boxed 5s are equal.
                    return this.mValue.Equals( rhs.mValue );
            }
        }



        // hashes only fields that Equals compares; all null values compare equal, so they share one hash

        public override int GetHashCode()
        {
            if ( mValue == null )
            {
                return 0;
            }
            // Objects that Equals treats as equal with non-null values share mName and mType, so
            // their hashes match. Different values with the same name and type produce the same
            // hash.
            return (mName == null ? 0 : mName.GetHashCode()) ^ mType.GetHashCode();
        }



        /// <summary>
        /// Casting to object avoids recursing into this operator. Two nulls are equal, a null and a
        /// non-null are not, and otherwise Equals decides.
        /// </summary>
        public static bool operator ==( AnselContextValue rhs, AnselContextValue lhs )
        {
            if ( (object)rhs == null )
            {
                return (object)lhs == null;
            }
            return rhs.Equals( lhs );
        }



        /// <summary>
        /// Defined through == so the two operators cannot disagree.
        /// </summary>
        public static bool operator !=( AnselContextValue rhs, AnselContextValue lhs )
        {
            return !( rhs == lhs );
        }
                        


        // property

        public object Value
        {
            get
            {
                // Returns the stored reference itself, so a caller holding a short[] result can
                // change its elements in place.
                return mValue;
            }
        }



        // change mValue for dynamics

        public void ChangeContextValue( AnselContextValueType acvType, object val )
        {
            // Only the enum is checked, not val's runtime type. SetContextValue's unboxing casts
            // need that runtime type to match mTypeOf.
            if ( acvType != mType )
            {
                throw new Exception( @"While in AnselContextValue.ChangeContextValue(), the acvType of """ +
                    acvType.ToString() + @""" was given, but we expected the enum """ + mType.ToString() +
                    @""" for context value """ + mName + @"""" );
            }
            // A non-dynamic value must always carry a value, so null is refused here.
            if ( val == null && !mbIsDynamic )
            {
                // only allow nulls for dynamic context values
                throw new Exception( @"While in AnselContextValue.ChangeContextValue(), a null val was given, the non-dynamic context value """
                    + mName + @"""" );
            }

            // Not lowercased or otherwise changed; the new object replaces the old one directly.
            mValue = val;
        }



        // SetContextValue -- creates a context value within external imx Ansel operation module.

        public void SetContextValue( object imxAnselOperation )
        {
            // This cast runs outside any try, so an object that does not implement
            // IImxAnselOperation4 throws the runtime's cast exception, not a wrapped one.
            IImxAnselOperation4 op = (IImxAnselOperation4)imxAnselOperation;

            // note that RemoveContextValue should be called if the value is null

            if ( mValue == null )
            {
                // Returns without calling the operation at all.
                return;
            }

            switch ( mType )
            {
                case AnselContextValueType.INT:

                    try
                    {
                        // INT values go to the Long setter, with mValue unboxed as int.
                        op.setAnselContextValueLong( mName, (int)mValue );
                    }
                    catch ( Exception e )
                    {
                        throw new Exception( @"While in AnselContextValue.SetContextValue(), IImxAnselOperation::setAnselContextValueLong(""" +
                            mName + @""", " + mValue.ToString() + ") threw an exception: " + e.ToString() );
                    }
                    break;

                case AnselContextValueType.SHORT:

                    try
                    {
                        op.setAnselContextValueShort( mName, (short)mValue );
                    }
                    catch ( Exception e )
                    {
                        throw new Exception( @"While in AnselContextValue.SetContextValue(), IImxAnselOperation::setAnselContextValueShort(""" +
                            mName + @""", " + mValue.ToString() + ") threw an exception: " + e.ToString() );
                    }
                    break;

                // DOUBLE, FLOAT and ARR_SHORT share the untyped setter and pass mValue as an
                // object.
                case AnselContextValueType.DOUBLE:
                case AnselContextValueType.FLOAT:
                case AnselContextValueType.ARR_SHORT:

                    try
                    {
                        op.setAnselContextValue( mName, mValue );  // this will transform the object with type unknown to the remoting layer
                    }
                    catch ( Exception e )
                    {
                        throw new Exception( @"While in AnselContextValue.SetContextValue(), IImxAnselOperation::setAnselContextValue(""" +
                            mName + @""", " + mValue.ToString() + ") threw an exception: " + e.ToString() );
                    }
                    break;

                case AnselContextValueType.STRING:

                    try
                    {
                        // STRING values are passed through the string setter, with the exception
                        // message quoting the value.
                        op.setAnselContextValueString( mName, (string)mValue );
                    }
                    catch ( Exception e )
                    {
                        throw new Exception( @"While in AnselContextValue.SetContextValue(), IImxAnselOperation::setAnselContextValueString(""" +
                            mName + @""", """ + mValue + @""") threw an exception: " + e.ToString() );
                    }
                    break;

                case AnselContextValueType.BOOL:

                    // The bool is passed to the operation as the integer 1 or 0.
                    if ( (bool)mValue )
                    {
                        try
                        {
                            op.setAnselContextValueBool( mName, 1 );
                        }
                        catch ( Exception e )
                        {
                            throw new Exception( @"While in AnselContextValue.SetContextValue(), IImxAnselOperation::setAnselContextValueBool(""" +
                                mName + @""", 1) threw an exception: " + e.ToString() );
                        }
                    }
                    else
                    {
                        try
                        {
                            op.setAnselContextValueBool( mName, 0 );
                        }
                        catch ( Exception e )
                        {
                            throw new Exception( @"While in AnselContextValue.SetContextValue(), IImxAnselOperation::setAnselContextValueBool(""" +
                                mName + @""", 0) threw an exception: " + e.ToString() );
                        }
                    }
                    break;

                // Reached only if the enum gains a member with no case here.
                default:

                    throw new Exception( @"While in AnselContextValue.SetContextValue(), the code did not recognize the stored value for AnselContextValueType: " +
                        mType.ToString() ); 
            }
        }



        // RemoveContextValue -- at least one ExtImxOperation (AdvRedeyeOperation) cannot handle explicit 0,0 post-types.

        public void RemoveContextValue( object imxAnselOperation )
        {
            try
            {
                // Uses IImxAnselOperation rather than IImxAnselOperation4. The cast sits inside
                // try, so a failed cast is wrapped like any other failure.
                IImxAnselOperation op = (IImxAnselOperation)imxAnselOperation;

                // Removes by mName, which for dynamic values is the lowercased full x.y name.
                op.removeAnselContextValue( mName );
            }
            catch ( Exception e )
            {
                throw new Exception( @"While in AnselContextValue.RemoveContextValue(), IImxAnselOperation::removeAnselContextValue(""" +
                    mName + @""") threw an exception: " + e.ToString() );
            }
        }
    }
}
