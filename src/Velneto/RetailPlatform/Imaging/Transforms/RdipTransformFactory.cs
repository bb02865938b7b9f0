/*
 * Configures Ansel operation objects from settings read under Transforms\<label>\Setup. Init
 * caches directories, flags, context values and capability states. CreateNewTransform and
 * PreCheckOut apply them to an IImxAnselOperation2 through InitAnselOperation, either in full or
 * for dynamic context values only. WrapTransform wraps each operation in an RdipTransform. When
 * the configured input color space differs from the actual one, it places that transform between
 * two color conversions in an RdipTransformCollection. Init must run before the other methods,
 * because they read the fields it fills.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Text;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.Common;
using IMXANSELOPERATIONCTRLLib;



namespace Velneto.RetailPlatform.Imaging.Transforms
{
	public class RdipTransformFactory : SimpleTransformFactory
	{
        private string mAnselInstallDirectory;
        private string mAnselDebugOutputDirectory;
		private string mRdipDebug;
		private short mUseSBA;
		private short mAnalysisImageSize;
		/// <summary>
		/// Parallel to mCapabilityValues: the name at an index pairs with the short state at the
		/// same index.
		/// </summary>
		private ArrayList mCapabilityNames;
		private ArrayList mCapabilityValues;
        /// <summary>
        /// Holds AnselContextValue entries built from the ContextValues subkeys, plus one string
        /// entry per distinct dynamic key name.
        /// </summary>
        private ArrayList mContextValues;
        private double mSmallImageSize;
        /// <summary>
        /// Set when the configured and actual input color spaces differ; it makes WrapTransform
        /// build a collection instead of a lone RdipTransform.
        /// </summary>
        private	bool mMakeCollection;
        private	string mInColorConversion;
        private string mOutColorConversion;
        private ColorConversionTransformFactory mInColorConversionFactory;
        private ColorConversionTransformFactory mOutColorConversionFactory;
		/// <summary>
		/// The Setup key saved by Init; PreCheckOut reads its Refresh flag.
		/// </summary>
		private string mConfigKey;
		private	bool mAnalysisImageFromMaxRes;
		
		public RdipTransformFactory()
		{
    		mCapabilityNames = new ArrayList();
    		mCapabilityValues = new ArrayList();
            mContextValues = new ArrayList();
		}
		
	    public override void Init( string label )
	    {
			base.Init(label);
		
			string key = "Transforms\\" + label;

            // InputColorSpaces is read from the label key itself, before key gains the Setup
            // suffix; the other settings come from Setup.
            string inCS = Cfg.GetString( key, "InputColorSpaces" );

		    key +=  "\\Setup";
		    mConfigKey = key;

            string actualInCS = Cfg.GetString( key, "ActualInputColorSpace" );
						
			mAnselInstallDirectory = PathAccessor.Qualify( Cfg.GetString( key, "AnselInstallDirectory", @"c:\anselInstallDir" ) );
			mAnselDebugOutputDirectory = PathAccessor.Qualify( Cfg.GetString( key, "AnselDebugOutputDirectory", "{imaging-scratch}" ) );
			mRdipDebug = PathAccessor.Qualify( Cfg.GetString( key, "RdipDebug", "{imaging-scratch}" ) );
			// Stored as the short 1 or 0, because it is passed as a short to
			// setAnselContextValueBool.
			mUseSBA = (short)(Cfg.GetBool( key, "UseSBA", true ) ? 1 : 0);
			// The int-to-short cast keeps only the low 16 bits, so values outside the short range
			// change.
			mAnalysisImageSize = (short)Cfg.GetInt( key, "AnalysisImageSize", 192 );
            mSmallImageSize = Cfg.GetDouble( key, "SmallImageSize", 0.7 );
            mAnalysisImageFromMaxRes = Cfg.GetBool( key, "AnalysisImageFromMaxRes", false );

            // The lists are cleared because PreCheckOut may call Init again on refresh; without
            // this, every entry would be added a second time.
            mContextValues.Clear();

            string ctxKey = key + @"\ContextValues";

            // use dictionary in DynamicContextItemNames accumulator (for dynamics only, obviously) because the keys
            // there are going to be long full directory names where as the values are going to be short value names

            StringDictionary sDict = new StringDictionary();
            

            foreach ( string ctxValueName in Cfg.GetSubKeyNames( ctxKey ) )
            {
                AnselContextValue contextVal = new AnselContextValue( ctxKey + @"\" + ctxValueName );
                mContextValues.Add( contextVal );

                // Dynamic values are grouped by key name, and later names are appended after a
                // space. For example, names A then B under key K give K mapped to "A B".
                if ( contextVal.mbIsDynamic )
                {
                    if ( sDict.ContainsKey( contextVal.mDynamicKeyName ) )
                    {
                        StringBuilder newStr = new StringBuilder();
                        newStr.AppendFormat( "{0} {1}", sDict[contextVal.mDynamicKeyName], contextVal.mDynamicValueName );
                        sDict[contextVal.mDynamicKeyName] = newStr.ToString();
                    }
                    else
                    {
                        sDict[contextVal.mDynamicKeyName] = contextVal.mDynamicValueName;
                    }
                }
            }

            // add those dynamics strings (values in the dictionary) as their appropriate ...DynamicContextItemNames
            // context value, using the generic dynamic key names.

            foreach ( DictionaryEntry dictEnt in sDict )
            {
                // Adds one string context value per dynamic key, named key +
                // ".DynamicContextItemNames" and holding the space-joined value names, after all
                // the per-subkey entries.
                AnselContextValue contextVal = new AnselContextValue( dictEnt.Key + ".DynamicContextItemNames",
                        dictEnt.Value, false, AnselContextValue.AnselContextValueType.STRING, typeof(string), null, null );
                
                mContextValues.Add( contextVal );
            }


            mCapabilityNames.Clear();
            mCapabilityValues.Clear();

		    key +=  "\\Capabilities";
            
			// Each value under Capabilities becomes 1 for "on", 2 for "diag", and 0 for anything
			// else, including the "off" default. The comparison is case-sensitive, so "ON" gives
			// 0.
			foreach ( string name in Cfg.GetValueNames( key ) )
            {
    		    mCapabilityNames.Add( name );
            
                string capVal = Cfg.GetString( key, name, "off" );
                
                if ( capVal == "on" )
                {
				    mCapabilityValues.Add( (short)1 );
                }
                else if ( capVal == "diag" )
                {
    				mCapabilityValues.Add( (short) 2);
                }
                else
                {
				    mCapabilityValues.Add( (short)0 );
                }
            }
            
            mMakeCollection = false;
            // When the spaces differ, a conversion factory is initialized for each direction. For
            // example, inCS "A" and actual "B" give "A-to-B" and "B-to-A". When they match, the
            // earlier names and factories stay untouched but are not used, since mMakeCollection
            // is false.
            if ( inCS != actualInCS )
            {
                mMakeCollection = true;
                mInColorConversion = inCS + "-to-" + actualInCS;
                mOutColorConversion = actualInCS + "-to-" + inCS;
                mInColorConversionFactory = new ColorConversionTransformFactory();
                mInColorConversionFactory.Init( mInColorConversion );
                mOutColorConversionFactory = new ColorConversionTransformFactory();
                mOutColorConversionFactory.Init( mOutColorConversion );
            }
            
        }

        protected override object CreateNewTransform()
        {
            // A null from the base factory is passed through. Otherwise the operation gets a full
            // initialization, and if that fails the result is also null.
            object trans = base.CreateNewTransform();
    
            if ( trans == null )
            {
                return null;
            }

            return InitAnselOperation( trans, false );
		}

        private object InitAnselOperation( object op, bool bOnlyInitDynamicContextValues )
        {
            IImxAnselOperation2 anselOp = op as IImxAnselOperation2;

            // An object that does not implement IImxAnselOperation2 is logged and yields null
            // rather than an exception.
            if ( anselOp == (IImxAnselOperation2)null )
            {
                LoggingHelper log = new LoggingHelper( "TransformFactory" );
                log.LogErr( "RdipTransformFactory.InitAnselOperation: argument does not implement IImxAnselOperation2" );
                return null;
            }

            try
            {
                // Dynamic-only mode reapplies just the dynamic context values: a null Value
                // removes the value from the operation, and any other Value sets it. Directories,
                // flags and capabilities already applied stay as they were.
                if ( bOnlyInitDynamicContextValues )
                {
                    for ( int ctxInd = 0 ; ctxInd < mContextValues.Count ; ctxInd++ )
                    {
                        AnselContextValue contextVal = (AnselContextValue)mContextValues[ctxInd];
                        if ( contextVal.mbIsDynamic )
                        {
                            if ( contextVal.Value == null )
                            {
                                contextVal.RemoveContextValue( anselOp );
                            }
                            else
                            {
                                contextVal.SetContextValue( anselOp );
                            }
                        }
                    }
                }
                else
                {
                    // Full setup: directories, debug and analysis settings, then all context
                    // values, then capability states.
                    anselOp.EnableCaching = false;
                    anselOp.setAnselInstallDirectory( mAnselInstallDirectory );
				    anselOp.setAnselDebugOutputDirectory( mAnselDebugOutputDirectory );
				    anselOp.setAnselContextValueString( "_RdipDebug_", mRdipDebug );

                    anselOp.setAnselContextValueBool("_AnselUseSBA_", mUseSBA );
                    anselOp.setAnselContextValueShort("_AnselAnalysisImageSize_", mAnalysisImageSize );
                    anselOp.AnalysisImageFromMaxRes = mAnalysisImageFromMaxRes;

                    // handle AnselContextValues

                    for ( int ctxInd = 0 ; ctxInd < mContextValues.Count ; ctxInd++ )
                    {
                        AnselContextValue contextVal = (AnselContextValue)mContextValues[ctxInd];
                        if ( contextVal.mbIsDynamic && contextVal.Value == null )
                        {
                            // at least one of the imx op modules (AdvRedeyeOperation) cannot deal with explicit 0,0-type post specification
                            contextVal.RemoveContextValue( anselOp );
                        }
                        else
                        {
                            // Non-dynamic values are always set, even when their Value is null.
                            contextVal.SetContextValue( anselOp );
                        }
                    }

                    // handle old-style capabilities

			        for (int capInd=0; capInd<mCapabilityNames.Count; capInd++)
			        {
		                // Name and state are read at the same index, which relies on Init adding
		                // them in pairs.
		                string name = (string)mCapabilityNames[capInd];
                        short val = (short)mCapabilityValues[capInd];
                        
		                anselOp.setCapabilityState( name, val );
			        }
			    }
			}
			catch ( Exception e )
			{
				// Any exception during setup is logged and becomes a null result, so both callers
				// test for null.
				LoggingHelper log = new LoggingHelper( "TransformFactory" );
				log.LogErr( "RdipTransformFactory.InitAnselOperation: Exception caught while initializing transform: {0}", e.ToString() );
				return null;
			}
			return( op );
        }

			
        protected override ITransform WrapTransform( object xform )
        {
            ITransform retTransform = null;

            // Each operation object is first wrapped with the small-image size from configuration.
            retTransform = new RdipTransform( xform, mPrecedence, mInputColorSpaces, mOutputColorSpace, mSmallImageSize );

            if ( mMakeCollection )
            {
               ((Transform)retTransform).Pooled = false;
               RdipTransformCollection coll = new RdipTransformCollection( mLabel, mPrecedence, mInputColorSpaces );
               ITransform inColor = null;
               ITransform outColor = null;
               try
               {
                   inColor = CreateColorConversion( mInColorConversionFactory );
                   outColor = CreateColorConversion( mOutColorConversionFactory );
                   // The order is input conversion, RdipTransform, output conversion, so
                   // PreCheckOut finds the RdipTransform at index 1.
                   coll.Add( inColor );
                   coll.Add( retTransform );
                   coll.Add( outColor );
               }
               finally
               {
                   // The references returned by CreateColorConversion are dropped here whether or
                   // not the Add calls succeed; if an exception escapes, WrapTransform throws and
                   // returns nothing.
                   if ( inColor != null )
                   {
                       inColor.Release();
                       inColor = null;
                   }
                   if ( outColor != null )
                   {
                       outColor.Release();
                       outColor = null;
                   }
               }
               retTransform = coll;
            }
            
            // One reference is added to whatever is returned, whether collection or single
            // transform, just as PngSourceTransformFactory does.
            retTransform.AddRef();
            return retTransform;
        }
	
        public override void PreCheckOut( ITransform xform )
        {
            // IReusableTransforms call this on checkout from pool

            ITransform trans = null;

			try
			{
				// For a collection, trans is the element at index 1; for a single transform, an
				// AddRef is taken so that the Release in finally balances it.
				if ( xform is RdipTransformCollection )
				{
                    trans = ((RdipTransformCollection)xform)[1];
                }
                else
                {
                    trans = xform;
                    trans.AddRef();
                }
                // Unless Refresh is set under the Setup key, only dynamic context values are
                // reapplied. The early return still runs the finally block.
                if ( !Cfg.GetBool( mConfigKey, "Refresh", false ) )
                {
                    if ( InitAnselOperation( trans.Xform, true ) == null )
                    {
                        LoggingHelper log = new LoggingHelper( "TransformFactory" );
                        log.LogErr( "InitAnselOperation (dynamic context values only) returned null, in RdipTransformFactory.PreCheckOut");
                    }
                    return;
                }
    
                // Re-running Init rebuilds the lists and may create new conversion factories, but
                // collections already wrapped keep the conversions they were built with.
                Init( mLabel ); // init with any possible changes to rps configs.

								if ( InitAnselOperation( trans.Xform, false ) == null ) // full init, NOT only dynamics
                {
                    LoggingHelper log = new LoggingHelper( "TransformFactory" );
                    log.LogErr( "InitAnselOperation returned null, in RdipTransformFactory.PreCheckOut");
                }
                
            }
            catch(Exception e)
            {
                 // Errors are logged and swallowed, so checkout goes ahead even when
                 // reinitialization failed.
                 LoggingHelper log = new LoggingHelper( "TransformFactory" );
                 log.LogErr( "Exception caught in RdipTransformFactory.PreCheckOut:" + e.ToString());
            }
            finally
            {
                if ( trans != null )
                {
                    trans.Release();
                    trans = null;
                }
            }
        }

        private ITransform CreateColorConversion( ColorConversionTransformFactory factory )
        {
            // The cast requires factory.New to return a Transform, or an InvalidCastException
            // reaches WrapTransform; the result is marked unpooled like the RdipTransform it
            // surrounds.
            Transform colorConversion = (Transform)factory.New();
            colorConversion.Pooled = false;
            return colorConversion;
        }
	}
}
